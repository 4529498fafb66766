/*
 * Holds the result of a microbiology verification: who verified, when, and the conclusion, where
 * true means negative. IsReference on the DataContract makes DataContractSerializer write a shared
 * instance once and refer back to it, rather than writing a separate copy at each place it is
 * used.
 */
using System;
using System.Runtime.Serialization;

namespace Quavito.Hematology.CommonTypes
{
    /// <summary>
    /// 微生物审核信息
    /// </summary>
    [DataContract(Namespace = "http://labxpert.example/", IsReference = true)]
    public class MicroCheckVerifyInfo
    {
        private string microCheckVerifier;
        /// <summary>
        /// Nullable, but the parameterless constructor sets DateTime.MinValue, so null appears only
        /// when assigned explicitly or left unset by deserialization.
        /// </summary>
        private DateTime? microCheckVerifyTime;
        private bool microCheckConclusion;

        /// <summary>
        /// 微生物审核员
        /// </summary>
        [DataMember]
        public string MicroCheckVerifier
        {
            get { return microCheckVerifier; }
            set { microCheckVerifier = value; }
        }

        /// <summary>
        /// 微生物审核时间
        /// </summary>
        [DataMember]
        public DateTime? MicroCheckVerifyTime
        {
            get { return microCheckVerifyTime; }
            set { microCheckVerifyTime = value; }
        }


        /// <summary>
        /// 结论 阴性为true; 阳性为false
        /// </summary>
        [DataMember]
        public bool MicroCheckConclusion
        {
            get { return microCheckConclusion; }
            set { microCheckConclusion = value; }
        }

        /// <summary>
        /// 创建一个新的MicroCheckVerifyInfo的实例
        /// </summary>
        public MicroCheckVerifyInfo()
        {
            MicroCheckVerifier = string.Empty;
            MicroCheckVerifyTime = DateTime.MinValue;
            MicroCheckConclusion = false;
        }

        /// <summary>
        /// 创建一个新的MicroCheckVerifyInfo的实例
        /// </summary>
        /// <param name="src">源数据</param>
        /// <exception cref="System.ArgumentNullException">输入参数为null时抛出异常</exception>
        public MicroCheckVerifyInfo(MicroCheckVerifyInfo src)
        {
            if (src == null)
            {
                throw new ArgumentNullException("src");
            }

            MicroCheckVerifier = src.MicroCheckVerifier;
            MicroCheckVerifyTime = src.MicroCheckVerifyTime;
            MicroCheckConclusion = src.MicroCheckConclusion;
        }
    }
}
