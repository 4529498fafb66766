namespace Quavito.Hematology.CommonTypes
{
    /// <summary>
    /// Helper for Response
    /// </summary>
    public class AnalyzerThirdPartyScanningResponseHelper
    {
        /// <summary>
        /// 扫描模式参数个数(等于:0).
        /// </summary>
        public const int EmptyWbcCountingNumber = 0;        
    }
}
