/*
 * Singleton that holds the XB multi-QC batch model. RefreshViewModel loads or clears the batch
 * depending on the lowest bit of the channel type, and raises ViewModelChanged after every call.
 * SortedDateSet and ChannelCount are recomputed from the held batch each time they are read. The
 * type uses OperatorModelBase's parameterless constructor, so its timer, if Init is called, keeps
 * the 3000 ms default.
 */
using System;
using System.Collections.Generic;

using Quavito.Hematology.Applications;
using Quavito.Hematology.CommonTypes;
namespace LabXpertDmuClient
{
    using Quavito.Hematology.LabXpertServices;
    /// <summary>
    /// XB Multi QC Data计算处理类，实例化全局，统一编程
    /// </summary>
    public class XBMultiQCViewModel : OperatorModelBase
    {
        private static readonly XBMultiQCViewModel instance = new XBMultiQCViewModel();
        private XBMultiQCViewModel(){}


        //变量
        private XBQCBatchModel data = null;

        //事件
        public event EventHandler ViewModelChanged;

        //外部访问的实例
        public static XBMultiQCViewModel Instance
        {
            get
            {
                return instance;
            }
        }

        public XBQCBatchModel Data
        {
            get
            {
                return data;
            }
        }

        public SortedSet<DateTime> SortedDateSet
        {
            get
            {
                // Builds a new set on each read, so repeated reads rescan every channel.
                return GetSortedDateSet(data);
            }
        }

        public int ChannelCount
        {
            get
            {
                // Never below 1. With no data, no channel info or an empty channel list the result
                // is 1; with three channels it is 3.
                int count = 1;
                if (null!=data && null!=data.ChannelInfo && data.ChannelInfo.Count>0)
                {
                    count = data.ChannelInfo.Count;
                }
                return count;
            }
        }

        /// <summary>
        /// 获取数据的时间集合
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public SortedSet<DateTime> GetSortedDateSet(XBQCBatchModel data)
        {
            // A SortedSet drops duplicates and keeps ascending order. Two channels with a point at
            // the same time give one entry.
            SortedSet<DateTime> resutl = new SortedSet<DateTime>();
            if (null == data || null == data.ChannelInfo)
            {
                return resutl;
            }
            foreach (QCChannelInfo channel in data.ChannelInfo)
            {
                // Channels without test points add no dates.
                if (null == channel.TestPoints)
                {
                    continue;
                }
                foreach (QCPointInfo point in channel.TestPoints)
                {
                    resutl.Add(point.Time);
                }
            }
            return resutl;
        }

        /// <summary>
        /// 复合质控数据查询，返回数据
        /// </summary>
        public void RefreshViewModel(InstrumentQCChannelType qcChannelType)
        {
            // Only the lowest bit is tested. A value of 3 gives 3 & 1 = 1 and fetches; a value of
            // 2 gives 0 and clears the data.
            if (((int)qcChannelType & 1) != 1)
            {
                data = null;
            }
            else
            {
                data = ClientServiceOP.Instance.QCManagementService.GetXBMultiQCModel();
            }
            
            // Subscribers are notified whether the data was loaded or cleared.
            EventHandler handler = ViewModelChanged;
            if (null != handler)
            {
                handler(this, EventArgs.Empty);
            }

        }

    }
}
