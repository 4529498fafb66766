/*
 * Tests the server's parts directly in the test process: configuration round trips, QC rule
 * evaluation, sample export, repositories, audit, order lookup, LIS message conversion and the two
 * upgrade programs. Repository tests share one database set, built lazily once per process in
 * serverData, because the repository factory and the ORM mapping are static. Other tests only need
 * StartConfig, which points the config keeper at the test's own temp folder and sets up parameter
 * units. Upgrade programs run either as separate mono processes (RunProgram) or through Main
 * inside a new AppDomain (RunMain), and both return what the program wrote to standard error.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml;
using Quavito.Hematology.Applications;
using Quavito.Hematology.CommonTypes;
using Quavito.Hematology.ConfigService;
using Quavito.Hematology.CoreDomains;
using Quavito.Hematology.DataBaseService;
using Quavito.Hematology.OrmMaping;
using Quavito.Hematology.Utility;
using Xunit;

namespace Quavito.Hematology.Tests
{
    /// <summary>The server's jobs: its repositories, its applications' rules and the two upgrade programs.</summary>
    public class ServerTests : IDisposable
    {
        /// <summary>
        /// A unique temp folder for each test instance, created by the constructor.
        /// </summary>
        private readonly string dir = Path.Combine(Path.GetTempPath(), "hema-" + Guid.NewGuid().ToString("N"));

        public ServerTests() { Directory.CreateDirectory(dir); }

        public void Dispose()
        {
            // Pools are cleared first so that no pooled SQLite connection keeps a file in the
            // folder open during deletion.
            SQLiteConnection.ClearAllPools();
            try { Directory.Delete(dir, true); } catch (IOException) { }
        }

        /// <summary>Runs a program's Main in a domain of its own, as in its own process: the config keeper
        /// and the loggers it starts initialise once per process. Returns what it wrote to standard error.</summary>
        internal static string RunMain(string assembly, string type, params string[] args)
        {
            // The new domain copies this domain's setup, so it resolves assemblies from the same
            // build folder.
            AppDomain domain = AppDomain.CreateDomain(assembly, null, AppDomain.CurrentDomain.SetupInformation);
            try
            {
                // MainRunner is created inside the new domain and used through a proxy, so the
                // program's statics and Console redirection stay in that domain.
                var runner = (MainRunner)domain.CreateInstanceAndUnwrap(typeof(MainRunner).Assembly.FullName, typeof(MainRunner).FullName);
                return runner.Run(assembly, type, args);
            }
            finally { AppDomain.Unload(domain); }
        }

        /// <summary>Runs a program of the build folder as its own process, as the README does; returns what it
        /// wrote to standard error.</summary>
        private static string RunProgram(string exe, params string[] args)
        {
            // Each argument is wrapped in double quotes, so paths with spaces reach the program as
            // one argument each.
            var start = new ProcessStartInfo("mono", "\"" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, exe) + "\"" +
                string.Concat(args.Select(a => " \"" + a + "\"")))
            {
                UseShellExecute = false,
                RedirectStandardError = true,
                RedirectStandardOutput = true,
            };
            // MONO_IOMAP=all tells Mono to map file paths without regard to case or separator
            // style.
            start.EnvironmentVariables["MONO_IOMAP"] = "all";
            using (Process program = Process.Start(start))
            {
                // Standard output is drained by an empty handler while standard error is read
                // asynchronously, so neither pipe can fill up and block the program.
                program.OutputDataReceived += (sender, e) => { };
                program.BeginOutputReadLine();
                var error = program.StandardError.ReadToEndAsync();
                // A program still running after 60 seconds is killed; the assertion below then
                // fails it.
                if (!program.WaitForExit(60000)) { program.Kill(); program.WaitForExit(); }
                Assert.True(program.HasExited && program.ExitCode == 0, exe + " did not exit cleanly");
                // Reading Result waits for the stderr read to finish.
                return error.Result;
            }
        }

        public sealed class MainRunner : MarshalByRefObject
        {
            public string Run(string assembly, string type, string[] args)
            {
                // Console.SetError replaces standard error only in this domain, so the program's
                // error text is captured here.
                var error = new StringWriter();
                Console.SetError(error);
                Assembly.Load(assembly).GetType(type)
                    .GetMethod("Main", BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)
                    .Invoke(null, new object[] { args });
                // Returns everything written to standard error, including diagnostic or result
                // messages such as the ones the upgrade tests compare.
                return error.ToString();
            }
        }

        /// <summary>The server's data as its start sets it up, once per process (the repositories' factory and the
        /// mapping are process-wide): each database created from its script beside the program, the mapping
        /// loaded and the repositories made by the factory.</summary>
        private static readonly Lazy<string> serverData = new Lazy<string>(() =>
        {
            // The folder sits outside any test's own folder because Lazy builds it once and every
            // repository test uses it after the creating instance is gone.
            string data = Path.Combine(Path.GetTempPath(), "hema-server-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(data);
            string programDir = AppDomain.CurrentDomain.BaseDirectory;
            // The SQLite provider is chosen before any connection string is made.
            DataAccess.InitProvider("System.Data.SQLite");
            foreach (string name in new[] { "Xpert", "XpertBasic", "XpertQC", "XpertConsistency" })
            {
                string file = Path.Combine(data, name + ".db");
                // Each database is created from its schema script with the test password.
                Execute(file, "pw", File.ReadAllText(Path.Combine(programDir, "Schema", name + ".sql")));
                // The factory's connection strings carry the password in the form
                // StringCryph.EncryptW produces.
                string connStr = DataAccess.CreateConnStr(file, StringCryph.EncryptW("pw"));
                if (name == "Xpert") RepositoryFactory.MainConnStr = connStr;
                if (name == "XpertBasic") RepositoryFactory.BasicConnStr = connStr;
                if (name == "XpertQC") RepositoryFactory.QcConnStr = connStr;
                if (name == "XpertConsistency") RepositoryFactory.ConsistencyConnStr = connStr;
            }
            // Data and cache folders for the repositories live in the same temp folder.
            RepositoryFactory.DatPath = Path.Combine(data, "dat");
            RepositoryFactory.CachePath = Path.Combine(data, "Cache");
            // The ORM mapping is loaded before InitFactory, which builds the repositories from the
            // build folder.
            using (Stream mappings = File.OpenRead(Path.Combine(programDir, "OrmMappings.xml"))) OrmMapService.InitOrmMapDatas(mappings);
            RepositoryFactory.InitFactory(programDir);
            return data;
        });

        /// <summary>The configuration the server starts with, under the test's folder; the units QC results are read in.</summary>
        private static void StartConfig(string data)
        {
            // The config keeper is initialised before its root path is set, and parameter units
            // are set to English so values and units read the same in every test.
            ConfigKeeper.Initializes(VersionConfig.ProductIdentity, VersionConfig.ConfigVersion);
            ConfigKeeper.UserConfigRootPath = Path.Combine(data, "UserConfig", "Config");
            ParamService.Init(new CurrentParamUnitConfig(MRLanguageType.English));
        }

        [Fact]
        public void PrintSettings_SavedBloodAndBodyFluidOrders_ReadBackApart()
        {
            StartConfig(dir);
            // A model's print settings as the print settings page saves them, read back as the server reads them at its start.
            var config = new PrintParamConfig();
            // Modify is set so the node is treated as changed and written by UpdateConfig.
            var node = new PrintParamNode { InstrumentType = InstrumentType.BC60R_VET.ToString(), Modify = true };
            node.ReportSetInfo[PrintReportType.Blood].ReportParams = new List<string> { ParaNameWords.Wbc };
            node.ReportSetInfo[PrintReportType.Body].ReportParams = new List<string> { ParaNameWords.WbcBf, ParaNameWords.RbcBf };
            config.PrintParamNodes.Add(node);
            // The argument false is passed as the print settings page passes it; the save must
            // report success.
            Assert.True(config.UpdateConfig(false));

            // A new PrintParamConfig reads the saved file again, and Single requires exactly one
            // node back.
            PrintParamNode read = new PrintParamConfig().PrintParamNodes.Single();
            // The blood order and the body fluid order are each read back under their own report
            // type, without mixing.
            Assert.Equal(new[] { ParaNameWords.Wbc }, read.ReportSetInfo[PrintReportType.Blood].ReportParams);
            Assert.Equal(new[] { ParaNameWords.WbcBf, ParaNameWords.RbcBf }, read.ReportSetInfo[PrintReportType.Body].ReportParams);
        }

        [Fact]
        public void DisplaySettings_SavedWithoutCriticalFirstKey_StillLoad()
        {
            StartConfig(dir);
            // Display settings as a version without the critical-samples-first choice saved them.
            var config = new DisplayConfig();
            // The store dictionary without the DisplayDangerSampleFirst key stands for settings
            // saved before that key existed.
            ConfigStoreDictionary stored = config.ToStoreObject();
            stored.Remove("DisplayDangerSampleFirst");
            // Loading must succeed without the key, and DisplayUrgencySampleFirst must then read
            // true.
            Assert.True(config.ToConfigObject(stored));
            Assert.True(config.DisplayUrgencySampleFirst);
        }

        /// <summary>
        /// Each statement runs as its own command on one connection, and pools are cleared
        /// afterwards to free the file.
        /// </summary>
        private static void Execute(string path, string password, params string[] sql)
        {
            using (var conn = new SQLiteConnection("Data Source=" + path + ";Password=" + password))
            {
                conn.Open();
                foreach (string text in sql)
                    using (var cmd = new SQLiteCommand(text, conn)) cmd.ExecuteNonQuery();
            }
            SQLiteConnection.ClearAllPools();
        }

        /// <summary>
        /// Returns the first column of the first row; a SQL NULL comes back as DBNull.Value.
        /// </summary>
        private static object Scalar(string path, string password, string sql)
        {
            using (var conn = new SQLiteConnection("Data Source=" + path + ";Password=" + password))
            {
                conn.Open();
                using (var cmd = new SQLiteCommand(sql, conn)) return cmd.ExecuteScalar();
            }
        }

        /// <summary>One LJ batch channel holding one point per WBC result, in test order.</summary>
        private List<IQCPoint> QcPoints(params double[] wbc)
        {
            // The batch has one default channel, serial number SN1, a normal-level material that
            // expires one year from today, and no reference limits.
            StartConfig(dir);
            ILJQCBatch batch = LJQCBatchFactory.Instance.Create(1, new QCInstrumentInfo("SN1"), new List<CountChannelType> { CountChannelType.Default },
                "tester", true, new QCUserIdentifier("QC1", string.Empty),
                new QCMaterialInfo("LOT1", DateTime.Today.AddYears(1), QCMaterialLevel.Normal, QCMaterialSource.Other_BR60),
                new QCCountInfo(), new Dictionary<CountChannelType, IList<QCParamRefLimit>>());
            for (int i = 0; i < wbc.Length; i++)
            {
                // The WBC value is used for all three result fields of the parameter.
                var parameters = new Parameters { new ParamObject("WBC", "WBC", wbc[i], wbc[i], wbc[i], "10^9/L", ParamFlag.None, ParamFlag.None, ParamFlag.None, 0, 0) };
                // Each test is stamped one hour after the previous one, so the points keep the
                // order of the arguments.
                batch.AddTest(new Dictionary<CountChannelType, QCTestResult> { { CountChannelType.Default, new QCTestResult(new DateTime(2024, 1, 1).AddHours(i), "op", parameters) } });
            }
            return batch.Channels[0].SelectPoints();
        }

        [Fact]
        public void QualityControl_WestgardRulesMarkPointsOutOfControl()
        {
            // Mean 10.0 and SD 1.0, so a WBC value minus 10 equals its distance from the mean in
            // SD units.
            var range = new QCParamVariableRange("WBC", 10.0, 1.0, "10^9/L");
            var multirule = new List<QCLostRuleType> { QCLostRuleType.TwoS1, QCLostRuleType.ThreeS1, QCLostRuleType.TwoS2 };

            // 10.2 is 0.2 SD above the mean; 12.5 (2.5 SD) and 13.5 (3.5 SD) lie beyond 2 SD one
            // after the other, and 13.5 also lies beyond 3 SD, so both are lost and all three rule
            // codes are set.
            List<IQCPoint> points = QcPoints(10.2, 12.5, 13.5, 9.8);
            QCCalculateControlStatusResult result = OutOfControlService.Instance.CalculateControlStatus(multirule, range, points);
            Assert.Equal(new[] { QCPointControlStatus.InControl, QCPointControlStatus.LostControl, QCPointControlStatus.LostControl, QCPointControlStatus.InControl },
                points.Select(p => result.InControlStatus[p]).ToArray());
            Assert.Equal(QCLostRuleCode.TwoS1 | QCLostRuleCode.ThreeS1 | QCLostRuleCode.TwoS2, result.LostControlCode);

            // With only 12.5 beyond 2 SD and no second such point, that point is only a Warning.
            points = QcPoints(10.2, 12.5, 9.8);
            result = OutOfControlService.Instance.CalculateControlStatus(multirule, range, points);
            Assert.Equal(new[] { QCPointControlStatus.InControl, QCPointControlStatus.Warning, QCPointControlStatus.InControl },
                points.Select(p => result.InControlStatus[p]).ToArray());

            // The 1-2s warning screens the others: eight results on one side of the mean, all within 2 SD,
            // break 8x only when the warning rule is not in force.
            points = QcPoints(10.5, 10.5, 10.5, 10.5, 10.5, 10.5, 10.5, 10.5);
            // Every 10.5 is 0.5 SD above the mean, inside 2 SD. With the 1-2s rule in force no
            // point triggers it, and the 8x rule stays quiet.
            Assert.Equal(QCLostRuleCode.None, OutOfControlService.Instance.CalculateControlStatus(
                new List<QCLostRuleType> { QCLostRuleType.TwoS1, QCLostRuleType.EightX }, range, points).LostControlCode);
            // Without the 1-2s rule, eight results on one side of the mean break 8x, and every
            // point is lost.
            result = OutOfControlService.Instance.CalculateControlStatus(new List<QCLostRuleType> { QCLostRuleType.EightX }, range, points);
            Assert.Equal(QCLostRuleCode.EightX, result.LostControlCode);
            Assert.All(points, p => Assert.Equal(QCPointControlStatus.LostControl, result.InControlStatus[p]));
        }

        /// <summary>A blood sample with one WBC result, as an analyzer's result creates it.</summary>
        private static ISample NewSample(string sampleId, DateTime created, string patient, double wbc)
        {
            // A blood sample whose create time also serves as the analysis time; the analyzer
            // serial SN1 matches the QC tests.
            var info = new SampleInfo { SampleID = sampleId, ItemType = ItemType.Blood, CreateTime = created };
            var parameters = new Parameters { new ParamObject("WBC", "WBC", wbc, wbc, wbc, "10^9/L", ParamFlag.None, ParamFlag.None, ParamFlag.None, 10.0, 4.0) };
            return SampleFactory.Instance.Create(info, new PatientInfo { PatientName = patient }, new ReportObservationInfo(),
                new AnalyseInfo { InstrumentSerialNo = "SN1", AnalyseTime = created }, new GraphData(), parameters, new AbnormalAlarm(), false);
        }

        [Fact]
        public void SampleExport_CrpFlagSitsUnderItsHeaderAndReadsBack()
        {
            StartConfig(dir);
            // A CRP result flagged for its HCT input, exported with the header as the sample list's export writes them.
            AbnormalAlarm flag = AbnormalAlarm.CreateAlarm(AbnormalAlert.CrpHctInput);
            // The CRP sample carries the CRP HCT-input flag, which the export writes under its own
            // header.
            ISample sample = SampleFactory.Instance.Create(new SampleInfo { SampleID = "E1", ItemType = ItemType.Blood, CreateTime = DateTime.Now },
                new CrpAnalyseInfo { InstrumentType = InstrumentType.CRP, AnalyseTime = DateTime.Now },
                new Parameters { new ParamObject(ParaNameWords.Crp, ParaNameWords.Crp, 5.0, 5.0, 5.0, "mg/L", ParamFlag.None, ParamFlag.None, ParamFlag.None, 10.0, 0.0) },
                flag, false);
            // Disposing the writer also closes the MemoryStream; ToArray still works on a closed
            // MemoryStream, so the bytes are read afterwards.
            var stream = new MemoryStream();
            using (var writer = new StreamWriter(stream))
            {
                SampleIOHelper.WriteCvsHeader(writer, null);
                SampleIOHelper.WriteSamplesValues(writer, sample, null, new SampleExportOptions(), null);
            }
            // Split into fields as the import splits a line.
            string[][] rows = new StreamReader(new MemoryStream(stream.ToArray())).ReadToEnd()
                .Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries)
                .Select(line => line.Split(new[] { "\"\t" }, StringSplitOptions.RemoveEmptyEntries)).ToArray();
            // One header line and one sample line, with one field per header.
            Assert.Equal(2, rows.Length);
            Assert.Equal(rows[0].Length, rows[1].Length);

            // The CRP flag header joins the flag title, the colon and the CRP parameter name, all
            // taken from resources.
            string crpFlagHeader = ResManager.GetStrOrId("IDS_TITLE_FLAG") + ResManager.GetStrOrId("IDS_COLON_MULTI_LANGUAGE") + ResManager.GetStrOrId("IDS_PARAMETER_CRP");
            Assert.Contains(crpFlagHeader, rows[0]);
            var read = new AbnormalAlarm();
            // The field in the column under that header is parsed back into alerts; the result
            // must equal the original flag.
            read.SetAlarms(AlterHelper.GetAlertsFromStr(rows[1][Array.IndexOf(rows[0], crpFlagHeader)]));
            Assert.Equal(flag, read);
        }

        [Fact]
        public void SampleRepository_SavesQueriesUpdatesAndDeletesSamplesInDatabase()
        {
            string data = serverData.Value;
            StartConfig(data);
            // The factory's sample repository, which later reads may answer from its cache.
            var repository = (ISampleRepository)RepositoryFactory.GetRepository(typeof(ISample));
            // A repository of its own reads the database, not the first one's cache.
            Func<ISampleRepository> fresh = () => (ISampleRepository)Activator.CreateInstance(repository.GetType(),
                10, RepositoryFactory.MainConnStr, RepositoryFactory.DatPath, RepositoryFactory.CachePath);
            DateTime created = DateTime.Now;
            ISample sample = NewSample("R100", created, "Smith", 6.5);

            Assert.True(repository.Add(sample));
            ISample stored = fresh().Query(sample.Identifier);
            Assert.Equal("R100", stored.SampleInfo.SampleID);
            Assert.Equal("Smith", stored.PatientInfo.PatientName);
            Assert.Equal(6.5, stored.Tests.Single().Parameters.Single(p => p.Name == "WBC").Result);

            // The sample is found by its work day, ID and item type; a body fluid query or the
            // next work day returns null.
            WorkDay today = WorkDayHelper.ComputeWorkDay(created);
            Assert.Equal(sample.Identifier, fresh().Query(today, "R100", ItemType.Blood).Identifier);
            Assert.Null(fresh().Query(today, "R100", ItemType.BodyFluid));
            Assert.Null(fresh().Query(WorkDayHelper.ComputeWorkDay(created.AddDays(1)), "R100", ItemType.Blood));

            // The measure error mark must survive Update and be read back from the database.
            sample.SetMeasureError(true);
            Assert.True(repository.Update(sample));
            Assert.True(fresh().Query(sample.Identifier).MeasureError);

            Assert.True(repository.Delete(sample));
            // After Delete, a new repository no longer finds the sample.
            Assert.Null(fresh().Query(sample.Identifier));
        }

        [Fact]
        public void ReportAudit_RefusesUnfinishedStaleOrRepeatedAuditAndSignsCompletedResult()
        {
            StartConfig(dir);
            // Audits the blood routine report of a sample with the given version and returns that
            // report's result.
            Func<ISample, string, OperateResult> audit = (sample, version) => ReportService.Instance.Audit(UserAuditMethod.Manual, "auditor", version,
                new Dictionary<SystemAutoRemarkType, string>(), SampleHistoryFactory.Instance.Create(sample.Identifier),
                sample.GetReport(ReportType.BloodRoutine))[ReportType.BloodRoutine];

            // Ordered for CBC+DIFF, nothing counted yet: the blood report waits for its result.
            ISample waiting = SampleFactory.Instance.Create(new SampleInfo { SampleID = "A0", ItemType = ItemType.Blood, CreateTime = DateTime.Now },
                new PatientInfo(), new ReportObservationInfo(), new AnalyseInfo { AnalyseMode = AnalyzeModeWords.CD }, AnalyzeModeWords.CD, false);
            // A CBC+DIFF order without counted results is refused as unfinished.
            Assert.Equal(OperateResult.AuditFailedUnfinished, audit(waiting, string.Empty));

            // Counted, but not yet through the audit route: still refused; routed to manual audit: signed once.
            ISample done = NewSample("A1", DateTime.Now, "Smith", 6.5);
            // Having a result is not enough: until the report is routed to manual audit, the audit
            // stays unfinished.
            Assert.Equal(OperateResult.AuditFailedUnfinished, audit(done, done.Version));
            Assert.True(((IRuleProcessAdapter)done).SetWaitManualAudit(ReportType.BloodRoutine));
            // A version that differs from the sample's current version is refused as out of date
            // before any signing.
            Assert.Equal(OperateResult.OutOfDate, audit(done, "an older version"));
            Assert.Equal(OperateResult.True, audit(done, done.Version));
            IReport report = done.GetReport(ReportType.BloodRoutine);
            // A successful audit marks the report manually audited and records the auditor.
            Assert.Equal(SampleState.ManualAudited, report.State);
            Assert.Equal("auditor", report.AuditInfo.Auditer);
            // A second audit of the same version returns Audited instead of signing again.
            Assert.Equal(OperateResult.Audited, audit(done, done.Version));
        }

        [Fact]
        public void LisResult_WithWbcHctAndPlt_IsTakenForCrpCorrection()
        {
            StartConfig(dir);
            ISample sample = NewSample("C1", DateTime.Now, "Smith", 6.5);
            Func<string, double, string, ParamObject> param = (name, value, unit) =>
                new ParamObject(name, name, value, value, value, unit, ParamFlag.None, ParamFlag.None, ParamFlag.None, 0, 0);

            // The LIS gives the raw WBC and HCT and the PLT that the CRP correction needs.
            var lis = new Parameters { param(ParaNameWords.Wbc, 6.5, "10^9/L"), param(ParaNameWords.Hct, 40.0, "%"), param(ParaNameWords.Plt, 210.0, "10^9/L") };
            // A LIS result with raw WBC, HCT and PLT refreshes the sample; HCT and PLT are what
            // the CRP correction needs.
            Assert.Equal(MatchLisResult.Refreshed, sample.Match("LT-1", lis));
        }

        [Fact]
        public void TubeOrders_AnswerAnalyzerQueryByRackPriorityAndWorkDay()
        {
            StartConfig(dir);
            IAnalyzer analyzer = AnalyzerFactory.Instance.Create(new AnalyzerInfo { Name = "A1", IVDs = new List<IVDInfo>() });
            // Racks 1 to 50 get CD; racks 51 to 60 are a re-examination range with CDR.
            Assert.True(analyzer.UpdateRackOrders(new List<RackOrder>
            {
                new RackOrder { RackType = RackType.Default, StartRange = 1, EndRange = 50, AnalyseItems = AnalyzeModeWords.CD },
                new RackOrder { RackType = RackType.Default, StartRange = 51, EndRange = 60, AnalyseItems = AnalyzeModeWords.CDR, IsReexamRack = true },
            }));
            analyzer.AddTubeOrder(new TubeOrderData(null) { SampleID = "S7", AnalyseItems = AnalyzeModeWords.CRP, PatientInfo = new PatientBasicInfo() });
            WorkDay today = WorkDayHelper.ComputeWorkDay();

            // The sample's own tube order outranks a general rack's range ...
            OrderResult order = analyzer.QueryUsableOrder(today, "S7", RackCode.ToNormalRackCodeStr(10), 1);
            Assert.Equal(AnalyzeModeWords.CRP, order.TubeOrder.AnalyseItems);
            Assert.Null(order.RackOrder);
            // ... which serves samples without one ...
            order = analyzer.QueryUsableOrder(today, "S8", RackCode.ToNormalRackCodeStr(10), 1);
            Assert.Null(order.TubeOrder);
            Assert.Equal(AnalyzeModeWords.CD, order.RackOrder.AnalyseItems);
            // ... and a screening rack outranks both, carrying the tube order along.
            order = analyzer.QueryUsableOrder(today, "S7", RackCode.ToNormalRackCodeStr(55), 1);
            Assert.Equal(AnalyzeModeWords.CDR, order.RackOrder.AnalyseItems);
            Assert.Equal(AnalyzeModeWords.CRP, order.TubeOrder.AnalyseItems);

            // Rack 70 is outside both ranges, so a sample without a tube order gets null.
            Assert.Null(analyzer.QueryUsableOrder(today, "S8", RackCode.ToNormalRackCodeStr(70), 1));
            // On the next work day S7's tube order no longer applies, and with rack 70 nothing
            // matches.
            Assert.Null(analyzer.QueryUsableOrder(WorkDayHelper.ComputeWorkDay(DateTime.Now.AddDays(1)), "S7", RackCode.ToNormalRackCodeStr(70), 1));
        }

        [Fact]
        public void XpertUpdateDB_UpgradesMainBasicAndQcDatabasesOfTheFolder()
        {
            string main = Path.Combine(dir, "Xpert.db"), basic = Path.Combine(dir, "XpertBasic.db"), qc = Path.Combine(dir, "XpertQC.db");
            // An old main database with only the columns the upgrade starts from and one row each
            // in Sample and Test.
            Execute(main, "pw",
                "CREATE TABLE Version(DataBaseVersion int, ModifyDate datetime)",
                "INSERT INTO Version VALUES(15859, '2020-01-01 00:00:00')",
                "CREATE TABLE Sample(Identifier text, AnimalSpecies text)",
                "INSERT INTO Sample VALUES('S1', '')",
                "CREATE TABLE Test(Identifier text)",
                "INSERT INTO Test VALUES('T1')");
            Execute(basic, "pw",
                "CREATE TABLE Version(DataBaseVersion int, ModifyDate datetime)",
                "INSERT INTO Version VALUES(15288, '2020-01-01 00:00:00')",
                "CREATE TABLE Analyzer(Identifier text, SerialNo text)",
                "INSERT INTO Analyzer VALUES('A1', 'SN1'), ('A2', NULL)",
                "CREATE TABLE TubeOrder(Identifier text)",
                "INSERT INTO TubeOrder VALUES('O1')");
            Execute(qc, "pw",
                "CREATE TABLE Version(DataBaseVersion int, ModifyDate datetime, SourceDB text, Comment text)",
                "INSERT INTO Version VALUES(10776, '2020-01-01 00:00:00', '', '')",
                "CREATE TABLE LJQCBatch(BatchNo int, AnalyzeMode text)",
                "INSERT INTO LJQCBatch VALUES(1, ''), (2, 'CRP')");

            // The tool writes OK to standard error when the upgrade succeeds.
            Assert.Equal("OK", RunProgram("Quavito.Hematology.Xpert.UpdateDB.exe", dir, "pw").Trim());

            Assert.Equal(16003, Convert.ToInt32(Scalar(main, "pw", "SELECT MAX(DataBaseVersion) FROM Version")));
            // New columns appear on existing rows: RefGroupIndex is NULL, the audit columns get an
            // empty string and 0.
            Assert.Equal(DBNull.Value, Scalar(main, "pw", "SELECT RefGroupIndex FROM Sample"));
            Assert.Equal("", Scalar(main, "pw", "SELECT MicroCheckVerifier FROM Test"));
            Assert.Equal(0, Convert.ToInt32(Scalar(main, "pw", "SELECT MicroCheckConclusion FROM Test")));
            // An .Image file is created next to the main database.
            Assert.True(File.Exists(main + ".Image"));

            Assert.Equal(16001, Convert.ToInt32(Scalar(basic, "pw", "SELECT MAX(DataBaseVersion) FROM Version")));
            // Analyzer A1, which has a serial number, gets a protocol type; A2, whose serial is
            // NULL, gets an empty string.
            Assert.Equal("vetXpert", Scalar(basic, "pw", "SELECT ProtocolType FROM Analyzer WHERE Identifier = 'A1'"));
            Assert.Equal("", Scalar(basic, "pw", "SELECT ProtocolType FROM Analyzer WHERE Identifier = 'A2'"));
            Assert.Equal(0, Convert.ToInt32(Scalar(basic, "pw", "SELECT TubeOrderState FROM TubeOrder")));

            Assert.Equal(13485, Convert.ToInt32(Scalar(qc, "pw", "SELECT MAX(DataBaseVersion) FROM Version")));
            // An empty AnalyzeMode maps to the blood routine channel, and "CRP" maps to the CRP
            // channel.
            Assert.Equal((int)InstrumentQCChannelType.BloodRoutine, Convert.ToInt32(Scalar(qc, "pw", "SELECT InstrumentQCChannelType FROM LJQCBatch WHERE BatchNo = 1")));
            Assert.Equal((int)InstrumentQCChannelType.CRP, Convert.ToInt32(Scalar(qc, "pw", "SELECT InstrumentQCChannelType FROM LJQCBatch WHERE BatchNo = 2")));
        }

        [Fact]
        public void XpertUpdateDB_LeavesNewDatabasesAndReportsMissingArgumentsAndDamagedDatabase()
        {
            // No arguments at all gives the argument message.
            Assert.Equal("Arguments invalid.", RunProgram("Quavito.Hematology.Xpert.UpdateDB.exe").Trim());
            // A folder without Xpert.db gives this message.
            Assert.Equal("No existing main db.", RunProgram("Quavito.Hematology.Xpert.UpdateDB.exe", dir, "pw").Trim());

            // The databases as the server creates them from its scripts are already new.
            var created = new Dictionary<string, byte[]>();
            foreach (string name in new[] { "Xpert", "XpertBasic", "XpertQC" })
            {
                string file = Path.Combine(dir, name + ".db");
                Execute(file, "pw", File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Schema", name + ".sql")));
                // The bytes are stored before the run, so the check afterwards shows the tool did
                // not touch databases that are already current.
                created[file] = File.ReadAllBytes(file);
            }
            Assert.Equal("OK", RunProgram("Quavito.Hematology.Xpert.UpdateDB.exe", dir, "pw").Trim());
            foreach (var file in created) Assert.Equal(file.Value, File.ReadAllBytes(file.Key));

            // 4096 'x' characters are not a valid SQLite file, so opening it fails and the tool
            // reports possible corruption.
            File.WriteAllText(Path.Combine(dir, "Xpert.db"), new string('x', 4096));
            Assert.Equal("DB could be corrupted.", RunProgram("Quavito.Hematology.Xpert.UpdateDB.exe", dir, "pw").Trim());
        }

        [Fact]
        public void Upgrade_RaisesOldConfigFolderToCurrentVersion()
        {
            string config = Path.Combine(dir, "UserConfig", "Config");
            Directory.CreateDirectory(config);
            // A LIS config with an old version number and the older CommAfterComplete setting.
            File.WriteAllText(Path.Combine(config, "LisConfig.xml"),
                "<?xml version=\"1.0\" encoding=\"utf-8\"?><UserSetWithFileRoot><Version>1.24.00.0</Version>" +
                "<ServerTransmitConfig><CommAfterComplete>True</CommAfterComplete></ServerTransmitConfig></UserSetWithFileRoot>");
            // A LIS protocol file in dat/LIS with the old protocol name and graph settings.
            string lis = Path.Combine(dir, "dat", "LIS", "f223de15-07cb-4a8e-a694-03055f8ff0dd.xml");
            Directory.CreateDirectory(Path.GetDirectoryName(lis));
            File.WriteAllText(lis,
                "<?xml version=\"1.0\" encoding=\"utf-8\"?><CstmRoot><CommunicationInfo><ProtocolVersion>labHL7</ProtocolVersion>" +
                "<HistGraph>None</HistGraph><ScatterGraph>None</ScatterGraph><IsPrintbitimgTrans>False</IsPrintbitimgTrans></CommunicationInfo></CstmRoot>");

            // Upgrade runs through RunMain in its own AppDomain, with the folder, "1" and the
            // language.
            RunMain("Upgrade", "Upgrade.Program", dir, "1", "English");

            var doc = new XmlDocument();
            doc.Load(Path.Combine(config, "LisConfig.xml"));
            Assert.Equal("01.33.00.12452", doc.SelectSingleNode("/UserSetWithFileRoot/Version").InnerText);
            // The old CommAfterComplete=True becomes the AutoCommOccasion element with the
            // after-sample-complete value.
            Assert.Equal(AutoCommOccasion.CommAfterSampleComplete.ToString(),
                doc.SelectSingleNode("/UserSetWithFileRoot/ServerTransmitConfig/AutoCommOccasion").InnerText);

            doc.Load(lis);
            Assert.Equal("vetXpertHL7V2", doc.SelectSingleNode("//ProtocolVersion").InnerText);
            Assert.Equal("DisplayBmp", doc.SelectSingleNode("//HistGraph").InnerText);
            // The upgrade also writes UserSetConfig.xml, which must hold the automatic backup
            // settings.
            Assert.Contains("AutoBackupCfg", File.ReadAllText(Path.Combine(config, "UserSetConfig.xml")));
        }

        [Fact]
        public void LisRepository_DeletesOnlyTheLinksOrdersOutsideTheKeepDays()
        {
            // Uses the shared server databases, so the rows are written to the same XpertBasic.db
            // the repository reads.
            string basic = Path.Combine(serverData.Value, "XpertBasic.db");
            ILis lis = LisFactory.Instance.Create(new CommunicationInfo());
            using (var conn = new SQLiteConnection("Data Source=" + basic + ";Password=pw"))
            using (var cmd = new SQLiteCommand("INSERT INTO LisOrders(LisKey, Identifier, OrderTime) VALUES(@key, 'before', '2024-01-01 12:00:00'), " +
                "(@key, 'kept', '2024-01-02 12:00:00'), (@key, 'after', '2024-01-03 12:00:00')", conn))
            {
                conn.Open();
                // All three orders belong to this LIS's key, so only their times decide which are
                // deleted.
                cmd.Parameters.AddWithValue("@key", lis.Identifier);
                cmd.ExecuteNonQuery();
            }

            var repository = (ILisRepository)RepositoryFactory.GetRepository(typeof(ILis));
            // The three orders fall on consecutive days. Keeping one day around the middle one
            // removes the orders before and after it.
            Assert.True(repository.DeleteOutOfDateOrders(lis, new LisOrderKeepDay(new DateTime(2024, 1, 2), 1)));
            // Only "kept" is left among the three identifiers.
            Assert.Equal("kept", Scalar(basic, "pw", "SELECT group_concat(Identifier) FROM LisOrders WHERE Identifier IN ('before', 'kept', 'after')"));
        }

        [Fact]
        public void BriefLis_QcResultMessage_ReadsItsParameters()
        {
            StartConfig(dir);
            var convertor = new BriefLisObjectConvertor(LisServicePlatform.LisProtocolWords.LabXpertBriefV5, CommunicationGraphData.None, CommunicationGraphData.None);
            // A QC result as a LIS sends it: its info segment, then its parameters segment.
            var message = new LisServicePlatform.LisBriefMessage(null);
            // The two JSON segments are separated by a carriage return, and Add must accept both.
            Assert.True(message.Add("{\"Type\":\"QCResultInfo\",\"AnalyzeMode\":\"CBC+DIFF\"}\r{\"Type\":\"QCParameters\",\"WBC\":\"6.5\"}"));

            LisQCResult read = (LisQCResult)convertor.ToObject(message);
            // The WBC text "6.5" from the parameters segment is read back as the numeric result.
            Assert.Equal(6.5, Convert.ToDouble(read.ResultInfo.TestParameters.Single(p => p.Name == ParaNameWords.Wbc).Result));
        }

        [Fact]
        public void AstmLis_QcResultMessage_ReadsItsParameters()
        {
            StartConfig(dir);
            var convertor = new AstmLisObjectConvertor(LisServicePlatform.LisProtocolWords.LabXpertAstmV10, false, CommunicationGraphData.None, CommunicationGraphData.None);
            // A QC result as a LIS sends it: the LJ service in the header, then a parameter record.
            var message = new LisServicePlatform.LisAstmMessage(new LisLoggerAdapter());
            // A header naming the LJ QC service, an order record, one WBC result record and a
            // terminator, each ending with a carriage return.
            foreach (string record in new[] { "H|\\^&|||||||||LJ_QCR^2\r", "O|1\r", "R|1|^WBC^^40|6.5|10^9/L\r", "L|1|N\r" })
                Assert.True(message.Add(record));

            LisQCResult read = (LisQCResult)convertor.ToObject(message);
            Assert.Equal(6.5, Convert.ToDouble(read.ResultInfo.TestParameters.Single(p => p.Name == ParaNameWords.Wbc).Result));
        }

        [Fact]
        public void BriefLis_ResponseWithAgeInYears_ReadsBackTheAge()
        {
            StartConfig(dir);
            var convertor = new BriefLisObjectConvertor(LisServicePlatform.LisProtocolWords.LabXpertBriefV5, CommunicationGraphData.None, CommunicationGraphData.None);
            var response = new AnalyzerResponse { IsOk = true };
            response.SampleInfo.SampleID = "B1";
            response.PatientInfo.Age = 30;
            response.PatientInfo.AgeType = AgeType.Year;
            var message = new LisServicePlatform.LisBriefMessage(null);
            // The response is written into a message and then read back through ToObject with the
            // same convertor.
            Assert.True(convertor.ToMessage(response, message));

            PatientInfo patient = ((AnalyzerResponse)convertor.ToObject(message)).PatientInfo;
            // The age and its unit in years survive the round trip.
            Assert.Equal(30.0, patient.Age);
            Assert.Equal(AgeType.Year, patient.AgeType);
        }

        [Fact]
        public void AstmLis_ResultMessage_SendsThePltLevelsAsTheScannerCodesThem()
        {
            StartConfig(dir);
            var convertor = new AstmLisObjectConvertor(LisServicePlatform.LisProtocolWords.LabXpertAstmV10, false, CommunicationGraphData.None, CommunicationGraphData.None);
            // The scanner codes a significant decrease "L" and a decrease "l".
            Func<PLTConcentrationLevelType, string> sent = level =>
            {
                var result = new AnalyzerResult();
                result.SampleExpandInfo.ThirdPartyScanningCommInfo.ThirdPartyScanningPltResult.BasicInfo.ConcentrationLVL = level;
                var message = new LisServicePlatform.LisAstmMessage(new LisLoggerAdapter());
                Assert.True(convertor.ToMessage(result, message));
                // Picks the one segment mentioning ConcentrationLVL and returns its fourth '|'
                // field, where the level code sits.
                return message.GetSegments().Select(s => s.ToStrSegment()).Single(s => s.Contains("ConcentrationLVL")).Split('|')[3];
            };
            Assert.Equal("L", sent(PLTConcentrationLevelType.SignificantlyDecreased));
            Assert.Equal("l", sent(PLTConcentrationLevelType.Decreased));
        }

        [Fact]
        public void DisplaySettings_UsersResearchOrder_ReadBackAfterSave()
        {
            StartConfig(dir);
            // A user's research parameter order as the server saves it, read back as at its next start.
            var config = new DisplayConfig();
            // Sets Admin's research parameter order and saves it; a new DisplayConfig, read as at
            // the next start, must return the same order.
            config.UpdateUserDisplayConfig("Admin", new UserDisplayConfig { ResearchParams = new List<string> { ParaNameWords.ImgCount, ParaNameWords.WbcD } });
            Assert.True(config.UpdateConfig(false));
            Assert.Equal(new[] { ParaNameWords.ImgCount, ParaNameWords.WbcD }, new DisplayConfig()["Admin"].ResearchParams);
        }
    }
}
