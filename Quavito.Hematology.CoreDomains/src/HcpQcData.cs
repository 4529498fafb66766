using System;

namespace Quavito.Hematology.CoreDomains
{
    /// <summary>
    /// Hcp质控数据
    /// </summary>
    class HcpQcData
    {
        /// <summary>
        /// 默认
        /// </summary>
        public HcpQcData()
        {
            // Version defaults to "1.0" and Encode writes it under the Version key.
            // ResolveQcCommData never changes it.
            version = "1.0";
        }

        private string version;

        /// <summary>
        /// 版本
        /// </summary>
        public string Version
        {
            get { return version; }
            set { version = value; }
        }

        /// <summary>
        /// 质控样本集合
        /// </summary>
        private HcpQCSample[] qcSamples;

        /// <summary>
        /// 质控样本集合
        /// </summary>
        public HcpQCSample[] QCSamples
        {
            get { return qcSamples; }
            set { qcSamples = value; }
        }
    }
}
