/*
 * Holds the shared settings and measuring helpers for a single-item quality-control chart control
 * built on TrendCtrlBase, and fixes the order in which its screen image is painted. DrawImage
 * calls base.DrawImage and then ClearCanvas, DrawFrame, DrawHeaders, DrawTable, DrawGraphicY and
 * DrawGraphicPoint, always in that order. Each drawing step has a Print partner that takes an
 * explicit Graphics, print area and offsets. Apart from the clears and the tips lookup, those
 * hooks are empty here, so subclasses supply the drawing. The fonts, colours, widths, dash styles,
 * layout rectangles and measured widths live in fields that these hooks share through properties.
 * Text extents are measured with DC.MeasureString in sqcFont, and a mouse click looks up a tip
 * text and shows it through one helper shared by every instance.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Quavito.Hematology.Utility;
using Quavito.Hematology.PublicControls;
using System.Drawing.Drawing2D;

namespace Quavito.Hematology.CustomControls
{
    /// <summary>
    /// 单项质控基类
    /// </summary>
    public partial class SingleQCBase : TrendCtrlBase
    {
        /// <summary>
        /// Fixed sample strings and a fixed date used in this class only to measure text extents.
        /// The two operator samples are exposed to subclasses as the narrowest and widest operator
        /// text. replaceStr sets the character height in GetCharHeight, and replaceDate gives the
        /// year-month sample in CalcSqcInfoStrMaxWidth.
        /// </summary>
        readonly string minOperatorStr = " 测试者";
        readonly string maxOperatorStr = "测试人员测试";
        readonly string replaceStr = "12Aa测试";
        /// <summary>
        /// With month 12 the year-month text built from this date is "2010-12", seven characters
        /// with a two-digit month, so the measured width allows for a two-digit month.
        /// </summary>
        readonly DateTime replaceDate = new DateTime(2010, 12, 12, 12, 12, 12);
        /// <summary>
        /// Row label texts that can be changed through the public properties.
        /// CalcSqcInfoStrMaxWidth measures the sequence, value and operator labels, but sdStr is
        /// not measured anywhere in this class.
        /// </summary>
        private string seqStr = "日期："; //样本序列号一栏的附加信息
        private string valueStr = "测量值"; //样本结果行的附加信息
        private string operatorStr = "操作者"; //操作者一行的附加信息
        private string sdStr = "SD";        //SD的描述符，通常为"SD", "CV"等

        /// <summary>
        /// The single font used by every measurement here. Replacing it through SqcFont does not
        /// refresh charHeight, which changes only when PreProcess runs again.
        /// </summary>
        private Font sqcFont = new Font("Microsoft YaHei", 9.75F);
        /// <summary>
        /// CalcSqcInfoStrMaxWidth adds sqcSeperatorSpaceH on both sides of a column, so the default
        /// of 3 adds 6 to the measured width.
        /// </summary>
        private int sqcSeperatorSpaceH = 3;          //横向分割符左右的空白
        private int sqcSeperatorSpaceV = 3;          //纵向分割符上下的空白
        private int sqcHSpace = 30;             //表格体往下，走势图往上的留白
        private int sqcSDSpace = 30;            //从表格体居中往上画走势图时SD线的总的空间
        /// <summary>
        /// The colour fields are plain storage, and their setters accept any Color without a check.
        /// </summary>
        private Color sqcTrendLineColor = Color.Black; //走势图线条的颜色
        private Color sqcTrendLineOutofControlColor = Color.Red;    //质控失控走势图线条的颜色
        private Color sqcInControlPointColor = Color.Black;    //质控内点的颜色
        private Color sqcWaringPointColor = Color.FromArgb(255, 154, 0); //警告点的颜色
        private Color sqcOutofControlPointColor = Color.Red; //质控外点的颜色
        private Color sqcNotParticipatePointColor = Color.Blue; //不参与统计点的颜色
        private Color sqcMeanLineColor = Color.Black;  //均值坐标线的颜色
        private Color sqcSDLineColor = Color.Blue;     //标准差坐标线的颜色
        private Color sqc2SDLineColor = Color.Red;      //2倍标准差坐标线的颜色
        private Color sqc3SDLineColor = Color.Green;    //3倍标准差坐标线的颜色
        private Color sqcLBBorderLineColor = Color.Black; //左下呈现区黑线的颜色
        private Color sqcTRBorderLineColor = Color.Black; //右上呈现区黑线的颜色
        private Color sqcVGridLineColor = Color.LightGray; //纵向分割线的颜色
        private Color sqcTableLineColor = Color.Black; //表格线条的颜色
        private Color sqcBackColor = Color.White;      //控件的背景色
        /// <summary>
        /// Width and size settings keep their defaults unless a positive value is assigned, because
        /// the matching setters silently drop zero and negative values.
        /// </summary>
        private int sqcTrendLineWidth = 1; //走势图线条的宽度
        private int sqcHGridLineWidth = 1;  //横向分割线的宽度
        private int sqcVGridLineWidth = 1;  //纵向分割线的宽度
        private int sqcMeanLineWidth = 1; //均值坐标线的宽度
        private int sqcLBBorderLineWith = 2; //左下呈现区黑线的宽度
        private int sqcTRBorderLineWidth = 1; //右上呈现区黑线的宽度
        private int sqcTableLineWidth = 1; //表格线条的宽度
        private int sqcPointSize = 6;      //走势图点坐标的大小
        private int sqcValueStrMaxLength = 6; //样本结果值所显示字符的最大长度
        /// <summary>
        /// Because this field is static, all instances share one minimum operator height. Nothing
        /// in this class assigns it, and OperatorMinHeight only reads it, so it stays at 40.
        /// </summary>
        static private int operatorsMinHeight = 40; //操作者的最小高度
        /// <summary>
        /// Dash styles without an initializer start as DashStyle.Solid, the enum's zero value. Only
        /// the SD line (Dot) and the 3SD line (DashDot) start with another style.
        /// </summary>
        private DashStyle sqcTrendLineStyle;
        private DashStyle sqcMeanLineStyle;
        private DashStyle sqcSDLineStyle = DashStyle.Dot;
        private DashStyle sqc2SDLineStyle;
        private DashStyle sqc3SDLineStyle = DashStyle.DashDot;
        private DashStyle sqcVGridLineStyle;
        private DashStyle sqcLBBorderLineStyle;
        private DashStyle sqcTRBorderLineStyle;
        private DashStyle sqcTableLineStyle;
        /// <summary>
        /// Because this field is static, one tip helper serves every instance. OnMouseClick reaches
        /// it as SingleQCBase.tips because a local variable there has the same name.
        /// </summary>
        private static MRMsgTipsHelp tips = new MRMsgTipsHelp();
        private int sqcTopPadding = 5;
        /// <summary>
        /// These layout rectangles and side widths start empty or zero. This class only stores them
        /// for subclasses through the protected properties and computes none of them itself.
        /// </summary>
        private Rectangle graphicRect;
        private Rectangle seqRect;
        private Rectangle tableRect;
        private int leftSideW;
        private int rightSideW;
        /// <summary>
        /// These widths stay at the default of 30 until a subclass assigns measured values. Their
        /// protected setters accept zero and ignore negative values.
        /// </summary>
        private int sqcInfoStrMaxWidth = 30;        //单项质控左右两侧字符串的最大宽度
        private int sqcValueStrMaxWidth = 30;       //样本值字符串的最大宽度
        private int sqcValueLabelStrMaxWidth = 30;  //Mean, SD表头字符串的宽度
        /// <summary>
        /// Assigned only in PreProcess, and CharHeight has no setter, so it reads 0 until
        /// PreProcess has run.
        /// </summary>
        private int charHeight;           //字符高度
        private int operatorNamesMaxHeight; //操作人员姓名的最大高度
        private int tableHeaderWidth; //表头（样本结果、均值等的名字）的宽度

        /// <summary>
        /// 质控字体
        /// </summary>
        [Category("SingleQCBase")]
        public Font SqcFont
        {
            get { return sqcFont; }
            // No null check is made, and the new font is used by the next measurement, including
            // ValueLabelMaxWidth, which measures on every read.
            set { sqcFont = value; }
        }

        /// <summary>
        /// 横向分割符左右的空白
        /// </summary>
        [Category("SingleQCBase")]
        public int SqcSeperatorSpaceH
        {
            get { return sqcSeperatorSpaceH; }
            set
            {
                // Zero is accepted so the padding can be removed entirely. A negative value is
                // ignored and the old value is kept without error.
                if (value >= 0)
                {
                    sqcSeperatorSpaceH = value;
                }
            }
        }

        /// <summary>
        /// 纵向分割符上下的空白
        /// </summary>
        [Category("SingleQCBase")]
        public int SqcSeperatorSpaceV
        {
            get { return sqcSeperatorSpaceV; }
            set
            {
                if (value >= 0)
                {
                    sqcSeperatorSpaceV = value;
                }
            }
        }

        /// <summary>
        /// 表格体往下，走势图往上的留白
        /// </summary>
        [Category("SingleQCBase")]
        public int SqcHSpace
        {
            get { return sqcHSpace; }
            set
            {
                // Unlike the separator spacing, this setter rejects zero as well as negative
                // values.
                if (value > 0)
                {
                    sqcHSpace = value;
                }
            }
        }

        /// <summary>
        /// 从表格体居中往上画走势图时SD线的总的空间
        /// </summary>
        [Category("SingleQCBase")]
        public int SqcSDSpace
        {
            get { return sqcSDSpace; }
            set
            {
                if (value > 0)
                {
                    sqcSDSpace = value;
                }
            }
        }


        /// <summary>
        /// 走势图线条的颜色
        /// </summary>
        [Category("SingleQCBase")]
        public Color SqcTrendLineColor
        {
            get { return sqcTrendLineColor; }
            set
            {
                sqcTrendLineColor = value;
            }
        }

        /// <summary>
        /// 走势图失控后的线条的颜色
        /// </summary>
        [Category("SingleQCBase")]
        public Color SqcTrendLineOutofControlColor
        {
            get
            {
                return sqcTrendLineOutofControlColor;
            }
            set
            {
                sqcTrendLineOutofControlColor = value;
            }
        }
        /// <summary>
        /// 质控内点的颜色
        /// </summary>
        [Category("SingleQCBase")]
        public Color SqcInControlPointColor
        {
            get { return sqcInControlPointColor; }
            set
            {
                sqcInControlPointColor = value;
            }
        }
        /// <summary>
        /// 警告点的颜色
        /// </summary>
        [Category("SingleQCBase")]
        public Color SqcWaringPointColor
        {
            get { return sqcWaringPointColor; }
            set
            {
                sqcWaringPointColor = value;
            }
        }
        /// <summary>
        /// 质控外点的颜色
        /// </summary>
        [Category("SingleQCBase")]
        public Color SqcOutofControlPointColor
        {
            get { return sqcOutofControlPointColor; }
            set
            {
                sqcOutofControlPointColor = value;
            }
        }
        /// <summary>
        /// 不参与统计点的颜色
        /// </summary>
        [Category("SingleQCBase")]
        public Color SqcNotParticipatePointColor
        {
            get { return sqcNotParticipatePointColor; }
            set
            {
                sqcNotParticipatePointColor = value;
            }
        }
        /// <summary>
        /// 均值坐标线的颜色
        /// </summary>
        [Category("SingleQCBase")]
        public Color SqcMeanLineColor
        {
            get { return sqcMeanLineColor; }
            set { sqcMeanLineColor = value; }
        }

        /// <summary>
        /// 标准差坐标线的颜色
        /// </summary>
        [Category("SingleQCBase")]
        public Color SqcSDLineColor
        {
            get { return sqcSDLineColor; }
            set { sqcSDLineColor = value; }
        }

        /// <summary>
        /// 2倍标准差坐标线的颜色
        /// </summary>
        [Category("SingleQCBase")]
        public Color Sqc2SDLineColor
        {
            get { return sqc2SDLineColor; }
            set { sqc2SDLineColor = value; }
        }

        /// <summary>
        /// 3倍标准差坐标线的颜色
        /// </summary>
        [Category("SingleQCBase")]
        public Color Sqc3SDLineColor
        {
            get { return sqc3SDLineColor; }
            set { sqc3SDLineColor = value; }
        }

        /// <summary>
        /// 左下呈现区的边框线条的颜色
        /// </summary>
        [Category("SingleQCBase")]
        public Color SqcLBBorderLineColor
        {
            get { return sqcLBBorderLineColor; }
            set { sqcLBBorderLineColor = value; }
        }

        /// <summary>
        /// 右上呈现区的边框线条的颜色
        /// </summary>
        [Category("SingleQCBase")]
        public Color SqcTRBorderLineColor
        {
            get { return sqcTRBorderLineColor; }
            set { sqcTRBorderLineColor = value; }
        }

        /// <summary>
        /// 纵向分割线的颜色
        /// </summary>
        [Category("SingleQCBase")]
        public Color SqcVGridLineColor
        {
            get { return sqcVGridLineColor; }
            set { sqcVGridLineColor = value; }
        }

        /// <summary>
        /// 表格线条的颜色
        /// </summary>
        [Category("SingleQCBase")]
        public Color SqcTableLineColor
        {
            get { return sqcTableLineColor; }
            set { sqcTableLineColor = value; }
        }

        /// <summary>
        /// 控件的背景颜色
        /// </summary>
        public Color SqcBackColor
        {
            // ClearCanvas and ClearPrintCanvas both use this colour as the fill, so the screen and
            // the printed page share one background.
            get { return sqcBackColor; }
            set { sqcBackColor = value; }
        }

        /// <summary>
        /// 走势图线条的宽度
        /// </summary>
        [Category("SingleQCBase")]
        public int SqcTrendLineWidth
        {
            get { return sqcTrendLineWidth; }
            set
            {
                if (value > 0)
                {
                    sqcTrendLineWidth = value;
                }
            }
        }

        /// <summary>
        /// 横向分割线的宽度
        /// </summary>
        [Category("SingleQCBase")]
        public int SqcHGridLineWidth
        {
            get { return sqcHGridLineWidth; }
            set
            {
                if (value > 0)
                {
                    sqcHGridLineWidth = value;
                }
            }
        }

        /// <summary>
        /// 纵向分割线的宽度
        /// </summary>
        [Category("SingleQCBase")]
        public int SqcVGridLineWidth
        {
            get { return sqcVGridLineWidth; }
            set
            {
                if (value > 0)
                {
                    sqcVGridLineWidth = value;
                }
            }
        }

        /// <summary>
        /// 均值坐标线的宽度
        /// </summary>
        [Category("SingleQCBase")]
        public int SqcMeanLineWidth
        {
            get { return sqcMeanLineWidth; }
            set
            {
                if (value > 0)
                {
                    sqcMeanLineWidth = value;
                }
            }
        }

        /// <summary>
        /// 左下呈现区边框黑线的宽度
        /// </summary>
        [Category("SingleQCBase")]
        public int SqcLBBorderLineWith
        {
            get { return sqcLBBorderLineWith; }
            set
            {
                if (value > 0)
                {
                    sqcLBBorderLineWith = value;
                }
            }
        }

        /// <summary>
        /// 右上呈现区边框黑线的宽度
        /// </summary>
        [Category("SingleQCBase")]
        public int SqcTRBorderLineWidth
        {
            get { return sqcTRBorderLineWidth; }
            set
            {
                if (value > 0)
                {
                    sqcTRBorderLineWidth = value;
                }
            }
        }

        /// <summary>
        /// 表格线条的宽度
        /// </summary>
        [Category("SingleQCBase")]
        public int SqcTableLineWidth
        {
            get { return sqcTableLineWidth; }
            set
            {
                if (value > 0)
                {
                    sqcTableLineWidth = value;
                }
            }
        }

        /// <summary>
        /// 走势图点坐标的大小
        /// </summary>
        [Category("SingleQCBase")]
        public int SqcPointSize
        {
            get { return sqcPointSize; }
            set
            {
                if (value > 0)
                {
                    sqcPointSize = value;
                }
            }
        }

        /// <summary>
        /// 走势图线条的样式。
        /// </summary>
        [Category("SingleQCBase")]
        public DashStyle SqcTrendLineStyle
        {
            get { return sqcTrendLineStyle; }
            set { sqcTrendLineStyle = value; }
        }

        /// <summary>
        /// 均值坐标线的样式。
        /// </summary>
        [Category("SingleQCBase")]
        public DashStyle SqcMeanLineStyle
        {
            get { return sqcMeanLineStyle; }
            set { sqcMeanLineStyle = value; }
        }

        /// <summary>
        /// 标准差坐标线的样式。
        /// </summary>
        [Category("SingleQCBase")]
        public DashStyle SqcSDLineStyle
        {
            get { return sqcSDLineStyle; }
            set { sqcSDLineStyle = value; }
        }

        /// <summary>
        /// 2倍标准差坐标线的样式。
        /// </summary>
        [Category("SingleQCBase")]
        public DashStyle Sqc2SDLineStyle
        {
            get { return sqc2SDLineStyle; }
            set { sqc2SDLineStyle = value; }
        }

        /// <summary>
        /// 3倍标准差坐标线的样式。
        /// </summary>
        [Category("SingleQCBase")]
        public DashStyle Sqc3SDLineStyle
        {
            get { return sqc3SDLineStyle; }
            set { sqc3SDLineStyle = value; }
        }

        /// <summary>
        /// 纵向分割线的样式。
        /// </summary>
        [Category("SingleQCBase")]
        public DashStyle SqcVGridLineStyle
        {
            get { return sqcVGridLineStyle; }
            set { sqcVGridLineStyle = value; }
        }

        /// <summary>
        /// 左下呈现区边框线条边框的样式。
        /// </summary>
        [Category("SingleQCBase")]
        public DashStyle SqcLBBorderLineStyle
        {
            get { return sqcLBBorderLineStyle; }
            set { sqcLBBorderLineStyle = value; }
        }

        /// <summary>
        /// 右上呈现区边框线条的样式。
        /// </summary>
        [Category("SingleQCBase")]
        public DashStyle SqcTRBorderLineStyle
        {
            get { return sqcTRBorderLineStyle; }
            set { sqcTRBorderLineStyle = value; }
        }

        /// <summary>
        /// 表格线条的样式。
        /// </summary>
        [Category("SingleQCBase")]
        public DashStyle SqcTableLineStyle
        {
            get { return sqcTableLineStyle; }
            set { sqcTableLineStyle = value; }
        }

        /// <summary>
        /// 控件头部的间隙
        /// </summary>
        [Category("SingleQCBase")]
        public int SqcTopPadding
        {
            get { return sqcTopPadding; }
            // Unlike the other spacing properties, this one has no range check, so a negative
            // padding is stored as given.
            set { sqcTopPadding = value; }
        }

        /// <summary>
        /// 样本序列号一栏的附加信息
        /// </summary>
        public string SeqStr
        {
            // Changing SeqStr, ValueStr or OperatorStr changes what CalcSqcInfoStrMaxWidth returns
            // the next time it is called.
            set { seqStr = value; }
            get { return seqStr; }
        }
        /// <summary>
        /// 样本结果行的附加信息
        /// </summary>
        public string ValueStr
        {
            set { valueStr = value; }
            get { return valueStr; }
        }
        /// <summary>
        /// 操作者一行的附加信息
        /// </summary>
        public string OperatorStr
        {
            get { return operatorStr; }
            set { operatorStr = value; }
        }
        /// <summary>
        /// SD的描述符，通常为"SD", "CV"等
        /// </summary>
        public string SDStr
        {
            set { sdStr = value; }
            get { return sdStr; }
        }
        /// <summary>
        /// 操作者的最小高度
        /// </summary>
        protected static int OperatorMinHeight
        {
            // Static and read-only, this returns the shared value 40 to every subclass.
            get { return operatorsMinHeight; }
        }
        /// <summary>
        /// 样本结果值所显示字符的最大长度
        /// </summary>
        protected int SqcValueStrMaxLength
        {
            get { return sqcValueStrMaxLength; }
        }
        /// <summary>
        /// 操作者的最小宽度的字符串
        /// </summary>
        protected string MinOperatorStr
        {
            get { return minOperatorStr; }
        }
        /// <summary>
        /// 操作者的最大宽度的字符串
        /// </summary>
        protected string MaxOperatorStr
        {
            get { return maxOperatorStr; }
        }
        /// <summary>
        /// 走势图绘图区
        /// </summary>
        protected Rectangle GraphicRect
        {
            // These are plain get/set pairs with no validation, so subclasses can store any
            // rectangle, including an empty one.
            get { return graphicRect; }
            set { graphicRect = value; }
        }
        /// <summary>
        /// 样本呈现的矩形区域
        /// </summary>
        protected Rectangle SeqRect
        {
            get { return seqRect; }
            set { seqRect = value; }
        }
        /// <summary>
        /// 绘制表格的矩形区域
        /// </summary>
        protected Rectangle TableRect
        {
            get { return tableRect; }
            set { tableRect = value; }
        }
        /// <summary>
        /// 左侧字符串的最大宽度
        /// </summary>
        protected int LeftSideW
        {
            get { return leftSideW; }
            set
            {
                // Zero is rejected as well, so once LeftSideW holds a positive value, this
                // property cannot set it back to 0. RightSideW follows the same rule.
                if (value > 0)
                {
                    leftSideW = value;
                }
            }
        }
        /// <summary>
        /// 右侧字符串的最大宽度
        /// </summary>
        protected int RightSideW
        {
            get { return rightSideW; }
            set
            {
                if (value > 0)
                {
                    rightSideW = value;
                }
            }
        }
        /// <summary>
        /// 单项质控左右两侧字符串的最大宽度
        /// </summary>
        protected int SqcInfoStrMaxWidth
        {
            get { return sqcInfoStrMaxWidth; }
            set
            {
                if (value >= 0)
                {
                    sqcInfoStrMaxWidth = value;
                }
            }
        }
        /// <summary>
        /// 样本值字符串的最大宽度
        /// </summary>
        protected int SqcValueStrMaxWidth
        {
            get { return sqcValueStrMaxWidth; }
            set
            {
                if (value >= 0)
                {
                    sqcValueStrMaxWidth = value;
                }
            }
        }
        /// <summary>
        /// Mean, SD表头字符串的宽度
        /// </summary>
        protected int SqcValueLabelStrMaxWidth
        {
            get { return sqcValueLabelStrMaxWidth; }
            set
            {
                if (value >= 0)
                {
                    sqcValueLabelStrMaxWidth = value;
                }
            }
        }

        /// <summary>
        /// 字符高度
        /// </summary>
        protected int CharHeight
        {
            // Read-only, so subclasses can read the cached height but only PreProcess refreshes
            // it.
            get { return charHeight; }
        }
        /// <summary>
        /// 操作人员姓名的最大高度
        /// </summary>
        protected int OperatorNamesMaxHeight
        {
            get { return operatorNamesMaxHeight; }
            set
            {
                if (value >= 0)
                {
                    operatorNamesMaxHeight = value;
                }
            }
        }
        /// <summary>
        /// 表头（样本结果、均值等的名字）的宽度
        /// </summary>
        protected int TableHeaderWidth
        {
            get { return tableHeaderWidth; }
            set
            {
                if (value >= 0)
                {
                    tableHeaderWidth = value;
                }
            }
        }
        /// <summary>
        /// 均值、SD等标签的最大宽度
        /// </summary>
        protected int ValueLabelMaxWidth
        {
            get
            {
                // Measured again on each read, using "-3SD" as the widest label text, so the
                // result follows whatever sqcFont holds at that moment.
                return DC.MeasureString("-3SD", sqcFont).ToSize().Width;
            }
        }

        /// <summary>
        /// The base returns 0, so a subclass that does not override this property contributes no
        /// width for value text.
        /// </summary>
        protected virtual int ValueStrMaxWidth
        {
            get { return 0; }
        }

        /// <summary>
        /// The base returns 0, so a subclass that does not override this property contributes no
        /// height for operator names.
        /// </summary>
        protected virtual int OperatorsMaxHeight
        {
            get { return 0; }
        }

        /// <summary>
        /// Only LoseControl counts as out of control here. Warning and Invalid points are treated
        /// as in control.
        /// </summary>
        protected static bool IsInControl(QCPointStatus status)
        {
            return status != QCPointStatus.LoseControl;
        }

        /// <summary>
        /// 绘制单项质控信息
        /// </summary>
        protected override void DrawImage()
        {
            // Each later step paints over the earlier ones, so the points are drawn last and sit
            // above everything else. In this class every step except ClearCanvas is an empty hook,
            // so on its own it only fills the background.
            base.DrawImage();

            // Because ClearCanvas runs after base.DrawImage, the background fill covers anything
            // the base call painted onto DC.
            ClearCanvas();

            DrawFrame();

            DrawHeaders();

            DrawTable();

            DrawGraphicY();

            DrawGraphicPoint();
        }

        protected virtual void ClearCanvas()
        {
            // Fills the whole surface with sqcBackColor, not with the control's BackColor
            // property.
            DC.Clear(sqcBackColor);
        }

        protected virtual void ClearPrintCanvas(Graphics dc)
        {
            // A null Graphics makes the print clear do nothing instead of failing.
            if (dc == null)
            {
                return;
            }
            dc.Clear(sqcBackColor);
        }

        protected override void PreProcess()
        {
            base.PreProcess();
            // charHeight is refreshed here so that later layout uses the current font. Any code
            // that reads CharHeight before this runs gets 0.
            charHeight = GetCharHeight();
        }


        /// <summary>
        /// Each Draw hook paints the screen image. Its Print partner takes an explicit Graphics,
        /// the print area size and x/y offsets, so the same layout can be placed on a page.
        /// </summary>
        protected virtual void DrawFrame()
        {
        }

        protected virtual void PrintFrame(Graphics dc, Size printArea, int xoffset, int yoffset)
        { }

        protected virtual void DrawHeaders()
        {
        }

        /// <summary>
        /// 打印表头信息
        /// </summary>
        protected virtual void PrintHeaders(Graphics dc, Size printArea, int xoffset, int yoffset, DateTime labelDate)
        { }

        protected virtual void DrawTable()
        {
        }

        protected virtual void PrintTable(Graphics dc, Size printArea, int xoffset, int yoffset)
        { }

        protected virtual void DrawGraphicY()
        {

        }

        /// <summary>
        /// Unlike the other Print hooks, this one takes only a y offset and no x offset.
        /// </summary>
        protected virtual void PrintGraphicY(Graphics dc, Size printArea, int yoffset)
        {

        }

        protected virtual void DrawGraphicPoint()
        { }

        protected virtual void PrintGraphicPoint(Graphics dc, Size printArea, int xoffset, int yoffset,
                    bool isSupportColorPrint, out DateTime recentQCDate)
        {
            // An out parameter must be assigned, so the base takes DateTimeHelper.Now and keeps
            // only the date, with .Date cutting off the time. Overrides assign their own value.
            recentQCDate = DateTimeHelper.Now.Date;
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            // The local variable tips hides the static field, which is why the show call names the
            // class. Since the base GetTipsString returns an empty string, no tip appears unless a
            // subclass overrides it.
            string tips = GetTipsString(e.Location);
            if (!string.IsNullOrEmpty(tips))
            {
                // The tip is placed 5 to the right of and 5 below the click point.
                SingleQCBase.tips.ShowTips(this, tips, e.X + 5, e.Y + 5);
            }
        }

        /// <summary>
        /// 获取标记点处的提示信息
        /// </summary>
        /// <param name="clickPoint"></param>
        /// <returns></returns>
        protected virtual string GetTipsString(Point clickPoint)
        {
            // An empty result means there is no tip, and OnMouseClick then skips showing one.
            return string.Empty;
        }

        protected int GetStringVDirectionHeight(string str)
        {
            // Null or empty text returns 0 without measuring anything.
            int height = 0;
            if (string.IsNullOrEmpty(str))
            {
                return height;
            }
            // The using block disposes the StringFormat right after the single measurement.
            using (StringFormat sf = new StringFormat())
            {
                // DirectionVertical lays the text out top to bottom, so the returned Height is the
                // extent of the string written vertically. The value 100 is passed as the layout
                // width.
                sf.FormatFlags = StringFormatFlags.DirectionVertical;
                height = DC.MeasureString(str, sqcFont, 100, sf).ToSize().Height;
            }
            return height;
        }
        /// <summary>
        /// 获取单项质控左右两侧字符串的最大宽度
        /// </summary>
        /// <returns></returns>
        protected int CalcSqcInfoStrMaxWidth()
        {
            int length = 0;
            int width = 0;
            // Keeps the widest of four measured texts: the sequence label, the sample year-month,
            // the value label and the operator label. For example, widths of 36, 50, 40 and 40
            // give 50, and with sqcSeperatorSpaceH at 3 the result is 50 + 6 = 56.
            length = DC.MeasureString(seqStr, sqcFont).ToSize().Width;
            width = length > width ? length : width;
            // Month.ToString adds no leading zero, so months 1 to 9 would give shorter text. With
            // replaceDate the text is "2010-12".
            length = DC.MeasureString(replaceDate.Year.ToString() + "-" + replaceDate.Month.ToString(), sqcFont).ToSize().Width;
            width = length > width ? length : width;
            length = DC.MeasureString(valueStr, sqcFont).ToSize().Width;
            width = length > width ? length : width;
            length = DC.MeasureString(operatorStr, sqcFont).ToSize().Width;
            width = length > width ? length : width;
            // Padding is added on both sides of the column.
            width = width + 2 * sqcSeperatorSpaceH;
            // The result is only returned and nothing here stores it, so callers must assign it
            // where it is needed, for example to SqcInfoStrMaxWidth.
            return width;
        }

        protected Color GetPointColor(QCPointStatus status)
        {
            // Invalid shares the in-control colour. LoseControl, and any status value not listed
            // here, gets the out-of-control colour.
            switch (status)
            {
                case QCPointStatus.Invalid:
                case QCPointStatus.InControl:
                    return SqcInControlPointColor;
                case QCPointStatus.Warning:
                    return SqcWaringPointColor;
                case QCPointStatus.LoseControl:
                    return SqcOutofControlPointColor;
                default:
                    return SqcOutofControlPointColor;
            }
        }
        private int GetCharHeight()
        {
            // The height comes from measuring replaceStr, which mixes digits, Latin upper and
            // lower case and CJK characters, so one line height reflects each kind of character.
            return DC.MeasureString(replaceStr, sqcFont).ToSize().Height;
        }
    }
}
