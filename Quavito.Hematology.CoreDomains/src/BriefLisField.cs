/*
 * Holds one name/value pair of a segment. The value is untyped and may be null when only the name
 * is needed, and both parts stay settable after construction.
 */
using System.Globalization;

namespace Quavito.Hematology.CoreDomains
{
    // 收发数据时表现简单字典的Field，可只给出名，也可同时给出名和值
    internal class BriefLisField
    {
        private string name = string.Empty;
        private object fieldValue;

        public BriefLisField(string srcName, object srcFieldValue)
        {
            name = srcName;
            fieldValue = srcFieldValue;
        }

        public string Name
        {
            // 字段名
            get { return this.name; }
            set { this.name = value; }
        }

        public object Value
        {
            // 字段值
            get { return this.fieldValue; }
            set { this.fieldValue = value; }
        }

        public override string ToString()
        {
            // Uses the current culture, so a numeric value prints with the local decimal
            // separator.
            return string.Format(CultureInfo.CurrentCulture, "BriefLisField(name={0}, fieldValue={1})", this.name, this.fieldValue);
        }
    }
}
