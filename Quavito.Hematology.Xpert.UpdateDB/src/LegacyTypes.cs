namespace Quavito.Hematology.Xpert.UpdateDB
{
    using Quavito.Hematology.CommonTypes;

    // Values that earlier database and rule file versions stored, as the upgrade steps read and
    // write them. Only the values named by the steps' comments are known; the rest follow in
    // declaration order.

    internal enum SoftWareType
    {
        BC5380 = 9,
    }

    internal enum LegacyTestType
    {
        BF = 2,
        NRBC = 3,
    }

    /// <summary>
    /// Material levels of the CRP controls, as written into SQL text.
    /// </summary>
    internal static class Material
    {
        public const int CRP_Low = (int)QCMaterialLevel.Normal;
        public const int CRP_High = (int)QCMaterialLevel.Abnormal;
    }

    internal enum AlertFlags
    {
        None = 0,
    }

    internal enum PrintSamplingState
    {
        NotPrint = 0,
    }

    internal enum BackwardInstrumentType
    {
        XT_1800i,
        MS18_4,
        MS21_6,
    }

    internal enum InstrumentSeriesType
    {
        XP_300,
        BC_30s,
        BC_60s_CRP,
    }
}
