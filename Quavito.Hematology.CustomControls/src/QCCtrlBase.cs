/*
 * Provides the shared layout and drawing base for QC trend chart controls built on TrendCtrlBase.
 * PreProcess measures label and number text with DC and the control font, then derives the left
 * panel width, right panel width and x-axis text band height into fields that subclasses read
 * through protected properties. The measuring steps must run in a fixed order because later widths
 * depend on earlier ones. DrawImage and the Print methods are ordered hooks that are empty here
 * and filled in by subclasses, while Home, Next, Previous and End return -1 unless overridden.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;

namespace Quavito.Hematology.CustomControls
{
    [DesignTimeVisible(false)]
    [ToolboxItem(false)]
    public class QCCtrlBase : TrendCtrlBase
    {
        private int currentFocusedIndex;
        /// <summary>
        /// Standard numeric format string giving one decimal place, exposed read-only to subclasses
        /// as Cvformat.
        /// </summary>
        private string cvformat = "f1";
        private string invalidStatisticValueString = string.Empty;
        private string operatorString = "操作者 ";
        private string qcdatatimeString = "质控时间 ";
        private Font scaleFont;
        /// <summary>
        /// Horizontal and vertical padding in pixels, added around measured text when widths and
        /// heights are derived.
        /// </summary>
        private int spacePixelH = 5;
        private int spacePixelV = 5;
        private int minscaleNum;
        private int scaleNum;
        /// <summary>
        /// Tick length in pixels, counted into the x-axis text band height.
        /// </summary>
        private int scaleLinePixel = 6;
        private int leftSideW;
        private int rightSideW;
        private int xaxisTextH;
        private float floatLimtW;
        private float meansdcvW;
        /// <summary>
        /// Only the Size of these rectangles is filled in here, by measuring text at each
        /// rectangle's current Location.
        /// </summary>
        private RectangleF paramRct;
        private RectangleF upperLimitRct;
        private RectangleF lowerLimitRct;
        private RectangleF targetValueRct;
        private RectangleF meanRct;
        private RectangleF sdrct;
        private RectangleF cvrct;
        private RectangleF floatRect;
        private Rectangle navigationRect = Rectangle.Empty;
        private Rectangle xaxisRect = Rectangle.Empty;
        private Rectangle yaxisRect = Rectangle.Empty;
        private Rectangle winRect = Rectangle.Empty;
        /// <summary>
        /// Stored through SetXTxtRectArr and cleared by Init.
        /// </summary>
        private RectangleF[] xtxtRctArr;
        private MultiQCNavigation multiQCNavigation = new MultiQCNavigation();
        private QCCtlPropertyBase qcctrlBaseProperty = new QCCtlPropertyBase();

        public QCCtrlBase()
        {
            // The scale font keeps the family, style, unit and character set of Font but is fixed
            // at size 9, so changing Font later does not resize it.
            this.scaleFont = new System.Drawing.Font(this.Font.FontFamily, 9, this.Font.Style, this.Font.Unit, this.Font.GdiCharSet);
        }

        public string InvalidStatisticValueString
        {
            get { return invalidStatisticValueString; }
            set { invalidStatisticValueString = value; }
        }

        public string OperatorString
        {
            get { return operatorString; }
            set { operatorString = value; }
        }

        public string QcdatatimeString
        {
            get { return qcdatatimeString; }
            set { qcdatatimeString = value; }
        }

        public virtual int CurrentFocusedIndex
        {
            get { return currentFocusedIndex; }
            set { currentFocusedIndex = value; }
        }

        public int SpacePixelH
        {
            get { return this.spacePixelH; }
            set { this.spacePixelH = value; }
        }

        public int SpacePixelV
        {
            get { return this.spacePixelV; }
            set { this.spacePixelV = value; }
        }

        public int MinscaleNum
        {
            get { return this.minscaleNum; }
            set { this.minscaleNum = value; }
        }

        public int ScaleNum
        {
            get
            {
                return this.scaleNum;
            }
            set { this.scaleNum = value; }
        }

        public Font ScaleFont
        {
            get { return this.scaleFont; }
            set { this.scaleFont = value; }
        }

        public int ScaleLinePixel
        {
            get { return this.scaleLinePixel; }
            set { this.scaleLinePixel = value; }
        }

        /// <summary>
        /// Gets or sets a value of navigation area attribute.
        /// </summary>
        [Category("VntGraph2D")]
        [Description("多参数质控趋势图的导航区属性.")]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        [NotifyParentProperty(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public MultiQCNavigation QCNavigation
        {
            get
            {
                return multiQCNavigation;
            }
            set
            {
                // Null assignments are ignored, so text measurement in CalculateTxtAreaSize can
                // always read the navigation labels.
                if (value != null)
                {
                    multiQCNavigation = value;
                }
            }
        }

        /// <summary>
        /// Gets or sets the  basic property of the qc trend graph.
        /// </summary>
        [NotifyParentProperty(true)]
        [Description("质控趋势图的基本属性.")]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Category("VntGraph2D")]
        public QCCtlPropertyBase QcctrlBaseProperty
        {
            get
            {
                return qcctrlBaseProperty;
            }
            set
            {
                // Null is ignored here too, since the digit counts and data spacing are read from
                // this object without null checks.
                if (value != null)
                {
                    qcctrlBaseProperty = value;
                }
            }
        }

        protected string Cvformat
        {
            get { return cvformat; }
        }

        protected int LeftSideW
        {
            get { return leftSideW; }
            set { leftSideW = value; }
        }

        protected int RightSideW
        {
            get { return rightSideW; }
            set { rightSideW = value; }
        }

        protected int XAxisTextH
        {
            get { return xaxisTextH; }
            set { xaxisTextH = value; }
        }

        protected float FloatLimtW
        {
            get { return floatLimtW; }
            set { floatLimtW = value; }
        }

        protected float MeansdcvW
        {
            get { return meansdcvW; }
            set { meansdcvW = value; }
        }

        protected RectangleF ParamRct
        {
            get { return paramRct; }
            set { paramRct = value; }
        }

        protected RectangleF UpperLimitRct
        {
            get { return upperLimitRct; }
            set { upperLimitRct = value; }
        }

        protected RectangleF LowerLimitRct
        {
            get { return lowerLimitRct; }
            set { lowerLimitRct = value; }
        }

        protected RectangleF TargetValueRct
        {
            get { return targetValueRct; }
            set { targetValueRct = value; }
        }

        protected RectangleF MeanRct
        {
            get { return meanRct; }
            set { meanRct = value; }
        }

        protected RectangleF Sdrct
        {
            get { return sdrct; }
            set { sdrct = value; }
        }

        protected RectangleF Cvrct
        {
            get { return cvrct; }
            set { cvrct = value; }
        }

        protected RectangleF FloatRect
        {
            get { return floatRect; }
            set { floatRect = value; }
        }

        protected Rectangle NavigationRect
        {
            get { return navigationRect; }
            set { navigationRect = value; }
        }

        protected Rectangle XaxisRect
        {
            get { return xaxisRect; }
            set { xaxisRect = value; }
        }

        protected Rectangle YaxisRect
        {
            get { return yaxisRect; }
            set { yaxisRect = value; }
        }

        protected Rectangle WinRect
        {
            get { return winRect; }
            set { winRect = value; }
        }

        /// <summary>
        /// Width of the per-point information block, 0 here; AdjustHScrollBarValue uses half of it
        /// as a margin on each side of the focused point.
        /// </summary>
        protected virtual int QcinfoWidth
        {
            get { return 0; }
        }

        /// <summary>
        /// Returns the stored array itself, not a copy, so changes made by the caller affect the
        /// stored rectangles.
        /// </summary>
        public RectangleF[] GetXTxtRctArr()
        {
            return xtxtRctArr;
        }

        public void SetXTxtRectArr(RectangleF[] rectArr)
        {
            if (rectArr != null)
            {
                // Clone copies the array, and because RectangleF is a struct the elements are
                // copied too, so later edits to the caller's array do not reach this control.
                xtxtRctArr = (RectangleF[])rectArr.Clone();
            }
            else
            {
                xtxtRctArr = null;
            }
        }


        /// <summary>
        /// Home, Next, Previous and End return -1 in this base class; subclasses that support
        /// moving between points override them.
        /// </summary>
        public virtual int Home()
        {
            return -1;
        }

        public virtual int Next()
        {
            return -1;
        }

        public virtual int Previous()
        {
            return -1;
        }

        public virtual int End()
        {
            return -1;
        }

        /// <summary>
        /// Returns null in the base class, meaning no print files are produced.
        /// </summary>
        public virtual string[] GetPrintDataPath(int paramCount, int pointCount, bool isSupportColor, string pathDir)
        {
            return null;
        }

        #region internal static int FloatToInt(float value)

        /// <summary>
        /// Rounds half up by adding 0.5 and truncating, e.g. 12.5 becomes 13 and 12.4 becomes 12;
        /// because truncation goes toward zero, negative inputs do not round symmetrically.
        /// </summary>
        internal static int FloatToInt(float value)
        {
            return (int)(value + 0.5F);
        }

        #endregion


        /// <summary>
        /// Resets the side widths and all layout rectangles to empty and drops the x text
        /// rectangles, so the next PreProcess starts from zero.
        /// </summary>
        protected override void Init()
        {
            base.Init();
            this.leftSideW = 0;
            this.rightSideW = 0;
            this.floatLimtW = 0;
            this.paramRct = Rectangle.Empty;
            this.upperLimitRct = Rectangle.Empty;
            this.lowerLimitRct = Rectangle.Empty;
            this.targetValueRct = Rectangle.Empty;
            this.meanRct = Rectangle.Empty;
            this.sdrct = Rectangle.Empty;
            this.cvrct = Rectangle.Empty;
            this.navigationRect = Rectangle.Empty;
            this.xaxisRect = Rectangle.Empty;
            this.yaxisRect = Rectangle.Empty;
            this.winRect = Rectangle.Empty;
            this.xtxtRctArr = null;
        }


        protected override void OnFontChanged(EventArgs e)
        {
            base.OnFontChanged(e);
            // Every width depends on text measured in Font, so the whole layout is recomputed; the
            // x-axis band uses scaleFont, which this does not rebuild.
            this.PreProcess();
        }

        /// <summary>
        /// The order matters: text sizes are measured first, and CalculateFloatLimitWidth must run
        /// before CalculateLeftSideWidth, which adds floatLimtW into the left width and uses it as
        /// a lower bound for the label column.
        /// </summary>
        protected override void PreProcess()
        {
            base.PreProcess();
            this.CalculateTxtAreaSize();
            this.CalculateRightSideWidth();
            this.CalculateFloatLimitWidth();
            this.CalculateLeftSideWidth();
            this.CalculateXAxisScaleArea();
        }

        protected override void SplitCanvas()
        {
            base.SplitCanvas();
        }

        protected override void SetScrollBar()
        {
            base.SetScrollBar();
        }

        protected override void TranslateData()
        {
            base.TranslateData();
        }

        /// <summary>
        /// Hooks run in painting order, so the background is cleared first and later parts such as
        /// the split lines are drawn on top of earlier ones.
        /// </summary>
        protected override void DrawImage()
        {
            base.DrawImage();
            this.ClearBackColor();
            this.DrawNavigationImage();
            this.DrawYAxisScaleTextImage();
            this.DrawXAxisScaleTextImage();
            this.DrawExtendGraph();
            this.DrawSplitLine();
        }

        protected override void Dispose(bool disposing)
        {
            // scaleFont is owned by this control and released only on an explicit dispose, not
            // from a finalizer.
            if (disposing && scaleFont != null)
            {
                scaleFont.Dispose();
                scaleFont = null;
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The right panel is the widest of the sample number, mean, SD and CV texts plus padding
        /// on both sides; e.g. widths 40, 30, 25 and 20 with default padding give 40 + 2 * 5 = 50.
        /// </summary>
        protected virtual void CalculateRightSideWidth()
        {
            this.floatLimtW = rightSideW = FloatToInt(this.floatRect.Width);
            int temp = FloatToInt(this.meanRct.Width);
            rightSideW = rightSideW < temp ? temp : rightSideW;
            temp = FloatToInt(this.sdrct.Width);
            rightSideW = rightSideW < temp ? temp : rightSideW;
            temp = FloatToInt(this.cvrct.Width);
            rightSideW = rightSideW < temp ? temp : rightSideW;
            // At this point temp holds the rounded CV label width, so meansdcvW takes that value.
            meansdcvW = temp;
            temp = FloatToInt(this.floatRect.Width);
            rightSideW = rightSideW < temp ? temp : rightSideW;
            rightSideW += 2 * spacePixelH;
        }

        protected virtual void CalculateXAxisScaleArea()
        {
            // Measuring needs a Graphics; without one the previous xaxisTextH is kept.
            if (DC == null)
            {
                return;
            }
            StringFormat sfAlign = new StringFormat();
            // A three-digit sample number sets the text height of the x-axis band.
            int maxsampleNum = 999;
            SizeF tempF = DC.MeasureString(maxsampleNum.ToString(CultureInfo.CurrentCulture), this.scaleFont, new PointF(0, 0), sfAlign);
            // E.g. a measured height of 14.2 with default settings gives 14 + 2 * 5 + 6 = 30
            // pixels.
            xaxisTextH = FloatToInt(tempF.Height) + 2 * spacePixelV + scaleLinePixel;
            sfAlign.Dispose();
        }

        protected virtual void ClearBackColor()
        {

        }

        protected virtual void DrawNavigationImage()
        {

        }

        protected virtual void DrawYAxisScaleTextImage()
        {

        }

        protected virtual void DrawXAxisScaleTextImage()
        {

        }

        protected virtual void DrawExtendGraph()
        {

        }

        protected virtual void DrawSplitLine()
        {

        }

        protected virtual void PrintNavigationImage(Graphics dc, Size printArea)
        {

        }

        protected virtual void PrintXAxisScaleTextImage(Graphics dc, Size printArea, int xoffset)
        {

        }

        protected virtual void PrintXAxisDate(Graphics dc, Size printArea, int xoffset)
        {

        }

        protected virtual void PrintYAxisScaleTextImage(Graphics dc, Size printArea, int yoffset)
        {

        }

        protected virtual void PrintExtendGraph(Graphics dc, Size printArea, int xoffset, int yoffset, bool isSupportColor)
        {

        }

        protected virtual void PrintSplitLine(Graphics dc, Size printArea)
        {

        }

        /// <summary>
        /// Scrolls just enough to bring the focused point, widened by half of QcinfoWidth, into the
        /// window, and does nothing when there is no horizontal scroll bar.
        /// </summary>
        protected void AdjustHScrollBarValue()
        {
            if (this.ScrollH == null)
                return;
            int temp = QcinfoWidth / 2;
            // The point's x position is its index times FixedDataSpace. E.g. index 20, spacing 30,
            // QcinfoWidth 0, scroll value 0 and window width 400 give 600 > 400, so the value
            // becomes 600 - 400 + 15 = 215, capped at Maximum.
            if (CurrentFocusedIndex * QcctrlBaseProperty.FixedDataSpace + temp - ScrollH.Value > WinRect.Width)
            {
                ScrollH.Value = (CurrentFocusedIndex * QcctrlBaseProperty.FixedDataSpace + temp - WinRect.Width + QcctrlBaseProperty.FixedDataSpace / 2) > ScrollH.Maximum ? ScrollH.Maximum : CurrentFocusedIndex * QcctrlBaseProperty.FixedDataSpace + temp - WinRect.Width + QcctrlBaseProperty.FixedDataSpace / 2;
                return;
            }
            // The left edge falls before the visible start, so the scroll value moves back to half
            // a data space before it, floored at Minimum.
            if (CurrentFocusedIndex * QcctrlBaseProperty.FixedDataSpace - temp - ScrollH.Value < 0)
            {
                ScrollH.Value = (CurrentFocusedIndex * QcctrlBaseProperty.FixedDataSpace - temp - QcctrlBaseProperty.FixedDataSpace / 2) < ScrollH.Minimum ? ScrollH.Minimum : CurrentFocusedIndex * QcctrlBaseProperty.FixedDataSpace - temp - QcctrlBaseProperty.FixedDataSpace / 2;
            }
        }

        private void CalculateTxtAreaSize()
        {
            // With no Graphics the text rectangles keep their old sizes.
            if (DC == null)
            {
                return;
            }
            float tempValue = 0;
            int i;
            // Builds the widest number allowed by the digit settings: each integer digit adds a 9,
            // so 3 digits give 999.
            for (i = 0; i < QcctrlBaseProperty.IntegerDigits; i++)
                tempValue = tempValue * 10 + 9;
            float decemalValue = 0;
            int j;
            // Each decimal digit adds 0.9 plus a tenth of the sum so far; with one decimal digit
            // the test value becomes 999.9, and with no digits it stays 0.
            for (j = 0; j < QcctrlBaseProperty.DecimalDigits; j++)
            {
                decemalValue += (decemalValue / 10) + 0.9f;
            }
            tempValue += decemalValue;
            StringFormat sfAlign = new StringFormat();
            // floatRect gets the size of that sample number, which sets the minimum width for
            // value columns on both sides.
            floatRect.Size = DC.MeasureString(tempValue.ToString(CultureInfo.CurrentCulture), this.Font, floatRect.Location, sfAlign);
            paramRct.Size = DC.MeasureString(QCNavigation.Parameter, this.Font, paramRct.Location, sfAlign);
            upperLimitRct.Size = DC.MeasureString(QCNavigation.UpperLimit, this.Font, upperLimitRct.Location, sfAlign);
            lowerLimitRct.Size = DC.MeasureString(QCNavigation.LowerLimit, this.Font, lowerLimitRct.Location, sfAlign);
            targetValueRct.Size = DC.MeasureString(QCNavigation.TargetValue, this.Font, targetValueRct.Location, sfAlign);
            meanRct.Size = DC.MeasureString(QCNavigation.Mean, this.Font, meanRct.Location, sfAlign);
            sdrct.Size = DC.MeasureString(QCNavigation.SD, this.Font, sdrct.Location, sfAlign);
            cvrct.Size = DC.MeasureString(QCNavigation.CV, this.Font, cvrct.Location, sfAlign);
            sfAlign.Dispose();
        }

        /// <summary>
        /// floatLimtW becomes the rounded widest of the sample number and the upper limit, target
        /// value and lower limit labels, replacing the value set in CalculateRightSideWidth.
        /// </summary>
        private void CalculateFloatLimitWidth()
        {
            this.floatLimtW = FloatToInt(this.floatRect.Width);
            int temp = FloatToInt(this.upperLimitRct.Width);
            floatLimtW = floatLimtW < temp ? temp : floatLimtW;
            temp = FloatToInt(this.targetValueRct.Width);
            floatLimtW = floatLimtW < temp ? temp : floatLimtW;
            temp = FloatToInt(this.lowerLimitRct.Width);
            floatLimtW = floatLimtW < temp ? temp : floatLimtW;
        }

        private void CalculateLeftSideWidth()
        {
            if (DC == null)
            {
                return;
            }
            // The label column starts at the parameter caption width and is widened by each
            // keyword from GetKeyWords and by floatLimtW.
            float maxWidth = FloatToInt(paramRct.Width);
            StringFormat sfAlign = new StringFormat();
            string[] strArray = Quavito.Hematology.CustomControls.TrendCtrlBase.GetKeyWords();
            if (strArray != null && strArray.Length > 0)
            {
                int txtCount = strArray.Length;
                RectangleF txtRct = RectangleF.Empty;
                for (int i = 0; i < txtCount; i++)
                {
                    txtRct.Size = DC.MeasureString(strArray[i], this.Font, txtRct.Location, sfAlign);
                    maxWidth = maxWidth < txtRct.Width ? txtRct.Width : maxWidth;
                }
            }
            //取最大宽度
            maxWidth = maxWidth < floatLimtW ? floatLimtW : maxWidth;

            // The widened label column width is written back into paramRct so that drawing code
            // can align labels to it.
            paramRct.Width = maxWidth;
            // Left width is padding, label column, padding, limit column and padding; e.g. a label
            // column of 60 and floatLimtW of 40 give 5 + 60 + 5 + 40 + 5 = 115.
            leftSideW = spacePixelH + FloatToInt(maxWidth) + spacePixelH;
            leftSideW += (int)(floatLimtW + spacePixelH);
            sfAlign.Dispose();
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(QCCtrlBase));
            this.SuspendLayout();
            // 
            // QCCtrlBase
            // 
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            resources.ApplyResources(this, "$this");
            this.BackgroundImage = null;
            this.Font = null;
            this.Name = "QCCtrlBase";
            this.ResumeLayout(false);

        }
    }
}
