/*
 * Builds custom-parameter export text: a column name with a fixed prefix, and a value string of
 * result, low limit and high limit, each formatted with the object's precision, followed by the
 * unit, all joined by the control character U+0001.
 */
using System.Collections.Generic;
using Quavito.Hematology.CommonTypes;

namespace Quavito.Hematology.Applications
{
    public class CustomParamExportHelper
    {
        private const string Prefix = "Custom：";
        private const string DataSplit = "\x0001";
        public static string GetExportParamName(string paramName)
        {
            return string.Format("{0}{1}", Prefix, paramName);
        }

        public static string ExportParam(CustomParamObject data)
        {
            if (data == null)
            {
                return string.Empty;
            }
            var list = new List<string>();

            var precision = data.Precision;

            list.Add(CustomParamObject.FormatParamValue(data.Result, precision));

            list.Add(CustomParamObject.FormatParamValue(data.LowLimit, precision));
            list.Add(CustomParamObject.FormatParamValue(data.HighLimit, precision));

            list.Add(data.Unit);


            // The four fields keep this order, and null data gives an empty string instead.
            return string.Join(DataSplit, list);
        }
    }
}
