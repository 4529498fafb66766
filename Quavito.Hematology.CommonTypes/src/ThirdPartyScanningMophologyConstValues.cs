namespace Quavito.Hematology.CommonTypes
{
    /// <summary>
    /// Mophology Const Values
    /// </summary>
    public class ThirdPartyScanningMophologyConstValues
    {
        /// <summary>
        /// Mophology Normal Degree
        /// </summary>
        public const string MophologyNormalDegree = "";

        /// <summary>
        /// Mophology 1+Degree
        /// </summary>
        public const string MophologyOneDegree = "1+";

        /// <summary>
        /// Mophology 2+Degree
        /// </summary>
        public const string MophologyTwoDegree = "2+";

        /// <summary>
        /// Mophology 3+Degree
        /// </summary>
        public const string MophologyThreeDegree = "3+";

        /// <summary>
        /// Mophology NA value
        /// </summary>
        public const string MophologyNAValue = "NA";
    }
}
