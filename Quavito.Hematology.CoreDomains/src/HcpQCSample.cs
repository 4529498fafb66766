using System;

namespace Quavito.Hematology.CoreDomains
{
    /// <summary>
    /// 样本数据
    /// </summary>
    class HcpQCSample
    {
        public HcpQCSample()
        {
            // Mode starts empty and ResolveQcCommData never sets it, so uploaded samples carry an
            // empty Mode. Encode writes the public properties as JSON keys, with AnalyzeTime in
            // Json.NET's default ISO 8601 date format.
            mode = string.Empty;
        }
                
        /// <summary>
        /// 序列号
        /// </summary>
        private string serial;

        /// <summary>
        /// 批号
        /// </summary>
        private string lotNo;
        
        /// <summary>
        /// 测试模式
        /// </summary>
        private string mode = string.Empty;

        /// <summary>
        /// 测试模式
        /// </summary>
        public string Mode
        {
            get { return mode; }
            set { mode = value; }
        }
        /// <summary>
        /// 测试时间
        /// </summary>
        private DateTime analyzeTime;

        /// <summary>
        /// 通道参数
        /// </summary>
        private HcpParameter[] parameters;

        /// <summary>
        /// 序列号
        /// </summary>
        public string Serial
        {
            get { return serial; }
            set { serial = value; }
        }
       
        /// <summary>
        /// 批号
        /// </summary>
        public string LotNo
        {
            get { return lotNo; }
            set { lotNo = value; }
        }
        
        /// <summary>
        /// 测试时间
        /// </summary>
        public DateTime AnalyzeTime
        {
            get { return analyzeTime; }
            set { analyzeTime = value; }
        }

    
        /// <summary>
        /// 通道参数
        /// </summary>
        public HcpParameter[] Parameters
        {
            get { return parameters; }
            set { parameters = value; }
        }



    }
}
