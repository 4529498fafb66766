/*
 * Holds a column name paired with an insert command text, both starting as empty strings rather
 * than null.
 */
namespace Quavito.Hematology.Xpert.UpdateDB
{
    public class InsertColumnObject
    {
        public InsertColumnObject()
        {
            ColumnName = string.Empty;
            InsertCmd = string.Empty;
        }
        public string ColumnName
        { get; set; }
        public string InsertCmd
        { get; set; }

    }
}
