/*
 * Parses and builds fixed-width 22-character rack code strings, reading a three-character
 * classification and a four-digit serial from set positions.
 */
using System;

namespace Quavito.Hematology.CommonTypes
{
    public class RackCode
    {
        private const int ClassifyLength = 3;
        private const int ClassifyStartPosition = 1;
        private const int SerialLength = 4;
        private const string GeneralClassify = "000";

        public const int RackCodeLength = 22;
        public const int MaxSerial = 9999;

        public string Classify { get; set; }

        public int Number { get; set; }

        public bool IsGeneral { get; set; }

        public static RackCode FromRackCode(string rackCodeStr)
        {
            if (rackCodeStr == null)
            {
                throw new ArgumentNullException("rackCodeStr");
            }

            RackCode result = null;

            int number = 0;

            // Needs exactly 22 characters with the last four, positions 18 to 21, parsing as an
            // int; otherwise the result stays null.
            if (rackCodeStr.Length == RackCodeLength
                    && int.TryParse(rackCodeStr.Substring(18, SerialLength), out number))
            {
                result = new RackCode();
                result.Classify = rackCodeStr.Substring(ClassifyStartPosition, ClassifyLength);
                result.Number = number;
                result.IsGeneral = GeneralClassify == result.Classify;
            }

            return result;
        }

        public static string ToNormalRackCodeStr(int rackCode)
        {
            string rackCodeStr = rackCode.ToString();

            // ToNormalRackCodeStr(57) gives twenty zeros then 57; FromRackCode on that yields
            // Classify 000, so IsGeneral is true, and Number 57 from the closing 0057.
            return rackCodeStr.PadLeft(RackCodeLength, '0');
        }
    }
}
