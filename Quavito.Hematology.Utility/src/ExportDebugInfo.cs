/*
 * Collects diagnostic material into a folder chosen by SetSaveDir: an Msinfo32 system report, a
 * text dump of the Application, Security and System event logs, single files, whole folders and
 * two runtime debugging libraries. Every target path is built from the shared static savePath, so
 * SetSaveDir must be called first. The report and the event dump are zipped through the shared
 * ZipCompression instance, and each raw file is deleted only after compression succeeds. The two
 * Record methods reset LastErrorMsg, catch five I/O-related exception types, log them and append a
 * localized status line to the shared Results buffer through AddResultsMsg.
 */
using System;
using System.IO;
using System.Text;
using System.Security.Permissions;
using System.Runtime.InteropServices;
using Quavito.Hematology.Logger;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;

namespace Quavito.Hematology.Utility
{
    /// <summary>
    /// 提供导出LOG、系统配置等功能
    /// </summary>
    public sealed class ExportDebugInfo
    {
        /// <summary>
        /// Private, so the class is used only through its static members.
        /// </summary>
        private ExportDebugInfo()
        {
        }

        /// <summary>
        /// 获得上次导出错误的原因
        /// </summary>
        public static string LastErrorMsg { get; private set; }

        /// <summary>
        /// 获取导出log、sys等信息的结果，  如果没有生成项，则为空字符串
        /// </summary>
        public static StringBuilder Results
        {
            get
            {
                return results;
            }
        }

        /// <summary>
        /// One compressor shared by every export method that writes a zip archive.
        /// </summary>
        private static ZipCompression compressor = new ZipCompression();
        /// <summary>
        /// Null until SetSaveDir runs; it is only concatenated or combined into paths, and its
        /// value is not checked here.
        /// </summary>
        private static string savePath;
        /// <summary>
        /// Accumulates status lines across calls; nothing in this class clears it, so it keeps
        /// growing unless a caller clears the builder returned by Results.
        /// </summary>
        private static StringBuilder results = new StringBuilder();   //导出的结果
        /// <summary>
        /// 设置导出的保存路径
        /// </summary>
        /// <param name="path">导出目标地址</param>
        public static void SetSaveDir(string path)
        {
            ExportDebugInfo.savePath = path;
        }

        /// <summary>
        /// 系统信息
        /// </summary>
        /// <returns>系统信息导出成功返回true;否则返回false</returns>
        [SecurityPermission(SecurityAction.LinkDemand)]
        public static bool RecordSystemInfo()
        {
            bool res = true;

            Process reportMSinfo = new Process();
            reportMSinfo.StartInfo.FileName = "Msinfo32.exe";
            string filePath = savePath + "\\system.txt";
            // The report path is quoted, so a save folder containing spaces stays one argument to
            // Msinfo32's /report switch, which writes the report to savePath\system.txt.
            string arg = "/report \"" + filePath + "\"";
            reportMSinfo.StartInfo.Arguments = arg;

            try
            {
                LastErrorMsg = string.Empty;
                // Start returns false when no new process was started. WaitForExit blocks until
                // the tool ends, so the report exists before the File.Exists check.
                res = reportMSinfo.Start();
                reportMSinfo.WaitForExit();
                // system.txt is compressed to system.txt.zip beside it; the plain file is removed
                // only on success, so a failed zip leaves the text report in place.
                if (res && File.Exists(filePath) && compressor != null)
                {
                    //压缩导出的记录文件
                    res = compressor.CompressFile(filePath, filePath + ".zip");

                    if (res)
                    {
                        File.Delete(filePath);
                    }
                }

                // At this point res reflects both the process start and the compression, and it
                // picks the finished or failed message.
                if (res)
                {
                    AddResultsMsg(ResManager.GetString("IDS_TOOLKIT_FINISH_ZIP_ENVR"));
                }
                else
                {
                    AddResultsMsg(ResManager.GetString("IDS_TOOLKIT_ZIP_ENVR_FAILD"));
                }
            }
            catch (ArgumentException ex)
            {
                // Each handler stores the exception text in LastErrorMsg, logs it, and appends the
                // failure hint followed by that text. The five handlers differ only in the
                // exception type they catch.
                res = false;
                LastErrorMsg = ex.Message;
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                string hint = ResManager.GetString("IDS_TOOLKIT_ZIP_ENVR_FAILD");
                AddResultsMsg(hint + ex.Message);
            }
            catch (IOException ex)
            {
                res = false;
                LastErrorMsg = ex.Message;
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                string hint = ResManager.GetString("IDS_TOOLKIT_ZIP_ENVR_FAILD");
                AddResultsMsg(hint + ex.Message);
            }
            catch (System.Security.SecurityException ex)
            {
                res = false;
                LastErrorMsg = ex.Message;
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                string hint = ResManager.GetString("IDS_TOOLKIT_ZIP_ENVR_FAILD");
                AddResultsMsg(hint + ex.Message);
            }
            catch (UnauthorizedAccessException ex)
            {
                res = false;
                LastErrorMsg = ex.Message;
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                string hint = ResManager.GetString("IDS_TOOLKIT_ZIP_ENVR_FAILD");
                AddResultsMsg(hint + ex.Message);
            }
            catch (NotSupportedException ex)
            {
                res = false;
                LastErrorMsg = ex.Message;
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                string hint = ResManager.GetString("IDS_TOOLKIT_ZIP_ENVR_FAILD");
                AddResultsMsg(hint + ex.Message);
            }

            reportMSinfo.Dispose();

            return res;
        }

        /// <summary>
        /// 导出windows事件，包括应用程序、安全、系统日志
        /// </summary>
        /// <returns>windows事件导出成功返回true;否则返回false</returns>
        public static bool RecordEventInfo()
        {
            bool res = false;

            string filePath = savePath + "\\Events.log";

            try
            {
                LastErrorMsg = string.Empty;
                // Encoding.GetEncoding returns a read-only instance, so it is cloned before the
                // fallbacks are set. A character UTF-8 cannot encode, such as an unpaired
                // surrogate in an event message, is then written as the text unknown instead of
                // throwing.
                Encoding utf8 = (System.Text.Encoding)System.Text.Encoding.GetEncoding("utf-8").Clone();
                utf8.EncoderFallback = new EncoderReplacementFallback("unknown");
                utf8.DecoderFallback = new DecoderReplacementFallback("error");

                // false overwrites any earlier Events.log. The header carries the local recording
                // time, followed by the three logs in this fixed order.
                using (StreamWriter sw = new StreamWriter(filePath, false, utf8))
                {
                    sw.WriteLine("记录时间:" + DateTime.Now.ToString());
                    EventInfo(sw, "Application");
                    EventInfo(sw, "Security");
                    EventInfo(sw, "System");
                }
                // Set only after the writer is closed, so an exception while reading the logs or
                // writing skips compression.
                res = true;

                if (res && File.Exists(filePath) && compressor != null)
                {
                    //压缩导出的记录文件
                    res = compressor.CompressFile(filePath, filePath + ".zip");

                    if (res)
                    {
                        File.Delete(filePath);
                    }
                }

                AddResultsMsg(ResManager.GetString("IDS_TOOLKIT_FINISH_ZIP_EVENT"));
            }
            catch (ArgumentException ex)
            {
                // These handlers match those of RecordSystemInfo but use the event-export failure
                // hint.
                res = false;
                LastErrorMsg = ex.Message;
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                string hint = ResManager.GetString("IDS_TOOLKIT_ZIP_EVENT_FAILD");
                AddResultsMsg(hint + ex.Message);
            }
            catch (IOException ex)
            {
                res = false;
                LastErrorMsg = ex.Message;
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                string hint = ResManager.GetString("IDS_TOOLKIT_ZIP_EVENT_FAILD");
                AddResultsMsg(hint + ex.Message);
            }
            catch (System.Security.SecurityException ex)
            {
                res = false;
                LastErrorMsg = ex.Message;
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                string hint = ResManager.GetString("IDS_TOOLKIT_ZIP_EVENT_FAILD");
                AddResultsMsg(hint + ex.Message);
            }
            catch (UnauthorizedAccessException ex)
            {
                res = false;
                LastErrorMsg = ex.Message;
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                string hint = ResManager.GetString("IDS_TOOLKIT_ZIP_EVENT_FAILD");
                AddResultsMsg(hint + ex.Message);
            }
            catch (NotSupportedException ex)
            {
                res = false;
                LastErrorMsg = ex.Message;
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                string hint = ResManager.GetString("IDS_TOOLKIT_ZIP_EVENT_FAILD");
                AddResultsMsg(hint + ex.Message);
            }

            return res;
        }

        /// <summary>
        /// 尝试导出文件
        /// </summary>
        /// <param name="srcfile">被导出的文件的路径</param>
        /// <param name="zip">文件导出时是否压缩</param>
        /// <returns>文件被导出返回true，如果导出失败或操作不合法返回false</returns>
        public static bool TryExportFiles(string srcfile, bool zip)
        {
            string destpath = string.Empty;	//导出的目标路径
            string fname = string.Empty;

            try
            {
                // Only the file name is kept, so the export lands directly in savePath whatever
                // folder the source was in. Path.GetFileName throws ArgumentException for invalid
                // path characters, and that ends the call with false.
                fname = Path.GetFileName(srcfile);	//文件名称
            }
            catch (ArgumentException ex)
            {
                //程序逻辑规定，在此不应出现异常
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                return false;
            }

            bool res = false;
            // With zip the archive name appends .zip to the target, so run.log becomes
            // run.log.zip. The result of CompressFile or CopyFile is returned unchanged.
            destpath = FileSystemOperator.CombinePath(savePath, fname);

            if (zip)
            {
                res = compressor.CompressFile(srcfile, destpath + ".zip");
            }
            else
            {
                res = FileSystemOperator.CopyFile(srcfile, destpath, true);
            }

            return res;
        }

        /// <summary>
        /// 尝试导出文件夹及其子目录
        /// </summary>
        /// <param name="srcPath">被导出的目录路径</param>
        /// <returns>文件夹被成功导出返回true,导出失败或传入的参数不合法返回false</returns>
        public static bool TryExportDir(string srcPath)
        {
            // A null, empty or nonexistent folder returns false before savePath or the compressor
            // is touched.
            if (string.IsNullOrEmpty(srcPath))
            {
                return false;
            }
            if (!Directory.Exists(srcPath))
            {
                return false;
            }

            string zipResult = string.Empty;		//是否压缩成功
            //取导出的目标位置
            string target = Path.GetDirectoryName(srcPath);
            // Keeps the last path segment. For C:\Logs\Run, GetDirectoryName gives C:\Logs (7
            // characters), so 8 characters are removed, leaving Run, and the archive becomes
            // Run.zip in savePath.
            string zipTarget = srcPath.Remove(0, target.Length + 1);
            string fileTarget = Path.Combine(savePath, zipTarget + ".zip");

            // Files held open elsewhere are first copied to .back siblings inside srcPath, so the
            // folder being archived holds a readable copy of each. The boolean from CompressFolder
            // is the method's result.
            List<string> backfiles = CopyUsingFiles(srcPath);

            bool res = compressor.CompressFolder(fileTarget, srcPath, true, out zipResult);

            //删除拷贝的临时文件
            foreach (string fpath in backfiles)
            {
                // The .back copies are removed whether or not compression succeeded.
                File.Delete(fpath);
            }

            return res;
        }

        /// <summary>
        /// 导出.net环境
        /// </summary>
        /// <returns>是否成功导出</returns>
        public static bool TryExportRuntimeEnvironment()
        {
            //获取.net framework的路径
            string sourcepath = RuntimeEnvironment.GetRuntimeDirectory();
            // Both libraries are looked up in the running CLR's directory and copied under the
            // same names into savePath.
            string sosName = "sos.dll";
            string scorName = "mscordacwks.dll";
            //各文件全路径
            string sourceFilePath_sos = string.Empty;
            string sourceFilePath_scor = string.Empty;
            string destPath_sos = string.Empty;
            string destPath_scor = string.Empty;
            //生成各文件路径
            sourceFilePath_sos = FileSystemOperator.CombinePath(sourcepath, sosName);
            sourceFilePath_scor = FileSystemOperator.CombinePath(sourcepath, scorName);
            destPath_sos = FileSystemOperator.CombinePath(savePath, sosName);
            destPath_scor = FileSystemOperator.CombinePath(savePath, scorName);

            // && stops at the first failed copy, so mscordacwks.dll is not attempted when copying
            // sos.dll fails.
            return FileSystemOperator.CopyFile(sourceFilePath_sos, destPath_sos, true)
                && FileSystemOperator.CopyFile(sourceFilePath_scor, destPath_scor, true);
        }

        /// <summary>
        /// 取得正在拷贝的文件
        /// </summary>
        /// <param name="path">文件夹路径</param>
        /// <returns>正在拷贝的文件列表</returns>
        private static List<string> CopyUsingFiles(string path)
        {
            //正在拷贝的文件
            int i = 0;
            // Only top-level files of the folder are tested; subfolders are not walked.
            string[] allFiles = Directory.GetFiles(path);
            List<string> copiedDir = new List<string>();
            string fileName = string.Empty;
            // The while loop lets the for loop resume after a handled failure: i keeps its
            // position and is advanced past the failing file before continue.
            while (true)
            {
                try
                {
                    for (; i < allFiles.Length; i++)
                    {
                        fileName = allFiles[i];
                        // Opening with FileShare.None fails with IOException while any other
                        // handle is open on the file; that is how a file in use is detected.
                        FileStream testStream = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.None);
                        testStream.Close();
                    }
                }
                catch (IOException ex)
                {
                    GenericLogger<ExceptionLogger>.RecordInfo(ex);
                    //log文件拷贝出来
                    File.Copy(fileName, fileName + ".back", true);
                    copiedDir.Add(fileName + ".back");

                    i++;
                    continue;
                }
                catch (UnauthorizedAccessException ex)
                {
                    GenericLogger<ExceptionLogger>.RecordInfo(ex);
                    //log文件拷贝出来
                    File.Copy(fileName, fileName + ".back", true);
                    copiedDir.Add(fileName + ".back");

                    i++;
                    continue;
                }
                catch (ArgumentNullException ex)
                {
                    // These two handlers end the scan at the current file and return the copies
                    // made so far.
                    GenericLogger<ExceptionLogger>.RecordInfo(ex);
                }
                catch (NotSupportedException ex)
                {
                    GenericLogger<ExceptionLogger>.RecordInfo(ex);
                }
                break;
            }

            return copiedDir;
        }

        /// <summary>
        /// 导出应用程序及系统的事件
        /// </summary>
        /// <param name="writer">日志记录写入流</param>
        /// <param name="type">日志类型</param>
        private static void EventInfo(StreamWriter writer, string type)
        {
            EventLog myLog = new EventLog();
            myLog.Log = type;
            EventLogEntryCollection eventcol = myLog.Entries;

            // The count is formatted with the invariant culture, so its digits do not depend on
            // the user's locale.
            int showCount = eventcol.Count;

            writer.WriteLine("\n--------------------------------\n");
            StringBuilder segment = new StringBuilder();
            segment.Append(type);
            segment.Append(":显示(共" + showCount.ToString(CultureInfo.InvariantCulture) + ")个事件\n");
            writer.Write(segment.ToString());

            // Each entry becomes a block of labelled lines: type, date, time, source, category,
            // instance id, user, machine and message.
            foreach (EventLogEntry cevent in eventcol)
            {
                StringBuilder record = new StringBuilder();
                record.Append("\n\n类型：");
                record.Append(cevent.EntryType.ToString());
                record.Append("\n日期：");
                record.Append(cevent.TimeGenerated.ToLongDateString());
                record.Append("\n时间：");
                record.Append(cevent.TimeGenerated.ToLongTimeString());
                record.Append("\n来源：");
                record.Append(cevent.Source);
                record.Append("\n分类：");
                record.Append(cevent.Category);
                record.Append("\n事件：");
                record.Append(cevent.InstanceId.ToString(CultureInfo.InvariantCulture));
                record.Append("\n用户：");
                record.Append(cevent.UserName);
                record.Append("\n计算机：");
                record.Append(cevent.MachineName);
                record.Append("\n详细：");
                record.Append(cevent.Message);
                writer.Write(record.ToString());
            }
            // The EventLog is released only after all of its entries have been written.
            myLog.Dispose();
        }

        /// <summary>
        /// 当成功导出数据后，保证添加的数据的结果与已经添加的数据互不包含
        /// </summary>
        /// <param name="msg">添加的数据</param>
        private static void AddResultsMsg(string msg)
        {
            // Null or empty text is ignored. Any message already present in the accumulated text,
            // even as part of a longer line, is skipped, so a repeated status is recorded once.
            if (!string.IsNullOrEmpty(msg))
            {
                //结果中没有添加数据
                if (Results.ToString().IndexOf(msg) < 0)
                {
                    //添加数据
                    Results.AppendLine(msg);
                }
            }
        }
    }
}
