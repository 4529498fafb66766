/*
 * Writes tab-separated or custom-delimited text to a StreamWriter supplied by the caller. Every
 * field is wrapped in double quotes, and any embedded quotes are doubled. When isCuring is set, a
 * tab is written inside the opening quote of each non-empty field. Callers can build rows field by
 * field with the WriteSingle* methods and WriteLineEnd, or pass a whole DataTable to
 * TryWriteCsvFile, which writes a header row of column names followed by each data row. All field
 * output goes through WriteSingleFieldWithTrans. That helper logs stream exceptions and stores
 * them in LastErrorMsg instead of rethrowing them. Only TryWriteCsvFile flushes the writer.
 */
using System;
using System.IO;
using System.Data;
using Quavito.Hematology.Logger;

namespace Quavito.Hematology.Utility
{
    /// <summary>
    /// 用于生成CSV格式数据表的類
    /// </summary>
    public sealed class CsvFileOperator
    {
        /// <summary>
        /// 構造函数
        /// </summary>
        /// <param name="srcWriter">寫入流</param>
        /// <param name="srcSplit">列分隔符,默认为"\t"</param>
        /// <param name="isCuring">指示数据是否需要减少科学计数的影响</param>
        public CsvFileOperator(StreamWriter srcWriter, string srcSplit, bool isCuring)
        {
            if (srcWriter == null) { throw new ArgumentNullException("srcWriter"); }
            if (string.IsNullOrEmpty(srcSplit)) { throw new ArgumentNullException("srcSplit"); }
            writer = srcWriter;
            split = srcSplit;
            // With isCuring, the field 12 is written as quote, tab, 12, quote; without it, as
            // quote, 12, quote. An empty field never gets the prefix.
            prefix = isCuring ? "\t" : string.Empty;
        }

        /// <summary>
        /// 構造函数
        /// </summary>
        /// <param name="srcWriter">寫入流</param>
        /// <param name="isCuring">指示数据是否需要减少科学计数的影响</param>
        public CsvFileOperator(StreamWriter srcWriter, bool isCuring)
            : this(srcWriter, "\t", isCuring) { }

        /// <summary>
        /// 获取最近的寫入异常
        /// </summary>
        public string LastErrorMsg
        {
            // Holds the message of the most recent caught stream exception and is never reset, so
            // a message can remain from an earlier call.
            get { return lastErrorMsg; }
        }

        /// <summary>
        /// 写入单列文件（末尾不写列分隔符）
        /// </summary>
        public void WriteSingleFieldContent(string text)
        {
            // Writes no separator and no newline. Unlike WriteSingleField, it has no null check:
            // null is written as an empty quoted pair.
            WriteSingleFieldWithTrans(text);
        }

        /// <summary>
        /// 写入单列单元内容
        /// </summary>
        /// <param name="text">内容</param>
        public void WriteSingleField(string text)
        {
            // Treats the field as not the last in its row, so a separator follows it.
            WriteSingleField(text, false);
        }

        /// <summary>
        /// 写入单列单元内容
        /// </summary>
        /// <param name="text">内容</param>
        /// <param name="isRowEnd">指示是否是一行的末尾</param>
        public void WriteSingleField(string text, bool isRowEnd)
        {
			// Null throws here, while an empty string is accepted and written as an empty quoted
			// pair.
			if (text == null) { throw new ArgumentNullException("text"); }
			WriteSingleFieldWithTrans(text);
			// With isRowEnd true, neither a separator nor a newline is written, so the caller must
			// still call WriteLineEnd to end the row.
			if (!isRowEnd) 
			{
				writer.Write(split);
			} 
        }

        /// <summary>
        /// 写入一行的末列单元内容
        /// </summary>
        /// <param name="text">内容</param>
        public void WriteSingleEndField(string text)
        {
            // No null check; null is written as an empty quoted pair, then the row is ended with
            // Environment.NewLine.
            WriteSingleFieldWithTrans(text);
            writer.Write(Environment.NewLine);
        }

        /// <summary>
        /// 写入行尾标记
        /// </summary>
        public void WriteLineEnd()
        {
            writer.Write(Environment.NewLine);
        }

        /// <summary>
        /// 執行寫文件
        /// </summary>
        /// <param name="table">數據表</param>
        /// <returns>成功时返回true,否則返回false</returns>
        public bool TryWriteCsvFile(DataTable table)
        {
            // With zero columns nothing is written except the flush, and true is returned.
            if (table == null) { throw new ArgumentNullException("table"); }
            int colCount = table.Columns.Count;
            int rowCount = table.Rows.Count;
            int i = 0;
            int j = 0;
            bool rowEnd = false;

            try
            {
                for (j = 0; j < colCount; j++)
                {
                    // The last column gets a newline instead of a separator. With three columns
                    // the header is A, tab, B, tab, C, newline, each name quoted.
                    rowEnd = j == colCount - 1;
                    this.WriteSingleFieldWithTrans(table.Columns[j].ColumnName);
                    writer.Write(rowEnd ? Environment.NewLine : split);
                }

                for (i = 0; i < rowCount; i++)
                {
                    for (j = 0; j < colCount; j++)
                    {
                        rowEnd = j == colCount - 1;
                        // DBNull cells convert to an empty string through ToString and are written
                        // as an empty quoted pair.
                        this.WriteSingleFieldWithTrans(table.Rows[i][j].ToString());
                        writer.Write(rowEnd ? Environment.NewLine : split);
                    }
                }
                writer.Flush();
                // Field writes catch their own exceptions inside WriteSingleFieldWithTrans, so the
                // handlers below see only exceptions from separator, newline and Flush writes.
                // Check LastErrorMsg as well as the return value.
                return true;
            }
            catch (ObjectDisposedException e)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(e);
                lastErrorMsg = e.Message;
                return false;
            }
            catch (NotSupportedException e)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(e);
                lastErrorMsg = e.Message;
                return false;
            }
            catch (IOException e)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(e);
                lastErrorMsg = e.Message;
                return false;
            }
        }

        // 写入一个字段，并根据需要进行数据转换
        private void WriteSingleFieldWithTrans(string str)
        {
            try
            {
                // Null and empty are written the same way, and without the isCuring prefix.
                if (string.IsNullOrEmpty(str))
                {
                    writer.Write("\"\"");
                    return;
                }
                writer.Write("\"");
                writer.Write(this.prefix);
                // Quotes are doubled: a"b becomes "a""b", with the prefix between the first quote
                // and a when curing.
                str = str.Replace("\"", "\"\"");
                writer.Write(str);
                writer.Write("\"");
                return;
            }
            catch (ObjectDisposedException e)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(e);
                lastErrorMsg = e.Message;
            }
            catch (NotSupportedException e)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(e);
                lastErrorMsg = e.Message;
            }
            catch (IOException e)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(e);
                lastErrorMsg = e.Message;
            }
        }

        /// <summary>
        /// Not owned here: the writer is never closed or disposed by this class.
        /// </summary>
        StreamWriter writer;
        string split = "\t";
        /// <summary>
        /// These initial values are always replaced by the constructor.
        /// </summary>
        string prefix = "\t";
        string lastErrorMsg = string.Empty;
    }
}
