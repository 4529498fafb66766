/*
 * Implements the ASTM link layer that sends and receives LIS messages over an ILisStream. To send,
 * OnSend clears pending input and opens the link with ENQ. It then writes each byte array as one
 * frame (STX, FN, text, ETB or ETX, checksum, CR, LF), waits for ACK or NAK after each frame, and
 * ends with EOT. To receive, OnWaitMessage reads into ReceiveCache and drives a byte-by-byte state
 * machine kept in parseState, which collects frames into LastMsgContent, answers each frame and
 * reaches End after a valid ETX frame. OnGetLastMsg then strips the framing and builds a
 * LisAstmMessage.
 */
using System;
using Quavito.Hematology.LisServicePlatform;
using Quavito.Hematology.Utility;

namespace Quavito.Hematology.LisServicePlatform
{
    /// <summary>
    /// Astm-Lis2A消息解析协议通信控制类
    /// </summary>
    public class AstmProtocolController : ProtocolController
    {
        /// <summary>
        /// 初始化对象
        /// </summary>
        /// <param name="stream">请求通信的载体</param>
        public AstmProtocolController(ILisStream stream)
            : base(stream)
        {
            if (stream == null)
                throw new ArgumentNullException("stream");

            // readCtrl is only handed to RecordReadData in IsAccept. writeCache is five bytes
            // long, matching FrameTailLength, and is reused for the STX/FN header, the frame tail
            // and the expected checksum that ValidFrame compares against.
            readCtrl = new byte[1];
            writeCache = new byte[5];

            // Reception starts in Idle. There only an ENQ, handled by PreHandleCtrl, moves the
            // parser on to wait for frames.
            parseState = AstmParseState.Idle;
            stream.NoDelay = true;
        }

        /// <summary>
        /// 应用级确认
        /// </summary>
        public override bool CanAck
        {
            get
            {
                return base.CanAck;
            }
            set
            {
                // Only false reaches the base. A true value is dropped, and because the base flag
                // starts false, CanAck stays false for this controller, so Send never calls
                // OnWaitAck and WaitMessage never calls OnSenAck.
                if (value == false)//ASTM协议不支持应用级确认
                    base.CanAck = value;
            }
        }

        /// <summary>
        /// 计算出CheckSum值
        /// </summary>
        /// <param name="fn">帧号（10进制）</param>
        /// <param name="frame">帧内容</param>
        /// <param name="offset">帧的偏移</param>
        /// <param name="count">帧的计算长度</param>
        /// <param name="endFrameCtrlChar">帧的结束符（16进制）</param>
        /// <returns>返回校验字节</returns>
        public static byte[] CalcCheckSum1394_97(int fn, System.Collections.Generic.IList<byte> frame, int offset, int count, byte endFrameCtrlChar)
        {
            // Same sum as GetCheckSum, but returned in a new array instead of being written into
            // writeCache, and count is an end index, not a length. Example: FN 0x32 plus text 0x41
            // plus ETB 0x17 gives 0x8A, returned as the characters '8' and 'A'.
            int iCalVal = 0;
            iCalVal += fn;//FN
            for (int index = offset; index < count; index++)
            {
                iCalVal += frame[index];//Test
            }
            iCalVal += endFrameCtrlChar;//ETB/ETX
            // Only the low byte is kept, so a sum of 0x1B7 becomes 0xB7 and is printed as "B7".
            byte bCalcVal = (byte)(iCalVal % 0x100);
            string hexText = string.Format("{0:X2}", bCalcVal);
            return new byte[] { (byte)hexText[0], (byte)hexText[1] };
        }

        /// <summary>
        /// 新建一个Astm的消息体
        /// </summary>
        /// <returns>返回一个Astm消息体</returns>
        public override LisMessage CreateEmptyMsg()
        {
            // The new message gets this controller's logger, so problems found while building it
            // land in the same log.
            return new LisAstmMessage(internalLogger);
        }

        /// <summary>
        /// 发送一个消息
        /// </summary>
        /// <param name="content">待发送的消息内容</param>
        protected override void OnSend(System.Collections.Generic.IList<byte[]> content)
        {
            if (content == null)
            {
                LisRecorder.RecordInfo(internalLogger, "contain null content.");
                this.LastErrorCode = LisErrorCode.EmptyContent;
                return;
            }

            // EstablishDataLink first drains input already sent by the LIS, then sends ENQ and
            // waits for the answer. A failure there stops the send before any frame is written.
            if (EstablishDataLink() == false)
            {
                LisRecorder.RecordInfo(internalLogger, "establish data link is failed.");
                // A NAK to ENQ leaves Success behind: the LIS refused the link.
                if (LastErrorCode == LisErrorCode.Success)
                    LastErrorCode = LisErrorCode.LisReject;
                return;
            }

            // The CR LF tail bytes are set once here because SendFrame and GetCheckSum only
            // overwrite writeCache[0..2] afterwards.
            writeCache[3] = AstmKeyWord.FrmCtrlCR;
            writeCache[4] = AstmKeyWord.FrmCtrlLF;

            int nIndex = 0;
            foreach (byte[] frame in content)
            {
                nIndex++;//帧号从1开始，既写为(帧序号+1), 当帧数超过8时回到1
                // Only the last array is closed with ETX; every earlier one ends in ETB.
                bool isEndFrame = (nIndex == content.Count);
                int nMax = 0;
                // Each frame is written at most twice. A NAK (IsAccept false with LastErrorCode
                // still Success) leads to one resend; a second NAK leaves the loop with nMax at 2.
                for (; nMax < 2; nMax++)//最多重发超过2次
                {
                    // nIndex goes through ToFrameNo, so frames 1 to 7 carry FN '1' to '7', the
                    // eighth carries '0' and the ninth '1' again.
                    SendFrame(nIndex,frame,isEndFrame);
                    if (LisErrorCode.Success != LastErrorCode)
                    {
                        return;
                    }

                    bool bRet = IsAccept(false);
                    // IsAccept leaves LastErrorCode untouched on NAK. A non-Success code here
                    // therefore comes from a timeout, a stream error, an EOT from the LIS or
                    // cancellation, not from a plain NAK.
                    if (bRet == false && LisErrorCode.Success != LastErrorCode)
                    {
                        LisRecorder.RecordInfo(internalLogger, "send the {0} frame is failed, error is {1}.", nIndex, LastErrorCode);
                        return;
                    }
                    if (bRet)//发送成功
                    {
                        break;
                    }
                }
                
                // Reached only when both attempts were answered with NAK.
                if (nMax >= 2)
                {
                    this.LastErrorCode = LisErrorCode.MoreNak;
                    LisRecorder.RecordInfo(internalLogger, "Send frame-{0} failed ,more than the maximal degree.");
                    return;
                }
            }

            // EOT releases the link once every frame was acknowledged. LastErrorCode is then set
            // to Success whatever this write returned.
            SendCtrlKey(AstmKeyWord.CtrllEot);
            LastErrorCode = LisErrorCode.Success;
        }

        /// <summary>
        /// 等待Astm协议消息
        /// </summary>
        /// <returns>返回是否获取到最新消息</returns>
        protected override bool OnWaitMessage()
        {
            // If the previous parse finished a message, the state goes back to Idle and true is
            // returned without reading, so the next read starts by waiting for a new ENQ.
            // LastMsgContent is not touched here.
            if (parseState == AstmParseState.End)
            {
                parseState = AstmParseState.Idle;
                return true;
            }
 
            DateTime BeforeTime = DateTimeHelper.Now;
            int read = ReceiveCache.ReadFromStream(Stream, 200);
            DateTime AfterTime = DateTimeHelper.Now;
            // A negative read count is an error: StreamAbort while the cache still has room,
            // NotEnoughCache when FreeCapacity is zero.
            if (read < 0)
            {
                LastErrorCode = ((ReceiveCache.FreeCapacity > 0) ? LisErrorCode.StreamAbort : LisErrorCode.NotEnoughCache);
                internalLogger.Append(String.Format("{0}{1} Begin Receive Data", Environment.NewLine, BeforeTime.ToString("yyyy-MM-dd HH:mm:ss.fff")));
                internalLogger.Append(String.Format("Receive Data Error is {0}", LastErrorCode.ToString()));
                internalLogger.Append(String.Format("{0} Finish Receive Data", AfterTime.ToString("yyyy-MM-dd HH:mm:ss.fff")));
                return false;
            }
            // An empty cache leaves LastErrorCode at Success and returns false, which WaitMessage
            // treats as nothing received yet and keeps polling.
            if (ReceiveCache.Count <= 0)
                return false;

            internalLogger.Append(String.Format("{0}{1} Begin Receive Data", Environment.NewLine, BeforeTime.ToString("yyyy-MM-dd HH:mm:ss.fff")));
            // Only the bytes of this read are copied for the log; the parser still consumes them
            // from ReceiveCache.
            byte[] tempBytes = new byte[read];
            if (ReceiveCache.GetLastReadData(tempBytes))
                internalLogger.Append(tempBytes, 0, tempBytes.Length);
            else
                internalLogger.Append("ReceiveCache.GetLastReadData Error");
            internalLogger.Append(String.Format("{0}{1} Finish Receive Data", Environment.NewLine, AfterTime.ToString("yyyy-MM-dd HH:mm:ss.fff")));

            // Parsing resumes from the stored parseState, so a frame split across two reads
            // continues where the previous call stopped.
            return OnParseCache();
        }

        /// <summary>
        /// 从MsgContent得到一个字符帧体
        /// </summary>
        /// <returns>帧列表</returns>
        protected virtual System.Collections.Generic.List<byte[]> GetMessageFramesFromLastMsgContent()
        {
            System.Collections.Generic.List<byte[]> result = new System.Collections.Generic.List<byte[]>(LastMsgContent.Count);
            foreach (System.Collections.Generic.List<byte> content in LastMsgContent)
            {
                // Each stored frame is FN, text, C1, C2, because the ETB/ETX and CR LF are never
                // stored. So Count − 3 bytes from index 1 are exactly the text: FN '1', "ABC", C1,
                // C2 yields "ABC".
                byte[] frame = new byte[content.Count - 3];
                content.CopyTo(1, frame, 0, frame.Length);
                result.Add(frame);
            }

            return result;
        }

        /// <summary>
        /// 得到最近一次的消息
        /// </summary>
        /// <returns>具体的消息类型</returns>
        protected override LisMessage OnGetLastMsg()
        {
            // With no collected frames there is nothing to build.
            if (LastMsgContent.Count <= 0)
                return null;

            //变长异常处理
            try
            {
                LisAstmMessage msg = (this.CreateEmptyMsg() as LisAstmMessage);

                System.Collections.Generic.List<byte[]> tmp = GetMessageFramesFromLastMsgContent();
                tmp = (tmp == null) ? (new System.Collections.Generic.List<byte[]>()) : tmp;

                // ToMessage gets only the frame texts, in arrival order. A false result is logged
                // and null is returned, so WaitMessage goes on waiting.
                if (msg.ToMessage(tmp))
                {
                    this.OnGotLastMessageOK(msg, LastMsgContent);

                    return msg;
                }
                //character is illegal
                LisRecorder.RecordInfo(internalLogger, "the message content is invalid");
                return null;
            }
            finally
            {
                // Runs on every path, including an exception from ToMessage, so the next message
                // starts with an empty frame list.
                LastMsgContent.Clear();
            }
        }

        /// <summary>
        /// 输出一个整数所对应的FN值
        /// </summary>
        /// <param name="count">数目(必须大于0)</param>
        /// <returns>FN值</returns>
        public static byte ToFrameNo(int count)
        {
            // FN is the count modulo 8 written as an ASCII digit: 1 gives '1' (0x31), 8 gives '0',
            // 9 gives '1'. Zero or a negative count throws.
            if (count <= 0)
                throw new System.InvalidOperationException();

            count %= kFnMode;//数目除以mode
            return (byte)(count + 0x30);//数目转为FN
        }     

        /// <summary>
        /// Before ENQ, input the LIS has already sent is read and parsed, and each completed
        /// message is dropped by resetting parseState, until a read completes nothing or Canceling
        /// is set. ENQ is then sent and IsAccept(true) waits: ACK returns true, an EOT is logged
        /// and skipped, and NAK returns false with LastErrorCode unchanged.
        /// </summary>
        private bool EstablishDataLink()
        {
            //preprocess
            OnWaitMessage();
            while (!this.Canceling)
            {
                if (OnWaitMessage() == false)
                    break;
                //丢弃消息
                this.parseState = AstmParseState.Idle;
            }


            //establish data link
            SendCtrlKey(AstmKeyWord.CtrllEnq);
            if (LastErrorCode != LisErrorCode.Success)
            {
                return false;
            }

            bool ignoreEot = true;
            return IsAccept(ignoreEot);
        }

        /// <summary>
        /// This controller does not read or write messages through files; both file methods only
        /// set FileWriteError.
        /// </summary>
        public override void Write(LisMessage msg, string fullFilePath)
        {
            LastErrorCode = LisErrorCode.FileWriteError;
        }

        public override LisMessage Read(string fullFilePath)
        {
            LastErrorCode = LisErrorCode.FileWriteError;  
            return null;
        }         

        /// <summary>
        /// Writes one frame in three writes: STX and FN from writeCache, then the text, then the
        /// five-byte tail. Each write stores its result in LastErrorCode and stops on failure, and
        /// OnSend checks the code after the call. index is the 1-based frame count that ToFrameNo
        /// turns into FN.
        /// </summary>
        private void SendFrame(int index, byte[] frame, bool isEndFrame)
        {
            byte indexFlag = ToFrameNo(index);
            writeCache[0] = AstmKeyWord.FrmCtrlStx;
            writeCache[1] = indexFlag;
			
            internalLogger.Append(String.Format("{0}{1} Begin Send Data", Environment.NewLine, DateTimeHelper.Now.ToString("yyyy-MM-dd HH:mm:ss.fff")));
            LastErrorCode = Stream.Write(writeCache, 0, 2);
            internalLogger.Append(writeCache, 0, 2);
            if (LisErrorCode.Success == LastErrorCode)
            {
                LisRecorder.RecordWriteData(internalLogger, writeCache, 0, 2);
            }
            else
            {
                LisRecorder.RecordInfo(internalLogger, "It's failed to write 'SB', error code is {0}.", LastErrorCode);
                return;
            }
			
            // A null frame reports EmptyContent and stops before the tail is written.
            if (frame != null)
            {
                LastErrorCode = Stream.Write(frame, 0, frame.Length);
                internalLogger.Append(frame, 0, frame.Length);
            }
            else
            {
                LastErrorCode = LisErrorCode.EmptyContent;
            }
            if (LisErrorCode.Success == LastErrorCode)
            {
                LisRecorder.RecordWriteData(internalLogger, frame, 0, frame.Length);
            }
            else
            {
                LisRecorder.RecordInfo(internalLogger, "It's failed to write 'Content', error code is {0}.", LastErrorCode);
                return;
            }
			
            writeCache[0] = !isEndFrame ? AstmKeyWord.FrmCtrlEtb : AstmKeyWord.FrmCtrlEtx;
            // The checksum covers FN, text and the ETB/ETX byte, as in CalcCheckSum1394_97.
            // ValidFrame checks incoming frames the same way. The result lands in writeCache[1..2],
            // between the terminator in [0] and CR LF in [3..4].
            GetCheckSum(indexFlag, frame, 0, frame.Length, writeCache[0]);
            LastErrorCode = Stream.Write(writeCache, 0, AstmKeyWord.FrameTailLength);
            internalLogger.Append(writeCache, 0, AstmKeyWord.FrameTailLength);
            internalLogger.Append(String.Format("{0}{1} Finish Send Data", Environment.NewLine, DateTimeHelper.Now.ToString("yyyy-MM-dd HH:mm:ss.fff")));
            if (LisErrorCode.Success == LastErrorCode)
            {
                LisRecorder.RecordWriteData(internalLogger, writeCache, 0, AstmKeyWord.FrameTailLength);
            }
            else
            {
                LisRecorder.RecordInfo(internalLogger, "It's failed to write 'EB CR', error code is {0}.", LastErrorCode);
            }
        }

        /// <summary>
        /// Waits for the peer's one-byte answer. Each pass reads into ReceiveCache and scans the
        /// unread bytes: ACK returns true, NAK returns false without changing LastErrorCode, and
        /// EOT is either skipped (ignoreEot) or sets LisReject. Any other byte is dropped. The wait
        /// ends with TimeOutError after more than 4000 ms of TickCount, or with UserAborted once
        /// Canceling is set.
        /// </summary>
        private bool IsAccept(bool ignoreEot)
        {
            int rtime = Environment.TickCount;
            while (!this.Canceling)
            {
                DateTime BeforeTime = DateTimeHelper.Now;
                int read = ReceiveCache.ReadFromStream(Stream, 200);
                DateTime AfterTime = DateTimeHelper.Now;
                if (read < 0)
                {
                    // A failed read takes the stream's own error code rather than a
                    // controller-specific one.
                    LastErrorCode = Stream.LastErrorCode;
                    internalLogger.Append(String.Format("{0}{1} Begin Receive Data", Environment.NewLine, BeforeTime.ToString("yyyy-MM-dd HH:mm:ss.fff")));
                    internalLogger.Append(String.Format("Receive Data Error is {0}", LastErrorCode.ToString()));
                    internalLogger.Append(String.Format("{0} Finish Receive Data", AfterTime.ToString("yyyy-MM-dd HH:mm:ss.fff")));
                    return false;
                }
                else if(read>0)
                {
                    internalLogger.Append(String.Format("{0}{1} Begin Receive Data", Environment.NewLine, BeforeTime.ToString("yyyy-MM-dd HH:mm:ss.fff")));
                    byte[] tempBytes = new byte[read];
                    if (ReceiveCache.GetLastReadData(tempBytes))
                        internalLogger.Append(tempBytes, 0, tempBytes.Length);
                    else
                        internalLogger.Append("ReceiveCache.GetLastReadData Error");
                    internalLogger.Append(String.Format("{0}{1} Finish Receive Data", Environment.NewLine, AfterTime.ToString("yyyy-MM-dd HH:mm:ss.fff")));
                }

                LisRecorder.RecordReadData(internalLogger, readCtrl, 0, read);
                // Scanning stops at the first ACK or NAK; bytes after it stay in ReceiveCache for
                // the next reader.
                while (!ReceiveCache.IsEof)
                {
                    byte nCtrl = ReceiveCache.ReadByte();

                    if (nCtrl == AstmKeyWord.CtrllAck)
                        return true;

                    if (nCtrl == AstmKeyWord.CtrllNak)
                        return false;

                    if (nCtrl == AstmKeyWord.CtrllEot)
                    {
                        if (ignoreEot)
                            LisRecorder.RecordInfo(internalLogger, "received eot, could be last message.");
                        else
                        {
                            LastErrorCode = LisErrorCode.LisReject;
                            LisRecorder.RecordInfo(internalLogger, "LIS system close the session.");
                            return false;
                        }
                    }
                }
                
                // The 4000 ms limit is counted from entry, not from the last byte seen, and is
                // checked only after the cache has been drained.
                if (Math.Abs(Environment.TickCount - rtime) > 4000)
                {
                    LastErrorCode = LisErrorCode.TimeOutError;
                    return false;
                }
            }

            LastErrorCode = LisErrorCode.UserAborted;
            return false;
        }

        /// <summary>
        /// Runs the receive state machine. Each handler consumes bytes for the current state and
        /// sets the next one: Idle (ENQ), FrmIdle (STX), FrmStx (FN), FrmFN (text up to ETB/ETX).
        /// An ETB frame then goes through C1, C2, CR, LF, and an ETX frame through TC1, TC2, TCR,
        /// TLF. Returns true only at End, and false when input runs out mid-message or a reply
        /// cannot be written.
        /// </summary>
        private bool OnParseCache()
        {
            if (parseState == AstmParseState.End)
                return true;
            while (!ReceiveCache.IsEof)
            {
                switch (parseState)
                {
                    case AstmParseState.Idle://等待链路！
                        OnWaitEnq();
                        break;

                    case AstmParseState.FrmIdle://等待帧头！
                        OnWaitStx();
                        break;

                    case AstmParseState.FrmStx://等待帧序！
                        OnWaitFN();
                        break;

                    case AstmParseState.FrmFN://等待接收帧的取后5位之前的Frame内容！
                        OnWaitEtbx();
                        break;

                    case AstmParseState.FrmEtb://等待帧 校验和
                        OnWaitC1();
                        break;

                    case AstmParseState.FrmC1://等待帧 校验和
                        OnWaitC2();
                        break;

                    case AstmParseState.FrmC2://等待接收帧尾 第一个CR
                        OnWaitCR();
                        break;

                    case AstmParseState.FrmCR://等待接收帧尾 第一个LF
                        OnWaitLF();
                        break;

                    case AstmParseState.FrmEtx://等待帧 校验和
                        OnWaitTC1();
                        break;

                    case AstmParseState.FrmTC1://等待帧 校验和
                        OnWaitTC2();
                        break;

                    case AstmParseState.FrmTC2://等待帧 第二个CR
                        OnWaitTcr();
                        break;

                    case AstmParseState.FrmTcr://等待帧 第二个LF
                        OnWaitTlf();
                        break;
                }

                // A failed ACK or NAK write stops parsing, and the caller sees the error code.
                if (LisErrorCode.Success != LastErrorCode)
                    return false;

                if (parseState == AstmParseState.End)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Drops bytes until PreHandleCtrl consumes a control byte. Only ENQ moves on to FrmIdle;
        /// ACK, NAK and EOT keep the parser in Idle.
        /// </summary>
        private void OnWaitEnq()
        {
            while (!ReceiveCache.IsEof)
            {
                byte nValue = ReceiveCache.ReadByte();
                if (PreHandleCtrl(nValue))
                    break;
            }
        }

        private void OnWaitStx()
        {
            while (!ReceiveCache.IsEof)
            {
                byte nValue = ReceiveCache.ReadByte();
                if (PreHandleCtrl(nValue))
                    break;
                if (nValue == AstmKeyWord.FrmCtrlStx)
                {
                    // A new collection is started for every STX, so LastMsgContent holds one entry
                    // per frame in arrival order, the last being the frame still being read.
                    LastMsgContent.Add(new ByteCollection());
                    parseState = AstmParseState.FrmStx;
                    break;
                }
            }
        }

        private void OnWaitFN()
        {
            if (ReceiveCache.IsEof)
                return;

            byte nValue = ReceiveCache.ReadByte();
            if (PreHandleCtrl(nValue))
                return;

            ByteCollection bytesFrame = LastMsgContent[LastMsgContent.Count - 1];
            // FN is stored unchecked here; ValidFrame compares it once the frame is complete.
            bytesFrame.Add(nValue);
            parseState = AstmParseState.FrmFN;
        }

        /// <summary>
        /// Collects text bytes into the current frame. The terminator is not stored: which one
        /// arrived is kept only in parseState and later passed to ValidFrame. Control bytes inside
        /// the text are taken by PreHandleCtrl and never stored.
        /// </summary>
        protected virtual void OnWaitEtbx()
        {
            ByteCollection bytesFrame = LastMsgContent[LastMsgContent.Count - 1];
            while (!ReceiveCache.IsEof)
            {
                byte nValue = ReceiveCache.ReadByte();
                if (PreHandleCtrl(nValue))
                    break;
                if (nValue == AstmKeyWord.FrmCtrlEtb)
                {
                    parseState = AstmParseState.FrmEtb;
                    break;
                }
                else if (nValue == AstmKeyWord.FrmCtrlEtx)
                {
                    parseState = AstmParseState.FrmEtx;
                    break;
                }
                else
                {
                    // The length test counts the FN byte too, so the collection can reach
                    // FrameMaxLenth + 1 bytes before the next text byte triggers a NAK through
                    // HandleError.
                    if (bytesFrame.Count <= AstmKeyWord.FrameMaxLenth)
                        bytesFrame.Add(nValue);
                    else
                    {
                        LisRecorder.RecordInfo(internalLogger, "Frame 'Text' is too long, should be less than {0}.", AstmKeyWord.FrameTextMaxLenth);
                        HandleError();
                        break;
                    }
                }
            }
        }

        private void OnWaitC1()
        {
            if (ReceiveCache.IsEof)
                return;

            byte nValue = ReceiveCache.ReadByte();
            if (PreHandleCtrl(nValue))
                return;

            ByteCollection bytesFrame = LastMsgContent[LastMsgContent.Count - 1];
            // The checksum characters go after the text, giving the FN, text, C1, C2 layout that
            // ValidFrame and GetMessageFramesFromLastMsgContent rely on.
            bytesFrame.Add(nValue);
            parseState = AstmParseState.FrmC1;
        }

        private void OnWaitC2()
        {
            if (ReceiveCache.IsEof)
                return;

            byte nValue = ReceiveCache.ReadByte();
            if (PreHandleCtrl(nValue))
                return;

            ByteCollection bytesFrame = LastMsgContent[LastMsgContent.Count - 1];
            bytesFrame.Add(nValue);
            parseState = AstmParseState.FrmC2;
        }

        private void OnWaitCR()
        {
            if (ReceiveCache.IsEof)
                return;

            byte nValue = ReceiveCache.ReadByte();
            if (PreHandleCtrl(nValue))
                return;

            // Any byte other than CR after the checksum is answered with NAK through HandleError,
            // which drops the frame.
            if (nValue == AstmKeyWord.FrmCtrlCR)
            {
                parseState = AstmParseState.FrmCR;
                return;
            }
            LisRecorder.RecordInfo(internalLogger, "Frame 'CR' is error, value received is {0:X2}.", nValue);
            HandleError();
        }

        private void OnWaitLF()
        {
            if (ReceiveCache.IsEof)
                return;

            byte nValue = ReceiveCache.ReadByte();
            if (PreHandleCtrl(nValue))
                return;

            if (nValue != AstmKeyWord.FrmCtrlLF)
            {
                LisRecorder.RecordInfo(internalLogger, "Frame 'LF' is error, value received is {0:X2}.", nValue);
                HandleError();
                return;
            }
            
            // Intermediate frames are validated with ETB as the terminator in the checksum sum.
            bool isValid = ValidFrame(AstmKeyWord.FrmCtrlEtb);
            SendCtrlKey(isValid ? AstmKeyWord.CtrllAck : AstmKeyWord.CtrllNak);
            if (LastErrorCode != LisErrorCode.Success)
            {
                parseState = AstmParseState.Idle;
                return;
            }

            // After a NAK the current frame is dropped and the resend is awaited from STX.
            if (!isValid)
                LastMsgContent.RemoveAt(LastMsgContent.Count - 1);
            parseState = AstmParseState.FrmIdle;
        }

        private void OnWaitTC1()
        {
            if (ReceiveCache.IsEof)
                return;

            byte nValue = ReceiveCache.ReadByte();
            if (PreHandleCtrl(nValue))
                return;

            ByteCollection bytesFrame = LastMsgContent[LastMsgContent.Count - 1];
            bytesFrame.Add(nValue);
            parseState = AstmParseState.FrmTC1;
        }

        private void OnWaitTC2()
        {
            if (ReceiveCache.IsEof)
                return;

            byte nValue = ReceiveCache.ReadByte();
            if (PreHandleCtrl(nValue))
                return;

            ByteCollection bytesFrame = LastMsgContent[LastMsgContent.Count - 1];
            bytesFrame.Add(nValue);
            parseState = AstmParseState.FrmTC2;
        }

        private void OnWaitTcr()
        {
            if (ReceiveCache.IsEof)
                return;

            byte nValue = ReceiveCache.ReadByte();
            if (PreHandleCtrl(nValue))
                return;

            if (nValue == AstmKeyWord.FrmCtrlCR)
            {
                parseState = AstmParseState.FrmTcr;
                return;
            }
            LisRecorder.RecordInfo(internalLogger, "Frame 'CR' is error, value received is {0:X2}.", nValue);
            HandleError();
        }

        private void OnWaitTlf()
        {
            if (ReceiveCache.IsEof)
                 return;

            byte nValue = ReceiveCache.ReadByte();
            if (PreHandleCtrl(nValue))
                return;

            if (nValue != AstmKeyWord.FrmCtrlLF)
            {
                LisRecorder.RecordInfo(internalLogger, "Frame 'LF' is error, value received is {0:X2}.", nValue);
                HandleError();
                return;
            }

            // The ETX frame closes the message. A valid frame sets End, so OnParseCache returns
            // true. An invalid frame is removed and its resend awaited from STX, unless the NAK
            // write failed, in which case parsing restarts at Idle.
            bool isValid = ValidFrame(AstmKeyWord.FrmCtrlEtx);
            SendCtrlKey(isValid ? AstmKeyWord.CtrllAck : AstmKeyWord.CtrllNak);
            if (isValid)
                parseState = AstmParseState.End;
            else
            {
                if (LastErrorCode != LisErrorCode.Success)
                    parseState = AstmParseState.Idle;
                else
                {
                    LastMsgContent.RemoveAt(LastMsgContent.Count - 1);
                    parseState = AstmParseState.FrmIdle;
                }
            }
        }

        /// <summary>
        /// Called for every received byte in every state, so these control values never reach frame
        /// content. ACK or NAK while receiving drops the message. EOT drops unfinished frames but
        /// keeps a message already at End so it can still be read. ENQ clears frames, sends ACK and
        /// waits for STX, or falls back to Idle if the ACK write failed. Returns true when it
        /// consumed the byte.
        /// </summary>
        protected bool PreHandleCtrl(byte byteTemp)
        {
            //链路控制
            if (byteTemp == AstmKeyWord.CtrllAck || byteTemp == AstmKeyWord.CtrllNak)
            {
                parseState = AstmParseState.Idle;
                LastMsgContent.Clear();
                return true;
            }
            if (byteTemp == AstmKeyWord.CtrllEot)
            {
                if (parseState != AstmParseState.End)
                {
                    parseState = AstmParseState.Idle;
                    LastMsgContent.Clear();
                }
                return true;
            }
            //应对异常
            if (byteTemp == AstmKeyWord.CtrllEnq)
            {
                LastMsgContent.Clear();
                SendCtrlKey(AstmKeyWord.CtrllAck);
                if (LastErrorCode == LisErrorCode.Success)
                    parseState = AstmParseState.FrmIdle;
                else
                    parseState = AstmParseState.Idle;
                return true;
            }

            return false;
        }

        /// <summary>
        /// Answers a bad frame with NAK. If the NAK was written, only the current frame is removed
        /// and the next STX is awaited for the resend; if the write failed, all frames are dropped
        /// and the parser returns to Idle.
        /// </summary>
        protected void HandleError()
        {
            //应对异常
            SendCtrlKey(AstmKeyWord.CtrllNak);
            if (LastErrorCode == LisErrorCode.Success)
            {
                LastMsgContent.RemoveAt(LastMsgContent.Count - 1);
                parseState = AstmParseState.FrmIdle;
            }
            else
            {
                LastMsgContent.Clear();
                parseState = AstmParseState.Idle;
            }
        }

        /// <summary>
        /// Writes one control byte and stores the stream's result in LastErrorCode. A disposed
        /// stream becomes StreamDisposed instead of an exception, so callers only check
        /// LastErrorCode.
        /// </summary>
        private void SendCtrlKey(byte ctrlkey)
        {
            try
            {
                internalLogger.Append(String.Format("{0}{1} Begin Send Data", Environment.NewLine, DateTimeHelper.Now.ToString("yyyy-MM-dd HH:mm:ss.fff")));
                LastErrorCode = Stream.WriteByte(ctrlkey);
                internalLogger.Append(new byte[1] { ctrlkey }, 0, 1);
                internalLogger.Append(String.Format("{0}{1} Finish Send Data", Environment.NewLine, DateTimeHelper.Now.ToString("yyyy-MM-dd HH:mm:ss.fff")));
                if (LastErrorCode == LisErrorCode.Success)
                {
                    LisRecorder.RecordWriteData(internalLogger, new byte[1] { ctrlkey }, 0, 1);
                }
                else
                {
                    LisRecorder.RecordInfo(internalLogger, "SendCtrlKey is failed,  LastErrorCode={0}", LastErrorCode);
                }
            }
            catch (ObjectDisposedException ex)
            {
                LastErrorCode = LisErrorCode.StreamDisposed;
                LisRecorder.RecordInfo(internalLogger, ex);
            }
        }

        /// <summary>
        /// Checks the newest frame. It must hold text (more than FN plus two checksum characters)
        /// and carry the FN expected for its position. Unless validatingCheckSum is false, its
        /// checksum must also match.
        /// </summary>
        private bool ValidFrame(byte endFrameCtrlChar)
        {
            ByteCollection bytesFrame = LastMsgContent[LastMsgContent.Count - 1];
            int nLen = bytesFrame.Count - 3;
            if (nLen <= 0)
            {
                LisRecorder.RecordInfo(internalLogger, "frame don't contains 'Content'");
                return false;
            }

            // A frame identical to the previous one, FN included, is a resend after a lost ACK. It
            // is removed and reported valid, so it is ACKed again without being stored twice.
            if (LastMsgContent.Count > 1)
            {
                ByteCollection tmp = LastMsgContent[LastMsgContent.Count - 2];
                if (tmp[0] == bytesFrame[0] && tmp.Count == bytesFrame.Count)
                {
                    int nTemp = 1;
                    for (; nTemp < tmp.Count; nTemp++)
                    {
                        if (tmp[nTemp] != bytesFrame[nTemp])
                        {
                            break;
                        }
                    }
                    if(nTemp >= tmp.Count)
                    {
                        LastMsgContent.Remove(bytesFrame);
                        return true;
                    }
                }
            }

            // The expected FN follows the frame's position in LastMsgContent, so the third frame
            // must carry '3' and the ninth '1'.
            byte FN = ToFrameNo(LastMsgContent.Count);
            if (bytesFrame[0] != FN)
            {
                LisRecorder.RecordInfo(internalLogger, "frame's 'FN' is wrong, value is {0:X2}, should be {1:X2}", bytesFrame[0], FN);
                return false;
            }

            int nPos = bytesFrame.Count - 2;
            // count is an end index, so the range covers only the text, without FN and the two
            // received checksum characters; the frame's ETB/ETX is added. The expected value is
            // left in writeCache[1..2], so this must not run while a frame is being written.
            GetCheckSum(FN, bytesFrame, 1, bytesFrame.Count - 2, endFrameCtrlChar);
            // With validatingCheckSum false, any pair of checksum characters passes.
            bool bRet = !this.validatingCheckSum ||
                ((writeCache[1] == bytesFrame[nPos]) && (writeCache[2] == bytesFrame[nPos + 1]));
            if (!bRet)
            {
                LisRecorder.RecordInfo(internalLogger, "'CheckSum's value is ({0:X2}:{1:X2}), should be ({2:X2}:{3:X2})",
                    bytesFrame[nPos], bytesFrame[nPos + 1], writeCache[1], writeCache[2]);
            }
            return bRet;
        }
        
        /// <summary>
        /// Sums fn, frame[offset..count−1] (count is an end index) and the ETB/ETX byte modulo 256
        /// and writes the result to writeCache[1..2] as two uppercase hex characters. Example: FN
        /// '1' (0x31) + "AB" (0x41 + 0x42) + ETX (0x03) = 0xB7, giving 'B' (0x42) and '7' (0x37).
        /// </summary>
        private void GetCheckSum(int fn, System.Collections.Generic.IList<byte> frame, int offset, int count, byte endFrameCtrlChar)
        {
            // An int sum cannot overflow here: even FrameMaxLenth + 1 bytes of 0xFF add up to
            // about 16.3 million.
            int iCalVal = 0;
            iCalVal += fn;//FN
            
            for (int index = offset; index < count; index++)
            {
                iCalVal += frame[index];//Test
            }
            iCalVal += endFrameCtrlChar;//ETB/ETX

            byte bCalcVal = (byte)(iCalVal % 0x100);
            string lis = string.Format("{0:X2}", bCalcVal);

            writeCache[1] = (byte)lis[0];
            writeCache[2] = (byte)lis[1];
        }

        #region const memtion

        /// <summary>
        /// 最大的帧序数
        /// </summary>
        private const int kFnMode = 8;

        #endregion

        #region data meMtion

        /// <summary>
        /// 解析状态
        /// </summary>
        protected AstmParseState parseState;

        /// <summary>
        /// 是否验证CheckSum的准确性： true验证（缺省值）， false不验证 （为测试预留）
        /// </summary>
        protected bool validatingCheckSum = true;

        /// <summary>
        /// 共享数组缓冲区： 写
        /// </summary>
        private byte[] writeCache;

        /// <summary>
        /// 共享数组缓冲区：读链路
        /// </summary>
        private byte[] readCtrl;

        #endregion
    }
}
