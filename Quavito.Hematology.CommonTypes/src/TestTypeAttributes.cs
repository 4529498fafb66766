using System;

namespace Quavito.Hematology.CommonTypes
{
    /// <summary>
    /// Whether a test type takes part in automatic re-examination.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class AutoReexamTestAttribute : Attribute
    {
        public AutoReexamTestAttribute(bool isAutoReexamTest)
        {
            this.IsAutoReexamTest = isAutoReexamTest;
        }

        public bool IsAutoReexamTest { get; private set; }
    }

    /// <summary>
    /// Whether a test type carries quantitative parameters.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class HasParamAttribute : Attribute
    {
        public HasParamAttribute(bool hasParam)
        {
            this.HasParam = hasParam;
        }

        public bool HasParam { get; private set; }
    }

    /// <summary>
    /// Whether a test type is the main test of its report.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class MainTestAttribueAttribute : Attribute
    {
        public MainTestAttribueAttribute(bool isMainTest)
        {
            this.IsMainTest = isMainTest;
        }

        public bool IsMainTest { get; private set; }
    }

    /// <summary>
    /// Whether the flag alarms of a test type belong to the sample's current alarm.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class SupportAlarmFlagAttribute : Attribute
    {
        public SupportAlarmFlagAttribute(bool isSupportAlarmFlag)
        {
            this.IsSupportAlarmFlag = isSupportAlarmFlag;
        }

        public bool IsSupportAlarmFlag { get; private set; }
    }

    /// <summary>
    /// Whether a test type reports its latest result by default.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class DefaultReportLatestResultTestTypeAttribute : Attribute
    {
        public DefaultReportLatestResultTestTypeAttribute(bool isDefaultReportLatestResult)
        {
            this.IsDefaultReportLatestResult = isDefaultReportLatestResult;
        }

        public bool IsDefaultReportLatestResult { get; private set; }
    }

    /// <summary>
    /// Whether a test type raises alarms, and its place when alarms are listed by test type.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class SupportAlarmAttribute : Attribute
    {
        public SupportAlarmAttribute(bool isSupportAlarm, int alarmOrder)
        {
            this.IsSupportAlarm = isSupportAlarm;
            this.AlarmOrder = alarmOrder;
        }

        public bool IsSupportAlarm { get; private set; }

        public int AlarmOrder { get; private set; }
    }

    /// <summary>
    /// Analyze mode, report and audit settings of a test type.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class TestTypeAttribute : Attribute
    {
        private UserAuditMethod[] auditMethods = new UserAuditMethod[0];

        public AnalyzeModeGroup Mode { get; set; }

        public bool ConcernPrintReport { get; set; }

        public bool ConcernAbnormalAlarm { get; set; }

        public bool IsSupportCustomParamCommunication { get; set; }

        public UserAuditMethod[] AuditMethods
        {
            get { return this.auditMethods; }
            set { this.auditMethods = value ?? new UserAuditMethod[0]; }
        }
    }

    /// <summary>
    /// Which fields the sample table shows for a test type.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class TableDisplayFieldsAttribute : Attribute
    {
        public bool ShowAnalyzeMode { get; set; }

        public bool ShowReagents { get; set; }

        public bool ShowRepeatNo { get; set; }

        public bool ShowBloodMode { get; set; }

        public bool ShowSampleMode { get; set; }
    }

    /// <summary>
    /// Dry-run export settings of a test type.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class DryRunAttribute : Attribute
    {
        public bool ExportAnalyzeMode { get; set; }
    }

    /// <summary>
    /// Whether a test type suggests a microscope check.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class SuggestedMicroCheckAttribute : Attribute
    {
        public bool SuggestedMicroCheck { get; set; }
    }
}
