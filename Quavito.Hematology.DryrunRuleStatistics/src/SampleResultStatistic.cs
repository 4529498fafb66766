using System;
using System.IO;
using System.Data;
using System.Linq;
using System.Text;
using System.Collections.Generic;
using Quavito.Hematology.Utility;
using Quavito.Hematology.Logger;


namespace Quavito.Hematology.DryrunRuleStatistics
{
    /// <summary>
    /// Joins a dry-run rule table with a microscope check table by sample ID, then writes a
    /// combined CSV and summary statistics through the temporary file manager. In both tables, rows
    /// 0 and 1 are header rows and sample data starts at row 2. Expected call order: constructor,
    /// WriteCombineDataHeader, WriteCombinedStatisticsResults once per microscope row from row 2
    /// on, then WriteStatisticResult, which ends the write.
    /// </summary>
    public class SampleResultStatistic
    {
        
        #region Fields:

        private int microSampleAmount = 0;
        /// <summary>
        /// Starts equal to microSampleAmount and drops by one for each invalid sample, so it ends
        /// as the number of samples that took part in the statistics.
        /// </summary>
        private int microValidSampleAmount;
        private DataTable dryRunDatatable;
        private DataTable microCheckDatatable;
        /// <summary>
        /// The positive and false-positive rule dictionaries are pre-filled at 0 with every rule
        /// column by InitDryRunRulesDictory, so rules that never trigger still appear in the
        /// report. The department and single-rule dictionaries only get keys as values are counted.
        /// </summary>
        private Dictionary<string, int> positiveRuleDictionary =new Dictionary<string, int>();
        private Dictionary<string, int> falsePositiveRuleDictionary = new Dictionary<string, int>();
        private Dictionary<string, int> singleRuleFalsePositiveDictionary = new Dictionary<string, int>();
        private Dictionary<string, int> departmentDictionary = new Dictionary<string, int>();
        private Dictionary<string, int> falsePositiveDepartmentDictionary = new Dictionary<string, int>();
        /// <summary>
        /// Keys are the localized conclusion texts. SampleConclusionTrans returns the same texts,
        /// so valid samples increment these entries instead of adding new ones. All four
        /// conclusions are reported even when their count is 0.
        /// </summary>
        private Dictionary<string, int> sampleConclusionDictionary = new Dictionary<string, int>()
        {
            { ResManager.GetStrOrId("IDS_RULE_STAT_TRUE_POSITIVE"), 0 },
            { ResManager.GetStrOrId("IDS_RULE_STAT_FALSE_POSITIVE"), 0 },
            { ResManager.GetStrOrId("IDS_RULE_STAT_TRUE_NEGATIVE"), 0 },
            { ResManager.GetStrOrId("IDS_RULE_STAT_FALSE_NEGATIVE"), 0 }
        };
        private Dictionary<string, int> microCheckSampleIdCount = new Dictionary<string, int>();
        private List<string> invalidStatisticSamples = new List<string>();
        /// <summary>
        /// -1 means the header text was not found in the header row that was searched.
        /// </summary>
        private Dictionary<string, int> columnIndexDictionary = new Dictionary<string, int>()
        {
            { "microSampleIdIndex", -1 },   /* The sampleId index of microscope check csv document. */
            { "microResultIndex", -1 },  /* The conclusion index of microscope check csv document */
            {  "dryRunSampleIdIndex", -1 },  /* The sampleId index of dryrun rule csv document */
            {  "dryRunSampleResultIndex", -1 },  /* The sample conclusion index of dryrun rule csv document. */
            {  "dryRunDepartmentIndex", -1 },  /* The department index of dryrun rule csv document. */
            {  "dryRunRulesBeginIndex", -1 },  /* The beginning index of triggered rules of dryrun rule csv document. */
            {  "dryRunRulesEndIndex", -1 }   /* The ends index of triggered rules of dryrun rule csv document. */
        };

        private TempFileManager dryRunSampleTempFileManager = new TempFileManager(Path.Combine(Path.GetTempPath(),"dryrunStatisticssData.tmp"), 10);

        #endregion

        #region properties:

        public TempFileManager DryRunSampleTempFileManager
        {
            get { return dryRunSampleTempFileManager; }
            set { dryRunSampleTempFileManager = value; }
        }

        /// <summary>
        /// microValidSampleAmount is copied from this only in the constructor. A value set later
        /// changes the printed total and the derived not-participating count, but not the
        /// participating count.
        /// </summary>
        public int MicroSampleAmount
        {
            get { return microSampleAmount; }
            set { microSampleAmount = value; }
        }

        #endregion

        #region interface:

        /// <summary>
        /// Non-critical exceptions are logged and swallowed, so a constructed object may still have
        /// some column indices at -1.
        /// </summary>
        public SampleResultStatistic(DataTable dryRunDt, DataTable microCheckDt)
        {
            // Both tables need their two header rows. When this returns early, the table fields
            // stay null, WriteCombineDataHeader does nothing and WriteCombinedStatisticsResults
            // returns false.
            if (dryRunDt == null || microCheckDt == null ||
                dryRunDt.Rows.Count < 2 || microCheckDt.Rows.Count < 2)
            {
                return;
            }
            dryRunDatatable = dryRunDt;
            microCheckDatatable = microCheckDt;

            try
            {
                // Column names are in header row 1. Array.IndexOf compares with Object.Equals, so
                // a cell must equal the localized text exactly, without trimming.
                object[] microCheckSecondHeaders = microCheckDt.Rows[1].ItemArray;
                object[] dryRunSecondHeaders = dryRunDt.Rows[1].ItemArray;
                columnIndexDictionary["microSampleIdIndex"] = Array.IndexOf(microCheckSecondHeaders, ResManager.GetStrOrId("IDS_TITLE_SAMPLEID"));
                columnIndexDictionary["microResultIndex"] = Array.IndexOf(microCheckSecondHeaders, ResManager.GetStrOrId("IDS_RULE_TEMPLATE_MICRO_CONCLUSION"));

                columnIndexDictionary["dryRunSampleIdIndex"] = Array.IndexOf(dryRunSecondHeaders, ResManager.GetStrOrId("IDS_TITLE_SAMPLEID"));
                columnIndexDictionary["dryRunSampleResultIndex"] = Array.IndexOf(dryRunSecondHeaders, ResManager.GetStrOrId("IDS_EXPORT_SAMPLE_CONCLUSION"));
                columnIndexDictionary["dryRunDepartmentIndex"] = Array.IndexOf(dryRunSecondHeaders, ResManager.GetStrOrId("IDS_TITLE_DEPARTMENT"));

                object[] dryRunFirstRow = dryRunDt.Rows[0].ItemArray;
                // The rule block is found by its group title in header row 0, not row 1.
                columnIndexDictionary["dryRunRulesBeginIndex"] = Array.IndexOf(dryRunFirstRow, ResManager.GetStrOrId("IDS_RULE_STAT_REEXAM_RULE"));
                // Needs dryRunRulesBeginIndex, which is set just above. A repeated rule name in
                // row 1 makes Dictionary.Add throw, which skips the remaining constructor steps.
                InitDryRunRulesDictory(dryRunFirstRow, dryRunSecondHeaders);

                // Must follow the index lookup because it reads the sample ID column index.
                InitmicroCheckSampleIdCount(microCheckDt, columnIndexDictionary["microSampleIdIndex"]);
                microValidSampleAmount = microSampleAmount;
            }
            catch (Exception ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                if (ExceptionHelper.IsCritialException(ex))
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// The method writes the two combined header rows of DryRun and MicroCheck in csv format,
        /// and begins writing the temporary file.
        /// </summary>
        public void WriteCombineDataHeader()
        {
            if (microCheckDatatable == null || dryRunDatatable == null)
            {
                return;
            }

            // Each header row gets one extra trailing cell. It titles the conclusion column that
            // WriteCombinedDataRow appends to every data row.
            string combinedLine0Info = WriteCombinedDataHeader(0, ResManager.GetStrOrId("IDS_RULE_STAT_COMPREHENSIVE_RESULT"));
            string combinedLine1Info = WriteCombinedDataHeader(1, ResManager.GetStrOrId("IDS_RULE_STAT_RESULT"));
            // All combined rows and the statistics are written between this BeginWrite and the
            // EndWrite at the end of WriteStatisticResult.
            dryRunSampleTempFileManager.BeginWrite();
            dryRunSampleTempFileManager.WriteLine(combinedLine0Info);
            dryRunSampleTempFileManager.WriteLine(combinedLine1Info);
        }

        /// <summary>
        /// The method generates the statistics result of one MicroCheck row and writes the combined row to the temporary file.
        /// </summary>
        /// <param name="i">The row index in the MicroCheck DataTable.</param>
        /// <returns>false if the tables are missing or an error occurred, otherwise true.</returns>
        public bool WriteCombinedStatisticsResults(int i)
        {
            // Returns true for every row it handles, including rows recorded as invalid. It
            // returns false only when the tables are missing or a non-critical exception was
            // caught.
            if (microCheckDatatable == null || dryRunDatatable == null)
            {
                return false;
            }

            try
            {
                object[] microCheckRow = microCheckDatatable.Rows[i].ItemArray;
                // The trimmed string is kept as an object and later compared with string.Equals
                // against trimmed dry-run IDs.
                object sampleIdObj = microCheckDatatable.Rows[i][columnIndexDictionary["microSampleIdIndex"]].ToString().Trim();

                //The situation that SampleID column is empty in micoscopeCheck.csv (may be the last few lines in every cassettle)
                if (string.IsNullOrEmpty(sampleIdObj.ToString()))
                {
                    // A wholly empty row was not counted in microSampleAmount, so it is not
                    // recorded as invalid. Writing a blank line keeps one output line per
                    // microscope row. A row that has other content but no ID was counted under the
                    // key "", so it is reported as invalid.
                    if (IsEmptyLine(microCheckDatatable, i))
                    {
                        // To keep the lines consistency, one "\r\n" line may be needed.
                        dryRunSampleTempFileManager.WriteLine(string.Empty);
                        return true;
                    }
                    else
                    {
                        RecordInvalidSample(sampleIdObj, GetEmptyDryRunArray(sampleIdObj), microCheckRow,
                                            ResManager.GetStrOrId("IDS_RULE_STAT_EMPTY_SAMPLEID"));
                        return true;
                    }
                }

                //The situation that sampleId of the sample is duplicated in micoscopeCheck.csv. 
                if (microCheckSampleIdCount[sampleIdObj.ToString()] > 1)
                {
                    // Every occurrence of a repeated ID is rejected, not only the later ones. The
                    // key always exists because InitmicroCheckSampleIdCount counted every row that
                    // is not wholly empty.
                    RecordInvalidSample(sampleIdObj, GetEmptyDryRunArray(sampleIdObj), microCheckRow,
                                        ResManager.GetStrOrId("IDS_RULE_STAT_DULPLICATE_SAMPLEID"));
                    return true;
                }

                //MicroscopeCheck.csv sampleId only needs to be compared with sample result column of DryRun.csv.
                int index = IsMicroCheckSampleExists(sampleIdObj, 2);
                //The situation that micoscopeCheck.csv has or more than one sample that can't be found in DryRun.csv.
                if (index == -1)
                {
                    // The search starts at row 2, so the two dry-run header rows are never matched
                    // as samples.
                    RecordInvalidSample(sampleIdObj, GetEmptyDryRunArray(sampleIdObj), microCheckRow,
                       ResManager.GetStrOrId("IDS_RULE_STAT_NO_DEBUG_RESULT"));
                    return true;
                }

                //The situation that sampleId of the sample is duplicated in DryRun.csv. 
                if (IsMicroCheckSampleExists(sampleIdObj, index + 1) > -1)
                {
                    // A second match after the first one means the ID is repeated in the dry-run
                    // table. The sample is rejected rather than picking one of the rows.
                    RecordInvalidSample(sampleIdObj, GetEmptyDryRunArray(sampleIdObj), microCheckRow,
                                        ResManager.GetStrOrId("IDS_RULE_STAT_DULPLICATE_SAMPLEID"));
                    return true;
                }

                object[] dryRunRow = dryRunDatatable.Rows[index].ItemArray;

                //If the MicroscopeCheck result or DryRun rule result is invalid, the sample can't be counted in.
                StringBuilder message;
                // Every outcome other than TP, FP, TN or FN goes through RecordInvalidSample, so
                // only valid samples reach the counters below.
                MicroCheckAndDryRunResult sampleConclusion = GetSampleConclusion(microCheckRow, dryRunRow, out message);
                if (sampleConclusion == MicroCheckAndDryRunResult.InvalidType)
                {
                    // Invalid samples are written with a blank dry-run part that holds only the
                    // ID, never the matched dry-run row.
                    RecordInvalidSample(sampleIdObj, GetEmptyDryRunArray(sampleIdObj), microCheckRow,
                                        message != null ? message.ToString() : ResManager.GetStrOrId("IDS_RULE_STAT_INVALID_CONCLUSION"));
                    return true;
                }

                // Conclusion, department and rule counts are updated only here, for valid samples.
                // If each microscope row is processed once, the four conclusion counts add up to
                // microValidSampleAmount.
                UpdateStatisticDictionary(sampleConclusionDictionary, SampleConclusionTrans(sampleConclusion));
                CountDepartmentResults(dryRunRow, sampleConclusion);
                CountDryRunRules(dryRunRow, sampleConclusion);

                string combinedOneRowInfo = WriteCombinedDataRow(dryRunRow, microCheckRow, SampleConclusionTrans(sampleConclusion));
                dryRunSampleTempFileManager.WriteLine(combinedOneRowInfo);
                return true;
            }
            catch (Exception ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                if (ExceptionHelper.IsCritialException(ex))
                {
                    throw;
                }
                return false;
            }
        }

        #endregion

        #region private functions

        /// <summary>
        /// Initialize the dictionary of rule names that are triggered.
        /// </summary>
        /// <param name="dryRunFirstRow">The string array of the first row for DryRun serial table.</param>
        /// <param name="dryRunSecondHeaders">The string array of the second row for DryRun serial table.</param>
        private void InitDryRunRulesDictory(object[] dryRunFirstRow, object[] dryRunSecondHeaders)
        {
            if (columnIndexDictionary["dryRunRulesBeginIndex"] > -1)
            {
                int dryRunRulesBeginIndex = columnIndexDictionary["dryRunRulesBeginIndex"];
                int i = dryRunRulesBeginIndex;
                for (i = dryRunRulesBeginIndex; i < dryRunSecondHeaders.Length; i++)
                {
                    // The first column is the one titled in row 0. Each further rule column has a
                    // lone tab in row 0, and the first cell that is not a tab ends the block.
                    // Example: a title at column 5, tabs at 6 and 7 and another title at 8 give
                    // rule columns 5 to 7 and an end index of 8.
                    if (i > dryRunRulesBeginIndex && dryRunFirstRow[i].ToString() != "\t")
                    {
                        break;
                    }
                    positiveRuleDictionary.Add(dryRunSecondHeaders[i].ToString(), 0);
                    falsePositiveRuleDictionary.Add(dryRunSecondHeaders[i].ToString(), 0);
                }
                // This is an exclusive end index, used as the loop bound in CountDryRunRules. If
                // the rule block runs to the last column, it equals the column count.
                columnIndexDictionary["dryRunRulesEndIndex"] = i;
            }
        }

        /// <summary>
        /// Initialize the dictionary of sampleIds in MicroCheck.
        /// </summary>
        /// <param name="microCheckDt">The DataTable object of MicroCheck.</param>
        /// <param name="sampleIdIndex">The index of sampleId in MicroCheck DataTable.</param>
        private void InitmicroCheckSampleIdCount(DataTable microCheckDt, int sampleIdIndex)
        {
            // With no sample ID column, microSampleAmount stays 0.
            if (microCheckDt == null || sampleIdIndex < 0)
            {
                return;
            }

            int rows = microCheckDt.Rows.Count;
            // Row 2 is the first data row.
            for (int m = 2; m < rows; m++)
            {
                string sampleId = microCheckDt.Rows[m][sampleIdIndex].ToString().Trim();
                if (sampleId == string.Empty)
                {
                    // Ignore the empty lines in the file, but the last few cassettle statistics line still may be recorded.
                    if (IsEmptyLine(microCheckDt, m))
                    {
                        // Only wholly empty rows are skipped. A row with data but an empty ID is
                        // counted under the key "".
                        continue; 
                    }
                }

                microSampleAmount++;
                UpdateStatisticDictionary(microCheckSampleIdCount, sampleId);
            }
        }

        /// <summary>
        /// The method to judge if the passed line is an empty line,
        /// Used for judging if it is one of the empty lines in microscope result table.
        /// </summary>
        /// <param name="i">The index to be judged.</param>
        /// <returns>true if it is an empty line,otherwise false.</returns>
        private bool IsEmptyLine(DataTable micriCheckDt, int i)
        {
            if (micriCheckDt == null)
            {
                return false;
            }

            if (i < 0 || i > micriCheckDt.Rows.Count)
            {
                return false;
            }

            // DBNull cells and blank cells both become empty strings, so both count as empty.
            foreach (object item in micriCheckDt.Rows[i].ItemArray)
            {
                if (item.ToString().Trim() != string.Empty)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Write the combined data, record it into invalidStatisticsSample list.
        /// </summary>
        /// <param name="sampleId">The sampleId object of the current sample.</param>
        /// <param name="dryRunRow">The dryrun data row of the current sample.</param>
        /// <param name="microCheckRow">The microscope check data row of the current sample.</param>
        /// <param name="invalidReason">The reason for invaliding the current sample.</param>
        private void RecordInvalidSample(object sampleId, object[] dryRunRow, object[] microCheckRow, string invalidReason)
        {
            // Each call lowers the participating count, so a row should be recorded as invalid at
            // most once.
            microValidSampleAmount--;
            // WriteInvalidStatisticData splits this on '/' and writes only the first two parts, as
            // ID and reason.
            invalidStatisticSamples.Add(string.Format("{0}/{1}", sampleId, invalidReason));
            string combinedOneRowInfo = WriteCombinedDataRow(dryRunRow, microCheckRow,
                                        SampleConclusionTrans(MicroCheckAndDryRunResult.InvalidType));
            // Save the csv format combined data row to temporary file.
            dryRunSampleTempFileManager.WriteLine(combinedOneRowInfo);
        }

        /// <summary>
        /// The method to get a conclusion of the sample.
        /// </summary>
        /// <param name="microCheckRow">The object array of MicroscopeCheck.csv.</param>
        /// <param name="dryRunRow">The object array of DryRun.csv.</param>
        /// <returns>The sample conclusion, if they can't match, return InvalidType.</returns>
        private MicroCheckAndDryRunResult GetSampleConclusion(object[] microCheckRow, object[] dryRunRow, out StringBuilder message)
        {
            // message is set only by CompaResult; the early returns leave it null.
            MicroCheckAndDryRunResult sampleConclusion = MicroCheckAndDryRunResult.InvalidType;
            message = null;

            if (microCheckRow == null || microCheckRow.Length <= 0)
            {
                return sampleConclusion;
            }

            if (dryRunRow == null || dryRunRow.Length <= 0)
            {
                return sampleConclusion;
            }

            int microResultIndex = columnIndexDictionary["microResultIndex"];
            int dryRunResultIndex = columnIndexDictionary["dryRunSampleResultIndex"];
            if (microResultIndex < 0 || dryRunResultIndex < 0)
            {
                return sampleConclusion;
            }

            sampleConclusion = CompaResult(microCheckRow[microResultIndex].ToString().Trim(),
                                dryRunRow[dryRunResultIndex].ToString().Trim(), out message);
            return sampleConclusion;
        }

        /// <summary>
        /// The method count the single sample Department result to the certain department amounts.
        /// </summary>
        /// <param name="dryRunRow">The object string array of the single sample.</param>
        /// <param name="finalSampleConclusion">The sample conclusion.</param>
        private void CountDepartmentResults(object[] dryRunRow, MicroCheckAndDryRunResult finalSampleConclusion)
        {
            if (dryRunRow == null || dryRunRow.Length <= 0)
            {
                return;
            }

            int departmentIndex = columnIndexDictionary["dryRunDepartmentIndex"];
            if (departmentIndex > -1)
            {
                // Department values are counted as written, untrimmed. Each distinct text,
                // including an empty one, becomes its own key.
                string tmpDepartment = dryRunRow[departmentIndex].ToString();
                UpdateStatisticDictionary(departmentDictionary, tmpDepartment);
                if (MicroCheckAndDryRunResult.FalsePositive == finalSampleConclusion)
                {
                    UpdateStatisticDictionary(falsePositiveDepartmentDictionary, tmpDepartment);
                }
            }
        }

        /// <summary>
        /// The method count the single sample triggered rules to the certain rule names'amounts.
        /// </summary>
        /// <param name="dryRunRow">The objectarray of the sample.</param>
        /// <param name="finalSampleConclusion">The sample conclusion.</param>
        private void CountDryRunRules(object[] dryRunRow, MicroCheckAndDryRunResult finalSampleConclusion)
        {
            if (dryRunRow == null || dryRunRow.Length <= 0)
            {
                return;
            }

            int dryRunRulesBeginIndex = columnIndexDictionary["dryRunRulesBeginIndex"];
            int dryRunRulesEndIndex = columnIndexDictionary["dryRunRulesEndIndex"];
            if (dryRunRulesBeginIndex < 0 || dryRunRulesEndIndex < 0)
            {
                return;
            }
            string triggedOneRule = string.Empty;
            int falsePositiveFlag = 0;
            // A cell of exactly "1" after trimming marks the rule as triggered. Any other value
            // counts as not triggered.
            for (int i = dryRunRulesBeginIndex; i < dryRunRulesEndIndex; i++)
            {
                if (dryRunRow[i].ToString().Trim().Equals("1"))
                {
                    // The rule name comes from header row 1, the same row the dictionary keys were
                    // taken from.
                    triggedOneRule = dryRunDatatable.Rows[1][i].ToString().Trim();
                    UpdateStatisticDictionary(positiveRuleDictionary, triggedOneRule);
                    if (finalSampleConclusion == MicroCheckAndDryRunResult.FalsePositive)
                    {
                        UpdateStatisticDictionary(falsePositiveRuleDictionary, triggedOneRule);
                        // Counts how many rules this false-positive sample triggered.
                        falsePositiveFlag++;
                    }
                }
            }

            // Only a false positive caused by exactly one rule is credited to that rule;
            // triggedOneRule then holds that rule's name. Example: with rules A, B, C, the cells
            // 1, 0, 0 on a false positive add A to all three rule dictionaries. The cells 1, 1, 0
            // add A and B to the positive and false-positive dictionaries but nothing to the
            // single-rule one.
            if (falsePositiveFlag == 1)
            {
                UpdateStatisticDictionary(singleRuleFalsePositiveDictionary, triggedOneRule);
            }
        }

        /// <summary>
        /// The method to judge if one MicroCheck sample can be found "sampleId-containing row" in DryRun.
        /// </summary>
        /// <param name="sampleId">The sampleId of the one sample in the MicroCheck.csv to be judged.</param>
        /// <param name="beginIndex">The first row index no the same as DryRun sample data.</param>
        /// <returns>The index of the sample line in DryRun.If the sample can't be found, return -1.</returns>
        private int IsMicroCheckSampleExists(object sampleId, int beginIndex)
        {
            // Returns the first matching row at or after beginIndex, or -1.
            int index = -1;
            int sampleIdIndex = columnIndexDictionary["dryRunSampleIdIndex"];
            int dryRunRows = dryRunDatatable.Rows.Count;
            for (int m = beginIndex; m < dryRunRows; m++)
            {
                string dryRunSampleId = dryRunDatatable.Rows[m][sampleIdIndex].ToString().Trim();
                if (dryRunSampleId.Equals(sampleId))
                {
                    index = m;
                    break;
                }
            }
            return index;
        }

        /// <summary>
        /// Write the combined headname row with the tails "compareResult".
        /// </summary>
        /// <returns>The written string.</returns>
        private string WriteCombinedDataHeader(int headIndex ,string additionalHeadInfo)
        {
            try
            {
                object[] dryRunHeaders = dryRunDatatable.Rows[headIndex].ItemArray;
                object[] microCheckHeaders = microCheckDatatable.Rows[headIndex].ItemArray;
                string datarow = string.Empty;
                // The line is built in memory so CsvFileWriter can produce a string. The writer
                // emits a UTF-16 byte order mark, which the StreamReader detects and drops, so the
                // returned text carries none.
                using (MemoryStream ms = new MemoryStream())
                {
                    using (StreamWriter sw = new StreamWriter(ms, Encoding.Unicode))
                    {
                        WriteCombinedString(sw, dryRunHeaders);
                        WriteCombinedString(sw, microCheckHeaders);
                        CsvFileWriter.WriteSingleFieldWithoutTrans(sw, additionalHeadInfo, false);
                        sw.Flush();
                        ms.Seek(0, SeekOrigin.Begin);
                        using (StreamReader reader = new StreamReader(ms, Encoding.Unicode))
                        {
                            datarow = reader.ReadToEnd();
                        }
                    }
                }
                return datarow;
            }
            catch (Exception ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                if (ExceptionHelper.IsCritialException(ex))
                {
                    throw;
                }
                return string.Empty;
            }
        }

        /// <summary>
        /// Write combinedoneline data in csv format.
        /// </summary>
        /// <param name="dryRunRow">The dryrun object to be combined.</param>
        /// <param name="microCheckRow">The microcheck object to be combined.</param>
        /// <param name="compareResult">Is result of the sample.</param>
        private string WriteCombinedDataRow(object[] dryRunRow, object[] microCheckRow, string compareResult)
        {
            if (microCheckRow == null || dryRunRow == null)
            {
                return string.Empty;
            }

            try
            {
                string datarow = string.Empty;
                using (MemoryStream ms = new MemoryStream())
                {
                    using (StreamWriter sw = new StreamWriter(ms, Encoding.Unicode))
                    {
                        WriteCombinedString(sw, dryRunRow);
                        WriteCombinedString(sw, microCheckRow);
                        CsvFileWriter.WriteSingleFieldWithoutTrans(sw, compareResult, false);
                        sw.Flush();
                        ms.Seek(0, SeekOrigin.Begin);
                        using (StreamReader reader = new StreamReader(ms, Encoding.Unicode))
                        {
                            datarow = reader.ReadToEnd();
                        }
                    }
                }
                return datarow;
            }
            catch (Exception ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                if (ExceptionHelper.IsCritialException(ex))
                {
                    throw;
                }
                return string.Empty;
            }
        }

        /// <summary>
        /// The method to translate the int value of enum MicroCheckAndDryRunResult to string result.
        /// </summary>
        /// <param name="compareResult">The MicroCheckAndDryRunResult value of the sample.</param>
        /// <returns>The string value of the sample.</returns>
        private string SampleConclusionTrans(MicroCheckAndDryRunResult compareResult)
        {
            string result = string.Empty;
            switch (compareResult)
            {
                case MicroCheckAndDryRunResult.TruePositive:
                    result = ResManager.GetStrOrId("IDS_RULE_STAT_TRUE_POSITIVE");
                    break;
                case MicroCheckAndDryRunResult.FalsePositive:
                    result = ResManager.GetStrOrId("IDS_RULE_STAT_FALSE_POSITIVE");
                    break;
                case MicroCheckAndDryRunResult.TrueNegative:
                    result = ResManager.GetStrOrId("IDS_RULE_STAT_TRUE_NEGATIVE");
                    break;
                case MicroCheckAndDryRunResult.FalseNegative:
                    result = ResManager.GetStrOrId("IDS_RULE_STAT_FALSE_NEGATIVE");
                    break;
                default:
                    result = string.Empty;
                    break;
            }
            return result;
        }

        /// <summary>
        /// Write combined string into csv files.
        /// </summary>
        /// <param name="sw">The StreamWriter object.</param>
        /// <param name="row">The single line object for writting.</param>
        private void WriteCombinedString(StreamWriter sw, object[] row)
        {
            if (row == null)
            {
                return;
            }

            foreach (object obj in row)
            {
                CsvFileWriter.WriteSingleFieldWithoutTrans(sw, obj.ToString(), false);
            }
        }

        /// <summary>
        /// Get an empty line object array of DryRun.
        /// </summary>
        /// <param name="sampleId">The sampleId object.</param>
        /// <returns>A line of DryRun object array with sampleId in same column and "" in other colums.</returns>
        private object[] GetEmptyDryRunArray(object sampleId)
        {
            // One cell per dry-run column, so invalid rows keep the same column layout as valid
            // rows. Only the ID column is filled.
            int columnNumber = dryRunDatatable.Columns.Count;
            object[] emptyDryRunLine = new object[columnNumber];
            for (int i = 0; i < columnNumber; i++)
            {
                if (i == columnIndexDictionary["dryRunSampleIdIndex"])
                {
                    emptyDryRunLine[i] = sampleId;
                }
                else
                {
                    emptyDryRunLine[i] = string.Empty;
                }
            }
            return emptyDryRunLine;
        }

        /// <summary>
        /// The method to compare the microscope check result with the dryrun rule result.
        /// </summary>
        /// <param name="checkResult">The result of microscope check.</param>
        /// <param name="ruleResult">The result of specimen conclusion in dryrun rule.</param>
        /// <param name="message">The reason if any result is invalid, otherwise null.</param>
        /// <returns>The sample conclusion, InvalidType if any result is invalid.</returns>
        private MicroCheckAndDryRunResult CompaResult(string checkResult, string ruleResult, out StringBuilder message)
        {
            MicroCheckAndDryRunResult finalResult = MicroCheckAndDryRunResult.InvalidType;
            message = null;

            // An exact, case-sensitive match against the localized texts on trimmed values. Rule
            // negative with microscope negative gives TN, and with microscope positive gives FN.
            // Rule positive with microscope positive gives TP, and with microscope negative gives
            // FP. Anything else is InvalidType with a reason.
            if (ruleResult.Equals(ResManager.GetStrOrId("IDS_EXPORT_NEGATIVE")))
            {
                if (checkResult.Equals(ResManager.GetStrOrId("IDS_EXPORT_NEGATIVE")))
                {
                    finalResult = MicroCheckAndDryRunResult.TrueNegative;
                }
                else if (checkResult.Equals(ResManager.GetStrOrId("IDS_EXPORT_POSITIVE")))
                {
                    finalResult = MicroCheckAndDryRunResult.FalseNegative;
                }
                else
                {
                    message = new StringBuilder(ResManager.GetStrOrId("IDS_RULE_STAT_INVALID_MICRO_CONCLUSION"));
                }
            }
            else if (ruleResult.Equals(ResManager.GetStrOrId("IDS_EXPORT_POSITIVE")))
            {
                if (checkResult.Equals(ResManager.GetStrOrId("IDS_EXPORT_POSITIVE")))
                {
                    finalResult = MicroCheckAndDryRunResult.TruePositive;
                }
                else if (checkResult.Equals(ResManager.GetStrOrId("IDS_EXPORT_NEGATIVE")))
                {
                    finalResult = MicroCheckAndDryRunResult.FalsePositive;
                }
                else
                {
                    message = new StringBuilder(ResManager.GetStrOrId("IDS_RULE_STAT_INVALID_MICRO_CONCLUSION"));
                }
            }
            else
            {
                // The reason names the dry-run conclusion when only that conclusion is
                // unrecognized. It names a general invalid conclusion when the microscope
                // conclusion is unrecognized too.
                message = checkResult.Equals(ResManager.GetStrOrId("IDS_EXPORT_POSITIVE")) || checkResult.Equals(ResManager.GetStrOrId("IDS_EXPORT_NEGATIVE"))
                ? new StringBuilder(ResManager.GetStrOrId("IDS_RULE_STAT_INVALID_DEBUG_CONCLUSION")) : new StringBuilder(ResManager.GetStrOrId("IDS_RULE_STAT_INVALID_CONCLUSION"));
            }

            return finalResult;
        }

        /// <summary>
        /// The method to update the Statistic dictionary, including: create a new KeyValue pair or count amount.
        /// </summary>
        /// <param name="dict">The certain dictionary to be updated.</param>
        /// <param name="key">The object need to be counted.</param>
        private void UpdateStatisticDictionary(Dictionary<string, int> dict, string key)
        {
            // Null keys are ignored; an empty string is a valid key.
            if (key == null)
            {
                return;
            }

            try
            {
                // A missing key starts at 1, so dictionaries without pre-filled keys list only the
                // values actually seen.
                if (dict.ContainsKey(key))
                {
                    int resultAmount = dict[key] ;
                    dict[key] = ++resultAmount;
                }
                else
                {
                    dict.Add(key, 1);
                }
            }
            catch (Exception ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                if (ExceptionHelper.IsCritialException(ex))
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// The function to write the counted statistics result to csv file.
        /// </summary>
        public void WriteStatisticResult()
        {
            // Three blank lines separate the combined rows from the statistics.
            dryRunSampleTempFileManager.WriteLine(string.Empty);
            dryRunSampleTempFileManager.WriteLine(string.Empty);
            dryRunSampleTempFileManager.WriteLine(string.Empty);
            // Label and number are joined with a tab, not written through CsvFileWriter.
            dryRunSampleTempFileManager.WriteLine(string.Format("{0}{1}{2}", ResManager.GetStrOrId("IDS_RULE_STAT_TOTAL_MICRO_SAMPLE"), '\t', MicroSampleAmount));
            dryRunSampleTempFileManager.WriteLine(string.Empty);
            dryRunSampleTempFileManager.WriteLine(string.Format("{0}{1}{2}", ResManager.GetStrOrId("IDS_RULE_STAT_PARTICATE_RULE_COUNT"),
                                    '\t', microValidSampleAmount));
            dryRunSampleTempFileManager.WriteLine(string.Empty);
            // Example: 120 counted microscope samples with 5 recorded as invalid give 115
            // participating and 5 not participating.
            int microInvalidSampleAmount = MicroSampleAmount - microValidSampleAmount;
            dryRunSampleTempFileManager.WriteLine(string.Format("{0}{1}{2}", ResManager.GetStrOrId("IDS_RULE_STAT_NOT_PARTICATE_RULE_COUNT"),
                                    '\t', microInvalidSampleAmount));

            // Writes nothing, not even a header, when no sample was invalid.
            WriteInvalidStatisticsInfo();

            dryRunSampleTempFileManager.WriteLine(string.Empty);
            dryRunSampleTempFileManager.WriteLine(ResManager.GetStrOrId("IDS_RULE_STAT_PARTICATE_COMPREHENSIVE_CONCLUSION"));
            string[] sampleResultHeadline = { ResManager.GetStrOrId("IDS_RULE_STAT_RESULT"),
                                              ResManager.GetStrOrId("IDS_TITLE_COUNT"),
                                              ResManager.GetStrOrId("IDS_TITLE_PERCENT")};
            WriteStatisticDictionary(sampleResultHeadline, sampleConclusionDictionary);

            dryRunSampleTempFileManager.WriteLine(string.Empty);
            dryRunSampleTempFileManager.WriteLine(ResManager.GetStrOrId("IDS_RULE_STAT_DEPARTMENT_INFO"));
            string[] departmentResultHeadline = { ResManager.GetStrOrId("IDS_TITLE_DEPARTMENT"),
                                                  ResManager.GetStrOrId("IDS_TITLE_COUNT"),
                                                  ResManager.GetStrOrId("IDS_TITLE_PERCENT") };
            WriteStatisticDictionary(departmentResultHeadline, departmentDictionary);

            dryRunSampleTempFileManager.WriteLine(string.Empty);
            dryRunSampleTempFileManager.WriteLine(ResManager.GetStrOrId("IDS_RULE_STAT_FALSE_POSITIVE_DEPARTMENT_INFO"));
            WriteStatisticDictionary(departmentResultHeadline, falsePositiveDepartmentDictionary);

            dryRunSampleTempFileManager.WriteLine(string.Empty);
            dryRunSampleTempFileManager.WriteLine(ResManager.GetStrOrId("IDS_RULE_STAT_TOTALE_POSITIVE_RATE"));
            string[] rulesResultHeadline = { ResManager.GetStrOrId("IDS_RULE_STAT_REEXAM_RULE"),
                                             ResManager.GetStrOrId("IDS_TITLE_COUNT"),
                                             ResManager.GetStrOrId("IDS_TITLE_PERCENT") };
            WriteStatisticDictionary(rulesResultHeadline, positiveRuleDictionary);

            dryRunSampleTempFileManager.WriteLine(string.Empty);
            dryRunSampleTempFileManager.WriteLine(ResManager.GetStrOrId("IDS_RULE_STAT_SINGLE_POSITIVE_RATE"));
            WriteStatisticDictionary(rulesResultHeadline, falsePositiveRuleDictionary);

            dryRunSampleTempFileManager.WriteLine(string.Empty);
            dryRunSampleTempFileManager.WriteLine(ResManager.GetStrOrId("IDS_RULE_STAT_SINGLE_FALSE_POSITIVE"));
            string[] singleFalsePositiveRuleHead = { ResManager.GetStrOrId("IDS_RULE_STAT_REEXAM_RULE"),
                                                     ResManager.GetStrOrId("IDS_RULE_STAT_SAMPLE_COUNT"),
                                                     ResManager.GetStrOrId("IDS_TITLE_PERCENT") };
            WriteStatisticDictionary(singleFalsePositiveRuleHead, singleRuleFalsePositiveDictionary);

            dryRunSampleTempFileManager.EndWrite();
        }

        /// <summary>
        /// The function to write the invalid statistics result to dryRunSampleTempFileManager.
        /// </summary>
        private void WriteInvalidStatisticsInfo()
        {
            if (invalidStatisticSamples.Count < 1)
            {
                return;
            }

            string[] invalidStatisticsHead = { ResManager.GetStrOrId("IDS_TITLE_SAMPLEID"),
                                               ResManager.GetStrOrId("IDS_RULE_STAT_NOT_PARTICATE_REASON"),
                                               string.Empty
                                             };
            string statisticLineInfo = WriteStatisticHeader(invalidStatisticsHead);
            dryRunSampleTempFileManager.WriteLine(statisticLineInfo);

            foreach (string strPair in invalidStatisticSamples)
            {
                dryRunSampleTempFileManager.WriteLine(WriteInvalidStatisticData(strPair));
            }
        }

        /// <summary>
        /// The method to format the invalid sample statistics string value.
        /// </summary>
        /// <param name="strPair">The statistics string contains date pair string.</param>
        /// <returns>Formated string.</returns>
        private string WriteInvalidStatisticData(string strPair)
        {
            try
            {
                string datarow = string.Empty;
                string[] pairStr = strPair.Split('/');
                using (MemoryStream ms = new MemoryStream())
                {
                    using (StreamWriter sw = new StreamWriter(ms, Encoding.Unicode))
                    {
                        CsvFileWriter.WriteSingleFieldWithoutTrans(sw, string.Empty, false);
                        CsvFileWriter.WriteSingleFieldWithoutTrans(sw, pairStr[0], false);
                        CsvFileWriter.WriteSingleFieldWithoutTrans(sw, pairStr[1], false);
                        sw.Flush();
                        ms.Seek(0, SeekOrigin.Begin);
                        using (StreamReader reader = new StreamReader(ms, Encoding.Unicode))
                        {
                            datarow = reader.ReadToEnd();
                        }
                    }
                }
                return datarow;
            }
            catch (Exception ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                if (ExceptionHelper.IsCritialException(ex))
                {
                    throw;
                }
                return string.Empty;
            }
        }

        /// <summary>
        /// The method to write the statistics result into csv file, seperate each two columns by certain seperator.
        /// </summary>
        /// <param name="dict">The certain dictionary to store the statistics result.</param>
        /// <returns></returns>
        private void WriteStatisticDictionary(string[] statisticHead, Dictionary<string, int> dict)
        {
            string statisticLineInfo = WriteStatisticHeader(statisticHead);
            dryRunSampleTempFileManager.WriteLine(statisticLineInfo);

            // Each percentage is relative to the sum of this dictionary only. Example: TP 30, FP
            // 10, TN 50, FN 10 give FP 10 / 100 = 10.00%. In the rule tables, a sample that
            // triggers several rules adds to several entries. One sample triggering A and B plus
            // one triggering only A give A 2 / 3 = 66.67% and B 33.33%.
            double totalAmount = 0;
            foreach (int value in dict.Values)
            {
                totalAmount = totalAmount + value;
            }

            foreach (KeyValuePair<string, int> result in dict)
            {
                string statisticDataInfo = WriteStatisticData(result, totalAmount);
                dryRunSampleTempFileManager.WriteLine(statisticDataInfo);
            }

            {
                // The total line is always written, even for an empty dictionary.
                string statisticTotalInfo = WriteStatisticTotal(dict, totalAmount);
                dryRunSampleTempFileManager.WriteLine(statisticTotalInfo);
            }
        }

        /// <summary>
        /// The function to write the statistics result head, separate column.
        /// </summary>
        /// <param name="headName">The array of header names.</param>
        ///<returns>The headname statistics string value.</returns>
        private string WriteStatisticHeader(string[] headName)
        {
            try
            {
                string datarow = string.Empty;
                using (MemoryStream ms = new MemoryStream())
                {
                    using (StreamWriter sw = new StreamWriter(ms, Encoding.Unicode))
                    {
                        // The leading empty cell shifts the table one column right of the section
                        // title lines. Data and total rows do the same, so their columns line up.
                        CsvFileWriter.WriteSingleFieldWithoutTrans(sw, string.Empty, false);
                        foreach (string str in headName)
                        {
                            CsvFileWriter.WriteSingleFieldWithoutTrans(sw, str, false);
                        }
                        sw.Flush();
                        ms.Seek(0, SeekOrigin.Begin);
                        using (StreamReader reader = new StreamReader(ms, Encoding.Unicode))
                        {
                            datarow = reader.ReadToEnd();
                        }
                    }
                }
                return datarow;
            }
            catch (Exception ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                if (ExceptionHelper.IsCritialException(ex))
                {
                    throw;
                }
                return string.Empty;
            }
        }

        /// <summary>
        /// The method to format the statistics result.
        /// </summary>
        /// <param name="item">The key-value pair of the "string (object) - int (value) ".</param>
        /// <param name="proportionDen">The denominator of the statistics proportion.</param>
        /// <returns>The string value of the statistics result in csv format.</returns>
        private string WriteStatisticData(KeyValuePair<string, int> item, double proportionDen)
        {
            try
            {
                string datarow = string.Empty;
                using (MemoryStream ms = new MemoryStream())
                {
                    using (StreamWriter sw = new StreamWriter(ms, Encoding.Unicode))
                    {
                        CsvFileWriter.WriteSingleFieldWithoutTrans(sw, string.Empty, false);
                        CsvFileWriter.WriteSingleFieldWithoutTrans(sw, item.Key, false);
                        CsvFileWriter.WriteSingleFieldWithoutTrans(sw, item.Value.ToString(), false);
                        double dataProportion = 0;
                        // Only an empty or all-zero dictionary gets here, and 0.00% is written
                        // instead of dividing by zero.
                        if (proportionDen < 1)
                        {
                            CsvFileWriter.WriteSingleFieldWithoutTrans(sw, string.Format("{0}%", dataProportion.ToString("f2")), false);
                        }
                        else
                        {
                            // 100 * item.Value is computed as an int, then divided by a double, so
                            // the share keeps its fraction.
                            dataProportion = 100 * item.Value / proportionDen;
                            CsvFileWriter.WriteSingleFieldWithoutTrans(sw, string.Format("{0}%", dataProportion.ToString("f2")), false);
                        }
                        
                        sw.Flush();
                        ms.Seek(0, SeekOrigin.Begin);
                        using (StreamReader reader = new StreamReader(ms, Encoding.Unicode))
                        {
                            datarow = reader.ReadToEnd();
                        }
                    }
                }
                return datarow;
            }
            catch (Exception ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                if (ExceptionHelper.IsCritialException(ex))
                {
                    throw;
                }
                return string.Empty;
            }
        }

        /// <summary>
        /// The function to write the statistics result total, separate column.
        /// </summary>
        /// <param name="dict">The statistics dictionary to format.</param>
        /// <param name="proportionDen">Denominator of calculating statistic proportion.</param>
        /// <returns></returns>
        private string WriteStatisticTotal(Dictionary<string, int> dict, double proportionDen)
        {
            try
            {
                string datarow = string.Empty;
                using (MemoryStream ms = new MemoryStream())
                {
                    using (StreamWriter sw = new StreamWriter(ms, Encoding.Unicode))
                    {
                        CsvFileWriter.WriteSingleFieldWithoutTrans(sw, string.Empty, false);
                        CsvFileWriter.WriteSingleFieldWithoutTrans(sw, ResManager.GetStrOrId("IDS_WBC_TOTAL_COUNT"), false);

                        double dataProportion = 0;
                        if (proportionDen > 0)
                        {
                            // Sums the unrounded shares, so the total shows 100.00% whenever any
                            // count is above 0, even if the rounded lines add to 99.99 or 100.01.
                            // An empty table shows 0.00%.
                            dataProportion += dict.Values.Sum(value => 100 * value / proportionDen);
                        }
                        // A double holding a whole number prints without decimals, for example
                        // 100.
                        CsvFileWriter.WriteSingleFieldWithoutTrans(sw, proportionDen.ToString(), false);

                        CsvFileWriter.WriteSingleFieldWithoutTrans(sw, string.Format("{0}%", dataProportion.ToString("f2")), false);
                        sw.Flush();
                        ms.Seek(0, SeekOrigin.Begin);
                        using (StreamReader reader = new StreamReader(ms, Encoding.Unicode))
                        {
                            datarow = reader.ReadToEnd();
                        }
                    }
                }
                return datarow;
            }
            catch (Exception ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                if (ExceptionHelper.IsCritialException(ex))
                {
                    throw;
                }
                return string.Empty;
            }
        }
        #endregion
    }
}
