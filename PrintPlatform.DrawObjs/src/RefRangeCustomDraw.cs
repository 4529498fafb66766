/*
 * Draws a reference-range cell for a measured value. The cell has three adjacent bands (below the
 * lower limit, within range, above the upper limit), a marker placed by the measured value, and
 * text for the lower limit, a flag string and the upper limit. CustomDrawRefRangeRectImageAndText
 * works out the layout from origin_rect and the pixel sizes in RefRangeDrawInfo. It either
 * stretches a bitmap across the bands or outlines them with DrawRefRangeRect, then positions the
 * text through DrawRefRangeText. If the bands would be narrower than RectRangeMin, only text is
 * drawn.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using Quavito.Hematology.Logger;
using PrintPlatform.Common;

namespace PrintPlatform.DrawObjs
{
    /// <summary>
    /// 参考范围图形自定义绘制接口
    /// 按用户需求，将打印模板编辑工具的图形自定义绘制接口单独提出，实现批定制
    /// </summary>
    public class RefRangeCustomDraw
    {
        #region 类中常量

        /// <summary>
        /// 绘制参考范围主体最小高度
        /// </summary>
        private const float minRefRangeRectHeightScale = 0.1f;

        /// <summary>
        /// 绘制参考范围主体最大高度
        /// </summary>
        private const float maxRefRangeRectHeightScale = 1.0f;

        /// <summary>
        /// These relative paths resolve against the process's current directory, not the
        /// executable's folder.
        /// </summary>
        private const string refRangeImgPath = "./PrintTemplate/RefRange.bmp";

        private const string lowCursorPath = "./PrintTemplate/cursor-low.bmp";

        private const string highCursorPath = "./PrintTemplate/cursor-high.bmp";

        private const string normalCursorPath = "./PrintTemplate/cursor-normal.bmp";

        private const string templateToolName = "CustomPrintTemplate";//模板工具名称
        /// <summary>
        /// When true, a process whose app-domain name contains templateToolName draws with the
        /// bitmaps, exactly as when printing.
        /// </summary>
        private static bool templateToolShowPrint = true;//模板工具打印功能是否开启，true开启，false不开启

        /// <summary>
        /// 读取图片并显示到指定区域
        /// </summary>
        /// <param name="g"></param>
        /// <param name="rect"></param>
        /// <param name="imgPath"></param>
        /// <returns></returns>
        private static bool DrawImg(Graphics g, Rectangle rect, string imgPath)
        {
            bool ret = false;
            Image img = null;
            try
            {
                // The image is loaded from disk on every call and disposed in finally. A missing
                // or unreadable file is logged and returns false, and nothing is drawn; the
                // callers here ignore the result.
                img = Image.FromFile(imgPath);
                g.DrawImage(img, rect);
                ret = true;
            }
            catch (Exception e)
            {
                ExceptionLog.WriteToLogFile(e);
            }
            finally
            {
                if (img != null)
                {
                    img.Dispose();
                }
            }

            return ret;
        }
        #endregion

        /// <summary>
        /// 绘图参考范围主体（可自定义界面显示）
        /// </summary>
        public static void CustomDrawRefRangeRectImageAndText(Graphics g, Rectangle origin_rect, RefRangeDrawInfo drawInfo, CustomStyle customStyle = CustomStyle.CustomStyle_VetHospital, RefRangeDrawType drawType = RefRangeDrawType.GraphicAfterText, bool isPrint = false)
        {
            #region 定义变量
            //绘制所需的参数
            float upRangeValue = drawInfo.UpRangeValue;
            float lowRangeValue = drawInfo.LowRangeValue;
            float measureValue = drawInfo.MeasureValue;
            int fmtValue = drawInfo.FmtValue;
            string flagCombin = drawInfo.FlagCombin;
            int upLowValueWidth = drawInfo.UpLowValueWidth;

            // 避免异常的输入值
            if (drawInfo.RefRangeRectHeightScale > maxRefRangeRectHeightScale)
            {
                drawInfo.RefRangeRectHeightScale = maxRefRangeRectHeightScale;
            }
            if (drawInfo.RefRangeRectHeightScale < minRefRangeRectHeightScale)
            {
                drawInfo.RefRangeRectHeightScale = minRefRangeRectHeightScale;
            }

            //界面显示参数
            int refRangeRectHeight = (int)(origin_rect.Height * drawInfo.RefRangeRectHeightScale);
            int measureValueRectHeight = drawInfo.MeasureValueRectHeight;
            if (isPrint)//如果为打印
            {
                // When printing, the configured marker height is ignored and replaced by half the
                // cell height.
                measureValueRectHeight = origin_rect.Height / 2;
            }
            int measureValueRectWidth = drawInfo.MeasureValueRectWidth;
            int calibrationPixel = drawInfo.CalibrationPixel;
            int flagRectWidth = drawInfo.FlagRectWidth;
            int flagYOff = drawInfo.FlagYOff;
            int rectRangeMin = drawInfo.RectRangeMin;
            int rectIntervalLeft = drawInfo.RectIntervalLeft;
            int rectIntervalRight = drawInfo.RectIntervalRight;
            int upLowRangeWidth = 0;
            #endregion

            #region 获取参数
            if (isPrint)
            {
                GenericLogger<TraceLogger>.RecordInfo("RefRangeDrawInfo--upRangeValue:{0}, lowRangeValue:{1}, measureValue:{2}, fmtValue:{3}, flagCombin:{4}, upLowValueWidth:{5}, refRangeRectHeightScale:{6}, measureValueRectHeight:{7}, measureValueRectWidth:{8}, calibrationPixel:{9}, flagRectWidth:{10}, flagYOff:{11}, rectRangeMin:{12}, rectIntervalLeft:{13}, rectIntervalRight:{14}, dpiX:{15}, dpiY:{16}.",
                                                                   upRangeValue, lowRangeValue, measureValue, fmtValue, flagCombin, upLowValueWidth, refRangeRectHeight, measureValueRectHeight, measureValueRectWidth, calibrationPixel, flagRectWidth, flagYOff, rectRangeMin,
                                                                   rectIntervalLeft, rectIntervalRight, g.DpiX, g.DpiY);
            }
            #endregion

            // 中间范围的位置和高宽
            Rectangle rect = new Rectangle();

            // Band width worked example for GraphicAfterText: a 300-pixel cell with
            // UpLowValueWidth 50, FlagRectWidth 10 and intervals of 8 gives (300 - 110 - 16) / 3 =
            // 58. The bands then start at X + 118 and end 8 pixels before the right edge.
            if (drawType != RefRangeDrawType.TextOnly)
            {
                switch (drawType)
                {
                    case RefRangeDrawType.GraphicOnly:
                    case RefRangeDrawType.GraphicInFront:
                        // GraphicOnly and GraphicInFront put the bands first; GraphicAtCenter
                        // leaves one limit slot before them; GraphicAfterText leaves two limit
                        // slots and the flag slot.
                        rect.X = origin_rect.X + rectIntervalLeft;
                        break;
                    case RefRangeDrawType.GraphicAtCenter:
                        rect.X = origin_rect.X + upLowValueWidth + rectIntervalLeft;
                        break;
                    case RefRangeDrawType.GraphicAfterText:
                        rect.X = origin_rect.X + upLowValueWidth * 2 + flagRectWidth + rectIntervalLeft;
                        break;
                    default:
                        rect.X = origin_rect.X + rectIntervalLeft;
                        break;
                }
                // 计算图形绘制区
                rect.Width = (origin_rect.Width - ((drawType == RefRangeDrawType.GraphicOnly) ? 0 : 2 * upLowValueWidth + ((drawType == RefRangeDrawType.GraphicAtCenter) ? 0 : flagRectWidth)) - rectIntervalLeft - rectIntervalRight) / 3; // 3表示正常、偏高、偏低参考区

                //计算上下限值区宽度
                upLowRangeWidth = rect.Width;

                // Switching to TextOnly here also changes the text positions below, so every text
                // slot starts from the cell's left edge.
                if (rect.Width * 3 < rectRangeMin)
                {
                    // 宽度太窄，主体显示区变为单一文本显示
                    drawType = RefRangeDrawType.TextOnly;
                }
                else
                {
                    // Printing, or running inside the template tool, uses the bitmap and cursor
                    // images; any other use draws outlined rectangles.
                    bool isTemplateToolUse = isPrint || (templateToolShowPrint && AppDomain.CurrentDomain.FriendlyName.Contains(templateToolName));

                    if (isTemplateToolUse)
                    {
                        // Integer arithmetic shrinks the bitmap to 5/7 of the band height (35
                        // becomes 25) and centres it vertically, less CalibrationPixel.
                        rect.Height = refRangeRectHeight * 5 / 7;
                        rect.Y = origin_rect.Y + (origin_rect.Height - rect.Height) / 2 - calibrationPixel; // 向y减负数，向上微调
                        GenericLogger<TraceLogger>.RecordInfo("RefRangeDrawInfo--UpLowRangeWidth:{0}, RectWidth:{1}.",
                                                               upLowRangeWidth, origin_rect.Width);

                        //将图像进行缩放，width需要进行调整
                        DrawImg(g, new Rectangle(rect.X, rect.Y + 1, rect.Width * 3, rect.Height), refRangeImgPath);
                    }
                    else
                    {
                        // 设置绘图区坐标和高度
                        rect.Y = origin_rect.Y + (origin_rect.Height - refRangeRectHeight) / 2 - calibrationPixel; // 向y减负数，向上微调
                        // The three outlines are drawn left to right, and rect.X advances one band
                        // width after each. It ends on the third band, which the marker position
                        // below relies on.
                        rect.Height = refRangeRectHeight;

                        // 绘制正常-参考区
                        DrawRefRangeRect(g, rect, Color.Black, false);

                        // 横坐标偏移
                        upLowRangeWidth = rect.Width;

                        // 绘制偏高-参考区
                        rect.X = rect.X + rect.Width;
                        rect.Height = refRangeRectHeight;
                        rect.Y = origin_rect.Y + (origin_rect.Height - refRangeRectHeight) / 2 - calibrationPixel;
                        DrawRefRangeRect(g, rect, Color.Black, false);
                        rect.X = rect.X + rect.Width;

                        // 绘制偏低-参考区
                        rect.Y = origin_rect.Y + (origin_rect.Height - refRangeRectHeight) / 2 - calibrationPixel;
                        rect.Height = refRangeRectHeight;
                        DrawRefRangeRect(g, rect, Color.Black, false);
                    }

                    // 绘制热点图
                    if (measureValue >= 0)
                    {
                        // Reached only for a non-negative measured value. It starts with the
                        // in-range cursor and green, and the branches below switch to blue and the
                        // low cursor, or red and the high cursor.
                        string imgPath = normalCursorPath;
                        Color centerColor = Color.Green; // 中间线
                        float measureX = measureValue;

                        if (measureX < lowRangeValue)
                        {
                            centerColor = Color.Blue;
                            imgPath = lowCursorPath;
                            // The distance below the lower limit is scaled to the band width, so
                            // the marker lands in the left band. For low = 4, a measured value of
                            // 2 and a width of 30, this gives -15. The clamp keeps it at least one
                            // marker width left of the middle band.
                            measureX = (measureX - lowRangeValue) / lowRangeValue * rect.Width;
                            if (measureX > -measureValueRectWidth)
                            {
                                measureX = -measureValueRectWidth;
                            }
                        }
                        else if (measureX > upRangeValue)
                        {
                            // The excess above the upper limit is scaled and offset by one band,
                            // so the marker lands in the right band. For up = 10, a measured value
                            // of 12 and a width of 30, this gives 36. It is capped so the marker
                            // ends at the right edge of the bands.
                            measureX = (measureX - upRangeValue) / upRangeValue + 1;
                            measureX *= rect.Width;
                            if (measureX > 2 * rect.Width - measureValueRectWidth)
                            {
                                measureX = 2 * rect.Width - measureValueRectWidth;
                            }
                            centerColor = Color.Red;
                            imgPath = highCursorPath;
                        }
                        else
                        {
                            // In range, the marker is placed proportionally across the middle
                            // band; for low 4, up 10 and a measured value of 7, it is 15. Equal
                            // limits put it at the centre, which avoids dividing by zero.
                            measureX = ((lowRangeValue == upRangeValue) ? 0.5f : ((measureX - lowRangeValue) / (upRangeValue - lowRangeValue))) * rect.Width;
                            if (measureX > rect.Width - measureValueRectWidth)
                            {
                                measureX = rect.Width - measureValueRectWidth;
                            }
                        }
                        // rect.X is on the third band here, so subtracting one width makes
                        // measureX relative to the start of the middle band. The worked values
                        // above give X + 15, X + 45 and X + 66.
                        rect.X = rect.X - rect.Width + Convert.ToInt32(measureX);
                        rect.Height = measureValueRectHeight;

                        if (isTemplateToolUse)
                        {
                            // In bitmap mode rect.X never moved past the first band, so two band
                            // widths are added to reach the same position as the outline path.
                            rect.X += rect.Width * 2;
                            if (customStyle == CustomStyle.CustomStyle_VetHospital) // 医院定制的指标值标记样式
                            {
                                // The cursor image becomes a square 1.5 times the marker height
                                // and is shifted left by half its new width, so it is centred on
                                // the marker. A height of 20 gives a 30 by 30 image shifted 15 to
                                // the left.
                                rect.X -= rect.Height * 3 / 4;
                                rect.Height += rect.Height / 2;
                                rect.Y = origin_rect.Y + (origin_rect.Height - rect.Height) / 2 - calibrationPixel;
                                rect.Width = rect.Height;
                                DrawImg(g, rect, imgPath);
                            }
                            else
                            {
                                // The non-hospital style draws the same filled marker bar as the
                                // outline path.
                                rect.Y = origin_rect.Y + (origin_rect.Height - measureValueRectHeight) / 2 - calibrationPixel;
                                rect.Width = measureValueRectWidth;
                                DrawRefRangeRect(g, rect, centerColor, true);
                            }
                        }
                        else
                        {
                            rect.Y = origin_rect.Y + (origin_rect.Height - measureValueRectHeight) / 2 - calibrationPixel;
                            rect.Width = measureValueRectWidth;
                            DrawRefRangeRect(g, rect, centerColor, true);
                        }
                    }
                }
            }

            // Only GraphicOnly skips the text; every other layout, including the TextOnly
            // fallback, draws the limits and the flag.
            if (drawType == RefRangeDrawType.GraphicOnly)
            {
                return; // 只绘制图形
            }

            // 设置绘文本的坐标和尺寸
            switch (drawType)
            {
                case (RefRangeDrawType.TextOnly):
                case (RefRangeDrawType.GraphicAfterText):
                case (RefRangeDrawType.GraphicAtCenter):
                    rect.X = origin_rect.X;
                    break;
                case (RefRangeDrawType.GraphicInFront):
                    // GraphicInFront puts the text after the three bands and the right interval;
                    // every other layout starts the text at the cell's left edge.
                    rect.X = origin_rect.X + upLowRangeWidth * 3 + rectIntervalRight;
                    break;
                default:
                    rect.X = origin_rect.X;
                    break;
            }
            rect.Y = origin_rect.Y;
            rect.Width = upLowValueWidth;
            rect.Height = origin_rect.Height;

            // 绘制下限
            float value = lowRangeValue;
            // The lower limit is right-aligned in its slot with FmtValue decimals, so it sits next
            // to the flag or the bands.
            DrawRefRangeText(g, rect, FloatToString(value, drawInfo.FmtValue), drawInfo.TextFont, Alignment.Right);

            // 绘制异常提示
            if (drawType != RefRangeDrawType.GraphicAtCenter)
            {
                // The flag string follows the lower limit and is shifted down by FlagYOff.
                // GraphicAtCenter has no flag slot, which matches the width formula that leaves
                // out FlagRectWidth there.
                rect.X = rect.X + upLowValueWidth;
                rect.Y = origin_rect.Y + flagYOff;
                rect.Width = flagRectWidth;
                rect.Height = origin_rect.Height;
                DrawRefRangeText(g, rect, flagCombin, drawInfo.TextFont, Alignment.Mid);
            }

            // 绘制上限
            switch (drawType)
            {
                case (RefRangeDrawType.TextOnly):
                case (RefRangeDrawType.GraphicAfterText):
                    // In text-first layouts the upper limit follows the flag; in GraphicAtCenter
                    // it is pinned to the cell's right edge, after the bands.
                    rect.X = origin_rect.X + upLowValueWidth + flagRectWidth;
                    break;
                case (RefRangeDrawType.GraphicInFront):
                    rect.X = origin_rect.X + upLowRangeWidth * 3 + rectIntervalRight + upLowValueWidth + flagRectWidth;
                    break;
                case (RefRangeDrawType.GraphicAtCenter):
                    rect.X = origin_rect.X + origin_rect.Width - upLowValueWidth;
                    break;
                default:
                    rect.X = origin_rect.X + origin_rect.Width - upLowValueWidth;
                    break;
            }
            rect.Y = origin_rect.Y;
            rect.Width = upLowValueWidth;
            rect.Height = origin_rect.Height;
            value = upRangeValue;
            // The upper limit is left-aligned and the lower limit right-aligned, so both hug
            // whatever lies between them.
            Alignment alignUpText = Alignment.Left;
            DrawRefRangeText(g, rect, FloatToString(value, drawInfo.FmtValue), drawInfo.TextFont, alignUpText);
        }

        /// <summary>
        /// 绘制参考范围矩形区
        /// </summary>
        private static void DrawRefRangeRect(Graphics g, Rectangle contentRect, Color color, bool bFill = true)
        {
            // 设置统一的画笔/画刷
            Brush brush = new SolidBrush(color);

            // 绘制背景条
            if (bFill)
            {
                // The marker is filled; the range bands are only outlined.
                g.FillRectangle(brush, contentRect);
            }

            // 绘制矩形边框
            Pen pen = new Pen(brush, 0.0f);
            pen.Color = color;
            g.DrawRectangle(pen, contentRect);
        }

        #region private function
        /// <summary>
        /// 浮点数转换为字符串
        /// </summary>
        /// <param name="value"></param>
        /// <param name="decimalCnt"></param>
        /// <returns></returns>
        private static string FloatToString(float value, float decimalCnt)
        {
            // This builds a fixed-point format such as "F3", so 12.5 prints as 12.500. The current
            // culture decides the decimal separator.
            string param = string.Format("F{0}", decimalCnt);
            return value.ToString(param, System.Globalization.CultureInfo.CurrentCulture);
        }

        private static void DrawRefRangeText(Graphics g, Rectangle contentRect, string text, Font textFont, Alignment align)
        {
            // 设置画笔/画刷
            Brush brush = new SolidBrush(Color.Black);

            //  设置范围参考文本格式
            //  取消自动换行: 设置换行会导致文本宽度超出区域而覆盖图像
            StringFormatFlags flags = StringFormatFlags.NoWrap;
            // Text stays on one line and is cut at a word boundary when too long, so it cannot
            // spill onto the graphic. It is centred vertically in the cell.
            StringFormat format = new StringFormat(flags);
            format.Alignment = DrawTextRect.AlignToStringAlign(align);
            format.Trimming = StringTrimming.Word;
            format.LineAlignment = StringAlignment.Center;

            // 绘制文本
            g.DrawString(text, textFont, brush, contentRect, format);
        }
        #endregion
    }
}
