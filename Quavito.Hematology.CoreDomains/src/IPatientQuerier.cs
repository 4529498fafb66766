/*
 * Opens a patient database by path and password and looks up the latest info for a patient ID.
 */
using Quavito.Hematology.CommonTypes;

namespace Quavito.Hematology.CoreDomains
{
    public interface IPatientQuerier
    {
        bool Initialize(string dbpath, string password);
        void Uninitialize();
        PatientInfo QueryLatestPatientInfoByPatientID(string patientID);
    }
}
