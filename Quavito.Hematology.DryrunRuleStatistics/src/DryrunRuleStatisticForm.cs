/*
 * Lets the user import a dry-run result CSV and a micro check CSV, checking each file's format on
 * import, then runs a DryrunStatisticsWorker on them and shows its progress messages. The import
 * paths, the latest resultStatistic, the running worker and the cancel flag are fields shared by
 * all the handlers. Both files must be imported before a run can start. Export reads the result
 * that the completion handler stores, and the export button is only re-enabled after a run that
 * finished without being stopped. The start button also stops a run while the worker is busy.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;

using Quavito.Hematology.PublicControls;
using Quavito.Hematology.Utility;
using Quavito.Hematology.Logger;

namespace Quavito.Hematology.DryrunRuleStatistics
{
    public partial class DryrunRuleStatisticForm : MRFormFoundation
    {
        /// <summary>
        /// An empty path means no dry-run file passed the format check; the start handler and the
        /// import label both rely on this.
        /// </summary>
        private string importDryrunCsvPath = string.Empty;
        private string importDryrunCsvName = string.Empty;
        private string importMicroCheckCsvPath = string.Empty;
        private string importMicroCheckCsvName = string.Empty;
        /// <summary>
        /// Filled by OnDryrunWorkerFinished from the worker and read by the export handler; a null
        /// value makes export a no-op.
        /// </summary>
        private SampleResultStatistic resultStatistic = null;
        /// <summary>
        /// Non-null only between starting a run and its completion handler, so IsBusy checks on it
        /// decide whether the start button stops a run and whether the form may close.
        /// </summary>
        private DryrunStatisticsWorker statisticsWorker = null;
        /// <summary>
        /// Set when the user stops a run; the completion handler reads it to hide the result, then
        /// resets it.
        /// </summary>
        private bool statisticCancel = false;
        public DryrunRuleStatisticForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Base texts are loaded first, then this form's captions are set from resource ids.
        /// </summary>
        public override void LoadCtrlsText()
        {
            base.LoadCtrlsText();
            this.Text = ResManager.GetStrOrId("IDS_RULE_STAT_RULE_STAT");
            btnImportRuleCsv.Text = ResManager.GetStrOrId("IDS_RULE_STAT_IMPORT_DEBUG_RESULT");
            btnImportMicroCheckCsv.Text = ResManager.GetStrOrId("IDS_RULE_STAT_IMPORT_MICRO_RESULT");
            btnBeginStatistics.Text = ResManager.GetStrOrId("IDS_RULE_STAT_START_STAT");
            btnExportStatisticCsv.Text = ResManager.GetStrOrId("IDS_RULE_STAT_EXPORT_STAT_RESULT");
            ExportMicroModelLinkLabel.Text = ResManager.GetStrOrId("IDS_RULE_STAT_EXPORT_MICRO_TEMPLATE");
        }

        /// <summary>
        /// 导入调试样本结果CSV文件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnImportRuleCsv_Click(object sender, EventArgs e)
        {
            //已经导入过CSV文件时，提示可能会覆盖
            if (!String.IsNullOrEmpty(importDryrunCsvPath) && File.Exists(importDryrunCsvPath)
               && System.Windows.Forms.DialogResult.Yes != MRMessageBox.Show(ResManager.GetStrOrId("IDS_RULE_STAT_REIMPORT_DEBUG_FILE_TIP"),
                                      ResManager.GetStrOrId("IDS_SET_TIP_CAPTION_HINT"), MessageBoxButtons.YesNo, MessageBoxIcon.Question))
            {
                // The user declined to replace the already imported file, so the earlier import
                // stays in effect.
                return;
            }

            // Clears any earlier result or progress text so it does not sit beside the new import.
            processingLable.Text = String.Empty;
            var fileDialog = new OpenFileDialog();
            fileDialog.Filter = "(*.csv)|*.csv";
            if (fileDialog.ShowDialog() != System.Windows.Forms.DialogResult.OK)
            {
                return;
            }
            //CSV格式检查
            string message = string.Empty;
            // The file is checked as a dry-run result; when the check fails, message holds the
            // reason shown in the tip.
            bool csvFileFormatOk = CsvImportFormatCheck.CsvFileFormatCheck(fileDialog.FileName, CsvType.DryRunresult, out message);
            if (!csvFileFormatOk)
            {
                // A failed check also forgets any previously imported dry-run file, so a run
                // cannot start until a valid one is imported again.
                MRMsgTipsHelp.Instance.ShowTips(btnImportRuleCsv, message);
                this.importDryrunCsvName = String.Empty;
                this.importDryrunCsvPath = String.Empty;

                //显示导入文件记录
                ImportCsvListLabel.Text = String.IsNullOrEmpty(this.importMicroCheckCsvPath) ? String.Empty : String.Format("* {0} {1}", this.importMicroCheckCsvName, ResManager.GetStrOrId("IDS_RULE_STAT_IMPORTED"));
                return;
            }
            else
            {
                // The name is only for the label, while the path is what the worker receives; when
                // both files are present the label lists the micro file first and this one last.
                this.importDryrunCsvName = Path.GetFileName(fileDialog.FileName);
                this.importDryrunCsvPath = fileDialog.FileName;

                //显示导入文件记录
                ImportCsvListLabel.Text = String.IsNullOrEmpty(this.importMicroCheckCsvPath) ? String.Format("* {0} {1}", this.importDryrunCsvName, ResManager.GetStrOrId("IDS_RULE_STAT_IMPORTED")) : 
                                          (String.Format("* {0} {1}", this.importMicroCheckCsvName, ResManager.GetStrOrId("IDS_RULE_STAT_IMPORTED")) + Environment.NewLine +
                                           String.Format("* {0} {1}", this.importDryrunCsvName, ResManager.GetStrOrId("IDS_RULE_STAT_IMPORTED")));
            }
        }

        /// <summary>
        /// 导入对照检查结果数据标准模板CSV文件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnImportMicroCheckCsv_Click(object sender, EventArgs e)
        {
            //已经导入过CSV文件时，提示可能会覆盖
            if (!String.IsNullOrEmpty(importMicroCheckCsvPath) && File.Exists(importMicroCheckCsvPath)
               && System.Windows.Forms.DialogResult.Yes != MRMessageBox.Show(ResManager.GetStrOrId("IDS_RULE_STAT_REIMPORT_MICRO_FILE_TIP"),
                                      ResManager.GetStrOrId("IDS_SET_TIP_CAPTION_HINT"), MessageBoxButtons.YesNo, MessageBoxIcon.Question))
            {
                return;
            }

            processingLable.Text = String.Empty;
            var fileDialog = new OpenFileDialog();
            fileDialog.Filter = "(*.csv)|*.csv";
            if (fileDialog.ShowDialog() != System.Windows.Forms.DialogResult.OK)
            {
                return;
            }
            //CSV格式检查
            string message = string.Empty;
            // Same check as the dry-run import, but with the micro check layout.
            bool csvFileFormatOk = CsvImportFormatCheck.CsvFileFormatCheck(fileDialog.FileName, CsvType.MicroCheck, out message);
            if (!csvFileFormatOk)
            {
                // As with the dry-run import, a failed check drops the earlier micro file and the
                // label keeps only the dry-run entry, if there is one.
                MRMsgTipsHelp.Instance.ShowTips(btnImportMicroCheckCsv, message);
                this.importMicroCheckCsvPath = String.Empty;
                this.importMicroCheckCsvName = String.Empty;

                //显示导入文件记录
                ImportCsvListLabel.Text = String.IsNullOrEmpty(this.importDryrunCsvPath) ? String.Empty : String.Format("* {0} {1}", this.importDryrunCsvName, ResManager.GetStrOrId("IDS_RULE_STAT_IMPORTED"));
                return;
            }
            else
            {
                // When both files are imported, the label lists the dry-run file first and this
                // one second.
                this.importMicroCheckCsvName = Path.GetFileName(fileDialog.FileName);
                this.importMicroCheckCsvPath = fileDialog.FileName;

                //显示导入文件记录
                ImportCsvListLabel.Text = String.IsNullOrEmpty(this.importDryrunCsvPath) ? String.Format("* {0} {1}", this.importMicroCheckCsvName, ResManager.GetStrOrId("IDS_RULE_STAT_IMPORTED")) :
                                          (String.Format("* {0} {1}", this.importDryrunCsvName, ResManager.GetStrOrId("IDS_RULE_STAT_IMPORTED")) + Environment.NewLine +
                                           String.Format("* {0} {1}", this.importMicroCheckCsvName, ResManager.GetStrOrId("IDS_RULE_STAT_IMPORTED")));
            }

        }

        /// <summary>
        /// 开始进行数据统计
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnBeginStatistics_Click(object sender, EventArgs e)
        {
            // While a run is busy, this button acts as stop: it requests cancellation and flags
            // it, and the completion handler restores the button text and state.
            if (statisticsWorker != null && statisticsWorker.IsBusy)
            {
                statisticsWorker.CancelAsync();
                statisticCancel = true;
                return;
            }
            // Existence is checked again at click time, so a file removed after import also blocks
            // the run.
            if (String.IsNullOrEmpty(importDryrunCsvPath) || !File.Exists(importDryrunCsvPath))
            {
                MRMsgTipsHelp.Instance.ShowTips(btnBeginStatistics, ResManager.GetStrOrId("IDS_RULE_STAT_IMPORT_DEBUG_RESULT_FIRST"));
                return;
            }
            if (String.IsNullOrEmpty(importMicroCheckCsvPath) || !File.Exists(importMicroCheckCsvPath))
            {
                MRMsgTipsHelp.Instance.ShowTips(btnBeginStatistics, ResManager.GetStrOrId("IDS_RULE_STAT_IMPORT_MICRO_RESULT_FIRST"));
                return;
            }

            // The previous result is dropped before a new run; the completion handler replaces it.
            if (resultStatistic != null)
            {
                resultStatistic = null;
            }

            processingLable.Text = String.Empty;
            // The start button stays enabled because it serves as the stop button during the run.
            DisableButtons();
            try
            {
                // The caption changes to stop for the duration of the run and is restored in
                // OnDryrunWorkerFinished.
                btnBeginStatistics.Text = ResManager.GetStrOrId("IDS_STATISTIC_STOP");
                statisticsWorker = new DryrunStatisticsWorker(importDryrunCsvPath, importMicroCheckCsvPath);
                // Handlers are attached before RunWorkerAsync so no event is missed;
                // OnDryrunWorkerFinished detaches them.
                statisticsWorker.RunWorkerCompleted += OnDryrunWorkerFinished;
                statisticsWorker.WorkerReportsProgress = true;
                statisticsWorker.WorkerSupportsCancellation = true;
                statisticsWorker.ProgressChanged += this.OnDryrunWorkerReportProgressChanged;
                statisticsWorker.RunWorkerAsync();
            }
            catch (Exception ex)
            {
                // A failure to create or start the worker is logged, and only exceptions classed
                // as critical are rethrown.
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                if (ExceptionHelper.IsCritialException(ex))
                {
                    throw;
                }
            }
        }

        private void btnExportStatisticCsv_Click(object sender, EventArgs e)
        {
            // Nothing can be exported until a run has completed with a result.
            if (this.resultStatistic == null)
            {
                GenericLogger<TraceLogger>.RecordInfo(" btnExportStatisticCsv_Click: resultStatistic = null");
                return;
            }

            var fileDialog = new SaveFileDialog();
            fileDialog.Filter = "(*.csv)|*.csv";
            // The suggested name carries the current time as a 14-digit yyyyMMddHHmmss stamp.
            fileDialog.FileName = string.Format("Rule_statistics_{0}.csv", DateTimeHelper.Now.ToString("yyyyMMddHHmmss"));
            if (fileDialog.ShowDialog() != System.Windows.Forms.DialogResult.OK)
            {
                return;
            }

            //将DryRunSampleTempFileManager临时文件导出为指定格式的csv文件
            bool success = this.resultStatistic.DryRunSampleTempFileManager.ExportTo(fileDialog.FileName);

            // The tip reports the boolean result of ExportTo; no exception handling is done here.
            MRMsgTipsHelp.Instance.ShowTips(btnExportStatisticCsv,
                                            success ? ResManager.GetStrOrId("IDS_RULE_STAT_EXPORT_STAT_DATA_FINISHED") : ResManager.GetStrOrId("IDS_RULE_STAT_EXPORT_STAT_FAILED"));
        }
        /// <summary>
        /// 点击下载对照检查结果导入模板
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void mrLinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Copies the template .xls from ModelSources under the application base directory to
            // the path the user picks; the suggested name comes from a resource string.
            var fileDialog = new SaveFileDialog();
            fileDialog.Filter = "(*.xls)|*.xls";
            fileDialog.FileName = String.Format("{0}.xls", ResManager.GetStrOrId("IDS_RULE_STAT_MICRO_TEMPLATE_FILE_NAME"));
            string microCheckStandardExcelPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @"ModelSources\microCheckStandardExcel.xls");

            if (fileDialog.ShowDialog() != System.Windows.Forms.DialogResult.OK)
            {
                return;
            }

            // The true argument lets an existing file at the target path be overwritten; success
            // is silent and only failure shows a tip.
            bool success = FileSystemOperator.CopyFile(microCheckStandardExcelPath, fileDialog.FileName, true);
            if (!success)
            {
                MRMsgTipsHelp.Instance.ShowTips(ExportMicroModelLinkLabel, ResManager.GetStrOrId("IDS_RULE_STAT_EXPORT_MICRO_TEMPLATE_FAILED"));
            }
        }

        /// <summary>
        /// Runs before a statistics run starts.
        /// </summary>
        private void DisableButtons()
        {
            btnImportRuleCsv.Enabled = false;
            btnImportMicroCheckCsv.Enabled = false;
            btnExportStatisticCsv.Enabled = false;
        }

        /// <summary>
        /// Export is not re-enabled here; OnDryrunWorkerFinished enables it only for a run that was
        /// not stopped.
        /// </summary>
        private void EnableButtons()
        {
            btnImportRuleCsv.Enabled = true;
            btnImportMicroCheckCsv.Enabled = true;
        }

        /// <summary>
        /// Stores the worker's result, updates the label and buttons, then releases the worker so
        /// the form returns to the idle state.
        /// </summary>
        private void OnDryrunWorkerFinished(object sender, RunWorkerCompletedEventArgs e)
        {
            EnableButtons();
            //显示统计结果
            resultStatistic = statisticsWorker.sampleResultStatistic;
            if (resultStatistic != null)
            {
                if (!statisticCancel)
                {
                    // The finish text and count text are joined with a newline, and {0} in the
                    // count text is filled with MicroSampleAmount.
                    processingLable.Text = String.Format(ResManager.GetStrOrId("IDS_RULE_STAT_DATA_PROCESS_FINISHED") + Environment.NewLine +
                                                         ResManager.GetStrOrId("IDS_RULE_STAT_DATA_PROCESS_COUNT"), resultStatistic.MicroSampleAmount);

                    btnExportStatisticCsv.Enabled = true;
                }
                else
                {
                    processingLable.Text = String.Empty;
                }
            }

            // The field is cleared before disposal so IsBusy checks in the start and closing
            // handlers see no active run.
            DryrunStatisticsWorker worker = statisticsWorker;
            statisticsWorker = null;
            worker.RunWorkerCompleted -= this.OnDryrunWorkerFinished;
            worker.ProgressChanged -= this.OnDryrunWorkerReportProgressChanged;
            worker.Dispose();
            worker = null;
            // The flag is reset so the next run starts out not cancelled.
            statisticCancel = false;
            btnBeginStatistics.Text = ResManager.GetStrOrId("IDS_RULE_STAT_START_STAT");
        }

        /// <summary>
        /// If raised off the UI thread, the call is re-posted through BeginInvoke; UserState must
        /// be non-null, because ToString is called on it.
        /// </summary>
        private void OnDryrunWorkerReportProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new EventHandler<ProgressChangedEventArgs>(OnDryrunWorkerReportProgressChanged), new object[] { sender, e });
                return;
            }

            processingLable.Text = e.UserState.ToString();
        }
        
        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            base.OnFormClosing(e);
            // Closing is refused while a run is busy; the user must stop it and let the completion
            // handler finish first.
            e.Cancel = statisticsWorker != null && statisticsWorker.IsBusy;
        }
    }
}
