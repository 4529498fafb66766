/*
 * Holds the display mode and the begin and end times that frame the monthly quality-control line
 * chart, exchanged through data contracts via three DataMember properties. There are only two
 * constructors, one from explicit values and a copy that Clone uses; there is no parameterless
 * constructor. Equality requires the mode and both times to match, and the hash code relies on the
 * begin time alone.
 */
using System;
using System.Globalization;
using System.Runtime.Serialization;
using Quavito.Hematology.Utility;

namespace Quavito.Hematology.CommonTypes
{
    /// <summary>
    /// 月统计质控折线图显示信息
    /// </summary>
    [DataContract(Namespace = "http://hemalab.example/")]
    public class QCMonthDisplayInfo : IEquatable<QCMonthDisplayInfo>, ICloneable
    {
        private QcMonthDisplayType disPlaytype;
        private DateTime beginTime;
        private DateTime endTime;

        /// <summary>
        /// 初始化月统计质控折线图显示模式实例
        /// </summary>
        /// <param name="type">月统计质控折线图显示模式实例类型</param>
        /// <param name="srcBeginTime">开始时间</param>
        /// <param name="srcEndTime">结束时间</param>
        public QCMonthDisplayInfo(QcMonthDisplayType type, DateTime srcBeginTime, DateTime srcEndTime)
        {
            // Nothing checks that srcBeginTime comes before srcEndTime, so an inverted or
            // zero-length span is stored as given.
            this.disPlaytype = type;
            this.beginTime = srcBeginTime;
            this.endTime = srcEndTime;
        }

        /// <summary>
        /// 初始化月统计质控折线图显示模式实例
        /// </summary>
        /// <param name="src">月统计质控折线图显示模式实例</param>
        public QCMonthDisplayInfo(QCMonthDisplayInfo src)
        {
            if (src == null)
            {
                throw new ArgumentNullException("src");
            }

            this.disPlaytype = src.disPlaytype;
            // The DateTime fields are values, so changing one instance's times never affects the
            // other.
            this.beginTime = src.beginTime;
            this.endTime = src.endTime;
        }

        /// <summary>
        /// 月显示类型
        /// </summary>
        [DataMember]
        public QcMonthDisplayType DisPlaytype
        {
            get
            {
                return this.disPlaytype;
            }

            set
            {
                this.disPlaytype = value;
            }
        }

        /// <summary>
        /// 月显示开始时间
        /// </summary>
        [DataMember]
        public DateTime BeginTime
        {
            get
            {
                return this.beginTime;
            }

            set
            {
                this.beginTime = value;
            }
        }

        /// <summary>
        /// 月显示结束时间
        /// </summary>
        [DataMember]
        public DateTime EndTime
        {
            get
            {
                return this.endTime;
            }

            set
            {
                this.endTime = value;
            }
        }

        /// <summary>
        /// 相等运算符重载
        /// </summary>
        /// <param name="obj1">对象实例1</param>
        /// <param name="obj2">对象实例2</param>
        /// <returns>相等返回true,不相等返回false</returns>
        public static bool operator ==(QCMonthDisplayInfo obj1, QCMonthDisplayInfo obj2)
        {
            // QCMonthlyGraphiclParamRangeInfo.Equals compares its display with ==, which lands
            // here, so changing this operator changes that comparison too.
            return ObjectHelper.Equals<QCMonthDisplayInfo>(obj1, obj2);
        }

        /// <summary>
        /// 不等运算符重载
        /// </summary>
        /// <param name="obj1">对象实例1</param>
        /// <param name="obj2">对象实例2</param>
        /// <returns>不相等返回true,相等返回false</returns>
        public static bool operator !=(QCMonthDisplayInfo obj1, QCMonthDisplayInfo obj2)
        {
            return !ObjectHelper.Equals<QCMonthDisplayInfo>(obj1, obj2);
        }

        #region ICloneable Members

        /// <summary>
        /// 克隆对象实例
        /// </summary>
        /// <returns>克隆对象</returns>
        public object Clone()
        {
            return new QCMonthDisplayInfo(this);
        }

        #endregion

        #region IEquatable<QCMonthDisplayInfo> Members

        /// <summary>
        /// 判断对象是否相等
        /// </summary>
        /// <param name="other">其他对象实例</param>
        /// <returns>相等返回true,不相等返回false</returns>
        public bool Equals(QCMonthDisplayInfo other)
        {
            // A null argument is never equal. ReferenceEquals keeps this check away from the
            // overloaded ==.
            if (object.ReferenceEquals(other, null))
            {
                return false;
            }

            // DateTime comparison is by ticks, so the begin and end times must match to the tick.
            // The Kind of each value is not compared.
            return
                this.disPlaytype == other.disPlaytype &&
                this.beginTime == other.beginTime &&
                this.endTime == other.endTime;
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
            return this.Equals(obj as QCMonthDisplayInfo);
        }

        /// <summary>
        /// 获取哈希码
        /// </summary>
        /// <returns>哈希码</returns>
        public override int GetHashCode()
        {
            // Equal instances have equal begin times and therefore equal hashes. Instances that
            // share a begin time but differ in type or end time collide.
            return this.beginTime.GetHashCode();
        }

        /// <summary>
        /// 转换成字符串
        /// </summary>
        /// <returns>字符串</returns>
        public override string ToString()
        {
            // The text uses the current culture, so the times are written in the user's locale
            // format.
            return string.Format(CultureInfo.CurrentCulture, "QCMonthDisplayInfo(displayType={0}, startTime={1}, endTime={2})", this.disPlaytype, this.beginTime, this.endTime);
        }

        #endregion
    }
}
