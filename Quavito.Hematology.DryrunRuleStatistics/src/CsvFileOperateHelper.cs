/*
 * Reads CSV text into DataTables and writes a DataTable back out as CSV. ReadCompletedLine joins
 * physical lines until the double quotes balance. SplitCsvData then cuts the joined line into
 * fields on either a tab or a comma, and CreateDataTableByCsv appends those fields as one row,
 * adding string columns as needed. CsvToDatatable runs that chain over a whole file, while
 * FilterDryRunCsvToDt runs it for a single line of an open reader and keeps the row only when its
 * sample ID appears in a second table. The methods that catch exceptions log them and return false
 * or null, rethrowing only those ExceptionHelper marks critical.
 */
using System;
using System.Data;
using System.IO;
using System.Text;
using System.Collections.Generic;
using Quavito.Hematology.Logger;
using Quavito.Hematology.Utility;

namespace Quavito.Hematology.DryrunRuleStatistics
{
    /// <summary>
    ///文件功能:Csv文件的读写帮助类
    ///适用平台:Windows7
    /// </summary>
    public class CsvFileOperateHelper
    {
        /// <summary>
        /// 将csv文件中的数据加载到DataTable中
        /// </summary>
        /// <param name="fileName">csv文件路径</param>
        /// <param name="csvTable">要存储到的DataTable</param>
        /// <returns></returns>
        public static bool CsvToDatatable(string fileName, out DataTable csvTable)
        {
            // Returns false with a null table before opening anything when the path is empty or
            // the file is missing.
            if (string.IsNullOrEmpty(fileName) || !File.Exists(fileName))
            {
                csvTable = null;
                return false;
            }
            try
            {
                using (var stream = GetStreamFromFile(fileName)) //以流的方式读该取文件
                {
                    using (var sr = new StreamReader(stream, Encoding.Default))
                    {
                        // The table starts with no columns; CreateDataTableByCsv adds them as
                        // wider lines arrive, so rows read earlier keep DBNull in columns added
                        // later.
                        csvTable = new DataTable();
                        while (!sr.EndOfStream)
                        {
                            var dataLine = ReadCompletedLine(sr);  //csv文件一行数据（考虑一行的数据存在换行）
                            // A blank line still yields a row with every cell DBNull, so blank
                            // lines keep their place in the table. If ReadCompletedLine fails it
                            // returns null, which is not empty, so the null goes on to
                            // SplitCsvData and then CreateDataTableByCsv, which returns false for
                            // it.
                            if (dataLine == string.Empty)
                            {
                                csvTable.Rows.Add(csvTable.NewRow());
                            }
                            else
                            {
                                var dataList = SplitCsvData(dataLine); //切割csv文件中的数据：这里的分割符可能为、，_,等等;切割后的数据存储到List<string>中，但是存储数据的总数不一定相同,两个相反的双引号""是表示一个双引号(转义)，两个相连的逗号或者两个相连的\t 表示为空
                                var result = CreateDataTableByCsv(dataList, csvTable); //一个dataline创建为一个DataTable Row
                                if (!result)
                                {
                                    // Leaving here returns false, but csvTable still holds the
                                    // rows already added.
                                    return false;
                                }
                            }
                        }
                    }
                }
                return true;
            }
            catch (Exception e)
            {
                // Only exceptions that ExceptionHelper flags as critical escape; the rest give a
                // null table and false.
                GenericLogger<ExceptionLogger>.RecordInfo(e);
                if (Utility.ExceptionHelper.IsCritialException(e))
                {
                    throw;
                }
                csvTable = null;
                return false;
            }
        }

        /// <summary>
        /// 根据微镜检的SampleID，从dry run csv文件中筛选相应的数据，避免将所有的数据都读进到datatable中，以便节省内存
        /// ReadLine一次读取一行文件的内容
        /// 分割沟通：这是数据分割;之前csv文件中的数据是以"，"分割的，新的是dry run csv是以制表符“\t”分割
        /// </summary>
        /// <param name="csvTable"></param>
        /// <param name="microCheckTable"></param>
        /// <param name="dryRunSampleIdIndex"></param>
        /// <param name="microCheckSampleIdIndex"></param>
        /// <returns></returns>
        public static bool FilterDryRunCsvToDt(StreamReader readerImport, DataTable csvTable, DataTable microCheckTable,int dryRunSampleIdIndex ,int microCheckSampleIdIndex)
        {
            // Consumes exactly one logical line from readerImport per call, so the caller loops
            // until end of stream. Only a null micro-check table, a negative dry-run index or a
            // failed row append return false; skipped lines still return true.
            if (microCheckTable == null || dryRunSampleIdIndex < 0)
            {
                return false;
            }
            var dataLine = ReadCompletedLine(readerImport);
            // At end of stream ReadCompletedLine returns an empty string, and for a null reader it
            // returns null; both count as a skipped line.
            if (string.IsNullOrEmpty(dataLine)) //防止读到空行
            {
                return true;
            }
            var dataList = SplitCsvData(dataLine);
            // A line too short to hold the sample ID column, e.g. 3 fields with index 3, is
            // skipped rather than failing.
            if (dataList.Count <= dryRunSampleIdIndex)
            {
                return true;
            }
            // The ID is trimmed here and the micro-check cells are trimmed in the lookup, so
            // padding on either side does not block a match.
            if (IsSampleIdExistsInMicroDt(dataList[dryRunSampleIdIndex].Trim(), microCheckTable, microCheckSampleIdIndex))
            { 
                var result = CreateDataTableByCsv(dataList, csvTable);  //一个dataline创建为一个DataTable Row
                if (!result)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// 判断当前sampleid是否存在微镜数据表中，存在即返回true
        /// 微镜数中存放的sampleid放在第二行（微镜查询解决页面最后生成的csv文件），即rowIndex = 1
        /// </summary>
        /// <param name="sampleId"></param>
        /// <param name="microCheckTable"></param>
        /// <returns></returns>
        private static bool IsSampleIdExistsInMicroDt(object sampleId, DataTable microCheckTable, int sampleIdIndex)
        {
            //first 2 lines of micro datatable should denote csv file header
            for (int i = microCheckTable.Rows.Count, rowIndex = 2; rowIndex < i; rowIndex++)
            {
                // Linear scan over the data rows from index 2, so each dry-run line costs one pass
                // over the micro-check table. sampleIdIndex must be a valid column. Equals takes
                // the object argument, so a match needs sampleId to be a string with the same
                // characters, compared ordinally and case-sensitively.
                string strSampleId = microCheckTable.Rows[rowIndex][sampleIdIndex].ToString().Trim();
                if (strSampleId.Equals(sampleId))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 一行csv文件数据创建为一个DataTable Row 
        /// </summary>
        /// <param name="dataLine"></param>
        /// <param name="dt"></param>
        /// <returns></returns>
        public static bool CreateDataTableByCsv(List<string> dataList, DataTable dt)
        {
            // A null list, which SplitCsvData returns for an empty line, is rejected here as
            // false.
            if (dataList == null || dt == null)
            {
                return false;
            }
            try
            {
                // Missing columns are added as strings named by their 1-based position: an empty
                // table given 3 fields gets columns "1", "2" and "3", and a later 5-field line
                // adds "4" and "5".
                if (dataList.Count > dt.Columns.Count)
                {
                    for (int i = dt.Columns.Count + 1; i < dataList.Count + 1; i++)
                    {
                        dt.Columns.Add(new DataColumn(Convert.ToString(i), typeof(string)));
                    }
                }
                DataRow dr = dt.NewRow();
                // Lines with fewer fields than columns leave the trailing cells DBNull.
                for (int i = 0; i < dataList.Count; i++)
                {
                    dr[i] = dataList[i];
                }
                dt.Rows.Add(dr);
            }
            catch (Exception e)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(e);
                if (Utility.ExceptionHelper.IsCritialException(e))
                {
                    throw;
                }
                return false;
            }
            return true;
        }

        /// <summary>
        /// 切割csv文件中的数据：这里的分割符可能为、，_,等等
        /// 切割后的数据存储到List<string>中，但是存储数据的总数不一定相同,两个相反的双引号""是表示一个双引号(转义);两个相连的逗号或者两个相连的\t 表示为空
        /// </summary>
        /// <param name="csvData"></param>
        /// <returns></returns>

        #region 以下方法拆分csv文件，并把每行数据放到List<string>中
        public static List<string> SplitCsvData(string csvData)
        {
            // Null or empty input returns null rather than an empty list.
            if (string.IsNullOrEmpty(csvData))
            {
                return null;
            }
            int startIndex = 0;
            List<string> orgList = new List<string>();
            int endIndex = csvData.Length;
            while (startIndex < endIndex)
            {
                // A field that starts with a double quote is read as quoted: it runs to the first
                // quote not followed by another quote, and each doubled quote inside becomes one.
                // Example: "a""b",c gives a"b and c.
                if (csvData[startIndex] == '"')  //先判断数据是否存在转义的情况
                {
                    startIndex++;  //先把起始的双引号过滤掉
                    int tmpIndex = startIndex;
                    while (startIndex < endIndex)
                    {
                        if (csvData[startIndex] == '"')
                        {
                            startIndex++;
                            if (startIndex < endIndex && csvData[startIndex] == '"')
                            {
                                startIndex++; //多遍历一位
                                continue;
                            }
                            else
                            {
                                // Steps back so startIndex sits on the closing quote, which the
                                // substring below excludes. Without a closing quote the scan stops
                                // at the end and the field takes the rest of the line.
                                startIndex--;  //退一位找到双引号结束位置
                                break;
                            }
                        }
                        else
                        {
                            startIndex++;
                            continue;
                        }
                    }
                    if (startIndex == tmpIndex) //两个双引号中间的内容为空字符
                    {
                        orgList.Add(string.Empty);
                    }
                    else
                    {
                        string tempString = csvData.Substring(tmpIndex, startIndex - tmpIndex);
                        tempString = tempString.Replace("\"\"", "\"");
                        orgList.Add(tempString);
                    }
                    // Anything between the closing quote and the next separator is dropped, e.g.
                    // "ab"x,c gives ab and c.
                    while (startIndex < endIndex && CsvSplitCharSet.DryrunCsvSplit != csvData[startIndex] && CsvSplitCharSet.MicroCheckCsvSplit != csvData[startIndex])
                    {
                        startIndex++;   //跳过结束双引号及其后到分隔符之间的内容
                    }
                    if (startIndex < endIndex)
                    {
                        startIndex++;   //跳过分隔符
                    }
                    continue;
                }
                else   //不存在转义符号时   
                {
                    int tmpIndex = startIndex;
                    // Either separator ends a field, whichever file the line came from, so a comma
                    // inside an unquoted field of a tab-separated line splits that field.
                    while ((startIndex < endIndex) && (CsvSplitCharSet.DryrunCsvSplit != csvData[startIndex]) && (CsvSplitCharSet.MicroCheckCsvSplit != csvData[startIndex]))
                    {
                        startIndex++;
                        continue;
                    }
                    // Two adjacent separators, or a separator at the start, give an empty field. A
                    // separator at the very end gives none: a,,b yields a, empty, b, but a, yields
                    // only a.
                    if (startIndex == tmpIndex) //两个逗号之间的内容为空
                    {
                        orgList.Add(string.Empty);
                        startIndex = startIndex + 1;   //直接跳过下一个分隔符
                        continue;
                    }
                    else
                    {
                        orgList.Add(csvData.Substring(tmpIndex, startIndex - tmpIndex));
                        if (startIndex < endIndex && (CsvSplitCharSet.DryrunCsvSplit == csvData[startIndex] || CsvSplitCharSet.MicroCheckCsvSplit == csvData[startIndex]))
                        {
                            startIndex++;   //直接跳过下一个分隔符
                        }
                        continue;
                    }
                }
            }
            return orgList;
        }
        #endregion

        /// <summary>
        /// DataTable转换为csv文件并存储到路径path中
        /// </summary>
        /// <param name="dt"></param>
        /// <param name="CsvStorePath"></param>
        public static bool DatatableToCsv(DataTable dt, string CsvStorePath)
        {
            if (dt == null || string.IsNullOrEmpty(CsvStorePath))
            {
                return false;
            }
            bool isSuccess = false;
            try
            {
                // FileMode.Create overwrites any existing file at the path.
                using (var stream = new FileStream(CsvStorePath, FileMode.Create, FileAccess.Write, FileShare.Write))
                {
                    // Encoding.Unicode writes UTF-16 with a byte order mark; the readers here pass
                    // Encoding.Default, but the StreamReader constructor they use still detects
                    // such a mark.
                    using (var sw = new StreamWriter(stream, Encoding.Unicode))
                    {
                        foreach (DataRow dr in dt.Rows) //遍历Row，注意一行一行的写入数据是以行为纪录的
                        {
                            var rowValues = dr.ItemArray;
                            foreach (object value in rowValues)  //遍历每一列，行内的数据是以列为单位记录的；没有在一个遍历中写入一行，因为空的行代表新的行，不方便存储和编辑
                            {
                                // DBNull cells become empty strings through ToString.
                                CsvFileWriter.WriteSingleFieldWithoutTrans(sw, value.ToString(), false);
                            }
                            sw.Write(Environment.NewLine);  //一行一行的写入数据
                        }
                    }
                }
                // Set only after both writers are disposed, so a failure while flushing also
                // leaves the result false.
                isSuccess = true;
            }
            catch (Exception e)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(e);
                if (Utility.ExceptionHelper.IsCritialException(e))
                {
                    throw;
                }
            }
            return isSuccess;
        }

        /// <summary>
        /// 读取文件流
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns></returns>
        public static Stream GetStreamFromFile(string fileName)
        {
            // Returns null when the file is missing or opening fails with a non-critical
            // exception, so callers must cope with a null stream. FileShare.Read lets other
            // readers open the file at the same time, but not writers.
            Stream stream = null;
            try
            {
                if (File.Exists(fileName))
                {
                    stream = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.Read);
                    return stream;
                }
            }
            catch (Exception e)
            {
                GenericLogger<ExceptionLogger>.RecordInfo("FileIOHelper.StreamFromFile:fail,reason is {0}", e);
                if (Utility.ExceptionHelper.IsCritialException(e))
                {
                    throw;
                }
                if (null != stream)
                {
                    stream.Close();   //以免占用而导致删除失败
                }
            }
            return null;
        }
        /// <summary>
        /// Returns one logical CSV line: while the text read so far has an odd number of double
        /// quotes, a quoted field is still open, so the next physical line is appended after a
        /// CRLF. Example: 1,"a and b",2 join into 1,"a\r\nb",2. Returns an empty string at end of
        /// stream, and null for a null reader or after a non-critical read error.
        /// </summary>
        public static string ReadCompletedLine(StreamReader sr)
        {
            if (sr == null)
            {
                return null;
            }
            StringBuilder readLineString = new StringBuilder();
            try
            {
                readLineString.Append(sr.ReadLine());
                // An unclosed quote on the last line ends the loop at end of stream with the text
                // read so far.
                while (IsExistsCrlf(readLineString) && !sr.EndOfStream)
                {
                    readLineString.Append("\r\n");
                    readLineString.Append(sr.ReadLine());
                }
            }
            catch (Exception e)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(e);
                if (Utility.ExceptionHelper.IsCritialException(e))
                {
                    throw;
                }
                return null;
            }
            return readLineString.ToString();
        }
        /// <summary>
        /// Counts every double quote in the buffer; a doubled escape quote adds two and keeps the
        /// parity, so only an unpaired quote makes the count odd and returns true.
        /// </summary>
        private static bool IsExistsCrlf(StringBuilder readLineString)
        {
            if (null == readLineString || readLineString.Length <= 0)
                return false;
            int i = 0;
            int count = 0;
            for (; i < readLineString.Length; i++)
            {
                if (readLineString[i] == '"')
                    count++;
            }
            if (count % 2 != 0)  // “”出现配对的次数
                return true;
            else
                return false;
        }

    }
}
