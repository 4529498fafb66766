/*
 * Edits consistency groups. The panel loads group models from the consistency management service,
 * turns them into display data for the group list control, and fills three grids for whichever
 * group that control reports as current: sample IDs, rack orders and in-control parameter ranges.
 * The group control drives the panel through GroupDataUpdated, and the panel answers by validating
 * the grids, locking or unlocking editing, saving or deleting. Leaving, saving and copying all run
 * ValidateInput, then GetModelFromUI builds a model from the grids, IsChanged compares it with the
 * cached server model, and an update is sent only when something differs. GetDataFromServer
 * replaces the cached state, and FreshUI must follow it to redisplay that state.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;
using Quavito.Hematology.Logger;
using Quavito.Hematology.PublicControls;
using LabXpertDmuClient.Properties;
using Quavito.Hematology.Utility;

using Quavito.Hematology.CommonTypes;
namespace LabXpertDmuClient
{
    using Quavito.Hematology.LabXpertServices;
    public partial class ConsistencySetPanel : ConsistencyPanelBase
    {
        #region Const Filed
        /// <summary>
        /// 最大组数
        /// </summary>
        private const int maxGroupCount = 10;
        /// <summary>
        /// 最大样本个数
        /// </summary>
        private const int maxSampleCount = 100;
        /// <summary>
        /// 最大管架个数
        /// </summary>
        private const int maxRackOrderCount = 5;
        /// <summary>
        /// 最大参数范围区间数
        /// </summary>
        private const int maxparamRangeSections = 3;
        /// <summary>
        /// 参数range区域中，添加删除按钮所属的cell单元格距离右侧的距离
        /// </summary>
        private const int dgvParamRangeAddBtnPaddding = 70;
        /// <summary>
        ///失控标准中的 偏离百分比需要保留的digit位数
        /// </summary>
        private const int percentDigit = 2;
        /// <summary>
        /// Upper bound for percent-type offset values in ValidateParamValue. A percent offset must
        /// be above 0 and at most 100 when compared at percentDigit (two) decimals.
        /// </summary>
        private const int maxPercentVal = 100;
        #endregion

        #region Field

        /// <summary>
        /// Menu command returned by GetMenus. Its Click asks the group control for a new group, but
        /// only while fewer than maxGroupCount groups exist.
        /// </summary>
        private CommandMenuItem lxmAddNewGroup = new CommandMenuItem();
        /// <summary>
        /// Menu command returned by GetMenus. Its Click runs OnSaveClick, which validates, compares
        /// and updates without asking the user first.
        /// </summary>
        private CommandMenuItem lxmSave = new CommandMenuItem();
        /// <summary>
        /// Group models as last read from the server. They are the baseline for change detection
        /// and the source for the checks that sample and rack numbers are not used by other groups.
        /// GetDataFromServer replaces the whole list rather than editing it.
        /// </summary>
        List<ConsistencyGroupModel> realGroupModelsData = new List<ConsistencyGroupModel>();
        //显示的group数据
        List<ConsistencyGroupData> groupDatas = new List<ConsistencyGroupData>();
        /// <summary>
        /// IVDs of the connected analyzers, re-read on every load. They are used to map a group's
        /// IVD selection to DTOs, to find the analysis modes a group supports, and to filter IVDs
        /// in the copy flow.
        /// </summary>
        private List<IVDInfo> analyzersIvdsSet = new List<IVDInfo>();

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="ConsistencySetPanel"/> class.
        /// </summary>
        public ConsistencySetPanel()
        {
            // InitializeComponent must run first, because every following line styles controls
            // that it creates.
            this.InitializeComponent();
            this.Font = LabXpertThemeManager.GetLanguageFont(10, FontStyle.Regular, GraphicsUnit.Point);
            // All three grids get the same zebra row colours, selection colour, header colour and
            // background, so they look alike.
            dgvSampleSet.DefaultCellStyle.BackColor = ThemeManager.Instance.ColorTable.ZebraLight;
            dgvSampleSet.AlternatingRowsDefaultCellStyle.BackColor = ThemeManager.Instance.ColorTable.ZebraDark;

            dgvSampleSet.DefaultCellStyle.SelectionBackColor = LabXpertColorTable.Instance.OperatorDgvRowSelectedBackColor;

            dgvParamRangeSet.DefaultCellStyle.BackColor = ThemeManager.Instance.ColorTable.ZebraLight;
            dgvParamRangeSet.AlternatingRowsDefaultCellStyle.BackColor = ThemeManager.Instance.ColorTable.ZebraDark;

            dgvParamRangeSet.DefaultCellStyle.SelectionBackColor = LabXpertColorTable.Instance.OperatorDgvRowSelectedBackColor;

            dgvRackOrder.DefaultCellStyle.BackColor = ThemeManager.Instance.ColorTable.ZebraLight;
            dgvRackOrder.AlternatingRowsDefaultCellStyle.BackColor = ThemeManager.Instance.ColorTable.ZebraDark;

            dgvRackOrder.DefaultCellStyle.SelectionBackColor = LabXpertColorTable.Instance.OperatorDgvRowSelectedBackColor;

            panelParamRangeHeader.BackColor = LabXpertColorTable.Instance.OperatorDgvHeaderColor;
            panelSamleRackHeader.BackColor = LabXpertColorTable.Instance.OperatorDgvHeaderColor;
            dgvSampleSet.ColumnHeadersDefaultCellStyle.BackColor = LabXpertColorTable.Instance.OperatorDgvHeaderColor;
            dgvRackOrder.ColumnHeadersDefaultCellStyle.BackColor = LabXpertColorTable.Instance.OperatorDgvHeaderColor;
            dgvParamRangeSet.ColumnHeadersDefaultCellStyle.BackColor = LabXpertColorTable.Instance.OperatorDgvHeaderColor;

            dgvParamRangeSet.BackgroundColor = LabXpertColorTable.Instance.OperatorDgvRowBackColor;
            dgvSampleSet.BackgroundColor = LabXpertColorTable.Instance.OperatorDgvRowBackColor;
            dgvRackOrder.BackgroundColor = LabXpertColorTable.Instance.OperatorDgvRowBackColor;

            // Title fonts and menu styles are set here. Their texts come later, from
            // LoadCtrlsText.
            this.InitLabelFont();
            this.InitMenuItems();
            // The offset-type combo column holds exactly these two strings. Rows store the display
            // string, and OffsetTypeString2Enum turns it back into the enum whenever a row is
            // validated, collected or entered.
            this.colOffsetType.Items.Add(ConsistencyHelper.OffsetTypeEnum2String(OffsetType.PercentVal));
            this.colOffsetType.Items.Add(ConsistencyHelper.OffsetTypeEnum2String(OffsetType.AbsoluteVal));

            // Handlers are removed before they are added, so each one stays attached only once. In
            // .NET, removing a handler that is not attached does nothing.
            this.UnRegistEvents();
            this.RegistEvents();
        }

        void InitMenuItems()
        {
            // The base class styles each menu command by its type. The texts are assigned later,
            // in LoadCtrlsText.
            this.InitMenuStyle(this.lxmSave, ConsistencyMenuType.Save);
            this.InitMenuStyle(this.lxmAddNewGroup, ConsistencyMenuType.AddNewGroup);
        }

        private void InitLabelFont()
        {
            // All five title labels use the same bold language font at size 10, so they stand out
            // from the grid text set by the constructor.
            lblGroupTitle.Font = LabXpertThemeManager.GetLanguageFont(10,
                FontStyle.Bold, GraphicsUnit.Point);
            lblConditionTitle.Font = LabXpertThemeManager.GetLanguageFont(10,
                FontStyle.Bold, GraphicsUnit.Point);
            lblSampleSetConfigTitle.Font = LabXpertThemeManager.GetLanguageFont(10,
                FontStyle.Bold, GraphicsUnit.Point);
            lblRackConfigTitle.Font = LabXpertThemeManager.GetLanguageFont(10,
                FontStyle.Bold, GraphicsUnit.Point);
            lblInControlTitle.Font = LabXpertThemeManager.GetLanguageFont(10,
                FontStyle.Bold, GraphicsUnit.Point);
        }

        /// <summary>
        /// Registers the events.
        /// </summary>
        private void RegistEvents()
        {
            // Menu clicks go straight to the add-group and save handlers. These handlers are plain
            // instance methods, so UnRegistEvents can detach them again.
            this.lxmAddNewGroup.Click += this.OnAddNewGroupClick;
            this.lxmSave.Click += this.OnSaveClick;
            // GroupDataUpdated is the main channel from the group list to this panel.
            // OnGroupDataUpdated answers each update type and sets e.UpdateResult to accept or
            // refuse it.
            this.consistencyGroupCtrl.GroupDataUpdated += this.OnGroupDataUpdated;

            // The parameter grid needs three handlers that work together. CellPainting draws the
            // add and delete icons in the operate column, CellMouseClick hit-tests those same
            // icons, and CellEnter sets the decimal digits for the cell being edited.
            this.dgvParamRangeSet.CellMouseClick += this.OnDgvParamRangeSetCellMouseClick;
            this.dgvParamRangeSet.CellPainting += this.OnDgvParamRangeSetCellPainting;
            this.dgvParamRangeSet.CellEnter += this.OnDgvParamRangeSetCellEnter;

            // This hook attaches the offset-type combo handler that clears a row's offset value
            // whenever the type is changed.
            this.dgvParamRangeSet.EditingControlShowing += this.OnDgvParamRangeSetEditingControlShowing;

            // Both header strips share one paint handler, which draws a line along their bottom
            // edge.
            this.panelParamRangeHeader.Paint += this.OnPanelOrderORParamPaint;
            this.panelSamleRackHeader.Paint += this.OnPanelOrderORParamPaint;

            // ValidateGroup is a delegate slot and not an event. Assigning to it replaces any
            // earlier validator, and ValidteGroupData becomes the check for the current group's
            // IVD selection.
            this.consistencyGroupCtrl.ValidateGroup = this.ValidteGroupData;
        }
        /// <summary>
        /// Eunregisters the events.
        /// </summary>
        private void UnRegistEvents()
        {
            this.lxmAddNewGroup.Click -= this.OnAddNewGroupClick;
            this.lxmSave.Click -= this.OnSaveClick;
            this.consistencyGroupCtrl.GroupDataUpdated -= this.OnGroupDataUpdated;

            this.dgvParamRangeSet.CellMouseClick -= this.OnDgvParamRangeSetCellMouseClick;
            this.dgvParamRangeSet.CellPainting -= this.OnDgvParamRangeSetCellPainting;
            this.dgvParamRangeSet.CellEnter -= this.OnDgvParamRangeSetCellEnter;

            this.panelParamRangeHeader.Paint -= this.OnPanelOrderORParamPaint;
            this.panelSamleRackHeader.Paint -= this.OnPanelOrderORParamPaint;
            // Setting the slot to null detaches the validator.
            this.consistencyGroupCtrl.ValidateGroup = null;
        }
        #endregion

        #region Override Method

        /// <summary>
        /// Each time the panel is entered, the cache is reloaded from the server and every grid is
        /// rebuilt. Any grid edit that was not saved is lost at this point.
        /// </summary>
        protected override void OnEnter()
        {
            base.OnEnter();
            this.GetDataFromServer();
            this.FreshUI();
        }

        #endregion

        #region Public Method

        /// <summary>
        /// Replaces the designer placeholder texts on menus, titles, column headers and buttons
        /// with localized resource strings.
        /// </summary>
        public override void LoadCtrlsText()
        {
            base.LoadCtrlsText();
            lxmAddNewGroup.Text = ResManager.GetStrOrId("IDS_CONSISTENCY_NEW_GROUP");
            lxmSave.Text = ResManager.GetStrOrId("IDS_SAVE");
            lblGroupTitle.Text = ResManager.GetStrOrId("IDS_QC_HCP_SELECT_GRAPH");
            lblConditionTitle.Text = ResManager.GetStrOrId("IDS_CONSISTENCY_VERIFY_CONDITION");
            lblSampleSetConfigTitle.Text = ResManager.GetStrOrId("IDS_CONSISTENCY_SET_SAMPLE");
            lblRackConfigTitle.Text = ResManager.GetStrOrId("IDS_SAMPLE_RACK_ORDER");
            lblInControlTitle.Text = ResManager.GetStrOrId("IDS_CONSISTENCY_INCONTROL_RULE");
            colParamName.HeaderText = ResManager.GetStrOrId("IDS_TITLE_PARAMETER");
            colLowRange.HeaderText = ResManager.GetStrOrId("IDS_SET_EMT_LOWERLIMIT");
            colUpperRange.HeaderText = ResManager.GetStrOrId("IDS_SET_LT_UPPERLIMIT");
            colOffsetValue.HeaderText = ResManager.GetStrOrId("IDS_CONSISTENCY_OFFSETVALUE");
            colOffsetType.HeaderText = ResManager.GetStrOrId("IDS_CONSISTENCY_OFFSETTYPE");
            colOperate.HeaderText = ResManager.GetStrOrId("IDS_CONSISTENCY_OPERATION");
            btnCopy.Text = ResManager.GetStrOrId("IDS_BUTTONTEXT_DUPLICATE");
            btnAdjustParams.Text = ResManager.GetStrOrId("IDS_QC_PARAM_SET");
            colRackID.HeaderText = ResManager.GetStrOrId("IDS_SHELFNO");
            colRackAnalyzeMode.HeaderText = ResManager.GetStrOrId("IDS_BLOODMODE");
            btnRackAdd.Text = ResManager.GetStrOrId("IDS_NEW");
            btnRackDelete.Text = ResManager.GetStrOrId("IDS_DELETE");
            colSampleID.HeaderText = ResManager.GetStrOrId("IDS_TITLE_SAMPLEID");
            colSampleAnalyzeMode.HeaderText = ResManager.GetStrOrId("IDS_BLOODMODE");
            btnAddSampleID.Text = ResManager.GetStrOrId("IDS_NEW");
            btnDeleteSampleNo.Text = ResManager.GetStrOrId("IDS_DELETE");
        }

        #endregion

        #region Data Process

        /// <summary>
        /// 从数据库中读取数据到缓存中.
        /// </summary>
        private void GetDataFromServer()
        {
            // The list is reset first, so a null reply from the service leaves an empty list
            // instead of the previous groups.
            this.realGroupModelsData = new List<ConsistencyGroupModel>();
            var dataModels = ClientServiceOP.Instance.ConsistencyManagementService.QueryConsistencyGroupModelSet();
            if (dataModels != null)
            {
                this.realGroupModelsData = dataModels.ToList();
            }
            // The analyzer IVDs are read before the conversion below, because GroupModel2GroupData
            // needs them.
            this.analyzersIvdsSet = ConsistencyHelper.GetAnalyzersIvdsSet();

            // groupDatas is derived from the same models and IVD set on every load, so the display
            // data and the server models stay in step.
            this.groupDatas = ConsistencyHelper.GroupModel2GroupData(this.realGroupModelsData, this.analyzersIvdsSet);
        }

        /// <summary>
        /// 离开前操作（切换，退出）
        /// </summary>
        public override bool CanLeave()
        {
            // The group control's edit is ended only when the current group may be left, meaning
            // it is valid and was saved, discarded or unchanged. Returning false keeps the user on
            // the panel.
            var canLeave = CanLeaveCurGroup();
            if (canLeave)
            {
                this.consistencyGroupCtrl.EndEdit();
            }
            return canLeave;
        }

        /// <summary>
        /// 判断是否可以离开当前Group.
        /// </summary>
        /// <returns></returns>
        private bool CanLeaveCurGroup()
        {
            // These flags are declared outside the try block so that the finally block can log
            // them whichever return is taken.
            bool endEditRes = false;
            bool validateInputRes = false;
            DialogResult dlgres = DialogResult.None;
            bool isGroupChanged = false;
            bool updateRes = false;
            try
            {
                // Invalid input stops the leave at once. The failing cell already shows its tip,
                // and no save prompt appears.
                validateInputRes = this.ValidateInput();
                if (!validateInputRes)
                {
                    return false;
                }

                ConsistencyGroupModel model = this.GetModelFromUI();
                GroupContentChangeType type = GroupContentChangeType.None;
                // Only the changed-or-not answer matters here. The change-type flags are not used.
                isGroupChanged = this.IsChanged(model, out type);
                if (!isGroupChanged)
                {
                    return true;
                }

                // Yes saves and then reloads, and No discards edits by reloading the server data.
                // Cancel, or closing the box, keeps the user on the group.
                dlgres = MRMessageBox.Show(this, ResManager.GetString("IDS_SET_SAVE_CURRENT_SETTRING"),
                ResManager.GetString("IDS_SET_TIP_CAPTION_HINT"), MessageBoxButtons.YesNoCancel);
                switch (dlgres)
                {
                    case DialogResult.Yes:
                        updateRes = this.UpdateConsistencyGroupInfo(model);
                        if (updateRes)
                        {
                            // The data is reloaded only after a successful save. A failed save
                            // returns false, so the user stays on the group with the edits still
                            // in the grids.
                            this.GetDataFromServer();
                            this.FreshUI();
                        }
                        return updateRes;
                    case DialogResult.No:
                        // To discard edits, the panel reloads from the server and rebuilds the
                        // grids, which overwrites them with the saved values.
                        this.GetDataFromServer();
                        this.FreshUI();
                        return true;
                    default:
                        //  if user click the button Cancel, do not leave
                        return false;
                }
            }
            finally
            {
                // The step flags are logged whenever updateRes is still false. This includes the
                // paths that leave without saving, such as No or an unchanged group.
                if (!updateRes)
                {
                    GenericLogger<TraceLogger>.RecordInfo(
                    "ConsistencySetPanel.CanLeave:fail, endEditRes is {0}, validateInputRes is {1}, isGroupElementsChanged is{2}, dlgres is {3}, updateRes is {4}.",
                    endEditRes, validateInputRes, isGroupChanged, dlgres, updateRes);
                }
            }

        }
        /// <summary>
        /// Compares the model built from the UI with the cached server model of the current group
        /// and ORs one flag into type for each area that differs. A null new model, meaning no
        /// group is current, counts as unchanged. A group with no server model yet, such as a newly
        /// created one, counts as changed. For example, renaming a group and editing one sample ID
        /// returns true with type GroupName | GroupSampleSet.
        /// </summary>
        private bool IsChanged(ConsistencyGroupModel newModel, out GroupContentChangeType type)
        {
            type = GroupContentChangeType.None;
            if (newModel == null)
            {
                return false;
            }
            bool isChanged = false;
            ConsistencyGroupModel oldModel = this.GetCurGroupModelByGroupData();
            if (oldModel == null)
            {
                return true;
            }

            if (newModel.GroupName != oldModel.GroupName)
            {
                type = type | GroupContentChangeType.GroupName;
                isChanged = true;
            }

            if (newModel.TargetValType != oldModel.TargetValType)
            {
                type = type | GroupContentChangeType.TargetValueType;
                isChanged = true;
            }

            // isIVDSetInfoChanged separates a change in IVD count, membership or target flag from
            // a change in order alone. A reorder still makes the group count as changed, but
            // without the GroupIvdSetInfo flag.
            bool isIVDSetInfoChanged;
            if (this.IsCurGroupIVDsChanged(oldModel, newModel, out isIVDSetInfoChanged))
            {
                if (isIVDSetInfoChanged)
                {
                    type = type | GroupContentChangeType.GroupIvdSetInfo;
                }

                isChanged = true;
            }

            if (this.IsCurGroupParamRangeChanged(oldModel, newModel))
            {
                type = type | GroupContentChangeType.GroupParamRange;
                isChanged = true;
            }

            if (this.IsGroupSampleSetChanged(oldModel, newModel))
            {
                type = type | GroupContentChangeType.GroupSampleSet;
                isChanged = true;
            }

            if (this.IsGroupRackOrderChanged(oldModel, newModel))
            {
                type = type | GroupContentChangeType.GroupRackOrder;
                isChanged = true;
            }
            return isChanged;
        }

        /// <summary>
        /// Validates the input.
        /// </summary>
        /// <returns></returns>
        private bool ValidateInput()
        {
            // The checks run in a fixed order: the group control's selected group, then parameter
            // ranges, then sample IDs, then rack numbers. Each stops at its first failure, so only
            // one tip is shown at a time.
            var groupValidateOK = this.consistencyGroupCtrl.ValiadateCurSelectedGroupData();
            if (!groupValidateOK)
            {
                return false;
            }

            var paramValidateOK = this.ValidateGroupParamRange();
            if (!paramValidateOK)
            {
                return false;
            }

            var tubeValidateOK = this.ValidateTubeOrders();
            if (!tubeValidateOK)
            {
                return false;
            }

            var rackValidateOK = this.ValidateRackOrder();
            if (!rackValidateOK)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Checks every sample row. The trimmed ID must not be empty, must pass IsSampleIDValid,
        /// must be unique within the grid and must not belong to any other group in the cached
        /// server models. For example, the rows "A1" and " A1 " fail on the second row with the
        /// repeat tip, because both trim to "A1".
        /// </summary>
        private bool ValidateTubeOrders()
        {
            // EndEdit commits the cell being typed, so the values read below include the text
            // currently in the editor.
            dgvSampleSet.EndEdit();
            var curGroup = this.consistencyGroupCtrl.CurrentGroup;
            // With no current group, the grid holds nothing to check.
            if (curGroup == null)
            {
                return true;
            }
            List<string> added = new List<string>();
            foreach (DataGridViewRow item in dgvSampleSet.Rows)
            {
                if (dgvSampleSet[colSampleID.Index, item.Index].Value == null
                    || string.IsNullOrEmpty(dgvSampleSet[colSampleID.Index, item.Index].Value.ToString().Trim()))
                {
                    MRMsgTipsHelp.Instance.ShowTips(dgvSampleSet, colSampleID.Index, item.Index, "IDS_CONSISTENCY_SAMPLENO_EMPTY");
                    return false;
                }
                var samID = dgvSampleSet[colSampleID.Index, item.Index].Value.ToString().Trim();
                if (!ServiceClientsExtension.IsSampleIDValid(samID))
                {
                    MRMsgTipsHelp.Instance.ShowTips(dgvSampleSet, colSampleID.Index, item.Index, "IDS_INVALID_INPUT");
                    return false;
                }
                if (added.Contains(samID))
                {
                    MRMsgTipsHelp.Instance.ShowTips(dgvSampleSet, colSampleID.Index, item.Index, "IDS_CONSISTENCY_SAMPLENO_REPEAT");
                    return false;
                }

                // Other groups are checked against the server cache, not against unsaved edits.
                // The current group is skipped by identifier, so its own saved IDs do not count as
                // conflicts.
                foreach (var content in this.realGroupModelsData)
                {
                    if (content.GroupIdentifier != curGroup.Identifier && content.ConsistencyGroupSampleInfoSet != null)
                    {
                        if (content.ConsistencyGroupSampleInfoSet.Count(n => n.SampleID == samID) > 0)
                        {
                            MRMsgTipsHelp.Instance.ShowTips(dgvSampleSet, colSampleID.Index, item.Index, "IDS_CONSISTENCY_GROUP_SAMPLENO_REPEAT");
                            return false;
                        }
                    }
                }
                added.Add(samID);
            }
            return true;
        }

        /// <summary>
        /// Applies the same rules as the sample check, but without a format check. Trimmed rack
        /// text is compared with the text of other groups' integer RackNo values, so "7" conflicts
        /// with a saved RackNo of 7.
        /// </summary>
        private bool ValidateRackOrder()
        {
            // EndEdit commits any rack number still being typed before the rows are read.
            dgvRackOrder.EndEdit();
            var curGroup = this.consistencyGroupCtrl.CurrentGroup;
            if (curGroup == null)
            {
                return true;
            }
            List<string> added = new List<string>();
            foreach (DataGridViewRow item in dgvRackOrder.Rows)
            {
                if (dgvRackOrder[colRackID.Index, item.Index].Value == null
                    || string.IsNullOrEmpty(dgvRackOrder[colRackID.Index, item.Index].Value.ToString().Trim()))
                {
                    MRMsgTipsHelp.Instance.ShowTips(dgvRackOrder, colRackID.Index, item.Index, "IDS_CONSISTENCY_RACKNO_EMPTY");
                    return false;
                }
                var racNo = dgvRackOrder[colRackID.Index, item.Index].Value.ToString().Trim();
                if (added.Contains(racNo))
                {
                    MRMsgTipsHelp.Instance.ShowTips(dgvRackOrder, colRackID.Index, item.Index, "IDS_CONSISTENCY_RACKNO_REPEAT");
                    return false;
                }

                foreach (var content in this.realGroupModelsData)
                {
                    if (content.GroupIdentifier != curGroup.Identifier && content.ConsistencyGroupRackOrderSet != null)
                    {
                        if (content.ConsistencyGroupRackOrderSet.Count(n => n.RackNo.ToString() == racNo) > 0)
                        {
                            MRMsgTipsHelp.Instance.ShowTips(dgvRackOrder, colRackID.Index, item.Index, "IDS_CONSISTENCY_GROUP_RACKNO_REPEAT");
                            return false;
                        }
                    }
                }
                added.Add(racNo);
            }
            return true;
        }

        bool ValidateGroupParamRange()
        {
            // Per-cell checks run first, so the section check below only sees parsed values that
            // lie within the display range.
            this.dgvParamRangeSet.EndEdit();
            if (!this.ValidateParamValue())
            {
                return false;
            }

            // CollectCurDgvParamRanges groups the grid rows by parameter name, so each item holds
            // every section of one parameter.
            var curRanges = this.CollectCurDgvParamRanges();
            foreach (var paramRange in curRanges)
            {
                if (paramRange == null)
                {
                    continue;
                }

                var param = paramRange.ParamName;
                var unit = ParamUnitMannager.Instace.GetCurrentParamUnit(paramRange.ParamName);
                var digit = ParamResultHelper.GetResultDigit(param, unit);
                // The display range gives the limits that a parameter's sections must cover
                // exactly, together with no gaps.
                var displayRange = ParamResultHelper.GetParamDisplayRange(param, unit);
                // A parameter without a display range fails validation. A log entry is written,
                // but no tip is shown.
                if (displayRange == null)
                {
                    GenericLogger<TraceLogger>.RecordInfo("ConsistencySetPanel.convertinfo: null == displayRange.");
                    return false;
                }
                var min = displayRange.MinDisplayVal;
                var max = displayRange.MaxDisplayVal;
                var isValidSections = this.ValidateParamSectionsRange(paramRange, min, max, digit);
                if (!isValidSections)
                {
                    // The tip is anchored to the first row tagged with the failing parameter,
                    // which is the row that shows the parameter name.
                    for (int i = 0; i < dgvParamRangeSet.Rows.Count; i++)
                    {
                        DataGridViewRow row = dgvParamRangeSet.Rows[i];
                        ConsistencyGroupInControlParamRange rangeInfo = row.Tag as ConsistencyGroupInControlParamRange;
                        if (rangeInfo != null && rangeInfo.ParamName.Equals(paramRange.ParamName))
                        {
                            MRMsgTipsHelp.Instance.ShowTips(dgvParamRangeSet, colParamName.Index, row.Index,
                                string.Format(ResManager.GetStrOrId("IDS_CONSISTENCY_PARAM_SECTIONS_RANGE"),
                                string.Format("[{0},{1}]", min, max)));
                            return false;
                        }
                    }
                }
            }
            return true;

        }

        /// <summary>
        /// 判断数据是否有效, 会格式化显示出false，需要在validate返回ture后调用.
        /// </summary>
        /// <param name="range"></param>
        /// <param name="min"></param>
        /// <param name="max"></param>
        /// <param name="digit"></param>
        /// <returns></returns>
        private bool ValidateParamSectionsRange(ConsistencyGroupInControlParamRange range, double min, double max, int digit)
        {
            // Empty low values become min and empty upper values become max, then the sections are
            // sorted by low. The first low must equal min, the last upper must equal max, and each
            // upper must equal the next low, all compared at the parameter's digits. For example,
            // with min 0 and max 100, the sections [50,100] and [0,50] sort to [0,50],[50,100] and
            // pass, while [0,40],[50,100] fail because of the gap. The new list shares its section
            // objects, so the filled-in limits are written onto the objects passed in.
            var sectionSet = range.ParamRangeSections;
            List<ConsistencyInControlParamRangeSection> sortedSectionSet = new List<ConsistencyInControlParamRangeSection>(sectionSet);
            var formatedSectionSet = this.FormatAndSortParamSections(sortedSectionSet, min, max);
            var sortedMinLimit = formatedSectionSet[0].Low;
            var sortedMaxLimit = formatedSectionSet[formatedSectionSet.Count() - 1].Upper;
            // Both ends of the sorted chain must match the display limits. A chain that starts
            // above min or ends below max does not cover the whole range.
            if (FloatCompare.FmtCompare(sortedMinLimit.Value, min, digit) != 0 || FloatCompare.FmtCompare(sortedMaxLimit.Value, max, digit) != 0)
            {
                return false;
            }

            // Neighbouring sections must touch exactly. An upper above the next low is an overlap,
            // and an upper below it is a gap, and both fail.
            for (int i = 0; i < formatedSectionSet.Count() - 1; i++)
            {
                var curMax = formatedSectionSet[i].Upper;
                if (FloatCompare.FmtCompare(curMax.Value, formatedSectionSet[i + 1].Low.Value, digit) != 0)
                {
                    return false;
                }
            }

            return true;
        }

        private List<ConsistencyInControlParamRangeSection> FormatAndSortParamSections(List<ConsistencyInControlParamRangeSection> sectionSet, double min, double max)
        {
            // Each section's missing limit is written back onto the section itself. After this
            // loop, Low and Upper are never null, which the sort and the .Value reads in the
            // caller rely on.
            foreach (var item in sectionSet)
            {
                double lower;
                if (item.Low == null)
                {
                    lower = min;
                }
                else
                {
                    lower = item.Low.Value;
                }

                item.Low = lower;

                double upper;
                if (item.Upper == null)
                {
                    upper = max;
                }
                else
                {
                    upper = item.Upper.Value;
                }
                item.Upper = upper;
            }

            // OrderBy is a stable sort, so sections with equal Low values keep their grid order.
            return sectionSet.OrderBy(p => p.Low).ToList();
        }

        /// <summary>
        /// 校验分组数据.
        /// </summary>
        /// <returns></returns>
        private bool ValidteGroupData(ConsistencyGroupData curGroupData, out string msg)
        {
            // Only IVDs marked valid count. If none is selected, the group passes with an empty
            // message.
            var selectedIvds = curGroupData.Ivds.Where(n => n.IsValidIVD).ToList();
            if (selectedIvds.Count == 0)
            {
                msg = string.Empty;
                return true;
            }

            // The selected IVDs are converted against the connected analyzers' IVD set before the
            // service is asked about them.
            ConsistencyGroupIVDInfoDto[] ivdInfoDtos = ConsistencyHelper.GroupIvdData2IvdinfoDto(selectedIvds, this.analyzersIvdsSet);

            // msg is set on every path, as the out parameter requires, and stays empty on success.
            msg = string.Empty;
            //是否有共通的模式类型
            var commonType = ClientServiceOP.Instance.ConsistencyManagementService.GetConsistencyIVDsCommonType(ivdInfoDtos);
            // If the service finds no analysis type shared by all selected IVDs, the group fails,
            // and the localized message is returned for the caller to show.
            if (commonType == ConsistencyIVDType.None)
            {
                msg = ResManager.GetStrOrId("IDS_CONSISTENCY_SAMETIVDSTYPE");
                return false;
            }

            return true;

        }

        /// <summary>
        /// Before a low, upper or offset cell is edited, the decimal digits of those columns are
        /// set for the entered row's parameter. Low and upper use the parameter's result digits.
        /// The offset uses percentDigit for a percent type and the parameter's digits for an
        /// absolute type. The digits are set on the whole column, so they are worked out again on
        /// every cell entry.
        /// </summary>
        private void OnDgvParamRangeSetCellEnter(object sender, DataGridViewCellEventArgs e)
        {
            if (e.ColumnIndex != colLowRange.Index && e.ColumnIndex != colUpperRange.Index && e.ColumnIndex != colOffsetValue.Index)
            {
                return;
            }

            ConsistencyGroupInControlParamRange range = dgvParamRangeSet.Rows[e.RowIndex].Tag as ConsistencyGroupInControlParamRange;
            if (range == null)
            {
                return;
            }

            string paramName = range.ParamName;
            string unit = ParamUnitMannager.Instace.GetCurrentParamUnit(range.ParamName);
            int absoluteDigit = ParamResultHelper.GetResultDigit(paramName, unit);
            // A negative digit count means the lookup failed. The columns then keep whatever
            // digits they had before.
            if (0 > absoluteDigit)
            {
                GenericLogger<TraceLogger>.RecordInfo("RefGroupPanel.OnDgvParamRangeSetCellEnter: GetResultDigit is failed, paramname is {0}, uint is {1}.", paramName, unit);
                return;
            }

            // Each AdvancedProperty is read, changed and assigned back to its column.
            var advp = this.colLowRange.AdvancedProperty;
            advp.DecimalDigits = absoluteDigit;
            this.colLowRange.AdvancedProperty = advp;
            advp = this.colUpperRange.AdvancedProperty;
            advp.DecimalDigits = absoluteDigit;
            this.colUpperRange.AdvancedProperty = advp;
            advp = this.colOffsetValue.AdvancedProperty;

            // If the row has no offset type yet, the offset column's digits are left as they were.
            var value = dgvParamRangeSet[colOffsetType.Index, e.RowIndex].Value;
            if (value == null)
            {
                return;
            }

            advp.DecimalDigits = OffsetType.PercentVal == ConsistencyHelper.OffsetTypeString2Enum(value.ToString()) ? percentDigit : absoluteDigit;
            this.colOffsetValue.AdvancedProperty = advp;
        }

        /// <summary>
        /// 验证参照组范围值、偏移值输入是否合法
        /// </summary>
        /// <returns></returns>
        private bool ValidateParamValue()
        {
            // An empty grid has no rows to check.
            if (this.dgvParamRangeSet.Rows.Count <= 0)
            {
                return true;
            }

            foreach (DataGridViewRow row in this.dgvParamRangeSet.Rows)
            {
                ConsistencyGroupInControlParamRange paramRange = row.Tag as ConsistencyGroupInControlParamRange;
                // A row without a range Tag fails, with no tip.
                if (paramRange == null)
                {
                    return false;
                }

                double? offsetValue = null, lowRange = null, upperRange = null;
                object oOffsetValue = this.dgvParamRangeSet[colOffsetValue.Index, row.Index].Value;
                double offsetValueInput;
                // The cast expects text cells. AddOneParamRange, the add button and
                // OnOffsetTypeSelectionChanged all write strings here. An empty or non-numeric
                // offset fails with the invalid-input tip.
                if (oOffsetValue != null && double.TryParse((string)oOffsetValue, out offsetValueInput))
                {
                    offsetValue = offsetValueInput;
                }
                else
                {
                    MRMsgTipsHelp.Instance.ShowTips(this.dgvParamRangeSet, colOffsetValue.Index, row.Index, ResManager.GetStrOrId("IDS_INVALID_INPUT"));
                    return false;
                }

                // Empty or unparsable limits stay null and are not range-checked here.
                // FormatAndSortParamSections later treats them as the display min or max.
                object oLowRange = this.dgvParamRangeSet[colLowRange.Index, row.Index].Value;
                double lowRangeInput;
                if (oLowRange != null && double.TryParse((string)oLowRange, out lowRangeInput))
                {
                    lowRange = lowRangeInput;
                }

                object oUpperRange = this.dgvParamRangeSet[colUpperRange.Index, row.Index].Value;
                double upperRangeInput;
                if (oUpperRange != null && double.TryParse((string)oUpperRange, out upperRangeInput))
                {
                    upperRange = upperRangeInput;
                }

                string paramName = paramRange.ParamName;
                string unit = ParamUnitMannager.Instace.GetCurrentParamUnit(paramRange.ParamName);
                int absoluteDigit = ParamResultHelper.GetResultDigit(paramName, unit);
                var displayRange = ParamResultHelper.GetParamDisplayRange(paramName, unit);
                if (displayRange == null)
                {
                    GenericLogger<TraceLogger>.RecordInfo("ConsistencySetPanel.convertinfo: null == displayRange.");
                    return false;
                }
                var min = displayRange.MinDisplayVal;
                var max = displayRange.MaxDisplayVal;
                if (lowRange != null)
                {
                    if (0 > FloatCompare.FmtCompare(lowRange.Value, min, absoluteDigit) || 0 < FloatCompare.FmtCompare(lowRange.Value, max, absoluteDigit))
                    {
                        MRMsgTipsHelp.Instance.ShowTips(this.dgvParamRangeSet, colLowRange.Index, row.Index,
                            string.Format(ResManager.GetStrOrId("IDS_SET_REFGROUP_PARAM_RANGE"), min, max));
                        return false;
                    }
                }

                if (upperRange != null)
                {
                    if (0 > FloatCompare.FmtCompare(upperRange.Value, min, absoluteDigit) || 0 < FloatCompare.FmtCompare(upperRange.Value, max, absoluteDigit))
                    {
                        MRMsgTipsHelp.Instance.ShowTips(this.dgvParamRangeSet, colUpperRange.Index, row.Index,
                            string.Format(ResManager.GetStrOrId("IDS_SET_REFGROUP_PARAM_RANGE"), min, max));
                        return false;
                    }
                }

                if (lowRange != null && upperRange != null && FloatCompare.FmtCompare(lowRange.Value, upperRange.Value, absoluteDigit) > 0)
                {
                    MRMsgTipsHelp.Instance.ShowTips(this.dgvParamRangeSet, colLowRange.Index, row.Index,
                        ResManager.GetStrOrId("IDS_SET_NOTE_LIMIT_ERR"));
                    return false;
                }

                // Every row is given an offset-type string when it is created, either by
                // AddOneParamRange or by the add icon.
                string strOffsType = this.dgvParamRangeSet[colOffsetType.Index, row.Index].Value.ToString();
                OffsetType offsType = ConsistencyHelper.OffsetTypeString2Enum(strOffsType);
                if (offsType == OffsetType.AbsoluteVal)
                {
                    //失控标准中的绝对值限制，必须大于0的
                    if (FloatCompare.FmtCompare(offsetValue.Value, 0, absoluteDigit) <= 0 || FloatCompare.FmtCompare(offsetValue.Value, max, absoluteDigit) > 0)
                    {
                        MRMsgTipsHelp.Instance.ShowTips(this.dgvParamRangeSet, colOffsetValue.Index, row.Index,
                            string.Format(ResManager.GetStrOrId("IDS_SET_REFGROUP_PARAM_RANGE2"), 0, max));
                        return false;
                    }
                }

                if (offsType == OffsetType.PercentVal)
                {
                    if (FloatCompare.FmtCompare(offsetValue.Value, 0, percentDigit) <= 0 || FloatCompare.FmtCompare(offsetValue.Value, maxPercentVal, percentDigit) > 0)
                    {
                        MRMsgTipsHelp.Instance.ShowTips(this.dgvParamRangeSet, colOffsetValue.Index, row.Index,
                            string.Format(ResManager.GetStrOrId("IDS_SET_REFGROUP_PARAM_RANGE2"), 0, maxPercentVal));
                        return false;
                    }
                }
            }

            return true;
        }
        #endregion Data Process

        #region Events

        private void OnGroupDataUpdated(object sender, GroupDataUpdatedArgs e)
        {
            // Each update type is a request or a notice from the group control. Where the control
            // waits for an answer, e.UpdateResult carries it back.
            switch (e.UpdateType)
            {
                case GroupDataUpdatedType.EnterEditState:
                    // The grids must be valid before the group list enters edit mode. The && stops
                    // at the first failing check, running samples, then racks, then ranges. A
                    // false result refuses the edit.
                    bool validate = this.ValidateTubeOrders() && this.ValidateRackOrder() && this.ValidateGroupParamRange();
                    if (!validate)
                    {
                        e.UpdateResult = false;
                        return;
                    }

                    // While the group list is being edited, the grids are locked.
                    this.DisableControls();
                    e.UpdateResult = true;
                    break;
                case GroupDataUpdatedType.ExitEditState:
                    // When editing ends with at least one valid IVD, the grids are unlocked and
                    // the analysis-mode lists are rebuilt for the new IVD set, keeping the rows
                    // that are already there.
                    ConsistencyGroupData curGroupData = this.consistencyGroupCtrl.CurrentGroup;
                    if (curGroupData != null)
                    {
                        var validIvds = curGroupData.Ivds.Where(n => n.IsValidIVD).ToList();
                        if (validIvds.Count > 0)
                        {
                            this.EnableControls();
                            this.OnEditingGroupInfoChanged(curGroupData);
                        }
                    }
                    break;
                case GroupDataUpdatedType.SaveGroupContent:
                    // Saving from the group list uses the same validate, compare and prompt flow
                    // as leaving the panel. The result tells the control whether it may go on.
                    bool canOK = this.CanLeaveCurGroup();
                    if (!canOK)
                    {
                        e.UpdateResult = false;
                        return;
                    }
                    e.UpdateResult = true;
                    break;
                case GroupDataUpdatedType.UpdateGroupContent:
                    // All three grids are rebuilt from the cached model of the new current group,
                    // replacing any edits that were not saved.
                    this.RefreshSampleDgv();
                    this.RefreshRackOrderDgv();
                    this.RefreshParamRangeDgv();
                    // The grids are editable only when a group with at least one valid IVD is
                    // current and the group control's AllowEdit is false. Otherwise they stay
                    // locked.
                    if (e.CurrentGroupData == null)
                    {
                        DisableControls();
                    }
                    else if (e.CurrentGroupData.Ivds.Where(n => n.IsValidIVD).ToList().Count == 0)
                    {
                        this.DisableControls();
                    }
                    else
                    {
                        if (!this.consistencyGroupCtrl.AllowEdit)
                        {
                            this.EnableControls();
                        }
                        else
                        {
                            this.DisableControls();
                        }
                    }
                    e.UpdateResult = true;
                    break;
                case GroupDataUpdatedType.DeleteGroup:
                    // Deletion sets UpdateResult itself, after a confirmation box.
                    this.ExecuteDeleteGroup(e);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// 根据分组中已勾选的仪器信息调整失控标准界面.
        /// </summary>
        /// <param name="curGroupData"></param>
        private void OnEditingGroupInfoChanged(ConsistencyGroupData curGroupData)
        {
            // The modes supported by the group's valid IVDs are used to repopulate the mode combos
            // of both the rack grid and the sample grid.
            if (curGroupData == null)
            {
                return;
            }

            string[] supportAnalyseModes = ConsistencyHelper.GetGroupSupportAnalyseModesByIvdDatas(curGroupData.Ivds.Where(n => n.IsValidIVD).ToList(), this.analyzersIvdsSet);
            this.FreshRackInfoAnalyseModeItems(supportAnalyseModes);
            this.FreshSampleInfoAnalyseModeItems(supportAnalyseModes);
        }

        private void FreshRackInfoAnalyseModeItems(string[] supportAnalyseModes)
        {
            // The current rows are collected before the grid and its combo items are cleared, then
            // they are refilled. This keeps typed values while the mode list changes to match the
            // new IVD set.
            var curRackDatas = this.CollectCurDgvRackOrder();
            this.dgvRackOrder.Rows.Clear();
            this.colRackAnalyzeMode.Items.Clear();
            this.FillRackOrderDgv(supportAnalyseModes, curRackDatas.ToArray());
        }

        private void FreshSampleInfoAnalyseModeItems(string[] supportAnalyseModes)
        {
            var curSampleDatas = this.CollectCurDgvSampleInfo();
            this.dgvSampleSet.Rows.Clear();
            this.colSampleAnalyzeMode.Items.Clear();
            this.FillSampleInfoDgv(supportAnalyseModes, curSampleDatas.ToArray());
        }

        /// <summary>
        /// 点击分组删除按钮后执行该操作.
        /// </summary>
        /// <param name="e"></param>
        private void ExecuteDeleteGroup(GroupDataUpdatedArgs e)
        {
            // With no group given, the delete is refused without asking the user.
            if (e.CurrentGroupData == null)
            {
                e.UpdateResult = false;
                return;
            }

            // The lookup returns null for a group that was created in the list but never saved to
            // the server.
            var groupDataOfModel = this.realGroupModelsData.FirstOrDefault(n => n.GroupIdentifier.Equals(e.CurrentGroupData.Identifier));
            var isExistConsisData = ClientServiceOP.Instance.ConsistencyManagementService.IsGroupExistsConsisData(groupDataOfModel);
            // The confirmation text depends on whether the server holds consistency data for this
            // group, so the user is warned when that data will be cleared as well.
            var dlgresult = MRMessageBox.Show(this, isExistConsisData ?
                ResManager.GetString("IDS_ENSURE_CLEAR_AND_DELETE") :
                ResManager.GetString("IDS_ENSURE_DELETE"),
            ResManager.GetString("IDS_SET_TIP_CAPTION_HINT"), MessageBoxButtons.YesNo);
            if (dlgresult == DialogResult.No)
            {
                e.UpdateResult = false;
                return;
            }
            else if (groupDataOfModel == null)
            {
                e.UpdateResult = true;
                FreshUI();
                return;
            }

            // The server result is passed back to the group control, and the cache is reloaded
            // whether or not the delete succeeded.
            var ok = ClientServiceOP.Instance.ConsistencyManagementService.DeleteConsistencyGroupModel(groupDataOfModel);
            e.UpdateResult = ok;
            this.GetDataFromServer();
            FreshUI();
        }

        /// <summary>
        /// 允许编辑.
        /// </summary>
        private void EnableControls()
        {
            // The parameter name and operate columns stay read-only. Only the four value columns
            // become editable.
            this.btnAddSampleID.Enabled = true;
            this.btnDeleteSampleNo.Enabled = true;

            this.btnRackAdd.Enabled = true;
            this.btnRackDelete.Enabled = true;

            this.btnCopy.Enabled = true;
            this.btnAdjustParams.Enabled = true;

            this.dgvSampleSet.ReadOnly = false;
            this.dgvRackOrder.ReadOnly = false;
            this.colLowRange.ReadOnly = false;
            this.colUpperRange.ReadOnly = false;
            this.colOffsetValue.ReadOnly = false;
            this.colOffsetType.ReadOnly = false;
            // The repaint shows the add and delete icons again, because CellPainting draws them
            // only while btnAdjustParams is enabled.
            this.dgvParamRangeSet.Invalidate();
        }

        /// <summary>
        /// 禁止编辑.
        /// </summary>
        private void DisableControls()
        {
            // Locking disables every button and makes the sample and rack grids and the four value
            // columns read-only.
            this.btnAddSampleID.Enabled = false;
            this.btnDeleteSampleNo.Enabled = false;

            this.btnRackAdd.Enabled = false;
            this.btnRackDelete.Enabled = false;

            this.btnCopy.Enabled = false;
            this.btnAdjustParams.Enabled = false;

            this.dgvSampleSet.ReadOnly = true;
            this.dgvRackOrder.ReadOnly = true;
            this.colLowRange.ReadOnly = true;
            this.colUpperRange.ReadOnly = true;
            this.colOffsetValue.ReadOnly = true;
            this.colOffsetType.ReadOnly = true;
            // The repaint hides the add and delete icons, and CellMouseClick ignores clicks on
            // them because it checks the same enabled flag.
            this.dgvParamRangeSet.Invalidate();
        }

        #region IsGroupChanged

        /// <summary>
        /// Three cases are covered. If both lists are empty, nothing changed. If both are
        /// non-empty, a different count, an IVD whose serial number is missing from the old list or
        /// a changed target flag all mark a change with info. Otherwise, a position-by-position
        /// serial comparison finds a reorder, which marks a change without info. If only one list
        /// is empty, the change carries info. For example, old [A,B] and new [B,A] with the same
        /// target flags return true with isIVDSetInfoChanged false.
        /// </summary>
        private bool IsCurGroupIVDsChanged(ConsistencyGroupModel oldModel, ConsistencyGroupModel newModel, out bool isIVDSetInfoChanged)
        {
            isIVDSetInfoChanged = false;
            //1. ivd数必回为空
            if (oldModel.Ivds == null || !oldModel.Ivds.Any())
            {
                if (newModel.Ivds == null || !newModel.Ivds.Any())
                {
                    return false;
                }
            }

            if (oldModel.Ivds != null && oldModel.Ivds.Any() && newModel.Ivds != null && newModel.Ivds.Any())
            {
                //2. ivd数相同
                if (oldModel.Ivds.Count() != newModel.Ivds.Count())
                {
                    isIVDSetInfoChanged = true;
                    return true;
                }

                //判断isTargetValid是否有变化
                foreach (var curIvd in newModel.Ivds)
                {
                    var oldIvd = oldModel.Ivds.FirstOrDefault(n => n.SerialNo == curIvd.SerialNo);
                    if (oldIvd == null || oldIvd.IsTargetIvd != curIvd.IsTargetIvd)
                    {
                        isIVDSetInfoChanged = true;
                        return true;
                    }
                }

                //并判断前后排序是否变化
                for (int i = 0; i < newModel.Ivds.Count(); i++)
                {
                    // Index access is safe here because the counts were checked to be equal above.
                    var old = oldModel.Ivds[i];
                    var newIvd = newModel.Ivds[i];
                    if (old.SerialNo != newIvd.SerialNo)
                    {
                        return true;
                    }
                }
                return false;
            }
            else
            {
                //3. 数据是从无到有
                isIVDSetInfoChanged = true;
                return true;
            }
        }

        /// <summary>
        /// 仅比较前端界面会显示出来的正常参数.
        /// </summary>
        /// <param name="oldModel"></param>
        /// <param name="newModel"></param>
        /// <returns></returns>
        private bool IsCurGroupParamRangeChanged(ConsistencyGroupModel oldModel, ConsistencyGroupModel newModel)
        {
            //1. 都为空
            if (oldModel.ConsistencyGroupInControlParamRangeSet == null ||
                !oldModel.ConsistencyGroupInControlParamRangeSet.Any())
            {
                if (newModel.ConsistencyGroupInControlParamRangeSet == null ||
                    !newModel.ConsistencyGroupInControlParamRangeSet.Any())
                {
                    return false;
                }
            }
            if (oldModel.ConsistencyGroupInControlParamRangeSet != null &&
                oldModel.ConsistencyGroupInControlParamRangeSet.Any() &&
                newModel.ConsistencyGroupInControlParamRangeSet != null &&
                newModel.ConsistencyGroupInControlParamRangeSet.Any())
            {
                if (oldModel.ConsistencyGroupInControlParamRangeSet.Count() !=
                    newModel.ConsistencyGroupInControlParamRangeSet.Count())
                {
                    return true;
                }
                for (int i = 0; i < newModel.ConsistencyGroupInControlParamRangeSet.Count; i++)
                {
                    var newRange = newModel.ConsistencyGroupInControlParamRangeSet[i];
                    var oldRange = oldModel.ConsistencyGroupInControlParamRangeSet[i];
                    if (oldRange.ParamName != newRange.ParamName)
                    {
                        return true;
                    }

                    if (oldRange.ParamRangeSections.Count() !=
                        newRange.ParamRangeSections.Count())
                    {
                        return true;
                    }


                    for (int j = 0; j < oldRange.ParamRangeSections.Count(); j++)
                    {
                        var oldSection = oldRange.ParamRangeSections[j];
                        var newSection = newRange.ParamRangeSections[j];

                        // The digits are looked up from the new range's name and its stored unit.
                        int digit = ParamResultHelper.GetResultDigit(newRange.ParamName, newRange.Unit);
                        if (!ConsistencyHelper.IsConsistencyResultEqual(oldSection.Low, newSection.Low, digit) ||
                            !ConsistencyHelper.IsConsistencyResultEqual(oldSection.Upper, newSection.Upper, digit) ||
                            !IsOffsetValueEqual(oldSection.OffsetValue, newSection.OffsetValue, newSection.OffsetValType, percentDigit, digit) ||
                            oldSection.OffsetValType != newSection.OffsetValType)
                        {
                            return true;
                        }
                    }
                }
                return false;
            }
            //2. 数据是从无到有
            return true;
        }

        /// <summary>
        /// Percent offsets are compared at percentDigit, and absolute offsets at the parameter's
        /// result digits. The percentDigit parameter hides the constant of the same name.
        /// </summary>
        private bool IsOffsetValueEqual(double? offsetValue1, double? offsetValue2, OffsetType offsetType, int percentDigit, int absoluteDigit)
        {
            int digit = offsetType == OffsetType.PercentVal ? percentDigit : absoluteDigit;
            return ConsistencyHelper.IsConsistencyResultEqual(offsetValue1, offsetValue2, digit);
        }

        /// <summary>
        /// Works like the other comparisons. If both sets are empty, nothing changed. If only one
        /// is empty, or the counts differ, the set changed. Otherwise any position whose sample ID
        /// or analysis mode differs is a change, so reordering the rows counts as a change.
        /// </summary>
        private bool IsGroupSampleSetChanged(ConsistencyGroupModel oldModel, ConsistencyGroupModel newModel)
        {
            //1. 数据都为null
            if (oldModel.ConsistencyGroupSampleInfoSet == null || !oldModel.ConsistencyGroupSampleInfoSet.Any())
            {
                if (newModel.ConsistencyGroupSampleInfoSet == null || !newModel.ConsistencyGroupSampleInfoSet.Any())
                {
                    return false;
                }
            }
            if (oldModel.ConsistencyGroupSampleInfoSet != null && oldModel.ConsistencyGroupSampleInfoSet.Any()
                && newModel.ConsistencyGroupSampleInfoSet != null && newModel.ConsistencyGroupSampleInfoSet.Any())
            {
                if (oldModel.ConsistencyGroupSampleInfoSet.Count() != newModel.ConsistencyGroupSampleInfoSet.Count())
                {
                    return true;
                }
                else
                {
                    for (int i = 0; i < oldModel.ConsistencyGroupSampleInfoSet.Count(); i++)
                    {
                        var oldSample = oldModel.ConsistencyGroupSampleInfoSet[i];
                        var newSample = newModel.ConsistencyGroupSampleInfoSet[i];
                        if (oldSample.SampleID != newSample.SampleID || oldSample.AnalyzeMode != newSample.AnalyzeMode)
                        {
                            return true;
                        }
                    }
                    return false;
                }
            }
            //2. 数据是从无到有
            return true;
        }

        /// <summary>
        /// Uses the same pattern as the sample set, comparing rack number and analysis mode at each
        /// position, so reordering racks also counts as a change.
        /// </summary>
        private bool IsGroupRackOrderChanged(ConsistencyGroupModel oldModel, ConsistencyGroupModel newModel)
        {
            //1. 数据都为null
            if (oldModel.ConsistencyGroupRackOrderSet == null || !oldModel.ConsistencyGroupRackOrderSet.Any())
            {
                if (newModel.ConsistencyGroupRackOrderSet == null || !newModel.ConsistencyGroupRackOrderSet.Any())
                {
                    return false;
                }
            }
            if (oldModel.ConsistencyGroupRackOrderSet != null && oldModel.ConsistencyGroupRackOrderSet.Any()
                && newModel.ConsistencyGroupRackOrderSet != null && newModel.ConsistencyGroupRackOrderSet.Any())
            {
                if (oldModel.ConsistencyGroupRackOrderSet.Count() != newModel.ConsistencyGroupRackOrderSet.Count())
                {
                    return true;
                }
                else
                {
                    for (int i = 0; i < oldModel.ConsistencyGroupRackOrderSet.Count(); i++)
                    {
                        var oldRack = oldModel.ConsistencyGroupRackOrderSet[i];
                        var newRack = newModel.ConsistencyGroupRackOrderSet[i];
                        if (oldRack.RackNo != newRack.RackNo || oldRack.AnalyzeMode != newRack.AnalyzeMode)
                        {
                            return true;
                        }
                    }
                    return false;
                }
            }
            //2. 数据是从无到有
            return true;
        }

        #endregion IsGroupChanged
        /// <summary>
        /// 从UI上获取model.
        /// </summary>
        /// <returns></returns>
        private ConsistencyGroupModel GetModelFromUI()
        {
            // Builds a snapshot of the current group from the group control and the three grids.
            // It returns null when no group is current, and IsChanged treats that as unchanged.
            ConsistencyGroupModel model = new ConsistencyGroupModel();
            var curGroupData = this.consistencyGroupCtrl.CurrentGroup;
            if (curGroupData == null)
            {
                return null;
            }

            model.GroupIdentifier = curGroupData.Identifier;
            model.GroupName = curGroupData.GroupName;
            // Every IVD of the group is converted here, not only the valid ones that other steps
            // filter for.
            model.Ivds = ConsistencyHelper.GroupIvdData2IvdinfoDto(curGroupData.Ivds, this.analyzersIvdsSet).ToList();
            // AvgAsTarget selects IvdsMeanValue, otherwise TargetIvdResult, and the value is cast
            // to the CommonTypes TargetValueType that the model uses.
            model.TargetValType = (Quavito.Hematology.CommonTypes.TargetValueType)(curGroupData.AvgAsTarget ? TargetValueType.IvdsMeanValue : TargetValueType.TargetIvdResult);
            model.ConsistencyGroupSampleInfoSet = this.CollectCurDgvSampleInfo().ToList();
            model.ConsistencyGroupRackOrderSet = this.CollectCurDgvRackOrder().ToList();
            model.ConsistencyGroupInControlParamRangeSet = this.CollectCurDgvParamRanges().ToList();
            return model;
        }

        public override List<CommandMenuItem> GetMenus()
        {
            // The same two menu instances are returned on every call. Their click handlers were
            // attached once, in the constructor.
            return new List<CommandMenuItem>() { this.lxmAddNewGroup, this.lxmSave };
        }

        /// <summary>
        /// 根据数据更新界面的各控件.
        /// </summary>
        private void FreshUI()
        {
            // The group list is refreshed first, then the grids, each of which reads the group
            // control's CurrentGroup to find its cached model.
            this.RefreshGroupDgvData();
            this.RefreshSampleDgv();
            this.RefreshRackOrderDgv();
            this.RefreshParamRangeDgv();

            var curGroupData = this.consistencyGroupCtrl.CurrentGroup;
            // With no group, or a group without valid IVDs, editing is locked. This method never
            // unlocks the grids itself.
            if (curGroupData == null || curGroupData.Ivds.Where(n => n.IsValidIVD).ToList().Count == 0)
            {
                this.DisableControls();
            }
        }

        /// <summary>
        /// 重新加载出此分组对应的中检参数范围.
        /// </summary>
        private void RefreshParamRangeDgv()
        {
            // CellEnter is detached while rows are cleared and added, so the digit adjustment does
            // not run for cells entered during the rebuild. It is attached again on both exits.
            this.dgvParamRangeSet.CellEnter -= this.OnDgvParamRangeSetCellEnter;
            this.dgvParamRangeSet.Rows.Clear();
            var curGroupModel = this.GetCurGroupModelByGroupData();
            if (curGroupModel == null || curGroupModel.ConsistencyGroupInControlParamRangeSet == null)
            {
                this.dgvParamRangeSet.CellEnter += this.OnDgvParamRangeSetCellEnter;
                return;
            }

            foreach (var curItem in curGroupModel.ConsistencyGroupInControlParamRangeSet)
            {
                this.AddOneParamRange(curItem);
            }
            this.dgvParamRangeSet.CellEnter += this.OnDgvParamRangeSetCellEnter;
        }

        /// <summary>
        /// 添加一行参数范围.
        /// </summary>
        /// <param name="range"></param>
        private void AddOneParamRange(ConsistencyGroupInControlParamRange range)
        {
            // One grid row is added per section, and every row of a parameter carries the same
            // range object in its Tag, which is how later code groups rows. A range with no
            // sections adds no row, so it drops out of the grid and out of later collection.
            var sections = range.ParamRangeSections;
            if (sections == null || sections.Count == 0)
            {
                return;
            }

            string unit = ParamUnitMannager.Instace.GetCurrentParamUnit(range.ParamName);
            string resFormat = ParamResultHelper.GetResultFormat(range.ParamName, unit, 0);
            for (int i = 0; i < sections.Count; i++)
            {
                var row = this.dgvParamRangeSet.Rows.Add();
                this.dgvParamRangeSet.Rows[row].Tag = range;
                this.dgvParamRangeSet[this.colParamName.Index, row].Value = string.Empty;
                // Only the first section row shows the parameter name. The following rows are left
                // blank so a multi-section parameter reads as one block.
                if (0 == i)
                {
                    var paramName = string.IsNullOrEmpty(range.ParamName) ? string.Empty : DataDictionary.GetParamName(range.ParamName);
                    this.dgvParamRangeSet[this.colParamName.Index, row].Value = paramName;
                }

                this.dgvParamRangeSet[this.colLowRange.Index, row].Value = string.Empty;
                if (sections[i].Low != null)
                {
                    // Low, upper and absolute offset values use the parameter's result format.
                    // Percent offsets use "F2", built from percentDigit.
                    this.dgvParamRangeSet[this.colLowRange.Index, row].Value = sections[i].Low.Value.ToString(resFormat);
                }

                this.dgvParamRangeSet[this.colUpperRange.Index, row].Value = string.Empty;
                if (sections[i].Upper != null)
                {
                    this.dgvParamRangeSet[this.colUpperRange.Index, row].Value = sections[i].Upper.Value.ToString(resFormat);
                }

                this.dgvParamRangeSet[this.colOffsetValue.Index, row].Value = string.Empty;
                if (sections[i].OffsetValue != null)
                {
                    var offset = sections[i].OffsetValue.Value;
                    if (sections[i].OffsetValType == OffsetType.AbsoluteVal)
                    {
                        this.dgvParamRangeSet[this.colOffsetValue.Index, row].Value = sections[i].OffsetValue.Value.ToString(resFormat);
                    }
                    else
                    {
                        string resFormatOfPercent = string.Format("F{0}", percentDigit);
                        this.dgvParamRangeSet[this.colOffsetValue.Index, row].Value = offset.ToString(resFormatOfPercent);
                    }
                }

                var offsetType = sections[i].OffsetValType;
                var strOffsetType = ConsistencyHelper.OffsetTypeEnum2String(offsetType);
                this.dgvParamRangeSet[this.colOffsetType.Index, row].Value = strOffsetType;
            }
        }

        private int CountParamSectionsByRow(int rowIndex)
        {
            // Counts the rows whose Tag has the same parameter name as the given row. The result
            // caps sections at maxparamRangeSections and decides whether the delete icon appears.
            // A row index of -1, an empty grid or an untagged row gives 0.
            if (rowIndex == -1 || this.dgvParamRangeSet.Rows.Count <= 0)
            {
                return 0;
            }

            var curRange = this.dgvParamRangeSet.Rows[rowIndex].Tag as ConsistencyGroupInControlParamRange;
            if (curRange == null)
            {
                return 0;
            }

            int count = 0;
            foreach (DataGridViewRow row in this.dgvParamRangeSet.Rows)
            {
                var range = row.Tag as ConsistencyGroupInControlParamRange;
                if (range != null && range.ParamName == curRange.ParamName)
                {
                    count++;
                }
            }

            return count;
        }

        /// <summary>
        /// 1. 修改偏移值类型时重置偏移值为空；
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnDgvParamRangeSetEditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            // Only the offset-type column is handled. The grid reuses its combo editing control,
            // so the handler is removed and added again to keep a single subscription.
            if (this.dgvParamRangeSet.CurrentCell.ColumnIndex != colOffsetType.Index || this.dgvParamRangeSet.CurrentCell.RowIndex == -1)
            {
                return;
            }

            ComboBox combox = e.Control as ComboBox;
            if (combox != null)
            {
                combox.SelectionChangeCommitted -= OnOffsetTypeSelectionChanged;
                combox.SelectionChangeCommitted += OnOffsetTypeSelectionChanged;
            }
        }

        /// <summary>
        /// 1. 修改偏移值类型时重置偏移值为空；.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnOffsetTypeSelectionChanged(object sender, EventArgs e)
        {
            // A committed type change clears the row's offset value, because the value's meaning
            // and its digits depend on the type. The user must enter it again, and
            // ValidateParamValue rejects an empty value. Exceptions are logged, and only those
            // that ExceptionHelper marks critical are rethrown.
            ComboBox comboBox = sender as ComboBox;
            if (comboBox != null)
            {
                try
                {
                    if (this.dgvParamRangeSet.CurrentCell != null && this.dgvParamRangeSet.CurrentCell.RowIndex >= 0)
                    {
                        this.dgvParamRangeSet[this.colOffsetValue.Index, this.dgvParamRangeSet.CurrentCell.RowIndex].Value = string.Empty;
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
        }

        private void OnDgvParamRangeSetCellMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            // Clicks count only on the selected row's operate cell while editing is enabled,
            // matching when the icons are drawn.
            if (e.RowIndex >= 0 && e.ColumnIndex == this.colOperate.Index && this.dgvParamRangeSet.Rows[e.RowIndex].Selected && this.btnAdjustParams.Enabled)
            {
                // The hit test mirrors CellPainting. e.X is relative to the cell, the add square
                // spans 70 to 70 plus the row height, and the delete square ends 70 pixels before
                // the right edge. For example, a cell 226 wide and 24 high places add at 70–94 and
                // delete at 132–156.
                Rectangle cellRect = this.dgvParamRangeSet.GetCellDisplayRectangle(e.ColumnIndex, e.RowIndex, false);
                int colHeight = cellRect.Height;
                int addBtnLeft = dgvParamRangeAddBtnPaddding;
                int deleteBtnLeft = cellRect.Width - dgvParamRangeAddBtnPaddding - colHeight;
                int sectionsCount = this.CountParamSectionsByRow(e.RowIndex);
                if (e.X >= addBtnLeft && e.X <= (addBtnLeft + colHeight))
                {
                    // Sections are counted before any insert. With three already present, the add
                    // is refused with the maximum-count tip.
                    if (sectionsCount >= maxparamRangeSections)
                    {
                        MRMsgTipsHelp.Instance.ShowTips(this.dgvParamRangeSet, colOperate.Index, e.RowIndex, "IDS_COUNTER_NOTE_MAX_COUNT");
                        return;
                    }
                    // The new section is inserted directly below the clicked row and takes the
                    // same Tag, so it groups with that parameter. It gets the percent type and
                    // empty values.
                    int index = e.RowIndex + 1;
                    this.dgvParamRangeSet.Rows.Insert(index);
                    //新增区间默认为偏离百分比类型
                    this.dgvParamRangeSet[this.colOffsetType.Index, index].Value = ConsistencyHelper.OffsetTypeEnum2String(OffsetType.PercentVal);
                    this.dgvParamRangeSet.Rows[index].Tag = this.dgvParamRangeSet.Rows[e.RowIndex].Tag;
                }
                // Delete needs at least two sections, so every parameter keeps one row.
                if (e.X >= deleteBtnLeft && e.X <= deleteBtnLeft + colHeight && sectionsCount > 1)
                {
                    var originRange = this.dgvParamRangeSet.Rows[e.RowIndex].Tag as ConsistencyGroupInControlParamRange;
                    this.dgvParamRangeSet.Rows.RemoveAt(e.RowIndex);
                    if (originRange != null)
                    {
                        // The removed row may have been the one showing the name, so the name is
                        // written onto the first remaining row of that parameter.
                        foreach (DataGridViewRow row in this.dgvParamRangeSet.Rows)
                        {
                            var range = row.Tag as ConsistencyGroupInControlParamRange;
                            if (range != null && range.ParamName == originRange.ParamName)
                            {
                                this.dgvParamRangeSet[this.colParamName.Index, row.Index].Value = DataDictionary.GetParamName(range.ParamName);
                                break;
                            }
                        }
                    }
                }
            }
        }

        private void OnDgvParamRangeSetCellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            // Icons are drawn only on the selected row's operate cell while editing is enabled.
            // Setting Handled stops default painting from covering them.
            if (e.ColumnIndex == this.colOperate.Index && e.RowIndex >= 0 && this.dgvParamRangeSet.Rows[e.RowIndex].Selected && this.btnAdjustParams.Enabled)
            {
                //当前参数的区间数
                int sectionsCount = this.CountParamSectionsByRow(e.RowIndex);
                //Draw ImageCell
                e.PaintBackground(e.ClipBounds, true);
                e.PaintContent(e.ClipBounds);

                //Draw add button.
                int colHeight = e.CellBounds.Height;
                Rectangle addBtnRect = new Rectangle(e.CellBounds.Left + dgvParamRangeAddBtnPaddding, e.CellBounds.Top, colHeight, e.CellBounds.Height);
                DrawHelper.DrawImage(e.Graphics, Resources.Ico_add_Valid, addBtnRect, ContentAlignment.MiddleCenter);
                // The delete icon appears only when the parameter has more than one section,
                // matching the rule in the click handler.
                if (sectionsCount > 1)
                {
                    int deleteBtnLeft = e.CellBounds.Left + e.CellBounds.Width - dgvParamRangeAddBtnPaddding - colHeight;
                    Rectangle deleteBtnRect = new Rectangle(deleteBtnLeft, e.CellBounds.Top, colHeight, e.CellBounds.Height);
                    DrawHelper.DrawImage(e.Graphics, Resources.Ico_del_Valid, deleteBtnRect, ContentAlignment.MiddleCenter);
                }
                e.Handled = true;
            }
        }

        private void RefreshRackOrderDgv()
        {
            // Combo items are cleared and rebuilt before rows are added, because a combo cell's
            // value has to be one of its column's items.
            this.dgvRackOrder.Rows.Clear();
            this.colRackAnalyzeMode.Items.Clear();
            var curGroupModel = this.GetCurGroupModelByGroupData();
            if (curGroupModel == null || curGroupModel.ConsistencyGroupRackOrderSet == null)
            {
                return;
            }
            // CurrentGroup is non-null here, because the model above was found through it.
            var curGroup = this.consistencyGroupCtrl.CurrentGroup;
            var supportAnalyseModes = ConsistencyHelper.GetGroupSupportAnalyseModesByIvdDatas(curGroup.Ivds.Where(n => n.IsValidIVD).ToList(), this.analyzersIvdsSet);

            this.FillRackOrderDgv(supportAnalyseModes, curGroupModel.ConsistencyGroupRackOrderSet.ToArray());
        }

        private void FillRackOrderDgv(string[] supportAnalyseModes, ConsistencyGroupRackOrder[] groupRackOrderSet)
        {
            // The supported modes are added first. Any mode used by a saved row that is missing
            // from them is then added, so older rows stay displayable after the IVD set changes.
            if (supportAnalyseModes != null)
            {
                foreach (var mode in supportAnalyseModes)
                {
                    this.colRackAnalyzeMode.Items.Add(UIHelper.GetAnalyzeModeString(mode));
                }
            }

            foreach (var curOrder in groupRackOrderSet)
            {
                var strMode = UIHelper.GetAnalyzeModeString(curOrder.AnalyzeMode);
                if (!this.colRackAnalyzeMode.Items.Contains(strMode))
                {
                    this.colRackAnalyzeMode.Items.Add(strMode);
                }
                // Each row stores the rack number and the mode's display string.
                // CollectCurDgvRackOrder maps that string back to the mode.
                this.dgvRackOrder.Rows.Add(curOrder.RackNo, strMode);
            }
        }

        private void RefreshSampleDgv()
        {
            // Uses the same rebuild order as the rack grid: rows and combo items are cleared, then
            // refilled from the current group's cached model.
            this.dgvSampleSet.Rows.Clear();
            this.colSampleAnalyzeMode.Items.Clear();
            var curGroupModel = this.GetCurGroupModelByGroupData();
            if (curGroupModel == null || curGroupModel.ConsistencyGroupSampleInfoSet == null)
            {
                return;
            }
            var curGroup = this.consistencyGroupCtrl.CurrentGroup;
            var supportAnalyseModes = ConsistencyHelper.GetGroupSupportAnalyseModesByIvdDatas(curGroup.Ivds.Where(n => n.IsValidIVD).ToList(), this.analyzersIvdsSet);

            this.FillSampleInfoDgv(supportAnalyseModes, curGroupModel.ConsistencyGroupSampleInfoSet.ToArray());
        }

        private void FillSampleInfoDgv(string[] supportAnalyseModes, ConsistencyGroupSampleInfo[] groupSampleInfoSet)
        {
            // Supported modes come first, then any saved mode not among them, so every stored
            // sample row can still show its mode.
            if (supportAnalyseModes != null)
            {
                foreach (var mode in supportAnalyseModes)
                {
                    this.colSampleAnalyzeMode.Items.Add(UIHelper.GetAnalyzeModeString(mode));
                }
            }

            foreach (var curOrder in groupSampleInfoSet)
            {
                var strMode = UIHelper.GetAnalyzeModeString(curOrder.AnalyzeMode);
                if (!this.colSampleAnalyzeMode.Items.Contains(strMode))
                {
                    this.colSampleAnalyzeMode.Items.Add(strMode);
                }
                this.dgvSampleSet.Rows.Add(curOrder.SampleID, strMode);
            }
        }

        /// <summary>
        /// 1. 从IVD中获得分组Info
        /// 2. 根据Info得到dataSets，并通知界面刷新.
        /// </summary>
        private void RefreshGroupDgvData()
        {
            //从IVD管理中获取ivds
            var analyzersIvds = ConsistencyHelper.GetAnalyzersIvdsSelections(this.analyzersIvdsSet);
            if (this.groupDatas == null)
            {
                return;
            }
            //将数据通知界面刷新
            this.consistencyGroupCtrl.SetData(this.groupDatas, analyzersIvds);
        }

        private bool UpdateConsistencyGroupInfo(ConsistencyGroupModel model)
        {
            // A failed update shows a save-failed box. Reloading is left to the caller, which does
            // it only on success.
            var ok = ClientServiceOP.Instance.ConsistencyManagementService.UpdateConsistencyGroupModel(model);
            if (!ok)
            {
                MRMessageBox.Show(ResManager.GetStrOrId("IDS_SAVE_FAIL"), ResManager.GetStrOrId("IDS_SET_TIP_CAPTION_HINT"), MessageBoxButtons.OK);
            }
            return ok;
        }

        /// <summary>
        /// Called when [add new group click].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs" /> instance containing the event data.</param>
        private void OnAddNewGroupClick(object sender, EventArgs e)
        {
            // The count includes groups that exist in the list but were never saved, and at most
            // maxGroupCount (10) groups are allowed.
            var groups = this.consistencyGroupCtrl.GetGroupData();
            if (groups.Count >= maxGroupCount)
            {
                MRMsgTipsHelp.Instance.ShowTips(lxmAddNewGroup, "IDS_COUNTER_NOTE_MAX_COUNT");
                return;
            }

            this.consistencyGroupCtrl.CreateNewGroup();
        }

        private void OnSaveClick(object sender, EventArgs e)
        {
            // Unlike leaving, saving does not ask the user to confirm. Invalid input stops here
            // with the failing cell's tip shown.
            bool validate = this.ValidateInput();
            if (!validate)
            {
                return;
            }

            // The group control's editable state is refreshed before the model is read from it.
            this.consistencyGroupCtrl.FreshGroupDgvEditableState();
            ConsistencyGroupModel model = this.GetModelFromUI();
            GroupContentChangeType type = GroupContentChangeType.None;
            // An unchanged group makes no server call.
            bool isGroupChanged = this.IsChanged(model, out type);
            if (!isGroupChanged)
            {
                return;
            }

            if (!this.UpdateConsistencyGroupInfo(model))
            {
                return;
            }
            // Reloads and rebuilds after a successful save.
            this.GetDataFromServer();
            FreshUI();
        }

        /// <summary>
        /// Called when [BTN add sample no click].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs" /> instance containing the event data.</param>
        private void OnBtnAddSampleNoClick(object sender, EventArgs e)
        {
            // New rows are allowed while the grid holds fewer than maxSampleCount (100) rows. The
            // new row gets an empty ID and the default mode for the group's valid IVDs, and focus
            // moves to its ID cell so the user can type at once.
            if (this.dgvSampleSet.RowCount < maxSampleCount)
            {
                ConsistencyGroupData curGroup = this.consistencyGroupCtrl.CurrentGroup;
                var supportAnalyseModes = ConsistencyHelper.GetGroupSupportAnalyseModesByIvdDatas(curGroup.Ivds.Where(n => n.IsValidIVD).ToList(), this.analyzersIvdsSet);
                var defaultShowAnalyseMode = ConsistencyHelper.GetDefaultShowAnalyseMode(supportAnalyseModes);
                int rowIndex = this.dgvSampleSet.Rows.Add(string.Empty, defaultShowAnalyseMode);
                this.dgvSampleSet.Focus();
                this.dgvSampleSet.CurrentCell = this.dgvSampleSet[colSampleID.Index, rowIndex];
                return;
            }
            MRMsgTipsHelp.Instance.ShowTipsAtCursor("IDS_COUNTER_NOTE_MAX_COUNT");
        }

        /// <summary>
        /// Called when [BTN delete sample no click].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs" /> instance containing the event data.</param>
        private void OnBtnDeleteSampleNoClick(object sender, EventArgs e)
        {
            // Rows are removed from the last selected one backwards, because each removal shrinks
            // SelectedRows.
            for (int i = this.dgvSampleSet.SelectedRows.Count; i > 0; i--)
            {
                this.dgvSampleSet.Rows.Remove(this.dgvSampleSet.SelectedRows[i - 1]);
            }
        }

        /// <summary>
        /// Called when [BTN rack add click].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs" /> instance containing the event data.</param>
        private void OnBtnRackAddClick(object sender, EventArgs e)
        {
            // Works like adding a sample row, with the cap at maxRackOrderCount (5). The designer
            // starts the rack grid and its buttons hidden.
            if (this.dgvRackOrder.RowCount < maxRackOrderCount)
            {
                ConsistencyGroupData curGroup = this.consistencyGroupCtrl.CurrentGroup;
                var supportAnalyseModes = ConsistencyHelper.GetGroupSupportAnalyseModesByIvdDatas(curGroup.Ivds.Where(n => n.IsValidIVD).ToList(), this.analyzersIvdsSet);
                var defaultShowAnalyseMode = ConsistencyHelper.GetDefaultShowAnalyseMode(supportAnalyseModes);
                int rowIndex = this.dgvRackOrder.Rows.Add(string.Empty, defaultShowAnalyseMode);
                this.dgvRackOrder.Focus();
                this.dgvRackOrder.CurrentCell = this.dgvRackOrder[colRackID.Index, rowIndex];
                return;
            }
            MRMsgTipsHelp.Instance.ShowTipsAtCursor("IDS_COUNTER_NOTE_MAX_COUNT");
        }

        /// <summary>
        /// Called when [BTN rack delete click].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs" /> instance containing the event data.</param>
        private void OnBtnRackDeleteClick(object sender, EventArgs e)
        {
            for (int i = this.dgvRackOrder.SelectedRows.Count; i > 0; i--)
            {
                this.dgvRackOrder.Rows.Remove(this.dgvRackOrder.SelectedRows[i - 1]);
            }
        }

        /// <summary>
        /// Called when [BTN copy click].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs" /> instance containing the event data.</param>
        private void OnBtnCopyClick(object sender, EventArgs e)
        {
            // The group must first be valid and saved, or its edits discarded, so that the copy
            // dialog works from server state.
            if (!this.CanLeaveCurGroup())
            {
                return;
            }
            var curGroupModel = this.GetCurGroupModelByGroupData();
            if (curGroupModel == null)
            {
                return;
            }

            // Only the current group's IVDs that belong to connected analyzers count. Without any,
            // or without a common type among them, there is nothing to copy to.
            var curIvds = curGroupModel.Ivds.Where(ivd => this.analyzersIvdsSet.Any(n => n.SerialNo == ivd.SerialNo)).ToArray();
            if (curIvds.Length == 0)
            {
                return;
            }
            var curCommonType = ClientServiceOP.Instance.ConsistencyManagementService.GetConsistencyIVDsCommonType(curIvds);
            if (curCommonType == ConsistencyIVDType.None)
            {
                return;
            }

            List<ConsistencyGroupModel> canCopyGroupModels = new List<ConsistencyGroupModel>();
            foreach (var curGroup in this.realGroupModelsData)
            {
                if (curGroup.GroupIdentifier != curGroupModel.GroupIdentifier)
                {
                    var ivdSet = curGroup.Ivds.Where(ivd => this.analyzersIvdsSet.Any(n => n.SerialNo == ivd.SerialNo)).ToArray();
                    if (curIvds.Length != 0)
                    {
                        var ivdType = ClientServiceOP.Instance.ConsistencyManagementService.GetConsistencyIVDsCommonType(ivdSet);
                        // The IVD types are combined with a bitwise AND, so another group
                        // qualifies when its common type shares at least one flag with the current
                        // group's type.
                        if ((ivdType & curCommonType) != 0)
                        {
                            canCopyGroupModels.Add(curGroup);
                        }
                    }
                }
            }

            if (canCopyGroupModels.Count <= 0)
            {
                return;
            }

            // After OK, only the cache is reloaded. The grids are not rebuilt here.
            using (ConsistencyCopyGroupParamRangeForm dlg = new ConsistencyCopyGroupParamRangeForm(curGroupModel, canCopyGroupModels))
            {
                if (System.Windows.Forms.DialogResult.OK == dlg.ShowDialog(this))
                {
                    this.GetDataFromServer();//数据库改变，重新获取数据
                }
            }
        }

        private void OnBtnAdjustParamsClick(object sender, EventArgs e)
        {
            ConsistencyGroupData curGroupData = this.consistencyGroupCtrl.CurrentGroup;
            if (curGroupData == null)
            {
                return;
            }
            // The instrument types of the group's IVDs decide which parameters the group may
            // display.
            var instrumentTypes = ConsistencyHelper.GetGroupIvdInstrumentTypes(curGroupData.Ivds, this.analyzersIvdsSet);

            string[] groupSupportDisplayParams = ConsistencyHelper.GetConsistencyGroupDisplayParams(instrumentTypes);
            var curDisplayRanges = this.CollectCurDgvParamRanges();
            bool hasAdjustedParams = false;
            List<ConsistencyGroupInControlParamRange> adjustedDisplayParams = this.GetDisplayInControlParamRanges(groupSupportDisplayParams, curDisplayRanges, out hasAdjustedParams);

            // The parameter grid is rebuilt only when the selection actually changed, so
            // cancelling leaves typed values in place.
            if (hasAdjustedParams)
            {
                this.RefreshParamRangeDgvByAdjustedParams(adjustedDisplayParams);
            }
        }

        private List<ConsistencyGroupInControlParamRange> GetDisplayInControlParamRanges(string[] groupSupportParams, List<ConsistencyGroupInControlParamRange> curDisplayParamRanges, out bool isParamsChanged)
        {
            // Returns the parameter ranges the grid should show after adjusting. With no supported
            // parameters, nothing changes. With exactly one, a default range is returned only when
            // it is not displayed yet, and the returned list then holds only that range, so the
            // rebuilt grid shows only it. With several, the user picks in a dialog, and its list
            // is returned only after OK with a changed display.
            if (groupSupportParams == null || groupSupportParams.Length <= 0)
            {
                isParamsChanged = false;
                return new List<ConsistencyGroupInControlParamRange>();
            }
            List<ConsistencyGroupInControlParamRange> adjustedDisplayParams = new List<ConsistencyGroupInControlParamRange>();
            if (groupSupportParams.Length == 1)
            {
                var supportDisplayParam = groupSupportParams[0];
                var curRange = curDisplayParamRanges == null ? null : curDisplayParamRanges.FirstOrDefault(n => n.ParamName == supportDisplayParam);
                if (curRange == null)
                {
                    isParamsChanged = true;
                    adjustedDisplayParams.Add(CreateParamRange(supportDisplayParam));
                }
                else
                {
                    isParamsChanged = false;
                }
            }
            else
            {
                using (ConsistencyAjustParamsForm dlg = new ConsistencyAjustParamsForm(groupSupportParams, curDisplayParamRanges))
                {
                    if (System.Windows.Forms.DialogResult.OK == dlg.ShowDialog(this) && dlg.ParamDisplayChanged)
                    {
                        isParamsChanged = true;
                        // A null list from the dialog is treated as an empty one.
                        var ranges = dlg.AdjustedDisPlayParam ?? new List<ConsistencyGroupInControlParamRange>();
                        adjustedDisplayParams.AddRange(ranges);
                    }
                    else
                    {
                        isParamsChanged = false;
                    }
                }
            }

            return adjustedDisplayParams;
        }

        internal static ConsistencyGroupInControlParamRange CreateParamRange(string paramName)
        {
            // A new range gets one section that spans the parameter's whole display range, with
            // the percent type and no offset. The user must enter an offset before
            // ValidateParamValue accepts it.
            ConsistencyGroupInControlParamRange newRange = new ConsistencyGroupInControlParamRange();
            newRange.ParamName = paramName;
            newRange.Unit = ParamUnitMannager.Instace.GetCurrentParamUnit(paramName);

            var defaultValue = ParamResultHelper.GetParamDisplayRange(newRange.ParamName, newRange.Unit);
            newRange.ParamRangeSections = new List<ConsistencyInControlParamRangeSection> { 
                new ConsistencyInControlParamRangeSection(){ 
                    OffsetValType = OffsetType.PercentVal, 
                    Low = defaultValue.MinDisplayVal,
                    Upper = defaultValue.MaxDisplayVal} };
            return newRange;
        }

        private void RefreshParamRangeDgvByAdjustedParams(List<ConsistencyGroupInControlParamRange> adjustedDisPlayParam)
        {
            // All rows are replaced by the adjusted list. CellEnter stays attached here, unlike in
            // RefreshParamRangeDgv.
            this.dgvParamRangeSet.Rows.Clear();
            if (adjustedDisPlayParam == null)
            {
                return;
            }
            foreach (var curItem in adjustedDisPlayParam)
            {
                this.AddOneParamRange(curItem);
            }
        }
        #endregion Events

        #region Get Data

        private ConsistencyGroupModel GetCurGroupModelByGroupData()
        {
            // Finds the cached server model of the current group by identifier. It returns null
            // when no group is current or the group was never saved.
            var curGroupData = this.consistencyGroupCtrl.CurrentGroup;
            if (this.realGroupModelsData == null || curGroupData == null)
            {
                return null;
            }
            return this.realGroupModelsData.FirstOrDefault(n => n.GroupIdentifier.Equals(curGroupData.Identifier));
        }

        private List<ConsistencyGroupSampleInfo> CollectCurDgvSampleInfo()
        {
            // Returns an empty list when no group is current or the supported modes are null.
            List<ConsistencyGroupSampleInfo> sampleInfos = new List<ConsistencyGroupSampleInfo>();
            ConsistencyGroupData curGroup = this.consistencyGroupCtrl.CurrentGroup;
            if (curGroup == null)
            {
                return sampleInfos;
            }

            var supportAnalyseModes = ConsistencyHelper.GetGroupSupportAnalyseModesByIvdDatas(curGroup.Ivds.Where(n => n.IsValidIVD).ToList(), this.analyzersIvdsSet);
            if (supportAnalyseModes == null)
            {
                return sampleInfos;
            }

            // A row with a null ID still adds an empty info object, so the list keeps one entry
            // per grid row. The mode display string is mapped back to its mode.
            foreach (DataGridViewRow row in this.dgvSampleSet.Rows)
            {
                ConsistencyGroupSampleInfo sampleNo = new ConsistencyGroupSampleInfo();
                if (this.dgvSampleSet[this.colSampleID.Index, row.Index].Value != null)
                {
                    sampleNo.SampleID = this.dgvSampleSet[this.colSampleID.Index, row.Index].Value.ToString().Trim();
                    sampleNo.AnalyzeMode = UIHelper.GetAnalyseMode(this.dgvSampleSet[this.colSampleAnalyzeMode.Index, row.Index].Value.ToString());
                }
                sampleInfos.Add(sampleNo);
            }
            return sampleInfos;
        }

        private List<ConsistencyGroupRackOrder> CollectCurDgvRackOrder()
        {
            // Builds one rack order per grid row, in grid order, and returns an empty list when no
            // group is current or the supported modes are null.
            List<ConsistencyGroupRackOrder> rackOrderSet = new List<ConsistencyGroupRackOrder>();
            ConsistencyGroupData curGroup = this.consistencyGroupCtrl.CurrentGroup;
            if (curGroup == null)
            {
                return rackOrderSet;
            }

            var supportAnalyseModes = ConsistencyHelper.GetGroupSupportAnalyseModesByIvdDatas(curGroup.Ivds.Where(n => n.IsValidIVD).ToList(), this.analyzersIvdsSet);
            if (supportAnalyseModes == null)
            {
                return rackOrderSet;
            }

            foreach (DataGridViewRow row in this.dgvRackOrder.Rows)
            {
                ConsistencyGroupRackOrder rackOrder = new ConsistencyGroupRackOrder();
                if (this.dgvRackOrder[this.colRackID.Index, row.Index].Value != null)
                {
                    var strRackNo = this.dgvRackOrder[this.colRackID.Index, row.Index].Value.ToString();
                    // The rack text is parsed as an integer, because RackNo is an int on the
                    // model.
                    rackOrder.RackNo = int.Parse(strRackNo);
                    rackOrder.AnalyzeMode = UIHelper.GetAnalyseMode(this.dgvRackOrder[this.colRackAnalyzeMode.Index, row.Index].Value.ToString());
                }

                rackOrderSet.Add(rackOrder);
            }
            return rackOrderSet;
        }

        private List<ConsistencyGroupInControlParamRange> CollectCurDgvParamRanges()
        {
            // Groups rows into ranges by the ParamName in their Tag, keeping row order within each
            // parameter. Untagged rows are skipped, and unparsable values stay null. For example,
            // the rows WBC [0,5], WBC [5,max] and RBC give two ranges, with two sections for WBC
            // and one for RBC.
            Dictionary<string, List<ConsistencyInControlParamRangeSection>> allInControlRanges = new Dictionary<string, List<ConsistencyInControlParamRangeSection>>();
            foreach (DataGridViewRow row in this.dgvParamRangeSet.Rows)
            {
                ConsistencyGroupInControlParamRange paramRangeRow = row.Tag as ConsistencyGroupInControlParamRange;
                if (paramRangeRow == null)
                {
                    continue;
                }
                var param = paramRangeRow.ParamName;
                ConsistencyInControlParamRangeSection rangeSection = new ConsistencyInControlParamRangeSection();
                var strLowRange = (string)this.dgvParamRangeSet[this.colLowRange.Index, row.Index].Value;
                double tempLowRange;
                if (double.TryParse(strLowRange, out tempLowRange))
                {
                    rangeSection.Low = tempLowRange;
                }

                var strUpperRange = (string)this.dgvParamRangeSet[this.colUpperRange.Index, row.Index].Value;
                double tempUpperRange;
                if (double.TryParse(strUpperRange, out tempUpperRange))
                {
                    rangeSection.Upper = tempUpperRange;
                }

                var strOffsetValue = (string)this.dgvParamRangeSet[this.colOffsetValue.Index, row.Index].Value;
                double offsetValue;
                if (double.TryParse(strOffsetValue, out offsetValue))
                {
                    rangeSection.OffsetValue = offsetValue;
                }

                var strOffsType = this.dgvParamRangeSet[this.colOffsetType.Index, row.Index].Value.ToString();
                OffsetType offsType = ConsistencyHelper.OffsetTypeString2Enum(strOffsType);
                rangeSection.OffsetValType = offsType;
                if (allInControlRanges.ContainsKey(param))
                {
                    allInControlRanges[param].Add(rangeSection);
                }
                else
                {
                    List<ConsistencyInControlParamRangeSection> sections = new List<ConsistencyInControlParamRangeSection>();
                    sections.Add(rangeSection);
                    allInControlRanges.Add(param, sections);
                }
            }

            List<ConsistencyGroupInControlParamRange> ranges = new List<ConsistencyGroupInControlParamRange>();
            foreach (var item in allInControlRanges)
            {
                ConsistencyGroupInControlParamRange newRange = new ConsistencyGroupInControlParamRange();
                newRange.ParamName = item.Key;
                // The unit recorded is the parameter's current unit at collection time.
                newRange.Unit = ParamUnitMannager.Instace.GetCurrentParamUnit(newRange.ParamName);
                newRange.ParamRangeSections = item.Value.ToList();
                ranges.Add(newRange);
            }
            return ranges;
        }
        #endregion

        #region Painting

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            using (Pen pen = new Pen(LabXpertColorTable.Instance.ConsistencyOrderBorderColor))
            {
                // A one-pixel border is drawn just outside ConditionPanel, on the panel's own
                // surface.
                e.Graphics.DrawRectangle(pen, new Rectangle(this.ConditionPanel.Location.X - 1, this.ConditionPanel.Location.Y - 1, this.ConditionPanel.Width + 1, this.ConditionPanel.Height + 1));
            }
        }

        private void OnPanelOrderORParamPaint(object sender, PaintEventArgs e)
        {
            // The handler serves both header strips and draws one line along the bottom pixel row
            // of whichever panel raised it.
            var panel = sender as Panel;
            if (panel == null)
            {
                return;
            }

            using (Pen pen = new Pen(LabXpertColorTable.Instance.ConsistencyOrderTitleBorderColor))
            {
                e.Graphics.DrawLine(pen, new Point(0, panel.Height - 1), new Point(panel.Width, panel.Height - 1));
            }
        }
        #endregion
    }
}
