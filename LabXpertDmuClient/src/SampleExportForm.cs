/*
 * Shows a modal export dialog where the user picks which samples to export (the current selection,
 * all, or a test-date range) plus two export options, then checks the choice and closes with OK or
 * Cancel. The constructor builds the controls and then sets defaults: Selected is checked, both
 * date pickers show today and are disabled, and the checkboxes come from the stored
 * SampleExportConfig. On Confirm, CheckValid runs first. In Selected mode it raises
 * ExportSelectedSamples so a subscriber can supply the sample ids. The checkbox options are saved
 * back to the config only when they differ from it, and callers read the result through the public
 * properties after the dialog closes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Quavito.Hematology.Logger;
using Quavito.Hematology.Utility;
using Quavito.Hematology.PublicControls;
using Quavito.Hematology.ConfigService;
using Quavito.Hematology.LabXpertServices;

namespace LabXpertDmuClient
{
    public class SampleExportForm : MRFormFoundation
    {
        /// <summary>
        /// Starts empty and is replaced by the subscriber's list each time Selected mode is
        /// validated with a subscriber attached; the property hands out this reference directly.
        /// </summary>
        private List<string> sampleIdsForSelected = new List<string>();
        /// <summary>
        /// Backing delegate for the explicit event accessors, kept as a field so CheckValid can
        /// invoke it directly.
        /// </summary>
        private EventHandler<SampleExportTypeEventArgs> exportSelectedSamples;
        private IContainer components;
        private MRButton btnConfirm;
        private MRButton btnCancel;
        private MRCheckBox cbRepeatResult;
        private MRCheckBox cbPatientInfo;
        private MRGroupBox gbExportSelection;
        private MRGroupBox gbExportMode;
        private MRRadioButton rbtnExportByDate;
        private MRRadioButton rbtnExportSelected;
        private MRLabel lblDatetime;
        private MRLabel lblSperator;
        private MRDateTimePicker dtpEnd;
        private MRDateTimePicker dtpBegin;
        private MRRadioButton rbtnExportAll;

        public SampleExportForm()
        {
            InitializeComponent();

            // Must follow InitializeComponent, since it writes to the controls created there.
            RefreshUI();
        }

        /// <summary>
        /// Reads the live checkbox state. The layout hides gbExportSelection, so unless it is shown
        /// elsewhere this stays at the value loaded from the config.
        /// </summary>
        public bool IsExportRepeatTest
        {
            get { return cbRepeatResult.Checked; }
        }

        public bool IsExportPatientInfo
        {
            get { return cbPatientInfo.Checked; }
        }

        /// <summary>
        /// The picker may carry a time part, but CheckValid compares only the date parts of begin
        /// and end.
        /// </summary>
        public DateTime ExportDateTimeBegin
        {
            get { return dtpBegin.Value; }
        }

        public DateTime ExportDateTimeEnd
        {
            get { return dtpEnd.Value; }
        }

        /// <summary>
        /// Returns the last list a subscriber supplied, or the initial empty list if none has.
        /// </summary>
        public List<string> SampleIdsForSelected
        {
            get { return sampleIdsForSelected; }
        }

        /// <summary>
        /// Falls through to ByTime whenever neither Selected nor All is checked.
        /// </summary>
        public ExportType ExportType
        {
            get
            {
                if (rbtnExportSelected.Checked) return ExportType.Selected;
                if (rbtnExportAll.Checked) return ExportType.All;
                return ExportType.SpecifyDateTime;
            }
        }

        /// <summary>
        /// CheckValid reads e.SampleIds.Count right after raising this, so a subscriber must leave
        /// a non-null list in SampleIds.
        /// </summary>
        public event EventHandler<SampleExportTypeEventArgs> ExportSelectedSamples
        {
            add { exportSelectedSamples += value; }
            remove { exportSelectedSamples -= value; }
        }

        /// <summary>
        /// Replaces the placeholder designer texts with resource strings after the base class has
        /// loaded its own; lblSperator is not set here and keeps its designer text.
        /// </summary>
        public override void LoadCtrlsText()
        {
            base.LoadCtrlsText();

            this.Text = ResManager.GetStrOrId("IDS_MENU_EXPROT");
            gbExportMode.Text = ResManager.GetStrOrId("IDS_EXPORT_ITEMS");
            rbtnExportSelected.Text = ResManager.GetStrOrId("IDS_EXPORT_SELECTION");
            rbtnExportByDate.Text = ResManager.GetStrOrId("IDS_EXPORT_SPECIFIC");
            rbtnExportAll.Text = ResManager.GetStrOrId("IDS_EXPORT_ALL");
            lblDatetime.Text = ResManager.GetStrOrId("IDS_SAMPLE_INFO_TEST_DATE");
            btnConfirm.Text = ResManager.GetStrOrId("IDS_OK");
            btnCancel.Text = ResManager.GetStrOrId("IDS_CANCEL");
            cbRepeatResult.Text = ResManager.GetStrOrId("IDS_MENU_REPEAT_RESULT");
            cbPatientInfo.Text = ResManager.GetStrOrId("IDS_SAMPLE_INFO_PATIENT_INFO");
            gbExportSelection.Text = ResManager.GetStrOrId("IDS_EXPORT_OPTION");
        }

        /// <summary>
        /// Mode defaults are set before options; the two parts touch separate controls.
        /// </summary>
        private void RefreshUI()
        {
            RefreshExportMode();
            RefreshExoprtOptions();
        }

        /// <summary>
        /// Setting Checked in code does not raise the radio Click handlers, so this method disables
        /// the pickers itself to match the Selected default.
        /// </summary>
        private void RefreshExportMode()
        {
            rbtnExportSelected.Checked = true;
            rbtnExportAll.Checked = false;
            rbtnExportByDate.Checked = false;

            // Both pickers start at today's date, so the default range covers one day.
            dtpBegin.Value = DateTimeHelper.Now.Date;
            dtpEnd.Value = DateTimeHelper.Now.Date;

            // The pickers are enabled only while the by-date option is chosen; see the radio click
            // handlers.
            DisableExportDateTimePicker();
        }

        /// <summary>
        /// Reads the config again on each call rather than caching it, so each opening of the
        /// dialog reflects what was last saved.
        /// </summary>
        private void RefreshExoprtOptions()
        {
            var config = ConfigProvider.ReadConfig<SampleExportConfig>();
            // With no stored config, both options start unchecked.
            cbPatientInfo.Checked = (config != null && config.IsExportPatientInfo);
            cbRepeatResult.Checked = (config != null && config.IsExportRepeatTest);
        }

        private void OnRbtnExportSelectedClick(object sender, EventArgs e)
        {
            DisableExportDateTimePicker();
        }

        private void OnRbtnExportByDateClick(object sender, EventArgs e)
        {
            EnableExportDateTimePicker();
        }

        private void OnRbtnExportAllClick(object sender, EventArgs e)
        {
            DisableExportDateTimePicker();
        }

        /// <summary>
        /// Invalid input returns before any save or DialogResult, so the dialog stays open with the
        /// tip shown.
        /// </summary>
        private void OnBtnConfirmClick(object sender, EventArgs e)
        {
            if (!CheckValid())
            {
                return;
            }

            // Config is written only when a checkbox differs from the stored value.
            if (IsExportOptionsChanged())
            {
                // Save re-reads the config itself, so a failed write only shows up in the trace
                // log, and the dialog still closes with OK.
                Save();
            }

            // Setting DialogResult closes a modal form; callers then read ExportType, the dates,
            // the options and SampleIdsForSelected.
            this.DialogResult = DialogResult.OK;
        }

        private void OnBtnCancelClick(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// Example: stored PatientInfo=true, RepeatTest=false, form true and true; the pair no
        /// longer matches, so this returns true and Save runs.
        /// </summary>
        private bool IsExportOptionsChanged()
        {
            bool result = false;
            var config = ConfigProvider.ReadConfig<SampleExportConfig>();
            // A null config counts as unchanged, so Save is skipped.
            result = (config != null && !(this.IsExportPatientInfo == config.IsExportPatientInfo
                && this.IsExportRepeatTest == config.IsExportRepeatTest));

            return result;
        }

        /// <summary>
        /// The return value of UpdateConfig is not checked by the caller; it only appears in the
        /// log line below.
        /// </summary>
        private void Save()
        {
            bool isSuccess = false;
            // Re-reads the config and overwrites only the two export flags before persisting.
            var config = ConfigProvider.ReadConfig<SampleExportConfig>();
            if (config != null)
            {
                config.IsExportPatientInfo = IsExportPatientInfo;
                config.IsExportRepeatTest = IsExportRepeatTest;
                isSuccess = config.UpdateConfig(false);
            }
            else
            {
                GenericLogger<TraceLogger>.RecordInfo("SampleExportConfig is null!");
            }

            // Logged even when config is null, with isSuccess still false.
            GenericLogger<TraceLogger>.RecordInfo("SampleExportConfig is updated, IsExportPatientInfo={0}, IsExportRepeatTest={1}, isSuccess is {2}", IsExportPatientInfo, IsExportRepeatTest, isSuccess);
        }

        private void EnableExportDateTimePicker()
        {
            dtpBegin.Enabled = true;
            dtpEnd.Enabled = true;
        }

        private void DisableExportDateTimePicker()
        {
            dtpBegin.Enabled = false;
            dtpEnd.Enabled = false;
        }

        /// <summary>
        /// All mode has no checks and returns true. Selected mode with no subscriber also returns
        /// true, leaving SampleIdsForSelected unchanged.
        /// </summary>
        private bool CheckValid()
        {
            if (rbtnExportByDate.Checked)
            {
                // Example: begin on the 5th and end on the 4th makes begin.Date greater than
                // end.Date, so the tip appears on dtpEnd and the dialog stays open.
                var beginDate = dtpBegin.Value;
                // Only the date parts are compared, so a begin time later than the end time on the
                // same day still passes. Begin equal to end is allowed.
                if (beginDate.Date > dtpEnd.Value.Date)
                {
                    MRMsgTipsHelp.Instance.ShowTips(dtpEnd, "IDS_INVALID_INPUT");
                    return false;
                }
            }
            else if (rbtnExportSelected.Checked)
            {
                // The subscriber fills e.SampleIds with the current selection. The list is kept
                // for SampleIdsForSelected before the count check, so it is replaced even when
                // validation fails.
                SampleExportTypeEventArgs e = new SampleExportTypeEventArgs();
                // Copied to a local so the null check and the call use the same delegate.
                EventHandler<SampleExportTypeEventArgs> handler = this.exportSelectedSamples;

                if (handler != null)
                {
                    handler(this, e);
                    // Any earlier list is dropped here; the form keeps the subscriber's list and
                    // does not copy it.
                    this.sampleIdsForSelected = e.SampleIds;

                    // An empty selection blocks export and points the tip at the Selected option.
                    if (e.SampleIds.Count <= 0)
                    {
                        MRMsgTipsHelp.Instance.ShowTips(rbtnExportSelected, "IDS_NOTE_SELECT_SAMPLE_FIRST");
                        return false;
                    }
                }
                else
                {
                    GenericLogger<TraceLogger>.RecordInfo("SampleExportForm.ExportSelectedSamples is null!");
                }
            }

            return true;
        }

        /// <summary>
        /// Disposes the designer component container, if present, before the base form's own
        /// disposal.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates and lays out the controls and wires the Click handlers, so it must run before
        /// anything reads or writes a control. gbExportSelection is created with Visible = false,
        /// which hides both option checkboxes. The fixed picker values set here are overwritten by
        /// RefreshExportMode.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SampleExportForm));
            this.btnConfirm = new Quavito.Hematology.PublicControls.MRButton();
            this.btnCancel = new Quavito.Hematology.PublicControls.MRButton();
            this.cbRepeatResult = new Quavito.Hematology.PublicControls.MRCheckBox();
            this.cbPatientInfo = new Quavito.Hematology.PublicControls.MRCheckBox();
            this.gbExportSelection = new Quavito.Hematology.PublicControls.MRGroupBox();
            this.gbExportMode = new Quavito.Hematology.PublicControls.MRGroupBox();
            this.lblSperator = new Quavito.Hematology.PublicControls.MRLabel();
            this.dtpEnd = new Quavito.Hematology.PublicControls.MRDateTimePicker();
            this.dtpBegin = new Quavito.Hematology.PublicControls.MRDateTimePicker();
            this.lblDatetime = new Quavito.Hematology.PublicControls.MRLabel();
            this.rbtnExportByDate = new Quavito.Hematology.PublicControls.MRRadioButton();
            this.rbtnExportAll = new Quavito.Hematology.PublicControls.MRRadioButton();
            this.rbtnExportSelected = new Quavito.Hematology.PublicControls.MRRadioButton();
            this.gbExportSelection.SuspendLayout();
            this.gbExportMode.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnConfirm
            // 
            this.btnConfirm.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
            this.btnConfirm.BackColor = Color.Transparent;
            this.btnConfirm.BackgroundImage = ((Image)(resources.GetObject("btnConfirm.BackgroundImage")));
            this.btnConfirm.BackgroundImageLayout = ImageLayout.Center;
            this.btnConfirm.ConstHeight = 34;
            this.btnConfirm.FlatAppearance.BorderSize = 0;
            this.btnConfirm.FlatAppearance.CheckedBackColor = Color.Transparent;
            this.btnConfirm.FlatAppearance.MouseDownBackColor = Color.Transparent;
            this.btnConfirm.FlatAppearance.MouseOverBackColor = Color.Transparent;
            this.btnConfirm.FlatStyle = FlatStyle.Flat;
            this.btnConfirm.Image = null;
            this.btnConfirm.Location = new Point(447, 332);
            this.btnConfirm.Name = "btnConfirm";
            this.btnConfirm.Size = new Size(110, 34);
            this.btnConfirm.TabIndex = 2;
            this.btnConfirm.Text = "#确定";
            this.btnConfirm.UseVisualStyleBackColor = false;
            this.btnConfirm.Click += new EventHandler(this.OnBtnConfirmClick);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
            this.btnCancel.BackColor = Color.Transparent;
            this.btnCancel.BackgroundImage = ((Image)(resources.GetObject("btnCancel.BackgroundImage")));
            this.btnCancel.BackgroundImageLayout = ImageLayout.Center;
            this.btnCancel.ConstHeight = 34;
            this.btnCancel.FlatAppearance.BorderSize = 0;
            this.btnCancel.FlatAppearance.CheckedBackColor = Color.Transparent;
            this.btnCancel.FlatAppearance.MouseDownBackColor = Color.Transparent;
            this.btnCancel.FlatAppearance.MouseOverBackColor = Color.Transparent;
            this.btnCancel.FlatStyle = FlatStyle.Flat;
            this.btnCancel.Image = null;
            this.btnCancel.Location = new Point(577, 332);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(110, 34);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "#取消";
            this.btnCancel.UseVisualStyleBackColor = false;
            this.btnCancel.Click += new EventHandler(this.OnBtnCancelClick);
            // 
            // cbRepeatResult
            // 
            this.cbRepeatResult.AutoSize = true;
            this.cbRepeatResult.BackColor = Color.Transparent;
            this.cbRepeatResult.Image = null;
            this.cbRepeatResult.Location = new Point(173, 48);
            this.cbRepeatResult.Name = "cbRepeatResult";
            this.cbRepeatResult.Padding = new Padding(4, 0, 4, 0);
            this.cbRepeatResult.Size = new Size(111, 25);
            this.cbRepeatResult.TabIndex = 6;
            this.cbRepeatResult.Text = "#重测结果";
            this.cbRepeatResult.UseVisualStyleBackColor = false;
            // 
            // cbPatientInfo
            // 
            this.cbPatientInfo.AutoSize = true;
            this.cbPatientInfo.BackColor = Color.Transparent;
            this.cbPatientInfo.Image = null;
            this.cbPatientInfo.Location = new Point(31, 48);
            this.cbPatientInfo.Name = "cbPatientInfo";
            this.cbPatientInfo.Padding = new Padding(4, 0, 4, 0);
            this.cbPatientInfo.Size = new Size(111, 25);
            this.cbPatientInfo.TabIndex = 7;
            this.cbPatientInfo.Text = "#病人信息";
            this.cbPatientInfo.UseVisualStyleBackColor = false;
            // 
            // gbExportSelection
            // 
            this.gbExportSelection.BackColor = Color.Transparent;
            this.gbExportSelection.Controls.Add(this.cbRepeatResult);
            this.gbExportSelection.Controls.Add(this.cbPatientInfo);
            this.gbExportSelection.CustomSkin = false;
            this.gbExportSelection.Location = new Point(42, 288);
            this.gbExportSelection.Name = "gbExportSelection";
            this.gbExportSelection.Size = new Size(320, 98);
            this.gbExportSelection.TabIndex = 8;
            this.gbExportSelection.TabStop = false;
            this.gbExportSelection.Text = "#导出选项";
            this.gbExportSelection.Visible = false;
            // 
            // gbExportMode
            // 
            this.gbExportMode.BackColor = Color.Transparent;
            this.gbExportMode.Controls.Add(this.lblSperator);
            this.gbExportMode.Controls.Add(this.dtpEnd);
            this.gbExportMode.Controls.Add(this.dtpBegin);
            this.gbExportMode.Controls.Add(this.lblDatetime);
            this.gbExportMode.Controls.Add(this.rbtnExportByDate);
            this.gbExportMode.Controls.Add(this.rbtnExportAll);
            this.gbExportMode.Controls.Add(this.rbtnExportSelected);
            this.gbExportMode.CustomSkin = false;
            this.gbExportMode.Location = new Point(42, 75);
            this.gbExportMode.Name = "gbExportMode";
            this.gbExportMode.Size = new Size(645, 207);
            this.gbExportMode.TabIndex = 9;
            this.gbExportMode.TabStop = false;
            this.gbExportMode.Text = "#导出记录";
            // 
            // lblSperator
            // 
            this.lblSperator.AutoSize = true;
            this.lblSperator.Identifier = null;
            this.lblSperator.Image = null;
            this.lblSperator.Location = new Point(405, 158);
            this.lblSperator.Name = "lblSperator";
            this.lblSperator.PageRepeatPrint = false;
            this.lblSperator.PrintId = null;
            this.lblSperator.Size = new Size(17, 21);
            this.lblSperator.TabIndex = 5;
            this.lblSperator.Text = "-";
            this.lblSperator.UseMnemonic = false;
            // 
            // dtpEnd
            // 
            this.dtpEnd.AllowUserClearValue = false;
            this.dtpEnd.Format = DateTimePickerFormat.Short;
            this.dtpEnd.Location = new Point(436, 154);
            this.dtpEnd.Name = "dtpEnd";
            this.dtpEnd.Size = new Size(173, 29);
            this.dtpEnd.TabIndex = 4;
            this.dtpEnd.Value = new DateTime(2019, 4, 19, 9, 42, 35, 898);
            // 
            // dtpBegin
            // 
            this.dtpBegin.AllowUserClearValue = false;
            this.dtpBegin.Format = DateTimePickerFormat.Short;
            this.dtpBegin.Location = new Point(218, 154);
            this.dtpBegin.Name = "dtpBegin";
            this.dtpBegin.Size = new Size(173, 29);
            this.dtpBegin.TabIndex = 3;
            this.dtpBegin.Value = new DateTime(2019, 4, 19, 9, 42, 35, 898);
            // 
            // lblDatetime
            // 
            this.lblDatetime.AutoSize = true;
            this.lblDatetime.Identifier = null;
            this.lblDatetime.Image = null;
            this.lblDatetime.Location = new Point(50, 158);
            this.lblDatetime.Name = "lblDatetime";
            this.lblDatetime.PageRepeatPrint = false;
            this.lblDatetime.PrintId = null;
            this.lblDatetime.Size = new Size(84, 21);
            this.lblDatetime.TabIndex = 2;
            this.lblDatetime.Text = "#检验日期";
            this.lblDatetime.UseMnemonic = false;
            // 
            // rbtnExportByDate
            // 
            this.rbtnExportByDate.AutoSize = true;
            this.rbtnExportByDate.Image = null;
            this.rbtnExportByDate.Location = new Point(31, 121);
            this.rbtnExportByDate.Name = "rbtnExportByDate";
            this.rbtnExportByDate.Padding = new Padding(4, 0, 4, 0);
            this.rbtnExportByDate.Size = new Size(110, 25);
            this.rbtnExportByDate.TabIndex = 1;
            this.rbtnExportByDate.TabStop = true;
            this.rbtnExportByDate.Text = "#指定记录";
            this.rbtnExportByDate.UseVisualStyleBackColor = true;
            this.rbtnExportByDate.Click += new EventHandler(this.OnRbtnExportByDateClick);
            // 
            // rbtnExportAll
            // 
            this.rbtnExportAll.AutoSize = true;
            this.rbtnExportAll.Image = null;
            this.rbtnExportAll.Location = new Point(31, 79);
            this.rbtnExportAll.Name = "rbtnExportAll";
            this.rbtnExportAll.Padding = new Padding(4, 0, 4, 0);
            this.rbtnExportAll.Size = new Size(110, 25);
            this.rbtnExportAll.TabIndex = 0;
            this.rbtnExportAll.TabStop = true;
            this.rbtnExportAll.Text = "#全部记录";
            this.rbtnExportAll.UseVisualStyleBackColor = true;
            this.rbtnExportAll.Click += new EventHandler(this.OnRbtnExportAllClick);
            // 
            // rbtnExportSelected
            // 
            this.rbtnExportSelected.AutoSize = true;
            this.rbtnExportSelected.Image = null;
            this.rbtnExportSelected.Location = new Point(31, 39);
            this.rbtnExportSelected.Name = "rbtnExportSelected";
            this.rbtnExportSelected.Padding = new Padding(4, 0, 4, 0);
            this.rbtnExportSelected.Size = new Size(110, 25);
            this.rbtnExportSelected.TabIndex = 0;
            this.rbtnExportSelected.TabStop = true;
            this.rbtnExportSelected.Text = "#选中记录";
            this.rbtnExportSelected.UseVisualStyleBackColor = true;
            this.rbtnExportSelected.Click += new EventHandler(this.OnRbtnExportSelectedClick);
            // 
            // SampleExportForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(10F, 21F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(728, 394);
            this.Controls.Add(this.gbExportMode);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnConfirm);
            this.Controls.Add(this.gbExportSelection);
            this.Font = new Font("微软雅黑", 12F);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MaximumSize = new Size(728, 498);
            this.MinimizeBox = false;
            this.Name = "SampleExportForm";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "#导出";
            this.Controls.SetChildIndex(this.gbExportSelection, 0);
            this.Controls.SetChildIndex(this.btnConfirm, 0);
            this.Controls.SetChildIndex(this.btnCancel, 0);
            this.Controls.SetChildIndex(this.gbExportMode, 0);
            this.gbExportSelection.ResumeLayout(false);
            this.gbExportSelection.PerformLayout();
            this.gbExportMode.ResumeLayout(false);
            this.gbExportMode.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
