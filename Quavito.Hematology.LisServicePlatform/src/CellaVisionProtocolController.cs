/*
 * Runs the CellaVision side of an ASTM E1394-97 exchange over a TCP stream, for both sending and
 * receiving. To send, Encode turns an object into record byte arrays through a convertor and Split
 * cuts each record into parts of at most 240 bytes. ToSendFrames then wraps each part as STX,
 * frame number, text, ETB or ETX, checksum, CR and LF, giving the arrays that SendFramesSimple
 * writes one at a time, waiting for an ACK after each. EstablishSimple sends the opening ENQ, and
 * every wait runs through ReadStreamUntilProcessFinish. To receive, OnWaitEtbx collects frame
 * bytes into LastMsgContent, and GetMessageFramesFromLastMsgContent joins ETB-continued frames
 * back into whole records.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Net.Sockets;
using System.Text;

using Quavito.Hematology.Utility;

namespace Quavito.Hematology.LisServicePlatform
{
    public class CellaVisionProtocolController : AstmProtocolController
    {
        /// <summary>
        /// Starts as the CellaVisionEncodings default. The constructor keeps it when srcEncoding is
        /// null, and CreateEmptyMsg hands it to every new message.
        /// </summary>
        private Encoding encoding = CellaVisionEncodings.GetEncodingOrDefault(CellaVisionEncodings.DefaultEncoding);

        /// <summary>Constructor</summary>
        /// <param name="stream">crude data stream.</param>
        /// <param name="srcEncoding">ASCII or Latin1.</param>
        public CellaVisionProtocolController(ILisStream stream, Encoding srcEncoding)
            : base(stream)
        {
            // Turns the inherited validatingCheckSum flag off for every instance of this
            // controller.
            validatingCheckSum = false;
            encoding = srcEncoding == null ? encoding : srcEncoding;
        }

        // Frame := <fn frame="" number=""> <FrameRecordPart> <etx frame="" terminator=""> <checkSum2b> CR LF
        // FrameNumber := [1-7]
        // FrameRecordPart := AscII, 0 <= count <= 240
        // FrameTerminator := ETX | ETB
        // CheckSum := [0-9A-Z]
        public static byte[] CalcCheckSum(int fn, IList<byte> frame, int offset, int count, byte endFrameCtrlChar)
        {
            // Delegates to the inherited E1394-97 routine. ToSendFrame passes the frame number,
            // the whole record part and the chosen terminator; STX is not among the arguments.
            return CalcCheckSum1394_97(fn, frame, offset, count, endFrameCtrlChar);
        }

        public IList<AstmSendFrameRecord> EncodeAndGenerateSendFrames(ILisObjectConvertor convertor, object value)
        {
            // Null from a missing convertor or a failed ToMessage passes straight through. Split
            // treats each returned array as one whole record.
            var result = Encode(convertor, value);
            if (result == null)
            {
                return null;
            }

            var frames = Split(result, CellaVisionCommunicationDefaultConfig.MaxFrameRecordPartLength);
            return frames;
        }

        /// <summary>
        /// Cuts each record on its own, so a part never spans two records. A record's last part
        /// gets IsLastFrame true and earlier parts false. For example, if SplitArray yields three
        /// parts for one record, the flags are false, false, true. Null input or a non-positive
        /// size gives null; an empty list gives an empty list.
        /// </summary>
        public List<AstmSendFrameRecord> Split(IList<byte[]> nonSplitedRecords, int maxRecordFrameSize)
        {
            if (nonSplitedRecords == null || maxRecordFrameSize <= 0)
            {
                return null;
            }

            List<AstmSendFrameRecord> frames = new List<AstmSendFrameRecord>();

            foreach (var record in nonSplitedRecords)
            {
                var splitedRecordParts = CollectionAdditory.SplitArray(record, maxRecordFrameSize);
                for (int i = 0; i < splitedRecordParts.Count; i++)
                {
                    var recordPart = splitedRecordParts[i];
                    var isLastFrame = i >= (splitedRecordParts.Count - 1);
                    frames.Add(new AstmSendFrameRecord(recordPart, isLastFrame));
                }
            }
            return frames;
        }

        /// <summary>Construct send frame</summary>
        /// <param name="fn">Frame number</param>
        /// <param name="frameRecord">
        /// First frame (Header) and the Start-of-Text
        /// The frame number is assigned to the frame content up to and including the ETB or ETX.
        /// A CDMS functioning as sender, after receiving an NAK, will resend the entire frame with the original frame number.
        /// A CDMS functioning as a receiver in an established connection will not affect the ETB/ETX count.
        /// So its number will be discarded, no matter whether the frame is correct or not.
        /// </param>
        /// <returns>The construcet send frame bytes.</returns>
        public List<byte[]> ToSendFrame(byte fn, AstmSendFrameRecord frameRecord)
        {
            if (frameRecord == null)
            {
                return null;
            }
            byte[] record = frameRecord.RecordPart;
            // Only the part that ends a record closes with ETX. Continuation parts use ETB,
            // marking that more text of the same record follows in the next frame.
            byte endFrameCtrlChar = frameRecord.IsLastFrame
                ? AstmKeyWord.FrmCtrlEtx
                : AstmKeyWord.FrmCtrlEtb;
            var checkSum = CalcCheckSum(fn, record, 0, record.Length, endFrameCtrlChar);

            if (checkSum == null)
            {
                LisRecorder.RecordInfo(internalLogger, "Controller({0}) failed to calc checksum.", this.GetLogIdentifier());
                return null;
            }

            // Returned as five pieces, which ToSendFrames concatenates in this order. RecordPart
            // goes into the list as the same array, not a copy.
            var result = new List<byte[]>
            {
                new []{ AstmKeyWord.FrmCtrlStx, fn },
                record,
                new []{endFrameCtrlChar },
                checkSum,
                new []{ AstmKeyWord.FrmCtrlCR, AstmKeyWord.FrmCtrlLF }
            };
            return result;
        }

        public IList<byte[]> Encode(ILisObjectConvertor convertor, object value)
        {
            if (convertor == null)
            {
                return null;
            }

            // The message comes from CreateEmptyMsg, so it carries this controller's logger and
            // encoding. ToMessage fills it and reports whether it succeeded.
            var msg = CreateEmptyMsg();
            var encoded = convertor.ToMessage(value, msg);
            if (!encoded)
            {
                LisRecorder.RecordInfo(internalLogger, "CDMS({0}) encode fail, value is {1}.",
                    this.GetLogIdentifier(), value);
                return null;
            }

            return msg.ToByteArrays();
        }

        /// <summary>Construct send frames</summary>
        /// <returns>最小发送帧的集合</returns>
        public IList<byte[]> ToSendFrames(IList<AstmSendFrameRecord> records)
        {
            if (records == null)
            {
                return null;
            }

            var result = new List<byte[]>();
            // Numbering starts at 1 and runs on across all records in the list rather than
            // restarting per record. ToFrameNo turns the counter into the byte placed after STX.
            int frameNumber = 1;
            for (int i = 0, count = records.Count; i < count; i++)
            {
                var record = records[i];

                byte fn = ToFrameNo(frameNumber);
                var framebytes = ToSendFrame(fn, record);
                if (framebytes == null)
                {
                    // One frame that cannot be built discards all frames built so far.
                    return null;
                }

                var currentFrame = new List<byte>();
                framebytes.ForEach(p => currentFrame.AddRange(p));
                result.Add(currentFrame.ToArray());

                frameNumber++;
            }

            return result;
        }

        /// <summary>不断读数据，直到处理成功</summary>
        /// <param name="reason">读数据的原因</param>
        /// <param name="processUntilFinish">如果返回true表示处理成功了，返回Success，否则继续读数据，直到超时</param>
        /// <returns>数据处理结果</returns>
        public LisErrorCode ReadStreamUntilProcessFinish(string reason, CacheBuffer buffer, TcpStream stream, int timeout, 
            Func<CacheBuffer, bool> processUntilFinish)
        {
            if (buffer == null || stream == null)
            {
                return LisErrorCode.StreamDisposed;
            }

            Stopwatch watch = new Stopwatch();
            try
            {
                watch.Start();
                string stamodName = GetLogIdentifier(stream.Client);
                LisErrorCode result = LisErrorCode.TimeOutError;
                int readTotalBytesCount = 0;
                bool isStreamAlive = false;
                bool isFinished = false;
                // Each pass reads with what remains of the budget, then checks in order: a dead
                // stream ends with StreamDisposed, a true callback ends with Success, and a spent
                // budget also ends the loop. For example, with timeout 15000 and a first read that
                // returns after 4000 ms without the wanted byte, the second read gets 11000 ms.
                // Math.Max keeps the read timeout from going negative if the clock passes the
                // budget between passes.
                while (!isFinished)
                {
                    long leftTimeout = Math.Max(0, timeout - watch.ElapsedMilliseconds);
                    int readBytesCount = buffer.ReadFromStream(stream, (int)leftTimeout);
                    readTotalBytesCount += readBytesCount;
                    var streamErrorCode = stream.LastErrorCode;
                    isStreamAlive = stream.IsAlive;
                    if (!isStreamAlive)
                    {
                        isFinished = true;
                        result = LisErrorCode.StreamDisposed;
                        break;
                    }

                    // A null callback counts as finished after the first read.
                    bool processedFinish = processUntilFinish==null || processUntilFinish(buffer);
                    if (processedFinish)
                    {
                        isFinished = true;
                        result = LisErrorCode.Success;
                        break;
                    }

                    if (watch.ElapsedMilliseconds >= timeout)
                    {
                        isFinished = true;
                        result = LisErrorCode.Success; // Cell Vision机器不响应NAK，改为认为成功
                        break;
                    }
                }
                // The loop leaves only with Success or StreamDisposed, so only a dead stream gets
                // logged here.
                LisRecorder.RecordInfoIf(result != LisErrorCode.Success, internalLogger, "controller({0}) {1} reply {2} bytes with stream error {3}, stream alive is {4}.",
                    stamodName, reason, readTotalBytesCount, result, isStreamAlive);
                return result;
            }
            finally
            {
                watch.Stop();
            }
        }

        public byte ReadControlCharacter(CacheBuffer buffer, int readBytesCount, byte[] bytes)
        {
            if (buffer == null)
            {
                return 0;
            }

            // Consumes buffered bytes, at most readBytesCount of them, and stops at the first one
            // found in bytes. Bytes read before it are dropped and bytes after it stay buffered.
            // Returns 0 when nothing matches or the buffer is null, so 0 means none was found.
            for (int i = 0; i < readBytesCount; i++)
            {
                var ctrlChar = buffer.ReadByte();
                if (bytes.Contains(ctrlChar))
                {
                    return ctrlChar;
                }
            }
            return 0;
        }

        public LisErrorCode EstablishSimple(TcpStream stream, CacheBuffer buffer, int timeout)
        {
            if (stream == null || buffer == null)
            {
                return LisErrorCode.StreamDisposed;
            }

            string logIdentifier = GetLogIdentifier(stream.Client);
            // Send enquiry
            buffer.Discard();
            var result = stream.WriteByteWithLog(AstmKeyWord.CtrllEnq);
            LisRecorder.RecordInfo(internalLogger, "Controller({0}).send ENQ with result {1}.", logIdentifier, result);
            if (result != LisErrorCode.Success)
            {
                return result;
            }

            string reason = $"Controller({logIdentifier}), read ENQ ACK.";
            var establishResult = WaitAckSimple(reason, stream, buffer, timeout);
            return establishResult;
        }

        public LisErrorCode WaitAckSimple(string reason, TcpStream stream, CacheBuffer buffer, int timeout)
        {
            if (stream == null || buffer == null)
            {
                return LisErrorCode.StreamDisposed;
            }

            var logIdentifier = GetLogIdentifier(stream.Client);
            byte[] waitCtrlBytes = new byte[] { AstmKeyWord.CtrllAck }; 
            byte controlByte = 0;
            bool hasAck = false;
            // The callback scans every byte now buffered for ACK, and the loop keeps reading until
            // one arrives, the stream dies or the timeout passes. Any other byte, NAK included, is
            // consumed and ignored.
            var readDataResult = ReadStreamUntilProcessFinish(reason, buffer, stream, timeout, b =>
            {
                controlByte = ReadControlCharacter(b, b.Count, waitCtrlBytes);
                hasAck = controlByte == AstmKeyWord.CtrllAck;
                return hasAck;
            });

            if (readDataResult != LisErrorCode.Success)
            {
                LisRecorder.RecordInfo(internalLogger, $"{logIdentifier} read data fail, error is {readDataResult}.");
                return readDataResult;
            }

            // The read loop returns Success on timeout, so hasAck decides the result: no ACK
            // within the timeout gives TimeOutError.
            LisErrorCode result = (hasAck) ? LisErrorCode.Success : LisErrorCode.TimeOutError;
            LisRecorder.RecordInfoIf(result != LisErrorCode.Success, internalLogger, $"{logIdentifier} no ack, error is {result}.");
            return result;
        }

        public LisErrorCode SendFramesSimple(TcpStream stream, CacheBuffer buffer, IList<byte[]> sendFrames, int waitAckTimeout)
        {
            if (stream == null || buffer == null || sendFrames == null)
            {
                return LisErrorCode.StreamDisposed;
            }

            // Frames go out strictly in order, each only after the previous one was ACKed. The
            // first failure stops the rest and is returned, and an empty list gives Success with
            // nothing written.
            foreach (var frame in sendFrames)
            {
                var result = SendFrameSimple(stream, buffer, frame, waitAckTimeout);
                if (LisErrorCode.Success != result)
                {
                    return result;
                }
            }

            return LisErrorCode.Success;
        }

        public LisErrorCode SendFrameSimple(TcpStream stream, CacheBuffer buffer, byte[] frame, int waitAckTimeout)
        {
            if (stream == null || buffer == null || frame == null)
            {
                return LisErrorCode.StreamDisposed;
            }

            string logIdentifier = this.GetLogIdentifier();
            // Discarding before the write keeps an ACK left from an earlier frame from being
            // credited to this one. This method does not resend, so a missing ACK returns
            // TimeOutError to the caller.
            buffer.Discard();
            LisRecorder.RecordWriteData(Logger, frame, 0, frame.Length);
            var result = stream.Write(frame, 0, frame.Length);
            if (LisErrorCode.Success != result)
            {
                LisRecorder.RecordInfo(internalLogger, $"Controller({logIdentifier}), write frame fail.");
                return result;
            }

            string reason = $"Controller({logIdentifier}), wait frame ack ";
            var ackResult = WaitAckSimple(reason, stream, buffer, waitAckTimeout);
            return ackResult;
        }

        public LisErrorCode WaitObject(ILisObjectConvertor convertor, int timeout, out object obj)
        {
            obj = null;
            var logIdentifier = this.GetLogIdentifier();
            var message = this.WaitMessage(timeout);
            if (message == null)
            {
                var errorResult = this.LastErrorCode;
                // A Success code here is mapped to TimeOutError, so a null message never yields
                // Success.
                errorResult = errorResult == LisErrorCode.Success ? LisErrorCode.TimeOutError : errorResult;
                LisRecorder.RecordInfo(internalLogger, $"Controller({logIdentifier}) wait message fail. waitError is {errorResult}");
                return errorResult;
            }

            // A null convertor and a failed conversion both give MessageToObject, with obj left
            // null.
            obj = convertor == null ? null : convertor.ToObject(message, null);
            if (obj == null)
            {
                var convertError = LisErrorCode.MessageToObject;
                LisRecorder.RecordInfo(internalLogger, $"CDMS({logIdentifier}) convert response fail.");
                return convertError;
            }
            return LisErrorCode.Success;
        }
        #region LisProtocolController
        public override LisMessage CreateEmptyMsg()
        {
            return new CellaVisionMessage(internalLogger, encoding);
        }
        #endregion

        #region AstmProtocolController.
        protected override void OnWaitEtbx()
        {
            // Appends to the last entry of LastMsgContent, the frame being received.
            var record = LastMsgContent[LastMsgContent.Count - 1];
            // Running out of cached data ends the loop with parseState unchanged.
            while (!ReceiveCache.IsEof)
            {
                byte data = ReceiveCache.ReadByte();
                // PreHandleCtrl gets the first look at each byte. When it returns true, this
                // method stops without storing that byte.
                if (PreHandleCtrl(data))
                {
                    break;
                }
                else if (data == AstmKeyWord.FrmCtrlEtb ||
                         data == AstmKeyWord.FrmCtrlEtx)
                {
                    // The terminator is stored in the frame; IsEtbFrame and the merging code look
                    // for it there.
                    record.Add(data);
                    char recordType = GetLastRecordType();
                    // The type of the record just ended picks the next state: 'L' goes to FrmTcr,
                    // and any other type, '\0' included, goes to FrmC2.
                    this.parseState = recordType == "L".ElementAtOrDefault(0) ? AstmParseState.FrmTcr : AstmParseState.FrmC2;
                    break;
                }
                else if (record.Count <= 64000)
                {
                    record.Add(data);
                }
                else
                {
                    // 不可能有这么长的数据
                    LisRecorder.RecordInfo(internalLogger, "Frame 'Text' is too long, should be less than {0}.", (64000 - 7));
					HandleError();
                    break;
                }
            }
        }

        protected override List<byte[]> GetMessageFramesFromLastMsgContent()
        {
            var messageFrames = new List<byte[]>();
            var currentFrameRun = new List<ByteCollection>(); // 元素类型为ByteCollection
            // Frames collect into a run until one that does not end with ETB, which closes the
            // run; the run is then merged into one record. For example, frames ending ETB, ETB,
            // ETX, ETX give two records: the first three joined, then the last alone.
            foreach (var contentBytes in LastMsgContent)
            {
                currentFrameRun.Add(contentBytes);
                var isTranssmittedBlock = !this.IsEtbFrame(contentBytes);
                if (isTranssmittedBlock)
                {
                    PutCurrentFrameRunToMessageFrames(currentFrameRun, messageFrames);
                }
            }

            // 还有不是ETB帧的数据
            PutCurrentFrameRunToMessageFrames(currentFrameRun, messageFrames);

            return messageFrames;
        }

        private static void PutCurrentFrameRunToMessageFrames(List<ByteCollection> run, List<byte[]> messageFrames)
        {
            if (run.Count <= 0)
            {
                return;
            }

            var currentMerged = new List<byte>();
            foreach (var frame in run)
            {
                int len = frame.Count;
                // A one-byte frame holds only a number and adds nothing, and Math.Max keeps frames
                // of 2 to 4 bytes from giving a negative length. For example, an 11-byte frame
                // (number, 7 text bytes, ETX, two checksum characters) copies 7 bytes starting at
                // index 1.
                if (len > 1)
                {
                    int resultLen = len - 1 - 3; // -1, skip the frame_id; -3, skip ctrl-char, high-byte-checksum, low-byte-checksum
                    resultLen = Math.Max(0, resultLen);
                    var resultOfFrame = new byte[resultLen];
                    frame.CopyTo(1, resultOfFrame, 0, resultLen);

                    currentMerged.AddRange(resultOfFrame);
                }
            }

            // Clearing the shared run lets the caller start the next record in the same list. A
            // run that yields no bytes adds nothing to messageFrames.
            run.Clear();
            if (currentMerged.Count <= 0)
            {
                return;
            }
            messageFrames.Add(currentMerged.ToArray());
        }
#endregion

#region Util
        /// <summary>The frame is ended with ETB. (ETB结尾)</summary>
        private bool IsEtbFrame(ByteCollection frame)
        {
            int len = frame.Count;
            // Looks only at the last three bytes, newest first. A finished frame ends with the
            // terminator and two checksum characters, while a frame still being parsed ends with
            // the terminator itself. For example, [fn, 'R', ..., ETB, '3', 'A'] finds ETB at
            // len-3. The first ETB or ETX met decides, and finding neither means not ETB.
            for (int i = Math.Max(0, len - 3), j = len - 1; j >= i; j--)
            {
                var ch = frame[j];
                if (ch == AstmKeyWord.FrmCtrlEtb)
                {
                    return true;
                }
                if (ch == AstmKeyWord.FrmCtrlEtx)
                {
                    return false;
                }
            }
            return false;
        }

        /// <summary>返回最后一个Record的类型: H, P, O, R, C, M 或者 L</summary>
        /// <returns>Last record type</returns>
        private char GetLastRecordType()
        {
            char result = '\0';

            var frames = this.LastMsgContent;
            if (frames == null)
            {
                return result;
            }

            // 跟CellularVison结合找规律，这里先去掉E1394-97中ETB结尾的数据，优先取倒数第2个Frame的数据作为Record
            ByteCollection currentFrame = null;
            ByteCollection nextFrame = null;
            int readCount = frames.Count;
            // Walks back from the newest frame over the contiguous run of ETB frames and stops at
            // the first non-ETB frame once either slot is set. nextFrame ends as the earliest ETB
            // frame in that run, the first part of a record that was cut into parts and so the
            // only part showing its type letter. With no ETB run, the newest ETX frame is used.
            // For example, frames "H..ETX", "L..ETB", "..ETX" resolve to the L frame.
            for (int i = readCount - 1; i >= 0; i--)
            {
                var frame = frames[i];
                bool isEtbFrame = this.IsEtbFrame(frame);
                if (!isEtbFrame && (currentFrame != null || nextFrame != null))
                {
                    break;
                }
                if (!isEtbFrame)
                {
                    currentFrame = (currentFrame == null) ? frame : currentFrame;
                }
                else
                {
                    nextFrame = frame;
                }
            }

            var preferedFrame = (nextFrame != null) ? nextFrame : currentFrame;
            if (preferedFrame == null)
            {
                return result;
            }
            // Byte 1 is the first text byte after the frame number. A one-byte frame gives '\0'.
            char type = (char)preferedFrame.ElementAtOrDefault(1);
            return type;
        }
#endregion

#region Log
        private string GetLogIdentifier()
        {
            // Uses a null client when Stream is not a TcpStream. The static overload formats
            // "local -> remote" from NetworkHelper's endpoints.
            var tcpStream = this.Stream as TcpStream;
            var client = tcpStream == null ? null : tcpStream.Client;
            return GetLogIdentifier(client);
        }

        private static string GetLogIdentifier(TcpClient client)
        {
            var local = NetworkHelper.GetLocalEndPoint(client);
            var remote = NetworkHelper.GetRemoteEndPoint(client);

            return string.Format("{0} -> {1}", local, remote);
        }
#endregion
    }
}
