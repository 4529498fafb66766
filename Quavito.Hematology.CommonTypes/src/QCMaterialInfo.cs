/*
 * Describes a quality-control material by lot number, expiry date, level and source, and is
 * exchanged through data-contract serialization via its four DataMember properties. Three
 * constructors give an empty instance, an instance from explicit values, or a copy, which Clone
 * uses; the copy assigns each field directly. Equality compares all four fields, while the hash
 * code uses only the lot number.
 */
using System;
using Quavito.Hematology.Utility;
using System.Runtime.Serialization;
using System.Globalization;

namespace Quavito.Hematology.CommonTypes
{
    /// <summary>
    /// 质控物信息
    /// </summary>
    [DataContract(Namespace = "http://hemalab.example/")]
    public class QCMaterialInfo : IEquatable<QCMaterialInfo>, ICloneable
    {
        /// <summary>
        /// The lot number is the only field that feeds GetHashCode.
        /// </summary>
        private string lotNo;
        private DateTime validDate;
        private QCMaterialLevel level;
        private QCMaterialSource source;

        /// <summary>
        /// 初始化质控物信息实例
        /// </summary>
        public QCMaterialInfo()
        {
            // The starting values are an empty lot and the earliest day DateTime can represent.
            // DataContractSerializer does not run constructors, so a deserialized instance does
            // not get these starting values.
            this.lotNo = string.Empty;
            this.validDate = DateTime.MinValue.Date;
        }

        /// <summary>
        /// 初始化质控物信息实例
        /// </summary>
        /// <param name="srcLotNo">质控物批号</param>
        /// <param name="srcValidDate">失效日期</param>
        /// <param name="srcLevel">水平</param>
        /// <param name="srcSource">来源</param>
        public QCMaterialInfo(string srcLotNo, DateTime srcValidDate, QCMaterialLevel srcLevel, QCMaterialSource srcSource)
        {
            this.lotNo = string.Empty;
            this.validDate = DateTime.MinValue.Date;
            // A null lot number throws ArgumentNullException, while an empty string is accepted.
            // The date is stored as given, with no range check.
            if (srcLotNo == null)
            {
                throw new ArgumentNullException("srcLotNo");
            }

            this.lotNo = srcLotNo;
            this.validDate = srcValidDate;
            this.level = srcLevel;
            this.source = srcSource;
        }

        /// <summary>
        /// 初始化质控物信息实例
        /// </summary>
        /// <param name="src">质控物对象实例</param>
        public QCMaterialInfo(QCMaterialInfo src)
        {
            this.lotNo = string.Empty;
            this.validDate = DateTime.MinValue.Date;

            if (src == null)
            {
                throw new ArgumentNullException("src");
            }

            // Fields are assigned directly. Strings are immutable, so sharing lotNo with src does
            // not tie the two instances together.
            this.lotNo = src.lotNo;
            this.validDate = src.validDate;
            this.level = src.level;
            this.source = src.source;
        }

        /// <summary>
        /// 质控物批号
        /// </summary>
        [DataMember]
        public string LotNo
        {
            get
            {
                return this.lotNo;
            }

            set
            {
                this.lotNo = value;
            }
        }

        /// <summary>
        /// 失效日期
        /// </summary>
        [DataMember]
        public DateTime ValidDate
        {
            get
            {
                return this.validDate;
            }

            set
            {
                this.validDate = value;
            }
        }

        /// <summary>
        /// 水平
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
        /// 来源
        /// </summary>
        [DataMember]
        public QCMaterialSource Source
        {
            get
            {
                return this.source;
            }

            set
            {
                this.source = value;
            }
        }

        /// <summary>
        /// 相等运算符重载
        /// </summary>
        /// <param name="obj1">对象实例1</param>
        /// <param name="obj2">对象实例2</param>
        /// <returns>相等返回ｔｒｕｅ，不相等返回false</returns>
        public static bool operator ==(QCMaterialInfo obj1, QCMaterialInfo obj2)
        {
            // == and != both go through ObjectHelper.Equals, with != negating the result, so they
            // always give opposite answers.
            return ObjectHelper.Equals<QCMaterialInfo>(obj1, obj2);
        }

        /// <summary>
        /// 不等运算符重载
        /// </summary>
        /// <param name="obj1">对象实例1</param>
        /// <param name="obj2">对象实例2</param>
        /// <returns>不相等返回true,相等返回false</returns>
        public static bool operator !=(QCMaterialInfo obj1, QCMaterialInfo obj2)
        {
            return !ObjectHelper.Equals<QCMaterialInfo>(obj1, obj2);
        }

        #region ICloneable Members

        /// <summary>
        /// 克隆对象实例
        /// </summary>
        /// <returns>克隆对象</returns>
        public object Clone()
        {
            return new QCMaterialInfo(this);
        }

        #endregion

        #region IEquatable<QCMaterialInfo> Members

        /// <summary>
        /// 判断对象是否相等
        /// </summary>
        /// <param name="other">其他对象实例</param>
        /// <returns>相等返回true,不相等返回false</returns>
        public bool Equals(QCMaterialInfo other)
        {
            // ReferenceEquals keeps the null test away from the overloaded ==. A null other is
            // never equal.
            if (object.ReferenceEquals(other, null))
            {
                return false;
            }

            // DateTime == compares ticks only, so two dates with the same ticks but a different
            // Kind count as equal. Lot numbers are compared as ordinal strings, so case matters.
            return
                this.lotNo == other.lotNo &&
                this.validDate == other.validDate &&
                this.level == other.level &&
                this.source == other.source;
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
            // An argument of another type becomes null through as, so it compares unequal.
            return this.Equals(obj as QCMaterialInfo);
        }

        /// <summary>
        /// 获取哈希码
        /// </summary>
        /// <returns>哈希码</returns>
        public override int GetHashCode()
        {
            // Equal instances share a lot number and therefore a hash code. Instances that differ
            // only in date, level or source collide.
            return this.lotNo.GetHashCode();
        }

        /// <summary>
        /// 转换成字符串
        /// </summary>
        /// <returns>字符串</returns>
        public override string ToString()
        {
            // The text is formatted with the current culture, so the date part follows the user's
            // locale settings.
            return string.Format(CultureInfo.CurrentCulture, "QCMaterialInfo(lotNo={0}, validDate={1}, level={2}, source={3})", this.lotNo, this.validDate, this.level, this.source);
        }

        #endregion

    }
}
