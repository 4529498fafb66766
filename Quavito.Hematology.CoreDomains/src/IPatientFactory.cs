/*
 * Builds a patient from its identifier and a sample container.
 */
using Quavito.Hematology.CommonTypes;

namespace Quavito.Hematology.CoreDomains
{
    public interface IPatientFactory
    {
        IPatient Create(PatientIdentifier identifier, ARContainer<ISample> samples);
    }
}
