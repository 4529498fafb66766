/*
 * Downloads an MQI file for one quality-control channel through the QC management service on a
 * background thread and returns the resulting model in e.Result. The time-based progress base
 * class is given a 15000 ms total and a 3000 ms delay before the bar appears.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Quavito.Hematology.LabXpertServices;
using Quavito.Hematology.Applications;
using Quavito.Hematology.Utility;
using Quavito.Hematology.Logger;

namespace LabXpertDmuClient
{
    /// <summary>
    /// 下载MQI工作线程
    /// </summary>
    internal class QCDownLoadMqiWorker : TimeProgressBackgroundWorker
    {
        #region 字段
        /// <summary>
        /// Both are in milliseconds and are passed to the base class as the progress total and the
        /// show delay.
        /// </summary>
        private const int AllTime = 15000;
        private const int ShowProcessTimeOut = 3000;
        private string fileNo;
        private InstrumentQCChannelType singleQCChannelType;
        private bool isAbroad;
        private Control invoker;
        #endregion

        public QCDownLoadMqiWorker(Control srcInvoker, string srcFileNo, InstrumentQCChannelType srcSingleQCChannelType, bool srcIsAbord)
            : base(srcInvoker, ResManager.GetStrOrId("IDS_DOWNLOAD_MQI_IN_PROCESS"), AllTime, ShowProcessTimeOut)
        {
            if (srcInvoker == null)
            {
                throw new ArgumentNullException("srcInvoker");
            }
            invoker = srcInvoker;
            fileNo = srcFileNo;
            isAbroad = srcIsAbord;
            singleQCChannelType = srcSingleQCChannelType;
        }

        protected override void OnDoWork(DoWorkEventArgs e)
        {
            base.OnDoWork(e);
            bool res = false;
            try
            {
                // A null model means the download failed; it is logged in finally, as is any
                // exception.
                QCMqiModel qmm = ClientServiceOP.Instance.QCManagementService.OnLineDownloadMqiFile(fileNo, singleQCChannelType);
                //结束
                EndProgress();
                e.Result = qmm;
                res = null != qmm;
            }
            finally
            {
                TraceLogger.RecordInfoIf(!res, "QCDownLoadMqiWorker.OnDoWork:fail, e is {0}", e);
            }
        }
        
    }
}
