using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Security;
using System.ServiceModel;
using System.Threading;
using System.Xml;
using Quavito.Hematology.Applications;
using Quavito.Hematology.LabXpertServices;
using Quavito.Hematology.ServiceObservation;
using Quavito.Hematology.Utility;
using Xunit;
using LogOnType = Quavito.Hematology.CommonTypes.LogOnType;
using Observation = Quavito.Hematology.ServiceObservation.ServiceObservation;
using UserReturnType = Quavito.Hematology.LabXpertServices.UserReturnType;

namespace Quavito.Hematology.Tests
{
    /// <summary>The server start run as its own process on a new data folder: it answers a client
    /// proxy on 127.0.0.1, registers a lab client and logs in its default admin, and stops on
    /// Ctrl+C; the manager tray reads its state over remoting (fixed ports 55001 and 55002, so the
    /// tests that start a server run one at a time).</summary>
    [Collection("ServerProcess")]
    public class ServerStartTests : IDisposable
    {
        private readonly string dir = Path.Combine(Path.GetTempPath(), "hema-" + Guid.NewGuid().ToString("N"));

        public ServerStartTests() { Directory.CreateDirectory(dir); }

        public void Dispose() { try { Directory.Delete(dir, true); } catch (IOException) { } }

        /// <summary>A port that is free together with the next one, the file transfer port.</summary>
        internal static int FreePort()
        {
            while (true)
            {
                var first = new TcpListener(IPAddress.Loopback, 0);
                first.Start();
                int port = ((IPEndPoint)first.LocalEndpoint).Port;
                var second = new TcpListener(IPAddress.Loopback, port + 1);
                try { second.Start(); second.Stop(); return port; }
                catch (SocketException) { }
                finally { first.Stop(); }
            }
        }

        /// <summary>Starts the server of the build folder with the registry under dir and waits up to seconds
        /// until it runs at 127.0.0.1:port; gives its process and in pid the server's own. Mono raises
        /// Console.CancelKeyPress on SIGINT only when the console is a terminal, so the server runs under
        /// script(1), which gives it one. The shell prints its pid, which exec hands on to mono.</summary>
        internal static Process StartServer(string dir, int port, int seconds, out int pid)
        {
            var start = new ProcessStartInfo("script", "-qfec \"echo $$; exec mono LabXpertServer.exe\" /dev/null")
            {
                WorkingDirectory = AppDomain.CurrentDomain.BaseDirectory,
                UseShellExecute = false,
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
            };
            start.EnvironmentVariables["MONO_REGISTRY_PATH"] = Path.Combine(dir, "registry");
            start.EnvironmentVariables["MONO_IOMAP"] = "all";
            start.EnvironmentVariables["TERM"] = "xterm";
            // Mono's WCF holds pool threads for every host; more of them at start lets the first
            // call through in seconds instead of a minute.
            start.EnvironmentVariables["MONO_THREADS_PER_CPU"] = "16";
            int shell = 0;
            var running = new ManualResetEvent(false);
            var server = new Process { StartInfo = start };
            server.OutputDataReceived += (sender, e) =>
            {
                if (e.Data == null) return;
                string line = e.Data.Trim();
                if (shell == 0 && int.TryParse(line, out int id)) shell = id;
                if (line.Contains("LabXpertServer runs at 127.0.0.1:" + port)) running.Set();
            };
            server.Start();
            server.BeginOutputReadLine();
            bool started = running.WaitOne(TimeSpan.FromSeconds(seconds));
            pid = shell;
            if (started) return server;
            StopServer(server, pid);
            server.Dispose();
            throw new TimeoutException("the server did not start");
        }

        /// <summary>Kills the server StartServer gave, where it still runs.</summary>
        internal static void StopServer(Process server, int pid)
        {
            if (server.HasExited) return;
            if (pid != 0) try { Process.GetProcessById(pid).Kill(); } catch (ArgumentException) { }
            server.Kill();
            server.WaitForExit();
        }

        /// <summary>A new data folder under dir whose server serves 127.0.0.1 at port, named by the key
        /// the installer writes in Mono's registry store under dir/registry.</summary>
        internal static string NewDataFolder(string dir, int port)
        {
            string data = Path.Combine(dir, "data");
            string config = Path.Combine(data, "UserConfig", "Config");
            Directory.CreateDirectory(config);
            File.WriteAllText(Path.Combine(config, "UserSetConfig.xml"),
                "<?xml version=\"1.0\" encoding=\"UTF-8\"?><UserSetRoot><Version>" + VersionConfig.ConfigVersion + "</Version>" +
                "<ServiceDescriptionConfig><address>127.0.0.1</address><port>" + port + "</port></ServiceDescriptionConfig></UserSetRoot>");
            string key = Path.Combine(dir, "registry", "LocalMachine", "software", "{5ae499c2-f531-4961-8507-e64ac99813d1}");
            Directory.CreateDirectory(key);
            File.WriteAllText(Path.Combine(key, "values.xml"),
                "<values><value name=\"DataDir\" type=\"string\">" + SecurityElement.Escape(data) + "</value></values>");
            return data;
        }

        [Fact]
        public void Server_AnswersClientProxyLogsInDefaultAdminAndStopsOnCtrlC()
        {
            int port = FreePort();
            string data = NewDataFolder(dir, port);

            ServiceState pushed = 0;
            using (Process server = StartServer(dir, port, 30, out int pid))
            {
                try
                {
                    // As the manager tray: it registers the notifier the server pushes its state
                    // to, and reads the state the server publishes.
                    var notifier = new ServiceStateNotifier();
                    notifier.ServiceStateChanged += (sender, e) => pushed = e.State;
                    RemoteRegisterHelper<ServiceStateNotifier>.RegisterServiceObject(notifier, ServiceStateNotifier.ObjectName, ServiceStateNotifier.Port);
                    Assert.Equal(ServiceState.Running, RemoteRegisterHelper<Observation>.GetServiceObject(Observation.ObjectName, Observation.Port).State);

                    var binding = new BasicHttpBindingExt { SendTimeout = TimeSpan.FromSeconds(25) };
                    var address = new EndpointAddress("http://127.0.0.1:" + port + "/LabxpertServices/UserLoginDispatchService");
                    var client = new UserLoginDispatchServiceClient(binding, address);
                    // A client that never registered is logged off.
                    Assert.Equal(UserStatus.LogOff, client.GetUserStatus(Guid.NewGuid().ToString()));

                    // The lab client's login: it registers with the version of the read-only
                    // configuration beside it, then logs in with the password its own helper crypts.
                    var doc = new XmlDocument();
                    doc.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Config", "VersionManage.xml"));
                    string version = doc.SelectSingleNode("/UpdateRoot/Versions/AppVersion").InnerText;
                    var versions = new VersionServiceClient(binding, new EndpointAddress("http://127.0.0.1:" + port + "/LabxpertServices/VersionService"));
                    Assert.Equal(version, versions.GetsServerVersion());
                    versions.Close();
                    var clients = new ClientServiceClient(binding, new EndpointAddress("http://127.0.0.1:" + port + "/LabxpertServices/ClientService"));
                    // A service fault reaches the client and the server goes on.
                    Assert.Throws<FaultException>(() => clients.AddClient(string.Empty));
                    AddClientResult added = clients.AddClient(version);
                    MethodInfo crypt = Assembly.LoadFrom(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "vetXpertDmuClient.exe"))
                        .GetType("LabXpertDmuClient.UserHelper").GetMethod("MakeCryptString");
                    Func<string, string> crypted = password => (string)crypt.Invoke(null, new object[] { password });
                    Assert.Equal(Applications.ClientOperateResult.Ok, added.Result);
                    Assert.Equal(UserReturnType.InternalPassword, client.Login(added.ID, "Admin", crypted("admin1"), LogOnType.User));
                    Assert.Equal(UserReturnType.Succeed, client.Login(added.ID, "Admin", crypted("Admin"), LogOnType.User));
                    Assert.Equal(UserStatus.LogOn, client.GetUserStatus(added.ID));
                    clients.RemoveClient(added.ID);
                    clients.Close();
                    client.Close();

                    Process.Start("kill", "-INT " + pid).WaitForExit();
                    Assert.True(server.WaitForExit(20000), "the server did not stop on Ctrl+C");
                    Assert.Equal(0, server.ExitCode);
                    Assert.Equal(ServiceState.None, pushed);
                }
                finally
                {
                    RemoteRegisterHelper<ServiceStateNotifier>.UnregisterChannel(ServiceStateNotifier.ObjectName);
                    StopServer(server, pid);
                }
            }

            string trace = Path.Combine(data, "Log", "LabXpertServerTraceLog00.csv");
            using (var reader = new StreamReader(new FileStream(trace, FileMode.Open, FileAccess.Read, FileShare.ReadWrite)))
                Assert.Contains("AutoQCApp.Uninit:finished.", reader.ReadToEnd());
        }
    }
}
