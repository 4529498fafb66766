/*
 * Describes the BC6900 instrument as one shared object: the result parameter names it reports or
 * keeps for research, and its alerts, analysis modes, graphs, reagent types and LJ QC settings.
 * The private constructor is run once by the static instance field. It filters the shared BC-68
 * graph table by this type's analysis modes, filters the shared BC-6800 mode-combination table by
 * InstrumentType.BC6900, and caches both results. Most getters hand back stored arrays, while
 * ReportParam, Alert and ReagentTypes build a new array on every call by joining per-group arrays
 * in a fixed order.
 */
using System.Collections.Generic;

namespace Quavito.Hematology.CommonTypes
{
    /// <summary>
    /// 6900-41仪器类，根据需要进行定制
    /// </summary>
    public class BC69Instrument : BC68SeriesInstrumentBase, IBloodRoutineInstrument
    {
        /// <summary>
        /// By the time this body runs, the base constructor and all field initializers have
        /// finished, so AnalyseModes (the inherited analyseModes field) and the report arrays below
        /// already hold their values.
        /// </summary>
        private BC69Instrument()
        {
            // Computed once; UserGraphs returns this same array on every call rather than
            // filtering again.
            userGraphs = AnalyzeUserGraphsEntry.FilterMode(AnalyzeUserGraphsEntry.Bc68Graphs, AnalyseModes);
            //各个分析模式下的血常规模式组合
            bloodModeAnalyseModeCombine = InstrumentModeCombine.FilterBloodModeEntries(
                InstrumentModeCombine.Bc6800SerialEntries, new[] { InstrumentType.BC6900 });
        }

        /// <summary>
        /// Built when the class is first used; with the constructor private, Instance is the only
        /// way in, and every caller shares this object and its arrays.
        /// </summary>
        private static BC69Instrument instance = new BC69Instrument();
        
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
            // A new empty array each call, so callers get zero CRP parameters rather than null;
            // SAAReportParam and SystemInnerAnalyseModes follow the same rule.
            get { return new string[] { }; }
	    }

	    public string[] SAAReportParam
	    {
            get { return new string[] { }; }
	    }
	    
        public string[] ReportWBC
        {
            // Returns the stored array itself; readonly fixes only the reference, so a caller that
            // writes an element changes what every later caller sees.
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
			    // Joined in the order WBC, RBC, PLT, RET, NRBC: 13 + 8 + 7 + 6 + 2 = 36 names,
			    // with the research lists left out. Each call makes a new list, so changing the
			    // result leaves the stored groups alone.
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
				// Only the WBC, RBC and PLT alert groups from the base class are joined, in that
				// order, into a new array.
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
				// Copies the inherited map, then adds BodyFluid with the single mode "CD"; the
				// initializer uses Add, which throws ArgumentException if the copied map already
				// holds a BodyFluid key. The copy is new per call, so callers can alter it without
				// touching lJQcAnalyseModes.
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
                // CBC, DIFF, NRBC and RET reagent types, in that order; body-fluid reagents are
                // not included and are reached only through BodyReagentTypes.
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
                return lJBloodRouteQcCountModes;
            }
            else if (InstrumentQCChannelType.BodyFluid == instrumentQCChannelType)
            {
                return lJBodyFluidQcCountModes;
            }
            // Any other channel gets a new empty dictionary, while the two known channels get the
            // shared inherited maps themselves.
            return new Dictionary<SampleMode, List<BloodMode>>();
        }
        #endregion
        #endregion


        #region Properties

        public static BC69Instrument Instance 
        {
    	    get 
    	    {
                return instance; 
            }
        }

        #endregion
        
        private AnalyzeUserGraphsEntry[] userGraphs;
        private readonly InstrumentModeCombine[] bloodModeAnalyseModeCombine;
        
        /// <summary>
        /// Counts come first, then percentages in the same cell order; ImgCount and ImgPercent
        /// belong to the report group here, whereas InternalBC68Instrument lists them as research
        /// parameters.
        /// </summary>
        private readonly string[] reportWBC = new[]
                                        {
                                        "Wbc", "NeuCount", "LymCount", "MonCount", "EosCount", "BasCount","ImgCount",
                                         "NeuPercent", "LymPercent", "MonPercent", "EosPercent", "BasPercent","ImgPercent"
                                        };

        private readonly string[] reportRBC = new[]
                                        {
                                        "Rbc", "Hgb", "Hct", "Mcv", "Mch", "Mchc","RdwCV", "RdwSD"};

        private readonly string[] reportPLT = new[]
                                        {"Plt", "Mpv", "Pdw", "Pct", "Plcc", "Plcr","Ipf"};

        private readonly string[] reportRET = new[]
                                        {"RetCount", "RetPercent", "Irf", "Lfr", "Mfr", "Hfr"};
  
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
                                                "PdwSD","MicCount","MicPercent","MacCount","MacPercent","Mrv","Rhe"};

        /// <summary>
        /// Not part of ReportParam; only ReportBodyParam returns these, and ResearchBodyParam
        /// returns the further body-fluid names below.
        /// </summary>
        private readonly string[] reportBodyParam = new[]
                                                        {"WbcBf", "RbcBf",
                                                         "MnCount", "MnPercent", "PmnCount", "PmnPercent","TncbfCount"
                                                        };

        private readonly string[] researchBodyParam = new[] { "EosbfCount", "EosbfPercent", "NeuCountbf", "NeuPerbf", "HfbfCount", "HfbfPercent", "RbcbfR"};

    }
}
