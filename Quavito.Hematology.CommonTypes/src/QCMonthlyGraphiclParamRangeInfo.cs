/*
 * Groups the settings for one parameter on the monthly quality-control chart: identifier, result
 * field number, count channel, display window, point filter, value range and material level. A new
 * instance sets its display to the current calendar month in Lot mode and gets a fresh range
 * object. The copy constructor, which Clone uses, clones the display and range so a copy can be
 * edited on its own. Equality compares every field, using the nested types' own == operators for
 * the display and range, while the hash code uses only the channel type.
 */
using System;
using System.Globalization;
using System.Runtime.Serialization;
using Quavito.Hematology.Utility;

namespace Quavito.Hematology.CommonTypes
{
    /// <summary>
    /// 月质控图参数设置类
    /// </summary>
    [DataContract(Namespace = "http://hemalab.example/")]
    public class QCMonthlyGraphiclParamRangeInfo : IEquatable<QCMonthlyGraphiclParamRangeInfo>, ICloneable
    {
        /// <summary>
        /// Stays null after the parameterless constructor until it is set.
        /// </summary>
        private string identifier;
        private int fielNo;
        private CountChannelType channelType;
        private QCMonthDisplayInfo display;
        private QCPointSelectCondition pointSelectCondition;
        private QCParamVariableRange range;
        private QCMaterialLevel level;

        /// <summary>
        /// 初始化月质控图参数设置实例
        /// </summary>
        public QCMonthlyGraphiclParamRangeInfo()
        {
            // The window comes from the month that DateTimeHelper.Now reports at construction, and
            // it does not move afterwards.
            DateTime now = DateTimeHelper.Now;

            // The window begins at midnight on day 1 of that month.
            DateTime begin = new DateTime(now.Year, now.Month, 1, 0, 0, 0);
            // The window ends at the last millisecond of the month. For a 30-day month DaysInMonth
            // gives 30, so the end is day 30 at 23:59:59.999; February in a leap year gives day
            // 29.
            DateTime end = new DateTime(now.Year, now.Month, DateTime.DaysInMonth(now.Year, now.Month), 23, 59, 59, 999);
            // Lot is the starting display type for a new instance.
            this.display = new QCMonthDisplayInfo(QcMonthDisplayType.Lot, begin, end);
            // A fresh range object makes Range non-null by default. The identifier, point filter
            // and level keep their default values.
            this.range = new QCParamVariableRange();
        }

        /// <summary>
        /// 初始化月质控图参数设置实例
        /// </summary>
        /// <param name="src">月质控图参数设置实例</param>
        public QCMonthlyGraphiclParamRangeInfo(QCMonthlyGraphiclParamRangeInfo src)
        {
            if (src == null)
            {
                throw new ArgumentNullException("src");
            }

            this.identifier = src.identifier;
            this.fielNo = src.fielNo;
            this.channelType = src.channelType;
            // Display and Range are cloned, so the copy and the source do not share these
            // instances.
            this.display = src.display == null ? null : (QCMonthDisplayInfo)src.display.Clone();
            // The point filter is assigned directly rather than cloned.
            this.pointSelectCondition = src.pointSelectCondition;
            this.range = src.range == null ? null : (QCParamVariableRange)src.range.Clone();
            this.level = src.level;
        }

        /// <summary>
        /// 参数标识
        /// </summary>
        [DataMember]
        public string Identifier
        {
            get
            {
                return this.identifier;
            }

            set
            {
                this.identifier = value;
            }
        }

        /// <summary>
        /// 结果域字段数
        /// </summary>
        [DataMember]
        public int FielNo
        {
            get
            {
                return this.fielNo;
            }

            set
            {
                this.fielNo = value;
            }
        }

        /// <summary>
        /// 计数通道类型
        /// </summary>
        [DataMember]
        public CountChannelType ChannelType
        {
            get
            {
                return this.channelType;
            }

            set
            {
                this.channelType = value;
            }
        }

        /// <summary>
        /// 折线显示模式
        /// </summary>
        [DataMember]
        public QCMonthDisplayInfo Display
        {
            get
            {
                return this.display;
            }

            set
            {
                this.display = value;
            }
        }

        /// <summary>
        /// 范围条件
        /// </summary>
        [DataMember]
        public QCParamVariableRange Range
        {
            get
            {
                return this.range;
            }

            set
            {
                this.range = value;
            }
        }

        /// <summary>
        /// 点筛选条件
        /// </summary>
        [DataMember]
        public QCPointSelectCondition PointSelectCondition
        {
            get
            {
                return this.pointSelectCondition;
            }

            set
            {
                this.pointSelectCondition = value;
            }
        }

        /// <summary>
        /// 质控物级别
        /// </summary>
        [DataMember]
        public QCMaterialLevel Level
        {
            get
            {
                return this.level;
            }

            set
            {
                this.level = value;
            }
        }

        /// <summary>
        /// 相等运算符重载
        /// </summary>
        /// <param name="obj1">对象实例1</param>
        /// <param name="obj2">对象实例2</param>
        /// <returns>相等返回true,不等返回false</returns>
        public static bool operator ==(QCMonthlyGraphiclParamRangeInfo obj1, QCMonthlyGraphiclParamRangeInfo obj2)
        {
            return ObjectHelper.Equals<QCMonthlyGraphiclParamRangeInfo>(obj1, obj2);
        }

        /// <summary>
        /// 不等运算符重载
        /// </summary>
        /// <param name="obj1">对象实例1</param>
        /// <param name="obj2">对象实例2</param>
        /// <returns>不相等返回true,相等返回false</returns>
        public static bool operator !=(QCMonthlyGraphiclParamRangeInfo obj1, QCMonthlyGraphiclParamRangeInfo obj2)
        {
            return !ObjectHelper.Equals<QCMonthlyGraphiclParamRangeInfo>(obj1, obj2);
        }

        #region ICloneable Members

        /// <summary>
        /// 克隆对象实例
        /// </summary>
        /// <returns>克隆对象</returns>
        public object Clone()
        {
            // Clone goes through the copy constructor, so its Display is a separate instance from
            // the source's.
            return new QCMonthlyGraphiclParamRangeInfo(this);
        }

        #endregion

        #region IEquatable<QCMonthlyGraphiclParamRangeInfo> Members

        /// <summary>
        /// 判断对象是否相等
        /// </summary>
        /// <param name="other">其他对象实例</param>
        /// <returns>相等返回true,不相等返回false</returns>
        public bool Equals(QCMonthlyGraphiclParamRangeInfo other)
        {
            // A null other is never equal.
            if (object.ReferenceEquals(other, null))
            {
                return false;
            }

            // display is compared through QCMonthDisplayInfo's overloaded ==, which calls
            // ObjectHelper.Equals, and range through the == that QCParamVariableRange provides.
            // The other fields are compared directly.
            return
                this.identifier == other.identifier &&
                this.fielNo == other.fielNo &&
                this.channelType == other.channelType &&
                this.display == other.display &&
                this.range == other.range &&
                this.pointSelectCondition == other.pointSelectCondition &&
                this.level == other.level;
        }
        #endregion

        #region override object

        /// <summary>
        /// 比较对象相等性
        /// </summary>
        /// <param name="obj">比较对象</param>
        /// <returns>相等返回true,不相等返回false</returns>
        public override bool Equals(object obj)
        {
            return this.Equals(obj as QCMonthlyGraphiclParamRangeInfo);
        }

        /// <summary>
        /// 获取哈希码
        /// </summary>
        /// <returns>哈希码</returns>
        public override int GetHashCode()
        {
            // Equal instances share a channel type, so they hash alike. Every instance on the same
            // channel type gets the same hash.
            return this.channelType.GetHashCode();
        }

        /// <summary>
        /// 转换成字符串
        /// </summary>
        /// <returns>字符串</returns>
        public override string ToString()
        {
            // The display and range are written using their own ToString. A null one leaves its
            // slot empty.
            return string.Format(CultureInfo.CurrentCulture, "QCMonthlyGraphiclParamRangeInfoL(identifier = {0}, fielNo={1}, channelType={2}, display={3}, pointSelectCondition = {4}, range = {5}, level = {6})", this.identifier, this.fielNo, this.channelType, this.display, this.pointSelectCondition, this.range, this.level);
        }

        #endregion
    }
}
