/*
 * Declares computation of delta check values for a sample, patient, unit config and test list,
 * keyed by string.
 */
using Quavito.Hematology.CommonTypes;
using System.Collections.Generic;

namespace Quavito.Hematology.CoreDomains
{
    public interface IDeltaCheckComputeService
    {
        Dictionary<string, DeltaCheckValue> ComputeDeltaCheckValues(ISample sample, IPatient patient, CurrentParamUnitConfig currentUnits, List<ITest> tests);
    }
}
