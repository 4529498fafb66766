/*
 * Holds state shared by the next-sample client: the initialized flag, message reporter, host view
 * model and work state, each settable only inside this assembly. Reset clears only the flag and
 * state and keeps the reporter and view model.
 */
namespace Quavito.Hematology.HostClient
{
    /// <summary>
    /// 一个上下文,在初始化过程中,保存和共享一些数据参数
    /// </summary>
    public class NextSampleAppContext
    {
        /// <summary>
        /// 客户端是否初始化
        /// </summary>
        public bool Initialized
        {
            get;
            internal set;
        }

        /// <summary>
        /// 公共的消息报告器,它将消息发送到UI层
        /// </summary>
        public IMsgReporter Reporter
        {
            get;
            internal set;
        }

        public IHostViewModel HostView
        {
            get;
            internal set;
        }

        internal HostAppWorkState State
        {
            get;
            set;
        }

        internal void Reset()
        {
            Initialized = false;
            State = HostAppWorkState.Uninit;
        }
    }
}
