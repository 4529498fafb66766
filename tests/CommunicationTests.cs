/*
 * Drives the project's LIS and analyzer links end to end over real loopback sockets, and checks
 * the conversions and lookups those links rely on. Peer wraps the test's own end of a TCP
 * connection. Frame builds the exact bytes an ASTM frame should carry, so frames the code sends
 * can be compared byte for byte and frames it receives can be forged, including ones with bad
 * checksums. The ASTM tests follow the handshake order ENQ, ACK, frames each answered by ACK or
 * NAK, then EOT. Every blocking wait is bounded by a ten or fifteen second timeout, so a stuck
 * exchange fails the test instead of hanging it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.Serialization;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Quavito.Hematology.CommonTypes;
using Quavito.Hematology.CoreDomains;
using Quavito.Hematology.Libcommport;
using Quavito.Hematology.LisServicePlatform;
using Quavito.Hematology.Utility;
using Xunit;

namespace Quavito.Hematology.Tests
{
    /// <summary>
    /// The instrument links through their own code: ASTM to a LIS over TCP on 127.0.0.1, results
    /// from an analyzer over the native data link, and the conversions and test-type lookups they
    /// rest on.
    /// </summary>
    public class CommunicationTests
    {
        /// <summary>
        /// These are the standard ASCII control codes that the ASTM low-level exchange uses for
        /// link setup, frame framing and replies.
        /// </summary>
        private const byte Stx = 0x02, Etx = 0x03, Eot = 0x04, Enq = 0x05, Ack = 0x06, Nak = 0x15, Etb = 0x17;

        /// <summary>
        /// These are header, patient, order, result and terminator records, each ending in CR.
        /// Several tests share this read-only array and send each record as one frame. The receiver
        /// test expects the 7 in the header back as the message id.
        /// </summary>
        private static readonly string[] Records =
        {
            "H|\\^&|7||||||||ORU^R01\r", "P|1\r", "O|1|S001\r", "R|1|^^^WBC|6.5\r", "L|1|N\r",
        };

        /// <summary>Puts the given records in a message, and gives a message's records back.</summary>
        private sealed class RecordConvertor : ILisObjectConvertor
        {
            public ILisLogger Logger { get; set; }
            /// <summary>
            /// No query confirmation is offered, so the convertor only moves plain records.
            /// </summary>
            public bool CanConfirmQuery => false;
            public bool Confirm(object src, object response) => false;
            /// <summary>
            /// Each string is added as one record, and the method succeeds only if every Add
            /// succeeds; All stops at the first false, so later records are then not added.
            /// </summary>
            public bool ToMessage(object value, LisMessage msg) => ((string[])value).All(msg.Add);
            /// <summary>
            /// The message's records come back as a string array, which the LIS system test casts
            /// and compares with what it sent.
            /// </summary>
            public object ToObject(LisMessage msg, object reserve = null) => msg.Content.ToArray();
            public string GetFileSummary(object value) => string.Empty;
            public bool Equals(ILisObjectConvertor other) => ReferenceEquals(this, other);
            /// <summary>
            /// Clone hands back the same instance, and Equals is by reference, so a clone always
            /// equals its source.
            /// </summary>
            public object Clone() => this;
        }

        /// <summary>The other end of the link, played by the test.</summary>
        private sealed class Peer : IDisposable
        {
            private readonly TcpClient client;
            private readonly NetworkStream stream;

            public Peer(TcpClient client)
            {
                this.client = client;
                stream = client.GetStream();
                // Reads give up after ten seconds with an IOException, so a code path that never
                // answers fails the test instead of blocking it forever.
                stream.ReadTimeout = 10000;
            }

            public void Send(params byte[] bytes) => stream.Write(bytes, 0, bytes.Length);

            public byte ReadByte()
            {
                int b = stream.ReadByte();
                // A -1 means the other end closed; asserting here stops that from being cast to
                // the byte 0xFF.
                Assert.NotEqual(-1, b);
                return (byte)b;
            }

            /// <summary>Reads STX up to and including the closing LF.</summary>
            public byte[] ReadFrame()
            {
                // The first byte is taken as it comes without checking that it is STX; the test
                // catches a wrong byte when it compares the whole frame with Frame's output.
                var frame = new List<byte> { ReadByte() };
                while (frame[frame.Count - 1] != 0x0A) frame.Add(ReadByte());
                return frame.ToArray();
            }

            public void Dispose() => client.Close();
        }

        /// <summary>
        /// An ASTM frame: STX, FN ('1'..'7', '0'), text, ETB or ETX, checksum, CR LF. The checksum is
        /// the sum of FN, text and ETB or ETX modulo 256 as two upper-case hex digits, as ASTM
        /// E1381 has it.
        /// </summary>
        private static byte[] Frame(int index, string text, bool last, bool badChecksum = false)
        {
            // The frame number cycles modulo 8: index 1 gives '1', 7 gives '7', 8 gives '0' and 9
            // gives '1' again.
            byte fn = (byte)('0' + index % 8);
            byte[] body = Encoding.ASCII.GetBytes(text);
            byte end = last ? Etx : Etb;
            // Worked case: for FN '1' (49), text "P|1\r" (80+124+49+13 = 266) and ETB (23), the
            // total is 338, and 338 % 256 = 82, written as "52". The badChecksum option adds 1, so
            // the two digits are off by one.
            int sum = (fn + body.Sum(b => b) + end + (badChecksum ? 1 : 0)) % 256;
            return new[] { Stx, fn }.Concat(body).Concat(new[] { end })
                .Concat(Encoding.ASCII.GetBytes(sum.ToString("X2"))).Concat(new byte[] { 0x0D, 0x0A }).ToArray();
        }

        private static TcpClient Accept(TcpListener listener)
        {
            // The accept is bounded at ten seconds, so once Wait succeeds, reading Result does not
            // block.
            var accept = listener.AcceptTcpClientAsync();
            Assert.True(accept.Wait(10000), "no connection came");
            return accept.Result;
        }

        /// <summary>A connected pair on 127.0.0.1: the project's stream on one end, the test's peer on the other.</summary>
        private static AstmProtocolController ConnectedController(out Peer peer)
        {
            // Port 0 lets the system pick a free port, which is then read back from LocalEndpoint.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var client = new TcpClient();
            // Connecting before accepting works because the listener queues the connection in its
            // backlog.
            client.Connect(IPAddress.Loopback, ((IPEndPoint)listener.LocalEndpoint).Port);
            peer = new Peer(Accept(listener));
            // Only one connection is needed, and stopping the listener leaves the socket that was
            // already accepted open.
            listener.Stop();
            // The controller owns the client end through TcpStream, while the test keeps the
            // accepted end as the peer.
            return new AstmProtocolController(new TcpStream(new LisLoggerAdapter(), client));
        }

        private static LisAstmMessage Message(IEnumerable<string> records)
        {
            var msg = new LisAstmMessage(new LisLoggerAdapter());
            // The assertion makes a failed Add visible at once, instead of letting a short message
            // reach the sender.
            Assert.True(records.All(msg.Add));
            return msg;
        }

        [Fact]
        public void LisClient_SendsResultToLisAsNumberedAstmFramesWithChecksums()
        {
            // Nine frames, so the frame number runs 1..7, 0 and back to 1.
            string[] records = Records.Take(4).Concat(Enumerable.Range(2, 4).Select(i => "R|" + i + "|^^^RBC|4." + i + "\r")).Concat(Records.Skip(4)).ToArray();
            // The proxy under test connects to this port as a TCP client, playing the analyzer
            // side toward the test's LIS.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var finished = new ManualResetEvent(false);
            // The result starts as Unknown, so if WorkFinished never fires, the final assertion
            // fails.
            LisErrorCode result = LisErrorCode.Unknown;
            using (var proxy = new LisClientProxy(new LisLoggerAdapter()))
            {
                proxy.WorkFinished += (s, e) => { result = e.Result; finished.Set(); };
                proxy.Environment = new LisEnvironment
                {
                    Protocol = LisProtocol.Astm, ChannelType = LisChannel.TcpClient, NetIP = "127.0.0.1",
                    NetPort = ((IPEndPoint)listener.LocalEndpoint).Port, Convertor = new RecordConvertor(),
                };
                // PostResult has to return before the exchange completes, because the test only
                // starts answering the link after this call.
                Assert.True(proxy.PostResult(records));

                using (var lis = new Peer(Accept(listener)))
                {
                    // The sender opens with ENQ, and the test's ACK grants it the line.
                    Assert.Equal(Enq, lis.ReadByte());
                    lis.Send(Ack);
                    for (int i = 0; i < records.Length; i++)
                    {
                        // Each record travels in its own frame, numbered i+1 modulo 8, and only
                        // the last frame ends with ETX instead of ETB.
                        Assert.Equal(Frame(i + 1, records[i], i == records.Length - 1), lis.ReadFrame());
                        lis.Send(Ack);
                    }
                    // EOT comes only after the last frame has been acknowledged and releases the
                    // line.
                    Assert.Equal(Eot, lis.ReadByte());
                    // WorkFinished may be raised after EOT has been written, so the test waits for
                    // it before checking the result.
                    Assert.True(finished.WaitOne(10000));
                }
            }
            listener.Stop();
            Assert.Equal(LisErrorCode.Success, result);
        }

        [Fact]
        public void LisSystem_AcknowledgesAnalyzerFramesAndRaisesTheResult()
        {
            // Binding to port 0 and stopping at once yields a free port number for the proxy to
            // listen on.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();

            var connected = new ManualResetEvent(false);
            var arrived = new ManualResetEvent(false);
            object result = null;
            using (var proxy = new LisSystemProxy(new LisLoggerAdapter()))
            {
                // Any connection state change sets the event, and here the only expected change is
                // the analyzer connecting.
                proxy.ConnectionStateChanged += (s, e) => connected.Set();
                proxy.ResultArrived += (s, e) => { result = e.Result; arrived.Set(); };
                Assert.True(proxy.Run(new LisEnvironment
                {
                    Protocol = LisProtocol.Astm, ChannelType = LisChannel.TcpServer, NetIP = "127.0.0.1",
                    NetPort = port, Convertor = new RecordConvertor(),
                }));

                // The channel may start listening only after Run returns: retry until it does.
                var client = new TcpClient();
                // The loop makes up to 51 attempts, 100 ms apart. Once tries reaches 50 the filter
                // is false, so the SocketException propagates and fails the test.
                for (int tries = 0; ; tries++)
                {
                    try { client.Connect(IPAddress.Loopback, port); break; }
                    catch (SocketException) when (tries < 50) { Thread.Sleep(100); }
                }
                using (var analyzer = new Peer(client))
                {
                    // The test waits for the proxy to register the connection before sending ENQ.
                    Assert.True(connected.WaitOne(10000));
                    analyzer.Send(Enq);
                    Assert.Equal(Ack, analyzer.ReadByte());
                    for (int i = 0; i < Records.Length; i++)
                    {
                        analyzer.Send(Frame(i + 1, Records[i], i == Records.Length - 1));
                        // Every frame, including the last ETX frame, must get its own ACK before
                        // the next one is sent.
                        Assert.Equal(Ack, analyzer.ReadByte());
                    }
                    analyzer.Send(Eot);
                    // The result is raised only after EOT closes the message.
                    Assert.True(arrived.WaitOne(10000));
                }
            }
            // The convertor's ToObject returns the records in the order they arrived, so this
            // checks both content and order.
            Assert.Equal(Records, (string[])result);
        }

        [Fact]
        public void AstmReceiver_NaksBadChecksumOrFrameNumber_AcceptsTheResendAndDropsARepeat()
        {
            var controller = ConnectedController(out Peer analyzer);
            using (analyzer)
            {
                // WaitMessage blocks until a whole message has arrived, so it runs on a task while
                // the test plays the analyzer on this thread.
                var wait = Task.Run(() => controller.WaitMessage(15000));
                analyzer.Send(Enq);
                Assert.Equal(Ack, analyzer.ReadByte());

                // A checksum that is off by one is refused with NAK, and the receiver still
                // expects frame 1.
                analyzer.Send(Frame(1, Records[0], false, badChecksum: true));
                Assert.Equal(Nak, analyzer.ReadByte());
                // The resend keeps frame number 1 and is accepted.
                analyzer.Send(Frame(1, Records[0], false));
                Assert.Equal(Ack, analyzer.ReadByte());

                // Frame 3 arrives where 2 is expected, so it is refused.
                analyzer.Send(Frame(3, Records[1], false));
                Assert.Equal(Nak, analyzer.ReadByte());
                analyzer.Send(Frame(2, Records[1], false));
                Assert.Equal(Ack, analyzer.ReadByte());
                // A repeat of frame 2 is acknowledged, but the content check below shows that it
                // is not added a second time.
                analyzer.Send(Frame(2, Records[1], false));
                Assert.Equal(Ack, analyzer.ReadByte());

                // After the repeat, 3 is the expected number again, and ETX marks this frame as
                // the last one.
                analyzer.Send(Frame(3, Records[4], true));
                Assert.Equal(Ack, analyzer.ReadByte());
                analyzer.Send(Eot);

                Assert.True(wait.Wait(15000));
                Assert.NotNull(wait.Result);
                // Only accepted frames reach the content: the refused and repeated frames leave no
                // trace.
                Assert.Equal(new[] { Records[0], Records[1], Records[4] }, wait.Result.Content.ToArray());
                Assert.Equal(7, wait.Result.MsgId);
                Assert.Equal(LisMsgType.Evt, wait.Result.MsgType);
            }
        }

        [Fact]
        public void AstmSender_ResendsANakedFrameOnceThenFailsWithMoreNak()
        {
            var controller = ConnectedController(out Peer lis);
            using (lis)
            {
                // Send blocks until the exchange ends, so it runs on a task. LastErrorCode is read
                // on that task after Send returns.
                var send = Task.Run(() => { controller.Send(Message(Records)); return controller.LastErrorCode; });
                Assert.Equal(Enq, lis.ReadByte());
                lis.Send(Ack);
                byte[] first = lis.ReadFrame();
                Assert.Equal(Frame(1, Records[0], false), first);
                lis.Send(Nak);
                // After one NAK, the sender repeats the identical frame bytes.
                Assert.Equal(first, lis.ReadFrame());
                lis.Send(Nak);
                Assert.True(send.Wait(15000));
                // A second NAK on the same frame ends the send with MoreNak, so only one resend is
                // allowed.
                Assert.Equal(LisErrorCode.MoreNak, send.Result);
            }
        }

        [Fact]
        public void AstmSender_LisRefusingTheLinkIsAFailedSend()
        {
            var controller = ConnectedController(out Peer lis);
            using (lis)
            {
                var send = Task.Run(() => { controller.Send(Message(Records)); return controller.LastErrorCode; });
                Assert.Equal(Enq, lis.ReadByte());
                // A NAK in reply to ENQ refuses the link. The test requires only that the outcome
                // is not Success, without naming a specific code.
                lis.Send(Nak);
                Assert.True(send.Wait(15000));
                Assert.NotEqual(LisErrorCode.Success, send.Result);
            }
        }

        /// <summary>
        /// Builds a native parameter with a range of 4 to 10 and a fixed unit. The hidden argument
        /// picks between the YES and NO common values for Hideflag.
        /// </summary>
        private static DataTransNativeMethods.CtrParam Param(float value, string flag = "", bool hidden = false)
        {
            var p = DataTransNativeMethods.CtrParam.Empty;
            p.Val = value;
            p.High = 10;
            p.Low = 4;
            p.Unit = "10^9/L";
            p.Flag = flag;
            p.Hideflag = hidden ? CommportGenericNativeDefine.CommonValue.COMMONVALUE_YES : CommportGenericNativeDefine.CommonValue.COMMONVALUE_NO;
            return p;
        }

        [Fact]
        public void Analyzer_CountResultReachesTheServerAsAnAnalyzerResult()
        {
            // Members are copied out, changed and assigned back, which keeps the change when a
            // member is a value type, as EvtBloodCtr itself is.
            var ctr = DataTransNativeMethods.EvtBloodCtr.Empty;
            var info = ctr.info;
            info.SampleId = "S-0815";
            info.Tester = "admin";
            info.AnalyzeDateTime = new DateTime(2024, 3, 5, 7, 8, 9).ToCommportNativeDateTime();
            ctr.info = info;
            var report = ctr.reportParas;
            report.wbc = Param(6.5f);
            ctr.reportParas = report;

            // The nullable lets the test tell whether the arrival event ever fired.
            DataTransNativeMethods.EvtBloodCtr? received = null;
            // The server's data centre for the older transfer library, opened as the server opens
            // it: Open binds the transfer library's calls through kernel32's LoadLibrary first.
            using (var center = new FormerDataCenterHandle())
            using (var analyzer = new FormerIvdHandle())
            {
                // The handler keeps the structure exactly as the data centre delivered it, and
                // conversion happens later in the test.
                center.BloodCtrArrivedUnsafe += (s, e) => received = e.Ctr;
                Assert.True(center.Open("127.0.0.1", CommportGenericNativeDefine.IvdType.DMU, 0));
                Assert.True(analyzer.Open());
                Assert.True(analyzer.TransferCountResult(ctr));
            }

            Assert.NotNull(received);
            // The native structure is converted only here, so this checks both the transfer and
            // the mapping.
            AnalyzerResult result = received.Value.ToAnalyzerResult();
            Assert.Equal("S-0815", result.SampleInfo.SampleID);
            Assert.Equal("admin", result.AnalyzeInfo.Tester);
            // The analysis time has to survive the native date-time form to the second.
            Assert.Equal(new DateTime(2024, 3, 5, 7, 8, 9), result.AnalyzeInfo.AnalyseTime);
            ParamObject wbc = result.TestParameters.Single(p => p.Name == ParaNameWords.Wbc);
            // 6.5f is exactly representable as a float, so comparing it as a double is exact.
            Assert.Equal(6.5, wbc.Result);
            Assert.Equal("10^9/L", wbc.Unit);
            Assert.Equal(10.0, wbc.High);
        }

        [Fact]
        public void ToAnalyzerResult_MapsSentinelValuesFlagsAlertsAndReportBeforeResearch()
        {
            var ctr = DataTransNativeMethods.EvtBloodCtr.Empty;
            var info = ctr.info;
            info.Reagentdueflag = CommportGenericNativeDefine.CommonValue.COMMONVALUE_YES;
            ctr.info = info;
            var report = ctr.reportParas;
            report.wbc = Param(12.5f, "R@");
            // This sentinel value maps to the invalid-value text instead of a number.
            report.rbc = Param(-100000f);
            // A hidden parameter shows the invalid-value text as its result, and its real value is
            // kept in RefResult.
            report.hgb = Param(120f, hidden: true);
            // This second sentinel maps to the high-linearity text.
            report.plt = Param(-100002f);
            report.imgcount = Param(0.5f);
            ctr.reportParas = report;
            var research = ctr.researchParas;
            research.ig = Param(0.9f);
            ctr.researchParas = research;
            var alerts = ctr.alerts;
            alerts.Flags = new[]
            {
                DataTransNativeMethods.AbnormalType.ABNORMAL_ALERT_WBC_LEUKOCYTOSIS,
                DataTransNativeMethods.AbnormalType.ABNORMAL_ALERT_WBC_NEUTROPENIA,
                DataTransNativeMethods.AbnormalType.ABNORMAL_ALERT_WBC_LEUKOCYTOSIS,
            };
            // ValidCount covers all three entries, so the repeated leukocytosis flag is read as
            // well.
            alerts.ValidCount = 3;
            ctr.alerts = alerts;

            AnalyzerResult result = ctr.ToAnalyzerResult();
            // SingleOrDefault yields null for a missing name and throws on a duplicate, so each
            // lookup also checks that a name appears at most once.
            Func<string, ParamObject> param = name => result.TestParameters.SingleOrDefault(p => p.Name == name);

            Assert.Equal(12.5, param(ParaNameWords.Wbc).Result);
            Assert.Equal(ParamFlag.ReagentOverdue | ParamFlag.Dubitable | ParamFlag.OverLimit, param(ParaNameWords.Wbc).Flag);
            Assert.Equal(NativeDataTransConverter.InvalidParamValueText, param(ParaNameWords.Rbc).Result);
            Assert.Equal(NativeDataTransConverter.InvalidParamValueText, param(ParaNameWords.Hgb).Result);
            Assert.Equal(120.0, param(ParaNameWords.Hgb).RefResult);
            Assert.Equal(NativeDataTransConverter.highLinearityParamValueText, param(ParaNameWords.Plt).Result);
            // MCV is left at its Empty value and produces no parameter at all.
            Assert.Null(param(ParaNameWords.Mcv));
            Assert.Equal(0.5, param(ParaNameWords.ImgCount).Result);
            // The repeated flag appears once, and the alerts keep the order of their first
            // appearance.
            Assert.Equal(new[] { AbnormalAlert.WbcfLeukocytosis, AbnormalAlert.Neutropenia }, result.Alarms.GetAbnormalAlerts().ToArray());
        }

        [Fact]
        public void PatientInfo_SurvivesTheNativeStructureBothWays()
        {
            var si = new SampleInfo { RefGroup = "Adult", SampleTime = new DateTime(2024, 1, 2, 3, 4, 5), Submiter = "ward 3" };
            var pi = new PatientInfo
            {
                PatientID = "P-17", PatientName = "Ann", PatientLastName = "Lee", Gender = "F", Age = 14, AgeType = AgeType.Month,
                Birthday = new DateTime(2022, 11, 1), Department = "Paediatrics", BedNo = "12", ChargeType = "Insured",
            };

            DataTransNativeMethods.PatientInfo native = NativeDataTransConverter.ToNativePatientInfo(si, pi);
            var si2 = new SampleInfo();
            var pi2 = new PatientInfo();
            // The structure is read back into fresh objects passed by ref, so every value checked
            // below must have come through the native form.
            native.ToPatientInfo(ref si2, ref pi2);

            // Age was set as 14 and compares as the double 14.0.
            Assert.Equal(new object[] { "P-17", "Ann", "Lee", "F", 14.0, AgeType.Month, new DateTime(2022, 11, 1), "Paediatrics", "12", "Insured" },
                new object[] { pi2.PatientID, pi2.PatientName, pi2.PatientLastName, pi2.Gender, pi2.Age, pi2.AgeType, pi2.Birthday, pi2.Department, pi2.BedNo, pi2.ChargeType });
            // SubmissionTime was never set on the source, and it comes back null instead of a
            // default date.
            Assert.Equal(new object[] { "Adult", new DateTime(2024, 1, 2, 3, 4, 5), null, "ward 3" },
                new object[] { si2.RefGroup, si2.SampleTime, si2.SubmissionTime, si2.Submiter });

            // A null age must stay null through the native form instead of turning into 0.
            pi.Age = null;
            NativeDataTransConverter.ToNativePatientInfo(si, pi).ToPatientInfo(ref si2, ref pi2);
            Assert.Null(pi2.Age);
        }

        [Fact]
        public void ReportAlarms_AreOrderedByTestTypeAlarmOrder_AndTypesWithoutAlarmsDropped()
        {
            var alerts = new Dictionary<TestType, List<AbnormalAlert>>
            {
                { TestType.HbA1c, new List<AbnormalAlert> { AbnormalAlert.Neutrophilia } },
                { TestType.BloodRoutine, new List<AbnormalAlert> { AbnormalAlert.WbcfLeukocytosis, AbnormalAlert.Neutropenia } },
                { TestType.Smear, new List<AbnormalAlert> { AbnormalAlert.WbcScatterAbnormal } },
                { TestType.SAA, new List<AbnormalAlert> { AbnormalAlert.WbcLeukocypenia } },
            };

            Assert.Equal(
                new[] { AbnormalAlert.WbcLeukocypenia, AbnormalAlert.WbcfLeukocytosis, AbnormalAlert.Neutropenia, AbnormalAlert.Neutrophilia },
                ((ReportService)ReportService.Instance).GetOrderedAbnormalAlerts(alerts).ToArray());
        }

        [Fact]
        public void LisMessage_KeepsACharacterSplitAcrossTwoReceivedParts()
        {
            string record = "P|1||7||M\u00FCller^Anna\r";
            byte[] bytes = Encoding.UTF8.GetBytes(record);
            // 0xC3 is the lead byte of the two-byte UTF-8 form of the u with diaeresis, so the cut
            // falls inside that character.
            int cut = Array.IndexOf(bytes, (byte)0xC3) + 1;
            var msg = new LisAstmMessage(new LisLoggerAdapter());
            msg.ToMessage(new List<byte[]> { bytes.Take(cut).ToArray(), bytes.Skip(cut).ToArray() });
            // One intact record shows that the parts are joined before decoding; decoding each
            // part alone would break the character.
            Assert.Equal(new[] { record }, msg.Content.ToArray());
        }

        [Fact]
        public void TcpStream_IsNotAliveOnceClosed()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var client = new TcpClient();
            client.Connect(IPAddress.Loopback, ((IPEndPoint)listener.LocalEndpoint).Port);
            using (var lis = new Peer(Accept(listener)))
            {
                // The stream wraps a client that is already connected, so it reports alive before
                // anything is sent.
                var stream = new TcpStream(new LisLoggerAdapter(), client);
                Assert.True(stream.IsAlive);
                stream.Dispose();
                Assert.False(stream.IsAlive);
                // After Dispose, Read returns -1 instead of throwing.
                Assert.Equal(-1, stream.Read(new byte[8], 0, 8, 100));
            }
            listener.Stop();
        }

        [Fact]
        public void TestTypeLookups_ReadEachTypesOwnAttribute()
        {
            // Enum.GetValues returns the members in ascending value order, so each expected array
            // below is listed in that order.
            TestType[] all = Enum.GetValues(typeof(TestType)).Cast<TestType>().ToArray();
            Func<Func<TestType, bool>, TestType[]> which = rule => all.Where(rule).ToArray();

            Assert.Equal(new[] { TestType.BloodRoutine, TestType.SAA }, which(TestTypeHelper.IsAutoReexamTest));
            Assert.Equal(new[] { TestType.BloodRoutine, TestType.Crp, TestType.HbA1c, TestType.SAA }, which(TestTypeHelper.HasParam));
            Assert.Equal(new[] { TestType.BloodRoutine, TestType.HbA1c }, which(TestTypeHelper.IsMainTest));
            Assert.Equal(new[] { TestType.Crp, TestType.SAA }, which(TestTypeHelper.IsDefaultReportLatestResultTestType));
            Assert.Equal(new[] { TestType.Smear, TestType.ThirdPartyScanning }, which(TestTypeHelper.IsSuggestedMicroCheck));
            Assert.Equal(new[] { TestType.BloodRoutine }, which(TestTypeHelper.AllowShiftAuditMethod));
            // Compared directly as returned, so the order of the array also matters.
            Assert.Equal(new[] { TestType.BloodRoutine, TestType.Crp, TestType.SAA }, TestTypeHelper.GetSupportAlarmFlagTestTypes());
            Assert.Equal(new[] { TestType.BloodRoutine, TestType.Crp, TestType.HbA1c, TestType.SAA }, which(TestTypeHelper.IsSupportAlarm));

            // The analyze mode group a test was ordered under leads back to its test type.
            Assert.Equal(new[] { TestType.Unknown, TestType.BloodRoutine, TestType.Crp, TestType.Smear, TestType.HbA1c },
                new[] { AnalyzeModeGroup.None, AnalyzeModeGroup.BloodRoutine, AnalyzeModeGroup.Crp, AnalyzeModeGroup.Smear, AnalyzeModeGroup.A1c }
                    .Select(g => g.GetTest()).ToArray());
        }

        /// <summary>A worker that notes when it is given a job.</summary>
        private sealed class NotingWorker : ShortConnectionTcpWorker
        {
            /// <summary>
            /// Set on the first job and never reset, so a single wait detects any use.
            /// </summary>
            public readonly ManualResetEvent Used = new ManualResetEvent(false);

            protected override void Customize(ShortConnectionTcpWorkerEntry entry)
            {
                // The event is set before the entry goes on unchanged to the base worker.
                Used.Set();
                base.Customize(entry);
            }
        }

        [Fact]
        public void CellaVisionDmProxy_PingsThroughTheWorkerItWasGiven()
        {
            var worker = new NotingWorker();
            var proxy = new CellaVisionDmProxy();
            // The worker has to be set before BeginPing for the ping to go through it.
            proxy.SetWorker(worker);
            // Only the hand-over to the worker is checked, so nothing has to answer on port 1.
            proxy.BeginPing("127.0.0.1", 1);
            Assert.True(worker.Used.WaitOne(10000), "the given worker was not used");
            // The worker is cancelled and awaited so that it does not outlive the test.
            worker.CancelAndWaitForExit();
        }

        [Fact]
        public void LisStreamManager_RefusingANullEnvironment_StillFinalizes()
        {
            // The constructor and the finalizer are called by hand, as a throw on the finalizer
            // thread would end the test run.
            var manager = (LisStreamManager)FormatterServices.GetUninitializedObject(typeof(LisStreamManager));
            // Finalization is suppressed so the runtime never finalizes this half-built instance
            // on its own thread.
            GC.SuppressFinalize(manager);
            var ctor = typeof(LisStreamManager).GetConstructor(new[] { typeof(ILisLogger), typeof(LisEnvironment) });
            // Invoking a constructor on an existing instance runs it on that instance, and
            // reflection wraps what it throws in TargetInvocationException.
            var thrown = Assert.Throws<TargetInvocationException>(() => ctor.Invoke(manager, new object[] { new LisLoggerAdapter(), null }));
            Assert.IsType<ArgumentNullException>(thrown.InnerException);
            // Finalize is protected, so it is looked up with NonPublic binding flags.
            typeof(LisStreamManager).GetMethod("Finalize", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(manager, null);
            // The finalizer still marks the instance disposed, even though construction failed.
            Assert.True(manager.IsDisposed);
        }

        [Fact]
        public void LisEnvironment_EqualsItsClone()
        {
            var environment = new LisEnvironment
            {
                Protocol = LisProtocol.Astm, ChannelType = LisChannel.TcpClient, NetIP = "127.0.0.1", NetPort = 5100,
                Convertor = new AstmLisObjectConvertor(LisProtocolWords.LabXpertAstmV10, false, CommunicationGraphData.None, CommunicationGraphData.None),
            };
            // The clone must compare equal under the == operator, carrying over the protocol,
            // channel, address, port and convertor.
            Assert.True(environment == (LisEnvironment)environment.Clone());
        }
    }
}
