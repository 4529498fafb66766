/*
 * Holds the code-behind of a rule editor control: it loads a rule model into input controls,
 * validates the inputs, and builds a new rule model from them. SetSupportItems supplies the
 * selectable parameters, alerts and recheck instructions, which the setting dialogs and the
 * recheck combo then use. SetRuleData fills the controls and stores a sync model, which the
 * TextChanged and CheckedChanged handlers update while the user edits; ClearData drops it first so
 * that clearing does not touch it. GetRuleData runs InputValid and returns null on the first
 * failed check, which shows one tip on the offending control. SetReadOnly locks editing, and it
 * also locks most condition controls whenever the selected recheck instruction is an SAA one.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Quavito.Hematology.Utility;
using Quavito.Hematology.Logger;
using Quavito.Hematology.PublicControls;
using System.Globalization;

using Quavito.Hematology.Applications;
using Quavito.Hematology.CommonTypes;
namespace LabXpertDmuClient
{
    using Quavito.Hematology.LabXpertServices;
    public partial class RuleControl : UserControl
    {
        /// <summary>
        /// Receives live edits of name, enable state, message, ignore lists and recheck
        /// instruction; null while no rule is loaded, and every sync handler then does nothing.
        /// </summary>
        private RuleCtrlSynModel synModel = null;
        /// <summary>
        /// Parameter groups set by SetSupportItems; the param rule dialog, the ignore-param dialog
        /// and the delta check control read them.
        /// </summary>
        private Dictionary<RuleParamGroup, string[]> supportParamters;
        /// <summary>
        /// Alert groups set by SetSupportItems; the flag rule dialog and the ignore-alert dialog
        /// read them.
        /// </summary>
        private Dictionary<RuleAlertGroup, AbnormalAlert[]> supportAlerts;

        /// <summary>
        /// Starts true, which matches the designer's state where the recheck label, combo and
        /// first-hit box exist; the setter keeps those controls in step.
        /// </summary>
        private bool useRecheckInstruction = true;

        public RuleControl()
        {
            // The MaxLength values below replace the designer's values, so they must come after
            // InitializeComponent or they would be overwritten (for example cmbIncludeDep goes
            // from 1024 to 50).
            this.InitializeComponent();

            this.cmbIncludeDep.MaxLength = 50;
            this.cmbExcludeDep.MaxLength = 50;

            this.advIncludeDiagnose.MaxLength = 300;
            this.txtExcludeDiagnosis.MaxLength = 300;

            this.advIncludeRemark.MaxLength = 120;
            this.advExcludeRemark.MaxLength = 120;

            this.cmbIncludePatientType.MaxLength = 50;
            this.cmbExcludePatienType.MaxLength = 50;

            this.cmbIncludeArea.MaxLength = 50;
            this.cmbExcludeArea.MaxLength = 50;

            this.cmbIncludeSampleType.MaxLength = 50;
            this.cmbExcluceSampleType.MaxLength = 50;

            this.tbxIncludeSampleLower.MaxLength = 20;
            this.tbxExcludeSampleIDLower.MaxLength = 20;

            this.comboBoxSex.MaxLength = 20;//性别长度限制，比配置的性别字段最长长度稍大一些

            // Hides the rate column of the embedded delta check grid.
            this.paramDeltaCheckControl.HideColRate();
            // Sets the age range separator and attaches the age text validation; it runs once, so
            // the handlers are not attached twice.
            InitAgeControl();
        }

        /// <summary>
        /// Trimmed, so a name of only spaces reads as empty, which is the same test InputValid
        /// uses.
        /// </summary>
        public string RuleName
        {
            get { return this.txtName.Text.Trim(); }
        }

        /// <summary>
        /// Writing Checked raises CheckedChanged, so with a loaded rule the value also reaches the
        /// sync model.
        /// </summary>
        public bool Used
        {
            get { return this.chkUsed.Checked; }
            set { this.chkUsed.Checked = value; }
        }

        public bool UseRecheckInstruction
        {
            get
            {
                return this.useRecheckInstruction;
            }
            // One switch drives four things: the recheck label and combo, the first-hit box, and
            // the delta check control's CRP option, which is enabled only when recheck
            // instructions are off.
            set
            {
                this.useRecheckInstruction = value;
                this.lblRecheckInstruction.Visible = value;
                this.cmbRecheckInstruction.Visible = value;
                // Inverted on purpose relative to the other lines: CRP is included exactly when
                // recheck instructions are not used.
                this.paramDeltaCheckControl.IncludeCrp = !value;
                this.chkFirstTimeHit.Visible = value;
            }
        }

        public string RecheckInstruction
        {
            // Returns an empty string when recheck instructions are off or nothing is selected; a
            // selected item that is not a string yields null through the as cast.
            get
            {
                if (this.UseRecheckInstruction
                    && this.cmbRecheckInstruction.SelectedItem != null)
                {
                    return this.cmbRecheckInstruction.SelectedItem as string;
                }

                return string.Empty;
            }
        }

        /// <summary>
        /// Replaces the designer's fixed captions with localized resource text, so it has to be
        /// called after construction and again whenever the language changes.
        /// </summary>
        public void LoadCtrlText()
        {
            // 启用
            this.chkUsed.Text= ResManager.GetString("IDS_SET_ENABLE");
            // The first-hit box is labeled here even while hidden, so its caption is already
            // correct when UseRecheckInstruction makes it visible.
            this.chkFirstTimeHit.Text = ResManager.GetStrOrId("IDS_SET_RULE_FIRST_TIME");
            // 忽略消息
            this.lblMsg.Text = ResManager.GetString("IDS_SET_RULE_MSG");
            // 忽略报警
            this.btnIgnoreFlag.Text = ResManager.GetString("IDS_SET_IGNORE_ALART");
            // 忽略参数范围
            this.btnIgnoreParamRange.Text = ResManager.GetString("IDS_SET_IGNORE_PARAM_RANGE");
            // 全部
            this.rdoAll.Text = ResManager.GetString("IDS_SET_ALL");
            // 初诊
            this.rdoFirstvisit.Text = ResManager.GetString("IDS_SAMPLE_INFO_FIRST_APPEAR");
            // 复诊
            this.rdoReturnVisit.Text = ResManager.GetString("IDS_SAMPLE_INFO_REPEATED_APPEAR");
            // 规则名称
            this.lblName.Text = ResManager.GetString("IDS_SET_RULE_NAME");
            lblSex.Text = ResManager.GetString("IDS_TITLE_GENDER");
            lblAge.Text = ResManager.GetString("IDS_TITLE_AGE");
            labelDep.Text = ResManager.GetStrOrId("IDS_TITLE_DEPARTMENT");
            lblExcludeDep.Text = ResManager.GetStrOrId("IDS_TITLE_DEPARTMENT");
            lblIncludeArea.Text = ResManager.GetStrOrId("IDS_SAMPLE_INFO_AREA");
            lblExcludeArea.Text = ResManager.GetStrOrId("IDS_SAMPLE_INFO_AREA");
            lblIncludePatientType.Text = ResManager.GetStrOrId("IDS_SAMPLE_INFO_PATIENT_TYPE");
            lblExcludePatientType.Text = ResManager.GetStrOrId("IDS_SAMPLE_INFO_PATIENT_TYPE");
            lblIncludeSampleType.Text = ResManager.GetStrOrId("IDS_ITEMTYPE");
            lblExcludeSampleType.Text = ResManager.GetStrOrId("IDS_ITEMTYPE");
            lblRemark.Text = ResManager.GetStrOrId("IDS_REMARK");
            lblExcludeRemark.Text = ResManager.GetString("IDS_REMARK");
            lblDiagnosis.Text = ResManager.GetString("IDS_SAMPLE_INFO_DIAGNOSIS");
            this.lblExcludeDiagnosis.Text = ResManager.GetString("IDS_SAMPLE_INFO_DIAGNOSIS");
            this.lblRuleReleation1.Text = ResManager.GetString("IDS_SET_RULE_RELATIONSHIP");
            this.lblRuleReleation2.Text = ResManager.GetString("IDS_SET_RULE_RELATIONSHIP");
            // 设置
            btnParamRuleSet.Text = ResManager.GetString("IDS_SET");
            btnFlagRuleSet.Text = ResManager.GetString("IDS_SET");
            // The delta check button uses a different resource key from the other two set buttons
            // because it opens a parameter selection rather than a rule dialog.
            btnDeltaCheckRuleSet.Text = ResManager.GetString("IDS_SET_SELECT");
            // 适合条件
            groupBox1.Text = ResManager.GetString("IDS_SET_APPLICABLE_CONDITION");
            // 例外条件
            groupBox2.Text = ResManager.GetString("IDS_SET_EXEMPTION_CONDITION");
            this.groupBoxParamRule.Text = ResManager.GetString("IDS_SET_PARAM_RULE");
            this.groupBoxFlagRule.Text = ResManager.GetString("IDS_SET_FLAG_RULE");
            this.groupBoxDeltaCheckRule.Text = ResManager.GetString("IDS_SET_RULE_DELTACHECK");
            // The recheck label and the sample and rack labels below replace designer captions
            // that start with '#'.
            lblRecheckInstruction.Text = ResManager.GetStrOrId("IDS_REEXAM_MODE");
            lblIncludeSampleID.Text= ResManager.GetStrOrId("IDS_TITLE_SAMPLEID");
            lblIncludeRackID.Text= ResManager.GetStrOrId("IDS_SHELFNO");
            lblExcludeSampleID.Text= ResManager.GetStrOrId("IDS_TITLE_SAMPLEID");
            lblExcludeRackID.Text= ResManager.GetStrOrId("IDS_SHELFNO");
        }

        /// <summary>
        /// Resets every input to its empty state, ready for a new rule.
        /// </summary>
        public void ClearData()
        {
            // Cleared first so that the TextChanged and CheckedChanged events raised by the resets
            // below do not write empty values into the previous rule's sync model.
            this.synModel = null;

            this.cmbExcluceSampleType.Text = string.Empty;
            this.cmbExcludeArea.Text = string.Empty;
            this.cmbExcludeDep.Text = string.Empty;
            this.txtExcludeDiagnosis.Text = string.Empty;
            this.advExcludeRemark.Text = string.Empty;
            this.cmbExcludePatienType.Text = string.Empty;
            this.tbxExcludeRackIDLower.Text = string.Empty;
            this.tbxExcludeRackIDUpper.Text = string.Empty;
            this.tbxExcludeSampleIDLower.Text = string.Empty;
            this.tbxExcludeSampleIDUpper.Text = string.Empty;

            this.cmbIncludeArea.Text = string.Empty;
            this.cmbIncludeDep.Text = string.Empty;
            this.cmbIncludePatientType.Text = string.Empty;
            this.cmbIncludeSampleType.Text = string.Empty;
            this.advIncludeDiagnose.Text = string.Empty;
            this.advIncludeRemark.Text = string.Empty;
            this.tbxIncludeRackIDLower.Text = string.Empty;
            this.tbxIncludeRackIDUpper.Text = string.Empty;
            this.tbxIncludeSampleLower.Text = string.Empty;
            this.tbxIncludeSampleUpper.Text = string.Empty;

            this.ClearAgeData();

            this.comboBoxSex.Text = string.Empty;
            // Visit defaults to all patients, which GetRuleData maps to VisitType.All.
            this.rdoAll.Checked = true;
            this.comboBoxLogicalReleation1.Text = string.Empty;

            this.comboBoxLogicalReleation2.Text = string.Empty;
            this.chkUsed.Checked = false;
            this.txtName.Text = string.Empty;
            this.txtMsg.Text = string.Empty;
            // Passes empty arrays instead of null so the Tag stays an array;
            // OnIgnoreParamRangeClick, OnIgnoreFlagClick and GetRuleData call AddRange or ToList
            // on it, and those throw on null.
            this.SetParamRanges(new string[] { });
            this.SetAlarts(new AbnormalAlert[] { });
            this.textBoxParamRule.Text = string.Empty;
            this.textBoxFlagRule.Text = string.Empty;
            // A null list clears the delta check grid.
            this.paramDeltaCheckControl.SetData(null);

            this.tbxExcludeRackIDUpper.Text = string.Empty;
            this.tbxExcludeRackIDLower.Text = string.Empty;
            this.tbxExcludeSampleIDLower.Text = string.Empty;
            this.tbxExcludeSampleIDUpper.Text = string.Empty;
            this.tbxIncludeRackIDLower.Text = string.Empty;
            this.tbxIncludeRackIDUpper.Text = string.Empty;
            this.tbxIncludeSampleLower.Text = string.Empty;
            this.tbxIncludeSampleUpper.Text = string.Empty;
            this.chkFirstTimeHit.Checked = false;
            // Runs while synModel is null, so the default selection does not reach any sync model.
            SelectDefaultRecheckInstruction();
        }

        /// <summary>
        /// Fills each field's combo or text box with shortcut data from the shared shortcut
        /// configuration, one field at a time, and skips fields that are not configured.
        /// </summary>
        public void SetShortcuts()
        {
            try
            {
                // Only the gender and age unit fields also get their drop-down items replaced; the
                // other fields only get the shortcut data source.
                if (ShortcutModel.Instance.ShortcutCfg.ContainsKey(ShortcutField.Gender))
                {
                    var sexs = ShortcutModel.Instance.ShortcutCfg[ShortcutField.Gender];
                    UIHelper.SetMRControlShortcutData(this.comboBoxSex, sexs, ShortcutModel.Instance.ShortcutDataTableDisplayCol,
                         ShortcutModel.Instance.ShortcutDataTableCols);
 
                    // 数据量很少，直接重新添加
                    var genderContents = ShortcutModel.Instance.GetShortcutFieldContents(ShortcutField.Gender, true);
                    SetComboBoxItems(this.comboBoxSex, genderContents);
                }

                if (ShortcutModel.Instance.ShortcutCfg.ContainsKey(ShortcutField.Department))
                {
                    var deptName = ShortcutModel.Instance.ShortcutCfg[ShortcutField.Department];
                    UIHelper.SetMRControlShortcutData(this.cmbIncludeDep, deptName, ShortcutModel.Instance.ShortcutDataTableDisplayCol,
                         ShortcutModel.Instance.ShortcutDataTableCols);
                    // Include and exclude inputs of the same field share one shortcut source, so
                    // both offer the same entries.
                    UIHelper.SetMRControlShortcutData(this.cmbExcludeDep, deptName, ShortcutModel.Instance.ShortcutDataTableDisplayCol,
                         ShortcutModel.Instance.ShortcutDataTableCols);
                }

                if (ShortcutModel.Instance.ShortcutCfg.ContainsKey(ShortcutField.PatientArea))
                {
                    var patientArea = ShortcutModel.Instance.ShortcutCfg[ShortcutField.PatientArea];
                    UIHelper.SetMRControlShortcutData(this.cmbIncludeArea, patientArea, ShortcutModel.Instance.ShortcutDataTableDisplayCol,
                         ShortcutModel.Instance.ShortcutDataTableCols);
                    UIHelper.SetMRControlShortcutData(this.cmbExcludeArea, patientArea, ShortcutModel.Instance.ShortcutDataTableDisplayCol,
                         ShortcutModel.Instance.ShortcutDataTableCols);
                }
                
                if (ShortcutModel.Instance.ShortcutCfg.ContainsKey(ShortcutField.SpecimenType))
                {
                    var typeName = ShortcutModel.Instance.ShortcutCfg[ShortcutField.SpecimenType];
                    UIHelper.SetMRControlShortcutData(this.cmbIncludeSampleType, typeName, ShortcutModel.Instance.ShortcutDataTableDisplayCol,
                         ShortcutModel.Instance.ShortcutDataTableCols);
                    UIHelper.SetMRControlShortcutData(this.cmbExcluceSampleType, typeName, ShortcutModel.Instance.ShortcutDataTableDisplayCol,
                         ShortcutModel.Instance.ShortcutDataTableCols);
                }
                
                if (ShortcutModel.Instance.ShortcutCfg.ContainsKey(ShortcutField.PatientType))
                {
                    var patientClass = ShortcutModel.Instance.ShortcutCfg[ShortcutField.PatientType];
                    UIHelper.SetMRControlShortcutData(this.cmbIncludePatientType, patientClass,
                        ShortcutModel.Instance.ShortcutDataTableDisplayCol, ShortcutModel.Instance.ShortcutDataTableCols);
                    UIHelper.SetMRControlShortcutData(this.cmbExcludePatienType, patientClass,
                        ShortcutModel.Instance.ShortcutDataTableDisplayCol, ShortcutModel.Instance.ShortcutDataTableCols);
                }
                
                if (ShortcutModel.Instance.ShortcutCfg.ContainsKey(ShortcutField.Remark))
                {
                    var remark = ShortcutModel.Instance.ShortcutCfg[ShortcutField.Remark];
                    UIHelper.SetMRControlShortcutData(this.advIncludeRemark, remark, ShortcutModel.Instance.ShortcutDataTableDisplayCol,
                         ShortcutModel.Instance.ShortcutDataTableCols);
                    UIHelper.SetMRControlShortcutData(this.advExcludeRemark, remark, ShortcutModel.Instance.ShortcutDataTableDisplayCol,
                         ShortcutModel.Instance.ShortcutDataTableCols);
                }
                
                if (ShortcutModel.Instance.ShortcutCfg.ContainsKey(ShortcutField.Diagnosis))
                {
                    var diagInfo = ShortcutModel.Instance.ShortcutCfg[ShortcutField.Diagnosis];
                    UIHelper.SetMRControlShortcutData(this.advIncludeDiagnose, diagInfo, ShortcutModel.Instance.ShortcutDataTableDisplayCol,
                         ShortcutModel.Instance.ShortcutDataTableCols);
                    UIHelper.SetMRControlShortcutData(this.txtExcludeDiagnosis, diagInfo, ShortcutModel.Instance.ShortcutDataTableDisplayCol,
                         ShortcutModel.Instance.ShortcutDataTableCols);
                }

                // 规则管理的年龄也支持快捷键设置
                if (ShortcutModel.Instance.ShortcutCfg.ContainsKey(ShortcutField.AgeUnit))
                {
                    var ageUnit = ShortcutModel.Instance.ShortcutCfg[ShortcutField.AgeUnit];      
                    UIHelper.SetMRControlShortcutData(this.comboBoxAgeLowerLimitUnit, ageUnit, ShortcutModel.Instance.ShortcutDataTableDisplayCol,
                         ShortcutModel.Instance.ShortcutDataTableCols);             
                    UIHelper.SetMRControlShortcutData(this.comboBoxAgeUpperLimitUnit, ageUnit, ShortcutModel.Instance.ShortcutDataTableDisplayCol,
                         ShortcutModel.Instance.ShortcutDataTableCols);
 
                    // 数据量很少，直接重新添加
                    var ageUnits = ShortcutModel.Instance.GetShortcutFieldContents(ShortcutField.AgeUnit, true);
                    // Both age unit combos get the same list, so lower and upper units offer the
                    // same choices.
                    SetComboBoxItems(this.comboBoxAgeLowerLimitUnit, ageUnits);
                    SetComboBoxItems(this.comboBoxAgeUpperLimitUnit, ageUnits);
                }
            }
            catch (Exception ex)
            {
                // The exception is logged and swallowed unless it is critical; fields after the
                // one that failed stay unconfigured.
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                if (ExceptionHelper.IsCritialException(ex))
                {
                    // Rethrows without losing the original stack trace.
                    throw;
                }
            }
        }

        /// <summary>
        /// 年龄单位验证
        /// </summary>
        private void OnCmbAgeUnitValidating(object sender, CancelEventArgs e)
        {
            // Attached in the designer to both age unit combos.
            var mrCmbBox = sender as MRComboBox;
            if (mrCmbBox != null)
            {
                var itemVal = mrCmbBox.Text;
                // The typed text must match an item exactly; free text such as a misspelled unit
                // is refused.
                if (!mrCmbBox.Items.Contains(itemVal))
                {
                    MRMsgTipsHelp.Instance.ShowTips(mrCmbBox, ResManager.GetStrOrId("IDS_INVALID_INPUT"));
                    // Cancelling validation keeps focus in the combo until a valid unit is
                    // entered.
                    e.Cancel = true;
                }
            }
        }

        /// <summary>
        /// 设置可用条目
        /// </summary>
        /// <param name="parameters">参数</param>
        /// <param name="alerts">报警</param>
        /// <param name="recheckInstructions">复检指令</param>
        public void SetSupportItems(Dictionary<RuleParamGroup, string[]> parameters, Dictionary<RuleAlertGroup, AbnormalAlert[]> alerts, string[] recheckInstructions)
        {
            // The dictionaries are stored by reference, not copied; the dialogs read them each
            // time they open.
            this.supportParamters = parameters;
            this.supportAlerts = alerts;
            this.paramDeltaCheckControl.SetSupportParameters(parameters);

            // Rebuilding the recheck items also reselects the default instruction, so this call
            // changes the current selection.
            this.RefillRecheckInstructions(recheckInstructions);
        }

        /// <summary>
        /// 设置规则条目
        /// </summary>
        /// <param name="model">规则数据</param>
        /// <param name="synModel">同步模型</param>
        public void SetRuleData(RuleCtrModel model, RuleCtrlSynModel synModel)
        {
            // A null model is rejected before any control changes, so the control stays unchanged
            // on that error.
            if (model == null)
            {
                throw new ArgumentNullException("model");
            }

            // Stored before the controls are filled, so each control whose value changes below
            // raises its handler and pushes the loaded value into this sync model.
            this.synModel = synModel;

            // The exclude and include blocks below set the same kinds of field in the same order,
            // so a new condition field must be added to both.
            this.cmbExcluceSampleType.Text = model.Exclude.SpecimenType;
            this.cmbExcludeArea.Text = model.Exclude.PatientArea;
            this.cmbExcludeDep.Text = RuleInputHelper.ArrayToDisplayStr(model.Exclude.Depts.ToArray());
            this.txtExcludeDiagnosis.Text = model.Exclude.DiagnosisInfo;
            this.advExcludeRemark.Text = model.Exclude.Remarks;
            this.cmbExcludePatienType.Text = model.Exclude.PatientType;
            this.tbxExcludeSampleIDLower.Text = model.Exclude.SampleIdLower;
            this.tbxExcludeSampleIDUpper.Text = model.Exclude.SampleIdUpper;
            // The rack bounds are nullable; a null bound turns into an empty string, which
            // StrToInt reads back as null in GetRuleData.
            this.tbxExcludeRackIDLower.Text = model.Exclude.RackIdLower.ToString();
            this.tbxExcludeRackIDUpper.Text = model.Exclude.RackIdUpper.ToString();

            this.cmbIncludeArea.Text = model.Include.PatientArea;
            this.cmbIncludeDep.Text = RuleInputHelper.ArrayToDisplayStr(model.Include.Depts.ToArray());
            this.cmbIncludePatientType.Text = model.Include.PatientType;
            this.cmbIncludeSampleType.Text = model.Include.SpecimenType;
            this.advIncludeDiagnose.Text = model.Include.DiagnosisInfo;
            this.advIncludeRemark.Text = model.Include.Remarks;
            this.tbxIncludeSampleLower.Text = model.Include.SampleIdLower;
            this.tbxIncludeSampleUpper.Text = model.Include.SampleIdUpper;
            this.tbxIncludeRackIDLower.Text = model.Include.RackIdLower.ToString();
            this.tbxIncludeRackIDUpper.Text = model.Include.RackIdUpper.ToString();

            this.comboBoxSex.Text = model.Include.Gender;
            // Model unit codes are cast to AgeType; SetAgeData turns them into unit text through
            // DataDictionary, and a null age shows as an empty box.
            SetAgeData(new AgeData()
            {
                AgeLowerLimit = model.Include.AgeLowerLimit,
                AgeLowerLimitUnit = (AgeType)model.Include.AgeLowerLimitUnit,
                AgeUpperLimit = model.Include.AgeUpperLimit,
                AgeUpperLimitUnit = (AgeType)model.Include.AgeUpperLimitUnit
            });

            // Any other visit value leaves the radio buttons as they were.
            switch (model.Include.Visit)
            {
                case Quavito.Hematology.CommonTypes.VisitType.All:
                    this.rdoAll.Checked = true;
                    break;

                case Quavito.Hematology.CommonTypes.VisitType.First:
                    this.rdoFirstvisit.Checked = true;
                    break;

                case Quavito.Hematology.CommonTypes.VisitType.Return:
                    this.rdoReturnVisit.Checked = true;
                    break;
            }

            this.comboBoxLogicalReleation1.Text = model.LogicalRelation1;
            this.comboBoxLogicalReleation2.Text = model.LogicalRelation2;
            this.chkUsed.Checked = model.Enable;
            this.chkFirstTimeHit.Checked = model.FirstTimeHit;
            this.txtName.Text = model.Name;
            this.txtMsg.Text = model.Msg;
            // Selecting an item raises SelectedValueChanged, which writes the instruction into the
            // sync model stored above and raises CmbRecheckInstructionsSelectedItemChanged.
            this.cmbRecheckInstruction.SelectedItem = model.RecheckInstruction;
            // The ignore lists are kept as arrays in the text boxes' Tag, with display text beside
            // them; see SetParamRanges and SetAlarts.
            this.SetParamRanges(model.IgnoreParamRange.ToArray());
            this.SetAlarts(model.IgnoreFlag.Select(a => (AbnormalAlert)a).ToArray());
            // The text boxes show the view form of the expressions; GetRuleData turns them back
            // with ParamRuleToTrans and FlagRuleToTrans.
            this.textBoxParamRule.Text = RuleCtrDataTanslater.ParamRuleToView(model.InnerParameterExpression);
            this.textBoxFlagRule.Text = RuleCtrDataTanslater.FlagRuleToView(model.InnerFlagExpression);
            this.paramDeltaCheckControl.SetData(model.DeltaCheckExpression.ToList());
        }

        /// <summary>
        /// 得到规则条目
        /// </summary>
        public RuleCtrModel GetRuleData()
        {
            // Validation runs first and stops at the first failure after showing its tip; callers
            // must handle a null result.
            if (!this.InputValid())
            {
                return null;
            }
            // 名称
            RuleCtrModel ruleCtrModel = ServiceClientsExtension.CreateEmptyRuleCtrModel();
            // A new model is built from scratch rather than changing the loaded one, so an invalid
            // edit never reaches the original.
            ruleCtrModel.Enable = this.chkUsed.Checked;
            ruleCtrModel.FirstTimeHit = this.chkFirstTimeHit.Checked;
            ruleCtrModel.Name = this.txtName.Text;
            ruleCtrModel.Msg = this.txtMsg.Text;
            ruleCtrModel.IgnoreParamRange = this.GetParamRanges().ToList();
            // Each alert held in the Tag is cast to the CommonTypes AbnormalAlert that the model
            // list holds.
            ruleCtrModel.IgnoreFlag = this.GetAlarts().Select(a => (Quavito.Hematology.CommonTypes.AbnormalAlert)a).ToList();
            // Empty when recheck instructions are off, even if the combo still has a selection.
            ruleCtrModel.RecheckInstruction = this.RecheckInstruction;
            // 强制条件
            ruleCtrModel.Include = new IncludeCondition();
            ruleCtrModel.Include.Gender = this.comboBoxSex.Text.Trim();
            // If no radio is checked, Visit keeps the default value of the new IncludeCondition.
            if (this.rdoAll.Checked)
            {
                ruleCtrModel.Include.Visit = Quavito.Hematology.CommonTypes.VisitType.All;
            }
            else if (this.rdoFirstvisit.Checked)
            {
                ruleCtrModel.Include.Visit = Quavito.Hematology.CommonTypes.VisitType.First;
            }
            else if (this.rdoReturnVisit.Checked)
            {
                ruleCtrModel.Include.Visit = Quavito.Hematology.CommonTypes.VisitType.Return;
            }

            // Age values pass through GetAgeData, so an empty or non-numeric box becomes a null
            // limit.
            var ageData = this.GetAgeData();
            ruleCtrModel.Include.AgeLowerLimit = ageData.AgeLowerLimit;
            ruleCtrModel.Include.AgeLowerLimitUnit = (Quavito.Hematology.CommonTypes.AgeType)ageData.AgeLowerLimitUnit;
            ruleCtrModel.Include.AgeUpperLimit = ageData.AgeUpperLimit;
            ruleCtrModel.Include.AgeUpperLimitUnit = (Quavito.Hematology.CommonTypes.AgeType)ageData.AgeUpperLimitUnit;
            // Departments are split on spaces with empty entries dropped; for example "A  B "
            // gives ["A", "B"], and an empty box gives an empty list.
            char[] sp = { ' ' };
            ruleCtrModel.Include.Depts = this.cmbIncludeDep.Text.Split(sp, StringSplitOptions.RemoveEmptyEntries).ToList();
            ruleCtrModel.Include.PatientArea = this.cmbIncludeArea.Text;
            ruleCtrModel.Include.PatientType = this.cmbIncludePatientType.Text;
            ruleCtrModel.Include.SpecimenType = this.cmbIncludeSampleType.Text;
            ruleCtrModel.Include.DiagnosisInfo = this.advIncludeDiagnose.Text;
            ruleCtrModel.Include.Remarks = this.advIncludeRemark.Text;
            ruleCtrModel.Include.SampleIdLower = this.tbxIncludeSampleLower.Text.Trim();
            ruleCtrModel.Include.SampleIdUpper = this.tbxIncludeSampleUpper.Text.Trim();
            // A non-numeric or empty rack box becomes null, which IsRackIDValid treats as an open
            // bound.
            ruleCtrModel.Include.RackIdLower = StrToInt(this.tbxIncludeRackIDLower.Text.Trim());
            ruleCtrModel.Include.RackIdUpper = StrToInt(this.tbxIncludeRackIDUpper.Text.Trim());
            // 例外条件
            ruleCtrModel.Exclude = new ExcludeCondition();
            ruleCtrModel.Exclude.Depts = this.cmbExcludeDep.Text.Split(sp, StringSplitOptions.RemoveEmptyEntries).ToList();
            ruleCtrModel.Exclude.PatientArea = this.cmbExcludeArea.Text;
            ruleCtrModel.Exclude.PatientType = this.cmbExcludePatienType.Text;
            ruleCtrModel.Exclude.SpecimenType = this.cmbExcluceSampleType.Text;
            ruleCtrModel.Exclude.DiagnosisInfo = this.txtExcludeDiagnosis.Text;
            ruleCtrModel.Exclude.Remarks = this.advExcludeRemark.Text;
            ruleCtrModel.Exclude.SampleIdLower = this.tbxExcludeSampleIDLower.Text.Trim();
            ruleCtrModel.Exclude.SampleIdUpper = this.tbxExcludeSampleIDUpper.Text.Trim();
            ruleCtrModel.Exclude.RackIdLower = StrToInt(tbxExcludeRackIDLower.Text.Trim());
            ruleCtrModel.Exclude.RackIdUpper = StrToInt(tbxExcludeRackIDUpper.Text.Trim());

            ruleCtrModel.InnerParameterExpression = RuleCtrDataTanslater.ParamRuleToTrans(this.textBoxParamRule.Text);
            ruleCtrModel.InnerFlagExpression = RuleCtrDataTanslater.FlagRuleToTrans(this.textBoxFlagRule.Text);
            // ToList copies the list, so later additions or removals in the grid do not change
            // the returned model.
            ruleCtrModel.DeltaCheckExpression = this.paramDeltaCheckControl.GetData().ToList();
            // The combo texts are stored as they are: empty, "OR" or "AND" from the drop-down
            // list.
            ruleCtrModel.LogicalRelation1 = this.comboBoxLogicalReleation1.Text;
            ruleCtrModel.LogicalRelation2 = this.comboBoxLogicalReleation2.Text;
            return ruleCtrModel;
        }

        /// <summary>
        /// 设置各控件只读
        /// </summary>
        /// <param name="readOnly">只读</param>
        public void SetReadOnly(bool readOnly)
        {
            // Depends on the instruction selected at the time of the call, so it should run after
            // the recheck selection is set.
            var isSaa = UIHelper.IsSAARecheckInstruction(this.RecheckInstruction);
            // This expression is true whenever isSaa is true and otherwise follows readOnly; an
            // SAA instruction locks the conditions even in edit mode.
            this.cmbExcluceSampleType.ReadOnly = isSaa ? isSaa : readOnly;
            this.cmbExcludeArea.ReadOnly = isSaa ? isSaa : readOnly;
            this.cmbExcludeDep.ReadOnly = isSaa ? isSaa : readOnly;
            this.txtExcludeDiagnosis.ReadOnly = isSaa ? isSaa : readOnly;
            this.advExcludeRemark.ReadOnly = isSaa ? isSaa : readOnly;
            this.cmbExcludePatienType.ReadOnly = isSaa ? isSaa : readOnly;
            this.tbxExcludeRackIDUpper.ReadOnly = isSaa ? isSaa : readOnly; 
            this.tbxExcludeRackIDLower.ReadOnly = isSaa ? isSaa : readOnly;
            this.tbxExcludeSampleIDLower.ReadOnly = isSaa ? isSaa : readOnly;
            this.tbxExcludeSampleIDUpper.ReadOnly = isSaa ? isSaa : readOnly;
            this.cmbIncludeArea.ReadOnly = isSaa ? isSaa : readOnly;
            this.cmbIncludeDep.ReadOnly = isSaa ? isSaa : readOnly;
            this.cmbIncludePatientType.ReadOnly = isSaa ? isSaa : readOnly;
            this.cmbIncludeSampleType.ReadOnly = isSaa ? isSaa : readOnly;
            this.advIncludeDiagnose.ReadOnly = isSaa ? isSaa : readOnly;
            this.advIncludeRemark.ReadOnly = isSaa ? isSaa : readOnly;
            this.tbxIncludeRackIDLower.ReadOnly = isSaa ? isSaa : readOnly;
            this.tbxIncludeRackIDUpper.ReadOnly = isSaa ? isSaa : readOnly;
            this.tbxIncludeSampleLower.ReadOnly = isSaa ? isSaa : readOnly;
            this.tbxIncludeSampleUpper.ReadOnly = isSaa ? isSaa : readOnly;
            // Enabled is the inverse of the read-only test used above, so these controls are
            // usable only when the rule is neither SAA nor read-only.
            this.chkFirstTimeHit.Enabled = !isSaa && !readOnly;
            this.comboBoxSex.Enabled = !isSaa && !readOnly;
            SetAgeEdit(!isSaa && !readOnly);
            this.rdoAll.Enabled = !isSaa && !readOnly;
            this.rdoFirstvisit.Enabled = !isSaa && !readOnly;
            this.rdoReturnVisit.Enabled = !isSaa && !readOnly;
            this.btnIgnoreFlag.Enabled = !isSaa && !readOnly;
            this.btnIgnoreParamRange.Enabled = !isSaa && !readOnly;
            this.btnParamRuleSet.Enabled = !isSaa && !readOnly;
            this.btnFlagRuleSet.Enabled = !isSaa && !readOnly;
            this.btnDeltaCheckRuleSet.Enabled = !isSaa && !readOnly;
            this.comboBoxLogicalReleation1.Enabled = !isSaa && !readOnly;
            this.comboBoxLogicalReleation2.Enabled = !isSaa && !readOnly;
            // Enable state, name, message and recheck instruction follow readOnly alone, so an SAA
            // rule can still be renamed, enabled or switched to another instruction.
            this.chkUsed.Enabled = !readOnly;
            this.txtName.ReadOnly = readOnly;
            this.txtMsg.ReadOnly = readOnly;
            this.paramDeltaCheckControl.SetReadonly(isSaa ? isSaa : readOnly);
            this.cmbRecheckInstruction.ReadOnly = readOnly;
        }

        #region check

        /// <summary>
        /// 检查输入项是否正常，并提示错误信息
        /// </summary>
        public bool InputValid()
        {
            // Checks run in this order and stop at the first failure, so only one tip is shown at
            // a time; fix order matters when adding new checks.
            if (string.IsNullOrEmpty(this.txtName.Text.Trim()))//不允许空
            {
                MRMsgTipsHelp.Instance.ShowTips(this.txtName, ResManager.GetString("IDS_SET_RULENAME_EMPTY_TIPS"));
                return false;
            }

            // Whether a sample ID range is valid is decided by the specialist service, not
            // locally.
            if (!IsSampleIDRangeValid(this.tbxIncludeSampleLower.Text.Trim(), this.tbxIncludeSampleUpper.Text.Trim()))
            {
                MRMsgTipsHelp.Instance.ShowTips(this.tbxIncludeSampleLower, ResManager.GetString("IDS_INVALID_INPUT"));
                return false;
            }
            if (!IsSampleIDRangeValid(this.tbxExcludeSampleIDLower.Text.Trim(), this.tbxExcludeSampleIDUpper.Text.Trim()))
            {
                MRMsgTipsHelp.Instance.ShowTips(this.tbxExcludeSampleIDLower, ResManager.GetString("IDS_INVALID_INPUT"));
                return false;
            }
            
            // Rack bounds are parsed with StrToInt, so an empty box counts as no bound.
            if (!IsRackIDValid(StrToInt(this.tbxIncludeRackIDLower.Text.Trim()), StrToInt(this.tbxIncludeRackIDUpper.Text.Trim())))
            {
                MRMsgTipsHelp.Instance.ShowTips(this.tbxIncludeRackIDLower, ResManager.GetString("IDS_INVALID_INPUT"));
                return false;
            }
            if (!IsRackIDValid(StrToInt(this.tbxExcludeRackIDLower.Text.Trim()), StrToInt(this.tbxExcludeRackIDUpper.Text.Trim())))
            {
                MRMsgTipsHelp.Instance.ShowTips(this.tbxExcludeRackIDLower, ResManager.GetString("IDS_INVALID_INPUT"));
                return false;
            }
            
            // At least one ignore list must be set; a rule that ignores nothing is rejected.
            if (this.IgnoreIsEmpty())
            {
                return false;
            }

            // AgeUnitValid runs only when AgeValid passes, because of the short-circuit OR.
            if (!this.AgeValid() || !AgeUnitValid())
            {
                return false;
            }

            // Last, because it also asks the delta check grid whether its current edit can be
            // left.
            if (!this.LogicalRelationValid())
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// 提示规则名称错误
        /// </summary>
        public void TipsNameError()
        {
            // Shown by the caller when the name clashes with another rule; this control does not
            // check uniqueness itself.
            MRMsgTipsHelp.Instance.ShowTips(this.txtName, ResManager.GetString("IDS_SET_RULENAME_REPEAT_TIPS"));
        }

        /// <summary>
        /// 给规则名称控件赋焦点
        /// </summary>
        public void SetRuleNameControlFocus()
        {
            this.txtName.Focus();
        }
           
        /// <summary>
        /// 判断忽略参数范围和忽略警示范围是否都为空
        /// </summary>
        /// <returns>都为空则true</returns>
        protected virtual bool IgnoreIsEmpty()
        {
            // 忽略参数范围为空，并且忽略报警也为空则
            bool ret = string.IsNullOrEmpty(this.txtIgnoreParamRange.Text.Trim()) && string.IsNullOrEmpty(this.txtIgnoreAlart.Text.Trim());
            // When both lists are empty the tip goes to the param range box.
            if (ret)
            {
                if (string.IsNullOrEmpty(this.txtIgnoreParamRange.Text.Trim()))
                {
                    MRMsgTipsHelp.Instance.ShowTips(this.txtIgnoreParamRange, ResManager.GetString("IDS_INVALID_INPUT"));
                }
                else if (string.IsNullOrEmpty(this.txtIgnoreAlart.Text.Trim()))
                {
                    MRMsgTipsHelp.Instance.ShowTips(this.txtIgnoreAlart, ResManager.GetString("IDS_INVALID_INPUT"));
                }
            }

            return ret;
        }

        #endregion

        #region sampleId

        /// <summary>
        /// 判断样本编号范围是否有效
        /// </summary>
        /// <param name="sampleIdLower">样本编号下限</param>
        /// <param name="sampleIdUpper">样本编号上限</param>
        private static bool IsSampleIDRangeValid(string sampleIdLower, string sampleIdUpper)
        {
            // Both arguments are trimmed text and may be empty; the service decides what an open
            // bound means.
            return ClientServiceOP.Instance.SpecialistService.IsSampleIdRangeValid(sampleIdLower, sampleIdUpper);
        }

        /// <summary>
        /// 判断RackId范围是否有效
        /// </summary>
        /// <param name="rackIdLower">管架号下限</param>
        /// <param name="rackIdUpper">管架号上限</param>
        private static bool IsRackIDValid(int? rackIdLower, int? rackIdUpper)
        {
            // A null bound means the user left the box empty or typed something that is not a
            // number.
            bool isLowerValid = rackIdLower != null;
            bool isUpperValid = rackIdUpper != null;
            // Only a complete pair is compared; for example 5 and 3 fails, 5 and null passes, 3
            // and 5 passes.
            if (isLowerValid && isUpperValid)
            {
                return (int)rackIdLower <= (int)rackIdUpper;
            }

            return true;
        }

        #endregion sampleId

        #region age

        /// <summary>
        /// 初始化年龄控件
        /// </summary>
        private void InitAgeControl()
        {
            // Replaces the designer text of the separator label with a dash.
            this.lblTo.Text = "-";

            // 文本验证事件
            this.textBoxAgeLowerLimit.Validating += TextBoxAge_Validating;
            // Both boxes share one handler that normalizes the number as the box loses focus.
            this.textBoxAgeUpperLimit.Validating += TextBoxAge_Validating;
        }

        /// <summary>
        /// Reverse of GetAgeData: numbers become current-culture text and unit codes become unit
        /// names.
        /// </summary>
        private void SetAgeData(AgeData data)
        {
            this.textBoxAgeLowerLimit.Text = AgeToStr(data.AgeLowerLimit);
            this.comboBoxAgeLowerLimitUnit.Text = DataDictionary.GetAgeTypeStr(data.AgeLowerLimitUnit);
            this.textBoxAgeUpperLimit.Text = AgeToStr(data.AgeUpperLimit);
            this.comboBoxAgeUpperLimitUnit.Text = DataDictionary.GetAgeTypeStr(data.AgeUpperLimitUnit);
        }

        /// <summary>
        /// Unit text is trimmed before lookup, while the number text goes straight to StrToAge.
        /// </summary>
        private AgeData GetAgeData()
        {
            var data = new AgeData()
            {
                AgeLowerLimit = StrToAge(this.textBoxAgeLowerLimit.Text),
                AgeLowerLimitUnit = DataDictionary.GetAgeType(this.comboBoxAgeLowerLimitUnit.Text.Trim()),
                AgeUpperLimit = StrToAge(this.textBoxAgeUpperLimit.Text),
                AgeUpperLimitUnit = DataDictionary.GetAgeType(this.comboBoxAgeUpperLimitUnit.Text.Trim())
            };
            return data;
        }

        /// <summary>
        /// Units are cleared along with the numbers, so a cleared rule has no unit until one is
        /// chosen.
        /// </summary>
        private void ClearAgeData()
        {
            this.comboBoxAgeLowerLimitUnit.Text = string.Empty;
            this.comboBoxAgeUpperLimitUnit.Text = string.Empty;
            this.textBoxAgeLowerLimit.Text = string.Empty;
            this.textBoxAgeUpperLimit.Text = string.Empty;
        }

        /// <summary>
        /// Uses ReadOnly rather than Enabled, so the values stay readable while locked.
        /// </summary>
        private void SetAgeEdit(bool canEdit)
        {
            this.textBoxAgeLowerLimit.ReadOnly = !canEdit;
            this.comboBoxAgeLowerLimitUnit.ReadOnly = !canEdit;
            this.textBoxAgeUpperLimit.ReadOnly = !canEdit;
            this.comboBoxAgeUpperLimitUnit.ReadOnly = !canEdit;
        }

        /// <summary>
        /// 验证年龄项
        /// </summary>
        /// <returns>有效：true</returns>
        private bool AgeValid()
        {
            // Filled by CreateAndNormalize through the out parameter when it returns null; the
            // initial None only matters if the call does not set it.
            AgeError ageError = AgeError.None;

            // A null result means the inputs could not be turned into bounds at all, with the
            // reason in ageError; a non-null result is still checked by IsValid.
            var boundsAnnotation = RuleControlPatientAgeBounds.CreateAndNormalize(
                this.textBoxAgeLowerLimit.Text,
                DataDictionary.GetAgeType(this.comboBoxAgeLowerLimitUnit.Text.Trim()),
                this.textBoxAgeUpperLimit.Text,
                DataDictionary.GetAgeType(this.comboBoxAgeUpperLimitUnit.Text.Trim()),
                out ageError);

            if (boundsAnnotation == null)
            {
                this.ErrorTip(ageError);
                return false;
            }

            // Checks the created bounds, for example whether the lower bound exceeds the upper one
            // once units are taken into account.
            ageError = boundsAnnotation.IsValid();
            if (ageError != AgeError.None)
            {
                this.ErrorTip(ageError);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Both unit texts are checked against the upper-limit combo's item list; a unit not in the
        /// list shows a tip on the matching combo.
        /// </summary>
        private bool AgeUnitValid()
        {

            string lowerUnit = this.comboBoxAgeLowerLimitUnit.Text;
            if (!this.comboBoxAgeUpperLimitUnit.Items.Contains(lowerUnit))
            {
                ErrorTip(AgeError.LowerUnitError);
                return false;
            }

            string upperUnit = this.comboBoxAgeUpperLimitUnit.Text;
            if (!this.comboBoxAgeUpperLimitUnit.Items.Contains(upperUnit))
            {
                ErrorTip(AgeError.UpperUnitError);
                return false;
            }

            return true;
        }

        /// <summary>
        /// 验证年龄错误，Tip提示
        /// </summary>
        private void ErrorTip(AgeError e)
        {
            // AgeError is tested as bit flags; only the first matching flag in the order lower
            // value, upper value, lower unit, upper unit gets a tip. For example, LowerValueError
            // together with UpperUnitError marks only the lower age box.
            if ((AgeError.LowerValueError & e) == AgeError.LowerValueError)
            {
                MRMsgTipsHelp.Instance.ShowTips(this.textBoxAgeLowerLimit, ResManager.GetString("IDS_INVALID_INPUT"));
                return;
            }

            if ((AgeError.UpperValueError & e) == AgeError.UpperValueError)
            {
                MRMsgTipsHelp.Instance.ShowTips(this.textBoxAgeUpperLimit, ResManager.GetString("IDS_INVALID_INPUT"));
                return;
            }

            if ((AgeError.LowerUnitError & e) == AgeError.LowerUnitError)
            {
                MRMsgTipsHelp.Instance.ShowTips(this.comboBoxAgeLowerLimitUnit, ResManager.GetString("IDS_INVALID_INPUT"));
                return;
            }

            if ((AgeError.UpperUnitError & e) == AgeError.UpperUnitError)
            {
                MRMsgTipsHelp.Instance.ShowTips(this.comboBoxAgeUpperLimitUnit, ResManager.GetString("IDS_INVALID_INPUT"));
                return;
            }
        }

        /// <summary>
        /// 设置ComboBox条目
        /// </summary>
        private void SetComboBoxItems(ComboBox cmbBox, List<string> items)
        {
            // A null combo or list leaves the items unchanged instead of clearing them.
            if (cmbBox == null || items == null)
            {
                return;
            }

            // Replaces the items completely and keeps the given order.
            cmbBox.Items.Clear();
            items.ForEach(p => { cmbBox.Items.Add(p); });
        }

        /// <summary>
        /// 年龄输入事件
        /// </summary>
        private void TextBoxAge_Validating(object sender, CancelEventArgs e)
        {
            // Acts only if the sender is a TextBox; other senders are ignored.
            var textBox = sender as TextBox;
            if (textBox != null)
            {
                double val = 0;
                var strVal = textBox.Text.Trim();
                // Rewrites a parsable number in its shortest form, for example "007" becomes "7"
                // and "5.0" becomes "5"; unparsable text is left for AgeValid to report.
                if (double.TryParse(strVal, out val))
                {
                    textBox.Text = val.ToString();
                }
            }
        }

        /// <summary>
        /// 年龄转字符串
        /// </summary>
        private string AgeToStr(double? age)
        {
            // A null age gives an empty string, so an empty box means no limit.
            if (age != null && age.HasValue)
            {
                // Current culture matches StrToAge, so a value like 2.5 survives a round trip
                // through the text box in any culture.
                return age.Value.ToString(CultureInfo.CurrentCulture);
            }

            return string.Empty;
        }

        /// <summary>
        /// 字符串转年龄
        /// </summary>
        private double? StrToAge(string str)
        {
            double age = 0;

            // NumberStyles.Any also accepts surrounding spaces, group separators and a sign; empty
            // or non-numeric text gives null.
            if (!double.TryParse(str, NumberStyles.Any, CultureInfo.CurrentCulture, out age))
            {
                return null;
            }

            return age;
        }

        /// <summary>
        /// 年龄有效性验证 old
        /// </summary>
        /// <param name="age">[out]年龄</param>
        /// <returns>有效：true</returns>
        private bool AgeLimitDataValid(Control agedatectrl, out double age)
        {
            // Accepts the text when RuleInputHelper reports it valid, or when it parses to zero;
            // for example "0" passes even if the helper rejects it.
            bool bret = false;
            age = 0;
            var strAge = agedatectrl.Text;
            // A null format provider means the current culture.
            if (Double.TryParse(strAge, NumberStyles.Float, null, out age))
            {
                var result = RuleInputHelper.IsAgeValid(strAge);
                bret = AgeValidResult.Valid == result;
                bret = bret ? true : (0 == age);
            }

            return bret;
        }

        #endregion age

        #region recheck instructions

        /// <summary>
        /// Selects the instruction that the dictionary service names as default; every failure to
        /// select it is logged.
        /// </summary>
        private void SelectDefaultRecheckInstruction()
        {
            string defaultItem = null;
            object selectedItem = null;
            bool isSuccess = false;
            try
            {
                defaultItem = DictionaryServiceOP.DefaultRecheckInstructions;
                // Returning here still runs the finally block, so a missing default is logged as a
                // failure with a null item.
                if (defaultItem == null)
                {
                    return;
                }
                this.cmbRecheckInstruction.SelectedItem = defaultItem;
                selectedItem = this.cmbRecheckInstruction.SelectedItem;
                // The selection is read back because setting SelectedItem can leave a different
                // item selected when the default is not in the list.
                isSuccess = Object.Equals(selectedItem, defaultItem);
            }
            finally
            {
                if (!isSuccess)
                {
                    GenericLogger<TraceLogger>.RecordInfo("RuleControl.SelectDefaultRecheckInstruction:fail, defaultItem is {0}, selectedItem is {1}, isSuccess is {2}.",
                      new object[] { defaultItem, selectedItem, isSuccess });
                }
            }
        }

        private void OnCmbRecheckInstructionSelectedValueChanged(Object sender, System.EventArgs e)
        {
            // Writes to the sync model only while a rule is loaded; the public event is raised
            // either way.
            if (this.synModel != null)
            {
                this.synModel.RecheckInstruction = this.RecheckInstruction;
            }

            // The handler is copied to a local first so a subscriber leaving between the null
            // check and the call cannot cause a null reference.
            var handler = this.CmbRecheckInstructionsSelectedItemChanged;
            if (handler != null)
            {
                handler(sender, e);
            }
        }

        public event EventHandler CmbRecheckInstructionsSelectedItemChanged;

        private void OnCmbRecheckInstructionFormat(object sender, ListControlConvertEventArgs e)
        {
            // Only the displayed text changes; the item and RecheckInstruction stay the raw
            // instruction string.
            e.Value = RuleInputHelper.ToRecheckInstructionText(e.ListItem as string);
        }

        private void RefillRecheckInstructions(string[] instructions)
        {
            try
            {
                // A null list is treated as empty, which leaves the combo with no items.
                instructions = instructions == null ? new string[0] : instructions;
                // Detached while the items are rebuilt so clearing and the default selection
                // neither write into the sync model nor raise the public event.
                this.cmbRecheckInstruction.SelectedValueChanged -= OnCmbRecheckInstructionSelectedValueChanged;
                this.cmbRecheckInstruction.Items.Clear();
                this.cmbRecheckInstruction.Items.AddRange(instructions);
                this.SelectDefaultRecheckInstruction();
            }
            finally
            {
                // Removing before adding guarantees exactly one subscription, even though the try
                // block already removed it once.
                this.cmbRecheckInstruction.SelectedValueChanged -= OnCmbRecheckInstructionSelectedValueChanged;
                this.cmbRecheckInstruction.SelectedValueChanged += OnCmbRecheckInstructionSelectedValueChanged;
            }
        }

        #endregion recheck instructions

        #region ignore

        /// <summary>
        /// 得到当前忽略报警
        /// </summary>
        private AbnormalAlert[] GetAlarts()
        {
            // Returns null if the Tag holds no AbnormalAlert array, for example before SetAlarts
            // has been called.
            return this.txtIgnoreAlart.Tag as AbnormalAlert[];
        }

        /// <summary>
        /// 设置忽略报警
        /// </summary>
        private void SetAlarts(AbnormalAlert[] alerts)
        {
            // The Tag holds the real list and the Text only its display form; setting Text raises
            // TextChanged, which copies the display text into the sync model.
            this.txtIgnoreAlart.Tag = alerts;
            this.txtIgnoreAlart.Text = RuleCtrDataTanslater.AlartToViewString(alerts);
        }

        /// <summary>
        /// 得到当前忽略参数范围
        /// </summary>
        private string[] GetParamRanges()
        {
            // Returns null if the Tag is not a string array; ClearData and SetRuleData always
            // store an array.
            return this.txtIgnoreParamRange.Tag as string[];
        }

        /// <summary>
        /// 设置参数范围
        /// </summary>
        private void SetParamRanges(string[] ranges)
        {
            // Same Tag and Text split as SetAlarts; the text box is read-only, so it can only
            // change through here.
            this.txtIgnoreParamRange.Tag = ranges;
            this.txtIgnoreParamRange.Text = RuleCtrDataTanslater.IgnoreParamToViewString(ranges);
        }

        #endregion ignore

        #region logcial relation

        /// <summary>
        /// 验证逻辑关系
        /// </summary>
        /// <returns>有效：true</returns>
        private bool LogicalRelationValid()
        {
            // An unfinished or invalid edit in the delta check grid blocks validation before the
            // relations are checked.
            if (!this.paramDeltaCheckControl.CanLeave())
            {
                return false;
            }

            var isParamRuleExpNull = string.IsNullOrEmpty(this.textBoxParamRule.Text);
            var isParamRuleFlagNull = string.IsNullOrEmpty(this.textBoxFlagRule.Text);
            // The delta check part counts as empty when the grid returns no rows.
            var isDeltaCheckRuleNull = paramDeltaCheckControl.GetData().Count <= 0;

            var isLogicalRelation1Null = string.IsNullOrEmpty(this.comboBoxLogicalReleation1.Text);
            var isLogicalRelaiton2Null = string.IsNullOrEmpty(this.comboBoxLogicalReleation2.Text);
            ComboBox tipControl = null;
            // Relation 1 is required only when both param and flag rules are set, because it joins
            // those two.
            if (!isParamRuleFlagNull && !isParamRuleExpNull)
            {
                if (isLogicalRelation1Null)
                {
                    tipControl = comboBoxLogicalReleation1;
                    MRMsgTipsHelp.Instance.ShowTips(tipControl, ResManager.GetString("IDS_INVALID_INPUT"));
                    this.Focus();
                    return false;
                }
            }

            // Relation 2 is required when delta check rows exist and at least one of the other two
            // rules is set; for example a param rule, no flag rule, one delta row and an empty
            // relation 2 fails.
            if (!isDeltaCheckRuleNull && !(isParamRuleExpNull && isParamRuleFlagNull))
            {
                if (isLogicalRelaiton2Null)
                {
                    tipControl = comboBoxLogicalReleation2;
                    MRMsgTipsHelp.Instance.ShowTips(tipControl, ResManager.GetString("IDS_INVALID_INPUT"));
                    this.Focus();
                    return false;
                }
            }

            return true;
        }

        #endregion logcial relation

        #region param rule

        private void OnParamRuleSetClick(object sender, EventArgs e)
        {
            // When recheck instructions are off, both filter flags are true and the dialog offers
            // a different parameter set.
            bool noReCheckRule = !this.useRecheckInstruction;
            bool testRule = noReCheckRule;
            var parameters = ParamRuleForm.GetSelectableParameters(this.supportParamters, noReCheckRule, testRule);

            // The form is disposed by using; the expression text is replaced only when the dialog
            // returns OK.
            using (var form = new ParamRuleForm(parameters))
            {
                form.RuleCtrlParmViewExp = this.textBoxParamRule.Text;
                if (form.ShowDialog() == DialogResult.OK)
                {
                    this.textBoxParamRule.Text = form.RuleCtrlParmViewExp;
                }
            }
        }

        #endregion param rule

        #region flag rule

        private void OnFlagRuleSetClick(object sender, EventArgs e)
        {
            // Reads the property, which returns the same field that OnParamRuleSetClick reads
            // directly.
            bool noDeltaCheckRule = !this.UseRecheckInstruction;
            bool testRule = noDeltaCheckRule;
            var alerts = FlagRuleForm.GetAlerts(this.supportAlerts, noDeltaCheckRule, testRule);

            using (var form = new FlagRuleForm(alerts))
            {
                // The dialog starts from the current view expression, so cancelling keeps the old
                // rule untouched.
                form.RuleCtrFlagViewExp = this.textBoxFlagRule.Text;
                if (form.ShowDialog() == DialogResult.OK)
                {
                    this.textBoxFlagRule.Text = form.RuleCtrFlagViewExp;
                }
            }
        }

        #endregion flag rule

        #region delta check

        private void OnDeltaCheckRuleSetClick(object sender, EventArgs e)
        {
            // Selection and editing of delta check parameters happen inside the embedded control;
            // nothing here records the result.
            this.paramDeltaCheckControl.SelectParam();
        }
        #endregion delta check

        #region ignore

        /// <summary>
        /// 忽略参数范围单击
        /// </summary>
        private void OnIgnoreParamRangeClick(object sender, EventArgs e)
        {
            // Builds the selectable parameter list from the supported groups each time the dialog
            // opens.
            List<string[]> source = ParamSeletct.GetParameters(this.supportParamters, true, true);

            using (AllParamSelect allparam = new AllParamSelect(source))
            {
                List<string> selections = new List<string>();
                // Relies on the Tag holding an array; AddRange throws on null.
                string[] ranges = this.GetParamRanges();
                selections.AddRange(ranges);
                // The dialog starts with the current selection ticked, and OK replaces the whole
                // list, not just additions.
                allparam.SetSelections(selections);
                allparam.StartPosition = FormStartPosition.CenterScreen;
                if (allparam.ShowDialog() == DialogResult.OK)
                {
                    List<string> sel = allparam.GetSelections();
                    this.SetParamRanges(sel.ToArray());
                }
            }
        }

        /// <summary>
        /// 忽略警示单击
        /// </summary>
        private void OnIgnoreFlagClick(object sender, EventArgs e)
        {
            // Groups the supported alerts the same way for every opening, so newly supplied groups
            // show up the next time.
            var source = UIHelper.GetGroupedAlerts(this.supportAlerts);

            using (AllAlertSelect sel = new AllAlertSelect(source))
            {
                AbnormalAlert[] ranges = this.GetAlarts();
                List<AbnormalAlert> selections = new List<AbnormalAlert>();
                // Same null-array rule as the param range dialog: AddRange throws if the Tag holds
                // no array.
                selections.AddRange(ranges);
                sel.SetSelections(selections);
                if (sel.ShowDialog() == DialogResult.OK)
                {
                    List<AbnormalAlert> res = sel.GetSelections();
                    // OK replaces the whole alert list and refreshes the text, which also reaches
                    // the sync model through TextChanged.
                    this.SetAlarts(res.ToArray());
                }
            }
        }
        #endregion ignore

        #region synchronous code

        /// <summary>
        /// 启用改变
        /// </summary>
        /// <param name="sender">启用复选框</param>
        /// <param name="e">事件</param>
        private void OnchkUsed_CheckedChanged(object sender, EventArgs e)
        {
            // No rule is loaded, or ClearData is resetting the controls; nothing is synced.
            if (this.synModel == null)
            {
                return;
            }

            this.synModel.Enable = this.chkUsed.Checked;
        }

        /// <summary>
        /// 规则名称改变
        /// </summary>
        private void OntxtName_TextChanged(object sender, EventArgs e)
        {
            if (this.synModel == null)
            {
                return;
            }

            // The designer also attaches this handler to the sample ID and rack ID boxes; edits
            // there rewrite Name with the current txtName text.
            this.synModel.Name = txtName.Text;
        }

        /// <summary>
        /// 忽略消息
        /// </summary>
        private void OntxtMsg_TextChanged(object sender, EventArgs e)
        {
            if (this.synModel == null)
            {
                return;
            }

            this.synModel.Msg = txtMsg.Text;
        }

        /// <summary>
        /// 忽略参数范围
        /// </summary>
        private void OntxtIgnoreParamRange_TextChanged(object sender, EventArgs e)
        {
            if (this.synModel == null)
            {
                return;
            }

            // The sync model gets the display text, not the array held in the Tag.
            this.synModel.IgnoreParamRange = txtIgnoreParamRange.Text;
        }

        /// <summary>
        /// 忽略警示
        /// </summary>
        private void OntxtIgnoreAlart_TextChanged(object sender, EventArgs e)
        {
            if (this.synModel == null)
            {
                return;
            }

            // As with the param range, the display text of the alerts is synced, not the alert
            // values.
            this.synModel.IgnoreFlag = txtIgnoreAlart.Text;
        }

        /// <summary>
        /// 字符串转Int,允许负数
        /// </summary>
        /// <param name="str">待转字符串</param>
        /// <returns>返回转后的Int，错误则返回null</returns>
        private int? StrToInt(string str)
        {
            int rackid = 0;

            // NumberStyles.Any also accepts spaces, a sign and group separators; empty or
            // non-numeric text gives null, which means no bound.
            if (!int.TryParse(str, NumberStyles.Any, CultureInfo.CurrentCulture, out rackid))
            {
                return null;
            }

            return rackid;
        }

        /// <summary>
        /// Disabling a group box disables every control inside it, so this locks all conditions and
        /// rules at once, while name, enable state and recheck instruction stay usable.
        /// </summary>
        private void SetSaaReexamRelatedControlReadOnly(bool readOnly)
        {
            this.groupBoxDeltaCheckRule.Enabled = !readOnly;
            this.groupBoxParamRule.Enabled = !readOnly;
            this.groupBoxFlagRule.Enabled = !readOnly;
            this.groupBox1.Enabled = !readOnly;
            this.groupBox2.Enabled = !readOnly;
            this.chkFirstTimeHit.Enabled = !readOnly;
        }
        #endregion
    }
}
