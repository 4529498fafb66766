namespace Quavito.Hematology.CommonTypes
{
    /// <summary>
    /// The Instrument Interface. 
    /// </summary>
    public interface IBloodRoutineInstrument : IInstrument
    {
        /// <summary>
        /// Gets the report wbc graph scale.
        /// </summary>
        string[] ReportWBC { get; }

        /// <summary>
        /// Gets the report rbc graph scale.
        /// </summary>
        string[] ReportRBC { get; }

        /// <summary>
        /// Gets the report plt graph scale.
        /// </summary>
        string[] ReportPLT { get; }

        /// <summary>
        /// Gets the report ret graph scale.
        /// </summary>
        string[] ReportRET { get; }

        /// <summary>
        /// Gets the report nrbc graph scale.
        /// </summary>
        string[] ReportNRBC { get; }

        /// <summary>
        /// Gets the WBC  Alert
        /// </summary>
        AbnormalAlert[] WBCAlert { get; }

        /// <summary>
        /// Gets the RBC Alert
        /// </summary>
        AbnormalAlert[] RBCAlert { get; }

        /// <summary>
        /// Gets the PLT Alert
        /// </summary>
        AbnormalAlert[] PLTAlert { get; }

        /// <summary>
        /// Gets the reagent pack type for the blood routine instrument
        /// </summary>
        new ReagentType[] ReagentTypes { get; }
    }
}
