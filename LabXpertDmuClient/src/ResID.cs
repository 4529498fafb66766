/*
 * Resource ids for the five age unit names, year down to hour, and for the comma separator. Each
 * constant's value is exactly its own name, so the id text and the member name never differ.
 */
namespace LabXpertDmuClient
{
    /// <summary>
    /// Resource ids read by the rule editors.
    /// </summary>
    internal static class ResID
    {
        public const string IDS_SAMPLE_INFO_AGE_UNIT_YEAR = "IDS_SAMPLE_INFO_AGE_UNIT_YEAR";
        public const string IDS_SAMPLE_INFO_AGE_UNIT_MONTH = "IDS_SAMPLE_INFO_AGE_UNIT_MONTH";
        public const string IDS_SAMPLE_INFO_AGE_UNIT_WEEK = "IDS_SAMPLE_INFO_AGE_UNIT_WEEK";
        public const string IDS_SAMPLE_INFO_AGE_UNIT_DAY = "IDS_SAMPLE_INFO_AGE_UNIT_DAY";
        public const string IDS_SAMPLE_INFO_AGE_UNIT_HOUR = "IDS_SAMPLE_INFO_AGE_UNIT_HOUR";
        public const string IDS_SEPARATOR_COMMA = "IDS_SEPARATOR_COMMA";
    }
}
