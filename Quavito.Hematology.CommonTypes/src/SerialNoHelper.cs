/*
 * Joins and splits instrument and workstation names: serial numbers put the instrument first,
 * separated by #@#, while display names put the workstation first, separated by an underscore.
 */
using System;


namespace Quavito.Hematology.CommonTypes
{
    public class SerialNoHelper
    {
        // instrumentName + "#@#" + WorkstationName
        private const string Seprator = @"#@#";

        // one underline -- WorkstationName + "_" + instrumentName
        private const string UnderLine = "_";

        public static string CombineToSerialNo(string workstationName, string instrumentName)
        {
            return instrumentName + Seprator + workstationName;
        }

        public static string CombineToDisplayName(string workstationName, string instrumentName)
        {
            return workstationName + UnderLine + instrumentName;
        }

        public static bool SplitToWorkstationInstrument(string serialNo, out string workstationName, out string instrumentName)
        {
            workstationName = string.Empty;
            instrumentName = string.Empty;

            if (string.IsNullOrEmpty(serialNo))
            {
                return false;
            }

            // RemoveEmptyEntries lets A#@##@#B split to A and B, while a name containing #@# gives
            // three parts and an empty name gives one, both failing the two-part check; the
            // outputs stay empty on failure.
            string[] names = serialNo.Split(new string[] { Seprator }, StringSplitOptions.RemoveEmptyEntries);
            if (names != null && 2 == names.Length)
            {
                instrumentName = names[0];
                workstationName = names[1];

                return true;
            }

            return false;
        }
    }
}
