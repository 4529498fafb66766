/*
 * Exports HCP quality-control data for a channel and a set of sample ids to a local file on a
 * background thread. The service first writes the export under a fresh GUID name, the file
 * transfer service then streams that file back, and FileIOHelper saves it at filePath. e.Result is
 * true only if all three steps succeed. Count is fixed at 1, so the single Report call fills the
 * progress bar.
 */
using System;
using System.ComponentModel;
using Quavito.Hematology.Utility;
using System.Windows.Forms;
using Quavito.Hematology.LabXpertServices;
using Quavito.Hematology.Logger;

namespace LabXpertDmuClient
{
    /// <summary>
    /// 导出HCP文件线程
    /// </summary>
    internal class QCHCPExportWorker : ProgressBackgroundWorker
    {
        private CountChannelType channel;
        private string[] sampleids;
        private Control invoker;

        private string filePath;

        public QCHCPExportWorker(Control srcInvoker, CountChannelType srcChannel, string[] srcSampleids, string srcFilePath)
            : base(srcInvoker, ResManager.GetStrOrId("IDS_QC_HCP_DATA_EXPORT_IN_PROCESS"))
        {
            if (srcInvoker == null)
            {
                throw new ArgumentNullException("srcInvoker");
            }
            invoker = srcInvoker;
            channel = srcChannel;
            sampleids = srcSampleids;
            filePath = srcFilePath;
        }

        protected override int Count
        {
            get
            {
                return 1;
            }
        }

        protected override void OnDoWork(DoWorkEventArgs e)
        {
            base.OnDoWork(e);
            int progress = 0;
            bool res = false;
            try
            {
                // A new GUID per run names the server-side export so it can be fetched back by the
                // same name.
                string tempFileName = System.Guid.NewGuid().ToString();
                res = ClientServiceOP.Instance.QCManagementService.HCPExport(channel, sampleids, tempFileName);
                if (res)
                {
                    System.IO.Stream tempFileStream = ClientServiceOP.Instance.FileTransferService.DownLoadFile(tempFileName);

                    // A null stream from the download marks the export as failed even though the
                    // server-side export succeeded.
                    if (null != tempFileStream)
                    {
                        res = FileIOHelper.SaveFromStream(filePath, tempFileStream);
                    }
                    else
                    {
                        res = false;
                    }
                }

                // Reported whether or not the export succeeded, so the bar always completes before
                // it is ended.
                Report(progress + 1);

                EndProgress();
                e.Result = res;
            }
            finally
            {
                TraceLogger.RecordInfoIf(!res, "QCHCPExportWorker.OnDoWork:fail, e is {0}", e);
            }
        }
    }
}
