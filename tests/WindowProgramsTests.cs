/*
 * These tests drive several window programs by loading their assemblies and calling entry points
 * or non-public methods through reflection. Any program that needs its own config file or registry
 * gets a fresh AppDomain from NewDomain, which returns a Runner proxy living in that domain. Call
 * runs a static method there, and Start runs one on a background thread. The test class owns a
 * temporary folder, the domains, the runners and the names of the processes it launches. Dispose
 * stops loop threads first, then unloads the domains, kills the launched processes and finally
 * deletes the folder. WaitFor polls for work that finishes on other threads or in other processes.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Xml.Linq;
using EltaNia;
using Microsoft.Win32;
using Quavito.Hematology.HostClient;
using Quavito.Hematology.Utility;
using Xunit;

namespace Quavito.Hematology.Tests
{
    /// <summary>The window programs' jobs, run through their own code with folders, settings and
    /// processes the tests make. A program runs in a domain of its own, as in its own process: its
    /// config file, its loggers and Mono's registry store start afresh there.</summary>
    public class WindowProgramsTests : IDisposable
    {
        /// <summary>
        /// Each instance gets its own GUID-named temp folder, and xUnit makes a new instance for
        /// every test, so no two tests share files.
        /// </summary>
        private readonly string dir = Path.Combine(Path.GetTempPath(), "hema-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Every domain and runner is recorded here so that Dispose can stop and unload it, even
        /// when a test fails partway.
        /// </summary>
        private readonly List<AppDomain> domains = new List<AppDomain>();
        private readonly List<Runner> runners = new List<Runner>();
        /// <summary>
        /// Process names launched by tests; Dispose kills every process that has one of these
        /// names.
        /// </summary>
        private readonly List<string> startedNames = new List<string>();

        public WindowProgramsTests() { Directory.CreateDirectory(dir); }

        public void Dispose()
        {
            // Loop threads are stopped before their domains are unloaded. A runner that never
            // started a loop returns from Stop at once.
            foreach (Runner runner in runners) runner.Stop();
            foreach (AppDomain domain in domains) AppDomain.Unload(domain);
            // Killing by name also catches a watched program that EltaNia restarted. Waiting for
            // exit lets the folder holding its copied executable be deleted next.
            foreach (string name in startedNames)
                foreach (Process p in Process.GetProcessesByName(name))
                    using (p) { p.Kill(); p.WaitForExit(); }
            // A file still held open would make the delete throw; that IOException is ignored so
            // cleanup does not turn a passing test into a failure.
            try { Directory.Delete(dir, true); } catch (IOException) { }
        }

        /// <summary>
        /// Builds the domain from the current setup, so it resolves assemblies from the same base
        /// directory, and swaps in only the config file. Domains are named program0, program1 and
        /// so on, by the count so far.
        /// </summary>
        private Runner NewDomain(string configFile)
        {
            AppDomainSetup setup = AppDomain.CurrentDomain.SetupInformation;
            setup.ConfigurationFile = configFile;
            AppDomain domain = AppDomain.CreateDomain("program" + domains.Count, null, setup);
            domains.Add(domain);
            // Runner is created inside the new domain from this test assembly. Because it derives
            // from MarshalByRefObject, the test gets a proxy and every call on it runs in that
            // domain.
            var runner = (Runner)domain.CreateInstanceAndUnwrap(typeof(Runner).Assembly.FullName, typeof(Runner).FullName);
            runners.Add(runner);
            return runner;
        }

        public sealed class Runner : MarshalByRefObject
        {
            /// <summary>
            /// Null until Start is called; Stop uses that null to skip runners with no loop.
            /// </summary>
            private Thread loop;

            /// <summary>Mono keeps HKLM in files under MONO_REGISTRY_PATH, read at a domain's first
            /// registry use; the key is written there and the variable put back at once.</summary>
            public void WriteRegistry(string store, string key, params string[] namesAndValues)
            {
                // The old value is saved, and the finally block restores it even if creating the
                // key or writing a value throws.
                string old = Environment.GetEnvironmentVariable("MONO_REGISTRY_PATH");
                Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", store);
                try
                {
                    // namesAndValues is read in pairs: a name at each even index and its value
                    // right after it. For example, ("InstallDir", install, "DataDir", data) writes
                    // two values.
                    using (RegistryKey k = Registry.LocalMachine.CreateSubKey(key))
                        for (int i = 0; i < namesAndValues.Length; i += 2) k.SetValue(namesAndValues[i], namesAndValues[i + 1]);
                }
                finally { Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", old); }
            }

            /// <summary>
            /// Loads the assembly by name in this domain and invokes the static method, public or
            /// not, with a null target. The return value, such as a bool, is sent back to the
            /// test's domain.
            /// </summary>
            public object Call(string assembly, string type, string method, object[] args)
            {
                return Assembly.Load(assembly).GetType(type)
                    .GetMethod(method, BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)
                    .Invoke(null, args);
            }

            /// <summary>Runs a program's endless loop on a thread of this domain until Stop.</summary>
            public void Start(string assembly, string type, string method)
            {
                // The loop method is called with no arguments. A background thread does not keep
                // the process alive if Stop is never reached.
                loop = new Thread(() => Call(assembly, type, method, new object[0])) { IsBackground = true };
                loop.Start();
            }

            public void Stop()
            {
                if (loop == null) return;
                // Abort raises ThreadAbortException inside the program's loop. Join then waits at
                // most five seconds for the thread to end.
                loop.Abort();
                loop.Join(5000);
            }
        }

        /// <summary>
        /// Checks the condition at once, then up to 99 more times with a 50 ms sleep after each
        /// failed check, so it waits about five seconds before returning false.
        /// </summary>
        private static bool WaitFor(Func<bool> done)
        {
            for (int i = 0; i < 100; i++, Thread.Sleep(50))
                if (done()) return true;
            return false;
        }

        /// <summary>A share as the proxy sees one, a UNC path; MONO_IOMAP=all (set by the test
        /// command) maps \\tmp\x to //tmp/x, which is the folder /tmp/x.</summary>
        private static string Unc(string path)
        {
            // For "/tmp/x", the leading slash is trimmed to give "tmp/x", the slashes turn to
            // backslashes, and the prefix makes "\\tmp\x".
            return @"\\" + path.TrimStart('/').Replace('/', '\\');
        }

        // ---- EltaNia ----

        [Fact]
        public void EltaNia_PathArgumentNamesLogFolder_AndSecondInstanceLeavesAtOnce()
        {
            // Reads the program's own config from the test's output folder and takes the value of
            // the add element whose key is CurrentMutexId.
            string config = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "EltaNia.exe.config");
            string mutexId = XDocument.Load(config).Descendants("add")
                .First(a => (string)a.Attribute("key") == "CurrentMutexId").Attribute("value").Value;
            string logs = Path.Combine(dir, "logs");
            Runner runner = NewDomain(config);

            bool created;
            // The test takes the mutex first, and created being true shows that nothing else held
            // it. Main therefore meets an existing instance and must return within five seconds.
            using (new Mutex(false, mutexId, out created))
            {
                Assert.True(created);
                // "-x" comes before "-path", so the log folder is still found when the flag is not
                // the first argument.
                Task main = Task.Run(() => runner.Call("EltaNia", "EltaNia.Program", "Main", new object[] { new[] { "-x", "-path", logs } }));
                Assert.True(main.Wait(5000), "EltaNia ran on while another instance held its mutex");
            }

            // Even an instance that leaves at once writes exactly one trace file and one exception
            // log into the folder given after -path.
            Assert.Single(Directory.GetFiles(logs, "EltaNiaTrace*.csv"));
            Assert.Single(Directory.GetFiles(logs, "EltaNiaException*.log"));
        }

        [Fact]
        public void EltaNia_PathFolderIsTokenAfterFirstFlag_TrailingFlagHasNone()
        {
            // The token after the first -path is taken, so the trailing second -path is ignored.
            // In the next line, a -path with nothing after it gives a null Next.
            Assert.Equal("a", (string)new CommandLineArgsParser(new[] { "-path", "a", "-path" }).GetArgs("-path").Next);
            Assert.Null(new CommandLineArgsParser(new[] { "x", "-path" }).GetArgs("-path").Next);
        }

        [Fact]
        public void EltaNia_StartsWatchedProgramAndStartsItAgainWhenItEnds()
        {
            // Ten hex characters from a new GUID make the name unique, so GetProcessesByName finds
            // only this test's copy of sleep. With args 30, each copy stays alive for thirty
            // seconds.
            string name = "ew" + Guid.NewGuid().ToString("N").Substring(0, 10);
            startedNames.Add(name);
            string exe = Path.Combine(dir, name);
            File.Copy("/bin/sleep", exe);
            string config = Path.Combine(dir, "EltaNia.exe.config");
            // The config describes one watched program with an empty mutexid, so it is tracked by
            // process name, and a detectinterval of 1.
            File.WriteAllText(config,
                "<configuration><configSections><sectionGroup name=\"EltaNiaProcs\">" +
                "<section name=\"Watched\" type=\"System.Configuration.NameValueSectionHandler\" /></sectionGroup></configSections>" +
                "<EltaNiaProcs><Watched><add key=\"path\" value=\"" + exe + "\" /><add key=\"mutexid\" value=\"\" /><add key=\"args\" value=\"30\" /></Watched></EltaNiaProcs>" +
                "<appSettings><add key=\"detectinterval\" value=\"1\" /></appSettings></configuration>");

            NewDomain(config).Start("EltaNia", "EltaNia.MainForm", "ProcsMonitor");

            Process first = null;
            // The lambda stores the process it finds in first, so the same instance can be killed
            // and its Id compared afterwards.
            Assert.True(WaitFor(() => (first = Process.GetProcessesByName(name).FirstOrDefault()) != null), "watched program not started");
            first.Kill();
            first.WaitForExit();
            // Only a process with a different Id counts, so the killed instance cannot satisfy the
            // wait.
            Assert.True(WaitFor(() => Process.GetProcessesByName(name).Any(p => p.Id != first.Id)), "watched program not started again");
        }

        [Fact]
        public void EltaNia_WatchedProgramWithMutexCountsAsRunningOnlyWhileItsMutexExists()
        {
            // FindRunningProc is private and static, so it is reached by reflection. The id is
            // unique per run, so no stray mutex can match it.
            MethodInfo find = typeof(MainForm).GetMethod("FindRunningProc", BindingFlags.Static | BindingFlags.NonPublic);
            string id = "hema-watch-" + Guid.NewGuid().ToString("N");

            // A mutex id decides alone: a program of the same name running (this one) does not count.
            Assert.False((bool)find.Invoke(null, new object[] { Process.GetCurrentProcess().ProcessName, id }));
            // The mutex is held by this process alone; the name "no-such-program" shows that the
            // program name plays no part once an id is given.
            using (new Mutex(false, id))
                Assert.True((bool)find.Invoke(null, new object[] { "no-such-program", id }));
        }

        // ---- SampleLocator ----

        [Fact]
        public void SampleLocator_StartsStoppedClientOnlyWhenGivenASample()
        {
            string install = Path.Combine(dir, "client");
            Directory.CreateDirectory(install);
            string started = Path.Combine(dir, "started");
            string client = Path.Combine(install, "vetXpertDmuClient.exe");
            // The client is a shell script that writes a marker file when run. chmod makes it
            // executable, so starting it can be seen from outside.
            File.WriteAllText(client, "#!/bin/sh\necho started > '" + started + "'\n");
            using (Process chmod = Process.Start("chmod", "+x " + client)) chmod.WaitForExit();

            Runner runner = NewDomain(AppDomain.CurrentDomain.SetupInformation.ConfigurationFile);
            // InstallDir points the locator at the script, and DataDir decides where its logs go.
            runner.WriteRegistry(Path.Combine(dir, "registry"), @"SOFTWARE\{B4453878-E0C2-4B22-998D-57F8A6DB4022}",
                "InstallDir", install, "DataDir", Path.Combine(dir, "data"));

            runner.Call("SampleLocator", "SampleLocator.Program", "Main", new object[] { new string[0] });
            // Half a second gives a wrongly started client time to write its marker before the
            // negative check.
            Thread.Sleep(500);
            Assert.False(File.Exists(started), "client started without a sample to locate");

            runner.Call("SampleLocator", "SampleLocator.Program", "Main", new object[] { new[] { "S-42" } });
            Assert.True(WaitFor(() => File.Exists(started)), "client not started");
            // The trace log lands in the Log folder under DataDir.
            Assert.Single(Directory.GetFiles(Path.Combine(dir, "data", "Log"), "SampleLocatorTrace*.csv"));
        }

        // ---- FileTransferProxy ----

        private const string Proxy = "Quavito.Hematology.FileTransferProxy";
        private const string ProxyForm = "Quavito.Hematology.FileTransferProxy.ProxyMainForm";

        /// <summary>
        /// DataDir is set to the parent of lis, so lis has to be the LisCommunication folder under
        /// it, as both proxy tests arrange.
        /// </summary>
        private Runner NewProxyDomain(string lis)
        {
            Directory.CreateDirectory(lis);
            Runner runner = NewDomain(AppDomain.CurrentDomain.SetupInformation.ConfigurationFile);
            runner.WriteRegistry(Path.Combine(dir, "registry"), @"SOFTWARE\{5AE499C2-F531-4961-8507-E64AC99813D1}",
                "DataDir", Path.GetDirectoryName(lis));
            return runner;
        }

        [Fact]
        public void FileTransferProxy_MovesWorksheetsInAndResultsOutThroughTheShares()
        {
            string lis = Path.Combine(dir, "data", "LisCommunication");
            string lis2Cal = Path.Combine(dir, "lis2cal"), cal2Lis = Path.Combine(dir, "cal2lis");
            Directory.CreateDirectory(lis2Cal);
            Directory.CreateDirectory(cal2Lis);
            Directory.CreateDirectory(Path.Combine(lis, "Cal2Lis_Internal"));
            File.WriteAllText(Path.Combine(lis2Cal, "order.txt"), "O|1|S-42");
            File.WriteAllText(Path.Combine(lis, "Cal2Lis_Internal", "result.txt"), "R|1|WBC^7.1");
            Runner runner = NewProxyDomain(lis);
            // The shares are written as UNC paths with CRLF line ends. The file is written after
            // the domain is set up but before the loop starts, so the loop's first pass can read
            // it.
            File.WriteAllText(Path.Combine(lis, "ProtocolDir.ini"), "[Dir]\r\nCal2Lis=" + Unc(cal2Lis) + "\r\nLis2Cal=" + Unc(lis2Cal) + "\r\n");

            runner.Start(Proxy, ProxyForm, "FileTransferMonitor");

            string orderIn = Path.Combine(lis, "Lis2Cal_Internal", "order.txt"), resultOut = Path.Combine(cal2Lis, "result.txt");
            // Both moves have to be complete: each file exists at its destination and is gone from
            // its source.
            Assert.True(WaitFor(() => File.Exists(orderIn) && File.Exists(resultOut)
                && !File.Exists(Path.Combine(lis2Cal, "order.txt")) && !File.Exists(Path.Combine(lis, "Cal2Lis_Internal", "result.txt"))), "files not moved");
            Assert.Equal("O|1|S-42", File.ReadAllText(orderIn));
            Assert.Equal("R|1|WBC^7.1", File.ReadAllText(resultOut));
            Assert.Equal(new[] { "Cal2LisState=ON", "Lis2CalState=ON" }, File.ReadAllLines(Path.Combine(lis, "LisState.ini")));
        }

        [Fact]
        public void FileTransferProxy_LeavesLocalPathAloneAndMarksUnreachableShareOff()
        {
            string lis = Path.Combine(dir, "data", "LisCommunication");
            // local is a plain path, not a share, and missing is a UNC path to a folder that is
            // never created.
            string local = Path.Combine(dir, "local"), missing = Unc(Path.Combine(dir, "missing"));
            Directory.CreateDirectory(local);
            Directory.CreateDirectory(Path.Combine(lis, "Cal2Lis_Internal"));
            File.WriteAllText(Path.Combine(lis, "Cal2Lis_Internal", "result.txt"), "R|1");
            Runner runner = NewProxyDomain(lis);

            // Both handlers return false here. The following asserts show that no file moved
            // either way and that both states were written OFF.
            Assert.False((bool)runner.Call(Proxy, ProxyForm, "HandleResult", new object[] { local }));
            Assert.False((bool)runner.Call(Proxy, ProxyForm, "HandleWorksheet", new object[] { missing }));
            runner.Call(Proxy, ProxyForm, "UpdateLisState", new object[] { local, missing });

            Assert.True(File.Exists(Path.Combine(lis, "Cal2Lis_Internal", "result.txt")));
            Assert.Empty(Directory.GetFiles(local));
            Assert.Equal(new[] { "Cal2LisState=OFF", "Lis2CalState=OFF" }, File.ReadAllLines(Path.Combine(lis, "LisState.ini")));
        }

        // ---- HostClient: the next-sample editor's model ----

        /// <summary>The analyzer link as the model sees it; the real one needs the analyzer's
        /// native library.</summary>
        private sealed class HostLink : IHostController
        {
            /// <summary>
            /// Tests set fields of Info and Next directly; BaseInfo and NextSampleInfo hand them to
            /// the model.
            /// </summary>
            public HostNativeMethods.HostInfo Info = HostNativeMethods.HostInfo.Empty;
            public NextSampleInfo Next = new NextSampleInfo();

            public event EventHandler<SingleEventArgs<HostWorkState>> WorkStateChanged;
            /// <summary>
            /// Add and remove do nothing, so the model's subscriptions to these two events are
            /// dropped and they never fire.
            /// </summary>
            public event EventHandler<SingleEventArgs<NetStateType>> NetStateChanged { add { } remove { } }
            public event EventHandler NextSampleChanged;
            public event EventHandler<CmdResultEventArgs> ChangeNextSampleNoFinished { add { } remove { } }
            public event EventHandler HostInfoChanged;

            /// <summary>
            /// The link itself serves as the lock object the model may synchronize on.
            /// </summary>
            public object SyncObject { get { return this; } }
            public HostWorkState WorkState { get { return HostWorkState.None; } }
            public NetStateType NetState { get { return default(NetStateType); } }
            public string IP { get { return "127.0.0.1"; } }
            public HostNativeMethods.HostInfo BaseInfo { get { return Info; } }
            public NextSampleInfo NextSampleInfo { get { return Next; } }
            public int LastErrorCode { get { return 0; } }

            /// <summary>
            /// These raise the events directly, so each one assumes the model has already attached
            /// a handler through ModelOver.
            /// </summary>
            public void Raise(HostWorkState state) { WorkStateChanged(this, new SingleEventArgs<HostWorkState>(state)); }
            public void RaiseHostInfo() { HostInfoChanged(this, EventArgs.Empty); }
            public void RaiseNextSample() { NextSampleChanged(this, EventArgs.Empty); }

            /// <summary>
            /// Any attempt by the model to send a command or reconnect throws, so these tests cover
            /// only how the model reacts to raised events.
            /// </summary>
            public bool Init(string ipaddress) { throw new NotSupportedException(); }
            public bool ChangeAddress(string ipaddress) { throw new NotSupportedException(); }
            public bool ChangeNextSample(HostNativeMethods.CmdNextSample cmd) { throw new NotSupportedException(); }
            public bool ChangeNextSample(HostNativeMethods.CmdNextSampleNo cmd, out int needtime) { throw new NotSupportedException(); }
            public string GetErrorMssage(int errorCode) { throw new NotSupportedException(); }
            public void Dispose() { }
        }

        private static HostViewModel ModelOver(HostLink link)
        {
            var model = new HostViewModel();
            // Init is non-public. It takes the link and a second argument, which is passed as
            // null.
            typeof(HostViewModel).GetMethod("Init", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(model, new object[] { link, null });
            return model;
        }

        [Fact]
        public void HostClient_EditorModelOffersHostModesWhileHostWorks()
        {
            var link = new HostLink();
            link.Info.Name = " XN-10 ";
            link.Info.CanAutoQuery = false;
            // The empty entry between ";;" yields no mode. The B flag marks CBC enlarged, the D
            // flag marks CBC+DIFF default, and RET has no flags.
            link.Info.OptsAnalyzeModel = "CBC:B;CBC+DIFF:D;;RET";
            link.Next.SampleNo = "S-42";
            HostViewModel model = ModelOver(link);
            int usableChanges = 0, nextChanges = 0;
            model.CanAppUsedChanged += (s, e) => usableChanges++;
            model.NextSampleChanged += (s, e) => nextChanges++;

            link.Raise(HostWorkState.Working);
            Assert.True(model.CanAppUsed);
            Assert.Equal(1, usableChanges);
            // ShowName is the host name with its surrounding spaces trimmed.
            Assert.Equal("XN-10", model.ShowName);
            Assert.Equal(string.Empty, model.FaultTips);
            Assert.Equal(new[] { "CBC", "CBC+DIFF", "RET" }, model.WorkInfo.OptsModels.Select(m => m.ModelName));
            Assert.Equal(new[] { true, false, false }, model.WorkInfo.OptsModels.Select(m => m.IsEnlarged));
            Assert.Equal(new[] { false, true, false }, model.WorkInfo.OptsModels.Select(m => m.IsDefault));

            link.RaiseNextSample();
            Assert.Equal(1, nextChanges);
            Assert.Equal("S-42", model.NextSampleInfo.SampleNo);

            // When the host leaves Working, the model becomes unusable, clears its modes and shows
            // the communication-error tip, raising CanAppUsedChanged a second time.
            link.Raise(HostWorkState.WaitHost);
            Assert.False(model.CanAppUsed);
            Assert.Equal(2, usableChanges);
            Assert.Empty(model.WorkInfo.OptsModels);
            Assert.Equal(ResManager.GetStrOrId("IDS_ERR_COMPUTER_COMMUNICATION_ERROR"), model.FaultTips);
        }

        [Fact]
        public void HostClient_HostInfoChangeRefreshesModesAndAutoQueryPresetsNone()
        {
            var link = new HostLink();
            link.Info.CanAutoQuery = false;
            link.Info.OptsAnalyzeModel = "CBC:D";
            HostViewModel model = ModelOver(link);
            link.Raise(HostWorkState.Working);
            int infoChanges = 0;
            model.HostInfoChanged += (s, e) => infoChanges++;

            link.Info.CanAutoQuery = true;
            // With CanAutoQuery now true, the test expects the b flag to enlarge RET while the d
            // flag does not make it default.
            link.Info.OptsAnalyzeModel = "RET:bd";
            link.RaiseHostInfo();

            Assert.Equal(1, infoChanges);
            Assert.True(model.WorkInfo.CanAutoQuery);
            AnalyzeModelNode mode = Assert.Single(model.WorkInfo.OptsModels);
            Assert.Equal("RET", mode.ModelName);
            Assert.True(mode.IsEnlarged);
            Assert.False(mode.IsDefault);
        }

        [Fact]
        public void TemplateUpgrade_CopiesRootFilesIntoADestinationNotYetMade()
        {
            // des is never created; Replace is expected to make it while copying the root file.
            string src = Path.Combine(dir, "NewTemplate"), des = Path.Combine(dir, "PrintTemplate");
            Directory.CreateDirectory(src);
            File.WriteAllText(Path.Combine(src, "Version.xml"), "<Version version=\"2.1\" />");

            // The dialog's copy, as its worker runs it; under Mono the dialog at times stays open after a
            // copy this short.
            using (var copy = new TemplateUpgrade.ReplaceForm())
            {
                // Replace runs on the calling thread here, with a worker that reports progress. It
                // copies every file under ReplaceType.All and returns true on success.
                object copied = typeof(TemplateUpgrade.ReplaceForm).GetMethod("Replace", BindingFlags.Instance | BindingFlags.NonPublic)
                    .Invoke(copy, new object[] { new System.ComponentModel.BackgroundWorker { WorkerReportsProgress = true }, src, des, TemplateUpgrade.ReplaceType.All });
                Assert.True((bool)copied);
            }
            Assert.Equal("<Version version=\"2.1\" />", File.ReadAllText(Path.Combine(des, "Version.xml")));
        }
    }
}
