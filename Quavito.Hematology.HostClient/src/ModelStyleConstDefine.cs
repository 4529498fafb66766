namespace Quavito.Hematology.HostClient
{
    /// <summary>
    /// 型号Style分隔符原定义
    /// </summary>
    public sealed class ModelStyleConstDefine
    {
        /// <summary>
        /// 机型字符串中的分隔符定义
        /// 例如：standard;laser;cyto;diff
        /// </summary>
        public static readonly char[] ModelSpliter = new char[] { ';' }; 
        /// <summary>
        /// 机型配置字符串中的分隔的定义
        /// </summary>
        public static readonly char[] StyleSpliter = new char[] { ':' }; 
        /// <summary>
        /// 大界面的机型格式
        /// 例如：standard;laser;cyto;diff:B
        /// </summary>
        public static readonly string EnlargeStyle = "B";
        /// <summary>
        /// 小界面的机型格式
        /// 例如：standard;laser;cyto;diff:D
        /// </summary>
        public static readonly string DefaultStyle = "D";
    }
}
