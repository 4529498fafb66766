/*
 * Exercises the program's shared libraries through their public calls: SQLite access with a
 * password, config round trips, user rights, an LRU cache, a scrambled statistics file, CSV
 * logging, zip archives and a few lookup tables. xUnit builds a new instance for each test, so
 * each test gets its own temporary folder from the constructor, and Dispose removes it afterwards.
 * Several tests touch process-wide static state (ConfigKeeper, GenericLogger), so they restore or
 * leave that state as the next test needs it.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using System.Text;
using Quavito.Hematology.Authorization;
using Quavito.Hematology.ConfigService;
using Quavito.Hematology.DataBaseService;
using Quavito.Hematology.Logger;
using Quavito.Hematology.Utility;
using XQDatParser;
using Xunit;

namespace Quavito.Hematology.Tests
{
    /// <summary>The rules the foundation parts' jobs rest on, through their own code.</summary>
    public class FoundationTests : IDisposable
    {
        /// <summary>
        /// A GUID in "N" form gives each instance a folder name no other test run shares.
        /// </summary>
        private readonly string dir = Path.Combine(Path.GetTempPath(), "hema-" + Guid.NewGuid().ToString("N"));

        public FoundationTests() { Directory.CreateDirectory(dir); }

        /// <summary>
        /// The folder is deleted recursively; an IOException, such as one from a file still held
        /// open, is ignored so cleanup never fails a test.
        /// </summary>
        public void Dispose() { try { Directory.Delete(dir, true); } catch (IOException) { } }

        [Fact]
        public void DataBaseService_OpensPasswordDatabaseAndStoresDatesAsSortableText()
        {
            string path = Path.Combine(dir, "XpertBasic.db");
            // The database is created with the SQLite provider directly, so DataAccess is tested
            // against a file it did not make.
            using (var create = new SQLiteConnection("Data Source=" + path + ";Password=secret"))
            {
                create.Open();
                using (var cmd = new SQLiteCommand("CREATE TABLE Sample(Id TEXT, Tested DATETIME)", create)) cmd.ExecuteNonQuery();
            }

            Assert.True(DataAccess.InitProvider("System.Data.SQLite"));
            // The password goes in encrypted by StringCryph.EncryptW; the next assertion shows
            // that CreateConnStr writes it back in plain form.
            string connStr = DataAccess.CreateConnStr(path, StringCryph.EncryptW("secret"));
            Assert.Contains("Password=secret;", connStr);

            var op = new DBOperation(connStr);
            var values = new Dictionary<string, DbParameter>
            {
                { "Id", DataAccess.CreateParameter("@Id", DbType.String, "S1") },
                { "Tested", DataAccess.CreateParameter("@Tested", DbType.DateTime, new DateTime(2024, 3, 5, 7, 8, 9, 10)) },
            };
            // Insert takes a map from column name to parameter and returns the number of rows
            // written.
            Assert.Equal(1, op.Insert(values, "Sample", null));

            DataTable table = op.Query("SELECT Id, CAST(Tested AS TEXT) AS T FROM Sample WHERE Id = @Id", null,
                DataAccess.CreateParameter("@Id", DbType.String, "S1"));
            // CAST AS TEXT shows the stored form: the DateTime becomes "2024-03-05 07:08:09.01…",
            // whose 10 milliseconds appear as .01 and whose text sorts in time order.
            Assert.StartsWith("2024-03-05 07:08:09.01", (string)table.Rows[0]["T"]);
            Assert.Contains("Sample", SqliteHelper.Instance.QueryTableNames(connStr));

            string missing = DataAccess.CreateConnStr(Path.Combine(dir, "none.db"), StringCryph.EncryptW("secret"));
            // Any exception type is accepted for a database file that does not exist.
            Assert.ThrowsAny<Exception>(() => new DBOperation(missing).Query("SELECT 1", null));
        }

        /// <summary>
        /// ToStoreObject and ToConfigObject are inverses; Count travels as its decimal text.
        /// </summary>
        private sealed class DemoConfig : BaseConfigData
        {
            public string Language = "English";
            public int Count = 1;

            public DemoConfig() : base("DemoConfig") { }

            public override ConfigStoreDictionary ToStoreObject()
            {
                var dic = new ConfigStoreDictionary();
                dic.Add("Language", new ConfigNode(Language));
                dic.Add("Count", new ConfigNode(Count.ToString()));
                return dic;
            }

            public override bool ToConfigObject(ConfigStoreDictionary store)
            {
                // If either key is missing the method returns false before changing any field.
                if (!ContainKeys(new[] { "Language", "Count" }, store)) return false;
                Language = store["Language"].ValueNode;
                return IntTryParse(store["Count"].ValueNode, out Count);
            }
        }

        [Fact]
        public void ConfigService_WritesConfigAndReadsItBack()
        {
            // ConfigKeeper is initialized with a product identity and version before any read or
            // write.
            ConfigKeeper.Initializes(new Guid("6F0D3C52-8C4B-4B8E-9E43-2D6A1C7B5E10"), "1.0.0.0");
            string path = Path.Combine(dir, "Config", "Demo.xml");
            // The Config subfolder does not exist yet; the File.Exists check shows that
            // UpdateConfigData writes the file anyway.
            Assert.True(ConfigKeeper.UpdateConfigData(path, new DemoConfig { Language = "German", Count = 7 }));
            Assert.True(File.Exists(path));

            var read = new DemoConfig();
            Assert.True(ConfigKeeper.GetConfigData(path, read));
            Assert.Equal("German", read.Language);
            Assert.Equal(7, read.Count);
        }

        private sealed class DemoLimit : LimitBase
        {
            /// <summary>
            /// Registers function code 1 with Owner.NormalAbove, so the Normal role can reach it,
            /// plus one built-in user "service".
            /// </summary>
            protected override void OnLimitInit() { AddFunc(1, Domain.Dmu, false, Owner.NormalAbove, null); }

            protected override void OnInnerUserInit() { AddUser("service", "pw", UserRole.Admin); }
        }

        [Fact]
        public void Authorization_ReadsRightsWithoutStrIdAndInitializesAgain()
        {
            var limit = new DemoLimit();
            Assert.True(limit.Initialize());
            // A second Initialize on the same object must succeed too.
            Assert.True(limit.Initialize());
            // "Service" differs from the registered "service" only in case, so user lookup ignores
            // case.
            Assert.True(limit.ContainsUser("Service"));
            Assert.Equal(1, limit.FindRights(UserRole.Normal)[1].FuncCode);
        }

        [Fact]
        public void LruCache_ReturnsTheNewerValueOfAKeyEvictedTwice()
        {
            var cache = new LruCache(2, 2);
            object older = "older", newer = "newer";
            cache.AddObject("a", older);
            cache.AddObject("b", 1);
            cache.AddObject("c", 2);
            // "a" is added again with a newer value; the two adds after it push "a" out of the
            // cache a second time.
            cache.AddObject("a", newer);
            cache.AddObject("d", 3);
            cache.AddObject("e", 4);
            // The loader returns null, so the newer value can only come from what the cache kept.
            Assert.Same(newer, cache.GetObject("a", key => null));
            // Keeps the older value reachable until after the lookup, so the check cannot pass
            // just because it was collected.
            GC.KeepAlive(older);
        }

        [Fact]
        public void DatParser_ReadsTheLastYearBlockAndExportTimeOfAnOldYearReport()
        {
            // The header row is the year, months 1 to 12, then "Total", separated by tabs: 14
            // fields.
            string months = string.Join("\t", new[] { "2014" }.Concat(Enumerable.Range(1, 12).Select(m => m.ToString())).Concat(new[] { "Total" }));
            string counts = string.Join("\t", Enumerable.Repeat("5", 13));
            string text = string.Join("\r", "Year report RDVer:10", "Model: BC-30", "Serial: S1", "Install date: 2014-01-02",
                "Export time: 2014-09-20 10:58:29", months, "Effective\t" + counts, "Stop\t" + counts, "Average\t" + counts);
            byte[] body = Encoding.Unicode.GetBytes(text);
            // After the UTF-16 body come a zero byte and the ASCII decimal sum of the body's bytes
            // read as signed, so a byte 0xC8 counts as -56.
            byte[] plain = body.Concat(new byte[] { 0 }).Concat(Encoding.ASCII.GetBytes(body.Sum(b => (sbyte)b).ToString())).ToArray();
            // Two zero bytes lead, then each byte is complemented and XORed with 0x52; a 0x00
            // becomes 0xFF ^ 0x52 = 0xAD.
            byte[] file = new byte[2].Concat(plain.Select(b => (byte)(~b ^ 0x52))).ToArray();

            SampleStatisticsInfo info;
            Assert.True(StatisticParseService.ParseStatistic(file, out info));
            // The report holds one year block, for 2014, and the parser must find it.
            Assert.Single(info.YearStat);
            Assert.Equal(new DateTime(2014, 9, 20, 10, 58, 29), info.ExportDate);
        }

        [Fact]
        public void Logger_WritesQuotedCsvLinesToItsFile()
        {
            Assert.True(GenericLogger<LisLogger>.SetSaveFile(dir, "Lis.csv", 2, 1024 * 1024));
            GenericLogger<LisLogger>.RecordInfo("order {0} sent", 42);

            string text;
            // FileShare.ReadWrite allows the read while the logger may still hold the file open;
            // the file is found by pattern, not by its exact name.
            using (var fs = new FileStream(Directory.GetFiles(dir, "Lis*.csv")[0], FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            using (var reader = new StreamReader(fs)) text = reader.ReadToEnd();
            // The message is formatted with its argument and written as a double-quoted CSV field.
            Assert.Contains("\"order 42 sent\"", text);
            // The logger is static and shared with other tests, so it is switched off once this
            // check is done.
            GenericLogger<LisLogger>.Enable(false);
        }

        [Fact]
        public void Logger_WritesAgainAfterBeingSwitchedOffAndOn()
        {
            Assert.True(GenericLogger<LisLogger>.SetSaveFile(dir, "Lis.csv", 2, 1024 * 1024));
            // Turning the logger off and on again must leave it writing to the file set above.
            GenericLogger<LisLogger>.Enable(false);
            GenericLogger<LisLogger>.Enable(true);
            GenericLogger<LisLogger>.RecordInfo("order {0} sent", 43);

            string text;
            using (var fs = new FileStream(Directory.GetFiles(dir, "Lis*.csv")[0], FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            using (var reader = new StreamReader(fs)) text = reader.ReadToEnd();
            Assert.Contains("\"order 43 sent\"", text);
            GenericLogger<LisLogger>.Enable(false);
            // Leaves the logger switched on, as the other logger test expects.
            GenericLogger<LisLogger>.Enable(true);
        }

        [Fact]
        public void ComputeConstElement_KeepsASmallConstantThroughTwoSaves()
        {
            // The value goes through StoreValue twice and must come back exactly, so the stored
            // form loses no digits of a value this small.
            var saved = new ComputeConstElement(0.00000015);
            var reloaded = new ComputeConstElement { StoreValue = saved.StoreValue };
            var again = new ComputeConstElement { StoreValue = reloaded.StoreValue };
            Assert.Equal(0.00000015, (double)again.CalcValue);
        }

        [Fact]
        public void MultiLanguageMap_CreatesTheGreekAndRomanianCultures()
        {
            Assert.Equal("el-GR", MultiLanguageMap.CreateUICulture(MRLanguageType.Greek).Name);
            Assert.Equal("ro-RO", MultiLanguageMap.CreateUICulture(MRLanguageType.Romania).Name);
        }

        [Fact]
        public void ZipCompression_ReadsAnEntryWhileAnotherReaderHasTheArchiveOpen_AndFailsAnExtractionItCannotWrite()
        {
            string src = Path.Combine(dir, "result.txt"), zip = Path.Combine(dir, "result.zip");
            File.WriteAllText(src, "WBC 5.2");
            Assert.True(new ZipCompression().CompressFile(new List<string> { src }, zip));

            // A second reader holds the zip open with read sharing; reading one entry must still
            // work.
            using (new FileStream(zip, FileMode.Open, FileAccess.Read, FileShare.Read))
            {
                byte[] data = ZipCompression.ReadTopLevelFileContentFromZip(zip, "result.txt");
                Assert.Equal("WBC 5.2", System.Text.Encoding.UTF8.GetString(data));
            }

            // A folder where the file should go can't be written over: the extraction fails.
            string target = Path.Combine(dir, "restore");
            Directory.CreateDirectory(Path.Combine(target, "result.txt"));
            Assert.False(new ZipCompression().DecompressFolder(zip, target));
        }

        [Fact]
        public void CollectionAdditory_OrderedEqualsComparesALazySequenceAndNullItems()
        {
            // The first sequence is a lazy Select, so OrderedEquals must enumerate it rather than
            // rely on an array.
            Assert.True(CollectionAdditory.OrderedEquals(new[] { "WBC", "RBC" }.Select(p => p), new[] { "WBC", "RBC" }));
            // The same items in another order are not equal.
            Assert.False(CollectionAdditory.OrderedEquals(new[] { "WBC", "RBC" }, new[] { "RBC", "WBC" }.Select(p => p)));
            // Nulls in the same position count as equal; a null against a value does not.
            Assert.True(CollectionAdditory.OrderedEquals(new[] { null, "RBC" }, new[] { null, "RBC" }));
            Assert.False(CollectionAdditory.OrderedEquals(new[] { null, "RBC" }, new[] { "WBC", "RBC" }));
        }

        [Fact]
        public void HemaScanner_AtypicalLymphocytesGoToTheAbnormalLymphocyteMicroCheckParam()
        {
            // The map is keyed by instrument type; for the slide scanner, each cell category maps
            // to a micro-check parameter.
            var hema = CommonTypes.ThirdPartyScanningCellCategoryTypes.GetCellCategoryParamMap()[CommonTypes.InstrumentType.HemaSlideScanner].CellCategoryToMicroCheckParamMap;
            Assert.Equal(CommonTypes.MicroCheckParaNameWords.ALym, hema[CommonTypes.ThirdPartyScanningCellCategoryTypes.AtypicalLymphocytes]);
        }
    }
}
