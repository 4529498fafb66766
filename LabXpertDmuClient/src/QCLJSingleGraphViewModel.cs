/*
 * Keeps a lazily created shared copy of the single-graph LJ QC batch model and refreshes it from
 * the QC management service on a 500 ms Windows Forms timer. Each refresh polls with the cached
 * model's version and downloads only when the service reports something new. It then remembers the
 * point-select condition it used and raises QCLJSingleGraphViewModelChanged. Later timer ticks
 * reuse that last condition, so calls that change it decide what the next download requests.
 * New-bottle flags are updated in the cached points before the change is sent to the service; the
 * other setters pass straight through.
 */
using System;
using System.Linq;
using System.Windows.Forms;

using Quavito.Hematology.Applications;
using Quavito.Hematology.CommonTypes;
namespace LabXpertDmuClient
{
    using Quavito.Hematology.LabXpertServices;
    public class QCLJSingleGraphViewModel : IQCLJSingleGraphViewModel
    {
        private static QCLJSingleGraphViewModel instance;

        private string version = string.Empty;
        private LJQCBatchModel qcLJsingleGraphDto;
        /// <summary>
        /// A Windows Forms timer, so Tick runs on the UI thread and the change event reaches
        /// controls on that thread.
        /// </summary>
        private Timer refreshTimer = new Timer();
        private QCPointSelectCondition lastSelectCondition = QCPointSelectCondition.All;

        /// <summary>
        /// QCLJSingle GraphView ModelChanged事件
        /// </summary>
        public event EventHandler QCLJSingleGraphViewModelChanged;

        /// <summary>
        /// QCLJSingleGraphViewModel构造函数
        /// </summary>
        private QCLJSingleGraphViewModel()
        {
            this.refreshTimer.Interval = 500;
            this.refreshTimer.Tick += new EventHandler(this.OnRefreshTimerTick);
        }

        /// <summary>
        /// QCLJSingleGraphViewModel实例
        /// </summary>
        public static QCLJSingleGraphViewModel Instance
        {
            get
            {
                // Created on first access rather than at type load; later calls return the same
                // object.
                if (instance == null)
                {
                    instance = new QCLJSingleGraphViewModel();
                }
                return instance;
            }
        }

        /// <summary>
        /// 获取和设置 QCLJsingleGraphDto
        /// </summary>>
        public LJQCBatchModel QCLJsingleGraphDto
        {
            get
            {
                return this.qcLJsingleGraphDto;
            }
        }

        /// <summary>
        /// 刷新ViewModel
        /// </summary>
        public void RefreshViewModel(QCPointSelectCondition selectCondition)
        {
            bool hasNewViewModel = ClientServiceOP.Instance.QCManagementService.PollLJSingleGraphQCModel(this.qcLJsingleGraphDto == null ? string.Empty : this.qcLJsingleGraphDto.Version);
            if (hasNewViewModel)
            {
                this.qcLJsingleGraphDto = ClientServiceOP.Instance.QCManagementService.GetLJSingleGraphModel(selectCondition);
                // Stored only after a download, so ticks keep asking with the condition the cache
                // was fetched with.
                this.lastSelectCondition = selectCondition;
                if (this.QCLJSingleGraphViewModelChanged != null)
                {
                    this.QCLJSingleGraphViewModelChanged(this, EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// 开启计时器
        /// </summary>>
        public void TimerStart()
        {
            this.refreshTimer.Start();
            // Runs one refresh at once instead of waiting for the first 500 ms tick.
            this.OnRefreshTimerTick(this.refreshTimer, EventArgs.Empty);
        }

        /// <summary>
        /// 关闭计时器
        /// </summary>>
        public void TimerStop()
        {
            this.refreshTimer.Stop();
        }

        public void SetCurrentBatchNo(int fileNo, QCPointSelectCondition selectCondition)
        {
            this.lastSelectCondition = selectCondition;
            ClientServiceOP.Instance.QCManagementService.SetCurrentBatchNo(fileNo);
            this.RefreshViewModel(selectCondition);
        }

        public void SetLJSingleGraphModelPointSelectCondition(QCPointSelectCondition condition)
        {
            // Recorded locally first, so the next tick asks the service for data under the new
            // condition.
            this.lastSelectCondition = condition;
            ClientServiceOP.Instance.QCManagementService.SetLJSingleGraphModelPointSelectCondition(condition);
        }

        public bool SetLJSingleGraphModelParamMeanSd(QCParamVariableRange range, CountChannelType channelType)
        {
            return ClientServiceOP.Instance.QCManagementService.SetLJSingleGraphModelParamMeanSd(range, channelType);
        }

        public bool SetLJSingleGraphModelParamConclusion(QCParamOutOfControlConclusion conclusion, CountChannelType channelType)
        {
            return ClientServiceOP.Instance.QCManagementService.SetLJSingleGraphModelParamConclusion(conclusion, channelType);
        }

        public bool SetLJSingleGraphModelNewBottlePoint(string[] id, bool open, CountChannelType channelType)
        {
            LJQCBatchModel qCLJsingleGraphDto = Instance.QCLJsingleGraphDto;
            // Returns false without calling the service when nothing is cached or the model has no
            // channel list. Below, it also returns false when no channel matches channelType or
            // the matched channel has no points.
            if (qCLJsingleGraphDto == null || qCLJsingleGraphDto.ChannelInfo == null)
            {
                return false;
            }
            QCChannelInfo info = qCLJsingleGraphDto.ChannelInfo.FirstOrDefault<QCChannelInfo>(item => ((CountChannelType)item.Type == channelType));
            if (((info == null) || (info.TestPoints == null)))
            {
                return false;
            }
            foreach (QCPointInfo testPoint in info.TestPoints)
            {
                foreach (string str in id)
                {
                    // Null or empty ids are skipped. Every cached point whose Identifier matches
                    // any id gets IsNewBottle set, so ids {"P1", "", "P3"} mark P1 and P3.
                    if (!string.IsNullOrEmpty(str) && str.Equals(testPoint.Identifier))
                    {
                        testPoint.IsNewBottle = open;
                    }
                }
            }
            // The return value comes only from the service call; the cached flags set above stay
            // even if it returns false.
            return ClientServiceOP.Instance.QCManagementService.SetLJSingleGraphModelNewBottlePoint(id, open, channelType);
        }

        private void OnRefreshTimerTick(object sender, EventArgs e)
        {
            this.RefreshViewModel(this.lastSelectCondition);
        }
    }
}
