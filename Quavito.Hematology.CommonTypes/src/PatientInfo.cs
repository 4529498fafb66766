/*
 * Holds one patient's personal and ward details, with owner and animal fields for non-human
 * patients, as a data contract. The parameterless constructor sets every string to empty and the
 * birthday, age and animal index to null. The copy constructor, Clone and Equals each cover the
 * same nineteen properties, so a new property must be added to all of them and to ToString.
 * Equality compares every property by value, while the hash uses PatientName alone.
 */
using System;
using System.Globalization;
using System.Runtime.Serialization;
using Quavito.Hematology.Utility;

namespace Quavito.Hematology.CommonTypes
{
    /// <summary>
    /// <para>病人信息</para>
    /// </summary>
    [DataContract(Namespace = "http://labxpert.example/")]
    public class PatientInfo : ICloneable, IEquatable<PatientInfo>
    {
        #region 构造

        /// <summary>
        /// Constructor
        /// </summary>
        public PatientInfo()
        {
            // DataContractSerializer does not run this constructor, so a deserialized instance
            // whose data lacks a member keeps null there rather than an empty string.
            PatientType = string.Empty;
            PatientID = string.Empty;
            PatientName = string.Empty;
            PatientLastName = string.Empty;
            Gender = string.Empty;
            Birthday = null;
            Age = null;
            AgeType = AgeType.None;
            ChargeType = string.Empty;
            Department = string.Empty;
            PatientArea = string.Empty;
            BedNo = string.Empty;
            Diagnosis = string.Empty;
            BloodType = string.Empty;
            OwnerName = string.Empty;
            AnimalType = string.Empty;
            AnimalTypeIndex = null;
            AnimalSpecies = string.Empty;
            GenderIDSName = string.Empty;
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="src"></param>
        public PatientInfo(PatientInfo src)
        {
            // Copies each property by assignment. Every property is a string, an enum or a
            // nullable value type, so the copy shares nothing that can change.
            if (null == src)
            {
                throw new ArgumentNullException("src");
            }

            PatientType = src.PatientType;
            PatientID = src.PatientID;
            PatientName = src.PatientName;
            PatientLastName = src.PatientLastName;
            Gender = src.Gender;
            Birthday = src.Birthday;
            Age = src.Age;
            AgeType = src.AgeType;
            ChargeType = src.ChargeType;
            Department = src.Department;
            PatientArea = src.PatientArea;
            BedNo = src.BedNo;
            Diagnosis = src.Diagnosis;
            BloodType = src.BloodType;
            OwnerName = src.OwnerName;
            AnimalType = src.AnimalType;
            AnimalTypeIndex = src.AnimalTypeIndex;
            AnimalSpecies = src.AnimalSpecies;
            GenderIDSName = src.GenderIDSName;
        }
        #endregion 构造

        #region 公共属性

        /// <summary>
        /// 病人类型：欧元专用类型
        /// </summary>
        [DataMember]
        public string PatientType { get; set; }

        /// <summary>
        /// 病人ID
        /// </summary>
        [DataMember]
        public string PatientID { get; set; }

        /// <summary>
        /// 病人姓名
        /// </summary>
        [DataMember]
        public string PatientName { get; set; }

        /// <summary>
        /// 病人姓
        /// </summary>
        [DataMember]
        public string PatientLastName { get; set; }

        /// <summary>
        /// 病人性别
        /// </summary>
        [DataMember]
        public string Gender { get; set; }

        /// <summary>
        /// 出生日期
        /// </summary>
        [DataMember]
        public DateTime? Birthday { get; set; }

        /// <summary>
        /// 年龄
        /// </summary>
        [DataMember]
        public double? Age { get; set; }

        /// <summary>
        /// 年龄类型
        /// </summary>
        [DataMember]
        public AgeType AgeType { get; set; }

        /// <summary>
        /// 病人费用类型
        /// </summary>
        [DataMember]
        public string ChargeType { get; set; }

        /// <summary>
        /// 病人科室
        /// </summary>
        [DataMember]
        public string Department { get; set; }

        /// <summary>
        /// 病人病区号
        /// </summary>
        [DataMember]
        public string PatientArea { get; set; }

        /// <summary>
        /// 病人床号
        /// </summary>
        [DataMember]
        public string BedNo { get; set; }

        /// <summary>
        /// 病人诊断
        /// </summary>
        [DataMember]
        public string Diagnosis { get; set; }

        /// <summary>
        /// 病人血型
        /// </summary>
        [DataMember]
        public string BloodType { get; set; }

        /// <summary>
        /// 病人（宠物主）姓名
        /// </summary>
        [DataMember]
        public string OwnerName { get; set; }

        /// <summary>
        /// 病人（宠物）类型
        /// </summary>
        [DataMember]
        public string AnimalType { get; set; }

        /// <summary>
        /// 动物类型索引(界门纲目科属)
        /// </summary>
        [DataMember]
        public int? AnimalTypeIndex { get; set; }

        /// <summary>
        /// 病人（宠物）品种
        /// </summary>
        [DataMember]
        public string AnimalSpecies { get; set; }

        /// <summary>
        /// 病人性别IDSName字段，用于记录性别的原始数据
        /// </summary>
        [DataMember]
        public string GenderIDSName { get; set; }
        #endregion 公共属性

        #region Operators

        /// <summary>
        /// Equality
        /// </summary>
        /// <param name="obj1"></param>
        /// <param name="obj2"></param>
        /// <returns></returns>
        public static bool operator ==(PatientInfo obj1, PatientInfo obj2)
        {
            return ObjectHelper.Equals(obj1, obj2);
        }

        /// <summary>
        /// Inequality
        /// </summary>
        /// <param name="obj1"></param>
        /// <param name="obj2"></param>
        /// <returns></returns>
        public static bool operator !=(PatientInfo obj1, PatientInfo obj2)
        {
            return !ObjectHelper.Equals(obj1, obj2);
        }
        #endregion Operators

        #region ICloneable Members

        /// <summary>
        /// Clone
        /// </summary>
        /// <returns></returns>
        public object Clone()
        {
            // Delegates to the copy constructor, so a clone holds exactly the properties that
            // constructor copies.
            return new PatientInfo(this);
        }
        #endregion

        #region IEquatable<PatientInfo> Members

        /// <summary>
        /// Compare to another PatientInfo object
        /// </summary>
        /// <param name="other"></param>
        /// <returns></returns>
        public bool Equals(PatientInfo other)
        {
            if (null == other)
            {
                return false;
            }

            // Strings compare ordinally and case-sensitively, so "Male" and "male" differ.
            // Nullable members match when both are null or both hold the same value. Birthday
            // compares ticks only, not DateTimeKind.
            if (PatientType == other.PatientType
                && PatientID == other.PatientID
                && PatientName == other.PatientName
                && PatientLastName == other.PatientLastName
                && Gender == other.Gender
                && Birthday == other.Birthday
                && Age == other.Age
                && AgeType == other.AgeType
                && ChargeType == other.ChargeType
                && Department == other.Department
                && PatientArea == other.PatientArea
                && BedNo == other.BedNo
                && Diagnosis == other.Diagnosis
                && BloodType == other.BloodType
                && OwnerName == other.OwnerName
                && AnimalType == other.AnimalType
                && AnimalTypeIndex == other.AnimalTypeIndex
                && AnimalSpecies == other.AnimalSpecies
                && GenderIDSName == other.GenderIDSName)
            {
                return true;
            }

            return false;
        }
        #endregion

        #region Object Members

        /// <summary>
        /// Compare to another PatientInfo object
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public override bool Equals(object obj)
        {
            // "as" turns any other type into null, which compares unequal.
            return Equals(obj as PatientInfo);
        }

        /// <summary>
        /// 取Hashcode
        /// </summary>
        /// <returns></returns>
        public override int GetHashCode()
        {
            // Only the name feeds the hash, which agrees with Equals because equal patients share
            // a name; a null name hashes to 0.
            return null == PatientName ? 0 : PatientName.GetHashCode();
        }

        /// <summary>
        /// Convert to string
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // The invariant culture keeps Birthday and Age in one format on every machine.
            // AnimalSpecies is shown through ResManager.GetString under the label
            // AnimalSpeciesIds, so this text can differ from the stored property.
            return string.Format(CultureInfo.InvariantCulture, @"PatientInfo(PatientType={0}, PatientID={1}, PatientName={2}, " +
@"PatientLastName={3}, Gender={4}, Birthday={5}, Age={6}, AgeType={7}, ChargeType={8}, Department={9}, " +
@"PatientArea={10}, BedNo={11}, Diagnosis={12}, BloodType={13}, OwnerName={14}, " +
@"AnimalType={15}, AnimalTypeIndex={16}, AnimalSpeciesIds={17}, GenderIDSName={18})",
                                 PatientType,
                                 PatientID,
                                 PatientName,
                                 PatientLastName,
                                 Gender,
                                 Birthday,
                                 Age,
                                 AgeType,
                                 ChargeType,
                                 Department,
                                 PatientArea,
                                 BedNo,
                                 Diagnosis,
                                 BloodType,
                                 OwnerName,
                                 AnimalType,
                                 AnimalTypeIndex,
                                 ResManager.GetString(AnimalSpecies),
                                 GenderIDSName);
        }
        #endregion

    }
}
