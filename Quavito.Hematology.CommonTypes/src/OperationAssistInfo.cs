/*
 * Holds ten string properties as one record, with copy, clone, equality and text support. Both
 * constructors fill every property: the default one with string.Empty, the copy constructor from
 * another instance, which Clone reuses. Equals compares all ten properties, GetHashCode uses only
 * SampleID, and == and != hand comparison to ObjectHelper.Equals. Only eight properties are data
 * members, so a DataContractSerializer round trip leaves out InstrumentSerialNo and
 * RackIdentifier.
 */
using Quavito.Hematology.Utility;
using System;
using System.Runtime.Serialization;

namespace Quavito.Hematology.CommonTypes
{
    /// <summary>
    /// æä½è¾å©ä¿¡æ¯ç±»
    /// </summary>
    [DataContract(Namespace = "http://instrument.example/")]
    public class OperationAssistInfo : ICloneable, IEquatable<OperationAssistInfo>
    {
        /// <summary>
        /// åå§åç±»çå®ä¾
        /// </summary>
        public OperationAssistInfo()
        {
            // Every property starts as string.Empty, so Equals, ToString and GetHashCode on a new
            // instance meet no null strings.
            this.Identifier = string.Empty;
            this.AutoSysName = string.Empty;
            this.SampleID = string.Empty;
            this.SerialNo = string.Empty;
            this.TubePos = string.Empty;
            this.RackID = string.Empty;
            this.RackCode = string.Empty;
            this.RackPostion = string.Empty;
        	this.InstrumentSerialNo = string.Empty;
            this.RackIdentifier = string.Empty;
        }

        /// <summary>
        /// ä½¿ç¨æå®ç±»çå®ä¾ä½ä¸ºåå¼æ¥åå§åç±»
        /// </summary>
        /// <param name="src">æ¬¡å¼ç±»çå®ä¾</param>
        public OperationAssistInfo(OperationAssistInfo src)
        {
            // A null source throws ArgumentNullException before any property is touched.
            if (null == src)
            {
                throw new ArgumentNullException("src");
            }

            // Copies string references; because strings are immutable, later reassignment of
            // either object's properties does not affect the other.
            this.Identifier = src.Identifier;
            this.AutoSysName = src.AutoSysName;
            this.SampleID = src.SampleID;
            this.SerialNo = src.SerialNo;
            this.TubePos = src.TubePos;
            this.RackID = src.RackID;
            this.RackCode = src.RackCode;
            this.RackPostion = src.RackPostion;
            this.InstrumentSerialNo = src.InstrumentSerialNo;
            this.RackIdentifier = src.RackIdentifier;
        }

        /// <summary>
        /// æ ·æ¬ç³»ç»æ è¯
        /// </summary>
        [DataMember]
        public string Identifier
        {
            get;
            set;
        }

        [DataMember]
        public string AutoSysName
        {
            get;
            set;
        }

        /// <summary>
        /// æ·æ¬ç¼å·
        /// </summary>
        [DataMember]
        public string SampleID
        {
            get;
            set;
        }

        /// <summary>
        /// éå¼åºå·
        /// </summary>
        [DataMember]
        public string SerialNo
        {
            get;
            set;
        }

        /// <summary>
        /// è¯ç®¡ä½ç½®
        /// </summary>
        [DataMember]
        public string TubePos
        {
            get;
            set;
        }

        /// <summary>
        /// æ¶²æ¶
        /// </summary>
        [DataMember]
        public string RackID
        {
            get;
            set;
        }

        /// <summary>
        /// æ¶²æ¶æ¡ç 
        /// </summary>
        [DataMember]
        public string RackCode
        {
            get;
            set;
        }

        /// <summary>
        /// æ¶²æ¶
        /// </summary>
        [DataMember]
        public string RackPostion
        {
            get;
            set;
        }

        /// <summary>
        /// ä»ªå¨åºåå·
        /// </summary>
        public string InstrumentSerialNo
        {
            // InstrumentSerialNo and RackIdentifier lack [DataMember], so DataContractSerializer
            // leaves them out; after deserialization, which runs no constructor, both are null.
            get;
            set;
        }

        /// <summary>
        /// æ¶²æ¶å·å¨æ è¯
        /// </summary>
        public string RackIdentifier
        {
            get;
            set;
        }

        /// <summary>
        /// æä¸¤ä¸ª <see cref="OperationAssistInfo"/> ç¸ç­æ¶è¿å true
        /// </summary>
        /// <param name="obj1">å¾æ¯è¾ç <see cref="OperationAssistInfo"/> æä¸æ¹</param>
        /// <param name="obj2">å¾æ¯è¾ç <see cref="OperationAssistInfo"/> æä¸æ¹</param>
        /// <returns>
        /// å½ obj1 ä¸ obj2 ç¸ç­æ¶è¿å true
        /// </returns>
        public static bool operator ==(OperationAssistInfo obj1, OperationAssistInfo obj2)
        {
            // Equality for == is decided by ObjectHelper.Equals rather than by calling
            // Equals(OperationAssistInfo) directly.
            return ObjectHelper.Equals(obj1, obj2);
        }

        /// <summary>
        /// æä¸¤ä¸ª <see cref="OperationAssistInfo"/> ä¸ç¸ç­æ¶è¿å true
        /// </summary>
        /// <param name="obj1">å¾æ¯è¾ç æä¸æ¹</param>
        /// <param name="obj2">å¾æ¯è¾ç æä¸æ¹</param>
        /// <returns>
        /// å½ obj1 ä¸ obj2 ä¸ç¸ç­æ¶è¿å true
        /// </returns>
        public static bool operator !=(OperationAssistInfo obj1, OperationAssistInfo obj2)
        {
            // Always the negation of the == result for the same pair.
            return !ObjectHelper.Equals(obj1, obj2);
        }

        /// <summary>
        /// å¤å½å®ä¾
        /// </summary>
        /// <returns>æ¬æ¬¡å¼ç®æ¬èº«çå¯¹è±¡</returns>
        public object Clone()
        {
            // Returns a new instance built by the copy constructor, so it equals the original
            // under Equals(OperationAssistInfo) until one of them is changed.
            return new OperationAssistInfo(this);
        }

        /// <summary>
        /// èææ¯å¦ä¸ç»å®çå¯¹è±¡ç¸ç­
        /// </summary>
        /// <param name="other">ä¸ç»å®çå¯¹è±¡</param>
        /// <returns>æ¯å¦ç¸ç­</returns>
        public bool Equals(OperationAssistInfo other)
        {
            // A null other gives false, so x.Equals(null) never throws.
            if (null == other)
            {
                return false;
            }

            // Each property is compared with string ==, which is ordinal and case-sensitive and
            // treats two nulls as equal; e.g. SampleID "a1" and "A1" differ, and the first
            // mismatch ends the check.
            return this.Identifier == other.Identifier
                && this.AutoSysName == other.AutoSysName
                && this.SampleID == other.SampleID
                && this.SerialNo == other.SerialNo
                && this.TubePos == other.TubePos
                && this.RackID == other.RackID
                && this.RackCode == other.RackCode
                && this.RackPostion == other.RackPostion
                && this.InstrumentSerialNo == other.InstrumentSerialNo
                && this.RackIdentifier == other.RackIdentifier;
        }

        /// <summary>
        /// èææ¯å¦ä¸ç»å®çå¯¹è±¡ç¸ç­
        /// </summary>
        /// <param name="obj">ä¸ç»å®çå¯¹è±¡</param>
        /// <returns>æ¯å¦ç¸ç­</returns>
        public override bool Equals(object obj)
        {
            // The as cast turns a null or non-OperationAssistInfo argument into null, which the
            // typed Equals answers with false; a derived instance is compared by the ten
            // properties alone.
            return Equals(obj as OperationAssistInfo);
        }

        /// <returns>åå¸ç å¼</returns>
        public override int GetHashCode()
        {
            // Only SampleID feeds the hash, which keeps equal objects on equal hashes because
            // Equals also requires equal SampleID; a null SampleID throws NullReferenceException
            // here, and changing SampleID on an instance held in a hash-based collection changes
            // its hash.
            return this.SampleID.GetHashCode();
        }

        /// <summary>
        /// è¿åå½åå¯¹è±¡çå­ç¬¦ä¸²æè¿°
        /// </summary>
        /// <returns>å½åå¯¹è±¡çå­ç¬¦ä¸²æè¿°</returns>
        public override string ToString()
        {
            // Formats with the invariant culture, listing all ten properties including the two
            // that are not data members; a null property prints as empty.
            return string.Format(System.Globalization.CultureInfo.InvariantCulture,
                "OperationAssistInfo(Identifier={0}, AutoSysName={1}, SampleID={2}, SerialNo={3}, TubePos={4}, RackID={5}, RackCode={6}, RackPostion={7}, InstrumentSerialNo={8}, RackIdentifier = {9})",
                this.Identifier, this.AutoSysName, this.SampleID, this.SerialNo, this.TubePos, this.RackID, this.RackCode, this.RackPostion, this.InstrumentSerialNo, this.RackIdentifier);
        }
    }
}
