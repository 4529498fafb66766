namespace Quavito.Hematology.Applications
{
    /// <summary>
    /// Positions of the stored key names in each configuration class's fieldmap array; each
    /// enum lists them in that array's order.
    /// </summary>
    internal static class ConstDefine
    {
        internal enum InstrumentMaps
        {
            AnalyzerMaps,
        }

        internal enum LaboratoryConfig
        {
            LabName,
            SecondRow,
            ThirdRow,
            LogoFileName,
        }

        internal enum LatestUseQCFileConfig
        {
            LatestUseQCFile,
        }

        internal enum LatestUseQCFileInfo
        {
            FileNo,
            LastestUseTime,
        }

        internal enum LatestUseQCIVDInfo
        {
            SerialNo,
            QCChannelType,
        }

        internal enum LisLogConfig
        {
            ExpireTime,
        }

        internal enum OneInstrumentMap
        {
            AnalyzerAlias,
            InstrumentNames,
        }
    }
}
