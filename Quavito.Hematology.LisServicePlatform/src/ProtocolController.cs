/*
 * Base controller for the LIS protocols. It holds the ILisStream, a receive buffer, the frames of
 * the message being received, the last error code and a cancel flag. Send and WaitMessage define
 * the public flow and call virtual hooks (OnSend, OnWaitMessage, OnGetLastMsg, OnWaitAck,
 * OnSenAck) that each protocol overrides; the base hooks do nothing. New picks the concrete
 * controller from a LisEnvironment and copies its settings.
 */
using System;
using Quavito.Hematology.LisServicePlatform;
using Quavito.Hematology.Utility;

namespace Quavito.Hematology.LisServicePlatform
{
    /// <summary>
    /// 通信协议控制器
    /// </summary>
    public class ProtocolController : LisDebugableObject, IProtocolController
    {
        /// <summary>
        /// 构造一个新的对象(不可直接使用)
        /// </summary>
        /// <param name="lisstream">请求通信的字节载体</param>
        protected ProtocolController(ILisStream lisstream)
            : base(lisstream == null ? null : lisstream.Logger)
        {
            // The base call reads lisstream.Logger only when the stream is not null, so a null
            // stream reaches this check and throws ArgumentNullException.
            if (lisstream == null)
                throw new System.ArgumentNullException("lisstream");

            lastMsgContent = new BytesList();
            // The receive buffer gets 10485760 (10 × 1024 × 1024) as its size argument.
            // AstmProtocolController reports a failed read into a full buffer as NotEnoughCache.
            receiveCache = new CacheBuffer(10485760);

            stream = lisstream;
            LastErrorCode = LisErrorCode.Success;
        }

        /// <summary>
        /// 字节载体
        /// </summary>
        public ILisStream Stream
        {
            get { return stream; }
        }

        /// <summary>
        /// 超时长度
        /// </summary>
        public int TimeOut
        {
            get { return mtimeout; }
            set { mtimeout = value; }
        }

        /// <summary>
        /// 应用级确认
        /// </summary>
        public virtual bool CanAck
        {
            get
            {
                return canAck;
            }
            set
            {
                canAck = value;
            }
        }

        /// <summary>
        /// 协议控制器的错误码
        /// </summary>
        public LisErrorCode LastErrorCode
        {
            get;
            // Only the controller hierarchy writes the code; callers read it after each Send or
            // WaitMessage to learn the outcome.
            protected set;
        }

        /// <summary>
        /// 是否被取消
        /// </summary>
        protected bool Canceling
        {
            get { return canceling; }
        }

        /// <summary>
        /// 所使用的接收缓冲区
        /// </summary>
        protected CacheBuffer ReceiveCache
        {
            get { return receiveCache; }
        }

        /// <summary>
        /// 最近一次接收到的消息Body
        /// </summary>
        protected BytesList LastMsgContent
        {
            get { return lastMsgContent; }
        }

        /// <summary>
        /// 通过环境取得协议控制器
        /// </summary>
        /// <param name="enir">指定的环境</param>
        /// <param name="stream">请求通信的载体</param>
        /// <returns>通信协议</returns>
        public static IProtocolController New(LisEnvironment enir, ILisStream stream) 
        {
            if (null == enir)
                throw new System.ArgumentNullException("enir");
            if (stream == null)
                throw new System.ArgumentNullException("stream");

            IProtocolController result = null;
            // The concrete class follows enir.Protocol. Any other value is logged to the stream's
            // logger and throws InvalidOperationException.
            if (LisProtocol.HL7 == enir.Protocol)
                result = new HL7ProtocolController(stream);
            else if (LisProtocol.Astm == enir.Protocol)
                result = new AstmProtocolController(stream);
            else if (LisProtocol.Brief == enir.Protocol)
                result = new BriefProtocolController(stream);
            else
            {
                LisRecorder.RecordInfo(stream.Logger,
                    "not support the controller of protocol={0}!", enir.Protocol);
                throw new System.InvalidOperationException();
            }

            

            if (null != result)
            {
                // Every controller made here gets a 15000 write timeout on its stream. CanAck goes
                // through the virtual setter, so a controller can refuse the value, as
                // AstmProtocolController does for true.
                stream.WriteTimeOut = 15000;
                result.TimeOut = enir.Timeout;
                result.CanAck = enir.CanAck;
            }

            return result;
        }

        /// <summary>
        /// 新建一个具体的消息
        /// </summary>
        /// <returns>具体的协议</returns>
        public virtual LisMessage CreateEmptyMsg()
        {
            return null;
        }
        
        /// <summary>
        /// 输出一个消息到文件(向PC Server发送消息)
        /// </summary>
        /// <param name="msg">请求输出的消息</param>
        /// <param name="fullFilePath">请求输出的完全路径</param>
        public virtual void Write(LisMessage msg, string fullFilePath) 
        {
        }

        /// <summary>
        /// 解析一个文件内容到消息(从PC Server接收消息)
        /// </summary>
        /// <param name="fullFilePath">请求解析的文件完全路径</param>
        /// <returns>返回内容</returns>
        public virtual LisMessage Read(string fullFilePath) 
        {
            return null; 
        }

        /// <summary>
        /// 发送一个消息并带应用级确认
        /// </summary>
        /// <param name="msg">请求发送的消息</param>
        public void Send(LisMessage msg)
        {
            // Reset first so that, after Send returns, the code describes this call only.
            LastErrorCode = LisErrorCode.Success;

            if (msg == null)
            {
                LisRecorder.RecordInfo(internalLogger, "Send:msg is null");
                this.LastErrorCode = LisErrorCode.EmptyContent;
                return;
            }
            System.Collections.Generic.IList<byte[]> content = msg.ToByteArrays();
            if (content != null)
                OnSend(content);
            else
            {               
               LisRecorder.RecordInfo(internalLogger, "Send:msg.ToByteArrays is null");
               this.LastErrorCode = LisErrorCode.EmptyContent;               
            }
            
            if (LisErrorCode.Success != this.LastErrorCode)
                return;

            // Cancellation noticed after a successful OnSend still reports UserAborted.
            if (this.Canceling)
            {
                LastErrorCode = LisErrorCode.UserAborted;
                return;
            }

            // The application-level acknowledgement is awaited only when CanAck is on, and its
            // returned message is not used.
            if (this.CanAck && (LisErrorCode.Success == this.LastErrorCode))
            {                
                this.OnWaitAck(msg);
            }
        }

        /// <summary>
        /// 得到发送或者获取的消息
        /// </summary>
        /// <param name="timeout">超时时限，单位为毫秒</param>
        /// <returns>具体的消息类型</returns>
        public LisMessage WaitMessage(int timeout)
        {
            LastErrorCode = LisErrorCode.Success;
            LisMessage dstAck = null;

            // timeout is in milliseconds measured with Environment.TickCount. A negative timeout
            // never expires, so only Cancel or an error ends the loop.
            int stime = Environment.TickCount;
            while (!this.Canceling)
            {
                bool pre = OnWaitMessage();
                // false with Success means no complete message yet and polling continues; false
                // with an error code ends the wait at once.
                if ((!pre) && (LisErrorCode.Success != this.LastErrorCode))
                {
                    return dstAck;
                }

                if (pre)
                {
                    LisRecorder.RecordInfo(internalLogger, "receive a message content.");
                    dstAck = OnGetLastMsg();
                    // A completed message that cannot be built gives null here, and the loop keeps
                    // waiting for the next one.
                    if (dstAck != null)
                    {
                        LisRecorder.RecordInfo(internalLogger, "the message ID is {0}, type is {1}.", dstAck.MsgId, dstAck.MsgType);
                        if (this.CanAck)
                            OnSenAck(dstAck);
                        return dstAck;
                    }
                }
                if (timeout >= 0 && Math.Abs(Environment.TickCount - stime) > timeout)
                {
                    LastErrorCode = LisErrorCode.TimeOutError;
                    return null;
                }
            }
            LastErrorCode = LisErrorCode.UserAborted;
            return null;
        }

        /// <summary>
        /// 取消
        /// </summary>
        public void Cancel()
        {
            // canceling is private and only ever set to true here, so after Cancel every later
            // WaitMessage returns null at once with UserAborted.
            this.canceling = true;
        }

        /// <summary>
        /// 得到最近一次的消息
        /// </summary>
        /// <returns>具体的消息类型</returns>
        protected virtual LisMessage OnGetLastMsg()
        {
            return null;
        }

        /// <summary>
        /// 发送一个消息
        /// </summary>
        /// <param name="content">待发送的消息内容</param>
        protected virtual void OnSend(System.Collections.Generic.IList<byte[]> content)
        {
            return;
        }

        /// <summary>
        /// 向LIS系统发送一个ACK消息
        /// </summary>
        /// <param name="msg">消息</param>
        protected virtual void OnSenAck(LisMessage msg)
        {
            //不返回，不处理
        }

        /// <summary>
        /// 等待应用级确认
        /// </summary>
        /// <param name="srcmsg">确认消息</param>
        /// <returns>确定消息</returns>
        protected virtual LisMessage OnWaitAck(LisMessage srcmsg)
        {
            if (srcmsg == null)
                LisRecorder.RecordInfo(internalLogger, "OnWaitAck.srcmsg is null");
            //不返回，不处理
            return null;
        }

        /// <summary>
        /// 等待报文消息
        /// </summary>
        /// <returns>获取状态</returns>
        protected virtual bool OnWaitMessage()
        {
            // The base never reports a message, so WaitMessage on a plain ProtocolController only
            // ends by timeout or Cancel.
            return false;
        }

        /// <summary>
        /// 在成功得到一个消息通告事件出来，虚函数
        /// </summary>
        /// <param name="msg">得到的消息</param>
        /// <param name="rawMessage">报文</param>
        protected virtual void OnGotLastMessageOK(LisMessage msg, BytesList rawMessage)
        {
            //缺省不作任何动作
        }

        /// <summary>
        /// 超时值
        /// </summary>
        private int mtimeout;

        /// <summary>
        /// 是否可以进行应用级确认
        /// </summary>
        private bool canAck;

        /// <summary>
        /// 是否已经取消
        /// </summary>
        private bool canceling;
                
        /// <summary>
        /// 字节缓冲区
        /// </summary>
        private ILisStream stream;

        /// <summary>
        /// 接收缓冲区
        /// </summary>
        private CacheBuffer receiveCache;

        /// <summary>
        /// 最近一次接收到的消息Content
        /// </summary>
        private BytesList lastMsgContent;
    }
}
