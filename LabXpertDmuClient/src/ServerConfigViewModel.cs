/*
 * Passes server configuration queries and updates straight through to the server configuration
 * service. The two setters raise their change event only after the service reports success, so
 * listeners never see a change the server rejected. Both setters log when the update returns false
 * or throws.
 */
using System;
using Quavito.Hematology.Logger;
using Quavito.Hematology.Utility;
using MorphologyConfigDto = Quavito.Hematology.Applications.MorphologyConfigDto;

using Quavito.Hematology.CommonTypes;
namespace LabXpertDmuClient
{
    using Quavito.Hematology.LabXpertServices;
    internal class ServerConfigViewModel : IServerConfigViewModel
    {
        /// <summary>
        /// Raised only after SetsDirectTransmitState succeeds.
        /// </summary>
        public event EventHandler DirectTransmitStateChanged;
        /// <summary>
        /// Raised only after SetMorphologyCfg succeeds, carrying the dto that was sent.
        /// </summary>
        public event EventHandler<MorphologyCfgArgs> MorphologyCfgChanged;

        #region 传输信息
        public TransmitInfo QueryDirectTransmitState()
        {
            return ClientServiceOP.Instance.ServerConfigService.QueryDirectTransmitState();
        }

        public bool QueryIsSupportReConnectLIS()
        {
            return ClientServiceOP.Instance.ServerConfigService.QueryIsSupportReConnectLIS();
        }

        public bool QueryIsSupportDefaultCrpParam()
        {
            return ClientServiceOP.Instance.ServerConfigService.QueryIsSupportDefaultCrpParam();
        }
        
        public bool SetsDirectTransmitState(TransmitInfo transmitInfo)
        {
            bool res = false;
            // Set only after the event has been raised, so a false result or an exception before
            // that point is logged.
            bool isSuccess = false;
            try
            {
                res = ClientServiceOP.Instance.ServerConfigService.SetsDirectTransmitState(transmitInfo);
                if (!res)
                {
                    return false;
                }
                OnDirectTransmitStateChanged(EventArgs.Empty);
                isSuccess = true;
                return true;
            }
            finally
            {
                if (!isSuccess)
                {
                    TraceLogger.RecordInfo("ServerConfigViewModel.SetsDirectTransmitState:fail, transmitInfo is {0}, res is {1}, isSuccess is {2}.", transmitInfo, res, isSuccess);
                }
            }
        }

        protected virtual void OnDirectTransmitStateChanged(EventArgs e)
        {
            // Raises the event through DelegateHelper with this as the sender.
            DelegateHelper.RaiseEvent(DirectTransmitStateChanged, this);
        }
        #endregion 传输信息

        #region 显微镜镜检配置信息
        public MorphologyConfigDto QueryMorphologyCfg()
        {
            return ClientServiceOP.Instance.ServerConfigService.QueryMorphologyCfg();
        }

        public bool SetMorphologyCfg(MorphologyConfigDto dto)
        {
            bool res = false;
            // Same pattern as SetsDirectTransmitState: the event is raised only on success, and
            // anything else is logged.
            bool isSuccess = false;
            try
            {
                res = ClientServiceOP.Instance.ServerConfigService.SetMorphologyCfg(dto);
                if (!res)
                {
                    return false;
                }
                DelegateHelper.RaiseEvent(MorphologyCfgChanged, this, new MorphologyCfgArgs(dto));
                isSuccess = true;
                return true;
            }
            finally
            {
                if (!isSuccess)
                {
                    TraceLogger.RecordInfo("ServerConfigViewModel.SetMorphologyCfg:fail,  res is {0}, isSuccess is {1}.", res, isSuccess);
                }
            }
        }
        #endregion 显微镜镜检配置信息
    }
}
