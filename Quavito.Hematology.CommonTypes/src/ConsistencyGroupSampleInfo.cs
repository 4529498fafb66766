/*
 * Pairs a sample ID with an analysis mode. Clone copies both strings, and equality compares both
 * with ordinal string equality. The hash uses the sample ID alone, so it stays consistent with
 * Equals.
 */
using System;
using System.Globalization;
using System.Runtime.Serialization;
using Quavito.Hematology.Utility;

namespace Quavito.Hematology.CommonTypes
{
    /// <summary>
    /// Both properties are data members, so both travel when the object is serialized.
    /// </summary>
    [DataContract(Namespace = "http://hemolab.example/")]
    public class ConsistencyGroupSampleInfo : ICloneable, IEquatable<ConsistencyGroupSampleInfo>
    {
        /// <summary>
        /// Both fields start as empty strings rather than null.
        /// </summary>
        string sampleID = String.Empty;
        string analyzeMode = string.Empty;
        /// <summary>
        /// 样本号，不可为空
        /// </summary>
        [DataMember]
        public string SampleID
        {
            get { return sampleID; }
            set { sampleID = value; }
        }

        /// <summary>
        /// 要检测的的样本类型
        /// </summary>
        [DataMember]
        public string AnalyzeMode
        {
            get { return analyzeMode; }
            set { analyzeMode = value; }
        }

        /// <summary>
        /// 克隆出新对象
        /// </summary>
        /// <returns></returns>
        public object Clone()
        {
            // Strings are immutable, so copying the references is enough to make the clone
            // independent.
            return new ConsistencyGroupSampleInfo
            {
                sampleID = this.sampleID,
                analyzeMode = this.analyzeMode
            };
        }

        #region 实现IEquatable接口
        /// <summary>
        /// 指定的对象是否等于当前对象(IEquatable成员)
        /// </summary>
        /// <param name="other">要进行比较的对象</param>
        /// <returns>如果当前对象等于 other 参数，则为 true；否则为 false。</returns>
        public bool Equals(ConsistencyGroupSampleInfo other)
        {
            if (object.ReferenceEquals(other, null))
            {
                return false;
            }
            // Comparison is ordinal and case-sensitive; two null IDs count as equal.
            return (this.sampleID == other.sampleID) &&
                this.analyzeMode == other.analyzeMode;
        }

        /// <summary>
        /// 指定的对象是否等于当前对象(Object重载)
        /// </summary>
        /// <param name="obj">要进行比较的对象</param>
        /// <returns>如果当前 <see cref="System.Object"/> 等于 obj，则为 true；否则为 false。</returns>
        public override bool Equals(object obj)
        {
            return Equals(obj as ConsistencyGroupSampleInfo);
        }

        /// <summary>
        /// 获取此实例的哈希代码(Object重载)
        /// </summary>
        /// <returns>32 位有符号的整数哈希值。</returns>
        public override int GetHashCode()
        {
            // A null ID hashes to 0; otherwise the hash comes from the ID alone.
            if (this.SampleID != null)
            {
                return this.SampleID.GetHashCode();
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// 以字符串形式获取此实例的信息。(Object重载)
        /// </summary>
        /// <returns>表示当前对象的字符串。</returns>
        public override String ToString()
        {
            // Culture-specific formatting applies only to how the two strings are inserted into
            // the text.
            return String.Format(
                CultureInfo.CurrentCulture,
                "ConsistencyGroupSampleInfo(SampleID={0}, AnalyzeMode={1}",
                this.sampleID,
                this.analyzeMode);
        }
        #endregion

        #region static 成员
        /// <summary>
        /// Both operators delegate to ObjectHelper.Equals.
        /// </summary>
        public static bool operator ==(ConsistencyGroupSampleInfo obj1, ConsistencyGroupSampleInfo obj2)
        {
            return ObjectHelper.Equals<ConsistencyGroupSampleInfo>(obj1, obj2);
        }

        public static bool operator !=(ConsistencyGroupSampleInfo obj1, ConsistencyGroupSampleInfo obj2)
        {
            return !ObjectHelper.Equals<ConsistencyGroupSampleInfo>(obj1, obj2);
        }

        #endregion
    }
}
