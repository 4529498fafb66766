/*
 * Keeps client-side copies of dictionary data from a remote DictionaryService, reached over a
 * basic HTTP WCF binding: parameter name words, id maps, unit conversions, report-type tables,
 * scanner parameter maps and similar lookups. Synchronize fills the instance fields in a fixed
 * order. It skips any field that is already non-null and returns false at the first checked item
 * that stays null, so a later call fetches only what is still missing. Every remote call goes
 * through a connection's CallStatic, with CreateClient as the client factory. The static
 * properties read the fields of ClientServiceOP.Instance.DictionaryService rather than the object
 * they are called on, so they return data only after that shared instance has synchronized. Three
 * instance properties instead hand a field getter and a loader to the base class GetEntry.
 */
#region

using System.Collections.Generic;
using System.ServiceModel;
using Quavito.Hematology.ConfigService;
using Quavito.Hematology.CommonTypes;

#endregion

namespace Quavito.Hematology.LabXpertServices
{
    /// <summary>
    /// Dictionary service proxy.
    /// </summary>
    public class DictionaryServiceOP : ServiceOPBase
    {
        /// <summary>
        /// Initializes a new instance of the DictionaryServiceOP.
        /// </summary>
        public DictionaryServiceOP(ClientServiceOP srcClientService)
        {
            // Most Synchronize fetches and every GetEntry loader call through this object's
            // ConnectionInternal. A null argument is therefore rejected here instead of failing
            // later inside the first remote call.
            if (srcClientService == null)
            {
                throw new System.ArgumentNullException("srcClientService");
            }

            this.clientService = srcClientService;
        }

        /// <summary>
        /// Connection owner given to the constructor. Most fetches in Synchronize use it, but the
        /// unit conversion, no-edit, CRP, SAA and three CellaVision list fetches go through
        /// ClientServiceOP.Instance instead.
        /// </summary>
        private ClientServiceOP clientService;
        /// <summary>
        /// Synchronize treats a null field as not yet fetched and calls the service only for null
        /// fields. It never replaces a non-null value, so a field that has loaded keeps that value
        /// for later calls.
        /// </summary>
        private ParaNameWordsProvider paramNameWords;
        private List<UnitConvertInfo> unitConvertInfos;
        /// <summary>
        /// The explicit null is the same as the default. Synchronize replaces this list with an
        /// empty list when the server sends nothing, so after the first attempt it is never null
        /// again.
        /// </summary>
        private List<string> noCanEditParams = null;
        private List<string> crpParams;
        private List<string> saaParams;
        private KeyboardKeyWordsProvider keyboardKeyWords;
        private MicroCheckParaNameWordsProvider microCheckParaNameWords;
        private Dictionary<AbnormalAlert, string> alertIdsMap;
        private Dictionary<ReagentType, string> reagentIdsMap;
        private Dictionary<ReagentType, string> reagentUnitMap;
        private Dictionary<string, string> microCheckIdsMap;
        private string[] microCheckMajorParamList;
        private Dictionary<string, string> microAbbreviations;
        private Dictionary<string, string> paramIdsMap;
        private Dictionary<string, string> a1cParamContainUnitIdsMap;
        private ParamConstValues paramConstValues;
        private string[] recheckInstructions;
        private string[] allRefGroupIds;
        private Dictionary<string, string> recheckInstructionIdsMap;
        /// <summary>
        /// Synchronize does not touch this field, cellaVisionEncodings or sampleEmergencyWords.
        /// Only the GetEntry loaders in their properties assign them.
        /// </summary>
        private string saaDiluentRecheckInstruction;
        private AnalyzeModeWordsProvider analyzeModeWords;
        private SampleTabSpecification[] defaultSampleTabSpecification;
        private Dictionary<SampleTabType, SampleTabAllowCustomizedLevel> allowCustomizedTabsInfos;
        /// <summary>
        /// Synchronize fetches this map but does not check the result. A null reply therefore
        /// leaves synchronization successful while InstrumentsChannelTypes returns null.
        /// </summary>
        private Dictionary<InstrumentType, CountChannelType[]> instrumentsChannelTypes;
        private Dictionary<ReportType, string> reportTypeEnumToIdsDict;
        private InstrumentType[] hbA1cInstrumentTypes;
        private Dictionary<ReportType, TestType[]> reportTypeTests;
        private Dictionary<string, AnalyzeModeGroup> analyzeModeToGroupDict;
        private Dictionary<BloodMode, ReportType[]> bloodModeToSupportReportTypesDict;
        private Dictionary<ReportType, AnalyzeModeGroup[]> reportTypeAnalyzeModeGroupses;
        private Dictionary<SampleTabSampleState, ReportType[]> sampleTabSampleStateReportTypeInfo;
        private Dictionary<ReexamState, ReportType[]> reexamStateReportTypeInfo;
        private Dictionary<SampleMode, ReportType[]> sampleModeToSupportReportTypesDict;
        private Dictionary<ReportType, bool> isReportTypesConcernDanger;
        private Dictionary<InstrumentType, ThirdPartyScanningCellCategoryParamMap> scanParamIdsMap;
        private Dictionary<InstrumentType, ThirdPartyScanningMophologyParamMap> scanMophoParamIdsMap;
        private List<string> cvExpandParams;
        private List<string> cvCellCategoryOrder;
        private List<string> cvMophologyTypesOrder;
        private InstrumentType[] csSerialInstrumentTypes;
        private CellaVisionConfigEncodingEntry[] cellaVisionEncodings;
        private SampleEmergencyWordsProvider sampleEmergencyWords;
        private Dictionary<string, CountChannelType[]> analyseModeCountChannelMap;

        #region DictionaryServiceOP Service Channel

        /// <summary>
        /// Initializes the service proxy.
        /// </summary>
        /// <returns>true if init proxy successful.</returns>
        internal bool Synchronize()
        {
            // This is set only just before the final return true. The finally block therefore sees
            // false after every early return and after any exception thrown by a remote call.
            bool isSuccess = false;
            // Each read...Ok flag records whether its item was non-null after its fetch. Flags for
            // items that were never reached keep false, so the failure log shows how far the
            // sequence got before stopping.
            bool readParamNameWordsOk = false;
            // These hold the raw replies only so the log can show them. They stay null when the
            // field was already filled on an earlier call and no request was made.
            UnitConvertInfoCollection unitCollection = null;
            bool readUnitConvertInfoOk = false;
            NoCanEditParamCollection noEidtParamsCollection = null;

            CrpParamCollection crpParamsCollection = null;
            SaaParamCollection saaParamsCollection = null;
            CellaVisionExpandParamCollection expandCollection = null;

            bool readKeyboardKeyWordsOk = false;
            bool readAlertIdsMapOk = false;
            bool readReagentIdsMapOk = false;
            bool readReagentUnitMapOk = false;
            bool readMicroCheckIdsMapOk = false;
            bool readMicroCheckMajorParamListOk = false;
            bool readMicroCheckWordsOk = false;
            bool readParamIdsMapOk = false;
            bool readRecheckInstructionOk = false;
            bool readParamConstValuesOk = false;
            bool readAllRefGroupIdsOk = false;
            bool readRecheckInstructionIdsMapOk = false;
            bool readAnalyzeModeWordsOk = false;
            bool readDefaultSampleTabSpecificationOk = false;
            bool readAllowCustomizedTabsInfosOk = false;
            bool readReportTypeEnumToInfoIdOk = false;
            bool readHbA1cInstrumentTypesOk = false;
            bool readReportTypeTestsOk = false;
            bool readAnalyzeModeToGroupDictOk = false;
            bool readBloodModeToSupportReportTypesDictOk = false;
            bool readReportTypeAnalyzeModeGroupsesOk = false;
            bool readSampleTabSampleStateReportTypeInfoOk = false;
            bool readReexamStateReportTypeInfoOk = false;
            bool readSampleModeToSupportReportTypesDictOk = false;
            bool readA1cParamContainUnitIdsMapOK = false;
            bool readIsReportTypesConcernDangerOk = false;
            bool readScanParamIdsMapOk = false;
            bool readScanRbcMophoParamIdsMapOk = false;
            bool readCvExpandParamOK = false;
            bool readCvCellCategoryOrderOK = false;
            bool readCvMophologyTypesOrderOK = false;
            bool readCSSerialInstrumentTypesOk = false;
            bool readCountChannelMapOK = false;

            try
            {
                // This guarded pattern repeats below: call the service only while the field is
                // null, then require a non-null value before going on. After a partial failure, a
                // retry skips the items already held and requests only the rest.
                if (paramNameWords == null)
                {
                    paramNameWords = clientService.ConnectionInternal.CallStatic<DictionaryServiceClient, ParaNameWordsProvider>(CreateClient, c => c.GetParamNameWords, null);
                }
                readParamNameWordsOk = paramNameWords != null;
                if (!readParamNameWordsOk)
                {
                    return false;
                }

                if (this.unitConvertInfos == null)
                {
                    // The reply's Infos are copied into a new List. A null reply leaves the field
                    // null, and the success check that comes after the SAA fetch turns that into
                    // failure.
                    unitCollection = ClientServiceOP.Instance.ConnectionInternal.CallStatic<DictionaryServiceClient, UnitConvertInfoCollection>(CreateClient, c => c.GetUnitConvertInfos, null);
                    this.unitConvertInfos = unitCollection == null ? null : new List<UnitConvertInfo>(unitCollection.Infos);
                }

                if (noCanEditParams == null)
                {
                    noEidtParamsCollection = ClientServiceOP.Instance.ConnectionInternal.CallStatic<DictionaryServiceClient, NoCanEditParamCollection>(CreateClient, c => c.GetNoCanEditParamCollection, null);
                    // A null reply becomes an empty list. The field then counts as loaded, has no
                    // success check, and is not requested again by a later Synchronize. For
                    // example, if the server sends nothing, NoCanEditParams returns an empty list
                    // for the rest of the object's life.
                    this.noCanEditParams = noEidtParamsCollection == null ? new List<string>() : new List<string>(noEidtParamsCollection.NoCanEditParams);
                }

                if (crpParams == null)
                {
                    crpParamsCollection = ClientServiceOP.Instance.ConnectionInternal.CallStatic<DictionaryServiceClient, CrpParamCollection>(CreateClient, c => c.GetCrpParamCollection, null);
                    // This uses the same empty-list rule as the no-edit list, so neither the CRP
                    // list nor the SAA list below can make Synchronize return false.
                    this.crpParams = crpParamsCollection == null ? new List<string>() : new List<string>(crpParamsCollection.CrpParams);
                }

                if (saaParams == null)
                {
                    saaParamsCollection = ClientServiceOP.Instance.ConnectionInternal.CallStatic<DictionaryServiceClient, SaaParamCollection>(CreateClient, c => c.GetSaaParamCollection, null);
                    this.saaParams = saaParamsCollection == null ? new List<string>() : new List<string>(saaParamsCollection.SaaParams);
                }

                // This check comes after the three list fetches. Those lists are therefore loaded
                // even when unit conversion data is missing and the method then returns false.
                readUnitConvertInfoOk = unitConvertInfos != null;
                if (!readUnitConvertInfoOk)
                {
                    return false;
                }

                if (keyboardKeyWords == null)
                {
                    keyboardKeyWords = clientService.ConnectionInternal.CallStatic<DictionaryServiceClient, KeyboardKeyWordsProvider>(CreateClient, c => c.GetKeyboardKeyWords, null);
                }
                readKeyboardKeyWordsOk = keyboardKeyWords != null;
                if (!readKeyboardKeyWordsOk)
                {
                    return false;
                }

                // The reagent id and reagent unit maps below are checked like the others, but
                // their flags are not among the logged arguments. A failure at either one appears
                // in the log only as the earlier flags being true and the later ones false.
                if (alertIdsMap == null)
                {
                    alertIdsMap = clientService.ConnectionInternal.CallStatic<DictionaryServiceClient, Dictionary<AbnormalAlert, string>>(CreateClient, c => c.GetAbnormalAlertMap, null);
                }
                readAlertIdsMapOk = alertIdsMap != null;
                if (!readAlertIdsMapOk)
                {
                    return false;
                }

                if (reagentIdsMap == null)
                {
                    reagentIdsMap = clientService.ConnectionInternal.CallStatic<DictionaryServiceClient, Dictionary<ReagentType, string>>(CreateClient, c => c.GetReagentTypeMap, null);
                }
                readReagentIdsMapOk = reagentIdsMap != null;
                if (!readReagentIdsMapOk)
                {
                    return false;
                }

                if (reagentUnitMap == null)
                {
                    reagentUnitMap = clientService.ConnectionInternal.CallStatic<DictionaryServiceClient, Dictionary<ReagentType, string>>(CreateClient, c => c.GetReagentUnitMap, null);
                }
                readReagentUnitMapOk = reagentUnitMap != null;
                if (!readReagentUnitMapOk)
                {
                    return false;
                }

                if (microCheckIdsMap == null)
                {
                    microCheckIdsMap = clientService.ConnectionInternal.CallStatic<DictionaryServiceClient, Dictionary<string, string>>(CreateClient, c => c.GetMicroCheckIdsMap, null);
                }
                readMicroCheckIdsMapOk = microCheckIdsMap != null;
                if (!readMicroCheckIdsMapOk)
                {
                    return false;
                }

                if (microAbbreviations == null)
                {
                    // The last argument here is an empty dictionary, where every other call in
                    // this file passes null. No success check follows, so this item never stops
                    // synchronization.
                    microAbbreviations = clientService.ConnectionInternal.CallStatic<DictionaryServiceClient, Dictionary<string, string>>(CreateClient, c => c.GetMicroAbbreviations, new Dictionary<string, string>());
                }

                if (microCheckMajorParamList == null)
                {
                    microCheckMajorParamList = clientService.ConnectionInternal.CallStatic<DictionaryServiceClient, string[]>(CreateClient, c => c.GetMicroCheckMajorParamList, null);
                }
                readMicroCheckMajorParamListOk = microCheckMajorParamList != null;
                if (!readMicroCheckMajorParamListOk)
                {
                    return false;
                }

                if (microCheckParaNameWords == null)
                {
                    microCheckParaNameWords = clientService.ConnectionInternal.CallStatic<DictionaryServiceClient, MicroCheckParaNameWordsProvider>(CreateClient, c => c.GetMicroCheckParaNameWords, null);
                }
                readMicroCheckWordsOk = microCheckParaNameWords != null;
                if (!readMicroCheckWordsOk)
                {
                    return false;
                }

                if (paramIdsMap == null)
                {
                    paramIdsMap = clientService.ConnectionInternal.CallStatic<DictionaryServiceClient, Dictionary<string, string>>(CreateClient, c => c.GetParamIdsMap, null);
                }
                readParamIdsMapOk = paramIdsMap != null;
                if (!readParamIdsMapOk)
                {
                    return false;
                }

                // The sample tab specification is fetched before the constant values and the
                // reference group ids, which differs from the order of the logged flags. Read the
                // log by flag name, not by position.
                if (defaultSampleTabSpecification == null)
                {
                    defaultSampleTabSpecification = clientService.ConnectionInternal.CallStatic<DictionaryServiceClient, SampleTabSpecification[]>(CreateClient, c => c.GetDefaultSampleTabSpecification, null);
                }
                readDefaultSampleTabSpecificationOk = defaultSampleTabSpecification != null;
                if (!readDefaultSampleTabSpecificationOk)
                {
                    return false;
                }

                if (paramConstValues == null)
                {
                    paramConstValues = clientService.ConnectionInternal.CallStatic<DictionaryServiceClient, ParamConstValues>(CreateClient, c => c.GetParamConstValues, null);
                }
                readParamConstValuesOk = paramConstValues != null;
                if (!readParamConstValuesOk)
                {
                    return false;
                }

                if (allRefGroupIds == null)
                {
                    // Reference group ids are fetched, then the channel types map, and only then
                    // are the group ids checked. Channel types are therefore requested even when
                    // the group ids come back null.
                    allRefGroupIds = clientService.ConnectionInternal.CallStatic<DictionaryServiceClient, string[]>(CreateClient, c => c.GetAllRefGroupIds, null);
                }

                if (instrumentsChannelTypes == null)
                {
                    instrumentsChannelTypes = clientService.ConnectionInternal.CallStatic<DictionaryServiceClient, Dictionary<InstrumentType, CountChannelType[]>>(CreateClient, c => c.GetInstrumentsChannelTypes, null);
                }

                readAllRefGroupIdsOk = allRefGroupIds != null;
                if (!readAllRefGroupIdsOk)
                {
                    return false;
                }

                {
                    // Each braced block with ?? behaves like the if-null guards: it keeps an
                    // existing value and otherwise takes the service reply.
                    recheckInstructions = recheckInstructions ?? clientService.ConnectionInternal.CallStatic<DictionaryServiceClient, string[]>(CreateClient, c => c.GetRecheckInstructions, null);
                }

                readRecheckInstructionOk = recheckInstructions != null;
                if (!readRecheckInstructionOk)
                {
                    return false;
                }

                {
                    recheckInstructionIdsMap = recheckInstructionIdsMap ?? clientService.ConnectionInternal.CallStatic<DictionaryServiceClient, Dictionary<string, string>>(CreateClient, c => c.GetRecheckInstructionIdsMap, null);
                }
                readRecheckInstructionIdsMapOk = recheckInstructionIdsMap != null;
                if (!readRecheckInstructionIdsMapOk)
                {
                    return false;
                }

                {
                    analyzeModeWords = analyzeModeWords ?? clientService.ConnectionInternal.CallStatic<DictionaryServiceClient, AnalyzeModeWordsProvider>(CreateClient, c => c.GetAnalyzeModeWords, null);
                }
                readAnalyzeModeWordsOk = analyzeModeWords != null;
                if (!readAnalyzeModeWordsOk)
                {
                    return false;
                }

                {
                    allowCustomizedTabsInfos = allowCustomizedTabsInfos ?? clientService.ConnectionInternal.CallStatic<DictionaryServiceClient, Dictionary<SampleTabType, SampleTabAllowCustomizedLevel>>(CreateClient, c => c.GetTabAllowCustomizedInfos, null);
                }
                readAllowCustomizedTabsInfosOk = allowCustomizedTabsInfos != null;
                if (!readAllowCustomizedTabsInfosOk)
                {
                    return false;
                }

                {
                    reportTypeEnumToIdsDict = reportTypeEnumToIdsDict ?? clientService.ConnectionInternal.CallStatic<DictionaryServiceClient, Dictionary<ReportType, string>>(CreateClient, c => c.GetReportTypeEnumToIdsDict, null);
                }
                readReportTypeEnumToInfoIdOk = reportTypeEnumToIdsDict != null;
                if (!readReportTypeEnumToInfoIdOk)
                {
                    return false;
                }

                // HbA1c instrument types must be non-null to continue. An empty array still
                // passes, because only null is tested.
                if (hbA1cInstrumentTypes == null)
                {
                    hbA1cInstrumentTypes = clientService.ConnectionInternal.CallStatic<DictionaryServiceClient, InstrumentType[]>(CreateClient, c => c.GetHbA1cInstrumentTypes, null);
                }

                readHbA1cInstrumentTypesOk = hbA1cInstrumentTypes != null;
                if (!readHbA1cInstrumentTypesOk)
                {
                    return false;
                }

                if (reportTypeTests == null)
                {
                    reportTypeTests = clientService.ConnectionInternal.CallStatic<DictionaryServiceClient, Dictionary<ReportType, TestType[]>>(CreateClient, c => c.GetReportTypeTests, null);
                }
                readReportTypeTestsOk = reportTypeTests != null;
                if (!readReportTypeTestsOk)
                {
                    return false;
                }

                if (analyzeModeToGroupDict == null)
                {
                    analyzeModeToGroupDict = clientService.ConnectionInternal.CallStatic<DictionaryServiceClient, Dictionary<string, AnalyzeModeGroup>>(CreateClient, c => c.GetAnalyzeModeToGroupDict, null);
                }
                readAnalyzeModeToGroupDictOk = analyzeModeToGroupDict != null;
                if (!readAnalyzeModeToGroupDictOk)
                {
                    return false;
                }

                if (bloodModeToSupportReportTypesDict == null)
                {
                    bloodModeToSupportReportTypesDict = clientService.ConnectionInternal.CallStatic<DictionaryServiceClient, Dictionary<BloodMode, ReportType[]>>(CreateClient, c => c.GetBloodModeToSupportReportTypesDict, null);
                }
                readBloodModeToSupportReportTypesDictOk = bloodModeToSupportReportTypesDict != null;
                if (!readBloodModeToSupportReportTypesDictOk)
                {
                    return false;
                }

                if (reportTypeAnalyzeModeGroupses == null)
                {
                    reportTypeAnalyzeModeGroupses = clientService.ConnectionInternal.CallStatic<DictionaryServiceClient, Dictionary<ReportType, AnalyzeModeGroup[]>>(CreateClient, c => c.GetReportTypeAnalyzeModeGroupses, null);
                }
                readReportTypeAnalyzeModeGroupsesOk = reportTypeAnalyzeModeGroupses != null;
                if (!readReportTypeAnalyzeModeGroupsesOk)
                {
                    return false;
                }

                if (sampleTabSampleStateReportTypeInfo == null)
                {
                    sampleTabSampleStateReportTypeInfo = clientService.ConnectionInternal.CallStatic<DictionaryServiceClient, Dictionary<SampleTabSampleState, ReportType[]>>(CreateClient, c => c.GetTabSampleStateReportTypeInfo, null);
                }
                readSampleTabSampleStateReportTypeInfoOk = sampleTabSampleStateReportTypeInfo != null;
                if (!readSampleTabSampleStateReportTypeInfoOk)
                {
                    return false;
                }

                if (reexamStateReportTypeInfo == null)
                {
                    // The service operation names here and for the sample-mode map below differ
                    // from the field names, so search by operation name when tracing the server
                    // side.
                    reexamStateReportTypeInfo = clientService.ConnectionInternal.CallStatic<DictionaryServiceClient, Dictionary<ReexamState, ReportType[]>>(CreateClient, c => c.GetTabReexamStateInfo, null);
                }
                readReexamStateReportTypeInfoOk = reexamStateReportTypeInfo != null;
                if (!readReexamStateReportTypeInfoOk)
                {
                    return false;
                }

                if (sampleModeToSupportReportTypesDict == null)
                {
                    sampleModeToSupportReportTypesDict = clientService.ConnectionInternal.CallStatic<DictionaryServiceClient, Dictionary<SampleMode, ReportType[]>>(CreateClient, c => c.GetSampleModeReportTypes, null);
                }
                readSampleModeToSupportReportTypesDictOk = sampleModeToSupportReportTypesDict != null;
                if (!readSampleModeToSupportReportTypesDictOk)
                {
                    return false;
                }

                if (a1cParamContainUnitIdsMap == null)
                {
                    a1cParamContainUnitIdsMap = clientService.ConnectionInternal.CallStatic<DictionaryServiceClient, Dictionary<string, string>>(CreateClient, c => c.GetA1cParamContainUnitIdsMap, null);
                }
                readA1cParamContainUnitIdsMapOK = a1cParamContainUnitIdsMap != null;
                if (!readA1cParamContainUnitIdsMapOK)
                {
                    return false;
                }

                if (isReportTypesConcernDanger == null)
                {
                    isReportTypesConcernDanger = clientService.ConnectionInternal.CallStatic<DictionaryServiceClient, Dictionary<ReportType, bool>>(CreateClient, c => c.GetReportTypesConcernDanger, null);
                }
                readIsReportTypesConcernDangerOk = isReportTypesConcernDanger != null;
                if (!readIsReportTypesConcernDangerOk)
                {
                    return false;
                }

                if (scanParamIdsMap == null)
                {
                    // This map is keyed by instrument type. The Hema and CellaVision scan
                    // properties further down read its HemaSlideScanner and CVSlideScanner
                    // entries.
                    scanParamIdsMap = clientService.ConnectionInternal.CallStatic<DictionaryServiceClient, Dictionary<InstrumentType, ThirdPartyScanningCellCategoryParamMap>>(CreateClient, c => c.GetScanParamIdsMap, null);
                }
                readScanParamIdsMapOk = scanParamIdsMap != null;
                if (!readScanParamIdsMapOk)
                {
                    return false;
                }

                if (scanMophoParamIdsMap == null)
                {
                    scanMophoParamIdsMap = clientService.ConnectionInternal.CallStatic<DictionaryServiceClient, Dictionary<InstrumentType, ThirdPartyScanningMophologyParamMap>>(CreateClient, c => c.GetScanMophologyParamIdsMap, null);
                }

                readScanRbcMophoParamIdsMapOk = scanMophoParamIdsMap != null;
                if (!readScanRbcMophoParamIdsMapOk)
                {
                    return false;
                }

                if (cvExpandParams == null)
                {
                    // Each of the three CellaVision lists copies its collection's array into a new
                    // List. Unlike the CRP and SAA lists, a null reply leaves the field null and
                    // fails synchronization.
                    expandCollection = ClientServiceOP.Instance.ConnectionInternal.CallStatic<DictionaryServiceClient, CellaVisionExpandParamCollection>(CreateClient, c => c.GetCellaVisionExpandParamCollection, null);
                    cvExpandParams = expandCollection == null ? null : new List<string>(expandCollection.CvExpandParams);
                }

                readCvExpandParamOK = cvExpandParams != null;
                if (!readCvExpandParamOK)
                {
                    return false;
                }

                if (cvCellCategoryOrder == null)
                {
                    var orderCollection = ClientServiceOP.Instance.ConnectionInternal.CallStatic<DictionaryServiceClient, CellaVisionCellCategoryOrderCollection>(CreateClient, c => c.GetCellaVisionCellCategoryOrderCollection, null);
                    cvCellCategoryOrder = orderCollection == null ? null : new List<string>(orderCollection.CvCellCategories);
                }

                readCvCellCategoryOrderOK = null != cvCellCategoryOrder;
                if (!readCvCellCategoryOrderOK)
                {
                    return false;
                }

                if (cvMophologyTypesOrder == null)
                {
                    var orderCollection = ClientServiceOP.Instance.ConnectionInternal.CallStatic<DictionaryServiceClient, CellaVisionMophologyTypesOrderCollection>(CreateClient, c => c.GetCellaVisionMophologyTypesOrderCollection, null);
                    cvMophologyTypesOrder = orderCollection == null ? null : new List<string>(orderCollection.CvMophologyTypes);
                }

                readCvMophologyTypesOrderOK = null != cvMophologyTypesOrder;
                if (!readCvMophologyTypesOrderOK)
                {
                    return false;
                }

                {
                    csSerialInstrumentTypes = csSerialInstrumentTypes ?? clientService.ConnectionInternal.CallStatic<DictionaryServiceClient, InstrumentType[]>(CreateClient, c => c.GetCSSerialInstrumentTypes, null);
                }
                readCSSerialInstrumentTypesOk = csSerialInstrumentTypes != null;
                if (!readCSSerialInstrumentTypesOk)
                {
                    return false;
                }

                // This is the last checked item. Getting past this check means every checked item
                // is non-null.
                if (this.analyseModeCountChannelMap == null)
                {
                    this.analyseModeCountChannelMap = clientService.ConnectionInternal.CallStatic<DictionaryServiceClient, Dictionary<string, CountChannelType[]>>(CreateClient, c => c.GetCountChannelsMap, null);
                }
                readCountChannelMapOK = this.analyseModeCountChannelMap != null;
                if (!readCountChannelMapOK)
                {
                    return false;
                }

                // isSuccess is set right before returning, so the failure condition handed to the
                // logger is false only on this path.
                isSuccess = true;
                return true;
            }
            finally
            {
                // The condition passed first is !isSuccess. The format string has placeholders 0
                // to 35, matched by position to 36 arguments. Index 1 and index 7 receive the raw
                // collections, and index 20 receives the blood-mode dictionary itself rather than
                // its flag. When adding an item, keep the placeholder index and the argument
                // position in step.
                Logger.GenericLogger<Logger.TraceLogger>.RecordInfoIf(
                    !isSuccess,
                    "DictionaryService.Synchronize:fail, readParamNameWordsOk is {0}, unitCollection is {1}, readUnitConvertInfoOk is {2}, readKeyboardKeyWordsOk is {3}, readAlertIdsMapOk is {4}, readMicroCheckIdsMapOk is {5}, readParamConstValuesOk is {6}, noEidtParamsCollection is {7}, readParamIdsMapOk is {8}, readRecheckInstructionOk is {9}, readRecheckInstructionIdsMapOk is {10},readMicroCheckWordsOk is {11}, readAnalyzeModeWordsOk is {12}, readAllRefGroupIDSOk is {13}, readDefaultSampleTabSpecificationOk is {14}, readAllowCustomizedTabsInfosOk is {15}, readReportTypeEnumToInfoIdOk is {16}, readHbA1cInstrumentTypesOk is {17}, readReportTypeTestsOk is {18},readAnalyzeModeToGroupDictOk is {19}, bloodModeToSupportReportTypesDict is {20}, readReportTypeAnalyzeModeGroupsesOk is {21}, readSampleTabSampleStateReportTypeInfoOk is{22}, readReexamStateReportTypeInfoOk is {23}, readSampleModeToSupportReportTypesDictOk is {24}, readA1cParamContainUnitIdsMapOK is {25},readIsReportTypesConcernDangerOk is {26}, readScanParamIdsMapOk is {27}, readScanRbcMophoParamIdsMapOk is {28}, readCvExpandParamOK is {29}, readCvCellCategoryOrderOK is {30}, readCvMophologyTypesOrderOK is {31}, readCSSerialInstrumentTypesOk is {32}, readCountChannelMapOK is {33}, readMicroCheckMajorParamListOk is {34}, isSuccess is {35}.",
                    readParamNameWordsOk, unitCollection, readUnitConvertInfoOk,
                    readKeyboardKeyWordsOk, readAlertIdsMapOk, readMicroCheckIdsMapOk, readParamConstValuesOk,
                    noEidtParamsCollection, readParamIdsMapOk,
                    readRecheckInstructionOk, readRecheckInstructionIdsMapOk, readMicroCheckWordsOk, readAnalyzeModeWordsOk,
                    readAllRefGroupIdsOk, readDefaultSampleTabSpecificationOk, readAllowCustomizedTabsInfosOk,
                    readReportTypeEnumToInfoIdOk, readHbA1cInstrumentTypesOk, readReportTypeTestsOk, readAnalyzeModeToGroupDictOk, this.bloodModeToSupportReportTypesDict, readReportTypeAnalyzeModeGroupsesOk,
                    readSampleTabSampleStateReportTypeInfoOk, readReexamStateReportTypeInfoOk, readSampleModeToSupportReportTypesDictOk,
                    readA1cParamContainUnitIdsMapOK, readIsReportTypesConcernDangerOk,
                    readScanParamIdsMapOk, readScanRbcMophoParamIdsMapOk,
                    readCvExpandParamOK, readCvCellCategoryOrderOK, readCvMophologyTypesOrderOK, readCSSerialInstrumentTypesOk, readCountChannelMapOK, readMicroCheckMajorParamListOk, isSuccess);
            }
        }

        /// <summary>
        /// Every CallStatic in this file receives this method as its factory. Each time it runs, it
        /// builds a new client from ServiceClientConfig as read from ConfigProvider at that moment.
        /// </summary>
        private static DictionaryServiceClient CreateClient()
        {
            var binding = new BasicHttpBindingExt();
            // 26214400 bytes is 25 × 1024 × 1024, the largest reply this binding accepts. A
            // dictionary reply larger than that fails to be received.
            binding.MaxReceivedMessageSize = 26214400;
            // The endpoint template has two placeholders that CreateEndPoint fills from the
            // config. AddBehavior attaches the DataContractSerializer option behavior, and its
            // result is cast back to DictionaryServiceClient for CallStatic.
            return (DictionaryServiceClient)new DictionaryServiceClient(binding, ServiceModelHelper.CreateEndPoint(ConfigProvider.ReadConfig<ServiceClientConfig>(), "http://{0}:{1}/LabxpertServices/DictionaryService")).AddBehavior(DataContractSerializerServiceOptBehavior.Instance);
        }

        #endregion

        /// <summary>
        /// The param name chinese english abbreviation all word info.
        /// </summary>
        public static ParaNameWordsProvider ParamNameWords
        {
            // This and the other static properties read the shared
            // ClientServiceOP.Instance.DictionaryService, not a particular instance. They can
            // return null until that instance has synchronized. Values fetched by any other
            // DictionaryServiceOP are seen here only if it is the one Instance exposes.
            get { return ClientServiceOP.Instance.DictionaryService.paramNameWords; }
        }

        /// <summary>
        /// The param result unit convert info.
        /// </summary>
        public static List<UnitConvertInfo> UnitConvertInfos
        {
            // This returns the stored list itself, not a copy, so a change made by any caller is
            // seen by every later reader.
            get { return ClientServiceOP.Instance.DictionaryService.unitConvertInfos; }
        }

        /// <summary>
        /// The no eidt param id list.
        /// </summary>
        public static List<string> NoCanEditParams
        {
            // Once Synchronize has passed the no-edit fetch, this is non-null and possibly empty,
            // even if the server sent nothing.
            get { return ClientServiceOP.Instance.DictionaryService.noCanEditParams; }
        }

        /// <summary>
        /// This is non-null and possibly empty after the CRP fetch has run. It is never a cause of
        /// synchronization failure.
        /// </summary>
        public static List<string> CrpParams
        {
            get { return ClientServiceOP.Instance.DictionaryService.crpParams; }
        }

        /// <summary>
        /// This follows the same empty-list rule as CrpParams.
        /// </summary>
        public static List<string> SaaParams
        {
            get { return ClientServiceOP.Instance.DictionaryService.saaParams; }
        }

        /// <summary>
        /// This is non-null after a successful Synchronize. It is null if synchronization stopped
        /// at or before the CellaVision expand parameter fetch.
        /// </summary>
        public static List<string> CellaVisionExpandParams
        {
            get { return ClientServiceOP.Instance.DictionaryService.cvExpandParams; }
        }
        /// <summary>
        /// This returns the category order list as fetched, without copying it, so callers that
        /// reorder it affect every later reader.
        /// </summary>
        public static List<string> CellaVisionCellCategoryOrder
        {
            get { return ClientServiceOP.Instance.DictionaryService.cvCellCategoryOrder; }
        }

        /// <summary>
        /// This is non-null after a successful Synchronize, like the category order. It too is
        /// returned without copying.
        /// </summary>
        public static List<string> CellaVisionMophologyTypesOrder
        {
            get { return ClientServiceOP.Instance.DictionaryService.cvMophologyTypesOrder; }
        }

        /// <summary>
        /// Keyboard abbreviation words info.
        /// </summary>
        public static KeyboardKeyWordsProvider KeyboardKeyWords
        {
            get { return ClientServiceOP.Instance.DictionaryService.keyboardKeyWords; }
        }

        public static MicroCheckParaNameWordsProvider MicroCheckParaNameWords
        {
            get { return ClientServiceOP.Instance.DictionaryService.microCheckParaNameWords; }
        }

        /// <summary>
        /// The abnormal alert data directory.
        /// </summary>
        public static Dictionary<AbnormalAlert, string> AlertIdsMap
        {
            // This is non-null after a successful Synchronize. A lookup of an alert that is absent
            // from the map still throws with the indexer, so use TryGetValue where the key may be
            // missing.
            get { return ClientServiceOP.Instance.DictionaryService.alertIdsMap; }
        }

        public static Dictionary<ReagentType, string> ReagentIdsMap
        {
            // The reagent id and reagent unit maps are both checked in Synchronize, so both are
            // non-null after it succeeds.
            get { return ClientServiceOP.Instance.DictionaryService.reagentIdsMap; }
        }
        public static Dictionary<ReagentType, string> ReagentUnitMap
        {
            get { return ClientServiceOP.Instance.DictionaryService.reagentUnitMap; }
        }

        public static Dictionary<string, string> MicroCheckIdsMap
        {
            get { return ClientServiceOP.Instance.DictionaryService.microCheckIdsMap; }
        }

        /// <summary>
        /// The major param list in Micro Check.
        /// </summary>
        public static string[] MicroCheckMajorParamList
        {
            // This is checked in Synchronize, so it is non-null after success but may be empty.
            get { return ClientServiceOP.Instance.DictionaryService.microCheckMajorParamList; }
        }

        /// <summary>
        /// The Abbreviations in Micro Check .
        /// </summary>
        public static Dictionary<string, string> MicroAbbreviations
        {
            // Synchronize fetches this without checking it, so a successful Synchronize does not
            // by itself guarantee a non-null value here.
            get { return ClientServiceOP.Instance.DictionaryService.microAbbreviations; }
        }

        /// <summary>
        /// The param id map.
        /// </summary>
        public static Dictionary<string, string> ParamIdsMap
        {
            get { return ClientServiceOP.Instance.DictionaryService.paramIdsMap; }
        }

        /// <summary>
        /// The param id map contain unit.
        /// </summary>
        public static Dictionary<string, string> A1cParamContainUnitIdsMap
        {
            // This is checked in Synchronize, so it is non-null once synchronization has passed
            // the A1c map fetch.
            get { return ClientServiceOP.Instance.DictionaryService.a1cParamContainUnitIdsMap; }
        }

        /// <summary>
        /// The default sample tab specification.
        /// </summary>
        public static SampleTabSpecification[] DefaultSampleTabSpecification
        {
            get { return ClientServiceOP.Instance.DictionaryService.defaultSampleTabSpecification; }
        }

        /// <summary>
        /// The param const values.
        /// </summary>
        public static ParamConstValues ParamConstValues
        {
            get { return ClientServiceOP.Instance.DictionaryService.paramConstValues; }
        }

        /// <summary>
        /// RecheckInstructions.
        /// </summary>
        public static string[] RecheckInstructions
        {
            // DefaultRecheckInstructions below reads the first element of this same array.
            get { return ClientServiceOP.Instance.DictionaryService.recheckInstructions; }
        }

        /// <summary>
        /// All ref group ids.
        /// </summary>
        public static string[] AllRefGroupIds
        {
            get { return ClientServiceOP.Instance.DictionaryService.allRefGroupIds; }
        }

        /// <summary>
        /// Default recheck instructions.
        /// </summary>
        public static string DefaultRecheckInstructions
        {
            get
            {
                // This returns the first instruction, or an empty string when the array is null or
                // empty. For example, a reply of two instructions A and B gives A, and a reply of
                // zero instructions gives string.Empty.
                var instrs = ClientServiceOP.Instance.DictionaryService.recheckInstructions;
                int count = instrs == null ? 0 : instrs.Length;
                if (count > 0)
                {
                    return instrs[0];
                }

                return string.Empty;
            }
        }

        /// <summary>
        /// RecheckInstructins and Ids map.
        /// </summary>
        public static Dictionary<string, string> RecheckInstructionIdsMap
        {
            // This is checked in Synchronize, so it is non-null after success.
            get { return ClientServiceOP.Instance.DictionaryService.recheckInstructionIdsMap; }
        }

        public static AnalyzeModeWordsProvider AnalyzeModeWords
        {
            get { return ClientServiceOP.Instance.DictionaryService.analyzeModeWords; }
        }

        /// <summary>
        /// Saa diluent need recheck instruction.
        /// </summary>
        public string SaaDiluentRecheckInstruction
        {
            get
            {
                // GetEntry receives a getter for the field and a loader that assigns it from
                // GetSaaDiluentRecheckInstruction. Synchronize never sets this field, so this
                // loader is the only code here that fills it. Unlike the static properties, it
                // uses this object's field and clientService.
                return GetEntry(() => this.saaDiluentRecheckInstruction,
                    () => { this.saaDiluentRecheckInstruction = clientService.ConnectionInternal.CallStatic<DictionaryServiceClient, string>(CreateClient, c => c.GetSaaDiluentRecheckInstruction, null); });
            }
        }

        /// <summary>
        /// AllowCustomizedTabsInfos.
        /// </summary>
        public static Dictionary<SampleTabType, SampleTabAllowCustomizedLevel> AllowCustomizedTabsInfos
        {
            // This is checked in Synchronize, so it is non-null after success.
            get { return ClientServiceOP.Instance.DictionaryService.allowCustomizedTabsInfos; }
        }

        /// <summary>
        /// Count channel types of each instrument type.
        /// </summary>
        public static Dictionary<InstrumentType, CountChannelType[]> InstrumentsChannelTypes
        {
            // This can be null even after a successful Synchronize, because its fetch is not
            // checked.
            get { return ClientServiceOP.Instance.DictionaryService.instrumentsChannelTypes; }
        }

        /// <summary>
        /// Report type and ids info dictionary.
        /// </summary>
        public static Dictionary<ReportType, string> ReportTypeEnumToIdsDict
        {
            // This is checked in Synchronize, so it is non-null after success.
            get { return ClientServiceOP.Instance.DictionaryService.reportTypeEnumToIdsDict; }
        }
        /// <summary>
        /// HbA1c instrument types.
        /// </summary>
        public static InstrumentType[] HbA1cInstrumentTypes
        {
            get { return ClientServiceOP.Instance.DictionaryService.hbA1cInstrumentTypes; }
        }

        public static Dictionary<ReportType, TestType[]> ReportTypeTests
        {
            // This is non-null after a successful Synchronize. The TestType arrays inside come
            // straight from the reply.
            get { return ClientServiceOP.Instance.DictionaryService.reportTypeTests; }
        }

        public static Dictionary<string, AnalyzeModeGroup> AnalyzeModeToGroupDict
        {
            // This is keyed by analyze mode string and is checked in Synchronize.
            get { return ClientServiceOP.Instance.DictionaryService.analyzeModeToGroupDict; }
        }

        /// <summary>
        /// Supported report types of each blood mode.
        /// </summary>
        public static Dictionary<BloodMode, ReportType[]> BloodModeToSupportReportTypesDict
        {
            // This is non-null after a successful Synchronize.
            get { return ClientServiceOP.Instance.DictionaryService.bloodModeToSupportReportTypesDict; }
        }

        public static Dictionary<SampleMode, ReportType[]> SampleModeToSupportReportTypesDict
        {
            // This is filled from the GetSampleModeReportTypes operation and checked in
            // Synchronize.
            get { return ClientServiceOP.Instance.DictionaryService.sampleModeToSupportReportTypesDict; }
        }

        public static Dictionary<ReportType, AnalyzeModeGroup[]> ReportTypeAnalyzeModeGroupses
        {
            // This is filled from GetReportTypeAnalyzeModeGroupses and checked in Synchronize.
            get { return ClientServiceOP.Instance.DictionaryService.reportTypeAnalyzeModeGroupses; }
        }

        public static Dictionary<SampleTabSampleState, ReportType[]> SampleTabSampleStateReportTypeInfo
        {
            // This is filled from GetTabSampleStateReportTypeInfo and checked in Synchronize.
            get { return ClientServiceOP.Instance.DictionaryService.sampleTabSampleStateReportTypeInfo; }
        }

        public static Dictionary<ReexamState, ReportType[]> ReexamStateReportTypeInfo
        {
            // This is filled from GetTabReexamStateInfo and checked in Synchronize.
            get { return ClientServiceOP.Instance.DictionaryService.reexamStateReportTypeInfo; }
        }

        public static Dictionary<ReportType, bool> IsReportTypesConcernDanger
        {
            // This is filled from GetReportTypesConcernDanger and checked in Synchronize.
            get { return ClientServiceOP.Instance.DictionaryService.isReportTypesConcernDanger; }
        }

        /// <summary>
        /// Hema slide scan cell category param param ids ma
        /// </summary>
        public static Dictionary<string, string> HemaScanParamIdsMap
        {
            get
            {
                var map = ClientServiceOP.Instance.DictionaryService.scanParamIdsMap;
                // A null map and a map without a HemaSlideScanner entry both give null, so callers
                // must test the result. The ContainsKey test keeps the indexer below from throwing
                // KeyNotFoundException.
                if (map == null || !map.ContainsKey(InstrumentType.HemaSlideScanner))
                {
                    return null;
                }
                // If the entry exists but its inner map is null, null is returned as well.
                return map[InstrumentType.HemaSlideScanner].CellCategoryParamIdsMap;
            }
        }


        /// <summary>
        /// Hema slide scan rbc mophology param id map.
        /// </summary>
        public static Dictionary<string, string> HemaScanRbcMophoParamIdsMap
        {
            get
            {
                var map = ClientServiceOP.Instance.DictionaryService.scanMophoParamIdsMap;
                // This has the same null rules as HemaScanParamIdsMap, but it reads the morphology
                // map instead of the cell category map.
                if (map == null || !map.ContainsKey(InstrumentType.HemaSlideScanner))
                {
                    return null;
                }
                return map[InstrumentType.HemaSlideScanner].RbcMophoParamIdsMap;
            }
        }

        /// <summary>
        /// Hema slide scan plt mophology param id map.
        /// </summary>
        public static Dictionary<string, string> HemaScanPltMophoParamIdsMap
        {
            get
            {
                var map = ClientServiceOP.Instance.DictionaryService.scanMophoParamIdsMap;
                // This has the same null rules as the RBC morphology property and returns the PLT
                // part of the same HemaSlideScanner entry.
                if (map == null || !map.ContainsKey(InstrumentType.HemaSlideScanner))
                {
                    return null;
                }
                return map[InstrumentType.HemaSlideScanner].PltMophoParamIdsMap;
            }
        }

        /// <summary>
        /// Hema slide scan cell category count to micro check param param ids Map
        /// </summary>
        public Dictionary<string, string> HemaScanningCellCategoryToMicroCheckParamMap
        {
            get
            {
                // Although this is an instance property, it reads the shared instance's
                // scanParamIdsMap, not this object's field.
                var map = ClientServiceOP.Instance.DictionaryService.scanParamIdsMap;
                if (map == null || !map.ContainsKey(InstrumentType.HemaSlideScanner))
                {
                    return null;
                }
                return map[InstrumentType.HemaSlideScanner].CellCategoryToMicroCheckParamMap;
            }
        }

        /// <summary>
        /// CellaVision scan param id map.
        /// </summary>
        public static Dictionary<string, string> CellaVisionScanParamIdsMap
        {
            get
            {
                // Unlike the Hema properties, the CellaVision ones return a new empty dictionary
                // when the map or the CVSlideScanner entry is missing. For example, a map holding
                // only HemaSlideScanner gives an empty dictionary here and null from
                // HemaScanParamIdsMap.
                var map = ClientServiceOP.Instance.DictionaryService.scanParamIdsMap;
                if (map == null || !map.ContainsKey(InstrumentType.CVSlideScanner))
                {
                    return new Dictionary<string, string>();
                }
                // The empty fallback covers only a missing map or key. An entry whose
                // CellCategoryParamIdsMap is null still returns null.
                return map[InstrumentType.CVSlideScanner].CellCategoryParamIdsMap;
            }
        }


        /// <summary>
        /// CellaVision scan rbc mophology param id map.
        /// </summary>
        public static Dictionary<string, string> CellaVisionScanRbcMophoParamIdsMap
        {
            get
            {
                var map = ClientServiceOP.Instance.DictionaryService.scanMophoParamIdsMap;
                // This has the same fallback rules as CellaVisionScanParamIdsMap, applied to the
                // morphology map.
                if (map == null || !map.ContainsKey(InstrumentType.CVSlideScanner))
                {
                    return new Dictionary<string, string>();
                }
                return map[InstrumentType.CVSlideScanner].RbcMophoParamIdsMap;
            }
        }

        public static InstrumentType[] CSSerialInstrumentTypes
        {
            // This is checked in Synchronize, so it is non-null after success but may be empty.
            get { return ClientServiceOP.Instance.DictionaryService.csSerialInstrumentTypes; }
        }

        public static Dictionary<string, CountChannelType[]> AnalyseModeCountChannelMap
        {
            // This is keyed by analyse mode string. It is the last item Synchronize checks before
            // reporting success.
            get { return ClientServiceOP.Instance.DictionaryService.analyseModeCountChannelMap; }
        }

        public CellaVisionConfigEncodingEntry[] CellaVisionEncodings
        {
            get
            {
                // The loader assigns this object's field from GetCellaVisionEncodings through
                // clientService. Synchronize does not fetch these encodings.
                return GetEntry(() => this.cellaVisionEncodings,
                    () => { this.cellaVisionEncodings = clientService.ConnectionInternal.CallStatic<DictionaryServiceClient, CellaVisionConfigEncodingEntry[]>(CreateClient, c => c.GetCellaVisionEncodings, null); });
            }
        }

        public SampleEmergencyWordsProvider SampleEmergencyWords
        {
            get
            {
                // This works like the other GetEntry properties: a getter and a loader for the
                // field, with the loader calling GetSampleEmergencyWords through clientService.
                return GetEntry(() => this.sampleEmergencyWords,
                    () => { this.sampleEmergencyWords = clientService.ConnectionInternal.CallStatic<DictionaryServiceClient, SampleEmergencyWordsProvider>(CreateClient, c => c.GetSampleEmergencyWords, null); });
            }
        }
    }
}
