using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Linq;
using Quavito.Hematology.Utility;

namespace Quavito.Hematology.CommonTypes
{
    /// <summary>
    /// The QC state of one count channel: its test points, plus ranges, conclusions, rule codes and
    /// validity, each kept per parameter. The dictionaries are keyed by parameter name.
    /// </summary>
    [DataContract(Namespace = ContractNamespace.CommonContractNamespce)]
    public class QCChannelInfo
    {
        #region Fields
        private CountChannelType type;
        private QCChannelState state;
        private List<QCPointInfo> testPoints;
        /// <summary>
        /// These initialisers give the default constructor empty collections, but testPoints starts
        /// null. Deserialization skips initialisers, so members missing from the payload stay null.
        /// </summary>
        private Dictionary<string, QCParamVariableRange> paramRangeInfo = new Dictionary<string, QCParamVariableRange>();
        private Dictionary<string, QCParamVariableRange> statisticsParamRangeInfo = new Dictionary<string, QCParamVariableRange>();
        private List<QCParamOutOfControlConclusion> paramOutOfControlConclusion = new List<QCParamOutOfControlConclusion>();
        private List<QCParamLostRuleCode> paramLostRuleCode = new List<QCParamLostRuleCode>();
        private Dictionary<string, bool> paramControlState = new Dictionary<string, bool>();
        #endregion

        #region Constructors
        public QCChannelInfo()
        {
        }

        /// <summary>
        /// The caller's collections are stored by reference, without copying. Later changes the
        /// caller makes to them show through this instance.
        /// </summary>
        public QCChannelInfo(CountChannelType type, QCChannelState state, List<QCPointInfo> testPoints, Dictionary<string, QCParamVariableRange> paramRangeInfo,
                            List<QCParamOutOfControlConclusion> paramOutOfControlConclusion, List<QCParamLostRuleCode> paramLostRuleCode, Dictionary<string, QCParamVariableRange> statisticsParamRangeInfo, Dictionary<string, bool> paramState)
        {
            this.type = type;
            this.state = state;
            this.testPoints = testPoints;
            this.paramRangeInfo = paramRangeInfo;
            this.paramOutOfControlConclusion = paramOutOfControlConclusion;
            this.paramLostRuleCode = paramLostRuleCode;
            this.statisticsParamRangeInfo = statisticsParamRangeInfo;
            this.paramControlState = paramState;
        }

        /// <summary>
        /// 复制构造
        /// </summary>
        /// <param name="src">
        /// 待复制的通道质控品统计信息实体
        /// </param>
        /// <remarks>
        /// src不能为null
        /// </remarks>
        public QCChannelInfo(QCChannelInfo src)
        {
            // The copy is deep. A null collection on src stays null in the copy, but every
            // element and dictionary value must be non-null, since each one is cloned.
            if (src == null)
            {
                throw new ArgumentNullException("src");
            }

            this.type = src.type;
            this.state = src.state;
            this.testPoints = src.testPoints == null ? null : src.testPoints.Select(p => (QCPointInfo)p.Clone()).ToList();
            // ToDictionary builds with the default string comparer. A source dictionary created
            // with another comparer, such as a case-insensitive one, loses that comparer in the
            // copy.
            this.paramRangeInfo = src.paramRangeInfo == null ? null : src.paramRangeInfo.ToDictionary(p => p.Key, p => (QCParamVariableRange)p.Value.Clone());
            this.paramOutOfControlConclusion = src.paramOutOfControlConclusion == null ? null : src.paramOutOfControlConclusion.Select(p => (QCParamOutOfControlConclusion)p.Clone()).ToList();
            this.paramLostRuleCode = src.paramLostRuleCode == null ? null : src.paramLostRuleCode.Select(p => (QCParamLostRuleCode)p.Clone()).ToList();
            this.statisticsParamRangeInfo = src.statisticsParamRangeInfo == null ? null : src.statisticsParamRangeInfo.ToDictionary(p => p.Key, p => (QCParamVariableRange)p.Value.Clone());
            // The bool values are copied as they are, because only the dictionary itself needs to
            // be new.
            this.paramControlState = src.paramControlState == null ? null : src.paramControlState.ToDictionary(p => p.Key, p => p.Value);
        }
        #endregion

        #region Properties
        /// <summary>
        /// 通道类型
        /// </summary>
        [DataMember]
        public CountChannelType Type
        {
            get { return this.type; }
            set { this.type = value; }
        }

        /// <summary>
        /// 质控通道状态
        /// </summary>
        [DataMember]
        public QCChannelState State
        {
            get { return this.state; }
            set { this.state = value; }
        }

        /// <summary>
        /// 检测点数
        /// </summary>
        [DataMember]
        public List<QCPointInfo> TestPoints
        {
            get { return this.testPoints; }
            set { this.testPoints = value; }
        }

        /// <summary>
        /// 累积品各参数极限值，key:参数名，Value:参数极限值
        /// </summary>
        [DataMember]
        public Dictionary<string, QCParamVariableRange> ParamRangeInfo
        {
            get { return this.paramRangeInfo; }
            set { this.paramRangeInfo = value; }
        }

        /// <summary>
        /// 统计值各项极限值，key:参数名，Value:参数极限值
        /// </summary>
        [DataMember]
        public Dictionary<string, QCParamVariableRange> StatisticsParamRangeInfo
        {
            get { return this.statisticsParamRangeInfo; }
            set { this.statisticsParamRangeInfo = value; }
        }

        /// <summary>
        /// key:参数名，Value:实验的有效状态(True为有效，False为无效)
        /// </summary>
        [DataMember]
        public Dictionary<string, bool> ParamControlState
        {
            get { return this.paramControlState; }
            set { this.paramControlState = value; }
        }

        /// <summary>
        /// 统计值超控的（E检查结果)结论
        /// </summary>
        [DataMember]
        public List<QCParamOutOfControlConclusion> ParamOutOfControlConclusion
        {
            get { return this.paramOutOfControlConclusion; }
            set { this.paramOutOfControlConclusion = value; }
        }

        /// <summary>
        /// 规则失控状态代码(L-J图参数)
        /// </summary>
        [DataMember]
        public List<QCParamLostRuleCode> ParamLostRuleCode
        {
            get { return this.paramLostRuleCode; }
            set { this.paramLostRuleCode = value; }
        }

        #endregion

        #region Operator

        /// <summary>
        /// Equality
        /// </summary>
        /// <param name="obj1">invocation target</param>
        /// <param name="obj2">argument</param>
        /// <returns>true if equal</returns>
        public static bool operator ==(QCChannelInfo obj1, QCChannelInfo obj2)
        {
            return ObjectHelper.Equals(obj1, obj2);
        }

        /// <summary>
        /// Inequality
        /// </summary>
        /// <param name="obj1">invocation target</param>
        /// <param name="obj2">argument</param>
        /// <returns>true if unequal</returns>
        public static bool operator !=(QCChannelInfo obj1, QCChannelInfo obj2)
        {
            return !ObjectHelper.Equals(obj1, obj2);
        }

        /// <summary>
        /// Implements ICloneable.Clone() interface
        /// </summary>
        /// <returns>clone object</returns>
        public object Clone()
        {
            // Clone copies through the copy constructor, so the clone shares no collection or
            // element with this instance.
            return new QCChannelInfo(this);
        }

        /// <summary>
        /// Indicates whether the current object is equal to another object of the same type.
        /// </summary>
        /// <param name="other">An object to compare with this object.</param>
        /// <returns>true if the current object is equal to the other parameter; otherwise, false.</returns>
        public bool Equals(QCChannelInfo other)
        {
            if (Object.ReferenceEquals(other, null))
            {
                return false;
            }

            // Type and state are plain value checks, and they run first so that a mismatch there
            // skips the collection helpers. The dictionaries are compared key by key against the
            // other instance.
            return this.type == other.type
                && this.state == other.state
                && CollectionAdditory.OrderEqualsIncludingNull(this.testPoints, other.testPoints)
                && CollectionAdditory.DictionaryEqualsIncludingNull(this.paramRangeInfo, other.paramRangeInfo)
                && CollectionAdditory.UniqueCollectionEqualsIncludingNull(this.ParamOutOfControlConclusion, other.ParamOutOfControlConclusion)
                && CollectionAdditory.UniqueCollectionEqualsIncludingNull(this.ParamLostRuleCode, other.ParamLostRuleCode)
                && CollectionAdditory.DictionaryEqualsIncludingNull(this.statisticsParamRangeInfo, other.statisticsParamRangeInfo)
                && CollectionAdditory.DictionaryEqualsIncludingNull(this.paramControlState, other.paramControlState);
        }

        /// <summary>
        /// Determines whether the specified object is equal to the current object.
        /// </summary>
        /// <param name="obj">The object to compare with the current object.</param>
        /// <returns>true if the specified object is equal to the current object; otherwise, false.</returns>
        public override bool Equals(object obj)
        {
            return this.Equals(obj as QCChannelInfo);
        }

        /// <summary>
        /// Serves as a hash function for a particular type.
        /// </summary>
        /// <returns>A hash code for the current <see cref="QCChannelInfo"/>.</returns>
        public override int GetHashCode()
        {
            // Only the channel type is hashed, which agrees with Equals because equal instances
            // have equal types. All channels of the same type share one hash bucket.
            return this.type.GetHashCode();
        }

        /// <summary>
        /// Returns a <see cref="System.String"/> that represents this instance.
        /// </summary>
        /// <returns>
        /// A <see cref="System.String"/> that represents this instance.
        /// </returns>
        public override string ToString()
        {
            // Only type and state are shown. The collections are left out to keep log lines short.
            return string.Format(System.Globalization.CultureInfo.CurrentCulture,
                "QCChannelInfo(CountChannelType={0}, state={1})",
                this.type,
                this.state);
        }
        #endregion
    }
}
