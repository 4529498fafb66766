/*
 * Four event-argument types that carry HCP data to event handlers: a group statistic with its
 * text, an incoming HCP request, a QC-result post together with its success flag, and a QC-result
 * post that is still in progress with a data buffer. The three request-based types have internal
 * constructors that reject a null request with ArgumentNullException, so their Request property
 * never returns null. GroupStatArrivedEventArgs has a public constructor and accepts any string,
 * including null. The posting type is the only one that can be changed after construction: its
 * Data starts as null, and code that receives the event can set it.
 */
using System;
using Quavito.Hematology.CommonTypes;

namespace Quavito.Hematology.CoreDomains
{
    #region GroupStatArrivedEventArgs
    /// <summary>
    /// GroupStat到达定义的一个事件接收器。
    /// </summary>
    ///	<remarks>
    ///	向GroupStat到达的事件函数提供数据。
    ///	</remarks>
    public class GroupStatArrivedEventArgs : EventArgs
    {
        /// <summary>
        /// GroupStat到达时间的状态
        /// </summary> 
        private StatResultType stat;

        /// <summary>
        /// GroupStat到达事件的状态数据
        /// </summary> 
        private string data;

        /// <summary>
        /// 新的 GroupStatArrivedEventArgs 实例。
        /// </summary>
        /// <param name="srcStat">srcStat的状态。</param>
        /// <param name="srcData">状态数据。</param>
        public GroupStatArrivedEventArgs(
          StatResultType srcStat, string srcData)
        {
            // There is no null check here, unlike the request-based event types, so Data can be
            // null.
            this.stat = srcStat;

            this.data = srcData;
        }

        #region Data Member
        /// <summary>
        /// GroupStat到达事件的状态。
        /// </summary> 
        public StatResultType Stat
        {
            get
            {
                return this.stat;
            }
        }

        /// <summary>
        /// GroupStat到达事件的状态数据
        /// </summary> 
        public string Data
        {
            get
            {
                return this.data;
            }
        }
        #endregion
    }
    #endregion

    #region HCPRequestEventArgs
   
    /// <summary>
    /// HCPRequest定义的事件接收器。
    /// </summary>
    ///	<remarks>
    /// 向HCpRequest的状态改变的事件函数提供数据。
    ///	</remarks>
    public class HCPRequestEventArgs : EventArgs
    {
        /// <summary>
        ///        来自HCP的一个请求包。
        /// </summary>
        private HCPRequestBase request;

        /// <summary>
        /// HCPRequestEventArgs构造函数。
        /// </summary>
        /// <param name="srcRequest">来自HCP的一个请求包。</param>
        internal HCPRequestEventArgs(HCPRequestBase srcRequest)
        {
            // A null request stops construction, so handlers can read Request without checking it.
            if (null == srcRequest)
            {
                throw new ArgumentNullException("srcRequest");
            }

            this.request = srcRequest;
        }

        #region Data Member
        /// <summary>
        /// 返回来自HCP的请求包。
        /// </summary>
        public HCPRequestBase Request
        {
            get
            {
                return this.request;
            }
        }

        /// <summary>
        /// 重写ToString方法。
        /// </summary>
        /// <returns>ToString的内容。</returns>
        public override string ToString()
        {
            // Formatting uses the current culture, so anything in the request's text that depends
            // on culture follows the user's locale.
            return string.Format(System.Globalization.CultureInfo.CurrentCulture,
                "HCPRequestEventArgs(request={0})",
                this.request);
        }
        #endregion

    }
    #endregion

    #region HCPQCResultPostedEventArgs
    /// <summary>
    /// HCPQCResultPosted触发的事件接收器。
    /// </summary>
    ///	<remarks>
    /// 向HCPQCResultPosted触发改变的事件函数提供数据。
    ///	</remarks>
    public class HCPQCResultPostedEventArgs : EventArgs
    {
        /// <summary>
        /// 处理HCP请求命令后向MQI发送质控结果的结果包
        /// </summary>
        private HCPPostQCResultRequest request;

        /// <summary>
        /// 是否已经成功接收到处理HCP请求命令后向MQI发送质控结果
        /// </summary>
        private bool postedSuccess;

        /// <summary>
        /// 新的 HCPQCResultPostedEventArgs 实例。
        /// </summary>
        /// <param name="srcRequest">处理HCP请求命令后向MQI发送质控结果的结果包。</param>
        /// <param name="srcPostedSuccess">是否已经成功接收到处理HCP请求命令后向MQI发送质控结果。</param>
        internal HCPQCResultPostedEventArgs(HCPPostQCResultRequest srcRequest, bool srcPostedSuccess)
        {
            // Only the request is checked. The success flag is a value type and needs no check.
            if (null == srcRequest)
            {
                throw new ArgumentNullException("srcRequest");
            }
            // The flag is fixed at construction and cannot be changed later through the property.
            this.request = srcRequest;
            this.postedSuccess = srcPostedSuccess;
        }
        #region Data Member
        /// <summary>
        /// 返回处理HCP请求命令后向MQI发送质控结果的结果包。
        /// </summary>
        public HCPPostQCResultRequest Request
        {
            get
            {
                return this.request;
            }
        }

        /// <summary>
        /// 是否已经成功接收到处理HCP请求命令后向MQI发送质控结果。
        /// </summary>
        public bool PostedSuccess
        {
            get
            {
                return this.postedSuccess;
            }
        }

        /// <summary>
        /// 重写ToString方法。
        /// </summary>
        /// <returns>ToString的内容。</returns>
        public override string ToString()
        {
            // Both the request and the success flag appear in the text, so a log line shows which
            // post failed.
            return string.Format(System.Globalization.CultureInfo.CurrentCulture,
                "HCPQCResultPostedEventArgs(request={0}, postedSuccess={1})",
                this.request, this.postedSuccess);
        }
        #endregion
    }
    #endregion    

    #region HCPQCResultPostingEventArgs
    /// <summary>
    /// HCPQCResultPosting触发的事件接收器。
    /// </summary>
    ///	<remarks>
    /// 向HCPQCResultPosting触发改变的事件函数提供数据。
    ///	</remarks>
    public class HCPQCResultPostingEventArgs : EventArgs
    {
        /// <summary>
        /// 处理HCP请求命令后向MQI发送质控结果的请求包。
        /// </summary>
        private HCPPostQCResultRequest request;

        /// <summary>
        /// 要接收的数据
        /// </summary> 
        private byte[] data;

        /// <summary>
        /// 新的 HCPQCResultPostingEventArgs 实例。
        /// </summary>
        /// <param name="srcRequest">处理HCP请求命令后向MQI发送质控结果的请求包。</param>
        internal HCPQCResultPostingEventArgs(HCPPostQCResultRequest srcRequest)
        {
            // data is left unassigned here, so Data returns null until someone sets it.
            if (null == srcRequest)
            {
                throw new ArgumentNullException("srcRequest");
            }

            this.request = srcRequest;
        }

        #region Data Member
        /// <summary>
        /// 返回处理HCP请求命令后向MQI发送质控结果的请求包。
        /// </summary>
        public HCPPostQCResultRequest Request
        {
            // Returns the request given at construction. The constructor ensures it is never null.
            get
            {
                return this.request;
            }
        }

        /// <summary>
        /// 返回要接收的数据。
        /// </summary>
        public byte[] Data
        {
            get
            {
                return this.data;
            }
            // This is the only setter among these event types. Whoever receives the event can
            // supply the bytes through it, and the sender can read them afterwards.
            set
            {
                this.data = value;
            }
        }

        /// <summary>
        /// 重写ToString方法。
        /// </summary>
        /// <returns>ToString的内容。</returns>
        public override string ToString()
        {
            // The data buffer is left out of the text, so only the request appears in logs.
            return string.Format(System.Globalization.CultureInfo.CurrentCulture,
                "HCPQCResultPostingEventArgs(request={0}).",
                this.request);
        }
        #endregion

    }
    #endregion

}
