/*
 * Holds the research-parameter lists for blood, body fluid and A1c, plus a single research-graphic
 * switch. PrintDetails builds one in FillReportInfo and reads it when rebuilding per-report
 * settings. The list properties copy on get and set and turn null into an empty list.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Quavito.Hematology.CommonTypes
{    
    /// <summary>
    /// 科研项目参数及图形设置的信息
    /// </summary>
    [DataContract(Namespace = Constant.ContractNameSpace)]
    public class ResearchParamAndGraphicsPrintSetInfo
    {
        private List<string> blResearchParams = new List<string>();
        private List<string> bdResearchParams = new List<string>();
        /// <summary>
        /// One switch serves every report type. PrintDetails applies it to Blood and Body and never
        /// to A1c.
        /// </summary>
        private bool isPrintResearchGraphic;
        private List<string> a1cParams = new List<string>();
        /// <summary>
        /// 默认构造函数
        /// </summary>
        public ResearchParamAndGraphicsPrintSetInfo()
        {
            // Repeats the field initializers, so a new instance has three empty lists and the
            // switch off.
            this.blResearchParams = new List<string>();
            this.bdResearchParams = new List<string>();
            this.a1cParams = new List<string>();
            this.isPrintResearchGraphic = false;
        }

        /// <summary>
        /// Non-null lists are stored by reference, not copied, and null becomes an empty list. The
        /// switch comes third, before the A1c list.
        /// </summary>
        public ResearchParamAndGraphicsPrintSetInfo(
            List<string> srcBlResearchParam, 
            List<string> srcBdResearchParam, 
            bool srcPrintResearchGraphic,
            List<string> srcA1cParams)
        {
            this.blResearchParams = (srcBlResearchParam == null) ? new List<string>() : srcBlResearchParam;
            this.bdResearchParams = (srcBdResearchParam == null) ? new List<string>() : srcBdResearchParam;
            this.isPrintResearchGraphic = srcPrintResearchGraphic;
            this.a1cParams = (srcA1cParams == null) ? new List<string>() : srcA1cParams;
        }
        /// <summary>
        /// 血细胞科研参数列表
        /// </summary>
        [DataMember]
        public List<string> BlResearchParams
        {
            get
            {
                return new List<string>(this.blResearchParams);
            }
            set
            {
                // Only null is replaced here; an empty list is copied like any other. This differs
                // from the report-parameter setters in PrintDetails, which also replace empty
                // input.
                if (value == null)
                {
                    this.blResearchParams = new List<string>();
                }
                else
                {
                    this.blResearchParams = new List<string>(value);
                }
            }
        }

        /// <summary>
        /// 体液科研参数列表
        /// </summary>
        [DataMember]
        public List<string> BdResearchParams
        {
            get
            {
                return new List<string>(this.bdResearchParams);
            }
            set
            {
                if (value == null)
                {
                    this.bdResearchParams = new List<string>();
                }
                else
                {
                    this.bdResearchParams = new List<string>(value);
                }
            }
        }

        /// <summary>
        /// 是否打印科研图像
        /// </summary>
        [DataMember]
        public bool IsPrintResearchGraphic
        {
            get { return this.isPrintResearchGraphic; }
            set { this.isPrintResearchGraphic = value; }
        }

        /// <summary>
        /// A1C 科研参数
        /// </summary>
        [DataMember]
        public List<string> A1cParams
        {
            get
            {
                // The null check covers a field left unset, for example when a data contract
                // serializer creates the object without running initializers.
                return (this.a1cParams == null) ? new List<string>() : new List<string>(this.a1cParams);
            }
            set
            {
                if (value == null)
                {
                    this.a1cParams = new List<string>();
                }
                else
                {
                    this.a1cParams = new List<string>(value);
                }
            }
        }
    }
}
