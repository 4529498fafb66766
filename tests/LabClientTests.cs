using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Security;
using System.Threading;
using System.Windows.Forms;
using Quavito.Hematology.Applications;
using Quavito.Hematology.CommonTypes;
using Quavito.Hematology.ConfigService;
using Quavito.Hematology.CoreDomains;
using Quavito.Hematology.LabXpertServices;
using Quavito.Hematology.PublicControls;
using Quavito.Hematology.Repositories;
using Quavito.Hematology.Utility;
using Xunit;

namespace Quavito.Hematology.Tests
{
    /// <summary>The lab client's login against the server started as its own process, and the query of the
    /// server's sample list on a sample handed to the server after its start.</summary>
    [Collection("ServerProcess")]
    public class LabClientTests : IClassFixture<LabClientTests.Server>
    {
        private readonly Server server;

        public LabClientTests(Server server) { this.server = server; }

        /// <summary>The server process, started once for the class on a new data folder.</summary>
        public sealed class Server : IDisposable
        {
            public readonly string Dir = Path.Combine(Path.GetTempPath(), "hema-" + Guid.NewGuid().ToString("N"));
            public readonly int Port;
            private readonly Process process;
            private int pid;

            public Server()
            {
                Port = ServerStartTests.FreePort();
                ServerStartTests.NewDataFolder(Dir, Port);

                try { process = ServerStartTests.StartServer(Dir, Port, 60, out pid); }
                catch (TimeoutException)
                {
                    try { Directory.Delete(Dir, true); } catch (IOException) { }
                    throw;
                }
            }

            public void Dispose()
            {
                ServerStartTests.StopServer(process, pid);
                process.Dispose();
                try { Directory.Delete(Dir, true); } catch (IOException) { }
            }
        }

        /// <summary>Runs the work in a domain of its own, as in a process of its own: the repositories' factory,
        /// the config keeper and the client's connection are process-wide. The domain is never unloaded: Mono
        /// keeps a generic class's delegate data in the domain that first ran it, so later tests in the root
        /// domain would read freed memory.</summary>
        internal static void InDomain<T>(Action<T> work, string settings = null) where T : MarshalByRefObject
        {
            AppDomainSetup setup = AppDomain.CurrentDomain.SetupInformation;
            if (settings != null) setup.ConfigurationFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, settings);
            AppDomain domain = AppDomain.CreateDomain(typeof(T).Name, null, setup);
            work((T)domain.CreateInstanceAndUnwrap(typeof(T).Assembly.FullName, typeof(T).FullName));
        }

        /// <summary>The server's start up to its core domains, on a new data folder with the server's settings:
        /// its databases and repositories, then the core domains that wire the day's sample querier.</summary>
        public sealed class ServerStart : MarshalByRefObject
        {
            /// <summary>Hands in a blood sample of now, as an analyzer's result leaves the audit route, through
            /// the sample repository; returns its identifier and the samples the today list's query finds.</summary>
            public string[] HandInAndQueryToday(string data)
            {
                Directory.CreateDirectory(Path.Combine(data, "UserConfig", "Config"));
                // The data folder the installer's key names.
                typeof(Quavito.Hematology.XpertOperation.ServerAppEnvironment).GetField("userDataRootDir", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, data);
                ConfigKeeper.Initializes(VersionConfig.ProductIdentity, VersionConfig.ConfigVersion);
                ConfigKeeper.ReadOnlyConfigRootPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Config");
                ConfigKeeper.UserConfigRootPath = Path.Combine(data, "UserConfig", "Config");
                Assembly.LoadFrom(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "LabXpertServer.exe")).GetTypes()
                    .First(t => t.Name == "Program").GetMethod("InitDataBases", BindingFlags.NonPublic | BindingFlags.Static)
                    .Invoke(null, new object[] { data });
                CoreDomainsManager.Init(data);
                try
                {
                    DateTime now = DateTime.Now;
                    var parameters = new Parameters { new ParamObject("WBC", "WBC", 6.5, 6.5, 6.5, "10^9/L", ParamFlag.None, ParamFlag.None, ParamFlag.None, 10.0, 4.0) };
                    ISample sample = SampleFactory.Instance.Create(new SampleInfo { SampleID = "LC1001", ItemType = ItemType.Blood, CreateTime = now },
                        new PatientInfo { PatientName = "Smith" }, new ReportObservationInfo(), new AnalyseInfo { InstrumentSerialNo = "SN1", AnalyseTime = now },
                        new GraphData(), parameters, new AbnormalAlarm(), false);
                    // The audit route leaves a counted result waiting for the user's audit.
                    ((IRuleProcessAdapter)sample).SetWaitManualAudit(ReportType.BloodRoutine);
                    if (!((ISampleRepository)RepositoryFactory.GetRepository(typeof(ISample))).Add(sample))
                        throw new InvalidOperationException("the sample was not stored");
                    IList<SampleSummaryGroup> groups = WorkDaySamplesQuerier.Instance.FindSamples(
                        new CommonTypes.SampleTabSpecification { CusSampleTabType = SampleTabType.Today }, true, true, new SampleOrderSpecification(SampleOrderField.Time));
                    var ids = groups.SelectMany(g => g.DangerSamples.Concat(g.TatAlarmSamples).Concat(g.TatWarningSamples)
                        .Concat(g.STATSamples).Concat(g.ASAPSamples).Concat(g.GeneralSamples)).Select(summary => summary.Identifier);
                    return new[] { sample.Identifier }.Concat(ids).ToArray();
                }
                finally { CoreDomainsManager.Uninit(); }
            }
        }

        /// <summary>The lab client's own code in a domain of its own: its configuration folder points it at
        /// the server, its login worker logs in as the login form starts it, its sample list asks the server.</summary>
        public sealed class LabClient : MarshalByRefObject
        {
            private static readonly Assembly Client = Assembly.LoadFrom(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "vetXpertDmuClient.exe"));

            public void Connect(string configDir, int port)
            {
                Directory.CreateDirectory(configDir);
                ConfigKeeper.Initializes(VersionConfig.ProductIdentity, "1.33.00.6886");
                ConfigKeeper.ReadOnlyConfigRootPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Config");
                ConfigKeeper.UserConfigRootPath = configDir;
                var cfg = ConfigProvider.ReadConfig<ServiceClientConfig>();
                cfg.Port = port;
                cfg.UpdateConfig(false);
                // The texts beside the program, as its start reads them.
                ResManager.BasedResourceManager("LabXpert", Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "MultiLanguage"), null);
            }

            /// <summary>The login form's worker with the password crypted as the form does; the user return
            /// type it reports.</summary>
            public string Login(string name, string password)
            {
                string crypted = (string)Client.GetType("LabXpertDmuClient.UserHelper").GetMethod("MakeCryptString").Invoke(null, new object[] { password });
                object argument = Activator.CreateInstance(Client.GetType("LabXpertDmuClient.LoginWorkerArgument"), "127.0.0.1", name, crypted, LogOnType.User);
                var worker = (MRBackgroundWorker)Activator.CreateInstance(Client.GetType("LabXpertDmuClient.LoginWorker"), true);
                var done = new ManualResetEvent(false);
                RunWorkerCompletedEventArgs completed = null;
                worker.RunWorkerCompleted += (sender, e) => { completed = e; done.Set(); };
                worker.RunWorkerAsync(argument);
                if (!done.WaitOne(TimeSpan.FromSeconds(90))) throw new TimeoutException("the login did not finish");
                if (completed.Error != null) throw new InvalidOperationException("the login failed", completed.Error);
                return completed.Result.GetType().GetProperty("LoginError").GetValue(completed.Result).ToString();
            }

            /// <summary>The data dictionary settings page in a shown window, entered as the settings screen
            /// enters it (its grids filled from the server's entries); whether it then lets the user leave.</summary>
            public bool EnterAndLeaveDataDictionary()
            {
                using (var form = new Form())
                {
                    var page = (ModulePanel)Activator.CreateInstance(Client.GetType("LabXpertDmuClient.ShortcutSetup"));
                    form.Controls.Add(page);
                    form.Show();
                    page.EnterModule();
                    return page.CanLeave();
                }
            }

            /// <summary>The report explanation settings page in a shown window, entered as the settings screen
            /// enters it and left untouched: the models its list offers, in rows the rows its table then shows, in
            /// asked whether leaving asked to save (answered No), and in printed row 1's print box after leaving.</summary>
            public string[] EnterReportExplain(out int rows, out bool asked, out object printed)
            {
                using (var form = new Form())
                {
                    var page = (ModulePanel)Activator.CreateInstance(Client.GetType("LabXpertDmuClient.ReportExplainPanel"));
                    form.Controls.Add(page);
                    form.Show();
                    page.EnterModule();
                    Func<string, object> field = name => page.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(page);
                    var grid = (DataGridView)field("dgvReportExplain");
                    rows = grid.Rows.Count;
                    LeavePage(page, DialogResult.No, out asked);
                    printed = grid[0, 0].Value;
                    return ((ComboBox)field("cbxInstrumentType")).Items.Cast<object>()
                        .Select(item => item.GetType().GetProperty("InstrumentType").GetValue(item).ToString()).ToArray();
                }
            }

            /// <summary>The micro check settings page in a shown window: the keys given set to the cells given as its
            /// cell picker sets them (by the cell's text), the function keys and the error alarm chosen, and the page
            /// left with Yes to its save question. Returns the server's keys before and after (with the keys' type and
            /// the alarm), and the texts a new page shows on its keys.</summary>
            public Dictionary<string, string>[] SaveMicroCheckKeys(Dictionary<string, string> cells)
            {
                Func<UserWbcCounterConfigDTO, Dictionary<string, string>> stored = config =>
                {
                    var keys = config.NumPadMap.Concat(config.FuncMap).ToDictionary(p => p.Key, p => p.Value);
                    keys["CounterKeysType"] = config.CounterKeysType.ToString();
                    keys["ErrorAlarmEnabled"] = config.ErrorAlarmEnabled.ToString();
                    return keys;
                };
                Func<ModulePanel, string, Control> find = (page, name) => page.Controls.Find(name, true)[0];
                Dictionary<string, string> before = stored(ClientServiceOP.Instance.ServerConfigService.GetWbcCounterConfig());
                using (var form = new Form())
                {
                    var page = (ModulePanel)Activator.CreateInstance(Client.GetType("LabXpertDmuClient.MicroCheckSetup"));
                    form.Controls.Add(page);
                    form.Show();
                    page.EnterModule();
                    Control keys = find(page, "wbcCalcControl");
                    var texts = cells.ToDictionary(p => p.Key, p => ResManager.GetString(DictionaryServiceOP.MicroCheckIdsMap[p.Value]));
                    keys.GetType().GetMethod("SetData").Invoke(keys, new object[] { texts, texts });
                    ((RadioButton)find(page, "rdoFuncKey")).Checked = true;
                    ((CheckBox)find(page, "chkEnableErrorAlarm")).Checked = true;
                    if (!LeavePage(page, DialogResult.Yes, out _)) throw new InvalidOperationException("the page could not be left");

                    var again = (ModulePanel)Activator.CreateInstance(Client.GetType("LabXpertDmuClient.MicroCheckSetup"));
                    form.Controls.Add(again);
                    keys = find(again, "wbcCalcControl");
                    var shown = ((Dictionary<string, string>)keys.GetType().GetProperty("NumPadData").GetValue(keys))
                        .Concat((Dictionary<string, string>)keys.GetType().GetProperty("FuncData").GetValue(keys)).ToDictionary(p => p.Key, p => p.Value);
                    return new[] { before, stored(ClientServiceOP.Instance.ServerConfigService.GetWbcCounterConfig()), shown };
                }
            }

            /// <summary>The display settings page in a shown window: the parameters given put in the blood report's
            /// list and in the micro check list as the page's lists hold them, and the page left with Yes to its save
            /// question. Returns the two lists as the server keeps them after the save.</summary>
            public string[][] SaveDisplayParamOrders(string[] report, string[] micro)
            {
                using (var form = new Form())
                {
                    var page = (ModulePanel)Activator.CreateInstance(Client.GetType("LabXpertDmuClient.DisplaySetup"));
                    form.Controls.Add(page);
                    form.Show();
                    page.EnterModule();
                    foreach (var chosen in new Dictionary<string, string[]> { { "ctrlReportParametersSelection", report }, { "ctrlMicroCheckParametersSelection", micro } })
                    {
                        object list = page.GetType().GetField(chosen.Key, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(page);
                        var selected = (System.Collections.IList)list.GetType().GetMethod("GetSelectedItems").Invoke(list, null);
                        var none = (System.Collections.IList)Activator.CreateInstance(selected.GetType());
                        foreach (string param in chosen.Value)
                            selected.Add(Activator.CreateInstance(Client.GetType("LabXpertDmuClient.ParameterSelectionItem"), param));
                        list.GetType().GetMethod("SetItems").Invoke(list, new object[] { none, selected });
                    }
                    if (!LeavePage(page, DialogResult.Yes, out _)) throw new InvalidOperationException("the page could not be left");
                    UserDisplayConfigDTO stored = ClientServiceOP.Instance.ServerConfigService.GetUserDisplayConfig();
                    return new[] { stored.BlReportParams.ToArray(), stored.MicroParams.ToArray() };
                }
            }

            /// <summary>Leaves the page as the settings screen leaves it, answering its save question, if it asks
            /// one, with answer; gives whether the page let the user leave, and in asked whether it asked.</summary>
            private static bool LeavePage(ModulePanel page, DialogResult answer, out bool asked)
            {
                bool question = false;
                var timer = new System.Windows.Forms.Timer { Interval = 200 };
                timer.Tick += (sender, e) =>
                {
                    MRMessageBox box = Application.OpenForms.OfType<MRMessageBox>().FirstOrDefault();
                    if (box == null) return;
                    timer.Stop();
                    question = true;
                    box.DialogResult = answer;
                };
                timer.Start();
                bool left = page.CanLeave();
                timer.Dispose();
                asked = question;
                return left;
            }

            public void Leave()
            {
                ClientServiceOP.Instance.UserLoginService.Logout();
                ClientServiceOP.Instance.RemoveClient();
            }
        }

        [Fact]
        public void LoginWorker_LogsInTheDefaultAdmin_AndAWrongPasswordIsReportedAsSuch()
        {
            InDomain<LabClient>(client =>
            {
                client.Connect(Path.Combine(server.Dir, "client-login"), server.Port);
                Assert.Equal("InternalPassword", client.Login("Admin", "admin1"));
                Assert.Equal("Succeed", client.Login("Admin", "Admin"));
                client.Leave();
            });
        }

        [Fact]
        public void SettingsPages_DataDictionaryTakesTheServersEntriesAsMonoFillsItsGrids_MicroCheckSavesTheKeysChosen()
        {
            InDomain<LabClient>(client =>
            {
                client.Connect(Path.Combine(server.Dir, "client-dictionary"), server.Port);
                Assert.Equal("Succeed", client.Login("Admin", "Admin"));
                // Mono raises CurrentCellChanged and starts editing inside Rows.Add, before a row's
                // values are set. The client leaves the server however the page ends.
                try
                {
                    Assert.True(client.EnterAndLeaveDataDictionary());

                    // The page turns each key's text back into its cell by the texts of all cells, so
                    // every other key keeps its cell.
                    Dictionary<string, string>[] keys = client.SaveMicroCheckKeys(new Dictionary<string, string> { { "NumPadEight", "Eos" }, { "Func1", "Pla" } });
                    var expected = new Dictionary<string, string>(keys[0]) { ["NumPadEight"] = "Eos", ["Func1"] = "Pla", ["CounterKeysType"] = "FuncKeys", ["ErrorAlarmEnabled"] = "True" };
                    Assert.Equal(expected, keys[1]);
                    Assert.Equal("IDS_PARAM_FULLNAME_EOS", keys[2]["NumPadEight"]);
                    Assert.Equal("IDS_PARAM_FULLNAME_PLASMOCYTE", keys[2]["Func1"]);
                    string stored = File.ReadAllText(Path.Combine(server.Dir, "data", "UserConfig", "Config", "MicroConfig.xml"));
                    Assert.Contains("<NumPadEight>Eos</NumPadEight>", stored);
                    Assert.Contains("<Func1>Pla</Func1>", stored);
                }
                finally { client.Leave(); }
            });
        }

        [Fact]
        public void ReportExplainPage_OffersTheModelsTheServerKeepsExplanationsFor_AndShowsTheFirstOnesRows()
        {
            InDomain<LabClient>(client =>
            {
                client.Connect(Path.Combine(server.Dir, "client-explain"), server.Port);
                Assert.Equal("Succeed", client.Login("Admin", "Admin"));
                try
                {
                    // The server's default explanations: 28 alerts and one separator row, each alert printed.
                    // Left untouched, the page asks nothing and row 1 keeps its print box.
                    Assert.Equal(new[] { "BC60R_VET" }, client.EnterReportExplain(out int rows, out bool asked, out object printed));
                    Assert.Equal(29, rows);
                    Assert.False(asked);
                    Assert.Equal(true, printed);
                }
                finally { client.Leave(); }
            });
        }

        [Fact]
        public void DisplayPage_SavesTheMicroCheckOrderEditedTogetherWithTheBloodReportOrder()
        {
            InDomain<LabClient>(client =>
            {
                client.Connect(Path.Combine(server.Dir, "client-display"), server.Port);
                Assert.Equal("Succeed", client.Login("Admin", "Admin"));
                try
                {
                    // The blood report's list and the micro check list both edited, then saved: both are kept.
                    string[][] orders = client.SaveDisplayParamOrders(new[] { "WBC", "RBC" }, new[] { "PLT" });
                    Assert.Equal(new[] { "WBC", "RBC" }, orders[0]);
                    Assert.Equal(new[] { "PLT" }, orders[1]);
                }
                finally { client.Leave(); }
            });
        }

        [Fact]
        public void TodaySampleList_HoldsASampleHandedInAfterTheStart()
        {
            string[] found = null;
            InDomain<ServerStart>(start => found = start.HandInAndQueryToday(Path.Combine(server.Dir, "query")), "LabXpertServer.exe.config");
            Assert.Contains(found[0], found.Skip(1));
        }
    }
}
