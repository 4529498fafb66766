/*
 * Computes a high/low alarm from a reference limit and a point's final result.
 */
using Quavito.Hematology.CommonTypes;

namespace Quavito.Hematology.CoreDomains
{
    public interface IQCCalculateService
    {
        HighLowAlaram CalculateHighLowAlarm(QCParamRefLimit refLimit, QCPointParamFinalResult result);
    }
}
