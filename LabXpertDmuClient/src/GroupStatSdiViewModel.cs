/*
 * Singleton holding group SDI statistics for one instrument, lot number and group id. It uses the
 * same flow as the precision view model: setting the instrument only forwards the serial to the
 * service, and new or forced criteria fetch at once. A ten-minute WinForms timer polls the service
 * with the held model's version and refetches only when told to. Each fetch raises
 * GroupSdiStatModelChanged. It also exposes the current lot number and a list of lab groups.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using Quavito.Hematology.Applications;
using Quavito.Hematology.CommonTypes;
namespace LabXpertDmuClient
{
    using Quavito.Hematology.LabXpertServices;
    /// <summary>
    /// group stat sdi统计的ViewModel统一处理类，实例化全局，统一编程
    /// </summary>
    public class GroupStatSdiViewModel
    {
        private static readonly GroupStatSdiViewModel instance = new GroupStatSdiViewModel();
        private GroupStatSdiViewModel()
        {
            // 600,000 ms is ten minutes between polls.
            refreshTimer.Interval = 600000;
            refreshTimer.Tick += new EventHandler(OnRefreshTimerTick);
        }

        //变量
        private string currentSerial = string.Empty;
        private string currentLotNo = string.Empty;
        private string currentGroupId = string.Empty;
        private GroupSdiStatModel currentModel;
        private System.Windows.Forms.Timer refreshTimer = new System.Windows.Forms.Timer();

        //事件
        public event EventHandler GroupSdiStatModelChanged;
        private void OnGroupSdiStatModelChanged()
        {
            EventHandler handler = GroupSdiStatModelChanged;
            if (null != handler)
            {
                handler(this, EventArgs.Empty);
            }
        }

        //外部访问的实例
        public static GroupStatSdiViewModel Instance
        {
            get
            {
                return instance;
            }
        }

        //数据访问接口
        public GroupSdiStatModel GroupSdiStatModelDto
        {
            get
            {
                return this.currentModel;
            }
        }

        public string CurrentLotNo
        {
            get
            {
                return currentLotNo;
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

        public void SetCurrentQueryInfo(string lotNo, string groupId, bool isNeedRefresh = false)
        {
            // string.Equals treats null and empty as different, so changing the lot from null to
            // "" counts as a change and triggers a fetch.
            bool isDifferent = (!string.Equals(lotNo, currentLotNo)) ||
                               (!string.Equals(groupId, currentGroupId));

            // The fields are stored before refreshing because RefreshViewModel reads them.
            currentLotNo = lotNo;
            currentGroupId = groupId;

            if (isDifferent || isNeedRefresh)
            {
                RefreshViewModel(true);
            }
        }

        public IEnumerable<GroupInfo> QueryGroupInfo()
        {
            // Returns null while no instrument is set, but an empty list when the service returns
            // no groups, so callers can tell the two cases apart.
            if (string.IsNullOrEmpty(currentSerial))
            {
                return null;
            }

            // GetLabGroups takes no arguments; currentSerial only decides whether the call is
            // made.
            GroupInfo[] groupInfos =  ClientServiceOP.Instance.GroupQulaityService.GetLabGroups();
          
            return null != groupInfos ? groupInfos.ToList() : new List<GroupInfo>();
        }

        /// <summary>
        /// 手动刷新调用
        /// </summary>
        /// <param name="manual">是否主动调用</param>
        public void RefreshViewModel(bool manual = false)
        {

            // If any criterion is empty, the model is cleared without raising the change event.
            if (string.IsNullOrEmpty(currentSerial) || string.IsNullOrEmpty(currentLotNo) || string.IsNullOrEmpty(currentGroupId))
            {
                currentModel = null;
                return;
            }

            // A manual call, or one with no model held yet, always fetches and notifies.
            if (manual || null == currentModel)
            {
                currentModel = ClientServiceOP.Instance.GroupQulaityService.GetGroupSdiStat(currentLotNo, currentGroupId);
                OnGroupSdiStatModelChanged();
                return;
            }

            // Polls with the held model's Version; a false result leaves the model and subscribers
            // untouched.
            bool isNeedRefresh = ClientServiceOP.Instance.GroupQulaityService.PollGroupSdiStat(currentLotNo, currentGroupId, currentModel.Version);
            if (!isNeedRefresh)
            {
                return;
            }

            currentModel = ClientServiceOP.Instance.GroupQulaityService.GetGroupSdiStat(currentLotNo, currentGroupId);
            OnGroupSdiStatModelChanged();
        }

        /// <summary>
        /// 定时器每次轮询
        /// </summary>
        private void OnRefreshTimerTick(object sender, EventArgs e)
        {
            // Timer ticks pass false, so a fetch happens only after a positive poll.
            RefreshViewModel(false);
        }
    

  
    }
}
