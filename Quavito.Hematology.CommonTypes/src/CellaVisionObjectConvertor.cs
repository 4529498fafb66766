/*
 * Converts the platform's third-party scanning objects (query, response and result) to and from
 * segment-based CellaVisionMessage messages. ToMessage picks a writer by the value's exact runtime
 * type, and ToObject picks a reader by the message's MsgType. Writers append header, body and
 * terminal segments in a fixed order, and readers find segments by their one-letter SegType code.
 * The static tables of protocol codes (cell categories, morphologies, alerts, order parameters,
 * report types, degrees and levels) are shared by every instance and used by both directions, so a
 * record written through a table maps back through the same table. Result messages depend on
 * segment order: on reading, each comment record belongs to the nearest earlier non-comment
 * segment, and result and comment records carry separate running sequence numbers.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

using Quavito.Hematology.LisServicePlatform;
using Quavito.Hematology.Utility;

namespace Quavito.Hematology.CommonTypes
{
    /// <summary>
    /// Cellavision object convertor.
    /// </summary>
    public class CellaVisionObjectConvertor : ILisObjectConvertor, IEquatable<ILisObjectConvertor>, ICloneable
    {
        #region Constants
        /// <summary>
        /// Written into field 12 of every order record. On reading, field 12 is returned as
        /// orderAction, but none of the readers act on it.
        /// </summary>
        private const string OrderActionAdd = "A";
        /// <summary>
        /// The value-type half of a result record's "type/value-type" pair in field 3.
        /// SetCellCategories switches on it to store a count ("#") or a percentage ("%").
        /// </summary>
        private const string ValueTypeAmount = "#";
        private const string ValueTypePercentage = "%";
        /// <summary>
        /// Concentration unit for the blood WBC and Platelet order parameters. It is also assigned
        /// as ConcentrationUnit whenever a PLT estimate is read back from a result.
        /// </summary>
        private const string DefaultConcentrationUnit = "\x0031\x0030\x005E\x0039\x002F\x004C";
        /// <summary>
        /// Text written for a morphology percentage equal to NotApplicableParamValue.
        /// GetNullableDoubleValue maps it back to that same value, so the marker survives a round
        /// trip.
        /// </summary>
        private const string NotApplocationMophologyNAValue = "NA";
        /// <summary>
        /// Test type codes used in order field 5 and result field 3. Only WBC, RBC and PLT have
        /// scanning modes in analyzeTestType2Mode; the two body-fluid codes only switch the sample
        /// to ItemType.BodyFluid when read.
        /// </summary>
        private const string TestTypeWBC = "WBC";
        private const string TestTypeRBC = "RBC";
        private const string TestTypePLT = "PLT";
        private const string TestTypeBFWBC = "BFWBC";
        private const string TestTypeBFOverview = "BFOVERVIEW";
        #endregion

        #region Protected const variables
        /// <summary>
        /// Emergency codes written to order field 6, chosen through emergencyState2CVMap.
        /// </summary>
        protected const string ProtocolEmergencyNone = "";
        protected const string ProtocolEmergencySTAT = "S";
        protected const string ProtocolEmergencyRoutine = "R";

        /// <summary>
        /// Result types of the confirmation result records. Reading one of the first three sets
        /// IsConfirmResult on the matching WBC, RBC or PLT result; the BFWBC one is accepted and
        /// ignored.
        /// </summary>
        private const string WbcConfirm = "WBCCONFIRM";
        private const string RbcConfirm = "RBCCONFIRM";
        private const string PltConfirm = "PLTCONFIRM";
        private const string BfwbcConfirm = "BFWBCCONFIRM";

        /// <summary>
        /// Upper bound on the alert names that GetAlarmNames puts into one order record.
        /// </summary>
        private const int MaxAlertFlagCount = 5;
        #endregion

        #region Public const variables
        /// <summary>
        /// Result types of the three PLT result records: the average count per HPF, the estimated
        /// concentration and the concentration level letter.
        /// </summary>
        public const string PltAvg = "AVG";
        public const string PltEst = "EST";
        public const string PltLvl = "LVL";
        #endregion

        #region Constructors
        /// <summary>
        /// Keeps the logger passed in. Clone hands this same logger to the copy.
        /// </summary>
        public CellaVisionObjectConvertor(ILisLogger srcLogger)
        {
            logger = srcLogger;
        }
        #endregion

        #region Public properties
        public ILisLogger Logger
        {
            get { return logger; }
            set { logger = value; }
        }
        /// <summary>
        /// Always true: Confirm is able to pair a query with its response.
        /// </summary>
        public bool CanConfirmQuery
        {
            get { return true; }
        }
        #endregion

        #region Public functions
        /// <summary>
        /// Any two instances of this class compare equal, whatever loggers they hold.
        /// </summary>
        public bool Equals(ILisObjectConvertor other)
        {
            return other is CellaVisionObjectConvertor;
        }
        /// <summary>
        /// The copy gets the same logger. language starts again from its field initializer, and
        /// nothing in the class changes it.
        /// </summary>
        public object Clone()
        {
            return new CellaVisionObjectConvertor(logger);
        }
        /// <summary>
        /// Pairs a response with its query. The result is true only when both casts succeed, the
        /// response has a SampleInfo, and the two sample IDs are equal as strings (case matters, so
        /// "S01" and "s01" do not match).
        /// </summary>
        public bool Confirm(object src, object response)
        {
            AnalyzerThirdPartyScanningQuery query = src as AnalyzerThirdPartyScanningQuery;
            AnalyzerThirdPartyScanningResponse rsp = response as AnalyzerThirdPartyScanningResponse;

            SampleInfo rspSampleInfo = rsp == null ? null : rsp.SampleInfo;

            return query != null && rspSampleInfo != null && query.SampleID == rspSampleInfo.SampleID;
        }
        /// <summary>
        /// A null value or an unsupported type returns false and leaves msg untouched.
        /// </summary>
        public bool ToMessage(object value, LisMessage msg)
        {
            Func<object, LisMessage, bool> function = GetToMessageFunc(value);

            return function == null ? false : function(value, msg);
        }
        /// <summary>
        /// Returns null for anything that is not a CellaVisionMessage, for a null segment list, or
        /// for a MsgType other than Cmd, Ack or Evt. reserve is not read.
        /// </summary>
        public object ToObject(LisMessage msg, object reserve = null)
        {
            CellaVisionMessage message = msg as CellaVisionMessage;
            List<ILisMsgSegment> segments = message == null ? null : message.GetSegments();

            if (message == null || segments == null) return null;

            switch (message.MsgType)
            {
                case LisMsgType.Cmd:
                    return ToObjectQuery(message, segments);

                case LisMsgType.Ack:
                    return ToObjectResponse(message, segments);

                case LisMsgType.Evt:
                    return ToObjectResult(message, segments);

                default:
                    return null;
            }
        }
        /// <summary>
        /// Returns an empty string whatever value is passed.
        /// </summary>
        public string GetFileSummary(object value)
        {
            return string.Empty;
        }
        #endregion

        #region Private structs classes
        /// <summary>
        /// Pairs a morphology's protocol code (used as the result type in result records) with the
        /// Type string of a ThirdPartyScanningMophology. ToString returns the protocol code.
        /// </summary>
        public class MophologyDescription
        {
            public MophologyDescription(string srcProtocolName, string srcName)
            {
                protocolName = srcProtocolName;
                name = srcName;
            }
            public string ProtocolName
            {
                get { return protocolName; }
                set { protocolName = value; }
            }
            public string Name
            {
                get { return name; }
                set { name = value; }
            }
            public override string ToString()
            {
                return protocolName;
            }

            private string protocolName = string.Empty;
            private string name = string.Empty;
       }
        /// <summary>
        /// Pairs a cell category's protocol code with the Type string of an
        /// AnalyzerThirdPartyScanningCellCategory. An empty Name means the code is known but not
        /// mapped, so the writer skips it and the reader drops its values.
        /// </summary>
        public class CellCategoryDescription
        {
            public CellCategoryDescription(string srcProtocolName, string srcName)
            {
                protocolName = srcProtocolName;
                name = srcName;
            }
            public string ProtocolName
            {
                get { return protocolName; }
                set { protocolName = value; }
            }
            public string Name
            {
                get { return name; }
                set { name = value; }
            }
            public override string ToString()
            {
                return protocolName;
            }

            private string protocolName = string.Empty;
            private string name = string.Empty;
        }
        /// <summary>
        /// Describes one positional slot of order field 22. ParamName is matched against Parameters
        /// entries by Name. Units and Accuracies are keyed by ItemType, and an item type missing
        /// from Units leaves the slot blank when writing and skips it when reading.
        /// </summary>
        public class OrderExtendParameterDescription
        {
            public string Name
            {
                get { return name; }
                set { name = value; }
            }
            public string ParamName
            {
                get { return paramName; }
                set { paramName = value; }
            }
            public Dictionary<ItemType, string> Units
            {
                get { return units; }
                set { units = value; }
            }
            public Dictionary<ItemType, int> Accuracies
            {
                get { return accuracies; }
                set { accuracies = value; }
            }
            public override string ToString()
            {
                return name;
            }

            private string name = string.Empty;
            private string paramName = string.Empty;
            private Dictionary<ItemType, string> units = new Dictionary<ItemType, string>();
            private Dictionary<ItemType, int> accuracies = new Dictionary<ItemType, int>();
        }
        /// <summary>
        /// Pairs the alert text used in order field 19 with an AbnormalAlert. Alert holds
        /// AbnormalAlert.AlertCount until an initializer sets it.
        /// </summary>
        public class OrderExtendAlertDescription
        {
            public string ProtocolName
            {
                get { return protocolName; }
                set { protocolName = value; }
            }
            public AbnormalAlert Alert
            {
                get { return alert; }
                set { alert = value; }
            }

            private string protocolName = string.Empty;
            private AbnormalAlert alert = AbnormalAlert.AlertCount;
        }
        #endregion

        #region Private static variables
        /// <summary>
        /// Maps a sample's emergency state to its protocol code. "STAT" and "ASAP" both give the
        /// STAT code, and any key not listed falls back to the empty code in ToCVEmergencyState.
        /// </summary>
        private static Dictionary<string, List<string>> emergencyState2CVMap = CollectionAdditory.CreateDictionary<string, List<string>>(
            "", new List<string> { ProtocolEmergencyNone },
            "STAT", new List<string> { ProtocolEmergencySTAT },
            "ASAP", new List<string> { ProtocolEmergencySTAT },
            "Routine", new List<string> { ProtocolEmergencyRoutine });
        /// <summary>
        /// Kept as an ordered array, not a dictionary. ToAnalyzeMode and ToCVAnalyzeTypes walk it
        /// in this order, so test types always come out as WBC, RBC, PLT, whatever order they came
        /// in.
        /// </summary>
        private static KeyValuePair<string, string>[] analyzeTestType2Mode = new KeyValuePair<string, string>[]
        {
            new KeyValuePair<string, string>(TestTypeWBC, "CVWBC"),
            new KeyValuePair<string, string>(TestTypeRBC, "CVRBC"),
            new KeyValuePair<string, string>(TestTypePLT, "CVPLT"),
        };

        /// <summary>
        /// The presence of any of these in order field 5 makes ReadOrderRecord set
        /// ItemType.BodyFluid; otherwise the sample is Blood.
        /// </summary>
        private static string[] bodyFluidTestTypes = new[]
        {
            TestTypeBFWBC,
            TestTypeBFOverview,
        };
        /// <summary>
        /// Test types whose entry in order field 21 carries the scanning-mode extra number; every
        /// other test type gets an empty entry.
        /// </summary>
        private static string[] analyzeTestTypesNeedExtraNumber = new[]
        {
            TestTypeWBC,
            TestTypeBFWBC,
        };
        /// <summary>
        /// The first ordered test type found in this set picks the mode stamped on cell-category
        /// result records.
        /// </summary>
        private static string[] categoryTestTypes = new[]
        {
            TestTypeWBC,
            TestTypeBFWBC,
        };
        /// <summary>
        /// Report-type codes in order field 26 of result messages. Writing does a reverse lookup,
        /// and a notify type with no entry gives an empty code. Reading maps an unknown code to
        /// ScanningResultNotifyType.None.
        /// </summary>
        private static Dictionary<string, ScanningResultNotifyType> reportTypeMap = CollectionAdditory.CreateDictionary<string, ScanningResultNotifyType>(
            "F", ScanningResultNotifyType.Sending,
            "X", ScanningResultNotifyType.Cancel);
        /// <summary>
        /// Morphology degree codes and the Flag text they stand for. "0" maps to an empty flag, so
        /// on writing an empty Flag is sent as "0", while a null flag finds no key and sends
        /// nothing.
        /// </summary>
        private static Dictionary<string, string> mophologyDegreeMap = CollectionAdditory.CreateDictionary<string, string>(
            "0", string.Empty,
            "1", "1+",
            "2", "2+",
            "3", "3+");
        /// <summary>
        /// PLT concentration level letters carried in the abnormal-flag field of the LVL record.
        /// Levels with no entry, None included, produce no LVL record and read back as None.
        /// </summary>
        private static Dictionary<string, PLTConcentrationLevelType> pltlevelMap = CollectionAdditory.CreateDictionary<string, PLTConcentrationLevelType>(
            "L", PLTConcentrationLevelType.SignificantlyDecreased,
            "l", PLTConcentrationLevelType.Decreased,
            "N", PLTConcentrationLevelType.Normal,
            "h", PLTConcentrationLevelType.Increased);

        /// <summary>
        /// Static and positional: entry i describes component i of order field 22. Both
        /// AddOrderRecord and ReadOrderRecord index this one list, so inserting or reordering an
        /// entry shifts every slot after it. It holds 25 entries.
        /// </summary>
        public static IList<OrderExtendParameterDescription> orderParameters = InitializeOrderParameters();
        /// <summary>
        /// Order here sets priority: GetAlarmNames keeps only the first five matching alerts in
        /// this sequence. On reading, alert names not listed are dropped.
        /// </summary>
        public static OrderExtendAlertDescription[] alertDescriptions = new[]
        {
            new OrderExtendAlertDescription{ ProtocolName = "Blasts?", Alert = AbnormalAlert.Blasts },
            new OrderExtendAlertDescription{ ProtocolName = "A.Lym/blast?", Alert = AbnormalAlert.LymphoBlasts },
            new OrderExtendAlertDescription{ ProtocolName = "PLT Clump?", Alert = AbnormalAlert.PltClump },
            new OrderExtendAlertDescription{ ProtocolName = "RBC Agglut.?", Alert = AbnormalAlert.RbcAgglutination },
            new OrderExtendAlertDescription{ ProtocolName = "Infect. RBC?", Alert = AbnormalAlert.InfectedRbc },
            new OrderExtendAlertDescription{ ProtocolName = "WBC Sct Abn", Alert = AbnormalAlert.WbcScatterAbnormal },
            new OrderExtendAlertDescription{ ProtocolName = "WNB Sct Abn", Alert = AbnormalAlert.WnbScatterAbnormal },
            new OrderExtendAlertDescription{ ProtocolName = "NRBC Sct Abn", Alert = AbnormalAlert.NrbcScatterAbnormal },
            new OrderExtendAlertDescription{ ProtocolName = "PLT Sct Abn", Alert = AbnormalAlert.PltScatter },
            new OrderExtendAlertDescription{ ProtocolName = "RET Sct Abn", Alert = AbnormalAlert.RetScatterAbnormal },
            new OrderExtendAlertDescription{ ProtocolName = "Imm Gran?", Alert = AbnormalAlert.ImmatureGran },
            new OrderExtendAlertDescription{ ProtocolName = "A. Lym?", Alert = AbnormalAlert.AtypicalLym },
            new OrderExtendAlertDescription{ ProtocolName = "NRBC Present", Alert = AbnormalAlert.NrbcPresent },
            new OrderExtendAlertDescription{ ProtocolName = "NRBC?", Alert = AbnormalAlert.AbnNrbc },
            new OrderExtendAlertDescription{ ProtocolName = "Fragments?", Alert = AbnormalAlert.Fragments },
            new OrderExtendAlertDescription{ ProtocolName = "Dimorphic", Alert = AbnormalAlert.Dimorphologic },
            new OrderExtendAlertDescription{ ProtocolName = "Anisocytosis", Alert = AbnormalAlert.Anisocytosis },
            new OrderExtendAlertDescription{ ProtocolName = "Hypochromia", Alert = AbnormalAlert.Hypochromia },
            new OrderExtendAlertDescription{ ProtocolName = "Tur/HGB Int?", Alert = AbnormalAlert.HgbInterfere },
            new OrderExtendAlertDescription{ ProtocolName = "RBC Hist Abn", Alert = AbnormalAlert.RbcHist },
            new OrderExtendAlertDescription{ ProtocolName = "PLT Hist Abn", Alert = AbnormalAlert.PltHist },
            new OrderExtendAlertDescription{ ProtocolName = "RBC Lyse Res", Alert = AbnormalAlert.RbcLyseResist },
            new OrderExtendAlertDescription{ ProtocolName = "Left Shift?", Alert = AbnormalAlert.LeftShift },
            new OrderExtendAlertDescription{ ProtocolName = "Lipid Part.?", Alert = AbnormalAlert.LipidParticles },
        };

        /// <summary>
        /// The order of this list is the order in which cell-category records are written in a
        /// result message.
        /// </summary>
        public static List<CellCategoryDescription> cellCategoryDescriptions = InitializeCellCategories();
        public static List<MophologyDescription> mophologyDescriptions = InitializeMophologies();

        /// <summary>
        /// Invariant culture used for every number parse and format, so decimal separators do not
        /// depend on machine settings.
        /// </summary>
        private static CultureInfo culture = global::System.Globalization.CultureInfo.InvariantCulture;
        #endregion

        #region Functions
        /// <summary>
        /// Linear lookup in analyzeTestType2Mode. For example "PLT" gives "CVPLT"; "BFWBC" and any
        /// other unlisted type give an empty string.
        /// </summary>
        private static string GetModeForTestType(string testType)
        {
            foreach (KeyValuePair<string, string> i in analyzeTestType2Mode)
            {
                if (i.Key == testType) return i.Value;
            }

            return string.Empty;
        }
        /// <summary>
        /// The first registration of a protocol code wins. A later call with the same code, even
        /// with a different name, leaves the list unchanged.
        /// </summary>
        private static void UpdateCellCategory(List<CellCategoryDescription> categories, string protocolName, string name)
        {
            int index = categories.FindIndex(c => c.ProtocolName == protocolName);

            if (index >= 0) return;

            categories.Add(new CellCategoryDescription(protocolName, name));
        }
        /// <summary>
        /// Registers the blood codes first and then the body-fluid codes. Codes the two sets share
        /// are kept once, so the 61-entry list holds the 44 blood entries followed by NE, MAC and
        /// the USRBF codes.
        /// </summary>
        private static List<CellCategoryDescription> InitializeCellCategories()
        {
            var categories = new List<CellCategoryDescription>();

            UpdateCellCategory(categories, "SNE", "SegmentedNeutrophils");
            UpdateCellCategory(categories, "EO", "Eosinophils");
            UpdateCellCategory(categories, "BA", "Basophils");
            UpdateCellCategory(categories, "LY", "Lymphocytes");
            UpdateCellCategory(categories, "MO", "Monocytes");
            UpdateCellCategory(categories, "BNE", "BandNeutrophils");
            UpdateCellCategory(categories, "VLY", "VariantLymphocyte");
            UpdateCellCategory(categories, "RLY", "ReactiveLymphocytes");
            UpdateCellCategory(categories, "ALY", "AbnormalLymphocyte");
            UpdateCellCategory(categories, "PMY", "Promyelocytes");
            UpdateCellCategory(categories, "MY", "Myelocytes");
            UpdateCellCategory(categories, "MMY", "Metamyelocytes");
            UpdateCellCategory(categories, "BL", "Blasts");
            UpdateCellCategory(categories, "PLY", "Prolymphocytes");
            UpdateCellCategory(categories, "PC", "PlasmaCells");
            UpdateCellCategory(categories, "LGLY", "LargeGranularLymphocytes");
            UpdateCellCategory(categories, "IBO", "ImmatureBasophil");
            UpdateCellCategory(categories, "IEO", "ImmatureEosinophil");
            UpdateCellCategory(categories, "HC", "HairyCells");
            UpdateCellCategory(categories, "SEC", "SezaryCells");
            UpdateCellCategory(categories, "PMO", "Promonocyte");
            UpdateCellCategory(categories, "SMU", "SmudgeCells");
            UpdateCellCategory(categories, "ERB", "Erythroblasts");
            UpdateCellCategory(categories, "ART", "Artefacts");
            UpdateCellCategory(categories, "GT", "GiantPlatelets");
            UpdateCellCategory(categories, "MEK", "Megakaryocytes");
            UpdateCellCategory(categories, "NC", "NotClassed");
            UpdateCellCategory(categories, "TAG", "PlateletsAggregations");
            UpdateCellCategory(categories, "OTH", "Other");
            UpdateCellCategory(categories, "USRWBC1", string.Empty);
            UpdateCellCategory(categories, "USRWBC2", string.Empty);
            UpdateCellCategory(categories, "USRWBC3", string.Empty);
            UpdateCellCategory(categories, "USRWBC4", string.Empty);
            UpdateCellCategory(categories, "USRWBC5", string.Empty);
            UpdateCellCategory(categories, "USRWBC6", string.Empty);
            UpdateCellCategory(categories, "USRWBC7", string.Empty);
            UpdateCellCategory(categories, "USRWBC8", string.Empty);
            UpdateCellCategory(categories, "USRWBC9", string.Empty);
            UpdateCellCategory(categories, "USRWBC10", string.Empty);
            UpdateCellCategory(categories, "USRNWBC1", string.Empty);
            UpdateCellCategory(categories, "USRNWBC2", string.Empty);
            UpdateCellCategory(categories, "USRNWBC3", string.Empty);
            UpdateCellCategory(categories, "USRNWBC4", string.Empty);
            UpdateCellCategory(categories, "USRNWBC5", string.Empty);

            // EO, LY, SMU, ART and OTH are already present from the blood block, so these calls
            // add nothing.
            UpdateCellCategory(categories, "EO", "Eosinophils");
            UpdateCellCategory(categories, "LY", "Lymphocytes");
            UpdateCellCategory(categories, "SMU", "SmudgeCells");
            UpdateCellCategory(categories, "ART", "Artefacts");
            UpdateCellCategory(categories, "NE", string.Empty);
            UpdateCellCategory(categories, "MAC", string.Empty);
            UpdateCellCategory(categories, "OTH", "Other");
            UpdateCellCategory(categories, "USRBFWBC1", string.Empty);
            UpdateCellCategory(categories, "USRBFWBC2", string.Empty);
            UpdateCellCategory(categories, "USRBFWBC3", string.Empty);
            UpdateCellCategory(categories, "USRBFWBC4", string.Empty);
            UpdateCellCategory(categories, "USRBFWBC5", string.Empty);
            UpdateCellCategory(categories, "USRBFWBC6", string.Empty);
            UpdateCellCategory(categories, "USRBFWBC7", string.Empty);
            UpdateCellCategory(categories, "USRBFWBC8", string.Empty);
            UpdateCellCategory(categories, "USRBFWBC9", string.Empty);
            UpdateCellCategory(categories, "USRBFWBC10", string.Empty);
            UpdateCellCategory(categories, "USRBFNWBC1", string.Empty);
            UpdateCellCategory(categories, "USRBFNWBC2", string.Empty);
            UpdateCellCategory(categories, "USRBFNWBC3", string.Empty);
            UpdateCellCategory(categories, "USRBFNWBC4", string.Empty);
            UpdateCellCategory(categories, "USRBFNWBC5", string.Empty);

            return categories;
        }
        /// <summary>
        /// 21 named morphologies followed by five user codes with an empty Name.
        /// </summary>
        private static List<MophologyDescription> InitializeMophologies()
        {
            return new List<MophologyDescription>()
            {
                new MophologyDescription("SPOC", "Poikilocytes"),
                new MophologyDescription("STD", "TeardropCells"),
                new MophologyDescription("SELC", "Elliptocytes"),
                new MophologyDescription("SOVC", "Ovalocytes"),
                new MophologyDescription("SSI", "SickleCells"),
                new MophologyDescription("SSCC", "Schistocytes"),
                new MophologyDescription("SHE", "HelmetCells"),
                new MophologyDescription("SACC", "Acanthocytes"),
                new MophologyDescription("SECC", "Echinocytes"),
                new MophologyDescription("SSTC", "Stomatocytes"),
                new MophologyDescription("STA", "TargetCells"),
                new MophologyDescription("SSPC", "Spherocytes"),
                new MophologyDescription("IBST", "BasophilicStippling"),
                new MophologyDescription("IPAB", "Pappenheimer"),
                new MophologyDescription("IHJB", "HowellJolly"),
                new MophologyDescription("IPAR", "Parasites"),
                new MophologyDescription("CHYP", "Hypochromasia"),
                new MophologyDescription("CPOL", "Polychromasia"),
                new MophologyDescription("ZANI", "Anisocytosis"),
                new MophologyDescription("ZMIC", "Microcytosis"),
                new MophologyDescription("ZMAC", "Macrocytosis"),
                new MophologyDescription("USRRBC1", string.Empty),
                new MophologyDescription("USRRBC2", string.Empty),
                new MophologyDescription("USRRBC3", string.Empty),
                new MophologyDescription("USRRBC4", string.Empty),
                new MophologyDescription("USRRBC5", string.Empty),
            };
        }
        /// <summary>
        /// Gives every listed item type the same unit and accuracy. With a null list nothing is
        /// added.
        /// </summary>
        private static void AddOrderParameter(List<OrderExtendParameterDescription> parameters, string name, string paramName, string unit, int accuracty, params ItemType[] itemTypes)
        {
            if (parameters == null) return;

            var parameter = new OrderExtendParameterDescription
            {
                Name = name,
                ParamName = paramName,

                Units = itemTypes.ToDictionary(i => i, i => unit), 
                Accuracies = itemTypes.ToDictionary(i => i, i => accuracty),
            };

            parameters.Add(parameter);
        }
        /// <summary>
        /// WBC and RBC have different units for blood and body fluid; every later slot uses one
        /// unit for both. Position matters: index 0 is WBC, index 2 is HGB, index 13 is Neut.
        /// </summary>
        private static List<OrderExtendParameterDescription> InitializeOrderParameters()
        {
            var bfbd = new[] { ItemType.Blood, ItemType.BodyFluid, };
            var orderParameters = new List<OrderExtendParameterDescription>()
            {
                new OrderExtendParameterDescription
                {
                    Name = "WBC Count",
                    ParamName = "Wbc",
                    Units = CollectionAdditory.CreateDictionary<ItemType, string>(
                        ItemType.Blood, DefaultConcentrationUnit,
                        ItemType.BodyFluid, "10^6/L"),
                    Accuracies = CollectionAdditory.CreateDictionary<ItemType, int>(
                        ItemType.Blood, 2, 
                        ItemType.BodyFluid, 2),
                },
                new OrderExtendParameterDescription
                {
                    Name = "RBC concentration",
                    ParamName = "Rbc",
                    Units = CollectionAdditory.CreateDictionary<ItemType, string>(
                        ItemType.Blood, "10^12/L",
                        ItemType.BodyFluid, "10^6/L"),
                    Accuracies = CollectionAdditory.CreateDictionary<ItemType, int>(
                        ItemType.Blood, 1,
                        ItemType.BodyFluid, 1),
                },
            };

            AddOrderParameter(orderParameters, "HGB", "Hgb", "g/dL", 1, bfbd);
            AddOrderParameter(orderParameters, "HCT", "Hct", "%", 1, bfbd);
            AddOrderParameter(orderParameters, "MCV", "Mcv", "fL", 1, bfbd);
            AddOrderParameter(orderParameters, "MCH", "Mch", "pg", 1, bfbd);
            AddOrderParameter(orderParameters, "MCHC", "Mchc", "g/dL", 1, bfbd);
            AddOrderParameter(orderParameters, "Platelet", "Plt", DefaultConcentrationUnit, 1, bfbd);
            AddOrderParameter(orderParameters, "RDW-CV", "RdwCV", "%", 1, bfbd);
            AddOrderParameter(orderParameters, "MPV", "Mpv", "fL", 1, bfbd);
            // Slots with an empty ParamName keep their position in field 22, but they are always
            // written blank and skipped on reading.
            AddOrderParameter(orderParameters, "CUSTOM", string.Empty, string.Empty, 1, bfbd);
            AddOrderParameter(orderParameters, "reserved", string.Empty, string.Empty, 0, bfbd);
            AddOrderParameter(orderParameters, "reserved", string.Empty, string.Empty, 0, bfbd);

            AddOrderParameter(orderParameters, "Neut", "NeuPercent", "%", 1, bfbd);
            AddOrderParameter(orderParameters, "Lymph", "LymPercent", "%", 1, bfbd);
            AddOrderParameter(orderParameters, "Mono", "MonPercent", "%", 1, bfbd);
            AddOrderParameter(orderParameters, "Eos", "EosPercent", "%", 1, bfbd);
            AddOrderParameter(orderParameters, "Bas", "BasPercent", "%", 1, bfbd);
            AddOrderParameter(orderParameters, "Nrbc", "NrbcPercent", "%", 1, bfbd);
            AddOrderParameter(orderParameters, "Other", string.Empty, string.Empty, 1, bfbd);
            AddOrderParameter(orderParameters, "reserved", string.Empty, string.Empty, 0, bfbd);
            AddOrderParameter(orderParameters, "reserved", string.Empty, string.Empty, 0, bfbd);
            AddOrderParameter(orderParameters, "reserved", string.Empty, string.Empty, 0, bfbd);
            AddOrderParameter(orderParameters, "reserved", string.Empty, string.Empty, 0, bfbd);
            AddOrderParameter(orderParameters, "reserved", string.Empty, string.Empty, 0, bfbd);

            return orderParameters;
        }
        #endregion

        #region Private variables
        /// <summary>
        /// Logger passed to the constructor, exposed through Logger and passed on by Clone.
        /// </summary>
        private ILisLogger logger;
        #endregion

        #region ToMessage
        /// <summary>
        /// Compares exact runtime types, so a subclass of one of the three types finds no writer
        /// and ToMessage returns false.
        /// </summary>
        private Func<object, LisMessage, bool> GetToMessageFunc(object value)
        {
            Type type = value == null ? null : value.GetType();

            if (type == typeof(AnalyzerThirdPartyScanningQuery))
            {
                return ToMessageQuery;
            }

            if (type == typeof(AnalyzerThirdPartyScanningResponse))
            {
                return ToMessageResponse;
            }

            if (type == typeof(AnalyzerThirdPartyScanningResult))
            {
                return ToMessageResult;
            }

            return null;
        }
        /// <summary>
        /// Writes a header, a query record and a terminal record, in that order. If either cast
        /// fails it returns false and writes nothing.
        /// </summary>
        public bool ToMessageQuery(object query, LisMessage message)
        {
            AnalyzerThirdPartyScanningQuery q = query as AnalyzerThirdPartyScanningQuery;
            CellaVisionMessage msg = message as CellaVisionMessage;

            if (q == null || msg == null) return false;

            DateTime time = q.QueryTime;

            AddMessageHeaderRecord(msg, time, q.Sender, q.Receiver);
            AddQueryRecord(msg, q.SampleID);
            AddTerminalRecord(msg);

            return true;
        }
        #endregion

        #region ToObject
        /// <summary>
        /// Builds a query from the first H and the first Q segment. Without an H segment QueryTime
        /// stays DateTime.MinValue, and without a Q segment SampleID stays empty.
        /// </summary>
        public object ToObjectQuery(CellaVisionMessage message, List<ILisMsgSegment> segments)
        {
            if (message == null || segments == null) return null;

            var query = new AnalyzerThirdPartyScanningQuery();
            DateTime queryTime = DateTime.MinValue;

            // MSH
            ILisMsgSegment msh = segments.FirstOrDefault(s => s.SegType == "H");
            // Fills the new query's own Sender and Receiver objects.
            ReadMessageHeaderRecord(msh, out queryTime, query.Sender, query.Receiver);
            query.QueryTime = queryTime;

            // MSQ
            ILisMsgSegment msq = segments.FirstOrDefault(s => s.SegType == "Q");
            string sampleID = string.Empty;

            ReadQueryRecord(msq, out sampleID);
            query.SampleID = sampleID;

            return query;
        }
        #endregion

        #region ToMessageResponse
        /// <summary>
        /// Writes header, patient, diagnosis comment, order, remark comment and terminal records in
        /// that order. ToObjectResponse finds each comment by its position right after the patient
        /// or the order record, so that order must be kept.
        /// </summary>
        public bool ToMessageResponse(object response, LisMessage message)
        {
            AnalyzerThirdPartyScanningResponse rsp = response as AnalyzerThirdPartyScanningResponse;
            CellaVisionMessage msg = message as CellaVisionMessage;

            if (rsp == null || msg == null) return false;

            SampleInfo si = rsp.SampleInfo;
            PatientInfo pi = rsp.PatientInfo;
            // "Q" marks an accepted response and "Y" any other. ToObjectResponse treats only "Q"
            // as OK.
            string orderReportType = rsp.IsOK ? "Q" : "Y";
            // One counter numbers both comment records, so they carry 1 and 2.
            int commentSN = 1;

            AddResponesMessageHeaderRecord(msg); //MSH
            AddPatientRecord(msg, rsp.PatientInfo); //PID
            AddResponseCommentRecord(msg, ref commentSN, pi == null ? string.Empty : pi.Diagnosis); //C
            // No AnalyseInfo is passed, so the response's order record leaves the instrument
            // serial field empty.
            AddOrderRecord(msg, orderReportType, si, pi, null, rsp.ScanningMode, rsp.ScanningModeExtraNumber, rsp.Parameters, rsp.Alarms); //MSO
            AddResponseCommentRecord(msg, ref commentSN, rsp == null ? string.Empty : rsp.BloodRoutineRemark); //C
            AddTerminalRecord(msg);    // ZTMST

            return true;
        }
        #endregion

        #region ToObjectResponse
        /// <summary>
        /// Rebuilds a response from the first P and the first O segment, plus the comment segment
        /// directly after each of them.
        /// </summary>
        public object ToObjectResponse(CellaVisionMessage message, List<ILisMsgSegment> segments)
        {
            if (message == null || segments == null) return null;

            var rsp = new AnalyzerThirdPartyScanningResponse();

            // PID
            PatientInfo pi = rsp.PatientInfo ?? new PatientInfo();
            ILisMsgSegment psm = segments.FirstOrDefault(s => s.SegType == "P");
            ReadPatientRecord(psm, rsp.PatientInfo);

            // C - Used to signle patientInfo.Diagnosis
            ILisMsgSegment pCommentSm = segments.FirstOrDefault(s => s.SegType == "P");
            int pCommentIndex = pCommentSm == null ? -1 : segments.IndexOf(pCommentSm);
            int pCommentNextIndex = pCommentIndex < 0 ? -1 : pCommentIndex + 1;
            // ElementAtOrDefault returns null for an index of -1 or one past the end, so a missing
            // or final P segment yields no comment.
            ILisMsgSegment pSegment = segments.ElementAtOrDefault(pCommentNextIndex);
            // A following segment that is not a comment is treated as absent, which leaves the
            // diagnosis empty.
            pSegment = pSegment != null && pSegment.SegType != "C" ? null : pSegment;
            string diagnosis = string.Empty;
            ReadCommentRecord(pSegment, out diagnosis);
            pi.Diagnosis = diagnosis;

            // MSO
            ILisMsgSegment orderSegment = segments.FirstOrDefault(s => s.SegType == "O");

            string isOk = string.Empty;
            string mode = string.Empty;
            string orderAction = string.Empty;
            int extraNumber = 0;

            // Fills the response's own SampleInfo, PatientInfo, Parameters and Alarms. The report
            // type read from field 26 arrives in isOk.
            ReadOrderRecord(orderSegment, rsp.SampleInfo, rsp.PatientInfo, null, rsp.Parameters, rsp.Alarms, out isOk, out mode, out orderAction, out extraNumber);

            // Any code other than "Q", an empty one included, makes IsOK false.
            rsp.IsOK = isOk == "Q";
            rsp.ScanningMode = mode;
            rsp.ScanningModeExtraNumber = extraNumber;

            // C - Used to single RespBase.BloodRoutineRemark
            int orderCommentIndex = orderSegment == null ? -1 : segments.IndexOf(orderSegment);
            int orderCommentNextIndex = orderCommentIndex < 0 ? -1 : orderCommentIndex + 1;
            ILisMsgSegment orderCommentSegment = segments.ElementAtOrDefault(orderCommentNextIndex);
            orderCommentSegment = orderCommentSegment != null && orderCommentSegment.SegType != "C" ? null : orderCommentSegment;
            string brRemark = string.Empty;
            ReadCommentRecord(orderCommentSegment, out brRemark);
            rsp.BloodRoutineRemark = brRemark;

            return rsp;
        }
        #endregion

        #region ToMessageResult
        /// <summary>
        /// Writes header, patient, order, result comment, confirmation, cell-category, morphology
        /// and PLT records, then a terminal record. All result records share one running number and
        /// all comments another, so each stream is numbered 1, 2, 3… in the order written.
        /// </summary>
        public bool ToMessageResult(object result, LisMessage message)
        {
            AnalyzerThirdPartyScanningResult realResult = result as AnalyzerThirdPartyScanningResult;
            CellaVisionMessage msg = message as CellaVisionMessage;

            if (realResult == null || msg == null) return false;

            // Initializes the some local variables.
            int resultSN = 1;
            int commentResultSN = 1;

            // Reverse lookup in reportTypeMap. A notify type with no entry gives null, which
            // becomes an empty code.
            string orderReportType = reportTypeMap.Keys.FirstOrDefault(k => reportTypeMap[k] == realResult.ScanningResultNotifyType);
            orderReportType = orderReportType ?? string.Empty;

            string wbcMode = GetModeForTestType(TestTypeWBC);
            string rbcMode = GetModeForTestType(TestTypeRBC);
            string pltMode = GetModeForTestType(TestTypePLT);
            // BFWBC has no entry in analyzeTestType2Mode, so this is always empty.
            string bfwbcMode = GetModeForTestType(TestTypeBFWBC);

            // Analyzes infomations from result message.
            DateTime msgTime = DateTimeHelper.Now;
            SampleInfo si = realResult.SampleInfo;
            PatientInfo pi = realResult.PatientInfo;
            AnalyseInfo ai = realResult.AnalyseInfo;
            string sampleMode = realResult.ThirdPartyScanningSampleMode;
            IList<string> orderTestTypes = ToCVAnalyzeTypes(sampleMode);
            AnalyzerThirdPartyScanningWbcResult wbcResult = realResult.ThirdPartyScanningWbcResult;
            AnalyzerThirdPartyScanningRbcResult rbcResult = realResult.ThirdPartyScanningRbcResult;
            AnalyzerThirdPartyScanningPltResult pltResult = realResult.ThirdPartyScanningPltResult;
            ThirdPartyScanningPLTMophologyBasicInfo pltMophInfo = pltResult == null ? null : pltResult.BasicInfo;

            string signer = realResult.SignOperator;
            DateTime? signTime = realResult.SignTime;

            // Assembles messages.
            AddMessageHeaderRecord(msg, msgTime, realResult.Sender, realResult.Receiver);
            // The patient record in a result message carries only its sequence number.
            AddResultPatientRecord(msg);
            AddOrderRecord(msg, orderReportType, si, pi, ai, realResult.ThirdPartyScanningSampleMode, realResult.ScanningModeExtraNumber, realResult.Parameters, realResult.Alarms);

            // Placed directly after the order record so that, on reading,
            // GetPreviousNonCommentSegment resolves it to the order and ReadResultComment parses
            // it.
            string resultComment = GetResultComment(realResult);
            AddCommentRecord(msg, ref commentResultSN, resultComment);

            // A confirmation record is written only when the part result exists and
            // IsConfirmResult is set. The BFWBC call passes false, so it never writes one.
            AddConfirmRecords(msg, WbcConfirm, wbcResult != null && wbcResult.IsConfirmResult, wbcMode, signer, signTime, ref resultSN, ref commentResultSN);
            AddConfirmRecords(msg, RbcConfirm, rbcResult != null && rbcResult.IsConfirmResult, rbcMode, signer, signTime, ref resultSN, ref commentResultSN);
            AddConfirmRecords(msg, PltConfirm, pltResult != null && pltResult.IsConfirmResult, pltMode, signer, signTime, ref resultSN, ref commentResultSN);
            AddConfirmRecords(msg, BfwbcConfirm, false, bfwbcMode, signer, signTime, ref resultSN, ref commentResultSN);

            // ToCVAnalyzeTypes yields only WBC, RBC or PLT, so this picks "WBC" when WBC is
            // ordered. Otherwise categoryMode is empty and category records carry an empty test
            // type.
            string orderTestType = orderTestTypes.FirstOrDefault(t => categoryTestTypes.Contains(t));
            orderTestType = orderTestType ?? string.Empty;
            string categoryMode = GetModeForTestType(orderTestType);

            List<AnalyzerThirdPartyScanningCellCategory> categories = wbcResult == null ? null : wbcResult.Categories;

            // Walks the description table, not the result's categories, so records come out in
            // table order. A category whose Type has no description with that Name is never sent,
            // and codes with an empty Name are skipped.
            foreach (CellCategoryDescription i in cellCategoryDescriptions)
            {
                string name = i.Name;
                if (string.IsNullOrEmpty(name)) continue;

                AnalyzerThirdPartyScanningCellCategory category = categories == null ? null : categories.FirstOrDefault(c => c.Type == name);

                AddCellCategoriesRecords(msg, i, category, categoryMode, signer, signTime, ref resultSN, ref commentResultSN);
            }

            List<ThirdPartyScanningMophology> mophologies = rbcResult == null ? null : rbcResult.Mophologies;

            foreach (MophologyDescription i in mophologyDescriptions)
            {
                // Every morphology record is stamped with the RBC mode, so its test type reads
                // back as RBC.
                string theMode = rbcMode;
                string name = i.Name;
                ThirdPartyScanningMophology mophology = mophologies == null ? null : mophologies.FirstOrDefault(m => m.Type == name);

                AddMophologyRecords(msg, i, mophology, theMode, signer, signTime, ref resultSN, ref commentResultSN);
            }

            // EmptyParamValue is the "no value" sentinel. When the sentinel is there, no AVG
            // record is written; ToObjectResult presets CountPerHPF to the same sentinel so a
            // message without an AVG record reads back the same way.
            double avg = pltMophInfo == null ? ParamConstValues.Instance.EmptyParamValue : pltMophInfo.CountPerHPF;

            if (avg != ParamConstValues.Instance.EmptyParamValue)
            {
                string resultType = PltAvg;
                string valueType = string.Empty;
                // Formatted with the invariant culture. On reading, SetResultValue parses it back
                // with GetDoubleValue.
                string value = avg.ToString("\x0046\x0031", culture);
                string unit = string.Empty;
                string lower = string.Empty;
                string upper = string.Empty;
                string abnormalFlag = string.Empty;

                AddResultRecord(msg, ref resultSN, pltMode, resultType, valueType, value, unit, lower, upper, abnormalFlag, signer, signTime);
            }

            // An EST record is written only when the concentration renders to non-empty text: a
            // double, or any other non-null object.
            string estConcentration = GetPltConcentrationText(pltMophInfo);

            if (!string.IsNullOrEmpty(estConcentration))
            {
                string resultType = PltEst;
                string valueType = string.Empty;
                string value = estConcentration;
                string unit = string.Empty;
                string lower = string.Empty;
                string upper = string.Empty;
                string abnormalFlag = string.Empty;

                AddResultRecord(msg, ref resultSN, pltMode, resultType, valueType, value, unit, lower, upper, abnormalFlag, signer, signTime);
            }

            PLTConcentrationLevelType level = pltMophInfo == null ? PLTConcentrationLevelType.None : pltMophInfo.ConcentrationLVL;
            // Reverse lookup of the level letter. For example Decreased gives "l", while None
            // gives no key, so no LVL record is written.
            string flag = pltlevelMap.Keys.FirstOrDefault(k => pltlevelMap[k] == level) ?? string.Empty;

            if (!string.IsNullOrEmpty(flag))
            {
                string resultType = PltLvl;
                string valueType = string.Empty;
                string value = string.Empty;
                string unit = string.Empty;
                string lower = string.Empty;
                string upper = string.Empty;
                string abnormalFlag = flag;

                AddResultRecord(msg, ref resultSN, pltMode, resultType, valueType, value, unit, lower, upper, abnormalFlag, signer, signTime);
            }

            AddTerminalRecord(msg);

            return true;
        }
        #endregion

        #region ToObjectResult
        /// <summary>
        /// Rebuilds a result from the H and first O segments, then replays every R and C segment in
        /// message order. The sign operator, the sign time and the analyse time are taken from the
        /// first R record that carries them.
        /// </summary>
        public object ToObjectResult(CellaVisionMessage message, List<ILisMsgSegment> segments)
        {
            if (message == null || segments == null) return null;

            string reportType = string.Empty, subMode = string.Empty, orderAction = string.Empty;
            int extraNumber = 0;
            AnalyzerThirdPartyScanningResult rst = new AnalyzerThirdPartyScanningResult();
            SampleInfo si = rst.SampleInfo;
            AnalyseInfo ai = rst.AnalyseInfo;
            // Makes sure the PLT result exists, so PLT records always have somewhere to land.
            rst.ThirdPartyScanningPltResult = rst.ThirdPartyScanningPltResult ?? new AnalyzerThirdPartyScanningPltResult();
            AnalyzerThirdPartyScanningPltResult pr = rst.ThirdPartyScanningPltResult;
            ThirdPartyScanningPLTMophologyBasicInfo pm = pr.BasicInfo;
            // Starts from the empty sentinel so that a message without an AVG record reads back as
            // "no value" rather than zero.
            pm.CountPerHPF = ParamConstValues.Instance.EmptyParamValue;

            // MSH.
            DateTime msgTime = DateTime.MinValue;

            // Only the header time is used later, as the fallback analyse time.
            ReadMessageHeaderRecord(segments.FirstOrDefault(s => s.SegType == "H"), out msgTime, rst.Sender, rst.Receiver);

            // MSO.
            ReadOrderRecord(segments.FirstOrDefault(s => s.SegType == "O"), rst.SampleInfo, rst.PatientInfo, ai, rst.Parameters, rst.Alarms, out reportType, out subMode, out orderAction, out extraNumber);
            // An unknown or missing report code gives ScanningResultNotifyType.None.
            rst.ScanningResultNotifyType = reportTypeMap.ContainsKey(reportType) ? reportTypeMap[reportType] : ScanningResultNotifyType.None;
            rst.ThirdPartyScanningSampleMode = subMode;
            rst.ScanningModeExtraNumber = extraNumber;

            // Analyzes other messages.
            foreach (var segment in segments)
            {
                switch (segment.SegType)
                {
                    case "R":
                        string mode = string.Empty;
                        string resultType = string.Empty;
                        string valueType = string.Empty;
                        string value = string.Empty;
                        string unit = string.Empty;
                        string lower = string.Empty;
                        string upper = string.Empty;
                        string flag = string.Empty;
                        string signer = string.Empty;
                        DateTime? signTime = null;

                        ReadResultRecord(segment, out mode, out resultType, out valueType, out value, out unit, out lower, out upper, out flag, out signer, out signTime);
                        // Stores the value under its result type; unknown result types are dropped
                        // inside SetResultValue.
                        SetResultValue(rst, resultType, valueType, value, unit, lower, upper, flag);
                        SetAnalyzeAndSignInfo(rst, signer, signTime);
                        break;
                    case "C":
                        string comment = string.Empty;
                        ReadCommentRecord(segment, out comment);
                        // A comment belongs to the nearest earlier non-comment segment. With O, C,
                        // C both comments attach to the order record; with R, C the comment
                        // attaches to that result record.
                        ILisMsgSegment relateSegment = GetPreviousNonCommentSegment(segments, segment);
                        SetComment(rst, relateSegment, comment);
                        break;
                    default:
                        break;
                }
            }

            // When no result record carried a sign time, the analyse time falls back to the header
            // time, and to the current time when the header had none.
            if (ai != null && !ai.AnalyseTime.HasValue) ai.AnalyseTime = msgTime == DateTime.MinValue ? DateTimeHelper.Now : msgTime;
            // The sample's creation time follows the analyse time.
            si.CreateTime = ai.AnalyseTime.Value;

            return rst;
        }
        /// <summary>
        /// Scans backwards from the comment. It returns null when the comment is the first segment,
        /// or when it is not in the list, since IndexOf gives -1 and the loop never runs.
        /// </summary>
        private static ILisMsgSegment GetPreviousNonCommentSegment(IList<ILisMsgSegment> segments, ILisMsgSegment msc)
        {
            if (segments == null || msc == null) return null;

            int commentIndex = segments.IndexOf(msc);

            for (int i = commentIndex - 1; i >= 0; i--)
            {
                ILisMsgSegment segment = segments[i];

                if (segment.SegType != "C") return segment;
            }

            return null;
        }
        /// <summary>
        /// Fills only values that are still empty, so the first result record that carries a signer
        /// or a sign time wins. The same sign time also becomes the analyse time when that is
        /// unset.
        /// </summary>
        public void SetAnalyzeAndSignInfo(AnalyzerThirdPartyScanningResult result, string signer, DateTime? signTime)
        {
            if (result == null) return;

            if (string.IsNullOrEmpty(result.SignOperator)) result.SignOperator = signer;
            if (result.SignTime == null) result.SignTime = signTime;

            AnalyseInfo info = result.AnalyseInfo;

            if (info != null)
            {
                if (info.AnalyseTime == null) info.AnalyseTime = signTime;
            }
        }
        /// <summary>
        /// Checks result types in a fixed order: the confirmation types first, then cell-category
        /// codes, then morphology codes, then AVG, EST and LVL. A result type matching none of them
        /// is ignored.
        /// </summary>
        private void SetResultValue(AnalyzerThirdPartyScanningResult result, string resultType, string valueType, string value, string unit, string lower, string upper, string abnormalFlag)
        {
            if (result == null) return;

            if (resultType == WbcConfirm)
            {
                result.ThirdPartyScanningWbcResult.IsConfirmResult = true;
                return;
            }

            if (resultType == RbcConfirm)
            {
                result.ThirdPartyScanningRbcResult.IsConfirmResult = true;
                return;
            }

            if (resultType == PltConfirm)
            {
                result.ThirdPartyScanningPltResult.IsConfirmResult = true;
                return;
            }

            if (resultType == BfwbcConfirm)
            {
                return;
            }

            // Cell-category codes are checked before morphology codes, so a code present in both
            // tables would be treated as a cell category.
            if (cellCategoryDescriptions.Any(d => d.ProtocolName == resultType))
            {
                CellCategoryDescription desc = cellCategoryDescriptions.FirstOrDefault(d => d.ProtocolName == resultType);
                SetCellCategories(result.ThirdPartyScanningWbcResult, desc, valueType, value, unit, upper, lower);
            }
            else if (mophologyDescriptions.Any(d => d.ProtocolName == resultType))
            {
                MophologyDescription desc = mophologyDescriptions.FirstOrDefault(d => d.ProtocolName == resultType);
                SetMophology(result.ThirdPartyScanningRbcResult, desc, valueType, value, unit, upper, lower);
            }
            else if (resultType == PltAvg)
            {
                // Text that does not parse as a number stores the empty sentinel.
                ThirdPartyScanningPLTMophologyBasicInfo info = result.ThirdPartyScanningPltResult == null ? null : result.ThirdPartyScanningPltResult.BasicInfo;

                if (info != null)
                    info.CountPerHPF = GetDoubleValue(value, ParamConstValues.Instance.EmptyParamValue);
            }
            else if (resultType == PltEst)
            {
                ThirdPartyScanningPLTMophologyBasicInfo info = result.ThirdPartyScanningPltResult == null ? null : result.ThirdPartyScanningPltResult.BasicInfo;

                if (info != null)
                {
                    // "NA" becomes NotApplicableParamValue, numeric text becomes a double, and any
                    // other text is kept as the string itself.
                    double? concentration = GetNullableDoubleValue(value);

                    info.Concentration = concentration == null ? string.Format(culture, "{0}", value) : (object)concentration.Value;
                    info.ConcentrationUnit = DefaultConcentrationUnit;
                }
            }
            else if (resultType == PltLvl)
            {
                ThirdPartyScanningPLTMophologyBasicInfo info = result.ThirdPartyScanningPltResult == null ? null : result.ThirdPartyScanningPltResult.BasicInfo;

                if (info != null)
                    info.ConcentrationLVL = pltlevelMap.ContainsKey(abnormalFlag) ? pltlevelMap[abnormalFlag] : PLTConcentrationLevelType.None;
            }
        }
        /// <summary>
        /// Routes a comment by the segment it belongs to: after a result record it becomes a
        /// cell-category remark, and after the order record it is parsed as the combined result
        /// comment. Comments after any other segment type are dropped.
        /// </summary>
        private void SetComment(AnalyzerThirdPartyScanningResult result, ILisMsgSegment relateSegment, string comment)
        {
            if (result == null || relateSegment == null) return;

            switch (relateSegment.SegType)
            {
                case "R":
                    string mode = string.Empty;
                    string resultType = string.Empty;
                    string valueType = string.Empty;
                    string value = string.Empty;
                    string unit = string.Empty;
                    string lower = string.Empty;
                    string upper = string.Empty;
                    string flag = string.Empty;
                    string signer = string.Empty;
                    DateTime? signTime = null;

                    // The result record is read again only to recover its result type; the other
                    // values are not used.
                    ReadResultRecord(relateSegment, out mode, out resultType, out valueType, out value, out unit, out lower, out upper, out flag, out signer, out signTime);
                    SetResultComment(result, comment, resultType, valueType);
                    break;
                case "O":
                    ReadResultComment(result, comment);
                    break;
            }
        }
        /// <summary>
        /// Only comments that follow a cell-category record are stored, as the category's
        /// CellCategoryRemark. Comments after morphology, PLT or confirmation records are dropped.
        /// </summary>
        private void SetResultComment(AnalyzerThirdPartyScanningResult result, string comment, string resultType, string valueType)
        {
            if (result == null) return;

            if (cellCategoryDescriptions.Any(d => d.ProtocolName == resultType))
            {
                CellCategoryDescription desc = cellCategoryDescriptions.FirstOrDefault(d => d.ProtocolName == resultType);
                string name = desc == null ? string.Empty : desc.Name;

                AnalyzerThirdPartyScanningWbcResult wr = result.ThirdPartyScanningWbcResult;
                AnalyzerThirdPartyScanningCellCategory category = !string.IsNullOrEmpty(name) && wr == null ? null : wr.Categories.FirstOrDefault(c => c.Type == name);
                ThirdPartyScanningCellCategoryMeasurement msrmt = category == null ? null : category.Measurement;

                if (msrmt != null)
                {
                    msrmt.CellCategoryRemark = comment;
                }
            }
        }
        #endregion

        #region MSH
        /// <summary>
        /// The response header carries only field 13; sender, receiver and time are left out.
        /// </summary>
        private bool AddResponesMessageHeaderRecord(CellaVisionMessage message)
        {
            if (message == null) return false;

            CellaVisionMsh msh = new CellaVisionMsh(message);

            msh.AddField(13, "1394-97");
            message.Add(msh);

            return true;
        }
        /// <summary>
        /// Header layout: sender ID, facility and telephone in fields 5, 6 and 8, receiver ID in
        /// 10, fixed texts in 12 and 13, and the message time in 14. ReadMessageHeaderRecord reads
        /// the same positions.
        /// </summary>
        private bool AddMessageHeaderRecord(CellaVisionMessage message, DateTime time, SystemCommunicationDescription sender, SystemCommunicationDescription receiver)
        {
            if (message == null) return false;

            CellaVisionMsh msh = new CellaVisionMsh(message);

            msh.AddField(5, sender == null ? string.Empty : sender.ID);
            msh.AddField(6, sender == null ? string.Empty : sender.Facility);
            msh.AddField(8, sender == null ? string.Empty : sender.Telphone);
            msh.AddField(10, receiver == null ? string.Empty : receiver.ID);
            msh.AddField(12, "P");
            msh.AddField(13, "1394-97");
            msh.AddField(14, time);
            message.Add(msh);

            return true;
        }
        /// <summary>
        /// Without a segment it returns false, leaves time at DateTime.MinValue and does not touch
        /// sender or receiver.
        /// </summary>
        private bool ReadMessageHeaderRecord(ILisMsgSegment segment, out DateTime time, SystemCommunicationDescription sender, SystemCommunicationDescription receiver)
        {
            time = DateTime.MinValue;
            if (segment == null) return false;

            sender = sender == null ? new SystemCommunicationDescription() : sender;
            receiver = receiver == null ? new SystemCommunicationDescription() : receiver;

            sender.ID = segment.GetFieldOrDefault(5, string.Empty);
            sender.Facility = segment.GetFieldOrDefault(6, string.Empty);
            sender.Telphone = segment.GetFieldOrDefault(8, string.Empty);

            receiver.ID = segment.GetFieldOrDefault(10, string.Empty);

            // Falls back to DateTime.MinValue when field 14 is missing.
            time = segment.GetDateTimeFieldOrDefault(14, time);

            return true;
        }
        #endregion

        #region MSQ
        /// <summary>
        /// Puts the sample ID in the second component of field 3, flanked by empty components;
        /// ReadQueryRecord reads it from that same position.
        /// </summary>
        private bool AddQueryRecord(CellaVisionMessage message, string sampleID)
        {
            if (message == null) return false;

            CellaVisionMsq msq = new CellaVisionMsq(message);

            msq.AddField(2, 1);
            msq.AddField(3, string.Empty, sampleID, string.Empty);
            msq.AddField(5, "ALL");
            message.Add(msq);

            return true;
        }
        /// <summary>
        /// Without a segment it returns false and the sample ID stays empty.
        /// </summary>
        private bool ReadQueryRecord(ILisMsgSegment segment, out string sampleID)
        {
            sampleID = string.Empty;
            if (segment == null) return false;

            sampleID = segment.GetComponentOrDefault(3, 2, string.Empty);

            return true;
        }
        #endregion

        #region PID
        /// <summary>
        /// Used for result messages, where the patient record holds only its sequence number.
        /// </summary>
        private bool AddResultPatientRecord(CellaVisionMessage message)
        {
            if (message == null) return false;

            CellaVisionMsp psm = new CellaVisionMsp(message);

            psm.AddField(2, 1);
            message.Add(psm);

            return true;
        }
        /// <summary>
        /// The last name and given name go as two components of field 6, and the birthday in short
        /// date form in field 8. A null PatientInfo writes every field empty.
        /// </summary>
        private bool AddPatientRecord(CellaVisionMessage message, PatientInfo pi)
        {
            if (message == null) return false;

            CellaVisionMsp psm = new CellaVisionMsp(message);

            psm.AddField(2, 1);
            psm.AddField(3, pi == null ? string.Empty : pi.PatientID);
            psm.AddField(6, pi == null ? string.Empty : pi.PatientLastName, pi == null ? string.Empty : pi.PatientName);
            DateTime? birthday = pi == null ? null : pi.Birthday;
            if (birthday == null)
            {
                psm.AddField(8, string.Empty);
            }
            else
            {
                psm.AddShortDateTimeField(8, birthday.Value);
            }
            psm.AddField(9, pi == null ? string.Empty : pi.Gender);
            psm.AddField(26, pi == null ? string.Empty : pi.PatientArea);
            message.Add(psm);

            return true;
        }
        /// <summary>
        /// Reads the same positions AddPatientRecord writes. Missing name components give empty
        /// names, and a null segment returns false with nothing changed.
        /// </summary>
        private bool ReadPatientRecord(ILisMsgSegment segment, PatientInfo pi)
        {
            if (segment == null) return false;

            pi = pi ?? new PatientInfo();
            pi.PatientID = segment.GetFieldOrDefault(3, string.Empty);
            string[] nameFields = null;
            bool allNameFieldNotEmpty = segment.TryGetField(6, out nameFields);
            nameFields = allNameFieldNotEmpty && nameFields != null ? nameFields : new string[0];
            pi.PatientLastName = nameFields.Length > 0 ? nameFields[0] : string.Empty;
            pi.PatientName = nameFields.Length > 1 ? nameFields[1] : string.Empty;
            pi.Birthday = segment.GetNullableDateTimeField(8);
            pi.Gender = segment.GetFieldOrDefault(9, string.Empty);
            pi.PatientArea = segment.GetFieldOrDefault(26, string.Empty);
            return true;
        }
        #endregion
        #region MSO
        /// <summary>
        /// Maps test types to scanning modes in table order and joins them. For example ["PLT",
        /// "WBC", "BFWBC"] gives the modes CVWBC and CVPLT, in that order; BFWBC has no mode and is
        /// dropped.
        /// </summary>
        private string ToAnalyzeMode(IList<string> testTypes)
        {
            var modes = new List<string>();

            foreach (var kvp in analyzeTestType2Mode)
            {
                var testType = kvp.Key;
                var mode = kvp.Value;

                if (testTypes != null && testTypes.Contains(testType))
                {
                    modes.Add(mode);
                }
            }

            return AnalyzeModeWords.JoinMode(modes.ToArray());
        }
        /// <summary>
        /// Takes the scanning group of an analyse mode, splits it into single modes and maps each
        /// known mode back to its test type. The result is always in WBC, RBC, PLT order, and modes
        /// not in the table are ignored.
        /// </summary>
        private IList<string> ToCVAnalyzeTypes(string analyzeMode)
        {
            string mode = AnalyzeModeWords.GetMode(analyzeMode, AnalyzeModeGroup.Scanning);
            string[] modes = AnalyzeModeWords.SplitMode(mode);
            var testTypes = new List<string>();

            foreach (var kvp in analyzeTestType2Mode)
            {
                var testType = kvp.Key;
                var m = kvp.Value;

                if (modes.Contains(m))
                {
                    testTypes.Add(testType);
                }
            }

            return testTypes;
        }
        /// <summary>
        /// A null state, a state not in the map, or a map entry with no first element all give the
        /// empty code.
        /// </summary>
        private static string ToCVEmergencyState(string emergencyState)
        {
            if (emergencyState == null) return ProtocolEmergencyNone;

            var map = emergencyState2CVMap.ContainsKey(emergencyState) ? emergencyState2CVMap[emergencyState].FirstOrDefault() : ProtocolEmergencyNone;

            if (map != null) return map;

            return ProtocolEmergencyNone;
        }
        /// <summary>
        /// One entry per test type, in the same order as order field 5. For example ["WBC", "RBC"]
        /// with extra number 3 gives ["3", ""].
        /// </summary>
        private List<string> GetExtraTestTypeParameters(IList<string> testTypes, int extraParameter)
        {
            var result = new List<string>();

            foreach (var testType in testTypes)
            {
                bool valid = analyzeTestTypesNeedExtraNumber.Contains(testType);
                string parameterText = valid ? extraParameter.ToString(culture) : string.Empty;

                result.Add(parameterText);
            }

            return result;
        }
        /// <summary>
        /// Empty text becomes the empty sentinel, numeric text a double, and anything else stays as
        /// the string.
        /// </summary>
        private object ConvertParamValue(string text)
        {
            if (string.IsNullOrEmpty(text)) return ParamConstValues.Instance.EmptyParamValue;

            double value = 0;
            bool isDouble = double.TryParse(text, global::System.Globalization.NumberStyles.Any, culture, out value);

            if (!isDouble) return text;

            return value;
        }
        /// <summary>
        /// The empty sentinel becomes empty text; other doubles get `accuracy` decimals, so 7.456
        /// with accuracy 2 gives "7.46". Non-double values are written with their default
        /// formatting.
        /// </summary>
        private string FormatParamValue(object paramValue, int accuracy)
        {
            if (paramValue is double)
            {
                if ((double)paramValue == ParamConstValues.Instance.EmptyParamValue)
                    return string.Empty;

                string formatter = string.Format(global::System.Globalization.CultureInfo.InvariantCulture, "F{0}", accuracy);

                return ((double)paramValue).ToString(formatter, culture);
            }

            return string.Format("{0}", paramValue);
        }
        /// <summary>
        /// Walks alertDescriptions in table order and stops after five matches. If seven alerts are
        /// set, only the five that come first in the table are sent. A null AbnormalAlarm gives an
        /// empty list.
        /// </summary>
        private List<string> GetAlarmNames(AbnormalAlarm alarms)
        {
            var alerts = alarms == null ? new List<AbnormalAlert>() : alarms.GetAbnormalAlerts();
            var result = new List<string>();

            foreach (var i in alertDescriptions)
            {
                if (result.Count >= MaxAlertFlagCount) break;

                bool valid = alerts.Contains(i.Alert);

                if (valid) result.Add(i.ProtocolName);
            }

            return result;
        }
        /// <summary>
        /// Order record layout: sequence 1 in field 2, sample ID in 3, test types in 5, emergency
        /// code in 6, sample time in 8, action in 12, submitter in 17, alerts in 19, extra numbers
        /// in 21, parameter slots in 22, instrument serial in 25, report type in 26.
        /// ReadOrderRecord reads the same positions.
        /// </summary>
        private bool AddOrderRecord(CellaVisionMessage message, string orderReportType, SampleInfo si, PatientInfo pi, AnalyseInfoBase ai, string mode, int modeExtraParameter, Parameters parameters, AbnormalAlarm alarms)
        {
            if (message == null) return false;

            // Initializes some local variables.
            CellaVisionMso mso = new CellaVisionMso(message);

            // Assembles "MSO" record.
            mso.AddField(2, 1);
            mso.AddField(3, si == null ? string.Empty : si.SampleID);
            IList<string> testTypeSet = ToCVAnalyzeTypes(mode);
            // One repeat per test type, with the test type in the second of four components.
            mso.AddRepeatableField(5, testTypeSet.Select(t => new string[] { string.Empty, t, string.Empty, string.Empty }).ToArray());
            mso.AddField(6, ToCVEmergencyState(si.EmergencyState));

            DateTime? sampleTime = si == null ? null : si.SampleTime;

            if (sampleTime == null)
            {
                mso.AddField(8, string.Empty);
            }
            else
            {
                mso.AddField(8, sampleTime.Value);
            }

            mso.AddField(12, OrderActionAdd);
            mso.AddField(17, si == null ? string.Empty : si.Submiter);

            var alarmNames = GetAlarmNames(alarms);
            alarmNames = alarmNames == null ? new List<string>() : alarmNames;

            mso.AddRepeatableField(19, alarmNames.Select(n => new string[] { n, string.Empty }).ToArray());

            var extraParameters = GetExtraTestTypeParameters(testTypeSet, modeExtraParameter);
            // Field 21 repeats line up one to one with the test-type repeats in field 5.
            mso.AddRepeatableField(21, extraParameters.Select(n => new string[] { n, string.Empty }).ToList());

            var parameterTexts = new List<string>();
            // With no SampleInfo the item type is None, which no Units dictionary contains, so
            // every slot is written blank.
            ItemType type = si == null ? ItemType.None : si.ItemType;

            foreach (OrderExtendParameterDescription i in orderParameters)
            {
                string paramName = i.ParamName;

                // A slot is filled only when its unit exists for this item type, a parameter with
                // that Name is present, and UnitConvertor.ConvertParamToSpecificUnit returns true;
                // otherwise it is written as empty text.
                string unit = i.Units.ContainsKey(type) ? i.Units[type] : null;
                int accuracy = i.Accuracies.ContainsKey(type) ? i.Accuracies[type] : 0;
                var param = string.IsNullOrEmpty(paramName) || parameters == null ? null : parameters.FirstOrDefault(v => v.Name == paramName);
                bool valid = unit != null && param != null && UnitConvertor.ConvertParamToSpecificUnit(param, unit);
                string parameterText = valid ? FormatParamValue(param.Result, accuracy) : string.Empty;

                parameterTexts.Add(parameterText);
            }

            // Always exactly one text per orderParameters entry, so positions stay aligned even
            // when most slots are blank.
            mso.AddField(22, parameterTexts.ToArray());

            mso.AddField(25, ai == null ? string.Empty : ai.InstrumentSerialNo);
            mso.AddField(26, orderReportType);

            message.Add(mso);

            return true;
        }
        /// <summary>
        /// Needs the segment's owning message for its repeat separator; without a segment or owner
        /// it returns false and every out value stays at its default. Null target objects are
        /// replaced by new locals, so their values are not passed back to the caller.
        /// </summary>
        private bool ReadOrderRecord(ILisMsgSegment segment, SampleInfo si, PatientInfo pi, AnalyseInfoBase ai, Parameters parameters, AbnormalAlarm alarms,
            out string reportType, out string mode, out string orderAction, out int extraNumber)
        {
            reportType = string.Empty;
            mode = string.Empty;
            orderAction = string.Empty;
            extraNumber = 0;

            LisMessage message = segment == null ? null : segment.Owner;

            if (segment == null || message == null) return false;

            // Initializes some local variables.
            si = si == null ? new SampleInfo() : si;
            pi = pi == null ? new PatientInfo() : pi;
            ai = ai == null ? new AnalyseInfo() : ai;
            parameters = parameters == null ? new Parameters() : parameters;
            alarms = alarms == null ? new AbnormalAlarm() : alarms;

            // SampleInfo.
            si.SampleID = segment.GetFieldOrDefault(3, string.Empty);

            string[] groupedTestTypes = null;
            bool allGroupedTestTypeNotEmpty = segment.TryGetField(5, out groupedTestTypes);

            groupedTestTypes = allGroupedTestTypeNotEmpty && groupedTestTypes != null ? groupedTestTypes : new string[0];
            // Repeats may arrive as a single text that still holds the separator, so each one is
            // split again and the pieces flattened.
            groupedTestTypes = groupedTestTypes.SelectMany(c => c.Split(message.RepeatSeparator)).ToArray();

            IList<string> testTypes = groupedTestTypes.Where(c => !string.IsNullOrEmpty(c)).ToArray();

            mode = ToAnalyzeMode(testTypes);

            // Uses the test types before they are turned into modes, because the body-fluid types
            // have no mode and would otherwise be lost.
            ItemType si_ItemType = testTypes.Any(t => bodyFluidTestTypes.Contains(t)) ? ItemType.BodyFluid : ItemType.Blood;
            si.ItemType = si_ItemType;
            si.SampleTime = segment.GetNullableDateTimeField(8);
            orderAction = segment.GetFieldOrDefault(12, string.Empty);
            si.Submiter = segment.GetFieldOrDefault(17, string.Empty);

            string[] groupedAbnormalFlagNames = null;
            segment.TryGetField(19, out groupedAbnormalFlagNames);

            groupedAbnormalFlagNames = groupedAbnormalFlagNames == null ? new string[0] : groupedAbnormalFlagNames;

            string[] abnormalFlagNames = groupedAbnormalFlagNames.SelectMany(c => c.Split(message.RepeatSeparator)).Where(p => !string.IsNullOrEmpty(p)).ToArray();

            // Only names listed in alertDescriptions become alerts; the others are dropped.
            alarms.SetAbnormalAlerts(alertDescriptions.Where(d => abnormalFlagNames.Contains(d.ProtocolName)).Select(d => d.Alert).ToArray());

            string[] groupedModeExtraParameters = null;
            segment.TryGetField(21, out groupedModeExtraParameters);

            groupedModeExtraParameters = groupedModeExtraParameters == null ? new string[0] : groupedModeExtraParameters;

            groupedModeExtraParameters = groupedModeExtraParameters.SelectMany(c => c.Split(message.RepeatSeparator)).ToArray();

            // Only the first non-empty repeat of field 21 is used. Text that does not parse as an
            // integer gives 0.
            string modeExtraParameterText = groupedModeExtraParameters.FirstOrDefault(c => !string.IsNullOrEmpty(c)) ?? string.Empty;
            bool valid = int.TryParse(modeExtraParameterText, NumberStyles.Any, culture, out extraNumber);
            extraNumber = valid ? extraNumber : 0;

            // parameters.
            double epv = ParamConstValues.Instance.EmptyParamValue;

            string[] paramTexts = null;
            bool allParamTextNotEmpty = segment.TryGetField(22, out paramTexts);

            paramTexts = allParamTextNotEmpty && paramTexts != null ? paramTexts : new string[0];

            // Slot i is read with orderParameters[i]. Texts past the end of the table, slots with
            // an empty ParamName, and slots with no unit for the sample's item type are skipped.
            for (int i = 0; i < paramTexts.Length; i++)
            {
                string paramText = paramTexts[i];
                var desc = 0 <= i && i < orderParameters.Count ? orderParameters[i] : null;

                if (desc != null && !string.IsNullOrEmpty(desc.ParamName))
                {
                    string unit = desc.Units.ContainsKey(si_ItemType) ? desc.Units[si_ItemType] : null;

                    if (unit != null)
                    {
                        object paramValue = ConvertParamValue(paramText);

                        // The parsed value is used for all three value positions, with no flags
                        // and both limits set to the empty sentinel.
                        var param = new ParamObject(desc.ParamName, desc.Name, paramValue, paramValue, paramValue, unit, ParamFlag.None, ParamFlag.None, ParamFlag.None, epv, epv, string.Empty, ParamObjectStatus.None);

                        parameters.Add(param);
                    }
                }
            }

            // AnalyseInfo.
            ai.InstrumentSerialNo = segment.GetFieldOrDefault(25, string.Empty);

            reportType = segment.GetFieldOrDefault(26, string.Empty);

            return true;
        }
        #endregion

        #region GetResultFieldValues
        /// <summary>
        /// Result record layout: sequence number in field 2, then in field 3 the test type and the
        /// "type/value-type" pair, the value in 4, the unit in 5, the range in 6, the abnormal flag
        /// in 7, a fixed status in 9, the signer in 11 and the sign time in 13. sn is advanced once
        /// per record.
        /// </summary>
        private bool AddResultRecord(CellaVisionMessage message, ref int sn, string mode, string resultType, string valueType, string value, string unit, string lower, string upper, string abnormalFlag, string signer, DateTime? signTime)
        {
            if (message == null) return false;

            // Initializes some local variables.
            CellaVisionMsr msr = new CellaVisionMsr(message);

            // Assembles "MSR" record.
            msr.AddField(2, sn);
            sn += 1;

            IList<string> orderTestTypes = ToCVAnalyzeTypes(mode);
            // Only the first test type of the mode is used. "CVWBC" gives "WBC", and an empty mode
            // gives an empty test type.
            string orderTestType = orderTestTypes.Count < 1 ? string.Empty : orderTestTypes[0];

            // For example a lymphocyte percentage becomes "LY/%", and a confirmation record with
            // no value type becomes "WBCCONFIRM/".
            msr.AddField(3, string.Empty, orderTestType, string.Empty, resultType + "/" + valueType);
            msr.AddField(4, value);
            msr.AddField(5, unit);

            // A range is written only when both bounds are set, for example "2 to 10"; with either
            // one missing the field is left empty.
            string limit = string.IsNullOrEmpty(lower) || string.IsNullOrEmpty(upper) ? string.Empty : string.Format(culture, "{0} to {1}", lower, upper);

            msr.AddField(6, limit);
            msr.AddField(7, abnormalFlag);
            msr.AddField(9, "F"); // the result status. (Final Result)

            msr.AddField(11, string.Empty, signer);
            if (signTime == null)
            {
                msr.AddField(13, string.Empty);
            }
            else
            {
                msr.AddField(13, signTime.Value);
            }

            message.Add(msr);

            return true;
        }
        /// <summary>
        /// Reads the positions AddResultRecord writes. Without a segment or owner it returns false
        /// and every out value keeps its empty default.
        /// </summary>
        private bool ReadResultRecord(ILisMsgSegment segment, out string mode, out string resultType, out string valueType, out string value, out string unit, out string lower, out string upper, out string abnormalFlag, out string signer, out DateTime? signTime)
        {
            mode = string.Empty;
            resultType = string.Empty;
            valueType = string.Empty;
            value = string.Empty;
            unit = string.Empty;
            lower = string.Empty;
            upper = string.Empty;
            abnormalFlag = string.Empty;
            signer = string.Empty;
            signTime = null;

            LisMessage message = segment == null ? null : segment.Owner;

            if (segment == null || message == null) return false;

            string testType = segment.GetComponentOrDefault(3, 2, string.Empty);
            IList<string> testTypes = new string[] { testType };
            // The mode is rebuilt from the record's single test type, so a record with no test
            // type gives an empty mode.
            mode = ToAnalyzeMode(testTypes);

            string valueResultType = segment.GetComponentOrDefault(3, 4, string.Empty); // Result Type = protocol name / '#' or '%'.
            // Empty pieces are dropped, so "PLTCONFIRM/" gives result type "PLTCONFIRM" and an
            // empty value type, and "LY/%" gives "LY" and "%".
            string[] valueResultTypes = valueResultType.Split(new string[] { "/" }, StringSplitOptions.RemoveEmptyEntries);
            resultType = valueResultTypes.ElementAtOrDefault(0);
            resultType = resultType == null ? string.Empty : resultType;
            valueType = valueResultTypes.ElementAtOrDefault(1);
            valueType = valueType == null ? string.Empty : valueType;

            value = segment.GetFieldOrDefault(4, string.Empty);
            unit = segment.GetFieldOrDefault(5, string.Empty);

            string limits = segment.GetFieldOrDefault(6, string.Empty);
            // "2 to 10" splits into "2 " and " 10", which are then trimmed. Any text that does not
            // split into exactly two pieces leaves both bounds empty.
            string[] limitValues = limits.Split(new string[] { "to" }, StringSplitOptions.RemoveEmptyEntries);
            if (limitValues.Length == 2)
            {
                lower = limitValues[0].Trim();
                upper = limitValues[1].Trim();
            }
            abnormalFlag = segment.GetFieldOrDefault(7, string.Empty);
            // The signer is read from the second component of field 11, where AddResultRecord puts
            // it after an empty first component.
            signer = segment.GetComponentOrDefault(11, 2, string.Empty);
            signTime = segment.GetNullableDateTimeField(13);

            return true;
        }
        #endregion

        #region Comment
        /// <summary>
        /// Response comments carry only the sequence number and the text; result comments also set
        /// fields 3 and 5.
        /// </summary>
        private bool AddResponseCommentRecord(CellaVisionMessage message, ref int sn, string comment)
        {
            if (message == null) return false;

            CellaVisionMsc msc = new CellaVisionMsc(message);

            msc.AddField(2, sn);
            sn += 1;
            msc.AddField(4, comment);

            message.Add(msc);

            return true;
        }
        private bool AddCommentRecord(CellaVisionMessage message, ref int sn, string comment)
        {
            if (message == null) return false;

            CellaVisionMsc msc = new CellaVisionMsc(message);

            msc.AddField(2, sn);
            sn += 1;
            msc.AddField(3, "P");
            msc.AddField(4, comment);
            msc.AddField(5, "G");

            message.Add(msc);

            return true;
        }
        /// <summary>
        /// A missing segment is not an error: the comment comes back empty and the method still
        /// returns true.
        /// </summary>
        private bool ReadCommentRecord(ILisMsgSegment segment, out string comment)
        {
            comment = string.Empty;

            if (segment == null) return true;

            comment = segment.GetFieldOrDefault(4, string.Empty);

            return true;
        }
        #endregion

        #region MST
        /// <summary>
        /// Closes every message: sequence 1 in field 2 and an empty field 3.
        /// </summary>
        private bool AddTerminalRecord(CellaVisionMessage message)
        {
            if (message == null) return false;

            CellaVisionMst mst = new CellaVisionMst(message);

            mst.AddField(2, 1);
            mst.AddField(3, string.Empty);
            message.Add(mst);

            return true;
        }
        #endregion

        #region Confirmation records
        /// <summary>
        /// Writes a record that carries only the confirmation result type plus the signer and sign
        /// time, and only when isConfirm is true. The counters advance only when a record is
        /// written.
        /// </summary>
        private void AddConfirmRecords(CellaVisionMessage message, string protocolConfirm, bool isConfirm, string mode, string signer, DateTime? signTime, ref int resultRecordIndex, ref int commentResultIndex)
        {
            if (message == null) return;

            if (!isConfirm) return;

            string resultType = protocolConfirm;
            string valueType = string.Empty;
            string value = string.Empty;
            string unit = string.Empty;
            string lower = string.Empty;
            string upper = string.Empty;
            string abnormalFlag = string.Empty;

            AddResultRecord(message, ref resultRecordIndex, mode, resultType, valueType, value, unit, lower, upper, abnormalFlag, signer, signTime);
        }
        #endregion

        #region Measurement and Mophology.
        /// <summary>
        /// Integer text becomes an int, other text stays a string, and null stays null. For example
        /// "12" gives 12, while "12.5" stays "12.5".
        /// </summary>
        private object GetMeasurementValue(string text)
        {
            if (text == null) return null;

            int value = 0;
            bool isInt = int.TryParse(text, global::System.Globalization.NumberStyles.Any, culture, out value);

            return !isInt ? (object)text : (object)value;
        }
        /// <summary>
        /// Returns defaultValue for null or non-integer text.
        /// </summary>
        private int GetIntValue(string text, int defaultValue)
        {
            if (text == null) return defaultValue;

            int value = 0;
            bool isInt = int.TryParse(text, global::System.Globalization.NumberStyles.Any, culture, out value);

            return !isInt ? defaultValue : value;
        }
        /// <summary>
        /// Returns null for null or non-integer text. Percentage limits also go through here, so
        /// "2.5" comes back null.
        /// </summary>
        private int? GetNullableIntValue(string text)
        {
            if (text == null) return null;

            int value = 0;
            bool isInt = int.TryParse(text, global::System.Globalization.NumberStyles.Any, culture, out value);

            return !isInt ? (int?)null : value;
        }
        /// <summary>
        /// Returns defaultValue for null or non-numeric text. SetResultValue passes the empty
        /// sentinel as that default.
        /// </summary>
        private double GetDoubleValue(string text, double defaultValue)
        {
            if (text == null) return defaultValue;

            double value = 0d;
            bool isDouble = double.TryParse(text, global::System.Globalization.NumberStyles.Any, culture, out value);

            return !isDouble ? defaultValue : value;
        }
        /// <summary>
        /// "NA" becomes NotApplicableParamValue, which GetMophologyPercentageText writes back as
        /// "NA". Null or non-numeric text gives null.
        /// </summary>
        private double? GetNullableDoubleValue(string text)
        {
            if (text == null) return null;

            if (text == NotApplocationMophologyNAValue) return ParamConstValues.Instance.NotApplicableParamValue;

            double value = 0d;
            bool isDouble = double.TryParse(text, global::System.Globalization.NumberStyles.Any, culture, out value);

            return !isDouble ? (double?)null : value;
        }
        /// <summary>
        /// An int count is written in invariant form; any other object, such as a string kept by
        /// GetMeasurementValue, uses its default formatting.
        /// </summary>
        private string GetMeasurementCountText(ThirdPartyScanningCellCategoryMeasurement measurement)
        {
            if (measurement == null) return string.Empty;

            object value = measurement.Count;

            if (value == null) return string.Empty;
            if (value is int) return ((int)value).ToString(culture);

            return string.Format(culture, "{0}", value);
        }
        /// <summary>
        /// One decimal place, for example 12.345 gives "12.3". A null percentage gives empty text,
        /// so no percentage record is written.
        /// </summary>
        private string GetMeasurementPercentageText(ThirdPartyScanningCellCategoryMeasurement measurement)
        {
            if (measurement == null) return string.Empty;

            double? value = measurement.Percentage;

            if (value == null) return string.Empty;

            return value.Value.ToString("F1", culture);
        }
        /// <summary>
        /// NotApplicableParamValue is written as "NA" rather than as a number.
        /// </summary>
        private string GetMophologyPercentageText(ThirdPartyScanningMophology mophology)
        {
            if (mophology == null) return string.Empty;

            double? value = mophology.Percentage;

            if (value == null) return string.Empty;

            if ((double)value == ParamConstValues.Instance.NotApplicableParamValue) return NotApplocationMophologyNAValue;

            return value.Value.ToString("F1", culture);
        }
        /// <summary>
        /// A null PLT info or concentration gives empty text, so no EST record is written. A double
        /// is formatted in invariant culture, and a string stored by SetResultValue is written as
        /// is.
        /// </summary>
        private string GetPltConcentrationText(ThirdPartyScanningPLTMophologyBasicInfo pltInfo)
        {
            object value = pltInfo == null ? null : pltInfo.Concentration;

            if (value == null) return string.Empty;
            if (value is double) return ((double)value).ToString("\x0046\x0031", culture);

            return string.Format(culture, "{0}", value);
        }
        /// <summary>
        /// Creates the category on its first record and reuses it afterwards, so the "#" and "%"
        /// records of one code fill a single category. Any other value type leaves the category
        /// created but unchanged, and a description with an empty Name is ignored.
        /// </summary>
        private void SetCellCategories(AnalyzerThirdPartyScanningWbcResult result, CellCategoryDescription desc, string valueType, string value, string unit, string upper, string lower)
        {
            if (result == null || desc == null) return;

            string name = desc.Name;
            if (string.IsNullOrEmpty(name)) return;

            AnalyzerThirdPartyScanningCellCategory currentCategory = result.Categories.FirstOrDefault(c => c.Type == name);
            if (currentCategory == null)
            {
                currentCategory = new AnalyzerThirdPartyScanningCellCategory { Type = name, };
                result.Categories.Add(currentCategory);
            }

            switch (valueType)
            {
                case ValueTypeAmount:
                    currentCategory.Measurement.Count = GetMeasurementValue(value);
                    currentCategory.Measurement.CountLowLimit = GetNullableIntValue(lower);
                    currentCategory.Measurement.CountHighLimit = GetNullableIntValue(upper);
                    break;

                case ValueTypePercentage:
                    currentCategory.Measurement.Percentage = GetNullableDoubleValue(value);
                    currentCategory.Measurement.PercentageLowLimit = GetNullableIntValue(lower);
                    currentCategory.Measurement.PercentageHighLimit = GetNullableIntValue(upper);
                    break;
            }
        }
        /// <summary>
        /// Writes a count record and then a percentage record, each only when its text is
        /// non-empty, and both with abnormal flag "N". Nothing is written without a measurement.
        /// </summary>
        private void AddCellCategoriesRecords(CellaVisionMessage message, CellCategoryDescription description, AnalyzerThirdPartyScanningCellCategory category, string mode, string signer, DateTime? signTime, ref int resultRecordIndex, ref int commentRecordIndex)
        {
            ThirdPartyScanningCellCategoryMeasurement msrmt = category == null ? null : category.Measurement;

            if (message == null
                || description == null
                || category == null
                || msrmt == null) return;

            string comment = msrmt.CellCategoryRemark;

            bool hasResult = false;
            string countText = GetMeasurementCountText(msrmt);
            if (!string.IsNullOrEmpty(countText))
            {
                hasResult = true;
                string resultType = description.ProtocolName;
                string valueType = ValueTypeAmount;
                string value = countText;
                string unit = string.Empty;
                string lower = msrmt.CountLowLimit == null ? string.Empty : msrmt.CountLowLimit.Value.ToString(culture);
                string upper = msrmt.CountHighLimit == null ? string.Empty : msrmt.CountHighLimit.Value.ToString(culture);
                string abnormalFlag = "N";

                AddResultRecord(message, ref resultRecordIndex, mode, resultType, valueType, value, unit, lower, upper, abnormalFlag, signer, signTime);
            }

            string percentageText = GetMeasurementPercentageText(msrmt);
            if (!string.IsNullOrEmpty(percentageText))
            {
                hasResult = true;
                string resultType = description.ProtocolName;
                string valueType = ValueTypePercentage;
                string value = percentageText;
                string unit = ValueTypePercentage;
                string lower = msrmt.PercentageLowLimit == null ? string.Empty : msrmt.PercentageLowLimit.Value.ToString(culture);
                string upper = msrmt.PercentageHighLimit == null ? string.Empty : msrmt.PercentageHighLimit.Value.ToString(culture);
                string abnormalFlag = "N";

                AddResultRecord(message, ref resultRecordIndex, mode, resultType, valueType, value, unit, lower, upper, abnormalFlag, signer, signTime);
            }

            // The remark is written only after at least one result record of this category. The
            // reader attaches a comment to the nearest earlier result record, so a remark with no
            // record of its own would be attached to the wrong result.
            if (!hasResult) return;

            if (string.IsNullOrEmpty(comment)) return;

            AddCommentRecord(message, ref commentRecordIndex, comment);
        }
        /// <summary>
        /// Creates the morphology on its first record. A "%" record sets Percentage; any other
        /// value type is read as a degree code, and a code not in mophologyDegreeMap clears the
        /// flag to empty.
        /// </summary>
        private void SetMophology(AnalyzerThirdPartyScanningRbcResult result, MophologyDescription desc, string valueType, string value, string unit, string upper, string lower)
        {
            if (result == null || desc == null) return;

            string name = desc.Name;

            if (string.IsNullOrEmpty(name)) return;

            ThirdPartyScanningMophology mophology = result.Mophologies.FirstOrDefault(r => r.Type == name);

            if (mophology == null)
            {
                mophology = new ThirdPartyScanningMophology { Type = name };

                result.Mophologies.Add(mophology);
            }

            switch (valueType)
            {
                case ValueTypePercentage:
                    mophology.Percentage = GetNullableDoubleValue(value);
                    break;

                default:
                    mophology.Flag = mophologyDegreeMap.ContainsKey(value) ? mophologyDegreeMap[value] : string.Empty;
                    break;
            }
        }
        /// <summary>
        /// Writes a degree record with no value type and then a "%" percentage record, each only
        /// when there is something to send.
        /// </summary>
        private void AddMophologyRecords(CellaVisionMessage message, MophologyDescription description, ThirdPartyScanningMophology mophology, string mode, string signer, DateTime? signTime, ref int resultRecordIndex, ref int commentRecordIndex)
        {
            if (message == null || description == null || mophology == null) return;

            string degree = mophology.Flag;
            // Reverse lookup of the degree: "2+" gives "2", and an empty flag gives "0", so a
            // record is still written. A null or unknown flag matches no key and writes no degree
            // record.
            string degreeText = mophologyDegreeMap.Keys.FirstOrDefault(k => mophologyDegreeMap[k] == degree) ?? string.Empty;
            if (!string.IsNullOrEmpty(degreeText))
            {
                string resultType = description.ProtocolName;
                string valueType = string.Empty;
                string value = degreeText;
                string unit = string.Empty;
                string lower = string.Empty;
                string upper = string.Empty;
                string abnormalFlag = string.Empty;

                AddResultRecord(message, ref resultRecordIndex, mode, resultType, valueType, value, unit, lower, upper, abnormalFlag, signer, signTime);
            }

            string percentageText = GetMophologyPercentageText(mophology);
            if (!string.IsNullOrEmpty(percentageText))
            {
                string resultType = description.ProtocolName;
                string valueType = ValueTypePercentage;
                string value = percentageText;
                string unit = ValueTypePercentage;
                string lower = string.Empty;
                string upper = string.Empty;
                string abnormalFlag = string.Empty;

                AddResultRecord(message, ref resultRecordIndex, mode, resultType, valueType, value, unit, lower, upper, abnormalFlag, signer, signTime);
            }
        }
        #endregion

        #region Result's comment.
        /// <summary>
        /// Packs the received comment, the user comment and the WBC, RBC and PLT remarks into one
        /// text with the comment language. ReadResultComment unpacks the same five values.
        /// </summary>
        private string GetResultComment(AnalyzerThirdPartyScanningResult result)
        {
            AnalyzerThirdPartyScanningWbcResult wbcResult = result == null ? null : result.ThirdPartyScanningWbcResult;
            AnalyzerThirdPartyScanningRbcResult rbcResult = result == null ? null : result.ThirdPartyScanningRbcResult;
            AnalyzerThirdPartyScanningPltResult pltResult = result == null ? null : result.ThirdPartyScanningPltResult;

            CellaVisionProtocolComment protocolComment = new CellaVisionProtocolComment
            {
                ReceivedComment = result == null ? string.Empty : result.ReceivedComment,
                UserComment = result == null ? string.Empty : result.ResultComment,
                WbcComment = wbcResult == null ? string.Empty : wbcResult.Remark,
                RbcComment = rbcResult == null ? string.Empty : rbcResult.Remark,
                PltComment = pltResult == null ? string.Empty : pltResult.Remark,
            };

            // CellaVisionProtocolDictionary.BuildComment does the packing; only the language and
            // the five values are passed to it.
            return CellaVisionProtocolDictionary.BuildComment(language, protocolComment);
        }
        /// <summary>
        /// If the text cannot be parsed, the result is left unchanged. Otherwise the received and
        /// user comments are overwritten, and each remark is set only when its part result exists.
        /// </summary>
        private void ReadResultComment(AnalyzerThirdPartyScanningResult result, string commentText)
        {
            if (result == null) return;

            CellaVisionProtocolComment protocolComment = CellaVisionProtocolDictionary.ParseComment(commentText);
            if (protocolComment == null) return;

            AnalyzerThirdPartyScanningWbcResult wbcResult = result.ThirdPartyScanningWbcResult;
            AnalyzerThirdPartyScanningRbcResult rbcResult = result.ThirdPartyScanningRbcResult;
            AnalyzerThirdPartyScanningPltResult pltResult = result.ThirdPartyScanningPltResult;

            result.ReceivedComment = protocolComment.ReceivedComment;
            result.ResultComment = protocolComment.UserComment;
            if (wbcResult != null)
            {
                wbcResult.Remark = protocolComment.WbcComment;
            }
            if (rbcResult != null)
            {
                rbcResult.Remark = protocolComment.RbcComment;
            }
            if (pltResult != null)
            {
                pltResult.Remark = protocolComment.PltComment;
            }
        }
        #endregion

        #region Language of protocol comment
        /// <summary>
        /// Language passed to BuildComment for result comments. Parsing does not take a language.
        /// </summary>
        private string language = "English";
        #endregion
    }
}
