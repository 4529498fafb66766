/*
 * Holds resource string ids for the tabs of the sample view as public static fields. These fields
 * are not const or readonly, so an assignment anywhere changes the id every later reader sees. The
 * public constructor creates an instance with no state of its own.
 */
namespace LabXpertDmuClient
{
    public sealed class SampleViewTabNameIds
    {
        public SampleViewTabNameIds()
        {
        }

        public static string AnalyzeInfo = "IDS_MENU_PATIENT_INFO";
        public static string CBC = "IDS_ANL_CBC";
        public static string DIFF = "IDS_PARAM_SERIAL_DIFF";
        public static string RET = "IDS_ANL_RET";
        public static string CRP = "IDS_SAMPLE_TEST_ITEM_CRP";
        public static string BodyLiquid = "IDS_ITEMTYPE_BODYFLUID";
        public static string Reagent = "IDS_SAMPLE_TRACING_REAGENT";
        public static string A1cReportParam = "IDS_STATE_HBA1C";
        public static string ReportParam = "IDS_SET_REPORT_PARAM";
        public static string ResearchParam = "IDS_SET_RUO_PARAM";
        public static string IMessage = "IDS_QFLAG_TITLE";
        public static string RepeatResult = "IDS_MENU_REPEAT_RESULT";
        public static string RuleRecorder = "IDS_TITLE_RULE_HISTORY";
        public static string Graph = "IDS_SAMPLE_GRAPH";
        public static string MicroCheck = "IDS_TITLE_MICRO_CHECK";
        public static string A1cReportResult = "IDS_HBA1C_RESULT";
    }
}
