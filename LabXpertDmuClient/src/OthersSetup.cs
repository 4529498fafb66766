/*
 * Lets a user view and edit server-held settings such as the visit range, the auto auditor, the
 * auto refresh time, rule options, sample analysis flags, LIS order keep days, QC out-of-control
 * actions and auto comments. The constructor builds the auditor grid and tags the QC radio
 * buttons, then RefreshUI copies every value from the ClientServiceOP services into the controls;
 * OnEnter reloads only the auditor, time and day fields. On leaving, CanLeave validates input,
 * IsChanged compares the controls with values fetched again from the server or with the oldAuditor
 * and oldFreshTime baselines, and Save writes back. Several group boxes are hidden by the refresh
 * methods whatever the stored values.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using Quavito.Hematology.Utility;
using Quavito.Hematology.ClientCommonTypes;
using Quavito.Hematology.PublicControls;
using Quavito.Hematology.Logger;
using Quavito.Hematology.CustomControls;

using Quavito.Hematology.CommonTypes;
namespace LabXpertDmuClient
{
    using Quavito.Hematology.LabXpertServices;
    using QCOutOfControlRulePolicy = Quavito.Hematology.CommonTypes.QCOutOfControlRulePolicy;
    using QCOutOfControlStatusAction = Quavito.Hematology.CommonTypes.QCOutOfControlStatusAction;
    using UserRole = Quavito.Hematology.CommonTypes.UserRole;
    /// <summary>
    /// Settings panel hosted as a ModulePanel. Its load, compare and save methods all go through
    /// ClientServiceOP.Instance, and it keeps only two baselines of its own, oldAuditor and
    /// oldFreshTime; every other stored value is read again from the server at compare time.
    /// </summary>
    public class OthersSetup : ModulePanel
    {
        /// <summary>
        /// Source of the displayed visit range and target of SetVisitTimeRange in Save. IsChanged
        /// formats its VisitRange with the current culture and compares that text with
        /// txtVisitRange.
        /// </summary>
        VisitConfigViewModel viewModel = new VisitConfigViewModel();
        /// <summary>
        /// Stored refresh time captured by RefreshTimeUI. IsChanged and Save compare the picker's
        /// time of day with it, and Save skips SetFreshTime when they match.
        /// </summary>
        TimeSpan oldFreshTime;
        /// <summary>
        /// Column names used to reach cells in dgvAutoAuditer by name: colSeleced holds a
        /// SelectedStatus per row, and colName holds the user's login name, which FindCurSetAuditor
        /// returns.
        /// </summary>
        const string colSeleced = "select";
        const string colName = "name";
        /// <summary>
        /// Login name of the user whose row was marked selected in the last RefreshAuditorUI, used
        /// as the baseline for change detection and saving. It is assigned only when a row matches
        /// the stored auditor, so a refresh that finds no match keeps the earlier value, and it
        /// starts empty.
        /// </summary>
        string oldAuditor = string.Empty;

        public OthersSetup()
        {
            InitializeComponent();

            // The visit range can be edited only with the SetsVisitRange permission.
            txtVisitRange.ReadOnly = !ClientServiceOP.Instance.UserService.Validate(AuthCode.SetsVisitRange);

            // A missing login user is treated as an administrator, so with no user the auditor
            // grid is disabled just as it is for an Admin.
            UserInfo userInfo = ClientServiceOP.Instance.UserLoginService.LoginUserInfo;
            bool isAdministrator = userInfo != null ? userInfo.Role == UserRole.Admin : true;
            dgvAutoAuditer.Enabled = !isAdministrator;
            // The grid gets four columns in this order: a radio column named by colSeleced, the
            // login name column named by colName, and two text columns named after their resource
            // keys. RefreshAuditorUI adds row values in the same order, so a change here must be
            // matched there.
            UIHelper.DgvAddRadiobuttonColumn(this.dgvAutoAuditer, colSeleced, ResManager.GetString("IDS_SET_ENABLE"), 30);
            DataGridViewTextBoxColumn column = UIHelper.DgvAddTextColumn(dgvAutoAuditer, colName, ResManager.GetString("IDS_USER_LOGNAME"), 120, true);
            // DisplayedCells lets these columns resize to their visible content, so the widths
            // summed in RefreshAuditorUI can differ from the widths passed here.
            column.AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
            column = UIHelper.DgvAddTextColumn(this.dgvAutoAuditer, "IDS_USER_NAME", ResManager.GetString("IDS_USER_NAME"), 120, true);
            column.AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
            column = UIHelper.DgvAddTextColumn(this.dgvAutoAuditer, "IDS_REMARK", ResManager.GetString("IDS_REMARK"), 140, true);
            column.AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;

            // The combo box items and the radio tags must exist before RefreshUI runs.
            // RefreshQCOutOfControlComboBox selects from the items, and
            // RefreshQCOutOfControlRadioBtn only touches radios whose Tag is a
            // QCOutOfControlStatusAction.
            this.LoadCmbQCOutOfControlPointSelectItems();
            this.InitializeQCOutOfControlSetCtrl();

            // Click handler that keeps exactly one auditor row selected.
            dgvAutoAuditer.CellClick += OnAutoAuditerCellClick;

            // Loads every stored setting. The two check-box handlers are attached only after this,
            // so the first load shows the stored sample analysis flags as they are, without the
            // mutual clearing those handlers perform.
            RefreshUI();
            this.RegisterSampleAnalyzeSpecificationCheckChangeEvents();
        }

        /// <summary>
        /// Loads captions for every label, group box, check box and radio button from ResManager
        /// after the base class has set its own.
        /// </summary>
        public override void LoadCtrlsText()
        {
            base.LoadCtrlsText();
            lblVisitRangeUnit.Text = Quavito.Hematology.Utility.ResManager.GetString("IDS_SET_DATE_RANGE");
            lblVisitRangeTitle.Text = Quavito.Hematology.Utility.ResManager.GetString("IDS_SAMPLE_INFO_FIRST_APPEAR");
            gbxSelectUser.Text = Quavito.Hematology.Utility.ResManager.GetString("IDS_ERR_NOTE_SELECT_AUTO_VALIDATE_USER");
            lblFreshTime.Text = Quavito.Hematology.Utility.ResManager.GetStrOrId("IDS_AUTO_REFRESH_TIME_IN_DAY");
            gbcSetEQC.Text = ResManager.GetStrOrId("IDS_QC_BETWEEN_OTHER_LABS");
            cbxSetEQC.Text = ResManager.GetStrOrId("IDS_ENABLE_QC_BETWEEN_OTHER_LABS");
            this.lblFirstTimeHitRange.Text = Quavito.Hematology.Utility.ResManager.GetStrOrId("IDS_SET_RULE_FIRST_TIME_DAYS");
            this.lblFirstTimeHitRangeBounds.Text = Quavito.Hematology.Utility.ResManager.GetStrOrId("IDS_SET_RULE_FIRST_TIME_DAYS_RANGE");
            this.chkAllSmear.Text = ResManager.GetStrOrId("IDS_SAMPLE_ALL_SMEAR");
            this.ckbAllowTinyWholeBloodReexam.Text = ResManager.GetStrOrId("IDS_TINY_BLOOD_AUTO_REEXAM");
            this.chkAllowMultipleAutoRerun.Text = ResManager.GetStrOrId("IDS_SET_MULITI_RERUN");
            this.cbxAllowOriginModeReexam.Text = ResManager.GetStrOrId("IDS_ORIGIN_ANALYSE_MODE_RERUN");
            this.cbPartialAudited.Text = ResManager.GetStrOrId("IDS_CMD_VALIDATION_PARTIELLE");
            this.cbRuleDetailShow.Text = ResManager.GetStrOrId("IDS_SET_RULE_DETAIL_SHOW");
            this.cbIsReportLatestResult.Text = ResManager.GetStrOrId("IDS_SAMPLE_ANALYZE_REPORT");
            this.gbReportResult.Text = ResManager.GetStrOrId("IDS_SET_REPORT");
            this.gbSampleAnalyze.Text = ResManager.GetStrOrId("IDS_SET_ANALYZE");
            this.chkAllowReOrder.Text = ResManager.GetStrOrId("IDS_SET_REORDER");
            this.gbRuleSetup.Text = ResManager.GetStrOrId("IDS_MENU_AUDIT_RULE_SETUP"); 
            this.gbOther.Text = ResManager.GetStrOrId("IDS_AUTO_REFRESH_TIME_IN_DAY");
            this.lblLisOrderKeepDays.Text = ResManager.GetStrOrId("IDS_SET_LIS_ORDER_KEEP_DAYS");
            this.lblLisOrderKeepDaysBounds.Text = ResManager.GetStrOrId("IDS_SET_LIS_ORDER_KEEP_DAYS_RANGE");
            this.lblSearchSampleDays.Text = ResManager.GetStrOrId("IDS_SET_SEARCH_SAMPLE_DAYS");
            // The range label is filled with 1 and 3, the same bounds given to
            // txtSearchSampleRange as Minvalue and Maxvalue in InitializeComponent.
            this.lblSearchSampleRange.Text = string.Format(ResManager.GetStrOrId("IDS_SET_SEARCH_SAMPLE_RANGE"), 1, 3);
            this.qcOufOfControlSetGrp.Text = ResManager.GetStrOrId("IDS_OUTOF_CONTROL_SETTING");
            this.refLimitSetRadioBtn.Text = ResManager.GetStrOrId("IDS_OUTOF_FACTORY_LIMIT");
            this.refLimitRadioNormal.Text = ResManager.GetStrOrId("IDS_OUTOF_CONTROL_ACTION_IGNORE");
            this.refLimitRadioWarning.Text = ResManager.GetStrOrId("IDS_OUTOF_CONTROL_ACTION_WARNING");
            this.refLimitRadioStop.Text = ResManager.GetStrOrId("IDS_OUTOF_CONTROL_ACTION_STOP");
            this.meanSDWarningRadioBtnSet.Text = ResManager.GetStrOrId("IDS_OUTOF_WARNING_RULE");
            this.meanSDOutOfControlLabelSet.Text = ResManager.GetStrOrId("IDS_OUTOF_LOSE_CONTROL_RULE");
            this.meanSDWarningRadioNormal.Text = ResManager.GetStrOrId("IDS_OUTOF_CONTROL_ACTION_IGNORE");
            this.meanSDWarningRadioWarning.Text = ResManager.GetStrOrId("IDS_OUTOF_CONTROL_ACTION_WARNING");
            this.meanSDWarningRadioStop.Text = ResManager.GetStrOrId("IDS_OUTOF_CONTROL_ACTION_STOP");
            this.meanSDOutOfControlRadioNormal.Text = ResManager.GetStrOrId("IDS_OUTOF_CONTROL_ACTION_IGNORE");
            this.meanSDOutOfControlRadioWarning.Text = ResManager.GetStrOrId("IDS_OUTOF_CONTROL_ACTION_WARNING");
            this.meanSDOutOfControlRadioStop.Text = ResManager.GetStrOrId("IDS_OUTOF_CONTROL_ACTION_STOP");
            this.qcOutOfControlPointSelect.Text = ResManager.GetStrOrId("IDS_PARTICIPATE_POINT_TYPE");
            this.gbAutoAddComment.Text = ResManager.GetStrOrId("IDS_AUTO_COMMENT_SET");
            this.lblMicroSampleAuditComment.Text = ResManager.GetStrOrId("IDS_SMEAR_AUTO_COMMENT");
            this.lblReexamSampleAuditComment.Text = ResManager.GetStrOrId("IDS_RERUN_AUTO_COMMENT");
        }

        /// <summary>
        /// Decides whether the user may leave the panel. Invalid input keeps the user here before
        /// any prompt is shown. With changes, Yes returns the result of Save, so a failed save also
        /// keeps the user here; No reloads all controls from the server and drops the edits; Cancel
        /// or closing the box keeps the user here. Without changes the base class decides.
        /// </summary>
        public override bool CanLeave()
        {
            if (!ValidateInput())
            {
                return false;
            }

            if (IsChanged())
            {
                // Yes, No and Cancel map to save, discard and stay in the switch below.
                DialogResult res = MRMessageBox.Show(this, ResManager.GetString("IDS_SET_SAVE_CURRENT_SETTRING"),
                     ResManager.GetString("IDS_SET_TIP_CAPTION_HINT"), MessageBoxButtons.YesNoCancel);
                switch (res)
                {
                    case DialogResult.Yes:
                        return this.Save();
                    case System.Windows.Forms.DialogResult.No:
                        // Reloading here is what discards the edits, so a later IsChanged on this
                        // panel sees no difference.
                        RefreshUI();
                        return true;
                    default:
                        return false;
                }
            }

            return base.CanLeave(); 
        }

        /// <summary>
        /// Reloads the auditor grid, refresh time, keep days and search days each time the panel is
        /// entered. The rule, sample analysis, QC and comment controls keep whatever they held. The
        /// grid background is matched to the panel color.
        /// </summary>
        protected override void OnEnter()
        {
            base.OnEnter();
            RefreshAuditorUI();
            dgvAutoAuditer.BackgroundColor = this.BackColor;
            RefreshTimeUI();
            RefreshLisOrderKeepDays();
            RefreshSearchSampleDays();
        }

        /// <summary>
        /// Adds nothing to the base layout.
        /// </summary>
        protected override void OnLayout(LayoutEventArgs e)
        {
            base.OnLayout(e);
        }

        /// <summary>
        /// 初始化质控失控设置相关控件
        /// </summary>
        private void InitializeQCOutOfControlSetCtrl()
        {
            //质控失控-三种控制类型：厂家偏差限、Mean+-SD选择、失控规则相关radiobutton都绑定相关tag
            //厂家偏差限
            this.refLimitSetRadioBtn.Tag = QCOutOfControlRulePolicy.RefLimitRule;
            // These action tags are what the refresh, compare and save methods read: a radio
            // counts only when its Tag is a QCOutOfControlStatusAction, and
            // GetSelectQCOutOfControlStatusAction returns the tag of the checked one.
            this.refLimitRadioNormal.Tag = QCOutOfControlStatusAction.Normal;
            this.refLimitRadioWarning.Tag = QCOutOfControlStatusAction.Warning;
            this.refLimitRadioStop.Tag = QCOutOfControlStatusAction.Stop;
            //Mean+-SD
            this.meanSDWarningRadioBtnSet.Tag = QCOutOfControlRulePolicy.MeanSDWarningRule;
            this.meanSDWarningRadioNormal.Tag = QCOutOfControlStatusAction.Normal;
            this.meanSDWarningRadioWarning.Tag = QCOutOfControlStatusAction.Warning;
            this.meanSDWarningRadioStop.Tag = QCOutOfControlStatusAction.Stop;
            //失控规则
            this.meanSDOutOfControlRadioNormal.Tag = QCOutOfControlStatusAction.Normal;
            this.meanSDOutOfControlRadioWarning.Tag = QCOutOfControlStatusAction.Warning;
            this.meanSDOutOfControlRadioStop.Tag = QCOutOfControlStatusAction.Stop;
        }

        /// <summary>
        /// 加载质控失控设置ComboBox的Items
        /// </summary>
        private void LoadCmbQCOutOfControlPointSelectItems()
        {
            //质控失控设置
            this.qcOutOfControlPointSelectCbx.Items.Clear();
            // GetQCOutOfControlPointSelectComboboxItems builds new ItemContent objects on each
            // call, so these items are separate instances from the lists built later;
            // IsQCOutOfControlComboBoxInfoChanged therefore compares by ItemType rather than by
            // instance.
            this.qcOutOfControlPointSelectCbx.Items.AddRange(GetQCOutOfControlPointSelectComboboxItems().ToArray());
            // Index 0 is One, the first entry built by
            // GetQCOutOfControlPointSelectComboboxItems.
            this.qcOutOfControlPointSelectCbx.SelectedIndex = 0;
        }

        /// <summary>
        /// Returns a new two-item list on each call, One first and All second. None is not offered,
        /// so the load and compare code fall back when a stored value is not in this list.
        /// </summary>
        private List<ItemContent<QCOutOfControlStatusPointSelect>> GetQCOutOfControlPointSelectComboboxItems()
        {
            return new List<ItemContent<QCOutOfControlStatusPointSelect>>
            {
                new ItemContent<QCOutOfControlStatusPointSelect>(QCOutOfControlStatusPointSelect.One,ResManager.GetString("IDS_QC_SET_ONE_PER_DAY")),
                new ItemContent<QCOutOfControlStatusPointSelect>(QCOutOfControlStatusPointSelect.All,ResManager.GetString("IDS_SET_ALL")),
            };
        }

        /// <summary>
        /// Reloads every section from the server in a fixed order. Each method overwrites its
        /// controls, so calling this discards unsaved edits, as CanLeave does on No. Once the
        /// check-box handlers are attached, loading the sample analysis flags can trigger their
        /// mutual clearing.
        /// </summary>
        private void RefreshUI()
        {
            this.RefreshAuditorUI();
            this.RefreshTimeUI();
            this.RefreshEQCState();
            this.RefreshRuleOptions();
            this.RefreshSampleAnalyzeSpecification();
            this.RefreshPartialAudit();
            this.RefreshReportSpecification();
            this.RefreshLisOrderKeepDays();
            this.RefreshSearchSampleDays();
            this.RefreshQCOutOfControlSpecification();
            this.RefreshAutoCommentSpecification();
        }

        private void RefreshReportSpecification()
        {
            // A missing report specification shows the box unchecked.
            ReportSpecification reportSpecification = ClientServiceOP.Instance.ServerConfigService.GetReportSpecification();
            this.cbIsReportLatestResult.Checked = reportSpecification == null ? false : reportSpecification.IsReportLatestResult;
            // The report group stays hidden; RefreshPartialAudit hides it as well.
            this.gbReportResult.Visible = false;
        }

        /// <summary>
        /// Each check box is shown only with its own permission, although the whole sample analysis
        /// group is hidden a few steps later.
        /// </summary>
        private void RefreshSampleAnalyzeSpecification()
        {
            bool canConfigAutoReexam = ClientServiceOP.Instance.UserService.Validate(AuthCode.SetSampleAnlayzeConfig);
            this.chkAllowMultipleAutoRerun.Visible = canConfigAutoReexam;

            bool canSetAllSmear = ClientServiceOP.Instance.UserService.Validate(AuthCode.AllSmear);
            this.chkAllSmear.Visible = canSetAllSmear;

            bool canConfigReorderSample = ClientServiceOP.Instance.UserService.Validate(AuthCode.AllowReOrder);
            this.chkAllowReOrder.Visible = canConfigReorderSample;

            bool canConfigTinyWholeBloodReexam = ClientServiceOP.Instance.UserService.Validate(AuthCode.AllowTinyWholeBloodReexam);
            this.ckbAllowTinyWholeBloodReexam.Visible = canConfigTinyWholeBloodReexam;

            this.cbxAllowOriginModeReexam.Visible = ClientServiceOP.Instance.UserService.Validate(AuthCode.AllowOriginAnalyseModeReexam);

            bool canConfigStatisOfSpecFlags = ClientServiceOP.Instance.UserService.Validate(AuthCode.SetLisOrderKeepDays);

            this.gbSampleAnalyze.Visible = false;//样本分析隐藏
            // A missing specification leaves all five boxes unchecked.
            SampleAnalyzeSpecification sampleAnalyzeSpec = ClientServiceOP.Instance.ServerConfigService.GetSampleAnalyzeSpecification();
            this.chkAllSmear.Checked = sampleAnalyzeSpec == null ? false : sampleAnalyzeSpec.AllSmear;
            this.chkAllowMultipleAutoRerun.Checked = sampleAnalyzeSpec == null ? false : sampleAnalyzeSpec.AllowAutoReexamMultipleTimes;
            this.chkAllowReOrder.Checked = sampleAnalyzeSpec == null ? false : sampleAnalyzeSpec.AllowReOrder;
            this.ckbAllowTinyWholeBloodReexam.Checked = sampleAnalyzeSpec == null ? false : sampleAnalyzeSpec.AllowTinyWholeBloodReexam;

            // The origin-mode box is set last. With the handlers attached, a stored spec with both
            // reorder and origin mode true ends with only origin mode checked, because checking it
            // makes OnCbxOriginAnalyseModeCheckChanged clear chkAllowReOrder.
            this.cbxAllowOriginModeReexam.Checked = sampleAnalyzeSpec == null ? false : sampleAnalyzeSpec.AllowOriginAnalyseModeReexam;
        }

        /// <summary>
        /// The group is hidden, and a missing specification shows both boxes empty.
        /// </summary>
        private void RefreshAutoCommentSpecification()
        {
            this.gbAutoAddComment.Visible = false; 
            AutoCommentSpecification autoCommentSpec = ClientServiceOP.Instance.ServerConfigService.GetAutoCommentSpecification();
            this.tbReexamSampleAuditComment.Text = autoCommentSpec == null ? string.Empty : autoCommentSpec.ReexamSampleAutoComment;
            // The micro comment is passed through ResManager.GetStrOrId before display, while the
            // reexam comment is shown as stored; IsAutoCommentSpecificationChanged applies the
            // same lookup, so an untouched box compares equal.
            this.tbMicroSampleAuditComment.Text = autoCommentSpec == null ? string.Empty : ResManager.GetStrOrId(autoCommentSpec.MicroSampleAutoComment);
        }

        /// <summary>
        /// Sets the policy radio from IsEnabled and each tagged action radio from the stored
        /// action. If the policy is missing from cfg, the controls keep their current state.
        /// controlTagStatusPolicy is null for MeanSDOutOfControlRule, which has no radio of its own.
        /// </summary>
        private void RefreshQCOutOfControlRadioBtn(QCOufOfControlCfg cfg, QCOutOfControlRulePolicy controlPolicy, MRRadioButton controlTagStatusPolicy, Control.ControlCollection controlsTagStatusAction)
        {
            // Only the first entry for the policy is used, and cfg.OutOfControlSetInfos must not
            // be null.
            var controlTagPolicyFactoryRange = cfg.OutOfControlSetInfos.FirstOrDefault(i => i.OutOfControlRulePolicy == controlPolicy);
            if (controlTagPolicyFactoryRange == null)
            {
                return;
            }
            if (controlTagStatusPolicy != null)
            {
                controlTagStatusPolicy.Checked = controlTagPolicyFactoryRange.IsEnabled;
            }
            // Every tagged radio is set, checked when its tag equals the stored action and
            // unchecked otherwise. For example, a stored Warning checks the Warning radio and
            // clears Normal and Stop. Controls without an action tag are left alone.
            foreach (Control c in controlsTagStatusAction)
            {
                MRRadioButton rdo = c as MRRadioButton;
                if (rdo != null && rdo.Tag is QCOutOfControlStatusAction)
                {
                    rdo.Checked = IsOutOfControlActionSeclected(rdo, controlTagPolicyFactoryRange.OutOfControlStatusAction);
                }
            }
        }

        /// <summary>
        /// Picks the combo box entry whose ItemType matches the stored point selection.
        /// </summary>
        private void RefreshQCOutOfControlComboBox(QCOufOfControlCfg cfg)
        {
            List<ItemContent<QCOutOfControlStatusPointSelect>> comboBoxItems = GetQCOutOfControlPointSelectComboboxItems();
            ItemContent<QCOutOfControlStatusPointSelect> curQCSelItem = comboBoxItems.FirstOrDefault(item => item.ItemType == cfg.OutOfControlStatusPointSelect);
            // When the stored point selection is not in the list (for example None), the first
            // item is selected. That is One, as built in
            // GetQCOutOfControlPointSelectComboboxItems.
            this.qcOutOfControlPointSelectCbx.SelectedItem = curQCSelItem != null ? curQCSelItem : comboBoxItems.ElementAtOrDefault(0);
        }

        /// <summary>
        /// With no stored configuration, all QC controls keep their current state, which on first
        /// load is the designer state. Each policy is looked up by value in cfg, so the order of
        /// entries in the stored list does not matter.
        /// </summary>
        private void RefreshQCOutOfControlSpecification()
        {
            QCOufOfControlCfg cfg = ClientServiceOP.Instance.ServerConfigService.GetQCOufOfControlSpecification();
            if (cfg == null)
            {
                return;
            }

            //厂家偏差限
            this.RefreshQCOutOfControlRadioBtn(cfg, QCOutOfControlRulePolicy.RefLimitRule, this.refLimitSetRadioBtn, this.refLimitActionPanel.Controls);
            //Mean+-SD
            this.RefreshQCOutOfControlRadioBtn(cfg, QCOutOfControlRulePolicy.MeanSDWarningRule, this.meanSDWarningRadioBtnSet, this.meanSDWarningActionPanel.Controls);
            //失控规则
            this.RefreshQCOutOfControlRadioBtn(cfg, QCOutOfControlRulePolicy.MeanSDOutOfControlRule, null, this.meanSDOutOfControlActionPanel.Controls);
            //ComboBox
            this.RefreshQCOutOfControlComboBox(cfg);
        }

        /// <summary>
        /// Reads the flag from the DisplayConfigHelper instance rather than from the server config
        /// service; Save updates both when it changes.
        /// </summary>
        private void RefreshPartialAudit()
        {
            this.cbPartialAudited.Checked = DisplayConfigHelper.Instance.IsSupportPartialAudit;
            this.gbReportResult.Visible = false;
        }

        /// <summary>
        /// The visit range comes from viewModel, not from ruleOptions, so it is shown even when the
        /// options are missing. The finally block logs when the options were null or when any call
        /// here threw; an exception still propagates.
        /// </summary>
        private void RefreshRuleOptions()
        {
            RuleOptions ruleOptions =null;
            bool isValid = false;
            try
            {
                ruleOptions = ClientServiceOP.Instance.ServerConfigService.GetRuleOptions();
                txtVisitRange.Text = viewModel.VisitRange.ToString(CultureInfo.CurrentCulture);
                // Each field is shown only with its permission, though gbRuleSetup is hidden
                // below.
                bool canConfigVisitRange = ClientServiceOP.Instance.UserService.Validate(AuthCode.SetsVisitRange);
                txtVisitRange.Visible = canConfigVisitRange;
                lblVisitRangeTitle.Visible = canConfigVisitRange;
                lblVisitRangeUnit.Visible = canConfigVisitRange;

                // When the options are missing, the box is left empty, and ValidateRuleOptions
                // then keeps CanLeave from passing until a value is typed, whether or not the box
                // is visible.
                txtFirstTimeHitRange.Text = ruleOptions == null ? string.Empty : ruleOptions.FirstTimeHitRange.ToString(CultureInfo.CurrentCulture);
                bool canConfigFirstTimeHitRange = ClientServiceOP.Instance.UserService.Validate(AuthCode.SetFirstTimeHitRange);
                txtFirstTimeHitRange.Visible = canConfigFirstTimeHitRange;
                this.lblFirstTimeHitRange.Visible = canConfigFirstTimeHitRange;
                this.lblFirstTimeHitRangeBounds.Visible = canConfigFirstTimeHitRange;

                bool canConfigRuleShowDetail = ClientServiceOP.Instance.UserService.Validate(AuthCode.RuleDetailShow);
                // Missing options show the detail box unchecked.
                cbRuleDetailShow.Checked = ruleOptions == null ? false : ruleOptions.IsRuleShowDetail;
                cbRuleDetailShow.Visible = canConfigRuleShowDetail;
                this.gbRuleSetup.Visible = false;//规则设置隐藏
                isValid = ruleOptions != null;
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfoIf(!isValid, "OthersSetup.RefreshRuleOptions:fail, options is {0}.", ruleOptions);
            }
        }

        /// <summary>
        /// The stored TimeSpan is added to today's date so that the picker, which shows time only,
        /// can display it. For a stored 06:30 the picker holds today at 06:30. Only TimeOfDay is
        /// read back, so the date part never matters.
        /// </summary>
        private void RefreshTimeUI()
        {
            oldFreshTime = ClientServiceOP.Instance.ServerConfigService.GetFreshTime();
            dtpFreshTime.Value = DateTimeHelper.Now.Date.Add(oldFreshTime);
            bool canConfigFreshTime = ClientServiceOP.Instance.UserService.Validate(AuthCode.OtherSet);
            // RefreshSearchSampleDays sets the same group's visibility from the same OtherSet
            // permission.
            gbOther.Visible = canConfigFreshTime;//自动刷新时间隐藏
        }

        /// <summary>
        /// The group is hidden, and a null model leaves the check box as it was.
        /// </summary>
        private void RefreshEQCState()
        {
            gbcSetEQC.Visible = false;//室间质评隐藏
            HCPModel eqcInfo = ClientServiceOP.Instance.HCPManagerService.LoadHCP();
            if (eqcInfo != null)
            {
                // Compared again with a freshly loaded model in IsEQCStateChanged.
                cbxSetEQC.Checked = eqcInfo.EQCState;
            }
        }

        /// <summary>
        /// 刷新自动工作用户界面
        /// </summary>
        private void RefreshAuditorUI()
        {
            // Clearing first keeps repeated refreshes, such as the one in OnEnter, from adding
            // duplicate rows.
            dgvAutoAuditer.Rows.Clear();
            // The stored auditor's login name, compared exactly with each user's UserName below.
            string auto = ClientServiceOP.Instance.ServerConfigService.QueryAutoAuditor();

            UserInfo[] users = ClientServiceOP.Instance.UserService.QueryAllManualAddUsers();

            // With no users the grid stays empty, oldAuditor keeps its earlier value, and the
            // resize and hiding steps below are skipped.
            if (users == null)
            {
                return;
            }
            for (int i = 0; i < users.Length; i++)
            {
                // Only Normal and Admin users are offered as auto auditors.
                if (users[i].Role == UserRole.Normal || users[i].Role == UserRole.Admin)
                {
                    // Each row gets Selected when its UserName equals the stored name and
                    // NoSelected otherwise.
                    SelectedStatus status = auto == users[i].UserName ? SelectedStatus.Selected : SelectedStatus.NoSelected;
                    // Values follow the column order set in the constructor: status, login name,
                    // then Signature under the user name header and the comments passed through
                    // GetStrOrId.
                    this.dgvAutoAuditer.Rows.Add(new object[] { status, users[i].UserName, users[i].Signature, ResManager.GetStrOrId(users[i].Comments) });
                    // The row keeps its UserInfo in Tag.
                    this.dgvAutoAuditer.Rows[dgvAutoAuditer.RowCount - 1].Tag = users[i];
                    if (status == SelectedStatus.Selected)
                    {
                        // This becomes the baseline that IsChanged and Save compare the current
                        // selection against.
                        oldAuditor = users[i].UserName;
                    }
                }
            }

            // The width is the sum of the column widths plus 18 pixels. With widths 30, 120, 120
            // and 140 the grid becomes 428 wide, and its height is unchanged.
            int width = dgvAutoAuditer.Columns.Cast<DataGridViewColumn>().Sum(column => column.Width);
            dgvAutoAuditer.Size = new Size(width + 18, dgvAutoAuditer.Height);
            
            gbxSelectUser.Visible = false;

        }
        /// <summary>
        /// 刷新LIS订单保留的天数
        /// </summary>
        private void RefreshLisOrderKeepDays()
        {
            // Keep-days controls are shown only with the SetLisOrderKeepDays permission.
            bool canConfigReorderSample = ClientServiceOP.Instance.UserService.Validate(AuthCode.SetLisOrderKeepDays);
            // The stored number is shown even when the controls are hidden;
            // IsLisOrderKeepDayChanged parses it back.
            this.txtDaysToKeepLisOrder.Text = ClientServiceOP.Instance.ServerConfigService.GetDaysToKeepLisOrder().ToString();
            this.lblLisOrderKeepDays.Visible = canConfigReorderSample;
            this.lblLisOrderKeepDaysBounds.Visible = canConfigReorderSample;
            this.txtDaysToKeepLisOrder.Visible = canConfigReorderSample;
        }

        private void RefreshSearchSampleDays()
        {
            // The stored number is written into the box, and IsSearchSampleRangeChanged parses it
            // back.
            this.txtSearchSampleRange.Text = ClientServiceOP.Instance.ServerConfigService.GetSearchSampleRange().ToString();

            bool canConfigFreshTime = ClientServiceOP.Instance.UserService.Validate(AuthCode.OtherSet);
            this.gbOther.Visible = canConfigFreshTime;//自动刷新时间隐藏
        }

        /// <summary>
        /// 选中行
        /// </summary>
        private void SetRadioButtonValue(MRDataGridViewRadiobuttonCell cell)
        {
            // The cell value must be a SelectedStatus, or the cast throws. The clicked cell is
            // already Selected here, so the flipped value is NoSelected and every other row is
            // cleared. Exactly one row stays selected.
            SelectedStatus value = (SelectedStatus)cell.Value;
            value = value == SelectedStatus.Selected ? SelectedStatus.NoSelected : SelectedStatus.Selected;

            // Cells are compared with Equals, so only the clicked cell keeps its value. Every
            // row's colSeleced cell must be an MRDataGridViewRadiobuttonCell.
            for (int i = 0; i < this.dgvAutoAuditer.Rows.Count; i++)
            {
                MRDataGridViewRadiobuttonCell curCell = dgvAutoAuditer.Rows[i].Cells[colSeleced] as MRDataGridViewRadiobuttonCell;
                if (!curCell.Equals(cell))
                {
                    curCell.Value = value;
                }
            }
        }

        /// <summary>
        /// Handles clicks on the selection column. Header clicks, which have RowIndex -1, and other
        /// column types are ignored, and disabled cells are skipped. Clicking a row that is already
        /// selected does nothing, so the selection cannot be cleared by clicking. For example, with
        /// A selected, clicking B marks B and SetRadioButtonValue clears A.
        /// </summary>
        private void OnAutoAuditerCellClick(object sender, DataGridViewCellEventArgs e)
        {
            DataGridViewColumn column = dgvAutoAuditer.Columns[e.ColumnIndex];
            if (e.RowIndex >= 0 && column is DataGridViewCheckBoxColumn)
            {
                // A null cell, meaning a cell that is not a radio cell, falls through both checks
                // and changes nothing.
                MRDataGridViewRadiobuttonCell cell = dgvAutoAuditer.Rows[e.RowIndex].Cells[e.ColumnIndex] as MRDataGridViewRadiobuttonCell;
                if (cell != null && !cell.Enabled)
                {
                    return;
                }
                // The cell value must be a SelectedStatus for this cast.
                if (cell != null && (SelectedStatus)cell.Value == SelectedStatus.NoSelected)
                {
                    cell.Value = SelectedStatus.Selected;
                    SetRadioButtonValue(cell);
                }
            }
        }

        /// <summary>
        /// Returns true if any section differs from its stored value. Because of ||, every later
        /// check is skipped once one has reported a change, so the server calls after the first
        /// difference are not made. Texts are compared as strings: a visit range stored as 7 and
        /// typed as 07 counts as changed.
        /// </summary>
        private bool IsChanged()
        {
            bool isChanged = false;

            string old = viewModel.VisitRange.ToString(CultureInfo.CurrentCulture);
            string cur = txtVisitRange.Text;
            isChanged = old != cur;

            // An empty string means no row is selected; it differs from oldAuditor whenever a
            // stored auditor was found.
            string auditor = FindCurSetAuditor();
            isChanged = isChanged || auditor != this.oldAuditor;

            this.lblFreshTime.Focus();//select next tab to char0, make cursor leaves time combox
            // The picker date is ignored; only the time of day is compared.
            isChanged = isChanged || (dtpFreshTime.Value.TimeOfDay != oldFreshTime);
            isChanged = isChanged || IsEQCStateChanged();
            isChanged = isChanged || IsRuleOptionsChanged();
            isChanged = isChanged || this.IsSampleAnalyzeSpecificationChanged();
            isChanged = isChanged || this.IsPartialAuditChanged();
            isChanged = isChanged || this.IsLisOrderKeepDayChanged();
            isChanged = isChanged || this.IsReportSpecificationChanged();
            isChanged = isChanged || this.IsSearchSampleRangeChanged();
            isChanged = isChanged || this.IsQCOutOfControlSpecificationChange();
            isChanged = isChanged || this.IsAutoCommentSpecificationChanged();

            return isChanged;
        }

        /// <summary>
        /// A missing HCP model counts as unchanged. The finally block logs when the model was null
        /// or a call threw, the same pattern the other change checks below use.
        /// </summary>
        private bool IsEQCStateChanged()
        {
            bool isValid = false;
            HCPModel model = null;
            try
            {
                model = ClientServiceOP.Instance.HCPManagerService.LoadHCP();
                if (model == null)
                {
                    return false;
                }
                bool isChanged = model.EQCState != cbxSetEQC.Checked;
                isValid = true;
                return isChanged;
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfoIf(!isValid, "OthersSetup.IsEQCStateChanged:fail, model is {0}.", model);
            }
        }

        /// <summary>
        /// A missing specification counts as unchanged, though Save writes the report specification
        /// whatever this check returns.
        /// </summary>
        private bool IsReportSpecificationChanged()
        {
            ReportSpecification currentSpecification = null;
            bool isValid = false;
            try
            {
                currentSpecification = ClientServiceOP.Instance.ServerConfigService.GetReportSpecification();
                if (currentSpecification == null)
                {
                    return false;
                }
                bool isChanged = this.cbIsReportLatestResult.Checked != currentSpecification.IsReportLatestResult;
                isValid = true;
                return isChanged;
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfoIf(!isValid, "OthersSetup.IsReportSpecificationChanged:fail, currentSpecification is {0}.", currentSpecification);
            }
        }

        /// <summary>
        /// The five check boxes are compared with the stored flags. A missing specification counts
        /// as unchanged, so Save skips SetSampleAnalyzeSpecification.
        /// </summary>
        private bool IsSampleAnalyzeSpecificationChanged()
        {
            SampleAnalyzeSpecification currentSpecification = null;
            bool isValid = false;
            try
            {
                currentSpecification = ClientServiceOP.Instance.ServerConfigService.GetSampleAnalyzeSpecification();
                if (currentSpecification == null)
                {
                    return false;
                }
                bool isChanged = this.chkAllSmear.Checked != currentSpecification.AllSmear
                    || this.chkAllowMultipleAutoRerun.Checked != currentSpecification.AllowAutoReexamMultipleTimes
                    || this.chkAllowReOrder.Checked != currentSpecification.AllowReOrder
                    || this.ckbAllowTinyWholeBloodReexam.Checked != currentSpecification.AllowTinyWholeBloodReexam
                    || this.cbxAllowOriginModeReexam.Checked != currentSpecification.AllowOriginAnalyseModeReexam;
                isValid = true;
                return isChanged;
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfoIf(!isValid, "OthersSetup.IsSampleAnalyzeSpecificationChanged:fail, currentSpecification is {0}.", currentSpecification);
            }
        }

        /// <summary>
        /// The box text is compared untrimmed, while SaveAutoCommentSpecification trims. Typing a
        /// trailing space therefore reports a change, and the trimmed text is what gets saved.
        /// </summary>
        private bool IsAutoCommentSpecificationChanged()
        {
            AutoCommentSpecification currentSpecification = null;
            bool isValid = false;
            try
            {
                currentSpecification = ClientServiceOP.Instance.ServerConfigService.GetAutoCommentSpecification();
                if (currentSpecification == null)
                {
                    return false;
                }
                bool isChanged = this.tbMicroSampleAuditComment.Text != ResManager.GetStrOrId(currentSpecification.MicroSampleAutoComment) 
                    || this.tbReexamSampleAuditComment.Text != currentSpecification.ReexamSampleAutoComment;
                isValid = true;
                return isChanged;
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfoIf(!isValid, "OthersSetup.IsAutoCommentSpecificationChanged:fail, currentSpecification is {0}.", currentSpecification);
            }
        }

        /// <summary>
        /// Compares one policy's controls with its stored entry and stops at the first difference.
        /// The enable radio is compared only when one is given. Then each tagged action radio's
        /// Checked is compared with whether its tag equals the stored action. For example, with
        /// Stop stored and Warning checked, the Warning radio is checked but tagged differently, so
        /// the result is true.
        /// </summary>
        private bool IsQCOutOfControlPolicyActionInfoChanged(QCOufOfControlCfg cfg, QCOutOfControlRulePolicy controlPolicy, MRRadioButton controlTagStatusPolicy, Control.ControlCollection controlsTagStatusAction)
        {
            var controlTagPolicyFactoryRange = cfg.OutOfControlSetInfos.FirstOrDefault(i => i.OutOfControlRulePolicy == controlPolicy);
            if (controlTagPolicyFactoryRange == null)
            {
                //默认显示为新建的一个控制类型来处理
                return true;
            }

            bool isPolicyInfoChanged = false;
            if (controlTagStatusPolicy != null)
            {
                // The enable state is compared first, and a difference there returns without
                // looking at the actions.
                isPolicyInfoChanged = controlTagStatusPolicy.Checked != controlTagPolicyFactoryRange.IsEnabled;
                if (isPolicyInfoChanged)
                {
                    return true;
                }
            }

            bool isActionInfoChanged = false;
            foreach (Control c in controlsTagStatusAction)
            {
                MRRadioButton rdo = c as MRRadioButton;
                if (rdo != null && rdo.Tag is QCOutOfControlStatusAction)
                {
                    isActionInfoChanged = rdo.Checked != IsOutOfControlActionSeclected(rdo, controlTagPolicyFactoryRange.OutOfControlStatusAction);
                    if (isActionInfoChanged)
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Both the stored value and the current selection fall back to a None item when absent, so
        /// absent on both sides compares equal. Stored All with All selected gives false. A stored
        /// None with One selected, which is the state RefreshQCOutOfControlComboBox produces for
        /// None, gives true.
        /// </summary>
        private bool IsQCOutOfControlComboBoxInfoChanged(QCOufOfControlCfg cfg)
        {
            var cbxDefaultItemValue = new ItemContent<QCOutOfControlStatusPointSelect>(QCOutOfControlStatusPointSelect.None, string.Empty);
            List<ItemContent<QCOutOfControlStatusPointSelect>> comboBoxItems = GetQCOutOfControlPointSelectComboboxItems();
            ItemContent<QCOutOfControlStatusPointSelect> curQCSelItem = comboBoxItems.FirstOrDefault(item => item.ItemType == cfg.OutOfControlStatusPointSelect);
            if (null == curQCSelItem)
            {
                curQCSelItem = cbxDefaultItemValue;
            }
            var cbxItemS = this.qcOutOfControlPointSelectCbx.SelectedItem as ItemContent<QCOutOfControlStatusPointSelect>;
            if (null == cbxItemS)
            {
                cbxItemS = cbxDefaultItemValue;
            }
            // Only ItemType is compared, so the fresh instances built above never need to be the
            // same objects as the combo box items.
            return curQCSelItem.ItemType != cbxItemS.ItemType;
        }

        /// <summary>
        /// A missing configuration counts as unchanged. Policies are checked in the order
        /// RefLimitRule, MeanSDWarningRule, MeanSDOutOfControlRule, and the combo box is checked
        /// only when none of them differ. Any difference makes Save rewrite the whole
        /// configuration.
        /// </summary>
        private bool IsQCOutOfControlSpecificationChange()
        {
            QCOufOfControlCfg currentSpecification = null;
            bool isValid = false;
            try
            {
                currentSpecification = ClientServiceOP.Instance.ServerConfigService.GetQCOufOfControlSpecification();
                if (currentSpecification == null)
                {
                    return false;
                }

                //厂家偏差限
                bool isFactoryRangeInfoChanged = this.IsQCOutOfControlPolicyActionInfoChanged(currentSpecification, QCOutOfControlRulePolicy.RefLimitRule,
                    this.refLimitSetRadioBtn, this.refLimitActionPanel.Controls);
                //Mean+-SD
                isFactoryRangeInfoChanged = isFactoryRangeInfoChanged || this.IsQCOutOfControlPolicyActionInfoChanged(currentSpecification, QCOutOfControlRulePolicy.MeanSDWarningRule,
                    this.meanSDWarningRadioBtnSet, this.meanSDWarningActionPanel.Controls);
                //失控规则
                isFactoryRangeInfoChanged = isFactoryRangeInfoChanged || this.IsQCOutOfControlPolicyActionInfoChanged(currentSpecification, QCOutOfControlRulePolicy.MeanSDOutOfControlRule,
                    null, this.meanSDOutOfControlActionPanel.Controls);

                //ComboBox
                bool isComboBoxItemInfoChanged = isFactoryRangeInfoChanged || this.IsQCOutOfControlComboBoxInfoChanged(currentSpecification);

                bool isChanged = isComboBoxItemInfoChanged;

                isValid = true;

                return isChanged;
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfoIf(!isValid, "OthersSetup.IsQCOutOfControlSpecificationChange:fail, currentSpecification is {0}.", currentSpecification);
            }
        }

        /// <summary>
        /// Compared with the cached DisplayConfigHelper flag, not with a fresh server read.
        /// </summary>
        private bool IsPartialAuditChanged()
        {
            return this.cbPartialAudited.Checked != DisplayConfigHelper.Instance.IsSupportPartialAudit;
        }

        /// <summary>
        /// Both fields are compared as text formatted with the current culture. A typed " 15 "
        /// against a stored 15 counts as changed, and SaveRuleOptions then parses it to 15.
        /// </summary>
        private bool IsRuleOptionsChanged()
        {
            RuleOptions ruleOptions = null;
            bool isValid = false;
            try
            {
                ruleOptions = ClientServiceOP.Instance.ServerConfigService.GetRuleOptions();
                if (ruleOptions == null)
                {
                    return false;
                }
                string oldFirst = ruleOptions.FirstTimeHitRange.ToString(CultureInfo.CurrentCulture);
                bool oldRuleShowDetail = ruleOptions.IsRuleShowDetail;

                bool isChanged = oldFirst != txtFirstTimeHitRange.Text
                    || oldRuleShowDetail != cbRuleDetailShow.Checked;
                isValid = true;
                return isChanged;
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfoIf(!isValid, "OthersSetup.IsRuleOptionsChanged:fail, options is {0}.", ruleOptions);
            }
        }

        /// <summary>
        /// Text that does not parse counts as unchanged and is logged, because isValid stays false.
        /// The method returns true only for a parsed number that differs from the stored one, for
        /// example stored 2 and typed 1.
        /// </summary>
        private bool IsLisOrderKeepDayChanged()
        {
            bool isValid = false;
            int daysToKeepLisOrder = 0;
            try
            {
                daysToKeepLisOrder = ClientServiceOP.Instance.ServerConfigService.GetDaysToKeepLisOrder();
                int firstTimeHitRange = 0;
                bool isSampleRange = int.TryParse(this.txtDaysToKeepLisOrder.Text, out firstTimeHitRange);
                if (!isSampleRange)
                {
                    return false;
                }
                bool isChanged = daysToKeepLisOrder != firstTimeHitRange;
                isValid = true;
                return isChanged;
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfoIf(!isValid, "OthersSetup.IsLisOrderKeepDayChanged:fail, orderKeepDays is {0}.", daysToKeepLisOrder);
            }
        }

        /// <summary>
        /// Same pattern for the search range: stored 3 and typed 3 gives false, and text that does
        /// not parse also gives false.
        /// </summary>
        private bool IsSearchSampleRangeChanged()
        {
            bool isValid = false;
            int range = 0;
            try
            {
                range = ClientServiceOP.Instance.ServerConfigService.GetSearchSampleRange();
                int firstTimeHitRange = 0;
                bool isSampleRange = int.TryParse(this.txtSearchSampleRange.Text, out firstTimeHitRange);
                if (!isSampleRange)
                {
                    return false;
                }
                bool isChanged = firstTimeHitRange != range;
                isValid = true;
                return isChanged;
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfoIf(!isValid, "OthersSetup.IsLisOrderKeepDayChanged:fail, currentSearchRange is {0}.", range);
            }
        }

        /// <summary>
        /// Only emptiness is checked, in the order visit range, first-hit range, keep days, search
        /// range; the first empty box gets a tip and ends the check. A box holding only spaces
        /// passes here, and number format is left to the parsing in Save and the change checks.
        /// </summary>
        private bool ValidateInput()
        {
            string strSampleDays = txtVisitRange.Text;
            if (string.IsNullOrEmpty(strSampleDays))
            {
                MRMsgTipsHelp.Instance.ShowTips(txtVisitRange, ResManager.GetString("IDS_SET_CANNOT_EMPTY"));
                return false;
            }

            if (!this.ValidateRuleOptions())
            {
                return false;
            }

            strSampleDays = this.txtDaysToKeepLisOrder.Text;
            if (string.IsNullOrEmpty(strSampleDays))
            {
                MRMsgTipsHelp.Instance.ShowTips(txtDaysToKeepLisOrder, ResManager.GetString("IDS_SET_CANNOT_EMPTY"));
                return false;
            }

            strSampleDays = this.txtSearchSampleRange.Text;
            if (string.IsNullOrEmpty(strSampleDays))
            {
                MRMsgTipsHelp.Instance.ShowTips(txtSearchSampleRange, ResManager.GetString("IDS_SET_CANNOT_EMPTY"));
                return false;
            }

            return true;
        }

        /// <summary>
        /// Rejects only an empty first-hit box, and the box is checked even when its permission
        /// hides it.
        /// </summary>
        private bool ValidateRuleOptions()
        {
            string firstTimeHitRange = this.txtFirstTimeHitRange.Text;
            if (string.IsNullOrEmpty(firstTimeHitRange))
            {
                MRMsgTipsHelp.Instance.ShowTips(txtFirstTimeHitRange, ResManager.GetString("IDS_SET_CANNOT_EMPTY"));
                return false;
            }
            return true;
        }

        /// <summary>
        /// Writes every section and returns true only if all writes succeed. If the visit range
        /// does not parse, it returns false before anything is written. Otherwise each step runs
        /// even after an earlier failure, so a false result can leave some sections saved. The EQC
        /// model and report specification are always written; the other sections only when they
        /// differ. The oldAuditor and oldFreshTime baselines are not updated here.
        /// </summary>
        private bool Save()
        {
            string strSampleDays = this.txtVisitRange.Text;
            int newSampleDays;
            if (!int.TryParse(strSampleDays, out newSampleDays))
            {
                return false;
            }

            // The visit range goes through the view model rather than the server config service.
            bool isSave1 = viewModel.SetVisitTimeRange(newSampleDays);

            string newAuditor = FindCurSetAuditor();
            // || skips SetAutoAuditor when the selection equals the baseline; an empty newAuditor,
            // meaning no row is selected, is sent as it is.
            bool isSave2 = newAuditor == this.oldAuditor || ClientServiceOP.Instance.ServerConfigService.SetAutoAuditor(newAuditor);

            TimeSpan newFreshTime = dtpFreshTime.Value.TimeOfDay;
            // Same short-circuit for the refresh time: SetFreshTime runs only when the time of day
            // differs from oldFreshTime.
            bool isSave3 = newFreshTime == oldFreshTime || ClientServiceOP.Instance.ServerConfigService.SetFreshTime(newFreshTime);
            // A new HCPModel carrying only the check box state is passed to EditHCP on every save.
            HCPModel hcpEqcModel = new HCPModel(cbxSetEQC.Checked);
            hcpEqcModel.EQCState = cbxSetEQC.Checked;
            bool isSave4 = ClientServiceOP.Instance.HCPManagerService.EditHCP(hcpEqcModel);

            bool isSave5 = true;
            // Each change check reads the stored value from the server again just before deciding
            // to write.
            if (this.IsRuleOptionsChanged())
            {
                isSave5 = SaveRuleOptions();
            }

            bool isSave6 = true;
            if (this.IsSampleAnalyzeSpecificationChanged())
            {
                isSave6 = SaveSampleAnalyzeSpecification();
            }

            bool isSave8 = true;
            if (this.IsQCOutOfControlSpecificationChange())
            {
                isSave8 = SaveQCOutOfControlSpecification();
            }

            bool isSave9 = true;
            if (this.IsPartialAuditChanged())
            {
                // The server flag is written first, and then the DisplayConfigHelper copy, which
                // IsPartialAuditChanged compares against, is updated.
                isSave9 = ClientServiceOP.Instance.ServerConfigService.UpdateDisplayPartialAudit(this.cbPartialAudited.Checked);
                DisplayConfigHelper.Instance.UpdatePartialAudit();
            }

            // Written on every save, with no change check.
            bool isSave10 = this.SaveReportSpecification();

            bool isSave11 = true;
            // Entered only for a parsed value that differs from the stored one; the text is parsed
            // again to get the number to send.
            if (this.IsLisOrderKeepDayChanged())
            {
                int firstTimeHitRange = 0;
                bool isSampleRange = int.TryParse(this.txtDaysToKeepLisOrder.Text, out firstTimeHitRange);
                if (isSampleRange)
                {
                    isSave11 = ClientServiceOP.Instance.ServerConfigService.SetDaysToKeepLisOrder(firstTimeHitRange);
                }
                else
                {
                    isSave11 = false;
                }
            }
            bool isSave12 = true;
            if (this.IsSearchSampleRangeChanged())
            {
                int firstTimeHitRange = 0;
                bool isSampleRange = int.TryParse(this.txtSearchSampleRange.Text, out firstTimeHitRange);
                if (isSampleRange)
                {
                    isSave12 = ClientServiceOP.Instance.ServerConfigService.SetSearchSampleRange(firstTimeHitRange);
                }
                else
                {
                    isSave12 = false;
                }
            }
            bool isSave13 = true;
            if (this.IsAutoCommentSpecificationChanged())
            {
                isSave13 = this.SaveAutoCommentSpecification();
            }
            // All twelve step results must be true for Save, and so for CanLeave on Yes, to
            // succeed.
            return isSave1 && isSave2 && isSave3 && isSave4 && isSave5 && isSave6 && isSave9 && isSave10 && isSave11 && isSave12 && isSave8 && isSave13;
        }

        /// <summary>
        /// Always builds and sends a new specification from the check box. The log fires on a false
        /// result or an exception.
        /// </summary>
        private bool SaveReportSpecification()
        {
            bool isReportLatestResult = false;
            bool setRes = false;
            bool isValid = false;
            try
            {
                isReportLatestResult = this.cbIsReportLatestResult.Checked;
                ReportSpecification newSpecification = new ReportSpecification
                {
                    IsReportLatestResult = isReportLatestResult
                };
                setRes = ClientServiceOP.Instance.ServerConfigService.SetReportSpecification(newSpecification);
                isValid = setRes;
                return setRes;
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfoIf(!isValid, "OthersSetup.SaveReportSpecification:fail, isReportLatestResult is {0}, setRes is {1}.", isReportLatestResult, setRes);
            }
        }

        /// <summary>
        /// Copies the five check boxes into a new specification. The locals are declared outside
        /// try so that the finally log can report them after a failure.
        /// </summary>
        private bool SaveSampleAnalyzeSpecification()
        {
            bool allSmear = false;
            bool allowMultipleAutoRerun = false;
            bool allowReOrder = false;
            bool allowTinyWholeBloodReexam = false;
            bool allowOriginAnalyseModeReexam = false;
            bool setRes = false;
            bool isValid = false;
            try
            {
                allSmear = this.chkAllSmear.Checked;
                allowMultipleAutoRerun = this.chkAllowMultipleAutoRerun.Checked;
                allowReOrder = this.chkAllowReOrder.Checked;
                allowTinyWholeBloodReexam = this.ckbAllowTinyWholeBloodReexam.Checked;
                allowOriginAnalyseModeReexam = this.cbxAllowOriginModeReexam.Checked;
                SampleAnalyzeSpecification newSpecification = new SampleAnalyzeSpecification
                {
                    AllSmear = allSmear,
                    AllowAutoReexamMultipleTimes = allowMultipleAutoRerun,
                    AllowReOrder = allowReOrder,
                    AllowTinyWholeBloodReexam = allowTinyWholeBloodReexam,
                    AllowOriginAnalyseModeReexam = allowOriginAnalyseModeReexam
                };
                setRes = ClientServiceOP.Instance.ServerConfigService.SetSampleAnalyzeSpecification(newSpecification);
                isValid = setRes;
                return setRes;
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfoIf(!isValid, "OthersSetup.SaveSampleAnalyzeSpecification:fail, allSmear is {0}, allowMultipleAutoRerun is {1}, allowReOrder is {2}, allowTinyWholeBloodReexam is {3}, setRes is {4}.",
                    allSmear, allowMultipleAutoRerun, allowReOrder, allowTinyWholeBloodReexam, setRes);
            }
        }

        /// <summary>
        /// Both comments are trimmed before sending. The log fires when the write returns false or
        /// throws, with isSaveSuccess as the only success flag.
        /// </summary>
        private bool SaveAutoCommentSpecification()
        {
            bool isSaveSuccess = false;
            string reexamSampleComment = string.Empty;
            string microSampleComment = string.Empty;
            try
            {
                reexamSampleComment = this.tbReexamSampleAuditComment.Text.Trim();
                microSampleComment = this.tbMicroSampleAuditComment.Text.Trim();
                AutoCommentSpecification newSpecification = new AutoCommentSpecification
                {
                    ReexamSampleAutoComment = reexamSampleComment,
                    MicroSampleAutoComment = microSampleComment
                };
                isSaveSuccess = ClientServiceOP.Instance.ServerConfigService.SetAutoCommentSpecification(newSpecification);

                return isSaveSuccess;
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfoIf(!isSaveSuccess, "OtherSetup.SaveAutoCommentSpecification: fail, reexamSampleComment ={0}, microSampleComment={1}, isSuccess={2}.",
                    reexamSampleComment, microSampleComment, isSaveSuccess);
            }
        }

        /// <summary>
        /// 保存质控失控设置
        /// </summary>
        /// <returns></returns>
        private bool SaveQCOutOfControlSpecification()
        {
            // Rebuilds the whole configuration from the controls instead of patching the stored
            // one.
            bool isSaveSuccess = false;
            var comboboxItem = this.qcOutOfControlPointSelectCbx.SelectedItem as ItemContent<QCOutOfControlStatusPointSelect>;
            // With no selected item, the point selection is saved as None.
            QCOutOfControlStatusPointSelect outOfControlStatusPointSelect = null != comboboxItem ? comboboxItem.ItemType : QCOutOfControlStatusPointSelect.None;

            // IsEnabled comes from the policy radio, and the action from whichever radio in the
            // panel is checked, or None when no radio is checked.
            QCOufOfControlSetInfo setRefLimitInfo = new QCOufOfControlSetInfo
            {
                IsEnabled = this.refLimitSetRadioBtn.Checked,
                OutOfControlRulePolicy = QCOutOfControlRulePolicy.RefLimitRule,
                OutOfControlStatusAction = this.GetSelectQCOutOfControlStatusAction(this.refLimitActionPanel.Controls)
            };

            QCOufOfControlSetInfo setMeanSD = new QCOufOfControlSetInfo
            {
                IsEnabled = this.meanSDWarningRadioBtnSet.Checked,
                OutOfControlRulePolicy = QCOutOfControlRulePolicy.MeanSDWarningRule,
                OutOfControlStatusAction = this.GetSelectQCOutOfControlStatusAction(this.meanSDWarningActionPanel.Controls)
            };

            QCOufOfControlSetInfo setOutOfStatus = new QCOufOfControlSetInfo
            {
                IsEnabled = this.meanSDWarningRadioBtnSet.Checked,
                OutOfControlRulePolicy = QCOutOfControlRulePolicy.MeanSDOutOfControlRule,
                OutOfControlStatusAction = this.GetSelectQCOutOfControlStatusAction(this.meanSDOutOfControlActionPanel.Controls)
            };

            // The three policy entries are written in the order RefLimitRule, MeanSDWarningRule,
            // MeanSDOutOfControlRule.
            // This class reads them back by policy, not by position.
            QCOufOfControlCfg qcOufOfControlAllSetInfo = new QCOufOfControlCfg
            {
                OutOfControlStatusPointSelect = outOfControlStatusPointSelect,
                OutOfControlSetInfos = new List<QCOufOfControlSetInfo> { setRefLimitInfo, setMeanSD, setOutOfStatus }
            };

            // The result of the server write is returned without logging.
            isSaveSuccess = ClientServiceOP.Instance.ServerConfigService.SetQCOufOfControlSpecification(qcOufOfControlAllSetInfo);

            return isSaveSuccess;
        }

        /// <summary>
        /// Returns the tag of the first checked radio in the collection. It returns None when no
        /// radio is checked or when the checked one has no action tag. Every control in the
        /// collection must be an MRRadioButton, as in the three action panels built in
        /// InitializeComponent.
        /// </summary>
        private QCOutOfControlStatusAction GetSelectQCOutOfControlStatusAction(Control.ControlCollection controls)
        {
            foreach (Control c in controls)
            {
                MRRadioButton rdo = c as MRRadioButton;
                if (rdo.Checked)
                {
                    if (rdo.Tag is QCOutOfControlStatusAction)
                    {
                        return (QCOutOfControlStatusAction)rdo.Tag;
                    }
                    else
                    {
                        return QCOutOfControlStatusAction.None;
                    }
                }
            }
            return QCOutOfControlStatusAction.None;
        }

        /// <summary>
        /// True only for an MRRadioButton whose Tag is a QCOutOfControlStatusAction equal to the
        /// given action. Other controls and untagged radios give false.
        /// </summary>
        private bool IsOutOfControlActionSeclected(Control control, QCOutOfControlStatusAction autualAction)
        {
            MRRadioButton rdo = control as MRRadioButton;
            if (rdo == null)
            {
                return false;
            }
            return rdo.Tag is QCOutOfControlStatusAction && (QCOutOfControlStatusAction)rdo.Tag == autualAction;
        }

        /// <summary>
        /// Parses the first-hit text and writes it together with the detail flag. A failed parse
        /// returns false before any server call. Every value the log reports is kept outside try so
        /// that a failure still shows it.
        /// </summary>
        private bool SaveRuleOptions()
        {
            string firstTimeHitRangeText = string.Empty;
            bool tryParseFirstTimeHitRangeRes = false;
            bool setRuleOptionsRes = false;
            bool isValid = false;

            try
            {
                firstTimeHitRangeText = this.txtFirstTimeHitRange.Text;
                int firstTimeHitRange = 0;
                // Under NumberStyles.Any with the current culture, both "15" and " 15 " give 15,
                // while text such as "abc" fails and is logged.
                tryParseFirstTimeHitRangeRes = int.TryParse(firstTimeHitRangeText, NumberStyles.Any, CultureInfo.CurrentCulture, out firstTimeHitRange);
                if (!tryParseFirstTimeHitRangeRes)
                {
                    return false;
                }

                RuleOptions ruleOptions = new RuleOptions
                {
                    FirstTimeHitRange = firstTimeHitRange,
                    IsRuleShowDetail = cbRuleDetailShow.Checked
                };
                // Success depends only on the server write, so isValid follows its result.
                setRuleOptionsRes = ClientServiceOP.Instance.ServerConfigService.SetRuleOptions(ruleOptions);
                isValid = setRuleOptionsRes;
                return setRuleOptionsRes;
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfoIf(!isValid, "OthersSetup.SaveRuleOptions:fail, firstTimeHitRangeText is {0}, tryParseFirstTimeHitRangeRes is {1}, setRuleOptionsRes is {2}, isRuleShowDetail is {3}.",
                    firstTimeHitRangeText, tryParseFirstTimeHitRangeRes, setRuleOptionsRes, cbRuleDetailShow.Checked);
            }
        }

        /// <summary>
        /// 查找当前设置的自动审核者
        /// </summary>
        /// <returns></returns>
        private string FindCurSetAuditor()
        {
            // Scans all rows and returns the login name of the last Selected row, or an empty
            // string when none is selected. Every selection cell must hold a SelectedStatus.
            // Through the click handler only one row can be Selected.
            string strAuditor = string.Empty;
            for (int i = 0; i < dgvAutoAuditer.RowCount; i++)
            {
                if ((SelectedStatus)dgvAutoAuditer[colSeleced, i].Value == SelectedStatus.Selected)
                {
                    strAuditor = dgvAutoAuditer[colName, i].Value.ToString();
                }
            }

            return strAuditor;
        }

        /// <summary>
        /// Removing before adding keeps each handler attached once, even if this runs again.
        /// Delegates built from the same instance method compare equal, so -= removes an earlier
        /// subscription.
        /// </summary>
        private void RegisterSampleAnalyzeSpecificationCheckChangeEvents()
        {
            this.cbxAllowOriginModeReexam.CheckedChanged -= new System.EventHandler(OnCbxOriginAnalyseModeCheckChanged);
            this.cbxAllowOriginModeReexam.CheckedChanged += new System.EventHandler(OnCbxOriginAnalyseModeCheckChanged);
            this.chkAllowReOrder.CheckedChanged -= new System.EventHandler(OnCbxAllowReOrderCheckChanged);
            this.chkAllowReOrder.CheckedChanged += new System.EventHandler(OnCbxAllowReOrderCheckChanged);
        }

        /// <summary>
        /// Keeps origin mode and reorder from both being checked: checking origin mode unchecks
        /// reorder. The reorder handler is detached meanwhile, so unchecking reorder does not call
        /// back into this pair. The finally block reattaches it exactly once, even if something
        /// throws.
        /// </summary>
        private void OnCbxOriginAnalyseModeCheckChanged(object sender, EventArgs e)
        {
            try
            {
                this.chkAllowReOrder.CheckedChanged -= new System.EventHandler(OnCbxAllowReOrderCheckChanged);
                if (this.cbxAllowOriginModeReexam.Checked && this.chkAllowReOrder.Checked)
                {
                    this.chkAllowReOrder.Checked = false;
                }
            }
            finally
            {
                // Removing before adding ensures a single subscription whether or not the removal
                // in the try block ran.
                this.chkAllowReOrder.CheckedChanged -= new System.EventHandler(OnCbxAllowReOrderCheckChanged);
                this.chkAllowReOrder.CheckedChanged += new System.EventHandler(OnCbxAllowReOrderCheckChanged);
            }
        }

        /// <summary>
        /// Mirror of the origin-mode handler: checking reorder while origin mode is checked
        /// unchecks origin mode, with the origin-mode handler detached meanwhile. Unchecking either
        /// box changes nothing, because the condition needs both boxes checked.
        /// </summary>
        private void OnCbxAllowReOrderCheckChanged(object sender, EventArgs e)
        {
            try
            {
                this.cbxAllowOriginModeReexam.CheckedChanged -= new System.EventHandler(OnCbxOriginAnalyseModeCheckChanged);
                if (this.cbxAllowOriginModeReexam.Checked && this.chkAllowReOrder.Checked)
                {
                    this.cbxAllowOriginModeReexam.Checked = false;
                }
            }
            finally
            {
                // Same remove-then-add pattern, leaving exactly one origin-mode handler attached.
                this.cbxAllowOriginModeReexam.CheckedChanged -= new System.EventHandler(OnCbxOriginAnalyseModeCheckChanged);
                this.cbxAllowOriginModeReexam.CheckedChanged += new System.EventHandler(OnCbxOriginAnalyseModeCheckChanged);
            }
        }

        /// <summary>
        /// Container for designer components. Dispose disposes it only when it is not null, and
        /// nothing here assigns it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private Quavito.Hematology.PublicControls.MRLabel lblVisitRangeTitle;
        private Quavito.Hematology.PublicControls.MRTextBox txtVisitRange;
        private Quavito.Hematology.PublicControls.MRLabel lblVisitRangeUnit;
        /// <summary>
        /// Holds one row per Normal or Admin user, with the UserInfo in each row's Tag.
        /// </summary>
        private Quavito.Hematology.PublicControls.MRDataGridView dgvAutoAuditer;
        /// <summary>
        /// Shows time only; the date set by RefreshTimeUI is ignored when the value is read.
        /// </summary>
        private System.Windows.Forms.DateTimePicker dtpFreshTime;
        private Quavito.Hematology.PublicControls.MRLabel lblFreshTime;
        private System.Windows.Forms.GroupBox gbcSetEQC;
        private Quavito.Hematology.PublicControls.MRCheckBox cbxSetEQC;
        private Quavito.Hematology.PublicControls.MRLabel lblFirstTimeHitRange;
        private Quavito.Hematology.PublicControls.MRTextBox txtFirstTimeHitRange;
        private Quavito.Hematology.PublicControls.MRLabel lblFirstTimeHitRangeBounds;
        private Quavito.Hematology.PublicControls.MRCheckBox chkAllSmear;
        private System.Windows.Forms.GroupBox gbxSelectUser;
        private Quavito.Hematology.PublicControls.MRCheckBox cbPartialAudited;
        private Quavito.Hematology.PublicControls.MRCheckBox chkAllowMultipleAutoRerun;
        private Quavito.Hematology.PublicControls.MRCheckBox cbRuleDetailShow;
        private System.Windows.Forms.GroupBox gbReportResult;
        private Quavito.Hematology.PublicControls.MRCheckBox cbIsReportLatestResult;
        private System.Windows.Forms.GroupBox gbSampleAnalyze;
        private Quavito.Hematology.PublicControls.MRCheckBox chkAllowReOrder;
        private System.Windows.Forms.GroupBox gbRuleSetup;
        private System.Windows.Forms.GroupBox gbOther;
        private Quavito.Hematology.PublicControls.MRTextBox txtSearchSampleRange;
        private Quavito.Hematology.PublicControls.MRLabel lblSearchSampleRange;
        private Quavito.Hematology.PublicControls.MRLabel lblSearchSampleDays;
        private Quavito.Hematology.PublicControls.MRTextBox txtDaysToKeepLisOrder;
        private Quavito.Hematology.PublicControls.MRLabel lblLisOrderKeepDaysBounds;
        private Quavito.Hematology.PublicControls.MRLabel lblLisOrderKeepDays;
        private Quavito.Hematology.PublicControls.MRCheckBox ckbAllowTinyWholeBloodReexam;
        private System.Windows.Forms.GroupBox qcOufOfControlSetGrp;
        private Quavito.Hematology.PublicControls.MRRadioButton meanSDWarningRadioStop;
        private Quavito.Hematology.PublicControls.MRRadioButton meanSDWarningRadioWarning;
        private Quavito.Hematology.PublicControls.MRRadioButton meanSDWarningRadioNormal;
        private Quavito.Hematology.PublicControls.MRRadioButton refLimitRadioStop;
        private Quavito.Hematology.PublicControls.MRRadioButton refLimitRadioWarning;
        private Quavito.Hematology.PublicControls.MRRadioButton refLimitRadioNormal;
        private Quavito.Hematology.PublicControls.MRLabel qcOutOfControlPointSelect;
        private Quavito.Hematology.PublicControls.MRRadioButton meanSDWarningRadioBtnSet;
        private Quavito.Hematology.PublicControls.MRRadioButton refLimitSetRadioBtn;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        /// <summary>
        /// The three action panels hold only the tagged action radios, and the QC methods iterate
        /// their Controls collections.
        /// </summary>
        private System.Windows.Forms.Panel refLimitActionPanel;
        private System.Windows.Forms.Panel meanSDOutOfControlLabelSetPanel;
        private System.Windows.Forms.Panel meanSDWarningActionPanel;
        private Quavito.Hematology.PublicControls.MRRadioButton meanSDOutOfControlRadioNormal;
        private System.Windows.Forms.Panel qcOutOfControlLinePanel;
        private System.Windows.Forms.Panel meanSDOutOfControlActionPanel;
        private Quavito.Hematology.PublicControls.MRRadioButton meanSDOutOfControlRadioStop;
        private Quavito.Hematology.PublicControls.MRRadioButton meanSDOutOfControlRadioWarning;
        /// <summary>
        /// Holds ItemContent&lt;QCOutOfControlStatusPointSelect&gt; items and is set to drop-down
        /// list style, so only listed entries can be picked.
        /// </summary>
        private Quavito.Hematology.PublicControls.MRComboBox qcOutOfControlPointSelectCbx;
        private Quavito.Hematology.PublicControls.MRLabel meanSDOutOfControlLabelSet;
        private Quavito.Hematology.PublicControls.Line outOfControlLine;
        private System.Windows.Forms.Panel qcOutOfControlPointPanel;
        private Quavito.Hematology.PublicControls.MRCheckBox cbxAllowOriginModeReexam;
        private System.Windows.Forms.GroupBox gbAutoAddComment;
        private Quavito.Hematology.PublicControls.MRLabel lblReexamSampleAuditComment;
        private Quavito.Hematology.PublicControls.MRLabel lblMicroSampleAuditComment;
        private Quavito.Hematology.PublicControls.MRTextBox tbReexamSampleAuditComment;
        private Quavito.Hematology.PublicControls.MRTextBox tbMicroSampleAuditComment;

        /// <summary>
        /// Disposes the designer container when disposing, then lets the base class release its own
        /// resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout. The numeric text boxes get Minvalue and Maxvalue bounds that match
        /// their labels: visit range 1 to 999, first-hit range 1 to 30, LIS order keep days 1 to 2,
        /// and search range 1 to 3. The QC controls sit in a two-column, five-row table, with each
        /// action panel in the second column beside its policy control. Several group boxes start
        /// hidden, and the refresh methods hide more at run time.
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            this.lblVisitRangeTitle = new Quavito.Hematology.PublicControls.MRLabel();
            this.txtVisitRange = new Quavito.Hematology.PublicControls.MRTextBox();
            this.lblVisitRangeUnit = new Quavito.Hematology.PublicControls.MRLabel();
            this.dgvAutoAuditer = new Quavito.Hematology.PublicControls.MRDataGridView();
            this.dtpFreshTime = new System.Windows.Forms.DateTimePicker();
            this.lblFreshTime = new Quavito.Hematology.PublicControls.MRLabel();
            this.gbcSetEQC = new System.Windows.Forms.GroupBox();
            this.cbxSetEQC = new Quavito.Hematology.PublicControls.MRCheckBox();
            this.meanSDOutOfControlLabelSetPanel = new System.Windows.Forms.Panel();
            this.meanSDOutOfControlLabelSet = new Quavito.Hematology.PublicControls.MRLabel();
            this.qcOutOfControlLinePanel = new System.Windows.Forms.Panel();
            this.outOfControlLine = new Quavito.Hematology.PublicControls.Line();
            this.meanSDWarningRadioBtnSet = new Quavito.Hematology.PublicControls.MRRadioButton();
            this.lblFirstTimeHitRange = new Quavito.Hematology.PublicControls.MRLabel();
            this.txtFirstTimeHitRange = new Quavito.Hematology.PublicControls.MRTextBox();
            this.lblFirstTimeHitRangeBounds = new Quavito.Hematology.PublicControls.MRLabel();
            this.chkAllSmear = new Quavito.Hematology.PublicControls.MRCheckBox();
            this.gbxSelectUser = new System.Windows.Forms.GroupBox();
            this.cbPartialAudited = new Quavito.Hematology.PublicControls.MRCheckBox();
            this.chkAllowMultipleAutoRerun = new Quavito.Hematology.PublicControls.MRCheckBox();
            this.cbRuleDetailShow = new Quavito.Hematology.PublicControls.MRCheckBox();
            this.gbReportResult = new System.Windows.Forms.GroupBox();
            this.cbIsReportLatestResult = new Quavito.Hematology.PublicControls.MRCheckBox();
            this.gbSampleAnalyze = new System.Windows.Forms.GroupBox();
            this.ckbAllowTinyWholeBloodReexam = new Quavito.Hematology.PublicControls.MRCheckBox();
            this.txtDaysToKeepLisOrder = new Quavito.Hematology.PublicControls.MRTextBox();
            this.chkAllowReOrder = new Quavito.Hematology.PublicControls.MRCheckBox();
            this.lblLisOrderKeepDaysBounds = new Quavito.Hematology.PublicControls.MRLabel();
            this.lblLisOrderKeepDays = new Quavito.Hematology.PublicControls.MRLabel();
            this.cbxAllowOriginModeReexam = new Quavito.Hematology.PublicControls.MRCheckBox();
            this.gbRuleSetup = new System.Windows.Forms.GroupBox();
            this.gbOther = new System.Windows.Forms.GroupBox();
            this.txtSearchSampleRange = new Quavito.Hematology.PublicControls.MRTextBox();
            this.lblSearchSampleRange = new Quavito.Hematology.PublicControls.MRLabel();
            this.lblSearchSampleDays = new Quavito.Hematology.PublicControls.MRLabel();
            this.refLimitSetRadioBtn = new Quavito.Hematology.PublicControls.MRRadioButton();
            this.qcOutOfControlPointSelect = new Quavito.Hematology.PublicControls.MRLabel();
            this.meanSDWarningRadioStop = new Quavito.Hematology.PublicControls.MRRadioButton();
            this.meanSDWarningRadioWarning = new Quavito.Hematology.PublicControls.MRRadioButton();
            this.meanSDWarningRadioNormal = new Quavito.Hematology.PublicControls.MRRadioButton();
            this.qcOufOfControlSetGrp = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.qcOutOfControlPointPanel = new System.Windows.Forms.Panel();
            this.refLimitActionPanel = new System.Windows.Forms.Panel();
            this.refLimitRadioWarning = new Quavito.Hematology.PublicControls.MRRadioButton();
            this.refLimitRadioStop = new Quavito.Hematology.PublicControls.MRRadioButton();
            this.refLimitRadioNormal = new Quavito.Hematology.PublicControls.MRRadioButton();
            this.meanSDWarningActionPanel = new System.Windows.Forms.Panel();
            this.meanSDOutOfControlActionPanel = new System.Windows.Forms.Panel();
            this.meanSDOutOfControlRadioStop = new Quavito.Hematology.PublicControls.MRRadioButton();
            this.meanSDOutOfControlRadioWarning = new Quavito.Hematology.PublicControls.MRRadioButton();
            this.meanSDOutOfControlRadioNormal = new Quavito.Hematology.PublicControls.MRRadioButton();
            this.qcOutOfControlPointSelectCbx = new Quavito.Hematology.PublicControls.MRComboBox();
            this.gbAutoAddComment = new System.Windows.Forms.GroupBox();
            this.lblReexamSampleAuditComment = new Quavito.Hematology.PublicControls.MRLabel();
            this.lblMicroSampleAuditComment = new Quavito.Hematology.PublicControls.MRLabel();
            this.tbReexamSampleAuditComment = new Quavito.Hematology.PublicControls.MRTextBox();
            this.tbMicroSampleAuditComment = new Quavito.Hematology.PublicControls.MRTextBox();
            ((System.ComponentModel.ISupportInitialize)(this.dgvAutoAuditer)).BeginInit();
            this.gbcSetEQC.SuspendLayout();
            this.meanSDOutOfControlLabelSetPanel.SuspendLayout();
            this.qcOutOfControlLinePanel.SuspendLayout();
            this.gbxSelectUser.SuspendLayout();
            this.gbReportResult.SuspendLayout();
            this.gbSampleAnalyze.SuspendLayout();
            this.gbRuleSetup.SuspendLayout();
            this.gbOther.SuspendLayout();
            this.qcOufOfControlSetGrp.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.qcOutOfControlPointPanel.SuspendLayout();
            this.refLimitActionPanel.SuspendLayout();
            this.meanSDWarningActionPanel.SuspendLayout();
            this.meanSDOutOfControlActionPanel.SuspendLayout();
            this.gbAutoAddComment.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblVisitRangeTitle
            // 
            this.lblVisitRangeTitle.AutoSize = true;
            this.lblVisitRangeTitle.Identifier = null;
            this.lblVisitRangeTitle.Image = null;
            this.lblVisitRangeTitle.Location = new System.Drawing.Point(20, 36);
            this.lblVisitRangeTitle.Name = "lblVisitRangeTitle";
            this.lblVisitRangeTitle.PageRepeatPrint = false;
            this.lblVisitRangeTitle.PrintId = null;
            this.lblVisitRangeTitle.Size = new System.Drawing.Size(35, 12);
            this.lblVisitRangeTitle.TabIndex = 0;
            this.lblVisitRangeTitle.Text = "#初诊";
            this.lblVisitRangeTitle.UseMnemonic = false;
            // 
            // txtVisitRange
            // 
            this.txtVisitRange.AdvancedProperty.DecimalDigits = 0;
            this.txtVisitRange.AdvancedProperty.InputType = Quavito.Hematology.PublicControls.InputControl.NotRangeLimitDigitalOnly;
            this.txtVisitRange.AdvancedProperty.Maxvalue = 999D;
            this.txtVisitRange.AdvancedProperty.Minvalue = 1D;
            this.txtVisitRange.Identifier = null;
            this.txtVisitRange.Location = new System.Drawing.Point(598, 27);
            this.txtVisitRange.Name = "txtVisitRange";
            this.txtVisitRange.PageRepeatPrint = false;
            this.txtVisitRange.PrintForeColor = System.Drawing.SystemColors.WindowText;
            this.txtVisitRange.PrintId = null;
            this.txtVisitRange.Size = new System.Drawing.Size(105, 21);
            this.txtVisitRange.TabIndex = 4;
            // 
            // lblVisitRangeUnit
            // 
            this.lblVisitRangeUnit.AutoSize = true;
            this.lblVisitRangeUnit.Identifier = null;
            this.lblVisitRangeUnit.Image = null;
            this.lblVisitRangeUnit.Location = new System.Drawing.Point(715, 31);
            this.lblVisitRangeUnit.Name = "lblVisitRangeUnit";
            this.lblVisitRangeUnit.PageRepeatPrint = false;
            this.lblVisitRangeUnit.PrintId = null;
            this.lblVisitRangeUnit.Size = new System.Drawing.Size(71, 12);
            this.lblVisitRangeUnit.TabIndex = 0;
            this.lblVisitRangeUnit.Text = "#[1, 999]天";
            this.lblVisitRangeUnit.UseMnemonic = false;
            // 
            // dgvAutoAuditer
            // 
            this.dgvAutoAuditer.AllowUserToAddRows = false;
            this.dgvAutoAuditer.AllowUserToDeleteRows = false;
            this.dgvAutoAuditer.AllowUserToOrderColumns = true;
            this.dgvAutoAuditer.AllowUserToResizeColumns = false;
            this.dgvAutoAuditer.BorderStyle = System.Windows.Forms.BorderStyle.None;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.FromArgb(208, 219, 232);
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvAutoAuditer.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.dgvAutoAuditer.CrossHeadText = null;
            this.dgvAutoAuditer.Identifier = null;
            this.dgvAutoAuditer.Location = new System.Drawing.Point(20, 30);
            this.dgvAutoAuditer.MultiSelect = false;
            this.dgvAutoAuditer.Name = "dgvAutoAuditer";
            this.dgvAutoAuditer.PageRepeatPrint = false;
            this.dgvAutoAuditer.PrintId = null;
            this.dgvAutoAuditer.RowHeadersVisible = false;
            this.dgvAutoAuditer.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
            this.dgvAutoAuditer.ShowCellToolTips = false;
            this.dgvAutoAuditer.Size = new System.Drawing.Size(715, 352);
            this.dgvAutoAuditer.TabIndex = 6;
            this.dgvAutoAuditer.VirtualModeSortedColumn = null;
            this.dgvAutoAuditer.VirtualModeSortOrder = System.Windows.Forms.SortOrder.None;
            // 
            // dtpFreshTime
            // 
            this.dtpFreshTime.Format = System.Windows.Forms.DateTimePickerFormat.Time;
            this.dtpFreshTime.Location = new System.Drawing.Point(598, 37);
            this.dtpFreshTime.Name = "dtpFreshTime";
            this.dtpFreshTime.ShowUpDown = true;
            this.dtpFreshTime.Size = new System.Drawing.Size(105, 21);
            this.dtpFreshTime.TabIndex = 3;
            this.dtpFreshTime.Value = new System.DateTime(2014, 11, 4, 14, 48, 22, 670);
            // 
            // lblFreshTime
            // 
            this.lblFreshTime.AutoSize = true;
            this.lblFreshTime.Identifier = null;
            this.lblFreshTime.Image = null;
            this.lblFreshTime.Location = new System.Drawing.Point(23, 43);
            this.lblFreshTime.Name = "lblFreshTime";
            this.lblFreshTime.PageRepeatPrint = false;
            this.lblFreshTime.PrintId = null;
            this.lblFreshTime.Size = new System.Drawing.Size(83, 12);
            this.lblFreshTime.TabIndex = 6;
            this.lblFreshTime.Text = "#自动刷新时间";
            this.lblFreshTime.UseMnemonic = false;
            // 
            // gbcSetEQC
            // 
            this.gbcSetEQC.BackColor = System.Drawing.Color.Transparent;
            this.gbcSetEQC.Controls.Add(this.cbxSetEQC);
            this.gbcSetEQC.Location = new System.Drawing.Point(863, 150);
            this.gbcSetEQC.Name = "gbcSetEQC";
            this.gbcSetEQC.Size = new System.Drawing.Size(126, 29);
            this.gbcSetEQC.TabIndex = 0;
            this.gbcSetEQC.TabStop = false;
            this.gbcSetEQC.Text = "#室间质评";
            this.gbcSetEQC.Visible = false;
            // 
            // cbxSetEQC
            // 
            this.cbxSetEQC.AutoSize = true;
            this.cbxSetEQC.Image = null;
            this.cbxSetEQC.Location = new System.Drawing.Point(22, 43);
            this.cbxSetEQC.Name = "cbxSetEQC";
            this.cbxSetEQC.Padding = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.cbxSetEQC.Size = new System.Drawing.Size(98, 16);
            this.cbxSetEQC.TabIndex = 0;
            this.cbxSetEQC.Text = "mrCheckBox1";
            this.cbxSetEQC.UseVisualStyleBackColor = true;
            // 
            // meanSDOutOfControlLabelSetPanel
            // 
            this.meanSDOutOfControlLabelSetPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.meanSDOutOfControlLabelSetPanel.Controls.Add(this.meanSDOutOfControlLabelSet);
            this.meanSDOutOfControlLabelSetPanel.Location = new System.Drawing.Point(3, 74);
            this.meanSDOutOfControlLabelSetPanel.Name = "meanSDOutOfControlLabelSetPanel";
            this.meanSDOutOfControlLabelSetPanel.Size = new System.Drawing.Size(361, 23);
            this.meanSDOutOfControlLabelSetPanel.TabIndex = 39;
            // 
            // meanSDOutOfControlLabelSet
            // 
            this.meanSDOutOfControlLabelSet.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.meanSDOutOfControlLabelSet.AutoSize = true;
            this.meanSDOutOfControlLabelSet.Identifier = null;
            this.meanSDOutOfControlLabelSet.Image = null;
            this.meanSDOutOfControlLabelSet.Location = new System.Drawing.Point(19, 5);
            this.meanSDOutOfControlLabelSet.Name = "meanSDOutOfControlLabelSet";
            this.meanSDOutOfControlLabelSet.PageRepeatPrint = false;
            this.meanSDOutOfControlLabelSet.PrintId = null;
            this.meanSDOutOfControlLabelSet.Size = new System.Drawing.Size(119, 12);
            this.meanSDOutOfControlLabelSet.TabIndex = 36;
            this.meanSDOutOfControlLabelSet.Text = "#超过设定的失控规则";
            this.meanSDOutOfControlLabelSet.UseMnemonic = false;
            // 
            // qcOutOfControlLinePanel
            // 
            this.qcOutOfControlLinePanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tableLayoutPanel1.SetColumnSpan(this.qcOutOfControlLinePanel, 2);
            this.qcOutOfControlLinePanel.Controls.Add(this.outOfControlLine);
            this.qcOutOfControlLinePanel.Location = new System.Drawing.Point(3, 32);
            this.qcOutOfControlLinePanel.Name = "qcOutOfControlLinePanel";
            this.qcOutOfControlLinePanel.Size = new System.Drawing.Size(802, 7);
            this.qcOutOfControlLinePanel.TabIndex = 41;
            // 
            // outOfControlLine
            // 
            this.outOfControlLine.BackColor = System.Drawing.Color.Transparent;
            this.outOfControlLine.Identifier = null;
            this.outOfControlLine.LineColor = System.Drawing.Color.LightGray;
            this.outOfControlLine.LineEndCap = System.Drawing.Drawing2D.LineCap.Square;
            this.outOfControlLine.LineStartCap = System.Drawing.Drawing2D.LineCap.Square;
            this.outOfControlLine.LineStyle = Quavito.Hematology.PublicControls.LineStyle.Horizontal;
            this.outOfControlLine.LineWidth = 1F;
            this.outOfControlLine.Location = new System.Drawing.Point(21, -8);
            this.outOfControlLine.Name = "outOfControlLine";
            this.outOfControlLine.PageRepeatPrint = false;
            this.outOfControlLine.PrintId = null;
            this.outOfControlLine.Size = new System.Drawing.Size(774, 23);
            this.outOfControlLine.TabIndex = 0;
            // 
            // meanSDWarningRadioBtnSet
            // 
            this.meanSDWarningRadioBtnSet.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.meanSDWarningRadioBtnSet.AutoSize = true;
            this.meanSDWarningRadioBtnSet.Image = null;
            this.meanSDWarningRadioBtnSet.Location = new System.Drawing.Point(3, 48);
            this.meanSDWarningRadioBtnSet.Name = "meanSDWarningRadioBtnSet";
            this.meanSDWarningRadioBtnSet.Padding = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.meanSDWarningRadioBtnSet.Size = new System.Drawing.Size(145, 16);
            this.meanSDWarningRadioBtnSet.TabIndex = 26;
            this.meanSDWarningRadioBtnSet.TabStop = true;
            this.meanSDWarningRadioBtnSet.Text = "#超过设定的报警规则";
            this.meanSDWarningRadioBtnSet.UseVisualStyleBackColor = true;
            // 
            // lblFirstTimeHitRange
            // 
            this.lblFirstTimeHitRange.AutoSize = true;
            this.lblFirstTimeHitRange.Identifier = null;
            this.lblFirstTimeHitRange.Image = null;
            this.lblFirstTimeHitRange.Location = new System.Drawing.Point(20, 85);
            this.lblFirstTimeHitRange.Name = "lblFirstTimeHitRange";
            this.lblFirstTimeHitRange.PageRepeatPrint = false;
            this.lblFirstTimeHitRange.PrintId = null;
            this.lblFirstTimeHitRange.Size = new System.Drawing.Size(83, 12);
            this.lblFirstTimeHitRange.TabIndex = 0;
            this.lblFirstTimeHitRange.Text = "#首次命中规则";
            this.lblFirstTimeHitRange.UseMnemonic = false;
            // 
            // txtFirstTimeHitRange
            // 
            this.txtFirstTimeHitRange.AdvancedProperty.DecimalDigits = 0;
            this.txtFirstTimeHitRange.AdvancedProperty.InputType = Quavito.Hematology.PublicControls.InputControl.NotRangeLimitDigitalOnly;
            this.txtFirstTimeHitRange.AdvancedProperty.Maxvalue = 30D;
            this.txtFirstTimeHitRange.AdvancedProperty.Minvalue = 1D;
            this.txtFirstTimeHitRange.Identifier = null;
            this.txtFirstTimeHitRange.Location = new System.Drawing.Point(598, 76);
            this.txtFirstTimeHitRange.Name = "txtFirstTimeHitRange";
            this.txtFirstTimeHitRange.PageRepeatPrint = false;
            this.txtFirstTimeHitRange.PrintForeColor = System.Drawing.SystemColors.WindowText;
            this.txtFirstTimeHitRange.PrintId = null;
            this.txtFirstTimeHitRange.Size = new System.Drawing.Size(105, 21);
            this.txtFirstTimeHitRange.TabIndex = 5;
            // 
            // lblFirstTimeHitRangeBounds
            // 
            this.lblFirstTimeHitRangeBounds.AutoSize = true;
            this.lblFirstTimeHitRangeBounds.Identifier = null;
            this.lblFirstTimeHitRangeBounds.Image = null;
            this.lblFirstTimeHitRangeBounds.Location = new System.Drawing.Point(715, 80);
            this.lblFirstTimeHitRangeBounds.Name = "lblFirstTimeHitRangeBounds";
            this.lblFirstTimeHitRangeBounds.PageRepeatPrint = false;
            this.lblFirstTimeHitRangeBounds.PrintId = null;
            this.lblFirstTimeHitRangeBounds.Size = new System.Drawing.Size(71, 12);
            this.lblFirstTimeHitRangeBounds.TabIndex = 0;
            this.lblFirstTimeHitRangeBounds.Text = "#[1, 30] 天";
            this.lblFirstTimeHitRangeBounds.UseMnemonic = false;
            // 
            // chkAllSmear
            // 
            this.chkAllSmear.AutoSize = true;
            this.chkAllSmear.Image = null;
            this.chkAllSmear.Location = new System.Drawing.Point(22, 30);
            this.chkAllSmear.Name = "chkAllSmear";
            this.chkAllSmear.Padding = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.chkAllSmear.Size = new System.Drawing.Size(98, 16);
            this.chkAllSmear.TabIndex = 1;
            this.chkAllSmear.Text = "chkAllSmear";
            this.chkAllSmear.UseVisualStyleBackColor = true;
            // 
            // gbxSelectUser
            // 
            this.gbxSelectUser.BackColor = System.Drawing.Color.Transparent;
            this.gbxSelectUser.Controls.Add(this.dgvAutoAuditer);
            this.gbxSelectUser.Location = new System.Drawing.Point(859, 203);
            this.gbxSelectUser.Name = "gbxSelectUser";
            this.gbxSelectUser.Size = new System.Drawing.Size(754, 440);
            this.gbxSelectUser.TabIndex = 9;
            this.gbxSelectUser.TabStop = false;
            this.gbxSelectUser.Text = "#请选择自动审核者";
            this.gbxSelectUser.Visible = false;
            // 
            // cbPartialAudited
            // 
            this.cbPartialAudited.AutoSize = true;
            this.cbPartialAudited.Image = null;
            this.cbPartialAudited.Location = new System.Drawing.Point(25, 43);
            this.cbPartialAudited.Name = "cbPartialAudited";
            this.cbPartialAudited.Padding = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.cbPartialAudited.Size = new System.Drawing.Size(86, 16);
            this.cbPartialAudited.TabIndex = 2;
            this.cbPartialAudited.Text = "#部分审核";
            this.cbPartialAudited.UseVisualStyleBackColor = true;
            // 
            // chkAllowMultipleAutoRerun
            // 
            this.chkAllowMultipleAutoRerun.AutoSize = true;
            this.chkAllowMultipleAutoRerun.Image = null;
            this.chkAllowMultipleAutoRerun.Location = new System.Drawing.Point(333, 30);
            this.chkAllowMultipleAutoRerun.Name = "chkAllowMultipleAutoRerun";
            this.chkAllowMultipleAutoRerun.Padding = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.chkAllowMultipleAutoRerun.Size = new System.Drawing.Size(182, 16);
            this.chkAllowMultipleAutoRerun.TabIndex = 1;
            this.chkAllowMultipleAutoRerun.Text = "chkAllowMultipleAutoRerun";
            this.chkAllowMultipleAutoRerun.UseVisualStyleBackColor = true;
            // 
            // cbRuleDetailShow
            // 
            this.cbRuleDetailShow.AutoSize = true;
            this.cbRuleDetailShow.Image = null;
            this.cbRuleDetailShow.Location = new System.Drawing.Point(22, 130);
            this.cbRuleDetailShow.Name = "cbRuleDetailShow";
            this.cbRuleDetailShow.Padding = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.cbRuleDetailShow.Size = new System.Drawing.Size(86, 16);
            this.cbRuleDetailShow.TabIndex = 10;
            this.cbRuleDetailShow.Text = "#规则显示";
            this.cbRuleDetailShow.UseVisualStyleBackColor = true;
            // 
            // gbReportResult
            // 
            this.gbReportResult.BackColor = System.Drawing.Color.Transparent;
            this.gbReportResult.Controls.Add(this.cbIsReportLatestResult);
            this.gbReportResult.Controls.Add(this.cbPartialAudited);
            this.gbReportResult.Location = new System.Drawing.Point(1189, 27);
            this.gbReportResult.Name = "gbReportResult";
            this.gbReportResult.Size = new System.Drawing.Size(424, 161);
            this.gbReportResult.TabIndex = 11;
            this.gbReportResult.TabStop = false;
            this.gbReportResult.Text = "#报告设置";
            this.gbReportResult.Visible = false;
            // 
            // cbIsReportLatestResult
            // 
            this.cbIsReportLatestResult.AutoSize = true;
            this.cbIsReportLatestResult.Image = null;
            this.cbIsReportLatestResult.Location = new System.Drawing.Point(25, 84);
            this.cbIsReportLatestResult.Name = "cbIsReportLatestResult";
            this.cbIsReportLatestResult.Padding = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.cbIsReportLatestResult.Size = new System.Drawing.Size(170, 16);
            this.cbIsReportLatestResult.TabIndex = 3;
            this.cbIsReportLatestResult.Text = "#使用最新结果做报告结果";
            this.cbIsReportLatestResult.UseVisualStyleBackColor = true;
            // 
            // gbSampleAnalyze
            // 
            this.gbSampleAnalyze.BackColor = System.Drawing.Color.Transparent;
            this.gbSampleAnalyze.Controls.Add(this.ckbAllowTinyWholeBloodReexam);
            this.gbSampleAnalyze.Controls.Add(this.txtDaysToKeepLisOrder);
            this.gbSampleAnalyze.Controls.Add(this.chkAllowReOrder);
            this.gbSampleAnalyze.Controls.Add(this.lblLisOrderKeepDaysBounds);
            this.gbSampleAnalyze.Controls.Add(this.chkAllSmear);
            this.gbSampleAnalyze.Controls.Add(this.lblLisOrderKeepDays);
            this.gbSampleAnalyze.Controls.Add(this.chkAllowMultipleAutoRerun);
            this.gbSampleAnalyze.Controls.Add(this.cbxAllowOriginModeReexam);
            this.gbSampleAnalyze.Location = new System.Drawing.Point(869, 89);
            this.gbSampleAnalyze.Name = "gbSampleAnalyze";
            this.gbSampleAnalyze.Size = new System.Drawing.Size(130, 44);
            this.gbSampleAnalyze.TabIndex = 12;
            this.gbSampleAnalyze.TabStop = false;
            this.gbSampleAnalyze.Text = "#样本分析设置";
            this.gbSampleAnalyze.Visible = false;
            // 
            // ckbAllowTinyWholeBloodReexam
            // 
            this.ckbAllowTinyWholeBloodReexam.AutoSize = true;
            this.ckbAllowTinyWholeBloodReexam.Image = null;
            this.ckbAllowTinyWholeBloodReexam.Location = new System.Drawing.Point(22, 96);
            this.ckbAllowTinyWholeBloodReexam.Name = "ckbAllowTinyWholeBloodReexam";
            this.ckbAllowTinyWholeBloodReexam.Padding = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.ckbAllowTinyWholeBloodReexam.Size = new System.Drawing.Size(134, 16);
            this.ckbAllowTinyWholeBloodReexam.TabIndex = 23;
            this.ckbAllowTinyWholeBloodReexam.Text = "#微量全血自动复检";
            this.ckbAllowTinyWholeBloodReexam.UseVisualStyleBackColor = true;
            // 
            // txtDaysToKeepLisOrder
            // 
            this.txtDaysToKeepLisOrder.AdvancedProperty.DecimalDigits = 0;
            this.txtDaysToKeepLisOrder.AdvancedProperty.InputType = Quavito.Hematology.PublicControls.InputControl.NotRangeLimitDigitalOnly;
            this.txtDaysToKeepLisOrder.AdvancedProperty.Maxvalue = 2D;
            this.txtDaysToKeepLisOrder.AdvancedProperty.Minvalue = 1D;
            this.txtDaysToKeepLisOrder.Identifier = null;
            this.txtDaysToKeepLisOrder.Location = new System.Drawing.Point(604, 61);
            this.txtDaysToKeepLisOrder.Name = "txtDaysToKeepLisOrder";
            this.txtDaysToKeepLisOrder.PageRepeatPrint = false;
            this.txtDaysToKeepLisOrder.PrintForeColor = System.Drawing.SystemColors.WindowText;
            this.txtDaysToKeepLisOrder.PrintId = null;
            this.txtDaysToKeepLisOrder.Size = new System.Drawing.Size(105, 21);
            this.txtDaysToKeepLisOrder.TabIndex = 22;
            // 
            // chkAllowReOrder
            // 
            this.chkAllowReOrder.AutoSize = true;
            this.chkAllowReOrder.Image = null;
            this.chkAllowReOrder.Location = new System.Drawing.Point(22, 63);
            this.chkAllowReOrder.Name = "chkAllowReOrder";
            this.chkAllowReOrder.Padding = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.chkAllowReOrder.Size = new System.Drawing.Size(110, 16);
            this.chkAllowReOrder.TabIndex = 2;
            this.chkAllowReOrder.Text = "#复检重查订单";
            this.chkAllowReOrder.UseVisualStyleBackColor = true;
            // 
            // lblLisOrderKeepDaysBounds
            // 
            this.lblLisOrderKeepDaysBounds.AutoSize = true;
            this.lblLisOrderKeepDaysBounds.Identifier = null;
            this.lblLisOrderKeepDaysBounds.Image = null;
            this.lblLisOrderKeepDaysBounds.Location = new System.Drawing.Point(721, 67);
            this.lblLisOrderKeepDaysBounds.Name = "lblLisOrderKeepDaysBounds";
            this.lblLisOrderKeepDaysBounds.PageRepeatPrint = false;
            this.lblLisOrderKeepDaysBounds.PrintId = null;
            this.lblLisOrderKeepDaysBounds.Size = new System.Drawing.Size(65, 12);
            this.lblLisOrderKeepDaysBounds.TabIndex = 20;
            this.lblLisOrderKeepDaysBounds.Text = "#[1, 2] 天";
            this.lblLisOrderKeepDaysBounds.UseMnemonic = false;
            // 
            // lblLisOrderKeepDays
            // 
            this.lblLisOrderKeepDays.AutoSize = true;
            this.lblLisOrderKeepDays.Identifier = null;
            this.lblLisOrderKeepDays.Image = null;
            this.lblLisOrderKeepDays.Location = new System.Drawing.Point(333, 67);
            this.lblLisOrderKeepDays.Name = "lblLisOrderKeepDays";
            this.lblLisOrderKeepDays.PageRepeatPrint = false;
            this.lblLisOrderKeepDays.PrintId = null;
            this.lblLisOrderKeepDays.Size = new System.Drawing.Size(113, 12);
            this.lblLisOrderKeepDays.TabIndex = 21;
            this.lblLisOrderKeepDays.Text = "#LIS工作单保留天数";
            this.lblLisOrderKeepDays.UseMnemonic = false;
            // 
            // cbxAllowOriginModeReexam
            // 
            this.cbxAllowOriginModeReexam.AutoSize = true;
            this.cbxAllowOriginModeReexam.Image = null;
            this.cbxAllowOriginModeReexam.Location = new System.Drawing.Point(22, 129);
            this.cbxAllowOriginModeReexam.Name = "cbxAllowOriginModeReexam";
            this.cbxAllowOriginModeReexam.Padding = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.cbxAllowOriginModeReexam.Size = new System.Drawing.Size(98, 16);
            this.cbxAllowOriginModeReexam.TabIndex = 24;
            this.cbxAllowOriginModeReexam.Text = "chkAllSmear";
            this.cbxAllowOriginModeReexam.UseVisualStyleBackColor = true;
            // 
            // gbRuleSetup
            // 
            this.gbRuleSetup.BackColor = System.Drawing.Color.Transparent;
            this.gbRuleSetup.Controls.Add(this.cbRuleDetailShow);
            this.gbRuleSetup.Controls.Add(this.lblVisitRangeTitle);
            this.gbRuleSetup.Controls.Add(this.lblFirstTimeHitRange);
            this.gbRuleSetup.Controls.Add(this.lblVisitRangeUnit);
            this.gbRuleSetup.Controls.Add(this.lblFirstTimeHitRangeBounds);
            this.gbRuleSetup.Controls.Add(this.txtVisitRange);
            this.gbRuleSetup.Controls.Add(this.txtFirstTimeHitRange);
            this.gbRuleSetup.Location = new System.Drawing.Point(26, 36);
            this.gbRuleSetup.Name = "gbRuleSetup";
            this.gbRuleSetup.Size = new System.Drawing.Size(820, 62);
            this.gbRuleSetup.TabIndex = 13;
            this.gbRuleSetup.TabStop = false;
            this.gbRuleSetup.Text = "#规则设置";
            // 
            // gbOther
            // 
            this.gbOther.BackColor = System.Drawing.Color.Transparent;
            this.gbOther.Controls.Add(this.txtSearchSampleRange);
            this.gbOther.Controls.Add(this.lblSearchSampleRange);
            this.gbOther.Controls.Add(this.lblSearchSampleDays);
            this.gbOther.Controls.Add(this.lblFreshTime);
            this.gbOther.Controls.Add(this.dtpFreshTime);
            this.gbOther.Location = new System.Drawing.Point(26, 113);
            this.gbOther.Name = "gbOther";
            this.gbOther.Size = new System.Drawing.Size(820, 111);
            this.gbOther.TabIndex = 14;
            this.gbOther.TabStop = false;
            this.gbOther.Text = "#自动刷新样本列表时间点";
            // 
            // txtSearchSampleRange
            // 
            this.txtSearchSampleRange.AdvancedProperty.DecimalDigits = 0;
            this.txtSearchSampleRange.AdvancedProperty.InputType = Quavito.Hematology.PublicControls.InputControl.NotRangeLimitDigitalOnly;
            this.txtSearchSampleRange.AdvancedProperty.Maxvalue = 3D;
            this.txtSearchSampleRange.AdvancedProperty.Minvalue = 1D;
            this.txtSearchSampleRange.Identifier = null;
            this.txtSearchSampleRange.Location = new System.Drawing.Point(598, 75);
            this.txtSearchSampleRange.Name = "txtSearchSampleRange";
            this.txtSearchSampleRange.PageRepeatPrint = false;
            this.txtSearchSampleRange.PrintForeColor = System.Drawing.SystemColors.WindowText;
            this.txtSearchSampleRange.PrintId = null;
            this.txtSearchSampleRange.Size = new System.Drawing.Size(105, 21);
            this.txtSearchSampleRange.TabIndex = 19;
            // 
            // lblSearchSampleRange
            // 
            this.lblSearchSampleRange.AutoSize = true;
            this.lblSearchSampleRange.Identifier = null;
            this.lblSearchSampleRange.Image = null;
            this.lblSearchSampleRange.Location = new System.Drawing.Point(715, 79);
            this.lblSearchSampleRange.Name = "lblSearchSampleRange";
            this.lblSearchSampleRange.PageRepeatPrint = false;
            this.lblSearchSampleRange.PrintId = null;
            this.lblSearchSampleRange.Size = new System.Drawing.Size(65, 12);
            this.lblSearchSampleRange.TabIndex = 17;
            this.lblSearchSampleRange.Text = "#[1, 3] 天";
            this.lblSearchSampleRange.UseMnemonic = false;
            // 
            // lblSearchSampleDays
            // 
            this.lblSearchSampleDays.AutoSize = true;
            this.lblSearchSampleDays.Identifier = null;
            this.lblSearchSampleDays.Image = null;
            this.lblSearchSampleDays.Location = new System.Drawing.Point(23, 79);
            this.lblSearchSampleDays.Name = "lblSearchSampleDays";
            this.lblSearchSampleDays.PageRepeatPrint = false;
            this.lblSearchSampleDays.PrintId = null;
            this.lblSearchSampleDays.Size = new System.Drawing.Size(107, 12);
            this.lblSearchSampleDays.TabIndex = 18;
            this.lblSearchSampleDays.Text = "#智能搜索样本天数";
            this.lblSearchSampleDays.UseMnemonic = false;
            // 
            // refLimitSetRadioBtn
            // 
            this.refLimitSetRadioBtn.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.refLimitSetRadioBtn.AutoSize = true;
            this.refLimitSetRadioBtn.Image = null;
            this.refLimitSetRadioBtn.Location = new System.Drawing.Point(3, 6);
            this.refLimitSetRadioBtn.Name = "refLimitSetRadioBtn";
            this.refLimitSetRadioBtn.Padding = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.refLimitSetRadioBtn.Size = new System.Drawing.Size(121, 16);
            this.refLimitSetRadioBtn.TabIndex = 26;
            this.refLimitSetRadioBtn.TabStop = true;
            this.refLimitSetRadioBtn.Text = "#超过厂家偏差限";
            this.refLimitSetRadioBtn.UseVisualStyleBackColor = true;
            // 
            // qcOutOfControlPointSelect
            // 
            this.qcOutOfControlPointSelect.AutoSize = true;
            this.qcOutOfControlPointSelect.Identifier = null;
            this.qcOutOfControlPointSelect.Image = null;
            this.qcOutOfControlPointSelect.Location = new System.Drawing.Point(19, 9);
            this.qcOutOfControlPointSelect.Name = "qcOutOfControlPointSelect";
            this.qcOutOfControlPointSelect.PageRepeatPrint = false;
            this.qcOutOfControlPointSelect.PrintId = null;
            this.qcOutOfControlPointSelect.Size = new System.Drawing.Size(131, 12);
            this.qcOutOfControlPointSelect.TabIndex = 27;
            this.qcOutOfControlPointSelect.Text = "#参与质控规则计算的点";
            this.qcOutOfControlPointSelect.UseMnemonic = false;
            // 
            // meanSDWarningRadioStop
            // 
            this.meanSDWarningRadioStop.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.meanSDWarningRadioStop.AutoSize = true;
            this.meanSDWarningRadioStop.Image = null;
            this.meanSDWarningRadioStop.Location = new System.Drawing.Point(309, 3);
            this.meanSDWarningRadioStop.Name = "meanSDWarningRadioStop";
            this.meanSDWarningRadioStop.Padding = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.meanSDWarningRadioStop.Size = new System.Drawing.Size(61, 16);
            this.meanSDWarningRadioStop.TabIndex = 33;
            this.meanSDWarningRadioStop.TabStop = true;
            this.meanSDWarningRadioStop.Text = "#停机";
            this.meanSDWarningRadioStop.UseVisualStyleBackColor = true;
            // 
            // meanSDWarningRadioWarning
            // 
            this.meanSDWarningRadioWarning.AutoSize = true;
            this.meanSDWarningRadioWarning.Image = null;
            this.meanSDWarningRadioWarning.Location = new System.Drawing.Point(145, 3);
            this.meanSDWarningRadioWarning.Name = "meanSDWarningRadioWarning";
            this.meanSDWarningRadioWarning.Padding = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.meanSDWarningRadioWarning.Size = new System.Drawing.Size(61, 16);
            this.meanSDWarningRadioWarning.TabIndex = 32;
            this.meanSDWarningRadioWarning.TabStop = true;
            this.meanSDWarningRadioWarning.Text = "#报警";
            this.meanSDWarningRadioWarning.UseVisualStyleBackColor = true;
            // 
            // meanSDWarningRadioNormal
            // 
            this.meanSDWarningRadioNormal.AutoSize = true;
            this.meanSDWarningRadioNormal.Image = null;
            this.meanSDWarningRadioNormal.Location = new System.Drawing.Point(3, 3);
            this.meanSDWarningRadioNormal.Name = "meanSDWarningRadioNormal";
            this.meanSDWarningRadioNormal.Padding = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.meanSDWarningRadioNormal.Size = new System.Drawing.Size(61, 16);
            this.meanSDWarningRadioNormal.TabIndex = 31;
            this.meanSDWarningRadioNormal.TabStop = true;
            this.meanSDWarningRadioNormal.Text = "#忽略";
            this.meanSDWarningRadioNormal.UseVisualStyleBackColor = true;
            // 
            // qcOufOfControlSetGrp
            // 
            this.qcOufOfControlSetGrp.BackColor = System.Drawing.Color.Transparent;
            this.qcOufOfControlSetGrp.Controls.Add(this.tableLayoutPanel1);
            this.qcOufOfControlSetGrp.Location = new System.Drawing.Point(863, 16);
            this.qcOufOfControlSetGrp.Name = "qcOufOfControlSetGrp";
            this.qcOufOfControlSetGrp.Size = new System.Drawing.Size(162, 59);
            this.qcOufOfControlSetGrp.TabIndex = 24;
            this.qcOufOfControlSetGrp.TabStop = false;
            this.qcOufOfControlSetGrp.Text = "#质控失控设置";
            this.qcOufOfControlSetGrp.Visible = false;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 45.4896F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 54.5104F));
            this.tableLayoutPanel1.Controls.Add(this.qcOutOfControlPointPanel, 0, 4);
            this.tableLayoutPanel1.Controls.Add(this.meanSDOutOfControlLabelSetPanel, 0, 3);
            this.tableLayoutPanel1.Controls.Add(this.meanSDWarningRadioBtnSet, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.refLimitSetRadioBtn, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.refLimitActionPanel, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.meanSDWarningActionPanel, 1, 2);
            this.tableLayoutPanel1.Controls.Add(this.qcOutOfControlLinePanel, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.meanSDOutOfControlActionPanel, 1, 3);
            this.tableLayoutPanel1.Controls.Add(this.qcOutOfControlPointSelectCbx, 1, 4);
            this.tableLayoutPanel1.Location = new System.Drawing.Point(6, 20);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 5;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 22F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 10F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 22F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 22F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 24F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(808, 135);
            this.tableLayoutPanel1.TabIndex = 35;
            // 
            // qcOutOfControlPointPanel
            // 
            this.qcOutOfControlPointPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.qcOutOfControlPointPanel.Controls.Add(this.qcOutOfControlPointSelect);
            this.qcOutOfControlPointPanel.Location = new System.Drawing.Point(3, 103);
            this.qcOutOfControlPointPanel.Name = "qcOutOfControlPointPanel";
            this.qcOutOfControlPointPanel.Size = new System.Drawing.Size(361, 29);
            this.qcOutOfControlPointPanel.TabIndex = 44;
            // 
            // refLimitActionPanel
            // 
            this.refLimitActionPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.refLimitActionPanel.Controls.Add(this.refLimitRadioWarning);
            this.refLimitActionPanel.Controls.Add(this.refLimitRadioStop);
            this.refLimitActionPanel.Controls.Add(this.refLimitRadioNormal);
            this.refLimitActionPanel.Location = new System.Drawing.Point(370, 3);
            this.refLimitActionPanel.Name = "refLimitActionPanel";
            this.refLimitActionPanel.Size = new System.Drawing.Size(435, 23);
            this.refLimitActionPanel.TabIndex = 37;
            // 
            // refLimitRadioWarning
            // 
            this.refLimitRadioWarning.AutoSize = true;
            this.refLimitRadioWarning.Image = null;
            this.refLimitRadioWarning.Location = new System.Drawing.Point(145, 3);
            this.refLimitRadioWarning.Name = "refLimitRadioWarning";
            this.refLimitRadioWarning.Padding = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.refLimitRadioWarning.Size = new System.Drawing.Size(61, 16);
            this.refLimitRadioWarning.TabIndex = 29;
            this.refLimitRadioWarning.TabStop = true;
            this.refLimitRadioWarning.Text = "#报警";
            this.refLimitRadioWarning.UseVisualStyleBackColor = true;
            // 
            // refLimitRadioStop
            // 
            this.refLimitRadioStop.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.refLimitRadioStop.AutoSize = true;
            this.refLimitRadioStop.Image = null;
            this.refLimitRadioStop.Location = new System.Drawing.Point(309, 3);
            this.refLimitRadioStop.Name = "refLimitRadioStop";
            this.refLimitRadioStop.Padding = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.refLimitRadioStop.Size = new System.Drawing.Size(61, 16);
            this.refLimitRadioStop.TabIndex = 30;
            this.refLimitRadioStop.TabStop = true;
            this.refLimitRadioStop.Text = "#停机";
            this.refLimitRadioStop.UseVisualStyleBackColor = true;
            // 
            // refLimitRadioNormal
            // 
            this.refLimitRadioNormal.AutoSize = true;
            this.refLimitRadioNormal.Image = null;
            this.refLimitRadioNormal.Location = new System.Drawing.Point(3, 3);
            this.refLimitRadioNormal.Name = "refLimitRadioNormal";
            this.refLimitRadioNormal.Padding = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.refLimitRadioNormal.Size = new System.Drawing.Size(61, 16);
            this.refLimitRadioNormal.TabIndex = 28;
            this.refLimitRadioNormal.TabStop = true;
            this.refLimitRadioNormal.Text = "#忽略";
            this.refLimitRadioNormal.UseVisualStyleBackColor = true;
            // 
            // meanSDWarningActionPanel
            // 
            this.meanSDWarningActionPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.meanSDWarningActionPanel.Controls.Add(this.meanSDWarningRadioStop);
            this.meanSDWarningActionPanel.Controls.Add(this.meanSDWarningRadioNormal);
            this.meanSDWarningActionPanel.Controls.Add(this.meanSDWarningRadioWarning);
            this.meanSDWarningActionPanel.Location = new System.Drawing.Point(370, 45);
            this.meanSDWarningActionPanel.Name = "meanSDWarningActionPanel";
            this.meanSDWarningActionPanel.Size = new System.Drawing.Size(435, 23);
            this.meanSDWarningActionPanel.TabIndex = 40;
            // 
            // meanSDOutOfControlActionPanel
            // 
            this.meanSDOutOfControlActionPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.meanSDOutOfControlActionPanel.Controls.Add(this.meanSDOutOfControlRadioStop);
            this.meanSDOutOfControlActionPanel.Controls.Add(this.meanSDOutOfControlRadioWarning);
            this.meanSDOutOfControlActionPanel.Controls.Add(this.meanSDOutOfControlRadioNormal);
            this.meanSDOutOfControlActionPanel.Location = new System.Drawing.Point(370, 74);
            this.meanSDOutOfControlActionPanel.Name = "meanSDOutOfControlActionPanel";
            this.meanSDOutOfControlActionPanel.Size = new System.Drawing.Size(435, 23);
            this.meanSDOutOfControlActionPanel.TabIndex = 43;
            // 
            // meanSDOutOfControlRadioStop
            // 
            this.meanSDOutOfControlRadioStop.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.meanSDOutOfControlRadioStop.AutoSize = true;
            this.meanSDOutOfControlRadioStop.Image = null;
            this.meanSDOutOfControlRadioStop.Location = new System.Drawing.Point(309, 3);
            this.meanSDOutOfControlRadioStop.Name = "meanSDOutOfControlRadioStop";
            this.meanSDOutOfControlRadioStop.Padding = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.meanSDOutOfControlRadioStop.Size = new System.Drawing.Size(61, 16);
            this.meanSDOutOfControlRadioStop.TabIndex = 34;
            this.meanSDOutOfControlRadioStop.TabStop = true;
            this.meanSDOutOfControlRadioStop.Text = "#停机";
            this.meanSDOutOfControlRadioStop.UseVisualStyleBackColor = true;
            // 
            // meanSDOutOfControlRadioWarning
            // 
            this.meanSDOutOfControlRadioWarning.AutoSize = true;
            this.meanSDOutOfControlRadioWarning.Image = null;
            this.meanSDOutOfControlRadioWarning.Location = new System.Drawing.Point(145, 3);
            this.meanSDOutOfControlRadioWarning.Name = "meanSDOutOfControlRadioWarning";
            this.meanSDOutOfControlRadioWarning.Padding = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.meanSDOutOfControlRadioWarning.Size = new System.Drawing.Size(61, 16);
            this.meanSDOutOfControlRadioWarning.TabIndex = 34;
            this.meanSDOutOfControlRadioWarning.TabStop = true;
            this.meanSDOutOfControlRadioWarning.Text = "#报警";
            this.meanSDOutOfControlRadioWarning.UseVisualStyleBackColor = true;
            // 
            // meanSDOutOfControlRadioNormal
            // 
            this.meanSDOutOfControlRadioNormal.AutoSize = true;
            this.meanSDOutOfControlRadioNormal.Image = null;
            this.meanSDOutOfControlRadioNormal.Location = new System.Drawing.Point(3, 3);
            this.meanSDOutOfControlRadioNormal.Name = "meanSDOutOfControlRadioNormal";
            this.meanSDOutOfControlRadioNormal.Padding = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.meanSDOutOfControlRadioNormal.Size = new System.Drawing.Size(61, 16);
            this.meanSDOutOfControlRadioNormal.TabIndex = 34;
            this.meanSDOutOfControlRadioNormal.TabStop = true;
            this.meanSDOutOfControlRadioNormal.Text = "#忽略";
            this.meanSDOutOfControlRadioNormal.UseVisualStyleBackColor = true;
            // 
            // qcOutOfControlPointSelectCbx
            // 
            this.qcOutOfControlPointSelectCbx.AdvancedProperty.AutoSizeDropDownWith = true;
            this.qcOutOfControlPointSelectCbx.AdvancedProperty.DeselectInUnfocusedState = true;
            this.qcOutOfControlPointSelectCbx.AdvancedProperty.DeselectOnFontChanged = true;
            this.qcOutOfControlPointSelectCbx.AdvancedProperty.ForbidKeyboardChgeSelect = false;
            this.qcOutOfControlPointSelectCbx.AdvancedProperty.NormalBackColor = System.Drawing.SystemColors.Window;
            this.qcOutOfControlPointSelectCbx.AdvancedProperty.ReadOnlyBackColor = System.Drawing.SystemColors.Control;
            this.qcOutOfControlPointSelectCbx.AdvancedProperty.Trim = Quavito.Hematology.PublicControls.TrimMode.Both;
            this.qcOutOfControlPointSelectCbx.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.qcOutOfControlPointSelectCbx.FormattingEnabled = true;
            this.qcOutOfControlPointSelectCbx.Location = new System.Drawing.Point(370, 103);
            this.qcOutOfControlPointSelectCbx.Name = "qcOutOfControlPointSelectCbx";
            this.qcOutOfControlPointSelectCbx.ReadOnly = false;
            this.qcOutOfControlPointSelectCbx.Size = new System.Drawing.Size(129, 20);
            this.qcOutOfControlPointSelectCbx.TabIndex = 26;
            // 
            // gbAutoAddComment
            // 
            this.gbAutoAddComment.BackColor = System.Drawing.Color.Transparent;
            this.gbAutoAddComment.Controls.Add(this.lblReexamSampleAuditComment);
            this.gbAutoAddComment.Controls.Add(this.lblMicroSampleAuditComment);
            this.gbAutoAddComment.Controls.Add(this.tbReexamSampleAuditComment);
            this.gbAutoAddComment.Controls.Add(this.tbMicroSampleAuditComment);
            this.gbAutoAddComment.Location = new System.Drawing.Point(859, 663);
            this.gbAutoAddComment.Name = "gbAutoAddComment";
            this.gbAutoAddComment.Size = new System.Drawing.Size(754, 111);
            this.gbAutoAddComment.TabIndex = 15;
            this.gbAutoAddComment.TabStop = false;
            this.gbAutoAddComment.Text = "#自动备注设置";
            this.gbAutoAddComment.Visible = false;
            // 
            // lblReexamSampleAuditComment
            // 
            this.lblReexamSampleAuditComment.AutoSize = true;
            this.lblReexamSampleAuditComment.Identifier = null;
            this.lblReexamSampleAuditComment.Image = null;
            this.lblReexamSampleAuditComment.Location = new System.Drawing.Point(23, 43);
            this.lblReexamSampleAuditComment.Name = "lblReexamSampleAuditComment";
            this.lblReexamSampleAuditComment.PageRepeatPrint = false;
            this.lblReexamSampleAuditComment.PrintId = null;
            this.lblReexamSampleAuditComment.Size = new System.Drawing.Size(143, 12);
            this.lblReexamSampleAuditComment.TabIndex = 22;
            this.lblReexamSampleAuditComment.Text = "#重测样本审核时自动备注";
            this.lblReexamSampleAuditComment.UseMnemonic = false;
            // 
            // lblMicroSampleAuditComment
            // 
            this.lblMicroSampleAuditComment.AutoSize = true;
            this.lblMicroSampleAuditComment.Identifier = null;
            this.lblMicroSampleAuditComment.Image = null;
            this.lblMicroSampleAuditComment.Location = new System.Drawing.Point(23, 79);
            this.lblMicroSampleAuditComment.Name = "lblMicroSampleAuditComment";
            this.lblMicroSampleAuditComment.PageRepeatPrint = false;
            this.lblMicroSampleAuditComment.PrintId = null;
            this.lblMicroSampleAuditComment.Size = new System.Drawing.Size(143, 12);
            this.lblMicroSampleAuditComment.TabIndex = 23;
            this.lblMicroSampleAuditComment.Text = "#推片样本审核时自动备注";
            this.lblMicroSampleAuditComment.UseMnemonic = false;
            // 
            // tbReexamSampleAuditComment
            // 
            this.tbReexamSampleAuditComment.Identifier = null;
            this.tbReexamSampleAuditComment.Location = new System.Drawing.Point(400, 37);
            this.tbReexamSampleAuditComment.MaxLength = 200;
            this.tbReexamSampleAuditComment.Name = "tbReexamSampleAuditComment";
            this.tbReexamSampleAuditComment.PageRepeatPrint = false;
            this.tbReexamSampleAuditComment.PrintForeColor = System.Drawing.SystemColors.WindowText;
            this.tbReexamSampleAuditComment.PrintId = null;
            this.tbReexamSampleAuditComment.Size = new System.Drawing.Size(320, 21);
            this.tbReexamSampleAuditComment.TabIndex = 24;
            // 
            // tbMicroSampleAuditComment
            // 
            this.tbMicroSampleAuditComment.Identifier = null;
            this.tbMicroSampleAuditComment.Location = new System.Drawing.Point(400, 75);
            this.tbMicroSampleAuditComment.MaxLength = 200;
            this.tbMicroSampleAuditComment.Name = "tbMicroSampleAuditComment";
            this.tbMicroSampleAuditComment.PageRepeatPrint = false;
            this.tbMicroSampleAuditComment.PrintForeColor = System.Drawing.SystemColors.WindowText;
            this.tbMicroSampleAuditComment.PrintId = null;
            this.tbMicroSampleAuditComment.Size = new System.Drawing.Size(320, 21);
            this.tbMicroSampleAuditComment.TabIndex = 25;
            // 
            // OthersSetup
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.AutoScroll = true;
            this.Controls.Add(this.qcOufOfControlSetGrp);
            this.Controls.Add(this.gbOther);
            this.Controls.Add(this.gbRuleSetup);
            this.Controls.Add(this.gbSampleAnalyze);
            this.Controls.Add(this.gbReportResult);
            this.Controls.Add(this.gbxSelectUser);
            this.Controls.Add(this.gbcSetEQC);
            this.Controls.Add(this.gbAutoAddComment);
            this.Name = "OthersSetup";
            this.Size = new System.Drawing.Size(1640, 797);
            ((System.ComponentModel.ISupportInitialize)(this.dgvAutoAuditer)).EndInit();
            this.gbcSetEQC.ResumeLayout(false);
            this.gbcSetEQC.PerformLayout();
            this.meanSDOutOfControlLabelSetPanel.ResumeLayout(false);
            this.meanSDOutOfControlLabelSetPanel.PerformLayout();
            this.qcOutOfControlLinePanel.ResumeLayout(false);
            this.gbxSelectUser.ResumeLayout(false);
            this.gbReportResult.ResumeLayout(false);
            this.gbReportResult.PerformLayout();
            this.gbSampleAnalyze.ResumeLayout(false);
            this.gbSampleAnalyze.PerformLayout();
            this.gbRuleSetup.ResumeLayout(false);
            this.gbRuleSetup.PerformLayout();
            this.gbOther.ResumeLayout(false);
            this.gbOther.PerformLayout();
            this.qcOufOfControlSetGrp.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.qcOutOfControlPointPanel.ResumeLayout(false);
            this.qcOutOfControlPointPanel.PerformLayout();
            this.refLimitActionPanel.ResumeLayout(false);
            this.refLimitActionPanel.PerformLayout();
            this.meanSDWarningActionPanel.ResumeLayout(false);
            this.meanSDWarningActionPanel.PerformLayout();
            this.meanSDOutOfControlActionPanel.ResumeLayout(false);
            this.meanSDOutOfControlActionPanel.PerformLayout();
            this.gbAutoAddComment.ResumeLayout(false);
            this.gbAutoAddComment.PerformLayout();
            this.ResumeLayout(false);

        }

    }
}
