/*
 * Extends the message model with a question-style prompt. Its constructor turns a button set into
 * the ordered list of possible answers and picks an initial Result from the default-button choice.
 * When TimeOut is positive, the AskTimeOut timer flag is set, and each timer tick counts TimeOut
 * down and raises TimeOutChanged on the UI thread. When the count reaches zero, the flag is
 * removed.
 */
using System;
using System.Linq;
using System.Collections.ObjectModel;
using Quavito.Hematology.Utility;

namespace Quavito.Hematology.Utility
{
    public class MsgAskModel : MsgReportModel, IMsgAskModel
    {
        /// <summary>
        /// 超时计数时间改变事件
        /// </summary>
        public event System.EventHandler TimeOutChanged;

        public MsgAskModel(int identity, IMsgReportView view,
            string caption, string content, MsgAskArgs args)
            : base(identity, view, caption, content)
        {
            if (args == null)
            {
                throw new ArgumentNullException("args");
            }
            this.GroupType = args.GroupType;
            this.TimeOut = args.TimeOut;
            if (this.TimeOut > 0)
            {
                // This flag makes the base HandleTimer route ticks to the override below. Without
                // it, the countdown never runs.
                this.TimerType |= MsgTimerType.AskTimeOut;
            }
            this.FmtMsgFunc = args.FmtMsgFunc;
            this.Optionals = MakeOpts(args.Optionals);
            this.DefaultOption = args.DefaultOption;
            // Must run after Optionals and DefaultOption are assigned, because it indexes
            // Optionals using DefaultOption.
            this.SetDefautResult();
        }
        #region IMsgAskModel Members

        /// <summary>
        /// 返回可用的按钮
        /// </summary>
        public ReadOnlyCollection<AskResult> Optionals { get; private set; }
        /// <summary>
        /// 默认用户选择
        /// </summary>
        public AskDefaut DefaultOption { get; private set; }
        /// <summary>
        /// 返回超时处理时间--小于等于0表示不作超时处理
        /// </summary>
        public int TimeOut { get; private set; }

        /// <summary>
        /// 获取当前结果
        /// </summary>
        public AskResult Result
        {
            // Publicly settable, so the view can overwrite the default chosen by SetDefautResult
            // with the user's answer.
            get;
            set;
        }
        #endregion

        #region private method
        /// <summary>
        /// 定时器
        /// </summary>
        protected override void OnHandleTimer()
        {
            MethodHandle asyncHdl = null;
            base.OnHandleTimer();

            // Runs inside HandleTimer's lock. Each call lowers TimeOut by one.
            if (this.TimeOut <= 0) return;
            this.TimeOut--;
            // The tick that reaches zero removes the timer and returns before raising
            // TimeOutChanged. Example: TimeOut 3 raises the event after ticks leaving 2 and 1, but
            // not after the tick leaving 0.
            if (this.TimeOut <= 0)
            {
                this.RemoveTimer(MsgTimerType.AskTimeOut);
                return;
            }
            if (asyncHdl == null)
            {
                asyncHdl = () => DelegateHelper.RaiseEvent(
                    this.TimeOutChanged, this);
            }
            // The event is queued asynchronously to the UI thread, so handlers run after this lock
            // is released.
            this.TryBeginInvoke(asyncHdl);
        }
        /// <summary>
        /// 由Buttons得到消息框中所有的可选项
        /// </summary>
        private static ReadOnlyCollection<AskResult> MakeOpts(AskButtons opts)
        {
            // A button value outside the listed cases leaves a one-element array holding the
            // default AskResult, so Optionals is never empty.
            AskResult[] results = new AskResult[1];
            switch (opts)
            {
                case AskButtons.Ok:
                    results = new AskResult[] { AskResult.Ok };
                    break;
                case AskButtons.OkCancel:
                    results = new AskResult[] { AskResult.Ok, AskResult.Cancel };
                    break;
                case AskButtons.AbortRetryIgnore:
                    results = new AskResult[] { AskResult.Abort, AskResult.Retry, AskResult.Ignore };
                    break;
                case AskButtons.YesNoCancel:
                    results = new AskResult[] { AskResult.Yes, AskResult.No, AskResult.Cancel };
                    break;
                case AskButtons.YesNo:
                    results = new AskResult[] { AskResult.Yes, AskResult.No };
                    break;
                case AskButtons.RetryCancel:
                    results = new AskResult[] { AskResult.Retry, AskResult.Cancel };
                    break;
            }
            return new ReadOnlyCollection<AskResult>(results);
        }
        /// <summary>
        /// 设置默认处理方式
        /// </summary>
        private void SetDefautResult()
        {
            // Button1 maps to index 0 and Button2 to index 1. Any other value maps to index 2.
            int idx = DefaultOption == AskDefaut.Button1 ? 0 :
                (DefaultOption == AskDefaut.Button2 ? 1 : 2);
            if (idx < this.Optionals.Count) //使用指定的默认结果
            {
                this.Result = this.Optionals[idx];
                return;
            }
            //选择最左边为默认结果
            this.Result = this.Optionals[0];
            this.DefaultOption = AskDefaut.Button1;
        }
        #endregion
    }
}
