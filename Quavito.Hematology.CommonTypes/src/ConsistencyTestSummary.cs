/*
 * Summarises one test: identifier, instrument serial, selection state, actual analysis time and
 * type. Clone copies all five fields, and Equals compares all five. The hash uses only the
 * identifier, which agrees with Equals. ConsistencyGroupRelatedSample relies on this Equals when
 * comparing summary lists.
 */
using System;
using System.Globalization;
using System.Runtime.Serialization;
using Quavito.Hematology.Utility;

namespace Quavito.Hematology.CommonTypes
{
    /// <summary>
    /// 结果核对时Test的摘要信息
    /// </summary>
    [DataContract(Namespace = "http://hemolab.example/")]
    public class ConsistencyTestSummary : IEquatable<ConsistencyTestSummary>
    {
        private string testIdentifier = string.Empty;
        private string instrumentSerialNo = String.Empty;
        /// <summary>
        /// Neither enum field is set explicitly, so both start at their enum's zero value.
        /// </summary>
        private TestSeclectState selectedState;
        private TestType type;
        /// <summary>
        /// Null means no analysis time has been recorded.
        /// </summary>
        private DateTime? analyseTime = null;
        /// <summary>
        /// 结果核对标识
        /// [标识,从测试里获取]
        /// </summary>
        [DataMember]
        public String TestIdentifier
        {
            get { return testIdentifier; }
            set { testIdentifier = value; }
        }

        /// <summary>
        /// 仪器序列号
        /// </summary>
        [DataMember]
        public String InstrumentSerialNo
        {
            get { return instrumentSerialNo; }
            set { instrumentSerialNo = value; }
        }

        /// <summary>
        /// 结果核对选择状态
        /// </summary>
        [DataMember]
        public TestSeclectState SelectedState
        {
            get { return selectedState; }
            set { selectedState = value; }
        }

        /// <summary>
        /// 测试结果实际的分析时间
        /// </summary>
        [DataMember]
        public DateTime? AnalyseTime
        {
            get { return analyseTime; }
            set { analyseTime = value; }
        }

        /// <summary>
        /// 结果核对Test类型
        /// </summary>
        [DataMember]
        public TestType Type
        {
            get { return type; }
            set { type = value; }
        }

        /// <summary>
        /// 克隆
        /// </summary>
        /// <returns></returns>
        public object Clone()
        {
            // Every field is a string or value type, so copying the fields gives an independent
            // summary.
            return new ConsistencyTestSummary
            {
                testIdentifier = this.testIdentifier,
                instrumentSerialNo = this.instrumentSerialNo,
                selectedState = this.selectedState,
                analyseTime = this.analyseTime,
                type = this.type
            };
        }

        #region 实现IEquatable接口
        /// <summary>
        /// 指定的对象是否等于当前对象(IEquatable成员)
        /// </summary>
        /// <param name="other">要进行比较的对象</param>
        /// <returns>如果当前对象等于 other 参数，则为 true；否则为 false。</returns>
        public bool Equals(ConsistencyTestSummary other)
        {
            if (object.ReferenceEquals(other, null))
            {
                return false;
            }
            // Nullable DateTime equality counts two nulls as equal; all five fields must match.
            return (this.testIdentifier == other.testIdentifier) &&
                (this.instrumentSerialNo == other.instrumentSerialNo) &&
                (this.selectedState == other.selectedState) &&
                (this.analyseTime == other.analyseTime) &&
                (this.type == other.type);
        }

        /// <summary>
        /// 指定的对象是否等于当前对象(Object重载)
        /// </summary>
        /// <param name="obj">要进行比较的对象</param>
        /// <returns>如果当前 <see cref="System.Object"/> 等于 obj，则为 true；否则为 false。</returns>
        public override bool Equals(object obj)
        {
            return this.Equals(obj as ConsistencyTestSummary);
        }

        /// <summary>
        /// 获取此实例的哈希代码(Object重载)
        /// </summary>
        /// <returns>32 位有符号的整数哈希值。</returns>
        public override int GetHashCode()
        {
            // Summaries with the same identifier share a hash even if they differ in the other
            // fields.
            return this.testIdentifier.GetHashCode();
        }

        /// <summary>
        /// 以字符串形式获取此实例的信息。(Object重载)
        /// </summary>
        /// <returns>表示当前对象的字符串。</returns>
        public override String ToString()
        {
            // A null analysis time prints as empty text.
            return String.Format(
                CultureInfo.CurrentCulture,
                "ConsistencyTestSummary(TestIdentifier={0}, InstrumentSerialNo={1}, SelectedState={2}, AnalyseTime={3}, Type={4}",
                this.testIdentifier,
                this.instrumentSerialNo,
                this.selectedState,
                this.analyseTime,
                this.type);
        }
        #endregion

        #region static 成员
        /// <summary>
        /// Both operators delegate to ObjectHelper.Equals.
        /// </summary>
        public static bool operator ==(ConsistencyTestSummary obj1, ConsistencyTestSummary obj2)
        {
            return ObjectHelper.Equals<ConsistencyTestSummary>(obj1, obj2);
        }

        public static bool operator !=(ConsistencyTestSummary obj1, ConsistencyTestSummary obj2)
        {
            return !ObjectHelper.Equals<ConsistencyTestSummary>(obj1, obj2);
        }

        #endregion
    }
}
