/*
 * Frames messages with a 0x0B start block and a 0x1C 0x0D end block, both when sending to the
 * controller's stream and when writing or reading a file. Received bytes collect in the inherited
 * ReceiveCache and are consumed by OnParseCache, a state machine moving from Idle to Ready to End1
 * to EndCR. Its handlers gather the bytes between the blocks into LastMsgContent. OnWaitMessage
 * reads the stream and drives that parse, and once it reports a completed message OnGetLastMsg
 * turns LastMsgContent into a message from CreateEmptyMsg and clears it. Reading a file reuses the
 * same cache, state and parser.
 */
using Quavito.Hematology.Utility;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;

namespace Quavito.Hematology.LisServicePlatform
{
    /// <summary>
    /// LIS protocol controller for 'Minimal Lower Layer Protocol in HL7'.
    /// </summary>
    public class MllpProtocolController : ProtocolController
    {
        /// <summary>
        /// control block for 'Start Block'.
        /// </summary>
        private static byte[] ctrlblockMessageStart = new byte[] { 0x0B };

        /// <summary>
        /// control block for 'End Block'.
        /// </summary>
        private static byte[] ctrlblockMessageStop = new byte[] { 0x1C, 0x0D };

        /// <summary>
        /// control char for SB.
        /// </summary>
        private const byte CtrlSB = 0x0B;

        /// <summary>
        /// control char for EB.
        /// </summary>
        private const byte CtrlEB = 0x1C;

        /// <summary>
        /// control char for CR.
        /// </summary>
        private const byte CtrlCR = 0x0D;

        //debug trace 2s
        /// <summary>
        /// threshold of running time string for output trace log.
        /// </summary>
        private const long LongOperationThreshold = 2000;

        /// <summary>
        /// state of parsing received byte steam.
        /// </summary>
        private MllpParseState parseState;

        /// <summary>
        /// Constructor with a 'ILisStream'.
        /// </summary>
        /// <param name="stream">stream instance.</param>
        public MllpProtocolController(ILisStream stream)
            : base(stream)
        {
            // The base constructor has already received the stream when this check runs, and the
            // check keeps the NoDelay assignment below from failing on null.
            if (null == stream)
            {
                throw new ArgumentNullException("stream");
            }

            stream.NoDelay = true;
        }

        /// <summary>
        /// Current parsing state of 'MllpProtocolController'.
        /// </summary>
        public MllpParseState ParseState
        {
            get { return this.parseState; }
        }

        #region public interface

        /// <summary>
        /// Write a lis message to a file.
        /// </summary>
        /// <param name="msg">The LIS message.</param>
        /// <param name="fullFilePath">The file to create.</param>
        public override void Write(LisMessage msg, string fullFilePath)
        {
            // LastErrorCode is reset first so that it reflects only this call.
            this.LastErrorCode = LisErrorCode.Success;

            // A null message and a message whose ToByteArrays returns null both end as
            // EmptyContent.
            IList<byte[]> content = (null == msg) ? null : msg.ToByteArrays();
            if (null == content)
            {
                LisRecorder.RecordInfo(this.internalLogger, "Write:input is null, msg is {0}, content is {1}", msg, content);
                this.LastErrorCode = LisErrorCode.EmptyContent;
                return;
            }

            // An existing file is never overwritten; the caller gets FileExist and nothing is
            // written.
            if (File.Exists(fullFilePath))
            {
                LisRecorder.RecordInfo(this.internalLogger, "Write:File exist, fullFilePath is {0}", fullFilePath);
                this.LastErrorCode = LisErrorCode.FileExist;
                return;
            }

            Stopwatch sw = new Stopwatch();
            bool setFileAccessRes = false;//record opration result
            bool toWriteRes = false;
            try
            {
                sw.Start();//begin the timer
                //create and open file.
                using (FileStream fs = new FileStream(fullFilePath, FileMode.Create, FileAccess.ReadWrite, FileShare.None))
                {
                    // The file gets the same framing as the stream (start block, each content
                    // line, end block), so Read can parse it with OnParseCache.
                    fs.Write(ctrlblockMessageStart, 0, ctrlblockMessageStart.Length);
                    LisRecorder.Append(this.internalLogger, ctrlblockMessageStart, 0, ctrlblockMessageStart.Length);
                    LisRecorder.RecordWriteData(this.internalLogger, ctrlblockMessageStart, 0, ctrlblockMessageStart.Length);

                    foreach (byte[] line in content)// content line
                    {
                        // A null line stops the write with EmptyContent, and the using block
                        // closes the file holding only what was written so far, without the end
                        // block.
                        if (null == line)
                        {
                            this.LastErrorCode = LisErrorCode.EmptyContent;
                        }
                        else
                        {
                            fs.Write(line, 0, line.Length);
                            LisRecorder.Append(this.internalLogger, line, 0, line.Length);
                        }

                        if (LisErrorCode.Success == this.LastErrorCode)
                        {
                            LisRecorder.RecordWriteData(this.internalLogger, line, 0, line.Length);
                        }
                        else
                        {
                            LisRecorder.RecordInfo(this.internalLogger, "Write 'Content', error code is {0}.", this.LastErrorCode);
                            return;
                        }
                    }

                    fs.Write(ctrlblockMessageStop, 0, ctrlblockMessageStop.Length);
                    fs.Flush();//flush

                    LisRecorder.Append(this.internalLogger, ctrlblockMessageStop, 0, ctrlblockMessageStop.Length);

                    LisRecorder.Append(this.internalLogger, string.Format("{0} Finish Write Data", DateTimeHelper.Now.ToString("yyyy-MM-dd HH:mm:ss.fff")));
                    LisRecorder.RecordWriteData(this.internalLogger, ctrlblockMessageStop, 0, ctrlblockMessageStop.Length);
                }

                // Success in the final log depends only on this permission call, while
                // LastErrorCode stays Success even if the call returns false.
                setFileAccessRes = FileSystemOperator.SetFileEveryoneFullCtrl(fullFilePath);
                toWriteRes = setFileAccessRes;
            }
            catch (Exception exp)
            {
                // Any non-critical exception from creating, writing or setting permissions becomes
                // FileWriteError, and critical ones are rethrown after logging.
                this.LastErrorCode = LisErrorCode.FileWriteError;
                LisRecorder.RecordInfo(this.Logger, exp);
                if (ExceptionHelper.IsCritialException(exp))
                {
                    throw;
                }
            }
            finally
            {
                sw.Stop();//stop the timer

                //ouput log if error or over time
                bool overtimeFlag = (sw.ElapsedMilliseconds >= LongOperationThreshold);
                // A log line is written when the file was not finished with permissions set, or
                // when the whole call took at least LongOperationThreshold milliseconds, here
                // 2000.
                LisRecorder.RecordInfoIf((!toWriteRes) || overtimeFlag, this.Logger, "MllpProtocolController.Write:fail or unexpected, sw is {0}, setFileAccessRes is {1}.", sw.ElapsedMilliseconds, setFileAccessRes);
            }
        }

        /// <summary>
        /// Read a LIS message from a file.
        /// </summary>
        /// <param name="fullFilePath">File name.</param>
        /// <returns>LIS message or null.</returns>
        public override LisMessage Read(string fullFilePath)
        {
            this.LastErrorCode = LisErrorCode.Success;
            // Read shares parseState and ReceiveCache with the stream receive path, so starting
            // from Idle and discarding the cache drops any partly received stream message.
            this.parseState = MllpParseState.Idle;

            if (!File.Exists(fullFilePath))//file existence check
            {
                LisRecorder.RecordInfo(this.internalLogger, "Read:File not exist");
                this.LastErrorCode = LisErrorCode.FileNotExist;
                return null;
            }

            //debug sign
            Stopwatch sw = new Stopwatch();
            bool parseRes = false;//record opration result
            bool toMessageRes = false;
            bool isSuc = false;

            byte[] data;
            LisMessage message;
            try
            {
                sw.Start();//begin the timer

                //read from file
                data = File.ReadAllBytes(fullFilePath);

                //buffer cache
                this.ReceiveCache.Discard();
                // After Discard the whole capacity is free, but at most Capacity bytes of the file
                // are copied, so a longer file has only its leading part parsed.
                this.ReceiveCache.ReadFromBuffer(data, 0, data.Length);

                //parse buffer
                parseRes = this.OnParseCache();
                // OnParseCache returns true only once 0x1C 0x0D has been consumed, so a file
                // without a complete framed message fails with ObjectToMessage.
                if (!parseRes)
                {
                    this.LastErrorCode = LisErrorCode.ObjectToMessage;
                    return null;
                }

                //create message
                message = this.CreateEmptyMsg();
                // Each collected byte list is copied into an array for ToMessage; this parser
                // always gathers a message into a single collection.
                List<byte[]> lst = new List<byte[]>(this.LastMsgContent.Count);
                foreach (List<byte> c in this.LastMsgContent)
                {
                    byte[] b = new byte[c.Count];
                    c.CopyTo(b, 0);
                    lst.Add(b);
                }
                toMessageRes = message.ToMessage(lst);
                if (!toMessageRes)
                {
                    LisRecorder.RecordInfo(this.internalLogger, "Read message content is invalid");
                    this.LastErrorCode = LisErrorCode.ObjectToMessage;
                    return null;
                }

                isSuc = true;

                return message;
            }
            catch (Exception exp)
            {
                // Exceptions while reading or converting become FileReadError, and critical ones
                // are rethrown.
                this.LastErrorCode = LisErrorCode.FileReadError;
                LisRecorder.RecordInfo(this.internalLogger, exp);
                if (ExceptionHelper.IsCritialException(exp))
                {
                    throw;
                }

                return null;
            }
            finally
            {
                sw.Stop();//stop the timer

                //reset the state of parser
                this.parseState = MllpParseState.Idle;
                // Parser state and cache are reset on every exit, success included, so any bytes
                // after the first complete message in the file are dropped.
                this.ReceiveCache.Discard();

                //ouput log if error or over time
                bool overtimeFlag = (sw.ElapsedMilliseconds >= LongOperationThreshold);
                // Logged on failure or when the read took at least 2000 ms.
                LisRecorder.RecordInfoIf((!isSuc) || overtimeFlag, this.internalLogger, "MllpProtocolController.Read:fail or unexpected, sw is {0}, parseRes is {1}, toMessageRes is {2}.", sw.ElapsedMilliseconds, parseRes, toMessageRes);
            }
        }

        #endregion public interface

        #region abstract override

        /// <summary>
        /// Send data to socket stream.
        /// </summary>
        /// <param name="content">The data to send content.</param>
        protected override void OnSend(IList<byte[]> content)
        {
            // Null content is rejected with EmptyContent before anything is written, so no start
            // block goes out alone.
            if (null == content)
            {
                LisRecorder.RecordInfo(this.internalLogger, "contain null content.");
                this.LastErrorCode = LisErrorCode.EmptyContent;
                return;
            }

            LisRecorder.Append(this.internalLogger, string.Format("{0} Begin Send Data", DateTimeHelper.Now.ToString("yyyy-MM-dd HH:mm:ss.fff")));

            // Each write's result is kept in LastErrorCode and checked right after, and a failed
            // start block stops the send before any content.
            this.LastErrorCode = this.Stream.Write(ctrlblockMessageStart, 0, ctrlblockMessageStart.Length);
            LisRecorder.Append(this.internalLogger, ctrlblockMessageStart, 0, ctrlblockMessageStart.Length);

            if (LisErrorCode.Success == this.LastErrorCode)
            {
                LisRecorder.RecordWriteData(this.internalLogger, ctrlblockMessageStart, 0, ctrlblockMessageStart.Length);
            }
            else
            {
                LisRecorder.RecordInfo(this.internalLogger, "It's failed to write 'SB', error code is {0}.", this.LastErrorCode);
                return;
            }

            foreach (byte[] line in content)
            {
                // A null line or a failed write ends the send with that code, and the end block is
                // not sent.
                if (null == line)
                {
                    this.LastErrorCode = LisErrorCode.EmptyContent;
                }
                else
                {
                    this.LastErrorCode = this.Stream.Write(line, 0, line.Length);
                    LisRecorder.Append(this.internalLogger, line, 0, line.Length);
                }

                if (LisErrorCode.Success == this.LastErrorCode)
                {
                    LisRecorder.RecordWriteData(this.internalLogger, line, 0, line.Length);
                }
                else
                {
                    LisRecorder.RecordInfo(this.internalLogger, "It's failed to write 'Content', error code is {0}.", this.LastErrorCode);
                    return;
                }
            }

            // The end block's result is left as the final LastErrorCode of the send.
            this.LastErrorCode = this.Stream.Write(ctrlblockMessageStop, 0, ctrlblockMessageStop.Length);
            LisRecorder.Append(this.internalLogger, ctrlblockMessageStop, 0, ctrlblockMessageStop.Length);
            LisRecorder.Append(this.internalLogger, string.Format("{0} Finish Send Data", DateTimeHelper.Now.ToString("yyyy-MM-dd HH:mm:ss.fff")));

            if (LisErrorCode.Success == this.LastErrorCode)
            {
                LisRecorder.RecordWriteData(this.internalLogger, ctrlblockMessageStop, 0, ctrlblockMessageStop.Length);
            }
            else
            {
                LisRecorder.RecordInfo(this.internalLogger, "It's failed to write 'EB CR', error code is {0}.", this.LastErrorCode);
            }
        }

        /// <summary>
        /// Try to receive a logic message from socket stream, parse data to message.
        /// </summary>
        /// <returns>Return true when received a 'EOM' from current cache or parsing received data has find 'EOM'.</returns>
        protected override bool OnWaitMessage()
        {
            // OnParseCache leaves the state at EndCR after a complete message, so the next call
            // takes this branch: it resets to Idle and reports true again without reading.
            if (MllpParseState.EndCR == this.parseState)
            {
                this.parseState = MllpParseState.Idle;
                return true;
            }

            DateTime ReceiveMessage_BeginTime = DateTimeHelper.Now;
            // Waits up to 200 ms for stream data, which is appended after any bytes already
            // cached.
            int len = this.ReceiveCache.ReadFromStream(this.Stream, 200);
            DateTime ReceiveMessage_FinishTime = DateTimeHelper.Now;

            if (len < 0)
            {
                // ReadFromStream returns -1 both when the cache is still full after Tidy and on
                // stream errors. A full cache maps to NotEnoughCache, and every other failure is
                // reported as TimeOutError.
                this.LastErrorCode = this.ReceiveCache.FreeCapacity <= 0 ? LisErrorCode.NotEnoughCache : LisErrorCode.TimeOutError;
                LisRecorder.Append(this.internalLogger, string.Format("{0}{1} Begin Receive Data", Environment.NewLine, ReceiveMessage_BeginTime.ToString("yyyy-MM-dd HH:mm:ss.fff")));
                LisRecorder.Append(this.internalLogger, string.Format("Receive Data Error is {0}", this.LastErrorCode.ToString()));
                LisRecorder.Append(this.internalLogger, string.Format("{0} Finish Receive Data", ReceiveMessage_FinishTime.ToString("yyyy-MM-dd HH:mm:ss.fff")));
                return false;
            }
            else if (this.ReceiveCache.Count <= 0)
            {
                // A zero-byte read with nothing left over returns false and leaves LastErrorCode
                // untouched; leftover bytes after a zero-byte read still go to the parser below.
                return false;
            }
            else
            {
                LisRecorder.Append(this.internalLogger, string.Format("{0}{1} Begin Receive Data", Environment.NewLine, ReceiveMessage_BeginTime.ToString("yyyy-MM-dd HH:mm:ss.fff")));
                // The newly read bytes are the last len bytes before Offset + Count, because
                // ReadFromStream appends at that end; for example, Offset 10, Count 30 and len 8
                // copy cache bytes 32 to 39 into the log.
                byte[] tTempbuffer = new byte[len];
                if (this.ReceiveCache.GetLastReadData(tTempbuffer))
                {
                    LisRecorder.Append(this.internalLogger, tTempbuffer, 0, tTempbuffer.Length);
                }
                else
                {
                    LisRecorder.Append(this.internalLogger,"ReceiveCache.GetLastReadData Error");
                }
                LisRecorder.Append(this.internalLogger, string.Format("{0} Finish Receive Data", ReceiveMessage_FinishTime.ToString("yyyy-MM-dd HH:mm:ss.fff")));

                // Parsing consumes the cache from Offset and continues whatever state an earlier
                // call left.
                return this.OnParseCache();
            }
        }

        /// <summary>
        /// Get last 'LisMessage' instance.
        /// </summary>
        /// <returns>'LisMessage' instance.</returns>
        protected override LisMessage OnGetLastMsg()
        {
            // Null when no message bytes have been collected.
            if (this.LastMsgContent.Count <= 0)
            {
                return null;
            }

            // The finally block clears LastMsgContent on success, failure or exception, so each
            // collected message is handed out at most once. HandleWaitEnd1 starts from
            // LastMsgContent.Last(), so this call belongs after a completed message, not during a
            // parse still in state Ready.
            try
            {
                LisMessage message = this.CreateEmptyMsg();

                List<byte[]> lst = new List<byte[]>(this.LastMsgContent.Count);
                foreach (List<byte> c in this.LastMsgContent)
                {
                    byte[] b = new byte[c.Count];
                    c.CopyTo(b, 0);
                    lst.Add(b);
                }

                bool res = message.ToMessage(lst);
                if (res)
                {
                    return message;
                }
                else
                {
                    LisRecorder.RecordInfo(this.internalLogger, "message content is invalid");
                    return null;
                }
            }
            finally
            {
                this.LastMsgContent.Clear();
            }
        }

        #endregion abstract override

        #region helper

        /// <summary>
        /// Handle status 'Idle'.
        /// </summary>
        private void HandleWaitStart()
        {
            // Bytes before a start block are discarded one by one, and the loop stops at 0x0B,
            // leaving the rest of the cache for the next state.
            while (!this.ReceiveCache.IsEof)//is not read end
            {
                byte data = this.ReceiveCache.ReadByte();
                if (CtrlSB == data)
                {
                    // A start block always begins a fresh message with one empty collection.
                    this.LastMsgContent.Clear();
                    this.LastMsgContent.Add(new ByteCollection());
                    this.parseState = MllpParseState.Ready;

                    return;
                }
            }
        }

        /// <summary>
        /// Handle status 'Ready'.
        /// </summary>
        private void HandleWaitEnd1()
        {
            // Taken once, because the only branch that replaces the collection inside the loop
            // returns at once.
            ByteCollection line = this.LastMsgContent.Last();
            while (!this.ReceiveCache.IsEof)//is not read end
            {
                byte data = this.ReceiveCache.ReadByte();

                // A second start block before the end block throws away the bytes gathered so far
                // and restarts the message, so 0B 'A' 0B 'B' keeps only 'B'.
                if (CtrlSB == data)
                {
                    this.LastMsgContent.Clear();
                    this.LastMsgContent.Add(new ByteCollection());
                    this.parseState = MllpParseState.Ready;

                    return;
                }
                else if (CtrlEB != data)//on CtrlEB is not a real EOM
                {
                    line.Add(data);
                }
                else
                {
                    // 0x1C itself is not stored, and the message is complete only if the next byte
                    // is CR.
                    this.parseState = MllpParseState.End1;

                    return;
                }
            }
        }

        /// <summary>
        /// Handle status 'End1'.
        /// </summary>
        private void HandleWaitEndCR()
        {
            // With no byte available the state stays End1, and the CR is looked for on the next
            // parse.
            if (this.ReceiveCache.IsEof)//is read end
            {
                return;
            }

            byte data = this.ReceiveCache.ReadByte();
            // One byte decides the outcome. CR completes the message, 0x0B restarts it, and
            // anything else drops the collected bytes and returns to Idle, so 0B 'A' 1C 'B' yields
            // nothing and the 'B' is lost.
            if (CtrlCR == data)
            {
                this.parseState = MllpParseState.EndCR;
            }
            else if (CtrlSB == data)
            {
                this.LastMsgContent.Clear();
                this.LastMsgContent.Add(new ByteCollection());
                this.parseState = MllpParseState.Ready;
            }
            else
            {
                this.LastMsgContent.Clear();
                this.parseState = MllpParseState.Idle;
            }
        }

        /// <summary>
        /// Cache parsing, use state machine.
        /// </summary>
        /// <returns>Return true when received a 'EOM' from current cache or cache parsing over.</returns>
        private bool OnParseCache()
        {
            // A completed message that has not been taken is not overwritten: the cache stays
            // untouched until OnWaitMessage resets the state.
            if (MllpParseState.EndCR == this.parseState)
            {
                return true;
            }

            while (!this.ReceiveCache.IsEof)//is not read end
            {
                // No case handles EndCR, because the loop returns as soon as that state is
                // reached.
                switch (this.parseState)//state machine
                {
                    case MllpParseState.Idle:
                        this.HandleWaitStart();
                        break;

                    case MllpParseState.Ready:
                        this.HandleWaitEnd1();
                        break;

                    case MllpParseState.End1:
                        this.HandleWaitEndCR();
                        break;
                }

                // Returning here leaves any bytes after 0x0D in the cache. Example: the cache 0B
                // 'H' 'i' 1C 0D 0B 'X' moves Idle to Ready on 0B, collects "Hi" and moves to End1
                // on 1C, then reaches EndCR on 0D and returns true with 0B 'X' still cached for
                // the next message.
                if (MllpParseState.EndCR == this.parseState)
                {
                    return true;
                }
            }

            // The cache ran out before a complete message, and the state is kept so the next call
            // continues the same message.
            return false;
        }

        #endregion helper
    }
}
