/*
 * Exposes the shared Licence object as a per-call service: one method authorizes from a file path,
 * and the others return the shared instance or its file extension.
 */
using System.ServiceModel;
namespace Quavito.Hematology.Applications
{
    /// <summary>
    /// 证书操作类
    /// </summary>
    [ServiceBehavior(Name = "LicenceDispatchService", Namespace = "http://dispatch.example/", ConcurrencyMode = ConcurrencyMode.Multiple, InstanceContextMode = InstanceContextMode.PerCall)]
    public class LicenceDispatcher : ILicenceDispatchService
    {
        /// <summary>
        /// 更新证书信息
        /// </summary>
        /// <param name="licencePath">证书路径</param>
        /// <returns>证书信息</returns>
        public bool UpdateLicence(string licencePath)
        {
            // The result is the bool returned by Authorize on the shared Licence.
            return Licence.Instance.Authorize(licencePath);
        }
        public Licence GetLicence()
        {
            // Returns the singleton itself, so each call sees its current state.
            return Licence.Instance;
        }
        public string GetLicenceFileExtension()
        {
            return Licence.Instance.LicenceFileExtension;
        }
    }
}
