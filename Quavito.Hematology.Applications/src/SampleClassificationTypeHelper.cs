/*
 * Builds the lookup tables that drive the sample classification tabs and answers questions about
 * them. The static constructor reads enum attributes through ReflectionHelper into dictionaries,
 * then derives the report-type maps, the customization levels and the default tab specifications
 * from them. The tab list depends on the server transmit configuration, which is read once when
 * the class is first used. Callers read the results through the properties, test a tab type with
 * IsTodaySampleType, match a sample summary against specifications, and map a specification to the
 * SampleState values it covers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quavito.Hematology.CommonTypes;
using Quavito.Hematology.ConfigService;
using Quavito.Hematology.CoreDomains;
using Quavito.Hematology.Utility;
namespace Quavito.Hematology.Applications
{
    /// <summary>
    /// Static, so the tables below are built once per process on first access and are shared by
    /// every caller.
    /// </summary>
    static class SampleClassificationTypeHelper
    {
        /// <summary>
        /// Attribute of each SampleTabType key as returned by ReflectionHelper; it is the source
        /// for allTypes and the customization levels.
        /// </summary>
        private static Dictionary<SampleTabType, SampleTabTypeAttribute> attributes;
        /// <summary>
        /// Attribute of each SampleTabSampleState key; it supplies the report types for each
        /// display state.
        /// </summary>
        private static Dictionary<SampleTabSampleState, SampleTabSampleStateAttribute> sampleTabSampleStateAttributes;
        /// <summary>
        /// Attribute of each ReexamState key; it supplies the report types for each reexamination
        /// state.
        /// </summary>
        private static Dictionary<ReexamState, ReexamStateAttribute> reexamStateAttributes;
        /// <summary>
        /// Copy of the keys of attributes, so only tab types that carry an attribute appear here.
        /// </summary>
        private static SampleTabType[] allTypes;
        /// <summary>
        /// Default tab specifications chosen in InitDefaultSampleTabCodition, which assigns this
        /// field itself as well as returning it.
        /// </summary>
        private static List<SampleTabSpecification> sampleTabSpecificationCollection;
        //分类类型是否可以显示、以及是否可以自定义排序、
        private static Dictionary<SampleTabType, SampleTabAllowCustomizedLevel> sampleTabTypeAllowCustomizedInfos;
        //各种显示状态可显示的报告类型集合
        private static Dictionary<SampleTabSampleState, ReportType[]> sampleTabSampleStateReportTypeInfo;
        //复查状态对应的报告类型
        private static Dictionary<ReexamState, ReportType[]> reexamStateReportTypeInfo;
        /// <summary>
        /// Order matters here: each builder reads a dictionary filled by an earlier line, and any
        /// builder moved above its source would read a null field.
        /// </summary>
        static SampleClassificationTypeHelper()
        {
            // Must run before GetTabSampleStateReportTypeInfo, which enumerates this dictionary.
            sampleTabSampleStateAttributes = ReflectionHelper.ReadStaticAttributes<SampleTabSampleState, SampleTabSampleStateAttribute>(typeof(SampleTabSampleState));
            reexamStateAttributes = ReflectionHelper.ReadStaticAttributes<ReexamState, ReexamStateAttribute>(typeof(ReexamState));
            // Reads configuration at type initialization; an exception thrown here surfaces as a
            // TypeInitializationException on the first use of any member.
            sampleTabSpecificationCollection = InitDefaultSampleTabCodition();
            sampleTabTypeAllowCustomizedInfos = new Dictionary<SampleTabType, SampleTabAllowCustomizedLevel>();
            sampleTabSampleStateReportTypeInfo = GetTabSampleStateReportTypeInfo();
            reexamStateReportTypeInfo = GetTabReexamStateInfo();
            // Filled late in the sequence, yet IsTodaySampleType, AllTypes and the customization
            // builder all depend on it.
            attributes = ReflectionHelper.ReadStaticAttributes<SampleTabType, SampleTabTypeAttribute>(typeof(SampleTabType));
            // Snapshot taken once; later edits to the attributes dictionary would not be reflected
            // in AllTypes.
            allTypes = attributes.Keys.ToArray();
            // Replaces the empty dictionary created above, now that attributes is loaded and can
            // be enumerated.
            sampleTabTypeAllowCustomizedInfos = GetSampleTabTypeAllowCustomizedInfos();
        }
        /// <summary>
        /// 分类标签可选条件
        /// </summary>
        public static List<SampleTabSpecification> DefaultSampleTabSpecification
        {
            get
            {
                // Returns the shared list itself, so an item added or removed by one caller is
                // seen by every later caller.
                return sampleTabSpecificationCollection;
            }
        }

        /// <summary>
        /// Tab types that carry a SampleTabTypeAttribute, taken from the attribute dictionary keys.
        /// </summary>
        public static SampleTabType[] AllTypes
        {
            get { return SampleClassificationTypeHelper.allTypes; }
        }
        /// <summary>
        /// Shared instance built at type initialization; entries changed through it affect every
        /// caller.
        /// </summary>
        public static Dictionary<SampleTabType, SampleTabAllowCustomizedLevel> SampleTabTypeAllowCustomizedInfos
        {
            get { return SampleClassificationTypeHelper.sampleTabTypeAllowCustomizedInfos; }
        }
        public static Dictionary<SampleTabSampleState, ReportType[]> SampleTabSampleStateReportTypeInfo
        {
            get { return SampleClassificationTypeHelper.sampleTabSampleStateReportTypeInfo; }
        }
        public static Dictionary<ReexamState, ReportType[]> ReexamStateReportTypeInfo
        {
            get { return SampleClassificationTypeHelper.reexamStateReportTypeInfo; }
        }
        /// <summary>
        /// Extension method, so it can be called as type.IsTodaySampleType().
        /// </summary>
        public static bool IsTodaySampleType(this SampleTabType type)
        {
            // ContainsKey is checked first so a tab type with no attribute yields false instead of
            // throwing KeyNotFoundException.
            return attributes.ContainsKey(type) && attributes[type].IsTodaySamples;
        }
        /// <summary>
        /// 获取样本分类的配置信息，是否允许动态排序、显示
        /// </summary>
        /// <returns></returns>
        public static Dictionary<SampleTabType, SampleTabAllowCustomizedLevel> GetSampleTabTypeAllowCustomizedInfos()
        {
            // A new dictionary on each call, so the caller owns the result; keys come from
            // attributes and are unique, so Add cannot throw on duplicates.
            Dictionary<SampleTabType, SampleTabAllowCustomizedLevel> infos = new Dictionary<SampleTabType, SampleTabAllowCustomizedLevel>();
            foreach (KeyValuePair<SampleTabType, SampleTabTypeAttribute> item in attributes)
            {
                // Only the customization level is copied; other attribute data stays in
                // attributes.
                infos.Add(item.Key, item.Value.AllowCustomizedLevel);
            }
            return infos;
        }
        /// <summary>
        /// 获取样本的状态信息
        /// </summary>
        /// <returns></returns>
        public static Dictionary<SampleTabSampleState, ReportType[]> GetTabSampleStateReportTypeInfo()
        {
            Dictionary<SampleTabSampleState, ReportType[]> info = new Dictionary<SampleTabSampleState, ReportType[]>();
            foreach (KeyValuePair<SampleTabSampleState, SampleTabSampleStateAttribute> item in sampleTabSampleStateAttributes)
            {
                // Stores the attribute's own array reference, so both the map and the attribute
                // point at the same ReportType array.
                info.Add(item.Key, item.Value.Reportypes);
            }
            return info;
        }
        /// <summary>
        /// 获取复查状态信息
        /// </summary>
        /// <returns></returns>
        public static Dictionary<ReexamState, ReportType[]> GetTabReexamStateInfo()
        {
            Dictionary<ReexamState, ReportType[]> info = new Dictionary<ReexamState, ReportType[]>();
            foreach (KeyValuePair<ReexamState, ReexamStateAttribute> item in reexamStateAttributes)
            {
                // Same pattern as the sample state map, keyed by ReexamState instead.
                info.Add(item.Key, item.Value.Reportypes);
            }
            return info;
        }
		/// <summary>
		/// 满足一个样本条件的分类类型
		/// </summary>
		/// <param name="summary"></param>
		/// <returns></returns>
		public static List<SampleTabSpecification> GetficationTypes(SampleSummary summary, List<SampleTabSpecification> sampleTabSpecificationCollection)
        {
            // Matching is delegated to the WorkDaySamplesQuerier singleton; the list passed in,
            // not the static default list, is the one searched, so callers can match against a
            // customized set of tabs.
            return Quavito.Hematology.CoreDomains.WorkDaySamplesQuerier.Instance.GetMatchSampleTabSpecifications(sampleTabSpecificationCollection, summary);
        }
        /// <summary>
		/// 获取分类可以包含的样本类型 不包含等待混匀、等待U1、等待U2
		/// </summary>
		/// <param name="sampleTabSpecification"></param>
		/// <returns></returns>
		public static List<SampleState> GetSampleStates(SampleTabSpecification sampleTabSpecification)
        {
            // Starts empty, so every path that matches no case below returns an empty list rather
            // than null.
            List<SampleState> state = new List<SampleState>();
            // The Today tab gets a fixed set of states no matter what its SampleTabSampleState
            // list holds.
            if (sampleTabSpecification.CusSampleTabType == SampleTabType.Today)
            {
                state.Add(SampleState.WaitManualAudit);
                state.Add(SampleState.WaitManualAudit);
                state.Add(SampleState.ManualAudited);
                state.Add(SampleState.WaitMicroCheckAudit);
                state.Add(SampleState.MicroCheckAudited);
                state.Add(SampleState.Completed);
                state.Add(SampleState.UnCompleted);
                state.Add(SampleState.Initial);
                state.Add(SampleState.WaitManualAudit);
            }
            else
            {
                // Any other tab type is resolved from its own display-state list.
                List<SampleTabSampleState> sampleTabSampleStates = sampleTabSpecification.SampleTabSampleState;
                if (null != sampleTabSampleStates)
                {
                    // The two bounds together accept exactly one entry; a null, empty or
                    // multi-entry list leaves the result empty, e.g. a list holding
                    // WaitManualAudit and WaitComm returns no states.
                    if (sampleTabSampleStates.Count > 0 && sampleTabSampleStates.Count <= 1)
                    {
                        // A single state with no case below, such as WaitComm, also leaves the
                        // result empty.
                        switch (sampleTabSampleStates[0])
                        {
                            case SampleTabSampleState.WaitManualAudit:
                                state.Add(SampleState.WaitManualAudit);
                                state.Add(SampleState.Initial);
                                state.Add(SampleState.WaitManualAudit);
                                break;
                            case SampleTabSampleState.WaitMicroCheckAudit:
                                state.Add(SampleState.WaitManualAudit);
                                break;
                            case SampleTabSampleState.ManualAudited:
                                state.Add(SampleState.ManualAudited);
                                state.Add(SampleState.WaitMicroCheckAudit);
                                state.Add(SampleState.MicroCheckAudited);
                                state.Add(SampleState.Initial);
                                break;
                            case SampleTabSampleState.Uncomplete:
                                state.Add(SampleState.UnCompleted);
                                break;
                        }
                    }
                }
            }
            // The list can contain the same SampleState more than once, so callers that need
            // distinct values must remove repeats themselves.
            return state;
        }
        /// <summary>
        /// Chooses one of two fixed sets of twelve tab specifications, depending on whether the
        /// server transmit configuration enables direct transmission.
        /// </summary>
        private static List<SampleTabSpecification> InitDefaultSampleTabCodition()
        {
            // If no configuration is returned, control falls through to the standard set at the
            // end of the method.
            ServerTransmitConfig serverTransmitConfig = ConfigProvider.ReadConfig<ServerTransmitConfig>();
            if (null != serverTransmitConfig)
            {
                TransmitInfo transmitInfo = serverTransmitConfig.TransmitInfo;
                // The direct-transmit set is used only when the flag is true; otherwise the
                // standard set below applies.
                if (transmitInfo.DirectTransmit)
                {
                    // In this set, Custom3 filters on a NotCommunicate communication state, and
                    // Custom4 and Custom5 filter on the Smear and Reexam reexamination states
                    // instead of on display states.
                    sampleTabSpecificationCollection = new List<SampleTabSpecification>(){
					new SampleTabSpecification(SampleTabType.Today,"IDS_MENU_TODAY_SAMPLES",new List<ReportType>(){ReportType.BloodRoutine}, null,null,null,null,null,SampleScanState.None,SampleTabPrintState.None,SampleTabDangerState.None,null,null,null,null,null,null,null),
                    new SampleTabSpecification(SampleTabType.HbA1c,"IDS_STATE_HBA1C",new List<ReportType>(){ReportType.HbA1c}, null,null,null,null,null,SampleScanState.None,SampleTabPrintState.None,SampleTabDangerState.None,null,null,null,null,null,null,null),
                    new SampleTabSpecification(SampleTabType.Query,"IDS_MENU_SEARCH_SAMPLES",new List<ReportType>(){ReportType.BloodRoutine}, null,null,null,null,null,SampleScanState.None,SampleTabPrintState.None,SampleTabDangerState.None,null,null,null,null,null,null,null),
                    new SampleTabSpecification(SampleTabType.Custom1,"IDS_MENU_GRAY_AREA_SAMPLES",new List<ReportType>(){ReportType.BloodRoutine}, null,null,null,null,null,SampleScanState.None,SampleTabPrintState.None,SampleTabDangerState.None,null,null,null,null,null,null,null),
                    new SampleTabSpecification(SampleTabType.QC,"IDS_QC",new List<ReportType>(){ReportType.BloodRoutine}, null,null,null,null,null,SampleScanState.None,SampleTabPrintState.None,SampleTabDangerState.None,null,null,null,null,null,null,null),
                    new SampleTabSpecification(SampleTabType.Consistency,"IDS_CONSISTENCY_TITLE",new List<ReportType>(){ReportType.BloodRoutine}, null,null,null,null,null,SampleScanState.None,SampleTabPrintState.None,SampleTabDangerState.None,null,null,null,null,null,null,null),
                    new SampleTabSpecification(SampleTabType.Worklist,"IDS_MENU_WORK_ORDER",new List<ReportType>(){ReportType.BloodRoutine}, null,null,null,null,null,SampleScanState.None,SampleTabPrintState.None,SampleTabDangerState.None,null,null,null,null,null,null,null),
                    new SampleTabSpecification(SampleTabType.Custom2,"IDS_UNCOMPLETE",new List<ReportType>(){ReportType.BloodRoutine}, null,null,null,null,new List<SampleTabSampleState>(){SampleTabSampleState.Uncomplete },SampleScanState.ScanFail,SampleTabPrintState.None,SampleTabDangerState.None,null,null,null,null,null,null,null),
                    new SampleTabSpecification(SampleTabType.Custom3,"IDS_MENU_WAIT_COMM_SAMPLES",new List<ReportType>(){ReportType.BloodRoutine}, null,null,null,null,null,SampleScanState.None,SampleTabPrintState.None,SampleTabDangerState.None,null,null,new List<SampleTabCommunicationState>(){SampleTabCommunicationState.NotCommunicate},null,null,null,null),
                    new SampleTabSpecification(SampleTabType.Custom4,"IDS_TITLE_MICRO_CHECK",new List<ReportType>(){ReportType.BloodRoutine}, null,null,null,new List<ReexamState>(){ReexamState.Smear },null,SampleScanState.None,SampleTabPrintState.None,SampleTabDangerState.None,null,null,null,null,null,null,null),
                    new SampleTabSpecification(SampleTabType.Custom5,"IDS_SAMPLE_STATUS_REANALYSIS",new List<ReportType>(){ReportType.BloodRoutine}, null,null,null,new List<ReexamState>(){ReexamState.Reexam }, null,SampleScanState.None,SampleTabPrintState.None,SampleTabDangerState.None,null,null,null,null,null,null,null),
					new SampleTabSpecification(SampleTabType.None,"IDS_COUNT_USRR_DEFINED",new List<ReportType>(){ReportType.BloodRoutine}, null,null,null,null,null,SampleScanState.None,SampleTabPrintState.None,SampleTabDangerState.None,null,null,null,null,null,null,null)
                };
                    // Returns early so the standard set below is not built over this one.
                    return sampleTabSpecificationCollection;
                }
            }
            // In the standard set, Custom3 to Custom5 filter on display states: Custom3 on
            // WaitManualAudit, WaitComm and PreAudited with ScanFail, Custom4 on
            // WaitMicroCheckAudit, Custom5 on Uncomplete, WaitComm and PreComm.
            sampleTabSpecificationCollection = new List<SampleTabSpecification>(){
					new SampleTabSpecification(SampleTabType.Today,"IDS_MENU_TODAY_SAMPLES",new List<ReportType>(){ReportType.BloodRoutine}, null,null,null,null,null,SampleScanState.None,SampleTabPrintState.None,SampleTabDangerState.None,null,null,null,null,null,null,null),
                    new SampleTabSpecification(SampleTabType.HbA1c,"IDS_STATE_HBA1C",new List<ReportType>(){ReportType.HbA1c}, null,null,null,null,null,SampleScanState.None,SampleTabPrintState.None,SampleTabDangerState.None,null,null,null,null,null,null,null),
                    new SampleTabSpecification(SampleTabType.Query,"IDS_MENU_SEARCH_SAMPLES",new List<ReportType>(){ReportType.BloodRoutine}, null,null,null,null,null,SampleScanState.None,SampleTabPrintState.None,SampleTabDangerState.None,null,null,null,null,null,null,null),
                    new SampleTabSpecification(SampleTabType.Custom1,"IDS_MENU_GRAY_AREA_SAMPLES",new List<ReportType>(){ReportType.BloodRoutine}, null,null,null,null,null,SampleScanState.None,SampleTabPrintState.None,SampleTabDangerState.None,null,null,null,null,null,null,null),
                    new SampleTabSpecification(SampleTabType.QC,"IDS_QC",new List<ReportType>(){ReportType.BloodRoutine}, null,null,null,null,null,SampleScanState.None,SampleTabPrintState.None,SampleTabDangerState.None,null,null,null,null,null,null,null),
                    new SampleTabSpecification(SampleTabType.Consistency,"IDS_CONSISTENCY_TITLE",new List<ReportType>(){ReportType.BloodRoutine}, null,null,null,null,null,SampleScanState.None,SampleTabPrintState.None,SampleTabDangerState.None,null,null,null,null,null,null,null),
                    new SampleTabSpecification(SampleTabType.Worklist,"IDS_MENU_WORK_ORDER",new List<ReportType>(){ReportType.BloodRoutine}, null,null,null,null,null,SampleScanState.None,SampleTabPrintState.None,SampleTabDangerState.None,null,null,null,null,null,null,null),
                    new SampleTabSpecification(SampleTabType.Custom2,"IDS_UNCOMPLETE",new List<ReportType>(){ReportType.BloodRoutine}, null,null,null,null,new List<SampleTabSampleState>(){SampleTabSampleState.Uncomplete },SampleScanState.ScanFail,SampleTabPrintState.None,SampleTabDangerState.None,null,null,null,null,null,null,null),
					new SampleTabSpecification(SampleTabType.Custom3,"IDS_MENU_WAIT_MANUAL_AUDIT_SAMPLES",new List<ReportType>(){ReportType.BloodRoutine}, null,null,null,null,new List<SampleTabSampleState>(){SampleTabSampleState.WaitManualAudit,SampleTabSampleState.WaitComm,SampleTabSampleState.PreAudited},SampleScanState.ScanFail,SampleTabPrintState.None,SampleTabDangerState.None,null,null,null,null,null,null,null),
                    new SampleTabSpecification(SampleTabType.Custom4,"IDS_MENU_WAIT_MICRO_CHECK_SAMPLES",new List<ReportType>(){ReportType.BloodRoutine}, null,null,null,null,new List<SampleTabSampleState>(){SampleTabSampleState.WaitMicroCheckAudit },SampleScanState.None,SampleTabPrintState.None,SampleTabDangerState.None,null,null,null,null,null,null,null),
                    new SampleTabSpecification(SampleTabType.Custom5,"IDS_MENU_WAIT_COMM_SAMPLES",new List<ReportType>(){ReportType.BloodRoutine}, null,null,null,null,new List<SampleTabSampleState>(){SampleTabSampleState.Uncomplete ,SampleTabSampleState.WaitComm,SampleTabSampleState.PreComm,SampleTabSampleState.WaitComm },SampleScanState.None,SampleTabPrintState.None,SampleTabDangerState.None,null,null,null,null,null,null,null),
                    new SampleTabSpecification(SampleTabType.None,"IDS_COUNT_USRR_DEFINED",new List<ReportType>(){ReportType.BloodRoutine}, null,null,null,null,null,SampleScanState.None,SampleTabPrintState.None,SampleTabDangerState.None,null,null,null,null,null,null,null)
                };
            // Every path both assigns the static field and returns the list, so the constructor's
            // assignment and the field hold the same instance.
            return sampleTabSpecificationCollection;
        }
    }
}
