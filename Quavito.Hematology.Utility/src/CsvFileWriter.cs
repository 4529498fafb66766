using System;
using System.IO;
using Quavito.Hematology.Logger;

namespace Quavito.Hematology.Utility
{
    /// <summary>
    /// Represents csv file writer used to serialize csv file data.
    /// </summary>
    public sealed class CsvFileWriter : Object
    {
        /// <summary>
        /// The CSV split for field.
        /// </summary>
        private const string Split = "\t";

        /// <summary>
        /// Static helpers only. Fields are separated by tabs and wrapped in double quotes, with any
        /// embedded quote doubled.
        /// </summary>
        private CsvFileWriter() { }

        /// <summary>
        /// Writes the line END.
        /// </summary>
        /// <param name="writer">The writer.</param>
        public static void WriteLineEnd(StreamWriter writer)
        {
            if (writer == null)
            {
                throw new ArgumentNullException("writer");
            }
            writer.Write(Environment.NewLine);
        }
        /// <summary>
        /// Writes the single end field.
        /// </summary>
        /// <param name="writer">The writer.</param>
        /// <param name="text">The text.</param>
        public static void WriteSingleEndField(StreamWriter writer, string text)
        {
            if (writer == null)
            {
                throw new ArgumentNullException("writer");
            }
            if (text == null)
            {
                throw new ArgumentNullException("text");
            }
            WriteSingleFieldWithTrans(writer, text);
            // Ends the row after this field instead of writing a separator.
            writer.Write(Environment.NewLine);
        }

        /// <summary>
        /// Writes the single field content.
        /// </summary>
        /// <param name="writer">The writer.</param>
        /// <param name="text">The text.</param>
        public static void WriteSingleFieldContent(StreamWriter writer, string text)
        {
            if (writer == null)
            {
                throw new ArgumentNullException("writer");
            }

            if (text == null)
            {
                throw new ArgumentNullException("text");
            }
            WriteSingleFieldWithTrans(writer, text);
        }

        /// <summary>
        /// Writes the single field.
        /// </summary>
        /// <param name="writer">The writer.</param>
        /// <param name="text">The text.</param>
        public static void WriteSingleField(StreamWriter writer, string text)
        {
            if (writer == null)
            {
                throw new ArgumentNullException("writer");
            }
            if (text == null)
            {
                throw new ArgumentNullException("text");
            }
            WriteSingleFieldWithTrans(writer, text);
            writer.Write(Split);
        }

        /// <summary>
        /// Writes the single field.
        /// </summary>
        /// <param name="writer">The writer.</param>
        /// <param name="text">The text.</param>
        /// <param name="isRowEnd">if set to <c>true</c> [is row end].</param>
        public static void WriteSingleField(StreamWriter writer, string text, bool isRowEnd)
        {
            // When isRowEnd is true, the separator is left out so the caller can end the row with
            // WriteLineEnd.
            if (writer == null)
            {
                throw new ArgumentNullException("writer");
            }
            if (text == null)
            {
                throw new ArgumentNullException("text");
            }
            WriteSingleFieldWithTrans(writer, text);
            if (!isRowEnd)
            {
                writer.Write(Split);
            }
        }


        /// <summary>
        /// Writes the single field without trans.
        /// </summary>
        /// <param name="writer">The writer.</param>
        /// <param name="text">The text.</param>
        /// <param name="isRowEnd">if set to <c>true</c> [is row end].</param>
        public static void WriteSingleFieldWithoutTrans(StreamWriter writer, string text, bool isRowEnd)
        {
            if (writer == null)
            {
                throw new ArgumentNullException("writer");
            }
            if (text == null)
            {
                throw new ArgumentNullException("text");
            }
            WriteSingleFieldWithoutTrans(writer, text);
            if (!isRowEnd)
            {
                writer.Write(Split);
            }
        }

        /// <summary>
        /// Tries the write CSV file.
        /// </summary>
        /// <param name="writer">The writer.</param>
        /// <param name="data">The data.</param>
        /// <returns></returns>
        public static bool TryWriteCsvFile(StreamWriter writer, CsvFileData data)
        {
            if (writer == null)
            {
                throw new ArgumentNullException("writer");
            }
            if (data == null)
            {
                throw new ArgumentNullException("data");
            }
            // Failures from a disposed or failing stream are logged and turned into a false
            // return, while other exception types still propagate. Empty data writes nothing and
            // still returns true.
            try
            {
                // Dimension scans every cell, so it is read once here rather than on each loop
                // test. Cells that were never set read as empty and are written as a pair of
                // quotes.
                var region = data.Dimension;
                for (int y = 0; y < region.Height; ++y)
                {
                    for (int x = 0; x < region.Width; ++x)
                    {
                        bool isLastColumn = (x >= region.Width - 1);
                        WriteSingleFieldWithTrans(writer, data[x, y]);
                        if (!isLastColumn)
                        {
                            writer.Write(Split);
                        }
                        else
                        {
                            // Every row, including the last one, ends with a newline.
                            writer.Write(Environment.NewLine);
                        }
                    }
                }
                // The flush sits inside the try, so a failing flush is also reported as false.
                writer.Flush();
                return true;
            }
            catch (ObjectDisposedException err)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(err);
            }
            catch (NotSupportedException err)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(err);
            }
            catch (IOException err)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(err);
            }
            return false;
        }

        /// <summary>
        /// Trans to CSV STR.
        /// </summary>
        /// <param name="str">The STR.</param>
        /// <returns></returns>
        public static string TransToCsvStr(string str)
        {
            // Returns the quoted form without writing it. For example, a"b becomes "a""b", and
            // null or empty text becomes a pair of quotes.
            if (string.IsNullOrEmpty(str))
            {
                return "\"\"";
            }
            str = str.Replace("\"", "\"\"");
            return "\"" + str + "\"";
        }

        /// <summary>
        /// Write field
        /// </summary>
        /// <param name="writer">The csv file writer.</param>
        /// <param name="str">Data source.</param>
        private static void WriteSingleFieldWithTrans(StreamWriter writer, string str)
        {
            // Non-empty text is written as a quote, a tab, the text with its quotes doubled, and a
            // closing quote. The tab is inside the quotes, so it belongs to the field content.
            if (string.IsNullOrEmpty(str))
            {
                writer.Write("\"\"");
                return;
            }
            writer.Write("\"" + Split);
            str = str.Replace("\"", "\"\"");
            writer.Write(str);
            writer.Write("\"");
        }

        private static void WriteSingleFieldWithoutTrans(StreamWriter writer, string str)
        {
            if (string.IsNullOrEmpty(str))
            {
                writer.Write("\"\"");
                return;
            }
            // Same quoting without the leading tab: a"b becomes "a""b".
            writer.Write("\"");
            str = str.Replace("\"", "\"\"");
            writer.Write(str);
            writer.Write("\"");
        }
    }
}
