/*
 * Moves HemaLisMessage data between a receive cache and files, with framing handled by a
 * byte-level state machine. Incoming bytes are scanned for start byte 0x0B, payload is collected
 * until 0x1C, and 0x0D must follow. parseState keeps the progress across calls, so a frame split
 * over several reads resumes where it stopped. Write stores a message's bytes without the frame,
 * via an in-memory buffer and a temporary .back file moved into place. Read wraps the file bytes
 * in the frame again, runs the same parser and builds a message from the payload, and both report
 * through LastErrorCode.
 */
using Quavito.Hematology.Utility;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Runtime.ExceptionServices;

namespace Quavito.Hematology.LisServicePlatform
{
    /// <summary>
    /// 此类不支持跨线程使用。
    /// </summary>
    public class HemaProtocolController : ProtocolController
    {
        /// <summary>
        /// HL7解析状态。
        /// </summary>
        protected enum HemaParseState
        {
            /// <summary>
            /// 搜索文件头。
            /// </summary>
            Idle = 0,

            /// <summary>
            /// 已搜索到文件头，搜索结尾。
            /// </summary>
            Ready = 1,

            /// <summary>
            /// 已搜索到数据结尾1，搜索结尾2。
            /// </summary>
            End1 = 2,

            /// <summary>
            /// 已搜索到数据结尾。
            /// </summary>
            EndCR = 3,
        }

        /// <summary>
        /// 变量parseState。
        /// </summary>
        protected HemaParseState parseState;

        /// <summary>
        /// 构造函数，初始化 parseState为Idle。
        /// </summary>
        public HemaProtocolController(ILisStream stream)
            : base(stream)
        {
            if (stream == null)
            {
                throw new ArgumentNullException("stream");
            }

            this.parseState = HemaParseState.Idle;

            // Set on every controller at construction. New adds the write timeout and the
            // environment's timeout and acknowledgement flag.
            stream.NoDelay = false;
        }

        /// <summary>
        /// 一些公共配置。
        /// </summary>
        public static IProtocolController New(LisEnvironment enir, ILisStream stream)
        {
            if (null == enir)
            {
                throw new ArgumentNullException("enir");
            }

            if (stream == null)
            {
                throw new ArgumentNullException("stream");
            }

            IProtocolController controller = new HemaProtocolController(stream);
            // Unlike TimeOut and CanAck, the write timeout is a constant rather than a value from
            // the environment.
            stream.WriteTimeOut = 15000;

            controller.TimeOut = enir.Timeout;
            controller.CanAck = enir.CanAck;

            return controller;
        }

        /// <summary>
        /// 创建空的LisMessage。
        /// </summary>
        /// <returns>LisMessage。</returns>
        public override LisMessage CreateEmptyMsg()
        {
            return new HemaLisMessage(this.internalLogger);
        }

        /// <summary>
        /// 写LisMessage到磁盘。
        /// </summary>
        /// <param name="msg">LisMessage。</param>
        /// <param name="fullFilePath">磁盘路径。</param>
        public override void Write(LisMessage msg, string fullFilePath)
        {
            // LastErrorCode starts at Success on each call, and the loop below relies on that to
            // detect a null array.
            this.LastErrorCode = LisErrorCode.Success;

            Stopwatch sw = new Stopwatch();

            if (msg == null)
            {
                LisRecorder.RecordInfo(this.internalLogger, "Write:input is null");
                this.LastErrorCode = LisErrorCode.EmptyContent;
                return;
            }

            IList<byte[]> list = msg.ToByteArrays();
            if (list == null)
            {
                LisRecorder.RecordInfo(this.internalLogger, "Write:input is null");
                this.LastErrorCode = LisErrorCode.EmptyContent;
                return;
            }

            // An existing target is never overwritten; the call stops with FileExist before
            // anything is written.
            if (File.Exists(fullFilePath))
            {
                LisRecorder.RecordInfo(this.internalLogger, "Write:File exist");
                this.LastErrorCode = LisErrorCode.FileExist;
                return;
            }

            try
            {
                sw.Start();

                //先写到内存，再移动
                using (MemoryStream fileStream = new MemoryStream())
                {
                    // All arrays are copied into memory first, so a null entry ends the call
                    // before any file is created. The error check runs before RecordWriteData,
                    // which would otherwise dereference that null array.
                    foreach (var item in list)
                    {
                        if (item != null)
                        {
                            fileStream.Write(item, 0, item.Length);
                        }
                        else
                        {
                            this.LastErrorCode = LisErrorCode.EmptyContent;
                        }

                        if (this.LastErrorCode == LisErrorCode.Success)
                        {
                            LisRecorder.RecordWriteData(this.internalLogger, item, 0, item.Length);
                        }
                        else
                        {
                            LisRecorder.RecordInfo(this.internalLogger, "Write 'Content', error code is {0}.", this.LastErrorCode);
                            return;
                        }
                    }

                    //写到临时文件 再移动
                    string tmpFilePath = string.Format("{0}.back", fullFilePath);

                    // Writing left the memory stream positioned at its end; without rewinding,
                    // CopyTo would copy nothing and an empty file would be moved into place.
                    fileStream.Seek(0, SeekOrigin.Begin);
                    // FileMode.Create replaces a leftover .back file from an earlier attempt, and
                    // the target name is only used by the final Move.
                    using (FileStream tmpFileStream = new FileStream(tmpFilePath, FileMode.Create, FileAccess.ReadWrite, FileShare.None))
                    {
                        fileStream.CopyTo(tmpFileStream);
                    }

                    FileSystemOperator.SetFileEveryoneFullCtrl(tmpFilePath);
                    FileSystemOperator.Move(tmpFilePath, fullFilePath);
                }
            }
            catch (Exception e)
            {
                LisRecorder.RecordInfo(this.internalLogger, e);
                this.LastErrorCode = LisErrorCode.FileWriteError;

                // Other exceptions are absorbed after logging, leaving FileWriteError for the
                // caller. Those that IsCritialException flags are rethrown with their stack trace.
                if (ExceptionHelper.IsCritialException(e))
                {
                    throw;
                }
            }
            finally
            {
                sw.Stop();
                LisRecorder.RecordInfo(this.internalLogger, "Write sw is {0}", sw.ElapsedMilliseconds);
            }
        }

        /// <summary>
        /// 从磁盘读LisMessage。
        /// </summary>
        /// <param name="fullFilePath">磁盘路径。</param>
        /// <returns>读取失败返回null。</returns>
        public override LisMessage Read(string fullFilePath)
        {
            this.LastErrorCode = LisErrorCode.Success;
            // Resetting is required because OnParseCache returns true at once while the state is
            // still EndCR from an earlier message.
            this.parseState = HemaParseState.Idle;

            Stopwatch sw = new Stopwatch();

            //检验文件的有效性
            if (!File.Exists(fullFilePath))
            {
                LisRecorder.RecordInfo(this.internalLogger, "Read:File not exist");
                this.LastErrorCode = LisErrorCode.FileNotExist;
                return null;
            }

            try
            {
                sw.Start();

                //缓存文件
                byte[] suspendedbuffer = File.ReadAllBytes(fullFilePath);

                //还原缓冲流
                this.ReceiveCache.Discard();
                // The cache was just emptied, dropping any pending received bytes. The file holds
                // the bare payload Write produced, so it is wrapped as 0x0B, file bytes, 0x1C,
                // 0x0D to pass through the same parser.
                this.ReceiveCache.ReadFromBuffer(new byte[] { 0x0B }, 0, 1);
                this.ReceiveCache.ReadFromBuffer(suspendedbuffer, 0, suspendedbuffer.Length);
                this.ReceiveCache.ReadFromBuffer(new byte[] { 0x1C }, 0, 1);
                this.ReceiveCache.ReadFromBuffer(new byte[] { 0x0D }, 0, 1);

                // A 0x0B inside the file restarts collection, so only bytes after the last such
                // byte are kept; false means no complete frame was found.
                if (!OnParseCache())
                {
                    this.LastErrorCode = LisErrorCode.ObjectToMessage;
                    return null;
                }

                //复制缓冲区
                var message = this.CreateEmptyMsg() as HemaLisMessage;
                // Each collected entry is enumerated as a List<byte> and copied into a new array,
                // the form ToMessage accepts.
                var msgList = new List<byte[]>(this.LastMsgContent.Count);
                foreach (List<byte> list in this.LastMsgContent)
                {
                    byte[] newBA = new byte[list.Count];
                    list.CopyTo(newBA, 0);
                    msgList.Add(newBA);
                }

                if (!message.ToMessage(msgList))
                {
                    LisRecorder.RecordInfo(this.internalLogger, "Read message content is invalid");
                    this.LastErrorCode = LisErrorCode.ObjectToMessage;
                    return null;
                }

                return message;
            }
            catch (Exception e)
            {
                LisRecorder.RecordInfo(this.internalLogger, e);
                this.LastErrorCode = LisErrorCode.FileReadError;

                if (ExceptionHelper.IsCritialException(e))
                {
                    throw;
                }
                return null;
            }
            finally
            {
                // Reset on every exit, success included, so the next parse starts by searching for
                // a start byte in an empty cache.
                this.parseState = HemaParseState.Idle;
                this.ReceiveCache.Discard();

                sw.Stop();
                LisRecorder.RecordInfo(this.internalLogger, "Read sw is {0}", sw.ElapsedMilliseconds);
            }
        }

        /// <summary>
        /// 解析缓存区。
        /// </summary>
        protected bool OnParseCache()
        {
            // A completed frame stays reported until parseState is reset.
            if (this.parseState == HemaParseState.EndCR)
            {
                return true;
            }

            // Returns true as soon as a frame completes, leaving later bytes in the cache. If the
            // cache runs out first, it returns false and keeps parseState, so the next call
            // continues the same frame.
            while (!this.ReceiveCache.IsEof)
            {
                switch (this.parseState)
                {
                    case HemaParseState.Idle:
                        this.HandleWaitStart();
                        break;
                    case HemaParseState.Ready:
                        this.HandleWaitEnd1();
                        break;
                    case HemaParseState.End1:
                        this.HandleWaitEndCR();
                        break;
                    default:
                        break;
                }

                //接收完一个消息
                if (this.parseState == HemaParseState.EndCR)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// 查找消息起始符(0x0B)。
        /// </summary>
        private void HandleWaitStart()
        {
            while (!this.ReceiveCache.IsEof)
            {
                byte value = this.ReceiveCache.ReadByte();

                //消息头
                if (value == 0x0B)
                {
                    //准备接受数据
                    this.LastMsgContent.Clear();
                    // Bytes before 0x0B are discarded. The list is cleared and given one fresh
                    // entry, which HandleWaitEnd1 fills.
                    this.LastMsgContent.Add(new ByteCollection());
                    this.parseState = HemaParseState.Ready;
                    return;
                }
            }
        }

        /// <summary>
        /// 查找第一个结束符(0x1C)。
        /// </summary>
        private void HandleWaitEnd1()
        {
            // Appends to the last entry. A second 0x0B restarts the frame and drops the partial
            // payload, and 0x1C itself is not stored. Example: 0x0B A B 0x0B C 0x1C leaves only C.
            var content = this.LastMsgContent[this.LastMsgContent.Count - 1];
            while (!this.ReceiveCache.IsEof)
            {
                byte value = this.ReceiveCache.ReadByte();

                if (value == 0x0B)
                {
                    //异常：重新检查消息头
                    this.LastMsgContent.Clear();
                    this.LastMsgContent.Add(new ByteCollection());
                    this.parseState = HemaParseState.Ready;
                    return;
                }
                else if (value == 0x1C)
                {
                    //收到第一个数据结束标志
                    this.parseState = HemaParseState.End1;
                    return;
                }
                else
                {
                    content.Add(value);
                }
            }
        }

        /// <summary>
        /// 查找第二个结束符(0x0D)。
        /// </summary>
        private void HandleWaitEndCR()
        {
            // Exactly one byte is examined; an empty cache leaves End1 in place, so the check runs
            // when more bytes arrive.
            if (this.ReceiveCache.IsEof)
            {
                return;
            }

            byte value = this.ReceiveCache.ReadByte();

            //收到完整后续信息---正常退出
            if (value == 0x0D)
            {
                //收到最后一个数据结束标志---消息结束
                this.parseState = HemaParseState.EndCR;
                return;
            }
            else if (value == 0x0B)
            {
                //重复发消息---异常
                this.LastMsgContent.Clear();
                this.LastMsgContent.Add(new ByteCollection());
                this.parseState = HemaParseState.Ready;
                return;
            }

            //没有发送完整
            this.LastMsgContent.Clear();
            // Any other byte after 0x1C invalidates the frame: with its content cleared, the state
            // returns to Idle and HandleWaitStart discards bytes until the next 0x0B.
            this.parseState = HemaParseState.Idle;
        }
    }
}
