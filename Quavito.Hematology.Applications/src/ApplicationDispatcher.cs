/*
 * Answers status queries from process-wide singletons rather than from any client's app. Licence
 * validity becomes one of two AppStatus values, and the damaged-database names and RAID1 status
 * come straight from their manager instances.
 */
using Quavito.Hematology.CommonTypes;
using System.ServiceModel;
using Quavito.Hematology.CoreDomains;
using Quavito.Hematology.Logger;

namespace Quavito.Hematology.Applications
{
    [ServiceBehavior(Name = "ApplicationDispatchService",
                 Namespace = "http://service.example/",
                 ConcurrencyMode = ConcurrencyMode.Multiple,
                 InstanceContextMode = InstanceContextMode.PerCall)]
    public class ApplicationDispatcher : IApplicationDispatchService
    {
        public AppStatus GetAppStatus()
        {
            // Only the IsValid flag is read, so no other licence detail reaches the caller.
            return Licence.Instance.IsValid ? AppStatus.LicenceValid : AppStatus.LicenceInvalid;
        }

        public string[] GetAutoFixDamagedDataBases()
        {
            return DamageDataBaseManage.Instance.GetAutoFixDamagedDataBases();
        }

        public RAID1Status GetRAID1Status()
        {
            return DiskCheckManage.Instance.GetRAID1Status();
        }
    }
}
