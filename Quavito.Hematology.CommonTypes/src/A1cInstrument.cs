/*
 * Describes one HbA1c analyzer setup as a single shared object: the result names it reports, its
 * alert flags, its four analysis modes, its chromatogram graph type, its reagents and its
 * Levey-Jennings QC mappings. The instance is built when the type is first initialized, and its
 * constructor narrows the shared A1c graph and mode-combination tables to this setup. Most getters
 * hand back the same stored array or dictionary on every call, so a caller that changes one
 * changes it for every other user. The remaining getters build a new empty array or dictionary on
 * each call.
 */
using System.Collections.Generic;

namespace Quavito.Hematology.CommonTypes
{
    public class A1cInstrument : IInstrument, IUserGraphVisitor
    {
        /// <summary>
        /// The only instance; the constructor is private, so callers reach it through Instance.
        /// </summary>
        private static A1cInstrument instance = new A1cInstrument();
        /// <summary>
        /// Set once in the constructor from the shared A1c graph table, keeping only entries for
        /// the modes in AnalyseModes.
        /// </summary>
        private AnalyzeUserGraphsEntry[] userGraphs;
        private readonly InstrumentModeCombine[] bloodModeAnalyseModeCombine;

        #region report and research parameters

        /// <summary>
        /// ReportParam returns these names in this order.
        /// </summary>
        private readonly string[] report = new string[] { "Hba1cNgsp", "Hba1cMonos", "Hba1cIfcc", "Hbf", "Hba1" };
        private readonly string[] researchParam = new string[] { "Eag" };
        private readonly AbnormalAlert[] alert = new AbnormalAlert[] {
            AbnormalAlert.A1cAnalysisAbn,
            AbnormalAlert.A1cSignalAbn,
            AbnormalAlert.A1cChroHighArea,
            AbnormalAlert.A1cChroLowArea,
            AbnormalAlert.A1cSa1cPeak,
            AbnormalAlert.A1cHba0Peak,
            AbnormalAlert.A1cPeakNum,
            AbnormalAlert.A1cChroAbn,
            AbnormalAlert.A1cSa1cEarly,
            AbnormalAlert.A1cSa1cLate,
            AbnormalAlert.A1cHba0Early,
            AbnormalAlert.A1cHba0Late,
            AbnormalAlert.A1cHbeSuspected,
            AbnormalAlert.A1cHbdSuspected,
            AbnormalAlert.A1cHbsDetected,
            AbnormalAlert.A1cHbcDetected,
            AbnormalAlert.A1cHbVarSuspected
        };

        /// <summary>
        /// The constructor body reads AnalyseModes, which works because instance field initializers
        /// such as analyseModes run before the constructor body does.
        /// </summary>
        private A1cInstrument()
        {
            userGraphs = AnalyzeUserGraphsEntry.FilterMode(AnalyzeUserGraphsEntry.A1cGraphs, AnalyseModes);
            // Keeps only the A1c mode-combination entries that belong to InstrumentType.H50.
            bloodModeAnalyseModeCombine = InstrumentModeCombine.FilterBloodModeEntries(InstrumentModeCombine.A1cEntries, new InstrumentType[]
            {
                InstrumentType.H50,
            });
        }

        #endregion

        #region IInstrument 成员

        public InstrumentModeCombine[] BloodModeAnalyseModeEntries
        {
            get { return bloodModeAnalyseModeCombine; }
        }

        public static A1cInstrument Instance
        {
            get { return instance; }
        }
        public string[] ReportParam
        {
            get { return report; }
        }

        public string[] ResearchParam
        {
            get { return researchParam; }
        }

        public string[] ReportBodyParam
        {
            // A new empty array on each call, so no caller can add body-fluid report parameters to
            // this instrument.
            get { return new string[0]; }
        }

        public string[] ResearchBodyParam
        {
            get { return new string[0]; }
        }

        public AbnormalAlert[] Alert
        {
            get { return alert; }
        }

        /// <summary>
        /// These four names match the keys of modesGraphDataTypes; the QC map lJQcAnalyseModes uses
        /// every one of them except "A1C".
        /// </summary>
        private readonly string[] analyseModes = new string[] { "A1C" ,"A1C_E" ,"A1C_S" ,"A1C_V" };
        public string[] AnalyseModes
        {
            get { return analyseModes; }
        }

        public string[] SystemInnerAnalyseModes
        {
            get { return new string[] { }; }
        }

        private readonly GraphDataType[] graphDataTypes = new GraphDataType[]
                                                              {
                                                                  GraphDataType.Chromato
                                                              };

        public GraphDataType[] GraphDataTypes
        {
            get { return graphDataTypes; }
        }

        #endregion

        #region IReportInstrument 成员
        public string[] CRPReportParam
        {
            get { return new string[] { }; }
        }

        #endregion

        #region 血清淀粉样蛋白报告参数项目
        public string[] SAAReportParam
        {
            get { return new string[] { }; }
        }
        #endregion

        public GraphDataType[] ReseachGraphDataTypes
        {
            get { return new GraphDataType[0]; }
        }

        /// <summary>
        /// Returns the same array as GraphDataTypes, so reports show the chromatogram only.
        /// </summary>
        public GraphDataType[] ReportGraphDataTypes
        {
            get { return graphDataTypes; }
        }
        /// <summary>
        /// Every A1c mode maps to the chromatogram alone, each with its own one-element array.
        /// </summary>
        private readonly Dictionary<string, GraphDataType[]> modesGraphDataTypes = new Dictionary<string, GraphDataType[]>
        {
            {"A1C", new[] {GraphDataType.Chromato}},
            {"A1C_S", new[] {GraphDataType.Chromato}},
            {"A1C_E", new[] {GraphDataType.Chromato}},
            {"A1C_V", new[] {GraphDataType.Chromato}}
        };

        public Dictionary<string, GraphDataType[]> ModesGraphDataTypes
        {
            get { return modesGraphDataTypes; }
        }

        private readonly ReagentType[] reagentTypes = new ReagentType[]
                                                      {
                                                          ReagentType.REAGENTTYPE_HBA_ELA,
                                                          ReagentType.REAGENTTYPE_HBA_ELB,
                                                          ReagentType.REAGENTTYPE_HBA_HWS
                                                      };

        public ReagentType[] ReagentTypes
        {
            get { return reagentTypes; }
        }

        public ReagentType[] CbcReagentTypes
        {
            get { return new ReagentType[0]; }
        }

        public ReagentType[] DiffReagentTypes
        {
            get { return new ReagentType[0]; }
        }

        public ReagentType[] NrbcReagentTypes
        {
            get { return new ReagentType[0]; }
        }

        public ReagentType[] RetReagentTypes
        {
            get { return new ReagentType[0]; }
        }

        public ReagentType[] BodyReagentTypes
        {
            get { return new ReagentType[0]; }
        }

        #region ILJQcControlPolicy

        /// <summary>
        /// Links each A1c QC channel to exactly one analysis mode.
        /// </summary>
        private readonly Dictionary<InstrumentQCChannelType, string[]> lJQcAnalyseModes = new Dictionary
            <InstrumentQCChannelType, string[]>
        {
            {
                InstrumentQCChannelType.A1cS,
                new string[] { "A1C_S" }
            },
            {
                InstrumentQCChannelType.A1cE,
                new string[] { "A1C_E" }
            },
            {
                InstrumentQCChannelType.A1cV,
                new string[] { "A1C_V" }
            }
        };
        public Dictionary<InstrumentQCChannelType, string[]> LJQcAnalyseModes
        {
            get { return lJQcAnalyseModes; }
        }

        /// <summary>
        /// The one count-mode map given to A1c QC: automatic sampling with prediluted blood only.
        /// </summary>
        private readonly Dictionary<SampleMode, List<BloodMode>> lJQcCountModes = new Dictionary
            <SampleMode, List<BloodMode>>
        {
            {
                SampleMode.Auto,
                new List<BloodMode> { BloodMode.Prediluent }
            }
        };

        /// <summary>
        /// HasFlag is true when every bit of the argument is also set in A1cSetGroupChannels, so
        /// any channel in that group gets the shared map. A zero-valued argument passes this test
        /// as well.
        /// </summary>
        public Dictionary<SampleMode, List<BloodMode>> GetLJQcCountModes(InstrumentQCChannelType instrumentQCChannelType)
        {
            if (InstrumentQCChannelType.A1cSetGroupChannels.HasFlag(instrumentQCChannelType))
            {
                return lJQcCountModes;
            }
            else
            {
                // A new empty dictionary on each call, so a caller that fills it does not change
                // the instrument.
                return new Dictionary<SampleMode, List<BloodMode>>();
            }
        }

        #endregion

        public AnalyzeUserGraphsEntry[] UserGraphs
        {
            get { return userGraphs; }
        }
    }
}
