/*
 * Runs small command-line tools through their own Main, loaded by reflection, on files each test
 * makes in a throwaway temp folder. Every test instance gets a new folder name from the field
 * initializer, creates the folder in the constructor and deletes it in Dispose, so tests never
 * share files. SQLite fixtures are built with the ADO.NET provider, and connection pools are
 * cleared before a tool runs so no pooled handle keeps the file open. The recovery test hosts
 * DiagToolKit in a separate AppDomain through a MarshalByRefObject, so the static settings it
 * changes stay out of the test domain.
 */
using System;
using System.Data.SQLite;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Threading;
using Quavito.Hematology.Applications;
using Quavito.Hematology.ConfigService;
using Quavito.Hematology.Utility;
using Xunit;

namespace Quavito.Hematology.Tests
{
    /// <summary>The small tools' jobs, run through their own Main on files the tests make.</summary>
    public class ProgramsTests : IDisposable
    {
        /// <summary>
        /// The GUID in "N" format, 32 hex digits without dashes, makes the folder unique for each
        /// test instance, since xUnit builds a new instance for every test.
        /// </summary>
        private readonly string dir = Path.Combine(Path.GetTempPath(), "hema-" + Guid.NewGuid().ToString("N"));

        public ProgramsTests() { Directory.CreateDirectory(dir); }

        /// <summary>
        /// Deletion is best effort: an IOException, for example from a file still held open, is
        /// swallowed so that cleanup never fails a test.
        /// </summary>
        public void Dispose() { try { Directory.Delete(dir, true); } catch (IOException) { } }

        private static int RunMain(string assembly, string type, params string[] args)
        {
            // Finds Main whether it is public or not. GetType returns null for an unknown type
            // name, and the chained call then throws a NullReferenceException.
            MethodInfo main = Assembly.Load(assembly).GetType(type)
                .GetMethod("Main", BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
            // Main takes one string[] parameter, so the array is wrapped in a one-element
            // object[]; otherwise Invoke would treat each string as a separate argument.
            object result = main.Invoke(null, new object[] { args });
            // A void Main returns null, which maps to 0 here, so a real exit code can only be
            // checked for tools whose Main returns int.
            return result is int code ? code : 0;
        }

        /// <summary>
        /// Builds a password-protected database holding the given number of 500-character rows,
        /// then deletes all but the first ten. This leaves free pages that a vacuum can give back,
        /// so the file can shrink.
        /// </summary>
        private string MakeDatabase(string password, int rows)
        {
            string path = Path.Combine(dir, "Xpert.db");
            using (var conn = new SQLiteConnection("Data Source=" + path + ";Password=" + password))
            {
                conn.Open();
                using (var cmd = new SQLiteCommand("CREATE TABLE Sample(Id INTEGER PRIMARY KEY, Body TEXT)", conn)) cmd.ExecuteNonQuery();
                // A single transaction around the inserts avoids a separate commit for each row,
                // which keeps 2000 inserts fast.
                using (var tx = conn.BeginTransaction())
                {
                    for (int i = 0; i < rows; i++)
                        using (var cmd = new SQLiteCommand("INSERT INTO Sample(Body) VALUES(@b)", conn))
                        {
                            cmd.Parameters.AddWithValue("@b", new string('x', 500));
                            cmd.ExecuteNonQuery();
                        }
                    tx.Commit();
                }
                // A new INTEGER PRIMARY KEY table numbers rows from 1, so "Id > 10" keeps exactly
                // ten rows whenever rows is at least 10. With 2000 rows, 1990 are deleted.
                using (var cmd = new SQLiteCommand("DELETE FROM Sample WHERE Id > 10", conn)) cmd.ExecuteNonQuery();
            }
            // Clearing the pools closes the pooled handles, so the tool under test can open and
            // rewrite the file.
            SQLiteConnection.ClearAllPools();
            return path;
        }

        [Fact]
        public void SqliteVacuum_ShrinksDatabaseAndKeepsRows()
        {
            string path = MakeDatabase("pw", 2000);
            // The size is read before the tool runs; the vacuum must return the pages the deleted
            // rows freed.
            long before = new FileInfo(path).Length;

            Assert.Equal(0, RunMain("SqliteVacuum", "SqliteVacuum.Program", path, "pw"));
            // The tool's pooled connections are released before the file size and contents are
            // checked.
            SQLiteConnection.ClearAllPools();

            Assert.True(new FileInfo(path).Length < before);
            using (var conn = new SQLiteConnection("Data Source=" + path + ";Password=pw"))
            {
                conn.Open();
                // Ten rows are expected because MakeDatabase kept ids 1 to 10. SQLite returns
                // COUNT(*) as Int64, hence the 10L and the cast.
                using (var cmd = new SQLiteCommand("SELECT COUNT(*) FROM Sample", conn))
                    Assert.Equal(10L, (long)cmd.ExecuteScalar());
            }
        }

        [Fact]
        public void SqliteVacuum_RefusesWrongArgumentsMissingFileAndHeldFile()
        {
            string path = MakeDatabase("pw", 20);
            // Only the path is given, without the password, and the tool returns -1.
            Assert.Equal(-1, RunMain("SqliteVacuum", "SqliteVacuum.Program", path));
            // A path to a database that does not exist also gives -1.
            Assert.Equal(-1, RunMain("SqliteVacuum", "SqliteVacuum.Program", Path.Combine(dir, "none.db"), "pw"));

            bool created;
            // Holds the mutex that MutexHelper derives from the database path, which makes the
            // tool see the file as in use. created being true shows that this call made the mutex.
            using (Mutex held = MutexHelper.CreateMutexByPath(path, out created))
            {
                Assert.True(created);
                Assert.Equal(-1, RunMain("SqliteVacuum", "SqliteVacuum.Program", path, "pw"));
            }
        }

        [Fact]
        public void ActionAfterInstall_WritesCultureFileUnderUserConfig()
        {
            // The tool writes into UserConfig/Config under the folder it is given, and that folder
            // has to exist before it runs.
            Directory.CreateDirectory(Path.Combine(dir, "UserConfig", "Config"));

            // The thread culture is switched to de-DE for the run and restored in finally, so
            // later tests on this thread keep their culture.
            CultureInfo saved = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
            // The folder argument carries literal double quotes, so the tool must strip them to
            // reach the folder that the assertions check.
            try { RunMain("ActionAfterInstall", "ActionAfterInstall.Program", "\"" + dir + "\""); }
            finally { Thread.CurrentThread.CurrentCulture = saved; }

            string file = Path.Combine(dir, "UserConfig", "Config", "CultureInfo");
            Assert.True(File.Exists(file));
            // Checks for the serialized private field m_name of CultureInfo, which holds the
            // culture set above.
            Assert.Contains("\"m_name\":\"de-DE\"", File.ReadAllText(file));
        }

        /// <summary>Runs DiagToolKit's recovery in a domain of its own with the tool's settings, as its start does:
        /// the server's data folder, service stop, temporary backup, version check, recovery, service start.</summary>
        public sealed class Recovery : MarshalByRefObject
        {
            /// <summary>
            /// Returns one bool per step in call order: stop service, temporary backup, version
            /// check, recovery, start service.
            /// </summary>
            public bool[] Run(string data, string backup)
            {
                // Sets the private static data root of ServerAppEnvironment by reflection, so the
                // tool resolves its databases under the test's data folder.
                typeof(Quavito.Hematology.XpertOperation.ServerAppEnvironment).GetField("userDataRootDir", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, data);
                // The config keeper is initialised with the product identity and config version,
                // then pointed at the data folder's UserConfig/Config.
                ConfigKeeper.Initializes(VersionConfig.ProductIdentity, VersionConfig.ConfigVersion);
                ConfigKeeper.UserConfigRootPath = Path.Combine(data, "UserConfig", "Config");
                // DiagToolKit.exe is loaded from the build folder into this domain only.
                Type type = Assembly.LoadFrom(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "DiagToolKit.exe")).GetType("DiagToolKit.RecoverManager");
                object manager = Activator.CreateInstance(type);
                // Invokes a public instance method by name. A null argument array suits the
                // parameterless steps, and the boxed result is cast to bool.
                Func<string, object[], bool> call = (name, args) => (bool)type.GetMethod(name).Invoke(manager, args);
                // Array initializers evaluate left to right, so the five steps run in exactly this
                // order.
                return new[] { call("StopService", null), call("DoTempBackup", null), call("IsVersionValid", new object[] { backup }),
                    call("DoRecover", new object[] { backup }), call("StartService", null) };
            }
        }

        /// <summary>
        /// Each data row is SQL applied to the main database after the backup was taken, covering
        /// both a change to rows only and a change to the schema as well.
        /// </summary>
        [Theory]
        [InlineData("DELETE FROM Sample WHERE Identifier = 'a'; INSERT INTO Sample(Identifier, SampleID) VALUES('c', 'C1'), ('d', 'D1')")]
        // A backup taken before the current databases gained a column and a table: the main
        // database no longer matches it, so its rows are merged back table by table.
        [InlineData("ALTER TABLE Sample ADD [SortKey] text; CREATE TABLE [SortOrder] ([Identifier] text); " +
            "DELETE FROM Sample WHERE Identifier = 'a'; INSERT INTO Sample(Identifier, SampleID) VALUES('c', 'C1')")]
        public void DiagToolKit_RecoversTheBackupsRows(string change)
        {
            // A data folder with the server's databases, backed up, then changed.
            string data = Path.Combine(dir, "data"), backup = Path.Combine(dir, "backup");
            // The UserConfig/Config folder is created because Run points the config keeper at it.
            Directory.CreateDirectory(Path.Combine(data, "UserConfig", "Config"));
            Directory.CreateDirectory(backup);
            // Creates each of the four databases from its schema script in the build folder,
            // without a password.
            foreach (string name in new[] { "Xpert", "XpertBasic", "XpertQC", "XpertConsistency" })
                Execute(Path.Combine(data, name + ".db"), File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Schema", name + ".sql")));
            string main = Path.Combine(data, "Xpert.db");
            // Rows a and b exist when the backup is taken, so they are what recovery must restore.
            Execute(main, "INSERT INTO Sample(Identifier, SampleID) VALUES('a', 'A1'), ('b', 'B1')");
            // The backup is a plain file copy of every .db file in the data folder.
            foreach (string file in Directory.GetFiles(data, "*.db")) File.Copy(file, Path.Combine(backup, Path.GetFileName(file)));
            // The change deletes a and adds c, and in one case d, so a recovery has to both
            // restore and remove rows.
            Execute(main, change);

            // Reuses this domain's setup but swaps in the tool's configuration file, so the new
            // domain reads DiagToolKit's settings.
            AppDomainSetup setup = AppDomain.CurrentDomain.SetupInformation;
            setup.ConfigurationFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "DiagToolKit.exe.config");
            // Run executes inside this domain, and its bool[] result is serialized back to the
            // test domain.
            AppDomain domain = AppDomain.CreateDomain("DiagToolKit", null, setup);
            // The domain stays loaded, as LabClientTests' do.
            bool[] steps = ((Recovery)domain.CreateInstanceAndUnwrap(typeof(Recovery).Assembly.FullName, typeof(Recovery).FullName)).Run(data, backup);

            // No cmd.exe here: the service start reports false, every other step succeeds.
            Assert.Equal(new[] { true, true, true, true, false }, steps);
            // After recovery, Sample holds exactly a and b again: the deleted a is back and the
            // inserted rows are gone.
            using (var conn = new SQLiteConnection("Data Source=" + main))
            {
                conn.Open();
                // Sorting in the subquery fixes the order of group_concat, which gives "a,b".
                using (var cmd = new SQLiteCommand("SELECT group_concat(Identifier) FROM (SELECT Identifier FROM Sample ORDER BY Identifier)", conn))
                    Assert.Equal("a,b", (string)cmd.ExecuteScalar());
            }
        }

        /// <summary>
        /// Runs SQL on an unencrypted database and then clears the pools, so the next opener, tool
        /// or test, finds the file free.
        /// </summary>
        private static void Execute(string path, string sql)
        {
            using (var conn = new SQLiteConnection("Data Source=" + path))
            {
                conn.Open();
                using (var cmd = new SQLiteCommand(sql, conn)) cmd.ExecuteNonQuery();
            }
            SQLiteConnection.ClearAllPools();
        }

        [Fact]
        public void XpertUpdateDB_WritesTheQcVersionOnce()
        {
            string qc = Path.Combine(dir, "XpertQC.db");
            // A QC database whose Version table starts with one row, plus an LJQCBatch table with
            // the columns the upgrade reads.
            Execute(qc, "CREATE TABLE Version(DataBaseVersion int, ModifyDate datetime, SourceDB text, Comment text); " +
                "INSERT INTO Version VALUES(10776, '2020-01-01 00:00:00', '', ''); CREATE TABLE LJQCBatch(BatchNo int, AnalyzeMode text)");

            // Runs through ServerTests.RunMain in a separate AppDomain, because the program's
            // config keeper and loggers initialise once per process.
            ServerTests.RunMain("Quavito.Hematology.Xpert.UpdateDB", "Quavito.Hematology.Xpert.UpdateDB.Program", dir, "pw");
            using (var conn = new SQLiteConnection("Data Source=" + qc))
            {
                conn.Open();
                // The list must hold the starting version followed by exactly one added version; a
                // second upgrade row would add a third entry.
                using (var cmd = new SQLiteCommand("SELECT group_concat(DataBaseVersion) FROM Version", conn))
                    Assert.Equal("10776,13485", (string)cmd.ExecuteScalar());
            }
        }
    }
}
