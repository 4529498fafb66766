/*
 * Declares one test inside a consistency sample. It holds a back reference to its owning sample, a
 * type, analysis info, graph data, cached graphics keyed by GraphDataType, parameters, alarms, a
 * source and CRP correction info.
 */
using Quavito.Hematology.CommonTypes;
using System;
using System.Collections.Generic;

namespace Quavito.Hematology.CoreDomains
{
    public interface IConsistencyTest : IEntityObject<string>
    {
        IConsistencySample Owner { get; }

        string SampleID { get; }

        TestType Type { get; }

        AnalyseInfoBase AnalyseInfo { get; }

        GraphData GraphData { get; }

        Dictionary<GraphDataType, byte[]> AllCacheGraphics { get; }

        Parameters Parameters { get; }

        /// <summary>
        /// Parameters come in three forms: Parameters, ParametersInCurrentUnit, and
        /// GetParametersInSpecificUnit for a given unit config.
        /// </summary>
        Parameters ParametersInCurrentUnit { get; }

        AbnormalAlarm FlagAlarms { get; }

        ItemSource ItemSource { get; }

        CrpCorrectInfo CorrectInfo { get; }

        Parameters GetParametersInSpecificUnit(CurrentParamUnitConfig paramUnitConfig);
    }
}
