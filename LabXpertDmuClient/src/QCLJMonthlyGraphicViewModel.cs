/*
 * Keeps one shared copy of the monthly QC graphic model fetched from QCManagementService, together
 * with the last condition, time range, display type and channel type used to fetch it.
 * SetQCLJMonthlyGraphicModelCondition pushes a new selection to the service. RefreshViewModel
 * refetches the model and raises LJQCMonthlyGraphicViewModelChanged when forced or when a version
 * poll reports new data. A 1000 ms Windows Forms timer, run between TimerStart and TimerStop,
 * repeats that refresh with the remembered values. Per-channel details are fetched lazily into a
 * cache that every refresh empties.
 */
using Quavito.Hematology.Logger;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using Quavito.Hematology.CommonTypes;
namespace LabXpertDmuClient
{
    using Quavito.Hematology.LabXpertServices;
    public class QCLJMonthlyGraphicViewModel
    {
        #region singleton pattern

        private static QCLJMonthlyGraphicViewModel instance;
        private QCLJMonthlyGraphicModel qcLjMonthlyGraphModelDto;
        private QcMonthDisplayType lastDisplayType;
        private InstrumentQCChannelType curQcChannelType;

        private QCLJMonthlyGraphicViewModel() {
            refreshTimer.Interval = REFRESH_TIMER_INTERVAL;
            refreshTimer.Tick += new EventHandler(OnRefreshTimerTick);
        }

        #endregion // singleton pattern

        #region Property

        public static QCLJMonthlyGraphicViewModel Instance {
            get {
                if (instance == null)
                    instance = new QCLJMonthlyGraphicViewModel();
                return instance;
            }
        }

        public QCLJMonthlyGraphicModel QCLjMonthlyGraphModelDto {
            get { return qcLjMonthlyGraphModelDto; }
        }

        #endregion // Property

        #region Event

        public event EventHandler LJQCMonthlyGraphicViewModelChanged;

        #endregion


        #region Method

        public QCChannelInfo GetChannelInfo(string batchIdentifier, CountChannelType channelType, string paramName) {
            var key = new ChannelParamIdentifier(batchIdentifier, channelType, paramName);
            if (!channelDict.ContainsKey(key)) {
                // Lazy defers the service call until Value is read, and the entry stays cached
                // until the next RefreshViewModel clears the dictionary.
                channelDict[key] = new Lazy<QCChannelInfo>(() => ClientServiceOP.Instance.QCManagementService.GetMonthChannelInfo(batchIdentifier, channelType, paramName));
            }
            return channelDict[key].Value;
        }

        public void SetQCLJMonthlyGraphicModelCondition(QCPointSelectCondition condition, QCMonthDisplayInfo displayInfo, InstrumentQCChannelType qcChannelType, bool forceFresh) {
            // Any difference in condition, begin or end time, or display type counts as a change;
            // the initial MaxValue times make the first real call count as changed.
            bool isConditionChanged = lastSelectCondition != condition   // 条件变化
                                      || lastSetBeginTime != displayInfo.BeginTime || lastSetEndTime!= displayInfo.EndTime // 时间变化
                                      || !(lastDisplayType == displayInfo.DisPlaytype); // 两种显示方式之间变化
            bool toBeRefreshed = forceFresh ? true : isConditionChanged;
            if (!toBeRefreshed) {
                return;
            }
            // 记录值
            lastSetBeginTime = displayInfo.BeginTime;
            lastSetEndTime = displayInfo.EndTime;
            lastSelectCondition = condition;
            lastDisplayType = displayInfo.DisPlaytype;

            // A refresh follows only when the service reports changed QC data or the call is
            // forced, and it passes forceFresh true, so it always raises the event. The channel
            // type is remembered only once RefreshViewModel gets past its guard.
            bool qcDataChanged = ClientServiceOP.Instance.QCManagementService.SetQCLJMonthlyGraphicModelCondition(lastSelectCondition, displayInfo, qcChannelType);
            if (qcDataChanged || forceFresh) {
                RefreshViewModel(lastSelectCondition, displayInfo, qcChannelType, true, true);
            }
        }

        public void TimerStart() {
            refreshTimer.Start();
            // One tick runs at once, so the first refresh does not wait the full interval.
            this.OnRefreshTimerTick(refreshTimer, EventArgs.Empty);
        }

        public void TimerStop() {
            refreshTimer.Stop();
        }

        public void RefreshViewModel(QCPointSelectCondition condition, QCMonthDisplayInfo displayInfo, InstrumentQCChannelType qcChannelType, bool needPoll, bool forceFresh) {
            // Unset times (MinValue or MaxValue) or a None channel end the refresh with nothing
            // fetched, which also keeps timer ticks idle before any selection has been set.
            if (displayInfo.BeginTime == DateTime.MinValue || displayInfo.BeginTime == DateTime.MaxValue 
                || displayInfo.EndTime == DateTime.MinValue || displayInfo.EndTime == DateTime.MaxValue || qcChannelType == InstrumentQCChannelType.None) {
                return;
            }

            bool raiseEvent = forceFresh;
            if (!raiseEvent) {
                // Without forcing, the event needs both needPoll and a poll that reports a change
                // against the cached model's version, or against empty when no model is cached.
                raiseEvent = needPoll && ClientServiceOP.Instance.QCManagementService.PollQCLJMonthlyGraphicModel(qcLjMonthlyGraphModelDto == null ? string.Empty : qcLjMonthlyGraphModelDto.Version);
            }

            // The model is refetched and the channel cache emptied on every pass past the guard,
            // even when no event is raised.
            qcLjMonthlyGraphModelDto = ClientServiceOP.Instance.QCManagementService.GetQCLJMonthlyGraphicModel(condition, displayInfo, qcChannelType);
            channelDict.Clear();
            if (raiseEvent) {

                if (LJQCMonthlyGraphicViewModelChanged != null)
                    LJQCMonthlyGraphicViewModelChanged(this, EventArgs.Empty);
            }

            lastSelectCondition = condition;
            lastSetBeginTime = displayInfo.BeginTime;
            lastSetEndTime = displayInfo.EndTime;
            lastDisplayType = displayInfo.DisPlaytype;
            curQcChannelType = qcChannelType;
        }

        #endregion // Method

        private Dictionary<ChannelParamIdentifier, Lazy<QCChannelInfo>> channelDict = new Dictionary<ChannelParamIdentifier, Lazy<QCChannelInfo>>();

        private Timer refreshTimer = new Timer();
        private const int REFRESH_TIMER_INTERVAL = 1000;

        private QCPointSelectCondition lastSelectCondition = QCPointSelectCondition.All;    // 标记上一次的条件选择
        private DateTime lastSetBeginTime = DateTime.MaxValue;
        private DateTime lastSetEndTime = DateTime.MaxValue;

        /// <summary>
        /// Replays the remembered selection with polling on and no forcing, so subscribers hear
        /// only of changes the service reports.
        /// </summary>
        private void OnRefreshTimerTick(object sender, EventArgs e) {
            var displayInfo = new QCMonthDisplayInfo(this.lastDisplayType, this.lastSetBeginTime, this.lastSetEndTime);
            this.RefreshViewModel(this.lastSelectCondition, displayInfo, this.curQcChannelType, true, false);
        }
    }

    public class ChannelParamIdentifier : IEquatable<ChannelParamIdentifier>
    {
        public ChannelParamIdentifier(string identifier, CountChannelType channelType, string paramName) {
            this.BatchIdentifier = identifier;
            this.ChannelType = channelType;
            this.ParamName = paramName;
        }

        /// <summary>
        /// Only BatchIdentifier feeds the hash, with 0 for null or empty, while Equals compares all
        /// three fields. Keys of one batch that differ in channel or parameter share a hash but
        /// stay separate entries.
        /// </summary>
        public override int GetHashCode() {
            if (!string.IsNullOrEmpty(BatchIdentifier))
                return BatchIdentifier.GetHashCode();
            return 0;
        }

        public bool Equals(ChannelParamIdentifier other) {
            return other != null && this.BatchIdentifier == other.BatchIdentifier && this.ChannelType == other.ChannelType && this.ParamName == other.ParamName;
        }

        public string BatchIdentifier { get; set; }

        public CountChannelType ChannelType { get; set; }

        public string ParamName { get; set; }
    }
}
