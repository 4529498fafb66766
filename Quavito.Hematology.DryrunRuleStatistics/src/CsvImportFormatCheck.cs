/*
 * Checks that a chosen CSV file has the expected column headers before statistics run.
 * CsvFileFormatCheck skips the first line, reads the second logical line and splits it. It then
 * hands the fields to IsCsvCheckPass together with the required header list for the CSV type,
 * micro-check or dry run. On failure, a localized message is left in the out parameter.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Quavito.Hematology.Logger;
using Quavito.Hematology.Utility;

namespace Quavito.Hematology.DryrunRuleStatistics
{
    public class CsvImportFormatCheck
    {
        /// <summary>
        /// Header names come from ResManager when the class is first initialized and are not read
        /// again afterwards.
        /// </summary>
        private static List<string> MicroCheckHeadersInfo =
            new List<string>
            {
                ResManager.GetStrOrId("IDS_TITLE_SAMPLEID"),
                ResManager.GetStrOrId("IDS_RULE_TEMPLATE_MICRO_CONCLUSION")
            };

        /// <summary>
        /// Dry-run files need three headers; every CsvType other than MicroCheck is checked against
        /// this list.
        /// </summary>
        private static List<string> DryRunHeadersInfo =
            new List<string>
            {
                ResManager.GetStrOrId("IDS_TITLE_SAMPLEID"),
                ResManager.GetStrOrId("IDS_EXPORT_SAMPLE_CONCLUSION"),
                ResManager.GetStrOrId("IDS_TITLE_DEPARTMENT")
            };
        public static bool CsvFileFormatCheck(string filePath, CsvType csvType, out string message)
        {
            if (string.IsNullOrEmpty(filePath))
            {
                message = string.Format(ResManager.GetStrOrId("IDS_FILE_NOT_EXIST"), ResManager.GetStrOrId("IDS_TEXT_CHOOSE_FILE_PATH"));
                return false;
            }
            try
            {
                // A null stream from GetStreamFromFile makes the StreamReader constructor throw,
                // which the catch below turns into the read-error message.
                using (var stream = CsvFileOperateHelper.GetStreamFromFile(filePath))
                {
                    using (var sr = new StreamReader(stream, Encoding.Default))
                    {
                        //忽略非文件头数据
                        CsvFileOperateHelper.ReadCompletedLine(sr);
                        //测试导出的数据中，第二行是导出数据的信息行
                        //测试导出的数据中微镜检的文件头占两行
                        var dataLine = CsvFileOperateHelper.ReadCompletedLine(sr);
                        // This also covers a file with fewer than two lines, since
                        // ReadCompletedLine returns an empty string at end of stream.
                        if (string.IsNullOrEmpty(dataLine))
                        {
                            message = string.Format(ResManager.GetStrOrId("IDS_RULE_STAT_FORMAT_ERROR"));
                            return false;
                        }
                        var dataList = CsvFileOperateHelper.SplitCsvData(dataLine);  //切割csv文件中的数据存储到List<string>中
                        return (csvType == CsvType.MicroCheck) ? IsCsvCheckPass(MicroCheckHeadersInfo, dataList, out message) : IsCsvCheckPass(DryRunHeadersInfo, dataList, out message);
                    }
                }
            }
            catch (Exception e)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(e);
                message = ResManager.GetStrOrId("IDS_QC_FILE_READ_ERROR");
                if (Utility.ExceptionHelper.IsCritialException(e))
                {
                    throw;
                }
            }
            // Reached only after a non-critical exception, with message already set to the read
            // error.
            return false;
        }

        private static bool IsCsvCheckPass(List<string> modelInfo, List<string> SecondLineList, out string message)
        {
            message = string.Empty;
            // A line with fewer fields than required headers fails at once, without any search.
            if (SecondLineList == null || SecondLineList.Count < modelInfo.Count)
            {
                message = string.Format(ResManager.GetStrOrId("IDS_RULE_STAT_FORMAT_ERROR"));
                return false;
            }
            // Fields are trimmed before comparing. Each required header must equal one field
            // exactly, case included, in any column order, and extra columns are allowed. The
            // message names the first missing header.
            List<string> newSecondLineList = SecondLineList.Where(str => null != str).Select(str => str.Trim()).ToList();
            //CSVs come from export, verification based on key words included in their headers
            foreach (var str in modelInfo)
            {
                int index = newSecondLineList.IndexOf(str);
                if (index < 0)
                {
                    message = string.Format(ResManager.GetStrOrId("IDS_RULE_TEMPLATE_FORMAT_ERROR"),str);
                    return false;
                }
            }
            return true;
        }
    }
}
