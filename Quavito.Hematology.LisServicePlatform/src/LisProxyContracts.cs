using System;

namespace Quavito.Hematology.LisServicePlatform
{
    /// <summary>
    /// LisProxy的状态值
    /// </summary>
    public enum LisStreamState
    {
        /// <summary>
        /// As the first member, None is the value of any LisStreamState field that has not been
        /// assigned.
        /// </summary>
        None,
        /// <summary>
        /// Idel is the text that ToString() and Enum.Parse use, so renaming it changes that text.
        /// </summary>
        Idel,
        /// <summary>
        /// 结果出现错误
        /// </summary>
        Fault,
        /// <summary>
        /// 结果正常
        /// </summary>
        Work
    }
    /// <summary>
    /// Proxy层的错误码
    /// </summary>
    public enum LisErrorCode
    {
        /// <summary>
        /// 操作成功
        /// </summary>
        Success = 0,
        /// <summary>
        /// 用户取消操作
        /// </summary>
        UserAborted,
        /// <summary>
        /// 空引用
        /// </summary>
        NullObject,
        /// <summary>
        /// 创建Stream失败
        /// </summary>
        CreateStream,

        /// <summary>
        /// 流异常导致操作出错
        /// </summary>
        StreamAbort,

        /// <summary>
        /// 流已经被销毁
        /// </summary>
        StreamDisposed,

        /// <summary>
        /// 对象转报文错误。
        /// </summary>
        ObjectToMessage,

        /// <summary>
        /// 报文转对象错误。
        /// </summary>
        MessageToObject,

        /// <summary>
        /// 报文内容为空
        /// </summary>
        EmptyContent,

        /// <summary>
        /// 报文错误
        /// </summary>
        MessageTypeError,

        /// <summary>
        /// 超时错误
        /// </summary>
        TimeOutError,

        /// <summary>
        /// 缓存不足
        /// </summary>
        NotEnoughCache,

        /// <summary>
        /// Lis受到了过量的nak信息
        /// </summary>
        MoreNak,

        /// <summary>
        /// Lis拒绝发送的数据包
        /// </summary>
        LisReject,

        /// <summary>
        /// lis报告有错误
        /// </summary>
        LisError,

        /// <summary>
        /// Lis环境设置错误
        /// </summary>
        LisEnvironmentInvalid,

        /// <summary>
        /// 其他错误
        /// </summary>
        Unknown,

        /// <summary>
        /// 文件创建错误
        /// </summary>
        FileCreateError,

        /// <summary>
        /// 文件写入错误
        /// </summary>
        FileWriteError,

        /// <summary>
        /// 文件已存在
        /// </summary>
        FileExist,

        /// <summary>
        /// 文件读取错误
        /// </summary>
        FileReadError,

        /// <summary>
        /// 文件不存在
        /// </summary>
        FileNotExist,
    }

    /// <summary>
    /// 这是Proxy的完整接口。Plf只需要引用该接口
    /// </summary>
    public interface ILisProxy : ILisDebugableObject, IDisposable
    {
        /// <summary>
        /// 获得代理层是否已被绝对禁用
        /// </summary>
        bool IsDisposed { get; }

        /// <summary>
        /// Only Success has an explicit number (0). Later codes are numbered in declaration order,
        /// so inserting a member shifts every code after it.
        /// </summary>
        LisErrorCode LastErrorCode { get; }

        /// <summary>
        /// 获得代理对象工作是否正常。
        /// </summary>
        LisStreamState LisState { get; }

        /// <summary>
        /// A plain EventHandler carries no details. Handlers have to get them from the proxy, for
        /// example LastErrorCode and LisState.
        /// </summary>
        event EventHandler LisProxyExitWork;

        /// <summary>
        /// 当Result或Query中断时调用。
        /// </summary>
        void NotifyBreakSignal();

        /// <summary>
        /// Cancel is declared apart from Dispose, so cancelling is a different call from disabling
        /// the proxy for good.
        /// </summary>
        void Cancel();
    }
}
