/*
 * A concrete analysis result that adds no fields of its own. Its constructors copy through the
 * base copy constructor, Clone returns a new SmearAnalyseInfo, and ToString wraps the base text.
 */
namespace Quavito.Hematology.CommonTypes
{
    using System.Globalization;
    using System.Runtime.Serialization;

    [DataContract(Namespace = "http://labxpert.example/")]
    public class SmearAnalyseInfo : AnalyseInfoBase
    {
        public SmearAnalyseInfo()
        {
        }

        /// <summary>
        /// Accepts any AnalyseInfoBase subtype, copying only the shared fields into a smear result.
        /// </summary>
        public SmearAnalyseInfo(AnalyseInfoBase src)
            : base(src)
        {
        }

        public SmearAnalyseInfo(SmearAnalyseInfo src)
            : base(src)
        {
        }

        public override object Clone()
        {
            return new SmearAnalyseInfo(this);
        }

        public override string ToString()
        {
            return string.Format(CultureInfo.CurrentCulture, "SmearAnalyseInfo({0})", base.ToString());
        }
    }
}
