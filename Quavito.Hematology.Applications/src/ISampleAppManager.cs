/*
 * Gathers the sample, sample-collection, prompt and operation-history interfaces into one
 * interface, and adds hint calculation, tab specification updates and a single-report audit.
 */
using Quavito.Hematology.CommonTypes;

namespace Quavito.Hematology.Applications
{
    public interface ISampleAppManager : ISampleManageApp, ISampleCollectionManageApp, IPromptManageApp, IOperateHistoriesManageApp
    {
        HintResult CalHintResult(ParamModel model);

        bool UpdateSampleTabSpecification(SampleTabType tabType, SampleTabSpecification sampleTabSpecification, bool isInital);

        ReportOperateResult CommonSingleAudit(string id, string version, ReportType[] reportTypes);
       
    }
}
