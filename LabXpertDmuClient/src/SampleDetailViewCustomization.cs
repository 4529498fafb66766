/*
 * Shows a dialog where the user turns sections of the sample detail view on or off, and stores
 * those choices in config. On load, RefreshUI reads the stored flags for the current report list
 * and copies them into four check boxes. On OK, IsChanged re-reads the config and compares it with
 * the boxes, grouping the differences by region. Only if something differs does Save write all
 * four flags, reset the layout of each changed region, and log the result. Cancel writes nothing.
 * Apart from the report target, the check boxes are the only state these steps share.
 */
using Quavito.Hematology.CommonTypes;
namespace LabXpertDmuClient
{
    using Quavito.Hematology.PublicControls;
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Windows.Forms;
    using System.ComponentModel;
    using Quavito.Hematology.LabXpertServices;
    using Quavito.Hematology.ConfigService;
    using Quavito.Hematology.Utility;

    /// <summary>
    /// Settings form on MRFormFoundation whose only inputs are the report target passed in and the
    /// stored sample detail view config.
    /// </summary>
    public class SampleDetailViewCustomization : MRFormFoundation
    {
        /// <summary>
        /// May be null; the Reports property covers that case, so the config calls below never see
        /// a null target.
        /// </summary>
        protected IReportOperateTarget reportTarget;
        private IContainer components;
        private MRButton btnOK;
        private MRButton btnCancel;
        private MRGroupBox gbcSETDisplay;
        /// <summary>
        /// Between load and OK these boxes hold the user's pending choices; IsChanged and Save read
        /// them directly rather than any copy.
        /// </summary>
        private MRCheckBox patientInfoDisplay;
        private MRCheckBox noteDisplay;
        private MRCheckBox expertHintDisplay;
        private MRCheckBox ruleRecordDisplay;

        /// <summary>
        /// The rule-record and expert-hint boxes are hidden but still loaded from and saved back to
        /// config. The user cannot change them, so their stored values pass through unchanged.
        /// </summary>
        public SampleDetailViewCustomization(IReportOperateTarget reportTarget)
        {
            // Must run first, because the next lines use check box fields that are null until
            // InitializeComponent creates them.
            this.InitializeComponent();
            this.reportTarget = reportTarget;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.ruleRecordDisplay.Visible = false;
            this.expertHintDisplay.Visible = false;
        }

        /// <summary>
        /// Returns an empty list, not null, when there is no report target, so the config lookups
        /// always get a list.
        /// </summary>
        public virtual List<ReportType> Reports
        {
            get
            {
                if (this.reportTarget != null)
                {
                    return this.reportTarget.Reports;
                }
                return new List<ReportType>();
            }
        }

        /// <summary>
        /// Replaces the Text values set in InitializeComponent with strings looked up by resource
        /// ID. The base implementation is called first.
        /// </summary>
        public override void LoadCtrlsText()
        {
            base.LoadCtrlsText();
            this.Text = ResManager.GetStrOrId("IDS_SAMPLE_DETAIL_CUSTOM");
            this.btnOK.Text = ResManager.GetStrOrId("IDS_OK");
            this.btnCancel.Text = ResManager.GetStrOrId("IDS_CANCEL");
            this.gbcSETDisplay.Text = ResManager.GetStrOrId("IDS_SHOW_HIDE_SETTING");
            this.patientInfoDisplay.Text = ResManager.GetStrOrId("IDS_SAMPLE_INFO_PATIENT_INFO");
            this.noteDisplay.Text = ResManager.GetStrOrId("IDS_REMARK");
            this.expertHintDisplay.Text = ResManager.GetStrOrId("IDS_TITLE_SPECILIST_TIPS");
            this.ruleRecordDisplay.Text = ResManager.GetStrOrId("IDS_TITLE_RULE_HISTORY");
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Runs after base.OnLoad so the boxes show the stored config each time the dialog
            // loads.
            RefreshUI();
        }

        /// <summary>
        /// AcceptButton is set to btnOK, so pressing Enter also runs this handler.
        /// </summary>
        private void OnBtnOKClick(object sender, System.EventArgs e)
        {
            bool isPatientInfoRegionChanged = false;
            bool isHintRegionChanged = false;
            // Nothing is written, reset or logged when nothing changed. The dialog still closes
            // with OK.
            if (IsChanged(out isPatientInfoRegionChanged, out isHintRegionChanged))
            {
                Save(isPatientInfoRegionChanged, isHintRegionChanged);
            }
            // Setting DialogResult on a form shown modally closes it, so this happens whether or
            // not anything was saved.
            this.DialogResult = DialogResult.OK;
        }

        private void OnBtnCancelClick(object sender, System.EventArgs e)
        {
            // Box edits are dropped; the next load reads them again from config through RefreshUI.
            this.DialogResult = DialogResult.Cancel;
        }

        private void RefreshUI()
        {
            // RefreshUI, IsChanged and Save each build a fresh SampleDetailViews and ask for the
            // config tied to the same Reports list, so all three work on the same settings.
            SampleDetailViews sampleDetailView = ConfigProvider.New<SampleDetailViews>();
            SampleDetailViewDisplayConfig sampleDetailViewDisplayConfig = sampleDetailView.PrepareSampleDetailViewConfig(new ReportListViewConfigTarget(this.Reports));
            this.patientInfoDisplay.Checked = sampleDetailViewDisplayConfig.DisplayPatientInfo;
            this.noteDisplay.Checked = sampleDetailViewDisplayConfig.DisplayNote;
            this.expertHintDisplay.Checked = sampleDetailViewDisplayConfig.DisplayExpertHint;
            this.ruleRecordDisplay.Checked = sampleDetailViewDisplayConfig.DisplayRuleRecord;
        }

        /// <summary>
        /// Patient info, remark and rule record belong to the patient-info region, and expert hint
        /// to the hint region. Config is re-read here, so values changed elsewhere since loading
        /// count too.
        /// </summary>
        private bool IsChanged(out bool isPatientInfoRegionChanged, out bool isHintRegionChanged)
        {
            // Out parameters must be set on every path; starting at false lets each OR chain below
            // only ever turn a flag on.
            isPatientInfoRegionChanged = false;
            isHintRegionChanged = false;

            SampleDetailViews sampleDetailView = ConfigProvider.New<SampleDetailViews>();
            SampleDetailViewDisplayConfig sampleDetailViewDisplayConfig = sampleDetailView.PrepareSampleDetailViewConfig(new ReportListViewConfigTarget(this.Reports));
            // Example: stored patient info true, remark false; the user unchecks patient info
            // only. This line sets the patient-info flag to true, the next two short-circuit, the
            // hint flag stays false, and the method returns true.
            isPatientInfoRegionChanged = isPatientInfoRegionChanged || this.patientInfoDisplay.Checked != sampleDetailViewDisplayConfig.DisplayPatientInfo;
            isPatientInfoRegionChanged = isPatientInfoRegionChanged || this.noteDisplay.Checked != sampleDetailViewDisplayConfig.DisplayNote;
            isPatientInfoRegionChanged = isPatientInfoRegionChanged || this.ruleRecordDisplay.Checked != sampleDetailViewDisplayConfig.DisplayRuleRecord;
            isHintRegionChanged = isHintRegionChanged || this.expertHintDisplay.Checked != sampleDetailViewDisplayConfig.DisplayExpertHint;
            return isPatientInfoRegionChanged || isHintRegionChanged;
        }

        private void Save(bool isPatientInfoRegionChanged, bool isHintRegionChanged)
        {
            SampleDetailViews sampleDetailView = ConfigProvider.New<SampleDetailViews>();
            // All four flags are written, including hidden ones, which keep the value loaded in
            // RefreshUI.
            SampleDetailViewDisplayConfig sampleDetailViewDisplayConfig = sampleDetailView.PrepareSampleDetailViewConfig(new ReportListViewConfigTarget(this.Reports));
            sampleDetailViewDisplayConfig.DisplayPatientInfo = this.patientInfoDisplay.Checked;
            sampleDetailViewDisplayConfig.DisplayExpertHint = this.expertHintDisplay.Checked;
            sampleDetailViewDisplayConfig.DisplayNote = this.noteDisplay.Checked;
            sampleDetailViewDisplayConfig.DisplayRuleRecord = this.ruleRecordDisplay.Checked;

            // The layout resets below run whatever this returns; only the log entry depends on it.
            bool result = sampleDetailView.UpdateConfig(false);
            // Only the region whose boxes changed gets its layout reset.
            if (isPatientInfoRegionChanged)
            {
                // Passes the current state of all three patient-info region boxes, not just the
                // one that changed.
                ViewCustomizationHelper.Instance.ResetPatientInfoRegionLayoutSet(this.patientInfoDisplay.Checked, this.noteDisplay.Checked, this.ruleRecordDisplay.Checked);
            }
            if (isHintRegionChanged)
            {
                // Gets only the expert-hint state, the one box in the hint region.
                ViewCustomizationHelper.Instance.ResetHintRegionLayoutSet(this.expertHintDisplay.Checked);
            }
            if (result)
            {
                // Logs only patient info and remark, e.g. title, colon, patient info, colon, open,
                // comma, remark, colon, close.
                string strMessage = ResManager.GetStrOrId("IDS_SAMPLE_DETAIL_CUSTOM") + ResManager.GetStrOrId("IDS_COLON")
                    + ResManager.GetStrOrId("IDS_SAMPLE_INFO_PATIENT_INFO") + ResManager.GetStrOrId("IDS_COLON") + (this.patientInfoDisplay.Checked ? ResManager.GetStrOrId("IDS_OPEN") : ResManager.GetStrOrId("IDS_CLOSE")) + ResManager.GetStrOrId("IDS_COMMA")
                    + ResManager.GetStrOrId("IDS_REMARK") + ResManager.GetStrOrId("IDS_COLON") + (this.noteDisplay.Checked ? ResManager.GetStrOrId("IDS_OPEN") : ResManager.GetStrOrId("IDS_CLOSE"));
                // The entry is recorded under the display-setting title as a user action of the
                // "other" kind.
                ClientServiceOP.Instance.LogService.RecordUserOtherLog(ResManager.GetStrOrId("IDS_SET_DISPLAY_SETTING"), strMessage);
            }
        }

        protected override void Dispose(bool disposing)
        {
            // Releases the designer container's components only on an explicit dispose and only
            // when the container exists; the base form then disposes its controls.
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the controls and their fixed pixel layout. The group box holds the four check
        /// boxes, and the two buttons are anchored bottom-right. LoadCtrlsText later overwrites the
        /// Text values set here.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SampleDetailViewCustomization));
            this.btnOK = new Quavito.Hematology.PublicControls.MRButton();
            this.btnCancel = new Quavito.Hematology.PublicControls.MRButton();
            this.gbcSETDisplay = new Quavito.Hematology.PublicControls.MRGroupBox();
            this.expertHintDisplay = new Quavito.Hematology.PublicControls.MRCheckBox();
            this.ruleRecordDisplay = new Quavito.Hematology.PublicControls.MRCheckBox();
            this.noteDisplay = new Quavito.Hematology.PublicControls.MRCheckBox();
            this.patientInfoDisplay = new Quavito.Hematology.PublicControls.MRCheckBox();
            this.gbcSETDisplay.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnOK
            // 
            this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOK.BackColor = System.Drawing.Color.Transparent;
            this.btnOK.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnOK.BackgroundImage")));
            this.btnOK.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnOK.ConstHeight = 34;
            this.btnOK.FlatAppearance.BorderSize = 0;
            this.btnOK.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.btnOK.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnOK.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnOK.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnOK.Image = null;
            this.btnOK.Location = new System.Drawing.Point(325, 185);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(110, 34);
            this.btnOK.TabIndex = 4;
            this.btnOK.Text = "#确定";
            this.btnOK.UseVisualStyleBackColor = false;
            this.btnOK.Click += new System.EventHandler(this.OnBtnOKClick);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.BackColor = System.Drawing.Color.Transparent;
            this.btnCancel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnCancel.BackgroundImage")));
            this.btnCancel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnCancel.ConstHeight = 34;
            this.btnCancel.FlatAppearance.BorderSize = 0;
            this.btnCancel.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.btnCancel.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnCancel.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnCancel.Image = null;
            this.btnCancel.Location = new System.Drawing.Point(467, 185);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(110, 34);
            this.btnCancel.TabIndex = 4;
            this.btnCancel.Text = "#取消";
            this.btnCancel.UseVisualStyleBackColor = false;
            this.btnCancel.Click += new System.EventHandler(this.OnBtnCancelClick);
            // 
            // gbcSETDisplay
            // 
            this.gbcSETDisplay.BackColor = System.Drawing.Color.Transparent;
            this.gbcSETDisplay.Controls.Add(this.expertHintDisplay);
            this.gbcSETDisplay.Controls.Add(this.ruleRecordDisplay);
            this.gbcSETDisplay.Controls.Add(this.noteDisplay);
            this.gbcSETDisplay.Controls.Add(this.patientInfoDisplay);
            this.gbcSETDisplay.CustomSkin = false;
            this.gbcSETDisplay.Location = new System.Drawing.Point(83, 54);
            this.gbcSETDisplay.Name = "gbcSETDisplay";
            this.gbcSETDisplay.Size = new System.Drawing.Size(457, 108);
            this.gbcSETDisplay.TabIndex = 5;
            this.gbcSETDisplay.TabStop = false;
            this.gbcSETDisplay.Text = "#显示/隐藏设置";
            // 
            // expertHintDisplay
            // 
            this.expertHintDisplay.AutoSize = true;
            this.expertHintDisplay.Image = null;
            this.expertHintDisplay.Location = new System.Drawing.Point(256, 122);
            this.expertHintDisplay.Name = "expertHintDisplay";
            this.expertHintDisplay.Padding = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.expertHintDisplay.Size = new System.Drawing.Size(111, 25);
            this.expertHintDisplay.TabIndex = 3;
            this.expertHintDisplay.Text = "#专家提示";
            this.expertHintDisplay.UseVisualStyleBackColor = true;
            // 
            // ruleRecordDisplay
            // 
            this.ruleRecordDisplay.AutoSize = true;
            this.ruleRecordDisplay.Image = null;
            this.ruleRecordDisplay.Location = new System.Drawing.Point(44, 122);
            this.ruleRecordDisplay.Name = "ruleRecordDisplay";
            this.ruleRecordDisplay.Padding = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.ruleRecordDisplay.Size = new System.Drawing.Size(111, 25);
            this.ruleRecordDisplay.TabIndex = 2;
            this.ruleRecordDisplay.Text = "#规则记录";
            this.ruleRecordDisplay.UseVisualStyleBackColor = true;
            // 
            // noteDisplay
            // 
            this.noteDisplay.AutoSize = true;
            this.noteDisplay.Image = null;
            this.noteDisplay.Location = new System.Drawing.Point(256, 49);
            this.noteDisplay.Name = "noteDisplay";
            this.noteDisplay.Padding = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.noteDisplay.Size = new System.Drawing.Size(79, 25);
            this.noteDisplay.TabIndex = 1;
            this.noteDisplay.Text = "#备注";
            this.noteDisplay.UseVisualStyleBackColor = true;
            // 
            // patientInfoDisplay
            // 
            this.patientInfoDisplay.AutoSize = true;
            this.patientInfoDisplay.Image = null;
            this.patientInfoDisplay.Location = new System.Drawing.Point(44, 49);
            this.patientInfoDisplay.Name = "patientInfoDisplay";
            this.patientInfoDisplay.Padding = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.patientInfoDisplay.Size = new System.Drawing.Size(111, 25);
            this.patientInfoDisplay.TabIndex = 0;
            this.patientInfoDisplay.Text = "#病人信息";
            this.patientInfoDisplay.UseVisualStyleBackColor = true;
            // 
            // SampleDetailViewCustomization
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(623, 240);
            this.Controls.Add(this.gbcSETDisplay);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Font = new System.Drawing.Font("微软雅黑", 12F);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SampleDetailViewCustomization";
            this.ShowInTaskbar = false;
            this.Text = "#样本详情定制";
            this.Controls.SetChildIndex(this.btnOK, 0);
            this.Controls.SetChildIndex(this.btnCancel, 0);
            this.Controls.SetChildIndex(this.gbcSETDisplay, 0);
            this.gbcSETDisplay.ResumeLayout(false);
            this.gbcSETDisplay.PerformLayout();
            this.ResumeLayout(false);

        }
    }
}
