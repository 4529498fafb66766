/*
 * Shows a dialog that collects one batch of tube orders for the instrument selected in the shared
 * OrderViewModel. The constructor fills the animal-type list and the blood-mode combo from the
 * analyzer service for that instrument. It then shows or hides each extra-test checkbox from the
 * passed view config. When LoadCtrlsText runs, it replaces the designer's placeholder texts with
 * localized strings. Clicking OK runs ValidateInput, which stops at the first bad field with a
 * tip; only when every check passes does it build a BatchOrdersOption and close the dialog with
 * OK.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Quavito.Hematology.LabXpertServices;
using Quavito.Hematology.PublicControls;
using Quavito.Hematology.Utility;
using System.Linq;
using LabXpertDmuClient.ViewModel;
using InstrumentType = Quavito.Hematology.CommonTypes.InstrumentType;
namespace LabXpertDmuClient
{
    /// <summary>
    /// Dialog that collects one batch of tube orders; the caller reads BatchOrdersOption after it
    /// closes with OK.
    /// </summary>
    public class AddTubeOrderForm : MRFormFoundation
    {
        /// <summary>
        /// Set only by a successful ValidateInput and exposed read-only through the
        /// BatchOrdersOption property.
        /// </summary>
        private BatchOrdersOption batchOrdersOption;
        /// <summary>
        /// Released in Dispose(bool) when it is not null.
        /// </summary>
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// SelectInstrumentNode must already be set, because InitMode and InitAnimalType read it
        /// from the constructor.
        /// </summary>
        private OrderViewModel orderViewModel = OrderViewModelManager.Instance;
        /// <summary>
        /// A null config throws ArgumentNullException before any control is created.
        /// </summary>
        public AddTubeOrderForm(Dictionary<AnalyzeModeGroup, bool> analyzeModeGroupViewCfg)
        {
            if (analyzeModeGroupViewCfg == null)
            {
                throw new ArgumentNullException("analyzeModeGroupViewCfg");
            }

            InitializeComponent();
            // Must come after InitializeComponent, which sets MaxLength to 25; this lowers the
            // start-number limit to 20 characters.
            tbxPrefix.MaxLength = 20;

            InitAnimalType();
            // Must run before the visibility lines below, since lblMode reads the cbxMode.Visible
            // value that InitMode sets.
            InitMode();

            // A group missing from the config is treated as false, so its checkbox stays hidden.
            cbxCrpMode.Visible = analyzeModeGroupViewCfg.ContainsKey(AnalyzeModeGroup.Crp) ? analyzeModeGroupViewCfg[AnalyzeModeGroup.Crp] : false;
            // Example: a config holding only {Crp: true, Saa: false} shows the CRP checkbox and
            // hides SAA, smear and A1C.
            cbxSaaMode.Visible = analyzeModeGroupViewCfg.ContainsKey(AnalyzeModeGroup.Saa) ? analyzeModeGroupViewCfg[AnalyzeModeGroup.Saa] : false;
            cbxSMSTMode.Visible = analyzeModeGroupViewCfg.ContainsKey(AnalyzeModeGroup.Smear) ?  analyzeModeGroupViewCfg[AnalyzeModeGroup.Smear] : false;
            cbxA1CMode.Visible = analyzeModeGroupViewCfg.ContainsKey(AnalyzeModeGroup.A1c) ? analyzeModeGroupViewCfg[AnalyzeModeGroup.A1c] : false;
            // The mode label is shown only while at least one mode control is visible.
            lblMode.Visible = cbxMode.Visible || cbxCrpMode.Visible || cbxSaaMode.Visible || cbxSMSTMode.Visible || cbxA1CMode.Visible;
        }

        /// <summary>
        /// Null until ValidateInput succeeds, so it is only meaningful after DialogResult.OK.
        /// </summary>
        public BatchOrdersOption BatchOrdersOption
        {
            get
            {
                return this.batchOrdersOption;
            }

        }
        /// <summary>
        /// Calls the base first, then overwrites the designer's "#" placeholder texts with strings
        /// looked up by resource id; cbxMode gets no text here because its items come from
        /// InitMode.
        /// </summary>
        public override void LoadCtrlsText()
        {
            base.LoadCtrlsText();

            this.Text = ResManager.GetStrOrId("IDS_WKC_BATCH_ADD_TUBE_WORKLIST");
            lblCount.Text = ResManager.GetStrOrId("IDS_WKC_ADDSAMPLE_COUNT");
            lblMode.Text = ResManager.GetStrOrId("IDS_BLOODMODE");
            lblPreFix.Text = ResManager.GetStrOrId("IDS_WKC_ADDSAMPLE_STARTSAMPLENUM");

            btnYes.Text = ResManager.GetStrOrId("IDS_OK");
            btnNo.Text = ResManager.GetStrOrId("IDS_CANCEL");
            cbxCrpMode.Text = ResManager.GetStrOrId("IDS_SAMPLE_TEST_ITEM_CRP");
            cbxSMSTMode.Text = ResManager.GetStrOrId("IDS_STATE_SMEARING");
            cbxA1CMode.Text = ResManager.GetStrOrId("IDS_A1C_MODE_A1C");
            lblRackNo.Text = ResManager.GetStrOrId("IDS_SHELFNO");
            lblTubeNo.Text = ResManager.GetStrOrId("IDS_TESTTUBENO");
            cbxSaaMode.Text = ResManager.GetStrOrId("IDS_ANL_SAA");
            lblCountAnimalType.Text = ResManager.GetStrOrId("IDS_ANIMAL_TYPE");
        }
        /// <summary>
        /// On a failed check DialogResult stays unset, so the modal dialog remains open with the
        /// tip shown; setting it to OK closes the dialog.
        /// </summary>
        private void OnBtnYesClick(object sender, EventArgs e)
        {
            if (!ValidateInput())
            {
                return;
            }

            this.DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// batchOrdersOption is not touched, so it keeps whatever value it had, which is null if no
        /// OK click has succeeded.
        /// </summary>
        private void OnBtnNoClick(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// Builds the mode list from the analyzer's supported modes, converting each one to display
        /// text. Example: three supported modes give four items (blank plus three), so the first
        /// real mode is preselected and the combo stays visible.
        /// </summary>
        private void InitMode()
        {
            var analyzerIdentifier = orderViewModel.SelectInstrumentNode.AnalyzerIdentifier;
            // A null or empty result leaves only the blank entry, which the next check treats as
            // "no modes".
            var supportedModes = ClientServiceOP.Instance.AnalyzerManagerService.GetSupportRBModes(analyzerIdentifier);

            cbxMode.Items.Clear();
            // Index 0 is a blank entry, so real modes start at index 1 and Count - 1 is the number
            // of supported modes.
            cbxMode.Items.Add(string.Empty);

            if(supportedModes != null && supportedModes.Length > 0)
            {
                
                for(int i = 0; i < supportedModes.Length; i++)
                {
                    cbxMode.Items.Add(UIHelper.GetAnalyzeModeString(supportedModes[i]));
                }
            }

            // No supported modes: the combo is hidden and left blank, so validation will then
            // require an extra test to be checked.
            if(cbxMode.Items.Count <= 1)
            {
                cbxMode.Text = string.Empty;
                cbxMode.Visible = false;
                return;
            }

            // Exactly one mode: it is preselected and hidden, since there is nothing to choose.
            if (cbxMode.Items.Count == 2)
            {
                cbxMode.Text = cbxMode.Items[1].ToString();
                cbxMode.Visible = false;
                return;
            }

            // With two or more modes the first real mode, not the blank, is the default, so the
            // user starts with a mode chosen.
            cbxMode.Text = cbxMode.Items[1].ToString();
            cbxMode.Visible = true;
        }

        /// <summary>
        /// Each species key/value pair from the service becomes display text through
        /// AnimalSpeciesKeyValue.ToString. The default is then picked by setting Text to the
        /// localized default-species name.
        /// </summary>
        private void InitAnimalType()
        {
            cbxAnimalType.Items.Clear();

            InstrumentType instrumentType = AnalyzerHelper.GetInstrumentTypeFromStr(orderViewModel.SelectInstrumentNode.InstrummentType);
            Dictionary<string, int> aniamlDict = ClientServiceOP.Instance.AnalyzerManagerService.GetAnimalSpeciesByInstrumentType(instrumentType);
            var aniamls = aniamlDict.Select(keyValue => new AnimalSpeciesKeyValue(keyValue).ToString()).ToArray();
            this.cbxAnimalType.Items.AddRange(aniamls);
            var defaultAniamlSpeciesName = ResManager.GetStrOrId(this.orderViewModel.DefaultAnimalSpeciesIds);
            cbxAnimalType.Text = defaultAniamlSpeciesName;
        }

        /// <summary>
        /// Checks run in a fixed order: start number, count, animal type, mode or extra test, then
        /// the rack/tube pair. The first failure focuses its control, shows an invalid-input tip
        /// and returns false, so each click shows at most one tip.
        /// </summary>
        private bool ValidateInput()
        {
            // Only the exact text "0" is rejected here; any other non-empty text is accepted as
            // the start number.
            if (string.IsNullOrEmpty(tbxPrefix.Text) || tbxPrefix.Text.Equals("0"))
            {
                tbxPrefix.Focus();
                MRMsgTipsHelp.Instance.ShowTips(tbxPrefix, ResManager.GetStrOrId("IDS_INVALID_INPUT"));
                return false;
            }
            // The start number is kept as text and is not parsed as a number.
            string prefix = tbxPrefix.Text;

            if (string.IsNullOrEmpty(tbxCount.Text))
            {
                tbxCount.Focus();
                MRMsgTipsHelp.Instance.ShowTips(tbxCount, ResManager.GetStrOrId("IDS_INVALID_INPUT"));
                return false;
            }

            int? countNum = UIHelper.GetInt32FromString(tbxCount.Text);
            // Falls back to 0 when the text does not parse; the designer limits tbxCount to 1
            // through 200.
            int count = countNum.HasValue ? countNum.Value : 0;

            if (string.IsNullOrEmpty(this.cbxAnimalType.Text))
            {
                this.cbxAnimalType.Focus();
                MRMsgTipsHelp.Instance.ShowTips(this.cbxAnimalType, ResManager.GetStrOrId("IDS_INVALID_INPUT"));
                return false;
            }

            string animalType = this.cbxAnimalType.Text;
            // Mode can be empty when InitMode hid the combo for lack of modes. Example: no modes
            // with only CRP checked still passes, with Mode stored as empty.
            string mode = cbxMode.Text;
            // A hidden checkbox counts as unchecked even if its Checked flag is set.
            bool crpSelected = cbxCrpMode.Visible ? cbxCrpMode.Checked : false;
            bool smstSelected = cbxSMSTMode.Visible ? cbxSMSTMode.Checked : false;
            bool a1cSelected = cbxA1CMode.Visible ? cbxA1CMode.Checked : false;
            bool saaSelected = cbxSaaMode.Visible ? cbxSaaMode.Checked : false;

            // At least one of a blood mode or an extra test must be chosen.
            if ((string.IsNullOrEmpty(cbxMode.Text)) && !crpSelected && !smstSelected && !a1cSelected && !saaSelected)
            {
                cbxMode.Focus();
                MRMsgTipsHelp.Instance.ShowTips(cbxMode, ResManager.GetStrOrId("IDS_INVALID_INPUT"));
                return false;
            }

            // The designer limits the rack to 0 through 9999 and the tube to 1 through 10. When
            // neither has a value, the pair check passes and both are stored as null.
            int? rackNoNum = UIHelper.GetInt32FromString(txtRackNo.Text);
            int? tubeNoNum = UIHelper.GetInt32FromString(txtTubeNo.Text);

            // Rack and tube must both have a value or both be without one, because one alone
            // cannot place a tube.
            if ((!rackNoNum.HasValue && tubeNoNum.HasValue) || (rackNoNum.HasValue && !tubeNoNum.HasValue))
            {
                // Focus goes to whichever of the two fields has no value.
                MRTextBox errorCtrl = !rackNoNum.HasValue ? txtRackNo : txtTubeNo;

                errorCtrl.Focus();
                MRMsgTipsHelp.Instance.ShowTips(errorCtrl, ResManager.GetStrOrId("IDS_INVALID_INPUT"));
                return false;
            }

            // Built only after every check passes, so a failed OK click leaves the previous value
            // untouched.
            this.batchOrdersOption = new BatchOrdersOption
            {
                Mode = mode,
                IsContainCrp = crpSelected,
                IsContainSMST = smstSelected,
                IsContainA1C = a1cSelected,
                StartSampleId = prefix,
                SampleCount = count,
                RackNo = rackNoNum,
                TubeNo = tubeNoNum,
                IsContainSaa = saaSelected,
                AnimalType = animalType,
            };
            return true;
        }

        /// <summary>
        /// components is released only on explicit disposal (disposing true); the base then
        /// disposes the form itself.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Creates the controls with placeholder texts that LoadCtrlsText replaces, and wires OK
        /// and Cancel to their handlers. The rack and tube labels and boxes start hidden on the
        /// same row as the mode panel.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AddTubeOrderForm));
            this.lblPreFix = new Quavito.Hematology.PublicControls.MRLabel();
            this.lblCount = new Quavito.Hematology.PublicControls.MRLabel();
            this.lblMode = new Quavito.Hematology.PublicControls.MRLabel();
            this.cbxCrpMode = new Quavito.Hematology.PublicControls.MRCheckBox();
            this.cbxSMSTMode = new Quavito.Hematology.PublicControls.MRCheckBox();
            this.cbxMode = new Quavito.Hematology.PublicControls.MRComboBox();
            this.tbxPrefix = new Quavito.Hematology.PublicControls.MRTextBox();
            this.tbxCount = new Quavito.Hematology.PublicControls.MRTextBox();
            this.btnYes = new Quavito.Hematology.PublicControls.MRButton();
            this.btnNo = new Quavito.Hematology.PublicControls.MRButton();
            this.lblRackNo = new Quavito.Hematology.PublicControls.MRLabel();
            this.txtRackNo = new Quavito.Hematology.PublicControls.MRTextBox();
            this.lblTubeNo = new Quavito.Hematology.PublicControls.MRLabel();
            this.txtTubeNo = new Quavito.Hematology.PublicControls.MRTextBox();
            this.cbxA1CMode = new Quavito.Hematology.PublicControls.MRCheckBox();
            this.flowLayoutPanel1 = new Quavito.Hematology.PublicControls.MRFlowLayoutPanel();
            this.cbxSaaMode = new Quavito.Hematology.PublicControls.MRCheckBox();
            this.lblCountAnimalType = new Quavito.Hematology.PublicControls.MRLabel();
            this.cbxAnimalType = new Quavito.Hematology.PublicControls.MRComboBox();
            this.flowLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblPreFix
            // 
            this.lblPreFix.AutoSize = true;
            this.lblPreFix.BackColor = System.Drawing.Color.Transparent;
            this.lblPreFix.ForeColor = System.Drawing.Color.Black;
            this.lblPreFix.Identifier = null;
            this.lblPreFix.Image = null;
            this.lblPreFix.Location = new System.Drawing.Point(57, 76);
            this.lblPreFix.Name = "lblPreFix";
            this.lblPreFix.PageRepeatPrint = false;
            this.lblPreFix.PrintId = null;
            this.lblPreFix.Size = new System.Drawing.Size(84, 21);
            this.lblPreFix.TabIndex = 5;
            this.lblPreFix.Text = "#起始编号";
            this.lblPreFix.UseMnemonic = false;
            // 
            // lblCount
            // 
            this.lblCount.AutoSize = true;
            this.lblCount.BackColor = System.Drawing.Color.Transparent;
            this.lblCount.ForeColor = System.Drawing.Color.Black;
            this.lblCount.Identifier = null;
            this.lblCount.Image = null;
            this.lblCount.Location = new System.Drawing.Point(57, 141);
            this.lblCount.Name = "lblCount";
            this.lblCount.PageRepeatPrint = false;
            this.lblCount.PrintId = null;
            this.lblCount.Size = new System.Drawing.Size(84, 21);
            this.lblCount.TabIndex = 6;
            this.lblCount.Text = "#试管个数";
            this.lblCount.UseMnemonic = false;
            // 
            // lblMode
            // 
            this.lblMode.AutoSize = true;
            this.lblMode.BackColor = System.Drawing.Color.Transparent;
            this.lblMode.ForeColor = System.Drawing.Color.Black;
            this.lblMode.Identifier = null;
            this.lblMode.Image = null;
            this.lblMode.Location = new System.Drawing.Point(57, 271);
            this.lblMode.Name = "lblMode";
            this.lblMode.PageRepeatPrint = false;
            this.lblMode.PrintId = null;
            this.lblMode.Size = new System.Drawing.Size(52, 21);
            this.lblMode.TabIndex = 7;
            this.lblMode.Text = "#模式";
            this.lblMode.UseMnemonic = false;
            // 
            // cbxCrpMode
            // 
            this.cbxCrpMode.AutoSize = true;
            this.cbxCrpMode.BackColor = System.Drawing.Color.Transparent;
            this.cbxCrpMode.ForeColor = System.Drawing.Color.Black;
            this.cbxCrpMode.Image = null;
            this.cbxCrpMode.Location = new System.Drawing.Point(139, 3);
            this.cbxCrpMode.Name = "cbxCrpMode";
            this.cbxCrpMode.Padding = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.cbxCrpMode.Size = new System.Drawing.Size(78, 25);
            this.cbxCrpMode.TabIndex = 3;
            this.cbxCrpMode.Text = "#CRP";
            this.cbxCrpMode.UseVisualStyleBackColor = false;
            // 
            // cbxSMSTMode
            // 
            this.cbxSMSTMode.AutoSize = true;
            this.cbxSMSTMode.BackColor = System.Drawing.Color.Transparent;
            this.cbxSMSTMode.ForeColor = System.Drawing.Color.Black;
            this.cbxSMSTMode.Image = null;
            this.cbxSMSTMode.Location = new System.Drawing.Point(307, 3);
            this.cbxSMSTMode.Name = "cbxSMSTMode";
            this.cbxSMSTMode.Padding = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.cbxSMSTMode.Size = new System.Drawing.Size(90, 25);
            this.cbxSMSTMode.TabIndex = 4;
            this.cbxSMSTMode.Text = "#SMST";
            this.cbxSMSTMode.UseVisualStyleBackColor = false;
            // 
            // cbxMode
            // 
            this.cbxMode.AdvancedProperty.AutoSizeDropDownWith = true;
            this.cbxMode.AdvancedProperty.DeselectInUnfocusedState = true;
            this.cbxMode.AdvancedProperty.DeselectOnFontChanged = true;
            this.cbxMode.AdvancedProperty.ForbidKeyboardChgeSelect = false;
            this.cbxMode.AdvancedProperty.NormalBackColor = System.Drawing.SystemColors.Window;
            this.cbxMode.AdvancedProperty.ReadOnlyBackColor = System.Drawing.SystemColors.Control;
            this.cbxMode.AdvancedProperty.Trim = Quavito.Hematology.PublicControls.TrimMode.Both;
            this.cbxMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxMode.FormattingEnabled = true;
            this.cbxMode.Location = new System.Drawing.Point(0, 0);
            this.cbxMode.Margin = new System.Windows.Forms.Padding(0, 0, 15, 0);
            this.cbxMode.Name = "cbxMode";
            this.cbxMode.ReadOnly = false;
            this.cbxMode.Size = new System.Drawing.Size(121, 29);
            this.cbxMode.TabIndex = 2;
            // 
            // tbxPrefix
            // 
            this.tbxPrefix.AdvancedProperty.InputType = Quavito.Hematology.PublicControls.InputControl.AcsiiOnly;
            this.tbxPrefix.Identifier = null;
            this.tbxPrefix.Location = new System.Drawing.Point(205, 72);
            this.tbxPrefix.MaxLength = 25;
            this.tbxPrefix.Name = "tbxPrefix";
            this.tbxPrefix.PageRepeatPrint = false;
            this.tbxPrefix.PrintForeColor = System.Drawing.SystemColors.WindowText;
            this.tbxPrefix.PrintId = null;
            this.tbxPrefix.Size = new System.Drawing.Size(482, 29);
            this.tbxPrefix.TabIndex = 0;
            // 
            // tbxCount
            // 
            this.tbxCount.AdvancedProperty.DecimalDigits = 0;
            this.tbxCount.AdvancedProperty.InputType = Quavito.Hematology.PublicControls.InputControl.DigitalOnly;
            this.tbxCount.AdvancedProperty.Maxvalue = 200D;
            this.tbxCount.AdvancedProperty.Minvalue = 1D;
            this.tbxCount.Identifier = null;
            this.tbxCount.Location = new System.Drawing.Point(205, 138);
            this.tbxCount.Name = "tbxCount";
            this.tbxCount.PageRepeatPrint = false;
            this.tbxCount.PrintForeColor = System.Drawing.SystemColors.WindowText;
            this.tbxCount.PrintId = null;
            this.tbxCount.Size = new System.Drawing.Size(482, 29);
            this.tbxCount.TabIndex = 1;
            // 
            // btnYes
            // 
            this.btnYes.BackColor = System.Drawing.Color.Transparent;
            this.btnYes.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnYes.BackgroundImage")));
            this.btnYes.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnYes.ConstHeight = 34;
            this.btnYes.FlatAppearance.BorderSize = 0;
            this.btnYes.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.btnYes.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnYes.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnYes.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnYes.Image = null;
            this.btnYes.Location = new System.Drawing.Point(245, 342);
            this.btnYes.Name = "btnYes";
            this.btnYes.Size = new System.Drawing.Size(106, 34);
            this.btnYes.TabIndex = 7;
            this.btnYes.Text = "#确定";
            this.btnYes.UseVisualStyleBackColor = false;
            this.btnYes.Click += new System.EventHandler(this.OnBtnYesClick);
            // 
            // btnNo
            // 
            this.btnNo.BackColor = System.Drawing.Color.Transparent;
            this.btnNo.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnNo.BackgroundImage")));
            this.btnNo.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnNo.ConstHeight = 34;
            this.btnNo.FlatAppearance.BorderSize = 0;
            this.btnNo.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.btnNo.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnNo.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnNo.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnNo.Image = null;
            this.btnNo.Location = new System.Drawing.Point(460, 342);
            this.btnNo.Name = "btnNo";
            this.btnNo.Size = new System.Drawing.Size(106, 34);
            this.btnNo.TabIndex = 8;
            this.btnNo.Text = "#取消";
            this.btnNo.UseVisualStyleBackColor = false;
            this.btnNo.Click += new System.EventHandler(this.OnBtnNoClick);
            // 
            // lblRackNo
            // 
            this.lblRackNo.AutoSize = true;
            this.lblRackNo.BackColor = System.Drawing.Color.Transparent;
            this.lblRackNo.ForeColor = System.Drawing.Color.Black;
            this.lblRackNo.Identifier = null;
            this.lblRackNo.Image = null;
            this.lblRackNo.Location = new System.Drawing.Point(57, 274);
            this.lblRackNo.Name = "lblRackNo";
            this.lblRackNo.PageRepeatPrint = false;
            this.lblRackNo.PrintId = null;
            this.lblRackNo.Size = new System.Drawing.Size(68, 21);
            this.lblRackNo.TabIndex = 7;
            this.lblRackNo.Text = "#管架号";
            this.lblRackNo.UseMnemonic = false;
            this.lblRackNo.Visible = false;
            // 
            // txtRackNo
            // 
            this.txtRackNo.AdvancedProperty.DecimalDigits = 0;
            this.txtRackNo.AdvancedProperty.InputType = Quavito.Hematology.PublicControls.InputControl.DigitalOnly;
            this.txtRackNo.AdvancedProperty.Maxvalue = 9999D;
            this.txtRackNo.AdvancedProperty.Minvalue = 0D;
            this.txtRackNo.Identifier = null;
            this.txtRackNo.Location = new System.Drawing.Point(205, 271);
            this.txtRackNo.Name = "txtRackNo";
            this.txtRackNo.PageRepeatPrint = false;
            this.txtRackNo.PrintForeColor = System.Drawing.SystemColors.WindowText;
            this.txtRackNo.PrintId = null;
            this.txtRackNo.Size = new System.Drawing.Size(121, 29);
            this.txtRackNo.TabIndex = 5;
            this.txtRackNo.Visible = false;
            // 
            // lblTubeNo
            // 
            this.lblTubeNo.AutoSize = true;
            this.lblTubeNo.BackColor = System.Drawing.Color.Transparent;
            this.lblTubeNo.ForeColor = System.Drawing.Color.Black;
            this.lblTubeNo.Identifier = null;
            this.lblTubeNo.Image = null;
            this.lblTubeNo.Location = new System.Drawing.Point(439, 274);
            this.lblTubeNo.Name = "lblTubeNo";
            this.lblTubeNo.PageRepeatPrint = false;
            this.lblTubeNo.PrintId = null;
            this.lblTubeNo.Size = new System.Drawing.Size(68, 21);
            this.lblTubeNo.TabIndex = 7;
            this.lblTubeNo.Text = "#试管号";
            this.lblTubeNo.UseMnemonic = false;
            this.lblTubeNo.Visible = false;
            // 
            // txtTubeNo
            // 
            this.txtTubeNo.AdvancedProperty.DecimalDigits = 0;
            this.txtTubeNo.AdvancedProperty.InputType = Quavito.Hematology.PublicControls.InputControl.DigitalOnly;
            this.txtTubeNo.AdvancedProperty.Maxvalue = 10D;
            this.txtTubeNo.AdvancedProperty.Minvalue = 1D;
            this.txtTubeNo.Identifier = null;
            this.txtTubeNo.Location = new System.Drawing.Point(566, 271);
            this.txtTubeNo.Name = "txtTubeNo";
            this.txtTubeNo.PageRepeatPrint = false;
            this.txtTubeNo.PrintForeColor = System.Drawing.SystemColors.WindowText;
            this.txtTubeNo.PrintId = null;
            this.txtTubeNo.Size = new System.Drawing.Size(121, 29);
            this.txtTubeNo.TabIndex = 6;
            this.txtTubeNo.Visible = false;
            // 
            // cbxA1CMode
            // 
            this.cbxA1CMode.AutoSize = true;
            this.cbxA1CMode.BackColor = System.Drawing.Color.Transparent;
            this.cbxA1CMode.ForeColor = System.Drawing.Color.Black;
            this.cbxA1CMode.Image = null;
            this.cbxA1CMode.Location = new System.Drawing.Point(403, 3);
            this.cbxA1CMode.Name = "cbxA1CMode";
            this.cbxA1CMode.Padding = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.cbxA1CMode.Size = new System.Drawing.Size(78, 25);
            this.cbxA1CMode.TabIndex = 9;
            this.cbxA1CMode.Text = "#A1C";
            this.cbxA1CMode.UseVisualStyleBackColor = false;
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.BackColor = System.Drawing.Color.Transparent;
            this.flowLayoutPanel1.Controls.Add(this.cbxMode);
            this.flowLayoutPanel1.Controls.Add(this.cbxCrpMode);
            this.flowLayoutPanel1.Controls.Add(this.cbxSaaMode);
            this.flowLayoutPanel1.Controls.Add(this.cbxSMSTMode);
            this.flowLayoutPanel1.Controls.Add(this.cbxA1CMode);
            this.flowLayoutPanel1.ForeColor = System.Drawing.Color.Transparent;
            this.flowLayoutPanel1.Location = new System.Drawing.Point(205, 270);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Size = new System.Drawing.Size(490, 32);
            this.flowLayoutPanel1.TabIndex = 10;
            // 
            // cbxSaaMode
            // 
            this.cbxSaaMode.AutoSize = true;
            this.cbxSaaMode.ForeColor = System.Drawing.Color.Black;
            this.cbxSaaMode.Image = null;
            this.cbxSaaMode.Location = new System.Drawing.Point(223, 3);
            this.cbxSaaMode.Name = "cbxSaaMode";
            this.cbxSaaMode.Padding = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.cbxSaaMode.Size = new System.Drawing.Size(78, 25);
            this.cbxSaaMode.TabIndex = 11;
            this.cbxSaaMode.Text = "#SAA";
            this.cbxSaaMode.UseVisualStyleBackColor = true;
            // 
            // lblCountAnimalType
            // 
            this.lblCountAnimalType.AutoSize = true;
            this.lblCountAnimalType.BackColor = System.Drawing.Color.Transparent;
            this.lblCountAnimalType.ForeColor = System.Drawing.Color.Black;
            this.lblCountAnimalType.Identifier = null;
            this.lblCountAnimalType.Image = null;
            this.lblCountAnimalType.Location = new System.Drawing.Point(57, 206);
            this.lblCountAnimalType.Name = "lblCountAnimalType";
            this.lblCountAnimalType.PageRepeatPrint = false;
            this.lblCountAnimalType.PrintId = null;
            this.lblCountAnimalType.Size = new System.Drawing.Size(84, 21);
            this.lblCountAnimalType.TabIndex = 12;
            this.lblCountAnimalType.Text = "#动物类型";
            this.lblCountAnimalType.UseMnemonic = false;
            // 
            // cbxAnimalType
            // 
            this.cbxAnimalType.AdvancedProperty.AutoSizeDropDownWith = true;
            this.cbxAnimalType.AdvancedProperty.DeselectInUnfocusedState = true;
            this.cbxAnimalType.AdvancedProperty.DeselectOnFontChanged = true;
            this.cbxAnimalType.AdvancedProperty.ForbidKeyboardChgeSelect = false;
            this.cbxAnimalType.AdvancedProperty.NormalBackColor = System.Drawing.SystemColors.Window;
            this.cbxAnimalType.AdvancedProperty.ReadOnlyBackColor = System.Drawing.SystemColors.Control;
            this.cbxAnimalType.AdvancedProperty.Trim = Quavito.Hematology.PublicControls.TrimMode.Both;
            this.cbxAnimalType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxAnimalType.FormattingEnabled = true;
            this.cbxAnimalType.Location = new System.Drawing.Point(205, 204);
            this.cbxAnimalType.Margin = new System.Windows.Forms.Padding(0, 0, 15, 0);
            this.cbxAnimalType.Name = "cbxAnimalType";
            this.cbxAnimalType.ReadOnly = false;
            this.cbxAnimalType.Size = new System.Drawing.Size(482, 29);
            this.cbxAnimalType.TabIndex = 2;
            // 
            // AddTubeOrderForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(760, 418);
            this.Controls.Add(this.cbxAnimalType);
            this.Controls.Add(this.flowLayoutPanel1);
            this.Controls.Add(this.lblMode);
            this.Controls.Add(this.lblCountAnimalType);
            this.Controls.Add(this.btnNo);
            this.Controls.Add(this.btnYes);
            this.Controls.Add(this.txtTubeNo);
            this.Controls.Add(this.txtRackNo);
            this.Controls.Add(this.tbxCount);
            this.Controls.Add(this.tbxPrefix);
            this.Controls.Add(this.lblTubeNo);
            this.Controls.Add(this.lblRackNo);
            this.Controls.Add(this.lblCount);
            this.Controls.Add(this.lblPreFix);
            this.Font = new System.Drawing.Font("微软雅黑", 12F);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(760, 426);
            this.MinimizeBox = false;
            this.Name = "AddTubeOrderForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "#批量增加试管订单";
            this.Controls.SetChildIndex(this.lblPreFix, 0);
            this.Controls.SetChildIndex(this.lblCount, 0);
            this.Controls.SetChildIndex(this.lblRackNo, 0);
            this.Controls.SetChildIndex(this.lblTubeNo, 0);
            this.Controls.SetChildIndex(this.tbxPrefix, 0);
            this.Controls.SetChildIndex(this.tbxCount, 0);
            this.Controls.SetChildIndex(this.txtRackNo, 0);
            this.Controls.SetChildIndex(this.txtTubeNo, 0);
            this.Controls.SetChildIndex(this.btnYes, 0);
            this.Controls.SetChildIndex(this.btnNo, 0);
            this.Controls.SetChildIndex(this.lblCountAnimalType, 0);
            this.Controls.SetChildIndex(this.lblMode, 0);
            this.Controls.SetChildIndex(this.flowLayoutPanel1, 0);
            this.Controls.SetChildIndex(this.cbxAnimalType, 0);
            this.flowLayoutPanel1.ResumeLayout(false);
            this.flowLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();


        }

        #endregion

        private MRLabel lblPreFix;
        private MRLabel lblCount;
        private MRLabel lblMode;
        private MRCheckBox cbxCrpMode;
        private MRCheckBox cbxSMSTMode;
        private MRComboBox cbxMode;
        private MRTextBox tbxPrefix;
        private MRTextBox tbxCount;
        private MRButton btnYes;
        private MRButton btnNo;
        private MRLabel lblRackNo;
        private MRTextBox txtRackNo;
        private MRLabel lblTubeNo;
        private MRTextBox txtTubeNo;
        private MRCheckBox cbxA1CMode;
        /// <summary>
        /// Holds cbxMode and the four extra-test checkboxes in one row, in the order mode, CRP,
        /// SAA, SMST, A1C.
        /// </summary>
        private MRFlowLayoutPanel flowLayoutPanel1;
        private MRCheckBox cbxSaaMode;
        private MRLabel lblCountAnimalType;
        private MRComboBox cbxAnimalType;
    }
}
