/*
 * Carries the detail of one history record: the report type, the analysis mode text and the source
 * of that mode. AnalyzeMode itself is not a data member; over WCF the serializer writes
 * GroupAnalyzeMode instead, which is computed from the mode text by AnalyzeModeWords on each read.
 * Equality and hashing use the three fields, and Clone goes through the copy constructor.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Quavito.Hematology.Utility;

namespace Quavito.Hematology.CommonTypes
{
    /// <summary>
    /// 历史操作列表记录的详细
    /// </summary>
    [DataContract(Namespace = "http://datacontracts.example/")]
    public class HistoryActionDetail : ICloneable, IEquatable<HistoryActionDetail>
    {
        #region 私有成员
        ReportType reportType;
        ModeSource analyzeModeSource;
        string analyzeMode = string.Empty;

        #endregion

        #region 构造函数
        /// <summary>
        /// Leaves reportType and analyzeModeSource at their enum defaults and analyzeMode as an
        /// empty string.
        /// </summary>
        public HistoryActionDetail()
        {

        }

        public HistoryActionDetail(ReportType srcReportTyope, string srcAnalyzeMode)
        {
            this.analyzeMode = srcAnalyzeMode;
            this.reportType = srcReportTyope;
            // Sets ModeSource.None explicitly, so this matches calling the three-argument
            // constructor with ModeSource.None.
            this.analyzeModeSource = ModeSource.None;
        }

        public HistoryActionDetail(ReportType srcReportTyope, string srcAnalyzeMode, ModeSource srcAnalyzeModeSource)
        {
            this.analyzeMode = srcAnalyzeMode;
            this.reportType = srcReportTyope;
            this.analyzeModeSource = srcAnalyzeModeSource;
        }

        /// <summary>
        /// 拷贝构造
        /// </summary>
        /// <param name="src"></param>
        public HistoryActionDetail(HistoryActionDetail src)
        {
            this.analyzeMode = src.analyzeMode;
            this.reportType = src.reportType;
            this.analyzeModeSource = src.analyzeModeSource;
        }
        #endregion

        #region 工程

        /// <summary>
        /// 完整工程文件名
        /// </summary>        
        public string AnalyzeMode
        {
            get { return analyzeMode; }
            set { analyzeMode = value; }
        }

        /// <summary>
        /// 按照bit位集合显示的工程文件名，字段标记为“[DataMember]”是为了保证在WCF调用过程中自动去调用该属性的getter
        /// </summary>
        [DataMember]
        public List<string> GroupAnalyzeMode
        {
            get
            {
                // Computed from the current analyzeMode on every read by
                // AnalyzeModeWords.GetGroupAnalyzeModeText, so it cannot fall out of step with
                // AnalyzeMode.
                return AnalyzeModeWords.GetGroupAnalyzeModeText(analyzeMode);
            }

            // Left empty so the serializer can assign the member during deserialization; any value
            // that arrives is discarded.
            private set
            {

            }
        }

        /// <summary>
        /// 进样模式
        /// </summary>        
        [DataMember]
        public ReportType ReportType
        {
            get { return reportType; }
            set { reportType = value; }
        }

        /// <summary>
        /// 分析模式来源
        /// </summary>
        [DataMember]
        public ModeSource AnalyzeModeSource
        {
            get { return analyzeModeSource; }
            set { analyzeModeSource = value; }
        }

        #endregion

        #region object重载的方法
        public static bool operator ==(HistoryActionDetail obj1, HistoryActionDetail obj2)
        {
            return ObjectHelper.Equals(obj1, obj2);
        }

        public static bool operator !=(HistoryActionDetail obj1, HistoryActionDetail obj2)
        {
            return !ObjectHelper.Equals(obj1, obj2);
        }
        #endregion

        #region ICloneable 成员

        public object Clone()
        {
            return new HistoryActionDetail(this);
        }
        #endregion

        #region IEquatable<HistoryActionDetail> 成员

        public bool Equals(HistoryActionDetail other)
        {
            if (object.ReferenceEquals(other, null))
            {
                return false;
            }

            // The mode text is compared with ordinal, case-sensitive ==, so names that differ only
            // in letter case are unequal.
            return analyzeMode==other.analyzeMode && reportType==other.reportType && analyzeModeSource==other.analyzeModeSource;
        }

        #endregion

        #region 重载
        public override bool Equals(object obj)
        {
            return Equals(obj as HistoryActionDetail);
        }

        public override int GetHashCode()
        {
            // Hashes only the report type; equal details share it, so the hash agrees with Equals,
            // though every detail of one report type collides.
            return (int)reportType;
        }

        public override string ToString()
        {
            // AnalyzeModeSource is left out of the text, so two unequal details can print alike.
            return string.Format(System.Globalization.CultureInfo.CurrentCulture, "HistoryActionDetail(ReportType={0}, AnalyzeMode={1})", reportType, analyzeMode);
        }
        #endregion
    }
}
