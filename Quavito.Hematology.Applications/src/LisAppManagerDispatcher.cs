/*
 * Forwards LIS operations for a client to its ILisAppManager. Most methods use
 * ClientServiceProvider.Instance.Call. LoadLis, EditLis and SupportSerialNo instead fetch the
 * service with GetServiceAndRefreshCallTimer and call it themselves, writing a trace entry in a
 * finally block when succeed is still false. None of those three has a catch, so exceptions
 * propagate once the finally block has run.
 */
using Quavito.Hematology.CommonTypes;
using System.Collections.Generic;

namespace Quavito.Hematology.Applications
{
    /// <summary>
    /// Lis相关操作的应用服务调度器
    /// </summary>
    public class LisAppManagerDispatcher : ILisAppManagerDispatchService
    {
        #region ILisAppManagerDispatchService 成员

        public CommunicationCatalogs GetsCommunicationCatalogs(string clientid)
        {
            return ClientServiceProvider.Instance.Call<ILisAppManager, CommunicationCatalogs>(clientid, s => s.GetsCommunicationCatalogs(), null);
        }
        /// <summary>
        /// 获取LIS协议扩展列表
        /// </summary>
        /// <param name="clientid"></param>
        /// <returns>LIS扩展协议列表</returns>
        public List<LisProtocolDescription> GetsProtocolDictionary(string clientid)
        {
            return ClientServiceProvider.Instance.Call<ILisAppManager, List<LisProtocolDescription>>(clientid, s => s.GetsProtocolDictionary(), null);
        }

        public LisModel LoadLis(string clientid)
        {
            ILisAppManager service = null;
            LisModel lis = null;
            bool succeed = false;
            try
            {
                service = ClientServiceProvider.Instance.GetServiceAndRefreshCallTimer<ILisAppManager>(clientid);
                if (service != null)
                {
                    // A null LisModel from the service still counts as success. Only a missing
                    // service or an exception leaves succeed false and gets logged, and a missing
                    // service makes the method return null.
                    lis = service.LoadLis();
                    succeed = true;
                }
            }
            finally
            {
                if (!succeed)
                {
                    Logger.GenericLogger<Logger.TraceLogger>.RecordInfo("LisAppManagerDispatcher.LoadLis:fail, id is {0}", clientid);
                }
            }
            return lis;
        }

        public bool EditLis(string clientid, LisModel lis)
        {
            ILisAppManager service = null;
            bool succeed = false;
            try
            {
                service = ClientServiceProvider.Instance.GetServiceAndRefreshCallTimer<ILisAppManager>(clientid);
                if (service != null)
                {
                    // succeed takes the service's own result, so a false from EditLis is logged
                    // the same way as a missing service or a thrown exception.
                    succeed = service.EditLis(lis);
                }
            }
            finally
            {
                if (!succeed)
                {
                    Logger.GenericLogger<Logger.TraceLogger>.RecordInfo("LisAppManagerDispatcher.EditLis:fail, id is {0}", clientid);
                }
            }
            return succeed;
        }

        public bool SupportSerialNo(string clientid)
        {
            ILisAppManager service = null;
            bool succeed = false;
            try
            {
                service = ClientServiceProvider.Instance.GetServiceAndRefreshCallTimer<ILisAppManager>(clientid);
                if (service != null)
                {
                    // succeed is set before the call, so a false answer or an exception from
                    // SupportSerialNo itself is not logged. Only a missing service, or a failure
                    // to get one, is logged, and a missing service makes the method return false.
                    succeed = true;
                    return service.SupportSerialNo();
                }
            }
            finally
            {
                if (!succeed)
                {
                    Logger.GenericLogger<Logger.TraceLogger>.RecordInfo("LisAppManagerDispatcher.SupportSerialNo:fail, id is {0}", clientid);
                }
            }
            return false;
        }

        public bool TriggerReconnect(string clientid)
        {
            // Unlike the three methods above, this goes through Call with false as its last
            // argument and writes no trace entry in this class.
            return ClientServiceProvider.Instance.Call<ILisAppManager, bool>(clientid, s => s.TriggerReconnect(), false);
        }
        #endregion
    }
}
