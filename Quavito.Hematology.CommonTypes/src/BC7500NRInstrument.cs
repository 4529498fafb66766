/*
 * Describes one instrument model as a set of fixed lists: report and research parameter names,
 * alert flags, analysis modes, graph data types and reagent groups. Most of these lists are the
 * shared lists of BC7500SeriesBase with this model's local arrays appended. A single instance is
 * built when the type is first used, and its constructor derives the user graph table and the
 * blood mode entries from the mode list. Composite getters concatenate base and local arrays into
 * a new array on each read. Simple getters hand back the stored arrays themselves, so every caller
 * shares those arrays.
 */
using System.Collections.Generic;
using CsharpMqiMciParser;

namespace Quavito.Hematology.CommonTypes
{
    /// <summary>
    /// Sealed with a private constructor, so Instance is the only object of this type and every
    /// caller reads the same lists.
    /// </summary>
    public sealed class BC7500NRInstrument : BC7500SeriesBase, IBloodRoutineInstrument, IUserGraphVisitor
    {


        /// <summary>
        /// Built once by the static initializer and, being readonly, never replaced; Instance
        /// returns this same object on every read.
        /// </summary>
        private static readonly BC7500NRInstrument instance = new BC7500NRInstrument();

        /// <summary>
        /// Filled once in the constructor and returned by UserGraphs without copying.
        /// </summary>
        private readonly AnalyzeUserGraphsEntry[] userGraphs;

        /// <summary>
        /// C# runs the instance field initializers below before this body, so analyseModes already
        /// holds its five names when AnalyseModes is read here. The base graph table is then
        /// filtered by the mode list after ExtendToIncludeLisCompatibleModes has widened it.
        /// </summary>
        private BC7500NRInstrument()
        {
            userGraphs = AnalyzeUserGraphsEntry.FilterMode(AnalyzeUserGraphsEntry.Bc6000_75BaseUerGraphs,
                AnalyzeUserGraphsEntry.ExtendToIncludeLisCompatibleModes(AnalyseModes));
            // The series-wide combination table is narrowed by passing an array that holds only
            // InstrumentType.BC7500NR, and the result is kept for BloodModeAnalyseModeEntries.
            bloodModeAnalyseModeCombine = InstrumentModeCombine.FilterBloodModeEntries(InstrumentModeCombine.Bc7500SerialEntries,
                new []{InstrumentType.BC7500NR});
        }

        public InstrumentModeCombine[] BloodModeAnalyseModeEntries
        {
            get { return bloodModeAnalyseModeCombine; }
        }

        #region Singleton

        public static BC7500NRInstrument Instance
        {
            get { return instance; }
        }

        #endregion

        #region IUserGraphVisitor Members

        public AnalyzeUserGraphsEntry[] UserGraphs
        {
            get { return userGraphs; }
        }

        #endregion

        #region IBloodRoutineInstrument Members

        /// <summary>
        /// This model reports no CRP or SAA parameters, so this getter and the next return a new
        /// empty array on each read rather than null, and callers can iterate them without a check.
        /// </summary>
        public string[] CRPReportParam
        {
            get { return new string[0]; }
        }

        public string[] SAAReportParam 
        {
            get { return new string[0]; }
        }

        public string[] ReportWBC
        {
            get { return BaseReportWBC; }
        }

        public string[] ReportRBC
        {
            get { return BaseReportRBC; }
        }

        /// <summary>
        /// BaseReportPLT comes first and "Ipf" is appended last; a base list of 4 names, for
        /// example, yields 5 names with "Ipf" at index 4.
        /// </summary>
        public string[] ReportPLT
        {
            get
            {
                List<string> reportPlt = new List<string>();
                reportPlt.AddRange(BaseReportPLT);
                reportPlt.AddRange(reportPLT);
                return reportPlt.ToArray();

            }
        }

        public string[] ReportRET
        {
            get { return reportRET; }
        }

        public string[] ReportNRBC
        {
            get { return reportNRBC; }
        }

        /// <summary>
        /// The result follows the call order WBC, RBC, PLT, RET, then the two NRBC names, so each
        /// name's index depends on the lengths of the base lists. Each read rebuilds the list
        /// through the getters above, including a fresh ReportPLT.
        /// </summary>
        public string[] ReportParam
        {
            get
            {
                List<string> all = new List<string>();
                all.AddRange(ReportWBC);
                all.AddRange(ReportRBC);
                all.AddRange(ReportPLT);
                all.AddRange(ReportRET);
                all.AddRange(ReportNRBC);
                return all.ToArray();
            }
        }

        /// <summary>
        /// Base research names come first, then the 13 local names of reaserchParams in their
        /// declared order.
        /// </summary>
        public string[] ResearchParam
        {
            get
            {
                List<string> all = new List<string>();
                all.AddRange(BaseResearchParam);
                all.AddRange(reaserchParams);
                return all.ToArray();
            }
        }

        public string[] ReportBodyParam
        {
            get { return BaseReportBodyParam; }
        }

        public string[] ResearchBodyParam
        {
            get { return BaseResearchBodyParam; }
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

        /// <summary>
        /// Reads the fields directly and joins 28 WBC, 20 RBC and 7 PLT flags into a new 55-entry
        /// array in that order.
        /// </summary>
        public AbnormalAlert[] Alert
        {
            get
            {
                List<AbnormalAlert> alert = new List<AbnormalAlert>();
                alert.AddRange(wBCAlert);
                alert.AddRange(rBCAlert);
                alert.AddRange(pLTAlert);
                return alert.ToArray();
            }
        }

        /// <summary>
        /// Base modes come first, then "CR", "CDR", "R", "CR8X" and "CDR8X". The constructor reads
        /// this list too, so a change here also changes the user graphs.
        /// </summary>
        public string[] AnalyseModes
        {
            get
            {
                List<string> all = new List<string>();
                all.AddRange(BaseAnalyseModes);
                all.AddRange(analyseModes);
                return all.ToArray();
            }
        }

        public string[] SystemInnerAnalyseModes
        {
            get { return new string[0]; }
        }

        public GraphDataType[] GraphDataTypes
        {
            get
            {
                List<GraphDataType> all = new List<GraphDataType>();
                all.AddRange(BaseGraphDataTypes);
                all.AddRange(graphDataTypes);
                return all.ToArray();
            }
        }

        /// <summary>
        /// Returns the stored dictionary itself, so its key set and mode arrays are shared by every
        /// caller.
        /// </summary>
        public Dictionary<InstrumentQCChannelType, string[]> LJQcAnalyseModes
        {
            get { return lJQcAnalyseModes; }
        }


        #endregion

        #region IInstrument Members

        /// <summary>
        /// Joins the CBC, Diff and Ret groups in that order. It uses the same m60CbcRegTypesNrbc
        /// array that CbcReagentTypes returns, which keeps the aggregate consistent with its parts.
        /// </summary>
        public override ReagentType[] ReagentTypes
        {
            get
            {
                List<ReagentType> all = new List<ReagentType>();
                all.AddRange(m60CbcRegTypesNrbc);
                all.AddRange(m60DiffRegTypes);
                all.AddRange(m60retRegTypes);
                return all.ToArray();
            }
        }

        public override ReagentType[] CbcReagentTypes
        {
            get { return m60CbcRegTypesNrbc; }
        }

        public override ReagentType[] DiffReagentTypes
        {
            get { return m60DiffRegTypes; }
        }

        public override ReagentType[] RetReagentTypes
        {
            get { return m60retRegTypes; }
        }

        /// <summary>
        /// The same three-group join for the M6 set, again with the Nrbc CBC variant that
        /// M6CbcReagentTypes returns.
        /// </summary>
        public override ReagentType[] M6ReagentTypes
        {
            get
            {
                List<ReagentType> bloodReagentTypes = new List<ReagentType>();
                bloodReagentTypes.AddRange(m6CbcRegTypesNrbc);
                bloodReagentTypes.AddRange(m6DiffRegTypes);
                bloodReagentTypes.AddRange(m6retRegTypes);
                return bloodReagentTypes.ToArray();
            }
        }

        public override ReagentType[] M6CbcReagentTypes
        {
            get { return m6CbcRegTypesNrbc; }
        }

        public override ReagentType[] M6DiffReagentTypes
        {
            get { return m6DiffRegTypes; }
        }

        public override ReagentType[] M6RetReagentTypes
        {
            get { return m6retRegTypes; }
        }

        /// <summary>
        /// The same three-group join for the SFA set, with sfaCbcRegTypesNrbc as its CBC part.
        /// </summary>
        public override ReagentType[] SFAReagentTypes
        {
            get
            {
                List<ReagentType> bloodReagentTypes = new List<ReagentType>();
                bloodReagentTypes.AddRange(sfaCbcRegTypesNrbc);
                bloodReagentTypes.AddRange(sfaDiffRegTypes);
                bloodReagentTypes.AddRange(sfaretRegTypes);
                return bloodReagentTypes.ToArray();
            }
        }

        public override ReagentType[] SFACbcReagentTypes
        {
            get { return sfaCbcRegTypesNrbc; }
        }

        public override ReagentType[] SFADiffReagentTypes
        {
            get { return sfaDiffRegTypes; }
        }

        public override ReagentType[] SFARetReagentTypes
        {
            get { return sfaretRegTypes; }
        }

        /// <summary>
        /// No CRP or SAA reagents belong to this model, so this getter and the next return new
        /// empty arrays.
        /// </summary>
        public override ReagentType[] CRPReagentTypes
        {
            get { return new ReagentType[0]; }
        }

        public override ReagentType[] SAAReagentTypes
        {
            get { return new ReagentType[0]; }
        }

        public ReagentType[] NrbcReagentTypes
        {
            get { return nrbcRegTypes; }
        }


        public ReagentType[] BodyReagentTypes
        {
            get { return bodyRegTypes; }
        }

        /// <summary>
        /// Only BloodRoutine and BodyFluid map to stored tables. Any other channel type gets a new
        /// empty dictionary, never null, and changes a caller makes to that dictionary are not
        /// kept.
        /// </summary>
        public Dictionary<SampleMode, List<BloodMode>> GetLJQcCountModes(InstrumentQCChannelType instrumentQCChannelType)
        {
            if (InstrumentQCChannelType.BloodRoutine == instrumentQCChannelType)
            {
                return lJBloodRouteQcCountModes;
            }
            if (InstrumentQCChannelType.BodyFluid == instrumentQCChannelType)
            {
                return lJBodyFluidQcCountModes;
            }
            return new Dictionary<SampleMode, List<BloodMode>>();
        }

        #endregion

        /// <summary>
        /// Local additions that the getters above append after the base lists or return as they
        /// stand.
        /// </summary>
        private readonly string[] reportPLT = { "Ipf" };
        private readonly string[] reportRET = { "RetCount", "RetPercent", "Irf", "Lfr", "Mfr", "Hfr", "Rhe" };
        private readonly string[] reportNRBC = { "NrbcCount", "NrbcPercent" };
        private readonly string[] reaserchParams = { "H_NRPercent", "L_NRPercent","WbcN","TncN","RbcO","PltO","WbcO","Rpi","H_Ipf","IpfCount","Mrv","FrcCount","FrcPercent" };

        /// <summary>
        /// Holds 28 flags; Alert places them first in its result.
        /// </summary>
        private readonly AbnormalAlert[] wBCAlert = 
            { 
                AbnormalAlert.AspirationError, AbnormalAlert.AspirationAbnormal, AbnormalAlert.SystError, AbnormalAlert.StatusAbn, AbnormalAlert.WnbAnalysisAbn,
                AbnormalAlert.DiffChannelError, AbnormalAlert.Pancytopenia, AbnormalAlert.RbcLyseResist, AbnormalAlert.WbcScatterAbnormal, AbnormalAlert.WnbScatterAbnormal, 
                AbnormalAlert.Blasts, AbnormalAlert.LymphoBlasts, AbnormalAlert.ImmatureGran, AbnormalAlert.AtypicalLym, AbnormalAlert.AbnNrbc,
                AbnormalAlert.LeftShift, AbnormalAlert.NrbcPresent, AbnormalAlert.WbcFragments, AbnormalAlert.LipidParticles, AbnormalAlert.Basophilia,
                AbnormalAlert.Eosinophilia, AbnormalAlert.Monocytosis, AbnormalAlert.Lymphocytosis, AbnormalAlert.Lymphopenia, AbnormalAlert.Neutrophilia,
                AbnormalAlert.Neutropenia, AbnormalAlert.WbcfLeukocytosis, AbnormalAlert.WbcLeukocypenia
            };

        private readonly AbnormalAlert[] rBCAlert = 
            { 
                AbnormalAlert.Clog, AbnormalAlert.HgbCHError, AbnormalAlert.RbcChannelError, AbnormalAlert.RbcCHError, AbnormalAlert.RetChannelError,
                AbnormalAlert.HgbInterfere, AbnormalAlert.RbcAgglutination, AbnormalAlert.Fragments, AbnormalAlert.InfectedRbc, AbnormalAlert.Dimorphologic,
                AbnormalAlert.RbcHist, AbnormalAlert.RetScatterAbnormal, AbnormalAlert.Anisocytosis, AbnormalAlert.Hypochromia, AbnormalAlert.IronDeficiency,
                AbnormalAlert.Macrocytosis, AbnormalAlert.Microcytosis, AbnormalAlert.Anemia, AbnormalAlert.Erythrocytosis, AbnormalAlert.Reticulocytosis
            };

        private readonly AbnormalAlert[] pLTAlert = 
            { 
                AbnormalAlert.PltChannelError, AbnormalAlert.PltoCHError, AbnormalAlert.PltClump, AbnormalAlert.PltScatter, AbnormalAlert.PltHist,
                AbnormalAlert.Thrombocytosis, AbnormalAlert.Thrombocytopenia
            };
        /// <summary>
        /// Appended after BaseAnalyseModes by AnalyseModes.
        /// </summary>
        private readonly string[] analyseModes = {"CR","CDR","R","CR8X","CDR8X"};
        /// <summary>
        /// QC mode names by channel: blood routine uses "CD", "CDR" and "R", and body fluid uses
        /// only "CD". Channel types not listed here are absent as keys.
        /// </summary>
        private readonly Dictionary<InstrumentQCChannelType, string[]> lJQcAnalyseModes = new Dictionary<InstrumentQCChannelType, string[]>()
            { { InstrumentQCChannelType.BloodRoutine, new[]{"CD","CDR","R"} },
                { InstrumentQCChannelType.BodyFluid, new[]{"CD"} }
            };

        /// <summary>
        /// Appended after BaseGraphDataTypes by GraphDataTypes.
        /// </summary>
        private readonly GraphDataType[] graphDataTypes = { GraphDataType.Ret, GraphDataType.RetExt, GraphDataType.PltO };

        /// <summary>
        /// Readonly and assigned only in the constructor.
        /// </summary>
        private readonly InstrumentModeCombine[] bloodModeAnalyseModeCombine;

    }
}
