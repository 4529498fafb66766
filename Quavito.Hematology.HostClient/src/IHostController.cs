using System;

namespace Quavito.Hematology.HostClient
{
    /// <summary>
    /// 主机控制器接口
    /// </summary>
    public interface IHostController : IDisposable
    {
        /// <summary>
        /// 同步对象
        /// </summary>
        object SyncObject { get; }

        /// <summary>
        /// 当前工作状态
        /// </summary>
        HostWorkState WorkState { get; }

        /// <summary>
        /// 当前网络状态
        /// </summary>
        NetStateType NetState { get; }

        /// <summary>
        /// 当前连接主机IP地址
        /// </summary>
        string IP { get; }

        /// <summary>
        /// 当前主机基本信息
        /// </summary>
        HostNativeMethods.HostInfo BaseInfo { get; }

        /// <summary>
        /// 下一个样本信息
        /// </summary>
        NextSampleInfo NextSampleInfo { get; }

        /// <summary>
        /// 最后的错误码
        /// </summary>
        int LastErrorCode { get; }

        /// <summary>
        /// 工作状态改变
        /// </summary>
        event EventHandler<SingleEventArgs<HostWorkState>> WorkStateChanged;

        /// <summary>
        /// 网络状态改变
        /// </summary>
        event EventHandler<SingleEventArgs<NetStateType>> NetStateChanged;

        /// <summary>
        /// 下个样本改变
        /// </summary>
        event EventHandler NextSampleChanged;

        /// <summary>
        /// 改变下个样本编号完成
        /// </summary>
        event EventHandler<CmdResultEventArgs> ChangeNextSampleNoFinished;

        /// <summary>
        /// 主机信息改变
        /// </summary>
        event EventHandler HostInfoChanged;

        /// <summary>
        /// 初始化
        /// </summary>
        /// <param name="ipaddress"></param>
        /// <returns></returns>
        bool Init(string ipaddress);

        /// <summary>
        /// 改变地址
        /// </summary>
        /// <param name="ipaddress"></param>
        /// <returns></returns>
        bool ChangeAddress(string ipaddress);

        /// <summary>
        /// 改变下个样本
        /// </summary>
        /// <param name="cmd"></param>
        /// <returns></returns>
        bool ChangeNextSample(HostNativeMethods.CmdNextSample cmd);

        /// <summary>
        /// 改变下个样本编号
        /// </summary>
        /// <param name="cmd"></param>
        /// <param name="needtime"></param>
        /// <returns></returns>
        bool ChangeNextSample(HostNativeMethods.CmdNextSampleNo cmd, out Int32 needtime);

        /// <summary>
        /// 获得描述信息
        /// </summary>
        /// <param name="errorCode"></param>
        /// <returns></returns>
        string GetErrorMssage(Int32 errorCode);
    }
}
