/*
 * Provides a settings page for HbA1c parameters: a grid where the user edits the lower and upper
 * reference limit, picks a unit and ticks display for each parameter. OnEnter fills the grid from
 * the server's first A1c reference group and the stored A1c unit and display configuration.
 * Handlers convert limits when a unit changes, recompute the linked HbA1c rows when one limit
 * changes, and keep two display checkboxes mutually exclusive. CanLeave collects the grid,
 * compares it with the server copy and, after the user confirms, writes limits and configuration
 * back. The hidden unit column records which unit each row's limits are currently shown in, and
 * the unit handler relies on it.
 */
using System;
using System.Linq;
using System.ComponentModel;
using Quavito.Hematology.PublicControls;
using Quavito.Hematology.Utility;
using System.Collections.Generic;
using Quavito.Hematology.Logger;
using System.Windows.Forms;
using System.Drawing;
using System.Text;
using Quavito.Hematology.CommonTypes;
namespace LabXpertDmuClient
{
    using Quavito.Hematology.LabXpertServices;
    /// <summary>
    /// Settings panel for HbA1c reference limits, units and display flags; the grid's rows are the
    /// only working copy of the user's edits until CanLeave saves them.
    /// </summary>
    public class A1cParamSetup : ModulePanel
    {
        /// <summary>
        /// Designer container, disposed in Dispose when it exists.
        /// </summary>
        private IContainer components;
        private MRTableLayoutPanel mrTableLayoutPanel1;
        private MRButton btnDefault;
        /// <summary>
        /// Grid columns, in order: parameter name, lower limit, upper limit, unit, display flag and
        /// a hidden unit column. Each row's parameter key is kept in the name cell's Tag, not its
        /// Value.
        /// </summary>
        private SetupDataGridView setupDataGridView1;
        private MRDataGridViewTextBoxColumn paramNameCol;
        private MRDataGridViewTextBoxColumn lowerLimitCol;
        private MRDataGridViewTextBoxColumn upperLimitCol;
        private MRDataGridViewComboBoxColumn unitCol;
        private DataGridViewCheckBoxColumn selectedCol;
        /// <summary>
        /// Holds the unit the row's limit cells are currently expressed in, so a unit change knows
        /// which unit to convert from.
        /// </summary>
        private MRDataGridViewTextBoxColumn hideUnitCol;

        /// <summary>
        /// Light grey background for the read-only parameter name column.
        /// </summary>
        private Color readOnlyColor = Color.FromArgb(224, 224, 224);
        /// <summary>
        /// Decimal places used when testing whether a value equals the empty-limit sentinel or when
        /// comparing old and new cell values.
        /// </summary>
        private int emptyParamValueCompareDigit = DictionaryServiceOP.ParamConstValues.ParameterValueElipsionDigits;
        /// <summary>
        /// Sentinel standing for "no limit"; blank cells map to it and it maps back to blank text.
        /// </summary>
        private static double emptyLimit = DictionaryServiceOP.ParamConstValues.EmptyParamValue;
        /// <summary>
        /// The three HbA1c parameters whose limits are tied together: editing one recomputes the
        /// same column for the other two.
        /// </summary>
        private List<string> a1cHba1cParamName = new List<string>() { DictionaryServiceOP.ParamNameWords.Hba1cIfcc, DictionaryServiceOP.ParamNameWords.Hba1cMonos, DictionaryServiceOP.ParamNameWords.Hba1cNgsp };

        /// <summary>
        /// The two parameters that may not both be displayed; ticking one unticks the other.
        /// </summary>
        private List<string> displayExclusionParams = new List<string>() { DictionaryServiceOP.ParamNameWords.Hba1cMonos, DictionaryServiceOP.ParamNameWords.Hba1cNgsp };

        /// <summary>
        /// Layout and columns come from InitializeComponent; grid data is loaded later, in OnEnter.
        /// </summary>
        public A1cParamSetup()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Replaces the designer placeholder texts of the headers and the button with localized
        /// strings; the hidden unit column keeps its placeholder header.
        /// </summary>
        public override void LoadCtrlsText()
        {
            base.LoadCtrlsText();
            this.paramNameCol.HeaderText = ResManager.GetString("IDS_TITLE_PARAMETER");
            this.lowerLimitCol.HeaderText = ResManager.GetString("IDS_SET_LOWER_LIMIT");
            this.upperLimitCol.HeaderText = ResManager.GetString("IDS_SET_UPPER_LIMIT");
            this.unitCol.HeaderText = ResManager.GetString("IDS_GESETTING_PARAUNIT_UNIT");
            this.selectedCol.HeaderText = ResManager.GetString("IDS_TITLE_SELECTED");
            this.btnDefault.Text = ResManager.GetStrOrId("IDS_GESETTING_PARAUNIT_BUTTONDEFAULT");
        }

        /// <summary>
        /// 离开页面时调用检查
        /// </summary>
        /// <returns></returns>
        public override bool CanLeave()
        {
            // Flags kept outside the try so the finally block can log which save step failed.
            bool saveRefLimit = false;
            bool saveConfigDto = false;
            bool hasError = false;
            List<RefLimit> changedRefLimits = new List<RefLimit>();
            A1cParamConfigDTO changeConfigDto = new A1cParamConfigDTO();
            StringBuilder strBulider = new StringBuilder();
            try
            {
                // Commits any cell still being edited so the collect methods read its final value.
                this.setupDataGridView1.EndEdit();
                // Leaves the page blocked when the current limit cell fails validation; the tip
                // has already been shown to the user.
                if (!ValidtingRefLimit(true))
                {
                    return false;
                }
                // Recomputes the linked HbA1c rows from the current cell before changes are
                // gathered, so the saved rows agree with each other.
                this.UpdateRelatedRefLimit();
                // Each check returns its own flag; changeConfigDto ends up holding the collected
                // units and display states from the last call, which the save step below sends.
                bool bChanged = this.RefLimitIsChanged(ref changedRefLimits, ref strBulider);
                bool bUnitChanged = this.IsUnitChanged(ref changeConfigDto);
                bool bDisplayChanged = this.IsDisplayChanged(ref changeConfigDto);
                if (bChanged || bUnitChanged || bDisplayChanged)
                {
                    DialogResult result = MRMessageBox.Show(
                        this,
                        ResManager.GetStrOrId("IDS_SET_SAVE_CURRENT_SETTRING"),
                        ResManager.GetStrOrId("IDS_SET_TIP_CAPTION_HINT"),
                        MessageBoxButtons.YesNoCancel);
                    // Yes saves what changed, No leaves without saving (the next OnEnter reloads
                    // the grid from the server), and Cancel or closing the box stays on the page.
                    switch (result)
                    {
                        case DialogResult.Yes:
                            if (bChanged)
                            {
                                // The audit text built by RefLimitIsChanged is recorded only after
                                // the limits were stored successfully.
                                saveRefLimit = this.SaveRefLimit(changedRefLimits);
                                hasError = hasError || !saveRefLimit;
                                if (saveRefLimit)
                                {
                                    ClientServiceOP.Instance.RefRangeManagerService.RecordUserModifyInfo(strBulider.ToString());
                                }
                            }
                            if (bUnitChanged)
                            {
                                // A unit change also stores the limits, because SaveRefLimit is
                                // what converts the stored defaults into the new unit and updates
                                // each limit's unit.
                                saveRefLimit = this.SaveRefLimit(changedRefLimits);
                                hasError = hasError || !saveRefLimit;
                            }

                            if (bUnitChanged || bDisplayChanged)
                            {
                                // Units and display flags travel in one configuration object, so
                                // either change sends both.
                                saveConfigDto = this.SaveUnitAndDisplayState(changeConfigDto);
                                hasError = hasError || !saveConfigDto;
                            }
                            // Leaving is allowed only if every save that was attempted succeeded.
                            return !hasError;
                        case DialogResult.No:
                            return true;
                        default: //  不允许离开页面，继续当前页面
                            return false;
                    }
                }
                else
                {
                    // Nothing differs from the server copy, so the base class decides.
                    return base.CanLeave();
                }
            }
            finally
            {
                // Logs the three flags only when some save failed, whichever return path was
                // taken.
                if (hasError)
                {
                    GenericLogger<TraceLogger>.RecordInfo("A1cParamSetup.CanLeave:fail, saveRefLimit is {0}, saveConfigDto is {1}, hasError is {2}.",
                        saveRefLimit, saveConfigDto, hasError);
                }
            }
        }

        /// <summary>
        /// Reloads the grid on every entry, which also drops edits that were discarded with No.
        /// </summary>
        protected override void OnEnter()
        {
            base.OnEnter();
            this.RefreshUI();
        }

        /// <summary>
        /// 判断参考范围是否进行设置
        /// </summary>
        /// <param name="changedRefLimits"></param>
        /// <param name="strBulider"></param>
        /// <returns></returns>
        private bool RefLimitIsChanged(ref List<RefLimit> changedRefLimits, ref StringBuilder strBulider)
        {
            // Compares the grid with the server's first A1c reference group. For each stored limit
            // with a matching grid row, the stored values are converted into the grid row's unit
            // and compared with a tolerance based on that unit's result digits. Changed rows add
            // an entry "{ name:[oldLow,oldHigh]->[newLow,newHigh] unit }," to strBulider, with
            // both sides shown in the grid unit. changedRefLimits receives every grid row, not
            // only the changed ones.
            bool bChanged = false;
            changedRefLimits = new List<RefLimit>();
            strBulider.Clear();
            // Limits as currently shown in the grid, one per tagged row.
            List<RefLimit> refLimits = this.CollectRefLimitChange();
            List<RefLimit> sourceRefLimits = null;
            RefGroupInfo[] sourceRefs = ClientServiceOP.Instance.RefRangeManagerService.GetA1cRefGroups();
            // Only the first reference group is compared; with no group the stored list stays
            // null, nothing counts as changed and a log line is written.
            if (sourceRefs != null && sourceRefs.Count() > 0)
            {
                sourceRefLimits = sourceRefs[0].RefLimitInfos.ToList();
            }
            else
            {
                GenericLogger<TraceLogger>.RecordInfo("A1cParamSetup.RefLimitIsChanged: GetA1cRefGroups fail");
            }
            if (sourceRefLimits != null)
            {
                foreach (RefLimit refLimit in sourceRefLimits)
                {
                    bool itemChanged = false;
                    RefLimit findItem = refLimits.Find(i => i.ParamName == refLimit.ParamName);
                    if (findItem != null)
                    {
                        // Despite the names, the src values are the grid's (edited) limits and the
                        // current values are the stored limits brought into the grid's unit.
                        double srcLowLimit = findItem.LowLimit;     //  拷贝原有的值
                        double srcHighLimit = findItem.HighLimit;
                        double currentLowLimit = 0;
                        double currentHighLimit = 0;
                        if (findItem.Unit != refLimit.Unit) //  若是单位界面有变化，则先转换下次进行比较
                        {
                            // The last argument is the fallback passed to the converter, here the
                            // grid's own value.
                            currentLowLimit = (double)UnitConvertor.ConvertParamValue(DictionaryServiceOP.UnitConvertInfos, refLimit.ParamName, refLimit.LowLimit, refLimit.Unit, findItem.Unit, findItem.LowLimit);
                            currentHighLimit = (double)UnitConvertor.ConvertParamValue(DictionaryServiceOP.UnitConvertInfos, refLimit.ParamName, refLimit.HighLimit, refLimit.Unit, findItem.Unit, findItem.HighLimit);
                        }
                        else
                        {
                            currentHighLimit = refLimit.HighLimit;
                            currentLowLimit = refLimit.LowLimit;
                        }
                        // Tolerance comes from the result digits of the parameter in the grid
                        // unit, so differences below the displayed precision do not count as
                        // changes.
                        itemChanged = !FloatCompare.Equals(srcLowLimit, currentLowLimit, FloatCompare.GetEpsilion(ParamResultHelper.GetResultDigit(findItem.ParamName, findItem.Unit, 0)));
                        itemChanged = itemChanged || !FloatCompare.Equals(srcHighLimit, currentHighLimit, FloatCompare.GetEpsilion(ParamResultHelper.GetResultDigit(findItem.ParamName, findItem.Unit, 0)));

                        if (itemChanged)
                        {
                            // Old values are the stored limits rendered in the grid unit and new
                            // values the grid limits, so both sides of the audit entry share one
                            // unit.
                            string oldLowLimitOldUnit = this.GetLimitShowString(refLimit.ParamName, refLimit.LowLimit, refLimit.Unit, findItem.Unit);
                            string oldHighLimitOldUnit = this.GetLimitShowString(refLimit.ParamName, refLimit.HighLimit, refLimit.Unit, findItem.Unit);
                            string newLowLimitUnit = this.GetLimitShowString(findItem.ParamName, findItem.LowLimit, findItem.Unit, findItem.Unit);
                            string newHighLimitUnit = this.GetLimitShowString(findItem.ParamName, findItem.HighLimit, findItem.Unit, findItem.Unit);

                            strBulider.Append(string.Format("{{ {0}:[{1},{2}]->[{3},{4}] {5} }},", DataDictionary.GetParamNameExtension(refLimit.ParamName), oldLowLimitOldUnit, oldHighLimitOldUnit, newLowLimitUnit, newHighLimitUnit, findItem.Unit));
                        }
                        // Evaluates as (bChanged || itemChanged) ? true : bChanged, which is the
                        // same as bChanged || itemChanged: once set, the flag stays true.
                        bChanged = bChanged || itemChanged ? true : bChanged;
                    }
                }
            }
            else
            {
                GenericLogger<TraceLogger>.RecordInfo("A1cParamSetup.RefLimitIsChanged: srcRefLimit is NULL");
            }
            // Hands back every row collected from the grid; SaveRefLimit copies them onto matching
            // stored limits by parameter name.
            changedRefLimits = refLimits;
            return bChanged;
        }

        /// <summary>
        /// 计量单位是否发生变化
        /// </summary>
        /// <param name="configDto"></param>
        /// <returns></returns>
        private bool IsUnitChanged(ref A1cParamConfigDTO configDto)
        {
            // Compares only the unit map of the grid against the stored configuration; the
            // collected configuration is handed back whether or not it changed.
            bool bChanged = false;
            A1cParamConfigDTO changedConfigDto = this.CollectUnitAndDisplayStateChange();
            A1cParamConfigDTO sourceConfig = this.GetUnitAndDisplayState();
            bChanged = CompareHelper.HasChange(changedConfigDto.ParamUnitCollection, sourceConfig.ParamUnitCollection);
            configDto = changedConfigDto;
            return bChanged;
        }

        /// <summary>
        /// 判断显示状态是否进行了修改
        /// </summary>
        /// <param name="configDto"></param>
        /// <returns></returns>
        private bool IsDisplayChanged(ref A1cParamConfigDTO configDto)
        {
            // Display flags are compared as string maps, each bool turned into its ToString text,
            // so one shared helper handles both maps.
            bool bChanged = false;
            A1cParamConfigDTO changedConfigDto = this.CollectUnitAndDisplayStateChange();
            A1cParamConfigDTO sourceConfig = this.GetUnitAndDisplayState();
            bChanged = CompareHelper.HasChange(
                changedConfigDto.ParamDisplayCollection.ToDictionary(p => p.Key, p => p.Value.ToString()),
                sourceConfig.ParamDisplayCollection.ToDictionary(p => p.Key, p => p.Value.ToString()));
            configDto = changedConfigDto;
            return bChanged;
        }

        /// <summary>
        /// 刷新界面
        /// </summary>
        private void RefreshUI()
        {
            // Parameters to show, stored limits and stored units/display flags are each fetched
            // from the server on every refresh.
            List<string> displayParams = this.GetDisplayParams();
            List<RefLimit> refLimits = this.GetRefLimits();
            A1cParamConfigDTO configDto = this.GetUnitAndDisplayState();
            //  刷新之前移除事件，防止触发事件响应
            this.setupDataGridView1.CellValidating -= this.OnCellValidating;
            this.setupDataGridView1.CellEnter -= this.OnDgvRefLimitCellEnter;
            this.setupDataGridView1.CellValueChanged -= this.OnDisplayChanged;
            // false keeps the stored limits and only converts them into the configured unit for
            // display.
            this.FillDataGridView(displayParams, refLimits, configDto.ParamUnitCollection, configDto.ParamDisplayCollection, false);
            this.SetDgvCellStyle();
            this.setupDataGridView1.CellValidating += this.OnCellValidating;
            this.setupDataGridView1.CellEnter += this.OnDgvRefLimitCellEnter;
            this.setupDataGridView1.CellValueChanged += this.OnDisplayChanged;
        }

        /// <summary>
        /// 填充datagridView
        /// </summary>
        /// <param name="displayParams">显示的参数</param>
        /// <param name="refLimits">参数范围</param>
        /// <param name="units">计量单位</param>
        /// <param name="displayStates">显示状态</param>
        /// <param name="isReset">是否重置，若为true则是重置设置为默认值，则将范围值设置为默认值，false则根据把单位改变和范围值换算下</param>
        private void FillDataGridView(List<string> displayParams, List<RefLimit> refLimits, Dictionary<string, string> units, Dictionary<string, bool> displayStates, bool isReset)
        {
            // Builds one row per display parameter that has unit conversion info, a unit entry and
            // a stored reference limit; other parameters are silently skipped. Stored limits are
            // shown as formatted strings, while reset mode writes the default limits as numbers,
            // converted when the configured unit differs from the stored one. The hidden unit
            // column gets the displayed unit. An exception is logged and the rows added so far
            // remain, unless it is critical, in which case it is rethrown.
            Dictionary<string, List<UnitConvertInfo>> unitInfos = DataDictionary.UnitGroupbyParamNameInfo;
            string paramNameColName = this.paramNameCol.Name;
            string lowerLimitColName = this.lowerLimitCol.Name;
            string upperLimitColName = this.upperLimitCol.Name;
            string unitColName = this.unitCol.Name;
            string selectedColName = this.selectedCol.Name;
            string hiddenUnitColName = this.hideUnitCol.Name;
            int countOfParams = displayParams.Count;
            // Rows are cleared before the try, so a failure part way leaves a partly filled grid
            // rather than old data.
            this.setupDataGridView1.Rows.Clear();
            try
            {
                for (int n = 0; n < countOfParams; n++)
                {
                    string paramName = displayParams[n];
                    List<UnitConvertInfo> unitinfos;
                    if (unitInfos.TryGetValue(paramName, out unitinfos) && units.ContainsKey(paramName))
                    {
                        RefLimit refLimit = refLimits.Find(i1 => i1.ParamName == paramName);
                        if (refLimit != null)
                        {
                            int i = this.setupDataGridView1.Rows.Add();
                            this.setupDataGridView1[paramNameColName, i].Value = DataDictionary.GetParamName(paramName);
                            // The Tag keeps the internal parameter key, while Value shows the
                            // localized name; every handler looks rows up by Tag.
                            this.setupDataGridView1[paramNameColName, i].Tag = paramName;

                            //  单位设置
                            this.InitCmbxCellItem(this.setupDataGridView1[unitColName, i], unitinfos);
                            this.setupDataGridView1[unitColName, i].Value = units[paramName];

                            // Reference limits are stored in their own unit, which can differ from
                            // the unit chosen for display.
                            bool isSameUnit = refLimit.Unit == units[paramName];
                            if (!isSameUnit)
                            {
                                if (isReset)
                                {
                                    //  若选中重置选项，则设置范围值为默认，并且将值进行单位转换
                                    double resetLow = (double)UnitConvertor.ConvertParamValue(DictionaryServiceOP.UnitConvertInfos, paramName, refLimit.DefaultLowLimit, refLimit.Unit, units[paramName], refLimit.DefaultLowLimit);
                                    double resetHigh = (double)UnitConvertor.ConvertParamValue(DictionaryServiceOP.UnitConvertInfos, paramName, refLimit.DefaultHighLimit, refLimit.Unit, units[paramName], refLimit.DefaultHighLimit);
                                    this.setupDataGridView1[lowerLimitColName, i].Value = resetLow;
                                    this.setupDataGridView1[upperLimitColName, i].Value = resetHigh;
                                }
                                else
                                {//  若是界面单位和存储的单位不一样，则先进行单位转换再显示
                                    this.setupDataGridView1[lowerLimitColName, i].Value = this.GetLimitShowString(refLimit.ParamName, refLimit.LowLimit, refLimit.Unit, units[paramName]);
                                    this.setupDataGridView1[upperLimitColName, i].Value = this.GetLimitShowString(refLimit.ParamName, refLimit.HighLimit, refLimit.Unit, units[paramName]);
                                }
                            }
                            else
                            {
                                if (isReset)
                                {
                                    this.setupDataGridView1[lowerLimitColName, i].Value = refLimit.DefaultLowLimit;
                                    this.setupDataGridView1[upperLimitColName, i].Value = refLimit.DefaultHighLimit;
                                }
                                else
                                {
                                    this.setupDataGridView1[lowerLimitColName, i].Value = this.GetLimitShowString(refLimit.ParamName, refLimit.LowLimit, refLimit.Unit, refLimit.Unit);
                                    this.setupDataGridView1[upperLimitColName, i].Value = this.GetLimitShowString(refLimit.ParamName, refLimit.HighLimit, refLimit.Unit, refLimit.Unit);
                                }
                            }


                            // A parameter missing from the display map is shown as selected.
                            this.setupDataGridView1[selectedColName, i].Value = displayStates.ContainsKey(paramName) ? displayStates[paramName] : true;
                            // Records the unit the limit cells are now expressed in, for the next
                            // unit change.
                            this.setupDataGridView1[hiddenUnitColName, i].Value = units[paramName];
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
            }
        }

        /// <summary>
        /// 设置datagridview的单元格的样式
        /// </summary>
        private void SetDgvCellStyle()
        {
            // The name column is read-only and grey; the rest of the styling depends on how many
            // units a row offers.
            this.paramNameCol.ReadOnly = true;
            this.paramNameCol.DefaultCellStyle.BackColor = this.readOnlyColor;
            // Rows are styled one by one because the choice of unit differs per parameter.
            int countOfRows = this.setupDataGridView1.RowCount;
            for (int i = 0; i < countOfRows; i++)
            {
                DataGridViewComboBoxCell cell = this.setupDataGridView1[this.unitCol.Name, i] as DataGridViewComboBoxCell;
                if (cell != null)
                {
                    //  若是有多种单位，则使用下拉列表，否则使用固定的字符串显示
                    cell.DisplayStyle = cell.Items.Count > 1 ? DataGridViewComboBoxDisplayStyle.DropDownButton : DataGridViewComboBoxDisplayStyle.Nothing;
                }
            }
            // Hidden again here as well as in the designer, since it is bookkeeping only.
            this.hideUnitCol.Visible = false;
        }

        /// <summary>
        /// 初始化单位列表项
        /// </summary>
        /// <param name="gridcell"></param>
        /// <param name="units"></param>
        private void InitCmbxCellItem(DataGridViewCell gridcell, List<UnitConvertInfo> units)
        {
            // Replaces the cell's choices with every unit known for the parameter; the cell must
            // be a combo box cell.
            DataGridViewComboBoxCell cell = gridcell as DataGridViewComboBoxCell;
            cell.Items.Clear();
            foreach (var unit in units)
            {
                cell.Items.Add(unit.Unit);
            }
        }

        /// <summary>
        /// 恢复显示的参数为默认值
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void defaultButton_Click(object sender, EventArgs e)
        {
            // Only OK continues; anything else leaves the grid untouched.
            if (System.Windows.Forms.DialogResult.OK != MRMessageBox.Show(
                       this,
                        ResManager.GetStrOrId("IDS_CONFIRM_RESTORE_HBA1C"),
                        ResManager.GetStrOrId("IDS_SET_TIP_CAPTION_HINT"),
                        MessageBoxButtons.OKCancel))
            {
                return;
            }
            // Display parameters and stored limits come from the server as in RefreshUI, but units
            // and display flags come from the default configuration.
            List<string> displayParams = this.GetDisplayParams();
            List<RefLimit> refLimits = this.GetRefLimits();
            A1cParamConfigDTO configDto = this.GetDefaultUnitAndDisplayState();
            //  刷新之前移除事件，防止触发事件响应
            this.setupDataGridView1.CellValidating -= this.OnCellValidating;
            this.setupDataGridView1.CellEnter -= this.OnDgvRefLimitCellEnter;
            this.setupDataGridView1.CellValueChanged -= this.OnDisplayChanged;
            // Reset mode puts the stored default limits into the grid; nothing is saved until the
            // user confirms when leaving the page.
            this.FillDataGridView(displayParams, refLimits, configDto.ParamUnitCollection, configDto.ParamDisplayCollection, true);   //  true 重置为默认值
            this.SetDgvCellStyle();
            this.setupDataGridView1.CellValidating += this.OnCellValidating;
            this.setupDataGridView1.CellEnter += this.OnDgvRefLimitCellEnter;
            this.setupDataGridView1.CellValueChanged += this.OnDisplayChanged;

        }

        /// <summary>
        /// 参考范围验证範圍, 上限与下限只允许输入数字
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnCellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            // Validation only concerns the two limit columns; other columns pass without checks.
            DataGridViewCell currentCell = this.setupDataGridView1.CurrentCell;
            if (currentCell == null ||
                (currentCell.ColumnIndex != this.lowerLimitCol.Index &&
                currentCell.ColumnIndex != this.upperLimitCol.Index))  //  只针对正常范围验证
            {
                return;
            }
            // Compares the proposed text with the cell's committed value before validation, so the
            // linked rows are recomputed only when the number actually changed.
            bool isChanged = IsDoubleCellValueChanged(e.FormattedValue, currentCell.Value);
            bool bResult = this.ValidtingRefLimit(true);
            // Setting Cancel keeps focus in the cell until a valid value is entered; an earlier
            // Cancel from another handler is preserved.
            e.Cancel = e.Cancel || !bResult;
            if (bResult)
            {
                if (isChanged)
                {
                    this.UpdateRelatedRefLimit();
                }
            }
        }
        /// <summary>
        /// 更新与之相关的范围，若正常范围1进行了修改，则正常范围2亦修改
        /// </summary>
        private void UpdateRelatedRefLimit()
        {
            // When the current cell is a limit of one of the three linked HbA1c parameters, the
            // same column in the other two rows is rewritten. Each value is computed on the server
            // from this row's parameter object and the target row's, using the target row's
            // current value, and is formatted to that row's result digits. Clearing the cell
            // clears the others; text that does not parse leaves them untouched.
            DataGridViewCell currentCell = this.setupDataGridView1.CurrentCell;
            if (currentCell == null ||
                (currentCell.ColumnIndex != this.lowerLimitCol.Index &&
                currentCell.ColumnIndex != this.upperLimitCol.Index))  //  只针对正常范围验证
            {
                return;
            }
            string paraname = this.setupDataGridView1[this.paramNameCol.Index, currentCell.RowIndex].Tag == null ? string.Empty : (string)this.setupDataGridView1[this.paramNameCol.Index, currentCell.RowIndex].Tag;
            if (string.IsNullOrEmpty(paraname))
            {
                return;
            }
            if (this.a1cHba1cParamName.Contains(paraname))
            {
                int countOfRows = this.setupDataGridView1.RowCount;
                var otherA1cParams = this.a1cHba1cParamName.Where(p => p != paraname).ToList();
                // EditedFormattedValue is the text still in the editor, so the update can run
                // before the value is committed.
                string showValue = (string)currentCell.EditedFormattedValue;
                if (string.IsNullOrEmpty(showValue))
                {
                    //  若当前值为空则置空其他相关参数
                    for (int i = 0; i < countOfRows; i++)
                    {
                        string curRowParamName = this.setupDataGridView1[this.paramNameCol.Index, i].Tag == null ? string.Empty : (string)this.setupDataGridView1[this.paramNameCol.Index, i].Tag;
                        if (!string.IsNullOrEmpty(curRowParamName))
                        {
                            if (otherA1cParams.Contains(curRowParamName))
                            {
                                // A blank limit in one linked parameter leaves the others blank in
                                // the same column as well.
                                this.setupDataGridView1[currentCell.ColumnIndex, i].Value = string.Empty;
                            }
                        }
                    }
                    return;
                }
                double currentVal;
                if (!double.TryParse(showValue, out currentVal))
                {
                    return;
                }
                for (int i = 0; i < countOfRows; i++)
                {
                    //  参数名称
                    string curRowParamName = this.setupDataGridView1[this.paramNameCol.Index, i].Tag == null ? string.Empty : (string)this.setupDataGridView1[this.paramNameCol.Index, i].Tag;
                    if (!string.IsNullOrEmpty(curRowParamName))
                    {
                        if (otherA1cParams.Contains(curRowParamName))
                        {
                            // Digits depend on the target row's unit, so each linked row is
                            // formatted to its own precision.
                            string unit = (string)this.setupDataGridView1[this.unitCol.Index, i].Value;
                            int digit = ParamResultHelper.GetResultDigit(curRowParamName, unit, 0);

                            // The source object carries the new value; the target object carries
                            // the target row's current value, or the empty sentinel when its cell
                            // has no value.
                            ParamObject srcParam = CreateParamObject(this.setupDataGridView1.Rows[currentCell.RowIndex], currentVal);
                            double refLimitVal = this.setupDataGridView1[currentCell.ColumnIndex, i].Value == null ? emptyLimit : this.GetRefLimitFromUIString(this.setupDataGridView1[currentCell.ColumnIndex, i].Value.ToString().Trim());
                            ParamObject refParam = CreateParamObject(this.setupDataGridView1.Rows[i], refLimitVal);
                            double convertResult = ClientServiceOP.Instance.ServerConfigService.CalculateA1cParameter(srcParam, refParam);
                            // Example: with 1 result digit the format is "F1", so a computed 6.54
                            // is written as "6.5".
                            this.setupDataGridView1[currentCell.ColumnIndex, i].Value = convertResult.ToString(string.Format("F{0}", digit));
                        }
                    }

                }
            }
        }

        /// <summary>
        /// 在参数下限和上限的上网格设置单元格的时候，设置其最大位数小数
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnDgvRefLimitCellEnter(object sender, DataGridViewCellEventArgs e)
        {
            // Decimal digits are a column-wide property, so they are reset on each entry into a
            // limit cell to match that row's parameter and unit.
            if (e.ColumnIndex != this.lowerLimitCol.Index &&
                e.ColumnIndex != upperLimitCol.Index)
            {
                return;
            }
            string paramName = this.setupDataGridView1[this.paramNameCol.Index, e.RowIndex].Tag == null ? String.Empty : (string)this.setupDataGridView1[this.paramNameCol.Index, e.RowIndex].Tag;
            string unit = (string)this.setupDataGridView1[this.unitCol.Index, e.RowIndex].Value;
            int digit = ParamResultHelper.GetResultDigit(paramName, unit, 0);
            // A negative digit count means the lookup failed; the previous setting is kept and the
            // case is logged.
            if (0 > digit)
            {
                GenericLogger<TraceLogger>.RecordInfo("A1cParamSetup.OnDgvRefLimitCellEnter: GetResultDigit is failed, paramname is {0}, uint is {1}.", paramName, unit);
                return;
            }
            // The property is read, changed and assigned back, since changing a copy alone would
            // not reach the column.
            var lowerProperty = this.lowerLimitCol.AdvancedProperty;
            lowerProperty.DecimalDigits = digit;
            this.lowerLimitCol.AdvancedProperty = lowerProperty;
            var upperProperty = this.upperLimitCol.AdvancedProperty;
            upperProperty.DecimalDigits = digit;
            this.upperLimitCol.AdvancedProperty = upperProperty;
        }

        /// <summary>
        /// 校验正常范围
        /// </summary>
        /// <param name="isShowtips"></param>
        /// <returns></returns>
        private bool ValidtingRefLimit(bool isShowtips)
        {
            // Checks the value being typed into the current limit cell: it must be blank or a
            // number, lie within the unit's display range, and not put the lower limit above the
            // upper limit. A blank value skips the range and ordering checks, since it means the
            // limit is unbounded. Tips are shown only when isShowtips is true. Cells outside the
            // limit columns always pass; missing tags or conversion info fail.
            DataGridViewCell currentCell = this.setupDataGridView1.CurrentCell;
            if (currentCell == null ||
                (currentCell.ColumnIndex != this.lowerLimitCol.Index &&
                currentCell.ColumnIndex != this.upperLimitCol.Index))  //  只针对正常范围验证
            {
                return true;
            }
            string showValue = (string)currentCell.EditedFormattedValue;    //  显示的数值，只是通过控件获取正常范围的数值，可能为空
            // Despite its name, this flag ends up true when the text is blank or parses as a
            // number, and false only for text that does not parse.
            bool valueIsNull = false;
            double result;
            if (string.IsNullOrEmpty(showValue))
            {
                valueIsNull = true;
                result = emptyLimit;
            }
            else if (double.TryParse(showValue, out result))
            {
                valueIsNull = true;
            }
            if (!valueIsNull)
            {
                if (isShowtips)
                {
                    MRMsgTipsHelp.Instance.ShowTips(this.setupDataGridView1, currentCell.ColumnIndex, currentCell.RowIndex, ResManager.GetStrOrId("IDS_INVALID_INPUT"));
                }
                return false;
            }

            string paramName = this.setupDataGridView1[this.paramNameCol.Index, currentCell.RowIndex].Tag == null ? string.Empty : (string)this.setupDataGridView1[this.paramNameCol.Index, currentCell.RowIndex].Tag;
            if (string.IsNullOrEmpty(paramName))
            {
                return false;
            }
            Dictionary<string, List<UnitConvertInfo>> unitInfos = DataDictionary.UnitGroupbyParamNameInfo;
            List<UnitConvertInfo> convertInfos = null;
            if (!unitInfos.TryGetValue(paramName, out convertInfos))
            {
                GenericLogger<TraceLogger>.RecordInfo("A1cParamSetup.ValidtingRefLimit: Get value fail.");
                return false;
            }
            // The conversion info for the row's current unit supplies the digit count and the
            // display bounds used below.
            string curUnit = (string)this.setupDataGridView1[this.unitCol.Index, currentCell.RowIndex].Value;
            UnitConvertInfo curConvertInfo = convertInfos.FirstOrDefault(p => p.ParamName.Equals(paramName) && p.Unit.Equals(curUnit));
            if (curConvertInfo == null)
            {
                GenericLogger<TraceLogger>.RecordInfo("convertInfo.ValidtingRefLimit: convertinfo is null.");
                return false;
            }

            bool isLowLimit = currentCell.ColumnIndex == this.lowerLimitCol.Index;
            string anotherRefShow = string.Empty;
            if (isLowLimit)
            {
                // The other limit of the same row is read from its committed value; blank means
                // the empty sentinel, and text that does not parse fails validation without a tip.
                anotherRefShow = this.setupDataGridView1[this.upperLimitCol.Index, currentCell.RowIndex].Value == null ? string.Empty : this.setupDataGridView1[this.upperLimitCol.Index, currentCell.RowIndex].Value.ToString().Trim();
            }
            else
            {
                anotherRefShow = this.setupDataGridView1[this.lowerLimitCol.Index, currentCell.RowIndex].Value == null ? string.Empty : this.setupDataGridView1[this.lowerLimitCol.Index, currentCell.RowIndex].Value.ToString().Trim();
            }
            double anotherRefShowValue;
            if (string.IsNullOrEmpty(anotherRefShow))
            {
                anotherRefShowValue = emptyLimit;
            }
            else if (!double.TryParse(anotherRefShow, out anotherRefShowValue))
            {
                return false;
            }

            // For the lower cell, lowerLimit holds the upper cell's value and highLimit the typed
            // lower value; for the upper cell it is the reverse. So highLimit always carries the
            // row's lower bound and lowerLimit its upper bound.
            double lowerLimit = isLowLimit ? anotherRefShowValue : result;
            double highLimit = isLowLimit ? result : anotherRefShowValue;
            int digit = curConvertInfo.Digit;
            //  当上限值和下限值都是空的时候，不用进行上下限的比较，因为是不限制上下限的范围了
            if (FloatCompare.FmtCompare(result, emptyLimit, digit) != 0)
            {
                //  检验范围
                double minValueUpLimit = curConvertInfo.MinDisplayValue;
                // The maximum is stored in a default unit and converted into the row's unit; the
                // minimum is used unconverted. A null conversion falls back to the raw maximum.
                object maxValueUpLimitOrg = UnitConvertor.UnitConvert(curConvertInfo.ParamName,
                      curConvertInfo.MinDisplayOrMaxDisplayDefaultUnit,
                      curConvertInfo.Unit,
                      curConvertInfo.MaxDisplayValue, curConvertInfo.MaxDisplayValue);
                double maxValueUpLimit = maxValueUpLimitOrg == null ? curConvertInfo.MaxDisplayValue : (double)maxValueUpLimitOrg;
                if (0 > FloatCompare.FmtCompare(result, minValueUpLimit, digit)
                    || 0 < FloatCompare.FmtCompare(result, maxValueUpLimit, digit))
                {
                    if (isShowtips)
                    {
                        MRMsgTipsHelp.Instance.ShowTips(this.setupDataGridView1, currentCell.ColumnIndex, currentCell.RowIndex,
                            string.Format(ResManager.GetStrOrId("IDS_SET_REFGROUP_PARAM_RANGE"), minValueUpLimit, maxValueUpLimit));
                    }
                    return false;
                }
                // Ordering is only checked when both bounds are set, since a blank bound is
                // unbounded.
                if (FloatCompare.FmtCompare(lowerLimit, emptyLimit, digit) != 0 && FloatCompare.FmtCompare(highLimit, emptyLimit, digit) != 0)
                {    //  判断其高低限
                    // Example: typing 8 into the lower cell while the upper cell shows 6 gives
                    // lowerLimit 6 and highLimit 8, so the lower bound exceeds the upper and a tip
                    // is shown.
                    if (0 < FloatCompare.FmtCompare(highLimit, lowerLimit, digit))
                    {
                        if (isShowtips)
                        {
                            MRMsgTipsHelp.Instance.ShowTips(this.setupDataGridView1, currentCell.ColumnIndex, currentCell.RowIndex, ResManager.GetStrOrId("IDS_SET_NOTE_LIMIT_ERR"));
                        }
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// 获取需要保存的参数范围配置
        /// </summary>
        /// <returns></returns>
        private List<RefLimit> CollectRefLimitChange()
        {
            // Turns each tagged row into a RefLimit with the grid's limits and unit; blank cells
            // become the empty sentinel and text that does not parse becomes 0.
            List<RefLimit> ret = new List<RefLimit>();
            // Commits the current edit first so a value still in the editor is included.
            this.setupDataGridView1.EndEdit();
            string paramNameColName = this.paramNameCol.Name;
            string lowerLimitColName = this.lowerLimitCol.Name;
            string upperLimitColName = this.upperLimitCol.Name;
            string unitColName = this.unitCol.Name;

            int countOfRow = this.setupDataGridView1.RowCount;
            for (int i = 0; i < countOfRow; i++)
            {
                string paramName = this.setupDataGridView1[paramNameColName, i].Tag == null ? string.Empty : (string)this.setupDataGridView1[paramNameColName, i].Tag;
                if (string.IsNullOrEmpty(paramName))
                {
                    continue;
                }
                double lowLimit = this.setupDataGridView1[lowerLimitColName, i].Value == null ? emptyLimit : this.GetRefLimitFromUIString(this.setupDataGridView1[lowerLimitColName, i].Value.ToString().Trim());
                double highLimit = this.setupDataGridView1[upperLimitColName, i].Value == null ? emptyLimit : this.GetRefLimitFromUIString(this.setupDataGridView1[upperLimitColName, i].Value.ToString().Trim());
                RefLimit limit = new RefLimit();
                limit.ParamName = paramName;
                limit.LowLimit = lowLimit;
                limit.HighLimit = highLimit;
                limit.Unit = this.setupDataGridView1[unitColName, i].Value.ToString();
                ret.Add(limit);
            }
            return ret;
        }

        /// <summary>
        /// 收集单位和参数显示状态的变化
        /// </summary>
        /// <returns></returns>
        private A1cParamConfigDTO CollectUnitAndDisplayStateChange()
        {
            // Builds unit and display maps keyed by the row Tag; a display cell that does not
            // parse as a bool counts as displayed. Dictionary.Add throws if two rows share a
            // parameter key.
            A1cParamConfigDTO ret = new A1cParamConfigDTO();

            this.setupDataGridView1.EndEdit();
            string paramNameColName = this.paramNameCol.Name;
            string unitColName = this.unitCol.Name;
            string selectedColName = this.selectedCol.Name;

            int countOfRow = this.setupDataGridView1.RowCount;
            Dictionary<string, string> units = new Dictionary<string, string>();
            Dictionary<string, bool> displayValues = new Dictionary<string, bool>();

            for (int i = 0; i < countOfRow; i++)
            {
                string paramName = this.setupDataGridView1[paramNameColName, i].Tag == null ? string.Empty : (string)this.setupDataGridView1[paramNameColName, i].Tag;
                if (string.IsNullOrEmpty(paramName))
                {
                    continue;
                }
                string unit = this.setupDataGridView1[unitColName, i].Value.ToString();
                bool isDisplayed = true;
                bool isParsed = bool.TryParse(this.setupDataGridView1[selectedColName, i].Value.ToString(), out isDisplayed);
                isDisplayed = isParsed ? isDisplayed : true;
                units.Add(paramName, unit);
                displayValues.Add(paramName, isDisplayed);
            }
            ret.ParamUnitCollection = units;
            ret.ParamDisplayCollection = displayValues;
            return ret;
        }

        /// <summary>
        /// 保存参考范围
        /// </summary>
        /// <param name="refLimits"></param>
        /// <returns></returns>
        private bool SaveRefLimit(List<RefLimit> refLimits)
        {
            // Fetches the stored groups again and changes only the first one. Each stored limit
            // with a matching entry takes that entry's limits; when the unit differs, its default
            // limits are converted into the new unit and its unit is replaced, so defaults and
            // limits share one unit. Stored limits without a match keep their values. The whole
            // array is then sent back. Returns false when nothing was fetched or the first group
            // has no limits.
            bool bRet = false;
            RefGroupInfo[] sourceRefs = ClientServiceOP.Instance.RefRangeManagerService.GetA1cRefGroups();
            if (sourceRefs != null && sourceRefs.Count() > 0)
            {
                //  A1C只有一组数据
                if (sourceRefs[0].RefLimitInfos != null)
                {
                    foreach (RefLimit sourceRef in sourceRefs[0].RefLimitInfos)
                    {
                        RefLimit findItem = refLimits.Find(i => i.ParamName == sourceRef.ParamName);
                        if (findItem != null)
                        {
                            sourceRef.LowLimit = findItem.LowLimit;
                            sourceRef.HighLimit = findItem.HighLimit;
                            if (sourceRef.Unit != findItem.Unit)
                            {
                                sourceRef.DefaultLowLimit = (double)UnitConvertor.ConvertParamValue(DictionaryServiceOP.UnitConvertInfos, sourceRef.ParamName, sourceRef.DefaultLowLimit, sourceRef.Unit, findItem.Unit, sourceRef.DefaultLowLimit);
                                sourceRef.DefaultHighLimit = (double)UnitConvertor.ConvertParamValue(DictionaryServiceOP.UnitConvertInfos, sourceRef.ParamName, sourceRef.DefaultHighLimit, sourceRef.Unit, findItem.Unit, sourceRef.DefaultHighLimit);
                                sourceRef.Unit = findItem.Unit;
                            }
                        }
                    }
                    bRet = ClientServiceOP.Instance.RefRangeManagerService.SetA1cRefGroups(sourceRefs);
                }
                else
                {
                    GenericLogger<TraceLogger>.RecordInfo("A1cParamSetup.SaveRefLimit: RefLimitInfos is NULL");
                }
            }
            else
            {
                GenericLogger<TraceLogger>.RecordInfo("A1cParamSetup.SaveRefLimit: GetA1cRefGroups fail");
            }
            return bRet;
        }

        /// <summary>
        /// 保存方法
        /// </summary>
        /// <param name="configDto"></param>
        /// <returns></returns>
        private bool SaveUnitAndDisplayState(A1cParamConfigDTO configDto)
        {
            // Returns the server's result for storing the units and display flags.
            return ClientServiceOP.Instance.ServerConfigService.SetA1cParamConfig(configDto);
        }

        /// <summary>
        /// 单位列改变的时候，转换界面上正常范围的值，这里单位下拉列表框会触发连续两次SelectedIndexChanged，
        /// 因此重新在CellValidating事件中去处理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void OnEditingCtrlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            // Only combo box editors (the unit column) are hooked.
            ComboBox box = e.Control as ComboBox;
            if (box == null)
            {
                return;
            }
            // The grid reuses its editing control, so the handler is removed before it is added to
            // avoid attaching it more than once.
            box.SelectionChangeCommitted -= this.OnUnitCellValueChanged;
            box.SelectionChangeCommitted += this.OnUnitCellValueChanged;
        }

        /// <summary>
        /// 显示状态处理，互斥的两个参数不能同时被选中
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnDisplayChanged(object sender, DataGridViewCellEventArgs e)
        {
            // Enforces the exclusion between the two exclusive parameters: ticking one unticks the
            // other's row; unticking never changes anything.
            int columnIndex = e.ColumnIndex;
            int rowIndex = e.RowIndex;
            //  只针对改变参数是否显示才进行验证互斥性
            if (columnIndex != this.selectedCol.Index)
            {
                return;
            }
            //  防止递归改变
            this.setupDataGridView1.CellValueChanged -= this.OnDisplayChanged;
            string curRowParamName = this.setupDataGridView1[paramNameCol.Index, rowIndex].Tag == null ? string.Empty : (string)this.setupDataGridView1[paramNameCol.Index, rowIndex].Tag;
            if (this.displayExclusionParams.Contains(curRowParamName) && (bool)this.setupDataGridView1[this.selectedCol.Index, rowIndex].Value)
            {
                // With two exclusive parameters, removing the current one leaves exactly the
                // other.
                var otherExclusionParams = this.displayExclusionParams.Where(p => p != curRowParamName).ToList();   //  只有两参数互斥，所有仅查找互斥的第一位参数
                string otherExclusionParamName = otherExclusionParams[0];
                int nCount = this.setupDataGridView1.RowCount;
                for (int i = 0; i < nCount; i++)
                {
                    string findParamName = this.setupDataGridView1[this.paramNameCol.Index, i].Tag == null ? string.Empty : (string)this.setupDataGridView1[this.paramNameCol.Index, i].Tag;
                    if (findParamName == otherExclusionParamName)
                    {
                        this.setupDataGridView1[this.selectedCol.Index, i].Value = false;
                        break;
                    }
                }
            }
            // Reattached on every path after the column check, including when no other row is
            // changed.
            this.setupDataGridView1.CellValueChanged += this.OnDisplayChanged;
        }

        /// <summary>
        /// 单位改变事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnUnitCellValueChanged(object sender, EventArgs e)
        {
            // Converts the row's limits from the unit recorded in the hidden column into the unit
            // just picked in the combo box. Example: switching from unit A to unit B converts both
            // limits from A to B, formats them with B's result digits and records B as the hidden
            // unit, so a later switch converts from B.
            ComboBox box = sender as ComboBox;
            if (box == null)
            {
                return;
            }
            string newValue = box.Text;
            if (this.setupDataGridView1.CurrentCell == null)
            {
                return;
            }
            // Commits the combo box choice into the cell before the row is read.
            this.setupDataGridView1.EndEdit();
            int columnIndex = this.setupDataGridView1.CurrentCell.ColumnIndex;
            int rowIndex = this.setupDataGridView1.CurrentCell.RowIndex;
            string paramNameColName = this.paramNameCol.Name;
            string upperColName = this.upperLimitCol.Name;
            string lowerColName = this.lowerLimitCol.Name;
            string hiddenColName = this.hideUnitCol.Name;
            string oldValue = this.setupDataGridView1[hiddenColName, rowIndex].Value.ToString();
            // Picking the unit already in use leaves the limits as they are.
            if (oldValue == newValue) //  如果新旧值一样，则不进行单位转换和值设置
            {
                return;
            }
            double lowerValue = this.setupDataGridView1[lowerColName, rowIndex].Value == null ? emptyLimit : this.GetRefLimitFromUIString(this.setupDataGridView1[lowerColName, rowIndex].Value.ToString().Trim());
            double upperValue = this.setupDataGridView1[upperColName, rowIndex].Value == null ? emptyLimit : this.GetRefLimitFromUIString(this.setupDataGridView1[upperColName, rowIndex].Value.ToString().Trim());
            string paramName = this.setupDataGridView1[paramNameColName, rowIndex].Tag == null ? string.Empty : (string)this.setupDataGridView1[paramNameColName, rowIndex].Tag;
            if (string.IsNullOrEmpty(paramName))
            {
                return;
            }

            // The value itself is passed as the converter's fallback.
            double newLowerValue = (double)UnitConvertor.ConvertParamValue(DictionaryServiceOP.UnitConvertInfos, paramName, lowerValue, oldValue, newValue, lowerValue);
            double newUpperValue = (double)UnitConvertor.ConvertParamValue(DictionaryServiceOP.UnitConvertInfos, paramName, upperValue, oldValue, newValue, upperValue);
            int digit = ParamResultHelper.GetResultDigit(paramName, newValue, 0);
            string format = string.Format("F{0}", digit);
            // A bound equal to the empty sentinel after conversion stays blank rather than showing
            // the sentinel number.
            this.setupDataGridView1[lowerColName, rowIndex].Value = FloatCompare.FmtCompare(newLowerValue, emptyLimit, this.emptyParamValueCompareDigit) == 0 ? string.Empty : newLowerValue.ToString(format);
            this.setupDataGridView1[upperColName, rowIndex].Value = FloatCompare.FmtCompare(newUpperValue, emptyLimit, this.emptyParamValueCompareDigit) == 0 ? string.Empty : newUpperValue.ToString(format);
            // Must be updated last; it is the only record of which unit the displayed limits are
            // in.
            this.setupDataGridView1[hiddenColName, rowIndex].Value = newValue;
        }

        /// <summary>
        /// Asks the server for HbA1c blood parameters of the report and research use types; a null
        /// answer yields an empty list, so the grid stays empty.
        /// </summary>
        private List<string> GetDisplayParams()
        {
            string[] oriDispParams = ClientServiceOP.Instance.ServerConfigService.GetDisplayParams(
                new ParamUseType[] { ParamUseType.RePort, ParamUseType.Research },
                new CellSeriesType[] { CellSeriesType.None },
                ItemType.Blood, TestType.HbA1c, InstrumentType.None);

            return oriDispParams == null ? new List<string>() : oriDispParams.ToList();
        }

        /// <summary>
        /// Only the first A1c reference group is used; when the server returns none, the list is
        /// empty and no rows will be built.
        /// </summary>
        private List<RefLimit> GetRefLimits()
        {
            List<RefLimit> refLimits = null;
            RefGroupInfo[] sourceRefInfo = ClientServiceOP.Instance.RefRangeManagerService.GetA1cRefGroups();
            if (sourceRefInfo != null && sourceRefInfo.Count() > 0)
            {
                refLimits = sourceRefInfo[0].RefLimitInfos.ToList();
            }
            else
            {
                refLimits = new List<RefLimit>();
            }
            return refLimits;
        }

        /// <summary>
        /// Falls back to an empty configuration object when the server returns null.
        /// </summary>
        private A1cParamConfigDTO GetUnitAndDisplayState()
        {
            A1cParamConfigDTO ret = null;
            ret = ClientServiceOP.Instance.ServerConfigService.GetA1cParamConfig();
            return ret != null ? ret : new A1cParamConfigDTO();
        }

        /// <summary>
        /// Same fallback as GetUnitAndDisplayState, applied to the default configuration used by
        /// the default button.
        /// </summary>
        private A1cParamConfigDTO GetDefaultUnitAndDisplayState()
        {
            A1cParamConfigDTO ret = null;
            ret = ClientServiceOP.Instance.ServerConfigService.GetDefaultA1cParamConfig();
            return ret != null ? ret : new A1cParamConfigDTO();
        }

        /// <summary>
        /// 获取计算Hba1c的参数
        /// </summary>
        /// <param name="curRow">当前行</param>
        /// <param name="val">当前的参数值</param>
        /// <returns></returns>
        private ParamObject CreateParamObject(DataGridViewRow curRow, double val)
        {
            // Builds the object the server uses to compute linked HbA1c values; result, reference
            // result and original result all get the same value, and the row's limits are parsed
            // from its cells, blank becoming the empty sentinel.
            return new ParamObject
            {
                Name = curRow.Cells[this.paramNameCol.Index].Tag == null ? String.Empty : (string)curRow.Cells[this.paramNameCol.Index].Tag,
                Result = val,
                RefResult = val,
                OrgResult = val,
                Unit = curRow.Cells[this.unitCol.Index].Value.ToString(),
                High = curRow.Cells[this.upperLimitCol.Index].Value == null ? emptyLimit : this.GetRefLimitFromUIString(curRow.Cells[this.upperLimitCol.Index].Value.ToString().Trim()),
                Low = (curRow.Cells[this.lowerLimitCol.Index].Value == null ? emptyLimit : this.GetRefLimitFromUIString(curRow.Cells[this.lowerLimitCol.Index].Value.ToString().Trim()))
            };
        }
        /// <summary>
        /// 根据单位对显示的文本进行转化
        /// </summary>
        /// <param name="paramName"></param>
        /// <param name="value"></param>
        /// <param name="srcUnit"></param>
        /// <param name="dstUnit"></param>
        /// <returns></returns>
        private string GetLimitShowString(string paramName, double value, string srcUnit, string dstUnit)
        {
            // Formats a limit for display in dstUnit with that unit's result digits, converting
            // first when the units differ. The empty sentinel becomes blank text, so an unset
            // limit shows as an empty cell. An exception is logged and yields blank text unless it
            // is critical.
            string ret = string.Empty;
            try
            {
                if (FloatCompare.FmtCompare(value, emptyLimit, this.emptyParamValueCompareDigit) == 0)
                {
                    ret = string.Empty;
                }
                else
                {
                    bool isSameUnit = srcUnit == dstUnit;
                    int digit = ParamResultHelper.GetResultDigit(paramName, dstUnit, 0);
                    string format = string.Format("F{0}", digit);
                    if (isSameUnit)
                    {
                        ret = value.ToString(format);
                    }
                    else
                    {
                        ret = ((double)UnitConvertor.ConvertParamValue(DictionaryServiceOP.UnitConvertInfos, paramName, value, srcUnit, dstUnit, value)).ToString(format);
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
            }
            return ret;
        }

        private double GetRefLimitFromUIString(string showStr)
        {
            // Reverse of GetLimitShowString: blank text becomes the empty sentinel and text that
            // does not parse becomes 0.
            double refLimit = 0;
            try
            {
                if (string.IsNullOrEmpty(showStr))
                {
                    refLimit = emptyLimit;
                }
                else
                {
                    bool isConverted = double.TryParse(showStr, out refLimit);
                    refLimit = isConverted ? refLimit : 0;
                }
            }
            catch (Exception ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                if (ExceptionHelper.IsCritialException(ex))
                {
                    throw;
                }
            }
            return refLimit;
        }

        /// <summary>
        /// 判断双精度类型值是否发生改变
        /// </summary>
        /// <param name="formatValue"></param>
        /// <param name="curValue"></param>
        /// <returns></returns>
        private bool IsDoubleCellValueChanged(object formatValue, object curValue)
        {
            // When both texts parse, they are compared as numbers at the empty-value digit count,
            // so "5.0" and "5.00" count as unchanged. Otherwise the raw strings decide: "" against
            // "" is unchanged, "" against "5" is changed.
            string newValue = formatValue == null ? string.Empty : formatValue.ToString();
            string oldValue = curValue == null ? string.Empty : curValue.ToString();
            double newDoubleVal = emptyLimit;
            double oldDoubleVal = emptyLimit;
            bool isParsedNew = double.TryParse(newValue, out newDoubleVal);
            bool isParsedOld = double.TryParse(oldValue, out oldDoubleVal);
            if (isParsedNew && isParsedOld)
            {
                return !(0 == FloatCompare.FmtCompare(newDoubleVal, oldDoubleVal, emptyParamValueCompareDigit));
            }
            return newValue != oldValue;
        }

        /// <summary>
        /// Disposes the designer components, then lets the base class release the rest.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: a table panel holding the default button and the six-column grid. The
        /// grid edits on enter, with no user-added or user-deleted rows and full-row selection. The
        /// limit columns accept digits only, with a minimum of 0. Only the button click and
        /// editing-control handlers are wired here; the grid's other handlers are attached in
        /// RefreshUI and defaultButton_Click.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(A1cParamSetup));
            this.mrTableLayoutPanel1 = new MRTableLayoutPanel();
            this.btnDefault = new MRButton();
            this.setupDataGridView1 = new SetupDataGridView();
            this.paramNameCol = new MRDataGridViewTextBoxColumn();
            this.lowerLimitCol = new MRDataGridViewTextBoxColumn();
            this.upperLimitCol = new MRDataGridViewTextBoxColumn();
            this.unitCol = new MRDataGridViewComboBoxColumn();
            this.selectedCol = new DataGridViewCheckBoxColumn();
            this.hideUnitCol = new MRDataGridViewTextBoxColumn();
            this.mrTableLayoutPanel1.SuspendLayout();
            ((ISupportInitialize)this.setupDataGridView1).BeginInit();
            this.SuspendLayout();
            // 
            // mrTableLayoutPanel1
            // 
            this.mrTableLayoutPanel1.ColumnCount = 4;
            this.mrTableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(System.Windows.Forms.SizeType.Absolute, 12F));
            this.mrTableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(System.Windows.Forms.SizeType.Absolute, 547F));
            this.mrTableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(System.Windows.Forms.SizeType.Absolute, 132F));
            this.mrTableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(System.Windows.Forms.SizeType.Absolute, 8F));
            this.mrTableLayoutPanel1.Controls.Add(this.btnDefault, 2, 1);
            this.mrTableLayoutPanel1.Controls.Add(this.setupDataGridView1, 1, 2);
            this.mrTableLayoutPanel1.Location = new Point(0, 0);
            this.mrTableLayoutPanel1.Name = "mrTableLayoutPanel1";
            this.mrTableLayoutPanel1.RowCount = 5;
            this.mrTableLayoutPanel1.RowStyles.Add(new RowStyle(System.Windows.Forms.SizeType.Absolute, 9F));
            this.mrTableLayoutPanel1.RowStyles.Add(new RowStyle(System.Windows.Forms.SizeType.Absolute, 39F));
            this.mrTableLayoutPanel1.RowStyles.Add(new RowStyle(System.Windows.Forms.SizeType.Percent, 83.19559F));
            this.mrTableLayoutPanel1.RowStyles.Add(new RowStyle(System.Windows.Forms.SizeType.Absolute, 22F));
            this.mrTableLayoutPanel1.RowStyles.Add(new RowStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.mrTableLayoutPanel1.Size = new Size(703, 403);
            this.mrTableLayoutPanel1.TabIndex = 0;
            // 
            // btnDefault
            // 
            this.btnDefault.Anchor = AnchorStyles.Left;
            this.btnDefault.BackColor = Color.Transparent;
            this.btnDefault.BackgroundImage = (Image)resources.GetObject("btnDefault.BackgroundImage");
            this.btnDefault.BackgroundImageLayout = ImageLayout.Center;
            this.btnDefault.ConstHeight = 34;
            this.btnDefault.FlatAppearance.BorderSize = 0;
            this.btnDefault.FlatAppearance.CheckedBackColor = Color.Transparent;
            this.btnDefault.FlatAppearance.MouseDownBackColor = Color.Transparent;
            this.btnDefault.FlatAppearance.MouseOverBackColor = Color.Transparent;
            this.btnDefault.FlatStyle = FlatStyle.Flat;
            this.btnDefault.Image = null;
            this.btnDefault.Location = new Point(562, 12);
            this.btnDefault.Name = "btnDefault";
            this.btnDefault.Size = new Size(125, 34);
            this.btnDefault.TabIndex = 0;
            this.btnDefault.Text = "#取默认值";
            this.btnDefault.UseVisualStyleBackColor = false;
            this.btnDefault.Click += new EventHandler(this.defaultButton_Click);
            // 
            // setupDataGridView1
            // 
            this.setupDataGridView1.AllowUserToAddRows = false;
            this.setupDataGridView1.AllowUserToDeleteRows = false;
            this.setupDataGridView1.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            this.setupDataGridView1.Columns.AddRange(new DataGridViewColumn[] {
                this.paramNameCol,
                this.lowerLimitCol,
                this.upperLimitCol,
                this.unitCol,
                this.selectedCol,
                this.hideUnitCol});
            this.mrTableLayoutPanel1.SetColumnSpan(this.setupDataGridView1, 2);
            this.setupDataGridView1.CrossHeadText = null;
            this.setupDataGridView1.Dock = DockStyle.Fill;
            this.setupDataGridView1.EditMode = DataGridViewEditMode.EditOnEnter;
            this.setupDataGridView1.Identifier = null;
            this.setupDataGridView1.Location = new Point(15, 51);
            this.setupDataGridView1.MultiSelect = false;
            this.setupDataGridView1.Name = "setupDataGridView1";
            this.setupDataGridView1.PageRepeatPrint = false;
            this.setupDataGridView1.PrintId = null;
            this.setupDataGridView1.RowHeadersVisible = false;
            this.setupDataGridView1.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.setupDataGridView1.Size = new Size(673, 317);
            this.setupDataGridView1.TabIndex = 1;
            this.setupDataGridView1.VirtualModeSortedColumn = null;
            this.setupDataGridView1.VirtualModeSortOrder = SortOrder.None;
            this.setupDataGridView1.EditingControlShowing += new DataGridViewEditingControlShowingEventHandler(this.OnEditingCtrlShowing);
            // 
            // paramNameCol
            // 
            this.paramNameCol.HeaderText = "#参数名称";
            this.paramNameCol.Name = "paramNameCol";
            this.paramNameCol.SortMode = DataGridViewColumnSortMode.NotSortable;
            // 
            // lowerLimitCol
            // 
            this.lowerLimitCol.AdvancedProperty.InputType = InputControl.DigitalOnly;
            this.lowerLimitCol.AdvancedProperty.Minvalue = 0D;
            this.lowerLimitCol.HeaderText = "#下限";
            this.lowerLimitCol.Name = "lowerLimitCol";
            this.lowerLimitCol.SortMode = DataGridViewColumnSortMode.NotSortable;
            // 
            // upperLimitCol
            // 
            this.upperLimitCol.AdvancedProperty.InputType = InputControl.DigitalOnly;
            this.upperLimitCol.AdvancedProperty.Minvalue = 0D;
            this.upperLimitCol.HeaderText = "#上限";
            this.upperLimitCol.Name = "upperLimitCol";
            this.upperLimitCol.SortMode = DataGridViewColumnSortMode.NotSortable;
            // 
            // unitCol
            // 
            this.unitCol.DisplayStyle = DataGridViewComboBoxDisplayStyle.Nothing;
            this.unitCol.DrawMode = DrawMode.Normal;
            this.unitCol.HeaderText = "#单位";
            this.unitCol.Name = "unitCol";
            // 
            // selectedCol
            // 
            this.selectedCol.HeaderText = "#选中";
            this.selectedCol.Name = "selectedCol";
            // 
            // hideUnitCol
            // 
            this.hideUnitCol.HeaderText = "#隐藏单位列";
            this.hideUnitCol.Name = "hideUnitCol";
            this.hideUnitCol.SortMode = DataGridViewColumnSortMode.NotSortable;
            this.hideUnitCol.Visible = false;
            // 
            // A1cParamSetup
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            this.AutoScroll = true;
            this.Controls.Add(this.mrTableLayoutPanel1);
            this.Name = "A1cParamSetup";
            this.Size = new Size(703, 403);
            this.mrTableLayoutPanel1.ResumeLayout(false);
            ((ISupportInitialize)this.setupDataGridView1).EndInit();
            this.ResumeLayout(false);
        }
    }
}
