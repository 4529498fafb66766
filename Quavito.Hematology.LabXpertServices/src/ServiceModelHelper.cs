using System;
using System.Globalization;
using System.ServiceModel;
using Quavito.Hematology.Logger;
using Quavito.Hematology.ConfigService;

namespace Quavito.Hematology.LabXpertServices
{
    /// <summary>
    /// WCF辅助类
    /// </summary>
    public static class ServiceModelHelper
    {
        /// <summary>
        /// 尝试关闭一个通讯对象，若关闭失败则中断此调用
        /// </summary>
        /// <param name="client"></param>
        public static void CloseOrAbortClient(ICommunicationObject client) {
            // A null client is traced and ignored, so callers may pass a client whose creation
            // failed.
            if (client == null) {
                TraceLogger.RecordInfo("ServiceModelHelper.CloseOrAbortClient:unexpected, client is null.");
                return;
            }

            // A CommunicationException or TimeoutException from Close leads to Abort. A channel in
            // the faulted state throws the former, so it gets aborted. Other exception types from
            // Close propagate to the caller.
            try {
                client.Close();
            }
            catch (CommunicationException ex) {
                ExceptionLogger.RecordInfo(ex);
                client.Abort();
            }
            catch (TimeoutException ex) {
                ExceptionLogger.RecordInfo(ex);
                client.Abort();
            }
        }

        /// <summary>
        /// 根据给定了uri的格式控制符和服务器的属性值生成Endpoint（先将uri的格式控制符中的Ip替换为服务器的ip，
        /// 再将uri的格式控制符中的Port替换为服务器的port）
        /// </summary>
        /// <param name="cfg"></param>
        /// <param name="uriformat">给定了ip和port格式控制符的字符串，例如"http://{0}:{1}/LabxpertServices/ClientService"</param>
        /// <returns></returns>
        public static EndpointAddress CreateEndPoint(this ServiceClientConfig cfg, string uriformat) {
            if (cfg == null) {
                throw new ArgumentNullException("cfg");
            }

            if (string.IsNullOrEmpty(uriformat)) {
                throw new ArgumentNullException("uriformat");
            }

            // cfg.Address fills {0} and cfg.Port fills {1}, formatted with the current culture.
            // Placeholders beyond {1} make string.Format throw.
            string uri = string.Format(CultureInfo.CurrentCulture, uriformat, cfg.Address, cfg.Port);
            return new EndpointAddress(uri);
        }

        /// <summary>
        /// 根据给定了uriFormat中除了ip和port之外其他格式控制符和赋值，生成Endpoint（先将uriFormat的格式控制符中除了ip和port之外
        /// 其他格式控制符赋值，再将uriFormat的格式控制符中的Ip替换为服务器的ip进行赋值，再将uriFormat的格式控制符中
        /// 的port替换为服务器的port进行赋值）
        /// </summary>
        /// <param name="ipaddr">ip地址</param>
        /// <param name="port">port端口</param>
        /// <param name="uriformat">给定了除了ip和port之外其他格式控制符的字符串</param>
        /// <returns></returns>
        public static EndpointAddress CreateEndPoint(string ipaddr, int port,string uriformat) {
            if (string.IsNullOrEmpty(ipaddr))
            {
                throw new ArgumentNullException("ipaddr");
            }

            if (string.IsNullOrEmpty(uriformat))
            {
                throw new ArgumentNullException("uriformat");
            }

            string uri = string.Format(CultureInfo.CurrentCulture, uriformat, ipaddr, port);
            return new EndpointAddress(uri);
        }
    }
}
