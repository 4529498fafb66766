/*
 * Declares a consistency sample root identified by a string that also exposes ITubeBasicAccess. It
 * owns a list of IConsistencyTest and carries a version, resolved state, alert flags and CRP
 * correction info.
 */
using Quavito.Hematology.CommonTypes;
using System;
using System.Collections.Generic;

namespace Quavito.Hematology.CoreDomains
{
    public interface IConsistencySample : IEntityObjectRoot<string>, ITubeBasicAccess
    {
        string SampleIdentifier { get; }

        object SyncObj { get; }

        string SampleID { get; }

        DateTime CreateTime { get; }

        ItemType ItemType { get; }

        List<IConsistencyTest> Tests { get; }

        string Version { get; }

        ResolvedState ResolvedState { get; }

        AbnormalAlertType SampleAlertFlags { get; set; }  //样本水平flag

        CrpCorrectInfo CrpCorrectInfo { get; set; }  //CRP校正

        DateTime? SampleAnalyzeTime { get; }

        IList<AnalyseInfoBase> GetAllAnalyzeInfo();

        bool EditSampleRefGroupName(string matchedRefGroupName);

        List<IConsistencyTest> GetRelatedTests(List<string> testsIdentifier);

        /// <summary>
        /// Match takes AnalyzerResults and returns a CommonMatchResult, giving the matched tests as
        /// an out list.
        /// </summary>
        CommonMatchResult Match(AnalyzerResults analyzerResults, out List<IConsistencyTest> matchedTests);

        bool CorrectCRP(AnalyzerCrpResult crp);

        bool RemoveTests(List<IConsistencyTest> removeTests);

        /// <summary>
        /// CheckVersion takes a version string and answers with bool; it pairs with the Version
        /// property.
        /// </summary>
        bool CheckVersion(string version);

        bool IsIdentified(string specifiedSampleId, ItemType specifiedItemType);

        void Order(AnalyzerResponse order);

        bool UpdateParamRefLimits(Dictionary<string, ParamObject> paramLimitsDic);
    }
}
