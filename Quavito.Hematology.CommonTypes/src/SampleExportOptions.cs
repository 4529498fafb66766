/*
 * Holds the choices for a sample data export: whether to include patient information and repeat
 * tests, the export type, and a begin and end date. Equality and hashing look only at the two
 * include flags, so option sets with different dates or export types still compare equal. ToString
 * shows all five values.
 */
using System;
using System.Globalization;
using System.Runtime.Serialization;
using Quavito.Hematology.Utility;

namespace Quavito.Hematology.CommonTypes
{
    /// <summary>
    /// <para>数据导出参数</para>
    /// </summary>
    [DataContract(Namespace = "http://labxpert.example/")]
    public class SampleExportOptions : IEquatable<SampleExportOptions>
    {
        #region 公共属性
        /// <summary>
        /// 是否关联病人信息
        /// </summary>

        [DataMember]
        public bool IsExportPatientInfo
        {
            get { return isExportPatientInfo; }
            set { isExportPatientInfo = value; }
        }

        /// <summary>
        /// 是否带出复查数据
        /// </summary>

        [DataMember]
        public bool IsExportRepeatTest
        {
            get { return isExportRepeatTest; }
            set { isExportRepeatTest = value; }
        }

        /// <summary>
        /// 数据导出格式
        /// </summary>

        [DataMember]
        public ExportType ExportType
        {
            get { return exportType; }
            set { exportType = value; }
        }
        #endregion 公共属性

        #region 构造
        /// <summary>
        /// 构造
        /// </summary>
        public SampleExportOptions()
        {
        }
        #endregion 构造

        #region Operator
        /// <summary>
        /// Equality
        /// </summary>
        /// <param name="obj1"></param>
        /// <param name="obj2"></param>
        /// <returns></returns>
        public static bool operator ==(SampleExportOptions obj1, SampleExportOptions obj2)
        {
            return ObjectHelper.Equals(obj1, obj2);
        }

        /// <summary>
        /// Inequality
        /// </summary>
        /// <param name="obj1"></param>
        /// <param name="obj2"></param>
        /// <returns></returns>
        public static bool operator !=(SampleExportOptions obj1, SampleExportOptions obj2)
        {
            return !ObjectHelper.Equals(obj1, obj2);
        }
        #endregion Operator

        #region IEquatable<SampleExportOptions> Members

        /// <summary>
        /// Equal to another SampleExportOption
        /// </summary>
        /// <param name="other"></param>
        /// <returns></returns>
        public bool Equals(SampleExportOptions other)
        {
            // A null argument gives false before any field is read. ExportType, Begin and End are
            // not compared.
            return !ReferenceEquals(other, null) &&
                   isExportPatientInfo == other.isExportPatientInfo  &&
                   isExportRepeatTest == other.isExportRepeatTest;
        }
        #endregion
        #region Private properties
        bool isExportPatientInfo = false;
        bool isExportRepeatTest = false;
        ExportType exportType = ExportType.Selected;
        /// <summary>
        /// Begin and End start at midnight of the current day as DateTimeHelper reports it, taken
        /// once when the instance is created. DataContractSerializer skips field initializers, so a
        /// deserialized instance missing these members gets DateTime.MinValue, and a missing export
        /// type gets the enum's zero value.
        /// </summary>
        DateTime begin = DateTimeHelper.Now.Date;
        DateTime end = DateTimeHelper.Now.Date;

        /// <summary>
        /// 开始时间
        /// </summary>

        [DataMember]
        public DateTime Begin
        {
            get { return begin; }
            set { begin = value; }
        }

        /// <summary>
        /// 结束时间
        /// </summary>
        [DataMember]
        public DateTime End
        {
            get { return end; }
            set { end = value; }
        }
        #endregion Private properties


        #region Object Members

        /// <summary>
        /// Equal to another object
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public override bool Equals(object obj)
        {
            return Equals(obj as SampleExportOptions);
        }

        /// <summary>
        /// Hashcode
        /// </summary>
        /// <returns></returns>
        public override int GetHashCode()
        {
            // Hashes the patient-info flag only, so there are just two possible hash values. This
            // agrees with Equals because equal options share that flag.
            return isExportPatientInfo.GetHashCode();
        }

        /// <summary>
        /// Covert to string
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // Begin and End print with the current culture's default date and time pattern.
            return string.Format(CultureInfo.CurrentCulture, @"SampleExportOption({0}, {1}-{2}, withPatient:{3}, withRepeatTest:{4})",
                                 exportType,
                                 begin,
                                 end,
                                 isExportPatientInfo,
                                 isExportRepeatTest);
        }
        #endregion
    }
}
