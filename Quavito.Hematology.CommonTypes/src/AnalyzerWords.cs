namespace Quavito.Hematology.CommonTypes
{
    /// <summary>
    /// 仪器信息常量字符串
    /// </summary>
    public static class AnalyzerWords
    {
        /// <summary>
        /// 仪器型号常量字符串，BC-6800
        /// </summary>
        public const string BC6800 = "BC-6800";
    }
}
