/*
 * Sends and receives HL7 messages wrapped in a byte frame: a start byte, the message bytes, then
 * an end byte followed by a carriage return. OnSend and Write add this framing around a message's
 * byte chunks, one to the stream and one to a file. On the receive side, bytes land in the
 * inherited ReceiveCache, and OnParseCache runs a state machine that collects one frame into
 * LastMsgContent. OnGetLastMsg then turns that content into a message and clears it. parseState is
 * kept between calls so that a frame split across several reads is resumed. OnWaitAck and OnSenAck
 * build on this to wait for an acknowledgement or send one, and only for event messages.
 */
namespace Quavito.Hematology.LisServicePlatform
{
    using System.IO;
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using Quavito.Hematology.Utility;
    public class HL7ProtocolController : ProtocolController
    {
        /// <summary>
        /// Tracks progress through the current frame across calls. Code that starts a fresh receive
        /// resets it to Idle together with clearing LastMsgContent.
        /// </summary>
        private HL7ParseState parseState;
        /// <summary>
        /// The null check runs after the base constructor has already been given the stream.
        /// </summary>
        public HL7ProtocolController(ILisStream stream)
            : base(stream)
        {
            if(stream == null)
            {
                throw new ArgumentNullException("stream");
            }
            this.parseState = HL7ParseState.Idle;
            stream.NoDelay = false;
        }

        public override LisMessage CreateEmptyMsg()
        {
            return new LisHL7Message(internalLogger);
        }

        /// <summary>
        /// Writes the message's byte chunks to a new file inside the same framing that OnSend uses.
        /// The outcome is reported through LastErrorCode rather than by throwing any of the caught
        /// file exceptions.
        /// </summary>
        public override void Write(LisMessage msg, string fullFilePath)
        {
            this.LastErrorCode = LisErrorCode.Success;
            Stopwatch sw = new Stopwatch();
            if(msg == null)
            {
                LisRecorder.RecordInfo(internalLogger, "Write:input is null");
                this.LastErrorCode = LisErrorCode.EmptyContent;
                return;
            }
            IList<byte[]> allbytes = msg.ToByteArrays();
            if(allbytes == null)
            {
                LisRecorder.RecordInfo(internalLogger, "Write:input is null");
                this.LastErrorCode = LisErrorCode.EmptyContent;
                return;
            }
            // An existing file is refused here with FileExist. FileMode.Create below is therefore
            // only ever reached for a path that did not exist at this check.
            if(System.IO.File.Exists(fullFilePath))
            {
                LisRecorder.RecordInfo(internalLogger, "Write:File exist");
                this.LastErrorCode = LisErrorCode.FileExist;
                return;
            }
            try
            {
                sw.Start();
                using(FileStream fs = new FileStream(fullFilePath, FileMode.Create, FileAccess.ReadWrite, FileShare.None))
                {
                    // One array is reused. Here only its first byte, the start byte, is written.
                    // Later bytes[0] becomes the end byte and both bytes are written, producing
                    // end byte plus carriage return.
                    byte[] bytes = { HL7KeyWord.FrmCtrlSB, HL7KeyWord.FrmCtrlCR };
                    fs.Write(bytes, 0, 1);
                    internalLogger.Append(bytes, 0, 1);
                    LisRecorder.RecordWriteData(internalLogger, bytes, 0, 1);
                    foreach(byte[] bin in allbytes)
                    {
                        if(bin != null)
                        {
                            fs.Write(bin, 0, bin.Length);
                            internalLogger.Append(bin, 0, bin.Length);
                        }
                        else
                        {
                            // A null chunk stops the write with EmptyContent. The bytes already
                            // written stay in the file, because the using block still closes the
                            // stream.
                            this.LastErrorCode = LisErrorCode.EmptyContent;
                        }

                        if(this.LastErrorCode == LisErrorCode.Success)
                        {
                            LisRecorder.RecordWriteData(internalLogger, bin, 0, bin.Length);
                        }
                        else
                        {
                            LisRecorder.RecordInfo(internalLogger, "Write 'Content', error code is {0}.", this.LastErrorCode);
                            return;
                        }
                    }

                    bytes[0] = HL7KeyWord.FrmCtrlEB;
                    fs.Write(bytes, 0, 2);
                    internalLogger.Append(bytes, 0, 2);
                    internalLogger.Append(string.Format("{0} Finish Write Data", DateTimeHelper.Now.ToString("yyyy-MM-dd HH:mm:ss.fff")));
                    fs.Flush();
                    LisRecorder.RecordWriteData(internalLogger, bytes, 0, bytes.Length);
                }
                // Runs only after the using block has closed the file, and only when no exception
                // occurred.
                FileSystemOperator.SetFileEveryoneFullCtrl(fullFilePath);

            }
            catch(ArgumentOutOfRangeException exp)
            {
                // The more specific exceptions must be caught before IOException and
                // ArgumentException, which they derive from. C# rejects a derived catch placed
                // after its base, so this order has to be kept.
                LisRecorder.RecordInfo(internalLogger, exp);
                this.LastErrorCode = LisErrorCode.FileWriteError;
            }
            catch(PathTooLongException exp)
            {
                LisRecorder.RecordInfo(internalLogger, exp);
                this.LastErrorCode = LisErrorCode.FileWriteError;
            }
            catch(UnauthorizedAccessException exp)
            {
                LisRecorder.RecordInfo(internalLogger, exp);
                this.LastErrorCode = LisErrorCode.FileWriteError;
            }
            catch(DirectoryNotFoundException exp)
            {
                LisRecorder.RecordInfo(internalLogger, exp);
                this.LastErrorCode = LisErrorCode.FileWriteError;
            }
            catch(System.Security.SecurityException exp)
            {
                LisRecorder.RecordInfo(internalLogger, exp);
                this.LastErrorCode = LisErrorCode.FileWriteError;
            }
            catch(IOException exp)
            {
                LisRecorder.RecordInfo(internalLogger, exp);
                this.LastErrorCode = LisErrorCode.FileWriteError;
            }
            catch(ArgumentException exp)
            {
                LisRecorder.RecordInfo(internalLogger, exp);
                this.LastErrorCode = LisErrorCode.FileWriteError;
            }
            catch(NotSupportedException exp)
            {
                LisRecorder.RecordInfo(internalLogger, exp);
                this.LastErrorCode = LisErrorCode.FileWriteError;
            }
            catch(ObjectDisposedException exp)
            {
                LisRecorder.RecordInfo(internalLogger, exp);
                this.LastErrorCode = LisErrorCode.FileWriteError;
            }
            finally
            {
                sw.Stop();
                LisRecorder.RecordInfo(internalLogger, "Write sw is {0}", sw.ElapsedMilliseconds);
            }
        }

        /// <summary>
        /// Loads a whole file into the receive cache and parses it with the same state machine as
        /// stream input. Only the first complete frame found is converted; any bytes after it are
        /// discarded in finally.
        /// </summary>
        public override LisMessage Read(string fullFilePath)
        {
            this.LastErrorCode = LisErrorCode.Success;
            this.parseState = HL7ParseState.Idle;
            Stopwatch sw = new Stopwatch();
            if(!System.IO.File.Exists(fullFilePath))
            {
                LisRecorder.RecordInfo(internalLogger, "Read:File not exist");
                this.LastErrorCode = LisErrorCode.FileNotExist;
                return null;
            }
            try
            {
                sw.Start();
                byte[] rawdata = File.ReadAllBytes(fullFilePath);
                // Emptying the cache first keeps leftover stream bytes from being parsed together
                // with the file's bytes.
                this.ReceiveCache.Discard();
                this.ReceiveCache.ReadFromBuffer(rawdata, 0, rawdata.Length);
                if(this.OnParseCache())
                {
                    LisHL7Message hl7msg = this.CreateEmptyMsg() as LisHL7Message;
                    List<byte[]> resultbuf = new List<byte[]>(this.LastMsgContent.Count);
                    foreach(List<byte> bytes in this.LastMsgContent)
                    {
                        byte[] buff = new byte[bytes.Count];
                        bytes.CopyTo(buff, 0);
                        resultbuf.Add(buff);
                    }
                    if(hl7msg.ToMessage(resultbuf))
                    {
                        return hl7msg;
                    }
                    else
                    {
                        LisRecorder.RecordInfo(internalLogger, "Read message content is invalid");
                        this.LastErrorCode = LisErrorCode.ObjectToMessage;
                        return null;
                    }
                }
                else
                {
                    this.LastErrorCode = LisErrorCode.ObjectToMessage;
                    return null;
                }
            }
            catch(ArgumentOutOfRangeException exp)
            {
                LisRecorder.RecordInfo(internalLogger, exp);
                this.LastErrorCode = LisErrorCode.FileReadError;
                return null;
            }
            catch(PathTooLongException exp)
            {
                LisRecorder.RecordInfo(internalLogger, exp);
                this.LastErrorCode = LisErrorCode.FileReadError;
                return null;
            }
            catch(UnauthorizedAccessException exp)
            {
                LisRecorder.RecordInfo(internalLogger, exp);
                this.LastErrorCode = LisErrorCode.FileReadError;
                return null;
            }
            catch(DirectoryNotFoundException exp)
            {
                LisRecorder.RecordInfo(internalLogger, exp);
                this.LastErrorCode = LisErrorCode.FileReadError;
                return null;
            }
            catch(System.Security.SecurityException exp)
            {
                LisRecorder.RecordInfo(internalLogger, exp);
                this.LastErrorCode = LisErrorCode.FileReadError;
                return null;
            }
            catch(IOException exp)
            {
                LisRecorder.RecordInfo(internalLogger, exp);
                this.LastErrorCode = LisErrorCode.FileReadError;
                return null;
            }
            catch(ArgumentException exp)
            {
                LisRecorder.RecordInfo(internalLogger, exp);
                this.LastErrorCode = LisErrorCode.FileReadError;
                return null;
            }
            catch(NotSupportedException exp)
            {
                LisRecorder.RecordInfo(internalLogger, exp);
                this.LastErrorCode = LisErrorCode.FileReadError;
                return null;
            }
            catch(ObjectDisposedException exp)
            {
                LisRecorder.RecordInfo(internalLogger, exp);
                this.LastErrorCode = LisErrorCode.FileReadError;
                return null;
            }
            finally
            {
                // Resetting the state and emptying the cache on every exit means a later stream
                // receive does not resume from the file's bytes.
                this.parseState = HL7ParseState.Idle;
                this.ReceiveCache.Discard();

                sw.Stop();
                LisRecorder.RecordInfo(internalLogger, "Read sw is {0}", sw.ElapsedMilliseconds);
            }
        }
        /// <summary>
        /// Sends the start byte, then each chunk, then end byte plus carriage return. Every write's
        /// result overwrites LastErrorCode, and the first failure stops the sequence, so later
        /// parts are not sent.
        /// </summary>
        protected override void OnSend(IList<byte[]> content)
        {
            if(content == null)
            {
                LisRecorder.RecordInfo(internalLogger, "contain null content.");
                this.LastErrorCode = LisErrorCode.EmptyContent;
                return;
            }
            byte[] bytes = { HL7KeyWord.FrmCtrlSB, HL7KeyWord.FrmCtrlCR };
            internalLogger.Append(string.Format("{0} Begin Send Data", DateTimeHelper.Now.ToString("yyyy-MM-dd HH:mm:ss.fff")));
            this.LastErrorCode = this.Stream.Write(bytes, 0, 1);
            internalLogger.Append(bytes, 0, 1);
            if(this.LastErrorCode == LisErrorCode.Success)
            {
                LisRecorder.RecordWriteData(internalLogger, bytes, 0, 1);
            }
            else
            {
                LisRecorder.RecordInfo(internalLogger, "It's failed to write 'SB', error code is {0}.", this.LastErrorCode);
                return;
            }

            foreach(byte[] bin in content)
            {
                if(bin != null)
                {
                    this.LastErrorCode = this.Stream.Write(bin, 0, bin.Length);
                    internalLogger.Append(bin, 0, bin.Length);
                }
                else
                {
                    this.LastErrorCode = LisErrorCode.EmptyContent;
                }

                if(this.LastErrorCode == LisErrorCode.Success)
                {
                    LisRecorder.RecordWriteData(internalLogger, bin, 0, bin.Length);
                }
                else
                {
                    LisRecorder.RecordInfo(internalLogger, "It's failed to write 'Content', error code is {0}.", this.LastErrorCode);
                    return;
                }
            }
            bytes[0] = HL7KeyWord.FrmCtrlEB;
            this.LastErrorCode = this.Stream.Write(bytes, 0, 2);
            internalLogger.Append(bytes, 0, 2);
            internalLogger.Append(string.Format("{0} Finish Send Data", DateTimeHelper.Now.ToString("yyyy-MM-dd HH:mm:ss.fff")));
            if(this.LastErrorCode == LisErrorCode.Success)
            {
                LisRecorder.RecordWriteData(internalLogger, bytes, 0, bytes.Length);
            }
            else
            {
                LisRecorder.RecordInfo(internalLogger, "It's failed to write 'EB CR', error code is {0}.", this.LastErrorCode);
            }
        }

        /// <summary>
        /// Applies only to event messages, as the comment below notes. It keeps receiving frames
        /// until one confirms srcmsg, until cancellation, until a receive error, or until TimeOut
        /// runs out. Frames that do not confirm srcmsg are dropped.
        /// </summary>
        protected override LisMessage OnWaitAck(LisMessage srcmsg)
        {
            if(srcmsg == null)
            {
                LisRecorder.RecordInfo(internalLogger, "OnWaitAck.srcmsg is null");
                return null;
            }
            // 只有事件报告需要打ACK
            if(srcmsg.MsgType != LisMsgType.Evt)
            {
                return null;
            }
            // Drops any partial frame and resets parsing so that only bytes received from now on
            // can form the acknowledgement.
            this.LastMsgContent.Clear();
            this.parseState = HL7ParseState.Idle;
            int stratTick = Environment.TickCount;
            LisHL7Message ackmsg = null;
            while(!this.Canceling)
            {
                if(this.OnWaitMessage())
                {
                    LisRecorder.RecordInfo(internalLogger, "receive a message content.");
                    ackmsg = this.OnGetLastMsg() as LisHL7Message;
                    // OnGetLastMsg has already cleared the collected content here, so a
                    // non-matching message is simply discarded.
                    if(srcmsg.IsConfirmMsg(ackmsg))
                    {
                        this.SetLastError(ackmsg);
                        LisRecorder.RecordInfo(internalLogger, "message is ack needed.");
                        return ackmsg;
                    }
                }
                // OnWaitMessage sets TimeOutError or NotEnoughCache when a read fails, so one
                // failed read ends the wait.
                if(this.LastErrorCode != LisErrorCode.Success)
                {
                    return null;
                }
                // A negative TimeOut waits without limit. The tick difference is elapsed
                // milliseconds and stays correct across TickCount wraparound. For example, with
                // TimeOut 5000 the wait ends once more than 5000 ms have passed.
                if(this.TimeOut >= 0
                        && Math.Abs(Environment.TickCount - stratTick) > this.TimeOut)
                {
                    this.LastErrorCode = LisErrorCode.TimeOutError;
                    LisRecorder.RecordInfo(internalLogger, "wait ack is time out.");
                    return null;
                }
            }
            // Reached only when cancelled. It returns the last message received, without checking
            // it against srcmsg, or null if none was received.
            return ackmsg;
        }

        /// <summary>
        /// Returns true when a complete frame is in LastMsgContent. If a previous parse left the
        /// state at EndCR, it resets to Idle and reports true without reading the stream.
        /// </summary>
        protected override bool OnWaitMessage()
        {
            if(this.parseState == HL7ParseState.EndCR)
            {
                this.parseState = HL7ParseState.Idle;
                return true;
            }
            DateTime beginReceiveTime = DateTimeHelper.Now;
            // A negative count means the read failed. The comment below explains how the error
            // code is chosen.
            int count = this.ReceiveCache.ReadFromStream(this.Stream, 200);
            DateTime endReceiveTime = DateTimeHelper.Now;
            if(count < 0)
            {
                // A negative count with no free cache capacity means the cache is full.
                // Otherwise the failure is reported as a timeout.
                this.LastErrorCode = this.ReceiveCache.FreeCapacity > 0 ? LisErrorCode.TimeOutError : LisErrorCode.NotEnoughCache;
                internalLogger.Append(string.Format("{0}{1} Begin Receive Data", Environment.NewLine, beginReceiveTime.ToString("yyyy-MM-dd HH:mm:ss.fff")));
                internalLogger.Append(string.Format("Receive Data Error is {0}", this.LastErrorCode.ToString()));
                internalLogger.Append(string.Format("{0} Finish Receive Data", endReceiveTime.ToString("yyyy-MM-dd HH:mm:ss.fff")));
                return false;
            }
            else if(this.ReceiveCache.Count > 0)
            {
                // This branch tests the cache's Count, not count. Bytes left over from an earlier
                // read therefore get parsed even when this read returned 0, in which case an empty
                // array is logged.
                internalLogger.Append(string.Format("{0}{1} Begin Receive Data", Environment.NewLine, beginReceiveTime.ToString("yyyy-MM-dd HH:mm:ss.fff")));
                byte[] lastReadData = new byte[count];
                if(this.ReceiveCache.GetLastReadData(lastReadData))
                {
                    internalLogger.Append(lastReadData, 0, lastReadData.Length);
                }
                else
                {
                    internalLogger.Append("ReceiveCache.GetLastReadData Error");
                }
                internalLogger.Append(string.Format("{0} Finish Receive Data", endReceiveTime.ToString("yyyy-MM-dd HH:mm:ss.fff")));
                return this.OnParseCache();
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Converts the collected frame into an HL7 message. Returns null when nothing has been
        /// collected or when the bytes do not form a valid message.
        /// </summary>
        protected override LisMessage OnGetLastMsg()
        {
            if(this.LastMsgContent.Count <= 0)
            {
                return null;
            }
            try
            {
                LisHL7Message hl7msg = this.CreateEmptyMsg() as LisHL7Message;
                List<byte[]> resultbuf = new List<byte[]>(this.LastMsgContent.Count);
                foreach(List<byte> bytes in this.LastMsgContent)
                {
                    byte[] buff = new byte[bytes.Count];
                    bytes.CopyTo(buff, 0);
                    resultbuf.Add(buff);
                }
                if(hl7msg.ToMessage(resultbuf))
                {
                    return hl7msg;
                }
                else
                {
                    LisRecorder.RecordInfo(internalLogger, "message content is invalid");
                    return null;
                }
            }
            finally
            {
                // Clearing in finally runs after success, invalid content, or an exception, so
                // each frame is handed out at most once.
                this.LastMsgContent.Clear();
            }
        }

        /// <summary>
        /// Builds and sends an acknowledgement for an event message. It echoes header fields and
        /// the message id of the received MSH, which is expected at segment 0, and returns silently
        /// when that segment is missing or is not an HL7Msh.
        /// </summary>
        protected override void OnSenAck(LisMessage msg)
        {
            if(msg == null)
            {
                return;
            }
            // 只有事件报告需要打ACK
            if(msg.MsgType != LisMsgType.Evt)
            {
                return;
            }
            LisHL7Message hl7msg = this.CreateEmptyMsg() as LisHL7Message;

            ILisMsgSegment lmsh = null;
            if(!msg.TryGetValue(0, out lmsh))
            {
                LisRecorder.RecordInfo(internalLogger, "OnSenAck.msg is invalid");
                return;
            }
            HL7Msh msh = lmsh as HL7Msh;
            if(msh == null)
            {
                return;
            }
            // The new header takes its separators from hl7msg, the message this controller
            // creates. It does not take them from the received message.
            HL7Msh ackmsh = new HL7Msh(hl7msg);
            ackmsh.CharacterSet = msh.CharacterSet;
            ackmsh.CreateTime = DateTimeHelper.Now;
            ackmsh.MsgId = msh.MsgId;
            ackmsh.ProcessingId = msh.ProcessingId;
            ackmsh.SendingApp = msh.SendingApp;
            ackmsh.SendingFacility = msh.SendingFacility;
            ackmsh.Version = msh.Version;
            ackmsh.FixMsgType(@"ACK^R01");

            hl7msg.Add(ackmsh);

            HL7MsgAck ackSeg = new HL7MsgAck(hl7msg);

            // The acknowledgement segment carries the accepted code, error code "0", and the
            // received message id, which lets the sender match this reply to its message.
            ackSeg.AckCode = HL7KeyWord.AcceptedCode;
            ackSeg.ErrorCode = "0";
            ackSeg.MsgId = msh.MsgId;

            hl7msg.Add(ackSeg);

            this.Send(hl7msg);
        }

        /// <summary>
        /// Only a rejected or non-accepted acknowledgement changes LastErrorCode. An accepted one
        /// leaves it at its current value.
        /// </summary>
        private void SetLastError(LisHL7Message ackmsg)
        {
            if(ackmsg.IsRejected)
            {
                this.LastErrorCode = LisErrorCode.LisReject;
            }
            else if(!ackmsg.IsAccepted)
            {
                this.LastErrorCode = LisErrorCode.LisError;
            }
            LisRecorder.RecordInfo(internalLogger, "HL7.LIS AckMessage.AckCode={0}, ErrorCode={1} .", ackmsg.AckCode, ackmsg.ErrorCode);
        }

        /// <summary>
        /// Runs the frame state machine Idle, Ready, End1, EndCR over the cache and returns true as
        /// soon as a frame completes, leaving later bytes for the next call. If the cache runs out
        /// first it returns false, keeping both the state and the partial content so the next read
        /// can continue.
        /// </summary>
        private bool OnParseCache()
        {
            if(this.parseState == HL7ParseState.EndCR)
            {
                return true;
            }
            while(!this.ReceiveCache.IsEof)
            {
                switch(this.parseState)
                {
                    case HL7ParseState.Idle:
                        this.HandleWaitStart();
                        break;
                    case HL7ParseState.Ready:
                        this.HandleWaitEnd1();
                        break;
                    case HL7ParseState.End1:
                        this.HandleWaitEndCR();
                        break;
                }
                if(this.parseState == HL7ParseState.EndCR)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Skips every byte before a start byte. On finding one, it begins a fresh collection and
        /// moves to Ready.
        /// </summary>
        private void HandleWaitStart()
        {
            while(!this.ReceiveCache.IsEof)
            {
                byte b = this.ReceiveCache.ReadByte();
                if(b == HL7KeyWord.FrmCtrlSB)
                {
                    this.LastMsgContent.Clear();
                    this.LastMsgContent.Add(new ByteCollection());
                    this.parseState = HL7ParseState.Ready;
                    return;
                }
            }
        }

        private void HandleWaitEnd1()
        {
            // This relies on a collection existing. Every transition to Ready in this class adds
            // one first.
            List<byte> content = this.LastMsgContent[this.LastMsgContent.Count - 1];
            while(!this.ReceiveCache.IsEof)
            {
                byte b = this.ReceiveCache.ReadByte();
                // A start byte in the middle of a frame throws away the partial frame and starts
                // collecting again.
                if(b == HL7KeyWord.FrmCtrlSB)
                {
                    this.LastMsgContent.Clear();
                    this.LastMsgContent.Add(new ByteCollection());
                    this.parseState = HL7ParseState.Ready;
                    return;
                }
                else if(b != HL7KeyWord.FrmCtrlEB)
                {
                    content.Add(b);
                }
                else
                {
                    this.parseState = HL7ParseState.End1;
                    return;
                }
            }
        }

        /// <summary>
        /// Looks at exactly one byte after the end byte. A carriage return completes the frame. A
        /// start byte begins a new frame. Anything else drops the frame and goes back to Idle.
        /// </summary>
        private void HandleWaitEndCR()
        {
            if(this.ReceiveCache.IsEof)
            {
                return;
            }
            byte b = this.ReceiveCache.ReadByte();
            if(b == HL7KeyWord.FrmCtrlCR)
            {
                this.parseState = HL7ParseState.EndCR;
                return;
            }
            else if(b == HL7KeyWord.FrmCtrlSB)
            {
                this.LastMsgContent.Clear();
                this.LastMsgContent.Add(new ByteCollection());
                this.parseState = HL7ParseState.Ready;
                return;
            }
            else
            {
                this.LastMsgContent.Clear();
                this.parseState = HL7ParseState.Idle;
                return;
            }
        }
    }
}
