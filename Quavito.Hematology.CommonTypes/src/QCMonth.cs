/*
 * Identifies a statistics month by a year and a month number, and passes through data-contract
 * serialization as those two integers. Neither the constructors nor the setters check ranges, so
 * any pair of ints is accepted, including 0 and 0 from the parameterless constructor. Copying,
 * equality and hashing all work from the same two fields, and Clone goes through the copy
 * constructor.
 */
using System;
using Quavito.Hematology.Utility;
using System.Runtime.Serialization;
using System.Globalization;

namespace Quavito.Hematology.CommonTypes
{
    /// <summary>
    /// 质控统计月信息
    /// </summary>
    [DataContract(Namespace = "http://hemalab.example/")]
    public class QCMonth : ICloneable, IEquatable<QCMonth>
    {
        private int year;
        private int month;

        /// <summary>
        /// 初始化质控统计月实例
        /// </summary>
        public QCMonth()
        {
        }

        /// <summary>
        /// 初始化质控统计月实例
        /// </summary>
        /// <param name="srcYear">年份</param>
        /// <param name="srcMonth">月份</param>
        public QCMonth(int srcYear, int srcMonth)
        {
            // Values are stored as given, so the month is not limited to 1 through 12.
            this.year = srcYear;
            this.month = srcMonth;
        }

        /// <summary>
        /// 初始化质控统计月实例
        /// </summary>
        /// <param name="src">质控统计月实例</param>
        public QCMonth(QCMonth src)
        {
            if (src == null)
            {
                throw new ArgumentNullException("src");
            }

            this.year = src.year;
            this.month = src.month;
        }

        /// <summary>
        /// 年份
        /// </summary>
        [DataMember]
        public int Year
        {
            get
            {
                return this.year;
            }

            set
            {
                this.year = value;
            }
        }

        /// <summary>
        /// 月份
        /// </summary>
        [DataMember]
        public int Month
        {
            get
            {
                return this.month;
            }

            set
            {
                this.month = value;
            }
        }

        /// <summary>
        /// 相等运算符重载
        /// </summary>
        /// <param name="obj1">对象实例1</param>
        /// <param name="obj2">对象实例2</param>
        /// <returns>相等返回true,不相等返回false</returns>
        public static bool operator ==(QCMonth obj1, QCMonth obj2)
        {
            // The operators delegate to ObjectHelper.Equals and are exact negations of each other.
            return ObjectHelper.Equals<QCMonth>(obj1, obj2);
        }

        /// <summary>
        /// 不等运算符重载
        /// </summary>
        /// <param name="obj1">对象实例1</param>
        /// <param name="obj2">对象实例2</param>
        /// <returns>不相等返回true,相等返回ｆａｌｓｅ</returns>
        public static bool operator !=(QCMonth obj1, QCMonth obj2)
        {
            return !ObjectHelper.Equals<QCMonth>(obj1, obj2);
        }

        #region ICloneable Members

        /// <summary>
        /// 克隆对象实例
        /// </summary>
        /// <returns>克隆对象</returns>
        public object Clone()
        {
            return new QCMonth(this);
        }

        #endregion

        #region IEquatable<QCMonth> Members

        /// <summary>
        /// 判断对象是否相等
        /// </summary>
        /// <param name="other">其他对象实例</param>
        /// <returns>相等返回true,不相等返回false</returns>
        public bool Equals(QCMonth other)
        {
            if (object.ReferenceEquals(other, null))
            {
                return false;
            }

            // Both fields must match. A null other is never equal.
            return
                this.year == other.year &&
                this.month == other.month;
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
            return this.Equals(obj as QCMonth);
        }

        /// <summary>
        /// 获取对象哈希码
        /// </summary>
        /// <returns>返回哈希码</returns>
        public override int GetHashCode()
        {
            // Packs the pair as year*100 + month: year 12 and month 3 give 1203. Equal pairs
            // always hash alike. Pairs with a month outside 0 through 99 can collide: (1, 100) and
            // (2, 0) both give 200.
            return (this.year * 100 + month);
        }

        /// <summary>
        /// 转换字符串
        /// </summary>
        /// <returns>字符串</returns>
        public override string ToString()
        {
            // With both ints formatted, the output reads like QCMonth(year=12, month=3).
            return string.Format(CultureInfo.CurrentCulture, "QCMonth(year={0}, month={1})", this.year, this.month);
        }

        #endregion
    }
}
