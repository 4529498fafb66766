/*
 * Records one sample tied to a group: its identifier, creation time and the test summaries
 * selected for it. GetConsistencyTestSummary looks up a summary by test identifier. Clone builds a
 * new list of cloned summaries. Equality compares identifier, time and the summary lists element
 * by element in order, and the hash uses the identifier alone.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Runtime.Serialization;
using Quavito.Hematology.Utility;

namespace Quavito.Hematology.CommonTypes
{
    /// <summary>
    /// 质控组关联的样本测试
    /// </summary>
    [DataContract(Namespace = "http://hemolab.example/")]
    public class ConsistencyGroupRelatedSample : IEquatable<ConsistencyGroupRelatedSample>
    {
        /// <summary>
        /// Defaults are an empty identifier, DateTime.MinValue and an empty summary list.
        /// </summary>
        private string sampleIdentifier = string.Empty;
        private DateTime sampleCreateTime = DateTime.MinValue;
        private List<ConsistencyTestSummary> relatedTestSummarys = new List<ConsistencyTestSummary>();
        /// <summary>
        /// 样本Identifier
        /// </summary>
        [DataMember]
        public String SampleIdentifier
        {
            get { return sampleIdentifier; }
            set { sampleIdentifier = value; }
        }
        /// <summary>
        /// 样本的CreateTime
        /// </summary>
        [DataMember]
        public DateTime SampleCreateTime
        {
            get { return sampleCreateTime; }
            set { sampleCreateTime = value; }
        }
        /// <summary>
        /// 选中的Tests的标识
        /// </summary>
        [DataMember]
        public List<ConsistencyTestSummary> RelatedTestSummarys
        {
            get { return relatedTestSummarys; }
            set { relatedTestSummarys = value; }
        }

        /// <summary>
        /// 获取Test摘要记录
        /// </summary>
        /// <param name="testIdentifier"></param>
        /// <returns></returns>
        public ConsistencyTestSummary GetConsistencyTestSummary(string testIdentifier)
        {
            // This is a linear search with ordinal identifier matching; if identifiers repeat,
            // only the first summary is returned, and null comes back when none match.
            return relatedTestSummarys.FirstOrDefault(p => p.TestIdentifier == testIdentifier);
        }

        /// <summary>
        /// 克隆出新对象
        /// </summary>
        /// <returns></returns>
        public object Clone()
        {
            ConsistencyGroupRelatedSample ret = new ConsistencyGroupRelatedSample();
            ret.sampleIdentifier = sampleIdentifier;
            ret.sampleCreateTime = sampleCreateTime;

            List<ConsistencyTestSummary> retRelatedTestSummarys = new List<ConsistencyTestSummary>();
            // Each summary is cloned, so the copy's list and its items can change without
            // affecting this sample.
            foreach (var item in relatedTestSummarys)
            {
                retRelatedTestSummarys.Add((ConsistencyTestSummary)item.Clone());
            }

            ret.relatedTestSummarys = retRelatedTestSummarys;

            return ret;
        }

        #region 实现IEquatable接口
        /// <summary>
        /// 指定的对象是否等于当前对象(IEquatable成员)
        /// </summary>
        /// <param name="other">要进行比较的对象</param>
        /// <returns>如果当前对象等于 other 参数，则为 true；否则为 false。</returns>
        public bool Equals(ConsistencyGroupRelatedSample other)
        {
            if (object.ReferenceEquals(other, null))
            {
                return false;
            }
            // SequenceEqual is order-sensitive and uses ConsistencyTestSummary.Equals, so the same
            // summaries in a different order make the samples unequal.
            return (this.sampleIdentifier == other.sampleIdentifier) &&
                this.sampleCreateTime == other.sampleCreateTime &&
                this.relatedTestSummarys.SequenceEqual(other.relatedTestSummarys);
        }

        /// <summary>
        /// 指定的对象是否等于当前对象(Object重载)
        /// </summary>
        /// <param name="obj">要进行比较的对象</param>
        /// <returns>如果当前 <see cref="System.Object"/> 等于 obj，则为 true；否则为 false。</returns>
        public override bool Equals(object obj)
        {
            return this.Equals(obj as ConsistencyGroupRelatedSample);
        }

        /// <summary>
        /// 获取此实例的哈希代码(Object重载)
        /// </summary>
        /// <returns>32 位有符号的整数哈希值。</returns>
        public override int GetHashCode()
        {
            // The hash uses the identifier alone, which agrees with Equals; a null identifier
            // hashes to 0.
            return SampleIdentifier == null ? 0 : SampleIdentifier.GetHashCode();
        }

        /// <summary>
        /// 以字符串形式获取此实例的信息。(Object重载)
        /// </summary>
        /// <returns>表示当前对象的字符串。</returns>
        public override String ToString()
        {
            // The list is formatted with List<T>.ToString, which prints the type name rather than
            // the summaries themselves.
            return String.Format(
                CultureInfo.CurrentCulture,
                "ConsistencyGroupRelatedSample(SampleIdentifier={0}, CreateTime={1}, SelectedTestIds={2}",
                this.sampleIdentifier,
                this.sampleCreateTime,
                this.relatedTestSummarys);
        }
        #endregion

        #region static 成员
        /// <summary>
        /// Both operators delegate to ObjectHelper.Equals.
        /// </summary>
        public static bool operator ==(ConsistencyGroupRelatedSample obj1, ConsistencyGroupRelatedSample obj2)
        {
            return ObjectHelper.Equals<ConsistencyGroupRelatedSample>(obj1, obj2);
        }

        public static bool operator !=(ConsistencyGroupRelatedSample obj1, ConsistencyGroupRelatedSample obj2)
        {
            return !ObjectHelper.Equals<ConsistencyGroupRelatedSample>(obj1, obj2);
        }

        #endregion
    }
}
