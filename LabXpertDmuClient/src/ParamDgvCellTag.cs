/*
 * Holds a parameter name and an optional value, both set only by the constructor and exposed
 * read-only.
 */
namespace LabXpertDmuClient
{
   public class ParamDgvCellTag
    {
       private string paramName = string.Empty;
       private object value;
       /// <summary>
       /// The name is stored as passed, so a null argument replaces the string.Empty default.
       /// </summary>
       public ParamDgvCellTag(string paramname,object value = null)
       {
           this.paramName = paramname;
           this.value = value;
       }

       public string ParamName
       {
           get
           {
               return this.paramName;
           }
       }

       public object Value
       {
           get
           {
               return this.value;
           }
       }
    }
}
