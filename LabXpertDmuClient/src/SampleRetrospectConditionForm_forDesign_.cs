/*
 * Creates, places and wires the dialog's controls, with OK bound as the accept button, and frees
 * the component container on disposal. InitializeComponent must run before any control field is
 * used, since it creates them all.
 */
using System.Drawing;
using System.Windows.Forms;
using Quavito.Hematology.PublicControls;

namespace LabXpertDmuClient
{
    partial class SampleRetrospectConditionForm
    {
        private System.ComponentModel.IContainer components = null;
        private MRLabel lblQCLotNo;
        private MRTextBox txtQCLotNo;
        private MRButton btnOK;
        private MRButton btnCancel;
        /// <summary>
        /// Holds the analyzer filter whose selected entries are passed to the query.
        /// </summary>
        private IvdFilterControl ctrlIvds;
        private MRLabel lblIVDs;
        private MRRadioButton rdoReagent;
        private MRRadioButton rdoQC;
        private MRLabel lblReagent;
        /// <summary>
        /// Set as a drop-down list, so only the loaded reagent texts can be chosen.
        /// </summary>
        private MRComboBox cmbReagentType;

        /// <summary>
        /// The container is disposed only on explicit disposal; on the finalizer path (disposing
        /// false) only the base form cleans up.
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
        /// Layout is suspended while the controls are configured and resumed once all are added.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SampleRetrospectConditionForm));
            this.lblQCLotNo = new MRLabel();
            this.txtQCLotNo = new MRTextBox();
            this.btnOK = new MRButton();
            this.btnCancel = new MRButton();
            this.ctrlIvds = new IvdFilterControl();
            this.lblIVDs = new MRLabel();
            this.rdoReagent = new MRRadioButton();
            this.rdoQC = new MRRadioButton();
            this.lblReagent = new MRLabel();
            this.cmbReagentType = new MRComboBox();
            this.SuspendLayout();
            // 
            // rdoReagent
            // 
            this.rdoReagent.Anchor = AnchorStyles.None;
            this.rdoReagent.AutoSize = true;
            this.rdoReagent.Image = null;
            this.rdoReagent.Location = new Point(150, 70);
            this.rdoReagent.Name = "rdoReagent";
            this.rdoReagent.Padding = new Padding(4, 0, 4, 0);
            this.rdoReagent.Size = new Size(149, 25);
            this.rdoReagent.TabIndex = 1;
            this.rdoReagent.TabStop = true;
            this.rdoReagent.Text = "#试剂";
            this.rdoReagent.BackColor = Color.Transparent;
            // 
            // rdoQC
            // 
            this.rdoQC.Anchor = AnchorStyles.None;
            this.rdoQC.AutoSize = true;
            this.rdoQC.Image = null;
            this.rdoQC.Location = new Point(400, 70);
            this.rdoQC.Name = "rdoQC";
            this.rdoQC.Padding = new Padding(4, 0, 4, 0);
            this.rdoQC.Size = new Size(149, 25);
            this.rdoQC.TabIndex = 2;
            this.rdoQC.TabStop = true;
            this.rdoQC.Text = "#质控";
            this.rdoQC.BackColor = Color.Transparent;
            // 
            // lblReagent
            // 
            this.lblReagent.AutoSize = true;
            this.lblReagent.BackColor = Color.Transparent;
            this.lblReagent.Identifier = null;
            this.lblReagent.Image = null;
            this.lblReagent.Location = new Point(100, 130);
            this.lblReagent.Name = "lblQCLotNo";
            this.lblReagent.PageRepeatPrint = false;
            this.lblReagent.PrintId = null;
            this.lblReagent.Size = new Size(100, 21);
            this.lblReagent.TabIndex = 2;
            this.lblReagent.Text = "#试剂";
            this.lblReagent.UseMnemonic = false;
            // 
            // cmbReagentType
            // 
            this.cmbReagentType.AdvancedProperty.AutoSizeDropDownWith = true;
            this.cmbReagentType.AdvancedProperty.DeselectInUnfocusedState = true;
            this.cmbReagentType.AdvancedProperty.DeselectOnFontChanged = true;
            this.cmbReagentType.AdvancedProperty.ForbidKeyboardChgeSelect = false;
            this.cmbReagentType.AdvancedProperty.NormalBackColor = SystemColors.Window;
            this.cmbReagentType.AdvancedProperty.ReadOnlyBackColor = SystemColors.Control;
            this.cmbReagentType.AdvancedProperty.Trim = TrimMode.Both;
            this.cmbReagentType.Anchor = AnchorStyles.Left;
            this.cmbReagentType.BackColor = SystemColors.Window;
            this.cmbReagentType.FormattingEnabled = true;
            this.cmbReagentType.Location = new Point(230, 113);
            this.cmbReagentType.MaxLength = 50;
            this.cmbReagentType.Name = "cmbReagentType";
            this.cmbReagentType.ReadOnly = false;
            this.cmbReagentType.Size = new Size(273, 21);
            this.cmbReagentType.TabIndex = 5;
            this.cmbReagentType.DropDownStyle = ComboBoxStyle.DropDownList;
            // 
            // lblQCLotNo
            // 
            this.lblQCLotNo.AutoSize = true;
            this.lblQCLotNo.BackColor = Color.Transparent;
            this.lblQCLotNo.Identifier = null;
            this.lblQCLotNo.Image = null;
            this.lblQCLotNo.Location = new Point(100, 180);
            this.lblQCLotNo.Name = "lblQCLotNo";
            this.lblQCLotNo.PageRepeatPrint = false;
            this.lblQCLotNo.PrintId = null;
            this.lblQCLotNo.Size = new Size(100, 21);
            this.lblQCLotNo.TabIndex = 2;
            this.lblQCLotNo.Text = "#质控物批号";
            this.lblQCLotNo.UseMnemonic = false;
            // 
            // txtQCLotNo
            // 
            this.txtQCLotNo.Identifier = null;
            this.txtQCLotNo.Location = new Point(230, 180);
            this.txtQCLotNo.Name = "txtQCLotNo";
            this.txtQCLotNo.PageRepeatPrint = false;
            this.txtQCLotNo.PrintForeColor = SystemColors.WindowText;
            this.txtQCLotNo.PrintId = null;
            this.txtQCLotNo.Size = new Size(273, 29);
            this.txtQCLotNo.TabIndex = 3;
            this.txtQCLotNo.MaxLength = 16;
            this.txtQCLotNo.AdvancedProperty.InputType = InputControl.DigitAlphaOnly;
            // 
            // btnOK
            // 
            this.btnOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnOK.BackColor = Color.Transparent;
            this.btnOK.BackgroundImage = (Image)resources.GetObject("btnOK.BackgroundImage");
            this.btnOK.BackgroundImageLayout = ImageLayout.Center;
            this.btnOK.ConstHeight = 34;
            this.btnOK.FlatAppearance.BorderSize = 0;
            this.btnOK.FlatAppearance.CheckedBackColor = Color.Transparent;
            this.btnOK.FlatAppearance.MouseDownBackColor = Color.Transparent;
            this.btnOK.FlatAppearance.MouseOverBackColor = Color.Transparent;
            this.btnOK.FlatStyle = FlatStyle.Flat;
            this.btnOK.Image = null;
            this.btnOK.Location = new Point(410, 300);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new Size(110, 34);
            this.btnOK.TabIndex = 4;
            this.btnOK.Text = "#确定";
            this.btnOK.UseVisualStyleBackColor = false;
            this.btnOK.Click += new System.EventHandler(this.OnBtnOKClick);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnCancel.BackColor = Color.Transparent;
            this.btnCancel.BackgroundImage = (Image)resources.GetObject("btnCancel.BackgroundImage");
            this.btnCancel.BackgroundImageLayout = ImageLayout.Center;
            this.btnCancel.ConstHeight = 34;
            this.btnCancel.FlatAppearance.BorderSize = 0;
            this.btnCancel.FlatAppearance.CheckedBackColor = Color.Transparent;
            this.btnCancel.FlatAppearance.MouseDownBackColor = Color.Transparent;
            this.btnCancel.FlatAppearance.MouseOverBackColor = Color.Transparent;
            this.btnCancel.FlatStyle = FlatStyle.Flat;
            this.btnCancel.Image = null;
            this.btnCancel.Location = new Point(540, 300);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(110, 34);
            this.btnCancel.TabIndex = 4;
            this.btnCancel.Text = "#取消";
            this.btnCancel.UseVisualStyleBackColor = false;
            this.btnCancel.Click += new System.EventHandler(this.OnBtnCancelClick);
            // 
            // ctrlIvds
            // 
            this.ctrlIvds.BackColor = Color.Transparent;
            this.ctrlIvds.Location = new Point(230, 230);
            this.ctrlIvds.Name = "ctrlIvds";
            this.ctrlIvds.Size = new Size(305, 83);
            this.ctrlIvds.TabIndex = 5;
            // 
            // lblIVDs
            // 
            this.lblIVDs.AutoSize = true;
            this.lblIVDs.BackColor = Color.Transparent;
            this.lblIVDs.Identifier = null;
            this.lblIVDs.Image = null;
            this.lblIVDs.Location = new Point(100, 230);
            this.lblIVDs.Name = "lblIVDs";
            this.lblIVDs.PageRepeatPrint = false;
            this.lblIVDs.PrintId = null;
            this.lblIVDs.Size = new Size(84, 21);
            this.lblIVDs.TabIndex = 2;
            this.lblIVDs.Text = "#分析仪器";
            this.lblIVDs.UseMnemonic = false;
            // 
            // SampleRetrospectConditionForm
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleMode = AutoScaleMode.None;
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.ShowInTaskbar = false;
            this.ClientSize = new Size(695, 349);
            this.Controls.Add(this.ctrlIvds);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.txtQCLotNo);
            this.Controls.Add(this.lblIVDs);
            this.Controls.Add(this.lblQCLotNo);
            this.Controls.Add(this.rdoReagent);
            this.Controls.Add(this.rdoQC);
            this.Controls.Add(this.lblReagent);
            this.Controls.Add(this.cmbReagentType);
            this.Font = new Font("微软雅黑", 12F);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SampleRetrospectConditionForm";
            this.Text = "#样本追溯";
            this.Controls.SetChildIndex(this.lblQCLotNo, 0);
            this.Controls.SetChildIndex(this.lblIVDs, 0);
            this.Controls.SetChildIndex(this.txtQCLotNo, 0);
            this.Controls.SetChildIndex(this.btnOK, 0);
            this.Controls.SetChildIndex(this.btnCancel, 0);
            this.Controls.SetChildIndex(this.ctrlIvds, 0);
            this.Controls.SetChildIndex(this.rdoQC, 0);
            this.Controls.SetChildIndex(this.rdoReagent, 0);
            this.Controls.SetChildIndex(this.lblReagent, 0);
            this.Controls.SetChildIndex(this.cmbReagentType, 0);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
