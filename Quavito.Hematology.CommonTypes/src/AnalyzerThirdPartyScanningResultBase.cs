namespace Quavito.Hematology.CommonTypes
{
    /// <summary>
    /// 扫描结果基类
    /// </summary>
    public class AnalyzerThirdPartyScanningResultBase
    {
        /// <summary>
        /// 确认状态
        /// </summary>
        private bool isConfirmResult = false;
        
        /// <summary>
        /// 确认状态
        /// </summary>
        public bool IsConfirmResult
        {
            // Defaults to false, so a new result stays unconfirmed until a caller sets it.
            get { return this.isConfirmResult; }
            set { this.isConfirmResult = value; }
        }

        /// <summary>
        /// 备注
        /// </summary>
        private string remark = string.Empty;

        /// <summary>
        /// 备注
        /// </summary>
        public string Remark
        {
            // Starts empty. The setter stores whatever it is given, null included.
            get { return this.remark; }
            set { this.remark = value; }
        }
    }
}
