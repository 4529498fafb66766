using System;
using System.Runtime.Serialization;
using Quavito.Hematology.Utility;
namespace Quavito.Hematology.CommonTypes
{
    /// <summary>
    /// QCComputeTargetValueCondition(计算靶值的条件)
    /// </summary>
    [DataContract(Namespace = ContractNamespace.CommonContractNamespce)]
    public class QCComputeTargetValueCondition : IEquatable<QCComputeTargetValueCondition>, ICloneable
    {
        #region Fields
        /// <summary>
        /// 通道的参数项
        /// </summary>
        private string paraName;

        /// <summary>
        /// 通道类型
        /// </summary>
        private CountChannelType channelType;

        /// <summary>
        /// Start time of the query
        /// </summary>
        private DateTime startTime;

        /// <summary>
        /// End time of the query
        /// </summary>
        private DateTime endTime;

        private QCPointSelectCondition pointSelectCondition;
        #endregion

        #region Constructors

        /// <summary>
        /// paraName stays null until it is set, and GetHashCode needs it non-null. Deserialization
        /// skips this constructor, so a field missing from the payload stays at its default.
        /// </summary>
        public QCComputeTargetValueCondition()
        {
        }

        /// <summary>
        /// Start and end are stored as given. Nothing here checks that start precedes end, so
        /// callers must keep that order.
        /// </summary>
        public QCComputeTargetValueCondition(string paraName, CountChannelType channelType, DateTime startTime, DateTime endTime, QCPointSelectCondition pointSelectCondition)
        {
            this.paraName = paraName;
            this.channelType = channelType;
            this.startTime = startTime;
            this.endTime = endTime;
            this.pointSelectCondition = pointSelectCondition;
        }

        /// <summary>
        /// 复制构造
        /// </summary>
        /// <param name="src">
        /// 待复制的质控项目计算靶值过滤条件实体
        /// </param>
        /// <remarks>
        /// src不能为null
        /// </remarks>
        public QCComputeTargetValueCondition(QCComputeTargetValueCondition src)
        {
            // A null source is rejected before any field is read, which also keeps Clone from
            // copying a null.
            if (src == null)
            {
                throw new ArgumentNullException("src");
            }

            this.paraName = src.paraName;
            this.channelType = src.channelType;
            this.startTime = src.startTime;
            this.endTime = src.endTime;
            this.pointSelectCondition = src.pointSelectCondition;
        }
        #endregion

        #region Properties
        /// <summary>
        /// 通道的参数项
        /// </summary>
        [DataMember]
        public string ParaName
        {
            get { return this.paraName; }
            set { this.paraName = value; }
        }

        /// <summary>
        /// 通道类型
        /// </summary>
        [DataMember]
        public CountChannelType ChannelType
        {
            get { return this.channelType; }
            set { this.channelType = value; }
        }

        /// <summary>
        /// Start time of the query
        /// </summary>
        [DataMember]
        public DateTime StartTime
        {
            get { return this.startTime; }
            set { this.startTime = value; }
        }

        /// <summary>
        /// End time of the query
        /// </summary>
        [DataMember]
        public DateTime EndTime
        {
            get { return this.endTime; }
            set { this.endTime = value; }
        }

        /// <summary>
        /// QCPointSelectCondition
        /// </summary>
        [DataMember]
        public QCPointSelectCondition PointSelectCondition
        {
            get { return this.pointSelectCondition; }
            set { this.pointSelectCondition = value; }
        }
        #endregion

        #region Operator

        /// <summary>
        /// Equality
        /// </summary>
        /// <param name="obj1">invocation target</param>
        /// <param name="obj2">argument</param>
        /// <returns>true if equal</returns>
        public static bool operator ==(QCComputeTargetValueCondition obj1, QCComputeTargetValueCondition obj2)
        {
            return ObjectHelper.Equals(obj1, obj2);
        }

        /// <summary>
        /// Inequality
        /// </summary>
        /// <param name="obj1">invocation target</param>
        /// <param name="obj2">argument</param>
        /// <returns>true if unequal</returns>
        public static bool operator !=(QCComputeTargetValueCondition obj1, QCComputeTargetValueCondition obj2)
        {
            return !ObjectHelper.Equals(obj1, obj2);
        }

        /// <summary>
        /// Implements ICloneable.Clone() interface
        /// </summary>
        /// <returns>clone object</returns>
        public object Clone()
        {
            return new QCComputeTargetValueCondition(this);
        }

        /// <summary>
        /// Indicates whether the current object is equal to another object of the same type.
        /// </summary>
        /// <param name="other">An object to compare with this object.</param>
        /// <returns>true if the current object is equal to the other parameter; otherwise, false.</returns>
        public bool Equals(QCComputeTargetValueCondition other)
        {
            if (Object.ReferenceEquals(other, null))
            {
                return false;
            }

            // DateTime == compares ticks only and ignores Kind, so a UTC time and a local time
            // with the same ticks count as equal. pointSelectCondition is compared with its own
            // type's == operator.
            return this.paraName == other.paraName
                && this.channelType == other.channelType
                && this.startTime == other.startTime
                && this.endTime == other.endTime
                && this.pointSelectCondition == other.pointSelectCondition;
        }

        /// <summary>
        /// Determines whether the specified object is equal to the current object.
        /// </summary>
        /// <param name="obj">The object to compare with the current object.</param>
        /// <returns>true if the specified object is equal to the current object; otherwise, false.</returns>
        public override bool Equals(object obj)
        {
            return this.Equals(obj as QCComputeTargetValueCondition);
        }

        /// <summary>
        /// Serves as a hash function for a particular type.
        /// </summary>
        /// <returns>A hash code for the current <see cref="QCComputeTargetValueCondition"/>.</returns>
        public override int GetHashCode()
        {
            // Only paraName is hashed, which agrees with Equals because equal instances share
            // paraName. It must be non-null, since calling GetHashCode on a null reference throws.
            return this.paraName.GetHashCode();
        }

        /// <summary>
        /// Returns a <see cref="System.String"/> that represents this instance.
        /// </summary>
        /// <returns>
        /// A <see cref="System.String"/> that represents this instance.
        /// </returns>
        public override string ToString()
        {
            // The times are formatted with the current culture, so the text differs between
            // machines. It is meant for reading, not for parsing back.
            return string.Format(
                System.Globalization.CultureInfo.CurrentCulture, 
                "QCComputeTargetValueCondition(paramName={0}, channel={1}, startTime={2}, endTime={3},pointSelectCondition = {4})",
                this.paraName,
                this.channelType,
                this.startTime,
                this.endTime,
                this.pointSelectCondition);
        }
        #endregion
    }
}
