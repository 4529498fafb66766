/*
 * Holds one parameter's name, unit and ordered list of range sections, and finds the section that
 * a measured value falls in. FindParamRangeSection walks the sections in list order. When the
 * caller's unit differs from the stored one, it converts each section's bounds, and an absolute
 * offset, through UnitConvertor. It then compares the value with FloatCompare.FmtCompare at the
 * given digit count and returns a new section built from the converted numbers. The copy
 * constructor and Clone deep-copy the section list. Equality compares name, unit and section
 * lists, while the hash uses the name alone.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using Quavito.Hematology.Utility;

namespace Quavito.Hematology.CommonTypes
{
    /// <summary>
    /// 质控图参数组的参数区间实体类
    /// </summary>
    [DataContract(Namespace = "http://hemolab.example/")]
    public class ConsistencyGroupInControlParamRange : ICloneable,
        IEquatable<ConsistencyGroupInControlParamRange>
    {
        /// <summary>
        /// Keeps the field defaults: empty name, empty unit and an empty section list.
        /// </summary>
        public ConsistencyGroupInControlParamRange()
        {
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="srcParamName">参数名</param>
        /// <param name="srcUnit">单位</param>
        /// <param name="srcParamRangeSections">容差区间集合</param>
        public ConsistencyGroupInControlParamRange(string srcParamName, string srcUnit,
            List<ConsistencyInControlParamRangeSection> srcParamRangeSections)
        {
            // The name must be non-empty, but the unit only has to be non-null, so an empty unit
            // is accepted.
            if (string.IsNullOrEmpty(srcParamName))
            {
                throw new ArgumentException("srcParamName");
            }

            if (srcUnit == null)
            {
                throw new ArgumentNullException("srcUnit");
            }
            paramName = srcParamName;
            unit = srcUnit;
            // The list reference is stored as given, not copied, so later changes the caller makes
            // to it show up here; a null list is accepted.
            paramRangeSections = srcParamRangeSections;
        }

        /// <summary>
        /// 构造复制
        /// </summary>
        /// <param name="src"></param>
        public ConsistencyGroupInControlParamRange(ConsistencyGroupInControlParamRange src)
        {
            if (null == src)
            {
                throw new ArgumentNullException("src");
            }

            paramName = src.paramName;
            unit = src.unit;
            // Each section is cloned so the copy shares no section objects with the source; a null
            // list stays null.
            paramRangeSections = src.paramRangeSections == null
                ? null : src.paramRangeSections.Select(n => (ConsistencyInControlParamRangeSection)n.Clone()).ToList();
        }

        #region  information property

        string paramName = string.Empty;
        [DataMember]
        public string ParamName
        {
            get { return paramName; }
            set { paramName = value; }
        }


        string unit = string.Empty;
        [DataMember]
        public string Unit
        {
            get { return unit; }
            set { unit = value; }
        }

        /// <summary>
        /// The setter accepts null, which FindParamRangeSection treats the same as an empty list
        /// and answers with null.
        /// </summary>
        List<ConsistencyInControlParamRangeSection> paramRangeSections = new List<ConsistencyInControlParamRangeSection>();
        [DataMember]
        public List<ConsistencyInControlParamRangeSection> ParamRangeSections
        {
            get { return paramRangeSections; }
            set { paramRangeSections = value; }
        }
        #endregion

        #region interface ICloneable

        public object Clone()
        {
            return new ConsistencyGroupInControlParamRange(this);
        }

        #endregion

        #region interface IEquatable
        /// <summary>
        /// 指定的对象是否等于当前对象(IEquatable成员)
        /// </summary>
        /// <param name="other">要进行比较的对象</param>
        /// <returns>如果当前对象等于 other 参数，则为 true；否则为 false。</returns>
        public bool Equals(ConsistencyGroupInControlParamRange other)
        {
            if (object.ReferenceEquals(other, null))
            {
                return false;
            }
            // Name and unit use ordinal, case-sensitive string equality; the section lists are
            // compared by the CollectionAdditory helper.
            return (this.paramName == other.paramName) &&
                (this.unit == other.unit) &&
                (CollectionAdditory.UniqueCollectionEqualsIncludingNull(this.paramRangeSections,
                    other.paramRangeSections));
        }

        /// <summary>
        /// 指定的对象是否等于当前对象(Object重载)
        /// </summary>
        /// <param name="obj">要进行比较的对象</param>
        /// <returns>如果当前 <see cref="System.Object"/> 等于 obj，则为 true；否则为 false。</returns>
        public override bool Equals(object obj)
        {
            return Equals(obj as ConsistencyGroupInControlParamRange);
        }

        /// <summary>
        /// 获取此实例的哈希代码(Object重载)
        /// </summary>
        /// <returns>32 位有符号的整数哈希值。</returns>
        public override int GetHashCode()
        {
            // Hashing on the name alone agrees with Equals, because objects that compare equal
            // always share the name.
            if (this.ParamName != null)
            {
                return this.ParamName.GetHashCode();
            }
            return 0;
        }

        #endregion

        #region common method

        /// <summary>
        /// 找出数值落在的区间段
        /// </summary>
        /// <param name="value"></param>
        /// <param name="valueUnit"></param>
        /// <returns></returns>
        public ConsistencyInControlParamRangeSection FindParamRangeSection(double value, string valueUnit, int digital)
        {
            // With no sections there is nothing to match, so the result is the same null as a
            // value outside every section.
            if (paramRangeSections == null || paramRangeSections.Count <= 0)
            {
                return null;
            }

            // String inequality is ordinal, so units that differ only in letter case still trigger
            // conversion.
            bool needConvertUnit = this.unit != valueUnit;

            foreach (ConsistencyInControlParamRangeSection sectionItem in paramRangeSections)
            {
                // 查看数值是否落在了Low or Upper之内
                double? low = sectionItem.Low;
                // Bounds are kept in this object's unit and converted into valueUnit, so the
                // comparison happens in the caller's unit.
                double? upper = sectionItem.Upper;
                if (needConvertUnit)
                {
                    // 填充值单位换算
                    low = (double?)UnitConvertor.UnitConvert(paramName, unit, valueUnit, low);
                    upper = (double?)UnitConvertor.UnitConvert(paramName, unit, valueUnit, upper);
                }

                // A null stored bound leaves that side open. The lower bound is inclusive: only
                // values that compare below it skip the section.
                if (sectionItem.Low != null && FloatCompare.FmtCompare(value, low.Value, digital) < 0)
                {
                    continue;
                }

                // The upper bound is exclusive: with sections [0,10) and [10,20), a value that
                // FmtCompare reports equal to 10 skips the first section and lands in the second.
                if (sectionItem.Upper != null && FloatCompare.FmtCompare(value, upper.Value, digital) >= 0)
                {
                    continue;
                }
                double? offsetValue;
                // Only absolute offsets carry a unit and get converted; a percent offset is copied
                // as it is.
                if (sectionItem.OffsetValType == OffsetType.AbsoluteVal && needConvertUnit)
                {
                    // 填充值单位换算
                    offsetValue = (double?)UnitConvertor.UnitConvert(paramName,unit, valueUnit, sectionItem.OffsetValue);
                }
                else
                {
                    offsetValue = sectionItem.OffsetValue;
                }
                // The first section that contains the value wins, so list order settles overlaps.
                // A fresh section is returned, and changing it never touches the stored one.
                ConsistencyInControlParamRangeSection result = new ConsistencyInControlParamRangeSection(low, upper, offsetValue, sectionItem.OffsetValType);
                return result;
            }

            // Reached when the value lies outside every section.
            return null;
        }

        #endregion

        #region static 成员
        /// <summary>
        /// Both operators delegate to ObjectHelper.Equals, so == and != stay in step with each
        /// other.
        /// </summary>
        public static bool operator ==(ConsistencyGroupInControlParamRange obj1, ConsistencyGroupInControlParamRange obj2)
        {
            return ObjectHelper.Equals<ConsistencyGroupInControlParamRange>(obj1, obj2);
        }

        public static bool operator !=(ConsistencyGroupInControlParamRange obj1, ConsistencyGroupInControlParamRange obj2)
        {
            return !ObjectHelper.Equals<ConsistencyGroupInControlParamRange>(obj1, obj2);
        }

        #endregion
    }
}
