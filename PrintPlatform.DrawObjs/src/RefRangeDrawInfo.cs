/*
 * Carries the values and layout numbers for drawing a reference-range bar, the measured-value
 * marker and the limit text inside a table cell. TableCell.DrawCell fills one of these, or a
 * derived print-info object, from its parsed text. It then hands it to
 * RefRangeCustomDraw.CustomDrawRefRangeRectImageAndText. The three range values default to -1 as
 * an unset marker, and DrawCell draws no range when the lower limit is negative.
 */
using System.Drawing;
using PrintPlatform.Common;

namespace PrintPlatform.DrawObjs
{
    /// <summary>
    /// 参考范围+文本绘制辅助类
    /// </summary>
    public class RefRangeDrawInfo
    {
        #region 参数
        /// <summary>
        ///  取值上限
        /// </summary>
        private float upRangeValue = -1;	
        /// <summary>
        /// -1 marks an unset limit; TableCell skips range drawing while the lower limit is below
        /// zero.
        /// </summary>
        public float UpRangeValue 
        {
            get { return upRangeValue; }
            set { upRangeValue = value; }
        }

        /// <summary>
        ///  取值下限
        /// </summary>
        private float lowRangeValue = -1;	
        public float LowRangeValue 
        {
            get { return lowRangeValue; }
            set { lowRangeValue = value; }
        }

        /// <summary>
        /// 定量点 
        /// </summary>
        private float measureValue = -1;	
        public float MeasureValue 
        {
            get { return measureValue; }
            set { measureValue = value; }
        }

        /// <summary>
        ///  上下限取值保留小数点后的位数
        /// </summary>
        private int fmtValue = 3;			
        /// <summary>
        /// Number of decimals for the limit text, default 3. The constructor's decimalCnt sets it,
        /// and TableCell takes it from the fourth part of the cell text.
        /// </summary>
        public int FmtValue 
        {
            get { return fmtValue;}
            set { fmtValue = value; }
        } 

        /// <summary>
        /// 上下限文字之间的分割 在代码中使用的分隔符
        /// </summary>
        private string flagCombin = "-";		    
        /// <summary>
        /// TableCell.ParseRefRangeValue splits cell text on a literal '-' and does not read this
        /// property, so changing it does not change parsing.
        /// </summary>
        public  string FlagCombin 
        {
            get { return flagCombin; }
            set { flagCombin = value; }
        }

        /// <summary>
        ///  上限、下限数值预计宽度 用于单元格计算留白
        /// </summary>
        private int upLowValueWidth = 60;
        /// <summary>
        /// TableCell overwrites this with the widest measured limit text, rounded up, plus
        /// CalibrationPixel. For example, 37.2 becomes 38 + 1 = 39 with the default calibration.
        /// </summary>
        public int UpLowValueWidth
        {
            get { return upLowValueWidth; }
            set { upLowValueWidth = value; }
        }

        /// <summary>
        ///  参考范围高度比例
        /// </summary>
        private float refRangeRectHeightScale = 0.4f;
        public float RefRangeRectHeightScale
        {
            get { return refRangeRectHeightScale; }
            set { refRangeRectHeightScale = value; }
        }

        /// <summary>
        /// 结果标志高度
        /// </summary>
        private int measureValueRectHeight = 12;
        public int MeasureValueRectHeight
        {
            get { return measureValueRectHeight; }
            set { measureValueRectHeight = value; }
        }

        /// <summary>
        /// 结果标志宽度
        /// </summary>
        private int measureValueRectWidth = 3;
        public int MeasureValueRectWidth
        {
            get { return measureValueRectWidth; }
            set { measureValueRectWidth = value; }
        }

        /// <summary>
        /// Extra pixels TableCell adds to UpLowValueWidth after rounding the measured text width
        /// up; default 1.
        /// </summary>
        private int calibrationPixel = 1;
        public int CalibrationPixel
        {
            get { return calibrationPixel; }
            set { calibrationPixel = value; }
        }

        /// <summary>
        /// 结果标志总宽度（含线宽）
        /// </summary>
        private int flagRectWidth = 8;
        public int FlagRectWidth
        {
            get { return flagRectWidth; }
            set { flagRectWidth = value; }
        }

        /// <summary>
        /// Y轴偏移值
        /// </summary>
        private int flagYOff = 2;
        /// <summary>
        /// TableCell sets this to -1 on its non-pixel path, replacing the default of 2.
        /// </summary>
        public int FlagYOff
        {
            get { return flagYOff; }
            set { flagYOff = value; }
        }

        /// <summary>
        /// 最小参考范围宽度
        /// </summary>
        private int rectRangeMin = 50;
        public int RectRangeMin
        {
            get { return rectRangeMin; }
            set { rectRangeMin = value; }
        }

        /// <summary>
        /// left长度
        /// </summary>
        private int rectIntervalLeft = 15;
        /// <summary>
        /// On TableCell's non-pixel path both side intervals are replaced, left by 40 and right by
        /// 10, instead of the defaults of 15.
        /// </summary>
        public int RectIntervalLeft
        {
            get { return rectIntervalLeft; }
            set { rectIntervalLeft = value; }
        }

        /// <summary>
        /// right长度
        /// </summary>
        private int rectIntervalRight = 15;
        public int RectIntervalRight
        {
            get { return rectIntervalRight; }
            set { rectIntervalRight = value; }
        }

        /// <summary>
        /// 文本字体
        /// </summary>
        public Font TextFont
        {
            // Null after the parameterless constructor. The parameterized constructor always sets
            // it, creating a new 11-point font when none is passed.
            get;
            set;
        }
        #endregion

        public RefRangeDrawInfo()
        {
        }

        /// <summary>
        /// Arguments come in low, measured, up order, unlike the property declarations. Every other
        /// layout value keeps its field default.
        /// </summary>
        public RefRangeDrawInfo(float lowRangeValue, float measureValue, float upRangeValue, int decimalCnt = 3, Font textFont = null)
        {
            if (textFont == null)
                TextFont = new Font("微软雅黑", 11);
            else
                TextFont = textFont;

            this.fmtValue = decimalCnt;
            this.lowRangeValue = lowRangeValue;
            this.measureValue = measureValue;
            this.upRangeValue = upRangeValue;
        }
    }
}
