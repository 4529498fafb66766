/*
 * Shows and edits the units and data formats of the displayed parameters in a six-column grid:
 * each row has a left half and a right half, and each half has a name, a unit and a format column.
 * OnEnter loads the working copy and the display list from the server config service, and
 * RefreshUI fills the grid from the suit currently in use. Picking another suit first collects
 * grid edits into the custom suit and then refills the grid. Editing a unit cell updates its
 * format cell and the units of the parameters grouped with it. CanLeave compares the working copy
 * with a fresh server read and, if the user agrees, Save sends the suit through ParamUnitMannager.
 * CurUnitSuitType in the working copy always names the suit the grid is showing, and
 * CollectCustomChange relies on that.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Quavito.Hematology.Logger;
using Quavito.Hematology.PublicControls;
using Quavito.Hematology.Utility;

using Quavito.Hematology.CommonTypes;
namespace LabXpertDmuClient
{
    using Quavito.Hematology.LabXpertServices;
    using UnitSuitType = Quavito.Hematology.CommonTypes.UnitSuitType;
    /// <summary>
    /// 单位设置界面
    /// </summary>
    public class ParamUnitPanel : ModulePanel
    {
        #region 字段或属性

        /// <summary>
        /// This is the working copy that the grid edits are collected into. It stays null until
        /// OnEnter, and the handlers that use it check for that.
        /// </summary>
        private UnitSuitInfo unitSuitInfo;

        //unit map
        private Dictionary<string, List<UnitConvertInfo>> paramUnitTotalMap;

        /// <summary>
        /// Ordered parameter ids shown in the grid: the first half, rounded up, goes down the left
        /// half and the rest down the right half. OnEnter replaces it on every entry.
        /// </summary>
        private List<string> displayParam = new List<string>();

        /// <summary>
        /// 在同一行中相关联的参数
        /// </summary>
        private static SortedList<string, string[]> paramUnitGroup = InitUnitGroup();

        #endregion


        #region 构造，析构部分

        /// <summary>
        /// The suit combos are filled once here. RefreshUI later selects in them by setting Text to
        /// strings built by the same GetUnitSuitStr call.
        /// </summary>
        public ParamUnitPanel()
        {
            // Must run first, because the rest of the constructor uses the combos it creates.
            InitializeComponent();
            // This maps a parameter id to its selectable units, each with a data format.
            paramUnitTotalMap = DataDictionary.UnitGroupbyParamNameInfo;

            InitUnitSuitCmbItem();
        }
        #endregion


        #region 成员方法

        /// <summary>
        /// 装载控件文本。
        /// </summary>
        public override void LoadCtrlsText()
        {
            // The base runs first, and then the column headers and labels get their localized
            // text.
            base.LoadCtrlsText();

            // Both halves of the grid use the same header keys, so the left and right column sets
            // read alike.
            this.paramNameCol1.HeaderText = ResManager.GetString("IDS_TITLE_PARAMETER");
            this.unitCol1.HeaderText = ResManager.GetString("IDS_GESETTING_PARAUNIT_UNIT");
            this.formatCol1.HeaderText = ResManager.GetString("IDS_GESETTING_PARAUNIT_DATAFORMAT");

            this.paramNameCol2.HeaderText = ResManager.GetString("IDS_TITLE_PARAMETER");
            this.unitCol2.HeaderText = ResManager.GetString("IDS_GESETTING_PARAUNIT_UNIT");
            this.formatCol2.HeaderText = ResManager.GetString("IDS_GESETTING_PARAUNIT_DATAFORMAT");

            this.lblUnitChoice.Text = ResManager.GetString("IDS_GESETTING_PARAUNIT_UNITSYSSELECTION");
            this.lblTemplateUnitChoice.Text = ResManager.GetString("IDS_GESETTING_PARAUNIT_UNITTEMPLATESELECTION");
            this.btnDefault.Text = ResManager.GetString("IDS_GESETTING_PARAUNIT_BUTTONDEFAULT");
        }

        /// <summary>
        /// 离开界面的时候做保存处理
        /// </summary>
        public override bool CanLeave()
        {
            // These are declared outside the try so the finally block can read them on every
            // return path.
            bool saveRes = false;
            bool hasError = false;

            try
            {
                // IsChanged also copies pending grid edits into the working copy, so Save, when
                // called below, sees them.
                if (IsChanged())
                {
                    // Yes saves, No leaves without saving, and Cancel stays on the panel.
                    DialogResult result = MRMessageBox.Show(this, ResManager.GetStrOrId("IDS_SET_SAVE_CURRENT_SETTRING"),
                        ResManager.GetStrOrId("IDS_SET_TIP_CAPTION_HINT"), MessageBoxButtons.YesNoCancel);

                    switch (result)
                    {
                        case DialogResult.Yes:
                            saveRes = this.Save();
                            // hasError is set only when Save fails, and the finally block logs
                            // that case. It also runs on this return path.
                            hasError = hasError || !saveRes;
                            // Returning the save result means a failed save keeps the user on the
                            // panel.
                            return saveRes;

                        // Unsaved edits stay only in the working copy, and the next OnEnter
                        // replaces it with a fresh server read.
                        case DialogResult.No:
                            // 不询问保存后直接退出，后续操作由在后续界面进行设置
                            return true;

                        // Cancel, or any other dialog result, keeps the user on the panel.
                        default:
                            // 取接按钮，后续操作由在后续界面进行设置
                            return false;
                    }
                }
                else
                {
                    // This branch is also taken when the working copy or the fresh server read is
                    // null, because IsChanged then reports no change.
                    return base.CanLeave();
                }
            }
            finally
            {
                if (hasError)
                {
                    // Only reached after a failed save, so saveRes is always false here.
                    TraceLogger.RecordInfo("ParamUnitPanel.CanLeave:fail, saveRes is {0}, hasError is {1}.", saveRes, hasError);
                }
            }
        }
        #endregion

        #region override method

        /// <summary>
        /// Each entry reloads everything from the server, so the grid never shows edits left from
        /// an earlier visit.
        /// </summary>
        protected override void OnEnter()
        {
            base.OnEnter();

            // The data is reloaded from the server on every entry, replacing whatever the working
            // copy held from an earlier visit.
            unitSuitInfo = ClientServiceOP.Instance.ServerConfigService.GetParamAllUnitSuits();
            // The order of this array sets the order of the parameters in the grid.
            string[] displayParams = ClientServiceOP.Instance.ServerConfigService.GetUnitSetDisplayParam();
            // A null list from the server becomes an empty list. The grid then shows one blank
            // row.
            displayParam = displayParams == null ? new List<string>() : displayParams.ToList<string>();

            // If the server returned a null suit set, RefreshUI logs and returns, and the grid
            // keeps whatever it showed before.
            RefreshUI();
        }
        #endregion

        #region 内部逻辑

        /// <summary>
        /// Returns true at the first difference found, checking the current suit, then the
        /// template, then each custom unit.
        /// </summary>
        private bool IsChanged()
        {
            // Starts false, so every early exit reports no change.
            bool bIsChanged = false;

            // Null before the first OnEnter or after a null server read, and CanLeave then defers
            // to the base class.
            if (this.unitSuitInfo == null)
            {
                TraceLogger.RecordInfo("ParamUnitPanel.IsChanged:fail, this.unitSuitInfo is null.");
                return bIsChanged;
            }

            // Grid edits are pulled into the working copy before comparing, and they stay in it
            // even if the user then declines to save.
            this.CollectCustomChange();

            // A fresh server read is the baseline to compare against. If it returns null, the
            // panel is treated as unchanged.
            UnitSuitInfo info = ClientServiceOP.Instance.ServerConfigService.GetParamAllUnitSuits();
            // The template is read from the combo text, so picking a template without pressing the
            // default button still counts as a change.
            if (info != null)
            {
                // A change of the template choice alone also counts as a change.
                bIsChanged = !unitSuitInfo.CurUnitSuitType.Equals(info.CurUnitSuitType) ||
                    !((UnitSuitType)DataDictionary.GetUnitSuitType(this.cmbTemplateUnitChoice.Text)).Equals(info.CurUnitSuitTemplateType);
                // Suit or template differs, so the per-parameter comparison is skipped.
                if(bIsChanged)
                {
                    return bIsChanged;
                }

                // Only the custom suit's entries are compared, and only for the keys the server
                // returns.
                foreach (var setInfo in info.AllUnitSuit[UnitSuitType.Custom])
                {
                    // The unit strings are compared. Keys that exist only in the working copy,
                    // such as the empty key CollectCustomChange writes for a blank row, are never
                    // looked at, because the loop walks the server's keys.
                    bIsChanged = !this.unitSuitInfo.AllUnitSuit[UnitSuitType.Custom][setInfo.Key].Equals(setInfo.Value);
                    if (bIsChanged)
                    {
                        return bIsChanged;
                    }
                }
            }


            // Reached when every server key matches, or when the fresh read was null.
            return bIsChanged;
        }

        /// <summary>
        /// 保存数据
        /// </summary>
        private bool Save()
        {
            // The current suit comes from the working copy and the template from the combo text at
            // save time. The unit table comes from the working copy, which IsChanged has just
            // filled from the grid, because CanLeave calls Save only after IsChanged.
            UnitSuitInfo newInfo = new UnitSuitInfo();
            newInfo.CurUnitSuitType = this.unitSuitInfo.CurUnitSuitType;
            // The combo holds a localized string that GetUnitSuitType maps back to the enum value.
            newInfo.CurUnitSuitTemplateType = (UnitSuitType)DataDictionary.GetUnitSuitType(this.cmbTemplateUnitChoice.Text);
            newInfo.AllUnitSuit = this.unitSuitInfo.AllUnitSuit;
            var customUnitSuit = newInfo.AllUnitSuit[UnitSuitType.Custom];

            // CanLeave turns this false result into staying on the panel and logs it.
            if (customUnitSuit == null)
            {
                TraceLogger.RecordInfo("ParamUnitPanel.Save:fail, customUnitSuit is null.");
                return false;
            }

            // HSCrp, ConCrp and DefaultCrp are saved with the same unit as Crp. DefaultCrp is not
            // in the CRP group, so this is the only place it gets a unit.
            if (customUnitSuit.ContainsKey(DictionaryServiceOP.ParamNameWords.Crp))
            {
                // This copies whatever the grid held for Crp, which may be an empty string if the
                // cell was blank.
                string value = customUnitSuit[DictionaryServiceOP.ParamNameWords.Crp];
                customUnitSuit[DictionaryServiceOP.ParamNameWords.HSCrp] = value;
                customUnitSuit[DictionaryServiceOP.ParamNameWords.ConCrp] = value;

                customUnitSuit[DictionaryServiceOP.ParamNameWords.DefaultCrp] = value;
            }

            // The manager's result goes straight back to CanLeave.
            return ParamUnitMannager.Instace.SetCustomParamUnits(newInfo);

        }

        /// <summary>
        /// 刷新界面
        /// </summary>
        private void RefreshUI()
        {
            // Null when the server read in OnEnter returned nothing.
            if (this.unitSuitInfo == null)
            {
                TraceLogger.RecordInfo("ParamUnitPanel.RefreshUI:fail, this.unitSuitInfo is null.");
                return;
            }

            // The cast converts between the two UnitSuitType enums by numeric value, so both enums
            // must keep the same numbers for each suit.
            this.cmbUnitChoice.Text = DataDictionary.GetUnitSuitStr((Quavito.Hematology.LabXpertServices.UnitSuitType)this.unitSuitInfo.CurUnitSuitType);
            this.cmbTemplateUnitChoice.Text = DataDictionary.GetUnitSuitStr((Quavito.Hematology.LabXpertServices.UnitSuitType)this.unitSuitInfo.CurUnitSuitTemplateType);

            // The template combo and the default button apply only to the custom suit.
            bool visiable = (this.unitSuitInfo.CurUnitSuitType == UnitSuitType.Custom);

            // These three controls also switch in OnParamUnitSelectChanged, with the same rule.
            this.btnDefault.Visible = visiable;
            this.lblTemplateUnitChoice.Visible = visiable;
            this.cmbTemplateUnitChoice.Visible = visiable;

            // CurUnitSuitType comes from the server here. FillParamUnitValue re-reads it from the
            // combo text, which was set from the same value just above.
            FillParamUnitValue(this.unitSuitInfo.AllUnitSuit[this.unitSuitInfo.CurUnitSuitType].ToList(), paramUnitTotalMap);
            // This must follow FillParamUnitValue, because the styling reads CurUnitSuitType,
            // which the fill has just set.
            SetDgvCellStyle();
        }

        /// <summary>
        /// 填充参数单位值
        /// </summary>
        /// <param name="currentParamUnitMap">当前的参数单位</param>
        /// <param name="paramUnitTotalMap">参数可选单位map</param>
        private void FillParamUnitValue(List<KeyValuePair<string, string>> currentParamUnitMap, Dictionary<string, List<UnitConvertInfo>> paramUnitTotalMap)
        {
            // The columns are addressed by name, so renaming a column in the designer changes
            // nothing here.
            string paramNameColLeftName = this.paramNameCol1.Name;
            string paramNameColRightName = this.paramNameCol2.Name;
            string unitValueColLeftName = this.unitCol1.Name;
            string unitValueColRightName = this.unitCol2.Name;
            string dataFormatColLeftName = this.formatCol1.Name;
            string dataFormatColRightName = this.formatCol2.Name;

            // The current suit is taken from the combo text, so callers must set cmbUnitChoice
            // first. RefreshUI sets it at the top, and a user change has already updated it before
            // OnParamUnitSelectChanged runs.
            this.unitSuitInfo.CurUnitSuitType = (UnitSuitType)DataDictionary.GetUnitSuitType(this.cmbUnitChoice.Text);

            // The left half takes the extra parameter when the count is odd. For example, with 7
            // parameters leftCount is 4: rows 0 to 3 show parameters 0 to 3 on the left and
            // parameters 4 to 6 on the right, so row 3 has an empty right side.
            int leftCount = displayParam.Count / 2 + displayParam.Count % 2;

            // Rows are rebuilt each time, so stale rows from another suit never remain.
            this.dgvParamUnitSet.Rows.Clear();
            this.dgvParamUnitSet.Rows.Add((leftCount == 0) ? 1 : leftCount);  // 至少一行，否则屏蔽控件可编辑时崩溃

            // Any exception is logged, and only a critical one is rethrown. Other errors leave the
            // grid partly filled.
            try
            {
                // With an empty list leftCount is 0, so the loop does not run and the single blank
                // row stays empty.
                for (int row = 0; row < leftCount; row++)
                {
                    // Left-half parameters are the first leftCount entries of the list.
                    string paramNameLeft = displayParam[row];
                    //1.参数名
                    this.dgvParamUnitSet[paramNameColLeftName, row].Value = DataDictionary.GetParamName(paramNameLeft);

                    // 如果找到指定参数的单位列表
                    List<UnitConvertInfo> listUnitInfos;
                    // The parameter's option list comes from DataDictionary's unit map, and the
                    // current unit comes from the suit passed in.
                    if (paramUnitTotalMap.TryGetValue(paramNameLeft, out listUnitInfos))
                    {
                        //2.单位
                        this.InitCmbxCellItem(this.dgvParamUnitSet[unitValueColLeftName, row], listUnitInfos);
                        // A parameter missing from the current suit yields a null unit. It is
                        // shown as empty, and no format is found for it.
                        string currentUnitLeft = currentParamUnitMap.Find(c => c.Key.Equals(paramNameLeft)).Value;
                        this.dgvParamUnitSet[unitValueColLeftName, row].Value = currentUnitLeft ?? string.Empty;

                        //3.数据格式
                        var unitInfoLeft = paramUnitTotalMap[paramNameLeft].Find(u => u.Unit.Equals(currentUnitLeft));
                        // Find returns null when the current unit is not among the options, and
                        // the format cell is then left empty.
                        this.dgvParamUnitSet[dataFormatColLeftName, row].Value = unitInfoLeft != null ? unitInfoLeft.UnitFormat : string.Empty;

                        // Example with 7 parameters and leftCount 4: row 0 pairs parameter 0 with
                        // parameter 4, and row 2 pairs parameter 2 with parameter 6.
                        int rowRight = leftCount + row;
                        // For row 3 in that example rowRight is 7, which is not below 7, so the
                        // right half stays empty.
                        if (rowRight < displayParam.Count)
                        {
                            string paramNameRight = displayParam[rowRight];
                            //右边
                            this.dgvParamUnitSet[paramNameColRightName, row].Value =
                                DataDictionary.GetParamName(paramNameRight);

                            List<UnitConvertInfo> listRightUnitInfos;
                            if (paramUnitTotalMap.TryGetValue(paramNameRight, out listRightUnitInfos))
                            {
                                //2.单位
                                this.InitCmbxCellItem(this.dgvParamUnitSet[unitValueColRightName, row],
                                    listRightUnitInfos);

                                // Find on a list of pairs returns a default pair when nothing
                                // matches, and its Value is null. The line below turns that into
                                // an empty cell.
                                string currentUnitRight = currentParamUnitMap.Find(c => c.Key.Equals(paramNameRight))
                                    .Value;

                                this.dgvParamUnitSet[unitValueColRightName, row].Value =
                                    currentUnitRight ?? string.Empty;

                                //3.数据格式            
                                var unitInfoRight =
                                    paramUnitTotalMap[paramNameRight].Find(u => u.Unit.Equals(currentUnitRight));

                                // As on the left, an unknown unit leaves the format cell empty.
                                this.dgvParamUnitSet[dataFormatColRightName, row].Value = unitInfoRight != null
                                    ? unitInfoRight.UnitFormat
                                    : string.Empty;
                            }
                        }
                    }
                }
            }
            catch (Exception exp)
            {
                // Logged with full details before deciding whether to rethrow.
                ExceptionLogger.RecordInfo(exp);
                // Non-critical exceptions are swallowed, so the caller carries on with the
                // restyling.
                if (ExceptionHelper.IsCritialException(exp)) throw;

            }
        }

        /// <summary>
        /// 设置参数名列，单位列的格子样式
        /// </summary>
        private void SetDgvCellStyle()
        {
            // Fixed suits are fully read only. In the custom suit only the two unit columns are
            // editable, and the other columns are greyed.
            if (this.unitSuitInfo.CurUnitSuitType != UnitSuitType.Custom)
            {
                // Every column is read only, because nothing in a fixed suit may be edited.
                this.paramNameCol1.ReadOnly = true;
                this.paramNameCol2.ReadOnly = true;
                this.unitCol1.ReadOnly = true;
                this.unitCol2.ReadOnly = true;
                this.formatCol1.ReadOnly = true;
                this.formatCol2.ReadOnly = true;

                // All columns stay white in a fixed suit.
                this.paramNameCol1.DefaultCellStyle.BackColor = Color.White;
                this.paramNameCol2.DefaultCellStyle.BackColor = Color.White;
                this.formatCol1.DefaultCellStyle.BackColor = Color.White;
                this.formatCol2.DefaultCellStyle.BackColor = Color.White;
                this.unitCol1.DefaultCellStyle.BackColor = Color.White;
                this.unitCol2.DefaultCellStyle.BackColor = Color.White;
            }
            else
            {
                // Light grey marks the read-only name and format columns, so the white unit
                // columns show where edits are possible.
                Color backColor = Color.FromArgb(0xE0, 0xE0, 0xE0);
                this.paramNameCol1.ReadOnly = true;
                this.paramNameCol2.ReadOnly = true;
                this.formatCol1.ReadOnly = true;
                this.formatCol2.ReadOnly = true;
                this.unitCol1.ReadOnly = false;
                this.unitCol2.ReadOnly = false;

                this.paramNameCol1.DefaultCellStyle.BackColor = backColor;
                this.paramNameCol2.DefaultCellStyle.BackColor = backColor;
                this.formatCol1.DefaultCellStyle.BackColor = backColor;
                this.formatCol2.DefaultCellStyle.BackColor = backColor;
                this.unitCol1.DefaultCellStyle.BackColor = Color.White;
                this.unitCol2.DefaultCellStyle.BackColor = Color.White;
            }
        }

        /// <summary>
        /// 绑定单元格中单位参数的可选数据
        /// </summary>
        /// <param name="gridcell">单元格</param>
        /// <param name="units">可选值</param>
        private void InitCmbxCellItem(DataGridViewCell gridcell, List<UnitConvertInfo> units)
        {
            // This is called only with cells from the unit columns, which are combo box columns.
            DataGridViewComboBoxCell cmbxcellTemp = gridcell as DataGridViewComboBoxCell;
            // Items are cleared for each cell, so every row offers only the units of its own
            // parameter.
            cmbxcellTemp.Items.Clear();
            foreach (UnitConvertInfo unitinfo in units)
            {
                // Only the unit string is stored. The format is looked up again by that string
                // when a unit is chosen.
                cmbxcellTemp.Items.Add(unitinfo.Unit);
            }
        }

        /// <summary>
        /// The template list leaves out the custom suit, since a template is one of the fixed
        /// suits. The suit list offers all of them.
        /// </summary>
        private void InitUnitSuitCmbItem()
        {
            // The items follow the declared order of the enum values.
            Type unitSuitType = typeof(UnitSuitType);
            var values = Enum.GetValues(unitSuitType);

            // Clearing first keeps the lists free of duplicates if this runs again.
            this.cmbUnitChoice.Items.Clear();
            this.cmbTemplateUnitChoice.Items.Clear();

            // Each value adds one entry to the suit list, and each value other than Custom also
            // adds one to the template list.
            foreach (UnitSuitType value in values)
            {
                if (value != UnitSuitType.Custom)
                {
                    this.cmbTemplateUnitChoice.Items.Add(DataDictionary.GetUnitSuitStr((Quavito.Hematology.LabXpertServices.UnitSuitType)value));
                }
                // Display strings come from GetUnitSuitStr, and GetUnitSuitType maps them back
                // when a choice is read.
                this.cmbUnitChoice.Items.Add(DataDictionary.GetUnitSuitStr((Quavito.Hematology.LabXpertServices.UnitSuitType)value));
            }
        }

        /// <summary>
        /// 参数单位选择改变
        /// </summary>
        private void OnParamUnitSelectChanged(object sender, EventArgs e)
        {
            // Null when the combo is used before the first OnEnter has loaded data.
            if (this.unitSuitInfo == null)
            {
                TraceLogger.RecordInfo("ParamUnitPanel.OnParamUnitSelectChanged:fail, this.unitSuitInfo is null.");
                return;
            }

            // The combo holds the localized name, which is mapped back to the enum here.
            string unitType = this.cmbUnitChoice.Text;
            UnitSuitType selectUnit = (UnitSuitType)DataDictionary.GetUnitSuitType(unitType);

            bool visiable = (selectUnit == UnitSuitType.Custom);

            // The template controls only apply while the custom suit is chosen.
            this.btnDefault.Visible = visiable;
            this.lblTemplateUnitChoice.Visible = visiable;
            this.cmbTemplateUnitChoice.Visible = visiable;

            // This must run before FillParamUnitValue, because CurUnitSuitType still holds the
            // previously shown suit here. Grid edits are collected into the custom suit only if
            // the suit being left was the custom one, and FillParamUnitValue then overwrites
            // CurUnitSuitType with the new choice.
            CollectCustomChange();

            // The grid is filled from the chosen suit inside the working copy. Custom edits
            // collected just above therefore reappear when the user switches back to the custom
            // suit.
            FillParamUnitValue(this.unitSuitInfo.AllUnitSuit[selectUnit].ToList(), paramUnitTotalMap);
            // The styling follows the suit that FillParamUnitValue has just stored in
            // CurUnitSuitType.
            SetDgvCellStyle();
        }

        /// <summary>
        /// 收集自定义数据
        /// </summary>
        private void CollectCustomChange()
        {
            // A fixed suit shown in the grid holds no user edits, so there is nothing to collect.
            if (this.unitSuitInfo.CurUnitSuitType != UnitSuitType.Custom)
            {
                return;
            }

            // This commits a value still open in the combo editor, so the reads below see the
            // user's latest choice.
            this.dgvParamUnitSet.EndEdit();

            // Cells are addressed by column name, as in FillParamUnitValue.
            string paramNameColLeftName = this.paramNameCol1.Name;
            string paramNameColRightName = this.paramNameCol2.Name;
            string unitValueColLeftName = this.unitCol1.Name;
            string unitValueColRightName = this.unitCol2.Name;

            // This is leftCount, or 1 when the display list is empty, because the fill always adds
            // at least one row.
            int rowcount = this.dgvParamUnitSet.RowCount;

            // Edits are written straight into the custom entry of the working copy.
            var customUnitSuit = unitSuitInfo.AllUnitSuit[UnitSuitType.Custom];

            {
                for (int row = 0; row < rowcount; row++)
                {
                    #region 左边

                    //参数
                    object paramobjLeft = this.dgvParamUnitSet[paramNameColLeftName, row].Value;
                    // The shown display name is mapped back to the parameter id, which is the key
                    // in the unit suit. An empty name cell gives an empty id.
                    string paramNameLeft = paramobjLeft != null ? DataDictionary.GetParamNameParamId(paramobjLeft.ToString()) : string.Empty;

                    //单位
                    string unitValueLeft = (string)this.dgvParamUnitSet[unitValueColLeftName, row].Value;
                    // A null cell value and an empty one are both stored as an empty string.
                    if (string.IsNullOrEmpty(unitValueLeft))
                    {
                        unitValueLeft = string.Empty;
                    }
                    // A row with no name writes an empty unit under the empty key.
                    customUnitSuit[paramNameLeft] = String.IsNullOrEmpty(paramNameLeft) ? string.Empty : unitValueLeft;

                    // This writes the same value again through the full path, so the stored entry
                    // matches the line above.
                    unitSuitInfo.AllUnitSuit[UnitSuitType.Custom][paramNameLeft] = customUnitSuit[paramNameLeft];
                    #endregion
                    // This matches the fill, where the right partner of row is at leftCount + row.
                    // With 7 parameters and 4 rows, rows 0 to 2 have a right half (4, 5 and 6 are
                    // below 7), and row 3 does not (7 is not).
                    if (rowcount + row < displayParam.Count)
                    {
                        #region 右边

                        //参数
                        object paramobjRight = this.dgvParamUnitSet[paramNameColRightName, row].Value;
                        // The right display name is mapped back to its parameter id, as on the
                        // left.
                        string paramNameRight = paramobjRight != null
                            ? DataDictionary.GetParamNameParamId(paramobjRight.ToString())
                            : string.Empty;

                        //单位
                        string unitValueRight = (string)this.dgvParamUnitSet[unitValueColRightName, row].Value;
                        if (string.IsNullOrEmpty(unitValueRight))
                        {
                            unitValueRight = string.Empty;
                        }

                        // As on the left, a blank name stores an empty unit under the empty key.
                        customUnitSuit[paramNameRight] = String.IsNullOrEmpty(paramNameRight)
                            ? string.Empty
                            : unitValueRight;

                        // Kept in step with the line above, as on the left.
                        unitSuitInfo.AllUnitSuit[UnitSuitType.Custom][paramNameRight] = customUnitSuit[paramNameRight];
                        #endregion
                    }
                }
            }
        }

        /// <summary>
        /// 重置界面数值为缺省设置
        /// </summary>
        private void BtnResetAllCustomValue_Click(object sender, EventArgs e)
        {
            // Any answer other than OK leaves the grid unchanged.
            if (DialogResult.OK != MRMessageBox.Show(this,
                ResManager.GetStrOrId("IDS_SET_SURE_RESET_TEMPLATE_VALUE"),
                ResManager.GetStrOrId("IDS_SET_TIP_CAPTION_HINT"), MessageBoxButtons.OKCancel))
            {
                return;
            }

            // This local shadows the field, so the working copy is left untouched. The template
            // defaults only appear in the grid, and they reach the custom suit when
            // CollectCustomChange next reads the grid, on leaving the panel or switching suit.
            UnitSuitInfo unitSuitInfo = ClientServiceOP.Instance.ServerConfigService.GetParamDefaultInUnitSuit();

            // Nothing to show, so the grid keeps its current values.
            if (unitSuitInfo == null)
            {
                TraceLogger.RecordInfo("ParamUnitPanel.BtnResetAllCustomValue_Click:fail, info is null.");
                return;
            }

            // The template combo is the source here, and its localized text is mapped back to the
            // enum.
            string unitType = this.cmbTemplateUnitChoice.Text;
            UnitSuitType selectUnit = (UnitSuitType)DataDictionary.GetUnitSuitType(unitType);

            // The grid is refilled from the suit chosen in the template combo, not from the
            // current suit.
            FillParamUnitValue(unitSuitInfo.AllUnitSuit[selectUnit].ToList(), paramUnitTotalMap);
            // The button is visible only for the custom suit, so cmbUnitChoice still reads custom.
            // FillParamUnitValue keeps CurUnitSuitType custom, and the unit columns stay editable.
            SetDgvCellStyle();
        }

        /// <summary>
        /// 当下拉框首次显示时绑定选择改变事件
        /// </summary>
        private void OnEditingCtrlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            // Text columns supply a non-combo editor, so nothing is attached for them.
            ComboBox comboxEdit = e.Control as ComboBox;
            // With EditOnEnter the grid shows an editor as soon as any cell is entered, including
            // name and format cells.
            if (comboxEdit == null)
            {
                return;
            }

            // Removing the handler before adding it keeps a single subscription even when the grid
            // shows the same editing control again for another cell.
            comboxEdit.SelectionChangeCommitted -= this.OnUnitCellValueChanged;
            // Only a committed choice in the drop-down triggers the update, not typing or moving
            // through the list.
            comboxEdit.SelectionChangeCommitted += this.OnUnitCellValueChanged;
        }

        /// <summary>
        /// This handler is attached to SelectionChangeCommitted of the grid's combo editor. That
        /// event fires before the cell value is committed, which is why EndEdit is called below and
        /// EditedFormattedValue is read.
        /// </summary>
        private void OnUnitCellValueChanged(object sender, EventArgs e)
        {
            // Without a current cell there is no row or column to update.
            if (this.dgvParamUnitSet.CurrentCell == null)
            {
                return;
            }

            // The current cell is the unit cell whose editor raised the event.
            int rowindex = this.dgvParamUnitSet.CurrentCell.RowIndex;
            int colindex = this.dgvParamUnitSet.CurrentCell.ColumnIndex;

            // HeaderCell.ColumnIndex gives each column's position. The handler indexes cells by
            // position, while the fill uses names.
            int paramNameColLeftIndex = this.paramNameCol1.HeaderCell.ColumnIndex;
            int paramNameColRightIndex = this.paramNameCol2.HeaderCell.ColumnIndex;
            int unitValueColLeftIndex = this.unitCol1.HeaderCell.ColumnIndex;
            int unitValueColRightIndex = this.unitCol2.HeaderCell.ColumnIndex;
            int dataFormatColLeftIndex = this.formatCol1.HeaderCell.ColumnIndex;
            int dataFormatColRightIndex = this.formatCol2.HeaderCell.ColumnIndex;

            //不处理参数列的非法变化
            if (colindex != unitValueColLeftIndex && colindex != unitValueColRightIndex)
            {
                return;
            }

            // This ends the current cell edit of the grid.
            this.dgvParamUnitSet.EndEdit();

            // After the filter above, any column that is not the left unit column is the right
            // one.
            bool leftNeedChange = colindex == unitValueColLeftIndex;
            string paramName = string.Empty;
            string unitValue = string.Empty;
            string dataFormat = string.Empty;

            if (leftNeedChange)
            {
                object paramobj = this.dgvParamUnitSet[paramNameColLeftIndex, rowindex].Value;
                paramName = paramobj != null ? DataDictionary.GetParamNameParamId(paramobj.ToString()) : string.Empty;
                // A blank name cell leaves paramName empty, so no format is set, and
                // UpdateGroupParam finds no group for the empty key.
                if (!String.IsNullOrEmpty(paramName))
                {
                    //查找单位index
                    object unitValueObj = this.dgvParamUnitSet[unitValueColLeftIndex, rowindex].EditedFormattedValue;
                    unitValue = unitValueObj != null ? unitValueObj.ToString() : string.Empty;
                    // The parameter is in the map, because its combo only has items when
                    // FillParamUnitValue found it there.
                    UnitConvertInfo unitInfo = paramUnitTotalMap[paramName].Find(u => u.Unit.Equals(unitValue));

                    // A unit that is not among the options gives an empty format.
                    dataFormat = unitInfo != null ? unitInfo.UnitFormat : string.Empty;

                    this.dgvParamUnitSet[dataFormatColLeftIndex, rowindex].Value = dataFormat;
                }
            }
            else
            {
                object paramobj = this.dgvParamUnitSet[paramNameColRightIndex, rowindex].Value;
                paramName = paramobj != null ? DataDictionary.GetParamNameParamId(paramobj.ToString()) : string.Empty;
                if (!String.IsNullOrEmpty(paramName))
                {
                    //查找单位index
                    object unitValueObj = this.dgvParamUnitSet[unitValueColRightIndex, rowindex].EditedFormattedValue;
                    unitValue = unitValueObj != null ? unitValueObj.ToString() : string.Empty;
                    UnitConvertInfo unitInfo = paramUnitTotalMap[paramName].Find(u => u.Unit.Equals(unitValue));

                    dataFormat = unitInfo != null ? unitInfo.UnitFormat : string.Empty;

                    // Only the grid changes here. The working copy picks up the value later, when
                    // CollectCustomChange reads the grid.
                    this.dgvParamUnitSet[dataFormatColRightIndex, rowindex].Value = dataFormat;
                }
            }

            //同步同组参数的单位
            UpdateGroupParam(paramName, unitValue, dataFormat);
        }

        /// <summary>
        /// 更新一组参数[单位]&[数据格式]
        /// </summary>
        private void UpdateGroupParam(string paramname, string unitvalue, string fmtvalue)
        {
            // The group array includes the edited parameter itself.
            string[] grparamsid = null;
            // Parameters outside any group change only their own cell.
            if (!paramUnitGroup.TryGetValue(paramname, out grparamsid))
            {
                return;
            }

            // Columns are indexed by position, as in OnUnitCellValueChanged.
            int paramNameColLeftIndex = this.paramNameCol1.HeaderCell.ColumnIndex;
            int paramNameColRightIndex = this.paramNameCol2.HeaderCell.ColumnIndex;
            int unitValueColLeftIndex = this.unitCol1.HeaderCell.ColumnIndex;
            int unitValueColRightIndex = this.unitCol2.HeaderCell.ColumnIndex;
            int dataFormatColLeftIndex = this.formatCol1.HeaderCell.ColumnIndex;
            int dataFormatColRightIndex = this.formatCol2.HeaderCell.ColumnIndex;

            //已经更新好的参数计数器
            int gotoset = 0;
            string paramId = String.Empty;

            int rowcount = this.dgvParamUnitSet.RowCount;
            for (int row = 0; row < rowcount && gotoset < grparamsid.Length; ++row)
            {
                // Skips name cells with no value, such as the name cells of the blank row an empty
                // list leaves.
                if (this.dgvParamUnitSet[paramNameColLeftIndex, row].Value == null)
                {
                    continue;
                }
                // The name cells hold display strings from GetParamName, so they are mapped back
                // to ids before comparing.
                paramId = DataDictionary.GetParamNameParamId((string)this.dgvParamUnitSet[paramNameColLeftIndex, row].Value);
                //避免重复设置参数本身
                if (paramId.Equals(paramname))
                {
                    ++gotoset;
                }
                else if (Array.IndexOf(grparamsid, paramId, 0) >= 0)
                {
                    // Only the grid cells change, and CollectCustomChange carries them into the
                    // custom suit later.
                    this.dgvParamUnitSet[unitValueColLeftIndex, row].Value = unitvalue;
                    this.dgvParamUnitSet[dataFormatColLeftIndex, row].Value = fmtvalue;
                    ++gotoset;
                }
            }

            //全部已经设置
            if (gotoset >= grparamsid.Length)
            {
                return;
            }

            // The right column is scanned only for members not already found on the left, and the
            // counter carries over from the left scan.
            for (int row = 0; row < rowcount && gotoset < grparamsid.Length; ++row)
            {
                // The right half of the last row is empty when the parameter count is odd.
                if (this.dgvParamUnitSet[paramNameColRightIndex, row].Value == null)
                {
                    continue;
                }

                paramId = DataDictionary.GetParamNameParamId(
                    (string)this.dgvParamUnitSet[paramNameColRightIndex, row].Value);
                //避免重复设置参数本身
                if (paramId == paramname)
                {
                    ++gotoset;
                }
                else if (Array.IndexOf(grparamsid, paramId, 0) >= 0)
                {
                    // The right half gets the same unit and format as the edited cell.
                    this.dgvParamUnitSet[unitValueColRightIndex, row].Value = unitvalue;
                    this.dgvParamUnitSet[dataFormatColRightIndex, row].Value = fmtvalue;
                    ++gotoset;
                }
            }
        }


        /// <summary>
        /// Each member of a group maps to the same shared array, so looking up any member yields
        /// the whole group, including itself. SortedList.Add throws on a duplicate key, so a
        /// parameter listed in two groups makes the static initializer fail.
        /// </summary>
        private static SortedList<string, string[]> InitUnitGroup()
        {
            // Keys are parameter ids, and values are the group arrays they belong to.
            SortedList<string, string[]> res = new SortedList<string, string[]>();

            // Count parameters, all set to one shared unit when any of them changes.
            string[] countUnits = {
                DictionaryServiceOP.ParamNameWords.Wbc,
                DictionaryServiceOP.ParamNameWords.NeuCount,
                DictionaryServiceOP.ParamNameWords.LymCount,
                DictionaryServiceOP.ParamNameWords.BasCount,
                DictionaryServiceOP.ParamNameWords.MonCount,
                DictionaryServiceOP.ParamNameWords.EosCount,
                DictionaryServiceOP.ParamNameWords.ImgCount 
            };

            // Percentage parameters that share a unit.
            string[] percentUnits = {

                DictionaryServiceOP.ParamNameWords.NeuPercent,
                DictionaryServiceOP.ParamNameWords.LymPercent,
                DictionaryServiceOP.ParamNameWords.BasPercent,
 	            DictionaryServiceOP.ParamNameWords.MonPercent,
                DictionaryServiceOP.ParamNameWords.EosPercent,
                DictionaryServiceOP.ParamNameWords.ImgPercent
            };

            // CRP parameters that share a unit.
            string[] crpUnits = {

                DictionaryServiceOP.ParamNameWords.Crp,DictionaryServiceOP.ParamNameWords.HSCrp,
                DictionaryServiceOP.ParamNameWords.ConCrp
            };

            // Each count id maps to the whole count array.
            foreach (string unit in countUnits)
            {
                res.Add(unit, countUnits);
            }

            foreach (string unit in percentUnits)
            {
                res.Add(unit, percentUnits);
            }

            foreach (string unit in crpUnits)
            {
                res.Add(unit, crpUnits);
            }
            // Built once by the static initializer and shared by every panel instance.
            return res;
        }
        #endregion

        #region 组件设计器生成的代码

        private IContainer components;
        private MRTableLayoutPanel mrTableLayoutPanel1;
        /// <summary>
        /// Its six columns are, in order, the name, unit and format of the left half, then the same
        /// three for the right half.
        /// </summary>
        private SetupDataGridView dgvParamUnitSet;
        private MRComboBox cmbUnitChoice;
        private MRLabel lblUnitChoice;
        private MRDataGridViewTextBoxColumn paramNameCol1;
        private MRDataGridViewComboBoxColumn unitCol1;
        private MRDataGridViewTextBoxColumn formatCol1;
        private MRDataGridViewTextBoxColumn paramNameCol2;
        private MRDataGridViewComboBoxColumn unitCol2;
        private MRDataGridViewTextBoxColumn formatCol2;
        private MRButton btnDefault;
        private MRLabel lblTemplateUnitChoice;
        private MRComboBox cmbTemplateUnitChoice;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Releases the designer components only on an explicit dispose, then lets the base
            // class clean up.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: a seven-column, five-row table. Row 1 holds the suit label and combo,
        /// the template label and combo, and the default button, and row 2 holds the grid across
        /// five columns. Three handlers are wired: the button's Click, the suit combo's
        /// SelectionChangeCommitted and the grid's EditingControlShowing. The template combo has no
        /// handler, so its choice only matters when the default button is pressed or when IsChanged
        /// and Save read its text. EditOnEnter opens the combo editor as soon as a unit cell is
        /// entered.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(ParamUnitPanel));
            this.mrTableLayoutPanel1 = new MRTableLayoutPanel();
            this.btnDefault = new MRButton();
            this.lblUnitChoice = new MRLabel();
            this.cmbUnitChoice = new MRComboBox();
            this.lblTemplateUnitChoice = new MRLabel();
            this.cmbTemplateUnitChoice = new MRComboBox();
            this.dgvParamUnitSet = new SetupDataGridView();
            this.paramNameCol1 = new MRDataGridViewTextBoxColumn();
            this.unitCol1 = new MRDataGridViewComboBoxColumn();
            this.formatCol1 = new MRDataGridViewTextBoxColumn();
            this.paramNameCol2 = new MRDataGridViewTextBoxColumn();
            this.unitCol2 = new MRDataGridViewComboBoxColumn();
            this.formatCol2 = new MRDataGridViewTextBoxColumn();
            this.mrTableLayoutPanel1.SuspendLayout();
            ((ISupportInitialize)this.dgvParamUnitSet).BeginInit();
            this.SuspendLayout();
            // 
            // mrTableLayoutPanel1
            // 
            this.mrTableLayoutPanel1.ColumnCount = 7;
            this.mrTableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(System.Windows.Forms.SizeType.Absolute, 8F));
            this.mrTableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(System.Windows.Forms.SizeType.Absolute, 134F));
            this.mrTableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(System.Windows.Forms.SizeType.Absolute, 166F));
            this.mrTableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.mrTableLayoutPanel1.ColumnStyles.Add(new ColumnStyle());
            this.mrTableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(System.Windows.Forms.SizeType.Absolute, 150F));
            this.mrTableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(System.Windows.Forms.SizeType.Absolute, 8F));
            this.mrTableLayoutPanel1.Controls.Add(this.btnDefault, 5, 1);
            this.mrTableLayoutPanel1.Controls.Add(this.dgvParamUnitSet, 1, 2);
            this.mrTableLayoutPanel1.Controls.Add(this.lblUnitChoice, 1, 1);
            this.mrTableLayoutPanel1.Controls.Add(this.cmbUnitChoice, 2, 1);
            this.mrTableLayoutPanel1.Controls.Add(this.lblTemplateUnitChoice, 3, 1);
            this.mrTableLayoutPanel1.Controls.Add(this.cmbTemplateUnitChoice, 4, 1);
            this.mrTableLayoutPanel1.Dock = DockStyle.Fill;
            this.mrTableLayoutPanel1.Location = new Point(0, 0);
            this.mrTableLayoutPanel1.Name = "mrTableLayoutPanel1";
            this.mrTableLayoutPanel1.RowCount = 5;
            this.mrTableLayoutPanel1.RowStyles.Add(new RowStyle(System.Windows.Forms.SizeType.Absolute, 8F));
            this.mrTableLayoutPanel1.RowStyles.Add(new RowStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            this.mrTableLayoutPanel1.RowStyles.Add(new RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.mrTableLayoutPanel1.RowStyles.Add(new RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.mrTableLayoutPanel1.RowStyles.Add(new RowStyle(System.Windows.Forms.SizeType.Absolute, 8F));
            this.mrTableLayoutPanel1.Size = new Size(687, 533);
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
            this.btnDefault.Location = new Point(532, 11);
            this.btnDefault.Name = "btnDefault";
            this.btnDefault.Size = new Size(144, 34);
            this.btnDefault.TabIndex = 12;
            this.btnDefault.Text = "#取默认值";
            this.btnDefault.UseVisualStyleBackColor = false;
            this.btnDefault.Click += new EventHandler(this.BtnResetAllCustomValue_Click);
            // 
            // lblUnitChoice
            // 
            this.lblUnitChoice.Anchor = AnchorStyles.Right;
            this.lblUnitChoice.AutoSize = true;
            this.lblUnitChoice.Identifier = null;
            this.lblUnitChoice.Image = null;
            this.lblUnitChoice.Location = new Point(80, 22);
            this.lblUnitChoice.Name = "lblUnitChoice";
            this.lblUnitChoice.PageRepeatPrint = false;
            this.lblUnitChoice.PrintId = null;
            this.lblUnitChoice.Size = new Size(59, 12);
            this.lblUnitChoice.TabIndex = 8;
            this.lblUnitChoice.Text = "#复查标记";
            this.lblUnitChoice.TextAlign = ContentAlignment.MiddleCenter;
            this.lblUnitChoice.UseMnemonic = false;
            // 
            // cmbUnitChoice
            // 
            this.cmbUnitChoice.AdvancedProperty.AutoSizeDropDownWith = true;
            this.cmbUnitChoice.AdvancedProperty.DeselectInUnfocusedState = true;
            this.cmbUnitChoice.AdvancedProperty.DeselectOnFontChanged = true;
            this.cmbUnitChoice.AdvancedProperty.ForbidKeyboardChgeSelect = false;
            this.cmbUnitChoice.AdvancedProperty.NormalBackColor = SystemColors.Window;
            this.cmbUnitChoice.AdvancedProperty.ReadOnlyBackColor = SystemColors.Control;
            this.cmbUnitChoice.AdvancedProperty.Trim = TrimMode.Both;
            this.cmbUnitChoice.Anchor = AnchorStyles.Left;
            this.cmbUnitChoice.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbUnitChoice.FormattingEnabled = true;
            this.cmbUnitChoice.Location = new Point(145, 18);
            this.cmbUnitChoice.Name = "cmbUnitChoice";
            this.cmbUnitChoice.ReadOnly = false;
            this.cmbUnitChoice.Size = new Size(160, 20);
            this.cmbUnitChoice.TabIndex = 5;
            this.cmbUnitChoice.SelectionChangeCommitted += new EventHandler(this.OnParamUnitSelectChanged);
            // 
            // lblTemplateUnitChoice
            // 
            this.lblTemplateUnitChoice.Anchor = AnchorStyles.Right;
            this.lblTemplateUnitChoice.AutoSize = true;
            this.lblTemplateUnitChoice.Identifier = null;
            this.lblTemplateUnitChoice.Image = null;
            this.lblTemplateUnitChoice.Location = new Point(313, 16);
            this.lblTemplateUnitChoice.Name = "lblTemplateUnitChoice";
            this.lblTemplateUnitChoice.PageRepeatPrint = false;
            this.lblTemplateUnitChoice.PrintId = null;
            this.lblTemplateUnitChoice.Size = new Size(47, 24);
            this.lblTemplateUnitChoice.TabIndex = 8;
            this.lblTemplateUnitChoice.Text = "#复查标记";
            this.lblTemplateUnitChoice.TextAlign = ContentAlignment.MiddleCenter;
            this.lblTemplateUnitChoice.UseMnemonic = false;
            // 
            // cmbTemplateUnitChoice
            // 
            this.cmbTemplateUnitChoice.AdvancedProperty.AutoSizeDropDownWith = true;
            this.cmbTemplateUnitChoice.AdvancedProperty.DeselectInUnfocusedState = true;
            this.cmbTemplateUnitChoice.AdvancedProperty.DeselectOnFontChanged = true;
            this.cmbTemplateUnitChoice.AdvancedProperty.ForbidKeyboardChgeSelect = false;
            this.cmbTemplateUnitChoice.AdvancedProperty.NormalBackColor = SystemColors.Window;
            this.cmbTemplateUnitChoice.AdvancedProperty.ReadOnlyBackColor = SystemColors.Control;
            this.cmbTemplateUnitChoice.AdvancedProperty.Trim = TrimMode.Both;
            this.cmbTemplateUnitChoice.Anchor = AnchorStyles.Right;
            this.cmbTemplateUnitChoice.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbTemplateUnitChoice.FormattingEnabled = true;
            this.cmbTemplateUnitChoice.Location = new Point(366, 18);
            this.cmbTemplateUnitChoice.Name = "cmbTemplateUnitChoice";
            this.cmbTemplateUnitChoice.ReadOnly = false;
            this.cmbTemplateUnitChoice.Size = new Size(160, 20);
            this.cmbTemplateUnitChoice.TabIndex = 5;
            // 
            // dgvParamUnitSet
            // 
            this.dgvParamUnitSet.AllowUserToAddRows = false;
            this.dgvParamUnitSet.AllowUserToDeleteRows = false;
            this.dgvParamUnitSet.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            this.dgvParamUnitSet.Columns.AddRange(new DataGridViewColumn[] {
                this.paramNameCol1,
                this.unitCol1,
                this.formatCol1,
                this.paramNameCol2,
                this.unitCol2,
                this.formatCol2});
            this.mrTableLayoutPanel1.SetColumnSpan(this.dgvParamUnitSet, 5);
            this.dgvParamUnitSet.CrossHeadText = null;
            this.dgvParamUnitSet.Dock = DockStyle.Fill;
            this.dgvParamUnitSet.EditMode = DataGridViewEditMode.EditOnEnter;
            this.dgvParamUnitSet.Identifier = null;
            this.dgvParamUnitSet.Location = new Point(11, 51);
            this.dgvParamUnitSet.MultiSelect = false;
            this.dgvParamUnitSet.Name = "dgvParamUnitSet";
            this.dgvParamUnitSet.PageRepeatPrint = false;
            this.dgvParamUnitSet.PrintId = null;
            this.dgvParamUnitSet.RowHeadersVisible = false;
            this.dgvParamUnitSet.SelectionMode = DataGridViewSelectionMode.CellSelect;
            this.dgvParamUnitSet.Size = new Size(665, 451);
            this.dgvParamUnitSet.TabIndex = 2;
            this.dgvParamUnitSet.VirtualModeSortedColumn = null;
            this.dgvParamUnitSet.VirtualModeSortOrder = SortOrder.None;
            this.dgvParamUnitSet.EditingControlShowing += new DataGridViewEditingControlShowingEventHandler(this.OnEditingCtrlShowing);
            // 
            // paramNameCol1
            // 
            this.paramNameCol1.HeaderText = "#参数名称1";
            this.paramNameCol1.Name = "paramNameCol1";
            this.paramNameCol1.SortMode = DataGridViewColumnSortMode.NotSortable;
            // 
            // unitCol1
            // 
            this.unitCol1.DisplayStyle = DataGridViewComboBoxDisplayStyle.Nothing;
            this.unitCol1.DrawMode = DrawMode.Normal;
            this.unitCol1.HeaderText = "#单位1";
            this.unitCol1.Name = "unitCol1";
            this.unitCol1.Resizable = DataGridViewTriState.True;
            // 
            // formatCol1
            // 
            this.formatCol1.AdvancedProperty.InputType = InputControl.NotRangeLimitDigitalOnly;
            this.formatCol1.AdvancedProperty.Minvalue = 0D;
            this.formatCol1.HeaderText = "#数据格式1";
            this.formatCol1.Name = "formatCol1";
            this.formatCol1.SortMode = DataGridViewColumnSortMode.NotSortable;
            // 
            // paramNameCol2
            // 
            this.paramNameCol2.HeaderText = "#参数名称2";
            this.paramNameCol2.Name = "paramNameCol2";
            this.paramNameCol2.SortMode = DataGridViewColumnSortMode.NotSortable;
            // 
            // unitCol2
            // 
            this.unitCol2.DisplayStyle = DataGridViewComboBoxDisplayStyle.Nothing;
            this.unitCol2.DrawMode = DrawMode.Normal;
            this.unitCol2.HeaderText = "#单位2";
            this.unitCol2.Name = "unitCol2";
            // 
            // formatCol2
            // 
            this.formatCol2.HeaderText = "#数据格式2";
            this.formatCol2.Name = "formatCol2";
            this.formatCol2.SortMode = DataGridViewColumnSortMode.NotSortable;
            // 
            // ParamUnitPanel
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            this.Controls.Add(this.mrTableLayoutPanel1);
            this.Name = "ParamUnitPanel";
            this.Size = new Size(687, 533);
            this.mrTableLayoutPanel1.ResumeLayout(false);
            this.mrTableLayoutPanel1.PerformLayout();
            ((ISupportInitialize)this.dgvParamUnitSet).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
