/*
 * Holds the quality-control out-of-control state of one instrument: its name, its serial number, a
 * list of per-channel states, an action value and an overall control status. An instance is built
 * either from all five values, with the list and the serial number checked, or as a copy of
 * another instance, which Clone uses and which clones each channel entry. Equality compares all
 * five parts, while the hash code and the text form use only some of them. Because the hash code
 * uses only the serial number, which Equals requires to match, objects that are equal always share
 * a hash code.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quavito.Hematology.Utility;
using System.Globalization;

namespace Quavito.Hematology.CommonTypes
{
    /// <summary>
    /// 设备失控状态
    /// </summary>
    public class QCInstumentOutOfControlStatus : ICloneable, IEquatable<QCInstumentOutOfControlStatus>
    {
        /// <summary>
        /// Starts as an empty string rather than null, because GetHashCode calls GetHashCode on
        /// this value.
        /// </summary>
        private string instrumentSerialNo = string.Empty;
        private string instrumentName = string.Empty;
        /// <summary>
        /// The five-argument constructor stores the caller's list itself, not a copy, so later
        /// changes the caller makes to that list show up here. Only the copy constructor builds a
        /// new list.
        /// </summary>
        private List<QCIVDChannelOutOfControlStatus> ivdChannelControlStatus = new List<QCIVDChannelOutOfControlStatus>();
        private QCOutOfControlStatusAction instrumentOutOfControlAction;
        private QCPointControlStatus instrumentControlStatus;

        /// <summary>
        /// 初始化设备失控状态实例
        /// </summary>
        public QCInstumentOutOfControlStatus()
        {
        }

        /// <summary>
        /// 初始化设备失控状态实例
        /// </summary>
        /// <param name="srcInstrumentName">设备名称</param>
        /// <param name="srcInstrumentSerialNo">设备序列号</param>
        /// <param name="srcIvdChannelControlStatus">体外诊断通道失控状态集合</param>
        /// <param name="srcInstrumentOutOfControlAction">设备失控状态操作</param>
        /// <param name="srcInstrumentControlStatus">设备质控状态</param>
        public QCInstumentOutOfControlStatus(string srcInstrumentName, string srcInstrumentSerialNo, List<QCIVDChannelOutOfControlStatus> srcIvdChannelControlStatus, QCOutOfControlStatusAction srcInstrumentOutOfControlAction, QCPointControlStatus srcInstrumentControlStatus)
        {
            // A null list is rejected. An empty list is accepted, and ToString then shows an empty
            // channel entry.
            if (srcIvdChannelControlStatus == null)
            {
                throw new ArgumentNullException("srcIvdChannelControlStatus");
            }

            // The serial number must be non-empty: null and "" both raise ArgumentNullException.
            // The name is not checked and may be null or empty.
            if (string.IsNullOrEmpty(srcInstrumentSerialNo))
            {
                throw new ArgumentNullException("srcInstrumentSerialNo");
            }

            this.instrumentName = srcInstrumentName;
            this.instrumentSerialNo = srcInstrumentSerialNo;
            this.ivdChannelControlStatus = srcIvdChannelControlStatus;
            this.instrumentOutOfControlAction = srcInstrumentOutOfControlAction;
            this.instrumentControlStatus = srcInstrumentControlStatus;
        }

        /// <summary>
        /// 初始化设备失控状态实例
        /// </summary>
        /// <param name="src">设备质控状态实例</param>
        public QCInstumentOutOfControlStatus(QCInstumentOutOfControlStatus src)
        {
            if (src == null)
            {
                throw new ArgumentNullException("src");
            }

            // The strings and the two status values are assigned directly. Only the channel list
            // is rebuilt.
            this.instrumentName = src.instrumentName;
            this.instrumentSerialNo = src.instrumentSerialNo;
            // Each channel entry is cloned into a new list, so editing the copy's entries leaves
            // the source untouched. If src holds a null list, Select throws ArgumentNullException.
            this.ivdChannelControlStatus = src.ivdChannelControlStatus.Select(info => (QCIVDChannelOutOfControlStatus)info.Clone()).ToList();
            this.instrumentOutOfControlAction = src.instrumentOutOfControlAction;
            this.instrumentControlStatus = src.instrumentControlStatus;
        }

        /// <summary>
        /// 设备名称
        /// </summary>
        public string InstrumentName
        {
            get
            {
                return this.instrumentName;
            }

            set
            {
                this.instrumentName = value;
            }
        }

        /// <summary>
        /// 设备序列号
        /// </summary>
        public string InstrumentSerialNo
        {
            get
            {
                return this.instrumentSerialNo;
            }

            set
            {
                this.instrumentSerialNo = value;
            }
        }

        /// <summary>
        /// 体外诊断通道失控状态集合
        /// </summary>
        public List<QCIVDChannelOutOfControlStatus> IvdChannelControlStatus
        {
            get
            {
                return this.ivdChannelControlStatus;
            }

            set
            {
                // There is no null check here. ToString tolerates a null list, but the copy
                // constructor, and therefore Clone, does not.
                this.ivdChannelControlStatus = value;
            }
        }

        /// <summary>
        /// 设备失控状态操作
        /// </summary>
        public QCOutOfControlStatusAction InstrumentOutOfControlAction
        {
            get
            {
                return this.instrumentOutOfControlAction;
            }

            set
            {
                this.instrumentOutOfControlAction = value;
            }
        }

        /// <summary>
        /// 设备质控状态
        /// </summary>
        public QCPointControlStatus InstrumentControlStatus
        {
            get
            {
                return this.instrumentControlStatus;
            }

            set
            {
                this.instrumentControlStatus = value;
            }
        }

        /// <summary>
        /// 相等运算符重载
        /// </summary>
        /// <param name="obj1">对象实例1</param>
        /// <param name="obj2">对象实例2</param>
        /// <returns>对象相等返回true</returns>
        public static bool operator ==(QCInstumentOutOfControlStatus obj1, QCInstumentOutOfControlStatus obj2)
        {
            // Both operators go to ObjectHelper.Equals, and != is its exact negation, so the two
            // never disagree for the same pair.
            return ObjectHelper.Equals<QCInstumentOutOfControlStatus>(obj1, obj2);
        }

        /// <summary>
        /// 不等运算符重载
        /// </summary>
        /// <param name="obj1">对象实例1</param>
        /// <param name="obj2">对象实例2</param>
        /// <returns>对象不相等返回true</returns>
        public static bool operator !=(QCInstumentOutOfControlStatus obj1, QCInstumentOutOfControlStatus obj2)
        {
            return !ObjectHelper.Equals<QCInstumentOutOfControlStatus>(obj1, obj2);
        }

        #region ICloneable Members
        /// <summary>
        /// 克隆对象实例
        /// </summary>
        /// <returns>克隆对象</returns>
        public object Clone()
        {
            // Clone runs the copy constructor, so the result has its own channel list with cloned
            // entries.
            return new QCInstumentOutOfControlStatus(this);
        }
        #endregion

        #region IEquatable<QCInstumentOutOfControlStatus> Members
        /// <summary>
        /// 判断对象是否相等
        /// </summary>
        /// <param name="other">对象实例</param>
        /// <returns>相等返回true,不相等返回false</returns>
        public bool Equals(QCInstumentOutOfControlStatus other)
        {
            // object.ReferenceEquals is used here instead of ==, because == is overloaded on this
            // type and would call ObjectHelper.Equals. A null argument is never equal.
            if (object.ReferenceEquals(other, null))
            {
                return false;
            }

            // The serial number and the name are compared as ordinal string values. The channel
            // lists go through CollectionAdditory.UniqueCollectionEquals, and the action and the
            // status must also match.
            return
                this.instrumentSerialNo == other.instrumentSerialNo &&
                this.instrumentName == other.instrumentName &&
                CollectionAdditory.UniqueCollectionEquals(this.ivdChannelControlStatus, other.ivdChannelControlStatus) &&
                this.instrumentOutOfControlAction == other.instrumentOutOfControlAction &&
                this.instrumentControlStatus == other.instrumentControlStatus;
        }
        #endregion

        #region override object

        /// <summary>
        /// 判断对象是否相等
        /// </summary>
        /// <param name="obj">对象实例</param>
        /// <returns>相等返回true,不相等返回false</returns>
        public override bool Equals(object obj)
        {
            // An argument of another type becomes null through as, and the typed Equals then
            // returns false.
            return this.Equals(obj as QCInstumentOutOfControlStatus);
        }

        /// <summary>
        /// 获取对象哈希码
        /// </summary>
        /// <returns>哈希码</returns>
        public override int GetHashCode()
        {
            // Only the serial number feeds the hash, so instances that differ only in name,
            // channels, action or status get the same hash code.
            return this.instrumentSerialNo.GetHashCode();
        }

        /// <summary>
        /// 格式化成字符串
        /// </summary>
        /// <returns>字符串</returns>
        public override string ToString()
        {
            // Only the first channel whose status is not InControl is shown. If the list is null,
            // empty or entirely InControl, the {1} slot formats as an empty string. The instrument
            // name is not included.
            QCIVDChannelOutOfControlStatus firstNotEqInControl = this.ivdChannelControlStatus == null ? null : this.ivdChannelControlStatus.FirstOrDefault(s => s.IvdChannelControlStatus != QCPointControlStatus.InControl);
            return string.Format(CultureInfo.CurrentCulture, "QCInstumentOutOfControlStatus(instrumentSerialNo={0}, ivdChannelControlStatus={1}, instrumentOutOfControlAction={2}, instrumentControlStatus={3})", this.instrumentSerialNo, firstNotEqInControl, this.instrumentOutOfControlAction, this.instrumentControlStatus);
        }
        #endregion
    }
}
