/*
 * Declares the service that links consistency groups with analyzers. It builds default group
 * models from analyzers, copies group content between groups and orders consistency samples from
 * an analyzer query. It also prepares a sample from analyzer results and updates related samples
 * in a group. Initialize and Uninitialize are paired. Seven events, each with its own argument
 * type, cover preparing queries and results, ordering, related-sample changes, finding a sample,
 * result arrival and group set changes.
 */
using Quavito.Hematology.CommonTypes;
using System;
using System.Collections.Generic;

namespace Quavito.Hematology.CoreDomains
{
    public interface IConsistencyGroupService
    {
        event EventHandler<QueryingConsistencySamplePrepareEventArgs> PrepareQueryingOrderConsistencySample;

        event EventHandler<ConsistencyResultArrivingPrepareEventArgs> PrepareResultArrivingConsistencySample;

        event EventHandler<ConsistencySampleOrderEventArgs> OrderingConsistencySample;

        event EventHandler<GroupRelatedSampleEventArgs> GroupRelatedSampleChanged;

        event EventHandler<ConsistencySamplePrepareEventArgs> FindCorrectSample;

        event EventHandler<ConsistencyResultArrivedEventArgs> ConsistencyResultArrived;

        event EventHandler<ConsistencyGroupEventArgs> ConsitencyGroupSetInfoChanged;

        List<ConsistencyGroupModel> CreateDefaultConsistencyGroupModelSet(List<IAnalyzer> analyzeSet, ConsistencyGroupServiceOption option);

        /// <summary>
        /// Mind the argument order: targetGroup comes before curSelectedGroup, and the supported
        /// InstrumentType list comes last.
        /// </summary>
        bool CopyCurGroupContentToTargetGroup(IConsistencyGroup targetGroup, IConsistencyGroup curSelectedGroup, List<InstrumentType> supportInstrumentTypes);

        List<IVDInfo> GetConsistencyAnalyzersIvdsSet(List<IAnalyzer> analyzers);

        OrderConsistencySampleOperationResult Order(DateTime createTime, AnalyzerQuery query, IAnalyzer analyzer, ITube tube, IRefRange refRange, bool isMatchRefGroup);

        bool SyncSpecialCarrierOrder(IAnalyzer analyzeSet);

        bool Initialize();

        bool Uninitialize();

        bool UmountRelatedSamples(IConsistencyGroup group, List<ConsistencyGroupRelatedSample> samples);

        /// <summary>
        /// Two UpdateRelatedSample overloads exist: one takes a consistency sample with its matched
        /// tests, the other an already built ConsistencyGroupRelatedSample.
        /// </summary>
        bool UpdateRelatedSample(IConsistencyGroup group, IConsistencySample sample, List<IConsistencyTest> matchedTests);

        bool UpdateRelatedSample(IConsistencyGroup group, ConsistencyGroupRelatedSample sample);

        bool MatchRefGroup(IConsistencySample sample,IRefRange refRange);

        /// <summary>
        /// Besides the returned sample, the matched tests and the group come back as out
        /// parameters. Their types match UpdateRelatedSample(group, sample, matchedTests), so all
        /// three can be passed straight on.
        /// </summary>
        IConsistencySample PrepareConsistencySample(AnalyzerResults results, ITube relateTube, IAnalyzer analyzer, out List<IConsistencyTest> matchedTests, out IConsistencyGroup group);

        bool UpdateConsistencyGroupByModel(ConsistencyGroupModel groupModel, IConsistencyGroup group, List<ConsistencyGroupIVDInfo> ivdInfos);

        /// <summary>
        /// Returns void, so any result can only show up through the objects passed in.
        /// </summary>
        void ConvertConsistencyGroupParamModelUnit(ConsistencyGroupModel model, Dictionary<string, string> curUnits);
   }
}
