/*
 * Describes one parameter row of a result grid: its name, use and report type, and whether it is a
 * split, section or shown row.
 */
using System.Windows.Forms;

using Quavito.Hematology.CommonTypes;
namespace LabXpertDmuClient
{
    using Quavito.Hematology.LabXpertServices;
    /// <summary>
    /// 参数定义的结构体
    /// </summary>
    public struct ParamDisplayDescription
    {
        public ParamDisplayDescription(string name, ParamUseType UseType, ReportType reportType, bool split = false, bool section = false, bool isShow = true)
            : this()
        {
            Name = name;
            this.UseType = UseType;
            this.ReportType = reportType;
            this.Split = split;
            this.Section = section;
            this.IsShow = isShow;
        }

        /// <summary>
        /// 参数名
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// 是否为拆分参数
        /// </summary>
        public bool Split { get; set; }

        /// <summary>
        /// 是否为分节参数（白细胞散点区）
        /// </summary>
        public bool Section { get; set; }

        /// <summary>
        /// 是否显示
        /// </summary>
        public bool IsShow { get; set; }

        public ParamUseType UseType { get; set; }

        public ReportType ReportType { get; set; }

    }
}
