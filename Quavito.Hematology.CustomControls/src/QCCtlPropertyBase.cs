/*
 * Holds the appearance settings of a quality-control chart control: digit counts for showing
 * numbers, spacings, line widths, colors and dash styles, each with a default from its field
 * initializer. The Description attributes supply the text a property grid shows for each entry.
 * Numeric setters that carry a check ignore out-of-range values silently instead of throwing, so
 * the old value stays and the caller gets no signal. Color, style and digit setters accept any
 * value.
 */
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using Quavito.Hematology.Utility;
namespace Quavito.Hematology.CustomControls
{
    public class QCCtlPropertyBase
    {

        #region 成员变量

        //数据显示最大数据位数
        private int integerDigits = 5;

        /// <summary>
        /// Together with integerDigits this gives a default of 5 integer digits and 4 decimal
        /// digits. Neither setter checks its value, so 0 or a negative count is stored.
        /// </summary>
        private int decimalDigits = 4;

        //趋势图中，数据的间距
        private int fixedDataSpace = 20;

        //边界到偏差限的距离
        private int border2Limit = 20;

        //偏差限到靶值限的距离
        private int limit2Target = 30;

        /// <summary>
        /// Defaults to 70; the setter below rejects 0 and negative values.
        /// </summary>
        private int navigationHeight = 70;

        private int overLimitPixel = 5;

        private int trendLineWidth = 1;

        //导航栏区域，分割栏的区域
        private float splitLineWidth = 2f;

        //靶值线宽度
        private float targetLineWidth = 1f;

        //偏差限宽度
        private float limitLineWidth = 1f;

        // 导航栏区域的背景色
        Color navigationColor = Color.White;

        // 数据所在图表的背景色
        Color trendLineColor = Color.Black;

        // 数据点的颜色
        Color pointColor = Color.Black;

        // 靶值线颜色
        Color targetLineColor = Color.Black;

        // 偏差限颜色
        Color limitLineColor = Color.Black;

        // 文字颜色
        Color txtColor = Color.Black;

        // 分割栏的颜色
        Color splitLineColor = Color.Blue;

        // 失控数据点的颜色
        Color overColor = Color.Red;

        // 焦点横线的颜色
        Color focusLineColor = Color.LightGreen;

        // 绘图区的颜色
        Color dataAreaBackColor = Color.White;

        //试剂过期区域填充颜色
        Color reagentOutofDateFillColor = Color.FromArgb(255, 100, 100);

        //靶值修改区域填充颜色
        Color targetModifiedFillColor = Color.FromArgb(255, Color.Red);

        //偏差限修改区域填充颜色
        Color rangeModifiedFillColor = Color.FromArgb(255, Color.Red);

        /// <summary>
        /// Has no Description attribute, unlike the other settings, so a property grid shows no
        /// help text for BlackPrintColor.
        /// </summary>
        Color blackPrintColor = Color.Black;

        //靶值线样式
        DashStyle targetLineStyle = DashStyle.DashDot;

        //偏差限样式
        DashStyle limitLineStyle = DashStyle.Dot;

        #endregion

        #region 属性

        [Description("数据显示最大整数位.")]
        public int IntegerDigits
        {
            get { return integerDigits; }
            set { integerDigits = value; }
        }

        [Description("数据显示最大小数位.")]
        public int DecimalDigits
        {
            get { return decimalDigits; }
            set { decimalDigits = value; }
        }

        [Description("趋势图中数据点与数据点之间的距离.")]
        public int FixedDataSpace
        {
            get { return fixedDataSpace; }
            // Example: setting 0 or -5 leaves the previous spacing, 20 by default, in place;
            // setting 25 replaces it.
            set
            {
                if (value > 0)
                    fixedDataSpace = value;
            }
        }

        [Description("边界到偏差限的距离")]
        public int Border2Limit
        {
            get { return border2Limit; }
            // Same rule as FixedDataSpace: only values above zero replace the current distance.
            set
            {
                if (value > 0)
                    border2Limit = value;
            }
        }

        [Description("偏差限到靶值线的距离")]
        public int Limit2Target
        {
            get { return limit2Target; }
            set
            {
                if (value > 0)
                    limit2Target = value;
            }
        }

        [Description("超出上下限的数据，显示在上下限线间的绘图距离.")]
        public int OverLimitPixel
        {
            // Defaults to 5; only positive values are accepted.
            get { return overLimitPixel; }
            set
            {
                if (value > 0)
                    overLimitPixel = value;
            }
        }

        [Description("趋势线宽度")]
        public int TrendLineWidth
        {
            get { return trendLineWidth; }
            // This width is an int, unlike the float split, target and limit widths below, so a
            // fractional trend line width can't be set.
            set
            {
                if (value > 0)
                    trendLineWidth = value;
            }
        }

        [Description("导航条高度")]
        public int NavigationHeight
        {
            get { return navigationHeight; }
            set
            {
                if (value > 0)
                    navigationHeight = value;
            }
        }

        [Description("导航条颜色")]
        public Color NavigationColor
        {
            // Colors are stored as given, including Color.Empty or transparent values.
            get { return navigationColor; }
            set { navigationColor = value; }
        }

        [Description("导航条颜色")]
        public Color TrendLineColor
        {
            // TrendLineColor defaults to black, while DataAreaBackColor defaults to white.
            get { return trendLineColor; }
            set { trendLineColor = value; }
        }

        [Description("靶值线颜色")]
        public Color PointColor
        {
            get { return pointColor; }
            set { pointColor = value; }
        }

        [Description("靶值线颜色")]
        public Color TargetLineColor
        {
            get { return targetLineColor; }
            set { targetLineColor = value; }
        }

        [Description("偏差限颜色")]
        public Color LimitLineColor
        {
            get { return limitLineColor; }
            set { limitLineColor = value; }
        }

        [Description("文字颜色")]
        public Color TxtColor
        {
            get { return txtColor; }
            set { txtColor = value; }
        }

        [Description("区域分割线宽度")]
        public float SplitLineWidth
        {
            get { return splitLineWidth; }
            // Accepts 1 and above, so 1 itself is allowed here. A value of 0.9 is ignored, and the
            // old width, 2 by default, stays.
            set
            {
                if (value >= 1f)
                    splitLineWidth = value;
            }
        }

        [Description("靶值线宽度")]
        public float TargetLineWidth
        {
            get { return targetLineWidth; }
            // Accepts only values strictly above 0.5: 0.5 is ignored, and 0.6 is stored.
            set
            {
                if (value > 0.5f)
                    targetLineWidth = value;
            }
        }

        [Description("偏差线宽度")]
        public float LimitLineWidth
        {
            get { return limitLineWidth; }
            // Accepts only values strictly above 1: setting 1 or 0.8 leaves the current width, and
            // 1.5 replaces it.
            set
            {
                if (value > 1f)
                    limitLineWidth = value;
            }
        }

        [Description("区域分割线颜色")]
        public Color SplitLineColor
        {
            get { return splitLineColor; }
            set { splitLineColor = value; }
        }

        [Description("失控点颜色")]
        public Color OverColor
        {
            get { return overColor; }
            set { overColor = value; }
        }

        [Description("焦点线颜色")]
        public Color FocusLineColor
        {
            get { return focusLineColor; }
            set { focusLineColor = value; }
        }

        [Description("绘图区背景颜色")]
        public Color DataAreaBackColor
        {
            get { return dataAreaBackColor; }
            set { dataAreaBackColor = value; }
        }

        [Description("试剂过期的填充颜色")]
        public Color ReagentOutofDateFillColor
        {
            // The default is built from red 255, green 100 and blue 100 with full alpha, since the
            // three-argument Color.FromArgb sets alpha to 255.
            get { return reagentOutofDateFillColor; }
            set { reagentOutofDateFillColor = value; }
        }

        [Description("靶值修改后的填充颜色")]
        public Color TargetModifiedFillColor
        {
            // Color.FromArgb(255, Color.Red) copies red's channels with alpha 255. This gives an
            // opaque red, the same default as RangeModifiedFillColor.
            get { return targetModifiedFillColor; }
            set { targetModifiedFillColor = value; }
        }

        [Description("偏差限修改后的填充颜色")]
        public Color RangeModifiedFillColor
        {
            get { return rangeModifiedFillColor; }
            set { rangeModifiedFillColor = value; }
        }

        public Color BlackPrintColor
        {
            get { return blackPrintColor; }
            set { blackPrintColor = value; }
        }

        [Description("靶值线样式")]
        public DashStyle TargetLineStyle
        {
            // The defaults differ: the target line starts as DashDot and the limit lines as Dot.
            // Any DashStyle value is stored unchecked.
            get { return targetLineStyle; }
            set { targetLineStyle = value; }
        }

        [Description("上下限线条样式")]
        public DashStyle LimitLineStyle
        {
            get { return limitLineStyle; }
            set { limitLineStyle = value; }
        }

        #endregion
    }
}
