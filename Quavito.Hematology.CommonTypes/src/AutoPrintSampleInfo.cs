/*
 * Carries one sample queued for automatic printing: the print trigger, the sample ID, the report
 * type and the list of test identifiers, all exposed as DataContract members so the object can be
 * serialized. The full constructor requires a non-empty sample ID. The copy constructor and Clone
 * produce an instance with its own copy of the identifier list. Equality compares all four values,
 * with the list compared through CollectionAdditory.UniqueCollectionEquals, and the == and !=
 * operators route through ObjectHelper.Equals.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Quavito.Hematology.Utility;

namespace Quavito.Hematology.CommonTypes
{
    /// <summary>
    /// 需要自动打印样本的相关信息
    /// </summary>
    [DataContract(Namespace = "http://labxpert.example/")]
    public class AutoPrintSampleInfo : ICloneable, IEquatable<AutoPrintSampleInfo>
    {
        /// <summary>
        /// The parameterless constructor relies on these initial values: enum defaults, an empty ID
        /// and an empty list. DataContractSerializer does not run field initializers, so a member
        /// missing from serialized data is left null or default rather than these values.
        /// </summary>
        private AutoPrintType autoPrintType = default(AutoPrintType);
        private string sampleId = string.Empty;
        private ReportType report = default(ReportType);
        private List<string> testIdentifiers = new List<string>();

        /// <summary>
        /// 创建一个新的AutoPrintSampleInfo的实例
        /// </summary>
        public AutoPrintSampleInfo()
            : base()
        {
        }

        /// <summary>
        /// AutoPrintSampleInfo
        /// </summary>
        /// <param name="srcAutoPrintType">自动打印类型</param>
        /// <param name="srcSampleId">样本Id</param>
        /// <param name="srcReport">报告类型</param>
        /// <param name="srcTestIdentifiers">检验项目列表</param>
        public AutoPrintSampleInfo(AutoPrintType srcAutoPrintType, string srcSampleId, ReportType srcReport, List<string> srcTestIdentifiers)
        {
            // Only the sample ID is checked, and an empty ID also raises ArgumentNullException; a
            // null srcTestIdentifiers is accepted as is.
            if (string.IsNullOrEmpty(srcSampleId))
            {
                throw new ArgumentNullException("srcSampleId");
            }

            autoPrintType = srcAutoPrintType;
            sampleId = srcSampleId;
            report = srcReport;
            // The caller's list is stored itself, not copied, so later edits through either
            // reference are seen by both.
            testIdentifiers = srcTestIdentifiers;
        }

        /// <summary>
        /// 复制构造函数
        /// </summary>
        /// <param name="src">源参数</param>
        public AutoPrintSampleInfo(AutoPrintSampleInfo src)
        {
            if (null == src)
            {
                throw new ArgumentNullException("src");
            }

            autoPrintType = src.autoPrintType;
            sampleId = src.sampleId;
            report = src.report;
            // A new list is built from the source's items so the copy and the source can change
            // their lists independently; if the source list is null, the List constructor throws
            // ArgumentNullException.
            testIdentifiers = new List<string>(src.testIdentifiers);
        }

        /// <summary>
        /// 样本ID
        /// </summary>
        [DataMember]
        public string SampleId
        {
            get
            {
                return sampleId;
            }

            set
            {
                sampleId = value;
            }
        }

        /// <summary>
        /// 报告类型
        /// </summary>
        [DataMember]
        public ReportType Report
        {
            get
            {
                return report;
            }

            set
            {
                report = value;
            }
        }

        /// <summary>
        /// 检验项目列表
        /// </summary>
        [DataMember]
        public List<string> TestIdentifiers
        {
            get
            {
                // Returns the stored list itself, so callers can add or remove identifiers in
                // place.
                return testIdentifiers;
            }

            set
            {
                testIdentifiers = value;
            }
        }

        /// <summary>
        /// 自动打印类型
        /// </summary>
        [DataMember]
        public AutoPrintType AutoPrintType
        {
            get
            {
                return autoPrintType;
            }

            set
            {
                autoPrintType = value;
            }
        }

        /// <summary>
        /// 等号运算符
        /// </summary>
        /// <param name="obj1">左操作数</param>
        /// <param name="obj2">右操作数</param>
        /// <returns>等于时返回true，否则返回false</returns>
        public static bool operator ==(AutoPrintSampleInfo obj1, AutoPrintSampleInfo obj2)
        {
            return ObjectHelper.Equals(obj1, obj2);
        }

        /// <summary>
        /// 不等运算符
        /// </summary>
        /// <param name="obj1">左操作数</param>
        /// <param name="obj2">右操作数</param>
        /// <returns>不等于时返回true，否则返回false</returns>
        public static bool operator !=(AutoPrintSampleInfo obj1, AutoPrintSampleInfo obj2)
        {
            return !ObjectHelper.Equals(obj1, obj2);
        }

        /// <summary>
        /// 复制方法
        /// </summary>
        /// <returns>复制对象</returns>
        public object Clone()
        {
            // Goes through the copy constructor, so the identifier list is the only new object in
            // the clone; the strings and enum values are the same values the source holds.
            return new AutoPrintSampleInfo(this);
        }

        /// <summary>
        /// 是否与另一个对象相等
        /// </summary>
        /// <param name="other">另一个对象</param>
        /// <returns>相等时返回true，否则返回false</returns>
        public override bool Equals(object other)
        {
            return this.Equals(other as AutoPrintSampleInfo);
        }

        /// <summary>
        /// 是否与另一个实例相等
        /// </summary>
        /// <param name="other">另一个实例</param>
        /// <returns>相等时返回true，否则返回false</returns>
        public bool Equals(AutoPrintSampleInfo other)
        {
            // A null other gives false; the three scalar values are compared first, and the list
            // comparison runs only when they all match.
            return !object.ReferenceEquals(other, null) &&
                autoPrintType == other.autoPrintType &&
                sampleId == other.sampleId &&
                report == other.report &&
                CollectionAdditory.UniqueCollectionEquals(this.testIdentifiers, other.testIdentifiers);
        }

        /// <summary>
        /// 取哈希值的方法
        /// </summary>
        /// <returns>哈希值</returns>
        public override int GetHashCode()
        {
            // Only the print type is hashed. Equal instances always share that value, so the hash
            // agrees with Equals, but every instance with the same print type lands in the same
            // bucket.
            return autoPrintType.GetHashCode();
        }
    }
}
