/*
 * Converts raw analyser data into pixel coordinates for the hematology chart controls. Scatter
 * byte buffers become per-pixel points carrying a colour code and a count. Histogram bytes become
 * a closed outline. Per-parameter test results become dot rows, and quality-control results become
 * points on control-limit or mean ± SD charts. All methods are static and keep no state; callers
 * pass axis lengths or spacings in pixels and get back arrays or lists to draw. The SQC paths
 * share a layout with the mean line at 4 × vspace and one vspace per SD band, and the monthly
 * paths first build a shared list of date slots into which each lot's points are then placed.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Quavito.Hematology.Utility;
using Quavito.Hematology.Logger;
using System.Text.RegularExpressions;

namespace Quavito.Hematology.CustomControls
{
    /// <summary>
    /// Has only static conversion helpers. The private constructor means no instance is ever
    /// created, so callers always use Translator.Method directly.
    /// </summary>
    public sealed class Translator
    {
        private Translator()
        { 

        }

        #region QCControl公共字段
        /// <summary>
        /// Tolerance of 0.000001 used throughout. It treats two doubles as equal, treats a limit
        /// span as zero width, and is the level at or below which a computed variance is forced to
        /// 0 in CalPreValue.
        /// </summary>
        private const double doublePrecision = 1E-06;
        /// <summary>
        /// Matches a whole format string made of one f or F followed only by digits, for example
        /// "F2", "f3" or a bare "F". ToApproximateDoubleValue rounds a value only when its format
        /// matches, so formats such as "N2" or "0.00" leave values untouched.
        /// </summary>
        private const string floatFormatRegex = @"^f\d*$|^F\d*$";
        #endregion

        #region 数据转换方法

        /// <summary>
        /// 将原始散点图数据转换为绘制数据
        /// </summary>
        public static ScatterData[] ConvertToScatterData(byte[] dataBuf, DimensionType[] dimensions)
        {
            // The buffer is interleaved: each point takes dimensions.Length consecutive bytes, and
            // those bytes are assigned to the point in the order the dimensions array lists them.
            // A null buffer, a null dimension list or an empty dimension list returns null.
            if (dataBuf == null || dimensions == null || dimensions.Length == 0)
            {
                return null;
            }
            // A length that is not an exact multiple of the dimension count would leave a partial
            // point, so the whole buffer is rejected. Example: 7 bytes with 3 dimensions return
            // null, while 6 bytes give 2 points, the first from bytes 0–2 and the second from
            // bytes 3–5.
            if (dataBuf.Length % dimensions.Length != 0)
            {
                return null;
            }
            int pointCount = dataBuf.Length / dimensions.Length;
            int index = 0;
            ScatterData[] srcScatter = new ScatterData[pointCount];
            for (int pti = 0; pti < pointCount; pti++)
            {
                // Each point starts from ScatterData.Empty and is filled through its indexer, one
                // byte per dimension. index runs across the whole buffer and is never reset
                // between points, which is what keeps consecutive records apart.
                ScatterData item = ScatterData.Empty;
                foreach (DimensionType dim in dimensions)
                {
                    item[dim] = dataBuf[index++];
                }

                srcScatter[pti] = item;
            }

            return srcScatter;
        }

        /// <summary>
        /// 转换成Histgram的绘制数据
        /// </summary>
        public static HistgramEndData ToHistDrawData(HistogramData histgram, int xaxisLen, int xmaxScale, int yaxisLen)
        {
            HistgramEndData endData = null;
            // Returns null for a missing histogram or any non-positive axis length, MaxXCoord
            // scale or UnitaryHeight, because each of these is later used as a divisor or as an
            // output range.
            if (histgram == null || xaxisLen <= 0 || xmaxScale <= 0 || yaxisLen <= 0 || histgram.UnitaryHeight <= 0)
            {
                return endData;
            }

            byte[] srcData = histgram.GetData();
            int histLen = histgram.HistLen;
            // At least two bins are required, because the x step divides the axis length by
            // histLen − 1.
            if (srcData == null || srcData.Length <= 1 || histLen <= 1)
            {
                return endData;
            }
            // Bins are spread so the first sits at x = 0 and the last at x = xaxisLen. Heights are
            // scaled so UnitaryHeight fills the whole y axis. Example: histLen 5 and xaxisLen 200
            // give xscale 50, so bins are placed at 0, 50, 100, 150 and 200. yaxisLen 100 with
            // UnitaryHeight 50 gives yscale 2.
            float xscale = (float)xaxisLen / (histLen - 1);
            float yscale = (float)yaxisLen / histgram.UnitaryHeight;

            // The result copies Total, HistLen and UnitaryHeight unchanged. Only the Left and
            // Right markers and the outline points are converted to pixels.
            endData = new HistgramEndData();
            endData.Total = histgram.Total;
            endData.HistLen = histLen;
            endData.UnitaryHeight = histgram.UnitaryHeight;

            // A missing or non-positive MaxXCoord falls back to 40. Left and Right are rescaled
            // from that coordinate range to pixels and truncated: Left 10 with xaxisLen 200 and
            // MaxXCoord 40 becomes 50.
            int maxXCoord = (histgram.MaxXCoord <= 0) ? 40 : histgram.MaxXCoord;
            endData.MaxXCoord = maxXCoord;
            endData.Left = (int)(((float)histgram.Left) * xaxisLen / maxXCoord);
            endData.Right = (int)(((float)histgram.Right) * xaxisLen / maxXCoord);

            int tmpY = 0;
            // Two extra points bracket the bins. Index 0 is the origin, and index histLen + 1
            // drops back to y = 0 under the last bin, so the array traces a closed outline along
            // the x axis.
            Point[] drawData = new Point[histLen + 2];
            drawData[0].X = 0;
            drawData[0].Y = 0;
            for (int i = 0; i < histLen; i++)
            {
                drawData[i + 1].X = (int)(i * xscale + 0.5);

                // Each height is rounded half up and then clamped into 0..yaxisLen. With yscale 2,
                // a byte of 60 gives 120 and is clipped to 100 on a 100-pixel axis.
                tmpY = (int)(srcData[i] * yscale + 0.5);
                if (tmpY < 0)
                {
                    tmpY = 0;
                }
                else if (tmpY > yaxisLen)
                {
                    tmpY = yaxisLen;
                }

                drawData[i + 1].Y = tmpY;        // ~本应向上取整
            }

            // The closing point repeats the last bin's x at height 0, so the outline ends straight
            // down from the last bin.
            drawData[histLen + 1].X = drawData[histLen].X;
            drawData[histLen + 1].Y = 0;

            // Only the converted points go into SetData; the raw bytes from GetData are not kept.
            endData.SetData(drawData);

            return endData;
        }

        /// <summary>
        /// 将原始散点图数据转换为可绘制的散点图数据
        /// </summary>
        public static IList<ScatterDrawPoint> ToScatterDrawData(DataName dataName, CoordinateInfo axisInfo, byte[] srcdata,
            int xaxisLen, int yaxisLen, ParaSeqVer parasVer)
        {
            #region 检查参数, 最大可支持256x256的坐标轴

            // Returns null unless the axis description has at least one dimension, data is present
            // and both pixel lengths are positive.
            if (axisInfo == null || axisInfo.DimensionCount <= 0 || srcdata == null || xaxisLen <= 0 || yaxisLen <= 0)
            {
                return null;
            }
            
            int xLenInCoord = 0;
            int yLenInCoord = 0;
            // Source coordinates are single bytes, so 256 cells per axis cover every possible x or
            // y value and no index check is needed. colortype holds the colour code chosen for
            // each cell, and count holds how many points landed there.
            int maxSize = 256;
            byte[][] colortype = new byte[maxSize][];
            int[][] count = new int[maxSize][];
            for (int i = 0; i < maxSize; i++)
            {
                colortype[i] = new byte[maxSize];
                count[i] = new int[maxSize];
            }

            // Key: 原始数据的X、Y坐标, 取值: 0或100等的ColorType

            DimensionType xdim;
            DimensionType ydim;

            // Chooses which two recorded dimensions become the plot's x and y for each data set.
            // PltO and RetExt switch to their alternative dimensions when parasVer is
            // BCCommomPara. Any DataName not listed returns null.
            switch (dataName)
            {
                case DataName.Baso:   // BASO 风格与其他分类项不同
                    xdim = DimensionType.Ssc;
                    ydim = DimensionType.Fsc;
                    break;
                case DataName.Diff:
                    xdim = DimensionType.Ssc;
                    ydim = DimensionType.Fl;
                    break;
                case DataName.Nrbc:
                    xdim = DimensionType.Fl;
                    ydim = DimensionType.Fsc;
                    break;
                case DataName.PltO:
                    // With BCCommomPara, PltO plots FlExtPlto against FsPlto; otherwise it plots
                    // Ssc against Fl.
                    xdim = (parasVer == ParaSeqVer.BCCommomPara) ? DimensionType.FlExtPlto : DimensionType.Ssc;
                    ydim = (parasVer == ParaSeqVer.BCCommomPara) ? DimensionType.FsPlto : DimensionType.Fl;
                    break;
                case DataName.Ret:
                    xdim = DimensionType.Fl;
                    ydim = DimensionType.Fsc;
                    break;
                case DataName.RetExt:
                    xdim = (parasVer == ParaSeqVer.BCCommomPara) ? DimensionType.FlExt : DimensionType.Fl;
                    ydim = DimensionType.Fsc;
                    break;
                case DataName.Wnb:
                    xdim = DimensionType.Fl;
                    ydim = DimensionType.Fsc;
                    break;
                case DataName.RbcVhf:
                    xdim = DimensionType.Hc;
                    ydim = DimensionType.Vol;
                    break;
                case DataName.RbcSct:
                    xdim = DimensionType.SsGrid;
                    ydim = DimensionType.FsGrid;
                    break;

                default:
                    return null;
            }           
            
            #endregion

            #region 预处理
            // The axis description must contain both chosen dimensions and the CellType column,
            // and the buffer must hold whole records of DimensionCount bytes each. A negative
            // index from IndexOf, or a partial record at the end, returns null.
            int xindex = axisInfo.IndexOf(xdim);
            int yindex = axisInfo.IndexOf(ydim);
            int cellindex = axisInfo.IndexOf(DimensionType.CellType);
            int cols = axisInfo.DimensionCount;
            int length = srcdata.Length;
            if (xindex < 0 || yindex < 0 || cellindex < 0 || length % cols != 0)
            {
                return null;
            }

            // 每个轴的点阵数(坐标系统最高256)
            xLenInCoord = axisInfo[xdim];
            yLenInCoord = axisInfo[ydim];
            // axisInfo[dim] is the number of grid cells along that axis. At least two are
            // required, and later each cell index is multiplied by axisLen / cellCount to get its
            // pixel.
            if (xLenInCoord <= 1 || yLenInCoord <= 1)
            {
                return null;
            }

            #endregion

            #region 将数据填入二维表(点阵)中, 颜色与点阵相关
        
            // Each data set accepts only its own cell type codes and skips every other record. For
            // most sets the last accepted point in a cell sets its colour, while every accepted
            // point adds one to that cell's count.
            switch (dataName)
            {
                case DataName.Baso:
                    {
                        // BASO的着色规则: BAS/LUC当作同一种颜色; 异常区域的点没有填充的数据, 这里全部加上(灰色, 19)
                        for (int i = 0; i < length; i += cols)
                        {
                            // Records are read with stride cols. Within a record, the cell type, x
                            // and y bytes are found at their column offsets.
                            byte ct = srcdata[i + cellindex];
                            if (1 != ct && 2 != ct && 0 != ct && 19 != ct)
                            {
                                continue;
                            }
                            // xs and ys are bytes, so they always index inside the 256-entry
                            // tables.
                            int xs = srcdata[i + xindex];
                            int ys = srcdata[i + yindex];
                            colortype[xs][ys] = ct;
                            count[xs][ys] += 1;
                        }
                    }
                    break;
                case DataName.Diff:
                    {
                        for (int i = 0; i < length; i += cols)
                        {
                            byte ct = srcdata[i + cellindex];
                            if (7 != ct && 4 != ct && 5 != ct && 6 != ct && 9 != ct && 8 != ct &&
                                3 != ct && 19 != ct && 20 != ct && 28 != ct)
                            {
                                continue;
                            }
                            int xs = srcdata[i + xindex];
                            int ys = srcdata[i + yindex];
                            colortype[xs][ys] = ct;
                            count[xs][ys] += 1;
                        }
                    }
                    break;
                // Ret, PltO and RetExt share one accepted code list and the same last-point-wins
                // colouring.
                case DataName.Ret:
                case DataName.PltO:
                case DataName.RetExt:
                    {
                        for (int i = 0; i < length; i += cols)
                        {
                            byte ct = srcdata[i + cellindex];
                            if (10 != ct && 15!=ct &&   
                                11 != ct && 12 != ct && 13 != ct && 14 != ct && 21 != ct && 27 != ct && 100 != ct)
                            {
                                continue;
                            }
                            int xs = srcdata[i + xindex];
                            int ys = srcdata[i + yindex];
                            colortype[xs][ys] = ct;
                            count[xs][ys] += 1;
                        }
                    }
                    break;
                case DataName.Nrbc:
                    {
                        for (int i = 0; i < length; i += cols)
                        {
                            byte ct = srcdata[i + cellindex];
                            if (16 != ct && 18 != ct && 17 != ct)
                            {
                                continue;
                            }
                            int xs = srcdata[i + xindex];
                            int ys = srcdata[i + yindex];
                            colortype[xs][ys] = ct;
                            count[xs][ys] += 1;
                        }
                    }
                    break;
                case DataName.Wnb:
                    {
                        for (int i = 0; i < length; i += cols)
                        {
                            byte ct = srcdata[i + cellindex];
                            if (22 != ct && 23 != ct && 24 != ct && 25 != ct && 26 != ct)
                            {
                                continue;
                            }
                            int xs = srcdata[i + xindex];
                            int ys = srcdata[i + yindex];
                            colortype[xs][ys] = ct;
                            count[xs][ys] += 1;
                        }
                    }
                    break;
                case DataName.RbcVhf:
                    {
                        for (int i = 0; i < length; i += cols)
                        {
                            // Codes 11, 12 and 13 take precedence in a cell. They always overwrite
                            // its colour, while code 10 sets the colour only when the cell does
                            // not already hold one of them. Example: a point with 11 followed by a
                            // point with 10 in the same cell leaves colour 11 and count 2.
                            byte ct = srcdata[i + cellindex];
                            if (11 != ct && 12 != ct && 13 != ct && 10 != ct)
                            {
                                continue;
                            }
                            int xs = srcdata[i + xindex];
                            int ys = srcdata[i + yindex];

                            // 计数正常统计
                            count[xs][ys] += 1;

                            // 判断颜色
                            if ((13 == ct) || (12 == ct) || (11 == ct))
                            {
                                colortype[xs][ys] = ct;     // 存在简幅幅度区域则直接做出来成幅度区域
                            }
                            else
                            {
                                byte oldColorTp = colortype[xs][ys];
                                if (13 != oldColorTp && 12 != oldColorTp && 11 != oldColorTp)
                                {
                                    colortype[xs][ys] = ct;
                                }
                            }
                        }
                    }
                    break;
                case DataName.RbcSct:
                    {
                        for (int i = 0; i < length; i += cols)
                        {
                            // Same precedence rule as RbcVhf, but codes 15, 21 and 27 are also
                            // accepted, as low-priority codes alongside 10.
                            byte ct = srcdata[i + cellindex];
                            if (11 != ct && 12 != ct && 13 != ct && 10 != ct && 15 != ct && 21 != ct && 27 != ct)
                            {
                                continue;
                            }
                            int xs = srcdata[i + xindex];
                            int ys = srcdata[i + yindex];

                            // 计数正常统计
                            count[xs][ys] += 1;

                            // 判断颜色
                            if ((13 == ct) || (12 == ct) || (11 == ct))
                            {
                                colortype[xs][ys] = ct;     // 存在简幅幅度区域则直接做出来成幅度区域
                            }
                            else
                            {
                                byte oldColorTp = colortype[xs][ys];
                                if (13 != oldColorTp && 12 != oldColorTp && 11 != oldColorTp)
                                {
                                    colortype[xs][ys] = ct;
                                }
                            }
                        }
                    }
                    break;
                
            }

            #endregion

            // Pixels per grid cell. Example: xaxisLen 256 over 128 cells gives 2, so cell 10 lands
            // at x = 20.
            float xscale = ((float)xaxisLen) / xLenInCoord;
            float yscale = ((float)yaxisLen) / yLenInCoord;
        
            #region 得到绘制散点图需要的信息

            // Cells are walked x first, then y. When the pixel axis is shorter than the grid,
            // several cells truncate to the same pixel. A cell that matches an existing entry's
            // pixel and colour is merged into it by summing counts, while different colours at one
            // pixel stay as separate entries. Example: a scale of 0.5 sends cells 20 and 21 both
            // to x = 10.
            IList<ScatterDrawPoint> curDataList = new List<ScatterDrawPoint>();
            for (int i = 0; i < maxSize; i++)
            {
                for (int j = 0; j < maxSize; j++)
                {
                    if (count[i][j] <= 0)
                    {
                        continue;
                    }
                    ScatterDrawPoint item = new ScatterDrawPoint();
                    // Truncation, not rounding, maps cells to pixels, so every cell whose product
                    // falls within the same whole pixel shares that coordinate.
                    item.X = (int)(i * xscale);
                    // Coordinates above the axis length are pulled back to it.
                    if (item.X > xaxisLen)
                    {
                        item.X = xaxisLen;
                    }
                    item.Y = (int)(j * yscale);
                    if (item.Y > yaxisLen)
                    {
                        item.Y = yaxisLen;
                    }
                    item.ColorType = colortype[i][j];
                    item.Count = count[i][j];
                    // Linear search over the list built so far. A miss is recognised by the
                    // returned item's Count not being positive. A hit is replaced at its index by
                    // the new item carrying the summed count.
                    ScatterDrawPoint srcItem = curDataList.FirstOrDefault(t => t.X == item.X && t.Y == item.Y && t.ColorType == item.ColorType);
                    if (srcItem.Count > 0)
                    {
                        item.Count += curDataList[curDataList.IndexOf(srcItem)].Count;
                        curDataList[curDataList.IndexOf(srcItem)] = item;
                    }
                    else
                    {
                        curDataList.Add(item);
                    }
                }
            }
            #endregion

            return curDataList;
        }

        /// <summary>
        /// 转换成点状图的绘制数据
        /// </summary>
        /// <param name="testResults">key为项目索引(如WBC),OneParamResult为检验结果</param>
        /// <param name="paramSpaceHeight">单个项目的上或下极限范围(代表正常范围),该值为0时不代表正常范围则返回null</param>
        /// <param name="marginV">上下空白的高度</param>
        /// <param name="hspaceOnePoint">某项目各点之间的水平间距</param>
        /// <param name="drawData">转换后的返回数据</param>
        /// <returns></returns>
        public static void ToPoint(Dictionary<object, OneParamResult> testResults,
            int paramSpaceHeight, int marginV, int hspaceOnePoint, Dictionary<object, TestResultDrawPoint[]> drawData)
        {
            // Starts at row 0 and column 0, which places the first band directly at the top.
            ToPoint(testResults, 0, 0, paramSpaceHeight, marginV, hspaceOnePoint, drawData);
        }

        /// <summary>
        /// Fills drawData with one entry per test result key. Each key gets its own horizontal band
        /// of height paramSpaceHeight + 2 × marginV, and bands stack downward after startRowIndex
        /// empty bands. Each valid result becomes a point whose x follows its position in the
        /// result array. A key whose result is null, whose array is null, which has no valid result
        /// or whose Maxvalue is below its Minvalue maps to null. drawData is cleared first; a null
        /// drawData returns at once, and a null testResults leaves it empty.
        /// </summary>
        public static void ToPoint(Dictionary<object, OneParamResult> testResults, int startRowIndex, int startColumnIndex,
            int paramSpaceHeight, int marginV, int hspaceOnePoint, Dictionary<object, TestResultDrawPoint[]> drawData)
        {
            if (null != drawData)
            {
                drawData.Clear();
            }
            else
            {
                return;
            }
            if (null == testResults)
            {
                return;
            }

            // offsetY tracks the bottom edge of the current band and is advanced at the top of
            // each loop pass. With startRowIndex 0, paramSpaceHeight 100 and marginV 10, the first
            // band ends at 120 and the second at 240.
            int offsetY = startRowIndex * (paramSpaceHeight + 2 * marginV);

            foreach (KeyValuePair<object, OneParamResult> c in testResults)
            {
                offsetY += paramSpaceHeight + 2 * marginV; //本行测试结果绘图的写入位置 
                object key = c.Key;
                OneParamResult item = c.Value;

                #region 本行项目结果不存在
                // Null entries keep the key in drawData, so rows without data still take up a
                // band.
                if (null == item)
                {
                    drawData.Add(key, null);
                    continue;
                }
                OneTestResult[] itemResult = item.GetResult();
                if (null == itemResult)  //测试结果数组为null
                {
                    drawData.Add(key, null);
                    continue;
                }
                if (!item.HasValidResult)    //不存在有效的测试结果
                {
                    drawData.Add(key, null);
                    continue;
                }
                #endregion

                // The output array holds only valid results, but x positions use the original
                // index, so invalid results leave empty columns.
                int itemNum = itemResult.Length;                //总的测试结果――测试次数
                int effectItemNum = GetValidTestResultCount(itemResult);  //有效的测试结果
                TestResultDrawPoint[] expectedItem = new TestResultDrawPoint[effectItemNum];        //测试结果坐标
                double max = Convert.ToDouble(item.Maxvalue);
                double min = Convert.ToDouble(item.Minvalue);
                double range = max - min;
                if (range < 0)
                {
                    drawData.Add(key, null);
                    continue;
                }
                var indexCurItemParam = 0;
                // When max and min are equal there is no scale, so valid points are centred in the
                // band at offsetY − paramSpaceHeight / 2 − marginV, for example 120 − 50 − 10 =
                // 60. paramSpaceHeight / 2 is integer division.
                if (Math.Abs(range) < doublePrecision)      //最大值等于最小值
                {
                    for (int i = 0; i < itemNum; i++)
                    {
                        if (itemResult[i].Isvalid)    //若为异常值,不再绘制
                        {
                            PointF expectedPoint = PointF.Empty;
                            // hspaceOnePoint / 2 is integer division, so an odd spacing of 15 puts
                            // points at 7, 22, 37 and so on.
                            expectedPoint.X = hspaceOnePoint / 2 + (i + startColumnIndex) * hspaceOnePoint;
                            expectedPoint.Y = offsetY - paramSpaceHeight / 2 - marginV;
                            expectedItem[indexCurItemParam].DrawPoint = expectedPoint;
                            expectedItem[indexCurItemParam].Isvalid = itemResult[i].Isvalid;
                            expectedItem[indexCurItemParam].IsalarmH = itemResult[i].IsalarmH;
                            expectedItem[indexCurItemParam].IsalarmL = itemResult[i].IsalarmL;
                            indexCurItemParam++;
                        }
                    }
                }
                else      //最大值大于最小值
                {
                    // Pixels per unit of result. min maps to the bottom margin (offsetY − marginV)
                    // and max to the top (offsetY − paramSpaceHeight − marginV). Values outside
                    // the range are clamped to those edges. Example: min 4, max 10 and height 100
                    // give 16.67 px per unit, so a result of 7 in the band ending at 120 sits at
                    // 120 − 50 − 10 = 60.
                    double paramScale = paramSpaceHeight / range;
                    for (int i = 0; i < itemNum; i++)
                    {
                        if (itemResult[i].Isvalid)    //若为异常值,不再绘制
                        {
                            PointF expectedPoint = PointF.Empty;
                            expectedPoint.X = hspaceOnePoint / 2 + (i + startColumnIndex) * hspaceOnePoint;
                            expectedPoint.Y = (float)(offsetY - (itemResult[i].Result - min) * paramScale - marginV);
                            if (expectedPoint.Y < offsetY - paramSpaceHeight - marginV)
                            {
                                expectedPoint.Y = offsetY - paramSpaceHeight - marginV;
                            }
                            else if (expectedPoint.Y > offsetY - marginV)
                            {
                                expectedPoint.Y = offsetY - marginV;
                            }

                            expectedItem[indexCurItemParam].DrawPoint = expectedPoint;
                            expectedItem[indexCurItemParam].Isvalid = itemResult[i].Isvalid;
                            expectedItem[indexCurItemParam].IsalarmH = itemResult[i].IsalarmH;
                            expectedItem[indexCurItemParam].IsalarmL = itemResult[i].IsalarmL;
                            indexCurItemParam++;
                        }
                    }
                }

                // Keys come from a dictionary, so each is added once and Add cannot meet a
                // duplicate.
                drawData.Add(key, expectedItem);
            }//end of foreach(KeyValuePair<object, OneParamResult> c in testResults)
        }
        
        /// <summary>
        /// 获取某项目结果的有效值数目
        /// </summary>
        /// <param name="result"></param>
        /// <returns></returns>
        private static int GetValidTestResultCount(OneTestResult[] result)
        {
            // A null array gives 0. Otherwise counts entries whose Isvalid is set; ToPoint uses
            // this count to size each row's output array.
            int ret = 0;
            if (null == result)
            {
                return ret;
            }
            for (int i = 0; i < result.Length; i++)
            {
                if (result[i].Isvalid)
                {
                    ret++;
                }
            }
            return ret;
        }

        /// <summary>
        /// 将资控数据转换成绘制数据, 从原点(0, 0)开始
        /// </summary>
        /// <param name="resultIn">质控结果</param>
        /// <param name="offset">绘制区X轴顶部到控制线之间的 距离</param>
        /// <param name="fixedDataSpace">每个点之间的间隔</param>
        /// <param name="border2Limit">X轴顶部到上控制线的距离</param>
        /// <param name="limit2Target">控制线到目标线的距离</param>
        /// <param name="overLimitPixel">结果超限点应在最上下控制线的超出位置</param>
        /// <returns></returns>
        public static OneQCEndData[] ToPoint(QCResult resultIn, int offset, int fixedDataSpace,
            int border2Limit, int limit2Target, int overLimitPixel)
        {
            // Places each valid QC value on a chart. The upper control line is at offset +
            // border2Limit, the target line limit2Target pixels lower, and the lower control line
            // another limit2Target below that. Values outside the limits sit overLimitPixel beyond
            // the nearer line. X is (i + 1) × fixedDataSpace using the source index, so invalid
            // values leave gaps.
            if (null == resultIn)
            {
                return null;
            }
            
            // 先将float的String转换成double，主要为了防止范围编辑状态做判断的时候出问题
            QCResult result = ToApproximateQCResult(resultIn);
            if (null == result)    // approximate失败
            {
                return null;
            }

            // The name check runs on the original input, after approximation has succeeded, and
            // throws ArgumentException instead of returning null.
            if (string.IsNullOrEmpty(resultIn.ParamName))
            {
                throw new ArgumentException("ParamName property can not be null or empty", "resultIn");
            }
            

            TargetLimitNode limitTarget = result.QCLimitNode;
            // Limits and values are read from the rounded copy, so the comparisons below use the
            // displayed precision.
            OneqcValue[] qcvalue = result.GetqcValue();
            if (null == qcvalue || null == limitTarget)
            {
                return null;
            }
            double upLimit = limitTarget.UpLimit;       // 上控制线
            double lowLimit = limitTarget.LowLimit;     // 下控制线
            double target = limitTarget.Target;         // 靶值

            // The limits must be ordered low ≤ target ≤ up; otherwise the method returns null.
            if (lowLimit > upLimit || target > upLimit || lowLimit > target)
            {
                return null;
            }

            // No valid value means nothing to draw, so the method returns null instead of an empty
            // array.
            int validTestNum = GetValidQcCount(qcvalue);
            if (validTestNum <= 0)
            {
                return null;
            }

            // The output holds exactly the valid values, filled in source order through
            // validIndex.
            OneQCEndData[] drawData = new OneQCEndData[validTestNum];
            int validIndex = 0;
            // If the two limits coincide, the ordering check forces the target to equal them too,
            // so every value that is neither above nor below is drawn on the target line.
            if (Math.Abs(upLimit - lowLimit) <= doublePrecision)   // 上控制线 == 下控制线
            {
                for (int i = 0; i < qcvalue.Length; i++)
                {
                    if (qcvalue[i].IsValid)
                    {
                        // 质控数据无审核有效性

                        if (qcvalue[i].IsValid)
                        {
                            // Above the upper line: drawn overLimitPixel higher than it, at y =
                            // offset + border2Limit − overLimitPixel.
                            if (qcvalue[i].QCValue > upLimit)  // 大于上控制线之上
                            {
                                drawData[validIndex].QCPoint = new PointF((i + 1) * fixedDataSpace,
                                    offset + border2Limit - overLimitPixel);
                            }
                            else if (qcvalue[i].QCValue < lowLimit) // 小于下控制线之下
                            {
                                // Below the lower line: drawn overLimitPixel under it, the lower
                                // line itself sitting at offset + border2Limit + 2 × limit2Target.
                                drawData[validIndex].QCPoint = new PointF((i + 1) * fixedDataSpace,
                                    offset + border2Limit + (limit2Target + limit2Target) + overLimitPixel);
                            }
                            else    // 等于上或下控制线
                            {
                                drawData[validIndex].QCPoint = new PointF((i + 1) * fixedDataSpace,
                                    offset + border2Limit + limit2Target);
                            }
                        }
                        else
                        {// 显示在上控制线上面
                            drawData[validIndex].QCPoint = new PointF((i + 1) * fixedDataSpace,
                                    offset + border2Limit - overLimitPixel);
                        }
                        drawData[validIndex].Incontrol = qcvalue[i].IsInControl;
                        validIndex++;
                    }//if (qcvalue[i].IsValid)
                }//for (int i = 0; i < qcvalue.Length; i++)
            }
            else     // 上控制线 != 下控制线  
            {
                // Pixels per unit are computed separately above and below the target, so each half
                // of the span fills limit2Target pixels even when the limits are asymmetric. A
                // half narrower than doublePrecision gets 0, which puts its values on the target
                // line. Example: up 12, target 10, low 8, limit2Target 40, offset 0 and
                // border2Limit 20 give 20 px per unit, so 11 lands at 60 − 20 = 40 and 9 at 60 +
                // 20 = 80.
                double limit2TargetPixelUnit =  // 上控制限每点宽度(像素)
                    ((upLimit - target) <= doublePrecision) ? 0 : (limit2Target / (upLimit - target));
                double target2LimitPixelUnit =  // 下控制限每点宽度(像素)
                    ((target - lowLimit) <= doublePrecision) ? 0 : (limit2Target / (target - lowLimit));
                for (int i = 0; i < qcvalue.Length; i++)
                {
                    if (qcvalue[i].IsValid)
                    {
                        #region 有效区域

                        // 质控数据无审核有效性

                        // 审核状态
                        drawData[validIndex].Incontrol = qcvalue[i].IsInControl;

                        // 画质控点


                        if (qcvalue[i].IsValid)
                        {
                            // The tests run in order: above up, below low, above target, otherwise
                            // at or below target. A value exactly at the target therefore uses the
                            // lower-half scale and lands on the target line.
                            if (qcvalue[i].QCValue > upLimit)  // 大于上控制线之上
                            {
                                drawData[validIndex].QCPoint = new PointF((i + 1) * fixedDataSpace,
                                    offset + border2Limit - overLimitPixel);
                            }
                            else if (qcvalue[i].QCValue < lowLimit) // 小于下控制线之下
                            {
                                drawData[validIndex].QCPoint = new PointF((i + 1) * fixedDataSpace,
                                    offset + border2Limit + (limit2Target + limit2Target) + overLimitPixel);
                            }
                            else if (qcvalue[i].QCValue > target)   // 大于靶值，小于上控制线
                            {
                                drawData[validIndex].QCPoint = new PointF((i + 1) * fixedDataSpace,
                                    (float)(offset + border2Limit + limit2Target - (qcvalue[i].QCValue - target) * limit2TargetPixelUnit));
                            }
                            else    // 小于等于靶值, 大于下控制线
                            {
                                drawData[validIndex].QCPoint = new PointF((i + 1) * fixedDataSpace,
                                    (float)(offset + border2Limit + limit2Target - (qcvalue[i].QCValue - target) * target2LimitPixelUnit));
                            }
                        }
                        else
                        {
                            drawData[validIndex].QCPoint = new PointF((i + 1) * fixedDataSpace,
                                    offset + border2Limit - overLimitPixel);
                        }
                        validIndex++;
                        #endregion 有效区域
                    }//if (qcvalue[i].IsValid)
                }//for (int i = 0; i < qcvalue.Length; i++)
            }

            return drawData;
        }
        #endregion

        #region SQC、Group漂移计算

        /// <summary>
        /// 返回一组从SQCResult中查出的质控信息的新批号线的位置
        /// </summary>
        /// <param name="result">质控结果信息</param>
        /// <param name="hspace">间距</param>
        /// <param name="type">画图类型: 按点位/按日期</param>
        /// <returns></returns>
        public static List<int> GetSqcNewBottleLines(SqcResult result, int hspace, SingleQCPoint type)
        {
            // Returns x positions for vertical markers before each QC entry flagged NewBottle.
            // Each position is 3 pixels past the entry's column, and how columns are numbered
            // depends on the layout type. A null result or an empty array returns null.
            if (null == result)
            {
                return null;
            }
            OneSqcResult[] srcArr = result.GetSqcResult();
            if (null == srcArr || srcArr.Length <= 0)
            {
                return null;
            }

            int srcNum = srcArr.Length;
            List<int> ret = new List<int>();
            #region 去掉日期中的时分秒
            DateTime onlyDate = DateTime.Now;
            // Collects the distinct calendar days in ascending order through the sorted
            // dictionary, so srcDateArr[0] is the earliest day.
            SortedDictionary<DateTime, DateTime> dateDict = new SortedDictionary<DateTime, DateTime>();
            dateDict.Clear();
            for (int i = 0; i < srcNum; i++)
            {
                onlyDate = srcArr[i].SqcDate.Date;
                if (!dateDict.ContainsKey(onlyDate))
                {
                    dateDict.Add(onlyDate, onlyDate);
                }
            }
            List<DateTime> dateCol = new List<DateTime>();
            dateCol.Clear();
            foreach (KeyValuePair<DateTime, DateTime> item in dateDict)
            {
                dateCol.Add(item.Key);
            }

            DateTime[] srcDateArr = dateCol.ToArray();
            if (null == srcDateArr || srcDateArr.Length <= 0)
            {
                return null;
            }

            #endregion

            #region 按点位显示
            int respIndex = -1;
            int srcDateNum = srcDateArr.Length;
            int halfHspace = 3;     // 新批号线和点位左边线的间距
            // ByqcDate numbers columns by days counted from the 1st of the earliest day's month.
            DateTime firstMonthDate = new DateTime(srcDateArr[0].Year, srcDateArr[0].Month, 1);    // 第一个日期所在月的1号
            switch (type)
            {
                // All: one column per source entry, valid or not, so entry i gives (i + 1) ×
                // hspace + 3.
                case SingleQCPoint.All:
                    #region 按点位显示qc数据
                    for (int i = 0; i < srcNum; i++)
                    {
                        if (srcArr[i].NewBottle)
                        {
                            ret.Add((i + 1) * hspace + halfHspace);
                        }
                    }
                    #endregion
                    break;
                // ByqcDate: for a new bottle on the 5th, in the same month as the earliest day,
                // respIndex is 5 and the line sits at 5 × hspace + 3. Days in later months keep
                // counting past the month's end. Several new-bottle entries on one day add the
                // same position more than once.
                case SingleQCPoint.ByqcDate:
                    #region 按日期显示qc数据
                    for (int i = 0; i < srcDateNum; i++)
                    {
                        for (int j = 0; j < srcNum; j++)
                        {
                            if (srcArr[j].SqcDate.Date == srcDateArr[i] && srcArr[j].NewBottle == true)
                            {
                                respIndex = srcDateArr[i].Date.Subtract(firstMonthDate).Days + 1;
                                ret.Add(respIndex * hspace + halfHspace);
                            }
                        }
                    }
                    #endregion
                    break;
                // OnePointPerDay: the column is the day's rank among the distinct days, so a new
                // bottle on the third distinct day gives 3 × hspace + 3.
                case SingleQCPoint.OnePointPerDay:
                    #region 每天一个点
                    for (int i = 0; i < srcDateNum; i++)
                    {
                        for (int j = 0; j < srcNum; j++)
                        {
                            if (srcArr[j].SqcDate.Date == srcDateArr[i] && srcArr[j].NewBottle == true)
                            {
                                ret.Add((i + 1) * hspace + halfHspace);
                            }
                        }//for (int j = 0; j < srcNum; j++)
                    }//for (int i = 0; i < srcDateNum; i++)
                    #endregion
                    break;
            }
            #endregion
            return ret;
        }

        /// <summary>
        /// Earliest SqcDate across the group results, including its time of day. Returns
        /// DateTime.MinValue when there is nothing to scan.
        /// </summary>
        public static DateTime GetGroupResultFirstDate(GroupResult result)
        {
            if (null == result)
            {
                return DateTime.MinValue;
            }
            OneGroupResult[] resultArr = result.GetGroupResult();
            if (null == resultArr || resultArr.Length <= 0)
            {
                return DateTime.MinValue;
            }

            var tmpCol = resultArr.Select(r => r.SqcDate);
            return tmpCol.Min();
        }

        /// <summary>
        /// Earliest calendar day in the SQC results, or DateTime.MinValue when the input is null or
        /// no entry is valid. With filterInvalidPoint the day must come from a valid entry. Without
        /// it, the days of invalid entries count too, but only once at least one valid entry
        /// exists.
        /// </summary>
        public static DateTime GetSQCResultFirstDate(SqcResult result, bool filterInvalidPoint = false)
        {
            if (null == result)
            {
                return DateTime.MinValue;
            }
            OneSqcResult[] oneSqcResult = result.GetSqcResult();
            if (null == oneSqcResult)
            {
                return DateTime.MinValue;
            }
            int oneSqcResultLen = oneSqcResult.Length;

            // 是否存在有效的质控点
            bool existValidPoint = false;
            // This check runs whichever filter is chosen, so a set of only invalid entries always
            // yields MinValue.
            for (int i = 0; i < oneSqcResultLen; i++)
            {
                if (oneSqcResult[i].Isvalid)
                {
                    existValidPoint = true;
                    break;
                }
            }
            if (!existValidPoint)
            {
                return DateTime.MinValue;
            }

            // 获取质控数据的日期跨度
            DateTime tmpOnlyDate;
            SortedDictionary<DateTime, DateTime> dateDict = new SortedDictionary<DateTime, DateTime>(); //key-value为Clone关系

            for (int i = 0; i < oneSqcResultLen; i++)
            {
                tmpOnlyDate = oneSqcResult[i].SqcDate.Date;
                if (!dateDict.ContainsKey(tmpOnlyDate))
                {
                    if (filterInvalidPoint)
                    {
                        if (oneSqcResult[i].Isvalid)
                        {
                           dateDict.Add(tmpOnlyDate, tmpOnlyDate);
                        }
                    }
                    else
                    {
                        dateDict.Add(tmpOnlyDate, tmpOnlyDate);
                    }
                }
            }
            List<DateTime> dateCol = new List<DateTime>();
            foreach (KeyValuePair<DateTime, DateTime> item in dateDict)
            {
                dateCol.Add(item.Key);
            }

            DateTime[] oneSqcDateArr = dateCol.ToArray();
            if (null == oneSqcDateArr || oneSqcDateArr.Length <= 0)
            {
                return DateTime.MinValue;
            }
            return oneSqcDateArr[0].Date;
        }

        /// <summary>
        /// Latest calendar day that has a valid entry, taken as the last key of a sorted set of
        /// days. When the input is null, empty or has no valid entry, returns the
        /// DateTimeHelper.Now value instead.
        /// </summary>
        public static DateTime GetSQCResultLastDate(SqcResult result)
        {
            DateTime ret = DateTimeHelper.Now;
            if (null == result)
            {
                return ret;
            }
            OneSqcResult[] oneSqcResult = result.GetSqcResult();
            if (null == oneSqcResult || oneSqcResult.Length <= 0)
            {
                return ret;
            }
            SortedDictionary<DateTime, DateTime> dateDict = new SortedDictionary<DateTime, DateTime>();
            int oneSqcResultLen = oneSqcResult.Length;
            DateTime tmpOnlyDate = DateTimeHelper.Now;
            for (int i = 0; i < oneSqcResultLen; i++)
            {
                tmpOnlyDate = oneSqcResult[i].SqcDate.Date;
                if (oneSqcResult[i].Isvalid && !dateDict.ContainsKey(tmpOnlyDate))
                {
                    dateDict.Add(tmpOnlyDate, tmpOnlyDate);
                }
            }
            if (dateDict.Count <= 0)
            {
                return ret;
            }
            List<DateTime> dateCol = new List<DateTime>();
            foreach (KeyValuePair<DateTime, DateTime> item in dateDict)
            {
                dateCol.Add(item.Key);
            }

            ret = dateCol[dateCol.Count - 1];

            return ret;
        }

        /// <summary>
        /// Sequence layout for one lot starting at column 0: each valid point gets its own column
        /// at its source index.
        /// </summary>
        public static SqcDrawPoints[] ToSqcPointAll(SqcResult result, int hspace, int vspace)
        {
            return ToSqcPointSequence(result, hspace, vspace, 0);
        }

        /// <summary>
        /// Converts group results to points. x reflects the time elapsed since the first entry's
        /// calendar day, and y places the SDI on a mean ± SD scale built from the group's Mean and
        /// SD. Flag classifies each point, and OrgIndex keeps its source position. A null result or
        /// an empty array returns null.
        /// </summary>
        public static GroupDrawPoint[] ToGroupPointAll(GroupResult result, int hspace, int vspace)
        {
            if (null == result)
            {
                return null;
            }
            OneGroupResult[] resultArr = result.GetGroupResult();
            if (null == resultArr || resultArr.Length <= 0)
            {
                return null;
            }

            PointF pos = PointF.Empty;
            PointFlag flag = PointFlag.Normal;

            var srcNum = resultArr.Length;
            // The reference day comes from the first array entry, truncated to midnight, so later
            // entries on that day get fractional x offsets.
            DateTime firstDate = resultArr[0].SqcDate.Date;

            // 填充绘图数据
            GroupDrawPoint[] drawData = new GroupDrawPoint[srcNum];
            for (int i = 0; i < srcNum; i++)
            {
                OneGroupResult tmp = resultArr[i];
                // 准备绘图数据
                pos.X = GetGroupPointX(firstDate, hspace, tmp.SqcDate);
                // pos is reused across iterations, but each GroupDrawPoint takes its own copy of
                // the current x and y when it is created.
                pos.Y = GetGroupPointY(result.Mean, result.SD, vspace, tmp.Sdi, out flag);

                GroupDrawPoint curItemInfo = new GroupDrawPoint() { CoordValue = pos, Flag = flag, OrgIndex = i, 
                    OrgSqcDate = tmp.SqcDate, OrgSqcValue = tmp.Sdi };
                drawData[i] = curItemInfo;
            }
            return drawData;
        }

        /// <summary>
        /// Same y scale as ToGroupPointAll, but for precision results: x is the 1-based entry index
        /// times hspace, y comes from PI, and OrgSqcDate carries the ExpiryDate.
        /// </summary>
        public static GroupDrawPoint[] ToGroupPrecisePointAll(GroupPreciseResult result, int hspace, int vspace)
        {
            if (null == result)
            {
                return null;
            }
            OnePreciseResult[] resultArr = result.GetGroupResult();
            if (null == resultArr || resultArr.Length <= 0)
            {
                return null;
            }

            PointF pos = PointF.Empty;
            PointFlag flag = PointFlag.Normal;

            int srcNum = resultArr.Length;

            // 填充绘图数据
            GroupDrawPoint[] drawData = new GroupDrawPoint[srcNum];
            for (int i = 0; i < srcNum; i++)
            {
                OnePreciseResult tmp = resultArr[i];
                // 准备绘图数据
                pos.X = (i + 1f) * hspace;
                pos.Y = GetGroupPointY(result.Mean, result.SD, vspace, tmp.PI, out flag);

                GroupDrawPoint curItemInfo = new GroupDrawPoint() { CoordValue = pos, Flag = flag, OrgIndex = i,
                    OrgSqcDate = tmp.ExpiryDate, OrgSqcValue = tmp.PI };
                drawData[i] = curItemInfo;
            }
            return drawData;
        }

        #region Group Method
        /// <summary>
        /// Classifies a value against the SD limits and maps it to a y coordinate where the mean
        /// sits at 4 × vspace and each SD is one vspace. Values at or beyond ±4SD are pinned to 0
        /// or 8 × vspace. All comparisons go through FloatCompare with a precision of 0.01.
        /// </summary>
        private static float GetGroupPointY(double mean, double sd, int vspace, double val, out PointFlag flag)
        {
            double precision = 0.01;
            double meanPlus2Sd = mean + 2 * sd;
            double meanPlus3Sd = mean + 3 * sd;
            double meanSub2Sd = mean - 2 * sd;
            double meanSub3Sd = mean - 3 * sd;
            int pixelHeightMean = vspace * 4;

            #region 异常标准判断
            // Normal lies within mean ± 2SD inclusive, Abnormal beyond ± 3SD, and Warning in
            // between. Example: mean 10 and SD 2 make 6..14 Normal, 16.5 Abnormal and 15 Warning.
            if (FloatCompare.Compare(val, meanSub2Sd, precision) >= 0 &&
                FloatCompare.Compare(val, meanPlus2Sd, precision) <= 0)
            {
                flag = PointFlag.Normal;
            }
            else if (FloatCompare.Compare(val, meanPlus3Sd, precision) > 0 ||
                FloatCompare.Compare(val, meanSub3Sd, precision) < 0)
            {
                flag = PointFlag.Abnormal;
            }
            else
            {
                flag = PointFlag.Warning;
            }
            #endregion

            #region 计算坐标
            // The flag and the coordinate are computed separately, so a point beyond 3SD is
            // flagged Abnormal but is drawn at its true distance until it reaches 4SD.
            if (FloatCompare.Compare(val, mean + 4 * sd, precision) >= 0)
            {
                return 0f;
            }
            else if (FloatCompare.Compare(val, mean - 4 * sd, precision) <= 0)
            {
                return vspace * 8f;
            }
            else
            {
                // Example: mean 10, SD 2, vspace 20 and value 13 is 1.5 SD above the mean, so y =
                // 80 − 30 = 50. A value below the mean moves down by the same rule.
                if (FloatCompare.Compare(val, mean, precision) > 0)
                {
                    return pixelHeightMean * 1f - (float)(Math.Abs(val - mean) / sd) * vspace;
                }
                else if (FloatCompare.Compare(val, mean, precision) < 0)
                {
                    return pixelHeightMean * (1F) + (float)(Math.Abs(val - mean) / sd) * vspace;
                }
                else
                {
                    return pixelHeightMean * (1F);
                }
            }
            #endregion
        }

        /// <summary>
        /// Converts the time elapsed since firstDate to x in units of hspace, one unit per day plus
        /// a 1-unit offset, ignoring seconds. Example: first day 2 March and entry 3 March 12:00
        /// give 1 day 12 h = 2160 minutes = 1.5 days, so x = 2.5 × hspace.
        /// </summary>
        private static float GetGroupPointX(DateTime firstDate, int hspace, DateTime curDate)
        {
            TimeSpan ts = curDate - firstDate;
            int minInFirstDate = ts.Days * 24 * 60 + ts.Hours * 60 + ts.Minutes;
            return (((float)minInFirstDate / (24 * 60)) + 1) * hspace;
        }

        #endregion

        /// <summary>
        /// Groups valid SQC points by calendar day, one SqcDrawPoints per day that has a valid
        /// point, with all of that day's points sharing one x column. Columns follow the order in
        /// which days first appear in the source. A day with only invalid points still takes a
        /// column but produces no entry. y follows the banded SD scale: mean line at 4 × vspace,
        /// each SD band one vspace, values above +3SD at 0 and below −3SD at 8 × vspace.
        /// </summary>
        public static SqcDrawPoints[] ToSqcPointOnePerDay(SqcResult result, int hspace, int vspace)
        {
            if (null == result)
            {
                return null;
            }

            OneSqcResult[] srcOneSqcResult = result.GetSqcResult();
            if (null == srcOneSqcResult)
            {
                return null;
            }

            // The output length is the number of distinct days having at least one valid point,
            // which matches the number of entries written below.
            int tmpNum = GetValidSqcCountOnePerDay(result);
            if (tmpNum <= 0)
            {
                return null;
            }

            int oneSqcResultLen = srcOneSqcResult.Length;
            SqcDrawPoints[] drawData = new SqcDrawPoints[tmpNum];     // 绘图数据(只有Sqc类型有)
            int drawDataIndex = 0;

            double precision = doublePrecision;     // 允许计算误差
            #region 计算柏拉图坐标点时需要的轴数据
            double acturalMax = result.DisplayRangeHigh;      // 轴最大值
            double targetLineVal = result.Mean;       // 目标值
            double sdVal = result.SD;                 // 标准差值
            double meanPlus1Sd = targetLineVal + sdVal;             // 目标值+1SD
            double meanSub1Sd = targetLineVal - sdVal;              // 目标值-1SD
            double meanPlus2Sd = targetLineVal + 2 * sdVal;         // 目标值+2SD
            double meanSub2Sd = targetLineVal - 2 * sdVal;          // 目标值-2SD
            double meanPlus3Sd = targetLineVal + 3 * sdVal;         // 目标值+3SD
            double meanSub3Sd = targetLineVal - 3 * sdVal;          // 目标值-3SD

            // The SD lines are clamped into 0..DisplayRangeHigh, so a band that runs below zero or
            // past the display maximum shrinks. A band left narrower than precision has no usable
            // scale, and its values are placed at the band's midpoint.
            meanPlus1Sd = (meanPlus1Sd < 0) ? 0 : meanPlus1Sd;
            meanPlus1Sd = (meanPlus1Sd >= acturalMax) ? acturalMax : meanPlus1Sd;
            meanSub1Sd = (meanSub1Sd < 0) ? 0 : meanSub1Sd;
            meanSub1Sd = (meanSub1Sd >= acturalMax) ? acturalMax : meanSub1Sd;
            meanPlus2Sd = (meanPlus2Sd < 0) ? 0 : meanPlus2Sd;
            meanPlus2Sd = (meanPlus2Sd >= acturalMax) ? acturalMax : meanPlus2Sd;
            meanSub2Sd = (meanSub2Sd < 0) ? 0 : meanSub2Sd;
            meanSub2Sd = (meanSub2Sd >= acturalMax) ? acturalMax : meanSub2Sd;
            meanPlus3Sd = (meanPlus3Sd < 0) ? 0 : meanPlus3Sd;
            meanPlus3Sd = (meanPlus3Sd >= acturalMax) ? acturalMax : meanPlus3Sd;
            meanSub3Sd = (meanSub3Sd < 0) ? 0 : meanSub3Sd;
            meanSub3Sd = (meanSub3Sd >= acturalMax) ? acturalMax : meanSub3Sd;

            // 坐标轴划分
            double pixSpaceHeightBalance3_2sd = meanPlus3Sd - meanPlus2Sd;     // +3SD与+2SD之间的数值跨度
            double pixSpaceHeightBalance2_1sd = meanPlus2Sd - meanPlus1Sd;     // +2SD与+1SD之间的数值跨度
            double pixSpaceHeightBalance1_0sd = meanPlus1Sd - targetLineVal;       // +1SD与均值之间的数值跨度
            double pixSpaceHeightBalanceSub1_0sd = targetLineVal - meanSub1Sd;     // 均值与-1SD之间的数值跨度
            double pixSpaceHeightBalanceSub2_1sd = meanSub1Sd - meanSub2Sd;       // -1SD与-2SD之间的数值跨度
            double pixSpaceHeightBalanceSub3_2sd = meanSub2Sd - meanSub3Sd;       // -2SD与-3SD之间的数值跨度

            # endregion 计算柏拉图坐标点时需要的轴数据

            // Line positions in pixels from the top: +3SD at vspace, mean at 4 × vspace, −3SD at 7
            // × vspace, and 8 × vspace for anything below −3SD.
            int pixelHeightPlus3Sd = vspace * 1;       // +3SD线的纵坐标
            int pixelHeightPlus2Sd = vspace * 2;       // +2SD线的纵坐标
            int pixelHeightPlus1Sd = vspace * 3;       // +1SD线的纵坐标
            int pixelHeightMean = vspace * 4;          // 均值线的纵坐标
            int pixelHeightSub1Sd = vspace * 5;        // -1SD线的纵坐标
            int pixelHeightSub2Sd = vspace * 6;        // -2SD线的纵坐标
            int pixelHeightSub3Sd = vspace * 7;        // -3SD线的纵坐标
            int pixelHeightBalanceBelowSub3sd = vspace * 8;  // -3SD以下的纵坐标
            #region 计算结果数组

            // 计算每个点在该日期所在的表格的横坐标
            List<DateTime> dateCol = new List<DateTime>();
            dateCol.Clear();
            DateTime tmpOnlyDate;
            // 去除日期中的时分秒
            for (int i = 0; i < oneSqcResultLen; i++)
            {
                tmpOnlyDate = srcOneSqcResult[i].SqcDate.Date;
                // dateCol keeps first-appearance order, not sorted order, so source entries that
                // are out of date order give out-of-order columns.
                if (!dateCol.Contains(tmpOnlyDate))
                {
                    dateCol.Add(tmpOnlyDate);
                }
            }

            // 有效点集合
            DateTime[] uniqueSqcDate = dateCol.ToArray();
            if (null == uniqueSqcDate || uniqueSqcDate.Length <= 0)
            {
                return null;
            }

            int dateCount = uniqueSqcDate.Length;      // 有几个不重复的Qc数据的日期
            int validCount = 0;            // 该日期有多少有效的质控点
            double yVal = 0;                // 结果值

            for (int dateIndex = 0; dateIndex < dateCount; dateIndex++)    // 获取每个日期查找坐标
            {
                // GetValidSqcCountOneDay rescans the whole source array for each day, and the
                // inner loop scans it again to fill that day's array.
                validCount = GetValidSqcCountOneDay(result, uniqueSqcDate[dateIndex]);
                if (validCount > 0)
                {
                    OneSqcDrawPoint[] drawPointsPerDay = new OneSqcDrawPoint[validCount];    // 每天都生成一组质控点
                    int validIndex = 0;     // 某天所有合法的点的索引
                    for (int validDateIndex = 0; validDateIndex < oneSqcResultLen; validDateIndex++)
                    {
                        // A day's points keep their source order within the day's array.
                        if ((srcOneSqcResult[validDateIndex].SqcDate.Date == uniqueSqcDate[dateIndex]) && srcOneSqcResult[validDateIndex].Isvalid)
                        {
                            PointF tmpPt = PointF.Empty;
                            yVal = srcOneSqcResult[validDateIndex].SqcValue;
                            drawPointsPerDay[validIndex].PointStatus = srcOneSqcResult[validDateIndex].PointStatus;
                            drawPointsPerDay[validIndex].OrgSqcValue = srcOneSqcResult[validDateIndex].SqcValue;
                            drawPointsPerDay[validIndex].OrgSqcDate = srcOneSqcResult[validDateIndex].SqcDate;
                            // OrgIndex is the position in the source array, counting invalid
                            // entries.
                            drawPointsPerDay[validIndex].OrgIndex = validDateIndex;
                            drawPointsPerDay[validIndex].SqcOperator = srcOneSqcResult[validDateIndex].SqcOperator;
                            // TableColumnIndex records the day's column; ToMonthlyPointOnePerDay
                            // reads it later to place a second lot after this one.
                            drawPointsPerDay[validIndex].TableColumnIndex = dateIndex;
                            drawPointsPerDay[validIndex].IsCurrent = srcOneSqcResult[validDateIndex].IsCurrent;
                            // 根据结果颜色画点
                            tmpPt.X = ((dateIndex + 1) * hspace);
                            // 横坐标的取纵坐标值开始

                            // 平均值 = 目标值
                            if (Math.Abs(yVal - targetLineVal) <= precision)
                            {
                                // A value within precision of the mean goes straight to the mean
                                // line, before any band test.
                                tmpPt.Y = pixelHeightMean;
                            }
                            // 大于+3SD
                            else if (yVal > meanPlus3Sd)
                            {
                                // Anything above the clamped +3SD line is pinned to the top edge;
                                // anything below −3SD goes one band under the −3SD line.
                                tmpPt.Y = 0F;
                            }
                            // 小于-3SD
                            else if (yVal < meanSub3Sd)
                            {
                                tmpPt.Y = pixelHeightBalanceBelowSub3sd;
                            }
                            else
                            {
                                // 小于等于+3SD, 大于+2SD
                                if (yVal <= meanPlus3Sd && yVal > meanPlus2Sd)
                                {
                                    if (pixSpaceHeightBalance3_2sd <= precision)      //存在浮点数做分母
                                    {
                                        // The midpoint uses integer division, so with vspace 15
                                        // the value (15 + 30) / 2 is 22, not 22.5.
                                        tmpPt.Y = (pixelHeightPlus3Sd + pixelHeightPlus2Sd) / 2;
                                    }
                                    else
                                    {
                                        // Linear interpolation inside the band: a value on +2SD
                                        // lands on the +2SD line and one on +3SD on the +3SD line.
                                        tmpPt.Y = (float)((pixelHeightPlus2Sd - (yVal - meanPlus2Sd) * vspace / pixSpaceHeightBalance3_2sd));
                                    }
                                }
                                // 大于等于-3SD, 小于-2SD
                                else if (yVal >= meanSub3Sd && yVal < meanSub2Sd)
                                {
                                    if (pixSpaceHeightBalanceSub3_2sd <= precision)
                                    {
                                        tmpPt.Y = (pixelHeightSub3Sd + pixelHeightSub2Sd) / 2;
                                    }
                                    else
                                    {
                                        tmpPt.Y = (float)((pixelHeightSub2Sd + (meanSub2Sd - yVal) * vspace / pixSpaceHeightBalanceSub3_2sd));
                                    }
                                }
                                // 小于等于+2SD, 大于+1SD
                                else if (yVal <= meanPlus2Sd && yVal > meanPlus1Sd)
                                {
                                    if (pixSpaceHeightBalance2_1sd <= precision)
                                    {
                                        tmpPt.Y = (pixelHeightPlus2Sd + pixelHeightPlus1Sd) / 2;
                                    }
                                    else
                                    {
                                        // Example: mean 100, SD 10 and vspace 20 give lines at 60
                                        // for +1SD and 40 for +2SD. A value of 115 falls in this
                                        // band and maps to 60 − 5 × 20 / 10 = 50.
                                        tmpPt.Y = (float)((pixelHeightPlus1Sd - (yVal - meanPlus1Sd) * vspace / pixSpaceHeightBalance2_1sd));
                                    }
                                }
                                // 大于等于-2SD, 小于-1SD
                                else if (yVal >= meanSub2Sd && yVal < meanSub1Sd)
                                {
                                    if (pixSpaceHeightBalanceSub2_1sd <= precision)
                                    {
                                        tmpPt.Y = (pixelHeightSub2Sd + pixelHeightSub1Sd) / 2;
                                    }
                                    else
                                    {
                                        tmpPt.Y = (float)((pixelHeightSub1Sd + (meanSub1Sd - yVal) * vspace / pixSpaceHeightBalanceSub2_1sd));
                                    }
                                }
                                // 小于等于+1SD, 大于平均值
                                else if (yVal <= meanPlus1Sd && yVal > targetLineVal)
                                {
                                    if (pixSpaceHeightBalance1_0sd <= precision)
                                    {
                                        tmpPt.Y = (pixelHeightPlus1Sd + pixelHeightMean) / 2;
                                    }
                                    else
                                    {
                                        tmpPt.Y = (float)((pixelHeightMean - (yVal - targetLineVal) * vspace / pixSpaceHeightBalance1_0sd));
                                    }
                                }
                                // 大于等于-1SD, 小于平均值
                                else if (yVal >= meanSub1Sd && yVal < targetLineVal)
                                {
                                    if (pixSpaceHeightBalanceSub1_0sd <= precision)
                                    {
                                        tmpPt.Y = (pixelHeightSub1Sd + pixelHeightMean) / 2;
                                    }
                                    else
                                    {
                                        tmpPt.Y = (float)((pixelHeightMean + (targetLineVal - yVal) * vspace / pixSpaceHeightBalanceSub1_0sd));
                                    }
                                }
                                else
                                {
                                    // Reached only by values that fit no band after clamping; they
                                    // are drawn on the mean line.
                                    tmpPt.Y = pixelHeightMean;
                                }
                            }
                            drawPointsPerDay[validIndex].CoordValue = tmpPt;     // 插入坐标值
                            validIndex++;
                        }//if((srcOneSqcResult[j].SqcDate==uniqueSqcDate[i])&&srcOneSqcResult[j].Isvalid)
                    }//for(int j = 0; j < OneSqcResultLen; j++)
                    // Each SqcDrawPoints is keyed by its day at midnight.
                    drawData[drawDataIndex++] = new SqcDrawPoints(uniqueSqcDate[dateIndex], drawPointsPerDay);
                }//if(tmpIndex > 0)
            }//for(int i = 0; i < dateCount; i++)
            #endregion
            return drawData;
        }

        /// <summary>
        /// Lays points out one column per calendar day, counted from the 1st of the month of the
        /// earliest day. When there is no valid data, the current month is used.
        /// </summary>
        public static SqcDrawPoints[] ToSqcPointByDate(SqcResult result, int hspace, int vspace)
        {
            DateTime firstDate = GetSQCResultFirstDate(result);
            if (DateTime.MinValue == firstDate)
            {
                firstDate = DateTimeHelper.Now.Date;
            }
            firstDate = new DateTime(firstDate.Year, firstDate.Month, 1);
            return ToSqcPointByDateUtil(result, hspace, vspace, firstDate);
        }

        /// <summary>
        /// 计算质控预测值(平均值, CV和标准差值)
        /// </summary>
        /// <param name="srcDict">质控结果, 主项目名称Key, 质控结果集合Value</param>
        /// <param name="beginIndex">开始检索的索引位置</param>
        /// <param name="endIndex">结束索引位置</param>
        /// <param name="threshold">阈值(需要满足有效质控点的个数)</param>
        /// <param name="resultDict">计算结果, 主项目名称Key, PreValue项目值结果Value</param>
        public static void CalPreValue(Dictionary<string, QCResult> srcDict, int beginIndex, int endIndex, int threshold,
            Dictionary<string, PreValue> resultDict, bool isNeedInControl = true)
        {
            // resultDict is cleared on entry, and nothing is computed when it is null. PreMean and
            // PreSD first hold the running sum and sum of squares, then become the mean and the
            // sample SD, and CV is 100 × SD / mean. Example: qualifying values 9, 10 and 11 give
            // sum 30 and squares 302, so mean 10, variance (302 − 300) / 2 = 1, SD 1 and CV 10.
            if (null != resultDict)
            {
                resultDict.Clear();
            }
            else
            {
                return;
            }

            // Precondition
            int qcCount = GetQCCount(srcDict);
            OneqcValue[] tmpqcvalue = null;

            // 1. initialization
            PreValue tmp;
            // Only keys whose count of qualifying points in the index range reaches threshold get
            // an entry; later steps skip keys without one.
            foreach (KeyValuePair<string, QCResult> item in srcDict)
            {
                if (null != item.Value && GetIncontrolQCCount(item.Value.GetqcValue(), beginIndex, endIndex, isNeedInControl) >= threshold)
                {
                    tmp = new PreValue();
                    tmp.PreMean = tmp.PreSD = tmp.PreCV = 0;
                    resultDict.Add(item.Key, tmp);
                }
            }

            // 2. 求和
            for (int i = (beginIndex < 0) ? 0 : beginIndex; i <= endIndex && i < qcCount; i++)
            {
                // The index range is clipped below at 0 and above by the longest array. Arrays
                // shorter than the current index are skipped. With isNeedInControl false, any
                // valid point qualifies.
                foreach (KeyValuePair<string, QCResult> item in srcDict)
                {
                    if (null == item.Value)
                    {
                        continue;
                    }
                    OneqcValue[] tmpTemp = item.Value.GetqcValue();
                    tmpqcvalue = tmpTemp;
                    if (null == tmpTemp || i >= tmpqcvalue.Length)
                    {
                        continue;
                    }

                    // Points are added only for keys present in resultDict, so keys below
                    // threshold contribute nothing.
                    if ((isNeedInControl ? tmpqcvalue[i].IsInControl : true) && tmpqcvalue[i].IsValid && resultDict.ContainsKey(item.Key))
                    {
                        tmp = resultDict[item.Key];
                        tmp.PreMean += tmpqcvalue[i].QCValue;
                        tmp.PreSD += tmpqcvalue[i].QCValue * tmpqcvalue[i].QCValue;
                        resultDict[item.Key] = tmp;
                    }
                }
            }

            // 3. 求平均值 SD CV
            int validCount;
            double Var;   // 方差
            foreach (KeyValuePair<string, QCResult> item in srcDict)
            {
                if (resultDict.ContainsKey(item.Key))
                {
                    // The divisor is recomputed with the same range and filter as the sums, so
                    // count and sums match. A variance at or below doublePrecision, including
                    // small negative rounding results, becomes 0 before the square root.
                    validCount = GetIncontrolQCCount(item.Value.GetqcValue(), beginIndex, endIndex, isNeedInControl);
                    tmp = resultDict[item.Key];
                    tmp.PreMean = tmp.PreMean / validCount;
                    Var = (tmp.PreSD - validCount * tmp.PreMean * tmp.PreMean) / (validCount - 1);
                    Var = (Var <= doublePrecision) ? 0.0f : Var;
                    tmp.PreSD = (float)Math.Sqrt(Var);
                    tmp.PreCV = 100 * tmp.PreSD / tmp.PreMean;
                    resultDict[item.Key] = tmp;
                }
            }
        }

        /// <summary>
        /// Finds the earliest window that gives some key threshold in-control points. Among the
        /// qualifying keys, it takes the one whose threshold-th in-control point comes first and
        /// reports that key's first in-control position and its threshold-th position, both
        /// 1-based. On equal end positions, the earlier start wins. Both outputs stay −1 for null
        /// input, a negative threshold or no qualifying key.
        /// </summary>
        public static void GetInitPreValueLinesPos(Dictionary<string, QCResult> srcDict, int threshold, 
            ref int firstLinePos, ref int secondLinePos)
        {
            firstLinePos = -1;
            secondLinePos = -1;
            if (null == srcDict || threshold < 0)
            {
                return;
            }

            Dictionary<string, PreValueCalRecorder> recorder = new Dictionary<string, PreValueCalRecorder>();
            OneqcValue[] tmpqcvalue = null;
            int validCount;
            foreach (KeyValuePair<string, QCResult> item in srcDict)
            {
                tmpqcvalue = null;
                if (null != item.Value && null != (tmpqcvalue = item.Value.GetqcValue()))
                {
                    // Qualification counts points that are both valid and in control, over the
                    // whole array.
                    validCount = GetIncontrolQCCount(tmpqcvalue, 0, tmpqcvalue.Length - 1);
                    if (validCount >= threshold)
                    {
                        // The recorder starts with both positions at −1 and a count of 0.
                        recorder.Add(item.Key, new PreValueCalRecorder(-1, -1, 0));
                    }
                }
            }
            if (recorder.Count <= 0)
            {
                return;
            }

            PreValueCalRecorder tmp;
            OneqcValue[] tmpArr;
            for (int i = 0; i < srcDict.Count; i++)
            {
                KeyValuePair<string, QCResult> item = srcDict.ElementAt(i);
                if (recorder.ContainsKey(item.Key))
                {
                    tmp = recorder[item.Key];
                    tmpArr = item.Value.GetqcValue();
                    // This scan counts IsInControl alone and stops as soon as the count reaches
                    // threshold. FirstIndex is set by the first hit and LastIndex by every later
                    // hit. With threshold 3 and in-control indices 0, 2 and 3, the recorder holds
                    // First 1 and Last 4; with threshold 1, LastIndex stays −1.
                    for (int j = 0; j < tmpArr.Length; j++)
                    {
                        if (tmpArr[j].IsInControl)
                        {
                            tmp.ValidCount++;
                            if (tmp.ValidCount <= 1)
                            {
                                tmp.FirstIndex = j + 1;
                            }
                            else
                            {
                                tmp.LastIndex = j + 1;
                            }

                            if (tmp.ValidCount >= threshold)
                            {
                                break;
                            }
                        }
                    }
                    // The updated recorder is written back under its key after the scan.
                    recorder[item.Key] = tmp;
                }
            }

            // 计算最左的值
            int maxFirstIndex = int.MaxValue;
            int maxFirstLastIndex = int.MaxValue;
            // Example: key A with First 1 and Last 4 and key B with First 2 and Last 6 give
            // outputs 1 and 4.
            foreach (KeyValuePair<string, PreValueCalRecorder> item in recorder)
            {
                tmp = item.Value;
                if (tmp.LastIndex < maxFirstLastIndex)
                {
                    maxFirstIndex = tmp.FirstIndex;
                    maxFirstLastIndex = tmp.LastIndex;
                }
                else if (tmp.LastIndex == maxFirstLastIndex)
                {
                    if (tmp.FirstIndex < maxFirstIndex)
                    {
                        maxFirstIndex = tmp.FirstIndex;
                    }
                }
            }
            firstLinePos = maxFirstIndex;
            secondLinePos = maxFirstLastIndex;

            recorder.Clear();
            recorder = null;
        }

        /// <summary>
        /// 计算所有项目都有效且在控的质控点的个数
        /// </summary>
        /// <param name="srcDict"></param>
        /// <param name="beginIndex"></param>
        /// <param name="endIndex"></param>
        /// <returns></returns>
        public static int GetIncontrolQCCount(Dictionary<string, QCResult> srcDict, int beginIndex, int endIndex)
        {
            // Counts index positions at which every non-null array long enough to reach that index
            // has a valid, in-control point. Arrays that are null or too short do not block the
            // position. Example: A = [ok, ok, bad] and B = [ok, ok] over 0..2 give 2. Returns 0
            // when beginIndex exceeds endIndex or no array has entries.
            int ret = 0;
            int qcCount = GetQCCount(srcDict);

            if (beginIndex > endIndex || qcCount < 1)
            {
                return ret;
            }

            OneqcValue[] tmpqcvalue = null;
            for (int i = (beginIndex < 0) ? 0 : beginIndex; i <= endIndex && i < qcCount; i++)
            {
                bool incontrol = true;
                foreach (KeyValuePair<string, QCResult> item in srcDict)
                {
                    if (null == item.Value)
                    {
                        continue;
                    }
                    tmpqcvalue = item.Value.GetqcValue();
                    if (null == tmpqcvalue || i >= tmpqcvalue.Length)
                    {
                        continue;
                    }

                    if (!(tmpqcvalue[i].IsValid && tmpqcvalue[i].IsInControl))
                    {
                        incontrol = false;
                        break;
                    }
                }
                if (incontrol)
                {
                    ret++;
                }
            }
            return ret;
        }

        /// <summary>
        /// Combines two lots into one point sequence, lot 1 first. In by-date mode only lot 1 is
        /// converted and lot 2 is not used. In sequence mode lot 2's columns start right after lot
        /// 1's full source length, so lot 2's first entry sits one column past lot 1's last entry
        /// even when that entry was invalid. Returns null only when neither lot yields points.
        /// </summary>
        public static SqcDrawPoints[] ToMonthlyPointAll(SqcResult resultLot1, SqcResult resultLot2, int hspace, int vspace, 
            bool isQCPointRankByDate)
        {
            int lot1TableColIndexLast = 0;
            SqcDrawPoints[] ret = null;

            SqcDrawPoints[] lot1 = null;
            SqcDrawPoints[] lot2 = null;
            if (isQCPointRankByDate)
            {
                lot1 = ToSqcPointSequenceByDate(resultLot1, hspace, vspace);
            }
            else
            {
                lot1 = ToSqcPointSequence(resultLot1, hspace, vspace, lot1TableColIndexLast);
                if (null != resultLot1)
                {
                    OneSqcResult[] resultLot1Arr = resultLot1.GetSqcResult();
                    if (null != resultLot1Arr)
                    {
                        // The offset is the full source length, counting invalid entries, to match
                        // ToSqcPointSequence, which places columns by source index.
                        lot1TableColIndexLast = resultLot1Arr.Length;
                    }
                }
                lot2 = ToSqcPointSequence(resultLot2, hspace, vspace, lot1TableColIndexLast);
            }


            // Concatenation keeps lot 1's entries before lot 2's; the arrays are copied element by
            // element into a new array.
            if (null != lot1 && null != lot2)
            {
                int lot1Count = lot1.Length;
                int lot2Count = lot2.Length;
                ret = new SqcDrawPoints[lot1Count + lot2Count];
                for (int i = 0; i < lot1Count; i++)
                {
                    ret[i] = lot1[i];
                }
                for (int i = 0; i < lot2Count; i++)
                {
                    ret[lot1Count + i] = lot2[i];
                }
            }
            else if (null != lot1)
            {
                ret = lot1;
            }
            else if (null != lot2)
            {
                ret = lot2;
            }

            return ret;
        }

        /// <summary>
        /// Builds the one-point-per-day layout for up to two lots. In by-date mode only lot 1 is
        /// converted, with columns counted from its earliest valid day. Otherwise each lot is laid
        /// out per day from column 0, and lot 2 is then shifted right past lot 1 before both are
        /// concatenated.
        /// </summary>
        public static SqcDrawPoints[] ToMonthlyPointOnePerDay(SqcResult resultLot1, SqcResult resultLot2, 
            int hspace, int vspace, bool isQCPointRankByDate)
        {
            SqcDrawPoints[] lot1 = null;
            SqcDrawPoints[] lot2 = null;
            SqcDrawPoints[] ret = null;   // 要返回的绘图数据

            // Sqc的第一个质控点所在的日期
            DateTime firstDate;
            if (isQCPointRankByDate)
            {
                firstDate = GetSQCResultFirstDate(resultLot1, true);
                if (DateTime.MinValue == firstDate)
                {
                    firstDate = DateTimeHelper.Now.Date;
                }
                lot1 = ToSqcPointByDateUtil(resultLot1, hspace, vspace, firstDate);
            }
            else
            {
                lot1 = ToSqcPointOnePerDay(resultLot1, hspace, vspace);
                lot2 = ToSqcPointOnePerDay(resultLot2, hspace, vspace);
            }

            // −1 marks a missing lot, so the checks below treat it like an empty one.
            int lot1Count = (null == lot1) ? -1 : lot1.Length;
            int lot2Count = (null == lot2) ? -1 : lot2.Length;

            float lot1PxXLast = 0.0f;            // Lot1的最后一个点在横轴上的位置
            int lot1TableIndexLast = 0;         // Lot1的最后一个点之后的表格列索引

            if (lot1Count > 0)
            {
                SqcDrawPoints drawPointItem = null;
                OneSqcDrawPoint[] drawPointPerDay = null;
                // 寻找lot1中每天的点的中最右侧的局部的最后一个点
                for (int k = lot1Count - 1; k >= 0; k--)
                {
                    // Searches backward for the last day that has points, then takes its last
                    // point's x and the column after that point's column.
                    drawPointItem = lot1[k];
                    drawPointPerDay = drawPointItem.GetDrawPointArr();

                    if (null == drawPointPerDay || drawPointPerDay.Length <= 0)
                    {
                        continue;
                    }
                    PointF endPt = drawPointPerDay[drawPointPerDay.Length - 1].CoordValue;     // 取最后一个点
                    lot1PxXLast = endPt.X;
                    // A negative column is treated as −1, so the next column is 0.
                    lot1TableIndexLast = (drawPointPerDay[drawPointPerDay.Length - 1].TableColumnIndex < 0) ? 
                                        0 : (drawPointPerDay[drawPointPerDay.Length - 1].TableColumnIndex + 1);
                    break;
                }
            }

            if ((lot1Count > 0) && (lot2Count > 0))
            {
                SqcDrawPoints drawPointItem = null;
                OneSqcDrawPoint[] drawPointPerDay = null;
                // Lot2的点在横轴上都需要往右移动相应的Lot1最后一个点的横坐标值
                for (int k = 0; k < lot2Count; k++)
                {
                    drawPointItem = lot2[k];
                    drawPointPerDay = drawPointItem.GetDrawPointArr();

                    if (null == drawPointPerDay || drawPointPerDay.Length <= 0)
                    {
                        continue;
                    }

                    // 调整各个点的横坐标
                    for (int l = 0; l < drawPointPerDay.Length; l++)
                    {
                        // Example: lot 1's last point in column 4 has x = 5 × hspace, so lot 2's
                        // first day (column 0, x = hspace) moves to x = 6 × hspace and column 5,
                        // directly after lot 1.
                        drawPointPerDay[l].CoordValue = new PointF(drawPointPerDay[l].CoordValue.X + lot1PxXLast, drawPointPerDay[l].CoordValue.Y);
                        drawPointPerDay[l].TableColumnIndex = drawPointPerDay[l].TableColumnIndex + lot1TableIndexLast;
                    }
                }

                ret = new SqcDrawPoints[lot1Count + lot2Count];
                // 填充绘图数据
                int totalIndex = 0;
                for (totalIndex = 0; totalIndex < lot1Count; totalIndex++)
                {
                    ret[totalIndex] = lot1[totalIndex];
                }

                for (totalIndex = 0; totalIndex < lot2Count; totalIndex++)
                {
                    ret[lot1Count + totalIndex] = lot2[totalIndex];
                }
            }
            else if (lot1Count > 0)
            {
                ret = lot1;
            }
            else if (lot2Count > 0)
            {
                ret = lot2;
            }

            return ret;
        }

        /// <summary>
        /// 计算月Qc中两个批号之间分隔线的横坐标
        /// </summary>
        /// <param name="lot1Result"></param>
        /// <param name="lot2Result"></param>
        /// <param name="hspace"></param>
        /// <param name="type">质控点类型(当天的所有点 或 当天第一个点)</param>
        /// <returns></returns>
        public static int GetMonthlyQCLotsSplitLine(SqcResult lot1Result, SqcResult lot2Result, int hspace, MonthlyQCPoint type)
        {
            // Returns −1 when either lot is missing or empty. The line sits half a column past lot
            // 1's last column. For All, 10 entries with hspace 20 give 10 × 20 + 10 = 210. For the
            // per-day types the column count is lot 1's distinct days, valid or not. Other type
            // values leave −1.
            int ret = -1;
            if (null == lot1Result || null == lot2Result)
            {
                return ret;
            }
            OneSqcResult[] result1Arr = lot1Result.GetSqcResult();
            OneSqcResult[] result2Arr = lot2Result.GetSqcResult();
            if (null == result1Arr || null == result2Arr || result1Arr.Length <= 0 || result2Arr.Length <= 0)
            {
                return ret;
            }

            switch (type)
            {
                case MonthlyQCPoint.All:
                    ret = result1Arr.Length * hspace + hspace / 2;
                    break;
                case MonthlyQCPoint.OnePointPerDay:
                case MonthlyQCPoint.OnePointPerDaySingle:
                    int totalDateCount = GetSqcDatesCountOnePerDay(lot1Result);
                    if (totalDateCount > 0)
                    {
                        ret = totalDateCount * hspace + hspace / 2;
                    }
                    else
                    {
                        ret = 0;
                    }
                    break;
            }
            return ret;
        }
        #endregion

        #region 用于质控点计算的私有方法

        /// <summary>
        /// 计算有多少有效的质控点
        /// </summary>
        /// <param name="qcvalueArr">待计算的质控数据</param>
        /// <param name="beginIndex">开始计算的索引</param>
        /// <param name="endIndex">结束时的索引</param>
        /// <param name="isNeedInControl">何时需要判断IsInControl属性</param>
        /// <returns></returns>
        public static int GetIncontrolQCCount(OneqcValue[] qcvalueArr, int beginIndex, int endIndex, bool isNeedInControl = true)
        {

            // Counts valid points in [beginIndex, endIndex] after clipping the range to the array;
            // with isNeedInControl they must also be in control. A range lying wholly outside the
            // array, or a reversed one, gives 0, as does a null array.
            int ret = 0;
            if (null == qcvalueArr)
            {
                return ret;
            }

            int tmpBegin = Math.Max(0, beginIndex);
            int tmpEnd = Math.Min(endIndex, qcvalueArr.Length - 1);
            for (int i = tmpBegin; i <= tmpEnd; i++)
            {
                if ((isNeedInControl ? qcvalueArr[i].IsInControl : true) && qcvalueArr[i].IsValid)
                {
                    ret++;
                }
            }
            return ret;
        }

        /// <summary>
        /// 返回源字典中的OneqcValue数目。所有配方中最大的数
        /// </summary>
        /// <param name="src"></param>
        /// <returns></returns>
        public static int GetQCCount(Dictionary<string, QCResult> srcDict)
        {
            // Length of the longest non-null array among the entries, or 0 when there is none.
            // Callers use it as the upper bound for index loops.
            int ret = 0;
            OneqcValue[] tmpqcvalue = null;
            foreach (KeyValuePair<string, QCResult> item in srcDict)
            {
                if (null == item.Value)
                {
                    continue;
                }
                OneqcValue[] tmpTemp = item.Value.GetqcValue();
                if (null == tmpTemp)
                {
                    continue;
                }
                tmpqcvalue = tmpTemp;

                ret = (ret < tmpqcvalue.Length) ? tmpqcvalue.Length : ret;
            }
            return ret;

        }

        /// <summary>
        /// 将准确的double数值转换成近似的float，使其能在质控图上占确定的长度
        /// </summary>
        /// <param name="result"></param>
        /// <returns></returns>
        public static QCResult ToApproximateQCResult(QCResult result)
        {
            // Builds a new QCResult. Its limits, target and QC values are rounded with
            // TargetFormat, and its mean, SD and CV with MeanFormat, so comparisons match what is
            // displayed. Example: with F1, an upper limit of 12.04 and a value of 12.04 both
            // become 12.0 and compare equal. Invalid values are copied unchanged. Returns null
            // when the input, its limits or its values are missing or empty.
            if (null == result)
            {
                return null;
            }

            TargetLimitNode limitTarget = result.QCLimitNode;
            OneqcValue[] qcvalue = result.GetqcValue();

            if (null == qcvalue || null == limitTarget || qcvalue.Length <= 0)
            {
                return null;
            }

            // The constructor argument order here is up limit, target, low limit, mean, SD, CV,
            // followed by the two formats and the two modification flags.
            TargetLimitNode approximateLimitTarget = new TargetLimitNode(
                ToApproximateDoubleValue(limitTarget.UpLimit, limitTarget.TargetFormat),       // 上控制线
                ToApproximateDoubleValue(limitTarget.Target, limitTarget.TargetFormat),        // 靶值
                ToApproximateDoubleValue(limitTarget.LowLimit, limitTarget.TargetFormat),      // 下控制线
                ToApproximateDoubleValue(limitTarget.Mean, limitTarget.MeanFormat),            // 均值
                ToApproximateDoubleValue(limitTarget.SD, limitTarget.MeanFormat),              // 标准差
                ToApproximateDoubleValue(limitTarget.CV, limitTarget.MeanFormat),              // 变异系数
                limitTarget.TargetFormat,
                limitTarget.MeanFormat,
                limitTarget.IsTargetModified,
                limitTarget.IsRangeModified
                );

            // Each element's flags and control state are copied one by one into a new array, so
            // the source values are left as they were.
            OneqcValue[] approximateValues = new OneqcValue[qcvalue.Length];

            for (int r = 0; r < qcvalue.Length; r++)
            {
                approximateValues[r].IsValid = qcvalue[r].IsValid;
                approximateValues[r].IsInControl = qcvalue[r].IsInControl;
                approximateValues[r].OriginControlState = qcvalue[r].OriginControlState;
                if (qcvalue[r].IsValid)
                {
                    approximateValues[r].QCValue = 
                        ToApproximateDoubleValue(qcvalue[r].QCValue, limitTarget.TargetFormat);
                }
                else
                {
                    approximateValues[r].QCValue = qcvalue[r].QCValue;   // 有效性判断
                }
            }

            return new QCResult(result.ParamName, approximateLimitTarget, approximateValues, result.DataFormat);
        }

        /// <summary>
        /// 将结果转换成近似的结果，规则如下：
        /// 如果有format字符串信息，且匹配float数据类型，就能转换
        /// 不匹配float数据类型就不转换
        /// </summary>
        /// <param name="srcValue">原始double值</param>
        /// <param name="format">数值字符串的格式</param>
        /// <returns></returns>
        private static double ToApproximateDoubleValue(double srcValue, string format)
        {
            // NaN, a missing format or one that does not match floatFormatRegex leave the value as
            // is. Otherwise the value is formatted and parsed back, both in the current culture,
            // which rounds it to the format's number of decimals.
            if (double.IsNaN(srcValue) || string.IsNullOrEmpty(format)
                || !Regex.IsMatch(format, floatFormatRegex, RegexOptions.Singleline))
            {
                return srcValue;
            }

            // 下面工作只针对float类型
            // "Fn" or "fn"
            return Convert.ToDouble(srcValue.ToString(format));
        }

        private static int GetValidQcCount(OneqcValue[] tmpSrc)
        {
            // Counts entries whose IsValid is set; a null array gives 0.
            int ret = 0;
            if (null == tmpSrc)
            {
                return ret;
            }
            for (int i = 0; i < tmpSrc.Length; i++)
            {
                if (tmpSrc[i].IsValid)
                {
                    ret++;
                }
            }
            return ret;
        }

        // 转换成SQC的绘制数据(横坐标按日期间隔排列)
        private static SqcDrawPoints[] ToSqcPointSequenceByDate(SqcResult result, int hspace, int vspace)
        {
            // Gives each valid point its own column, advancing the column by the days since the
            // previous valid point, and by at least one column after the first point. Example:
            // valid points on the 1st, the 1st and the 4th take columns 0, 1 and 4. Unlike the
            // other SQC layouts, the SD lines here are clamped only at zero, not at
            // DisplayRangeHigh.
            if (null == result)
            {
                return null;
            }
            OneSqcResult[] oneSqcResult = result.GetSqcResult();
            if (null == oneSqcResult)
            {
                return null;
            }
            int validCount = GetValidSqcCountAll(result);  // 有效的质控点个数
            if (validCount <= 0)
            {
                return null;
            }
            int oneSqcResultLen = oneSqcResult.Length;
            SqcDrawPoints[] drawPoint = new SqcDrawPoints[validCount];     // 绘制点
            int resultIndex = 0;       // 插入绘制点的索引

            double precision = doublePrecision;     // 允许计算误差
            #region 计算柏拉图坐标点时需要的轴数据
            double targetLineVal = result.Mean;       // 目标值
            double sdVal = result.SD;                 // 标准差值
            double meanPlus1Sd = targetLineVal + sdVal;             // 目标值+1SD
            double meanSub1Sd = targetLineVal - sdVal;              // 目标值-1SD
            double meanPlus2Sd = targetLineVal + 2 * sdVal;         // 目标值+2SD
            double meanSub2Sd = targetLineVal - 2 * sdVal;          // 目标值-2SD
            double meanPlus3Sd = targetLineVal + 3 * sdVal;         // 目标值+3SD
            double meanSub3Sd = targetLineVal - 3 * sdVal;          // 目标值-3SD

            meanPlus1Sd = (meanPlus1Sd < 0) ? 0 : meanPlus1Sd;
            meanSub1Sd = (meanSub1Sd < 0) ? 0 : meanSub1Sd;
            meanPlus2Sd = (meanPlus2Sd < 0) ? 0 : meanPlus2Sd;
            meanSub2Sd = (meanSub2Sd < 0) ? 0 : meanSub2Sd;
            meanPlus3Sd = (meanPlus3Sd < 0) ? 0 : meanPlus3Sd;
            meanSub3Sd = (meanSub3Sd < 0) ? 0 : meanSub3Sd;

            // 坐标轴划分
            double pixSpaceHeightBalance3_2sd = meanPlus3Sd - meanPlus2Sd;     // +3SD与+2SD之间的数值跨度
            double pixSpaceHeightBalance2_1sd = meanPlus2Sd - meanPlus1Sd;     // +2SD与+1SD之间的数值跨度
            double pixSpaceHeightBalance1_0sd = meanPlus1Sd - targetLineVal;       // +1SD与均值之间的数值跨度
            double pixSpaceHeightBalanceSub1_0sd = targetLineVal - meanSub1Sd;     // 均值与-1SD之间的数值跨度
            double pixSpaceHeightBalanceSub2_1sd = meanSub1Sd - meanSub2Sd;       // -1SD与-2SD之间的数值跨度
            double pixSpaceHeightBalanceSub3_2sd = meanSub2Sd - meanSub3Sd;       // -2SD与-3SD之间的数值跨度

            # endregion 计算柏拉图坐标点时需要的轴数据

            int pixelHeightPlus3Sd = vspace * 1;       // +3SD线的纵坐标
            int pixelHeightPlus2Sd = vspace * 2;       // +2SD线的纵坐标
            int pixelHeightPlus1Sd = vspace * 3;       // +1SD线的纵坐标
            int pixelHeightMean = vspace * 4;          // 均值线的纵坐标
            int pixelHeightSub1Sd = vspace * 5;        // -1SD线的纵坐标
            int pixelHeightSub2Sd = vspace * 6;        // -2SD线的纵坐标
            int pixelHeightSub3Sd = vspace * 7;        // -3SD线的纵坐标
            int pixelHeightBalanceBelowSub3sd = vspace * 8;  // -3SD以下的纵坐标

            int lastDataPos = 0;        // 表格中的列索引
            PointF ptPos = PointF.Empty;
            double yVal = 0;
            int dayDistance = 0;        // 与上一个有效点相差的天数
            DateTime lastDate = DateTimeHelper.Now;
            // 计算每个点的横坐标
            for (int i = 0; i < oneSqcResultLen; i++)
            {
                if (!oneSqcResult[i].Isvalid)
                {
                    continue;
                }
                if (0 == resultIndex)
                {
                    lastDate = oneSqcResult[i].SqcDate.Date;
                }
                else
                {
                    // The previous point's date is read back from its SqcDrawPoints, which holds
                    // the full timestamp, hence .Date.
                    lastDate = drawPoint[resultIndex - 1].SqcDate.Date;
                }
                dayDistance = oneSqcResult[i].SqcDate.Date.Subtract(lastDate).Days;
                if (0 != resultIndex && 0 == dayDistance)
                {
                    dayDistance = 1;
                }
                lastDataPos += dayDistance;
                // x = (column + 1) × hspace, so column 0 sits one spacing in from the left edge.
                ptPos.X = (lastDataPos + 1) * hspace;
                yVal = oneSqcResult[i].SqcValue;
                // 平均值 = 目标值
                if (Math.Abs(yVal - targetLineVal) <= precision)
                {
                    ptPos.Y = pixelHeightMean;
                }
                // 大于+3SD
                else if (yVal > meanPlus3Sd)
                {
                    ptPos.Y = 0F;
                }
                // 小于-3SD
                else if (yVal < meanSub3Sd)
                {
                    ptPos.Y = pixelHeightBalanceBelowSub3sd;
                }
                else
                {
                    // 小于等于+3SD, 大于+2SD
                    if (yVal <= meanPlus3Sd && yVal > meanPlus2Sd)
                    {
                        if (pixSpaceHeightBalance3_2sd <= precision)      //存在浮点数做分母
                        {
                            ptPos.Y = (pixelHeightPlus3Sd + pixelHeightPlus2Sd) / 2;
                        }
                        else
                        {
                            ptPos.Y = (float)((pixelHeightPlus2Sd - (yVal - meanPlus2Sd) * vspace / pixSpaceHeightBalance3_2sd));
                        }
                    }
                    // 大于等于-3SD, 小于-2SD
                    else if (yVal >= meanSub3Sd && yVal < meanSub2Sd)
                    {
                        if (pixSpaceHeightBalanceSub3_2sd <= precision)
                        {
                            ptPos.Y = (pixelHeightSub3Sd + pixelHeightSub2Sd) / 2;
                        }
                        else
                        {
                            ptPos.Y = (float)((pixelHeightSub2Sd + (meanSub2Sd - yVal) * vspace / pixSpaceHeightBalanceSub3_2sd));
                        }
                    }
                    // 小于等于+2SD, 大于+1SD
                    else if (yVal <= meanPlus2Sd && yVal > meanPlus1Sd)
                    {
                        if (pixSpaceHeightBalance2_1sd <= precision)
                        {
                            ptPos.Y = (pixelHeightPlus2Sd + pixelHeightPlus1Sd) / 2;
                        }
                        else
                        {
                            ptPos.Y = (float)((pixelHeightPlus1Sd - (yVal - meanPlus1Sd) * vspace / pixSpaceHeightBalance2_1sd));
                        }
                    }
                    // 大于等于-2SD, 小于-1SD
                    else if (yVal >= meanSub2Sd && yVal < meanSub1Sd)
                    {
                        if (pixSpaceHeightBalanceSub2_1sd <= precision)
                        {
                            ptPos.Y = (pixelHeightSub2Sd + pixelHeightSub1Sd) / 2;
                        }
                        else
                        {
                            ptPos.Y = (float)((pixelHeightSub1Sd + (meanSub1Sd - yVal) * vspace / pixSpaceHeightBalanceSub2_1sd));
                        }
                    }
                    // 小于等于+1SD, 大于平均值
                    else if (yVal <= meanPlus1Sd && yVal > targetLineVal)
                    {
                        if (pixSpaceHeightBalance1_0sd <= precision)
                        {
                            ptPos.Y = (pixelHeightPlus1Sd + pixelHeightMean) / 2;
                        }
                        else
                        {
                            ptPos.Y = (float)((pixelHeightMean - (yVal - targetLineVal) * vspace / pixSpaceHeightBalance1_0sd));
                        }
                    }
                    // 大于等于-1SD, 小于平均值
                    else if (yVal >= meanSub1Sd && yVal < targetLineVal)
                    {
                        if (pixSpaceHeightBalanceSub1_0sd <= precision)
                        {
                            ptPos.Y = (pixelHeightSub1Sd + pixelHeightMean) / 2;
                        }
                        else
                        {
                            ptPos.Y = (float)((pixelHeightMean + (targetLineVal - yVal) * vspace / pixSpaceHeightBalanceSub1_0sd));
                        }
                    }
                }

                // 质控绘制点
                OneSqcDrawPoint item = new OneSqcDrawPoint()
                {
                    PointStatus = oneSqcResult[i].PointStatus,
                    SqcOperator = oneSqcResult[i].SqcOperator,
                    TableColumnIndex = lastDataPos,
                    OrgSqcValue = oneSqcResult[i].SqcValue,
                    OrgSqcDate = oneSqcResult[i].SqcDate,
                    OrgIndex = i,
                    CoordValue = ptPos,
                    IsCurrent = oneSqcResult[i].IsCurrent
                };
                OneSqcDrawPoint[] lastDrawPoint = new OneSqcDrawPoint[1];
                lastDrawPoint[0] = item;
                // Each entry wraps a single point and carries the full source timestamp.
                drawPoint[resultIndex++] = new SqcDrawPoints(oneSqcResult[i].SqcDate, lastDrawPoint);
            }
            return drawPoint;
        }

        /// <summary>
        /// 计算质控数据中不重复的日期个数
        /// </summary>
        /// <param name="result"></param>
        /// <returns></returns>
        private static int GetSqcDatesCountOnePerDay(SqcResult result)
        {
            // Distinct calendar days among all entries, valid or not; 0 for a null or empty input.
            if (null == result)
            {
                return 0;
            }
            OneSqcResult[] oneSqcResult = result.GetSqcResult();
            if (null == oneSqcResult || oneSqcResult.Length <= 0)
            {
                return 0;
            }

            int oneSqcResultLen = oneSqcResult.Length;
            List<DateTime> dateCol = new List<DateTime>();
            DateTime tmpOnlyDate;
            // 去除日期中的时分秒
            for (int i = 0; i < oneSqcResultLen; i++)
            {
                tmpOnlyDate = oneSqcResult[i].SqcDate.Date;
                if (!dateCol.Contains(tmpOnlyDate))
                {
                    dateCol.Add(tmpOnlyDate);
                }
            }
            return dateCol.Count;
        }
        /// <summary>
        /// 计算有有效点的日期个数
        /// </summary>
        /// <param name="result"></param>
        /// <returns></returns>
        private static int GetValidSqcCountOnePerDay(SqcResult result)
        {
            // Distinct calendar days among valid entries only. The per-day layouts use this count
            // to size their output arrays.
            int ret = 0;
            if (null == result)
            {
                return ret;
            }
            OneSqcResult[] oneSqcResult = result.GetSqcResult();
            if (null == oneSqcResult)
            {
                return ret;
            }

            int oneSqcResultLen = oneSqcResult.Length;
            List<DateTime> dateCol = new List<DateTime>();
            DateTime tmpOnlyDate;
            for (int i = 0; i < oneSqcResultLen; i++)    // 去除日期中的时分秒
            {
                if (oneSqcResult[i].Isvalid)
                {
                    tmpOnlyDate = oneSqcResult[i].SqcDate.Date;
                    if (!dateCol.Contains(tmpOnlyDate))
                    {
                        dateCol.Add(tmpOnlyDate);
                    }
                }
            }
            ret = dateCol.Count;
            return ret;
        }

        /// <summary>
        /// 计算某个日期下有几个有效点
        /// </summary>
        /// <param name="result"></param>
        /// <param name="date"></param>
        /// <returns></returns>
        private static int GetValidSqcCountOneDay(SqcResult result, DateTime date)
        {
            // Number of valid entries on the given day. The time of day of the date argument is
            // ignored.
            int ret = 0;
            if (null == result)
            {
                return ret;
            }
            OneSqcResult[] oneSqcResult = result.GetSqcResult();
            if (null == oneSqcResult)
            {
                return ret;
            }

            DateTime tmpOnlyDate = date.Date;
            int oneSqcResultLen = oneSqcResult.Length;
            DateTime tmpdate;
            for (int i = 0; i < oneSqcResultLen; i++)    // 去除日期中的时分秒
            {
                if (oneSqcResult[i].Isvalid)
                {
                    tmpdate = oneSqcResult[i].SqcDate.Date;
                    if (tmpOnlyDate == tmpdate)
                    {
                        ret++;
                    }
                }
            }
            return ret;
        }

        /// <summary>
        /// Per-day grouping like ToSqcPointOnePerDay, but days are sorted and each day's column is
        /// its distance in days from baseDate. Empty days therefore leave gaps, and a day before
        /// baseDate gets a negative column. Example: with baseDate on the 1st, a day on the 5th is
        /// column 4 at x = 5 × hspace.
        /// </summary>
        private static SqcDrawPoints[] ToSqcPointByDateUtil(SqcResult result, int hspace, int vspace, DateTime baseDate)
        {
            if (null == result)
            {
                return null;
            }
            OneSqcResult[] oneSqcResult = result.GetSqcResult();
            if (null == oneSqcResult)
            {
                return null;
            }
            // 按照每天有一天有一个点
            int validCount = GetValidSqcCountOnePerDay(result);  // 有效的质控点个数
            if (validCount <= 0)
            {
                return null;
            }
            int oneSqcResultLen = oneSqcResult.Length;
            SqcDrawPoints[] drawData = new SqcDrawPoints[validCount];     // 绘图数据(只有Sqc类型有)
            int drawDataIndex = 0;

            double precision = doublePrecision;     // 允许计算误差
            #region 计算柏拉图坐标点时需要的轴数据
            double acturalMax = result.DisplayRangeHigh;      // 轴最大值
            double targetLineVal = result.Mean;       // 目标值
            double sdVal = result.SD;                 // 标准差值
            double meanPlus1Sd = targetLineVal + sdVal;             // 目标值+1SD
            double meanSub1Sd = targetLineVal - sdVal;              // 目标值-1SD
            double meanPlus2Sd = targetLineVal + 2 * sdVal;         // 目标值+2SD
            double meanSub2Sd = targetLineVal - 2 * sdVal;          // 目标值-2SD
            double meanPlus3Sd = targetLineVal + 3 * sdVal;         // 目标值+3SD
            double meanSub3Sd = targetLineVal - 3 * sdVal;          // 目标值-3SD

            meanPlus1Sd = (meanPlus1Sd < 0) ? 0 : meanPlus1Sd;
            meanPlus1Sd = (meanPlus1Sd >= acturalMax) ? acturalMax : meanPlus1Sd;
            meanSub1Sd = (meanSub1Sd < 0) ? 0 : meanSub1Sd;
            meanSub1Sd = (meanSub1Sd >= acturalMax) ? acturalMax : meanSub1Sd;
            meanPlus2Sd = (meanPlus2Sd < 0) ? 0 : meanPlus2Sd;
            meanPlus2Sd = (meanPlus2Sd >= acturalMax) ? acturalMax : meanPlus2Sd;
            meanSub2Sd = (meanSub2Sd < 0) ? 0 : meanSub2Sd;
            meanSub2Sd = (meanSub2Sd >= acturalMax) ? acturalMax : meanSub2Sd;
            meanPlus3Sd = (meanPlus3Sd < 0) ? 0 : meanPlus3Sd;
            meanPlus3Sd = (meanPlus3Sd >= acturalMax) ? acturalMax : meanPlus3Sd;
            meanSub3Sd = (meanSub3Sd < 0) ? 0 : meanSub3Sd;
            meanSub3Sd = (meanSub3Sd >= acturalMax) ? acturalMax : meanSub3Sd;

            // 坐标轴划分
            double pixSpaceHeightBalance3_2sd = meanPlus3Sd - meanPlus2Sd;     // +3SD与+2SD之间的数值跨度
            double pixSpaceHeightBalance2_1sd = meanPlus2Sd - meanPlus1Sd;     // +2SD与+1SD之间的数值跨度
            double pixSpaceHeightBalance1_0sd = meanPlus1Sd - targetLineVal;       // +1SD与均值之间的数值跨度
            double pixSpaceHeightBalanceSub1_0sd = targetLineVal - meanSub1Sd;    // 均值与-1SD之间的数值跨度
            double pixSpaceHeightBalanceSub2_1sd = meanSub1Sd - meanSub2Sd;     // -1SD与-2SD之间的数值跨度
            double pixSpaceHeightBalanceSub3_2sd = meanSub2Sd - meanSub3Sd;     // -2SD与-3SD之间的数值跨度

            # endregion 计算柏拉图坐标点时需要的轴数据

            int pixelHeightPlus3Sd = vspace * 1;       // +3SD线的纵坐标
            int pixelHeightPlus2Sd = vspace * 2;       // +2SD线的纵坐标
            int pixelHeightPlus1Sd = vspace * 3;       // +1SD线的纵坐标
            int pixelHeightMean = vspace * 4;          // 均值线的纵坐标
            int pixelHeightSub1Sd = vspace * 5;        // -1SD线的纵坐标
            int pixelHeightSub2Sd = vspace * 6;        // -2SD线的纵坐标
            int pixelHeightSub3Sd = vspace * 7;        // -3SD线的纵坐标
            int pixelHeightBalanceBelowSub3sd = vspace * 8;  // -3SD以下的纵坐标

            #region 计算结果数组
            
            // 计算每个点在该日期所在的表格的横坐标
            List<DateTime> dateCol = new List<DateTime>();
            dateCol.Clear();
            DateTime tmpOnlyDate;
            // The sorted dictionary orders the distinct days ascending, so entries come out in
            // date order even when the source is not.
            SortedDictionary<DateTime, DateTime> map = new SortedDictionary<DateTime, DateTime>();
            map.Clear();
            // 去除日期中的时分秒
            for (int i = 0; i < oneSqcResultLen; i++)
            {
                tmpOnlyDate = oneSqcResult[i].SqcDate.Date;
                if (!map.ContainsKey(tmpOnlyDate))
                {
                    map.Add(tmpOnlyDate, tmpOnlyDate);
                }
            }
            foreach (KeyValuePair<DateTime, DateTime> item in map)
            {
                dateCol.Add(item.Key);
            }

            // 有效点集合
            DateTime[] uniqueSqcDate = dateCol.ToArray();
            if (null == uniqueSqcDate || uniqueSqcDate.Length <= 0)
            {
                return null;
            }

            int dateCount = uniqueSqcDate.Length;      // 有几个不重复的Qc数据的日期
            validCount = 0;            // 该日期有多少有效的质控点
            int rightXTableIndex = 0;                // 横坐标
            double yVal = 0;                // 结果值

            for (int dateIndex = 0; dateIndex < dateCount; dateIndex++)    // 获取每个日期查找坐标
            {
                validCount = GetValidSqcCountOneDay(result, uniqueSqcDate[dateIndex]);
                if (validCount > 0)
                {
                    OneSqcDrawPoint[] drawPointsPerDay = new OneSqcDrawPoint[validCount];    // 每天都生成一组质控点
                    int validIndex = 0;     // 某天所有合法的点的索引
                    for (int validDateIndex = 0; validDateIndex < oneSqcResultLen; validDateIndex++)
                    {
                        if ((oneSqcResult[validDateIndex].SqcDate.Date == uniqueSqcDate[dateIndex]) && oneSqcResult[validDateIndex].Isvalid)
                        {
                            PointF tmpPt = PointF.Empty;
                            yVal = oneSqcResult[validDateIndex].SqcValue;
                            // baseDate is expected at midnight; a time of day on it would shift
                            // the day difference.
                            rightXTableIndex = uniqueSqcDate[dateIndex].Date.Subtract(baseDate).Days;
                            drawPointsPerDay[validIndex].PointStatus = oneSqcResult[validDateIndex].PointStatus;
                            drawPointsPerDay[validIndex].OrgSqcValue = oneSqcResult[validDateIndex].SqcValue;
                            drawPointsPerDay[validIndex].OrgSqcDate = oneSqcResult[validDateIndex].SqcDate;
                            drawPointsPerDay[validIndex].OrgIndex = validDateIndex;
                            drawPointsPerDay[validIndex].SqcOperator = oneSqcResult[validDateIndex].SqcOperator;
                            drawPointsPerDay[validIndex].TableColumnIndex = rightXTableIndex;
                            drawPointsPerDay[validIndex].IsCurrent = oneSqcResult[validDateIndex].IsCurrent;
                            // 根据结果颜色画点
                            tmpPt.X = ((rightXTableIndex + 1) * hspace);
                            // 横坐标的取纵坐标值开始

                            // 平均值 = 目标值
                            if (Math.Abs(yVal - targetLineVal) <= precision)
                            {
                                tmpPt.Y = pixelHeightMean;
                            }
                            // 大于+3SD
                            else if (yVal > meanPlus3Sd)
                            {
                                tmpPt.Y = 0F;
                            }
                            // 小于-3SD
                            else if (yVal < meanSub3Sd)
                            {
                                tmpPt.Y = pixelHeightBalanceBelowSub3sd;
                            }
                            else
                            {
                                // 小于等于+3SD, 大于+2SD
                                if (yVal <= meanPlus3Sd && yVal > meanPlus2Sd)
                                {
                                    if (pixSpaceHeightBalance3_2sd <= precision)      //存在浮点数做分母
                                    {
                                        tmpPt.Y = (pixelHeightPlus3Sd + pixelHeightPlus2Sd) / 2;
                                    }
                                    else
                                    {
                                        tmpPt.Y = (float)((pixelHeightPlus2Sd - (yVal - meanPlus2Sd) * vspace / pixSpaceHeightBalance3_2sd));
                                    }
                                }
                                // 大于等于-3SD, 小于-2SD
                                else if (yVal >= meanSub3Sd && yVal < meanSub2Sd)
                                {
                                    if (pixSpaceHeightBalanceSub3_2sd <= precision)
                                    {
                                        tmpPt.Y = (pixelHeightSub3Sd + pixelHeightSub2Sd) / 2;
                                    }
                                    else
                                    {
                                        tmpPt.Y = (float)((pixelHeightSub2Sd + (meanSub2Sd - yVal) * vspace / pixSpaceHeightBalanceSub3_2sd));
                                    }
                                }
                                // 小于等于+2SD, 大于+1SD
                                else if (yVal <= meanPlus2Sd && yVal > meanPlus1Sd)
                                {
                                    if (pixSpaceHeightBalance2_1sd <= precision)
                                    {
                                        tmpPt.Y = (pixelHeightPlus2Sd + pixelHeightPlus1Sd) / 2;
                                    }
                                    else
                                    {
                                        tmpPt.Y = (float)((pixelHeightPlus1Sd - (yVal - meanPlus1Sd) * vspace / pixSpaceHeightBalance2_1sd));
                                    }
                                }
                                // 大于等于-2SD, 小于-1SD
                                else if (yVal >= meanSub2Sd && yVal < meanSub1Sd)
                                {
                                    if (pixSpaceHeightBalanceSub2_1sd <= precision)
                                    {
                                        tmpPt.Y = (pixelHeightSub2Sd + pixelHeightSub1Sd) / 2;
                                    }
                                    else
                                    {
                                        tmpPt.Y = (float)((pixelHeightSub1Sd + (meanSub1Sd - yVal) * vspace / pixSpaceHeightBalanceSub2_1sd));
                                    }
                                }
                                // 小于等于+1SD, 大于平均值
                                else if (yVal <= meanPlus1Sd && yVal > targetLineVal)
                                {
                                    if (pixSpaceHeightBalance1_0sd <= precision)
                                    {
                                        tmpPt.Y = (pixelHeightPlus1Sd + pixelHeightMean) / 2;
                                    }
                                    else
                                    {
                                        tmpPt.Y = (float)((pixelHeightMean - (yVal - targetLineVal) * vspace / pixSpaceHeightBalance1_0sd));
                                    }
                                }
                                // 大于等于-1SD, 小于平均值
                                else if (yVal >= meanSub1Sd && yVal < targetLineVal)
                                {
                                    if (pixSpaceHeightBalanceSub1_0sd <= precision)
                                    {
                                        tmpPt.Y = (pixelHeightSub1Sd + pixelHeightMean) / 2;
                                    }
                                    else
                                    {
                                        tmpPt.Y = (float)((pixelHeightMean + (targetLineVal - yVal) * vspace / pixSpaceHeightBalanceSub1_0sd));
                                    }
                                }
                                else
                                {
                                    tmpPt.Y = pixelHeightMean;
                                }
                            }
                            drawPointsPerDay[validIndex].CoordValue = tmpPt;     // 插入坐标值
                            validIndex++;
                        }//if((oneSqcResult[j].SqcDate==uniqueSqcDate[i])&&oneSqcResult[j].Isvalid)
                    }//for(int j = 0; j < OneSqcResultLen; j++)
                    // drawData ends up holding one entry per day that has a valid point.
                    drawData[drawDataIndex++] = new SqcDrawPoints(uniqueSqcDate[dateIndex], drawPointsPerDay);
                }//if(tmpIndex > 0)
            }//for(int i = 0; i < dateCount; i++)
            #endregion
            return drawData;
        }
        #endregion

        #region 月QC新功能 计算横坐标方法

        /// <summary>
        /// 计算有效的质控点个数
        /// </summary>
        /// <param name="result">质控数据</param>
        /// <returns></returns>
        private static int GetValidSqcCountAll(SqcResult result)
        {
            // Counts every valid entry; the one-point-per-entry layouts use it to size their
            // output.
            int ret = 0;
            if (null == result)
            {
                return ret;
            }
            OneSqcResult[] oneSqcResult = result.GetSqcResult();
            if (null == oneSqcResult)
            {
                return 0;
            }

            int oneSqcResultLen = oneSqcResult.Length;
            for (int i = 0; i < oneSqcResultLen; i++)
            {
                if (oneSqcResult[i].Isvalid)
                {
                    ret++;
                }
            }
            return ret;
        }

        /// <summary>
        /// 准备好Sqc质控结果绘制点
        /// 坐标1已经加了，不用加
        /// </summary>
        /// <param name="result"></param>
        /// <param name="hspace"></param>
        /// <param name="vspace"></param>
        /// <param name="startIndex">开始的索引值（不是绘制点的索引值）</param>
        /// <returns></returns>
        private static SqcDrawPoints[] ToSqcPointSequence(SqcResult result, int hspace, int vspace, int startIndex)
        {
            // Writes one SqcDrawPoints per valid entry, at column i + startIndex where i is the
            // source index. Invalid entries leave empty columns, and a nonzero startIndex shifts a
            // second lot past the first.
            if (null == result)
            {
                return null;
            }
            OneSqcResult[] oneSqcResult = result.GetSqcResult();
            if (null == oneSqcResult)
            {
                return null;
            }
            int validCount = GetValidSqcCountAll(result);  // 有效的质控点个数
            if (validCount <= 0)
            {
                return null;
            }

            int oneSqcResultLen = oneSqcResult.Length;
            SqcDrawPoints[] drawPoint = new SqcDrawPoints[validCount];     // 绘制点
            int totalIndex = 0;     // 总数索引值(total质控点)
            double precision = doublePrecision;     // 允许计算误差
            double acturalMax = result.DisplayRangeHigh;      // 轴最大值
            double targetLineVal = result.Mean;       // 目标值
            double sdVal = result.SD;                 // 标准差值
            double meanPlus1Sd = targetLineVal + sdVal;             // 目标值+1SD
            double meanSub1Sd = targetLineVal - sdVal;              // 目标值-1SD
            double meanPlus2Sd = targetLineVal + 2 * sdVal;         // 目标值+2SD
            double meanSub2Sd = targetLineVal - 2 * sdVal;          // 目标值-2SD
            double meanPlus3Sd = targetLineVal + 3 * sdVal;         // 目标值+3SD
            double meanSub3Sd = targetLineVal - 3 * sdVal;          // 目标值-3SD

            meanPlus1Sd = (meanPlus1Sd < 0) ? 0 : meanPlus1Sd;
            meanPlus1Sd = (meanPlus1Sd >= acturalMax) ? acturalMax : meanPlus1Sd;
            meanSub1Sd = (meanSub1Sd < 0) ? 0 : meanSub1Sd;
            meanSub1Sd = (meanSub1Sd >= acturalMax) ? acturalMax : meanSub1Sd;
            meanPlus2Sd = (meanPlus2Sd < 0) ? 0 : meanPlus2Sd;
            meanPlus2Sd = (meanPlus2Sd >= acturalMax) ? acturalMax : meanPlus2Sd;
            meanSub2Sd = (meanSub2Sd < 0) ? 0 : meanSub2Sd;
            meanSub2Sd = (meanSub2Sd >= acturalMax) ? acturalMax : meanSub2Sd;
            meanPlus3Sd = (meanPlus3Sd < 0) ? 0 : meanPlus3Sd;
            meanPlus3Sd = (meanPlus3Sd >= acturalMax) ? acturalMax : meanPlus3Sd;
            meanSub3Sd = (meanSub3Sd < 0) ? 0 : meanSub3Sd;
            meanSub3Sd = (meanSub3Sd >= acturalMax) ? acturalMax : meanSub3Sd;

            // 坐标轴划分
            double pixSpaceHeightBalance3_2sd = meanPlus3Sd - meanPlus2Sd;     // +3SD与+2SD之间的数值跨度
            double pixSpaceHeightBalance2_1sd = meanPlus2Sd - meanPlus1Sd;     // +2SD与+1SD之间的数值跨度
            double pixSpaceHeightBalance1_0sd = meanPlus1Sd - targetLineVal;       // +1SD与均值之间的数值跨度
            double pixSpaceHeightBalanceSub1_0sd = targetLineVal - meanSub1Sd;     // 均值与-1SD之间的数值跨度
            double pixSpaceHeightBalanceSub2_1sd = meanSub1Sd - meanSub2Sd;       // -1SD与-2SD之间的数值跨度
            double pixSpaceHeightBalanceSub3_2sd = meanSub2Sd - meanSub3Sd;       // -2SD与-3SD之间的数值跨度

            int pixelHeightPlus3Sd = vspace * 1;       // +3SD线的纵坐标
            int pixelHeightPlus2Sd = vspace * 2;       // +2SD线的纵坐标
            int pixelHeightPlus1Sd = vspace * 3;       // +1SD线的纵坐标
            int pixelHeightMean = vspace * 4;          // 均值线的纵坐标
            int pixelHeightSub1Sd = vspace * 5;        // -1SD线的纵坐标
            int pixelHeightSub2Sd = vspace * 6;        // -2SD线的纵坐标
            int pixelHeightSub3Sd = vspace * 7;        // -3SD线的纵坐标
            int pixelHeightBalanceBelowSub3sd = vspace * 8;  // -3SD以下的纵坐标
            int drawPointIndex = 0;       // 绘制点的索引
            PointF tempPt = PointF.Empty;
            double tempYVal = 0;
            // 计算每个点的横坐标
            for (int i = 0; i < oneSqcResultLen; i++)
            {
                if (oneSqcResult[i].Isvalid)
                {
                    totalIndex = i + startIndex;     // 肯定大于等于0
                    tempYVal = oneSqcResult[i].SqcValue;
                    // x = (column + 1) × hspace; the y bands and clamping match
                    // ToSqcPointOnePerDay.
                    tempPt.X = ((totalIndex + 1) * hspace);
                    if (Math.Abs(tempYVal - targetLineVal) <= precision)
                    {
                        tempPt.Y = pixelHeightMean;
                    }
                    // 大于+3SD
                    else if (tempYVal > meanPlus3Sd)
                    {
                        tempPt.Y = 0F;
                    }
                    // 小于-3SD
                    else if (tempYVal < meanSub3Sd)
                    {
                        tempPt.Y = pixelHeightBalanceBelowSub3sd;
                    }
                    // 小于等于+3SD, 大于+2SD
                    else if (tempYVal <= meanPlus3Sd && tempYVal > meanPlus2Sd)
                    {
                        if (pixSpaceHeightBalance3_2sd <= precision)      //存在浮点数做分母
                        {
                            tempPt.Y = (pixelHeightPlus3Sd + pixelHeightPlus2Sd) / 2;
                        }
                        else
                        {
                            tempPt.Y = (float)((pixelHeightPlus2Sd - (tempYVal - meanPlus2Sd) * vspace / pixSpaceHeightBalance3_2sd));
                        }
                    }
                    // 大于等于-3SD, 小于-2SD
                    else if (tempYVal >= meanSub3Sd && tempYVal < meanSub2Sd)
                    {
                        if (pixSpaceHeightBalanceSub3_2sd <= precision)
                        {
                            tempPt.Y = (pixelHeightSub3Sd + pixelHeightSub2Sd) / 2;
                        }
                        else
                        {
                            tempPt.Y = (float)((pixelHeightSub2Sd + (meanSub2Sd - tempYVal) * vspace / pixSpaceHeightBalanceSub3_2sd));
                        }
                    }
                    // 小于等于+2SD, 大于+1SD
                    else if (tempYVal <= meanPlus2Sd && tempYVal > meanPlus1Sd)
                    {
                        if (pixSpaceHeightBalance2_1sd <= precision)
                        {
                            tempPt.Y = (pixelHeightPlus2Sd + pixelHeightPlus1Sd) / 2;
                        }
                        else
                        {
                            tempPt.Y = (float)((pixelHeightPlus1Sd - (tempYVal - meanPlus1Sd) * vspace / pixSpaceHeightBalance2_1sd));
                        }
                    }
                    // 大于等于-2SD, 小于-1SD
                    else if (tempYVal >= meanSub2Sd && tempYVal < meanSub1Sd)
                    {
                        if (pixSpaceHeightBalanceSub2_1sd <= precision)
                        {
                            tempPt.Y = (pixelHeightSub2Sd + pixelHeightSub1Sd) / 2;
                        }
                        else
                        {
                            tempPt.Y = (float)((pixelHeightSub1Sd + (meanSub1Sd - tempYVal) * vspace / pixSpaceHeightBalanceSub2_1sd));
                        }
                    }
                    // 小于等于+1SD, 大于平均值
                    else if (tempYVal <= meanPlus1Sd && tempYVal > targetLineVal)
                    {
                        if (pixSpaceHeightBalance1_0sd <= precision)
                        {
                            tempPt.Y = (pixelHeightPlus1Sd + pixelHeightMean) / 2;
                        }
                        else
                        {
                            tempPt.Y = (float)((pixelHeightMean - (tempYVal - targetLineVal) * vspace / pixSpaceHeightBalance1_0sd));
                        }
                    }
                    // 大于等于-1SD, 小于平均值
                    else if (tempYVal >= meanSub1Sd && tempYVal < targetLineVal)
                    {
                        if (pixSpaceHeightBalanceSub1_0sd <= precision)
                        {
                            tempPt.Y = (pixelHeightSub1Sd + pixelHeightMean) / 2;
                        }
                        else
                        {
                            tempPt.Y = (float)((pixelHeightMean + (targetLineVal - tempYVal) * vspace / pixSpaceHeightBalanceSub1_0sd));
                        }
                    }

                    // 质控绘制点
                    OneSqcDrawPoint item = new OneSqcDrawPoint()
                    {
                        PointStatus = oneSqcResult[i].PointStatus,
                        SqcOperator = oneSqcResult[i].SqcOperator,
                        TableColumnIndex = totalIndex,
                        OrgSqcValue = oneSqcResult[i].SqcValue,
                        OrgSqcDate = oneSqcResult[i].SqcDate,
                        OrgIndex = i,
                        CoordValue = tempPt,
                        IsCurrent = oneSqcResult[i].IsCurrent
                    };
                    OneSqcDrawPoint[] lastDrawPoint = new OneSqcDrawPoint[1];
                    lastDrawPoint[0] = item;
                    drawPoint[drawPointIndex++] = new SqcDrawPoints(oneSqcResult[i].SqcDate, lastDrawPoint);
                }
            }
            return drawPoint;
        }

        #endregion

        #region MonthlyQC新功能1

        /// <summary>
        /// Returns one date per column: a repeated day is listed again, and each gap is filled with
        /// every missing day. Example: points on the 1st, 1st and 3rd give 1st, 1st, 2nd, 3rd. A
        /// date earlier than the running day adds nothing. Non-critical exceptions are logged and
        /// give an empty list; critical ones are rethrown.
        /// </summary>
        public static List<DateTime> ExpandDrawPointDateToContinuousDate(SqcDrawPoints[] drawArr)
        {
            List<DateTime> ret = new List<DateTime>();
            if (null == drawArr || drawArr.Length <= 0)
            {
                return ret;
            }

            int dateDistance = 0;
            // last is the running day, and each gap moves it forward one day at a time, so at
            // every step it equals the latest day listed.
            DateTime last = drawArr[0].SqcDate.Date;

            try
            {
                ret.Add(last);
                for (int i = 1; i < drawArr.Length; i++)
                {
                    dateDistance = drawArr[i].SqcDate.Date.Subtract(last).Days;
                    if (0 == dateDistance)
                    {
                        ret.Add(last);
                    }
                    else
                    {
                        for (int j = 0; j < dateDistance; j++)
                        {
                            last = last.AddDays(1);
                            ret.Add(last);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                if (ExceptionHelper.IsCritialException(ex))
                {
                    throw;
                }
                return new List<DateTime>();
            }

            return ret;
        }

        #endregion

        #region Month QC New Function2

        #region Public Method

        /// <summary>
        /// 将质控数据转换为需要绘制的数据
        /// </summary>
        /// <param name="drawQCData">待处理和绘制的月QC数据</param>
        /// <param name="drawQcType">画图类型</param>
        /// <param name="drawOneMonth">是否只显示一个月的数据</param>
        /// <returns>绘制数据</returns>
        public static List<SqcDrawPoints[]> ToMonthDrawPoints(List<SqcResult> drawQCData, MonthlyQCPoint drawQcType, bool drawOneMonth)
        {
            // Returns one point array per lot, in input order. All lots are placed against one
            // shared list of date slots, so they line up by day. Null input, no dates in any lot,
            // or a non-critical exception give null; critical exceptions are logged and rethrown.
            if (null == drawQCData)
            {
                return null;
            }

            List<SqcDrawPoints[]> ret = new List<SqcDrawPoints[]>();
            // 与绘制日期相关的数据
            List<MonthlyQCDatetime> dateRange = new List<MonthlyQCDatetime>();

            DateTime beginTime;
            DateTime endTime;
            try
            {
                // 计算drawQCData的数据的时间跨度
                beginTime = DateTime.Now;
                endTime = DateTime.Now;
                // The begin and end times span every lot, so all lots share one axis.
                if (!ComputeDrawPointsBeninAndEndTime(drawQCData, out beginTime, out endTime, drawOneMonth))
                {
                    return null;
                }

                // 根据onePointPerDay or Multi point per day生成同样数据的绘制的数据
                switch (drawQcType)
                {
                    // Per-day types get one slot per calendar day. All gets as many slots per day
                    // as the busiest lot has points on that day. Any other type leaves the slot
                    // list empty, and every point then lands at x = 0.
                    case MonthlyQCPoint.OnePointPerDay:
                    case MonthlyQCPoint.OnePointPerDaySingle:
                        dateRange = ComputeDrawPointsTimeRange(drawQCData, beginTime, endTime, true);
                        break;
                    case MonthlyQCPoint.All:
                        dateRange = ComputeDrawPointsTimeRange(drawQCData, beginTime, endTime, false);
                        break;
                }

                // 计算lot1 or lot1/2绘制的数据
                foreach (SqcResult item in drawQCData)
                {
                    // Each lot reuses the same slot list; ComputeMonthDrawPoints resets the slots'
                    // Used flags first.
                    ret.Add(ComputeMonthDrawPoints(item, dateRange, drawQcType));
                }
            }
            catch (Exception ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                if (ExceptionHelper.IsCritialException(ex))
                {
                    throw;
                }

                return null;
            }
            return ret;
        }
        #endregion

        #region Private Method

        #region 内部私有方法
        /// <summary>
        /// Converts one lot into points. x is a 1-based slot index into dateRange, and y is a row
        /// value on the 1..7 SD scale from ComputeMonthDrawPointYCoordinate. Invalid points keep y
        /// 0 and are marked IsValid false. A null or empty input gives an empty array.
        /// </summary>
        internal static SqcDrawPoints[] ComputeMonthDrawPoints(SqcResult srcQCResult, List<MonthlyQCDatetime> dateRange, MonthlyQCPoint drawQcType)
        {
            List<SqcDrawPoints> retDrawPoints = new List<SqcDrawPoints>();
            if (null == srcQCResult)
            {
                return retDrawPoints.ToArray();
            }

            OneSqcResult[] srcOneSqcResult = srcQCResult.GetSqcResult();
            if (null == srcOneSqcResult || srcOneSqcResult.Length <= 0)
            {
                return retDrawPoints.ToArray();
            }

            // Slots are marked Used as points claim them. Clearing them first lets each lot start
            // from the same slots, so in All mode the second lot's first point on a day takes the
            // same slot as the first lot's.
            dateRange.ForEach(n => { n.Used = false; });
            for (int i = 0; i < srcOneSqcResult.Length; i++)
            {
                bool isValidSqcResult = srcOneSqcResult[i].Isvalid;
                PointF coordinateValue = PointF.Empty;

                // ComputeMonthDrawPointXCoordinate 返回值从0开始 需要向右侧移动一个单位
                coordinateValue.X = (float)(1 + ComputeMonthDrawPointXCoordinate(dateRange, srcOneSqcResult[i].SqcDate, 
                    drawQcType == MonthlyQCPoint.OnePointPerDay || drawQcType == MonthlyQCPoint.OnePointPerDaySingle));
                // A date with no slot returns −1 from the x lookup, which becomes x = 0 after the
                // 1-unit shift.
                coordinateValue.Y = isValidSqcResult ? ComputeMonthDrawPointYCoordinate(srcQCResult.Mean,
                    srcQCResult.SD, srcQCResult.DisplayRangeHigh, srcOneSqcResult[i].SqcValue) : 0;

                OneSqcDrawPoint item = new OneSqcDrawPoint
                {
                    IsValid = isValidSqcResult,
                    PointStatus = srcOneSqcResult[i].PointStatus,
                    SqcOperator = srcOneSqcResult[i].SqcOperator,
                    OrgSqcValue = srcOneSqcResult[i].SqcValue,
                    OrgSqcDate = srcOneSqcResult[i].SqcDate,
                    OrgIndex = i,
                    CoordValue = coordinateValue,
                    IsCurrent = srcOneSqcResult[i].IsCurrent
                };

                ComputeMonthDrawCurrentPoints(retDrawPoints, item, drawQcType);
            }

            return retDrawPoints.ToArray();
        }

        /// <summary>
        /// In the per-day types a point joins the existing entry for its day, which is rebuilt with
        /// the new point appended. Otherwise, or when the day is new, the point becomes a
        /// single-point entry. A rebuilt entry takes the newest point's full timestamp.
        /// </summary>
        private static void ComputeMonthDrawCurrentPoints(List<SqcDrawPoints> drawPoints, OneSqcDrawPoint insertPoint, MonthlyQCPoint drawQcType)
        {
            if (null == drawPoints)
            {
                return;
            }

            // FindIndex compares calendar days, so two points on one day join the same entry even
            // when their times differ.
            int insertDrawPointIndex = (drawQcType == MonthlyQCPoint.OnePointPerDay || MonthlyQCPoint.OnePointPerDaySingle == drawQcType)
                ? drawPoints.FindIndex(n => n.SqcDate.Date == insertPoint.OrgSqcDate.Date) : -1;

            // 同一天的
            if (insertDrawPointIndex >= 0)
            {
                var arrs = drawPoints[insertDrawPointIndex].GetDrawPointArr().ToList();
                arrs.Add(insertPoint);
                drawPoints[insertDrawPointIndex] = new SqcDrawPoints(insertPoint.OrgSqcDate, arrs.ToArray());
            }
            else
            {
                drawPoints.Add(new SqcDrawPoints(insertPoint.OrgSqcDate, new[] { insertPoint }));
            }
        }

        /// <summary>
        /// Maps a value to a row on a unit scale: mean at 4, each SD band one unit, +3SD at 1 and
        /// −3SD at 7. Values beyond ±3SD are pinned to 1 or 7 and do not go past them. The SD lines
        /// are clamped into 0..highLimit first. Example: mean 100, SD 10 and value 115 give 3 − 5 /
        /// 10 = 2.5.
        /// </summary>
        internal static float ComputeMonthDrawPointYCoordinate(double mean, double sd, double highLimit, double srcResult)
        {
            float y = float.MaxValue;

            double acturalMax = highLimit;      // 轴最大值

            double meanPlus1Sd = mean + sd;                   // 目标值 + 1SD
            double meanSub1Sd = mean - sd;                    // 目标值 - 1SD
            double meanPlus2Sd = mean + 2 * sd;               // 目标值 + 2SD
            double meanSub2Sd = mean - 2 * sd;                // 目标值 - 2SD
            double meanPlus3Sd = mean + 3 * sd;               // 目标值 + 3SD
            double meanSub3Sd = mean - 3 * sd;                // 目标值 - 3SD

            meanPlus1Sd = (meanPlus1Sd < 0) ? 0 : meanPlus1Sd;
            meanPlus1Sd = (meanPlus1Sd >= acturalMax) ? acturalMax : meanPlus1Sd;
            meanSub1Sd = (meanSub1Sd < 0) ? 0 : meanSub1Sd;
            meanSub1Sd = (meanSub1Sd >= acturalMax) ? acturalMax : meanSub1Sd;
            meanPlus2Sd = (meanPlus2Sd < 0) ? 0 : meanPlus2Sd;
            meanPlus2Sd = (meanPlus2Sd >= acturalMax) ? acturalMax : meanPlus2Sd;
            meanSub2Sd = (meanSub2Sd < 0) ? 0 : meanSub2Sd;
            meanSub2Sd = (meanSub2Sd >= acturalMax) ? acturalMax : meanSub2Sd;
            meanPlus3Sd = (meanPlus3Sd < 0) ? 0 : meanPlus3Sd;
            meanPlus3Sd = (meanPlus3Sd >= acturalMax) ? acturalMax : meanPlus3Sd;
            meanSub3Sd = (meanSub3Sd < 0) ? 0 : meanSub3Sd;
            meanSub3Sd = (meanSub3Sd >= acturalMax) ? acturalMax : meanSub3Sd;

            // 坐标轴划分
            double pixsapceplus3_2Sd = meanPlus3Sd - meanPlus2Sd;     // +3SD与+2SD之间的数值跨度
            double pixsapceplus2_1Sd = meanPlus2Sd - meanPlus1Sd;     // +2SD与+1SD之间的数值跨度
            double pixsapceplus1_0Sd = meanPlus1Sd - mean;       // +1SD与均值之间的数值跨度
            double pixsapceminus1_0Sd = mean - meanSub1Sd;     // 均值与-1SD之间的数值跨度
            double pixsapceminus2_1Sd = meanSub1Sd - meanSub2Sd;       // -1SD与-2SD之间的数值跨度
            double pixsapceminus3_2Sd = meanSub2Sd - meanSub3Sd;       // -2SD与-3SD之间的数值跨度

            int pixelPlus3Sd = 1;       // +3SD线的纵坐标
            int pixelPlus2Sd = 2;       // +2SD线的纵坐标
            int pixelPlus1Sd = 3;       // +1SD线的纵坐标
            int pixelMean = 4;          // 均值线的纵坐标
            int pixelMinus1Sd = 5;      // -1SD线的纵坐标
            int pixelMinus2Sd = 6;      // -2SD线的纵坐标
            int pixelMinus3Sd = 7;      // -3SD线的纵坐标

            const double doublePrecision = 0.000001;
            if (Math.Abs(srcResult - mean) <= doublePrecision)
            {
                y = pixelMean;
            }
            else if (srcResult > meanPlus3Sd)
            {
                // Unlike the pixel layouts, out-of-range values sit on the ±3SD rows themselves,
                // not one band beyond them.
                y = pixelPlus3Sd;
            }
            else if (srcResult < meanSub3Sd)
            {
                y = pixelMinus3Sd;
            }
            else if (srcResult <= meanPlus3Sd && srcResult > meanPlus2Sd)
            {
                if (pixsapceplus3_2Sd <= doublePrecision)
                {
                    // Collapsed-band midpoints use integer division: (1 + 2) / 2 is 1, not 1.5,
                    // and (7 + 6) / 2 is 6.
                    y = (pixelPlus3Sd + pixelPlus2Sd) / 2;
                }
                else
                {
                    y = (float)(pixelPlus2Sd - (srcResult - meanPlus2Sd) / pixsapceplus3_2Sd);
                }
            }
            else if (srcResult >= meanSub3Sd && srcResult < meanSub2Sd)
            {
                if (pixsapceminus3_2Sd <= doublePrecision)
                {
                    y = (pixelMinus3Sd + pixelMinus2Sd) / 2;
                }
                else
                {
                    y = (float)(pixelMinus2Sd + (meanSub2Sd - srcResult) / pixsapceminus3_2Sd);
                }
            }
            else if (srcResult <= meanPlus2Sd && srcResult > meanPlus1Sd)
            {
                if (pixsapceplus2_1Sd <= doublePrecision)
                {
                    y = (pixelPlus2Sd + pixelPlus1Sd) / 2;
                }
                else
                {
                    y = (float)(pixelPlus1Sd - (srcResult - meanPlus1Sd) / pixsapceplus2_1Sd);
                }
            }
            else if (srcResult >= meanSub2Sd && srcResult < meanSub1Sd)
            {
                if (pixsapceminus2_1Sd <= doublePrecision)
                {
                    y = (pixelMinus2Sd + pixelMinus1Sd) / 2;
                }
                else
                {
                    y = (float)(pixelMinus1Sd + (meanSub1Sd - srcResult) / pixsapceminus2_1Sd);
                }
            }
            else if (srcResult <= meanPlus1Sd && srcResult > mean)
            {
                if (pixsapceplus1_0Sd <= doublePrecision)
                {
                    y = (pixelPlus1Sd + pixelMean) / 2;
                }
                else
                {
                    y = (float)(pixelMean - (srcResult - mean) / pixsapceplus1_0Sd);
                }
            }
            else if (srcResult >= meanSub1Sd && srcResult < mean)
            {
                if (pixsapceminus1_0Sd <= doublePrecision)
                {
                    y = (pixelMinus1Sd + pixelMean) / 2;
                }
                else
                {
                    y = (float)(pixelMean + (mean - srcResult) / pixsapceminus1_0Sd);
                }
            }
            else
            {
                y = pixelMean;
            }

            return y;
        }

        /// <summary>
        /// 计算点的横坐标
        /// </summary>
        /// <param name="dateRange">绘制的日期范围，根据起始日期和中间的所有日期计算的信息</param>
        /// <param name="date">待查找的日期</param>
        /// <param name="onePointPerDay">是否每天一个点</param>
        /// <returns></returns>
        internal static int ComputeMonthDrawPointXCoordinate(List<MonthlyQCDatetime> dateRange, DateTime date, bool onePointPerDay)
        {
            // Per-day mode returns the first slot for the date, while All mode returns the first
            // slot for the date that is not yet Used. Either way the slot found is marked Used,
            // and −1 means no slot.
            int ret = -1;

            if (onePointPerDay)
            {
                // Slot Time values carry beginTime's time of day, so matching always compares
                // .Date on both sides.
                ret = dateRange.FindIndex(n => n.Time.Date == date.Date);
            }
            else
            {
                ret = dateRange.FindIndex(n => n.Time.Date == date.Date && false == n.Used);
            }
            if (ret >= 0)
            {
                dateRange[ret].Used = true;
            }

            return ret;
        }


        /// <summary>
        /// 计算绘制的起始时间和终止时间
        /// </summary>
        /// <param name="drawQCData"></param>
        /// <param name="beginTime"></param>
        /// <param name="endTime"></param>
        /// <returns></returns>
        internal static bool ComputeDrawPointsBeninAndEndTime(List<SqcResult> drawQCData, out DateTime beginTime, out DateTime endTime, bool drawOneMonth)
        {
            // Only the first and last entries of each non-null, non-empty lot are collected, and
            // after sorting the extremes become the range. With drawOneMonth the start moves to
            // midnight on the 1st of its month. Returns false when no lot has entries.
            beginTime = DateTime.Now;
            endTime = DateTime.Now;

            if (null == drawQCData || drawQCData.Count <= 0)
            {
                return false;
            }

            List<DateTime> timeArr = new List<DateTime>();
            for (int i = 0; i < drawQCData.Count; i++)
            {
                if (null == drawQCData[i])
                {
                    continue;
                }
                OneSqcResult[] srcValues = drawQCData[i].GetSqcResult();
                if (null == srcValues || srcValues.Length <= 0)
                {
                    continue;
                }
                timeArr.Add(srcValues[0].SqcDate);
                timeArr.Add(srcValues[srcValues.Length - 1].SqcDate);
            }

            if (timeArr.Count <= 0)
            {
                return false;
            }

            timeArr.Sort();
            beginTime = timeArr[0];
            endTime = timeArr[timeArr.Count - 1];

            if (drawOneMonth)
            {
                beginTime = new DateTime(beginTime.Year, beginTime.Month, 1);
            }

            return true;
        }

        /// <summary>
        /// 计算绘图区域需要绘制的日期范围
        /// </summary>
        /// <param name="drawQCData"></param>
        /// <param name="beginTime"></param>
        /// <param name="endTime"></param>
        /// <returns></returns>
        internal static List<MonthlyQCDatetime> ComputeDrawPointsTimeRange(List<SqcResult> drawQCData, DateTime beginTime, DateTime endTime, bool onePointPerDay)
        {
            // Slots are generated day by day from beginTime through endTime's day, and each slot
            // keeps beginTime's time of day. Example in All mode: lot 1 with 3 points on the 5th
            // and lot 2 with 2 give three slots for the 5th.
            List<MonthlyQCDatetime> ret = new List<MonthlyQCDatetime>();
            for (DateTime t = beginTime; t.Date <= endTime.Date; t = t.AddDays(1))
            {
                if (false == onePointPerDay)
                {
                    int maxPointsCountDay = ComputeMaxDrawPointsCountOnOneDay(drawQCData, t);
                    for (int i = 0; i < maxPointsCountDay; i++)
                    {
                        MonthlyQCDatetime item = new MonthlyQCDatetime();
                        item.Time = t;
                        ret.Add(item);
                    }
                }
                else
                {
                    MonthlyQCDatetime item = new MonthlyQCDatetime();
                    item.Time = t;
                    ret.Add(item);
                }
            }

            return ret;
        }


        /// <summary>
        /// 计算 当前 横坐标具有相同天的最大点位数量
        /// </summary>
        /// <param name="drawQCData"></param>
        /// <param name="drawDate"></param>
        /// <returns></returns>
        internal static int ComputeMaxDrawPointsCountOnOneDay(List<SqcResult> drawQCData, DateTime drawDate)
        {
            // Returns the largest per-lot count of points on drawDate and never less than 1, so a
            // day with no points still gets one slot.
            const int MinCount = 1;

            List<int> dayPointCount = new List<int>();
            if (null == drawQCData)
            {
                return MinCount;
            }

            int tempCount = int.MinValue;
            OneSqcResult[] tempOneSqcResult = null;

            foreach (SqcResult item in drawQCData)
            {
                if (null == item)
                {
                    continue;
                }
                tempOneSqcResult = item.GetSqcResult();
                if (null == tempOneSqcResult || tempOneSqcResult.Length <= 0)
                {
                    continue;
                }
                List<OneSqcResult> oneResults = tempOneSqcResult.ToList();
                tempCount = oneResults.Count(n => n.SqcDate.Date == drawDate.Date);
                dayPointCount.Add(tempCount);
            }

            if (dayPointCount.Count <= 0)
            {
                return MinCount;
            }

            // After sorting ascending, the last element is the maximum. A maximum of 0 means no
            // lot has points that day, which falls back to the minimum of 1.
            dayPointCount.Sort();
            if (dayPointCount[dayPointCount.Count - 1] <= 0)
            {
                return MinCount;
            }

            return dayPointCount[dayPointCount.Count - 1];
        }
        #endregion

        #endregion

        #endregion
    }
}
