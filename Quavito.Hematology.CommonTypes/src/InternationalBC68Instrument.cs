/*
 * Describes the InternationalBC6800 instrument as one shared object: the report and research
 * parameter names, alerts, analysis modes, graphs, reagent types and LJ QC settings it exposes,
 * including body-fluid parameters and a BodyFluid QC channel. The private constructor is run once
 * by the static instance field. It filters the shared BC-68 graph table by this type's analysis
 * modes and the shared BC-6800 mode-combination table by InstrumentType.InternationalBC6800. Plain
 * getters return the stored arrays, while ReportParam, Alert, ReagentTypes and LJQcAnalyseModes
 * build a new collection on every call.
 */
using System.Collections.Generic;

namespace Quavito.Hematology.CommonTypes
{
    public class InternationalBC68Instrument : BC68SeriesInstrumentBase,IBloodRoutineInstrument
    {
        /// <summary>
        /// Base-class fields and the field initializers below are set before this body runs, so
        /// AnalyseModes can be read here.
        /// </summary>
        private InternationalBC68Instrument()
        {
			userGraphs = AnalyzeUserGraphsEntry.FilterMode(AnalyzeUserGraphsEntry.Bc68Graphs, AnalyseModes);
            //各个分析模式下的血常规模式组合
            bloodModeAnalyseModeCombine = InstrumentModeCombine.FilterBloodModeEntries(
                InstrumentModeCombine.Bc6800SerialEntries, new[] { InstrumentType.InternationalBC6800 });
        }

        /// <summary>
        /// Built when the class is first used; every caller of Instance shares it.
        /// </summary>
        private static InternationalBC68Instrument instance = new InternationalBC68Instrument();

        #region Interface Members
        #region IBC68SerialInstrument Members
        public InstrumentModeCombine[] BloodModeAnalyseModeEntries
        {
            get { return bloodModeAnalyseModeCombine; }
        }
        #endregion

		#region IUserGraphVisitor Members
		public AnalyzeUserGraphsEntry[] UserGraphs
		{
			get { return userGraphs; }
		}
		#endregion

        #region IBloodRoutineInstrument Members
	    public string[] CRPReportParam
	    {
            // New empty arrays here and for SAA and system-inner modes mean callers see no such
            // parameters instead of null.
            get { return new string[] { }; }
	    }

	    public string[] SAAReportParam
	    {
            get { return new string[] { }; }
	    }
	    
        public string[] ReportWBC
        {
            // Hands out the stored array itself; readonly protects only the reference, not its
            // elements.
            get { return reportWBC; }
        }
        public string[] ReportRBC
        {
            get { return reportRBC; }
        }
        public string[] ReportPLT
        {
            get { return reportPLT; }
        }
        public string[] ReportRET
        {
            get { return reportRET; }
        }
        public string[] ReportNRBC
        {
            get { return reportNRBC; }
        }

        public string[] ReportParam
        {
            get
            {
                // Joins WBC, RBC, PLT, RET and NRBC in that order: 13 + 8 + 7 + 7 + 2 = 37 names,
                // since RET here carries Rhe as its seventh entry.
                List<string> reportParams = new List<string>();
                reportParams.AddRange(reportWBC);
                reportParams.AddRange(reportRBC);
                reportParams.AddRange(reportPLT);
                reportParams.AddRange(reportRET);
                reportParams.AddRange(reportNRBC);
                return reportParams.ToArray();
            }
        }

        public string[] ResearchParam
        {
            get { return researchParam; }
        }

        public string[] ReportBodyParam
        {
            get { return reportBodyParam; }
        }
        public string[] ResearchBodyParam
        {
            get { return researchBodyParam; }
        }
        public AbnormalAlert[] WBCAlert
        {
            get { return wBCAlert; }
        }
        public AbnormalAlert[] RBCAlert
        {
            get { return rBCAlert; }
        }
        public AbnormalAlert[] PLTAlert
        {
            get { return pLTAlert; }
        }
        public AbnormalAlert[] Alert
        {
            get
            {
                // Only WBC, RBC and PLT alerts take part, joined in that order into a new array.
                List<AbnormalAlert> alerts = new List<AbnormalAlert>();
                alerts.AddRange(wBCAlert);
                alerts.AddRange(rBCAlert);
                alerts.AddRange(pLTAlert);
                return alerts.ToArray();
            }
        }
        public string[] AnalyseModes
        {
            get { return analyseModes; }
        }
		public string[] SystemInnerAnalyseModes
		{
			get{ return new string[]{}; }
		}
        public GraphDataType[] GraphDataTypes
        {
            get { return graphDataTypes; }
        }

        // 具体设备上该字段需要重载
        public Dictionary<InstrumentQCChannelType, string[]> LJQcAnalyseModes
        {
            get
            {
                // Copies the inherited map and adds BodyFluid mapped to "CD". Add throws
                // ArgumentException if the copy already has that key, and building a new map per
                // call keeps lJQcAnalyseModes untouched by callers.
                return new Dictionary<InstrumentQCChannelType, string[]>(lJQcAnalyseModes)
				{
					{
						InstrumentQCChannelType.BodyFluid, new string[]{"CD"}
					}
				};
            }
        }

        public ReagentType[] ReagentTypes
        {
            get
            {
                // Body-fluid reagents are left out; BodyReagentTypes is the only getter that
                // returns them.
                List<ReagentType> reagentTypes = new List<ReagentType>();
                reagentTypes.AddRange(cbcRegTypes);
                reagentTypes.AddRange(diffRegTypes);
                reagentTypes.AddRange(nrbcRegTypes);
                reagentTypes.AddRange(retRegTypes);
                return reagentTypes.ToArray();
            }
        }

        public ReagentType[] CbcReagentTypes
        {
            get { return cbcRegTypes; }
        }

        public ReagentType[] DiffReagentTypes
        {
            get { return diffRegTypes; }
        }

        public ReagentType[] NrbcReagentTypes
        {
            get { return nrbcRegTypes; }
        }

        public ReagentType[] RetReagentTypes
        {
            get { return retRegTypes; }
        }

        public ReagentType[] BodyReagentTypes
        {
            get { return bodyRegTypes; }
        }

        public Dictionary<SampleMode, List<BloodMode>> GetLJQcCountModes(InstrumentQCChannelType instrumentQCChannelType)
        {
            if (InstrumentQCChannelType.BloodRoutine == instrumentQCChannelType)
            {
                // The two known channels get the shared inherited maps themselves, not copies.
                return lJBloodRouteQcCountModes;
            }
            else if (InstrumentQCChannelType.BodyFluid == instrumentQCChannelType)
            {
                return lJBodyFluidQcCountModes;
            }
            // Any other channel value yields a new empty dictionary.
            return new Dictionary<SampleMode, List<BloodMode>>();
        }
        #endregion
        #endregion
        
        #region Properties

        public static InternationalBC68Instrument Instance 
        {
            get 
            {
                return instance; 
            }
        }

        #endregion
        
		/// <summary>
		/// Readonly, unlike in the other two instrument types, so only the constructor can set it.
		/// </summary>
		private readonly AnalyzeUserGraphsEntry[] userGraphs;
        private readonly InstrumentModeCombine[] bloodModeAnalyseModeCombine;
        
        /// <summary>
        /// Thirteen names: seven counts, then six percentages in the same order; the trailing comma
        /// adds nothing.
        /// </summary>
        private readonly string[] reportWBC = new[]
                                        {
                                        "Wbc", "NeuCount", "LymCount", "MonCount", "EosCount", "BasCount","ImgCount",
                                         "NeuPercent", "LymPercent", "MonPercent", "EosPercent", "BasPercent","ImgPercent",
                                        };

        private readonly string[] reportRBC = new[]
                                        {
                                        "Rbc", "Hgb", "Hct", "Mcv", "Mch", "Mchc","RdwCV", "RdwSD"};

        private readonly string[] reportPLT = new[]
                                        {"Plt", "Mpv", "Pdw", "Pct", "Plcc", "Plcr","Ipf"};

        /// <summary>
        /// Rhe is a report parameter here, whereas BC69Instrument lists it among research
        /// parameters.
        /// </summary>
        private readonly string[] reportRET = new[]
                                        {"RetCount", "RetPercent", "Irf", "Lfr", "Mfr", "Hfr","Rhe"};
  
        private readonly string[] reportNRBC = new[]
											{"NrbcCount", "NrbcPercent"};

        
        /// <summary>
        /// Returned only by ResearchParam and never merged into ReportParam.
        /// </summary>
        private readonly string[] researchParam = new[]
                                            {"HfcCount","HfcPercent",
                                                "RbcO","PltO","PltI",
                                                "WbcR","WbcD","WbcB", "WbcN",
                                                "InRCount","InRPercent",
                                                "PdwSD","MicCount","MicPercent","MacCount","MacPercent","Mrv"};

        /// <summary>
        /// Exposed only by ReportBodyParam; none of these names reach ReportParam.
        /// </summary>
        private readonly string[] reportBodyParam = new[]
                                                        {"WbcBf", "RbcBf","MnCount", "MnPercent", "PmnCount", "PmnPercent","TncbfCount"};

        private readonly string[] researchBodyParam = new[] { "EosbfCount", "EosbfPercent", "NeuCountbf", "NeuPerbf", "HfbfCount", "HfbfPercent", "RbcbfR"};

    }
}
