using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Security;
using System.ServiceModel;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Xml;
using Quavito.Hematology.Applications;
using Quavito.Hematology.CommonTypes;
using Quavito.Hematology.LabXpertServices;
using Xunit;
using AnalyzerChannelType = Quavito.Hematology.CommonTypes.AnalyzerChannelType;
using ClientOperateResult = Quavito.Hematology.Applications.ClientOperateResult;
using SampleModelDto = Quavito.Hematology.LabXpertServices.SampleModelDto;
using CommunicationChannel = Quavito.Hematology.CommonTypes.CommunicationChannel;
using CommunicationContentType = Quavito.Hematology.LabXpertServices.CommunicationContentType;
using LogOnType = Quavito.Hematology.CommonTypes.LogOnType;
using UserReturnType = Quavito.Hematology.LabXpertServices.UserReturnType;

namespace Quavito.Hematology.Tests
{
    /// <summary>The running server with an analyzer and a LIS on 127.0.0.1, both played by the
    /// test's sockets over HL7 (MLLP framing: SB, message, EB CR); it runs under script(1), whose
    /// terminal lets Mono turn Ctrl+C into the server's stop.</summary>
    [Collection("ServerProcess")]
    public partial class AnalyzerLisTests : IDisposable
    {
        private const byte Sb = 0x0B, Eb = 0x1C, Cr = 0x0D;

        private readonly string dir = Path.Combine(Path.GetTempPath(), "hema-" + Guid.NewGuid().ToString("N"));
        private readonly string data;
        private readonly int port;
        private readonly BasicHttpBindingExt binding = new BasicHttpBindingExt { SendTimeout = TimeSpan.FromSeconds(25) };
        private Process server;
        private int pid;
        private string clientId;

        public AnalyzerLisTests()
        {
            port = ServerStartTests.FreePort();
            data = ServerStartTests.NewDataFolder(dir, port);
        }

        public void Dispose()
        {
            if (server != null)
            {
                ServerStartTests.StopServer(server, pid);
                server.Dispose();
            }
            try { Directory.Delete(dir, true); } catch (IOException) { }
        }

        /// <summary>Starts the server on its own data folder and registry, registers a client and
        /// logs in the default admin.</summary>
        private void StartServer()
        {
            server = ServerStartTests.StartServer(dir, port, 30, out pid);

            var versions = new VersionServiceClient(binding, Address("VersionService"));
            string version = versions.GetsServerVersion();
            versions.Close();
            var clients = new ClientServiceClient(binding, Address("ClientService"));
            AddClientResult added = clients.AddClient(version);
            clients.Close();
            Assert.Equal(ClientOperateResult.Ok, added.Result);
            clientId = added.ID;
            MethodInfo crypt = Assembly.LoadFrom(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "vetXpertDmuClient.exe"))
                .GetType("LabXpertDmuClient.UserHelper").GetMethod("MakeCryptString");
            var login = new UserLoginDispatchServiceClient(binding, Address("UserLoginDispatchService"));
            Assert.Equal(UserReturnType.Succeed, login.Login(clientId, "Admin", (string)crypt.Invoke(null, new object[] { "Admin" }), LogOnType.User));
            login.Close();
        }

        private EndpointAddress Address(string service) =>
            new EndpointAddress("http://127.0.0.1:" + port + "/LabxpertServices/" + service);

        /// <summary>The code the shipped LIS code table gives a parameter, as OBX-3 carries it.</summary>
        private static string Code(string section, string name)
        {
            var doc = new XmlDocument();
            doc.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "LisEncoder", "QuavitoEncodeSys.xml"));
            var e = (XmlElement)doc.SelectSingleNode("/root/" + section + "/" + name);
            return e.GetAttribute("id") + "^" + e.GetAttribute("name") + "^" + e.GetAttribute("EncodeSys");
        }

        private static TcpClient Accept(TcpListener listener, int seconds)
        {
            var accept = listener.AcceptTcpClientAsync();
            Assert.True(accept.Wait(TimeSpan.FromSeconds(seconds)), "the server did not connect");
            return accept.Result;
        }

        private static void Send(NetworkStream stream, params string[] segments)
        {
            byte[] body = Encoding.UTF8.GetBytes(string.Join("\r", segments) + "\r");
            byte[] frame = new[] { Sb }.Concat(body).Concat(new[] { Eb, Cr }).ToArray();
            stream.Write(frame, 0, frame.Length);
        }

        /// <summary>Reads one framed message and gives its segments.</summary>
        private static string[] Receive(NetworkStream stream)
        {
            var bytes = new List<byte>();
            int b;
            while ((b = stream.ReadByte()) != Sb) Assert.NotEqual(-1, b);
            while ((b = stream.ReadByte()) != Eb)
            {
                Assert.NotEqual(-1, b);
                bytes.Add((byte)b);
            }
            Assert.Equal(Cr, stream.ReadByte());
            return Encoding.UTF8.GetString(bytes.ToArray()).Split(new[] { '\r' }, StringSplitOptions.RemoveEmptyEntries);
        }

        /// <summary>Adds an analyzer on the LIS channel through the analyzer service, at a socket of
        /// the test that plays it, and gives the server's connection to it.</summary>
        private TcpClient ConnectAnalyzer(TcpListener listener)
        {
            var analyzers = new AnalyzerAppManagerDispatchServiceClient(binding, Address("AnalyzerAppManagerDispatchService"));
            var info = new AnalyzerInfo
            {
                Name = "HL7 analyzer",
                Channel = AnalyzerChannelType.LisChannel,
                IVDs = new List<IVDInfo>
                {
                    new IVDInfo { Name = "HL7 analyzer", IP = "127.0.0.1", Port = ((IPEndPoint)listener.LocalEndpoint).Port, SerialNo = "SN-HL7" },
                },
            };
            Assert.True(analyzers.SetAnalyzers(clientId, new[] { info }, true));
            analyzers.Close();
            TcpClient analyzer = Accept(listener, 30);
            analyzer.GetStream().ReadTimeout = 30000;
            return analyzer;
        }

        /// <summary>The analyzer sends one sample's result (ORU^R01, processing id P): the sample id
        /// in OBR-3, the analysis time in OBR-9, the parameters in OBX under the codes of the shipped
        /// LIS code table (PLT without a reference range), after them the sample attributes given
        /// (code name, value). The server acknowledges it; gives the stored sample's identifier.</summary>
        private string SendResult(NetworkStream analyzer, string sampleId, params string[] attributes)
        {
            string now = DateTime.Now.ToString("yyyyMMddHHmmss");
            Send(analyzer, new[] {
                "MSH|^~\\&|HL7 analyzer||||" + now + "||ORU^R01|42|P|2.3.1||||||UNICODE",
                "PID|1||P-17||Lee^Ann||20221101|F",
                "OBR|1||" + sampleId + "||||" + now + "||" + now,
                "OBX|1|NM|" + Code("Parameters", "WBC") + "||6.5|10*9/L|4.0-10.0|N|||F",
                "OBX|2|NM|" + Code("Parameters", "RBC") + "||4.20|10*12/L|3.50-5.50|N|||F",
                "OBX|3|NM|" + Code("Parameters", "PLT") + "||210|10*9/L||N|||F" }
                .Concat(Enumerable.Range(0, attributes.Length / 2).Select(i =>
                    "OBX|" + (i + 4) + "|IS|" + Code("Attributes", attributes[2 * i]) + "||" + attributes[2 * i + 1] + "||||||F")).ToArray());
            string[] ack = Receive(analyzer);
            Assert.StartsWith("MSH|", ack[0]);
            Assert.StartsWith("MSA|AA|42", ack[1]);
            return WaitForRow("SELECT Identifier FROM Sample WHERE SampleID = @id", sampleId);
        }

        private SampleModelDto Sample(string identifier)
        {
            var samples = new SampleAppManagerDispatchServiceClient(binding, Address("SampleAppManagerDispatchService"));
            SampleModelDto dto = samples.GetSampleModelDtoWithoutHistoryResult(clientId, identifier, ReportType.BloodRoutine, new string[0]);
            samples.Close();
            return dto;
        }

        [Fact]
        public void AnalyzerOnLisChannel_HL7ResultReachesTheDatabaseAndTheSampleService()
        {
            StartServer();
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            string identifier, untyped;
            try
            {
                using (TcpClient analyzer = ConnectAnalyzer(listener))
                {
                    identifier = SendResult(analyzer.GetStream(), "S-0815", "ProjectType", "BL", "TestMode", "CBC+DIFF");
                    untyped = SendResult(analyzer.GetStream(), "S-0818", "TestMode", "CBC+DIFF");
                }
            }
            finally
            {
                listener.Stop();
            }

            // The server keeps the sample with its test and parameters in Xpert.db.
            Assert.Equal(new[] { "Plt 210 10^9/L", "Rbc 4.2 10^12/L", "Wbc 6.5 10^9/L" }, Rows(
                "SELECT p.Name || ' ' || p.Result || ' ' || p.Unit FROM ParamObject p JOIN Test t ON p.TestKey = t.Identifier " +
                "WHERE t.SampleKey = @id ORDER BY p.Name", identifier));
            // Both are blood samples (1) in their analysis mode, CBC+DIFF (CD), whether the analyzer
            // names the type or not.
            foreach (string id in new[] { identifier, untyped })
                Assert.Equal(new[] { "1 CD" }, Rows("SELECT s.ItemType || ' ' || t.AnalyseMode FROM Sample s JOIN Test t ON t.SampleKey = s.Identifier WHERE s.Identifier = @id", id));

            // The sample service gives it to a client.
            SampleModelDto dto = Sample(identifier);
            Assert.Equal("S-0815", dto.SampleInfo.SampleID);
            Assert.Equal("P-17", dto.PatientInfo.PatientID);
            ParamModel wbc = dto.CurrentTests.Values.SelectMany(t => t.Parameters).Single(p => p.Name == "Wbc");
            Assert.Equal(6.5, Convert.ToDouble(wbc.Result));
        }

        [Fact]
        public void AnalyzerOnLisChannel_HL7ResultWithADecimalPointIsReadAsSuchOnACommaDecimalServer()
        {
            // The server runs in a culture whose decimal separator is a comma; HL7 sends a point.
            string lang = Environment.GetEnvironmentVariable("LANG");
            Environment.SetEnvironmentVariable("LANG", "de_DE.UTF-8");
            try
            {
                StartServer();
            }
            finally
            {
                Environment.SetEnvironmentVariable("LANG", lang);
            }
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            string identifier;
            try
            {
                using (TcpClient analyzer = ConnectAnalyzer(listener))
                    identifier = SendResult(analyzer.GetStream(), "S-0819", "TestMode", "CBC+DIFF");
            }
            finally
            {
                listener.Stop();
            }

            // WBC 6.5 (4.0-10.0) and RBC 4.20 (3.50-5.50) keep their values and ranges.
            Assert.Equal(new[] { "Rbc 4.2 3.5 5.5", "Wbc 6.5 4.0 10.0" }, Rows(
                "SELECT p.Name || ' ' || p.Result || ' ' || p.Low || ' ' || p.High FROM ParamObject p JOIN Test t ON p.TestKey = t.Identifier " +
                "WHERE t.SampleKey = @id AND p.Name IN ('Wbc', 'Rbc') ORDER BY p.Name", identifier));
        }

        [Fact]
        public void LisAsTcpClient_GetsAResultAsHL7AndAnswersTheServersQuery()
        {
            StartServer();
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var analyzers = new TcpListener(IPAddress.Loopback, 0);
            analyzers.Start();
            try
            {
                // The LIS is set to a TCP client at the test's socket, which plays the LIS.
                var lises = new LisAppManagerDispatchServiceClient(binding, Address("LisAppManagerDispatchService"));
                Applications.LisModel lis = lises.LoadLis(clientId);
                lis.CommunicationInfo.ChannelType = CommunicationChannel.TcpClient;
                lis.CommunicationInfo.IPAddress = "127.0.0.1";
                lis.CommunicationInfo.Port = ((IPEndPoint)listener.LocalEndpoint).Port;
                // A two-way LIS is asked for the orders the analyzers query.
                lis.CommunicationInfo.LisIsTwoWay = true;
                Assert.True(lises.EditLis(clientId, lis));
                Assert.Equal(CommunicationChannel.TcpClient, lises.LoadLis(clientId).CommunicationInfo.ChannelType);
                lises.Close();
                // The setting is stored in the LIS's settings file, which the next start reads.
                Assert.Contains("<ChannelType>TcpClient</ChannelType>", File.ReadAllText(Path.Combine(data, "dat", "Lis", lis.Identifier + ".xml")));

                using (TcpClient lisSocket = Accept(listener, 30))
                using (TcpClient analyzer = ConnectAnalyzer(analyzers))
                {
                    NetworkStream stream = lisSocket.GetStream();
                    stream.ReadTimeout = 30000;

                    string identifier = SendResult(analyzer.GetStream(), "S-0816");
                    SampleModelDto dto = Sample(identifier);
                    var samples = new SampleAppManagerDispatchServiceClient(binding, Address("SampleAppManagerDispatchService"));
                    var sent = Task.Run(() => samples.Comm(clientId, identifier, new[] { ReportType.BloodRoutine }, dto.Version, CommunicationContentType.All));

                    // The LIS gets the result as HL7, each value in its unit's digits, and acknowledges it by
                    // its message control id.
                    string[] result = Receive(stream);
                    string[] msh = result[0].Split('|');
                    Assert.Equal("ORU^R01", msh[8]);
                    Assert.Contains(result, r => r.StartsWith("OBR|") && r.Contains("S-0816"));
                    Assert.Contains(result, r => r.StartsWith("OBX|") && r.Contains(Code("Parameters", "WBC")) && r.Contains("|6.50|"));
                    Send(stream, "MSH|^~\\&|LIS||||" + DateTime.Now.ToString("yyyyMMddHHmmss") + "||ACK^R01|1|P|2.3.1||||||UNICODE", "MSA|AA|" + msh[9]);
                    Assert.True(sent.Wait(TimeSpan.FromSeconds(30)), "the sample service did not answer");
                    Assert.Equal(SampleCommResult.Ok, sent.Result[ReportType.BloodRoutine]);
                    // The server keeps the raw message per sample (control bytes as <0x..>), which
                    // the sample service gives back; an unknown sample has none.
                    string log = samples.QuerySampleLisLog(clientId, identifier);
                    Assert.All(result, r => Assert.Contains(r + "<0x0D>", log));
                    Assert.Null(samples.QuerySampleLisLog(clientId, "no-such-sample"));
                    samples.Close();

                    // The analyzer asks for a sample's order (ORM^O01, the sample id in ORC-3); the
                    // server asks the LIS, whose answer (ORR^O02) it hands on to the analyzer.
                    Send(analyzer.GetStream(),
                        "MSH|^~\\&|HL7 analyzer||||" + DateTime.Now.ToString("yyyyMMddHHmmss") + "||ORM^O01|43|P|2.3.1||||||UNICODE",
                        "ORC|RF||S-0817||IP");
                    string[] query = Receive(stream);
                    msh = query[0].Split('|');
                    Assert.Equal("ORM^O01", msh[8]);
                    // The sample is asked for as a blood sample (ORC-4).
                    Assert.Contains("ORC|RF||S-0817|BL", query);
                    Send(stream,
                        "MSH|^~\\&|LIS||||" + DateTime.Now.ToString("yyyyMMddHHmmss") + "||ORR^O02|2|P|2.3.1||||||UNICODE",
                        "MSA|AA|" + msh[9],
                        "PID|1||P-21||Doe^Jane||19800101|F",
                        "ORC|AF|S-0817|||IP",
                        "OBX|1|IS|" + Code("Attributes", "TestMode") + "||CBC||||||F");
                    string[] answer = Receive(analyzer.GetStream());
                    Assert.Equal("ORR^O02", answer[0].Split('|')[8]);
                    Assert.StartsWith("MSA|AA|43", answer[1]);
                    Assert.Contains(answer, r => r.StartsWith("PID|") && r.Contains("P-21"));
                }
            }
            finally
            {
                listener.Stop();
                analyzers.Stop();
            }
        }

        [Fact]
        public void AnalyzerOnCommportChannel_IsAddedAndTheServerGoesOn()
        {
            StartServer();
            var analyzers = new AnalyzerAppManagerDispatchServiceClient(binding, Address("AnalyzerAppManagerDispatchService"));
            var info = new AnalyzerInfo
            {
                Name = "Analyzer",
                Channel = AnalyzerChannelType.CommportChannel,
                IVDs = new List<IVDInfo> { new IVDInfo { Name = "Analyzer", IP = "127.0.0.1", SerialNo = "SN-1" } },
            };
            // Adding it reaches kernel32's GetPrivateProfileString, LoadLibrary and GetProcAddress
            // (the stand-ins of stubs/windows).
            Assert.True(analyzers.SetAnalyzers(clientId, new[] { info }, true));
            Assert.Equal("Analyzer", Assert.Single(analyzers.GetAnalyzers(clientId)).Name);
            analyzers.Close();
            Assert.False(server.HasExited);
        }

        [Fact]
        public void Login_IsRecordedInTheUserLog()
        {
            StartServer();
            Assert.Equal("Admin", WaitForRow("SELECT Operator FROM Log WHERE Operator = @id", "Admin"));
        }

        [Fact]
        public void CtrlC_StopsTheServerWithAnAnalyzerSet_AndARestartConnectsItAgain()
        {
            StartServer();
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            try
            {
                using (ConnectAnalyzer(listener))
                {
                    Process.Start("kill", "-INT " + pid).WaitForExit();
                    Assert.True(server.WaitForExit(20000), "the server did not stop on Ctrl+C");
                    Assert.Equal(0, server.ExitCode);
                }

                StartServer();
                Accept(listener, 30).Dispose();
            }
            finally
            {
                listener.Stop();
            }
        }

        private string[] Rows(string sql, string id)
        {
            using (var connection = new SQLiteConnection("Data Source=" + Path.Combine(data, "Xpert.db") + ";Read Only=True"))
            using (var command = new SQLiteCommand(sql, connection))
            {
                connection.Open();
                command.Parameters.AddWithValue("@id", id);
                var rows = new List<string>();
                using (var reader = command.ExecuteReader())
                    while (reader.Read()) rows.Add(Convert.ToString(reader[0]));
                return rows.ToArray();
            }
        }

        /// <summary>Waits up to 30 s for the server to store the row the query finds and gives its first column.</summary>
        private string WaitForRow(string sql, string id)
        {
            var watch = Stopwatch.StartNew();
            string[] found;
            while ((found = Rows(sql, id)).Length == 0 && watch.Elapsed < TimeSpan.FromSeconds(30))
                Thread.Sleep(200);
            Assert.Single(found);
            return found[0];
        }
    }
}
