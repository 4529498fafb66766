/*
 * Describes, as a singleton, a configuration whose only report parameter is "Crp", with two
 * research names, four alerts, four reagent types and the single mode "CRP". Every cell-line,
 * body-fluid and graph list is empty. Filled tables are readonly fields shared by all callers,
 * while empty lists are new arrays built on each read. GetLJQcCountModes returns a table only for
 * the CRP channel.
 */
using System.Collections.Generic;

namespace Quavito.Hematology.CommonTypes
{
    public class CRPInstrument : IInstrument
    {
        private CRPInstrument(){}
        private static CRPInstrument instance = new CRPInstrument();
        /// <summary>
        /// 单例
        /// </summary>
        public static CRPInstrument Instance
        {
            get
            {
                return instance;
            }
        }

        /// <summary>
        /// A zero-length graph table held for the life of the instance.
        /// </summary>
        private AnalyzeUserGraphsEntry[] userGraphs = new AnalyzeUserGraphsEntry[0];
        public AnalyzeUserGraphsEntry[] UserGraphs
        {
            get { return userGraphs; }
        }
        /// <summary>
        /// Returns CrpM100Entries directly, with no filtering by instrument type.
        /// </summary>
        public InstrumentModeCombine[] BloodModeAnalyseModeEntries
        {
            get { return InstrumentModeCombine.CrpM100Entries; }
        }

        private readonly string[] report = new string[] { "Crp"};
        public string[] ReportParam
        {
            get { return report; }
        }

        /// <summary>
        /// Returns the same array instance as ReportParam, so both getters expose identical
        /// contents.
        /// </summary>
        public string[] CRPReportParam
        {
            get { return report; }
        }

        public string[] SAAReportParam
        {
            get { return new string[] { }; }
        }

        private readonly string[] researchParam = new string[] { "ConCrp", "HSCrp" };
        public string[] ResearchParam
        {
            get { return researchParam; }
        }

        public string[] ReportBodyParam
        {
            get { return new string[] { }; }
        }

        public string[] ResearchBodyParam
        {
            get { return new string[] { }; }
        }

        /// <summary>
        /// The only alert list. There is no split by cell line, so Alert returns it directly.
        /// </summary>
        private readonly AbnormalAlert[] alert = new AbnormalAlert[] { AbnormalAlert.CrpAspirationLack, AbnormalAlert.CrpCHError, AbnormalAlert.CrpHctInput, AbnormalAlert.CrpNeedCali };
        public AbnormalAlert[] Alert
        {
            get { return alert; }
        }

        /// <summary>
        /// All reagents for this configuration are here; each category getter below returns a new
        /// empty array.
        /// </summary>
        private readonly ReagentType[] regTypes = new ReagentType[] { ReagentType.REAGENTTYPE_CRP_DILUENT_DS, ReagentType.REAGENTTYPE_CRP_LYSE_LC, ReagentType.REAGENTTYPE_CRP_LATEX, ReagentType.REAGENTTYPE_CRP_CLEANWATER };
        public ReagentType[] ReagentTypes
        {
            get { return regTypes; }
        }

        public ReagentType[] CbcReagentTypes
        {
            get { return new ReagentType[] {}; }
        }

        public ReagentType[] DiffReagentTypes
        {
            get { return new ReagentType[] { }; }
        }

        public ReagentType[] NrbcReagentTypes
        {
            get { return new ReagentType[] { }; }
        }

        public ReagentType[] RetReagentTypes
        {
            get { return new ReagentType[] { }; }
        }

        public ReagentType[] BodyReagentTypes
        {
            get { return new ReagentType[] { }; }
        }

        private readonly string[] analyseModes = new string[] { "CRP" };
        public string[] AnalyseModes
        {
            get { return analyseModes; }
        }

        public string[] SystemInnerAnalyseModes
        {
            get { return new string[] {}; }
        }

        public GraphDataType[] GraphDataTypes { get { return new GraphDataType[] { }; } }

        /// <summary>
        /// Only the CRP QC channel has modes; other channel types have no key.
        /// </summary>
        private readonly Dictionary<InstrumentQCChannelType, string[]> lJQcAnalyseModes = new Dictionary<InstrumentQCChannelType, string[]> {
            { InstrumentQCChannelType.CRP , new string[] {"CRP"} }
        };
        public Dictionary<InstrumentQCChannelType, string[]> LJQcAnalyseModes
        {
            get
            {
                return lJQcAnalyseModes;
            }
        }

        private readonly Dictionary<SampleMode, List<BloodMode>> lJCRPQcCountModes = new Dictionary<SampleMode, List<BloodMode>>
         {
             {SampleMode.Auto, new List<BloodMode> { BloodMode.WholeBlood } }
         };

        /// <summary>
        /// Returns the shared Auto/WholeBlood table for the CRP channel. Any other channel, for
        /// example BloodRoutine, gets a new empty dictionary.
        /// </summary>
        public Dictionary<SampleMode, List<BloodMode>> GetLJQcCountModes(InstrumentQCChannelType instrumentQCChannelType)
        {
            if (InstrumentQCChannelType.CRP == instrumentQCChannelType)
            {
                return lJCRPQcCountModes;
            }

            return new Dictionary<SampleMode, List<BloodMode>>();
        }
    }
}
