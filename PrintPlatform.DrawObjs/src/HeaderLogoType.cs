using PrintPlatform.Common;

namespace PrintPlatform.DrawObjs
{
    /// <summary>
    /// 头部类型枚举值
    /// </summary>
    public enum HeaderLogoType
    {
        /// <summary>
        /// 默认无
        /// </summary>
        HeaderLogo_None,

        /// <summary>
        /// 镜检
        /// </summary>
        HeaderLogo_MicroScopic,

        /// <summary>
        /// 报告说明
        /// </summary>
        HeaderLogo_ReportExplain,
    }
}
