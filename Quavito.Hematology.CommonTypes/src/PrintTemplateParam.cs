/*
 * Holds the options for a report template: whether to include the cell distribution image, the
 * report explanation and the history results, plus the page count, the title and the analyzer
 * text. Defaults come from private constants, and the copy constructor carries all six values from
 * another instance.
 */
using System.Runtime.Serialization;

namespace Quavito.Hematology.CommonTypes
{
    /// <summary>
    /// 报告单模板参数
    /// </summary>
    [DataContract(Namespace = "http://labxpert.example/")]
    public class PrintTemplateParam
    {
        /// <summary>
        /// The defaults turn image, explanation and history on and set two pages, while title and
        /// analyzer text start empty. DataContractSerializer does not run field initializers, so a
        /// deserialized instance missing a member gets false, 0 or null instead.
        /// </summary>
        private const bool defaultHasImage = true;
        private const bool defaultHasReportExplain = true;
        private const bool defaultHasHistoryResult = true;
        private const int defaultTotalPages = 2;

        /// <summary>
        /// 报告单模板参数
        /// </summary>
        public PrintTemplateParam()
            : base()
        {
        }

        /// <summary>
        /// 创建一个新的PrintTemplateParam的实例
        /// </summary>
        /// <param name="param">报告单模板参数</param>
        public PrintTemplateParam(PrintTemplateParam param)
        {
            // param must not be null, since its fields are read directly. The title is copied
            // through its property and the rest through fields, with the same effect because the
            // property only stores the value.
            hasImage = param.hasImage;
            totalPages = param.totalPages;
            PrintTitle = param.PrintTitle;
            hasReportExplain = param.hasReportExplain;
            hasHistoryResult = param.hasHistoryResult;
            analyzerDisplay = param.analyzerDisplay;
        }
        /// <summary>
        /// 是否包含细胞分布图，true为包含，false为不包含
        /// </summary>
        private bool hasImage = defaultHasImage;

        /// <summary>
        /// 是否包含细胞分布图，true为包含，false为不包含
        /// </summary>
        [DataMember]
        public bool HasImage
        {
            get { return hasImage; }
            set { hasImage = value; }
        }

        /// <summary>
        /// 打印标题
        /// </summary>
        private string printTitle = string.Empty;

        /// <summary>
        /// 总页数
        /// </summary>
        private int totalPages = defaultTotalPages;

        /// <summary>
        /// 是否包含报告解释，true为包含，false为不包含
        /// </summary>
        private bool hasReportExplain = defaultHasReportExplain;

        /// <summary>
        /// 是否包含历史结果， true为包含，false为不包含
        /// </summary>
        private bool hasHistoryResult = defaultHasHistoryResult;

        /// <summary>
        /// 分析仪类型
        /// </summary>
        private string analyzerDisplay = string.Empty; 

        /// <summary>
        /// 总页数
        /// </summary>
        [DataMember]
        public int TotalPages
        {
            get { return totalPages; }
            set { totalPages = value; }
        }

        /// <summary>
        /// 打印标题
        /// </summary>
        [DataMember]
        public string PrintTitle
        {
            get { return printTitle; }
            set { printTitle = value; }
        }

        /// <summary>
        /// 是否包含报告解释，true为包含，false为不包含
        /// </summary>
        [DataMember]
        public bool HasReportExplain
        {
            get { return hasReportExplain; }
            set { hasReportExplain = value; }
        }

        /// <summary>
        /// 是否包含历史结果， true为包含，false为不包含
        /// </summary>
        [DataMember]
        public bool HasHistoryResult
        {
            get { return hasHistoryResult; }
            set { hasHistoryResult = value; }
        }

        /// <summary>
        /// 分析仪类型
        /// </summary>
        [DataMember]
        public string AnalyzerDisplay
        {
            get { return analyzerDisplay; }
            set { analyzerDisplay = value; }
        }
    }
}
