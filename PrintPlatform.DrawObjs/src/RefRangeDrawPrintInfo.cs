/*
 * Holds the reference-range layout sizes in millimetres and converts them to printer pixels.
 * ConvertToPix writes each size through UnitChange.MmToPrintPixel into the integer properties that
 * CustomDrawRefRangeRectImageAndText reads from RefRangeDrawInfo. Widths, horizontal offsets and
 * CalibrationPixel use dpiX, while the marker height and the flag offset use dpiY. ConvertToPix
 * must therefore run with the target device's resolution before drawing; until then the pixel
 * properties keep whatever the base class set. Only the two interval sizes can be changed from
 * outside, through RectIntervalLeftF and RectIntervalRightF.
 */
using System.Drawing;
using PrintPlatform.Common;

namespace PrintPlatform.DrawObjs
{
    /// <summary>
    /// 正常参考范围绘制打印显示相关参数设定
    /// </summary>
    public class RefRangeDrawPrintInfo : RefRangeDrawInfo
    {
        #region 界面参数
        // 上下限文本区域宽度（毫米）
        private float fUpLowValueWidth = 14.4f;
        // 测量值上下标记高度（毫米）
        private float fMeasureValueRectHeight = 2.9f;
        // 测量值标记宽度（毫米）
        private float fMeasureValueRectWidth = 0.7f;
        // 绘制修正基线像素
        private float fCalibrationPixel = 0.2f;
        // 异常标志区域宽度（毫米）
        private float fFlagRectWidth = 1.9f;
        // 异常标志区域上下偏移（毫米）
        private float fFlagYOff = 0.3f;
        // 范围主体显示区宽度最小值（毫米）
        private float fRectRangeMin = 10f;
        // 绘图区左侧间隔（毫米）
        private float fRectIntervalLeft = 8f;
        // 绘图区右侧间隔（毫米）
        private float fRectIntervalRight = 8f;

        /// <summary>
        /// Changing an interval here has no effect on the pixel value used for drawing until
        /// ConvertToPix runs again.
        /// </summary>
        public float RectIntervalLeftF
        {
            get { return fRectIntervalLeft; }
            set { fRectIntervalLeft = value; }
        }

        public float RectIntervalRightF
        {
            get { return fRectIntervalRight; }
            set { fRectIntervalRight = value; }
        }
        #endregion

        /// <summary>
        /// 构造函数
        /// </summary>
        public RefRangeDrawPrintInfo()
            : base()
        {

        }

        /// <summary>
        /// The arguments run lower limit, measured value, upper limit, which differs from the
        /// upper-then-lower order used inside the drawing code.
        /// </summary>
        public RefRangeDrawPrintInfo(float lowRangeValue, float measureValue, float upRangeValue, int decimalCnt = 3, Font textFont = null)
            : base(lowRangeValue, measureValue, upRangeValue, decimalCnt, textFont)
        {
        }

        /// <summary>
        /// 根据分辨率转换为像素值
        /// </summary>
        /// <param name="dpiX"></param>
        /// <param name="dpiY"></param>
        public void ConvertToPix(float dpiX, float dpiY)
        {
            // Each millimetre field is converted on its own and the result overwrites the matching
            // pixel property.
            UpLowValueWidth = UnitChange.MmToPrintPixel(dpiX, fUpLowValueWidth);
            MeasureValueRectHeight = UnitChange.MmToPrintPixel(dpiY, fMeasureValueRectHeight);
            MeasureValueRectWidth = UnitChange.MmToPrintPixel(dpiX, fMeasureValueRectWidth);
            CalibrationPixel = UnitChange.MmToPrintPixel(dpiX, fCalibrationPixel);
            FlagRectWidth = UnitChange.MmToPrintPixel(dpiX, fFlagRectWidth);
            FlagYOff = UnitChange.MmToPrintPixel(dpiY, fFlagYOff);
            RectRangeMin = UnitChange.MmToPrintPixel(dpiX, fRectRangeMin);
            RectIntervalLeft = UnitChange.MmToPrintPixel(dpiX, fRectIntervalLeft);
            RectIntervalRight = UnitChange.MmToPrintPixel(dpiX, fRectIntervalRight);
        }
    }
}
