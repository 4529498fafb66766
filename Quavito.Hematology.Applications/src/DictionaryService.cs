namespace Quavito.Hematology.Applications
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Reflection;
    using System.ServiceModel;

    using Quavito.Hematology.CommonTypes;
    using Quavito.Hematology.CoreDomains;
    using Quavito.Hematology.Utility;

    /// <summary>
    /// DictionaryService service.
    /// </summary>
    [ServiceContract(Name = "DictionaryService", Namespace = "http://lab.example/")]
    [ServiceBehavior(
        Name = "DictionaryService",
        Namespace = "http://lab.example/",
        ConcurrencyMode = ConcurrencyMode.Multiple,
        InstanceContextMode = InstanceContextMode.Single)]
    public class DictionaryService
    {
        #region IDictionaryService Members

        /// <summary>
        /// Get all cellavision configured encoding entries.
        /// </summary>
        /// <returns>Result.</returns>
        [OperationContract]
        public CellaVisionConfigEncodingEntry[] GetCellaVisionEncodings()
        {
            // InstanceContextMode.Single with ConcurrencyMode.Multiple lets one instance serve all
            // clients at once. The class has no fields, so nothing here needs locking. Most
            // operations return shared static objects that WCF serializes into each reply, so
            // clients get copies of them.
            return CellaVisionConfigEncodingEntry.Entries;
        }

        /// <summary>
        /// Get analyze words.
        /// </summary>
        /// <returns>AnalyzeModeWordsProvider.</returns>
        [OperationContract]
        public AnalyzeModeWordsProvider GetAnalyzeModeWords()
        {
            // The words providers are handed out as their shared Instance; each call serializes
            // their current contents.
            return AnalyzeModeWordsProvider.Instance;
        }

        /// <summary>
        /// Get sample emergency words.
        /// </summary>
        /// <returns>SampleEmergencyWordsProvider.</returns>
        [OperationContract]
        public SampleEmergencyWordsProvider GetSampleEmergencyWords()
        {
            return SampleEmergencyWordsProvider.Instance;
        }

        /// <summary>
        /// Get parameter name words.
        /// </summary>
        /// <returns>ParaNameWordsProvider.</returns>
        [OperationContract]
        public ParaNameWordsProvider GetParamNameWords()
        {
            return ParaNameWordsProvider.Instance;
        }

        /// <summary>
        /// 获取单位转换信息集合
        /// </summary>
        /// <returns>单位转换信息集合</returns>
        [OperationContract]
        public UnitConvertInfoCollection GetUnitConvertInfos()
        {
            return UnitConvertInfoCollection.Instance;
        }

        /// <summary>
        /// 获取单位转换信息集合
        /// </summary>
        /// <returns>单位转换信息集合</returns>
        [OperationContract]
        public NoCanEditParamCollection GetNoCanEditParamCollection()
        {
            // Returns the NoCanEditParamCollection singleton.
            return NoCanEditParamCollection.Instance;
        }

        /// <summary>
        /// 获取CRP参数集合。
        /// </summary>
        /// <returns>客户端中CRP参数集合。</returns>
        [OperationContract]
        public CrpParamCollection GetCrpParamCollection()
        {
            return CrpParamCollection.Instance;
        }

        /// <summary>
        /// 获取SAA参数集合。
        /// </summary>
        /// <returns>客户端中SAA参数集合。</returns>
        [OperationContract]
        public SaaParamCollection GetSaaParamCollection()
        {
            return SaaParamCollection.Instance;
        }

        /// <summary>
        /// 获取cellavision模式下扩展参数集合。
        /// </summary>
        /// <returns>客户端cellavision模式下扩展参数集合。</returns>
        [OperationContract]
        public CellaVisionExpandParamCollection GetCellaVisionExpandParamCollection()
        {
            return CellaVisionExpandParamCollection.Instance;
        }

        /// <summary>
        /// 获取显示Cellavision参数排序。
        /// </summary>
        /// <returns>显示Cellavision参数排序。</returns>
        [OperationContract]
        public CellaVisionCellCategoryOrderCollection GetCellaVisionCellCategoryOrderCollection()
        {
            return CellaVisionCellCategoryOrderCollection.Instance;
        }

        /// <summary>
        /// 获取显示Cellavision参数排序。
        /// </summary>
        /// <returns>显示Cellavision参数排序。</returns>
        [OperationContract]
        public CellaVisionMophologyTypesOrderCollection GetCellaVisionMophologyTypesOrderCollection()
        {
            return CellaVisionMophologyTypesOrderCollection.Instance;
        }

        /// <summary>
        /// 获取键盘按键名.
        /// </summary>
        /// <returns>键盘按键名.</returns>
        [OperationContract]
        public KeyboardKeyWordsProvider GetKeyboardKeyWords()
        {
            return KeyboardKeyWordsProvider.Instance;
        }

        /// <summary>
        /// 获取微量资源单参数集合。
        /// </summary>
        /// <returns>微量资源单参数集合。</returns>
        [OperationContract]
        public MicroCheckParaNameWordsProvider GetMicroCheckParaNameWords()
        {
            return MicroCheckParaNameWordsProvider.Instance;
        }

        /// <summary>
        /// 获取警报信息ID字典。Key为警报枚举，Value为ID。
        /// </summary>
        /// <returns>警报信息ID字典。</returns>
        [OperationContract]
        public Dictionary<AbnormalAlert, string> GetAbnormalAlertMap()
        {
            // Built fresh on every call from the DisplayIdsAttribute of each AbnormalAlert field
            // the helper returns. GetValue(null) reads a static field, which for an enum member is
            // its value.
            Dictionary<AbnormalAlert, string> result = new Dictionary<AbnormalAlert, string>();
            List<KeyValuePair<FieldInfo, DisplayIdsAttribute>> kvpList =
                ReflectionHelper.ReadStaticFieldAttributes<DisplayIdsAttribute>(typeof(AbnormalAlert));

            foreach (KeyValuePair<FieldInfo, DisplayIdsAttribute> kvp in kvpList)
            {
                // Dictionary.Add throws ArgumentException on a repeated key. Two returned fields
                // sharing one enum value would fail the whole call.
                result.Add((AbnormalAlert)kvp.Key.GetValue(null), kvp.Value.DisplayIds);
            }

            return result;
        }

        /// <summary>
        /// 获取试剂类型ID字典。Key为试剂类型枚举，Value为试剂类型ID。
        /// </summary>
        /// <returns>试剂类型ID字典。</returns>
        [OperationContract]
        public Dictionary<ReagentType, string> GetReagentTypeMap()
        {
            // Built the same way as GetAbnormalAlertMap but for ReagentType; the same
            // duplicate-value rule applies.
            Dictionary<ReagentType, string> result = new Dictionary<ReagentType, string>();
            List<KeyValuePair<FieldInfo, DisplayIdsAttribute>> kvpList =
                ReflectionHelper.ReadStaticFieldAttributes<DisplayIdsAttribute>(typeof(ReagentType));

            foreach (KeyValuePair<FieldInfo, DisplayIdsAttribute> kvp in kvpList)
            {
                result.Add((ReagentType)kvp.Key.GetValue(null), kvp.Value.DisplayIds);
            }

            return result;
        }

        /// <summary>
        /// 获取试剂IDS字典。Key为试剂类型枚举，试剂名称。
        /// </summary>
        /// <returns>试剂类型ID字典。</returns>
        [OperationContract]
        public Dictionary<ReagentType, string> GetReagentUnitMap()
        {
            // This map comes from ReagentHelper instead of being built from attributes here.
            return ReagentHelper.GetReagentUnitDic();
        }

        /// <summary>
        /// 获取微量资源单参数ids的字典。
        /// </summary>
        /// <returns>微量资源单参数ids的字典。</returns>
        [OperationContract]
        public Dictionary<string, string> GetMicroCheckIdsMap()
        {
            // The map object is shared with the rest of the server; this service only reads it.
            return MicroCheckParaNameWords.ParamIdsMap;
        }

        /// <summary>
        /// 获取微量资源单主要参数列表。
        /// </summary>
        /// <returns>微量资源单主要参数列表。</returns>
        [OperationContract]
        public List<string> GetMicroCheckMajorParamList()
        {
            return MicroCheckParaNameWords.MajorParamList;
        }

        /// <summary>
        /// 获取微量资源单参数简写的字典。
        /// </summary>
        /// <returns>微量资源单参数简写的字典。</returns>
        [OperationContract]
        public Dictionary<string, string> GetMicroAbbreviations()
        {
            return MicroCheckParaNameWords.MicroAbbreviation;
        }

        /// <summary>
        /// 获取参数ids的字典.
        /// </summary>
        /// <returns>参数ids的字典。.</returns>
        [OperationContract]
        public Dictionary<string, string> GetParamIdsMap()
        {
            return ParaNameWords.ParamIdsMap;
        }

        /// <summary>
        /// 获取Hba1c参数的所有参数(无缩略名)
        /// </summary>
        /// <returns>返回Hba1c参数的所有参数</returns>
        [OperationContract]
        public Dictionary<string, string> GetA1cParamContainUnitIdsMap()
        {
            return ParaNameWords.A1cParamDescriptionDict;
        }

        /// <summary>
        /// 获取样本标签页的默认设置。
        /// </summary>
        /// <returns>样本标签页的默认设置。</returns>
        [OperationContract]
        public List<SampleTabSpecification> GetDefaultSampleTabSpecification()
        {
            return SampleClassificationTypeHelper.DefaultSampleTabSpecification;
        }

        /// <summary>
        /// 获取所有参考范围组ID。
        /// </summary>
        /// <returns>所有参考范围组ID。</returns>
        [OperationContract]
        public List<string> GetAllRefGroupIds()
        {
            return CommonTypes.RefGroupHelper.AllRefGroupIds;
        }

        /// <summary>
        /// 获取参数配置类。
        /// </summary>
        /// <returns>参数配置类。</returns>
        [OperationContract]
        public ParamConstValues GetParamConstValues()
        {
            return ParamConstValues.Instance;
        }

        /// <summary>
        /// 获取所有复检原因。
        /// </summary>
        /// <returns>所有复检原因。</returns>
        [OperationContract]
        public List<string> GetRecheckInstructions()
        {
            // ToList copies the instructions into a new list on each call.
            return RecheckInstructionWords.AllInstructions.ToList();
        }

        /// <summary>
        /// Get RecheckInstructionIdsMap instruction-ids pairs.
        /// </summary>
        /// <returns>RecheckInstructionIdsMap.</returns>
        [OperationContract]
        public Dictionary<string, string> GetRecheckInstructionIdsMap()
        {
            return RecheckInstructionWords.InstructionIDSMap;
        }

        /// <summary>
        /// Get saa diluent recheck instruction.
        /// </summary>
        /// <returns>saa diluent recheck instruction.</returns>
        [OperationContract]
        public string GetSaaDiluentRecheckInstruction()
        {
            // A fixed literal, not read from RecheckInstructionWords. Every client receives
            // exactly this string.
            return "SAADiluentRecheck";
        }

        /// <summary>
        /// Get sample tab whether allow be customized information.
        /// </summary>
        /// <returns>sample tab whether allow be customized information</returns>
        [OperationContract]
        public Dictionary<SampleTabType, SampleTabAllowCustomizedLevel> GetTabAllowCustomizedInfos()
        {
            return SampleClassificationTypeHelper.SampleTabTypeAllowCustomizedInfos;
        }

        /// <summary>
        /// Get the tab sample state-report type information dictionary.
        /// </summary>
        /// <returns>The tab sample state-report type information dictionary.</returns>
        [OperationContract]
        public Dictionary<SampleTabSampleState, ReportType[]> GetTabSampleStateReportTypeInfo()
        {
            return SampleClassificationTypeHelper.SampleTabSampleStateReportTypeInfo;
        }

        /// <summary>
        /// Get the tab reexam state-report type information dictionary.
        /// </summary>
        /// <returns>The tab reexam state-report type information dictionary.</returns>
        [OperationContract]
        public Dictionary<ReexamState, ReportType[]> GetTabReexamStateInfo()
        {
            return SampleClassificationTypeHelper.ReexamStateReportTypeInfo;
        }

        /// <summary>
        /// Get all instruments can have different count channel types.
        /// </summary>
        /// <returns>Instruments and its count channel types.</returns>
        [OperationContract]
        public Dictionary<InstrumentType, List<CountChannelType>> GetInstrumentsChannelTypes()
        {
            Dictionary<InstrumentType, List<CountChannelType>> instrumentAndChannelTypes = new Dictionary<InstrumentType, List<CountChannelType>>();

            // Enum.GetValues returns every defined value. Except removes UNI and also yields each
            // remaining value only once, so the Add below never meets a duplicate key.
            IEnumerable<InstrumentType> allTypes = Enum.GetValues(typeof(InstrumentType)).Cast<InstrumentType>();
            List<InstrumentType> workingTypes = allTypes.Except(new[] { InstrumentType.None }).ToList();

            foreach (InstrumentType type in workingTypes)
            {
                // InstrumentService is queried for every type on every call; nothing is cached.
                // Example: an enum of four values including UNI gives three entries.
                List<CountChannelType> channelTypes = InstrumentService.Instance.GetInstrumentsChannelTypes(type);
                instrumentAndChannelTypes.Add(type, channelTypes);
            }

            return instrumentAndChannelTypes;
        }

        /// <summary>
        /// Get report type-ids dictionary.
        /// </summary>
        /// <returns>Report type-ids dictionary.</returns>
        [OperationContract]
        public Dictionary<ReportType, string> GetReportTypeEnumToIdsDict()
        {
            return ReportTypeHelper.ReportTypeEnumToIdsDict;
        }

        /// <summary>
        /// 获取A1C serial包含的所有机型
        /// </summary>
        /// <returns>A1Cserial包含的所有机型</returns>
        [OperationContract]
        public List<InstrumentType> GetHbA1cInstrumentTypes()
        {
            return InstrumentSerials.A1cSerial.Instruments;
        }

        /// <summary>
        /// Geet report type-tests dictionary.
        /// </summary>
        /// <returns>Report type-tests dictionary.</returns>
        [OperationContract]
        public Dictionary<ReportType, TestType[]> GetReportTypeTests()
        {
            return ReportTypeHelper.ReportTypeTests;
        }

        /// <summary>
        /// 获取 AnalyzeModeToGroupDict。
        /// </summary>
        /// <returns>AnalyzeModeToGroupDict。</returns>
        [OperationContract]
        public Dictionary<string, AnalyzeModeGroup> GetAnalyzeModeToGroupDict()
        {
            return AnalyzeModeWords.AnalyzeModeToGroupDict;
        }

        /// <summary>
        /// 获取 BloodModeToSupportReportTypesDict 字典。
        /// </summary>
        /// <returns>BloodModeToSupportReportTypesDict 字典。</returns>
        [OperationContract]
        public Dictionary<BloodMode, ReportType[]> GetBloodModeToSupportReportTypesDict()
        {
            return BloodModeHelper.BloodModeToSupportReportTypesDict;
        }

        /// <summary>
        /// Get ReportTypeAnalyzeModeGroupses.
        /// </summary>
        /// <returns>ReportTypeAnalyzeModeGroupses.</returns>
        [OperationContract]
        public Dictionary<ReportType, AnalyzeModeGroup[]> GetReportTypeAnalyzeModeGroupses()
        {
            return ReportTypeHelper.ReportTypeAnalyzeModeGroupses;
        }

        /// <summary>
        /// Get sample mode - report types relation.
        /// </summary>
        /// <returns>Sample mode - report types relation.</returns>
        [OperationContract]
        public Dictionary<SampleMode, ReportType[]> GetSampleModeReportTypes()
        {
            return SampleModeHelper.SampleModeReportTypes;
        }

        /// <summary>
        /// Get report types concern danger.
        /// </summary>
        /// <returns>Report type - concern danger relation.</returns>
        [OperationContract]
        public Dictionary<ReportType, bool> GetReportTypesConcernDanger()
        {
            return ReportTypeHelper.IsReportTypesConcernDanger;
        }

        /// <summary>
        /// Get param id collection.
        /// </summary>
        /// <returns>param id collection.</returns>
        [OperationContract]
        public Dictionary<InstrumentType, ThirdPartyScanningCellCategoryParamMap> GetScanParamIdsMap()
        {
            // Unlike the neighbouring static properties, this map comes from a method call on
            // every request.
            return ThirdPartyScanningCellCategoryTypes.GetCellCategoryParamMap();
        }

        /// <summary>
        /// Get scan mophology param IdsMap.
        /// </summary>
        /// <returns>scan mophology param IdsMap.</returns>
        [OperationContract]
        public Dictionary<InstrumentType, ThirdPartyScanningMophologyParamMap> GetScanMophologyParamIdsMap()
        {
            return ThirdPartyScanningMophologyTypes.GetCellMophologyParamMap();
        }

        /// <summary>
        /// 获取 CSSerial 包含的所有机型
        /// </summary>
        /// <returns>CSSerial 包含的所有机型</returns>
        [OperationContract]
        public List<InstrumentType> GetCSSerialInstrumentTypes()
        {
            return InstrumentSerials.BC75CSSerial.Instruments;
        }

        /// <summary>
        /// Get count channels map.
        /// </summary>
        /// <returns>ScanParamIdsMapTypes.</returns>
        [OperationContract]
        public Dictionary<string, CountChannelType[]> GetCountChannelsMap()
        {
            return AnalyzeModeWords.AnalyseModeCountChannelMap;
        }

        #endregion //IDictionaryService Members
    }
}
