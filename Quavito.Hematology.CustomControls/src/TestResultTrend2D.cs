namespace Quavito.Hematology.CustomControls
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// 参数历史数据显示控件基类
    /// </summary>
    public class TestResultTrend2D
    {
        #region 属性

        /// <summary>
        /// 日期格式
        /// </summary>
        public string DateFormat
        {
            get { return this.dateFormat; }
            set
            {
                // Any string is accepted, including null, and it is not checked until it is used
                // for formatting.
                this.dateFormat = value;
            }
        }

        /// <summary>
        /// 时间格式
        /// </summary>
        public string TimeFormat
        {
            get { return this.timeFormat; }
            set
            {
                this.timeFormat = value;
            }
        }

        private string dateFormat = "yyyy-MM-dd";
        /// <summary>
        /// In .NET custom formats, "HH" is the hour on a 24-hour clock (00 to 23), so this pattern
        /// needs no AM/PM marker.
        /// </summary>
        private string timeFormat = "HH:mm:ss";

        /// <summary>
        /// 水平间距
        /// </summary>
        public int SpacePixelH
        {
            get { return this.spacePixelH; }
            set
            {
                // A negative value is ignored and the previous spacing is kept, so setting -1
                // leaves the default 5. Zero is accepted.
                if (value >= 0)
                {
                    this.spacePixelH = value;
                }
            }
        }

        /// <summary>
        /// 垂直间距
        /// </summary>
        public int SpacePixelV
        {
            get { return this.spacePixelV; }
            set
            {
                // Same rule as the horizontal spacing: negatives are dropped silently and zero is
                // allowed.
                if (value >= 0)
                {
                    this.spacePixelV = value;
                }
            }
        }
        /// <summary>
        /// 最大显示整数位数
        /// </summary>
        public int IntegerDigits
        {
            get { return this.integerDigits; }
            set
            {
                // Zero and negatives are ignored, so at least one integer digit always remains.
                // Setting 0 keeps the current value, 4 by default.
                if (value > 0)
                {
                    this.integerDigits = value;
                }
            }
        }

        /// <summary>
        /// 最大显示小数位数
        /// </summary>
        public int DecimalDigits
        {
            get { return this.decimalDigits; }
            set
            {
                // Zero is rejected here as well, so the minimum is one decimal digit and a value
                // of 0 leaves the old setting in place.
                if (value > 0)
                {
                    this.decimalDigits = value;
                }
            }
        }

        /// <summary>
        /// 参数行高度
        /// </summary>
        /// <value>The height of the param space.</value>
        public int ParamSpaceHeight
        {
            get { return this.paramSpaceHeight; }
            set
            {
                // Each parameter row keeps a positive height. Setting 0 or a negative leaves the
                // current height, 50 by default.
                if (value > 0)
                {
                    this.paramSpaceHeight = value;
                }
            }
        }

        /// <summary>
        /// 上下边界
        /// </summary>
        /// <value>The margin V.</value>
        public int MarginV
        {
            get { return this.marginV; }
            set
            {
                // Zero margin is allowed and negatives are ignored.
                if (value >= 0)
                {
                    this.marginV = value;
                }
            }
        }


        /// <summary>
        /// Defaults in pixels. Spacing and margin may later be set to zero, but row height may not.
        /// </summary>
        private int spacePixelV = 5;
        private int spacePixelH = 5;
        private int paramSpaceHeight = 50;
        private int marginV = 10;
        /// <summary>
        /// Defaults of 4 and 4 allow values such as 1234.5678 to be displayed in full.
        /// </summary>
        private int integerDigits = 4;
        private int decimalDigits = 4;

        /// <summary>
        /// 边框颜色
        /// </summary>
        public Color FrameLineColor
        {
            get { return this.frameLineColor; }
            set
            {
                this.frameLineColor = value;
            }
        }

        /// <summary>
        /// 边框宽度
        /// </summary>
        public float FrameLineWidth
        {
            get { return this.frameLineWidth; }
            set
            {
                // Line widths must be above zero, so 0 and negative widths are dropped silently
                // and the pen width never reaches 0.
                if (value > 0)
                {
                    this.frameLineWidth = value;
                }
            }
        }

        /// <summary>
        /// 趋势线宽度
        /// </summary>
        public float TrendLineWidth
        {
            get { return this.trendLineWidth; }
            set
            {
                // Same positive-only rule as the frame width: an invalid value keeps the previous
                // width.
                if (value > 0)
                {
                    this.trendLineWidth = value;
                }
            }
        }

        /// <summary>
        /// 平均线宽度
        /// </summary>
        public float AvgLineWidth
        {
            get { return this.avgLineWidth; }
            set
            {
                // A non-positive width is ignored and the previous width is kept.
                if (value > 0)
                {
                    this.avgLineWidth = value;
                }
            }
        }

        /// <summary>
        /// 点宽度
        /// </summary>
        public float PointWidth
        {
            get { return this.pointWidth; }
            set
            {
                // Point size must stay positive. With the default of 5, setting 0 leaves it at 5.
                if (value > 0)
                {
                    this.pointWidth = value;
                }
            }
        }

        private Color frameLineColor = Color.Black;
        private float frameLineWidth = 1;

        private float trendLineWidth = 1;
        private float avgLineWidth = 1;
        private float pointWidth = 5;

        /// <summary>
        /// 趋势线颜色
        /// </summary>
        /// <value>The color of the trend line.</value>
        public Color TrendLineColor
        {
            get { return this.trendLineColor; }
            set
            {
                this.trendLineColor = value;
            }
        }

        Color trendLineColor = Color.Black;

        /// <summary>
        /// 导航图颜色
        /// </summary>
        public Color NavigationColor
        {
            get { return this.navigationColor; }
            set
            {
                this.navigationColor = value;
            }
        }

        /// <summary>
        /// The screen and print navigation colours are kept apart, so printing can use its own
        /// colour, white by default, without changing the on-screen colour.
        /// </summary>
        private Color navigationColor = Color.Wheat;

        /// <summary>
        /// 打印时导航图颜色
        /// </summary>
        public Color NavigationPrintColor
        {
            get { return this.navigationPrintColor; }
            set
            {
                this.navigationPrintColor = value;
            }
        }

        private Color navigationPrintColor = Color.White;

        /// <summary>
        /// 平均线样式
        /// </summary>
        public System.Drawing.Drawing2D.DashStyle AvgLineStyle
        {
            get { return this.avgLineStyle; }
            set
            {
                this.avgLineStyle = value;
            }
        }

        /// <summary>
        /// 上限线、下限线样式
        /// </summary>
        public System.Drawing.Drawing2D.DashStyle LimitLineStyle
        {
            get { return this.limitLineStyle; }
            set
            {
                this.limitLineStyle = value;
            }
        }

        /// <summary>
        /// The average line and the limit lines use different default dash patterns, so they stay
        /// distinguishable even when drawn in one colour.
        /// </summary>
        private System.Drawing.Drawing2D.DashStyle avgLineStyle = System.Drawing.Drawing2D.DashStyle.DashDot;
        private System.Drawing.Drawing2D.DashStyle limitLineStyle = System.Drawing.Drawing2D.DashStyle.Dot;

        /// <summary>
        /// 01t图点的颜色
        /// </summary>
        public Color PointBrushColor
        {
            get { return this.pointBrushColor; }
            set
            {
                this.pointBrushColor = value;
            }
        }

        private Color pointBrushColor = Color.Black;

        /// <summary>
        /// 文本颜色
        /// </summary>
        /// <value>The color of the text.</value>
        public Color TextColor
        {
            get { return this.textColor; }
            set
            {
                this.textColor = value;
            }
        }

        private Color textColor = Color.Black;

        /// <summary>
        /// 失效的点的颜色
        /// </summary>
        public Color InvalidPointColor
        {
            get { return this.invalidPointColor; }
            set
            {
                this.invalidPointColor = value;
            }
        }
        /// <summary>
        /// 超出高限点的颜色
        /// </summary>
        public Color AlarmHPointColor
        {
            get { return this.alarmHPointColor; }
            set
            {
                this.alarmHPointColor = value;
            }
        }
        /// <summary>
        /// 超出低线点的颜色
        /// </summary>
        public Color AlarmLPointColor
        {
            get { return this.alarmLPointColor; }
            set
            {
                this.alarmLPointColor = value;
            }
        }

        /// <summary>
        /// All three start as red, the same as the delta colour below, so invalid, high and low
        /// points cannot be told apart by colour until these are set.
        /// </summary>
        private Color invalidPointColor = Color.Red;
        private Color alarmHPointColor = Color.Red;
        private Color alarmLPointColor = Color.Red;

        /// <summary>
        /// delta超出质控范围的颜色
        /// </summary>
        public Color DeltaOutofControlColor
        {
            get { return this.deltaOutofControlColor; }
            set
            {
                this.deltaOutofControlColor = value;
            }
        }
        private Color deltaOutofControlColor = Color.Red;

        #endregion
    }

    /// <summary>
    /// 点信息
    /// </summary>
    public class OneParamResult
    {
        private string maxvalue;
        private string minvalue;
        private DeltaCheck deltaCheck;
        private bool hasValidResult;
        private string invalidMaxStr;
        private string invalidMinStr;
        private OneTestResult[] result;

        /// <summary>
        /// Stores every argument as given and checks none for null. Max and min stay strings and
        /// are not parsed here.
        /// </summary>
        public OneParamResult(string max,string min,DeltaCheck delta,bool valid,string invalidMax,string invalidMin,OneTestResult[] testresult)
        {
            this.maxvalue = max;
            this.minvalue = min;
            this.deltaCheck = delta;
            this.hasValidResult = valid;
            this.invalidMaxStr = invalidMax;
            this.invalidMinStr = invalidMin;
            // Keeps a reference to the caller's array and does not copy it. GetResult returns that
            // same array, so changes made by either side show through the other.
            this.result = testresult;
        }
        /// <summary>
        /// 参数最大值
        /// </summary>
        public string Maxvalue
        {
            get { return this.maxvalue; }
        }

        /// <summary>
        /// 参数最小值
        /// </summary>
        public string Minvalue
        {
            get { return this.minvalue; }
        }

        /// <summary>
        /// Delta
        /// </summary>
        /// <value>The delta value.</value>
        public DeltaCheck DeltaCheck
        {
            get { return this.deltaCheck; }
        }

        /// <summary>
        /// 压下项目是否存在Valid=true的记录
        /// </summary>        
        public bool HasValidResult
        {
            get
            {
                return this.hasValidResult;
            }
        }
        /// <summary>
        /// 检测值超出上限后赋予的值
        /// </summary>
        public string InvalidMaxStr
        {
            get { return  this.invalidMaxStr; }
        }
        /// <summary>
        /// 检测值低于下限后赋予的值
        /// </summary>
        /// <value>The invalid min STR.</value>
        public string InvalidMinStr
        {
            get { return this.invalidMinStr; }
        }
        /// <summary>
        /// 指定项目的值集合
        /// </summary>
        public OneTestResult[] GetResult()
        {
 	        // This may be null or empty when the caller passed that to the constructor.
 	        return result;
        }
    }
    /// <summary>
    /// Struct TestResultDrawPoint.
    /// </summary>
    public struct TestResultDrawPoint
    {
        private bool isvalid;
        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="TestResultDrawPoint"/> is isvalid.
        /// </summary>
        /// <value><c>true</c> if isvalid; otherwise, <c>false</c>.</value>
        public bool Isvalid
        {
            get { return isvalid; }
            set { isvalid = value; }
        }
        private bool isalarmH;

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="TestResultDrawPoint"/> is isalarm H.
        /// </summary>
        /// <value><c>true</c> if isalarm H; otherwise, <c>false</c>.</value>
        public bool IsalarmH
        {
            get { return isalarmH; }
            set { isalarmH = value; }
        }

        private bool isalarmL;

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="TestResultDrawPoint"/> is isalarm L.
        /// </summary>
        /// <value><c>true</c> if isalarm L; otherwise, <c>false</c>.</value>
        public bool IsalarmL
        {
            get { return isalarmL; }
            set { isalarmL = value; }
        }

        private PointF drawPoint;
        /// <summary>
        /// Gets or sets the draw point.
        /// </summary>
        /// <value>The draw point.</value>
        public PointF DrawPoint
        {
            get { return drawPoint; }
            set { drawPoint = value; }
        }

        /// <summary>
        /// Implements the == operator.
        /// </summary>
        /// <param name="p1">The p1.</param>
        /// <param name="p2">The p2.</param>
        /// <returns>The result of the operator.</returns>
        public static bool operator ==(TestResultDrawPoint p1, TestResultDrawPoint p2)
        {
            // The draw points are compared coordinate by coordinate with exact float equality, so
            // 10.0 and 10.0000001 count as different points. All three flags must match as well.
            return p1.IsalarmH == p2.IsalarmH && p1.IsalarmL == p2.IsalarmL && p1.Isvalid == p2.Isvalid && p1.DrawPoint == p2.DrawPoint;
        }

        /// <summary>
        /// Implements the operator !=.
        /// </summary>
        /// <param name="p1">The p1.</param>
        /// <param name="p2">Tde p2.</param>
        /// <returns>The result of the operator.</returns>
        public static bool operator !=(TestResultDrawPoint p1, TestResultDrawPoint p2)
        {
            // This is defined as the negation of ==, so it follows the same exact-coordinate rule.
            return !(p1 == p2);
        }

        /// <summary>
        /// Determines whether the specified <see cref="System.Object"/> is equal to this instance.
        /// </summary>
        /// <param name="obj">The <see cref="System.Object"/> to compare with this instance.</param>
        /// <returns><c>true</c> if the specified <see cref="System.Object"/> is equal to this instance; otherwise, <c>false</c>.</returns>
        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }
            // Only a boxed TestResultDrawPoint can be equal. Any other type returns false, even
            // one with the same fields, and the exact type test gives the same answer as an is
            // check because structs cannot be derived from.
            if (obj.GetType() != typeof(TestResultDrawPoint))
            {
                return false;
            }

            // The cast cannot fail because the type was checked above, so equality falls through
            // to the operator and its rules.
            return this == (TestResultDrawPoint)obj;
        }

        /// <summary>
        /// Returns a hash code for this instance.
        /// </summary>
        /// <returns>A hash code for this instance, suitable for use in hashing algorithms and data structures like a hash table.</returns>
        public override int GetHashCode()
        {
            // Truncates the sum of the coordinates toward zero, so (10.7, 3.6) hashes to 14.
            // Points that differ only in their flags share a hash, which is allowed because equal
            // points always have equal sums.
            return (int)(DrawPoint.X + DrawPoint.Y);
        }

    }

    /// <summary>
    /// Struct OneTestResult.
    /// </summary>
    public struct OneTestResult
    {
        private double result;
        private bool isvalid;
        private bool isalarmH;
        private bool isalarmL;

        /// <summary>
        /// Gets or sets the result.
        /// </summary>
        /// <value>The result.</value>
        public double Result
        {
            get { return result; }
            set { result = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="OneTestResult"/> is isvalid.
        /// </summary>
        /// <value><c>true</c> if isvalid; otherwise, <c>false</c>.</value>
        public bool Isvalid
        {
            get { return isvalid; }
            set { isvalid = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="OneTestResult"/> is isalarm H.
        /// </summary>
        /// <value><c>true</c> if isalarm H; otherwise, <c>false</c>.</value>
        public bool IsalarmH
        {
            get { return isalarmH; }
            set { isalarmH = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="OneTestResult"/> is isalarm L.
        /// </summary>
        /// <value><c>true</c> if isalarm L; otherwise, <c>false</c>.</value>
        public bool IsalarmL
        {
            get { return isalarmL; }
            set { isalarmL = value; }
        }

        /// <summary>
        /// Implements the == operator.
        /// </summary>
        /// <param name="p1">The p1.</param>
        /// <param name="p2">The p2.</param>
        /// <returns>The result of the operator.</returns>
        public static bool operator ==(OneTestResult p1, OneTestResult p2)
        {
            // Results count as equal when they differ by less than 0.000001, so 5.0000004 equals
            // 5.0 but 5.000002 does not. The three flags must match exactly.
            return p1.IsalarmH == p2.IsalarmH && p1.IsalarmL == p2.IsalarmL && p1.Isvalid == p2.Isvalid && Math.Abs(p1.Result- p2.Result)<0.000001;
        }

        /// <summary>
        /// Implements the operator !=.
        /// </summary>
        /// <param name="p1">The p1.</param>
        /// <param name="p2">Tde p2.</param>
        /// <returns>The result of the operator.</returns>
        public static bool operator !=(OneTestResult p1, OneTestResult p2)
        {
            // This is defined as the negation of ==, so it follows the same 0.000001 tolerance.
            return !(p1 == p2);
        }

        /// <summary>
        /// Determines whether the specified <see cref="System.Object"/> is equal to this instance.
        /// </summary>
        /// <param name="obj">The <see cref="System.Object"/> to compare with this instance.</param>
        /// <returns><c>true</c> if the specified <see cref="System.Object"/> is equal to this instance; otherwise, <c>false</c>.</returns>
        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }
            // Only a boxed OneTestResult can be equal. A boxed TestResultDrawPoint with the same
            // flags is still unequal.
            if (obj.GetType() != typeof(OneTestResult))
            {
                return false;
            }

            // The cast cannot fail after the type check, so this uses the same tolerance as the
            // operator.
            return this == (OneTestResult)obj;
        }

        /// <summary>
        /// Returns a hash code for this instance.
        /// </summary>
        /// <returns>A hash code for this instance, suitable for use in hashing algorithms and data structures like a hash table.</returns>
        public override int GetHashCode()
        {
            // Truncates the result toward zero, so 3.9 and 3.2 both hash to 3 and -3.9 hashes to
            // -3. The flags take no part in the hash.
            return (int)(Result);
        }
    }

    /// <summary>
    /// Class DeltaCheck.
    /// </summary>
    public class DeltaCheck
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DeltaCheck"/> class.
        /// </summary>
        /// <param name="absData">The abe data.</param>
        /// <param name="absIsInControl">if set to <c>true</c> [abe is in control].</param>
        /// <param name="percentData">The percent data.</param>
        /// <param name="percentIsInControl">if set to <c>true</c> [percent is in control].</param>
        public DeltaCheck(string absData, bool absIsInControl, string percentData, bool percentIsInControl)
        {
            // Stores the values without validation. Both data fields are strings and are kept as
            // given.
            this.AbsData = absData;
            this.AbsIsInControl = absIsInControl;
            this.PercentData = percentData;
            this.PercentIsInControl = percentIsInControl;
        }

        /// <summary>
        /// Gets or sets the abe data.
        /// </summary>
        /// <value>The abe data.</value>
        public string AbsData { get; set; }
        
        /// <summary>
        /// Gets or sets a value indicating whether [abe is in control].
        /// </summary>
        /// <value><c>true</c> if [abe is in control]; otherwise, <c>false</c>.</value>
        public bool AbsIsInControl { get; set; }
        
        /// <summary>
        /// Gets or sets the percent data.
        /// </summary>
        /// <value>The percent data.</value>
        public string PercentData { get; set; }
        
        /// <summary>
        /// Gets or sets a value indicating whether [percent is in control].
        /// </summary>
        /// <value><c>true</c> if [percent is in control]; otherwise, <c>false</c>.</value>
        public bool PercentIsInControl { get; set; }
    }

    /// <summary>
    /// Class CalcResult.
    /// </summary>
    public class CalcResult
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CalcResult"/> class.
        /// </summary>
        /// <param name="paramKey">The parameter key.</param>
        /// <param name="max">The max.</param>
        /// <param name="min">The min.</param>
        /// <param name="delta">The delta.</param>
        public CalcResult(object paramKey, string max, string min, DeltaCheck delta)
        {
            // The key is held as object with no type restriction, and max and min are stored as
            // given.
            this.ParamKey = paramKey;
            this.Maxvalue = max;
            this.Minvalue = min;
            // Stores a new DeltaCheck built from the caller's values. Later changes through the
            // caller's object, whose setters are public, do not reach this result. A null delta
            // throws NullReferenceException here.
            this.Delta = new DeltaCheck(delta.AbsData, delta.AbsIsInControl, delta.PercentData, delta.PercentIsInControl);
        }

        /// <summary>
        /// Gets the key for the param.
        /// </summary>        
        public object ParamKey { get; private set; }
        
        /// <summary>
        /// Gets the maxvalue.
        /// </summary>
        /// <value>The maxvalue.</value>
        public string Maxvalue{get;private set;}

        /// <summary>
        /// Gets the minvalue.
        /// </summary>
        /// <value>The minvalue.</value>
        public string Minvalue { get; private set; }

        /// <summary>
        /// Gets the Delta.
        /// </summary>
        /// <value>The Delta.</value>
        public DeltaCheck Delta { get; private set; }
    }
}
