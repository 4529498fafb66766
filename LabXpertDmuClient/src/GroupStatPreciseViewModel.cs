/*
 * Singleton holding group precision statistics for one instrument, QC material level and group id.
 * Callers first set the instrument, which only forwards the serial to the service, and then set
 * the query criteria. Changed criteria, or a forced refresh, fetch the model at once. A one-hour
 * WinForms timer, started and stopped by callers, asks the service whether the held model's
 * version is stale and refetches only when told to. Every fetch raises GroupPiStatModelChanged,
 * and subscribers read the result through GroupPiStatModelDto.
 */
using System;
using System.Windows.Forms;
using Quavito.Hematology.Utility;

using Quavito.Hematology.Applications;
namespace LabXpertDmuClient
{
    using Quavito.Hematology.LabXpertServices;
    /// <summary>
    /// group stat 精密度统计的ViewModel统一处理类，实例化全局，统一编程
    /// </summary>
    public class GroupStatPreciseViewModel
    {
        /// <summary>
        /// Created once by the static initializer; the private constructor blocks any other
        /// instance.
        /// </summary>
        private static readonly GroupStatPreciseViewModel instance = new GroupStatPreciseViewModel();
        private GroupStatPreciseViewModel() 
        {
            // 3,600,000 ms is one hour between polls.
            refreshTimer.Interval = 3600000;                             //1小时刷新的数据
            refreshTimer.Tick += new EventHandler(OnRefreshTimerTick);
        }

        //变量
        private string currentSerial = string.Empty;
        private QCMaterialLevel currentLevel;
        private string currentGroupId=string.Empty;
        private GroupPiStatModel currentModel;
        private System.Windows.Forms.Timer refreshTimer = new System.Windows.Forms.Timer();

        //事件
        public event EventHandler GroupPiStatModelChanged;
        private void OnGroupPiStatModelChanged()
        {
            // Copying the delegate first means a subscriber removed after the null check cannot
            // cause a null call.
            EventHandler handler = GroupPiStatModelChanged;
            if (null != handler)
            {
                handler(this, EventArgs.Empty);
            }
        }

        //外部访问的实例
        public static GroupStatPreciseViewModel Instance
        {
            get
            {
                return instance;
            }
        }

        //数据访问接口
        public GroupPiStatModel GroupPiStatModelDto
        {
            get
            {
                return this.currentModel;
            }
        }

        //控制定时器
        public void StartTimer()
        {
            this.refreshTimer.Start();
        }

        public void StopTimer()
        {
            this.refreshTimer.Stop();
        }

        //设置当前仪器，不会刷新数据
        public void SetCurrentInstrument(string serial)
        {
            currentSerial = serial;
            ClientServiceOP.Instance.GroupQulaityService.SetCurrentInstrument(currentSerial);
        }

        /// <summary>
        /// 设置当前查询条件
        /// </summary>
        /// <param name="isNeedRefresh">是否即使相同的条件也需要立即刷新model</param>
        public void SetCurrentQueryInfo(QCMaterialLevel level, string groupId,bool isNeedRefresh)
        {
            // For example, if the level and group id both equal the current ones and isNeedRefresh
            // is false, the fields are still assigned but nothing is fetched.
            bool isDifferent = (!Object.Equals(level, currentLevel)) ||
                               (!string.Equals(groupId, currentGroupId));

            // The fields are stored before refreshing because RefreshViewModel reads them.
            currentLevel = level;
            currentGroupId = groupId;

            if (isDifferent || isNeedRefresh)
            {
                // Passing true makes the refresh skip the version poll and fetch directly.
                RefreshViewModel(true);
            }
        }

        /// <summary>
        /// 手动刷新调用
        /// </summary>
        /// <param name="manual">是否主动调用</param>
        public void RefreshViewModel(bool manual = false)
        {
            // If any criterion is missing, the model is cleared without raising the change event.
            if (string.IsNullOrEmpty(currentSerial) || currentLevel == QCMaterialLevel.None || string.IsNullOrEmpty(currentGroupId))
            {
                currentModel = null;
                return;
            }

            // A manual call, or one with no model held yet, always fetches and notifies, even when
            // the data is unchanged.
            if (manual || null == currentModel)
            {
                currentModel = ClientServiceOP.Instance.GroupQulaityService.GetGroupPreciseStat(currentLevel, currentGroupId);
                OnGroupPiStatModelChanged();
                return;
            }

            // Sends the held model's version so the service can report whether newer statistics
            // exist.
            bool isNeedRefresh = ClientServiceOP.Instance.GroupQulaityService.PollGroupPiStat(currentLevel, currentGroupId, currentModel.Vresion);
            if (!isNeedRefresh)
            {
                return;
            }

            currentModel = ClientServiceOP.Instance.GroupQulaityService.GetGroupPreciseStat(currentLevel, currentGroupId);
            OnGroupPiStatModelChanged();
           
        }

        /// <summary>
        /// 定时器每次轮询
        /// </summary>
        private void OnRefreshTimerTick(object sender, EventArgs e)
        {
            // Timer ticks pass false, so they poll first and fetch only when the service reports a
            // change.
            RefreshViewModel(false);
        }


    }
}
