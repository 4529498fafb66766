using System.Windows.Forms;

namespace PrintPlatform.TemplateConverter
{
    /// <summary>
    /// 图片类型
    /// </summary>
    public enum PicType
    {
        /// <summary>
        /// 直方图
        /// </summary>
        Hist = 0,
        /// <summary>
        /// 散点图
        /// </summary>
        Scatter,
        /// <summary>
        /// 异常标志
        /// </summary>
        Flag
    }

    /// <summary>
    /// 模板的大小
    /// </summary>
    public enum PicSizeType
    {
        Normal = 0,
        SmallOne,
        /// <summary>
        /// MaxCount is 2, the number of sizes above it, so new sizes belong above it to keep that
        /// true.
        /// </summary>
        MaxCount
    }
    /// <summary>
    /// 模板类型
    /// </summary>
    public enum ReportType
    {
        Count = 0,
        Review
    }
    /// <summary>
    /// 头部、尾部中非图片对象。
    /// </summary>
    public enum HeadBottomType
    {
        /// <summary>
        /// None is 0, so an unset field of this type means no object.
        /// </summary>
        None = 0,
        /// <summary>
        /// 页码
        /// </summary>
        PageNumber,
        /// <summary>
        /// 本次结果编号
        /// </summary>
        RNumber,
    }
    public enum IDType
    {
        IDS, IDVSM, IDVM, IDVS
    }
    /// <summary>
    /// 模板的分离部分
    /// </summary>
    internal enum SectionType
    {
        HeadSection = 0,
        ConstSection,
        ValuesSection
    }
    enum HistType
    {
        /// <summary>
        /// Reordering these shifts their implicit values, RBCHist 0 and PLTHist 1.
        /// </summary>
        RBCHist,
        PLTHist
    }
}
