/*
 * Exports a chosen set of log records to a UTF-16 CSV file on a BackgroundWorker thread while a
 * progress window runs on the UI thread. OnDoWork writes a localized header row, then one row per
 * index with a running sequence number, time, summary, detail and operator read from the model. It
 * deletes the target file if writing did not reach its final flush. Each progress step is posted
 * to the invoker control with BeginInvoke, so the UI thread runs them in the order posted:
 * prepare, begin, one report per row, end. Failures are logged and shown to the user in a message
 * box.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.IO;
using Quavito.Hematology.Logger;
using Quavito.Hematology.Utility;
using Quavito.Hematology.PublicControls;
using System.Globalization;

namespace LabXpertDmuClient
{
    /// <summary>
    /// 日志导出的BackgroundWorker.
    /// </summary>
    internal class LogExportWorker : BackgroundWorker
    {
        #region Field

        /// <summary>
        /// 当前的数据模型接口.
        /// </summary>
        private readonly ILogViewModel model = null;

        /// <summary>
        /// 当前应该导出的数据索引列表.
        /// </summary>
        private readonly List<long> curIndex = null;

        /// <summary>
        /// 调用方：进度条显示的父体.
        /// </summary>
        private readonly Control invoker = null;

        /// <summary>
        /// 目标保存路径.
        /// </summary>
        private readonly string path;
        /// <summary>
        /// 后台线程是否完成
        /// </summary>
        private bool isCompleted = false;
        #endregion

        #region Constructor

        /// <summary>
        /// 构造.
        /// </summary>
        /// <param name="srcInvoker">进度条的父体控件.</param>
        /// <param name="model">数据模型接口.</param>
        /// <param name="list">应该导出的数据.</param>
        /// <param name="path">目标路径.</param>
        public LogExportWorker(Control srcInvoker, ILogViewModel model, List<long> list, string path)
        {
            // Control, model and index list are required because OnDoWork uses each without
            // further checks; path is stored as given and is only used when File.Open runs.
            if (srcInvoker == null)
            {
                throw new ArgumentNullException("srcInvoker");
            }

            if (model == null)
            {
                throw new ArgumentNullException("model");
            }

            if (list == null)
            {
                throw new ArgumentNullException("list");
            }
            this.invoker = srcInvoker;
            // The list is kept by reference, so changes the caller makes to it before the loop
            // finishes change what is exported.
            this.curIndex = list;
            this.model = model;
            this.path = path;
        }

        #endregion
        /// <summary>
        /// 后台线程是否完成
        /// </summary>
        public bool IsCompleted
        {
            // Both accessors go through lock(this), so the flag can be written on one thread and
            // read on another.
            get { lock (this) { return isCompleted; } }
            set { lock (this) { isCompleted = value; } }
        }
        #region Work

        /// <summary>
        /// 后台子线程. BackgroundWorker主体方法.
        /// 注意，不要在这个方法里去直接调用或访问涉及UI的ApI。
        /// 执行此方法时，UI会调用Report()方法汇报自己的进度。因此不要随意在这个方法里面执行destroy UI的动作，否则会导致报错.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnDoWork(DoWorkEventArgs e)
        {
            // base.OnDoWork raises the DoWork event, so any DoWork handlers run on this worker
            // thread before the export body.
            base.OnDoWork(e);
            bool isSuccess = false;
            // isSureOut marks that every row was written and flushed, and it alone decides in
            // finally whether the file is deleted; isSuccess also requires the final progress
            // calls to complete.
            bool isSureOut = false;
            StreamWriter writer = null;
            bool tryDeleteFileRes = false;

            try
            {
                // FileMode.Create replaces any existing file at the path; FileShare.None blocks
                // other access while the export runs.
                FileStream fs = File.Open(this.path, FileMode.Create, FileAccess.Write, FileShare.None);
                // Encoding.Unicode writes UTF-16 little-endian with a byte-order mark; closing the
                // writer later also closes this FileStream.
                writer = new StreamWriter(fs, System.Text.Encoding.Unicode);

                // Header titles come from resource strings, so they follow the current UI
                // language; the five header fields line up with the five fields written per row.
                CsvFileWriter.WriteSingleField(writer, ResManager.GetString("IDS_SEQNO"), false);
                CsvFileWriter.WriteSingleField(writer, ResManager.GetString("IDS_LOG_DATETIME"), false);
                CsvFileWriter.WriteSingleField(writer, ResManager.GetString("IDS_LOG_SUMMARY"), false);
                CsvFileWriter.WriteSingleField(writer, ResManager.GetString("IDS_LOG_DETAILS"), false);
                CsvFileWriter.WriteSingleField(writer, ResManager.GetString("IDS_OPERATOR"), false);
                CsvFileWriter.WriteLineEnd(writer);
                // Prepare is posted before BeginProgress posts its call, so the UI thread handles
                // them in that order.
                PrepareProgress();

                BeginProgress();
                for (int i = 0; i < this.curIndex.Count; i++)
                {
                    long idx = curIndex[i];
                    // Sequence numbers start at 1 and use the invariant culture, so the third
                    // selected record gets "3" whatever its stored index is.
                    CsvFileWriter.WriteSingleField(writer, (i + 1).ToString(CultureInfo.InvariantCulture), false);
                    // RecordTime must hold a DateTime, formatted with the current culture's
                    // default pattern; a null value in any column throws here and aborts the
                    // export through the catch below.
                    CsvFileWriter.WriteSingleField(writer, ((DateTime)model.GetData(idx, LogColumn.RecordTime)).ToString(), false);
                    CsvFileWriter.WriteSingleField(writer, model.GetData(idx, LogColumn.Summary).ToString(), false);
                    CsvFileWriter.WriteSingleField(writer, model.GetData(idx, LogColumn.Detail).ToString(), false);
                    CsvFileWriter.WriteSingleField(writer, model.GetData(idx, LogColumn.Operator).ToString(), false);
                    CsvFileWriter.WriteLineEnd(writer);
                    // Report receives the 1-based count of rows written, matching the total passed
                    // to BeginProgress.
                    Report(i + 1);
                }
                // Flushing before isSureOut is set means a failure writing buffered data still
                // counts as a failed export and removes the file.
                writer.Flush();
                isSureOut = true;
                Report(1);
                EndProgress();
                isSuccess = true;
            }
            catch (Exception exc)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(exc);
                // Invoke, unlike BeginInvoke, blocks this worker thread until the user closes the
                // message box; the end call posted just before it runs on the UI thread first.
                EndProgress();
                // 导出失败
                this.invoker.Invoke(new Action(() =>
                    {
                        MRMessageBox.Show(exc.Message, ResManager.GetStrOrId("IDS_SET_TIP_CAPTION_HINT"));
                    }));
            }
            finally
            {
                try
                {
                    // Closing the writer flushes and closes the file; an IOException here is only
                    // logged.
                    if (writer != null)
                    {
                        writer.Close();
                    }
                }
                catch (IOException exc)
                {
                    GenericLogger<ExceptionLogger>.RecordInfo(exc);
                }
                finally
                {
                    // Runs even if Close threw, so the file is removed whenever the rows were not
                    // all written and flushed.
                    if (!isSureOut)
                    {
                        tryDeleteFileRes = IOHelper.TryDeleteFile(this.path);
                    }
                }
                GenericLogger<TraceLogger>.RecordInfo("Log.ExportCsv:finished, path is {0}, export is {1}, tryDeleteFileRes is {2}.", path, isSureOut, tryDeleteFileRes);
                if (!isSuccess)
                {
                    GenericLogger<TraceLogger>.RecordInfo("LogExportWoker.OnDoWork:fail, e is {0}, isSuccess is {1}.", e, isSuccess);
                }
            }
        }

        /// <summary>
        /// 运行子线程前，弹出“正在导出数据....”窗口.
        /// </summary>
        private void PrepareProgress()
        {
            // Only posted: the worker continues at once and the UI thread prepares the progress
            // window later.
            Action action = new Action(() =>
                {
                    ProgressShowController.PrepareProgress(
                        this,
                        new PrepareWorkEventArgs(CustormType.Default));
                });
            this.invoker.BeginInvoke(action);
        }

        /// <summary>
        /// 运行子线程前，弹出“导出数据....”窗口.
        /// 
        /// 利用Task来完成回调，回到UI线程来开启进度条.
        /// </summary>
        private void BeginProgress()
        {
            // The task only posts the begin call; Wait blocks the worker until that posting has
            // been done, not until the UI thread has run it.
            Task.Factory.StartNew(() =>
                {
                    Action action = new Action(() =>
                    {
                        ProgressShowController.BeginProgress(
                            this.invoker,
                            this,
                            new BeginWorkEventArgs(ResManager.GetStrOrId("IDS_MENU_EXPROT"), this.curIndex.Count, false, null));
                    });
                    this.invoker.BeginInvoke(action);
                }).Wait();
        }

        /// <summary>
        /// 汇报当前child工作进度.
        /// </summary>
        /// <param name="progress">0为NA，第一项从1开始.</param>
        private void Report(int progress)
        {
            // Each call posts a separate UI message, so an export of N rows queues N + 1 report
            // messages.
            Action action = new Action(() =>
                {
                    ProgressShowController.ReportProgress(this, new WorkReportEventArgs(progress, ""));
                });
            this.invoker.BeginInvoke(action);
        }

        /// <summary>
        /// 导出完成进度窗口.
        /// </summary>
        private void EndProgress()
        {
            // Like the other progress calls this only posts; the window ends when the UI thread
            // reaches the message.
            Action action = new Action(() =>
                {
                    ProgressShowController.EndProgress(this, new WorkEndEventArgs(string.Empty, false));
                });
            this.invoker.BeginInvoke(action);
        }

        #endregion
    }
}
