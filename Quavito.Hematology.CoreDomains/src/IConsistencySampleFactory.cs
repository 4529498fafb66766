/*
 * Declares creation of consistency samples. A sample can be made for result matching from
 * SampleInfo, for a query at a given time, or from SampleInfo plus analysis info. The richer
 * overloads add CRP parameters with alarms, or graph data, test parameters and alarms.
 */
using Quavito.Hematology.CommonTypes;
using System;

namespace Quavito.Hematology.CoreDomains
{
    public interface IConsistencySampleFactory
    {
        IConsistencySample CreateResultMatchingSample(SampleInfo sampleInfo);

        IConsistencySample CreateQueringSample(DateTime createTime, AnalyzerQuery query);

        IConsistencySample Create(SampleInfo sampleInfo, AnalyseInfo analyseInfo);

        IConsistencySample Create(SampleInfo sampleInfo, CrpAnalyseInfo analyzeInfo, Parameters crps, AbnormalAlarm alarms);

        IConsistencySample Create(SampleInfo sampleInfo, AnalyseInfo analyseInfo, GraphData graphData, Parameters testParams, AbnormalAlarm alarms);
    }
}
