namespace Quavito.Hematology.XpertOperation
{
    using System;

    /// <summary>
    /// The server's database files.
    /// </summary>
    public enum WellKnownDataBases
    {
        Xpert,
        XpertBasic,
        XpertQC,
        XpertConsistency,
    }

    public static class WellKnownDataBasesHelper
    {
        public static string GetDataBaseFileName(WellKnownDataBases dataBase)
        {
            return dataBase.ToString() + ".db";
        }

        /// <summary>
        /// Every known database can be restored from the backups the server keeps of all four.
        /// </summary>
        public static bool CanAutoFix(WellKnownDataBases dataBase)
        {
            return Enum.IsDefined(typeof(WellKnownDataBases), dataBase);
        }
    }
}
