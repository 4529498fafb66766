using System;

using Quavito.Hematology.Applications;
using Quavito.Hematology.CommonTypes;
namespace LabXpertDmuClient
{
    using Quavito.Hematology.LabXpertServices;
    /// <summary>
    /// 服务器配置VM接口
    /// </summary>
    interface IServerConfigViewModel
    {
        /// <summary>
        /// 直传状态改变事件
        /// </summary>
        event EventHandler DirectTransmitStateChanged;

        /// <summary>
        ///  镜检配置模块变化事件通知
        /// </summary>
        event EventHandler<MorphologyCfgArgs> MorphologyCfgChanged;

        /// <summary>
        /// 查直传状态
        /// </summary>
        /// <returns></returns>
        TransmitInfo QueryDirectTransmitState();

        /// <summary>
        /// 判断是否支持LIS重连
        /// </summary>
        /// <returns></returns>
        bool QueryIsSupportReConnectLIS();

        /// <summary>
        /// 是否支持默认CRP参数
        /// </summary>
        /// <returns></returns>
         bool QueryIsSupportDefaultCrpParam();

        /// <summary>
        /// 设置直传状态
        /// </summary>
        /// <param name="transmitInfo"></param>
        /// <returns></returns>
        bool SetsDirectTransmitState(TransmitInfo transmitInfo);

        /// <summary>
        /// 设置镜检配置
        /// </summary>
        /// <param name="dto"></param>
        /// <returns></returns>
        bool SetMorphologyCfg(MorphologyConfigDto dto);

        /// <summary>
        /// 查询镜检配置
        /// </summary>
        /// <returns></returns>
        MorphologyConfigDto QueryMorphologyCfg();
    }
}
