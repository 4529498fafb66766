/*
 * Holds the main record of one sample: its IDs, type, reference group, sampling, submission and
 * test times, recheck suggestion and emergency state. The parameterless constructor stamps
 * CreateTime with the current time and sets the text fields empty. The copy constructor, Clone and
 * Equals cover the same twelve properties. ComparableSerialNo pads the serial number with leading
 * zeros so that text ordering follows numeric ordering for digit-only serials, and GetHashCode
 * uses SampleID alone.
 */
using System;
using System.Globalization;
using System.Runtime.Serialization;
using Quavito.Hematology.Utility;

namespace Quavito.Hematology.CommonTypes
{
    /// <summary>
    /// <para>样本主记录</para>
    /// </summary>
    [DataContract(Namespace = "http://labxpert.example/")]
    public class SampleInfo : ICloneable, IEquatable<SampleInfo>
    {
        #region 构造
        /// <summary>
        /// 构造函数
        /// </summary>
        public SampleInfo()
        {
            SampleID = string.Empty;
            SerialNumber = string.Empty;
            ItemType = ItemType.None;
            SpecimenType = string.Empty;
            RefGroup = string.Empty;
            RefGroupIndex = null;
            SampleTime = null;
            SubmissionTime = null;
            Submiter = string.Empty;
            // CreateTime is taken from DateTimeHelper.Now when the object is built, so two default
            // instances built at different moments do not compare equal. DataContractSerializer
            // does not run this constructor, so deserialized data without CreateTime gives
            // DateTime.MinValue.
            CreateTime = DateTimeHelper.Now;
            IsSuggestRecheck = false;
            EmergencyState = "";
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="src"></param>
        public SampleInfo(SampleInfo src)
        {
            if (null == src)
            {
                throw new ArgumentNullException("src");
            }

            // Copies by assignment. Every property is a string, an enum or a value type, so the
            // copy shares nothing mutable with the source.
            SampleID = src.SampleID;
            SerialNumber = src.SerialNumber;
            ItemType = src.ItemType;
            SpecimenType = src.SpecimenType;
            RefGroup = src.RefGroup;
            RefGroupIndex = src.RefGroupIndex;
            SampleTime = src.SampleTime;
            SubmissionTime = src.SubmissionTime;
            Submiter = src.Submiter;
            CreateTime = src.CreateTime;
            IsSuggestRecheck = src.IsSuggestRecheck;
            EmergencyState = src.EmergencyState;
        }
        #endregion 构造

        #region 公共属性

        /// <summary>
        /// 样本ID
        /// </summary>
        [DataMember]
        public string SampleID { get; set; }

        /// <summary>
        /// 样本号
        /// </summary>
        [DataMember]
        public string SerialNumber { get; set; }

        /// <summary>
        /// 样本类型
        /// </summary>
        [DataMember]
        public ItemType ItemType { get; set; }

        /// <summary>
        /// 标本类型
        /// </summary>
        [DataMember]
        public string SpecimenType { get; set; }

        /// <summary>
        /// 参考范围组ID
        /// </summary>
        [DataMember]
        public string RefGroup { get; set; }

        /// <summary>
        /// 参考范围组ID索引
        /// </summary>
        [DataMember]
        public int? RefGroupIndex { get; set; }

        /// <summary>
        /// 采样时间
        /// </summary>
        [DataMember]
        public DateTime? SampleTime { get; set; }

        /// <summary>
        /// 送检时间
        /// </summary>
        [DataMember]
        public DateTime? SubmissionTime { get; set; }

        /// <summary>
        /// 送检医生
        /// </summary>
        [DataMember]
        public string Submiter { get; set; }

        /// <summary>
        /// 测试时间
        /// </summary>
        [DataMember]
        public DateTime CreateTime { get; set; }

        /// <summary>
        /// 是否推荐人工复检
        /// </summary>
        [DataMember]
        public bool IsSuggestRecheck { get; set; }

        /// <summary>
        /// 急诊标志
        /// </summary>
        [DataMember]
        public string EmergencyState { get; set; }

        /// <summary>
        /// 可比较的样本号
        /// </summary>
        public string ComparableSerialNo
        {
            get
            {
                // Recomputed from SerialNumber on every read. It has no DataMember attribute, so
                // it is not serialized.
                return ToComparableSerialNo(SerialNumber);
            }
        }
        #endregion 公共属性

        #region Operators

        /// <summary>
        /// Equality
        /// </summary>
        /// <param name="obj1"></param>
        /// <param name="obj2"></param>
        /// <returns></returns>
        public static bool operator ==(SampleInfo obj1, SampleInfo obj2)
        {
            return ObjectHelper.Equals(obj1, obj2);
        }

        /// <summary>
        /// Inequality
        /// </summary>
        /// <param name="obj1"></param>
        /// <param name="obj2"></param>
        /// <returns></returns>
        public static bool operator !=(SampleInfo obj1, SampleInfo obj2)
        {
            return !ObjectHelper.Equals(obj1, obj2);
        }
        #endregion Operators

        #region 公共静态函数

        /// <summary>
        /// ToCompareableSerialNo
        /// </summary>
        /// <param name="serialNo"></param>
        /// <returns></returns>
        public static string ToComparableSerialNo(string serialNo)
        {
            // Left-pads to 25 characters so that ordinal comparison follows numeric order for
            // digit-only serials. "7" becomes 24 zeros then 7, and "12" becomes 23 zeros then 12,
            // so at the 24th character '0' sorts before '1' and 7 comes first. Serials of 25 or
            // more characters are returned unchanged, letters sort by character code, and a null
            // serial throws.
            return serialNo.PadLeft(25, '0');
        }
        #endregion 公共静态函数

        #region ICloneable Members

        /// <summary>
        /// Clone
        /// </summary>
        /// <returns></returns>
        public object Clone()
        {
            return new SampleInfo(this);
        }
        #endregion

        #region IEquatable<SampleInfo> Members

        /// <summary>
        /// Compare to another SampleInfo object
        /// </summary>
        /// <param name="other"></param>
        /// <returns></returns>
        public bool Equals(SampleInfo other)
        {
            if (null == other)
            {
                return false;
            }

            // Every property must match exactly: strings ordinally, nullable times and index when
            // both are null or equal, and CreateTime by ticks, ignoring DateTimeKind.
            if (SampleID == other.SampleID
                && SerialNumber == other.SerialNumber
                && ItemType == other.ItemType
                && SpecimenType == other.SpecimenType
                && RefGroup == other.RefGroup
                && RefGroupIndex == other.RefGroupIndex
                && SampleTime == other.SampleTime
                && SubmissionTime == other.SubmissionTime
                && Submiter == other.Submiter
                && CreateTime == other.CreateTime
                && IsSuggestRecheck == other.IsSuggestRecheck
                && EmergencyState == other.EmergencyState)
            {
                return true;
            }

            return false;
        }
        #endregion

        #region Object Members

        /// <summary>
        /// Compare to another SampleInfo object
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public override bool Equals(object obj)
        {
            return Equals(obj as SampleInfo);
        }

        /// <summary>
        /// HashCode
        /// </summary>
        /// <returns></returns>
        public override int GetHashCode()
        {
            // Hashes SampleID only, which agrees with Equals. SampleID must be non-null; the
            // parameterless constructor starts it as an empty string.
            return SampleID.GetHashCode();
        }

        /// <summary>
        /// Convert to  string
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // The invariant culture gives the times one layout on every machine;
            // ComparableSerialNo is not included.
            return string.Format(CultureInfo.InvariantCulture, @"SampleInfo(SampleID={0}, SerialNumber={1}, ItemType={2}, " +
@"SpecimenType={3}, RefGroup={4}, RefGroupIndex={5}, SampleTime={6}, " +
@"SubmissionTime={7}, Submiter={8}, CreateTime={9}, IsSuggestRecheck={10}, EmergencyState={11})",
                                 SampleID,
                                 SerialNumber,
                                 ItemType,
                                 SpecimenType,
                                 RefGroup,
                                 RefGroupIndex,
                                 SampleTime,
                                 SubmissionTime,
                                 Submiter,
                                 CreateTime,
                                 IsSuggestRecheck,
                                 EmergencyState);
        }
        #endregion
    }
}
