/*
 * Carries two inputs used together when showing filter conditions: the IVDInfo list and a map from
 * each InstrumentType to its ReportType array in display order. The constructor replaces both
 * initial empty collections with its arguments, so a null argument makes the matching property
 * return null rather than an empty collection.
 */
using Quavito.Hematology.CommonTypes;
namespace LabXpertDmuClient
{
    using System.Collections.Generic;
    using Quavito.Hematology.LabXpertServices;

    /// <summary>
    /// FilterConnditionShowContext 类
    /// </summary>
    internal class FilterConnditionShowContext
    {
        /// <summary>
        /// IVDInfo集合
        /// </summary>
        private List<IVDInfo> ivds = new List<IVDInfo>();

        /// <summary>
        /// 设备类型与可用数据类型，在右侧显示的优先级
        /// </summary>
        private Dictionary<InstrumentType, ReportType[]> instrumentReportTypes
                 = new Dictionary<InstrumentType, ReportType[]>();

        /// <summary>
        /// 类实例构造函数
        /// </summary>
        /// <param name="ivds">IVDInfo集合</param>
        /// <param name="instrumentReportTypes">设备类型与可用数据类型，在右侧显示的优先级</param>
        public FilterConnditionShowContext(List<IVDInfo> ivds, Dictionary<InstrumentType, ReportType[]> instrumentReportTypes)
        {
            // The references are kept, not copied, so later changes the caller makes to the list
            // or dictionary show through Ivds and InstrumentReportTypes.
            this.ivds = ivds;
            this.instrumentReportTypes = instrumentReportTypes;
        }

        /// <summary>
        /// 获取或设置IVDInfo集合
        /// </summary>
        public List<IVDInfo> Ivds
        {
            get
            {
                return this.ivds;
            }

            set
            {
                this.ivds = value;
            }
        }

        /// <summary>
        /// 获取或设置设备类型与可用数据类型，在右侧显示的优先级
        /// </summary>
        public Dictionary<InstrumentType, ReportType[]> InstrumentReportTypes
        {
            get
            {
                return this.instrumentReportTypes;
            }

            set
            {
                this.instrumentReportTypes = value;
            }
        }
    }
}
