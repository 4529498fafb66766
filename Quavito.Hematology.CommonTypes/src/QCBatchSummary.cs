using System;
using System.Runtime.Serialization;
using Quavito.Hematology.Utility;

namespace Quavito.Hematology.CommonTypes
{
    /// <summary>
    /// 质控品批
    /// </summary>
    [DataContract(Namespace = ContractNamespace.CommonContractNamespce)]
    public class QCBatchSummary : IEquatable<QCBatchSummary>, ICloneable
    {
        /// <summary>
        /// batchSummary must not be null, because it is read without a check. The two info objects
        /// are cloned so that edits to the copy do not reach the source. The strings are shared.
        /// </summary>
        public QCBatchSummary(QCBatchSummary batchSummary)
        {
            Identifier = batchSummary.Identifier;
            BatchNo = batchSummary.BatchNo;
            // A null info on the source leaves this property at its default of null, and Clone is
            // never called on it.
            if (null != batchSummary.QCMaterialInfo)
            {
                QCMaterialInfo = (QCMaterialInfo)batchSummary.QCMaterialInfo.Clone();
            }
            if (null != batchSummary.QCCountInfo)
            {
                QCCountInfo = (QCCountInfo)batchSummary.QCCountInfo.Clone();
            }

            Useable = batchSummary.Useable;
            SampleID = batchSummary.SampleID;
            InputPerson = batchSummary.InputPerson;
            QCChannelType = batchSummary.QCChannelType;
        }

        /// <summary>
        /// These defaults apply only to direct construction. The data contract serializer creates
        /// instances without running constructors, so a deserialized object keeps null for any
        /// member missing from the payload.
        /// </summary>
        public QCBatchSummary()
        {
            BatchNo = 0;
            Identifier = string.Empty;
            QCMaterialInfo = null;
            QCCountInfo = null;
            Useable = false;
            SampleID = string.Empty;
            InputPerson = string.Empty;
            QCChannelType = InstrumentQCChannelType.None;
        }

        /// <summary>
        /// 质控品批标识符
        /// </summary>
        [DataMember]
        public string Identifier { get; set; }

        /// <summary>
        /// 质控品批号
        /// </summary>
        [DataMember]
        public int BatchNo { get; set; }

        /// <summary>
        /// 质控品信息
        /// </summary>
        [DataMember]
        public QCMaterialInfo QCMaterialInfo { get; set; }

        /// <summary>
        /// 质控品计数信息
        /// </summary>
        [DataMember]
        public QCCountInfo QCCountInfo { get; set; }

        /// <summary>
        /// 质控品条码号
        /// </summary>
        [DataMember]
        public string SampleID { get; set; }

        /// <summary>
        /// 录入人/实验员
        /// </summary>
        [DataMember]
        public string InputPerson { get; set; }

        /// <summary>
        /// 质控品批对应的ivd质控品批是否使用
        /// </summary>
        [DataMember]
        public bool Useable { get; set; }

        /// <summary>
        /// 标识QCBatchSummary所属的质控通道类型
        /// </summary>
        [DataMember]
        public InstrumentQCChannelType QCChannelType { get; set; }

        /// <summary>
        /// Equality
        /// </summary>
        /// <param name="obj1">invocation target</param>
        /// <param name="obj2">argument</param>
        /// <returns>true if equal</returns>
        public static bool operator ==(QCBatchSummary obj1, QCBatchSummary obj2)
        {
            return ObjectHelper.Equals(obj1, obj2);
        }

        /// <summary>
        /// Inequality
        /// </summary>
        /// <param name="obj1">invocation target</param>
        /// <param name="obj2">argument</param>
        /// <returns>true if unequal</returns>
        public static bool operator !=(QCBatchSummary obj1, QCBatchSummary obj2)
        {
            return !ObjectHelper.Equals(obj1, obj2);
        }

        /// <summary>
        /// Implements ICloneable.Clone() interface
        /// </summary>
        /// <returns>clone object</returns>
        public object Clone()
        {
            // Clone copies through the copy constructor, so the material and count info are
            // cloned, not shared.
            return new QCBatchSummary(this);
        }

        #region IEquatable<QCBatchSummary>

        /// <summary>
        /// Indicates whether the current object is equal to another object of the same type.
        /// </summary>
        /// <param name="other">An object to compare with this object.</param>
        /// <returns>true if the current object is equal to the other parameter; otherwise, false.</returns>
        public bool Equals(QCBatchSummary other)
        {
            if (object.ReferenceEquals(other, null))
            {
                return false;
            }

            // The two info objects are compared with their own == operators. A clone therefore
            // equals its source only if those operators compare by value.
            return this.Identifier == other.Identifier
                && this.BatchNo == other.BatchNo
                && this.QCMaterialInfo == other.QCMaterialInfo
                && this.QCCountInfo == other.QCCountInfo
                && this.SampleID == other.SampleID
                && this.InputPerson == other.InputPerson
                && this.Useable == other.Useable
                && this.QCChannelType == other.QCChannelType;
        }

        #endregion

        #region object overrides

        /// <summary>
        /// Determines whether the specified object is equal to the current object.
        /// </summary>
        /// <param name="obj">The object to compare with the current object.</param>
        /// <returns>true if the specified object is equal to the current object; otherwise, false.</returns>
        public override bool Equals(object obj)
        {
            return this.Equals(obj as QCBatchSummary);
        }

        /// <summary>
        /// Serves as a hash function for a particular type.
        /// </summary>
        /// <returns>A hash code for the current <see cref="QCBatchSummary"/>.</returns>
        public override int GetHashCode()
        {
            // Only Identifier is hashed, which agrees with Equals because equal objects have equal
            // identifiers. Identifier must be non-null here, and the default constructor sets it
            // to empty.
            return this.Identifier.GetHashCode();
        }

        /// <summary>
        /// Returns a string that represents the current object.
        /// </summary>
        /// <returns>A string that represents the current object.</returns>
        public override string ToString()
        {
            return string.Format(System.Globalization.CultureInfo.CurrentCulture, "QCBatchSummary(Identifier={0}, BatchNo={1}, QCMaterialInfo={2}, QCCountInfo={3}, SampleID={4}, InputPerson={5}, Useable={6}, QCChannelType={7})",
                this.Identifier, this.BatchNo, this.QCMaterialInfo, this.QCCountInfo, this.SampleID, this.InputPerson, this.Useable, this.QCChannelType);
        }

        #endregion
    }
}
