/*
 * Tests for a hematology lab client that drive its search classes, result-formatting helpers,
 * analyzer setup conversions, dry-run rule statistics, CSV reader and several forms and controls.
 * Many tests reach non-public fields and methods through reflection, either to seed state or to
 * call one step in isolation. The shared state is the client's singleton
 * `ClientServiceOP.Instance.DictionaryService`. Tests that format values fill it through
 * `ServeDictionary` first, and what they set stays for later tests in the same process. xUnit
 * builds a new instance of the class per test, so each test gets its own temporary directory,
 * created in the constructor and removed in `Dispose`.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using LabXpertDmuClient;
using LabXpertDmuClient.Util.SearchUtil;
using Quavito.Hematology.Applications;
using Quavito.Hematology.CommonTypes;
using Quavito.Hematology.CoreDomains;
using Quavito.Hematology.DryrunRuleStatistics;
using Quavito.Hematology.LabXpertServices;
using Quavito.Hematology.Utility;
using Xunit;
using ClientUnitInfo = Quavito.Hematology.LabXpertServices.UnitConvertInfo;
using HighLowAlaram = Quavito.Hematology.CommonTypes.HighLowAlaram;

namespace Quavito.Hematology.Tests
{
    /// <summary>The rules the lab client's jobs rest on: paged sample searches, the flag and value
    /// shown beside a result, the analyzer setup's change check and the dry-run rule statistics.</summary>
    public class ClientTests : IDisposable
    {
        /// <summary>
        /// The "N" format gives 32 hex digits with no hyphens, so each test instance gets a
        /// distinct folder under the temp path.
        /// </summary>
        private readonly string dir = Path.Combine(Path.GetTempPath(), "hema-" + Guid.NewGuid().ToString("N"));

        /// <summary>
        /// Created before any test body writes `statistics.tmp` or `micro.csv` into it.
        /// </summary>
        public ClientTests() { Directory.CreateDirectory(dir); }

        /// <summary>
        /// Deletes recursively after each test. Only an `IOException`, such as a file still held
        /// open, is swallowed; any other exception still fails the run.
        /// </summary>
        public void Dispose() { try { Directory.Delete(dir, true); } catch (IOException) { } }

        /// <summary>The dictionary the client keeps from the server after login: WBC in 10^9/L is
        /// shown with one digit, and the constant values.</summary>
        private static void ServeDictionary()
        {
            // The singleton is shared by every test in the process, so each test that needs this
            // dictionary calls the method itself rather than relying on test order.
            DictionaryServiceOP dictionary = ClientServiceOP.Instance.DictionaryService;
            // Both seeded fields are private instance fields of `DictionaryServiceOP`.
            const BindingFlags field = BindingFlags.Instance | BindingFlags.NonPublic;
            // Replaces the whole unit list with one entry. `Digit = 1` is what makes 4.96 show as
            // 5.0 and 10.06 as 10.1 in the hint and QC tests below.
            typeof(DictionaryServiceOP).GetField("unitConvertInfos", field).SetValue(dictionary,
                new List<ClientUnitInfo> { new ClientUnitInfo { ParamName = "WBC", Unit = "10^9/L", Digit = 1 } });
            // Supplies the constant values, among them the `EmptyParamValue` the tests use as "no
            // value" and "no limit".
            typeof(DictionaryServiceOP).GetField("paramConstValues", field).SetValue(dictionary, ParamConstValues.Instance);
        }

        /// <summary>Answers a search of a given size with one item per page, named by its page.</summary>
        private sealed class PagedSearch : SearchBase<DBQueryCondition, string>
        {
            /// <summary>
            /// The total record count handed back from `SearchPrepare`. For example, 450 gives
            /// three pages in the tests.
            /// </summary>
            private readonly int records;
            /// <summary>
            /// Records the page numbers requested, in order, so a test can see which pages were
            /// fetched and which were not.
            /// </summary>
            public readonly List<int> Fetched = new List<int>();
            /// <summary>
            /// Counts only successful counts: a failing `SearchPrepare` throws before this is
            /// incremented.
            /// </summary>
            public int Prepared;
            /// <summary>
            /// This flag and `FailPrepare` are one-shot. Each is reset before its throw, so only
            /// the next call fails and the one after succeeds.
            /// </summary>
            public bool FailNext;
            public bool FailPrepare;

            public PagedSearch(int records) { this.records = records; }

            /// <summary>
            /// Stands in for the server's record count; the base class decides how many pages that
            /// makes.
            /// </summary>
            public override int SearchPrepare(DBQueryCondition condition)
            {
                if (FailPrepare) { FailPrepare = false; throw new InvalidOperationException("the service failed"); }
                Prepared++;
                return records;
            }

            /// <summary>
            /// Returns one item named after the page, so after any call `GetData` shows which page
            /// arrived last, such as "p3".
            /// </summary>
            public override List<string> SearchData(DBQueryCondition condition, SampleOrderField order)
            {
                if (FailNext) { FailNext = false; throw new InvalidOperationException("the service failed"); }
                // The page number is read from the condition, where the base class sets it before
                // fetching.
                Fetched.Add(condition.Condition.CurQueryPageNum);
                return new List<string> { "p" + condition.Condition.CurQueryPageNum };
            }
        }

        /// <summary>
        /// Checks one count per condition, one page per `Retrive` call, a silent fourth call, and a
        /// restart at page 1 for a new condition.
        /// </summary>
        [Fact]
        public void SearchBase_FetchesOnePagePerCallUpToTheLast_SurvivesAFailure_AndANewConditionStartsOver()
        {
            var search = new PagedSearch(450);
            int arrived = 0;
            // Counts arrivals. The expected 3 means one event per fetched page and none for the
            // fourth call, which found no page.
            search.DataArrivedEvent += (s, e) => arrived++;
            var condition = new DBQueryCondition();

            // The same condition instance is passed each time, which is what lets the base class
            // continue paging instead of counting again.
            for (int i = 0; i < 4; i++) search.Retrive(condition, SampleOrderField.SampleId);
            // 450 records at 200 a page are 3 pages; the fourth call finds no page left.
            Assert.Equal(new[] { 1, 2, 3 }, search.Fetched);
            Assert.Equal(3, search.TotalPageNum);
            Assert.Equal(450, search.TotalRecordNum);
            // The count was asked once for the first condition, not once per call.
            Assert.Equal(1, search.Prepared);
            Assert.Equal(3, arrived);
            // `GetData` holds only the latest page, not all pages fetched so far.
            Assert.Equal(new[] { "p3" }, search.GetData());

            // A new condition starts over at page 1. A page that fails is swallowed, leaves the search
            // free to run again and is fetched on the next call.
            var again = new DBQueryCondition();
            // The first fetch for the new condition throws. `Retrive` must not let that escape, or
            // the test would fail here.
            search.FailNext = true;
            search.Retrive(again, SampleOrderField.SampleId);
            search.Retrive(again, SampleOrderField.SampleId);
            // Two counts in all, one per condition. The retry after the failed fetch did not count
            // again.
            Assert.Equal(2, search.Prepared);
            // The failed fetch added nothing because it throws before `Add`, so only the retry's
            // page 1 appears.
            Assert.Equal(new[] { 1, 2, 3, 1 }, search.Fetched);
            Assert.Equal(new[] { "p1" }, search.GetData());
        }

        /// <summary>
        /// Checks that a failed count is not cached: the next call counts again and then fetches.
        /// </summary>
        [Fact]
        public void SearchBase_ACountThatFailed_IsAskedAgainOnTheNextCall_AndItsPagesAreFetched()
        {
            // The first `SearchPrepare` throws, so no count exists after the first call.
            var search = new PagedSearch(450) { FailPrepare = true };
            var condition = new DBQueryCondition();

            search.Retrive(condition, SampleOrderField.SampleId);
            search.Retrive(condition, SampleOrderField.SampleId);

            // One success: the second call's count. The failed first one never incremented
            // `Prepared`.
            Assert.Equal(1, search.Prepared);
            Assert.Equal(3, search.TotalPageNum);
            Assert.Equal(new[] { 1 }, search.Fetched);
        }

        /// <summary>
        /// Builds one result page whose only content is the general sample id list.
        /// </summary>
        private static SampleCollectionModel Page(params string[] ids)
        {
            return new SampleCollectionModel { SampleKeyIds = new GroupIdsModel(new SampleSummaryGroup()) { General = ids.ToList() } };
        }

        [Fact]
        public void SampleSearch_JoinsTheSampleIdsOfEveryPageInOneList_AndSkipsAPageWithoutIds()
        {
            // The private append step is called directly on the `SampleSearch` singleton, whose
            // data persists between calls. The merged result below is expected to hold only these
            // ids.
            MethodInfo append = typeof(SampleSearch).GetMethod("AppendDataToResult", BindingFlags.Instance | BindingFlags.NonPublic);
            // Each call hands over a list holding a single page, as one fetched page would.
            Func<SampleCollectionModel, bool> add = page => (bool)append.Invoke(SampleSearch.Instance, new object[] { new List<SampleCollectionModel> { page } });

            Assert.True(add(Page("a", "b")));
            // A page with no ids returns false and adds nothing to the merged list.
            Assert.False(add(Page()));
            Assert.True(add(Page("c")));

            List<SampleCollectionModel> data = SampleSearch.Instance.GetData();
            // All pages merge into one model rather than one model per page.
            Assert.Single(data);
            Assert.Equal(new[] { "a", "b", "c" }, data[0].SampleKeyIds.General);
        }

        /// <summary>
        /// Fills all three result slots and all three flag slots alike. Note that `ParamObject`
        /// takes high before low, and the defaults give a 5.0 to 10.0 range.
        /// </summary>
        private static ParamModel Wbc(object result, ParamFlag flag, double low = 5.0, double high = 10.0)
        {
            return new ParamModel(new ParamObject("WBC", "WBC", result, result, result, "10^9/L", flag, flag, flag, high, low));
        }

        [Fact]
        public void ParamHint_MarksHighAndLowAtTheShownDigits_InItsFixedColumns_AndNotForHiddenOrUnboundedResults()
        {
            ServeDictionary();
            // 'H' and 'L' are the characters placed in the high/low column.
            Func<ParamModel, HintResult> hint = p => ParamHintResultHelper.CalHintResult('H', 'L', p);

            // 4.96 is shown as 5.0, so it is not low against 5.0; 4.94 is shown as 4.9 and is.
            Assert.Equal(new HintResult("    ", HighLowAlaram.None), hint(Wbc(4.96, ParamFlag.None)));
            // The hint is four characters wide. Column 0 holds the corrected mark, column 2 high
            // or low, and column 3 the temperature mark; column 1 is blank in every case shown.
            Assert.Equal(new HintResult("  L ", HighLowAlaram.Low), hint(Wbc(4.94, ParamFlag.None)));
            // Corrected, high and temperature marks each keep their own column.
            Assert.Equal(new HintResult("& HT", HighLowAlaram.High), hint(Wbc(10.06, ParamFlag.Corrected | ParamFlag.TempAlarm)));
            // `HideFlag` blanks the whole hint, including the corrected mark, even though 20.0 is
            // over the upper limit.
            Assert.Equal(new HintResult("    ", HighLowAlaram.None), hint(Wbc(20.0, ParamFlag.HideFlag | ParamFlag.Corrected)));
            // The empty value, used below as both limits, means the range is unbounded.
            double none = ParamConstValues.Instance.EmptyParamValue;
            // With no limits, even 1000 raises no alarm.
            Assert.Equal(HighLowAlaram.None, hint(Wbc(1000.0, ParamFlag.None, none, none)).Hlalarm);
            // A null result gives an empty string, not four blank columns.
            Assert.Equal(string.Empty, hint(Wbc(null, ParamFlag.None)).HintStr);
        }

        [Fact]
        public void QcValue_ShowsTheAlarmMarkBeforeTheValueAtItsDigits_AgainstReferenceAndLimit()
        {
            ServeDictionary();
            // Reference 5.0 with limit 0.5. Both statuses are left at their defaults.
            var limits = new List<QCParamRefLimit> { new QCParamRefLimit("WBC", 5.0, 0.5, "10^9/L", default(QCParamRefLimitStatus), default(QCParamRefLimitStatus)) };
            Func<object, string> shown = result =>
            {
                // The first argument is passed as null and the out value is discarded; only the
                // returned text is checked.
                return ParamResultHelper.GetDispValue(null, limits, new QCPointParamFinalResult("WBC", result, "10^9/L"), out _);
            };

            // The range is 4.5 to 5.5; values are compared as shown with one digit.
            Assert.Equal(" " + 4.5.ToString("F1"), shown(4.46));
            // 5.56 shows as 5.6, over 5.5, so it gets "H" and a space before the value.
            Assert.Equal("H " + 5.6.ToString("F1"), shown(5.56));
            Assert.Equal("L " + 4.4.ToString("F1"), shown(4.44));
            // The empty value yields an empty string, with no mark column.
            Assert.Equal(string.Empty, shown(ParamConstValues.Instance.EmptyParamValue));
            // Non-numeric text is passed through unchanged behind the blank mark column.
            Assert.Equal(" ****", shown("****"));
        }

        [Fact]
        public void FormattedValue_KeepsItsDigitsInTheUsersNumberFormat()
        {
            // The thread's culture is swapped to German and restored in `finally`, so later tests
            // on this thread format numbers as before.
            CultureInfo old = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                // A '.' decimal is re-rendered with ',' and keeps both digits, including the
                // trailing zero.
                Assert.Equal("12,50", ParamResultHelper.GetCurrentCultureFormattedValueStr("12.50"));
                // Integer text comes back unchanged, as does non-numeric text. Null becomes an
                // empty string.
                Assert.Equal("7", ParamResultHelper.GetCurrentCultureFormattedValueStr("7"));
                Assert.Equal("****", ParamResultHelper.GetCurrentCultureFormattedValueStr("****"));
                Assert.Equal(string.Empty, ParamResultHelper.GetCurrentCultureFormattedValueStr(null));
            }
            finally { Thread.CurrentThread.CurrentCulture = old; }
        }

        [Fact]
        public void AnalyzerSetup_ItsCopyOfTheServersAnalyzersEqualsThem_UntilAnIvdSettingChanges()
        {
            // Two analyzers: one serial-channel analyzer with one IVD, and one LIS-channel
            // analyzer with none.
            AnalyzerInfo[] server =
            {
                new AnalyzerInfo { Identifier = "1", Name = "Line", Order = 1, Channel = Quavito.Hematology.CommonTypes.AnalyzerChannelType.CommportChannel,
                    IVDs = new List<IVDInfo> { new IVDInfo { Name = "BC1", SerialNo = "SN1", IP = "10.0.0.5", Port = 5000 } } },
                new AnalyzerInfo { Identifier = "2", Name = "LIS", Order = 2, Channel = Quavito.Hematology.CommonTypes.AnalyzerChannelType.LisChannel, IVDs = new List<IVDInfo>() },
            };
            // The view models are serialized to JSON and read back. `shown` is the copy the test
            // edits, while each comparison converts `server` afresh.
            List<AnalyzerViewModel> shown = CompareHelper.GetListFromJsonList<AnalyzerViewModel>(
                CompareHelper.GetJsonListFromArray(AnalyzerHelper.DTO2ViewModel(server).ToArray()));

            // The comparison is by content: the round-tripped list matches a fresh conversion of
            // the same server data.
            Assert.True(CollectionAdditory.UniqueCollectionEquals(AnalyzerHelper.DTO2ViewModel(server), shown));
            // Changing one nested IVD port is enough to make the lists differ.
            shown[0].IVDs[0].Port = 5001;
            Assert.False(CollectionAdditory.UniqueCollectionEquals(AnalyzerHelper.DTO2ViewModel(server), shown));
            // Converting the edited view models back carries the new port into the DTO.
            Assert.Equal(5001, AnalyzerHelper.ViewModel2DTO(shown)[0].IVDs[0].Port);
        }

        [Fact]
        public void AnalyzerSetup_TakesEachTypeNameTheServerLists_AndShowsTheTypeByThatName()
        {
            // The names of the server's analyzer list (AnalyzerProtocolCfg's defaults).
            Assert.Equal(InstrumentType.BC60R_VET, AnalyzerHelper.GetInstrumentTypeFromStr("BC-60R Vet"));
            // The second listed name maps to its own type, independent of the first.
            Assert.Equal(InstrumentType.BC75R_VET, AnalyzerHelper.GetInstrumentTypeFromStr("BC-75R Vet"));
            // The reverse direction gives back exactly the listed display name.
            Assert.Equal("BC-60R Vet", AnalyzerHelper.GetStrFromInstrumentType(InstrumentType.BC60R_VET));
            Assert.Equal("BC-75R Vet", AnalyzerHelper.GetStrFromInstrumentType(InstrumentType.BC75R_VET));
            // The empty entry is an unset type.
            Assert.Equal(InstrumentType.None, AnalyzerHelper.GetInstrumentTypeFromStr(string.Empty));
        }

        /// <summary>
        /// The column count comes from the first row, so at least one row is required. Every row
        /// must be no longer than the first.
        /// </summary>
        private static DataTable Table(params string[][] rows)
        {
            // Columns are named c0, c1, and so on; the statistics read cells by position and
            // header text, not by column name.
            var table = new DataTable();
            // One column per cell of the first row.
            for (int i = 0; i < rows[0].Length; i++) table.Columns.Add("c" + i);
            // Each string array becomes one row, cell by cell.
            foreach (string[] row in rows) table.Rows.Add(row);
            return table;
        }

        [Fact]
        public void DryrunStatistics_ComparesRuleWithMicroscopeConclusions_CountsRules_AndLeavesOutUnmatchedSamples()
        {
            // Expected text is built through the same resource lookup the code uses, so the test
            // holds in any UI language.
            Func<string, string> t = ResManager.GetStrOrId;
            string pos = t("IDS_EXPORT_POSITIVE"), neg = t("IDS_EXPORT_NEGATIVE");
            // Row 0 carries the rule heading above column 3. Row 1 holds the headers: sample id,
            // department, conclusion, then rules A and B. Sample rows start at row 2 with a 1 or 0
            // per rule. S7 is listed twice.
            DataTable dryRun = Table(
                new[] { "", "", "", t("IDS_RULE_STAT_REEXAM_RULE"), "\t", "Note" },
                new[] { t("IDS_TITLE_SAMPLEID"), t("IDS_TITLE_DEPARTMENT"), t("IDS_EXPORT_SAMPLE_CONCLUSION"), "A", "B", "" },
                new[] { "S1", "ER", pos, "1", "0", "" },
                new[] { "S2", "ER", pos, "1", "0", "" },
                new[] { "S3", "ICU", pos, "1", "1", "" },
                new[] { "S4", "ICU", neg, "0", "0", "" },
                new[] { "S5", "ER", neg, "0", "0", "" },
                new[] { "S7", "ER", pos, "1", "0", "" },
                new[] { "S7", "ER", pos, "1", "0", "" },
                new[] { "S8", "ER", pos, "1", "0", "" },
                new[] { "S9", "ER", pos, "1", "0", "" });
            // Two header rows, then sample id and microscope conclusion. S6 is absent from the dry
            // run, S8 is listed twice, S9's conclusion is neither positive nor negative, and the
            // last row is blank.
            DataTable micro = Table(
                new[] { "", "" },
                new[] { t("IDS_TITLE_SAMPLEID"), t("IDS_RULE_TEMPLATE_MICRO_CONCLUSION") },
                new[] { "S1", pos }, new[] { "S2", neg }, new[] { "S3", neg }, new[] { "S4", neg }, new[] { "S5", pos },
                new[] { "S6", pos }, new[] { "S7", pos }, new[] { "S8", neg }, new[] { "S8", neg }, new[] { "S9", "?" },
                new[] { "", "" });

            // The output file lives in this test's own directory, which `Dispose` removes.
            string temp = Path.Combine(dir, "statistics.tmp");
            // Statistics are written through the temp file manager to `temp`, which is read back
            // once writing ends.
            var statistic = new SampleResultStatistic(dryRun, micro) { DryRunSampleTempFileManager = new TempFileManager(temp, 10) };
            // The header goes first, then one call per microscope row (starting at index 2, past
            // the headers), then the summary. The file is only complete after
            // `WriteStatisticResult`.
            statistic.WriteCombineDataHeader();
            // Every row returns true, including the blank last row and the samples that end up
            // left out.
            for (int i = 2; i < micro.Rows.Count; i++) Assert.True(statistic.WriteCombinedStatisticsResults(i));
            statistic.WriteStatisticResult();
            List<string> lines = File.ReadAllLines(temp).ToList();

            // 10 counts S1 through S9 with S8 twice; the blank last row is not counted.
            Assert.Contains(t("IDS_RULE_STAT_TOTAL_MICRO_SAMPLE") + "\t10", lines);
            // Only S1 to S5 match one dry-run row and one valid conclusion, which gives 5. S6, S7,
            // both S8 rows and S9 make up the 5 left out.
            Assert.Contains(t("IDS_RULE_STAT_PARTICATE_RULE_COUNT") + "\t5", lines);
            Assert.Contains(t("IDS_RULE_STAT_NOT_PARTICATE_RULE_COUNT") + "\t5", lines);
            // Each reason line has an empty first cell, then the id and the reason, each quoted,
            // and ends with a tab.
            Func<string, string, string> reason = (id, why) => "\"\"\t\"" + id + "\"\t\"" + t(why) + "\"\t";
            Assert.Contains(reason("S6", "IDS_RULE_STAT_NO_DEBUG_RESULT"), lines);
            Assert.Contains(reason("S7", "IDS_RULE_STAT_DULPLICATE_SAMPLEID"), lines);
            // A duplicate in the microscope table yields one reason line per occurrence, so S8
            // appears twice.
            Assert.Equal(2, lines.Count(l => l == reason("S8", "IDS_RULE_STAT_DULPLICATE_SAMPLEID")));
            Assert.Contains(reason("S9", "IDS_RULE_STAT_INVALID_MICRO_CONCLUSION"), lines);

            // A table's rows: "", name, count, share of the table's total.
            Func<string, List<string>> table = title => lines.Skip(lines.IndexOf(t(title)) + 1).TakeWhile(l => l.Length > 0).ToList();
            Func<string, int, double, string> cells = (name, count, share) =>
                "\"\"\t\"" + name + "\"\t\"" + count + "\"\t\"" + share.ToString("f2") + "%\"\t";
            // Of the 5 matched samples, S1 is rule-positive and micro-positive, giving 1 true
            // positive (20%). S2 and S3 are rule-positive but micro-negative, giving 2 false
            // positives (40%). S5 is rule-negative but micro-positive, giving 1 false negative
            // (20%).
            List<string> conclusions = table("IDS_RULE_STAT_PARTICATE_COMPREHENSIVE_CONCLUSION");
            Assert.Contains(cells(t("IDS_RULE_STAT_TRUE_POSITIVE"), 1, 20), conclusions);
            Assert.Contains(cells(t("IDS_RULE_STAT_FALSE_POSITIVE"), 2, 40), conclusions);
            Assert.Contains(cells(t("IDS_RULE_STAT_FALSE_NEGATIVE"), 1, 20), conclusions);
            // The false positives are S2 (ER) and S3 (ICU), so ER has 1 of 2, or 50%.
            Assert.Contains(cells("ER", 1, 50), table("IDS_RULE_STAT_FALSE_POSITIVE_DEPARTMENT_INFO"));
            // A fired for S1, S2 and S3, and B only for S3. That makes a table total of 4, so A's
            // 3 is 75%.
            Assert.Contains(cells("A", 3, 75), table("IDS_RULE_STAT_TOTALE_POSITIVE_RATE"));
            // 100.0 / 3 prints as 33.33% with "f2", so the expected line matches to two decimals.
            Assert.Contains(cells("B", 1, 100.0 / 3), table("IDS_RULE_STAT_SINGLE_POSITIVE_RATE"));
            // Only the false positive that one rule alone raised is credited to that rule.
            List<string> single = table("IDS_RULE_STAT_SINGLE_FALSE_POSITIVE");
            // The single-false-positive table is expected to have exactly three lines.
            Assert.Equal(3, single.Count);
            // S2 was raised by A alone and S3 by both rules, so A is credited with 1, which is
            // 100% of that table.
            Assert.Equal(cells("A", 1, 100), single[1]);
        }

        [Fact]
        public void DryrunStatistics_ReadsAFileWhoseLastQuoteIsNeverClosed_ToItsEnd()
        {
            string file = Path.Combine(dir, "micro.csv");
            // The S1 conclusion opens a quote that is never closed, so the rest of the file, S2
            // included, falls inside that field.
            File.WriteAllText(file, "Microscope\r\nID,Conclusion\r\nS1,\"positive\r\nS2,negative");
            DataTable table = null;
            bool read = false;
            // Reading runs on a background thread, so a reader that never returns fails the `Join`
            // below instead of hanging the run.
            var reader = new Thread(() => read = CsvFileOperateHelper.CsvToDatatable(file, out table)) { IsBackground = true };
            reader.Start();

            // The test waits up to 10000 ms for the reader to finish.
            Assert.True(reader.Join(10000), "the reader did not finish");
            Assert.True(read);
            // Three rows: the title line, the header line, and the S1 line that swallowed S2.
            Assert.Equal(3, table.Rows.Count);
            Assert.Equal("S1", table.Rows[2][0]);
        }

        [Fact]
        public void SingleQcChart_GivesTheCvAsAPercentOfTheMean()
        {
            // The chart reads digits from the dictionary, and also the reference groups and id map
            // seeded just below.
            ServeDictionary();
            // The chart names its parameter through the server's names and reference groups: none here.
            foreach (var served in new Dictionary<string, object> { { "allRefGroupIds", new string[0] }, { "paramIdsMap", new Dictionary<string, string>() } })
            {
                FieldInfo field = typeof(DictionaryServiceOP).GetField(served.Key, BindingFlags.Instance | BindingFlags.NonPublic);
                // A field is set only when empty, so values already present in the shared
                // singleton are kept.
                if (field.GetValue(ClientServiceOP.Instance.DictionaryService) == null) field.SetValue(ClientServiceOP.Instance.DictionaryService, served.Value);
            }
            // A single test point with a WBC result of 5.0 and a default control status.
            var point = new QCPointInfo
            {
                ParamResults = new List<QCPointParamFinalResult> { new QCPointParamFinalResult("WBC", 5.0, "10^9/L") },
                ParamControlStatus = new Dictionary<string, QCPointControlStatus> { { "WBC", default(QCPointControlStatus) } },
            };
            var channel = new QCChannelInfo { TestPoints = new List<QCPointInfo> { point } };
            // The panel is created without running its constructor, so no controls exist. The call
            // below works only because `GetSqcResult` uses its arguments, not state the
            // constructor would set.
            var panel = (QCSinglePanel)System.Runtime.Serialization.FormatterServices.GetUninitializedObject(typeof(QCSinglePanel));
            var chart = (Quavito.Hematology.CustomControls.SqcResult)typeof(QCSinglePanel)
                .GetMethod("GetSqcResult", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(panel, new object[] { channel, "WBC", new QCParamVariableRange("WBC", 5.0, 0.2, "10^9/L") });

            // SD 0.2 over mean 5 is 4 %.
            Assert.Equal(4.0, chart.CV, 6);
        }

        [Fact]
        public void PatientAge_AFewDaysOld_IsGivenInDays()
        {
            double? age;
            Quavito.Hematology.LabXpertServices.AgeType unit;
            DateTime analyzed = new DateTime(2024, 3, 20, 10, 0, 0);
            // The birth date is midnight five days before an analysis at 10:00, so the gap is 5
            // days and 10 hours.
            LabXpertDmuClient.AgeOpt.CalculateAge(analyzed.Date.AddDays(-5), analyzed, out age, out unit);

            // The age is exactly 5, so the extra hours add no fraction.
            Assert.Equal(5, age);
            Assert.Equal(Quavito.Hematology.LabXpertServices.AgeType.Day, unit);
        }

        [Fact]
        public void ShortcutBox_TheStartOfAListedNameTypedIsTakenAsThatName()
        {
            // The box is never shown; its custom auto-complete source serves as the list of names.
            using (var box = new System.Windows.Forms.ComboBox())
            {
                box.AutoCompleteCustomSource.Add("Male");
                box.AutoCompleteCustomSource.Add("Female");
                bool found;

                // "ma" matches "Male" case-insensitively. "Female" contains "ma" but does not
                // start with it, so only a prefix counts.
                Assert.Equal("Male", UIHelper.GetComboBoxControlMatchedText(box, "ma", out found));
                Assert.True(found);
                // Text that matches nothing comes back unchanged, with `found` false.
                Assert.Equal("Other", UIHelper.GetComboBoxControlMatchedText(box, "Other", out found));
                Assert.False(found);
            }
        }

        [Fact]
        public void ModifyNormalSampleID_WithTheServerNotReached_IsAFailure()
        {
            // Clearing the client id leaves the calls below unable to reach the server. The
            // previous id is returned so the `finally` block can restore it for later tests.
            string clientId = ClientServiceOP.Instance.ConnectionInternal.UpdateClientID(string.Empty);
            try
            {
                // The service answers `Fail` rather than throwing.
                Assert.Equal(ModifySampleIDResult.Fail,
                    ClientServiceOP.Instance.SampleManagerService.ModifyNormalSampleID("S1", new ModifySampleIDInfo[0], "1002"));

                // A sample with one CBC test, wrapped in a view model with a null first argument.
                var model = new SampleViewModel(null) { ViewModel = new Quavito.Hematology.LabXpertServices.SampleModelDto { Identifier = "S1", SampleInfo = new SampleInfo { SampleID = "1001" },
                    AnalyzeTests = new[] { new Quavito.Hematology.LabXpertServices.AnalyzeTestModel { TestID = "T1", AnalyseModeText = "CBC", AnalyseTime = DateTime.Now } } } };
                using (var form = new ModifyNormalSampleIDForm())
                {
                    form.SetData(model);
                    // `Show` raises the form's `Load` event before the edit, as happens for a
                    // user.
                    form.Show();
                    // `Find` with `true` searches nested containers too.
                    form.Controls.Find("txtNewSampleID", true)[0].Text = "1002";
                    ((System.Windows.Forms.Button)form.Controls.Find("btnModifyItems", true)[0]).PerformClick();
                    // After the failed modify, the form is not closed as accepted.
                    Assert.NotEqual(System.Windows.Forms.DialogResult.OK, form.DialogResult);
                }
            }
            finally { ClientServiceOP.Instance.ConnectionInternal.UpdateClientID(clientId); }
        }

        [Fact]
        public void RemarkDialog_KeepsARemarkTypedForAReportThatHadNone_UnderThatReport()
        {
            // The dialog lists one report type, which has no remark yet.
            using (var form = new EditRemarkForm(new List<ReportType> { ReportType.BloodRoutine }))
            {
                form.Show();
                form.Controls.Find("tbRemark", true)[0].Text = "Smear sent";
                ((System.Windows.Forms.Button)form.Controls.Find("btnOK", true)[0]).PerformClick();

                // The typed remark is stored under the report type that had none.
                Assert.Equal("Smear sent", form.RemarksData[ReportType.BloodRoutine]);
            }
        }

        [Fact]
        public void ExtGraphs_APltOGraphIsShownInThePltOPanel_NotUnderTheRetExtTitle()
        {
            byte[] png;
            // A real 2x2 PNG is built in memory so the control gets an image it can decode.
            using (var bitmap = new System.Drawing.Bitmap(2, 2))
            using (var stream = new MemoryStream())
            {
                bitmap.Save(stream, System.Drawing.Imaging.ImageFormat.Png);
                png = stream.ToArray();
            }
            var pltO = Quavito.Hematology.LabXpertServices.GraphDataType.PltO;
            // The test holds only a PltO graph, both in its type list and in its image map.
            var test = new Quavito.Hematology.LabXpertServices.TestModel { GraphDataTypes = new[] { pltO },
                AllGraphics = new Dictionary<Quavito.Hematology.LabXpertServices.GraphDataType, byte[]> { { pltO, png } } };
            using (var graphs = new GraphicCtrlExt())
            {
                graphs.UpdateGraph(test);

                // The PltO tab shows, and the RetExt tab stays hidden.
                Assert.True(graphs.Controls.Find("tcscatterPltO", true)[0].Visible);
                Assert.False(graphs.Controls.Find("tcscatterRetExt", true)[0].Visible);
            }
        }

        [Fact]
        public void RbcGraphs_ALeftClickOnTheVhfPlotBeforeAnyGraph_OpensNothing()
        {
            using (var graphs = new GraphicCtrlRbc())
            {
                // The VHF plot is taken from its private field, and the click is sent before any
                // `UpdateGraph`. With no assertion, the test passes only if no exception escapes
                // the invoke.
                object vhf = typeof(GraphicCtrlRbc).GetField("scatterRbcVhf", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(graphs);
                // A single left click at point (5, 5) with no wheel delta.
                typeof(GraphicCtrlRbc).GetMethod("OnGraphicClick", BindingFlags.Instance | BindingFlags.NonPublic)
                    .Invoke(graphs, new[] { vhf, new System.Windows.Forms.MouseEventArgs(System.Windows.Forms.MouseButtons.Left, 1, 5, 5, 0) });
            }
        }

        [Fact]
        public void WbcCounter_ACellIdMissingFromTheNameMap_IsShownAsTheId_AndAKeyTypeWithNoMapRecognizesNoKey()
        {
            // Both dictionaries are seeded into the shared singleton before the form is built.
            const BindingFlags hidden = BindingFlags.Instance | BindingFlags.NonPublic;
            // The key and cell names the client keeps from the server after login.
            typeof(DictionaryServiceOP).GetField("keyboardKeyWords", hidden).SetValue(ClientServiceOP.Instance.DictionaryService, KeyboardKeyWordsProvider.Instance);
            typeof(DictionaryServiceOP).GetField("microCheckParaNameWords", hidden).SetValue(ClientServiceOP.Instance.DictionaryService, MicroCheckParaNameWordsProvider.Instance);
            using (var form = new WbcCounterForm())
            {
                // The cell-name map holds only NEU, so "XYZ" has no entry.
                typeof(WbcCounterForm).GetField("microCheckIdsMap", hidden).SetValue(form, new Dictionary<string, string> { { "NEU", "IDS_NEU" } });
                // Formatting arguments for cell (0, 0) with the raw value "XYZ".
                var cell = new System.Windows.Forms.DataGridViewCellFormattingEventArgs(0, 0, "XYZ", typeof(string), new System.Windows.Forms.DataGridViewCellStyle());
                typeof(WbcCounterForm).GetMethod("OnCellFormatting", hidden).Invoke(form, new object[] { null, cell });

                // A missing id is left as the id itself.
                Assert.Equal("XYZ", cell.Value);

                // Number pad keys, with only a function key map saved.
                typeof(WbcCounterForm).GetField("config", hidden).SetValue(form, new UserWbcCounterConfigDTO { CounterKeysType = Quavito.Hematology.CommonTypes.CounterKeysType.NumPadKeys,
                    FuncMap = new Dictionary<string, string> { { DictionaryServiceOP.KeyboardKeyWords.Func1, "NEU" } } });
                // `Init` rebuilds key handling from the replaced config.
                typeof(WbcCounterForm).GetMethod("Init", hidden).Invoke(form, null);
                // Number-pad keys are chosen but only a function-key map exists, so NumPad1 must
                // be ignored. The test passes if nothing throws.
                typeof(WbcCounterForm).GetMethod("ProcessKeyPress", hidden).Invoke(form, new object[] { System.Windows.Forms.Keys.NumPad1 });
            }
        }

        [Fact]
        public void QcCrpSetup_AChannelWithFewerParametersThanTheShownGroups_IsLeftOutUntilLoaded()
        {
            const BindingFlags hidden = BindingFlags.Instance | BindingFlags.NonPublic;
            using (var setup = new QCLJSetCrp())
            {
                // `GroupColumns` is static, so it is shared by every instance of the setup
                // control.
                var grid = (System.Windows.Forms.DataGridView)typeof(QCLJSetCrp).GetField("paramDgv", hidden).GetValue(setup);
                var groups = (List<Dictionary<ParamDgvColumnType, System.Windows.Forms.DataGridViewColumn>>)typeof(QCLJSetCrp)
                    .GetField("GroupColumns", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
                var channel = (System.Windows.Forms.DataGridViewColumn)typeof(QCLJSetCrp).GetField("colChannel", hidden).GetValue(setup);
                // As InitParamDgv leaves the rows: CRP1 with two parameters, loaded (RefreshChannel
                // marked its groups), and CRP2 with one, not loaded, so its second group is unmarked.
                Action<Quavito.Hematology.LabXpertServices.CountChannelType, int, bool> add = (type, paramCount, loaded) =>
                {
                    // Each added row stands for one channel. Its tags mark the parameter names and
                    // whether the reference and mean cells were loaded.
                    int row = grid.Rows.Add();
                    grid[channel.Index, row].Tag = type;
                    for (int i = 0; i < paramCount; i++)
                    {
                        grid[groups[i][ParamDgvColumnType.ParamName].Index, row].Tag = "CRP" + i;
                        grid[groups[i][ParamDgvColumnType.ReferenceValue].Index, row].Tag = loaded;
                        grid[groups[i][ParamDgvColumnType.Mean].Index, row].Tag = loaded;
                    }
                };
                // CRP1 has two loaded parameters.
                add(Quavito.Hematology.LabXpertServices.CountChannelType.Crp1, 2, true);
                // CRP2 has one parameter, not loaded, so its second group has no tags.
                add(Quavito.Hematology.LabXpertServices.CountChannelType.Crp2, 1, false);
                // Two groups are shown, one more than CRP2 fills.
                for (int i = 0; i < groups.Count; i++) groups[i][ParamDgvColumnType.ParamName].Visible = i < 2;

                foreach (string read in new[] { "GetRefLimits", "GetParamRanges" })
                {
                    // Both readers return a dictionary keyed by channel.
                    var channels = (System.Collections.IDictionary)typeof(QCLJSetCrp).GetMethod(read, hidden).Invoke(setup, null);
                    // Only CRP1 is read; CRP2 is left out until it is loaded.
                    Assert.Equal(new object[] { Quavito.Hematology.LabXpertServices.CountChannelType.Crp1 }, channels.Keys.Cast<object>());
                    // CRP1's entry is empty, since its cells carry tags but no values.
                    Assert.Empty((Array)channels[Quavito.Hematology.LabXpertServices.CountChannelType.Crp1]);
                }
            }
        }

        [Fact]
        public void NumberBox_AHalfTypedValueBelowAPositiveMinimumIsLetThrough_AndOneOverTheMaximumIsNot()
        {
            using (var box = new Quavito.Hematology.PublicControls.MRTextBox())
            {
                // Digits only, no decimals, range 10 to 100.
                box.AdvancedProperty.InputType = Quavito.Hematology.PublicControls.InputControl.DigitalOnly;
                box.AdvancedProperty.DecimalDigits = 0;
                box.AdvancedProperty.Maxvalue = 100;
                box.AdvancedProperty.Minvalue = 10;
                MethodInfo check = typeof(Quavito.Hematology.PublicControls.MRTextBox).GetMethod("OnDigitalOnlyAction", BindingFlags.Instance | BindingFlags.NonPublic);
                // Each typed value is checked as the box's candidate text, with a default message.
                Func<string, object> typed = text => check.Invoke(box, new object[] { new System.Windows.Forms.Message(), text });

                // "1" is below 10 but still accepted (`Default`), since further digits could bring
                // it into range.
                Assert.Equal(Quavito.Hematology.PublicControls.ProcessResult.Default, typed("1"));
                // 150 is over 100 and is rejected (`Processed`).
                Assert.Equal(Quavito.Hematology.PublicControls.ProcessResult.Processed, typed("150"));
                // A negative value is rejected, since it can never reach the positive minimum.
                Assert.Equal(Quavito.Hematology.PublicControls.ProcessResult.Processed, typed("-5"));
            }
        }
    }
}
