/*
 * Describes the InternalBC6800 instrument as one shared object: the report and research parameter
 * names, alerts, analysis modes, graphs, reagent types and LJ QC settings it exposes. The private
 * constructor is run once by the static instance field. It filters the shared BC-68 graph table by
 * this type's analysis modes and the shared mode-combination table by
 * InstrumentType.InternalBC6800. It exposes no body-fluid parameters: both body-fluid lists are
 * empty, LJQcAnalyseModes is the inherited map unchanged, and QC count modes exist only for the
 * blood-routine channel.
 */
using System.Collections.Generic;

namespace Quavito.Hematology.CommonTypes
{
  public class InternalBC68Instrument : BC68SeriesInstrumentBase,IBloodRoutineInstrument
  {
    /// <summary>
    /// Base fields and this class's field initializers are already set here, so AnalyseModes and
    /// the arrays below can be read.
    /// </summary>
    private InternalBC68Instrument()
    {
			// The filtered graphs and, next, the mode combinations for
			// InstrumentType.InternalBC6800 are computed once and returned unchanged by UserGraphs
			// and BloodModeAnalyseModeEntries.
			userGraphs = AnalyzeUserGraphsEntry.FilterMode(AnalyzeUserGraphsEntry.Bc68Graphs, AnalyseModes);
    	//各个分析模式下的血常规模式组合
    	bloodModeAnalyseModeCombine = InstrumentModeCombine.FilterBloodModeEntries(
    		InstrumentModeCombine.Bc6800SerialEntries, new[] {InstrumentType.InternalBC6800});
    }

    /// <summary>
    /// Eagerly created shared instance; the private constructor leaves Instance as the only access.
    /// </summary>
    private static InternalBC68Instrument instance = new InternalBC68Instrument();
    
    #region Interface Members

    #region IBC68SerialInstrument Members

    public InstrumentModeCombine[] BloodModeAnalyseModeEntries
    {
		  get{ return bloodModeAnalyseModeCombine; }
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
      get { return new string[] { }; }
	  }

	  public string[] SAAReportParam
	  {
      get { return new string[] { }; }
	  }
	  
    public string[] ReportWBC
    {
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
			get{return reportNRBC;}
    }

    public string[] ReportParam
    {
			get
			{
				// New array each call joining WBC, RBC, PLT, RET and NRBC in that order: 11 + 8 +
				// 6 + 6 + 2 = 33 names, with no Img or Ipf entries.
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
			// Always a new empty array, as for ResearchBodyParam below, so this type reports no
			// body-fluid parameters.
			get { return new string[] { }; }
    }
    public string[] ResearchBodyParam
    {
			get { return new string[] { };}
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
		get{ return new string[] { }; }
	}	
	public GraphDataType[] GraphDataTypes
	{
		get{ return graphDataTypes; }
	}
    public Dictionary<InstrumentQCChannelType, string[]> LJQcAnalyseModes
    {
			// Returns the inherited map itself with no BodyFluid entry added, so changes made by a
			// caller reach lJQcAnalyseModes.
			get { return lJQcAnalyseModes; }
    }
    
    public ReagentType[] ReagentTypes
    {
			get
			{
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

        // BodyFluid has no branch here, so it and every other non-blood-routine channel get a new
        // empty dictionary.
        return new Dictionary<SampleMode, List<BloodMode>>();     
    }
    #endregion

    #endregion
    
    #region Properties

    public static InternalBC68Instrument Instance 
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
    /// Six counts, then five percentages; the trailing comma adds no element.
    /// </summary>
    private readonly string[] reportWBC = new[]
                                    {
                                        "Wbc", "NeuCount", "LymCount", "MonCount", "EosCount", "BasCount",
                                        "NeuPercent", "LymPercent", "MonPercent", "EosPercent", "BasPercent",
                                    };

    private readonly string[] reportRBC = new[]
                                    {
                                        "Rbc", "Hgb", "Hct", "Mcv", "Mch", "Mchc","RdwCV", "RdwSD"};

    private readonly string[] reportPLT = new[]
                                    {"Plt", "Mpv", "Pdw", "Pct", "Plcc", "Plcr"
                                    };

    private readonly string[] reportRET = new[]
                                    {"RetCount", "RetPercent", "Irf", "Lfr", "Mfr", "Hfr"};

    private readonly string[] reportNRBC = new[]
											{"NrbcCount", "NrbcPercent"};
		

    
    /// <summary>
    /// ImgCount and ImgPercent sit here with the research names, so they are absent from
    /// ReportParam.
    /// </summary>
    private readonly string[] researchParam = new[]
                                        {
                                        "ImgCount","ImgPercent","HfcCount","HfcPercent",
                                        "RbcO","PltO","PltI",
																				"WbcR","WbcD","WbcB", "WbcN",
                                        "InRCount","InRPercent","PdwSD"};
  }
}
