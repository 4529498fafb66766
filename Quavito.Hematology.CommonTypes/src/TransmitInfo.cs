namespace Quavito.Hematology.CommonTypes
{
    using System;
    using System.Globalization;
    using System.Linq;
    using System.Runtime.Serialization;
    using Quavito.Hematology.Utility;

    /// <summary>
    /// A struct, so default(TransmitInfo) has every switch false and AutoCommOccasion at its zero
    /// value. Copies are independent.
    /// </summary>
    [DataContract(Namespace = Namespaces.Default)]
    public struct TransmitInfo : IEquatable<TransmitInfo>
    {
        /// <summary>
        /// Gets or sets a value indicating whether [direct transmit].
        /// </summary>
        /// <value><c>true</c> if [direct transmit]; otherwise, <c>false</c>.</value>
        [DataMember]
        public bool DirectTransmit;

        /// <summary>
        /// Gets or sets a value indicating whether [comm after edit].
        /// </summary>
        /// <value><c>true</c> if [comm after edit]; otherwise, <c>false</c>.</value>
        [DataMember]
        public bool CommAfterEdit;

        /// <summary>
        /// Gets or sets a value indicating whether [comm after complete].
        /// </summary>
        /// <value><c>true</c> if [comm after complete]; otherwise, <c>false</c>.</value>
        [DataMember]
        public bool CommAfterComplete;

        /// <summary>
        /// Gets or sets a value indicating whether [comm invalid].
        /// </summary>
        /// <value><c>true</c> if [comm invalid]; otherwise, <c>false</c>.</value>
        [DataMember]
        public bool CommInvalid;

        /// <summary>
        /// Gets or sets a value indicating whether [re comm after CRP correct].
        /// </summary>
        /// <value><c>true</c> if [re comm after CRP correct]; otherwise, <c>false</c>.</value>
        [DataMember]
        public bool ReCommAfterCRPCorrect;

        /// <summary>
        /// Gets or sets a value indicating whether [receiving sample result from LIS].
        /// </summary>
        /// <value><c>true</c> if [receiving sample result from LIS]; otherwise, <c>false</c>.</value>
        [DataMember]
        public bool ReceivingSampleResultFromLIS;

        /// <summary>
        /// Gets or sets type of the auto comm.
        /// </summary>
        /// <value>The type of the auto comm.</value>
        [DataMember]
        public AutoCommOccasion AutoCommOccasion;

        #region 判等操作

        /// <summary>
        /// 是否相等的比较。
        /// </summary>
        /// <param name="obj1">对象1。</param>
        /// <param name="obj2">对象2。</param>
        /// <returns>如果相等返回<c>True</c>；否则返回<c>False</c>。</returns>
        public static bool operator ==(TransmitInfo obj1, TransmitInfo obj2)
        {
            return ObjectHelper.Equals<TransmitInfo>(obj1, obj2);
        }

        /// <summary>
        /// 是否不相等的比较。
        /// </summary>
        /// <param name="obj1">对象1。</param>
        /// <param name="obj2">对象2。</param>
        /// <returns>如果不相等返回<c>True</c>；否则返回<c>False</c>。</returns>
        public static bool operator !=(TransmitInfo obj1, TransmitInfo obj2)
        {
            return !ObjectHelper.Equals<TransmitInfo>(obj1, obj2);
        }
        #endregion 判等操作

        #region IEquatable<TransmitInfo> 成员

        /// <summary>
        /// 判断等于
        /// </summary>
        /// <param name="other">TransmitInfo元素</param>
        /// <returns>true 等于；false 不等于</returns>
        public bool Equals(TransmitInfo other)
        {
            if (object.ReferenceEquals(other, null))
            {
                return false;
            }

            // All seven fields must match. A field added later must also be added here and in
            // ToString.
            return this.DirectTransmit == other.DirectTransmit && this.CommAfterEdit == other.CommAfterEdit
                && this.CommAfterComplete == other.CommAfterComplete && this.CommInvalid == other.CommInvalid
                && this.ReCommAfterCRPCorrect == other.ReCommAfterCRPCorrect && this.ReceivingSampleResultFromLIS == other.ReceivingSampleResultFromLIS
                && this.AutoCommOccasion == other.AutoCommOccasion;
        }
        #endregion

        /// <summary>
        /// 重写判断等于
        /// </summary>
        /// <param name="obj">任意元素</param>
        /// <returns>true 等于；false 不等于</returns>
        public override bool Equals(object obj)
        {
            // Checks the type before unboxing, so an object of another type returns false instead
            // of throwing.
            return obj is TransmitInfo && Equals((TransmitInfo)obj);
        }

        /// <summary>
        /// 重写GetHashCode方法
        /// </summary>
        /// <returns>hash code</returns>
        public override int GetHashCode()
        {
            // Hashes only DirectTransmit, which gives at most two distinct hash values. It stays
            // consistent with Equals because that field is compared there.
            return this.DirectTransmit.GetHashCode();
        }

        /// <summary>
        /// TransmitInfo类型转string
        /// </summary>
        /// <returns>转换后的字符串</returns>
        public override string ToString()
        {
            return string.Format(CultureInfo.CurrentCulture, "TransmitInfo(DirectTransmit={0}, CommAfterEdit={1}, CommAfterComplete={2}, CommInvalid={3}, ReCommAfterCRPCorrect={4}, CanBloodCorrectExternal={5}, AutoCommOccasion={6})",
                                this.DirectTransmit, this.CommAfterEdit, this.CommAfterComplete, this.CommInvalid, this.ReCommAfterCRPCorrect, this.ReceivingSampleResultFromLIS, this.AutoCommOccasion);
        }
    }
}
