/*
 * Summarizes one quality-control set: its identifier, batch number, instrument, material, count
 * information and user identifiers. It also holds the input person, a usable flag and the point
 * progress as a total and a current number. Clone makes a deep copy by cloning each non-null
 * nested object through its own Clone. Equals compares all ten members, the nested ones with their
 * == operators. The == and != operators on this class defer to ObjectHelper.Equals.
 */
using System;
using System.Globalization;
using System.Runtime.Serialization;

using Quavito.Hematology.Utility;

namespace Quavito.Hematology.CommonTypes
{
    /// <summary>
    /// 质控组摘要
    /// </summary>
    [DataContract(Namespace = "http://contracts.example/")]
    public class QCSetSummary : ICloneable, IEquatable<QCSetSummary>
    {
        /// <summary>
        /// 质控组唯一编号，标识。
        /// </summary>
        [DataMember]
        public string Identifier { get; set; }

        /// <summary>
        /// 表示质控组所关联的批号。
        /// </summary>
        [DataMember]
        public int BatchNo { get; set; }

        /// <summary>
        /// 质控仪信息；
        /// </summary>
        [DataMember]
        public QCInstrumentInfo QCInstrumentInfo { get; set; }

        /// <summary>
        /// 质控物信息
        /// </summary>
        [DataMember]
        public QCMaterialInfo QCMaterialInfo { get; set; }

        /// <summary>
        /// 检测数量
        /// </summary>
        [DataMember]
        public QCCountInfo QCCountInfo { get; set; }

        /// <summary>
        /// 用户识别号
        /// </summary>
        [DataMember]
        public QCUserIdentifier QCUserIdentifier { get; set; }


        /// <summary>
        ///  标识输入人；
        /// </summary>
        [DataMember]
        public string InputPerson { get; set; }

        /// <summary>
        /// 质控组停用状态标识
        /// </summary>
        [DataMember]
        public bool Useable { get; set; }

        /// <summary>
        /// 总共需要的点 
        /// </summary>
        [DataMember]
        public int Total { get; set; }

        /// <summary>
        /// 当前QC点
        /// </summary>
        [DataMember]
        public int CurrentNo { get; set; }

        /// <summary>
        /// 等于号重载。
        /// </summary>
        public static bool operator ==(QCSetSummary obj1, QCSetSummary obj2)
        {
            return ObjectHelper.Equals(obj1, obj2);
        }

        /// <summary>
        /// 不等于号重载。
        /// </summary>
        public static bool operator !=(QCSetSummary obj1, QCSetSummary obj2)
        {
            return !ObjectHelper.Equals(obj1, obj2);
        }

        #region ICloneable Members

        /// <summary>
        /// 实现<see cref="ICloneable"/>的Clone方法。
        /// </summary>
        public object Clone()
        {
            // The nested objects are cloned rather than shared, so the copy can be edited without
            // changing this summary.
            QCSetSummary qCSetSummary = new QCSetSummary();
            qCSetSummary.Identifier = this.Identifier;
            qCSetSummary.BatchNo = this.BatchNo;

            // A null nested object is skipped and stays null in the copy; each Clone result is
            // cast back to its own type.
            if (null != this.QCInstrumentInfo)
            {
                qCSetSummary.QCInstrumentInfo = (CommonTypes.QCInstrumentInfo)this.QCInstrumentInfo.Clone();
            }

            if (null != this.QCMaterialInfo)
            {
                qCSetSummary.QCMaterialInfo = (CommonTypes.QCMaterialInfo)this.QCMaterialInfo.Clone();
            }

            if (null != this.QCCountInfo)
            {
                qCSetSummary.QCCountInfo = (CommonTypes.QCCountInfo)this.QCCountInfo.Clone();
            }

            if (null != this.QCUserIdentifier)
            {
                qCSetSummary.QCUserIdentifier = (CommonTypes.QCUserIdentifier)this.QCUserIdentifier.Clone();
            }

            // The remaining members are strings, ints and a bool, so plain assignment is enough.
            qCSetSummary.InputPerson = this.InputPerson;

            qCSetSummary.Useable = this.Useable;

            qCSetSummary.CurrentNo = this.CurrentNo;

            qCSetSummary.Total = this.Total;

            return qCSetSummary;
        }
        #endregion

        #region IEquatable<QCSetSummary> Members

        /// <summary>
        /// 实现<see cref="IEquatable&lt;dynamic&gt;"/>的Equals方法。
        /// </summary>
        public bool Equals(QCSetSummary other)
        {
            if (object.ReferenceEquals(other, null))
            {
                return false;
            }

            // Every member must match. The nested objects compare through the == operators of
            // their own types.
            return
                this.Identifier == other.Identifier
                && this.BatchNo == other.BatchNo
                && this.QCInstrumentInfo == other.QCInstrumentInfo
                && this.QCMaterialInfo == other.QCMaterialInfo
                && this.QCCountInfo == other.QCCountInfo
                && this.QCUserIdentifier == other.QCUserIdentifier
                && this.InputPerson == other.InputPerson
                && this.Useable == other.Useable
                && this.CurrentNo == other.CurrentNo
                && this.Total == other.Total
                ;
        }
        #endregion

        #region 重载相关函数
        /// <summary>
        /// 重载Equals方法。
        /// </summary>
        public override bool Equals(object obj)
        {
            // A null or non-summary argument becomes null through the as cast and so compares
            // unequal.
            return this.Equals(obj as QCSetSummary);
        }

        /// <summary>
        /// 重载GetHashCode方法。
        /// </summary>
        public override int GetHashCode()
        {
            // The hash depends on Identifier alone, which Equals also compares. An unset
            // Identifier hashes as zero.
            return null == this.Identifier ? 0 : this.Identifier.GetHashCode();
        }

        /// <summary>
        /// 重载ToString方法。
        /// </summary>
        public override string ToString()
        {
            // Nested objects print through their own ToString, and null members print as empty.
            return string.Format(
                CultureInfo.CurrentCulture,
                "QCSetSummary(Identifier={0}, BatchNo={1}, QCInstrumentInfo={2}, QCMaterialInfo={3}, QCCountInfo={4}, QCUserIdentifier={5}, InputPerson={6}, Useable={7},CurrentNo={8}, Total={9})",
                this.Identifier, this.BatchNo, this.QCInstrumentInfo, this.QCMaterialInfo,
                this.QCCountInfo, this.QCUserIdentifier, this.InputPerson, this.Useable, this.CurrentNo, this.Total
                );
        }
        #endregion
    }
}
