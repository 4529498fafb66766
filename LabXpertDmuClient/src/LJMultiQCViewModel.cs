/*
 * Keeps one shared copy of the multi-channel LJ QC batch model fetched from the QC management
 * service and tells listeners when it changes. RefreshViewModel asks the service whether a model
 * newer than the cached version exists, and only then downloads it and raises ViewModelChanged. It
 * runs on each count-timer tick from the base class, and after the batch number or QC points are
 * changed through this class. Read-only properties derive chart data from the cached model: the
 * channel count and the sorted set of point times used as the horizontal axis. The remaining
 * setters pass straight through to the service.
 */
using System;
using System.Collections.Generic;

using Quavito.Hematology.Applications;
using Quavito.Hematology.CommonTypes;
namespace LabXpertDmuClient
{
    using Quavito.Hematology.LabXpertServices;
    /// <summary>
    /// LJ Multi QC model
    /// </summary>
    public class LJMultiQCViewModel : OperatorModelBase
    {
        #region 单例
        /// <summary>
        /// Created when the type is first used; the private constructor makes this the only
        /// instance.
        /// </summary>
        private static readonly LJMultiQCViewModel instance = new LJMultiQCViewModel();

        private LJMultiQCViewModel()
        {
        }

        public static LJMultiQCViewModel Instance
        {
            get
            {
                return instance;
            }
        }
        #endregion

        /// <summary>
        /// 当ViewModel发生变化时触发此事件
        /// </summary>
        public event EventHandler ViewModelChanged;

        public event EventHandler ViewDisplayParamChanged;

        private LJQCBatchModel data;

        /// <summary>
        /// Zero or negative means no local value, and the getter then asks the service on every
        /// read.
        /// </summary>
        private int lastUseableQCBatchNo;

        /// <summary>
        /// 获取Model数据
        /// </summary>>
        public LJQCBatchModel Data
        {
            get
            {
                return this.data;
            }
        }

        /// <summary>
        /// 图形横坐标刻度数据集
        /// </summary> 
        public SortedSet<DateTime> SortedDateSet
        {
            get
            {
                return GetSortedDateSet(this.data);
            }
        }

        /// <summary>
        /// 实际质控通道数目
        /// </summary>
        public int ChannelCount
        {
            get
            {
                // Defaults to 1 so layouts always have at least one channel. Null data, a null
                // ChannelInfo or an empty list all give 1, while three channels give 3.
                int count = 1;
                if (this.data != null)
                {
                    if (this.data.ChannelInfo != null && this.data.ChannelInfo.Count > 0)
                    {
                        count = this.data.ChannelInfo.Count;
                    }
                }
                return count;
            }
        }

        /// <summary>
        /// 获取最近一批质控号
        /// </summary>
        public int LastUseableQCBatchNo
        {
            get
            {
                if (this.lastUseableQCBatchNo <= 0)
                {
                    return ClientServiceOP.Instance.QCManagementService.GetCurrentBatchNo();
                }
                else
                {
                    return this.lastUseableQCBatchNo;
                }
            }
            set
            {
                this.lastUseableQCBatchNo = value;
            }
        }

        /// <summary>
        /// 获取横坐标时间轴
        /// </summary>
        /// <returns>The sorted set</returns>
        public SortedSet<DateTime> GetSortedDateSet(LJQCBatchModel data)
        {
            // Times are collected from AnalyzingChannelInfo, not ChannelInfo. The set drops
            // duplicates and keeps ascending order. Points at 9:00 in one channel and at 9:00 and
            // 10:00 in another give two axis ticks, 9:00 then 10:00. Null data or null lists give
            // an empty set.
            SortedSet<DateTime> dateList = new SortedSet<DateTime>();
            if (data != null)
            {
                if (data.AnalyzingChannelInfo != null)
                {
                    foreach (QCChannelInfo info in data.AnalyzingChannelInfo)
                    {
                        if (info.TestPoints != null)
                        {
                            foreach (QCPointInfo point in info.TestPoints)
                            {
                                dateList.Add(point.Time);
                            }
                        }
                    }
                }
            }
            return dateList;
        }

        /// <summary>
        /// Refresh view model
        /// </summary>
        public void RefreshViewModel()
        {
            // The cached version lets the service answer whether anything changed. When it reports
            // nothing new, the method returns without replacing data or raising the event.
            string version = this.data == null ? string.Empty : this.data.Version;
            bool hasNewViewModel = ClientServiceOP.Instance.QCManagementService.PollLJMultiQCModel(version);
            if (!hasNewViewModel)
            {
                return;
            }
            this.data = ClientServiceOP.Instance.QCManagementService.GetLJMultiQCModel();
            if (this.ViewModelChanged != null)
            {
                this.ViewModelChanged(this, EventArgs.Empty); 
            }
        }

        public void SetCurrentBatchNo(int fileNo)
        {
            ClientServiceOP.Instance.QCManagementService.SetCurrentBatchNo(fileNo);
            // Refreshing right after the change lets the view pick up the newly selected batch, if
            // the service reports a new version.
            this.RefreshViewModel();
        }

        public bool SetNewBottle(string[] id, bool newBottle)
        {
            return ClientServiceOP.Instance.QCManagementService.SetLJMultiQCNewBottle(id, newBottle);
        }

        public bool SetLJPointsForQC(Dictionary<CountChannelType, string[]> points)
        {
            bool result = ClientServiceOP.Instance.QCManagementService.SetLJPointsForQC(points);
            // The cache is refreshed only when the service accepts the points; a false result
            // leaves the view unchanged.
            if (result)
            {
                this.RefreshViewModel();
            }
            return result;
        }

        public bool Communicate(CountChannelType channel, string pointIdenty)
        {
            return ClientServiceOP.Instance.QCManagementService.Communicate(channel, pointIdenty);
        }

        /// <summary>
        /// Update display param
        /// </summary>
        public void UpdateDisplayParam()
        {
            // Only raises ViewDisplayParamChanged and fetches no data, so listeners redraw from
            // the current cache.
            if (this.ViewDisplayParamChanged != null)
            {
                this.ViewDisplayParamChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// On Count Timer Tick
        /// </summary>
        /// <param name="state">The State</param>
        protected override void OnCountTimerTick(object state)
        {
            // Serialises timer-driven refreshes on this instance, so overlapping ticks do not
            // fetch and replace data at the same time.
            lock (this)
            {
                RefreshViewModel();
            }
        }
    }
}
