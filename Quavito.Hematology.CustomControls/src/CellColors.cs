/*
 * Holds a 101-entry Color table that the constructor fills once and that callers read by CellType
 * or by raw int index. Assignments run top to bottom, so where two lines write the same slot the
 * later one wins. Entries never written keep the default Color value. Derived classes change slots
 * in their own constructors through the protected setter, after the base table is complete, which
 * gives each instrument its own palette.
 */
using System.Drawing;

namespace Quavito.Hematology.CustomControls
{
    /// <summary>
    /// 微分-细胞、直方图和散点图 颜色定义
    /// 采用数组描述，方便创建不同仪器日后切换显示
    /// ApplyToDiff、Scatter、Histogram都采用共同的颜色定义
    /// </summary>
    public class CellColor
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public CellColor()
        {
            // Valid indexes are 0 to 100. A CellType whose value falls outside this range makes
            // either indexer throw IndexOutOfRangeException.
            this.defaultColors = new Color[101];         
            this.defaultColors[(int)CellType.DiffNeu] = Color.FromArgb(0x00, 0x00, 0xFF);
            this.defaultColors[(int)CellType.DiffLym] = Color.FromArgb(0xFF, 0x00, 0x00);
            this.defaultColors[(int)CellType.DiffMon] = Color.FromArgb(0x00, 0xFF, 0xFF);
            this.defaultColors[(int)CellType.DiffGhost] = Color.FromArgb(0x00, 0x00, 0xFF);
            this.defaultColors[(int)CellType.DiffEos] = Color.FromArgb(0x00, 0xff, 0x00);
            this.defaultColors[(int)CellType.Baso] = Color.FromArgb(0xFF, 0x00, 0xFF);
            this.defaultColors[(int)CellType.Notype] = Color.FromArgb(0xFF, 0x00, 0x00);
            this.defaultColors[(int)CellType.RetRbc] = Color.FromArgb(0x00, 0xFF, 0xFF);
            this.defaultColors[(int)CellType.RetLfr] = Color.FromArgb(0x00, 0xFF, 0x00);
            this.defaultColors[(int)CellType.RetHfr] = Color.FromArgb(0x00, 0x7f, 0x7f);
            this.defaultColors[20] = Color.FromArgb(0x00, 0x7f, 0x7f);
            this.defaultColors[(int)CellType.RetMfr] = Color.FromArgb(0xFF, 0xFF, 0x00);
            this.defaultColors[10] = Color.FromArgb(0x00, 0x00, 0xFF);
            this.defaultColors[(int)CellType.RetWbc] = Color.FromArgb(0xFF, 0x00, 0xFF);
            this.defaultColors[(int)CellType.RetRbcFrag] = Color.FromArgb(0x80, 0x00, 0x00);
            this.defaultColors[(int)CellType.RetPlt] = Color.FromArgb(0x80, 0x64, 0x00);
            this.defaultColors[(int)CellType.RetHipf] = Color.FromArgb(0xBF, 0xBF, 0xBF);
            this.defaultColors[(int)CellType.Nrbc] = Color.FromArgb(0x00, 0xFF, 0xFF);
            this.defaultColors[(int)CellType.RetIpf] = Color.FromArgb(0x00, 0xFF, 0x99);
            // Copies the colour value, so it must come after RetIpf is set. Moving it earlier
            // would copy the unset default.
            this.defaultColors[(int)CellType.DiffAly] = this.defaultColors[(int)CellType.RetIpf];
            this.defaultColors[(int)CellType.BasoWbc] = Color.FromArgb(0x00, 0x00, 0xBF);
            this.defaultColors[(int)CellType.DiffBaso] = Color.FromArgb(0xFF, 0x00, 0xFF);
            this.defaultColors[17] = Color.FromArgb(0x00, 0x00, 0xFF);
            this.defaultColors[18] = Color.FromArgb(0x00, 0xFF, 0xFF);
            this.defaultColors[19] = Color.FromArgb(0xBF, 0xBF, 0xBF);
            this.defaultColors[(int)CellType.WnbGhost] = Color.FromArgb(0x00, 0x00, 0xFF);
            this.defaultColors[(int)CellType.WnbWbc] = Color.FromArgb(0x00, 0xFF, 0xFF);
            this.defaultColors[(int)CellType.WnbNrbc] = Color.FromArgb(0xFF, 0x00, 0xFF);
            this.defaultColors[(int)CellType.WnbBaso] = Color.FromArgb(0xFF, 0xFF, 0x00);
            this.defaultColors[(int)CellType.WnbLym] = Color.FromArgb(0x00, 0x7f, 0x00);
        }
	
        /// <summary>
        /// The constructor creates and fills this array. After that only the protected setter
        /// changes it, and the array itself is never handed out.
        /// </summary>
        private Color[] defaultColors;
        /// <summary>
        /// 按细胞类型获取颜色。
        /// </summary>
        /// <param name="index">维度下标</param>
        /// <returns>对应的维度颜色</returns>
        public Color this[CellType index]
        {
            get { return defaultColors[(int)index]; }
            // Protected, so only derived classes can overwrite a slot.
            protected set { defaultColors[(int)index] = value; }
        }

        /// <summary>
        /// 按下标获取颜色。
        /// </summary>
        /// <param name="index">维度下标</param>
        /// <returns>对于的维度颜色</returns>
        public Color this[int index]
        {
            // Read-only access for callers that hold a plain int; the valid range is the same 0 to
            // 100.
            get { return defaultColors[index]; }
        }
    }

    /// <summary>
    /// BC6800 V1 的细胞颜色定义。
    /// </summary>
    public class BC6800V1CellColor : CellColor
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public BC6800V1CellColor()
        {
            // Runs after the base constructor, so RetPlt already has its colour. DiffAly was
            // copied from RetIpf inside the base constructor, so it keeps the earlier RetIpf
            // colour, not this one.
            this[CellType.RetIpf] = this[CellType.RetPlt];
            this[CellType.RetHipf] = this[CellType.RetPlt];
        }
    }

    /// <summary>
    /// BC-7500/R中没有这两个细胞类型 所以对于两种颜色都要设置为一样的颜色
    /// </summary>
    public class BC75RCellColor : CellColor
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public BC75RCellColor()
        {
            // DiffBaso takes whatever colour DiffNeu holds once the base constructor has finished.
            this[CellType.DiffBaso] = this[CellType.DiffNeu];
        }
    }
}
