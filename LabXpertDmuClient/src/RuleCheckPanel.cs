/*
 * Shows a grid of rule rows beside a RuleControl editor for the selected row. Each row keeps its
 * RuleCtrModel in the ruleitem cell and the text columns derived from it. SetData and OnLoad
 * rebuild the grid from srcData through InitUiData, and selecting a row loads its rule into the
 * editor through SetRuleControlData. While the user edits, a RuleCtrlSynModel event updates the
 * row's text cells. TryCommitRule validates the editor and writes its rule back into the row
 * before leaving, adding or validating. GetData and IsDataChanged read the row models, and the
 * grid and editor event handlers are detached while the grid is rebuilt.
 */
using System;
using System.Windows.Forms;
using Quavito.Hematology.Utility;
using Quavito.Hematology.ClientCommonTypes;
using Quavito.Hematology.PublicControls;
using Quavito.Hematology.CustomControls;
using System.Linq;
using System.Collections.Generic;

using Quavito.Hematology.Applications;
using Quavito.Hematology.CommonTypes;
namespace LabXpertDmuClient
{
    using Quavito.Hematology.LabXpertServices;
    /// <summary>
    /// 设置界面中规则管理界面
    /// </summary>
    public partial class RuleCheckPanel : SetupBase
    {
        /// <summary>
        /// SAA 参数标识（用于规则自动引用 SAA 参数）。
        /// </summary>
        private const string saaParameterIds = "IDS_PARAMETER_SAA";

        /// <summary>
        /// SAA 参数默认阈值表达式。
        /// </summary>
        private const string saaParameterExpression = ">350";

        #region 列名
        /// <summary>
        /// Keys for DgvRule's columns and cells. The ruleitem column stores each row's RuleCtrModel
        /// object, and the other columns hold display values derived from it; the rate columns are
        /// filled only when the grid is rebuilt.
        /// </summary>
        protected readonly string ColRuleitem = "ruleitem";
        protected readonly string ColRuleenable = "IDS_SET_ENABLE";
        protected readonly string ColRulename = "IDS_SET_RULE_NAME";
        protected readonly string ColRuleparam = "IDS_SET_IGNORE_PARAM_RANGE";
        protected readonly string ColRulealart = "IDS_SET_IGNORE_ALART";
        protected readonly string ColRulemsg = "IDS_SET_RULE_MSG";
        protected readonly string ColRecheckInstruction = "IDS_REEXAM_MODE";
        protected readonly string ColUsedRate = "IDS_SET_RULE_USAGE_RATIO";
        protected readonly string ColPassRate = "IDS_SET_RULE_PASS_RATIO";
        #endregion

        /// <summary>
        /// 当前操作行是否引起编辑区域发生变化
        /// </summary>
        private bool setProcessing = false;
        /// <summary>
        /// 当前规则行的规则对象
        /// </summary>
        private RuleCtrModel currentRule = null;
        /// <summary>
        /// 当前是否具有编辑权限
        /// </summary>
        private bool editRight = false;
        /// <summary>
        /// 初始化装载的数据
        /// </summary>
        private List<RuleCtrModel> srcData = new List<RuleCtrModel>();
        /// <summary>
        /// 记录规则控件上一次选中的复检指令，用于处理 SAA 规则与普通规则之间的切换。
        /// </summary>
        private string lastSelectedReexamInstruction = string.Empty;

        #region 构造函数
        public RuleCheckPanel()
        {
            InitializeComponent();
        }
        #endregion

        #region 属性
        /// <summary>
        /// Every method dereferences the grid and the editor, so both must be non-null before
        /// OnLoad or SetData runs.
        /// </summary>
        protected MRDataGridView DgvRule { get; set; }
        protected RuleControl RuleControl { get; set; }
        #endregion
        private bool RuleControlReadOnly {
            get {
                // The editor is locked unless editing is allowed and a row is selected, so with
                // edit rights but an empty grid it stays read-only.
                return !this.editRight || this.DgvRule.SelectedRows.Count <= 0;
            }
        }

        public override void SetReadonly(bool isReadonly)
        {
            // The inverse is stored because RuleControlReadOnly later combines it with the
            // selection, while the Enable column follows the flag directly.
            editRight = !isReadonly;
            this.RuleControl.SetReadOnly(isReadonly);
            this.DgvRule.Columns[ColRuleenable].ReadOnly = isReadonly;
        }

        public void SetSupportItems(Dictionary<RuleParamGroup, string[]> parameters, Dictionary<RuleAlertGroup, AbnormalAlert[]> alerts, string[] recheckInstructions)
        {
            // Passed straight to the editor; these lists are what it offers for parameters, alerts
            // and recheck instructions.
            RuleControl.SetSupportItems(parameters, alerts, recheckInstructions);
        }

        #region ISetupPanel 成员
        /// <summary>
        /// 设置要处理的数据
        /// </summary>
        /// <param name="data">数据类型为 RuleCtrModel[]</param>
        public override void SetData(object data)
        {
            // Shortcuts are refreshed before the rows are rebuilt.
            FillShortcuts();
            RuleCtrModel[] models = data as RuleCtrModel[];
            // A fresh list replaces the old one, so null or non-array data leaves srcData and the
            // grid empty.
            srcData = new List<RuleCtrModel>();
            if (models != null)
            {
                srcData.AddRange(models);
            }
            // The handlers are detached while InitUiData clears and refills the grid, so the row
            // adds and selection changes don't reach them mid-rebuild. InitUiData loads the editor
            // itself. Removing before adding keeps exactly one subscription however often SetData
            // runs.
            DgvRule.SelectionChanged -= new EventHandler(OnSelectionChanged);
            DgvRule.CellValueChanged -= new DataGridViewCellEventHandler(OnCellValueChanged);
            this.RuleControl.Validating -= OnRuleControlValidating;
            InitUiData();
            DgvRule.SelectionChanged += new EventHandler(OnSelectionChanged);
            DgvRule.CellValueChanged += new DataGridViewCellEventHandler(OnCellValueChanged);
            this.RuleControl.Validating += OnRuleControlValidating;
        }

        private void SetRuleControlData(RuleCtrModel model)
        {
            if (null == model)
            {
                // A null model is rejected here, before a sync model or the editor is touched.
                throw new ArgumentNullException("model");
            }
            RuleCtrlSynModel synModel = null;
            try {
                // Each load gets a new sync model, and its ModelDataChanged event feeds
                // OnModelDataChanged, which mirrors editor changes into the selected row.
                synModel = new RuleCtrlSynModel(model);
                synModel.ModelDataChanged -= OnModelDataChanged;
                synModel.ModelDataChanged += OnModelDataChanged;
                // The combo handler is detached while SetRuleData fills the editor, so loading a
                // rule doesn't run the SAA switching logic.
                this.RuleControl.CmbRecheckInstructionsSelectedItemChanged -= OnCmbRecheckInstructionSelectedValueChanged;
                this.RuleControl.SetRuleData(model, synModel);
                // Remembers the loaded instruction so the next combo change can tell whether it is
                // leaving an SAA instruction.
                lastSelectedReexamInstruction = this.RuleControl.RecheckInstruction;
            }
            finally
            {
                // The handler is reattached even if loading throws, and removing it first prevents
                // a second subscription.
                this.RuleControl.CmbRecheckInstructionsSelectedItemChanged -= OnCmbRecheckInstructionSelectedValueChanged;
                this.RuleControl.CmbRecheckInstructionsSelectedItemChanged += OnCmbRecheckInstructionSelectedValueChanged;
            }
        }

        /// <summary>
        /// 取得处理完之后的数据
        /// </summary>
        /// <returns>返回RuleCtrModel[]，用于界面返回设置处理结果</returns>
        public override object GetData()
        {
            if (null != DgvRule.CurrentCell)
            {
                // EndEdit commits a pending cell edit, such as a toggled Enable checkbox, so the
                // values read below include it.
                DgvRule.EndEdit();
            }
            List<RuleCtrModel> models = new List<RuleCtrModel>();
            for (int i = 0; i < this.DgvRule.RowCount; i++)
            {
                // Rows whose ruleitem cell doesn't hold a RuleCtrModel are left out of the result.
                RuleCtrModel model = DgvRule.Rows[i].Cells[ColRuleitem].Value as RuleCtrModel;
                if(null!=model)
                    models.Add(model);
            }
            return models.ToArray();
        }

        /// <summary>
        /// 尝试离开设置界面，离开之前通常要对界面处理作合法性判断，以免设置中途出错导致意外
        /// </summary>
        /// <returns></returns>
        public override bool CanLeave()
        {
            // The commit focuses the editor on failure. Returning false keeps the user on the
            // panel when the input is invalid or the current rule and the selection disagree.
            if (!TryCommitRule(true))
            {
                return false;
            }
            return true;
        }

        public override bool IsDataChanged()
        {
            if (null != DgvRule.CurrentCell)
            {
                DgvRule.EndEdit();
            }
            //若原始数据与新的数据之间的个数都不一致  则表明修改了数据。否则再做详细判断。
            int newnumber = DgvRule.Rows.Count;
            // A row count different from srcData counts as a change without comparing content.
            if (newnumber != srcData.Count)
            {
                return true;
            }
            else
            {
                for (int i = 0; i < newnumber; i++)
                {
                    // A row without a model counts as a change.
                    RuleCtrModel desitem = DgvRule.Rows[i].Cells[ColRuleitem].Value as RuleCtrModel;
                    if (null == desitem)
                    {
                        return true;
                    }
                    // Rows are matched to srcData by Name, and the first match wins. Renaming rule
                    // "A" to "B" finds no source item and reports a change.
                    RuleCtrModel srcitem = srcData.FirstOrDefault(item=>item.Name == desitem.Name);
                    if (null == srcitem)
                    {
                        return true;
                    }
                    else
                    {
                        // Same-named rules are compared by content through RuleInputHelper.
                        if (!RuleInputHelper.IsRuleContentEqual(srcitem, desitem))
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }
        #endregion

        protected override void OnEnter()
        {
            base.OnEnter();
            // Re-evaluates the editor's read-only state each time the panel is entered.
            this.RefreshEditState();
        }

        #region 事件处理
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Builds the grid from srcData, which is empty if SetData hasn't run yet. The handlers
            // are then attached with remove-first, so they stay single even after SetData.
            InitUiData();

            DgvRule.SelectionChanged -= new EventHandler(OnSelectionChanged);
            DgvRule.CellValueChanged -= new DataGridViewCellEventHandler(OnCellValueChanged);
            this.RuleControl.Validating -= OnRuleControlValidating;
            DgvRule.SelectionChanged += new EventHandler(OnSelectionChanged);
            DgvRule.CellValueChanged += new DataGridViewCellEventHandler(OnCellValueChanged);
            this.RuleControl.Validating += OnRuleControlValidating;
        }

        /// <summary>
        /// 处理添加按钮的功能
        /// </summary>
        protected void OnAddClick(object sender, EventArgs e)
        {
            // The rule being edited must commit first; if its input is invalid, no row is added
            // and the editor gets focus.
            if (!TryCommitRule(true))
            {
                return;
            }
            DataGridViewRow nrow = null;
            try {
                // While setProcessing is set, OnSelectionChanged ignores selection changes raised
                // during Rows.Add. This keeps the editor from reloading from a row whose ruleitem
                // cell is still empty.
                this.setProcessing = true;
                this.currentRule = ServiceClientsExtension.CreateEmptyRuleCtrModel();
                // A new rule gets the default recheck instruction only when the editor uses
                // recheck instructions; otherwise it gets an empty string.
                this.currentRule.RecheckInstruction = this.RuleControl.UseRecheckInstruction ? DictionaryServiceOP.DefaultRecheckInstructions : string.Empty;
                this.currentRule.Include.Visit = Quavito.Hematology.CommonTypes.VisitType.All;
                this.currentRule.Enable = true;
                DgvRule.Rows.Add(1);
                nrow = DgvRule.Rows[DgvRule.Rows.Count - 1];
                nrow.Cells[ColRuleitem].Value = this.currentRule;
                nrow.Cells[ColRuleenable].Value = true;
            }
            finally {
                this.setProcessing = false;
            }
            // Runs after the flag is cleared. Setting CurrentCell to the new row's Enable cell can
            // raise SelectionChanged, which then reloads the editor normally before the name field
            // gets focus.
            this.RefreshEditAreaByCurRow();
            this.DgvRule.CurrentCell = nrow.Cells[ColRuleenable];
            this.RuleControl.SetRuleNameControlFocus();
        }
        /// <summary>
        /// 处理删除功能按钮
        /// </summary>
        protected void OnDelClick(object sender, EventArgs e)
        {
            // Only the first selected row is removed, and only after the user answers Yes.
            DataGridViewRow row = GetSelectedRow();

            if (null == row)
            {
                return;
            }
            DialogResult dresult = MRMessageBox.Show(ResManager.GetStrOrId("IDS_ENSURE_DELETE"), ResManager.GetStrOrId("IDS_DELETE"), MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            if (DialogResult.Yes != dresult)
            {
                return;
            }
            this.DgvRule.Rows.Remove(row);
        }
        /// <summary>
        /// 设置规则控件的快捷项
        /// </summary>
        private void FillShortcuts()
        {
            RuleControl.SetShortcuts();
        }

        private void OnCellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            // 处理是否需要校验  为一个操作回调，用传过来的参数e中的RowIndex,和ColumnIndex判断是否为要处理的单元格.
            if (DgvRule.Columns[ColRuleenable].Index == e.ColumnIndex)
            {
                //修改选中的记录
                DataGridViewRow row = GetSelectedRow();
                if (null != row)
                {
                    // Only the Enable column is handled, and the new value goes to the selected
                    // row's model rather than to row e.RowIndex. The cell value is unboxed as bool
                    // and also mirrored to the editor's Used state.
                    RuleCtrModel dest = row.Cells[ColRuleitem].Value as RuleCtrModel;
                    if (null != dest)
                    {
                        dest.Enable = (bool)row.Cells[ColRuleenable].Value;
                        RuleControl.Used = dest.Enable;
                    }
                }
            }
        }
        #endregion

        private void OnRuleControlValidating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // A null event argument is ignored.
            if (null == e)
            {
                return;
            }
            // The commit runs without refocusing. On failure the event is cancelled so focus stays
            // in the editor.
            if (!TryCommitRule(false))
            {
                e.Cancel = true;
                return;
            }
            // After a commit, currentRule is the rule returned by GetRuleData, so the editor is
            // reloaded from it and the read-only state is re-evaluated.
            this.RefreshEditInfo();
            this.RefreshEditState();
        }

        private bool TryCommitRule(bool refocus)
        {
            DataGridViewRow row = GetSelectedRow();
            // With no current rule and no selection there is nothing to commit, so it succeeds. If
            // only one of them is present, the commit fails.
            if (null == this.currentRule && null == row)
            {
                return true;
            }
            else if (null == this.currentRule || null == row)
            {
                return false;
            }
            if (!InputValid())
            {
                if (refocus)
                {
                    this.RuleControl.Focus();
                }
                return false;
            }
            // The editor's rule replaces the row's model, and every text cell except the two rate
            // columns is rewritten from it.
            this.currentRule = RuleControl.GetRuleData();
            row.Cells[ColRuleitem].Value = this.currentRule;
            row.Cells[ColRuleenable].Value = this.currentRule.Enable;
            row.Cells[ColRulename].Value = this.currentRule.Name;
            row.Cells[ColRuleparam].Value = RuleCtrDataTanslater.IgnoreParamToViewString(this.currentRule.IgnoreParamRange);
            row.Cells[ColRulealart].Value = RuleCtrDataTanslater.AlartToViewString(this.currentRule.IgnoreFlag);
            row.Cells[ColRulemsg].Value = this.currentRule.Msg;
            row.Cells[ColRecheckInstruction].Value = RuleInputHelper.ToRecheckInstructionText(this.currentRule.RecheckInstruction);
            return true;
        }

        private bool InputValid()
        {
            // The editor's own checks run first. The name uniqueness check runs only if they pass,
            // and only a name conflict shows the name error tip.
            bool ret = RuleControl.InputValid();
            if (ret)
            {
                ret = !IsNameConflict(RuleControl.RuleName);
                if (!ret)
                {
                    this.RuleControl.TipsNameError();
                }
            }
            return ret;
        }

        private bool IsNameConflict(string rulename)
        {
            // The selected row is skipped because it holds the rule being edited. With rows "A"
            // and "B" and row B selected, the name "A" conflicts.
            DataGridViewRow row = GetSelectedRow();
            foreach (DataGridViewRow item in DgvRule.Rows)
            {
                if (row == item)
                {
                    continue;
                }
                string name = item.Cells[ColRulename].Value as string;
                // Names are compared with an exact, case-sensitive string match against the other
                // rows' name cells.
                if (name == rulename)
                {
                    return true;
                }
            }
            return false;
        }

        private void OnSelectionChanged(object sender, EventArgs e)
        {
            // Skips selection changes made while OnAddClick fills a new row.
            if (this.setProcessing)
            {
                return;
            }
            RefreshEditAreaByCurRow();
        }

        private void InitUiData()
        {
            DataGridViewRow curRow = GetSelectedRow();
            // The selected index is remembered before the clear, and 0 is used when nothing was
            // selected.
            int curSelIndex = (null != curRow) ? curRow.Index : 0;

            //DataGridView控件数据初始化
            DgvRule.Rows.Clear();
            int i = 0;
            foreach (RuleCtrModel item in srcData)
            {
                DgvRule.Rows.Add(1);
                // Rows hold the result of RuleInputHelper.CopyRuleCtrModel rather than the srcData
                // item itself, and IsDataChanged compares these row models with srcData.
                RuleCtrModel curItem = RuleInputHelper.CopyRuleCtrModel(item);
                DgvRule.Rows[i].Cells[ColRuleitem].Value = curItem;
                DgvRule.Rows[i].Cells[ColRuleenable].Value = curItem.Enable;
                DgvRule.Rows[i].Cells[ColRulename].Value = curItem.Name;
                DgvRule.Rows[i].Cells[ColRuleparam].Value = RuleCtrDataTanslater.IgnoreParamToViewString(curItem.IgnoreParamRange);
                DgvRule.Rows[i].Cells[ColRulealart].Value = RuleCtrDataTanslater.AlartToViewString(curItem.IgnoreFlag);
                DgvRule.Rows[i].Cells[ColRulemsg].Value = curItem.Msg;
                DgvRule.Rows[i].Cells[ColRecheckInstruction].Value = RuleInputHelper.ToRecheckInstructionText(curItem.RecheckInstruction);
                DgvRule.Rows[i].Cells[ColUsedRate].Value = RuleInputHelper.FormatRate(curItem.UsedRate);
                DgvRule.Rows[i].Cells[ColPassRate].Value = RuleInputHelper.FormatRate(curItem.PassRate);
                i++;
            }
            if (DgvRule.RowCount > 0)
            {
                // The previous index is restored if it still exists. Otherwise row 0 is used: an
                // old index of 5 with 3 new rows selects row 0. In both cases the current cell is
                // column index 1.
                if (curSelIndex < DgvRule.RowCount)
                {
                    DgvRule.Rows[curSelIndex].Selected = true;
                    DgvRule.CurrentCell = DgvRule.Rows[curSelIndex].Cells[1];
                }else
                {
                    DgvRule.Rows[0].Selected = true;
                    DgvRule.CurrentCell = DgvRule.Rows[0].Cells[1];
                }
            }
            // The editor is loaded explicitly because the selection handlers are detached during
            // SetData's rebuild.
            RefreshEditAreaByCurRow();
        }

        private void RefreshEditAreaByCurRow()
        {
            // currentRule is cleared first, so it stays null when nothing is selected or the row
            // has no model.
            currentRule = null;
            DataGridViewRow row = GetSelectedRow();
            if (null != row)
            {
                RuleCtrModel dest = row.Cells[ColRuleitem].Value as RuleCtrModel;
                if (null != dest)
                {
                    currentRule = dest;
                }
            }
            RefreshEditInfo();
            RefreshEditState();
        }

        private DataGridViewRow GetSelectedRow()
        {
            DataGridViewRow row = null;
            if (DgvRule.SelectedRows.Count > 0)
            {
                // Only the first selected row counts; null means no selection.
                row = DgvRule.SelectedRows[0];
            }
            return row;
        }

        private void RefreshEditInfo()
        {
            // With no rule or no selection the editor is emptied instead of loaded.
            if (currentRule == null || DgvRule.SelectedRows.Count <= 0)
            {
                RuleControl.ClearData();
                return;
            }
            SetRuleControlData(currentRule);
        }
        
        #region save change in view
        private void OnModelDataChanged(object sender, EventArgs e)
        {
            // Mirrors the sync model's fields into the selected row's display cells during
            // editing. The ruleitem cell is left alone, because the row's model is replaced only
            // in TryCommitRule.
            RuleCtrlSynModel synModel = sender as RuleCtrlSynModel;
            if (null == synModel)
            {
                return;
            }
            DataGridViewRow row = GetSelectedRow();
            if (null == row)
            {
                return;
            }
            //通过事件通知用户对数据的修改保存
            row.Cells[ColRulename].Value = synModel.Name;
            row.Cells[ColRuleparam].Value = synModel.IgnoreParamRange;
            row.Cells[ColRulealart].Value = synModel.IgnoreFlag;
            row.Cells[ColRulemsg].Value = synModel.Msg;
            row.Cells[ColRuleenable].Value = synModel.Enable;
            row.Cells[ColRecheckInstruction].Value = RuleInputHelper.ToRecheckInstructionText(synModel.RecheckInstruction);
        }

        #endregion

        #region 界面状态管理
        private void RefreshEditState()
        {
            RuleControl.SetReadOnly(this.RuleControlReadOnly);
        }

        #endregion

        private void OnCmbRecheckInstructionSelectedValueChanged(object sender, EventArgs e)
        {
            try {
                // The handler detaches itself because SetRuleControlData below changes the editor.
                // SetRuleControlData also reattaches it in its own finally, so the final
                // remove-then-add keeps a single subscription.
                this.RuleControl.CmbRecheckInstructionsSelectedItemChanged -= OnCmbRecheckInstructionSelectedValueChanged;
                // Leaving an SAA instruction resets the editor to a blank, enabled, all-visit
                // rule, so SAA defaults don't carry into an ordinary rule.
                if (UIHelper.IsSAARecheckInstruction(this.lastSelectedReexamInstruction)) {
                    RuleCtrModel saaRuleCtrModel = ServiceClientsExtension.CreateEmptyRuleCtrModel();
                    saaRuleCtrModel.Enable = true;
                    saaRuleCtrModel.Include.Visit = Quavito.Hematology.CommonTypes.VisitType.All;
                    this.SetRuleControlData(saaRuleCtrModel);
                }
                // The instruction is read from the editor after any reset and remembered for the
                // next change.
                string recheckInstruction = this.RuleControl.RecheckInstruction;
                this.lastSelectedReexamInstruction = recheckInstruction;
                // Choosing an SAA instruction loads the default SAA rule. Switching from an
                // ordinary rule to SAA skips the reset above and loads the rule built by
                // CreateDefaultSaaReexamRuleCtrModel.
                if (UIHelper.IsSAARecheckInstruction(recheckInstruction)) {
                    RuleCtrModel ruleCtrModel = this.CreateDefaultSaaReexamRuleCtrModel();
                    this.SetRuleControlData(ruleCtrModel);
                }
                this.RefreshEditState();
            }
            finally {
                this.RuleControl.CmbRecheckInstructionsSelectedItemChanged -= OnCmbRecheckInstructionSelectedValueChanged;
                this.RuleControl.CmbRecheckInstructionsSelectedItemChanged += OnCmbRecheckInstructionSelectedValueChanged;
            }
        }

        /// <summary>
        /// 生成 SAA 复检规则的默认实体。
        /// </summary>
        private RuleCtrModel CreateDefaultSaaReexamRuleCtrModel()
        {
            RuleCtrModel ruleCtrModel = ServiceClientsExtension.CreateEmptyRuleCtrModel();
            // The instruction comes from the dictionary service, and the name and message start
            // empty.
            ruleCtrModel.RecheckInstruction = ClientServiceOP.Instance.DictionaryService.SaaDiluentRecheckInstruction;
            ruleCtrModel.Msg = string.Empty;
            ruleCtrModel.Name = string.Empty;
            ruleCtrModel.Enable = true;
            ruleCtrModel.Include.Visit = Quavito.Hematology.CommonTypes.VisitType.All;
            // Built from the two constants, the expression is "[IDS_PARAMETER_SAA]>350", the SAA
            // parameter id in brackets followed by the default threshold.
            ruleCtrModel.InnerParameterExpression = "[" + saaParameterIds + "]" + saaParameterExpression;
            return ruleCtrModel;
        }
    }
}
