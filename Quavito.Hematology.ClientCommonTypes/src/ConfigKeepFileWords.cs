/*
 * Holds the default XML file names that configuration classes pass to their base class together
 * with a template name. They are compile-time constants, so other assemblies embed the values and
 * must be rebuilt when one changes.
 */
namespace Quavito.Hematology.ClientCommonTypes
{
    /// <summary>
    /// configuration file's default name
    /// </summary>
    public class ConfigKeepFileWords
    {
        public const string ClientViewConfigFileName = "ClientViewConfig.xml";
        public const string UserHistoryConfigFileName = "UserHistoryConfig.xml";
        public const string PrintConfigFileName = "PrintConfig.xml";
        public const string QCMonthLastUsedConfigFileName = "QCMonthLastUsedConfig.xml";
        public const string SampleTabConfigFileName = "SampleTabConfig.xml";
        public const string SampleTabSortOrderConfigFileName = "SampleTabSortOrderConfig.xml";
        public const string AnalyzerNavigationConfigFileName = "AnalyzerNavigationConfig.xml";
        public const string GeneralConfigFileName = "GeneralConfig.xml";
    }
}
