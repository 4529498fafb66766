/*
 * Shows consistency results as a grid with one column per sample and one row per parameter and
 * instrument, plus a mean row per parameter when the group's target is the instruments' mean.
 * OnEnter fills the group combo box and the date pickers, then RefreshDgv rebuilds the grid from
 * the filter condition and the sample collection held by the ConsistencyResultViewModel singleton.
 * The grid runs in virtual mode, so OnDgvListCellValueNeeded builds each cell's value on demand
 * from column and row Tags and from ConsistencySampleCache, and OnDgvListCellPainting draws every
 * cell itself. Changes to the group or date filters go to the consistency management service.
 * Events from the cache and the view model are subscribed in the constructor and removed in
 * Dispose, and they trigger a rebuild, new columns or a repaint.
 */
using Quavito.Hematology.PublicControls;
using Quavito.Hematology.Utility;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;

using Quavito.Hematology.CommonTypes;
using Quavito.Hematology.Applications;
namespace LabXpertDmuClient
{
    using Quavito.Hematology.LabXpertServices;
    public class ConsistencyListPanel : ConsistencyPanelBase
    {
        /// <summary>
        /// Background set by SetCellForeColor on data cells in odd-indexed columns (3, 5, 7, …),
        /// which gives the sample columns alternating stripes.
        /// </summary>
        private static Color TableColumnZebraColor = Color.FromArgb(241, 245, 246);
        /// <summary>
        /// Back and selection color of the two fixed rows (date and time) in every sample column,
        /// set by SetHeaderBackColor.
        /// </summary>
        private static Color TableColHeaderBakColor = Color.FromArgb(187, 203, 228);
        /// <summary>
        /// Bold font for mean rows and target-instrument rows, set as the row's default style in
        /// RefreshDgv.
        /// </summary>
        private static Font TargetIvdCellFont = LabXpertThemeManager.GetLanguageFont(11.0f, FontStyle.Bold, GraphicsUnit.Point);
        /// <summary>
        /// Font DrawParamCell uses for the merged parameter name.
        /// </summary>
        private static Font ParamCellFont = LabXpertThemeManager.GetLanguageFont(11.0f, FontStyle.Bold, GraphicsUnit.Point);

        /// <summary>
        /// Rows 0 and 1 hold each sample's date and time and act as column headers, because the
        /// grid's own headers are hidden. Parameter rows start at index 2, and GetParamDrawRectTop
        /// never merges upward past this index.
        /// </summary>
        private const int FixedRowCount = 2;
        /// <summary>
        /// The parameter and instrument columns, both frozen. Sample columns start at index 2.
        /// </summary>
        private const int FixedColCount = 2;

        /// <summary>
        /// 报警标识的列宽
        /// </summary>
        private const int AlarmDisplayWidth = 18;

        /// <summary>
        /// Width of each sample column. Subtracting AlarmDisplayWidth leaves 142 pixels for the
        /// value and the deviation, and the alarm mark gets the last 18.
        /// </summary>
        private const int ResultColumnWidth = 160;

        /// <summary>
        /// Used only for percent deviations, so 3.456 is shown as "3.46%" whatever the parameter's
        /// own precision.
        /// </summary>
        private const string DeviationPercentFmt = "F2";

        #region 易失数据
        /// <summary>
        /// Each item is styled and wired in InitMenuItems, but GetMenus hands only delete and
        /// export to the host.
        /// </summary>
        private CommandMenuItem lxmDelete = new CommandMenuItem();
        private CommandMenuItem lxmSampleDetail = new CommandMenuItem();
        private CommandMenuItem lxmPrint = new CommandMenuItem();
        private CommandMenuItem lxmPreview = new CommandMenuItem();
        private CommandMenuItem lxmExport = new CommandMenuItem();
        private CommandMenuItem lxmArchive = new CommandMenuItem();

        private List<int> ColumnsNeedReQuery = new List<int>();
        #endregion

        #region 公共属性
        /// <summary>
        /// These indexes must match the order in which FillFixedColumns adds the parameter and
        /// instrument columns.
        /// </summary>
        private int ColParamIndex
        {
            get { return 0; }
        }

        private int ColInstrumentIndex
        {
            get { return 1; }
        }
        #endregion

        /// <summary>
        /// FillFixedColumns adds the two frozen columns before QCTableHelper.InitDataGrid is given
        /// the fixed row and column counts. Events are registered last, once the grid exists.
        /// </summary>
        public ConsistencyListPanel()
        {
            this.InitializeComponent();
            FillFixedColumns(dgvList);
            InitMenuItems();
            QCTableHelper.InitDataGrid(dgvList, FixedRowCount, FixedColCount);

            RegisterEvents();
        }

        /// <summary>
        /// 加载控件文字
        /// </summary>
        public override void LoadCtrlsText()
        {
            base.LoadCtrlsText();
            lxmDelete.Text = ResManager.GetStrOrId("IDS_DELETE");
            lxmPrint.Text = ResManager.GetStrOrId("IDS_MENU_PRINT");
            lxmSampleDetail.Text = ResManager.GetStrOrId("IDS_SCAN_SAMPLE_DETAIL");
            lxmPreview.Text = ResManager.GetStrOrId("IDS_MENU_PREVIEW");
            lxmExport.Text = ResManager.GetStrOrId("IDS_MENU_EXPROT");
            lxmArchive.Text = "#归档";

            lblTimeRange.Text = ResManager.GetStrOrId("IDS_SET_DEBUG_TIME_RANGE");
            lblGroup.Text = ResManager.GetStrOrId("IDS_QC_HCP_SELECT_GRAPH");

            // The 2×2 corner texts are stored in cell Tags, because in virtual mode
            // OnDgvListCellValueNeeded supplies the shown value and reads them from there.
            LoadDgvFixedText(dgvList);
        }

        #region 控件事件
        /// <summary>
        /// 控件进入可见状态时需要刷新
        /// </summary>
        protected override void OnEnter()
        {
            // The combo box and date pickers are refreshed before the grid so that each holds the
            // current selection. Their handlers are detached while this runs, so no service call
            // fires.
            base.OnEnter();

            RefreshGroupComBoxItems();
            RefreshDateRange();
            this.RefreshDgv();
        }

        /// <summary>
        /// 这个控件不需要脏检查
        /// </summary>
        /// <returns></returns>
        public override bool CanLeave()
        {
            return true;
        }

        /// <summary>
        /// 刷新GroupLoaction下拉框
        /// </summary>
        private void RefreshGroupComBoxItems()
        {
            // Detached while the combo box is repopulated, so a change of selection during the
            // fill doesn't call SwitchConsistencyGroup. The finally block reattaches the handler
            // even if the refresh throws.
            combGroup.SelectedIndexChanged -= OnGroupSelectedIndexChanged;
            try
            {
                RefreshGroupLoactionComboBox(combGroup);
            }
            finally
            {
                combGroup.SelectedIndexChanged += OnGroupSelectedIndexChanged;
            }
        }

        /// <summary>
        /// 刷新日期范围
        /// </summary>
        private void RefreshDateRange()
        {
            try
            {
                // Both pickers are detached while the base class sets their values, so a start
                // value briefly later than end doesn't raise the error tip or send a condition.
                // The finally block reattaches them in every case.
                dtpStart.ValueChanged -= OnDateRangeChanged;
                dtpEnd.ValueChanged -= OnDateRangeChanged;
                RefreshDateRange(dtpStart, dtpEnd);
            }
            finally
            {
                dtpStart.ValueChanged += OnDateRangeChanged;
                dtpEnd.ValueChanged += OnDateRangeChanged;
            }
        }

        /// <summary>
        /// 分组条件变化时，触发查询
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnGroupSelectedIndexChanged(object sender, EventArgs e)
        {
            // Sends the whole current condition, including the dates, to the service. The grid
            // itself is only rebuilt when the view model raises SampleCollectionChanged.
            ConsistencyFilterCondition cond = this.GetCurFilterCondition();
            ClientServiceOP.Instance.ConsistencyManagementService.SwitchConsistencyGroup(cond);
        }

        /// <summary>
        /// 获取当前的界面的筛选对象
        /// </summary>
        /// <returns></returns>
        private ConsistencyFilterCondition GetCurFilterCondition()
        {
            // A null selection gives an empty group location rather than failing. Any other item
            // type makes the cast throw.
            ConsistencyGroupLoactionItem curItem = (ConsistencyGroupLoactionItem)combGroup.SelectedItem;
            ConsistencyGroupLoaction curGroupLocation = curItem == null ? new ConsistencyGroupLoaction() : curItem.GroupLoaction;
            ConsistencyModel curModel = ConsistencyResultViewModel.Instance.Data;
            ConsistencyFilterCondition curCondition = null;
            if (curModel == null || curModel.FilterCondition == null)
            {
                curCondition = new ConsistencyFilterCondition();
                curCondition.GroupInfo = new ConsistencyGroupInfo();
            }
            else
            {
                // The model's own condition object is reused and changed in place, so the new
                // group and dates are already on the shared model before the service receives
                // them.
                curCondition = curModel.FilterCondition;
            }
            curCondition.GroupInfo.GroupLocation = curGroupLocation;
            // Only the date parts are kept, so a range from the 3rd to the 5th covers those whole
            // days whatever times the pickers show.
            curCondition.StartDate = this.dtpStart.Value.Date;
            curCondition.EndDate = this.dtpEnd.Value.Date;
            return curCondition;
        }

        /// <summary>
        /// 日期范围变化后处理，太早的日期调成一定范围之内的日期
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnDateRangeChanged(object sender, EventArgs e)
        {
            // Compares full DateTime values, not dates, so a start and end on the same day are
            // rejected when the start's time of day is later. Nothing is sent, and focus goes back
            // to the picker that changed, with a tip.
            if (dtpStart.Value > dtpEnd.Value)
            {
                // The cast holds because only dtpStart and dtpEnd subscribe to this handler.
                MRCustomDtp errorCtrl = (MRCustomDtp)sender;
                MRMsgTipsHelp.Instance.ShowTips(errorCtrl, ResManager.GetStrOrId("IDS_INVALID_INPUT"));
                errorCtrl.Focus();
                return;
            }

            ConsistencyFilterCondition curCondition = this.GetCurFilterCondition();
            ClientServiceOP.Instance.ConsistencyManagementService.UpdateConsistencyFilterConditon(curCondition);
        }
        #endregion

        #region 菜单响应函数
        private void InitMenuItems()
        {
            InitMenuStyle(lxmDelete, ConsistencyMenuType.Delete);
            InitMenuStyle(lxmSampleDetail, ConsistencyMenuType.SampleDetail);
            InitMenuStyle(lxmPrint, ConsistencyMenuType.Print);
            InitMenuStyle(lxmPreview, ConsistencyMenuType.Preview);
            InitMenuStyle(lxmExport, ConsistencyMenuType.Export);
            InitMenuStyle(lxmArchive, ConsistencyMenuType.Archive);

            lxmDelete.Click += OnDeleteClick;
            lxmSampleDetail.Click += OnSampleDetailClick;
            lxmPrint.Click += OnPrintClick;
            lxmPreview.Click += OnPreviewClick;
            lxmExport.Click += OnExportClick;
            lxmArchive.Click += OnArchiveClick;
        }

        /// <summary>
        /// The host shows only these two items.
        /// </summary>
        public override List<CommandMenuItem> GetMenus()
        {
            return new List<CommandMenuItem>() { lxmDelete, lxmExport };
        }

        /// <summary>
        /// 处理菜单删除事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnDeleteClick(object sender, EventArgs e)
        {
            // The grid uses full-column selection, so each selected column stands for one sample.
            // The fixed columns have no Tag and drop out through the null check.
            DataGridViewSelectedColumnCollection selectedCols = this.dgvList.SelectedColumns;
            if (selectedCols == null || selectedCols.Count <= 0)
            {
                return;
            }
            List<string> sampleIds = new List<string>();
            foreach (DataGridViewColumn col in selectedCols)
            {
                ConsistencySampleModel sampleModel = (ConsistencySampleModel)col.Tag;
                if (sampleModel != null && !string.IsNullOrEmpty(sampleModel.SampleIdentifier))
                {
                    sampleIds.Add(sampleModel.SampleIdentifier);
                }
            }
            // The list can be empty, for example when only the fixed columns are selected, and it
            // is still handed to the base class.
            this.HandleDeleteSample(sampleIds);
        }

        /// <summary>
        /// 处理打印菜单的响应事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnPrintClick(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// 处理预览菜单的响应事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnPreviewClick(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// 处理导出菜单的响应事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnExportClick(object sender, EventArgs e)
        {
            HandleExport();
        }

        /// <summary>
        /// 处理归档菜单的响应事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnArchiveClick(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// 处理查看明细菜单的响应事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnSampleDetailClick(object sender, EventArgs e)
        {
        }
        #endregion

        #region 表格绘制
        /// <summary>
        /// Every cell with a row index of 0 or more is painted here, and Handled suppresses the
        /// default painting. The two fixed rows and the instrument column are drawn normally.
        /// Parameter cells below the fixed rows are merged with neighbours of the same name, and
        /// all other cells are drawn as results.
        /// </summary>
        private void OnDgvListCellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            if (e.RowIndex < 0)
            {
                return;
            }
            if (e.RowIndex < FixedRowCount || e.ColumnIndex == ColInstrumentIndex)
            {
                DrawGeneralCell(e);
            }
            else if (e.ColumnIndex == ColParamIndex)
            {
                DrawParamCell(e);
            }
            else
            {
                DrawResult(e);
            }
            e.Handled = true;
        }

        /// <summary>
        /// 绘制参数单元格，支持合并
        /// </summary>
        /// <param name="e"></param>
        private void DrawParamCell(DataGridViewCellPaintingEventArgs e)
        {
            // In virtual mode, reading Value raises CellValueNeeded, so the name compared here is
            // the display name from DataDictionary. Rows merge when their display names are equal.
            string paramName = (string)dgvList[ColParamIndex, e.RowIndex].Value;
            if (string.IsNullOrEmpty(paramName))
            {
                DrawGeneralCell(e);
                return;
            }
            Rectangle cellBounds = e.CellBounds;
            // Each row of a run of equal names paints the whole merged rectangle, and the clip
            // limits what reaches the screen. Example: rows 2–4 share a name, the height is 24 and
            // row 3 has Top 100. Top goes back one row to 76, bottom goes forward one row to 124 +
            // 24 = 148, and the text is centred in a 72-pixel block.
            int top = this.GetParamDrawRectTop(paramName, e.RowIndex, cellBounds);
            int bottom = this.GetParamDrawRectBottom(paramName, e.RowIndex, cellBounds);
            Rectangle drawRect = new Rectangle(cellBounds.Left, top, cellBounds.Width, bottom - top);

            // The background covers the merged rectangle, so the borders between the rows of the
            // run are painted over and only the outer border is redrawn.
            e.PaintBackground(drawRect, false);
            DrawCellBorderLine(e.Graphics, drawRect);

            using (StringFormat format = new StringFormat())
            {
                format.Alignment = StringAlignment.Near;
                format.LineAlignment = StringAlignment.Center;

                using (SolidBrush brush = new SolidBrush(e.CellStyle.ForeColor))
                {
                    // Clip, smoothing and text hint changes are made inside a graphics container,
                    // which the scope closes so that later cells paint with the grid's own
                    // settings.
                    using (ObjectAccessScope<GraphicsContainer> operation = new ObjectAccessScope<GraphicsContainer>(e.Graphics.BeginContainer(), c => e.Graphics.EndContainer(c)))
                    {
                        // Stops a merged block that starts above the visible rows from drawing
                        // over the two fixed rows at the top of the client area.
                        using (Region oldClip = GetParamCellClip(cellBounds.Height, drawRect))
                        {
                            e.Graphics.Clip = oldClip;
                            e.Graphics.SmoothingMode = SmoothingMode.HighQuality;
                            e.Graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
                            e.Graphics.DrawString(paramName, ParamCellFont, brush, drawRect, format);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 绘制一个通用单元格
        /// </summary>
        /// <param name="e"></param>
        private void DrawGeneralCell(DataGridViewCellPaintingEventArgs e)
        {
            // Default painting, then this panel's own border. The grid draws only vertical
            // borders, so the horizontal line comes from DrawCellBorderLine.
            e.Paint(e.CellBounds, e.PaintParts);
            DrawCellBorderLine(e.Graphics, e.CellBounds);
        }

        /// <summary>
        /// Draws the right and bottom edges one pixel inside the bounds in the grid's color.
        /// Neighbouring cells then share a single line and never draw over each other.
        /// </summary>
        private void DrawCellBorderLine(System.Drawing.Graphics graphics, Rectangle bounds)
        {
            using (Pen pen = new Pen(dgvList.GridColor))
            {
                graphics.DrawLine(pen,
                    new Point(bounds.Right - 1, bounds.Top),
                    new Point(bounds.Right - 1, bounds.Bottom));
                graphics.DrawLine(pen,
                    new Point(bounds.Left, bounds.Bottom - 1),
                    new Point(bounds.Right, bounds.Bottom - 1));
            }
        }

        /// <summary>
        /// Uses the configured specification, or a default one when none is set.
        /// </summary>
        private SampleFormattingSpecification GetSampleFormattingSpecification()
        {
            SampleFormattingSpecification config = DisplayConfigHelper.Instance.SampleFormattingSpecification;
            config = config == null ? SampleFormattingSpecification.CreateDefault() : config;
            return config;
        }

        /// <summary>
        /// 绘制结果区域单元格
        /// </summary>
        /// <param name="e"></param>
        private void DrawResult(DataGridViewCellPaintingEventArgs e)
        {
            // Only the background and selection are painted by the grid. The value, deviation and
            // alarm are drawn as text below.
            SampleFormattingSpecification config = this.GetSampleFormattingSpecification();
            Rectangle cellBounds = e.CellBounds;
            e.Paint(cellBounds, DataGridViewPaintParts.Background | DataGridViewPaintParts.SelectionBackground);
            DrawCellBorderLine(e.Graphics, cellBounds);

            // The value comes from OnDgvListCellValueNeeded. A null result, for a missing test or
            // a cache miss, leaves just the background and border.
            ConsistencyParamComputeResult computeResult = e.Value as ConsistencyParamComputeResult;
            if (computeResult != null)
            {
                // Conversion runs before the format is chosen, since the format depends on
                // computeResult.Unit.
                GetConvertedConsistencyResult(computeResult);
                using (StringFormat sf = new StringFormat())
                {
                    using (ObjectAccessScope<GraphicsContainer> container = new ObjectAccessScope<GraphicsContainer>(e.Graphics.BeginContainer(), c => e.Graphics.EndContainer(c)))
                    {
                        e.Graphics.SmoothingMode = SmoothingMode.HighQuality;
                        e.Graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;

                        sf.Alignment = StringAlignment.Near;
                        sf.LineAlignment = StringAlignment.Center;
                        sf.Trimming = StringTrimming.EllipsisCharacter;

                        using (SolidBrush brush = new SolidBrush(e.CellStyle.ForeColor))
                        {
                            // The value and the deviation share this left area, and the alarm mark
                            // gets the last AlarmDisplayWidth pixels.
                            Rectangle rectMainVal = new Rectangle(cellBounds.Left, cellBounds.Top, cellBounds.Width - ConsistencyListPanel.AlarmDisplayWidth, cellBounds.Height);

                            // The number format depends on the parameter and the unit that is
                            // current after conversion. The deviation reuses it when it isn't a
                            // percentage.
                            string fmt = ParamResultHelper.GetResultFormat(computeResult.ParamName, computeResult.Unit, 0);
                            // Double results use the parameter's format. Any other result type is
                            // shown with its default text.
                            string mainVal = computeResult.Result is double ? ((double)computeResult.Result).ToString(fmt)
                                                                             : computeResult.Result.ToString();
                            // 显示结果的单元格在左侧
                            e.Graphics.DrawString(mainVal, e.CellStyle.Font, brush, rectMainVal, sf);

                            // The deviation and the alarm mark are drawn only when a deviation
                            // exists. The deviation is right-aligned in the same rectangle as the
                            // value, so the value sits at its left end and the deviation at its
                            // right end.
                            if (computeResult.Deviation != null)
                            {
                                sf.Alignment = StringAlignment.Far;
                                // The nullable deviation is narrowed to float before formatting.
                                string deviationString = GetDeviationDisplayStr(fmt, (float)computeResult.Deviation, computeResult.DeviationType);
                                e.Graphics.DrawString(deviationString, e.CellStyle.Font, brush, rectMainVal, sf);
                                // 显示结果的单元格在右侧
                                Rectangle rectAlarmVal = new Rectangle(cellBounds.Right - ConsistencyListPanel.AlarmDisplayWidth,
                                    cellBounds.Top,
                                    ConsistencyListPanel.AlarmDisplayWidth,
                                    cellBounds.Height);
                                // The alignment is still Far from the deviation step, so the alarm
                                // text is right-aligned in its 18-pixel strip.
                                e.Graphics.DrawString(ParamResultHelper.GetHighLowAlarmString((Quavito.Hematology.LabXpertServices.HighLowAlaram)computeResult.Alaram, config),
                                    e.CellStyle.Font,
                                    brush,
                                    rectAlarmVal,
                                    sf);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Null results are ignored. Otherwise the base class conversion gets the same object,
        /// whose Result and Unit DrawResult reads next.
        /// </summary>
        private void GetConvertedConsistencyResult(ConsistencyParamComputeResult content)
        {
            if(content == null)
            {
                return;
            }
            this.ConvertConsistencyResultToCurrentUnit(content);
        }

        /// <summary>
        /// 绘制一个参数项的单元格的起点
        /// </summary>
        /// <param name="paramName"></param>
        /// <param name="curRowIndex"></param>
        /// <param name="bounds"></param>
        private int GetParamDrawRectTop(string paramName, int curRowIndex, Rectangle bounds)
        {
            // DrawParamCell checks the name before calling, so this exception only guards other
            // callers.
            if (string.IsNullOrEmpty(paramName))
            {
                throw new ArgumentNullException("paramName");
            }
            int top = curRowIndex;
            int colIdx = this.ColParamIndex;
            DataGridViewCell cell = null;
            // Walks up while the row above has the same display name, stopping at the first
            // parameter row. Top ends as the index of the first row of the run. The pixel result
            // assumes all rows in the run are as tall as the current one.
            while (top > FixedRowCount)
            {
                cell = this.dgvList[colIdx, top - 1];
                string cellParamName = (string)cell.Value;
                if (string.IsNullOrEmpty(cellParamName) || paramName != cellParamName)
                {
                    break;
                }
                else
                {
                    top = top - 1;
                }
            }
            // Example: the current row is 5, the run starts at row 3 and the height is 24. The
            // result is bounds.Top − 48.
            return bounds.Top - (curRowIndex - top) * bounds.Height;
        }

        /// <summary>
        /// 绘制一个参数项的单元格的终点坐标
        /// </summary>
        /// <param name="paramName"></param>
        /// <param name="curRowIndex"></param>
        /// <param name="bounds"></param>
        private int GetParamDrawRectBottom(string paramName, int curRowIndex, Rectangle bounds)
        {
            if (string.IsNullOrEmpty(paramName))
            {
                throw new ArgumentNullException("paramName");
            }
            int bottom = curRowIndex;
            // Index of the last row. The walk down stops there or at the first row whose name
            // differs or is empty.
            int rowCount = this.dgvList.RowCount - 1;
            int colIdx = this.ColParamIndex;
            while (bottom < rowCount)
            {
                DataGridViewCell cell = this.dgvList[colIdx, bottom + 1];
                string cellParamName = (string)cell.Value;
                if (string.IsNullOrEmpty(cellParamName) || paramName != cellParamName)
                {
                    break;
                }
                else
                {
                    bottom = bottom + 1;
                }
            }
            // Example: the current row is 3, the run ends at row 5 and the height is 24. The
            // result is bounds.Bottom + 48.
            return bounds.Bottom + (bottom - curRowIndex) * bounds.Height;
        }

        /// <summary>
        /// Moves the client rectangle down by two rows, the height of the fixed rows if they match
        /// this cell's height, and intersects it with the merged rectangle. The caller owns and
        /// disposes the returned Region.
        /// </summary>
        private Region GetParamCellClip(int cellHeight, Rectangle paramRect)
        {
            Rectangle clipRect = this.dgvList.ClientRectangle;
            clipRect.Offset(0, 2 * cellHeight);
            paramRect.Intersect(clipRect);
            return new Region(paramRect);
        }
        #endregion

        #region 结果表格操作
        /// <summary>
        /// 波形集发生变化，可能有新增也可能有删除，所以要整体刷新
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnSampleCollectionChanged(object sender, EventArgs e)
        {
            // Samples may have been added and removed, so the grid is rebuilt as a whole rather
            // than patched.
            this.RefreshDgv();
        }

        /// <summary>
        /// 按照当前的分组及时间范围，重新加载表格的显示内容
        /// </summary>
        private void RefreshDgv()
        {
            // The finally block stops the watch and logs the elapsed time on every exit, including
            // the early returns.
            CompositeStopWatch sw = new CompositeStopWatch("ConsistencyListPanel.RefreshDgv");
            try
            {
                sw.Start();
                // 先清空显示用户清空结果，再构建准备新显示的行、列，然后准备显示的内容，最后刷新
                using (ObjectAccessScope<CompositeStopWatch> scope = ObjectAccessScope<CompositeStopWatch>.Enter(sw.NewSubStopwatch("ClearDgv"), ssw => ssw.Start(), ssw => ssw.Stop()))
                {
                    // Leaves only the two fixed columns and the fixed rows with their corner
                    // texts. Any early return below keeps the grid in that state.
                    ClearDgv(scope.AccessObject, dgvList);
                }
                ConsistencyModel curModel = ConsistencyResultViewModel.Instance.Data;
                // With no model the grid keeps only its fixed part.
                if(curModel == null)
                {
                    return;
                }

                ConsistencyGroupInfo curGroup = curModel.FilterCondition.GroupInfo;
                ConsistencyGroupInControlParamRange[] paramRanges = curGroup.ParamRangeInfos.ToArray();
                ConsistencyGroupInstrumentInfo[] instrumentInfos = curGroup.IvdInfos.ToArray();

                // 构建行标题
                if (paramRanges == null || instrumentInfos == null)
                {
                    return;
                }

                // Rows are added per parameter, with the optional mean row first and then one row
                // per instrument, so rows of one parameter are adjacent as the merge in
                // DrawParamCell needs. Example: 2 parameters, 3 instruments and the mean target
                // type give 2 × (1 + 3) = 8 rows, at indexes 2 to 9.
                foreach (ConsistencyGroupInControlParamRange paramRange in paramRanges)
                {
                    if (curGroup.TargetType == Quavito.Hematology.CommonTypes.TargetValueType.IvdsMeanValue)
                    {
                        int meanRowIndex = this.dgvList.Rows.Add();
                        // A mean row has no instrument, is marked both target and mean, and takes
                        // its value from the sample's MeanResults.
                        this.dgvList.Rows[meanRowIndex].Tag = new ParamRowTag(paramRange.ParamName, string.Empty,string.Empty,true, true);
                        this.dgvList.Rows[meanRowIndex].DefaultCellStyle.Font = TargetIvdCellFont;
                    } 
                    foreach (ConsistencyGroupInstrumentInfo instrumentInfo in instrumentInfos)
                    {
                        int idx = this.dgvList.Rows.Add();
                        this.dgvList.Rows[idx].Tag = new ParamRowTag(paramRange.ParamName, instrumentInfo.SerialNo, instrumentInfo.Name, instrumentInfo.IsTargetIvd, false);
                        if(instrumentInfo.IsTargetIvd)
                        {
                            // The target instrument's row is bold, like the mean row.
                            this.dgvList.Rows[idx].DefaultCellStyle.Font = TargetIvdCellFont;
                        }
                    }
                }

                // 构建列
                if (curModel.SampleCollectionModel == null)
                {
                    return;
                }

                using (ObjectAccessScope<CompositeStopWatch>.Enter(sw.NewSubStopwatch("AddColumns"), ssw => ssw.Start(), ssw => ssw.Stop()))
                {
                    ConsistencySampleModel[] sampleModels = curModel.SampleCollectionModel.SampleModel.ToArray();
                    // The sample columns appear left to right in the collection's order.
                    AddLargeAmountOfColumns(sampleModels);
                }
                this.dgvList.End();
            }
            finally
            {
                sw.Stop();
                ViewMonitor.Instance.RecordInfo("ConsistencyListPanel.RefreshDgv", "Used time: {0}.", sw);
            }
        }

        /// <summary>
        /// 创建结果表格的数据列
        /// </summary>
        /// <param name="sample"></param>
        /// <returns></returns>
        private DataGridViewColumn CreateColumn(ConsistencySampleModel sample)
        {
            // The sample in Tag is what OnDgvListCellValueNeeded, OnDeleteClick and
            // IsNeedAddSampleToDgv read back. The small FillWeight keeps sample columns from
            // stretching when columns fill the grid.
            DataGridViewColumn col = new DataGridViewTextBoxColumn()
            {
                ReadOnly = true,
                SortMode = DataGridViewColumnSortMode.NotSortable,
                Width = ConsistencyListPanel.ResultColumnWidth,
                DefaultCellStyle =
                {
                    Padding = new Padding(8,1,8,1)
                },
                FillWeight = 0.1f,
                Tag = sample
            };
            return col;
        }

        /// <summary>
        /// 批量新增大批量的列
        /// </summary>
        /// <param name="samples"></param>
        private void AddLargeAmountOfColumns(params ConsistencySampleModel[] samples)
        {
            try
            {
                // The grid is hidden during the batch insert and shown again in the finally block,
                // even if an insert throws.
                this.dgvList.Visible = false;
                // 批量新增列的时候不能显示，一共需要10多毫秒
                AddColumns(samples);
            }
            finally
            {
                this.dgvList.Visible = true;
            }
        }

        /// <summary>
        /// 往表格的最左侧添加新的数据列
        /// </summary>
        /// <param name="samples"></param>
        private void AddColumns(params ConsistencySampleModel[] samples)
        {
            // Each column goes in at the current column count plus its position, which appends on
            // the right in array order. Example: with 2 fixed and 5 sample columns, two new
            // samples go to indexes 7 and 8.
            int count = samples.Length;
            int fixingColCount = this.dgvList.Columns.Count;
            for(int i = 0; i < count; i ++)
            {
                int idx = fixingColCount + i;
                ConsistencySampleModel sample = samples[i];
                DataGridViewColumn col = this.CreateColumn(sample);
                this.dgvList.Columns.Insert(idx, col);
                // Needs rows 0 and 1 to exist, which InitDataGrid is given through FixedRowCount.
                this.SetHeaderBackColor(idx);
            }
        }

        private void SetHeaderBackColor(int colIndex)
        {
            this.dgvList[colIndex, 0].Style.BackColor = TableColHeaderBakColor;
            this.dgvList[colIndex, 0].Style.SelectionBackColor = TableColHeaderBakColor;
            this.dgvList[colIndex, 1].Style.BackColor = TableColHeaderBakColor;
            this.dgvList[colIndex, 1].Style.SelectionBackColor = TableColHeaderBakColor;
        }

        /// <summary>
        /// New samples are appended one by one with the grid visible, unlike the batch in
        /// RefreshDgv. Ids that are filtered out or have no model in the view model are skipped.
        /// </summary>
        private void OnSampleCollectionAdded(object sender, ConsistencySampleAddEventArgs e)
        {
            if(e == null || e.SampleIds == null)
            {
                return;
            }
            List<string> sampleIds = e.SampleIds.ToList();
            foreach (string sampleId in sampleIds)
            {
                if(!IsNeedAddSampleToDgv(sampleId))
                {
                    continue;
                }
                ConsistencySampleModel sampleModel = ConsistencyResultViewModel.Instance.GetSampleModel(sampleId);
                if(sampleModel == null)
                {
                    continue;
                }
                // 添加到表格界面上
                AddColumns(sampleModel);
            }
        }

        /// <summary>
        /// 如果要添加的样本的id为空，没找到对应的model，都不添加
        /// 接收的数据是当天新增的样本，与表格的格式一致，可以添加
        /// 接收的数据是跨天的样本，与表格的格式不一致，不能添加
        /// </summary>
        /// <param name="sampleId"></param>
        /// <returns></returns>
        private bool IsNeedAddSampleToDgv(string sampleId)
        {
            // Scans sample columns from the right end down to index 2. It returns false when it
            // meets the same id before any column whose sample was not created today, and true
            // otherwise. With no sample columns it returns true. Example: the two rightmost
            // columns are today's S5 and S6, so adding S6 gives false and adding S7 gives true.
            if (string.IsNullOrEmpty(sampleId))
            {
                return false;
            }
            // Compared with each sample's CreateTime.Date to find the run of today's columns at
            // the right end.
            DateTime now = DateTimeHelper.Now.Date;
            for (int i = this.dgvList.ColumnCount - 1; i >= 2; i--)
            {
                ConsistencySampleModel sampleModel = (ConsistencySampleModel)this.dgvList.Columns[i].Tag;
                if (sampleModel.CreateTime.Date != now)
                {
                    return true;
                }
                if (sampleModel.SampleIdentifier == sampleId)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Only the cache entries are refreshed here. Repaints come from the cache events handled
        /// by OnSampleDtoArrived and OnQueryCompletedEvt.
        /// </summary>
        private void OnSampleCollectionDirty(object sender, SampleCollectionDirtyEventArgs e)
        {
            List<string> dirtyIds = e.DirtyIds;
            if (dirtyIds != null && dirtyIds.Count > 0)
            {
                foreach (string sampleId in dirtyIds)
                {
                    ConsistencySampleCache.Instance.RefreshObject(sampleId);
                }
            }
        }

        /// <summary>
        /// 处理表格获取表格数据的回调
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnDgvListCellValueNeeded(object sender, DataGridViewCellValueEventArgs e)
        {
            // Virtual-mode value source. The top-left corner comes from cell Tags, the fixed
            // columns from the row's ParamRowTag, rows 0 and 1 of sample columns from the sample's
            // creation time, and the other cells from the cached sample data.
            int colIdx = e.ColumnIndex;
            int rowIdx = e.RowIndex;
            if (colIdx < 0 || colIdx >= dgvList.ColumnCount || rowIdx < 0 || rowIdx >= dgvList.RowCount)
            {
                return;
            }

            if (rowIdx < FixedRowCount && colIdx < FixedColCount)
            {
                // The corner texts are set by LoadDgvFixedText.
                e.Value = (string)this.dgvList[colIdx, rowIdx].Tag;
                return;
            }

            if (colIdx < FixedColCount)
            {
                // 固定行左侧两列显示的内容，提前存储在标签里面
                ParamRowTag paramRow = (ParamRowTag)this.dgvList.Rows[rowIdx].Tag;
                if (paramRow == null)
                {
                    e.Value = null;
                    return;
                }
                if (colIdx == ColParamIndex)
                {
                    // The display name returned here is also what DrawParamCell compares when
                    // merging rows.
                    e.Value = DataDictionary.GetParamName(paramRow.ParamName);
                }
                else
                {
                    e.Value = paramRow.GetInstrumentDisplayName();
                }
                return;
            }

            // 数据列，所有数据行对应的样本是同一个
            ConsistencySampleModel sample = null;
            ConsistencySampleDto sampleDto = null;
            ConsistencyParamComputeResult result = null;
            sample = (ConsistencySampleModel)dgvList.Columns[colIdx].Tag;
            if (sample == null || string.IsNullOrEmpty(sample.SampleIdentifier))
            {
                e.Value = null;
                return;
            }
            // 数据行，并且存在样本，且数据行描述的参数、仪器信息有效
            if (rowIdx == 0)
            {
                e.Value = sample.CreateTime.ToShortDateString();
            }
            else if (rowIdx == 1)
            {
                e.Value = sample.CreateTime.ToShortTimeString();
            }
            else
            {
                // A cache miss leaves the cell empty. When the cache raises its arrival or
                // query-completed event, the grid is invalidated and this callback runs again.
                sampleDto = (ConsistencySampleDto)ConsistencySampleCache.Instance.GetObject(sample.SampleIdentifier);
                if (sampleDto == null)
                {
                    e.Value = null;
                    return;
                }
                result = GetParamComputeResult(sampleDto, (ParamRowTag)this.dgvList.Rows[rowIdx].Tag);
                // 由于有缓存机制、或为空，或始终能够得到
                e.Value = result;
                // 设置本窗体自有的属性
                SetCellForeColor(this.dgvList[colIdx, rowIdx], result == null ? HighLowAlaram.None : (HighLowAlaram)result.Alaram);
            }
        }

        /// <summary>
        /// Reading Value goes through CellValueNeeded again. The tooltip is the result's own
        /// formatted text, using the specification from QCTableHelper.
        /// </summary>
        private void OnDgvListCellToolTipTextNeeded(object sender, DataGridViewCellToolTipTextNeededEventArgs e)
        {
            if(e == null)
            {
                return;
            }
            int rowIndex = e.RowIndex;
            int colIndex = e.ColumnIndex;
            int rowCount = this.dgvList.Rows.Count;
            int colCount = this.dgvList.Columns.Count;
            bool rowIndexInvalid = rowIndex < 0 || !(rowIndex < rowCount);
            bool colIndexInvalid = colIndex < 0 || !(colIndex < colCount);
            if (rowIndexInvalid || colIndexInvalid)
            {
                return;
            }
            ConsistencyParamComputeResult result = this.dgvList[colIndex, rowIndex].Value as ConsistencyParamComputeResult;
            if(result == null)
            {
                return;
            }

            SampleFormattingSpecification spec = QCTableHelper.GetSampleFormattingSpecification();
            e.ToolTipText = result.Format(spec);
        }

        /// <summary>
        /// The cache may raise this from another thread, so the call is posted to the UI thread
        /// before the whole grid is invalidated.
        /// </summary>
        private void OnSampleDtoArrived(object sender, ObjectArrivedArgs e)
        {
            if (base.InvokeRequired)
            {
                base.BeginInvoke(new EventHandler<ObjectArrivedArgs>(OnSampleDtoArrived), sender, e);
                return;
            }
            this.dgvList.Invalidate();
        }

        private void OnQueryCompletedEvt(object sender, EventArgs e)
        {
            if(base.InvokeRequired)
            {
                base.BeginInvoke(new EventHandler(OnQueryCompletedEvt), sender, e);
                return;
            }
            this.dgvList.Invalidate();
        }

        /// <summary>
        /// Removing the handlers first means a second call can't subscribe them twice, because
        /// removing a handler that isn't attached does nothing. The singletons keep this panel
        /// alive until UnRegisterEvents runs in Dispose.
        /// </summary>
        private void RegisterEvents()
        {
            UnRegisterEvents();
            // 刷新过滤集合
            ConsistencySampleCache.Instance.ObjectArrivedEvt += OnSampleDtoArrived;
            ConsistencySampleCache.Instance.QueryCompletedEvt += OnQueryCompletedEvt;

            ConsistencyResultViewModel.Instance.SampleCollectionChanged += OnSampleCollectionChanged;
            ConsistencyResultViewModel.Instance.SampleCollectionAdded += OnSampleCollectionAdded;
            ConsistencyResultViewModel.Instance.SampleCollectionDirty += OnSampleCollectionDirty;
        }

        private void UnRegisterEvents()
        {
            ConsistencySampleCache.Instance.ObjectArrivedEvt -= OnSampleDtoArrived;
            ConsistencySampleCache.Instance.QueryCompletedEvt -= OnQueryCompletedEvt;

            ConsistencyResultViewModel.Instance.SampleCollectionChanged -= OnSampleCollectionChanged;
            ConsistencyResultViewModel.Instance.SampleCollectionAdded -= OnSampleCollectionAdded;
            ConsistencyResultViewModel.Instance.SampleCollectionDirty -= OnSampleCollectionDirty;
        }
        #endregion

        #region 静态方法
        /// <summary>
        /// Percent deviations use two decimals in the current culture plus "%", so 1.5 becomes
        /// "1.50%". Other deviations use the result's format.
        /// </summary>
        private static string GetDeviationDisplayStr(string fmt, float deviation, OffsetType deviationType)
        {
            if (deviationType == OffsetType.PercentVal)
            {
                string percentage = deviation.ToString(DeviationPercentFmt, CultureInfo.CurrentCulture);
                return string.Format("{0}%", percentage);
            }
            else
            {
                return deviation.ToString(fmt);
            }
        }

        /// <summary>
        /// A mean row looks up the parameter in the sample's MeanResults. An instrument row looks
        /// up the instrument's test by serial, then the result list for that test's CurTest, then
        /// the parameter by its raw name. Any missing step gives null, and the cell shows only its
        /// background.
        /// </summary>
        private static ConsistencyParamComputeResult GetParamComputeResult(ConsistencySampleDto sample, ParamRowTag paramTag)
        {
            if (paramTag == null)
            {
                return null;
            }
            if (paramTag.isMeanRow)
            {
                return sample.MeanResults.FirstOrDefault(p => p.ParamName == paramTag.ParamName);
            }
            if (string.IsNullOrEmpty(paramTag.ParamName) || string.IsNullOrEmpty(paramTag.InstrumentSerial))
            {
                return null;
            }
            string paramName = paramTag.ParamName;
            string serial = paramTag.InstrumentSerial;
            Dictionary<string, ConsistencyTestDto> testData = sample.TestData;
            if (testData == null || !testData.ContainsKey(serial))
            {
                return null;
            }
            ConsistencyTestDto test = testData[serial];
            if (test == null)
            {
                return null;
            }
            string testType = test.CurTest;
            if (string.IsNullOrEmpty(testType) || !test.Results.ContainsKey(testType))
            {
                return null;
            }
            return test.Results[testType].FirstOrDefault(p => p.ParamName == paramName);
        }

        /// <summary>
        /// Color.Empty leaves the cell's fore color to the row or column style, so only high and
        /// low alarms are colored.
        /// </summary>
        private static void SetCellForeColor(DataGridViewCell cell, HighLowAlaram alarm)
        {
            Color foreColor =
            HighLowAlaram.High == alarm ? Color.Red
                : HighLowAlaram.Low == alarm ? Color.Blue
                    : Color.Empty;
            cell.Style.ForeColor = cell.Style.SelectionForeColor = foreColor;
            if (cell.ColumnIndex % 2 == 1)
            {
                cell.Style.BackColor = ConsistencyListPanel.TableColumnZebraColor;
            }
        }

        /// <summary>
        /// Both columns are frozen, so they stay in view while sample columns scroll. The
        /// instrument column has the same width as a sample column.
        /// </summary>
        private static void FillFixedColumns(DataGridView dgv)
        {
            DataGridViewTextBoxColumn paramColumn = new DataGridViewTextBoxColumn();
            DataGridViewTextBoxColumn instrumentColumn = new DataGridViewTextBoxColumn();
            paramColumn.Frozen = true;
            paramColumn.HeaderText = "#参数";
            paramColumn.Name = "colParam";
            paramColumn.ReadOnly = true;
            paramColumn.SortMode = DataGridViewColumnSortMode.NotSortable;

            instrumentColumn.Frozen = true;
            instrumentColumn.HeaderText = "#仪器";
            instrumentColumn.Name = "colInstrument";
            instrumentColumn.ReadOnly = true;
            instrumentColumn.SortMode = DataGridViewColumnSortMode.NotSortable;
            instrumentColumn.Width = 160;
            dgv.Columns.AddRange(new DataGridViewColumn[] { paramColumn, instrumentColumn });
        }

        /// <summary>
        /// The grid must already have its first two rows. Both the constructor and ClearDgv call
        /// this after InitDataGrid.
        /// </summary>
        private static void LoadDgvFixedText(DataGridView dgvList)
        {
            dgvList[0, 0].Tag = ResManager.GetStrOrId("IDS_TITLE_PARAMETER");
            dgvList[1, 0].Tag = ResManager.GetStrOrId("IDS_SAMPLE_ANALYSIS_INSTRUMENT");
            dgvList[0, 1].Tag = "/";
            dgvList[1, 1].Tag = ResManager.GetStrOrId("IDS_SAMPLE_HISTORY_TIME");
        }

        /// <summary>
        /// Clearing the columns drops every sample column. The fixed columns, grid setup and corner
        /// texts are then rebuilt in the same order as in the constructor, with each phase timed
        /// under the caller's stopwatch.
        /// </summary>
        private static void ClearDgv(CompositeStopWatch sw, QCDataGridView dgvList)
        {
            using (ObjectAccessScope<CompositeStopWatch>.Enter(sw.NewSubStopwatch("ClearColumns"), ssw => { ssw.Start(); }, ssw => { ssw.Stop(); }))
            {
                dgvList.Columns.Clear();
            }
            using (ObjectAccessScope<CompositeStopWatch>.Enter(sw.NewSubStopwatch("RefillFixedContent"), ssw => { ssw.Start(); }, ssw => { ssw.Stop(); }))
            {
                FillFixedColumns(dgvList);
                QCTableHelper.InitDataGrid(dgvList, FixedRowCount, FixedColCount);
                LoadDgvFixedText(dgvList);
            }
        }
        #endregion

        #region 内嵌类型
        /// <summary>
        /// Stored in each parameter row's Tag. It says which parameter and instrument, or whether
        /// the mean, the row shows, and it is read by value lookup, display and result search.
        /// </summary>
        private class ParamRowTag
        {
            private bool isTarget = false;
            private string paramName = string.Empty;
            private string instrumentSerial = string.Empty;
            private string instrumentName = string.Empty;
            /// <summary>
            /// Public field behind IsMeanRow. GetParamComputeResult reads the field directly.
            /// </summary>
            public bool isMeanRow = false;


            public ParamRowTag(string paramname, string instrumentSerial, string instrumentName, bool isTarget, bool isMeanRow)
            {
                this.paramName = paramname;
                this.instrumentSerial = instrumentSerial;
                this.instrumentName = instrumentName;
                this.isTarget = isTarget;
                this.isMeanRow = isMeanRow;
            }

            public string ParamName
            {
                get { return this.paramName; }
            }

            public string InstrumentSerial
            {
                get { return this.instrumentSerial; }
            }

            public bool IsTarget
            {
                get { return this.isTarget; }
            }

            public bool IsMeanRow
            {
                get { return this.isMeanRow; }
            }

            /// <summary>
            /// A mean row shows the target-value caption. An instrument row shows the instrument's
            /// name, or its serial when the name is empty.
            /// </summary>
            public string GetInstrumentDisplayName()
            {
                if (isMeanRow)
                {
                    return ResManager.GetStrOrId("IDS_CONSISTENCY_TARGET_VALUE");
                }
                if(string.IsNullOrEmpty(instrumentName))
                {
                    return instrumentSerial;
                }
                return instrumentName;
            }
        }
        #endregion

        #region Component Designer generated code
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private IContainer components = null;
        private Quavito.Hematology.PublicControls.MRTextBox combFilterEnd;
        private Quavito.Hematology.PublicControls.MRTextBox combFilterStart;
        private Quavito.Hematology.PublicControls.MRLabel lblTimeRange;
        private LabXpertDmuClient.MRCustomDtp dtpEnd;
        private LabXpertDmuClient.MRCustomDtp dtpStart;
        private Quavito.Hematology.PublicControls.MRComboBox combFilterParam;
        private Quavito.Hematology.PublicControls.MRComboBox combGroup;
        private Quavito.Hematology.PublicControls.MRLabel lblDataFilterRange;
        private Quavito.Hematology.PublicControls.MRLabel lblGroup;
        private Quavito.Hematology.PublicControls.MRPanel groupAndDataFilterPanel;
        private Quavito.Hematology.PublicControls.MRTableLayoutPanel mainTbl;
        private Quavito.Hematology.PublicControls.Line dataFilterRangeLine;
        private Quavito.Hematology.PublicControls.Line timeRangeSep;
        /// <summary>
        /// Runs in virtual mode with full-column selection and hidden headers. CellPainting,
        /// CellValueNeeded and CellToolTipTextNeeded are wired in InitializeComponent.
        /// </summary>
        private LabXpertDmuClient.QCDataGridView dgvList;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
            // Detaches from the singletons on disposal. Otherwise they would keep calling, and
            // keep alive, a disposed panel.
            UnRegisterEvents();
        }

        /// <summary>
        /// Designer layout: a table with the filter strip in row 1 and the grid in row 2, each
        /// spanning three columns, and absolute margins around them.
        /// </summary>
        private void InitializeComponent()
        {
            this.combFilterEnd = new Quavito.Hematology.PublicControls.MRTextBox();
            this.combFilterStart = new Quavito.Hematology.PublicControls.MRTextBox();
            this.lblTimeRange = new Quavito.Hematology.PublicControls.MRLabel();
            this.combFilterParam = new Quavito.Hematology.PublicControls.MRComboBox();
            this.combGroup = new Quavito.Hematology.PublicControls.MRComboBox();
            this.lblDataFilterRange = new Quavito.Hematology.PublicControls.MRLabel();
            this.lblGroup = new Quavito.Hematology.PublicControls.MRLabel();
            this.groupAndDataFilterPanel = new Quavito.Hematology.PublicControls.MRPanel();
            this.timeRangeSep = new Quavito.Hematology.PublicControls.Line();
            this.dataFilterRangeLine = new Quavito.Hematology.PublicControls.Line();
            this.dtpEnd = new LabXpertDmuClient.MRCustomDtp();
            this.dtpStart = new LabXpertDmuClient.MRCustomDtp();
            this.mainTbl = new Quavito.Hematology.PublicControls.MRTableLayoutPanel();
            this.dgvList = new LabXpertDmuClient.QCDataGridView();
            this.groupAndDataFilterPanel.SuspendLayout();
            this.mainTbl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvList)).BeginInit();
            this.SuspendLayout();
            // 
            // combFilterEnd
            // 
            this.combFilterEnd.Identifier = null;
            this.combFilterEnd.Location = new System.Drawing.Point(1100, 13);
            this.combFilterEnd.Name = "combFilterEnd";
            this.combFilterEnd.PageRepeatPrint = false;
            this.combFilterEnd.PrintForeColor = System.Drawing.SystemColors.WindowText;
            this.combFilterEnd.PrintId = null;
            this.combFilterEnd.Size = new System.Drawing.Size(67, 21);
            this.combFilterEnd.TabIndex = 5;
            // 
            // combFilterStart
            // 
            this.combFilterStart.Identifier = null;
            this.combFilterStart.Location = new System.Drawing.Point(1018, 13);
            this.combFilterStart.Name = "combFilterStart";
            this.combFilterStart.PageRepeatPrint = false;
            this.combFilterStart.PrintForeColor = System.Drawing.SystemColors.WindowText;
            this.combFilterStart.PrintId = null;
            this.combFilterStart.Size = new System.Drawing.Size(67, 21);
            this.combFilterStart.TabIndex = 5;
            // 
            // lblTimeRange
            // 
            this.lblTimeRange.Identifier = null;
            this.lblTimeRange.Image = null;
            this.lblTimeRange.Location = new System.Drawing.Point(334, 13);
            this.lblTimeRange.Name = "lblTimeRange";
            this.lblTimeRange.PageRepeatPrint = false;
            this.lblTimeRange.PrintId = null;
            this.lblTimeRange.Size = new System.Drawing.Size(100, 23);
            this.lblTimeRange.TabIndex = 3;
            this.lblTimeRange.Text = "#时间范围";
            this.lblTimeRange.UseMnemonic = false;
            // 
            // combFilterParam
            // 
            this.combFilterParam.AdvancedProperty.AutoSizeDropDownWith = true;
            this.combFilterParam.AdvancedProperty.DeselectInUnfocusedState = true;
            this.combFilterParam.AdvancedProperty.DeselectOnFontChanged = true;
            this.combFilterParam.AdvancedProperty.ForbidKeyboardChgeSelect = false;
            this.combFilterParam.AdvancedProperty.NormalBackColor = System.Drawing.SystemColors.Window;
            this.combFilterParam.AdvancedProperty.ReadOnlyBackColor = System.Drawing.SystemColors.Control;
            this.combFilterParam.AdvancedProperty.Trim = Quavito.Hematology.PublicControls.TrimMode.None;
            this.combFilterParam.FormattingEnabled = true;
            this.combFilterParam.Location = new System.Drawing.Point(896, 13);
            this.combFilterParam.Name = "combFilterParam";
            this.combFilterParam.ReadOnly = false;
            this.combFilterParam.Size = new System.Drawing.Size(107, 20);
            this.combFilterParam.TabIndex = 1;
            // 
            // combGroup
            // 
            this.combGroup.AdvancedProperty.AutoSizeDropDownWith = true;
            this.combGroup.AdvancedProperty.DeselectInUnfocusedState = true;
            this.combGroup.AdvancedProperty.DeselectOnFontChanged = true;
            this.combGroup.AdvancedProperty.ForbidKeyboardChgeSelect = false;
            this.combGroup.AdvancedProperty.NormalBackColor = System.Drawing.SystemColors.Window;
            this.combGroup.AdvancedProperty.ReadOnlyBackColor = System.Drawing.SystemColors.Control;
            this.combGroup.AdvancedProperty.Trim = Quavito.Hematology.PublicControls.TrimMode.None;
            this.combGroup.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.combGroup.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.combGroup.FormattingEnabled = true;
            this.combGroup.ItemHeight = 24;
            this.combGroup.Location = new System.Drawing.Point(107, 13);
            this.combGroup.Name = "combGroup";
            this.combGroup.ReadOnly = false;
            this.combGroup.Size = new System.Drawing.Size(136, 20);
            this.combGroup.TabIndex = 1;
            // 
            // lblDataFilterRange
            // 
            this.lblDataFilterRange.Identifier = null;
            this.lblDataFilterRange.Image = null;
            this.lblDataFilterRange.Location = new System.Drawing.Point(814, 16);
            this.lblDataFilterRange.Name = "lblDataFilterRange";
            this.lblDataFilterRange.PageRepeatPrint = false;
            this.lblDataFilterRange.PrintId = null;
            this.lblDataFilterRange.Size = new System.Drawing.Size(83, 24);
            this.lblDataFilterRange.TabIndex = 0;
            this.lblDataFilterRange.Text = "#数据过滤";
            this.lblDataFilterRange.UseMnemonic = false;
            // 
            // lblGroup
            // 
            this.lblGroup.Identifier = null;
            this.lblGroup.Image = null;
            this.lblGroup.Location = new System.Drawing.Point(14, 16);
            this.lblGroup.Name = "lblGroup";
            this.lblGroup.PageRepeatPrint = false;
            this.lblGroup.PrintId = null;
            this.lblGroup.Size = new System.Drawing.Size(87, 23);
            this.lblGroup.TabIndex = 0;
            this.lblGroup.Text = "#分组";
            this.lblGroup.UseMnemonic = false;
            // 
            // groupAndDataFilterPanel
            // 
            this.groupAndDataFilterPanel.AutoScroll = true;
            this.mainTbl.SetColumnSpan(this.groupAndDataFilterPanel, 3);
            this.groupAndDataFilterPanel.Controls.Add(this.timeRangeSep);
            this.groupAndDataFilterPanel.Controls.Add(this.lblTimeRange);
            this.groupAndDataFilterPanel.Controls.Add(this.dtpEnd);
            this.groupAndDataFilterPanel.Controls.Add(this.dtpStart);
            this.groupAndDataFilterPanel.Controls.Add(this.combGroup);
            this.groupAndDataFilterPanel.Controls.Add(this.lblGroup);
            this.groupAndDataFilterPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupAndDataFilterPanel.Location = new System.Drawing.Point(23, 13);
            this.groupAndDataFilterPanel.Name = "groupAndDataFilterPanel";
            this.groupAndDataFilterPanel.Size = new System.Drawing.Size(1354, 46);
            this.groupAndDataFilterPanel.TabIndex = 2;
            // 
            // timeRangeSep
            // 
            this.timeRangeSep.BackColor = System.Drawing.Color.Transparent;
            this.timeRangeSep.Identifier = null;
            this.timeRangeSep.LineEndCap = System.Drawing.Drawing2D.LineCap.Square;
            this.timeRangeSep.LineStartCap = System.Drawing.Drawing2D.LineCap.Square;
            this.timeRangeSep.LineStyle = Quavito.Hematology.PublicControls.LineStyle.Vertical;
            this.timeRangeSep.LineWidth = 1F;
            this.timeRangeSep.Location = new System.Drawing.Point(587, 17);
            this.timeRangeSep.Name = "timeRangeSep";
            this.timeRangeSep.PageRepeatPrint = false;
            this.timeRangeSep.PrintId = null;
            this.timeRangeSep.Size = new System.Drawing.Size(5, 15);
            this.timeRangeSep.TabIndex = 7;
            this.timeRangeSep.Text = "line2";
            // 
            // dataFilterRangeLine
            // 
            this.dataFilterRangeLine.BackColor = System.Drawing.Color.Transparent;
            this.dataFilterRangeLine.Identifier = null;
            this.dataFilterRangeLine.LineEndCap = System.Drawing.Drawing2D.LineCap.Square;
            this.dataFilterRangeLine.LineStartCap = System.Drawing.Drawing2D.LineCap.Square;
            this.dataFilterRangeLine.LineStyle = Quavito.Hematology.PublicControls.LineStyle.Vertical;
            this.dataFilterRangeLine.LineWidth = 1F;
            this.dataFilterRangeLine.Location = new System.Drawing.Point(1089, 13);
            this.dataFilterRangeLine.Name = "dataFilterRangeLine";
            this.dataFilterRangeLine.PageRepeatPrint = false;
            this.dataFilterRangeLine.PrintId = null;
            this.dataFilterRangeLine.Size = new System.Drawing.Size(5, 25);
            this.dataFilterRangeLine.TabIndex = 6;
            this.dataFilterRangeLine.Text = "line1";
            // 
            // dtpEnd
            // 
            this.dtpEnd.Location = new System.Drawing.Point(598, 9);
            this.dtpEnd.Name = "dtpEnd";
            this.dtpEnd.Padding = new System.Windows.Forms.Padding(3);
            this.dtpEnd.Size = new System.Drawing.Size(142, 30);
            this.dtpEnd.TabIndex = 2;
            this.dtpEnd.Value = new System.DateTime(2019, 11, 28, 21, 55, 42, 690);
            // 
            // dtpStart
            // 
            this.dtpStart.Location = new System.Drawing.Point(439, 9);
            this.dtpStart.Name = "dtpStart";
            this.dtpStart.Padding = new System.Windows.Forms.Padding(3);
            this.dtpStart.Size = new System.Drawing.Size(142, 30);
            this.dtpStart.TabIndex = 2;
            this.dtpStart.Value = new System.DateTime(2019, 11, 28, 21, 55, 42, 697);
            // 
            // mainTbl
            // 
            this.mainTbl.ColumnCount = 5;
            this.mainTbl.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.mainTbl.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 28.51984F));
            this.mainTbl.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 36.47887F));
            this.mainTbl.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 35.00129F));
            this.mainTbl.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 16F));
            this.mainTbl.Controls.Add(this.groupAndDataFilterPanel, 1, 1);
            this.mainTbl.Controls.Add(this.dgvList, 1, 2);
            this.mainTbl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mainTbl.Location = new System.Drawing.Point(0, 0);
            this.mainTbl.Name = "mainTbl";
            this.mainTbl.RowCount = 4;
            this.mainTbl.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.mainTbl.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 52F));
            this.mainTbl.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.mainTbl.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.mainTbl.Size = new System.Drawing.Size(1397, 849);
            this.mainTbl.TabIndex = 3;
            // 
            // dgvList
            // 
            this.dgvList.AllowUserToAddRows = false;
            this.dgvList.AllowUserToDeleteRows = false;
            this.dgvList.AllowUserToResizeColumns = false;
            this.dgvList.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.SingleVertical;
            this.dgvList.ColumnHeadersVisible = false;
            this.mainTbl.SetColumnSpan(this.dgvList, 3);
            this.dgvList.CrossHeadText = null;
            this.dgvList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvList.Identifier = null;
            this.dgvList.Location = new System.Drawing.Point(23, 65);
            this.dgvList.Name = "dgvList";
            this.dgvList.PageRepeatPrint = false;
            this.dgvList.PrintId = null;
            this.dgvList.RowHeadersVisible = false;
            this.dgvList.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullColumnSelect;
            this.dgvList.Size = new System.Drawing.Size(1354, 771);
            this.dgvList.TabIndex = 3;
            this.dgvList.UnifyUI = false;
            this.dgvList.VirtualMode = true;
            this.dgvList.VirtualModeSortedColumn = null;
            this.dgvList.VirtualModeSortOrder = System.Windows.Forms.SortOrder.None;
            this.dgvList.CellPainting += new System.Windows.Forms.DataGridViewCellPaintingEventHandler(this.OnDgvListCellPainting);
            this.dgvList.CellValueNeeded += new System.Windows.Forms.DataGridViewCellValueEventHandler(this.OnDgvListCellValueNeeded);
             this.dgvList.CellToolTipTextNeeded += new System.Windows.Forms.DataGridViewCellToolTipTextNeededEventHandler(OnDgvListCellToolTipTextNeeded);
            // 
            // ConsistencyListPanel
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.mainTbl);
            this.Name = "ConsistencyListPanel";
            this.groupAndDataFilterPanel.ResumeLayout(false);
            this.groupAndDataFilterPanel.PerformLayout();
            this.mainTbl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvList)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
