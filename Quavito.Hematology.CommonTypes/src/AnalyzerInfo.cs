/*
 * Describes one measurement unit for data-contract serialization: its identity, its IVD devices,
 * its channel and an optional quality-control device. Whether the unit is standalone or linked is
 * derived from ControlDevice rather than stored. The instance also serves as a comparer that
 * orders units by Order.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Quavito.Hematology.CommonTypes
{
    /// <summary>
    /// 测量单元信息
    /// </summary>
    [DataContract(Namespace = "http://contracts.example/")]
    public class AnalyzerInfo : IComparer<AnalyzerInfo>
    {
        /// <summary>
        /// 测量单元标识符
        /// </summary>
        [DataMember]
        public string Identifier { get; set; }

        /// <summary>
        /// 测量单元名称
        /// </summary>
        [DataMember]
        public string Name { get; set; }

        /// <summary>
        /// 排序号
        /// </summary>
        [DataMember]
        public int Order { get; set; }

        /// <summary>
        /// 测量单元的IVD集合
        /// </summary>
        [DataMember]
        public List<IVDInfo> IVDs { get; set; }

        /// <summary>
        /// 通道
        /// </summary>
        [DataMember]
        public AnalyzerChannelType Channel { get; set; }

        /// <summary>
        /// true:单机，false：联机
        /// </summary>
        public bool IsSingle
        {
            get
            {
                // A unit counts as standalone exactly when no control device is attached. This
                // property is not a data member, so it is recomputed on the receiving side.
                return this.ControlDevice == null;
            }
        }
        private bool isSmallLine;
        /// <summary>
        /// 是否为迷你联机
        /// </summary>
        [DataMember]
        public bool IsSmallLine 
        {
            get 
            {
                // True only for an attached Cal3000 or Cal3000Plus device; any other type, or no
                // device, gives false.
                return (this.ControlDevice != null && (ControlDevice.ControlDeviceType == ControlDeviceType.Cal3000 || ControlDevice.ControlDeviceType == ControlDeviceType.Cal3000Plus));
            }
            // Assigned values, including those set during deserialization, are discarded, so the
            // serialized value never overrides what ControlDevice implies.
            set { }
        }

        /// <summary>
        /// 质控设备信息
        /// </summary>
        [DataMember]
        public ControlDeviceInfo ControlDevice { get; set; }

        #region IComparer<AnalyzerInfo> Members

        /// <summary>
        /// Compare测量单元信息。
        /// </summary>
        public int Compare(AnalyzerInfo x, AnalyzerInfo y)
        {
            // Sorts ascending by Order: x.Order 1 and y.Order 3 give -2, so x sorts first. The
            // comparer ignores the instance it is called on.
            return x.Order - y.Order;
        }

        #endregion
    }

}
