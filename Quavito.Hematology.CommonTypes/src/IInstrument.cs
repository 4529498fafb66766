using System.Collections.Generic;
using System.Linq;

namespace Quavito.Hematology.CommonTypes
{
    /// <summary>
    /// The Instrument Interface. 
    /// </summary>
    public interface IInstrument : IUserGraphVisitor
    {
        /// <summary>
        /// Gets the ReportParam group, it is under the Report param category
        /// </summary>
        string[] ReportParam { get; }

        /// <summary>
        /// Gets the crp report param group
        /// </summary>
        string[] CRPReportParam { get; }

        /// <summary>
        /// Gets the saa report param group
        /// </summary>
        string[] SAAReportParam { get; }

        /// <summary>
        /// Gets the ResearchParam group, it is under the Report param category
        /// </summary>
        string[] ResearchParam { get; }

        /// <summary>
        /// Gets the ReportBodyParam group, it is under the Report param category
        /// </summary>
        string[] ReportBodyParam { get; }

        /// <summary>
        /// Gets the ResearchBodyParam group, it is under the Report param category.
        /// </summary>
        string[] ResearchBodyParam { get; }

        /// <summary>
        /// Gets the Alert Group
        /// </summary>
        AbnormalAlert[] Alert { get; }
        /// <summary>
        /// Gets the analyse mode
        /// </summary>
        string[] AnalyseModes { get; }
        /// <summary>
        /// Gets the analyse mode from Libcommport
        /// </summary>
        string[] SystemInnerAnalyseModes { get; }
        /// <summary>
        /// Gets the analyse mode and specimen mode map
        /// </summary>
        InstrumentModeCombine[] BloodModeAnalyseModeEntries { get; }
        /// <summary>
        /// Gets the Graph data type.
        /// </summary>
        GraphDataType[] GraphDataTypes { get; }
        /// <summary>
        /// Gets the supported analysemodes by each quality control.
        /// </summary>
        Dictionary<InstrumentQCChannelType, string[]> LJQcAnalyseModes { get; }

        /// <summary>
        /// Gets the reagent pack type for instrument
        /// </summary>
        ReagentType[] ReagentTypes { get; }


        /// <summary>
        /// Gets the reagent pack type for cbc channel
        /// </summary>
        ReagentType[] CbcReagentTypes { get; }

        /// <summary>
        /// Gets the reagent pack type for diff channel
        /// </summary>
        ReagentType[] DiffReagentTypes { get; }

        /// <summary>
        /// Gets the reagent pack type for nrbc channel
        /// </summary>
        ReagentType[] NrbcReagentTypes { get; }

        /// <summary>
        /// Gets the reagent pack type for Retic Channel
        /// </summary>
        ReagentType[] RetReagentTypes { get; }
        /// <summary>
        /// Gets the reagent pack type for body channel
        /// </summary>
        ReagentType[] BodyReagentTypes { get; }

        /// <summary>
        /// Get dictionary which shows the relationship between current instrument QCChannelType and qc countmode
        /// </summary>
        /// <param name="instrumentQCChannelType">specific instrument qc mode by current instrument</param>
        /// <returns>Dictionary which shows the relationship between current instrument QCChannelType and qc countmode</returns>
        Dictionary<SampleMode, List<BloodMode>> GetLJQcCountModes(InstrumentQCChannelType instrumentQCChannelType);
    }
}
