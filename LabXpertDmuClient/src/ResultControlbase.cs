/*
 * A Windows Forms user control shows one sample's parameter results in a grid and lets the user
 * edit those results in place. Each row is one displayed parameter, with its flag, reference
 * result, up to two history values, delta checks, unit and a reference range bar. RefreshParams
 * rebuilds the whole grid. It reads tests, parameters and history from the ISampleViewModel given
 * to SetModel, measures the reference range text widths, fills each row through FillOneParam and
 * then applies the edit state. Editing is driven by the view model: a double click starts it, the
 * BeginEdited and EndEdited handlers switch which Result cells are writable through SetEditState,
 * and CellValidating writes typed values into the ParamModel, recomputes hints and updates related
 * parameters. Each Result cell's Tag holds the row's ReportResultParamViewModel and each row's Tag
 * holds its ParamDisplayDescription, and formatting, validation and edit-state code all read them
 * back from there.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using Quavito.Hematology.CustomControls;
using Quavito.Hematology.PublicControls;
using Quavito.Hematology.Utility;

using Quavito.Hematology.Applications;
using Quavito.Hematology.CommonTypes;
namespace LabXpertDmuClient
{
    using Quavito.Hematology.LabXpertServices;
    using EditWbcSeriesResult = Quavito.Hematology.CommonTypes.EditWbcSeriesResult;
    using HighLowAlaram = Quavito.Hematology.CommonTypes.HighLowAlaram;
    public partial class ResultControlbase : ModulePanel, IReportOperateTarget
    {
        /// <summary>
        /// 状态列
        /// </summary>
        protected const string ColStatus = "Status";

        /// <summary>
        /// 复选列
        /// </summary>
        protected const string ColSelected = "Selected";

        /// <summary>
        /// 参数列
        /// </summary>
        protected const string ColParamName = "ParamName";

        /// <summary>
        /// 结果列
        /// </summary>
        protected const string ColResult = "Result";

        /// <summary>
        /// Flag列
        /// </summary>
        protected const string ColFlag = "Flag";

        /// <summary>
        /// 参考列
        /// </summary>
        protected const string ColRefResult = "RefResult";

        /// <summary>
        /// Flag列
        /// </summary>
        protected const string ColRefFlag = "RefFlag";

        /// <summary>
        /// 历史1列
        /// </summary>
        protected const string ColHistory1 = "History1";

        /// <summary>
        /// 历史2列
        /// </summary>
        protected const string ColHistory2 = "History2";

        /// <summary>
        /// DeltaCheck列P
        /// </summary>
        protected const string ColDeltaCheckP = "DeltaCheckP";

        /// <summary>
        /// DeltaCheck列A
        /// </summary>
        protected const string ColDeltaCheckA = "DeltaCheckA";

        /// <summary>
        /// 单位列
        /// </summary>
        protected const string ColUnit = "Unit";

        /// <summary>
        /// 参考范围列
        /// </summary>
        protected const string ColScale = "ColumnScale";

        /// <summary>
        /// Padding placed in front of the localized reference range header text in LoadCtrlsText.
        /// </summary>
        protected const string ColScaleOff = "    ";

        /// <summary>
        /// 历史数量
        /// </summary>
        protected const int HistoryCount = 2;

        /// <summary>
        /// 要显示的参数类型列表
        /// </summary>
        protected List<ParamUseType> displyParamTypes = new List<ParamUseType>() { ParamUseType.RePort };

        /// <summary>
        /// 报告目标
        /// </summary>
        protected IReportOperateTarget reportTarget = null;

        /// <summary>
        /// 参考范围上下限文字的最大宽度
        /// </summary>
        protected float lenMaxUpLow;

        /// <summary>
        /// 是否显示历史参数
        /// </summary>
        private bool isShowHistory = true;

        /// <summary>
        /// 结果高警报颜色
        /// </summary>
        private Color highAlarmColor = Color.Red;

        /// <summary>
        /// 结果低警报颜色
        /// </summary>
        private Color lowAlarmColor = Color.Blue;

        /// <summary>
        /// 可编辑列背景色
        /// </summary>
        private Color editableColor = Color.FromArgb(196, 228, 243);

        /// <summary>
        /// 可编辑选中列背景色
        /// </summary>
        private Color editableSelColor = SystemColors.Highlight;

        /// <summary>
        /// 要显示的列
        /// </summary>
        private List<string> displayedColumns = new List<string>();

        /// <summary>
        /// 要显示的行(参数)
        /// </summary>
        private List<ParamDisplayDescription> displayedParams = new List<ParamDisplayDescription>();

        /// <summary>
        /// ViewModel
        /// </summary>
        private ISampleViewModel viewModel = null;

        //联动展示
        private List<string> noEditableParams = new List<string>();
        /// <summary>
        /// Parameters whose values are kept in step: a numeric edit to any one of them in
        /// OnResultDgvCellValidating makes EditRelateParam recompute each of the others that the
        /// current sample has.
        /// </summary>
        private List<string> relateParamList = new List<string> {DictionaryServiceOP.ParamNameWords.Hba1cNgsp, DictionaryServiceOP.ParamNameWords.Hba1cMonos,DictionaryServiceOP.ParamNameWords.Hba1cIfcc};

        /// <summary>
        /// Raised after the view model ends editing, from OnViewModelEndEdited, with this control
        /// as sender; by then the grid has already been switched out of edit mode.
        /// </summary>
        public event EventHandler NeedTipWbcSeriesPercent;

        #region 界面属性

        /// <summary>
        /// Object whose Reports list decides which report types this control loads and starts
        /// editing; with none set, Reports is an empty list.
        /// </summary>
        public IReportOperateTarget ReportTarget
        {
            get { return reportTarget; }
            set { reportTarget = value; }
        }

        /// <summary>
        /// Delegates to ReportTarget; when no target is set the result is a fresh empty list rather
        /// than null, which is what GetCurrentTests, GetCurrentParameters and BeginEdit then
        /// receive.
        /// </summary>
        public virtual List<ReportType> Reports
        {
            get
            {
                if (reportTarget != null)
                {
                    return reportTarget.Reports;
                }
                return new List<ReportType>();
            }
        }

        /// <summary>
        /// 是否显示历史参数
        /// </summary>
        public bool IsShowHistory
        {
            get { return isShowHistory; }
            set { isShowHistory = value; }
        }

        /// <summary>
        /// Accessor for subclasses over the same field SetModel assigns; setting it here moves no
        /// event handlers and does not rebuild the grid.
        /// </summary>
        protected ISampleViewModel ViewModel
        {
            get { return viewModel; }
            set { viewModel = value; }
        }

        /// <summary>
        /// Names read by IsReadOnlyParams; a parameter listed here keeps its editable cells
        /// read-only even during an edit session.
        /// </summary>
        protected List<string> NoEditableParams
        {
            get { return noEditableParams; }
            set { noEditableParams = value; }
        }

        /// <summary>
        /// Columns that SetEditState unlocks and SetEditableCellBackColor tints during editing; a
        /// new list is built on each read, and subclasses may override it to change the set.
        /// </summary>
        protected virtual List<string> EditableColumns
        {
            get
            {
                return new List<string>(new string[] { ColSelected, ColResult });
            }
        }

        #endregion

        /// <summary>
        /// Theme colors are applied after InitializeComponent so they replace the designer
        /// defaults. Selected rows keep their zebra background and text color, so selecting a row
        /// doesn't change its look. CellValidating is not hooked here; RefreshParams attaches it
        /// once rows are rebuilt.
        /// </summary>
        public ResultControlbase()
        {
            InitializeComponent();

            resultDgv.RowsDefaultCellStyle.BackColor = ThemeManager.Instance.ColorTable.ZebraDark;
            resultDgv.RowsDefaultCellStyle.SelectionBackColor = ThemeManager.Instance.ColorTable.ZebraDark;
            resultDgv.AlternatingRowsDefaultCellStyle.BackColor = ThemeManager.Instance.ColorTable.ZebraLight;
            resultDgv.AlternatingRowsDefaultCellStyle.SelectionBackColor = ThemeManager.Instance.ColorTable.ZebraLight;
            resultDgv.BackgroundColor = ThemeManager.Instance.ColorTable.ZebraLight;
            resultDgv.DefaultCellStyle.SelectionForeColor = resultDgv.DefaultCellStyle.ForeColor;

            // Result values are drawn bold; OnResultFontChanged rebuilds this font whenever the
            // grid font changes, since the bold font is derived from the grid font.
            Result.DefaultCellStyle.Font = new Font(resultDgv.Font, FontStyle.Bold);
            resultDgv.CellFormatting += OnResultDgvCellFormatting;
            resultDgv.CellMouseDoubleClick += OnResultDgvCellMouseDoubleClick;
            resultDgv.ColumnHeaderMouseClick += OnResultDgvColumnHeaderMouseClick;
            resultDgv.FontChanged += OnResultFontChanged;
        }

        #region Events
        /// <summary>
        /// PAADS-4041 PAADS-5193 浏览页与报告双击行编辑报告时增加白细胞分类数据小于百分之6的提示
        /// </summary>
        public void TipWbcSeriesPercent()
        {
            // Assumes a view model has been set. The tip appears only after a successful edit
            // whose EditWbcsResult is EditWbcsPercentAndSumNoEqualHundred and whose WbcsPercentSum
            // is positive. It is anchored at row index 6, so the grid must have more than six
            // rows.
            if (viewModel.EditedParamResult != null)
            {
                //PAADS-4041 PAADS-5193 浏览页与报告双击行编辑报告时增加白细胞分类数据小于百分之6的提示
                EditedParamResult editedParamResult = viewModel.EditedParamResult;
                if (editedParamResult != null && editedParamResult.IsSuccess && editedParamResult.EditWbcsResult == EditWbcSeriesResult.EditWbcsPercentAndSumNoEqualHundred
                     && editedParamResult.WbcsPercentSum > 0 && resultDgv.RowCount > 6)
                {
                    // Same argument order as in OnResultDgvCellValidating: grid, column index, row
                    // index, then the text. Here the text is the message carried by the edit
                    // result.
                    MRMsgTipsHelp.Instance.ShowTips(resultDgv, 3, 6, editedParamResult.DiffEditErrorMsg);
                }
            }
        }
        #endregion Events

        #region Public methods

        /// <summary>
        /// Reapplies localized header text. The history headers set here are replaced by analysis
        /// dates in RefreshParams whenever history exists. RefFlag reuses the same resource id as
        /// Flag, and the reference range header gets ColScaleOff in front of it.
        /// </summary>
        public override void LoadCtrlsText()
        {
            base.LoadCtrlsText();
            Status.HeaderText = ResManager.GetString("IDS_TITLE_STATE");
            ParamName.HeaderText = ResManager.GetString("IDS_TITLE_PARAMETER");
            Flag.HeaderText = ResManager.GetString("IDS_TITLE_FLAG");
            Result.HeaderText = ResManager.GetString("IDS_TITLE_RESULT");
            History1.HeaderText = ResManager.GetString("IDS_TITLE_HISTORY1");
            History2.HeaderText = ResManager.GetString("IDS_TITLE_HISTORY2");
            Unit.HeaderText = ResManager.GetString("IDS_GESETTING_PARAUNIT_UNIT");
            // Both delta headers share one resource text and differ only by suffix: percent for
            // the column filled from DCResultDtoPercent, and # for the one filled from
            // DCResultDtoAbs.
            DeltaCheckP.HeaderText = ResManager.GetString("IDS_TITLE_DELTA_CHECK_SHORT") + "(%)";
            DeltaCheckA.HeaderText = ResManager.GetString("IDS_TITLE_DELTA_CHECK_SHORT") + "(#)";
            RefFlag.HeaderText = ResManager.GetStrOrId("IDS_TITLE_FLAG");
            ColumnScale.HeaderText = ColScaleOff + ResManager.GetStrOrId("IDS_MENU_SET_REFERRANGE");
            RefResult.HeaderText = ResManager.GetStrOrId("IDS_REFERENCE_RESULT");
        }

        /// <summary>
        /// A null list is treated as empty, which leaves every column hidden after RefreshColumns.
        /// Entries must be grid column names, the Col constants, and their order decides which
        /// column fills the remaining width.
        /// </summary>
        public void AdjustColumns(List<string> cols)
        {
            displayedColumns = cols == null ? new List<string>() : cols;
            RefreshColumns();
        }

        /// <summary>
        /// Null becomes an empty list; the grid is then rebuilt from the view model through
        /// RefreshParams.
        /// </summary>
        public void AdjustRows(List<ParamDisplayDescription> paramDescriptions)
        {
            displayedParams = paramDescriptions == null ? new List<ParamDisplayDescription>() : paramDescriptions;
            RefreshParams();
        }

        /// <summary>
        /// Only stores the names. They take effect the next time SetEditState runs, for example on
        /// the next BeginEdited event or at the end of RefreshParams.
        /// </summary>
        public void SetNoEditableParams(List<string> paramNames)
        {
            noEditableParams = paramNames == null ? new List<string>() : paramNames;
        }

        /// <summary>
        /// Handlers are removed from the old model before the field changes and added to the new
        /// one afterwards, so the previous model can no longer switch this grid's edit state.
        /// Passing null detaches the handlers and leaves the grid empty.
        /// </summary>
        public virtual void SetModel(ISampleViewModel model)
        {
            UnRegisterEvents();
            viewModel = model;
            RegisterEvents();

            RefreshParams();
        }

        #endregion

        #region Override Methods
        /// <summary>
        /// RegisterEvents
        /// </summary>
        protected virtual void RegisterEvents()
        {
            // Virtual so subclasses can hook more view model events; an override that skips the
            // base loses the BeginEdited and EndEdited wiring that drives SetEditState.
            if (viewModel != null)
            {
                viewModel.BeginEdited += OnViewModelBeginEdited;
                viewModel.EndEdited += OnViewModelEndEdited;
            }
        }
        /// <summary>
        /// UnREgisterEvents
        /// </summary>
        protected virtual void UnRegisterEvents()
        {
            // Mirrors RegisterEvents and is called from SetModel and Dispose; removing a handler
            // that is not attached has no effect in C#.
            if (viewModel != null)
            {
                viewModel.BeginEdited -= OnViewModelBeginEdited;
                viewModel.EndEdited -= OnViewModelEndEdited;
            }
        }

        /// <summary>
        /// 结果合法性验证
        /// </summary>
        /// <param name="sender">触发事件的对象</param>
        /// <param name="e">DataGridViewCellValidatingEventArgs</param>
        protected virtual void OnResultDgvCellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            // Validation acts only on a visible control in edit mode, and only on a writable
            // Result cell; every other cell passes through unchecked.
            if (!Visible)
            {
                return;
            }

            if (viewModel == null || !viewModel.IsEditing)
            {
                return;
            }

            DataGridViewCell cell = resultDgv[e.ColumnIndex, e.RowIndex];
            if (cell == null)
            {
                return;
            }

            if (resultDgv.Columns[e.ColumnIndex].Name != ColResult || cell.ReadOnly)
            {
                return;
            }

            double tempResult = 0;
            // Empty or whitespace input and any number below zero are rejected. A tip keyed
            // IDS_INVALID_INPUT appears, and Cancel keeps the editor open on the cell. Text that
            // does not parse as a number is not rejected here and is stored as text below.
            if (e.FormattedValue == null || string.IsNullOrEmpty(e.FormattedValue.ToString().Trim())
                || (double.TryParse(e.FormattedValue.ToString().Trim(), out tempResult) && tempResult < 0f))
            {
                MRMsgTipsHelp.Instance.ShowTips(resultDgv, e.ColumnIndex, e.RowIndex, "IDS_INVALID_INPUT");
                e.Cancel = true;
            }
            else
            {
                string value = e.FormattedValue.ToString().Trim();
                // The cell Tag was set to the row's ReportResultParamViewModel in FillOneParam, so
                // edits go straight into that row's ParamModel.
                ReportResultParamViewModel model = cell.Tag as ReportResultParamViewModel;
                // Input that parses as a number is stored as a number rounded to the display
                // format and may update related parameters; other text is stored exactly as
                // entered.
                if (double.TryParse(value, out tempResult))
                {
                    EditParamDoubleValue(model, tempResult);
                    EditRelateParam(model);
                }
                else
                {
                    EditParamStringValue(model, value);
                }

                // After the write, the flag text, the alarm colors and the status icon are redrawn
                // from the new hint and the sample state.
                if (model.ParamModel != null)
                {
                    RefreshHint(cell.OwningRow, model.ParamModel.HintResult);
                    SampleState state = viewModel.ViewModel == null ? SampleState.None : viewModel.ViewModel.SampleState;
                    cell.OwningRow.Cells[ColStatus].Value = UIHelper.GetParamStateImage(model.ParamModel, state);
                }
            }
        }

        /// <summary>
        /// 结果格式计算
        /// </summary>
        /// <param name="sender">触发事件的对象</param>
        /// <param name="e">DataGridViewCellFormattingEventArgs</param>
        protected virtual void OnResultDgvCellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            // For the name column, the row's model is read from the Result cell's Tag. Non-custom
            // names go through DataDictionary.GetParamNameWithPrefix, which receives whether a
            // star prefix is needed; custom names are shown as stored. Only the displayed text
            // changes, not the cell value.
            if (resultDgv.Columns[ColParamName].Index == e.ColumnIndex)
            {
                //加星
                ReportResultParamViewModel model = (ReportResultParamViewModel)resultDgv[ColResult, e.RowIndex].Tag;
                bool needAddStarPrefix = model != null && model.ParamModel != null && IsNeedAddStarPrefix(model.ParamModel);
                bool isCustomParam = model != null && model.ParamModel != null && model.ParamModel.IsCustomParam();
                string paramName = (string)e.Value;
                if (!isCustomParam)
                {
                    paramName = DataDictionary.GetParamNameWithPrefix(paramName, needAddStarPrefix);
                }
                e.Value = paramName;

                e.FormattingApplied = true;
            }

            // In numeric columns only double values are formatted. Result and RefResult use the
            // current parameter's format, and each history column uses the format of its own
            // history entry.
            if (resultDgv.Columns[ColResult].Index == e.ColumnIndex
               || resultDgv.Columns[ColRefResult].Index == e.ColumnIndex
               || resultDgv.Columns[ColHistory1].Index == e.ColumnIndex |
               resultDgv.Columns[ColHistory2].Index == e.ColumnIndex)
            {
                if (e.Value is double)
                {
                    ReportResultParamViewModel model = (ReportResultParamViewModel)resultDgv[ColResult, e.RowIndex].Tag;
                    string formatStr = string.Empty;
                    if (resultDgv.Columns[ColResult].Index == e.ColumnIndex ||
                        resultDgv.Columns[ColRefResult].Index == e.ColumnIndex)
                    {
                        if (model.ParamModel != null)
                        {
                            formatStr = ParamResultHelper.GetResultFormat(model.ParamModel);
                        }
                    }
                    else if (resultDgv.Columns[ColHistory1].Index == e.ColumnIndex)
                    {
                        // History cells hold a value only when FillOneParam found a history entry
                        // in the same unit, so a double here means that entry exists.
                        formatStr = ParamResultHelper.GetResultFormat(model.HistoryResultses[0]);
                    }
                    else if (resultDgv.Columns[ColHistory2].Index == e.ColumnIndex)
                    {
                        formatStr = ParamResultHelper.GetResultFormat(model.HistoryResultses[1]);
                    }
                    //开始格式化，失败还是使用原来的值
                    if (!string.IsNullOrEmpty(formatStr))
                    {
                        e.Value = ((double)e.Value).ToString(formatStr, CultureInfo.CurrentCulture);
                        e.FormattingApplied = true;
                    }
                }
            }
        }

        /// <summary>
        /// Maps the hint's alarm to the high and low color fields; any other alarm, including None,
        /// gives Color.Empty so the cell inherits its style's color.
        /// </summary>
        protected Color GetColor(HintResult hint)
        {
            if (HighLowAlaram.High == hint.Hlalarm)
            {
                return highAlarmColor;
            }
            if (HighLowAlaram.Low == hint.Hlalarm)
            {
                return lowAlarmColor;
            }
            return Color.Empty;
        }
        #endregion

        #region private Methods
        /// <summary>
        /// 填充参数信息
        /// </summary>
        /// <param name="row">数据行</param>
        /// <param name="paramObjs">参数对象列表</param>
        /// <param name="split">拆分参数</param>
        /// <param name="paramType">IT或者OT</param>
        /// <param name="param">参数描述</param>
        protected virtual void FillOneParam(DataGridViewRow row, List<ParamModel> paramObjs, bool split, ParamType paramType, ParamDisplayDescription param, char paramHighChar, char paramLowChar)
        {
            // 无结果或自定义参数时该行只读
            var curObj = paramObjs[0];
            // paramObjs[0] is the current result and later entries are history, as built by
            // GetParamObject. The row is read-only when there is no current result, when its text
            // is empty, or when it is a custom parameter. SetEditState skips read-only rows, so
            // such rows never become editable.
            if (null == curObj || null == curObj.Result || string.IsNullOrEmpty(curObj.Result.ToString()) ||
                curObj.IsCustomParam())
            {
                row.ReadOnly = true;
            }
            else
            {
                row.ReadOnly = false;
            }

            // Every element after the first is passed as history. The list must hold at least one
            // element; RefreshParams always supplies that, because its lists start with the
            // current parameters.
            ReportResultParamViewModel paramViewModel = new ReportResultParamViewModel(curObj, split, paramType, true,
                paramObjs.GetRange(1, paramObjs.Count - 1));

            // State falls back to None when there is no sample, so a status icon is still chosen.
            SampleState state = viewModel == null || viewModel.ViewModel == null ? SampleState.None : viewModel.ViewModel.SampleState;
            row.Cells[ColStatus].Value = UIHelper.GetParamStateImage(paramViewModel.ParamModel, state);

            // Hints are computed here, before RefreshHint reads them, using the sample's own high
            // and low flag characters.
            CalHintResult(paramViewModel, paramHighChar, paramLowChar);

            row.Cells[ColParamName].Value = paramViewModel.ParamName;
            // The Tag keeps the unprefixed name, because CellFormatting may change the displayed
            // text and EditRelateParam finds rows by this Tag.
            row.Cells[ColParamName].Tag = paramViewModel.ParamName;
            //结果/参考结果
            if (paramViewModel.ParamModel != null)
            {
                RefreshHint(row, paramViewModel.ParamModel.HintResult);
                RefreshRefHint(row, paramViewModel.ParamModel.RefHintResult);
            }

            // IsDrawFlag marks result cells whose parameter carries the ReView status bit; the
            // same test is applied to each history entry below.
            row.Cells[ColResult].Value = paramViewModel.ParamModel == null ? null : paramViewModel.ParamModel.Result;
            ((DataGridViewResultCell)row.Cells[ColResult]).IsDrawFlag = paramViewModel.ParamModel != null
                                && (paramViewModel.ParamModel.Status & ParamObjectStatus.ReView) == ParamObjectStatus.ReView;
            // This Tag ties the row to its view model; validation, formatting, SetEditState and
            // EditRelateParam all read it from here.
            row.Cells[ColResult].Tag = paramViewModel;

            // The reference result never draws the review mark. The two history cells below show a
            // value only when that entry exists and its unit equals the current unit; a result
            // recorded in another unit stays blank.
            row.Cells[ColRefResult].Value = (paramViewModel.ParamModel == null) ? null : paramViewModel.ParamModel.RefResult;
            ((DataGridViewResultCell)row.Cells[ColRefResult]).IsDrawFlag = false;

            //历史1
            row.Cells[ColHistory1].Value =
                (paramObjs.Count >= 2 && paramObjs[1] != null
                && paramObjs[1].Unit == paramViewModel.ParamUnit) ? paramObjs[1].Result : null;
            ((DataGridViewResultCell)row.Cells[ColHistory1]).IsDrawFlag = (paramObjs.Count >= 2 && paramObjs[1] != null
                                    && (paramObjs[1].Status & ParamObjectStatus.ReView) == ParamObjectStatus.ReView);

            //历史2
            row.Cells[ColHistory2].Value =
                (paramObjs.Count >= 3 && paramObjs[2] != null
                && paramObjs[2].Unit == paramViewModel.ParamUnit) ? paramObjs[2].Result : null;
            ((DataGridViewResultCell)row.Cells[ColHistory2]).IsDrawFlag = (paramObjs.Count >= 3 && paramObjs[2] != null
                                    && (paramObjs[2].Status & ParamObjectStatus.ReView) == ParamObjectStatus.ReView);

            //单位
            row.Cells[ColUnit].Value = paramViewModel.ParamUnit;

            // The row Tag holds the display description, which GetParamRelatedReportType reads to
            // find the row's report type.
            row.Tag = param;

            //when unable to hide the delta check column, do the following calculation
            if (paramViewModel.ParamModel != null && paramViewModel.ParamModel.DCResultDtoPercent.Enable)
            {
                // A failed percent delta check colors the cell as a high alarm and a passed one
                // clears the color. A disabled check leaves the cell empty.
                row.Cells[ColDeltaCheckP].Value = RuleInputHelper.FormatRate(paramViewModel.ParamModel.DCResultDtoPercent.Value);
                SetCellColor(row.Cells[ColDeltaCheckP], paramViewModel.ParamModel.DCResultDtoPercent.IsPass ? HighLowAlaram.None : HighLowAlaram.High);
            }
            else
            {
                row.Cells[ColDeltaCheckP].Value = null;
            }

            if (paramViewModel.ParamModel != null && paramViewModel.ParamModel.DCResultDtoAbs.Enable)
            {
                // The absolute delta uses the parameter's result format, requested with an extra
                // argument of 1; when no format comes back, the value is printed with the
                // culture's default formatting.
                string format = ParamResultHelper.GetResultFormat(paramViewModel.ParamModel, 1);
                if (!string.IsNullOrEmpty(format))
                {
                    row.Cells[ColDeltaCheckA].Value = paramViewModel.ParamModel.DCResultDtoAbs.Value.ToString(format, CultureInfo.CurrentCulture);
                }
                else
                {
                    row.Cells[ColDeltaCheckA].Value = paramViewModel.ParamModel.DCResultDtoAbs.Value.ToString(CultureInfo.CurrentCulture);
                }
                SetCellColor(row.Cells[ColDeltaCheckA], paramViewModel.ParamModel.DCResultDtoAbs.IsPass ? HighLowAlaram.None : HighLowAlaram.High);
            }
            else
            {
                row.Cells[ColDeltaCheckA].Value = null;
            }

            if (paramViewModel.ParamModel != null)
            {
                // Each range cell gets the header font and the widest bound width measured in
                // RefreshParams, so the range text lines up across all rows.
                DataGridViewRefRangeCell refRangeCell = (DataGridViewRefRangeCell)row.Cells[ColScale];
                refRangeCell.SetTextFont(resultDgv.ColumnHeadersDefaultCellStyle.Font);
                refRangeCell.SetMaxUpLowLen(lenMaxUpLow);

                // The result stays -1 when Result cannot be converted to a number, for example
                // when it holds text; the conversion exception is swallowed.
                float realResult = -1;
                try
                {
                    realResult = Convert.ToSingle(paramViewModel.ParamModel.Result);
                }
                catch (Exception ip)
                {
                    ip.ToString();
                }
                refRangeCell.SetData(Convert.ToSingle(paramViewModel.ParamModel.Low), realResult, Convert.ToSingle(paramViewModel.ParamModel.High));

                // The active unit suite maps each parameter's full name to a unit. That unit's
                // format in DataDictionary decides how many decimals the range cell prints; with
                // no suite data, no digit format is set here.
                UnitSuitInfo suitInfo = ClientServiceOP.Instance.ServerConfigService.GetParamAllUnitSuits();
                if (suitInfo.AllUnitSuit != null)
                {
                    List<KeyValuePair<string, string>> ltKvp = suitInfo.AllUnitSuit[suitInfo.CurUnitSuitType].ToList();
                    // List.Find returns a default pair when no key matches, and that pair's Value
                    // is null, which the next check catches.
                    string currentUnitLeft = ltKvp.Find(c => c.Key.Equals(paramViewModel.ParamModel.FullName)).Value;
                    if (currentUnitLeft != null)
                    {
                        List<UnitConvertInfo> unitConvertInfo = DataDictionary.UnitGroupbyParamNameInfo[paramViewModel.ParamModel.FullName];
                        UnitConvertInfo unitLeft = unitConvertInfo.Find(u => u.Unit.Equals(currentUnitLeft));
                        string tempUnitFormat = unitLeft.UnitFormat;
                        // The digit count is the number of characters after the dot: "0.00" gives
                        // 4 - 1 - 1 = 2. Without a dot, IndexOf returns -1 and the formula would
                        // give the full length, hence the reset to 0 below.
                        int unitLeftDigitCount = tempUnitFormat.Length - tempUnitFormat.IndexOf('.') - 1;
                        if (tempUnitFormat.IndexOf('.') == -1)
                        {
                            unitLeftDigitCount = 0;
                        }
                        refRangeCell.SetDigitFmt(unitLeftDigitCount);
                    }
                }
            }

            //state array
            List<string> arr = new List<string>()
            {
                DictionaryServiceOP.ParamNameWords.Crp,
                DictionaryServiceOP.ParamNameWords.DefaultCrp,
                DictionaryServiceOP.ParamNameWords.HSCrp,
                DictionaryServiceOP.ParamNameWords.ConCrp,
                DictionaryServiceOP.ParamNameWords.Saa,
                DictionaryServiceOP.ParamNameWords.SaaCrp
            };

            //color of  rows belong to the object of Array 
            if (param.UseType != ParamUseType.Custom && arr.Contains(param.Name))
            {
                // Rows for the parameters named in arr get the darker row background, with
                // selection matching it; custom-use descriptions are excluded even if the name
                // matches.
                row.DefaultCellStyle.BackColor =
                    LabXpertColorTable.Instance.DgvRowBackColorDark;
                row.DefaultCellStyle.SelectionBackColor = row.DefaultCellStyle.BackColor;
            }

            // Hidden descriptions still get a filled row, so row indices stay aligned with the
            // description list.
            row.Visible = param.IsShow;
        }

        /// <summary>
        /// 刷新显示参数
        /// </summary>
        internal void RefreshParams()
        {
            //PAADS-10036(样本界面上点击重跑标识按钮，报警项列表的界面按照统一规则高亮显示，\
            //            重跑窗口弹出时，报警项列表界面也变亮，再关掉重跑窗口回到样本界面，报警项列表的字全部重新变灰)
            resultDgv.CellValidating -= OnResultDgvCellValidating;
            //重置CurrentCell，避免重新布局时抛出异常
            resultDgv.CurrentCell = null;
            // The grid is cleared while CellValidating is detached, so discarding rows does not
            // run result validation or write into models.
            resultDgv.Rows.Clear();

            // Without a view model or a sample, the grid is left empty and the method returns
            // here.
            SampleModelDto sample = viewModel == null ? null : viewModel.ViewModel;

            if (viewModel == null || sample == null)
            {
                return;
            }

            // The flag characters are read once and passed to every FillOneParam call.
            char paramHighChar = sample.ParamFlagHighChar;
            char paramLowChar = sample.ParamFlagLowChar;

            // Tests are limited to the report types in Reports. A null result takes the else
            // branch, which resets the history headers and turns editing off.
            TestModel[] currentTests = viewModel.ViewModel.GetCurrentTests(Reports);

            if (currentTests != null)
            {
                //参数列存放列表
                List<ParamModel[]> paramList = new List<ParamModel[]>();
                List<ParamModel[]> customParamList = new List<ParamModel[]>();

                HistoryInfo[] historyInfo = viewModel.ViewModel.HistoryResults;

                const string dformat = "MM-dd";

                // History headers show each history entry's analysis date as month-day, falling
                // back to the localized titles when fewer entries exist.
                if (historyInfo != null && historyInfo.Length >= 1)
                {
                    History1.HeaderText = historyInfo[0].AnalyzeDate.ToString(dformat, CultureInfo.CurrentCulture);
                }
                else
                {
                    History1.HeaderText = ResManager.GetString("IDS_TITLE_HISTORY1");
                }

                if (historyInfo != null && historyInfo.Length >= 2)
                {
                    History2.HeaderText = historyInfo[1].AnalyzeDate.ToString(dformat, CultureInfo.CurrentCulture);
                }
                else
                {
                    History2.HeaderText = ResManager.GetString("IDS_TITLE_HISTORY2");
                }



                // paramList and customParamList are parallel lists. Index 0 holds the current
                // sample's arrays and later indices hold history entries, so GetParamObject
                // returns values in column order: current, History1, History2.
                ParamModel[] presentParams = viewModel.ViewModel.GetCurrentParameters(Reports);
                ParamModel[] customParams = viewModel.ViewModel.CustomParamResult;
                paramList.Add(presentParams);
                customParamList.Add(customParams);

                List<ParamDisplayDescription> paramDisc = new List<ParamDisplayDescription>();
                // Descriptions are gathered per test and then per displayed use type, and this
                // order becomes the row order.
                int testNum = currentTests.Count(), testIdx;
                for (testIdx = 0; testIdx < testNum; testIdx++)
                {
                    TestModel currentTest = currentTests[testIdx];
                    List<ParamDisplayDescription> paramDescription = null;
                    foreach (ParamUseType type in displyParamTypes)
                    {
                        paramDescription = ParamResultHelper.GetDisplayParams(currentTest.ModelReportType, type, new List<ParamModel[]> { currentTest.Parameters },
                            new List<ParamModel[]> { customParams }, false);
                        paramDisc.AddRange(paramDescription);
                    }
                    // For every test except the last, the last visible description gathered so far
                    // is marked Split, and that flag is passed on to the row's
                    // ReportResultParamViewModel.
                    if (testIdx < testNum - 1)
                    {
                        int lastshowIndex = paramDisc.FindLastIndex(p => p.IsShow);

                        if (-1 != lastshowIndex)
                        {
                            // The element is read, changed and stored back, so the change holds
                            // even if ParamDisplayDescription is a value type.
                            ParamDisplayDescription para = paramDisc[lastshowIndex];
                            para.Split = true;
                            paramDisc[lastshowIndex] = para;
                        }
                    }
                }

                //获得历史数据
                if (historyInfo != null)
                {
                    // At most HistoryCount entries are appended. An entry with no parameters adds
                    // null, which GetParamObject turns into a null slot.
                    for (int j = 0; j < HistoryCount && j < historyInfo.Length; ++j)
                    {
                        if (j > HistoryCount)
                        {
                            break;
                        }
                        paramList.Add(historyInfo[j].TestParameters == null ? null : historyInfo[j].TestParameters.ToArray());
                        customParamList.Add(historyInfo[j].CustomParamResult == null ? null : historyInfo[j].CustomParamResult.ToArray());
                    }
                }

                // Rows are created up front, one per description including hidden ones, and then
                // filled by index.
                resultDgv.RowCount = paramDisc.Count;

                // First pass: find the widest Low or High text across all parameters, so every
                // reference range cell reserves the same space. Parameters with no current value
                // or a negative bound are skipped.
                lenMaxUpLow = 0;
                System.Drawing.Graphics g = CreateGraphics();

                foreach (var param in paramDisc)
                {
                    var curParam = param.UseType != ParamUseType.Custom ? paramList : customParamList;
                    List<ParamModel> curObjs = GetParamObject(curParam, param.Name);
                    ParamModel curObj = curObjs[0];

                    if (curObj == null || curObj.Low < 0 || curObj.High < 0)
                    {
                        continue;
                    }

                    // The decimal count comes from the same unit-suite lookup as in FillOneParam.
                    int unitLeftDigitCount = 0;

                    UnitSuitInfo suitInfo = ClientServiceOP.Instance.ServerConfigService.GetParamAllUnitSuits();
                    if (suitInfo.AllUnitSuit != null)
                    {
                        List<KeyValuePair<string, string>> ltKvp = suitInfo.AllUnitSuit[suitInfo.CurUnitSuitType].ToList();
                        string currentUnitLeft = ltKvp.Find(c => c.Key.Equals(curObj.FullName)).Value;
                        if (currentUnitLeft != null)
                        {
                            List<UnitConvertInfo> unitConvertInfo = DataDictionary.UnitGroupbyParamNameInfo[curObj.FullName];
                            UnitConvertInfo unitLeft = unitConvertInfo.Find(u => u.Unit.Equals(currentUnitLeft));
                            string tempUnitFormat = unitLeft.UnitFormat;
                            unitLeftDigitCount = tempUnitFormat.Length - tempUnitFormat.IndexOf('.') - 1;
                            if (tempUnitFormat.IndexOf('.') == -1)
                            {
                                unitLeftDigitCount = 0;
                            }
                        }
                    }

                    string strDigitFmt = unitLeftDigitCount.ToString("{0:F0}");
                    // Text is measured in the column header font, the same font FillOneParam gives
                    // each range cell.
                    SizeF sfUp = g.MeasureString(string.Format(strDigitFmt, curObj.Low),
                        resultDgv.ColumnHeadersDefaultCellStyle.Font);
                    SizeF sfDw = g.MeasureString(string.Format(strDigitFmt, curObj.High),
                        resultDgv.ColumnHeadersDefaultCellStyle.Font);
                    float f = Math.Max(sfUp.Width, sfDw.Width);
                    if (f > this.lenMaxUpLow)
                    {
                        this.lenMaxUpLow = f;
                    }
                }
                // Second pass: rows are filled in description order, and custom descriptions draw
                // from the custom arrays.
                int rowIndex = 0;
                foreach (ParamDisplayDescription param in paramDisc)
                {
                    var curParam = param.UseType != ParamUseType.Custom ? paramList : customParamList;
                    List<ParamModel> curObjs = GetParamObject(curParam, param.Name);
                    FillOneParam(resultDgv.Rows[rowIndex], curObjs, param.Split, ParamType.TestParam, param, paramHighChar, paramLowChar);
                    rowIndex++;
                }

                // Edit state is applied again because new rows start with default ReadOnly flags;
                // during an edit session the rebuilt rows become writable again.
                SetEditState(viewModel.IsEditing);
            }
            else
            {
                // Without tests, the history headers fall back to their titles and all cells stay
                // locked.
                History1.HeaderText = ResManager.GetString("IDS_TITLE_HISTORY1");
                History2.HeaderText = ResManager.GetString("IDS_TITLE_HISTORY2");
                resultDgv.Rows.Clear();
                SetEditState(false);
            }

            // After the rows are rebuilt and a repaint is requested, the validating handler is
            // attached again.
            resultDgv.Invalidate();
            resultDgv.CellValidating += OnResultDgvCellValidating;
        }

        /// <summary>
        /// An empty hook called at the end of SetEditState with the new state; subclasses override
        /// it to update their own controls.
        /// </summary>
        protected virtual void FreshEditState(bool isEdit)
        {
        }

        /// <summary>
        /// A left double click on a data row starts editing for all Reports when no edit is
        /// running; writable cells then come from SetEditState through OnViewModelBeginEdited.
        /// During an edit, the row's report type is passed to HandleReportTypeEditStatus instead.
        /// </summary>
        protected virtual void OnResultDgvCellMouseDoubleClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (MouseButtons.Left == e.Button && e.RowIndex >= 0)
            {
                if (viewModel == null)
                {
                    return;
                }
                bool start = false;
                if (!viewModel.IsEditing)
                {
                    viewModel.BeginEdit(Reports);
                    start = true;
                }
                if (!start)
                {
                    viewModel.HandleReportTypeEditStatus(GetParamRelatedReportType(e.RowIndex));
                }
            }
        }

        /// <summary>
        /// 更新报警色
        /// </summary>
        /// <param name="row">datagrid行</param>
        /// <param name="alarm">报警结果</param>
        private void RefreshHint(DataGridViewRow row, HintResult hint)
        {
            // Samples marked as background show no flag text and no alarm color, because the hint
            // is cleared before use. The Result and Flag cells get the same coloring.
            if (viewModel.ViewModel != null && viewModel.ViewModel.IsBackground)
            {
                hint.HintStr = string.Empty;
                hint.Hlalarm = HighLowAlaram.None;
            }
            SetCellColor(row.Cells[ColResult], hint.Hlalarm);
            SetCellColor(row.Cells[ColFlag], hint.Hlalarm);
            row.Cells[ColFlag].Value = hint.HintStr;
        }

        /// <summary>
        /// Works like RefreshHint, but for the reference result and its flag column.
        /// </summary>
        private void RefreshRefHint(DataGridViewRow row, HintResult hint)
        {
            if (viewModel.ViewModel != null && viewModel.ViewModel.IsBackground)
            {
                hint.HintStr = string.Empty;
                hint.Hlalarm = HighLowAlaram.None;
            }
            SetCellColor(row.Cells[ColRefResult], hint.Hlalarm);
            SetCellColor(row.Cells[ColRefFlag], hint.Hlalarm);
            row.Cells[ColRefFlag].Value = hint.HintStr;
        }

        /// <summary>
        /// 根据当前报警类型显示警报色
        /// </summary>
        /// <param name="cell">datagridcell</param>
        /// <param name="alarm">报警色</param>
        private void SetCellColor(DataGridViewCell cell, HighLowAlaram alarm)
        {
            // The foreground is reset first, so an old alarm color does not linger after the alarm
            // goes away.
            cell.Style.ForeColor = Color.Empty;
            cell.Style.SelectionForeColor = Color.Empty;

            //PAADS-2078 1,先判断结果是否可编辑，如果结果可编辑则为结果列整列设置Highlight色，如果不可编辑，其余3种颜色设置的依然按原来色值显示
            if (viewModel.IsEditing && cell.ColumnIndex == Result.Index)
            {
                // While editing in background-color mode, the Result cell keeps the edit tint from
                // SetEditableCellBackColor and gets no alarm background. In every other case the
                // background is reset below.
                if (DisplayConfigHelper.Instance.ColorPosition == ColorPosition.BkgdColor)
                {
                    return;
                }
            }
            else
            {
                cell.Style.BackColor = Color.Empty;
                cell.Style.SelectionBackColor = Color.Empty;
            }

            //PAADS-2078添加结果列警报色显示
            //显示模式：0-显示字符模式，1-高度亮模式
            if (DisplayConfigHelper.Instance.ColorPosition == ColorPosition.BkgdColor)
            {
                // In background mode, high and low each get a fixed tint, also used when the cell
                // is selected; None keeps the cleared background.
                if (alarm == HighLowAlaram.High)
                {
                    cell.Style.BackColor = Color.FromArgb(247, 221, 185);
                    cell.Style.SelectionBackColor = cell.Style.BackColor;
                }
                else if (alarm == HighLowAlaram.Low)
                {
                    cell.Style.BackColor = Color.FromArgb(211, 228, 237);
                    cell.Style.SelectionBackColor = cell.Style.BackColor;
                }

                return; //PAADS-2078 when we click the red character or highlight show mode,character for high/low will be red ,blue
            }
            else
            {
                // In text mode, high is drawn red and low blue, selected cells included.
                if (alarm == HighLowAlaram.High)
                {
                    cell.Style.ForeColor = Color.Red;
                    cell.Style.SelectionForeColor = cell.Style.ForeColor;
                }
                else if (alarm == HighLowAlaram.Low)
                {
                    cell.Style.ForeColor = Color.Blue;
                    cell.Style.SelectionForeColor = cell.Style.ForeColor;
                }
            }
        }

        /// <summary>
        /// 计算高低标。
        /// 因为算法中的cv、cv%需要使用高低！！所以在换算前需要先计算！！
        /// 液体模式不再有CV ！！所以CV高低标不再计算！！
        /// </summary>
        /// <param name="paramViewModel"></param>
        private void CalHintResult(ReportResultParamViewModel paramViewModel, char paramHighChar, char paramLowChar)
        {
            // Stores the hint on the model. Without a model nothing is computed, and FillOneParam
            // then also skips RefreshHint.
            if (paramViewModel.ParamModel != null)
            {
                paramViewModel.ParamModel.HintResult = ParamHintResultHelper.CalHintResult(
                  paramHighChar, paramLowChar, paramViewModel.ParamModel);
            }
        }

        /// <summary>
        /// 编辑字符结果
        /// </summary>
        /// <param name="paramViewModel">参数数据</param>
        /// <param name="value">值</param>
        private void EditParamStringValue(ReportResultParamViewModel paramViewModel, string value)
        {
            // Text equal to a non-numeric original result restores the original result and flag,
            // which undoes the edit. Any other text becomes the result and clears the Audited bit.
            // Unless the name is in AbnormalParams, it also sets Modify, keeping only the flags in
            // NeedKeepFlag.
            object oldOrgResult = paramViewModel.ParamModel.OrgResult;
            double tempDouble = 0;
            //问题单：PAADS-2074  原始结果的状态应该是必须完整的结果
            if (oldOrgResult != null && !double.TryParse(oldOrgResult.ToString(), out tempDouble) && oldOrgResult.ToString() == value)//非数值类型字符且与原结果相同，还原
            {
                paramViewModel.ParamModel.Result = oldOrgResult;
                paramViewModel.ParamModel.Flag = paramViewModel.ParamModel.OrgFlag;
            }
            else//与原结果不同，编辑
            {
                paramViewModel.ParamModel.Result = value;
                if (!DictionaryServiceOP.ParamNameWords.AbnormalParams.Contains(paramViewModel.ParamModel.Name))
                {
                    paramViewModel.ParamModel.Flag = (paramViewModel.ParamModel.Flag & ServiceClientsExtension.NeedKeepFlag()) | ParamFlag.Modify;
                }

                //PAADS-4913 核收界面（病理）确认提示菜单有效时无论编辑结果进行什么操作点击取消复位时，该提示复原为有效
                paramViewModel.ParamModel.Status &= ~ParamObjectStatus.Audited;
            }

            // The hint is recomputed by the sample manager service in both cases, so colors match
            // the new result.
            paramViewModel.ParamModel.HintResult = ClientServiceOP.Instance.SampleManagerService.CalHintResult(paramViewModel.ParamModel);
        }

        /// <summary>
        /// 编辑数值结果
        /// </summary>
        /// <param name="paramViewModel">参数数据</param>
        /// <param name="value">值</param>
        private void EditParamDoubleValue(ReportResultParamViewModel paramViewModel, double value)
        {
            // Values are compared at display precision. With a format such as 0.0, an original of
            // 5.04 and a typed 5.0 both give 5.0, so the original result and flag are restored
            // instead of marking a change.
            object oldOrgResult = paramViewModel.ParamModel.OrgResult;
            double tempDouble = 0;
            string format = ParamResultHelper.GetResultFormat(paramViewModel.ParamModel.Name, paramViewModel.ParamModel.Unit);
            if (oldOrgResult != null && double.TryParse(oldOrgResult.ToString(), out tempDouble) && tempDouble.ToString(format) == value.ToString(format))
            {
                paramViewModel.ParamModel.Result = oldOrgResult;
                paramViewModel.ParamModel.Flag = paramViewModel.ParamModel.OrgFlag;
            }
            else
            {
                // The stored value is the typed number rounded to the display format, kept as a
                // double; flag and Audited handling match EditParamStringValue.
                paramViewModel.ParamModel.Result = double.Parse(value.ToString(format));
                if (!DictionaryServiceOP.ParamNameWords.AbnormalParams.Contains(paramViewModel.ParamModel.Name))
                {
                    paramViewModel.ParamModel.Flag = (paramViewModel.ParamModel.Flag & ServiceClientsExtension.NeedKeepFlag()) | ParamFlag.Modify;
                }

                //PAADS-4913 核收界面（病理）确认提示菜单有效时无论编辑结果进行什么操作点击取消复位时，该提示复原为有效
                paramViewModel.ParamModel.Status &= ~ParamObjectStatus.Audited;
            }

            paramViewModel.ParamModel.HintResult = ClientServiceOP.Instance.SampleManagerService.CalHintResult(paramViewModel.ParamModel);
        }

        /// <summary>
        /// 结果的返回类型
        /// </summary>
        /// <param name="rowIndex">所在行</param>
        /// <returns>直方图类型</returns>
        private ReportType GetParamRelatedReportType(int rowIndex)
        {
            // The report type comes from the ParamDisplayDescription that FillOneParam stored in
            // the row Tag; BloodRoutine is returned when no view model is set.
            if (viewModel == null)
            {
                return ReportType.BloodRoutine;
            }
            return ((ParamDisplayDescription)resultDgv.Rows[rowIndex].Tag).ReportType;
        }

        /// <summary>
        /// 设置编辑状态
        /// </summary>
        /// <param name="isEdit">编辑状态</param>
        private void SetEditState(bool isEdit)
        {
            // Read-only rows, those with no result or a custom parameter, are skipped and stay
            // locked. In other rows, each editable column is writable only when editing is on, the
            // parameter allows editing, and its report type is one the view model began editing.
            // Names in noEditableParams stay read-only regardless.
            List<string> editableCols = EditableColumns;
            foreach (DataGridViewRow row in resultDgv.Rows)
            {
                if (row.ReadOnly)
                {
                    continue;
                }
                ReportResultParamViewModel model = row.Cells[ColResult].Tag as ReportResultParamViewModel;
                bool paramCanEdit = isEdit && model != null && model.ParamModel != null && model.ParamModel.CanEdit()
                                    && viewModel != null && viewModel.BeginEditOKReportTypes.Contains(GetParamRelatedReportType(row.Index));
                foreach (string col in editableCols)
                {
                    row.Cells[col].ReadOnly = !paramCanEdit;
                    //PAADS-9084	只编辑结果
                    if (IsReadOnlyParams(model))
                    {
                        row.Cells[col].ReadOnly = true;
                    }
                }
            }
            // The tints and the focus follow the ReadOnly flags just set, so they must come after
            // the loop; the subclass hook runs last.
            SetEditableCellBackColor();
            if (isEdit)
            {
                // The designer sets EditOnEnter on the grid, so making a cell current opens its
                // editor immediately.
                SetFocusToFirstEditableCell();
            }
            FreshEditState(isEdit);
        }

        /// <summary>
        /// 判断当前参数是否在不可编辑列表中
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        private bool IsReadOnlyParams(ReportResultParamViewModel model)
        {
            // Returns true when there is no model or parameter, or when the parameter's name is in
            // noEditableParams; otherwise it returns false.
            bool isCanEdit = true;
            if (model == null || model.ParamModel == null)
            {
                return isCanEdit;
            }
            string modelEntity = noEditableParams.FirstOrDefault(item => item == model.ParamModel.Name);
            isCanEdit = string.IsNullOrEmpty(modelEntity) ? false : true;
            return isCanEdit;
        }

        /// <summary>
        /// 设置光标到第1个可编辑单元格
        /// </summary>
        /// <returns>找到了返回true,否则返回false</returns>
        private bool SetFocusToFirstEditableCell()
        {
            // Scans row by row and, within each row, column by column; the first writable visible
            // cell becomes current. The return value tells whether one was found.
            DataGridViewCell cell = null;
            for (int row = 0; row < resultDgv.RowCount; row++)
            {
                for (int col = 0; col < resultDgv.ColumnCount; col++)
                {
                    cell = resultDgv[col, row];
                    if (!cell.ReadOnly && cell.Visible)
                    {
                        resultDgv.CurrentCell = cell;
                        resultDgv.Focus();
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Left-clicking either delta header hides that column and shows the other, swapping
        /// between the percent and absolute views.
        /// </summary>
        private void OnResultDgvColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                if (resultDgv.Columns[e.ColumnIndex] == this.DeltaCheckP)
                {
                    this.DeltaCheckP.Visible = false;
                    this.DeltaCheckA.Visible = true;
                }
                else if (resultDgv.Columns[e.ColumnIndex] == this.DeltaCheckA)
                {
                    this.DeltaCheckA.Visible = false;
                    this.DeltaCheckP.Visible = true;
                }
            }
        }

        /// <summary>
        /// Keeps the Result column bold after the grid font changes.
        /// </summary>
        private void OnResultFontChanged(object sender, EventArgs e)
        {
            Result.DefaultCellStyle.Font = new Font(resultDgv.Font, FontStyle.Bold);
        }

        /// <summary>
        /// Edit state is cleared before subscribers are notified, so handlers see the grid already
        /// locked.
        /// </summary>
        private void OnViewModelEndEdited(object sender, EventArgs e)
        {
            SetEditState(false);//取消编辑状态
            DelegateHelper.RaiseEvent(NeedTipWbcSeriesPercent, this);
        }

        private void OnViewModelBeginEdited(object sender, EventArgs e)
        {
            SetEditState(true);//开始编辑状态
        }

        /// <summary>
        /// 设置可编辑格的背景色
        /// </summary>
        private void SetEditableCellBackColor()
        {
            // Writable cells get the edit tint and the highlight color. Read-only Result cells
            // copy the same row's Flag background, which carries the alarm tint in background
            // mode; other read-only editable columns are reset to Empty.
            List<string> editableCols = EditableColumns;
            int rowNum = resultDgv.RowCount;
            for (int row = 0; row < rowNum; row++)
            {
                foreach (string col in editableCols)
                {
                    DataGridViewCell cell = resultDgv[col, row];
                    if (cell.ReadOnly)
                    {
                        Color normBackColor = (col == ColResult ? resultDgv[ColFlag, row].Style.BackColor : Color.Empty);
                        cell.Style.BackColor = cell.Style.SelectionBackColor = normBackColor;
                    }
                    else
                    {
                        cell.Style.BackColor = editableColor;
                        cell.Style.SelectionBackColor = editableSelColor;
                    }
                }
            }
        }

        /// <summary>
        /// 刷新显示列
        /// </summary>
        private void RefreshColumns()
        {
            // Every listed column is shown, only the last one fills the remaining width, and all
            // unlisted columns are hidden. For example, ParamName, Result, Unit keeps ParamName
            // and Result at fixed width and stretches Unit.
            int inc = 0;
            foreach (string item in displayedColumns)
            {
                resultDgv.Columns[item].AutoSizeMode = inc < displayedColumns.Count - 1
                    ? DataGridViewAutoSizeColumnMode.None
                    : DataGridViewAutoSizeColumnMode.Fill;
                resultDgv.Columns[item].Visible = true;
                inc++;
            }
            foreach (DataGridViewColumn column in resultDgv.Columns)
            {
                if (!displayedColumns.Contains(column.Name))
                {
                    column.Visible = false;
                }
            }
        }

        /// <summary>
        /// 将参数结果转换为ParamObject对象列表
        /// </summary>
        /// <param name="paramsList">参数列表</param>
        /// <param name="name">参数名</param>
        /// <returns>ParamObject对象列表</returns>
        private List<ParamModel> GetParamObject(List<ParamModel[]> paramsList, string name)
        {
            // Returns one slot per array in paramsList, in the same order. Each slot is the first
            // parameter with the exact name, or null when the array is null, empty or has no
            // match. A null paramsList gives an empty list.
            List<ParamModel> result = new List<ParamModel>();
            if (paramsList != null)
            {
                foreach (ParamModel[] p in paramsList)
                {
                    if (p == null || p.Length == 0)
                    {
                        result.Add(null);
                        continue;
                    }
                    ParamModel obj = null;
                    for (int i = 0; i < p.Length; ++i)
                    {
                        if (name == p[i].Name)
                        {
                            obj = p[i];
                            break;
                        }
                    }
                    result.Add(obj);
                }
            }
            return result;
        }

        /// <summary>
        /// True only for a Research parameter when both Report and Research types are displayed.
        /// With the default list, which holds Report alone, no star is added.
        /// </summary>
        private bool IsNeedAddStarPrefix(ParamModel paramModel)
        {
            if (paramModel == null)
            {
                return false;
            }
            if (displyParamTypes.Contains(ParamUseType.RePort)
               && displyParamTypes.Contains(ParamUseType.Research)
               && paramModel.ParamUseType == ParamUseType.Research)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 处理关联参数的编辑
        /// </summary>
        /// <param name="paramViewModel">参数值</param>
        private void EditRelateParam(ReportResultParamViewModel paramViewModel)
        {
            // Runs only for names in relateParamList. Each other related parameter of the sample
            // is recalculated by the server config service from the edited one, with negative
            // results raised to zero. The value is then written through EditParamDoubleValue, so
            // it gets the same rounding, flag and hint handling as a typed value.
            if (paramViewModel == null || paramViewModel.ParamModel == null)
            {
                return;
            }
            ParamModel currentParam = paramViewModel.ParamModel;

            if (relateParamList == null || !relateParamList.Contains(currentParam.Name))
            {
                return;
            }

            ParamModel[] curParams = viewModel.ViewModel.GetCurrentParameters(Reports);
            List<string> ltExclude = relateParamList.Where(p => p != currentParam.Name).ToList();
            foreach (string param in ltExclude)
            {
                ParamModel findParam = curParams.FirstOrDefault(p => p.Name == param);
                if (findParam == null)
                {
                    continue;
                }
                ParamObject scr = CreateParamObjectForCalculating(currentParam);
                ParamObject dst = CreateParamObjectForCalculating(findParam);
                double a1cValue = ClientServiceOP.Instance.ServerConfigService.CalculateA1cParameter(scr, dst);
                if (a1cValue < 0)
                {
                    a1cValue = 0;
                }
                DataGridViewCell targetCell = null;
                // Rows are matched by the unprefixed name in the name cell's Tag; a related
                // parameter without a grid row is skipped.
                for (int i = 0; i < resultDgv.RowCount; ++i)
                {
                    if ((string)resultDgv.Rows[i].Cells[ColParamName].Tag == findParam.Name)
                    {
                        targetCell = resultDgv.Rows[i].Cells[ColResult];
                        break;
                    }
                }
                if (targetCell == null)
                {
                    continue;
                }
                ReportResultParamViewModel model = (ReportResultParamViewModel)targetCell.Tag;
                EditParamDoubleValue(model, a1cValue);
                // The value is written into the cell directly, since this cell is not the one
                // being validated and would otherwise keep showing the old value.
                targetCell.Value = model.ParamModel.Result;
                RefreshHint(targetCell.OwningRow, model.ParamModel.HintResult);
                SampleState state = viewModel.ViewModel == null ? SampleState.None : viewModel.ViewModel.SampleState;
                targetCell.OwningRow.Cells[ColStatus].Value = UIHelper.GetParamStateImage(model.ParamModel, state);
            }
        }

        /// <summary>
        /// Copies into a new ParamObject the fields passed to CalculateA1cParameter; for null input
        /// an empty object is returned.
        /// </summary>
        private ParamObject CreateParamObjectForCalculating(ParamModel paramModel)
        {
            ParamObject obj = new ParamObject();
            if (paramModel == null)
            {
                return obj;
            }
            obj.Name = paramModel.Name;
            obj.Result = paramModel.Result;
            obj.RefResult = paramModel.RefResult;
            obj.OrgResult = paramModel.OrgResult;
            obj.Unit = paramModel.Unit;
            obj.High = paramModel.High;
            obj.Low = paramModel.Low;
            return obj;
        }

        #endregion

        #region Disposer
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // UnRegisterEvents runs on every Dispose call, not only when disposing managed
            // resources, so the view model stops calling into this control.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            UnRegisterEvents();//PAADS-2006(浏览界面数据正在出现异常 )
            base.Dispose(disposing);
        }
        #endregion
    }
}
