/*
 * Holds one QC count setting (sample mode, blood mode and an analyze-mode string) as a data
 * contract. Equality compares all three fields, and the == and != operators route through
 * ObjectHelper.Equals. Clone makes a new instance through the copy constructor. The hash code uses
 * the sample mode alone.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using Quavito.Hematology.Utility;
using System.Runtime.Serialization;

namespace Quavito.Hematology.CommonTypes
{
    [DataContract(Namespace = "http://qc.example/")]
    public class QCCountInfo : IEquatable<QCCountInfo>, ICloneable
    {
        private SampleMode sampleMode;
        private BloodMode bloodMode;
        private String analyzeMode = String.Empty;

        /// <summary>
        /// 构造函数
        /// </summary>
        public QCCountInfo()
        {
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="srcSampleMode">样本模式</param>
        /// <param name="srcBloodMode">血液模式</param>
        /// <param name="srcAnalyzeMode">分析模式</param>
        public QCCountInfo(SampleMode srcSampleMode, BloodMode srcBloodMode, String srcAnalyzeMode)
        {
            // A null analyze mode is rejected here, and the parameterless constructor starts the
            // field as an empty string, so Equals and ToString see a string whenever these
            // constructors are used.
            if (srcAnalyzeMode == null)
            {
                throw new ArgumentNullException("srcAnalyzeMode");
            }

            sampleMode = srcSampleMode;
            bloodMode = srcBloodMode;
            analyzeMode = srcAnalyzeMode;
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="src">QC计数通道信息</param>
        public QCCountInfo(QCCountInfo src)
        {
            if (src == null)
            {
                throw new ArgumentNullException("src");
            }

            // All three values are enums or an immutable string, so the copy shares no mutable
            // state with its source.
            this.sampleMode = src.sampleMode;
            this.bloodMode = src.bloodMode;
            this.analyzeMode = src.analyzeMode;
        }

        /// <summary>
        /// 样本模式
        /// </summary>
        [DataMember]
        public SampleMode SampleMode
        {
            get { return sampleMode; }
            set { sampleMode = value; }
        }

        /// <summary>
        /// 血液模式
        /// </summary>
        [DataMember]
        public BloodMode BloodMode
        {
            get { return bloodMode; }
            set { bloodMode = value; }
        }

        /// <summary>
        /// 分析模式
        /// </summary>
        [DataMember]
        public String AnalyzeMode
        {
            get { return analyzeMode; }
            set { analyzeMode = value; }
        }

        public static bool operator ==(QCCountInfo obj1, QCCountInfo obj2)
        {
            return ObjectHelper.Equals(obj1, obj2);
        }

        public static bool operator !=(QCCountInfo obj1, QCCountInfo obj2)
        {
            return !ObjectHelper.Equals(obj1, obj2);
        }

        /// <summary>
        /// Returns a separate instance built by the copy constructor, so later changes to either
        /// object do not affect the other.
        /// </summary>
        public Object Clone()
        {
            return new QCCountInfo(this);
        }

        /// <summary>
        /// The analyze mode is compared with string ==, which is ordinal and case-sensitive: "WB"
        /// and "wb" make two objects unequal.
        /// </summary>
        public Boolean Equals(QCCountInfo other)
        {
            if (ReferenceEquals(other, null))
            {
                return false;
            }

            return sampleMode == other.sampleMode
                && bloodMode == other.bloodMode
                && analyzeMode == other.analyzeMode;
        }

        /// <summary>
        /// A non-QCCountInfo argument becomes null through "as", which the typed overload answers
        /// with false.
        /// </summary>
        public override bool Equals(object obj)
        {
            return this.Equals(obj as QCCountInfo);
        }

        /// <summary>
        /// Objects that are equal share a sample mode, so they get the same hash. Objects that
        /// differ only in blood mode or analyze mode collide.
        /// </summary>
        public override int GetHashCode()
        {
            return sampleMode.GetHashCode();
        }

        public override string ToString()
        {
            return String.Format(CultureInfo.CurrentCulture,
                "QCCountInfo(sampleMode={0}, bloodMode={1}, analyzeMode={2})",
                sampleMode,
                bloodMode,
                analyzeMode);
        }
    }

}
