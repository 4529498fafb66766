/*
 * Carries the display values for one sample, adding patient, owner, analyzer, tube position and
 * print fields to those inherited from SampleDisplayFieldsBase. The copy constructor and Clone
 * give a new instance with its own copies of five report-keyed state dictionaries. The Equals
 * overloads and operators compare every field that is copied. GetHashCode and ToString rest on the
 * sample ID. A field added here or in the base needs adding to both the copy constructor and
 * Equals, so that a clone still equals its source.
 */
namespace Quavito.Hematology.CommonTypes
{
    using Quavito.Hematology.Utility;
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using System.Runtime.Serialization;

    [DataContract(Namespace = "http://lab.example/")]
    public class SampleDisplayFields : SampleDisplayFieldsBase, IEquatable<SampleDisplayFields>
    {
        public SampleDisplayFields()
        {
        }

        /// <summary>
        /// Throws ArgumentNullException for a null source; a null dictionary on the source also
        /// makes its ToDictionary call throw.
        /// </summary>
        public SampleDisplayFields(SampleDisplayFields src)
        {
            if (null == src)
            {
                throw new ArgumentNullException("src");
            }

            // ToDictionary builds new dictionaries with the same keys and values, so adding or
            // removing entries on the copy leaves the source untouched; any reference-type values
            // stay shared.
            this.ReportStates = src.ReportStates.ToDictionary(r => r.Key, r => r.Value);
            this.ReportAuditState = src.ReportAuditState.ToDictionary(r => r.Key, r => r.Value);
            this.SampleID = src.SampleID;
            this.PatientName = src.PatientName;
            this.PatientLastName = src.PatientLastName;
            this.CreateTime = src.CreateTime;
            this.Analyzer = src.Analyzer;
            this.IsDanger = src.IsDanger;
            this.EmergencyState = src.EmergencyState;
            this.SerialNo = src.SerialNo;
            // TubePos is assigned by reference and not rebuilt, so the copy and the source share
            // one dictionary, and a change to its entries shows in both.
            this.TubePos = src.TubePos;
            this.PatientID = src.PatientID;
            this.ReportTransmitState = src.ReportTransmitState.ToDictionary(r => r.Key, r => r.Value);
            this.IsDirectTransmitQC = src.IsDirectTransmitQC;
            this.SampleAlertFlag = src.SampleAlertFlag;
            this.SamplePrintState = src.SamplePrintState;
            this.ReportPrintState = src.ReportPrintState.ToDictionary(r => r.Key, r => r.Value);
            this.ReportTatState = src.ReportTatState.ToDictionary(r => r.Key, r => r.Value);
            // ReportTypes is assigned directly rather than copied.
            this.ReportTypes = src.ReportTypes;
            this.AnimalType = src.AnimalType;
            this.OwnerName = src.OwnerName;
        }

        [DataMember]
        public string PatientName { get; set; }

        [DataMember]
        public string PatientLastName { get; set; }

        [DataMember]
        public DateTime CreateTime { get; set; }

        [DataMember]
        public string Analyzer { get; set; }

        [DataMember]
        public string SerialNo { get; set; }

        /// <summary>
        /// 样本试管位置
        /// </summary>
        [DataMember]
        public Dictionary<ReportType,TubePositionDto> TubePos { get; set; }

        /// <summary>
        /// 多样本Id
        /// </summary>
        [DataMember]
        public string PatientID { get; set; }

        /// <summary>
        /// 打印状态
        /// </summary>
        [DataMember]
        public SamplePrintState SamplePrintState { get; set; }

        /// <summary>
        /// 动物类型
        /// </summary>
        [DataMember]
        public string AnimalType { get; set; }

        /// <summary>
        /// 宠物主人姓名
        /// </summary>
        [DataMember]
        public string OwnerName { get; set; }


        #region operators

        /// <summary>
        /// Both operators defer to ObjectHelper.Equals.
        /// </summary>
        public static bool operator ==(SampleDisplayFields obj1, SampleDisplayFields obj2)
        {
            return ObjectHelper.Equals(obj1, obj2);
        }

        public static bool operator !=(SampleDisplayFields obj1, SampleDisplayFields obj2)
        {
            return !ObjectHelper.Equals(obj1, obj2);
        }
        #endregion

        #region ICLoneable

        /// <summary>
        /// Clone goes through the copy constructor, so the clone shares the same TubePos dictionary
        /// as its source.
        /// </summary>
        public object Clone()
        {
            return new SampleDisplayFields(this);
        }
        #endregion

        #region IEquatable<SampleDisplayFields>
        /// <summary>
        /// Returns false for null. Otherwise it compares the dictionaries and ReportTypes through
        /// CollectionAdditory and the remaining fields with ==, stopping at the first difference.
        /// </summary>
        public bool Equals(SampleDisplayFields other)
        {
            if (null == other)
            {
                return false;
            }

            return CollectionAdditory.DictionaryEquals(this.ReportStates, other.ReportStates)
                && CollectionAdditory.DictionaryEquals(this.ReportAuditState, other.ReportAuditState)
                && this.SampleID == other.SampleID
                && this.PatientName == other.PatientName
                && this.PatientLastName == other.PatientLastName
                && this.OwnerName == other.OwnerName
                && this.AnimalType == other.AnimalType
                && this.CreateTime == other.CreateTime
                && this.Analyzer == other.Analyzer
                && this.IsDanger == other.IsDanger
                && this.EmergencyState == other.EmergencyState
                && this.SerialNo == other.SerialNo
                && CollectionAdditory.DictionaryEquals(this.TubePos, other.TubePos)
                && this.PatientID == other.PatientID
                && CollectionAdditory.DictionaryEquals(this.ReportTransmitState, other.ReportTransmitState)
                && this.IsDirectTransmitQC == other.IsDirectTransmitQC
                && this.SampleAlertFlag == other.SampleAlertFlag
                && this.SamplePrintState == other.SamplePrintState
                && CollectionAdditory.DictionaryEquals(this.ReportPrintState,other.ReportPrintState)
                && CollectionAdditory.DictionaryEquals(this.ReportTatState, other.ReportTatState)
                && CollectionAdditory.UniqueCollectionEqualsIncludingNull(this.ReportTypes, other.ReportTypes);
        }

        /// <summary>
        /// An argument of any other type becomes null through the as cast and so compares unequal.
        /// </summary>
        public override bool Equals(object obj)
        {
            return Equals(obj as SampleDisplayFields);
        }

        /// <summary>
        /// Hashes only SampleID, which equal instances always share. A null or empty ID gives 0, so
        /// all such samples land in one bucket.
        /// </summary>
        public override int GetHashCode()
        {
            if (!string.IsNullOrEmpty(SampleID))
            {
                return SampleID.GetHashCode();
            }

            return 0;
        }

        /// <summary>
        /// Shows only SampleID and SerialNo, so two unequal instances can print the same text.
        /// </summary>
        public override string ToString()
        {
            return String.Format(
                CultureInfo.CurrentCulture,
                "SampleDisplayFields(SampleId={0}, SerialNo={1})",
                this.SampleID,
                this.SerialNo);
        }
        #endregion
    }
}
