/*
 * Builds the print settings panel's layout: a report group on the left holding the instrument,
 * item type, parameter-order and template controls, and printer, auto-print, hospital and
 * print-option groups on the right. Some controls are created but hidden (the page-count combo and
 * its label, the logo path box, the wait-for-microscopy box), so their values are still loaded and
 * saved by code without being shown. The paper combo sits in the print-option group, yet its
 * handler refreshes the image and split-page boxes in the template group.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Quavito.Hematology.PublicControls;
using Quavito.Hematology.Utility;
using LabXpertDmuClient.CustomControls;

namespace LabXpertDmuClient
{
    partial class PrintSetup
    {
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Only components is disposed explicitly; child controls go through base.Dispose.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Managed objects are touched only when disposing is true; a call from a finalizer
            // passes false and goes straight to base.Dispose.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Placeholder texts starting with "#" are replaced by LoadCtrlsText. The item-type,
        /// instrument and analyzer-display combo handlers are attached in code, not here, so the
        /// detach and attach pairs there never leave a duplicate.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PrintSetup));
            this.gbxPrintParam = new System.Windows.Forms.GroupBox();
            this.ctrlReportParametersSelection = new LabXpertDmuClient.ParameterSelectionCtrl();
            this.ctrlBodyParameterSelection = new LabXpertDmuClient.ParameterSelectionCtrl();
            this.ctrlA1cParameterSelection = new LabXpertDmuClient.ParameterSelectionCtrl();
            this.lbItemType = new Quavito.Hematology.PublicControls.MRLabel();
            this.cbxItemType = new Quavito.Hematology.PublicControls.MRComboBox();
            this.gbxPrintTemplate = new System.Windows.Forms.GroupBox();
            this.cbxAnalyzerDisplay = new Quavito.Hematology.PublicControls.MRComboBox();
            this.lineX2 = new LabXpertDmuClient.CustomControls.LineX();
            this.lineX1 = new LabXpertDmuClient.CustomControls.LineX();
            this.lbAnalyzerDisplay = new Quavito.Hematology.PublicControls.MRLabel();
            this.lbPrintTitle = new Quavito.Hematology.PublicControls.MRLabel();
            this.chkHasHistory = new Quavito.Hematology.PublicControls.MRCheckBox();
            this.chkReportUnscaramble = new Quavito.Hematology.PublicControls.MRCheckBox();
            this.chkSplitPage = new Quavito.Hematology.PublicControls.MRCheckBox();
            this.chkHasImage = new Quavito.Hematology.PublicControls.MRCheckBox();
            this.tbxPrintTitle = new Quavito.Hematology.PublicControls.MRTextBox();
            this.lbTotalPage = new Quavito.Hematology.PublicControls.MRLabel();
            this.cbxTotalPage = new Quavito.Hematology.PublicControls.MRComboBox();
            this.lbPaper = new Quavito.Hematology.PublicControls.MRLabel();
            this.cbxPaper = new Quavito.Hematology.PublicControls.MRComboBox();
            this.gbxPrinter = new System.Windows.Forms.GroupBox();
            this.cbxPrinters = new Quavito.Hematology.PublicControls.MRComboBox();
            this.gbxHostptilName = new System.Windows.Forms.GroupBox();
            this.pictureLogo = new System.Windows.Forms.PictureBox();
            this.lbHospitalPrompt = new Quavito.Hematology.PublicControls.MRLabel();
            this.btnLogoPath = new Quavito.Hematology.PublicControls.MRButton();
            this.lbLogo = new Quavito.Hematology.PublicControls.MRLabel();
            this.lbThirdRow = new Quavito.Hematology.PublicControls.MRLabel();
            this.tbxLogo = new Quavito.Hematology.PublicControls.MRTextBox();
            this.lbSecondRow = new Quavito.Hematology.PublicControls.MRLabel();
            this.tbxThirdRow = new Quavito.Hematology.PublicControls.MRTextBox();
            this.tbxSecondRow = new Quavito.Hematology.PublicControls.MRTextBox();
            this.lbFirstRow = new Quavito.Hematology.PublicControls.MRLabel();
            this.tbxHospitalName = new Quavito.Hematology.PublicControls.MRTextBox();
            this.gbxAutoPrintSample = new System.Windows.Forms.GroupBox();
            this.cbxSampleWaitMircro = new Quavito.Hematology.PublicControls.MRCheckBox();
            this.cbxSampleAudited = new Quavito.Hematology.PublicControls.MRCheckBox();
            this.cbxSampleArrived = new Quavito.Hematology.PublicControls.MRCheckBox();
            this.grpPrintOptions = new System.Windows.Forms.GroupBox();
            this.chkTempFlag = new Quavito.Hematology.PublicControls.MRCheckBox();
            this.chkHLFlag = new Quavito.Hematology.PublicControls.MRCheckBox();
            this.chkOverLimitFlag = new Quavito.Hematology.PublicControls.MRCheckBox();
            this.chkCorrectedFlag = new Quavito.Hematology.PublicControls.MRCheckBox();
            this.chkDubitableFlag = new Quavito.Hematology.PublicControls.MRCheckBox();
            this.chkEditFlag = new Quavito.Hematology.PublicControls.MRCheckBox();
            this.lblPlaceholder = new Quavito.Hematology.PublicControls.MRLabel();
            this.gbxPrintSetup = new System.Windows.Forms.GroupBox();
            this.lblInstrumentType = new Quavito.Hematology.PublicControls.MRLabel();
            this.cbxCategory = new Quavito.Hematology.PublicControls.MRComboBox();
            this.cbxInstrumentType = new Quavito.Hematology.PublicControls.MRComboBox();
            this.gbxPrintParam.SuspendLayout();
            this.gbxPrintTemplate.SuspendLayout();
            this.gbxPrinter.SuspendLayout();
            this.gbxHostptilName.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureLogo)).BeginInit();
            this.gbxAutoPrintSample.SuspendLayout();
            this.grpPrintOptions.SuspendLayout();
            this.gbxPrintSetup.SuspendLayout();
            this.SuspendLayout();
            // 
            // gbxPrintParam
            // 
            this.gbxPrintParam.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.gbxPrintParam.Controls.Add(this.ctrlReportParametersSelection);
            this.gbxPrintParam.Controls.Add(this.ctrlBodyParameterSelection);
            this.gbxPrintParam.Controls.Add(this.ctrlA1cParameterSelection);
            this.gbxPrintParam.Location = new System.Drawing.Point(22, 106);
            this.gbxPrintParam.Name = "gbxPrintParam";
            this.gbxPrintParam.Size = new System.Drawing.Size(470, 531);
            this.gbxPrintParam.TabIndex = 0;
            this.gbxPrintParam.TabStop = false;
            this.gbxPrintParam.Text = "#打印报告参数设置";
            // 
            // ctrlReportParametersSelection
            // 
            this.ctrlReportParametersSelection.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.ctrlReportParametersSelection.BackColor = System.Drawing.Color.Transparent;
            this.ctrlReportParametersSelection.Location = new System.Drawing.Point(9, 20);
            this.ctrlReportParametersSelection.Name = "ctrlReportParametersSelection";
            this.ctrlReportParametersSelection.Size = new System.Drawing.Size(449, 489);
            this.ctrlReportParametersSelection.TabIndex = 13;
            // 
            // ctrlBodyParameterSelection
            // 
            this.ctrlBodyParameterSelection.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.ctrlBodyParameterSelection.BackColor = System.Drawing.Color.Transparent;
            this.ctrlBodyParameterSelection.Location = new System.Drawing.Point(9, 20);
            this.ctrlBodyParameterSelection.Name = "ctrlBodyParameterSelection";
            this.ctrlBodyParameterSelection.Size = new System.Drawing.Size(449, 489);
            this.ctrlBodyParameterSelection.TabIndex = 14;
            this.ctrlBodyParameterSelection.Visible = false;
            // 
            // ctrlA1cParameterSelection
            // 
            this.ctrlA1cParameterSelection.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.ctrlA1cParameterSelection.BackColor = System.Drawing.Color.Transparent;
            this.ctrlA1cParameterSelection.Location = new System.Drawing.Point(9, 20);
            this.ctrlA1cParameterSelection.Name = "ctrlA1cParameterSelection";
            this.ctrlA1cParameterSelection.Size = new System.Drawing.Size(449, 489);
            this.ctrlA1cParameterSelection.TabIndex = 15;
            // 
            // lbItemType
            // 
            this.lbItemType.AutoSize = true;
            this.lbItemType.Identifier = null;
            this.lbItemType.Image = null;
            this.lbItemType.Location = new System.Drawing.Point(20, 73);
            this.lbItemType.Name = "lbItemType";
            this.lbItemType.PageRepeatPrint = false;
            this.lbItemType.PrintId = null;
            this.lbItemType.Size = new System.Drawing.Size(59, 12);
            this.lbItemType.TabIndex = 12;
            this.lbItemType.Text = "#项目类型";
            this.lbItemType.UseMnemonic = false;
            // 
            // cbxItemType
            // 
            this.cbxItemType.AdvancedProperty.AutoSizeDropDownWith = true;
            this.cbxItemType.AdvancedProperty.DeselectInUnfocusedState = true;
            this.cbxItemType.AdvancedProperty.DeselectOnFontChanged = true;
            this.cbxItemType.AdvancedProperty.ForbidKeyboardChgeSelect = false;
            this.cbxItemType.AdvancedProperty.NormalBackColor = System.Drawing.SystemColors.Window;
            this.cbxItemType.AdvancedProperty.ReadOnlyBackColor = System.Drawing.SystemColors.Control;
            this.cbxItemType.AdvancedProperty.Trim = Quavito.Hematology.PublicControls.TrimMode.Both;
            this.cbxItemType.BackColor = System.Drawing.SystemColors.Window;
            this.cbxItemType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxItemType.FormattingEnabled = true;
            this.cbxItemType.Location = new System.Drawing.Point(171, 67);
            this.cbxItemType.Name = "cbxItemType";
            this.cbxItemType.ReadOnly = false;
            this.cbxItemType.Size = new System.Drawing.Size(309, 20);
            this.cbxItemType.TabIndex = 11;
            // 
            // gbxPrintTemplate
            // 
            this.gbxPrintTemplate.Controls.Add(this.cbxAnalyzerDisplay);
            this.gbxPrintTemplate.Controls.Add(this.lineX2);
            this.gbxPrintTemplate.Controls.Add(this.lineX1);
            this.gbxPrintTemplate.Controls.Add(this.lbAnalyzerDisplay);
            this.gbxPrintTemplate.Controls.Add(this.lbPrintTitle);
            this.gbxPrintTemplate.Controls.Add(this.chkHasHistory);
            this.gbxPrintTemplate.Controls.Add(this.chkReportUnscaramble);
            this.gbxPrintTemplate.Controls.Add(this.chkSplitPage);
            this.gbxPrintTemplate.Controls.Add(this.chkHasImage);
            this.gbxPrintTemplate.Controls.Add(this.tbxPrintTitle);
            this.gbxPrintTemplate.Controls.Add(this.lbTotalPage);
            this.gbxPrintTemplate.Controls.Add(this.cbxTotalPage);
            this.gbxPrintTemplate.Location = new System.Drawing.Point(22, 642);
            this.gbxPrintTemplate.Name = "gbxPrintTemplate";
            this.gbxPrintTemplate.Size = new System.Drawing.Size(470, 194);
            this.gbxPrintTemplate.TabIndex = 1;
            this.gbxPrintTemplate.TabStop = false;
            this.gbxPrintTemplate.Text = "#报告打印模板设置";
            // 
            // cbxAnalyzerDisplay
            // 
            this.cbxAnalyzerDisplay.AdvancedProperty.AutoSizeDropDownWith = true;
            this.cbxAnalyzerDisplay.AdvancedProperty.DeselectInUnfocusedState = true;
            this.cbxAnalyzerDisplay.AdvancedProperty.DeselectOnFontChanged = true;
            this.cbxAnalyzerDisplay.AdvancedProperty.ForbidKeyboardChgeSelect = false;
            this.cbxAnalyzerDisplay.AdvancedProperty.NormalBackColor = System.Drawing.SystemColors.Window;
            this.cbxAnalyzerDisplay.AdvancedProperty.ReadOnlyBackColor = System.Drawing.SystemColors.Control;
            this.cbxAnalyzerDisplay.AdvancedProperty.Trim = Quavito.Hematology.PublicControls.TrimMode.Both;
            this.cbxAnalyzerDisplay.BackColor = System.Drawing.SystemColors.Window;
            this.cbxAnalyzerDisplay.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxAnalyzerDisplay.FormattingEnabled = true;
            this.cbxAnalyzerDisplay.Location = new System.Drawing.Point(155, 54);
            this.cbxAnalyzerDisplay.Name = "cbxAnalyzerDisplay";
            this.cbxAnalyzerDisplay.ReadOnly = false;
            this.cbxAnalyzerDisplay.Size = new System.Drawing.Size(288, 20);
            this.cbxAnalyzerDisplay.TabIndex = 25;
            // 
            // lineX2
            // 
            this.lineX2.LineColor = System.Drawing.SystemColors.ControlLight;
            this.lineX2.LineWidth = 1;
            this.lineX2.Location = new System.Drawing.Point(13, 159);
            this.lineX2.Name = "lineX2";
            this.lineX2.Size = new System.Drawing.Size(428, 1);
            this.lineX2.TabIndex = 24;
            // 
            // lineX1
            // 
            this.lineX1.LineColor = System.Drawing.SystemColors.ControlLight;
            this.lineX1.LineWidth = 1;
            this.lineX1.Location = new System.Drawing.Point(12, 121);
            this.lineX1.Name = "lineX1";
            this.lineX1.Size = new System.Drawing.Size(428, 1);
            this.lineX1.TabIndex = 24;
            // 
            // lbAnalyzerDisplay
            // 
            this.lbAnalyzerDisplay.AutoSize = true;
            this.lbAnalyzerDisplay.Identifier = null;
            this.lbAnalyzerDisplay.Image = null;
            this.lbAnalyzerDisplay.Location = new System.Drawing.Point(17, 57);
            this.lbAnalyzerDisplay.Name = "lbAnalyzerDisplay";
            this.lbAnalyzerDisplay.PageRepeatPrint = false;
            this.lbAnalyzerDisplay.PrintId = null;
            this.lbAnalyzerDisplay.Size = new System.Drawing.Size(59, 12);
            this.lbAnalyzerDisplay.TabIndex = 23;
            this.lbAnalyzerDisplay.Text = "#仪器显示";
            this.lbAnalyzerDisplay.UseMnemonic = false;
            //
            // lbPrintTitle
            // 
            this.lbPrintTitle.AutoSize = true;
            this.lbPrintTitle.Identifier = null;
            this.lbPrintTitle.Image = null;
            this.lbPrintTitle.Location = new System.Drawing.Point(17, 26);
            this.lbPrintTitle.Name = "lbPrintTitle";
            this.lbPrintTitle.PageRepeatPrint = false;
            this.lbPrintTitle.PrintId = null;
            this.lbPrintTitle.Size = new System.Drawing.Size(59, 12);
            this.lbPrintTitle.TabIndex = 23;
            this.lbPrintTitle.Text = "#报告标题";
            this.lbPrintTitle.UseMnemonic = false;
            //
            // chkHasHistory
            // 
            this.chkHasHistory.AutoSize = true;
            this.chkHasHistory.Image = null;
            this.chkHasHistory.Location = new System.Drawing.Point(15, 165);
            this.chkHasHistory.Name = "chkHasHistory";
            this.chkHasHistory.Padding = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.chkHasHistory.Size = new System.Drawing.Size(110, 16);
            this.chkHasHistory.TabIndex = 16;
            this.chkHasHistory.Text = "#打印历史结果";
            this.chkHasHistory.UseVisualStyleBackColor = true;
            this.chkHasHistory.CheckedChanged += new System.EventHandler(this.chkHasHistoryResult_CheckedChanged);
            //
            // chkReportUnscaramble
            // 
            this.chkReportUnscaramble.AutoSize = true;
            this.chkReportUnscaramble.Image = null;
            this.chkReportUnscaramble.Location = new System.Drawing.Point(15, 130);
            this.chkReportUnscaramble.Name = "chkReportUnscaramble";
            this.chkReportUnscaramble.Padding = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.chkReportUnscaramble.Size = new System.Drawing.Size(110, 16);
            this.chkReportUnscaramble.TabIndex = 16;
            this.chkReportUnscaramble.Text = "#打印报告解读";
            this.chkReportUnscaramble.UseVisualStyleBackColor = true;
            this.chkReportUnscaramble.CheckedChanged += new System.EventHandler(this.chkHasReportExplain_CheckedChanged);
            // 
            // chkSplitPage
            // 
            this.chkSplitPage.Image = null;
            this.chkSplitPage.Location = new System.Drawing.Point(211, 76);
            this.chkSplitPage.Name = "chkSplitPage";
            this.chkSplitPage.Padding = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.chkSplitPage.Size = new System.Drawing.Size(237, 46);
            this.chkSplitPage.TabIndex = 16;
            this.chkSplitPage.Text = "#散点图与参数结果分页";
            this.chkSplitPage.UseVisualStyleBackColor = true;
            this.chkSplitPage.CheckedChanged += new System.EventHandler(this.chkSplitPage_CheckedChanged);
            // 
            // chkHasImage
            // 
            this.chkHasImage.Image = null;
            this.chkHasImage.Location = new System.Drawing.Point(15, 76);
            this.chkHasImage.Name = "chkHasImage";
            this.chkHasImage.Padding = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.chkHasImage.Size = new System.Drawing.Size(200, 46);
            this.chkHasImage.TabIndex = 16;
            this.chkHasImage.Text = "#打印散点图";
            this.chkHasImage.UseVisualStyleBackColor = true;
            this.chkHasImage.CheckedChanged += new System.EventHandler(this.chkHasImage_CheckedChanged);
            // 
            // tbxPrintTitle
            // 
            this.tbxPrintTitle.Identifier = null;
            this.tbxPrintTitle.Location = new System.Drawing.Point(155, 23);
            this.tbxPrintTitle.Name = "tbxPrintTitle";
            this.tbxPrintTitle.PageRepeatPrint = false;
            this.tbxPrintTitle.PrintForeColor = System.Drawing.SystemColors.WindowText;
            this.tbxPrintTitle.PrintId = null;
            this.tbxPrintTitle.Size = new System.Drawing.Size(288, 21);
            this.tbxPrintTitle.TabIndex = 22;
            this.tbxPrintTitle.TextChanged += new System.EventHandler(this.tbxPrintTitle_TextChanged);
            // 
            // lbTotalPage
            // 
            this.lbTotalPage.AutoSize = true;
            this.lbTotalPage.Identifier = null;
            this.lbTotalPage.Image = null;
            this.lbTotalPage.Location = new System.Drawing.Point(24, 188);
            this.lbTotalPage.Name = "lbTotalPage";
            this.lbTotalPage.PageRepeatPrint = false;
            this.lbTotalPage.PrintId = null;
            this.lbTotalPage.Size = new System.Drawing.Size(35, 12);
            this.lbTotalPage.TabIndex = 15;
            this.lbTotalPage.Text = "#页数";
            this.lbTotalPage.UseMnemonic = false;
            this.lbTotalPage.Visible = false;
            // 
            // cbxTotalPage
            // 
            this.cbxTotalPage.AdvancedProperty.AutoSizeDropDownWith = true;
            this.cbxTotalPage.AdvancedProperty.DeselectInUnfocusedState = true;
            this.cbxTotalPage.AdvancedProperty.DeselectOnFontChanged = true;
            this.cbxTotalPage.AdvancedProperty.ForbidKeyboardChgeSelect = false;
            this.cbxTotalPage.AdvancedProperty.NormalBackColor = System.Drawing.SystemColors.Window;
            this.cbxTotalPage.AdvancedProperty.ReadOnlyBackColor = System.Drawing.SystemColors.Control;
            this.cbxTotalPage.AdvancedProperty.Trim = Quavito.Hematology.PublicControls.TrimMode.Both;
            this.cbxTotalPage.BackColor = System.Drawing.SystemColors.Window;
            this.cbxTotalPage.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxTotalPage.FormattingEnabled = true;
            this.cbxTotalPage.Location = new System.Drawing.Point(160, 185);
            this.cbxTotalPage.Name = "cbxTotalPage";
            this.cbxTotalPage.ReadOnly = false;
            this.cbxTotalPage.Size = new System.Drawing.Size(288, 20);
            this.cbxTotalPage.TabIndex = 14;
            this.cbxTotalPage.Visible = false;
            this.cbxTotalPage.SelectedIndexChanged += new System.EventHandler(this.cbxTotalPage_SelectedIndexChanged);
            // 
            // lbPaper
            // 
            this.lbPaper.AutoSize = true;
            this.lbPaper.Identifier = null;
            this.lbPaper.Image = null;
            this.lbPaper.Location = new System.Drawing.Point(20, 44);
            this.lbPaper.Name = "lbPaper";
            this.lbPaper.PageRepeatPrint = false;
            this.lbPaper.PrintId = null;
            this.lbPaper.Size = new System.Drawing.Size(59, 12);
            this.lbPaper.TabIndex = 13;
            this.lbPaper.Text = "#纸张大小";
            this.lbPaper.UseMnemonic = false;
            // 
            // cbxPaper
            // 
            this.cbxPaper.AdvancedProperty.AutoSizeDropDownWith = true;
            this.cbxPaper.AdvancedProperty.DeselectInUnfocusedState = true;
            this.cbxPaper.AdvancedProperty.DeselectOnFontChanged = true;
            this.cbxPaper.AdvancedProperty.ForbidKeyboardChgeSelect = false;
            this.cbxPaper.AdvancedProperty.NormalBackColor = System.Drawing.SystemColors.Window;
            this.cbxPaper.AdvancedProperty.ReadOnlyBackColor = System.Drawing.SystemColors.Control;
            this.cbxPaper.AdvancedProperty.Trim = Quavito.Hematology.PublicControls.TrimMode.Both;
            this.cbxPaper.BackColor = System.Drawing.SystemColors.Window;
            this.cbxPaper.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxPaper.FormattingEnabled = true;
            this.cbxPaper.Location = new System.Drawing.Point(156, 41);
            this.cbxPaper.Name = "cbxPaper";
            this.cbxPaper.ReadOnly = false;
            this.cbxPaper.Size = new System.Drawing.Size(288, 20);
            this.cbxPaper.TabIndex = 1;
            this.cbxPaper.SelectedIndexChanged += new System.EventHandler(this.cbxPaper_SelectedIndexChanged);
            // 
            // gbxPrinter
            // 
            this.gbxPrinter.Controls.Add(this.cbxPrinters);
            this.gbxPrinter.Location = new System.Drawing.Point(529, 22);
            this.gbxPrinter.Name = "gbxPrinter";
            this.gbxPrinter.Size = new System.Drawing.Size(450, 78);
            this.gbxPrinter.TabIndex = 2;
            this.gbxPrinter.TabStop = false;
            this.gbxPrinter.Text = "#默认打印机";
            // 
            // cbxPrinters
            // 
            this.cbxPrinters.AdvancedProperty.AutoSizeDropDownWith = true;
            this.cbxPrinters.AdvancedProperty.DeselectInUnfocusedState = true;
            this.cbxPrinters.AdvancedProperty.DeselectOnFontChanged = true;
            this.cbxPrinters.AdvancedProperty.ForbidKeyboardChgeSelect = false;
            this.cbxPrinters.AdvancedProperty.NormalBackColor = System.Drawing.SystemColors.Window;
            this.cbxPrinters.AdvancedProperty.ReadOnlyBackColor = System.Drawing.SystemColors.Control;
            this.cbxPrinters.AdvancedProperty.Trim = Quavito.Hematology.PublicControls.TrimMode.Both;
            this.cbxPrinters.BackColor = System.Drawing.SystemColors.Window;
            this.cbxPrinters.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxPrinters.FormattingEnabled = true;
            this.cbxPrinters.Location = new System.Drawing.Point(19, 31);
            this.cbxPrinters.Name = "cbxPrinters";
            this.cbxPrinters.ReadOnly = false;
            this.cbxPrinters.Size = new System.Drawing.Size(368, 20);
            this.cbxPrinters.TabIndex = 0;
            // 
            // gbxHostptilName
            // 
            this.gbxHostptilName.Controls.Add(this.pictureLogo);
            this.gbxHostptilName.Controls.Add(this.lbHospitalPrompt);
            this.gbxHostptilName.Controls.Add(this.btnLogoPath);
            this.gbxHostptilName.Controls.Add(this.lbLogo);
            this.gbxHostptilName.Controls.Add(this.lbThirdRow);
            this.gbxHostptilName.Controls.Add(this.tbxLogo);
            this.gbxHostptilName.Controls.Add(this.lbSecondRow);
            this.gbxHostptilName.Controls.Add(this.tbxThirdRow);
            this.gbxHostptilName.Controls.Add(this.tbxSecondRow);
            this.gbxHostptilName.Controls.Add(this.lbFirstRow);
            this.gbxHostptilName.Controls.Add(this.tbxHospitalName);
            this.gbxHostptilName.Location = new System.Drawing.Point(529, 270);
            this.gbxHostptilName.Name = "gbxHostptilName";
            this.gbxHostptilName.Size = new System.Drawing.Size(450, 270);
            this.gbxHostptilName.TabIndex = 3;
            this.gbxHostptilName.TabStop = false;
            this.gbxHostptilName.Text = "#医院信息";
            // 
            // pictureLogo
            // 
            this.pictureLogo.BackColor = System.Drawing.Color.Transparent;
            this.pictureLogo.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pictureLogo.Location = new System.Drawing.Point(145, 178);
            this.pictureLogo.Name = "pictureLogo";
            this.pictureLogo.Size = new System.Drawing.Size(80, 80);
            this.pictureLogo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictureLogo.TabIndex = 22;
            this.pictureLogo.TabStop = false;
            // 
            // lbHospitalPrompt
            // 
            this.lbHospitalPrompt.ForeColor = System.Drawing.Color.SlateGray;
            this.lbHospitalPrompt.Identifier = null;
            this.lbHospitalPrompt.Image = null;
            this.lbHospitalPrompt.Location = new System.Drawing.Point(22, 25);
            this.lbHospitalPrompt.Name = "lbHospitalPrompt";
            this.lbHospitalPrompt.PageRepeatPrint = false;
            this.lbHospitalPrompt.PrintId = null;
            this.lbHospitalPrompt.Size = new System.Drawing.Size(410, 35);
            this.lbHospitalPrompt.TabIndex = 15;
            this.lbHospitalPrompt.Text = "#可输入医院名称，地址及电话等";
            this.lbHospitalPrompt.UseMnemonic = false;
            //
            // btnLogoPath
            // 
            this.btnLogoPath.BackColor = System.Drawing.Color.Transparent;
            this.btnLogoPath.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnLogoPath.BackgroundImage")));
            this.btnLogoPath.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnLogoPath.ConstHeight = 34;
            this.btnLogoPath.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnLogoPath.Image = null;
            this.btnLogoPath.Location = new System.Drawing.Point(241, 177);
            this.btnLogoPath.Name = "btnLogoPath";
            this.btnLogoPath.Size = new System.Drawing.Size(39, 34);
            this.btnLogoPath.TabIndex = 21;
            this.btnLogoPath.Text = "...";
            this.btnLogoPath.UseVisualStyleBackColor = true;
            this.btnLogoPath.Click += new System.EventHandler(this.btnLogoPath_Click);
            // 
            // lbLogo
            // 
            this.lbLogo.AutoSize = true;
            this.lbLogo.Identifier = null;
            this.lbLogo.Image = null;
            this.lbLogo.Location = new System.Drawing.Point(22, 181);
            this.lbLogo.Name = "lbLogo";
            this.lbLogo.PageRepeatPrint = false;
            this.lbLogo.PrintId = null;
            this.lbLogo.Size = new System.Drawing.Size(35, 12);
            this.lbLogo.TabIndex = 20;
            this.lbLogo.Text = "#Logo";
            this.lbLogo.UseMnemonic = false;
            // 
            // lbThirdRow
            // 
            this.lbThirdRow.AutoSize = true;
            this.lbThirdRow.Identifier = null;
            this.lbThirdRow.Image = null;
            this.lbThirdRow.Location = new System.Drawing.Point(22, 144);
            this.lbThirdRow.Name = "lbThirdRow";
            this.lbThirdRow.PageRepeatPrint = false;
            this.lbThirdRow.PrintId = null;
            this.lbThirdRow.Size = new System.Drawing.Size(47, 12);
            this.lbThirdRow.TabIndex = 18;
            this.lbThirdRow.Text = "#第三行";
            this.lbThirdRow.UseMnemonic = false;
            // 
            // tbxLogo
            // 
            this.tbxLogo.Identifier = null;
            this.tbxLogo.Location = new System.Drawing.Point(302, 178);
            this.tbxLogo.Name = "tbxLogo";
            this.tbxLogo.PageRepeatPrint = false;
            this.tbxLogo.PrintForeColor = System.Drawing.SystemColors.WindowText;
            this.tbxLogo.PrintId = null;
            this.tbxLogo.ReadOnly = true;
            this.tbxLogo.Size = new System.Drawing.Size(130, 21);
            this.tbxLogo.TabIndex = 19;
            this.tbxLogo.Visible = false;
            // 
            // lbSecondRow
            // 
            this.lbSecondRow.AutoSize = true;
            this.lbSecondRow.Identifier = null;
            this.lbSecondRow.Image = null;
            this.lbSecondRow.Location = new System.Drawing.Point(22, 106);
            this.lbSecondRow.Name = "lbSecondRow";
            this.lbSecondRow.PageRepeatPrint = false;
            this.lbSecondRow.PrintId = null;
            this.lbSecondRow.Size = new System.Drawing.Size(47, 12);
            this.lbSecondRow.TabIndex = 16;
            this.lbSecondRow.Text = "#第二行";
            this.lbSecondRow.UseMnemonic = false;
            // 
            // tbxThirdRow
            // 
            this.tbxThirdRow.Identifier = null;
            this.tbxThirdRow.Location = new System.Drawing.Point(145, 141);
            this.tbxThirdRow.MaxLength = 100;
            this.tbxThirdRow.Name = "tbxThirdRow";
            this.tbxThirdRow.PageRepeatPrint = false;
            this.tbxThirdRow.PrintForeColor = System.Drawing.SystemColors.WindowText;
            this.tbxThirdRow.PrintId = null;
            this.tbxThirdRow.Size = new System.Drawing.Size(288, 21);
            this.tbxThirdRow.TabIndex = 17;
            // 
            // tbxSecondRow
            // 
            this.tbxSecondRow.Identifier = null;
            this.tbxSecondRow.Location = new System.Drawing.Point(145, 103);
            this.tbxSecondRow.MaxLength = 100;
            this.tbxSecondRow.Name = "tbxSecondRow";
            this.tbxSecondRow.PageRepeatPrint = false;
            this.tbxSecondRow.PrintForeColor = System.Drawing.SystemColors.WindowText;
            this.tbxSecondRow.PrintId = null;
            this.tbxSecondRow.Size = new System.Drawing.Size(288, 21);
            this.tbxSecondRow.TabIndex = 15;
            // 
            // lbFirstRow
            // 
            this.lbFirstRow.AutoSize = true;
            this.lbFirstRow.Identifier = null;
            this.lbFirstRow.Image = null;
            this.lbFirstRow.Location = new System.Drawing.Point(22, 70);
            this.lbFirstRow.Name = "lbFirstRow";
            this.lbFirstRow.PageRepeatPrint = false;
            this.lbFirstRow.PrintId = null;
            this.lbFirstRow.Size = new System.Drawing.Size(47, 12);
            this.lbFirstRow.TabIndex = 14;
            this.lbFirstRow.Text = "#第一行";
            this.lbFirstRow.UseMnemonic = false;
            // 
            // tbxHospitalName
            // 
            this.tbxHospitalName.Identifier = null;
            this.tbxHospitalName.Location = new System.Drawing.Point(145, 67);
            this.tbxHospitalName.MaxLength = 100;
            this.tbxHospitalName.Name = "tbxHospitalName";
            this.tbxHospitalName.PageRepeatPrint = false;
            this.tbxHospitalName.PrintForeColor = System.Drawing.SystemColors.WindowText;
            this.tbxHospitalName.PrintId = null;
            this.tbxHospitalName.Size = new System.Drawing.Size(288, 21);
            this.tbxHospitalName.TabIndex = 0;
            // 
            // gbxAutoPrintSample
            // 
            this.gbxAutoPrintSample.Controls.Add(this.cbxSampleWaitMircro);
            this.gbxAutoPrintSample.Controls.Add(this.cbxSampleAudited);
            this.gbxAutoPrintSample.Controls.Add(this.cbxSampleArrived);
            this.gbxAutoPrintSample.Location = new System.Drawing.Point(529, 127);
            this.gbxAutoPrintSample.Name = "gbxAutoPrintSample";
            this.gbxAutoPrintSample.Size = new System.Drawing.Size(450, 111);
            this.gbxAutoPrintSample.TabIndex = 2;
            this.gbxAutoPrintSample.TabStop = false;
            this.gbxAutoPrintSample.Text = "#自动打印样本设置";
            // 
            // cbxSampleWaitMircro
            // 
            this.cbxSampleWaitMircro.AutoSize = true;
            this.cbxSampleWaitMircro.Image = null;
            this.cbxSampleWaitMircro.Location = new System.Drawing.Point(21, 108);
            this.cbxSampleWaitMircro.Name = "cbxSampleWaitMircro";
            this.cbxSampleWaitMircro.Padding = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.cbxSampleWaitMircro.Size = new System.Drawing.Size(146, 16);
            this.cbxSampleWaitMircro.TabIndex = 4;
            this.cbxSampleWaitMircro.Text = "#待镜检样本自动打印";
            this.cbxSampleWaitMircro.UseVisualStyleBackColor = true;
            this.cbxSampleWaitMircro.Visible = false;
            // 
            // cbxSampleAudited
            // 
            this.cbxSampleAudited.AutoSize = true;
            this.cbxSampleAudited.Image = null;
            this.cbxSampleAudited.Location = new System.Drawing.Point(21, 72);
            this.cbxSampleAudited.Name = "cbxSampleAudited";
            this.cbxSampleAudited.Padding = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.cbxSampleAudited.Size = new System.Drawing.Size(134, 16);
            this.cbxSampleAudited.TabIndex = 3;
            this.cbxSampleAudited.Text = "#审核通过自动打印";
            this.cbxSampleAudited.UseVisualStyleBackColor = true;
            this.cbxSampleAudited.CheckedChanged += new System.EventHandler(this.OnCbxSampleAuditedCheckedChanged);
            // 
            // cbxSampleArrived
            // 
            this.cbxSampleArrived.AutoSize = true;
            this.cbxSampleArrived.Image = null;
            this.cbxSampleArrived.Location = new System.Drawing.Point(21, 36);
            this.cbxSampleArrived.Name = "cbxSampleArrived";
            this.cbxSampleArrived.Padding = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.cbxSampleArrived.Size = new System.Drawing.Size(134, 16);
            this.cbxSampleArrived.TabIndex = 2;
            this.cbxSampleArrived.Text = "#样本到来自动打印";
            this.cbxSampleArrived.UseVisualStyleBackColor = true;
            this.cbxSampleArrived.CheckedChanged += new System.EventHandler(this.OnCbxSampleArrivedCheckedChanged);
            // 
            // grpPrintOptions
            // 
            this.grpPrintOptions.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.grpPrintOptions.Controls.Add(this.chkTempFlag);
            this.grpPrintOptions.Controls.Add(this.chkHLFlag);
            this.grpPrintOptions.Controls.Add(this.chkOverLimitFlag);
            this.grpPrintOptions.Controls.Add(this.chkCorrectedFlag);
            this.grpPrintOptions.Controls.Add(this.chkDubitableFlag);
            this.grpPrintOptions.Controls.Add(this.lbPaper);
            this.grpPrintOptions.Controls.Add(this.chkEditFlag);
            this.grpPrintOptions.Controls.Add(this.cbxPaper);
            this.grpPrintOptions.Location = new System.Drawing.Point(529, 567);
            this.grpPrintOptions.Name = "grpPrintOptions";
            this.grpPrintOptions.Size = new System.Drawing.Size(450, 296);
            this.grpPrintOptions.TabIndex = 5;
            this.grpPrintOptions.TabStop = false;
            this.grpPrintOptions.Text = "#打印选项";
            // 
            // chkTempFlag
            // 
            this.chkTempFlag.CheckAlign = System.Drawing.ContentAlignment.TopLeft;
            this.chkTempFlag.Image = null;
            this.chkTempFlag.Location = new System.Drawing.Point(260, 201);
            this.chkTempFlag.Name = "chkTempFlag";
            this.chkTempFlag.Padding = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.chkTempFlag.Size = new System.Drawing.Size(289, 41);
            this.chkTempFlag.TabIndex = 3;
            this.chkTempFlag.Text = "#打印仪器温度异常标记";
            this.chkTempFlag.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.chkTempFlag.UseVisualStyleBackColor = true;
            // 
            // chkHLFlag
            // 
            this.chkHLFlag.AutoSize = true;
            this.chkHLFlag.Image = null;
            this.chkHLFlag.Location = new System.Drawing.Point(21, 173);
            this.chkHLFlag.Name = "chkHLFlag";
            this.chkHLFlag.Padding = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.chkHLFlag.Size = new System.Drawing.Size(134, 16);
            this.chkHLFlag.TabIndex = 3;
            this.chkHLFlag.Text = "#打印高低报警标记";
            this.chkHLFlag.UseVisualStyleBackColor = true;
            // 
            // chkOverLimitFlag
            // 
            this.chkOverLimitFlag.AutoSize = true;
            this.chkOverLimitFlag.Image = null;
            this.chkOverLimitFlag.Location = new System.Drawing.Point(260, 134);
            this.chkOverLimitFlag.Name = "chkOverLimitFlag";
            this.chkOverLimitFlag.Padding = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.chkOverLimitFlag.Size = new System.Drawing.Size(164, 16);
            this.chkOverLimitFlag.TabIndex = 3;
            this.chkOverLimitFlag.Text = "#打印超出线性范围标记@";
            this.chkOverLimitFlag.UseVisualStyleBackColor = true;
            // 
            // chkCorrectedFlag
            // 
            this.chkCorrectedFlag.AutoSize = true;
            this.chkCorrectedFlag.Image = null;
            this.chkCorrectedFlag.Location = new System.Drawing.Point(260, 168);
            this.chkCorrectedFlag.Name = "chkCorrectedFlag";
            this.chkCorrectedFlag.Padding = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.chkCorrectedFlag.Size = new System.Drawing.Size(116, 16);
            this.chkCorrectedFlag.TabIndex = 3;
            this.chkCorrectedFlag.Text = "#打印修正标记&";
            this.chkCorrectedFlag.UseMnemonic = false;
            this.chkCorrectedFlag.UseVisualStyleBackColor = true;
            // 
            // chkDubitableFlag
            // 
            this.chkDubitableFlag.AutoSize = true;
            this.chkDubitableFlag.Image = null;
            this.chkDubitableFlag.Location = new System.Drawing.Point(21, 138);
            this.chkDubitableFlag.Name = "chkDubitableFlag";
            this.chkDubitableFlag.Padding = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.chkDubitableFlag.Size = new System.Drawing.Size(116, 16);
            this.chkDubitableFlag.TabIndex = 3;
            this.chkDubitableFlag.Text = "#打印可疑标记R";
            this.chkDubitableFlag.UseVisualStyleBackColor = true;
            // 
            // chkEditFlag
            // 
            this.chkEditFlag.AutoSize = true;
            this.chkEditFlag.Image = null;
            this.chkEditFlag.Location = new System.Drawing.Point(21, 103);
            this.chkEditFlag.Name = "chkEditFlag";
            this.chkEditFlag.Padding = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.chkEditFlag.Size = new System.Drawing.Size(134, 16);
            this.chkEditFlag.TabIndex = 3;
            this.chkEditFlag.Text = "#打印编辑结果标记";
            this.chkEditFlag.UseVisualStyleBackColor = true;
            // 
            // lblPlaceholder
            // 
            this.lblPlaceholder.AutoSize = true;
            this.lblPlaceholder.Identifier = null;
            this.lblPlaceholder.Image = null;
            this.lblPlaceholder.Location = new System.Drawing.Point(1382, 460);
            this.lblPlaceholder.Name = "lblPlaceholder";
            this.lblPlaceholder.PageRepeatPrint = false;
            this.lblPlaceholder.PrintId = null;
            this.lblPlaceholder.Size = new System.Drawing.Size(0, 12);
            this.lblPlaceholder.TabIndex = 12;
            this.lblPlaceholder.UseMnemonic = false;
            //
            // gbxPrintSetup
            //
            this.gbxPrintSetup.Controls.Add(this.lblInstrumentType);
            this.gbxPrintSetup.Controls.Add(this.lbItemType);
            this.gbxPrintSetup.Controls.Add(this.cbxCategory);
            this.gbxPrintSetup.Controls.Add(this.cbxInstrumentType);
            this.gbxPrintSetup.Controls.Add(this.cbxItemType);
            this.gbxPrintSetup.Controls.Add(this.gbxPrintParam);
            this.gbxPrintSetup.Controls.Add(this.gbxPrintTemplate);
            this.gbxPrintSetup.Location = new System.Drawing.Point(14, 22);
            this.gbxPrintSetup.Name = "gbxPrintSetup";
            this.gbxPrintSetup.Size = new System.Drawing.Size(509, 841);
            this.gbxPrintSetup.TabIndex = 13;
            this.gbxPrintSetup.TabStop = false;
            this.gbxPrintSetup.Text = "#打印报告设置";
            //
            // lblInstrumentType
            //
            this.lblInstrumentType.AutoSize = true;
            this.lblInstrumentType.Identifier = null;
            this.lblInstrumentType.Image = null;
            this.lblInstrumentType.Location = new System.Drawing.Point(20, 32);
            this.lblInstrumentType.Name = "lblInstrumentType";
            this.lblInstrumentType.PageRepeatPrint = false;
            this.lblInstrumentType.PrintId = null;
            this.lblInstrumentType.Size = new System.Drawing.Size(35, 12);
            this.lblInstrumentType.TabIndex = 12;
            this.lblInstrumentType.Text = "#机型";
            this.lblInstrumentType.UseMnemonic = false;
            //
            // cbxCategory
            //
            this.cbxCategory.AdvancedProperty.AutoSizeDropDownWith = true;
            this.cbxCategory.AdvancedProperty.DeselectInUnfocusedState = true;
            this.cbxCategory.AdvancedProperty.DeselectOnFontChanged = true;
            this.cbxCategory.AdvancedProperty.ForbidKeyboardChgeSelect = false;
            this.cbxCategory.AdvancedProperty.NormalBackColor = System.Drawing.SystemColors.Window;
            this.cbxCategory.AdvancedProperty.ReadOnlyBackColor = System.Drawing.SystemColors.Control;
            this.cbxCategory.AdvancedProperty.Trim = Quavito.Hematology.PublicControls.TrimMode.Both;
            this.cbxCategory.BackColor = System.Drawing.SystemColors.Window;
            this.cbxCategory.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxCategory.FormattingEnabled = true;
            this.cbxCategory.Location = new System.Drawing.Point(171, 26);
            this.cbxCategory.Name = "cbxCategory";
            this.cbxCategory.ReadOnly = false;
            this.cbxCategory.Size = new System.Drawing.Size(106, 20);
            this.cbxCategory.TabIndex = 11;
            //
            // cbxInstrumentType
            //
            this.cbxInstrumentType.AdvancedProperty.AutoSizeDropDownWith = true;
            this.cbxInstrumentType.AdvancedProperty.DeselectInUnfocusedState = true;
            this.cbxInstrumentType.AdvancedProperty.DeselectOnFontChanged = true;
            this.cbxInstrumentType.AdvancedProperty.ForbidKeyboardChgeSelect = false;
            this.cbxInstrumentType.AdvancedProperty.NormalBackColor = System.Drawing.SystemColors.Window;
            this.cbxInstrumentType.AdvancedProperty.ReadOnlyBackColor = System.Drawing.SystemColors.Control;
            this.cbxInstrumentType.AdvancedProperty.Trim = Quavito.Hematology.PublicControls.TrimMode.Both;
            this.cbxInstrumentType.BackColor = System.Drawing.SystemColors.Window;
            this.cbxInstrumentType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxInstrumentType.FormattingEnabled = true;
            this.cbxInstrumentType.Location = new System.Drawing.Point(301, 26);
            this.cbxInstrumentType.Name = "cbxInstrumentType";
            this.cbxInstrumentType.ReadOnly = false;
            this.cbxInstrumentType.Size = new System.Drawing.Size(179, 20);
            this.cbxInstrumentType.TabIndex = 11;
            // 
            // PrintSetup
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.AutoScroll = true;
            this.Controls.Add(this.gbxPrintSetup);
            this.Controls.Add(this.grpPrintOptions);
            this.Controls.Add(this.gbxAutoPrintSample);
            this.Controls.Add(this.lblPlaceholder);
            this.Controls.Add(this.gbxHostptilName);
            this.Controls.Add(this.gbxPrinter);
            this.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Name = "PrintSetup";
            this.Size = new System.Drawing.Size(916, 371);
            this.gbxPrintParam.ResumeLayout(false);
            this.gbxPrintTemplate.ResumeLayout(false);
            this.gbxPrintTemplate.PerformLayout();
            this.gbxPrinter.ResumeLayout(false);
            this.gbxHostptilName.ResumeLayout(false);
            this.gbxHostptilName.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureLogo)).EndInit();
            this.gbxAutoPrintSample.ResumeLayout(false);
            this.gbxAutoPrintSample.PerformLayout();
            this.grpPrintOptions.ResumeLayout(false);
            this.grpPrintOptions.PerformLayout();
            this.gbxPrintSetup.ResumeLayout(false);
            this.gbxPrintSetup.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.GroupBox gbxPrintParam;
        private System.Windows.Forms.GroupBox gbxPrintTemplate;
        private Quavito.Hematology.PublicControls.MRComboBox cbxItemType;
        private System.Windows.Forms.GroupBox gbxPrinter;
        private Quavito.Hematology.PublicControls.MRComboBox cbxPrinters;
        private System.Windows.Forms.GroupBox gbxHostptilName;
        private Quavito.Hematology.PublicControls.MRTextBox tbxHospitalName;
        private Quavito.Hematology.PublicControls.MRLabel lbItemType;
        private System.Windows.Forms.GroupBox gbxAutoPrintSample;
        private Quavito.Hematology.PublicControls.MRCheckBox cbxSampleAudited;
        private Quavito.Hematology.PublicControls.MRCheckBox cbxSampleArrived;
        /// <summary>
        /// The three selectors sit at the same location. Code switches their visibility per item
        /// type.
        /// </summary>
        private ParameterSelectionCtrl ctrlReportParametersSelection;
        private ParameterSelectionCtrl ctrlBodyParameterSelection;
        /// <summary>
        /// Hidden, but RefreshAutoPrintSampleSet still loads it, and IsAutoPrintSetChanged and Save
        /// compare and write its stored value.
        /// </summary>
        private Quavito.Hematology.PublicControls.MRCheckBox cbxSampleWaitMircro;
        private ParameterSelectionCtrl ctrlA1cParameterSelection;
        private System.Windows.Forms.GroupBox grpPrintOptions;
        private Quavito.Hematology.PublicControls.MRCheckBox chkTempFlag;
        private Quavito.Hematology.PublicControls.MRCheckBox chkHLFlag;
        private Quavito.Hematology.PublicControls.MRCheckBox chkOverLimitFlag;
        private Quavito.Hematology.PublicControls.MRCheckBox chkCorrectedFlag;
        private Quavito.Hematology.PublicControls.MRCheckBox chkDubitableFlag;
        private Quavito.Hematology.PublicControls.MRCheckBox chkEditFlag;
        private Quavito.Hematology.PublicControls.MRLabel lblPlaceholder;
        /// <summary>
        /// Holds PrintPaper values, and ReportPaper unboxes its selected item, so it must have a
        /// selection before it is read.
        /// </summary>
        private Quavito.Hematology.PublicControls.MRComboBox cbxPaper;
        /// <summary>
        /// Disabled by RefreshHasImage when only one image option exists for the stored paper, with
        /// the model forced to that option.
        /// </summary>
        private Quavito.Hematology.PublicControls.MRCheckBox chkHasImage;
        private Quavito.Hematology.PublicControls.MRLabel lbTotalPage;
        /// <summary>
        /// Hidden; the page count is set through chkSplitPage instead.
        /// </summary>
        private Quavito.Hematology.PublicControls.MRComboBox cbxTotalPage;
        private Quavito.Hematology.PublicControls.MRLabel lbPaper;
        private Quavito.Hematology.PublicControls.MRLabel lbThirdRow;
        private Quavito.Hematology.PublicControls.MRLabel lbSecondRow;
        private Quavito.Hematology.PublicControls.MRTextBox tbxThirdRow;
        private Quavito.Hematology.PublicControls.MRTextBox tbxSecondRow;
        private Quavito.Hematology.PublicControls.MRLabel lbFirstRow;
        private System.Windows.Forms.GroupBox gbxPrintSetup;
        private Quavito.Hematology.PublicControls.MRLabel lbLogo;
        /// <summary>
        /// Hidden and read-only. It holds the picked logo path that IsHospitalLogoChanged compares.
        /// </summary>
        private Quavito.Hematology.PublicControls.MRTextBox tbxLogo;
        private Quavito.Hematology.PublicControls.MRButton btnLogoPath;
        private Quavito.Hematology.PublicControls.MRLabel lbPrintTitle;
        private Quavito.Hematology.PublicControls.MRTextBox tbxPrintTitle;
        private Quavito.Hematology.PublicControls.MRLabel lbHospitalPrompt;
        private System.Windows.Forms.PictureBox pictureLogo;
        private Quavito.Hematology.PublicControls.MRCheckBox chkHasHistory;
        private Quavito.Hematology.PublicControls.MRCheckBox chkReportUnscaramble;
        /// <summary>
        /// Its checked state maps to TotalPages 2 or 1 for the current item type; it is forced
        /// unchecked and disabled for body fluid and for InternalBC6800.
        /// </summary>
        private Quavito.Hematology.PublicControls.MRCheckBox chkSplitPage;
        private Quavito.Hematology.PublicControls.MRLabel lblInstrumentType;
        /// <summary>
        /// Filled with one blood-cell category entry on each entry to the screen and has no handler
        /// attached.
        /// </summary>
        private Quavito.Hematology.PublicControls.MRComboBox cbxCategory;
        /// <summary>
        /// Holds InstrumentCbxItem entries; the index last confirmed here is what
        /// instrumentTypeSelected records.
        /// </summary>
        private Quavito.Hematology.PublicControls.MRComboBox cbxInstrumentType;
        private LabXpertDmuClient.CustomControls.LineX lineX2;
        private LabXpertDmuClient.CustomControls.LineX lineX1;
        private Quavito.Hematology.PublicControls.MRLabel lbAnalyzerDisplay;
        /// <summary>
        /// A drop-down list, so assigning Text in RefreshAnalyzerDisplay selects a matching item
        /// and leaves the selection unchanged when no item matches.
        /// </summary>
        private Quavito.Hematology.PublicControls.MRComboBox cbxAnalyzerDisplay;
    }
}
