/*
 * Carries the outcome of a specialist-mode dry run as a serializable data contract: a DryRunResult
 * value paired with its formatted text. The parameterless constructor sets the value to
 * DryRunResult.InvalidOperation and the text to empty. The two-argument constructor stores both
 * arguments exactly as given, including a null string.
 */
using System.Globalization;
using System.Runtime.Serialization;

namespace Quavito.Hematology.CommonTypes {

    /// <summary>
    /// 专家模式下干跑的结果
    /// </summary>
    [DataContract(Namespace = "http://service.lab.example/")]
    public class SpecialistDryRunResult {

        /// <summary>
        /// 专家模式下干跑的结果
        /// </summary>
        private DryRunResult result;
        /// <summary>
        /// 获取或设置专家模式下干跑的结果
        /// </summary>
        [DataMember]
        public DryRunResult Result {
            get { return this.result; }
            set { this.result = value; }
        }
        /// <summary>
        /// 格式化后的干跑结果
        /// </summary>
        private string formattedResult = string.Empty;
        /// <summary>
        /// 获取或设置格式化后的干跑结果
        /// </summary>
        [DataMember]
        public string FormattedResult {
            get { return this.formattedResult; }
            set { this.formattedResult = value; }
        }

        public SpecialistDryRunResult() {
            // DataContractSerializer does not run constructors, so these defaults, and the field
            // initializer above, apply only to instances created in code. A deserialized instance
            // holds whatever was serialized.
            this.result = DryRunResult.InvalidOperation;
            this.formattedResult = string.Empty;
        }
        /// <summary>
        /// 创建一个需要指定格式化的结果和格式化后的结果的结果类
        /// </summary>
        /// <param name="srcResult">需要格式化的结果</param>
        /// <param name="srcFormattedResult">格式化后的结果</param>
        public SpecialistDryRunResult(DryRunResult srcResult, string srcFormattedResult) {
            this.result = srcResult;
            this.formattedResult = srcFormattedResult;
        }

        #region ToString
        public override string ToString() {
            // Uses the current culture. The enum is written through its own ToString, and a null
            // FormattedResult prints as an empty slot.
            return string.Format(CultureInfo.CurrentCulture, "SpecialistDryRunResult(result={0}, formattedResult={1})",
                this.result, this.formattedResult);
        }
        #endregion
    }
}
