/*
 * Grid for a history-trend view that lays out comment, diagnosis and graph sections as runs of
 * rows and paints those runs in merged columns as single areas. The comment, diagnosis and
 * micro-parameter sections start at fixed rows 0, 8 and 16. SetShowGraphTypes decides which graph
 * blocks exist and where they sit, and returns how many rows they need; the Is...SectionCell
 * queries then map a row index back to its section. Merged extents come from string Tags:
 * consecutive cells in a comment or graph column with the same non-empty Tag form one area, and
 * header cells with the same Tag form one header. OnCellPainting draws headers, comment-section
 * title cells and the current row in merged columns itself, and leaves every other cell to the
 * base grid.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Quavito.Hematology.Logger;
using Quavito.Hematology.PublicControls;
using Quavito.Hematology.Utility;
using System.Linq;
using System.Drawing.Drawing2D;
using System.Drawing.Text;

using Quavito.Hematology.CommonTypes;
namespace LabXpertDmuClient
{
    using Quavito.Hematology.LabXpertServices;
    public class HistoryTrendAllInfoDataGridView : MRDataGridView
    {
        #region 同部类

        /// <summary>
        /// 用于记录图标／注释起始行进止行对(包括两个行序列)
        /// </summary>
        private class StartEndRowIndex : IEquatable<StartEndRowIndex>
        {
            #region Fields

            /// <summary>
            /// 起始行序列
            /// </summary>
            private int startRowIndex;

            /// <summary>
            /// 终止行序列
            /// </summary>
            private int endRowIndex;

            #endregion Fields

            #region ctor

            public StartEndRowIndex(int srcStartRowIndex, int srcEndRowIndex)
            {
                this.startRowIndex = srcStartRowIndex;
                this.endRowIndex = srcEndRowIndex;
            }

            #endregion ctor

            #region Properties

            /// <summary>
            /// 起始行序列
            /// </summary>
            public int StartRowIndex
            {
                get
                {
                    return this.startRowIndex;
                }
            }

            /// <summary>
            /// 终止行序列
            /// </summary>
            public int EndRowIndex
            {
                get
                {
                    return this.endRowIndex;
                }
            }

            /// <summary>
            /// 返回与自己不相等的起始行己终止行
            /// </summary>
            public static StartEndRowIndex Empty
            {
                // Builds a new instance on every read, so checks against Empty go through the
                // overloaded == and != operators, not reference identity.
                get
                {
                    return new StartEndRowIndex(-1, -1);
                }
            }
            #endregion Properties

            #region Operator
            /// <summary>
            /// 重载”==“
            /// </summary>
            /// <param name="obj1"></param>
            /// <param name="obj2"></param>
            /// <returns></returns>
            public static bool operator ==(StartEndRowIndex obj1, StartEndRowIndex obj2)
            {
                return ObjectHelper.Equals<StartEndRowIndex>(obj1, obj2);
            }

            /// <summary>
            /// 重载“!=”
            /// </summary>
            /// <param name="obj1"></param>
            /// <param name="obj2"></param>
            /// <returns></returns>
            public static bool operator !=(StartEndRowIndex obj1, StartEndRowIndex obj2)
            {
                return !ObjectHelper.Equals<StartEndRowIndex>(obj1, obj2);
            }
            #endregion Operator

            #region IsBetweenStartIndexAndEndIndex
            /// <summary>
            /// 判断某行序列是否在起始行与终止行之间
            /// </summary>
            /// <param name="index">行序列</param>
            /// <returns>bool</returns>
            public bool IsBetweenStartIndexAndEndIndex(int index)
            {
                // Both ends are inclusive, so the range (4, 9) covers rows 4 through 9, six rows
                // in all. The Empty range (-1, -1) still contains -1.
                return index >= this.startRowIndex && index <= this.endRowIndex;
            }
            #endregion IsBetweenStartIndexAndEndIndex

            #region IEquatable<StartEndRowIndexStartEndRowIndexobj> interface

            /// <summary>
            /// A null argument is never equal, and two pairs are equal only when both ends match.
            /// GetHashCode hashes only the start, which equal pairs always share, so it stays
            /// consistent with this method.
            /// </summary>
            public bool Equals(StartEndRowIndex other)
            {
                if (ReferenceEquals(other, null) == true) 
                {
                    return false;
                }
                return this.startRowIndex == other.startRowIndex && this.endRowIndex == other.endRowIndex;
            }

            public override bool Equals(object obj)
            {
                return this.Equals(obj as StartEndRowIndex);
            }

            public override int GetHashCode()
            {
                return this.startRowIndex.GetHashCode();
            }
            #endregion IEquatable<StartEndRowIndex> interface
        }
        #endregion 同部类

        #region 字段

        /// <summary>
        /// 参数列的Tag标志
        /// </summary>
        private const string parameterColTag = "ParameterCol";

        /// <summary>
        /// 注释列的Tag标志
        /// </summary>
        private const string commentColTag = "CommentCol";

        /// <summary>
        /// 图形列的Tag标志
        /// </summary>
        private const string graphColTag = "GraphCol";

        /// <summary>
        /// 列头的背景图片键值
        /// </summary>
        private const string ColumnHeaderCellImage = "SortBar2";

        /// <summary>
        /// 一个直方图占用的行数
        /// </summary>
        private const int singleHistGrpahRowCount = 4;

        /// <summary>
        /// 单个Bitmap直方图的行数
        /// </summary>
        private const int singleBitmapHistGrpahRowCount = 6;

        /// <summary>
        /// 单个散点图的行数
        /// </summary>
        private const int singleScatterGraphRowCount = 6;

        /// <summary>
        /// 注释信息在空白列中开始/终止行
        /// </summary>
        private StartEndRowIndex commentRowIndexPair = new StartEndRowIndex(0, 7);

        /// <summary>
        /// 诊断信息在空白列中开始/终止行
        /// </summary>
        private StartEndRowIndex diagnosisRowIndexPair = new StartEndRowIndex(8, 15);

        /// <summary>
        /// 微点提示在空白列中开始/终止行
        /// </summary>
        private StartEndRowIndex microParameterRowIndexPair = new StartEndRowIndex(16, 16);

        /// <summary>
        /// 表示从表格第一行插入用于存放WBC直方图的行数
        /// </summary>
        private StartEndRowIndex wbcImageRowIndexPair = StartEndRowIndex.Empty;

        /// <summary>
        /// 用于存放RBC直方图的起始/终止行
        /// </summary>
        private StartEndRowIndex rbcImageRowIndexPair = StartEndRowIndex.Empty;

        /// <summary>
        /// 用于存放PLT直方图的起始/终止行
        /// </summary>
        private StartEndRowIndex pltImageRowIndexPair = StartEndRowIndex.Empty;

        /// <summary>
        /// 用于存放DIFF散点图的起始/终止行
        /// </summary>
        private StartEndRowIndex diffImageRowIndexPair = StartEndRowIndex.Empty;

        /// <summary>
        /// 用于存放WNB散点图的起始/终止行
        /// </summary>
        private StartEndRowIndex wnbImageRowIndexPair = StartEndRowIndex.Empty;

        /// <summary>
        /// 用于存放RET散点图的起始/终止行
        /// </summary>
        private StartEndRowIndex retImageRowIndexPair = StartEndRowIndex.Empty;

        /// <summary>
        /// 用于存放BASO散点图的起始/终止行
        /// </summary>
        private StartEndRowIndex basoImageRowIndexPair = StartEndRowIndex.Empty;

        /// <summary>
        /// 用于存放NRBC散点图的起始/终止行
        /// </summary>
        private StartEndRowIndex nrbcImageRowIndexPair = StartEndRowIndex.Empty;

        /// <summary>
        /// 用于存放RetExt散点图的起始/终止行
        /// </summary>
        private StartEndRowIndex retExtImageRowIndexPair = StartEndRowIndex.Empty;

        /// <summary>
        /// 用于存放PLT-O散点图的起始/终止行
        /// </summary>
        private StartEndRowIndex pltOImageRowIndexPair = StartEndRowIndex.Empty;

        /// <summary>
        /// 单元格背景颜色
        /// </summary>
        private Color titleCellBackColor = Color.FromArgb(0xEA, 0xF1, 0xF7);
        #endregion

        #region Ctor
        /// <summary>
        /// HistoryTrendAllInfoDataGridView构造函数
        /// </summary>
        public HistoryTrendAllInfoDataGridView()
        {
            // Double buffering cuts flicker from the whole-grid repaint that OnScroll requests.
            // Built-in cell borders are switched off because the custom painters below draw their
            // own separator lines.
            this.DoubleBuffered = true;
            AllowUserToAddRows = false;
            AllowUserToDeleteRows = false;
            AllowUserToResizeColumns = false;
            AllowUserToResizeRows = false;
            ShowCellToolTips = false;
            this.CellBorderStyle = DataGridViewCellBorderStyle.None;
        }
        #endregion

        #region 公共属性

        /// <summary>
        /// 获取参数列的Tag标志
        /// </summary>
        public string ParameterColTag
        {
            get
            {
                return parameterColTag;
            }
        }

        /// <summary>
        /// 获取备注列的Tag标志
        /// </summary>
        public string CommentColTag
        {
            get
            {
                return commentColTag;
            }
        }

        /// <summary>
        /// 获取图形列的Tag标志
        /// </summary>
        public string GraphColTag
        {
            get
            {
                return graphColTag;
            }
        }
        #endregion

        #region 公共方法

        /// <summary>
        /// 判断当前给定行是否属于备注信息区，除掉提示区
        /// </summary>
        /// <param name="rowIndex">行序列</param>
        /// <returns>bool</returns>
        public bool IsCommentSectionContentCell(int rowIndex)
        {
            // Row 0 is the comment title, so the content rows are 1 to 7. The diagnosis and
            // micro-parameter checks below use the same split into a title row and content rows.
            return rowIndex > this.commentRowIndexPair.StartRowIndex && rowIndex <= this.commentRowIndexPair.EndRowIndex;
        }

        /// <summary>
        /// 是否是备注信息开始行
        /// </summary>
        /// <param name="rowIndex">行序列</param>
        /// <returns>备注信息开始行返回true 否则返回false</returns>
        public bool IsCommentSectionTitleCell(int rowIndex)
        {
            return rowIndex == this.commentRowIndexPair.StartRowIndex;
        }

        /// <summary>
        /// 判断当前给定行是否属于诊断信息区
        /// </summary>
        /// <param name="rowIndex">行序列</param>
        /// <returns>bool</returns>
        public bool IsDiagnosisSectionContentCell(int rowIndex)
        {
            // With the pair (8, 15), rows 9 to 15 count as diagnosis content, while row 8 is the
            // diagnosis title.
            return rowIndex > this.diagnosisRowIndexPair.StartRowIndex && rowIndex <= this.diagnosisRowIndexPair.EndRowIndex;
        }

        /// <summary>
        /// 是否是诊断信息开始行
        /// </summary>
        /// <param name="rowIndex">行序列</param>
        /// <returns>诊断信息开始行返回true 否则返回false</returns>        
        public bool IsDiagnosisSectionTitleCell(int rowIndex)
        {
            return rowIndex == this.diagnosisRowIndexPair.StartRowIndex;
        }

        /// <summary>
        /// 判断当前给定行是否属于微点提示信息区
        /// </summary>
        /// <param name="rowIndex">行序列</param>
        /// <returns>bool</returns>
        public bool IsMicroParameterSectionContentCell(int rowIndex)
        {
            // This check has no upper bound, so every row after 16 counts as micro-parameter
            // content.
            return rowIndex > this.microParameterRowIndexPair.StartRowIndex;
        }

        /// <summary>
        /// 是否是微点提示开始行
        /// </summary>
        /// <param name="rowIndex">行序列</param>
        /// <returns>微点提示信息开始行返回true 否则返回false</returns>
        public bool IsMicroParameterSectionTitleCell(int rowIndex)
        {
            return rowIndex == this.microParameterRowIndexPair.StartRowIndex;
        }

        /// <summary>
        /// 是否PC图区
        /// </summary>
        /// <param name="rowIndex">行序列</param>
        /// <returns>PC图区，返回true</returns>
        public bool IsDiffImageSectionCell(int rowIndex)
        {
            // The Empty check is needed because the unset range (-1, -1) would otherwise report
            // row -1, the header row index, as inside it. Every graph query below follows the same
            // pattern.
            return this.diffImageRowIndexPair != StartEndRowIndex.Empty && this.diffImageRowIndexPair.IsBetweenStartIndexAndEndIndex(rowIndex);
        }

        /// <summary>
        /// 是否WNB图区
        /// </summary>
        /// <param name="rowIndex">行序列</param>
        /// <returns>WNB图区，返回true</returns>
        public bool IsWnbImageSectionCell(int rowIndex)
        {
            return this.wnbImageRowIndexPair != StartEndRowIndex.Empty && this.wnbImageRowIndexPair.IsBetweenStartIndexAndEndIndex(rowIndex);
        }

        /// <summary>
        /// 是否WBC图区
        /// </summary>
        /// <param name="rowIndex">行序列</param>
        /// <returns>WBC图区，返回true</returns>
        public bool IsWbcImageSectionCell(int rowIndex)
        {
            return this.wbcImageRowIndexPair != StartEndRowIndex.Empty && this.wbcImageRowIndexPair.IsBetweenStartIndexAndEndIndex(rowIndex);
        }

        /// <summary>
        /// 是否Rbc图区
        /// </summary>
        /// <param name="rowIndex">行序列</param>
        /// <returns>Rbc图区，返回true</returns>
        public bool IsRbcImageSectionCell(int rowIndex)
        {
            return this.rbcImageRowIndexPair != StartEndRowIndex.Empty && this.rbcImageRowIndexPair.IsBetweenStartIndexAndEndIndex(rowIndex);
        }

        /// <summary>
        /// 是否Plt图区
        /// </summary>
        /// <param name="rowIndex">行序列</param>
        /// <returns>Plt图区，返回true</returns>
        public bool IsPltImageSectionCell(int rowIndex)
        {
            return this.pltImageRowIndexPair != StartEndRowIndex.Empty && this.pltImageRowIndexPair.IsBetweenStartIndexAndEndIndex(rowIndex);
        }

        /// <summary>
        /// 是否Ret图区
        /// </summary>
        /// <param name="rowIndex">行序列</param>
        /// <returns>Ret图区，返回true</returns>
        public bool IsRetImageSectionCell(int rowIndex)
        {
            return this.retImageRowIndexPair != StartEndRowIndex.Empty && this.retImageRowIndexPair.IsBetweenStartIndexAndEndIndex(rowIndex);
        }

        /// <summary>
        /// 是否是Baso图区
        /// </summary>
        /// <param name="rowIndex">行序列</param>
        /// <returns>Baso图区，返回true</returns>        
        public bool IsBasoImageSectionCell(int rowIndex)
        {
            return this.basoImageRowIndexPair != StartEndRowIndex.Empty && this.basoImageRowIndexPair.IsBetweenStartIndexAndEndIndex(rowIndex);
        }

        /// <summary>
        /// 是否是Nrbc图区
        /// </summary>
        /// <param name="rowIndex">行序列</param>
        /// <returns>Nrbc图区，返回true</returns>        
        public bool IsNrbcImageSectionCell(int rowIndex)
        {
            return this.nrbcImageRowIndexPair != StartEndRowIndex.Empty && this.nrbcImageRowIndexPair.IsBetweenStartIndexAndEndIndex(rowIndex);
        }

        /// <summary>
        /// 是否RetExt图区
        /// </summary>
        /// <param name="rowIndex">行序列</param>
        /// <returns>RetExt图区</returns>        
        public bool IsRetExtImageSectionCell(int rowIndex)
        {
            return this.retExtImageRowIndexPair != StartEndRowIndex.Empty && this.retExtImageRowIndexPair.IsBetweenStartIndexAndEndIndex(rowIndex);
        }


        public bool IsPltOImageSectionCell(int rowIndex)
        {
            return this.pltOImageRowIndexPair != StartEndRowIndex.Empty && this.pltOImageRowIndexPair.IsBetweenStartIndexAndEndIndex(rowIndex);
        }   

        /// <summary>
        /// 获取合并单元Rectangle
        /// </summary>
        /// <param name="colIndex">列索引</param>
        /// <param name="rowIndex">行索引</param>
        /// <returns>合并单元矩形域</returns>
        public Rectangle GetMergeRectangle(int colIndex, int rowIndex)
        {
            try
            {
                // Indices outside the grid give Rectangle.Empty instead of throwing.
                if (!this.CheckRowIndexColumnIndexValid(colIndex, rowIndex))
                {
                    return Rectangle.Empty;
                }

                int topRowIndex = rowIndex;
                int bottomRowIndex = rowIndex;
                this.GetMergeRowIndexs(colIndex, rowIndex, out topRowIndex, out bottomRowIndex);
                // Passing false requests the cell's full rectangle rather than the part clipped to
                // the display area, so the row-height arithmetic below lines up with whole rows.
                var oldRect = this.GetCellDisplayRectangle(colIndex, rowIndex, false);
                var top = oldRect.Top;
                // The top moves up by the heights of the run's rows above rowIndex, and the height
                // is the sum of every row in the run. With rows 4 to 9 each 20 pixels high and row
                // 6 displayed at y=100, the result starts at y=60 and is 120 pixels high.
                for (int indexRow = topRowIndex; indexRow < rowIndex; ++indexRow)
                {
                    top -= this.Rows[indexRow].Height;
                }

                var height = default(int);
                for (int indexRow = topRowIndex; indexRow <= bottomRowIndex; ++indexRow)
                {
                    height += this.Rows[indexRow].Height;
                }

                return new Rectangle(oldRect.Left, top, oldRect.Width, height);
            }
            catch (Exception ex)
            {
                // The exception is always logged; critical ones are then rethrown, and any other
                // gives the caller Rectangle.Empty.
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                if (ExceptionHelper.IsCritialException(ex))
                {
                    throw;
                }
                return Rectangle.Empty;
            }
        }

        /// <summary>
        /// 判断给定列是否需要合并
        /// </summary>
        /// <param name="colIndex">列索引</param>
        /// <returns>给定列索是否需要合并</returns>
        public bool CheckColumnNeedMerge(int colIndex)
        {
            int columnCount = this.ColumnCount;
            if (colIndex < 0 || colIndex >= columnCount)
            {
                return false;
            }

            DataGridViewColumn col = this.Columns[colIndex];
            // Only columns tagged with the comment or graph tag merge, so parameter columns and
            // untagged columns never do. A column Tag that is not a string makes this cast throw.
            string colTag = col.Tag == null ? string.Empty : (string)col.Tag;
            return colTag == commentColTag || colTag == graphColTag;
        }

        /// <summary>
        /// 是否MergeRect最后一个Cell
        /// </summary>
        /// <param name="columnIndex">列索引</param>
        /// <param name="rowIndex">行索引</param>
        /// <returns>MergeRect最后一个Cell，返回true</returns>
        public bool IsMergeRectLastCell(int columnIndex, int rowIndex)
        {
            if (!this.CheckColumnNeedMerge(columnIndex))
            {
                // A column that does not merge has one-cell areas, so every one of its cells
                // counts as the last cell of its area.
                return true;
            }

            var col = this.Columns[columnIndex];
            var colTag = col.Tag == null ? string.Empty : (string)col.Tag;
            // This branch uses the fixed section end rows, not the cell Tags that
            // GetMergeRowIndexs reads.
            if (colTag == this.CommentColTag)
            {
                // 注释在扫配或诊断提示或最后一行，认为是MergeRect的最后一个单元格
                return rowIndex == this.commentRowIndexPair.EndRowIndex
                    || rowIndex == this.diagnosisRowIndexPair.EndRowIndex
                    || rowIndex == this.RowCount - 1;
            }

            // An unset graph pair has EndRowIndex -1, which no real row matches, so only blocks
            // placed by SetShowGraphTypes can end an area. With Wbc at (0, 3) and Diff at (4, 9),
            // rows 3 and 9 qualify, as does the grid's last row.
            return colTag == this.GraphColTag 
                && (rowIndex == this.diffImageRowIndexPair.EndRowIndex
                || rowIndex == this.pltImageRowIndexPair.EndRowIndex
                || rowIndex == this.wnbImageRowIndexPair.EndRowIndex
                || rowIndex == this.wbcImageRowIndexPair.EndRowIndex
                || rowIndex == this.rbcImageRowIndexPair.EndRowIndex
                || rowIndex == this.retImageRowIndexPair.EndRowIndex
                || rowIndex == this.basoImageRowIndexPair.EndRowIndex
                || rowIndex == this.nrbcImageRowIndexPair.EndRowIndex
                || rowIndex == this.retExtImageRowIndexPair.EndRowIndex
                || rowIndex == this.pltOImageRowIndexPair.EndRowIndex
                || rowIndex == this.RowCount - 1);
        }

        /// <summary>
        /// 设置需要显示的直方图类型
        /// </summary>
        /// <param name="graphTypes">需要显示的直方图类型</param>
        /// <param name="graphData">图形数据，如果有此数据说明当前记录支持显示Bitmap直方图</param>
        /// <returns>设置完成之后Datagridview的行数量</returns>
        public int SetShowGraphTypes(GraphDataType[] graphTypes, GraphData graphData)
        {
            // Every pair is reset first, so a graph type left out of this call loses its rows even
            // if an earlier call had placed it.
            this.wbcImageRowIndexPair = StartEndRowIndex.Empty;
            this.rbcImageRowIndexPair = StartEndRowIndex.Empty;
            this.pltImageRowIndexPair = StartEndRowIndex.Empty;
            this.diffImageRowIndexPair = StartEndRowIndex.Empty;
            this.wnbImageRowIndexPair = StartEndRowIndex.Empty;
            this.retImageRowIndexPair = StartEndRowIndex.Empty;
            this.basoImageRowIndexPair = StartEndRowIndex.Empty;
            this.nrbcImageRowIndexPair = StartEndRowIndex.Empty;
            this.retExtImageRowIndexPair = StartEndRowIndex.Empty;
            this.pltOImageRowIndexPair = StartEndRowIndex.Empty;

            if (graphTypes == null)
            {
                // A null array leaves every graph section unset and needs no rows. An empty array
                // reaches the same result through the checks below.
                return 0;
            }

            // Blocks are stacked from row 0 in a fixed order: Wbc, Rbc, Plt, Diff, Wnb, Ret, Baso,
            // Nrbc, RetExt, then PltO. The order of graphTypes has no effect, and rowCount always
            // holds the first free row.
            var rowCount = 0;

            if (graphTypes.Contains(GraphDataType.Wbc))
            {
                // A histogram takes 6 rows when graphData reports it as a bitmap and 4 rows
                // otherwise. The 4-row layout also applies when graphData is null or has no
                // histogram of that type.
                var bBitmapHistGraph = false;
                if (graphData != null)
                {
                    var wbcHist = graphData.GetsHistogram(GraphDataType.Wbc);
                    if (wbcHist != null)
                    {
                        bBitmapHistGraph = wbcHist.IsBmp;
                    }
                }
                this.wbcImageRowIndexPair = new StartEndRowIndex(0, bBitmapHistGraph ? singleBitmapHistGrpahRowCount - 1 : singleHistGrpahRowCount - 1);
                rowCount += bBitmapHistGraph ? singleBitmapHistGrpahRowCount : singleHistGrpahRowCount;
            }

            if (graphTypes.Contains(GraphDataType.Rbc))
            {
                var bBitmapHistGraph = false;
                if (graphData != null)
                {
                    var rbcHist = graphData.GetsHistogram(GraphDataType.Rbc);
                    if (rbcHist != null)
                    {
                        bBitmapHistGraph = rbcHist.IsBmp;
                    }
                }
                // For example, a non-bitmap Wbc gives (0, 3) and leaves rowCount at 4; a bitmap
                // Rbc then gives (4, 9) and raises rowCount to 10.
                this.rbcImageRowIndexPair = new StartEndRowIndex(rowCount, rowCount + (bBitmapHistGraph ? singleBitmapHistGrpahRowCount - 1 : singleHistGrpahRowCount - 1));
                rowCount += bBitmapHistGraph ? singleBitmapHistGrpahRowCount : singleHistGrpahRowCount;
            }

            if (graphTypes.Contains(GraphDataType.Plt))
            {
                var bBitmapHistGraph = false;
                if (graphData != null)
                {
                    var pltHist = graphData.GetsHistogram(GraphDataType.Plt);
                    if (pltHist != null)
                    {
                        bBitmapHistGraph = pltHist.IsBmp;
                    }
                }
                this.pltImageRowIndexPair = new StartEndRowIndex(rowCount, rowCount + (bBitmapHistGraph ? singleBitmapHistGrpahRowCount - 1 : singleHistGrpahRowCount - 1));
                rowCount += bBitmapHistGraph ? singleBitmapHistGrpahRowCount : singleHistGrpahRowCount;
            }

            if (graphTypes.Contains(GraphDataType.Diff))
            {
                // Scatter graphs always take 6 rows. Continuing the example, Diff gets (10, 15)
                // and rowCount becomes 16.
                this.diffImageRowIndexPair = new StartEndRowIndex(rowCount, rowCount + singleScatterGraphRowCount - 1);
                rowCount += singleScatterGraphRowCount;
            }

            if (graphTypes.Contains(GraphDataType.Wnb))
            {
                this.wnbImageRowIndexPair = new StartEndRowIndex(rowCount, rowCount + singleScatterGraphRowCount - 1);
                rowCount += singleScatterGraphRowCount;
            }

            if (graphTypes.Contains(GraphDataType.Ret))
            {
                this.retImageRowIndexPair = new StartEndRowIndex(rowCount, rowCount + singleScatterGraphRowCount - 1);
                rowCount += singleScatterGraphRowCount;
            }

            if (graphTypes.Contains(GraphDataType.Baso))
            {
                this.basoImageRowIndexPair = new StartEndRowIndex(rowCount, rowCount + singleScatterGraphRowCount - 1);
                rowCount += singleScatterGraphRowCount;
            }

            if (graphTypes.Contains(GraphDataType.Nrbc))
            {
                this.nrbcImageRowIndexPair = new StartEndRowIndex(rowCount, rowCount + singleScatterGraphRowCount - 1);
                rowCount += singleScatterGraphRowCount;
            }

            if (graphTypes.Contains(GraphDataType.RetExt))
            {
                this.retExtImageRowIndexPair = new StartEndRowIndex(rowCount, rowCount + singleScatterGraphRowCount - 1);
                rowCount += singleScatterGraphRowCount;
            }


            if (graphTypes.Contains(GraphDataType.PltO))
            {
                this.pltOImageRowIndexPair = new StartEndRowIndex(rowCount, rowCount + singleScatterGraphRowCount - 1);
                rowCount += singleScatterGraphRowCount;
            }

            // The total is the last placed block's end row plus one, or 0 when nothing was placed.
            // A type listed twice in graphTypes is still placed only once, because each type is
            // tested once with Contains.
            return rowCount;
        }
        #endregion

        #region 重写基类函数

        /// <summary>
        /// 处理滚动事件
        /// </summary>
        /// <param name="e">事件参数</param>
        protected override void OnScroll(ScrollEventArgs e)
        {
            base.OnScroll(e);
            // Repaints the whole grid after scrolling. Areas that span several rows or columns
            // take their rectangles from neighbouring cells, so they are redrawn whole rather than
            // only in the strip scrolled into view.
            this.Invalidate();
        }

        /// <summary>
        /// 处理绘制单元格事件
        /// </summary>
        /// <param name="e">绘制单元格事件参数</param>
        protected override void OnCellPainting(DataGridViewCellPaintingEventArgs e)
        {
            // Computed once up front because it steers both the second and third branches. It is
            // false for any column index outside the grid.
            bool isCommenColTitleCell = this.IsCommentColTitleCell(e.ColumnIndex, e.RowIndex);
            if (e.RowIndex == -1 && e.ColumnIndex >= 0)
            {
                // Row -1 with a real column is a column header cell, and it is drawn across its
                // whole merged header span.
                this.OnCustomPaintColumnHeader(e);
            }
            else if (this.IsCurrentRow(e.RowIndex)
                && this.CheckColumnNeedMerge(e.ColumnIndex)
                && !isCommenColTitleCell)
            {
                // In the current row of a merged column, the background is painted without the
                // selection colour and the content is drawn over it. As a result, the selected row
                // does not highlight comment or graph areas.
                e.PaintBackground(e.ClipBounds, false);
                e.PaintContent(e.CellBounds);
                e.Handled = true;
            }
            else if (isCommenColTitleCell)
            {
                this.OnCustomPaintCommentColTitleCell(e);
            }
            else
            {
                base.OnCellPainting(e);
            }
        }
        #endregion

        #region 私有方法

        /// <summary>
        /// 获取MergeRow行索
        /// </summary>
        /// <param name="colIndex">列索引</param>
        /// <param name="rowIndex">行索引</param>
        /// <param name="topRowIndex">表示给定行索引指定的开始行索引</param>
        /// <param name="bottomRowIndex">表示给定行索引指定的结束行索引</param>
        private void GetMergeRowIndexs(int colIndex, int rowIndex, out int topRowIndex, out int bottomRowIndex)
        {
            // Both outputs start at rowIndex, which is what invalid indices or a non-merging
            // column return.
            topRowIndex = rowIndex;
            bottomRowIndex = rowIndex;
            if (!this.CheckRowIndexColumnIndexValid(colIndex, rowIndex))
            {
                return;
            }

            var needMerge = this.CheckColumnNeedMerge(colIndex);
            if (!needMerge)
            {
                return;
            }

            // Walks upward while the cell above has the same non-empty Tag as the cell at
            // rowIndex, and on the first mismatch steps back to the last matching row. If every
            // row above matches, the loop ends at -1, which the clamp below turns into 0.
            topRowIndex = rowIndex - 1;
            while (topRowIndex >= 0)
            {
                if (!this.CheckSameColTwoCellTagEqual(colIndex, rowIndex, topRowIndex))
                {
                    topRowIndex += 1;
                    break;
                }

                topRowIndex--;
            }

            topRowIndex = topRowIndex < 0 ? 0 : topRowIndex;
            var rowCount = this.RowCount;
            // The downward walk mirrors the upward one. For Tags "", "A", "A", "A", "" in rows 0
            // to 4 with rowIndex 2, the run is top 1 and bottom 3; an empty Tag at rowIndex gives
            // a one-row run.
            bottomRowIndex = rowIndex + 1;
            while (bottomRowIndex < rowCount)
            {
                if (!this.CheckSameColTwoCellTagEqual(colIndex, rowIndex, bottomRowIndex))
                {
                    bottomRowIndex -= 1;
                    break;
                }

                bottomRowIndex++;
            }

            bottomRowIndex = bottomRowIndex >= rowCount ? rowCount - 1 : bottomRowIndex;
        }

        /// <summary>
        /// 判断给定列的两个行的Cell的Tag是否相等
        /// </summary>
        /// <param name="colIndex">列索引</param>
        /// <param name="cell1RowIndex">第一个给定的cell的行索引</param>
        /// <param name="cell2RowIndex">第二个给定的cell的行索引</param>
        /// <returns>相同返回真 否则返回假</returns>
        private bool CheckSameColTwoCellTagEqual(int colIndex, int cell1RowIndex, int cell2RowIndex)
        {
            var columnCount = this.ColumnCount;
            var rowCount = this.RowCount;
            // Any index outside the grid makes the two cells compare unequal.
            if (colIndex < 0 || colIndex >= this.ColumnCount || cell1RowIndex < 0 ||
                cell1RowIndex >= rowCount || cell2RowIndex < 0 || cell2RowIndex >= rowCount)
            {
                return false;
            }

            var cell1Tag = this[colIndex, cell1RowIndex].Tag == null ? string.Empty : (string)this[colIndex, cell1RowIndex].Tag;
            var cell2Tag = this[colIndex, cell2RowIndex].Tag == null ? string.Empty : (string)this[colIndex, cell2RowIndex].Tag;
            // Two empty or null Tags compare unequal, so untagged cells never join a run. Any
            // non-null cell Tag must be a string, or the casts above throw.
            if (string.IsNullOrEmpty(cell1Tag) && string.IsNullOrEmpty(cell2Tag))
            {
                return false;
            }

            return cell1Tag == cell2Tag;
        }

        /// <summary>
        /// 检查给定行列索引是否有效
        /// </summary>
        /// <param name="columnIndex">列索引</param>
        /// <param name="rowIndex">行索引</param>
        /// <returns>有效，返回true</returns>
        private bool CheckRowIndexColumnIndexValid(int columnIndex, int rowIndex)
        {
            var columnCount = this.ColumnCount;
            var rowCount = this.RowCount;
            return columnIndex >= 0 && columnIndex < columnCount && rowIndex >= 0 && rowIndex < rowCount;
        }

        /// <summary>
        /// 用自定义方式绘制列头
        /// </summary>
        /// <param name="e">绘制头元素事件参数</param>
        private void OnCustomPaintColumnHeader(DataGridViewCellPaintingEventArgs e)
        {
            if (e == null)
            {
                return;
            }

            var colIndex = e.ColumnIndex;
            var gph = e.Graphics;
            // The image and text span the whole merged header, not just this column. Each column
            // in the span computes the same rectangle.
            var r = this.GetMergeHeaderCellRect(colIndex);
            DrawHelper.DrawImageScale(gph, ColumnHeaderCellImage, r);
            using (var cellRightBorderPen = new Pen(this.GridColor))
            {
                // Right is exclusive, so the line at Right - 1 falls on the last pixel inside the
                // header. It acts as the column separator because the grid's own cell borders are
                // switched off.
                gph.DrawLine(cellRightBorderPen, new Point(r.Right - 1, r.Top), new Point(r.Right - 1, r.Bottom));
            }

            if (e.Value != null)
            {
                using (var sf = new StringFormat())
                {
                    sf.Alignment = StringAlignment.Center;
                    sf.LineAlignment = StringAlignment.Center;
                    sf.Trimming = StringTrimming.EllipsisCharacter;
                    // The container restores the previous smoothing and text rendering settings at
                    // EndContainer, so the high-quality modes apply only to this header text.
                    var Container = gph.BeginContainer();
                    gph.SmoothingMode = SmoothingMode.HighQuality;
                    gph.TextRenderingHint = TextRenderingHint.ClearTypeGridFit;
                    using (Brush br = new SolidBrush(e.CellStyle.ForeColor))
                    {
                        gph.DrawString(e.Value.ToString(), e.CellStyle.Font, br, r, sf);
                    }

                    gph.EndContainer(Container);
                }
            }

            // Marking the event handled stops the base grid from painting its default header over
            // this drawing, including when there is no text.
            e.Handled = true;
        }

        /// <summary>
        /// 获取合并的头Rect
        /// </summary>
        /// <param name="colIndex">列索引</param>
        /// <returns>单元Rect</returns>
        public Rectangle GetMergeHeaderCellRect(int colIndex)
        {
            // Works like GetMergeRectangle but across columns. The left edge moves left by the
            // widths of the span's columns before colIndex, and the width is the total of all span
            // columns; with columns 2 to 4 each 80 pixels wide and column 3 displayed at x=300,
            // the result starts at x=220 and is 240 pixels wide.
            var leftColIndex = colIndex;
            var rightColIndex = colIndex;
            this.GetMergeHeaderCellColIndex(colIndex, out leftColIndex, out rightColIndex);

            var oldRect = this.GetCellDisplayRectangle(colIndex, -1, false);

            var left = oldRect.Left;
            for (int indexCol = leftColIndex; indexCol < colIndex; ++indexCol)
            {
                left -= this.Columns[indexCol].Width;
            }

            var width = default(int);
            for (int indexCol = leftColIndex; indexCol <= rightColIndex; ++indexCol)
            {
                width += this.Columns[indexCol].Width;
            }

            return new Rectangle(left, oldRect.Top, width, oldRect.Height);
        }

        /// <summary>
        /// 获取合并头的列索引
        /// </summary>
        /// <param name="colIndex">列索引</param>
        /// <param name="leftColIndex">表示给定列索引指定的合并头的左列索引</param>
        /// <param name="rightColIndex">表示给定列索引指定的合并头的右列索引</param>
        private void GetMergeHeaderCellColIndex(int colIndex, out int leftColIndex, out int rightColIndex)
        {
            // Uses the same scan as GetMergeRowIndexs but compares the header cell Tags of
            // neighbouring columns. An out-of-range colIndex comes back unchanged on both sides.
            leftColIndex = colIndex;
            rightColIndex = colIndex;
            var columnCount = this.ColumnCount;
            if (colIndex < 0 || colIndex >= this.ColumnCount)
            {
                return;
            }

            leftColIndex = colIndex - 1;
            while (leftColIndex >= 0)
            {
                if (!this.CheckTwoColumnHeaderCellTagEqual(leftColIndex, colIndex))
                {
                    leftColIndex = leftColIndex + 1;
                    break;
                }

                leftColIndex--;
            }

            // The left scan ends at -1 when every column to the left matches, and this clamp turns
            // that into 0; the right side is clamped the same way.
            leftColIndex = leftColIndex < 0 ? 0 : leftColIndex;
            rightColIndex = colIndex + 1;
            while (rightColIndex < columnCount)
            {
                if (!this.CheckTwoColumnHeaderCellTagEqual(rightColIndex, colIndex))
                {
                    rightColIndex = rightColIndex - 1;
                    break;
                }

                rightColIndex++;
            }

            rightColIndex = rightColIndex >= columnCount ? columnCount - 1 : rightColIndex;
        }

        /// <summary>
        /// 给定两个列头Tag是否相同
        /// </summary> 
        /// <param name="col1Index">列一索引</param>
        /// <param name="col2Index">列二索引</param>
        /// <returns>相同返回true 否则返回false </returns>
        private bool CheckTwoColumnHeaderCellTagEqual(int col1Index, int col2Index)
        {
            var columnCount = this.ColumnCount;
            if (col1Index < 0 || col1Index >= columnCount || col2Index < 0 || col2Index >= columnCount)
            {
                return false;
            }

            var col1Tag = this.Columns[col1Index].HeaderCell.Tag == null ? string.Empty : (string)this.Columns[col1Index].HeaderCell.Tag;
            var col2Tag = this.Columns[col2Index].HeaderCell.Tag == null ? string.Empty : (string)this.Columns[col2Index].HeaderCell.Tag;
            // Untagged headers never join each other, so each untagged column keeps its own
            // header. A HeaderCell.Tag that is not a string makes the casts above throw.
            if (string.IsNullOrEmpty(col1Tag) && string.IsNullOrEmpty(col2Tag))
            {
                return false;
            }

            return col1Tag == col2Tag;
        }

        /// <summary>
        /// 是否是当前选中行
        /// </summary>
        /// <param name="rowIndex">行索引</param>
        /// <returns>true:是当前选中行 false:不是当前选中行</returns>
        private bool IsCurrentRow(int rowIndex)
        {
            // Returns false when the grid has no current row.
            return this.CurrentRow != null && this.CurrentRow.Index == rowIndex;
        }

        /// <summary>
        /// 是否是备注列的标题区域
        /// </summary>
        /// <param name="columnIndex">列索引</param>
        /// <param name="rowIndex">行索引</param>
        /// <returns>true:是备注列的标题区域 false:不是备注列的标题区域</returns>
        private bool IsCommentColTitleCell(int columnIndex, int rowIndex)
        {
            if (columnIndex < 0 || columnIndex >= this.ColumnCount)
            {
                return false;
            }

            var col = this.Columns[columnIndex];
            var colTag = col.Tag == null ? string.Empty : (string)col.Tag;
            // Matches rows 0, 8 and 16 of the comment column, which are the title rows of the
            // comment, diagnosis and micro-parameter sections.
            return colTag == this.CommentColTag
                && (rowIndex == this.commentRowIndexPair.StartRowIndex
                || rowIndex == this.diagnosisRowIndexPair.StartRowIndex
                || rowIndex == this.microParameterRowIndexPair.StartRowIndex);
        }

        /// <summary>
        /// 用自定义方式绘制备注信息的标题单元
        /// </summary>
        /// <param name="e">绘制头元素事件参数</param>
        private void OnCustomPaintCommentColTitleCell(DataGridViewCellPaintingEventArgs e)
        {
            if (e == null)
            {
                return;
            }

            // Fills the cell with the fixed title colour, draws the content over it, then adds a
            // one-pixel line at Bottom - 1. That line stands in for the disabled grid borders as
            // the section separator.
            using (var brush = new SolidBrush(this.titleCellBackColor))
            {
                e.Graphics.FillRectangle(brush, e.CellBounds);
            }

            e.PaintContent(e.CellBounds);
            using (var p = new Pen(this.GridColor, 1f))
            {
                e.Graphics.DrawLine(
                    p,
                    e.CellBounds.Left,
                    e.CellBounds.Bottom - 1,
                    e.CellBounds.Right - 1,
                    e.CellBounds.Bottom - 1);
            }

            // Marking the event handled keeps the base grid from repainting the cell over this
            // custom drawing.
            e.Handled = true;
        }
        #endregion
    }
}
