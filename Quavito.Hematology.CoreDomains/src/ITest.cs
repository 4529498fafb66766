/*
 * Represents one analysis run that belongs to a sample through Owner. It carries the run's report,
 * type, state, analysis info, parameters, alarms, graphs, print and transmit state, and instrument
 * details. MicroCheckVerifyInfo is the only member with a setter.
 */
using System;
using System.Collections.Generic;
using Quavito.Hematology.CommonTypes;

namespace Quavito.Hematology.CoreDomains
{
    public interface ITest : IEntityObject<string>, ICriticalCheckRuleProcessAdapter,IReexamRuleProcessAdapter,IRuleProcessDataAccessor
    {
        /// <summary>
        /// parent sample data access instance
        /// </summary>
        ISample Owner { get; }
        IReport Report { get; }
        ResultType State { get; }
        /// <summary>
        /// current test's type
        /// </summary>
        TestType Type { get; }

        AnalyseInfoBase AnalyseInfo { get; }
        MicroCheckVerifyInfo MicroCheckVerifyInfo { get; set; }

        GraphData GraphData { get; }

        /// <summary>
        /// 缓存图形
        /// </summary>
        Dictionary<GraphDataType, Byte[]> AllCacheGraphics { get; }

        /// <summary>
        /// current unit's test params
        /// </summary>
        Parameters Parameters { get; }
        /// <summary>
        /// Parameters converted to the current unit; GetParametersInSpecificUnit returns them for
        /// an explicit unit config instead.
        /// </summary>
        Parameters ParametersInCurrentUnit { get; }
        AbnormalAlarm FlagAlarms { get; }
        bool IsMicroCorrected { get; }
        SmearResult SmearResult { get; }
        ItemSource ItemSource { get; }
        TestPrintState PrintState { get; }
        CrpCorrectInfo CorrectInfo { get; }

        TransmitState TransmitState { get;  }

        InstrumentType InstrumentType { get; }

        /// <summary>
        /// Nullable, so a test can exist without an analysis time.
        /// </summary>
        DateTime? AnalyzeTime { get; }
        string InstrumentSerialNo { get; }
        string ModeAnalyzed { get; }
        Parameters GetParametersInSpecificUnit(CurrentParamUnitConfig paramUnitConfig);
    }

}
