/*
 * Declares the service that holds the active LIS. It is initialized with an ILis, activates or
 * renews it using the LIS and cache directories, and is then uninitialized.
 */
using Quavito.Hematology.CommonTypes;

namespace Quavito.Hematology.CoreDomains
{
    public interface ILisActivateService
    {
        ILis ActiveLis { get; }

        bool Initialize(ILis lis);

        /// <summary>
        /// 激活基于指定通讯设置的Lis
        /// </summary>
        /// <param name="info">指定的通讯设置</param>
        /// <returns>成功返回true，失败返回false</returns>
        bool Activate(string lisDir, string cacheDir);

        bool Uninitialize();

        bool Renew(CommunicationInfo info, string lisDir, string cacheDir);
    }
}
