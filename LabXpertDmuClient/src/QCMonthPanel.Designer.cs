namespace LabXpertDmuClient
{
    partial class QCMonthPanel
    {
        /// <summary>
        /// 指定组件的设计
        /// </summary>
        private void InitializeComponent()
        {
            this.tblMain = new Quavito.Hematology.PublicControls.MRTableLayoutPanel();
            this.lblHigh = new Quavito.Hematology.PublicControls.MRLabel();
            this.lblNormal = new Quavito.Hematology.PublicControls.MRLabel();
            this.lblLow = new Quavito.Hematology.PublicControls.MRLabel();
            this.lblHighLot1 = new Quavito.Hematology.PublicControls.MRLabel();
            this.lblHighLot2 = new Quavito.Hematology.PublicControls.MRLabel();
            this.lblNormalLot1 = new Quavito.Hematology.PublicControls.MRLabel();
            this.lblNormalLot2 = new Quavito.Hematology.PublicControls.MRLabel();
            this.lblLowlLot1 = new Quavito.Hematology.PublicControls.MRLabel();
            this.lblLowlLot2 = new Quavito.Hematology.PublicControls.MRLabel();
            this.cbxHighLot1 = new Quavito.Hematology.PublicControls.MRComboBox();
            this.cbxHighLot2 = new Quavito.Hematology.PublicControls.MRComboBox();
            this.cbxNormalLot1 = new Quavito.Hematology.PublicControls.MRComboBox();
            this.cbxNormalLot2 = new Quavito.Hematology.PublicControls.MRComboBox();
            this.cbxLowLot1 = new Quavito.Hematology.PublicControls.MRComboBox();
            this.cbxLowLot2 = new Quavito.Hematology.PublicControls.MRComboBox();
            this.lblHighValidateContent1 = new Quavito.Hematology.PublicControls.MRLabel();
            this.lblHighValidateContent2 = new Quavito.Hematology.PublicControls.MRLabel();
            this.lblNormalValidateContent1 = new Quavito.Hematology.PublicControls.MRLabel();
            this.lblNormalValidateContent2 = new Quavito.Hematology.PublicControls.MRLabel();
            this.lblLowValidateContent1 = new Quavito.Hematology.PublicControls.MRLabel();
            this.lblLowValidateContent2 = new Quavito.Hematology.PublicControls.MRLabel();
            this.lblLowValidate2 = new Quavito.Hematology.PublicControls.MRLabel();
            this.lblLowValidate1 = new Quavito.Hematology.PublicControls.MRLabel();
            this.lblNormalValidate2 = new Quavito.Hematology.PublicControls.MRLabel();
            this.lblNormalValidate1 = new Quavito.Hematology.PublicControls.MRLabel();
            this.lblHighValidate2 = new Quavito.Hematology.PublicControls.MRLabel();
            this.lblHighValidate1 = new Quavito.Hematology.PublicControls.MRLabel();
            this.tbxHighSD1 = new Quavito.Hematology.PublicControls.MRTextBox();
            this.tbxHighSD2 = new Quavito.Hematology.PublicControls.MRTextBox();
            this.tbxNormalSD1 = new Quavito.Hematology.PublicControls.MRTextBox();
            this.tbxNormalSD2 = new Quavito.Hematology.PublicControls.MRTextBox();
            this.tbxLowSD1 = new Quavito.Hematology.PublicControls.MRTextBox();
            this.tbxLowSD2 = new Quavito.Hematology.PublicControls.MRTextBox();
            this.lblLowSD2 = new Quavito.Hematology.PublicControls.MRLabel();
            this.lblLowSD1 = new Quavito.Hematology.PublicControls.MRLabel();
            this.lblNormalSD2 = new Quavito.Hematology.PublicControls.MRLabel();
            this.lblNormalSD1 = new Quavito.Hematology.PublicControls.MRLabel();
            this.lblHighSD2 = new Quavito.Hematology.PublicControls.MRLabel();
            this.lblHighSD1 = new Quavito.Hematology.PublicControls.MRLabel();
            this.tbxHighMean1 = new Quavito.Hematology.PublicControls.MRTextBox();
            this.tbxHighMean2 = new Quavito.Hematology.PublicControls.MRTextBox();
            this.tbxNormalMean1 = new Quavito.Hematology.PublicControls.MRTextBox();
            this.tbxNormalMean2 = new Quavito.Hematology.PublicControls.MRTextBox();
            this.tbxLowMean1 = new Quavito.Hematology.PublicControls.MRTextBox();
            this.tbxLowMean2 = new Quavito.Hematology.PublicControls.MRTextBox();
            this.lblLowMean2 = new Quavito.Hematology.PublicControls.MRLabel();
            this.lblLowMean1 = new Quavito.Hematology.PublicControls.MRLabel();
            this.lblNormalMean2 = new Quavito.Hematology.PublicControls.MRLabel();
            this.lblNormalMean1 = new Quavito.Hematology.PublicControls.MRLabel();
            this.lblHighMean2 = new Quavito.Hematology.PublicControls.MRLabel();
            this.lblHighMean1 = new Quavito.Hematology.PublicControls.MRLabel();
            this.monthQCCtrl = new Quavito.Hematology.CustomControls.MonthlyQCCtrl();
            this.panelCondition = new Quavito.Hematology.PublicControls.MRFlowLayoutPanel();
            this.lblChannel = new Quavito.Hematology.PublicControls.MRLabel();
            this.cmbBloodChannel = new Quavito.Hematology.PublicControls.MRComboBox();
            this.cbxChannel = new Quavito.Hematology.PublicControls.MRComboBox();
            this.lblQCYear = new Quavito.Hematology.PublicControls.MRLabel();
            this.dtpStart = new MRCustomDtp();
            this.lblQCMonth = new Quavito.Hematology.PublicControls.MRLabel();
            this.dtpEnd = new MRCustomDtp();
            this.lblParam = new Quavito.Hematology.PublicControls.MRLabel();
            this.cbxParam = new Quavito.Hematology.PublicControls.MRComboBox();
            this.lblLevel = new Quavito.Hematology.PublicControls.MRLabel();
            this.cbxLevel = new Quavito.Hematology.PublicControls.MRComboBox();
            this.lblQCPoint = new Quavito.Hematology.PublicControls.MRLabel();
            this.cbxQCPoint = new Quavito.Hematology.PublicControls.MRComboBox();
            this.panelQcGraphDrawType = new System.Windows.Forms.FlowLayoutPanel();
            this.lblQcGraphDrawType = new Quavito.Hematology.PublicControls.MRLabel();
            this.cbxQcGraphDrawType = new Quavito.Hematology.PublicControls.MRComboBox();
            this.panelQcDisplayType = new Quavito.Hematology.PublicControls.MRFlowLayoutPanel();
            this.lblQcDisplayType = new Quavito.Hematology.PublicControls.MRLabel();
            this.cbxQcDisplayType = new Quavito.Hematology.PublicControls.MRComboBox();
            this.tblMain.SuspendLayout();
            this.panelCondition.SuspendLayout();
            this.panelQcGraphDrawType.SuspendLayout();
            this.panelQcDisplayType.SuspendLayout();
            this.SuspendLayout();
            // 
            // tblMain
            // 
            this.tblMain.ColumnCount = 16;
            this.tblMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 5F));
            this.tblMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 5.632358F));
            this.tblMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 7.269671F));
            this.tblMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 6.36681F));
            this.tblMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 4.36681F));
            this.tblMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 8.872727F));
            this.tblMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 4.254546F));
            this.tblMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 3.927273F));
            this.tblMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 6.36681F));
            this.tblMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 4.494968F));
            this.tblMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 9.130006F));
            this.tblMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 5.297186F));
            this.tblMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 7.990757F));
            this.tblMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 5.921134F));
            this.tblMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 7.36681F));
            this.tblMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 5F));
            this.tblMain.Controls.Add(this.lblHigh, 1, 2);
            this.tblMain.Controls.Add(this.lblNormal, 1, 4);
            this.tblMain.Controls.Add(this.lblLow, 1, 6);
            this.tblMain.Controls.Add(this.lblHighLot1, 2, 2);
            this.tblMain.Controls.Add(this.lblHighLot2, 2, 3);
            this.tblMain.Controls.Add(this.lblNormalLot1, 2, 4);
            this.tblMain.Controls.Add(this.lblNormalLot2, 2, 5);
            this.tblMain.Controls.Add(this.lblLowlLot1, 2, 6);
            this.tblMain.Controls.Add(this.lblLowlLot2, 2, 7);
            this.tblMain.Controls.Add(this.cbxHighLot1, 3, 2);
            this.tblMain.Controls.Add(this.cbxHighLot2, 3, 3);
            this.tblMain.Controls.Add(this.cbxNormalLot1, 3, 4);
            this.tblMain.Controls.Add(this.cbxNormalLot2, 3, 5);
            this.tblMain.Controls.Add(this.cbxLowLot1, 3, 6);
            this.tblMain.Controls.Add(this.cbxLowLot2, 3, 7);
            this.tblMain.Controls.Add(this.lblHighValidateContent1, 6, 2);
            this.tblMain.Controls.Add(this.lblHighValidateContent2, 6, 3);
            this.tblMain.Controls.Add(this.lblNormalValidateContent1, 6, 4);
            this.tblMain.Controls.Add(this.lblNormalValidateContent2, 6, 5);
            this.tblMain.Controls.Add(this.lblLowValidateContent1, 6, 6);
            this.tblMain.Controls.Add(this.lblLowValidateContent2, 6, 7);
            this.tblMain.Controls.Add(this.lblLowValidate2, 5, 7);
            this.tblMain.Controls.Add(this.lblLowValidate1, 5, 6);
            this.tblMain.Controls.Add(this.lblNormalValidate2, 5, 5);
            this.tblMain.Controls.Add(this.lblNormalValidate1, 5, 4);
            this.tblMain.Controls.Add(this.lblHighValidate2, 5, 3);
            this.tblMain.Controls.Add(this.lblHighValidate1, 5, 2);
            this.tblMain.Controls.Add(this.tbxHighSD1, 13, 2);
            this.tblMain.Controls.Add(this.tbxHighSD2, 13, 3);
            this.tblMain.Controls.Add(this.tbxNormalSD1, 13, 4);
            this.tblMain.Controls.Add(this.tbxNormalSD2, 13, 5);
            this.tblMain.Controls.Add(this.tbxLowSD1, 13, 6);
            this.tblMain.Controls.Add(this.tbxLowSD2, 13, 7);
            this.tblMain.Controls.Add(this.lblLowSD2, 12, 7);
            this.tblMain.Controls.Add(this.lblLowSD1, 12, 6);
            this.tblMain.Controls.Add(this.lblNormalSD2, 12, 5);
            this.tblMain.Controls.Add(this.lblNormalSD1, 12, 4);
            this.tblMain.Controls.Add(this.lblHighSD2, 12, 3);
            this.tblMain.Controls.Add(this.lblHighSD1, 12, 2);
            this.tblMain.Controls.Add(this.tbxHighMean1, 11, 2);
            this.tblMain.Controls.Add(this.tbxHighMean2, 11, 3);
            this.tblMain.Controls.Add(this.tbxNormalMean1, 11, 4);
            this.tblMain.Controls.Add(this.tbxNormalMean2, 11, 5);
            this.tblMain.Controls.Add(this.tbxLowMean1, 11, 6);
            this.tblMain.Controls.Add(this.tbxLowMean2, 11, 7);
            this.tblMain.Controls.Add(this.lblLowMean2, 10, 7);
            this.tblMain.Controls.Add(this.lblLowMean1, 10, 6);
            this.tblMain.Controls.Add(this.lblNormalMean2, 10, 5);
            this.tblMain.Controls.Add(this.lblNormalMean1, 10, 4);
            this.tblMain.Controls.Add(this.lblHighMean2, 10, 3);
            this.tblMain.Controls.Add(this.lblHighMean1, 10, 2);
            this.tblMain.Controls.Add(this.monthQCCtrl, 1, 8);
            this.tblMain.Controls.Add(this.panelCondition, 1, 1);
            this.tblMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tblMain.Location = new System.Drawing.Point(0, 0);
            this.tblMain.Name = "tblMain";
            this.tblMain.RowCount = 10;
            this.tblMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 5F));
            this.tblMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 45F));
            this.tblMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 5F));
            this.tblMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 5F));
            this.tblMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 5F));
            this.tblMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 5F));
            this.tblMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 5F));
            this.tblMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 5F));
            this.tblMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 70F));
            this.tblMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 5F));
            this.tblMain.Size = new System.Drawing.Size(1440, 849);
            this.tblMain.TabIndex = 0;
            // 
            // lblHigh
            // 
            this.lblHigh.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lblHigh.AutoSize = true;
            this.lblHigh.Identifier = null;
            this.lblHigh.Image = null;
            this.lblHigh.Location = new System.Drawing.Point(8, 63);
            this.lblHigh.Name = "lblHigh";
            this.lblHigh.PageRepeatPrint = false;
            this.lblHigh.PrintId = null;
            this.lblHigh.Size = new System.Drawing.Size(23, 12);
            this.lblHigh.TabIndex = 7;
            this.lblHigh.Text = "#高";
            this.lblHigh.UseMnemonic = false;
            // 
            // lblNormal
            // 
            this.lblNormal.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lblNormal.AutoSize = true;
            this.lblNormal.Identifier = null;
            this.lblNormal.Image = null;
            this.lblNormal.Location = new System.Drawing.Point(8, 141);
            this.lblNormal.Name = "lblNormal";
            this.lblNormal.PageRepeatPrint = false;
            this.lblNormal.PrintId = null;
            this.lblNormal.Size = new System.Drawing.Size(23, 12);
            this.lblNormal.TabIndex = 7;
            this.lblNormal.Text = "#中";
            this.lblNormal.UseMnemonic = false;
            // 
            // lblLow
            // 
            this.lblLow.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lblLow.AutoSize = true;
            this.lblLow.Identifier = null;
            this.lblLow.Image = null;
            this.lblLow.Location = new System.Drawing.Point(8, 219);
            this.lblLow.Name = "lblLow";
            this.lblLow.PageRepeatPrint = false;
            this.lblLow.PrintId = null;
            this.lblLow.Size = new System.Drawing.Size(23, 12);
            this.lblLow.TabIndex = 7;
            this.lblLow.Text = "#低";
            this.lblLow.UseMnemonic = false;
            // 
            // lblHighLot1
            // 
            this.lblHighLot1.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.lblHighLot1.AutoSize = true;
            this.lblHighLot1.Identifier = null;
            this.lblHighLot1.Image = null;
            this.lblHighLot1.Location = new System.Drawing.Point(142, 63);
            this.lblHighLot1.Name = "lblHighLot1";
            this.lblHighLot1.PageRepeatPrint = false;
            this.lblHighLot1.PrintId = null;
            this.lblHighLot1.Size = new System.Drawing.Size(71, 12);
            this.lblHighLot1.TabIndex = 8;
            this.lblHighLot1.Text = "@批号（1#）";
            this.lblHighLot1.UseMnemonic = false;
            // 
            // lblHighLot2
            // 
            this.lblHighLot2.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.lblHighLot2.AutoSize = true;
            this.lblHighLot2.Identifier = null;
            this.lblHighLot2.Image = null;
            this.lblHighLot2.Location = new System.Drawing.Point(142, 102);
            this.lblHighLot2.Name = "lblHighLot2";
            this.lblHighLot2.PageRepeatPrint = false;
            this.lblHighLot2.PrintId = null;
            this.lblHighLot2.Size = new System.Drawing.Size(71, 12);
            this.lblHighLot2.TabIndex = 8;
            this.lblHighLot2.Text = "@批号（2#）";
            this.lblHighLot2.UseMnemonic = false;
            // 
            // lblNormalLot1
            // 
            this.lblNormalLot1.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.lblNormalLot1.AutoSize = true;
            this.lblNormalLot1.Identifier = null;
            this.lblNormalLot1.Image = null;
            this.lblNormalLot1.Location = new System.Drawing.Point(142, 141);
            this.lblNormalLot1.Name = "lblNormalLot1";
            this.lblNormalLot1.PageRepeatPrint = false;
            this.lblNormalLot1.PrintId = null;
            this.lblNormalLot1.Size = new System.Drawing.Size(71, 12);
            this.lblNormalLot1.TabIndex = 8;
            this.lblNormalLot1.Text = "@批号（1#）";
            this.lblNormalLot1.UseMnemonic = false;
            // 
            // lblNormalLot2
            // 
            this.lblNormalLot2.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.lblNormalLot2.AutoSize = true;
            this.lblNormalLot2.Identifier = null;
            this.lblNormalLot2.Image = null;
            this.lblNormalLot2.Location = new System.Drawing.Point(142, 180);
            this.lblNormalLot2.Name = "lblNormalLot2";
            this.lblNormalLot2.PageRepeatPrint = false;
            this.lblNormalLot2.PrintId = null;
            this.lblNormalLot2.Size = new System.Drawing.Size(71, 12);
            this.lblNormalLot2.TabIndex = 8;
            this.lblNormalLot2.Text = "@批号（2#）";
            this.lblNormalLot2.UseMnemonic = false;
            // 
            // lblLowlLot1
            // 
            this.lblLowlLot1.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.lblLowlLot1.AutoSize = true;
            this.lblLowlLot1.Identifier = null;
            this.lblLowlLot1.Image = null;
            this.lblLowlLot1.Location = new System.Drawing.Point(142, 219);
            this.lblLowlLot1.Name = "lblLowlLot1";
            this.lblLowlLot1.PageRepeatPrint = false;
            this.lblLowlLot1.PrintId = null;
            this.lblLowlLot1.Size = new System.Drawing.Size(71, 12);
            this.lblLowlLot1.TabIndex = 8;
            this.lblLowlLot1.Text = "@批号（1#）";
            this.lblLowlLot1.UseMnemonic = false;
            // 
            // lblLowlLot2
            // 
            this.lblLowlLot2.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.lblLowlLot2.AutoSize = true;
            this.lblLowlLot2.Identifier = null;
            this.lblLowlLot2.Image = null;
            this.lblLowlLot2.Location = new System.Drawing.Point(142, 258);
            this.lblLowlLot2.Name = "lblLowlLot2";
            this.lblLowlLot2.PageRepeatPrint = false;
            this.lblLowlLot2.PrintId = null;
            this.lblLowlLot2.Size = new System.Drawing.Size(71, 12);
            this.lblLowlLot2.TabIndex = 8;
            this.lblLowlLot2.Text = "@批号（2#）";
            this.lblLowlLot2.UseMnemonic = false;
            // 
            // cbxHighLot1
            // 
            this.cbxHighLot1.AdvancedProperty.AutoSizeDropDownWith = true;
            this.cbxHighLot1.AdvancedProperty.DeselectInUnfocusedState = true;
            this.cbxHighLot1.AdvancedProperty.DeselectOnFontChanged = true;
            this.cbxHighLot1.AdvancedProperty.ForbidKeyboardChgeSelect = false;
            this.cbxHighLot1.AdvancedProperty.NormalBackColor = System.Drawing.SystemColors.Window;
            this.cbxHighLot1.AdvancedProperty.ReadOnlyBackColor = System.Drawing.SystemColors.Control;
            this.cbxHighLot1.AdvancedProperty.Trim = Quavito.Hematology.PublicControls.TrimMode.Both;
            this.cbxHighLot1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.tblMain.SetColumnSpan(this.cbxHighLot1, 2);
            this.cbxHighLot1.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.cbxHighLot1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxHighLot1.FormattingEnabled = true;
            this.cbxHighLot1.ItemHeight = 24;
            this.cbxHighLot1.Location = new System.Drawing.Point(219, 54);
            this.cbxHighLot1.Name = "cbxHighLot1";
            this.cbxHighLot1.ReadOnly = false;
            this.cbxHighLot1.Size = new System.Drawing.Size(169, 30);
            this.cbxHighLot1.TabIndex = 2;
            // 
            // cbxHighLot2
            // 
            this.cbxHighLot2.AdvancedProperty.AutoSizeDropDownWith = true;
            this.cbxHighLot2.AdvancedProperty.DeselectInUnfocusedState = true;
            this.cbxHighLot2.AdvancedProperty.DeselectOnFontChanged = true;
            this.cbxHighLot2.AdvancedProperty.ForbidKeyboardChgeSelect = false;
            this.cbxHighLot2.AdvancedProperty.NormalBackColor = System.Drawing.SystemColors.Window;
            this.cbxHighLot2.AdvancedProperty.ReadOnlyBackColor = System.Drawing.SystemColors.Control;
            this.cbxHighLot2.AdvancedProperty.Trim = Quavito.Hematology.PublicControls.TrimMode.Both;
            this.cbxHighLot2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.tblMain.SetColumnSpan(this.cbxHighLot2, 2);
            this.cbxHighLot2.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.cbxHighLot2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxHighLot2.FormattingEnabled = true;
            this.cbxHighLot2.ItemHeight = 24;
            this.cbxHighLot2.Location = new System.Drawing.Point(219, 93);
            this.cbxHighLot2.Name = "cbxHighLot2";
            this.cbxHighLot2.ReadOnly = false;
            this.cbxHighLot2.Size = new System.Drawing.Size(169, 30);
            this.cbxHighLot2.TabIndex = 2;
            // 
            // cbxNormalLot1
            // 
            this.cbxNormalLot1.AdvancedProperty.AutoSizeDropDownWith = true;
            this.cbxNormalLot1.AdvancedProperty.DeselectInUnfocusedState = true;
            this.cbxNormalLot1.AdvancedProperty.DeselectOnFontChanged = true;
            this.cbxNormalLot1.AdvancedProperty.ForbidKeyboardChgeSelect = false;
            this.cbxNormalLot1.AdvancedProperty.NormalBackColor = System.Drawing.SystemColors.Window;
            this.cbxNormalLot1.AdvancedProperty.ReadOnlyBackColor = System.Drawing.SystemColors.Control;
            this.cbxNormalLot1.AdvancedProperty.Trim = Quavito.Hematology.PublicControls.TrimMode.Both;
            this.cbxNormalLot1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.tblMain.SetColumnSpan(this.cbxNormalLot1, 2);
            this.cbxNormalLot1.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.cbxNormalLot1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxNormalLot1.FormattingEnabled = true;
            this.cbxNormalLot1.ItemHeight = 24;
            this.cbxNormalLot1.Location = new System.Drawing.Point(219, 132);
            this.cbxNormalLot1.Name = "cbxNormalLot1";
            this.cbxNormalLot1.ReadOnly = false;
            this.cbxNormalLot1.Size = new System.Drawing.Size(169, 30);
            this.cbxNormalLot1.TabIndex = 2;
            // 
            // cbxNormalLot2
            // 
            this.cbxNormalLot2.AdvancedProperty.AutoSizeDropDownWith = true;
            this.cbxNormalLot2.AdvancedProperty.DeselectInUnfocusedState = true;
            this.cbxNormalLot2.AdvancedProperty.DeselectOnFontChanged = true;
            this.cbxNormalLot2.AdvancedProperty.ForbidKeyboardChgeSelect = false;
            this.cbxNormalLot2.AdvancedProperty.NormalBackColor = System.Drawing.SystemColors.Window;
            this.cbxNormalLot2.AdvancedProperty.ReadOnlyBackColor = System.Drawing.SystemColors.Control;
            this.cbxNormalLot2.AdvancedProperty.Trim = Quavito.Hematology.PublicControls.TrimMode.Both;
            this.cbxNormalLot2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.tblMain.SetColumnSpan(this.cbxNormalLot2, 2);
            this.cbxNormalLot2.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.cbxNormalLot2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxNormalLot2.FormattingEnabled = true;
            this.cbxNormalLot2.ItemHeight = 24;
            this.cbxNormalLot2.Location = new System.Drawing.Point(219, 171);
            this.cbxNormalLot2.Name = "cbxNormalLot2";
            this.cbxNormalLot2.ReadOnly = false;
            this.cbxNormalLot2.Size = new System.Drawing.Size(169, 30);
            this.cbxNormalLot2.TabIndex = 2;
            // 
            // cbxLowLot1
            // 
            this.cbxLowLot1.AdvancedProperty.AutoSizeDropDownWith = true;
            this.cbxLowLot1.AdvancedProperty.DeselectInUnfocusedState = true;
            this.cbxLowLot1.AdvancedProperty.DeselectOnFontChanged = true;
            this.cbxLowLot1.AdvancedProperty.ForbidKeyboardChgeSelect = false;
            this.cbxLowLot1.AdvancedProperty.NormalBackColor = System.Drawing.SystemColors.Window;
            this.cbxLowLot1.AdvancedProperty.ReadOnlyBackColor = System.Drawing.SystemColors.Control;
            this.cbxLowLot1.AdvancedProperty.Trim = Quavito.Hematology.PublicControls.TrimMode.Both;
            this.cbxLowLot1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.tblMain.SetColumnSpan(this.cbxLowLot1, 2);
            this.cbxLowLot1.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.cbxLowLot1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxLowLot1.FormattingEnabled = true;
            this.cbxLowLot1.ItemHeight = 24;
            this.cbxLowLot1.Location = new System.Drawing.Point(219, 210);
            this.cbxLowLot1.Name = "cbxLowLot1";
            this.cbxLowLot1.ReadOnly = false;
            this.cbxLowLot1.Size = new System.Drawing.Size(169, 30);
            this.cbxLowLot1.TabIndex = 2;
            // 
            // cbxLowLot2
            // 
            this.cbxLowLot2.AdvancedProperty.AutoSizeDropDownWith = true;
            this.cbxLowLot2.AdvancedProperty.DeselectInUnfocusedState = true;
            this.cbxLowLot2.AdvancedProperty.DeselectOnFontChanged = true;
            this.cbxLowLot2.AdvancedProperty.ForbidKeyboardChgeSelect = false;
            this.cbxLowLot2.AdvancedProperty.NormalBackColor = System.Drawing.SystemColors.Window;
            this.cbxLowLot2.AdvancedProperty.ReadOnlyBackColor = System.Drawing.SystemColors.Control;
            this.cbxLowLot2.AdvancedProperty.Trim = Quavito.Hematology.PublicControls.TrimMode.Both;
            this.cbxLowLot2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.tblMain.SetColumnSpan(this.cbxLowLot2, 2);
            this.cbxLowLot2.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.cbxLowLot2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxLowLot2.FormattingEnabled = true;
            this.cbxLowLot2.ItemHeight = 24;
            this.cbxLowLot2.Location = new System.Drawing.Point(219, 249);
            this.cbxLowLot2.Name = "cbxLowLot2";
            this.cbxLowLot2.ReadOnly = false;
            this.cbxLowLot2.Size = new System.Drawing.Size(169, 30);
            this.cbxLowLot2.TabIndex = 2;
            // 
            // lblHighValidateContent1
            // 
            this.lblHighValidateContent1.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lblHighValidateContent1.AutoSize = true;
            this.tblMain.SetColumnSpan(this.lblHighValidateContent1, 2);
            this.lblHighValidateContent1.Identifier = null;
            this.lblHighValidateContent1.Image = null;
            this.lblHighValidateContent1.Location = new System.Drawing.Point(539, 63);
            this.lblHighValidateContent1.Name = "lblHighValidateContent1";
            this.lblHighValidateContent1.PageRepeatPrint = false;
            this.lblHighValidateContent1.PrintId = null;
            this.lblHighValidateContent1.Size = new System.Drawing.Size(53, 12);
            this.lblHighValidateContent1.TabIndex = 8;
            this.lblHighValidateContent1.Text = "mrLabel8";
            this.lblHighValidateContent1.UseMnemonic = false;
            // 
            // lblHighValidateContent2
            // 
            this.lblHighValidateContent2.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lblHighValidateContent2.AutoSize = true;
            this.tblMain.SetColumnSpan(this.lblHighValidateContent2, 2);
            this.lblHighValidateContent2.Identifier = null;
            this.lblHighValidateContent2.Image = null;
            this.lblHighValidateContent2.Location = new System.Drawing.Point(539, 102);
            this.lblHighValidateContent2.Name = "lblHighValidateContent2";
            this.lblHighValidateContent2.PageRepeatPrint = false;
            this.lblHighValidateContent2.PrintId = null;
            this.lblHighValidateContent2.Size = new System.Drawing.Size(53, 12);
            this.lblHighValidateContent2.TabIndex = 8;
            this.lblHighValidateContent2.Text = "mrLabel8";
            this.lblHighValidateContent2.UseMnemonic = false;
            // 
            // lblNormalValidateContent1
            // 
            this.lblNormalValidateContent1.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lblNormalValidateContent1.AutoSize = true;
            this.tblMain.SetColumnSpan(this.lblNormalValidateContent1, 2);
            this.lblNormalValidateContent1.Identifier = null;
            this.lblNormalValidateContent1.Image = null;
            this.lblNormalValidateContent1.Location = new System.Drawing.Point(539, 141);
            this.lblNormalValidateContent1.Name = "lblNormalValidateContent1";
            this.lblNormalValidateContent1.PageRepeatPrint = false;
            this.lblNormalValidateContent1.PrintId = null;
            this.lblNormalValidateContent1.Size = new System.Drawing.Size(53, 12);
            this.lblNormalValidateContent1.TabIndex = 8;
            this.lblNormalValidateContent1.Text = "mrLabel8";
            this.lblNormalValidateContent1.UseMnemonic = false;
            // 
            // lblNormalValidateContent2
            // 
            this.lblNormalValidateContent2.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lblNormalValidateContent2.AutoSize = true;
            this.tblMain.SetColumnSpan(this.lblNormalValidateContent2, 2);
            this.lblNormalValidateContent2.Identifier = null;
            this.lblNormalValidateContent2.Image = null;
            this.lblNormalValidateContent2.Location = new System.Drawing.Point(539, 180);
            this.lblNormalValidateContent2.Name = "lblNormalValidateContent2";
            this.lblNormalValidateContent2.PageRepeatPrint = false;
            this.lblNormalValidateContent2.PrintId = null;
            this.lblNormalValidateContent2.Size = new System.Drawing.Size(53, 12);
            this.lblNormalValidateContent2.TabIndex = 8;
            this.lblNormalValidateContent2.Text = "mrLabel8";
            this.lblNormalValidateContent2.UseMnemonic = false;
            // 
            // lblLowValidateContent1
            // 
            this.lblLowValidateContent1.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lblLowValidateContent1.AutoSize = true;
            this.tblMain.SetColumnSpan(this.lblLowValidateContent1, 2);
            this.lblLowValidateContent1.Identifier = null;
            this.lblLowValidateContent1.Image = null;
            this.lblLowValidateContent1.Location = new System.Drawing.Point(539, 219);
            this.lblLowValidateContent1.Name = "lblLowValidateContent1";
            this.lblLowValidateContent1.PageRepeatPrint = false;
            this.lblLowValidateContent1.PrintId = null;
            this.lblLowValidateContent1.Size = new System.Drawing.Size(53, 12);
            this.lblLowValidateContent1.TabIndex = 8;
            this.lblLowValidateContent1.Text = "mrLabel8";
            this.lblLowValidateContent1.UseMnemonic = false;
            // 
            // lblLowValidateContent2
            // 
            this.lblLowValidateContent2.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lblLowValidateContent2.AutoSize = true;
            this.tblMain.SetColumnSpan(this.lblLowValidateContent2, 2);
            this.lblLowValidateContent2.Identifier = null;
            this.lblLowValidateContent2.Image = null;
            this.lblLowValidateContent2.Location = new System.Drawing.Point(539, 258);
            this.lblLowValidateContent2.Name = "lblLowValidateContent2";
            this.lblLowValidateContent2.PageRepeatPrint = false;
            this.lblLowValidateContent2.PrintId = null;
            this.lblLowValidateContent2.Size = new System.Drawing.Size(53, 12);
            this.lblLowValidateContent2.TabIndex = 8;
            this.lblLowValidateContent2.Text = "mrLabel8";
            this.lblLowValidateContent2.UseMnemonic = false;
            // 
            // lblLowValidate2
            // 
            this.lblLowValidate2.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.lblLowValidate2.AutoSize = true;
            this.lblLowValidate2.Identifier = null;
            this.lblLowValidate2.Image = null;
            this.lblLowValidate2.Location = new System.Drawing.Point(450, 258);
            this.lblLowValidate2.Name = "lblLowValidate2";
            this.lblLowValidate2.PageRepeatPrint = false;
            this.lblLowValidate2.PrintId = null;
            this.lblLowValidate2.Size = new System.Drawing.Size(83, 12);
            this.lblLowValidate2.TabIndex = 8;
            this.lblLowValidate2.Text = "@有效期（2#）";
            this.lblLowValidate2.UseMnemonic = false;
            // 
            // lblLowValidate1
            // 
            this.lblLowValidate1.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.lblLowValidate1.AutoSize = true;
            this.lblLowValidate1.Identifier = null;
            this.lblLowValidate1.Image = null;
            this.lblLowValidate1.Location = new System.Drawing.Point(450, 219);
            this.lblLowValidate1.Name = "lblLowValidate1";
            this.lblLowValidate1.PageRepeatPrint = false;
            this.lblLowValidate1.PrintId = null;
            this.lblLowValidate1.Size = new System.Drawing.Size(83, 12);
            this.lblLowValidate1.TabIndex = 8;
            this.lblLowValidate1.Text = "@有效期（1#）";
            this.lblLowValidate1.UseMnemonic = false;
            // 
            // lblNormalValidate2
            // 
            this.lblNormalValidate2.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.lblNormalValidate2.AutoSize = true;
            this.lblNormalValidate2.Identifier = null;
            this.lblNormalValidate2.Image = null;
            this.lblNormalValidate2.Location = new System.Drawing.Point(450, 180);
            this.lblNormalValidate2.Name = "lblNormalValidate2";
            this.lblNormalValidate2.PageRepeatPrint = false;
            this.lblNormalValidate2.PrintId = null;
            this.lblNormalValidate2.Size = new System.Drawing.Size(83, 12);
            this.lblNormalValidate2.TabIndex = 8;
            this.lblNormalValidate2.Text = "@有效期（2#）";
            this.lblNormalValidate2.UseMnemonic = false;
            // 
            // lblNormalValidate1
            // 
            this.lblNormalValidate1.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.lblNormalValidate1.AutoSize = true;
            this.lblNormalValidate1.Identifier = null;
            this.lblNormalValidate1.Image = null;
            this.lblNormalValidate1.Location = new System.Drawing.Point(450, 141);
            this.lblNormalValidate1.Name = "lblNormalValidate1";
            this.lblNormalValidate1.PageRepeatPrint = false;
            this.lblNormalValidate1.PrintId = null;
            this.lblNormalValidate1.Size = new System.Drawing.Size(83, 12);
            this.lblNormalValidate1.TabIndex = 8;
            this.lblNormalValidate1.Text = "@有效期（1#）";
            this.lblNormalValidate1.UseMnemonic = false;
            // 
            // lblHighValidate2
            // 
            this.lblHighValidate2.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.lblHighValidate2.AutoSize = true;
            this.lblHighValidate2.Identifier = null;
            this.lblHighValidate2.Image = null;
            this.lblHighValidate2.Location = new System.Drawing.Point(450, 102);
            this.lblHighValidate2.Name = "lblHighValidate2";
            this.lblHighValidate2.PageRepeatPrint = false;
            this.lblHighValidate2.PrintId = null;
            this.lblHighValidate2.Size = new System.Drawing.Size(83, 12);
            this.lblHighValidate2.TabIndex = 8;
            this.lblHighValidate2.Text = "@有效期（2#）";
            this.lblHighValidate2.UseMnemonic = false;
            // 
            // lblHighValidate1
            // 
            this.lblHighValidate1.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.lblHighValidate1.AutoSize = true;
            this.lblHighValidate1.Identifier = null;
            this.lblHighValidate1.Image = null;
            this.lblHighValidate1.Location = new System.Drawing.Point(450, 63);
            this.lblHighValidate1.Name = "lblHighValidate1";
            this.lblHighValidate1.PageRepeatPrint = false;
            this.lblHighValidate1.PrintId = null;
            this.lblHighValidate1.Size = new System.Drawing.Size(83, 12);
            this.lblHighValidate1.TabIndex = 8;
            this.lblHighValidate1.Text = "@有效期（1#）";
            this.lblHighValidate1.UseMnemonic = false;
            // 
            // tbxHighSD1
            // 
            this.tbxHighSD1.AdvancedProperty.InputType = Quavito.Hematology.PublicControls.InputControl.DigitalOnly;
            this.tbxHighSD1.AdvancedProperty.Minvalue = 0D;
            this.tbxHighSD1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.tbxHighSD1.Identifier = null;
            this.tbxHighSD1.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.tbxHighSD1.Location = new System.Drawing.Point(1214, 59);
            this.tbxHighSD1.Name = "tbxHighSD1";
            this.tbxHighSD1.PageRepeatPrint = false;
            this.tbxHighSD1.PrintForeColor = System.Drawing.SystemColors.WindowText;
            this.tbxHighSD1.PrintId = null;
            this.tbxHighSD1.Size = new System.Drawing.Size(91, 21);
            this.tbxHighSD1.TabIndex = 9;
            // 
            // tbxHighSD2
            // 
            this.tbxHighSD2.AdvancedProperty.InputType = Quavito.Hematology.PublicControls.InputControl.DigitalOnly;
            this.tbxHighSD2.AdvancedProperty.Minvalue = 0D;
            this.tbxHighSD2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.tbxHighSD2.Identifier = null;
            this.tbxHighSD2.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.tbxHighSD2.Location = new System.Drawing.Point(1214, 98);
            this.tbxHighSD2.Name = "tbxHighSD2";
            this.tbxHighSD2.PageRepeatPrint = false;
            this.tbxHighSD2.PrintForeColor = System.Drawing.SystemColors.WindowText;
            this.tbxHighSD2.PrintId = null;
            this.tbxHighSD2.Size = new System.Drawing.Size(91, 21);
            this.tbxHighSD2.TabIndex = 9;
            // 
            // tbxNormalSD1
            // 
            this.tbxNormalSD1.AdvancedProperty.InputType = Quavito.Hematology.PublicControls.InputControl.DigitalOnly;
            this.tbxNormalSD1.AdvancedProperty.Minvalue = 0D;
            this.tbxNormalSD1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.tbxNormalSD1.Identifier = null;
            this.tbxNormalSD1.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.tbxNormalSD1.Location = new System.Drawing.Point(1214, 137);
            this.tbxNormalSD1.Name = "tbxNormalSD1";
            this.tbxNormalSD1.PageRepeatPrint = false;
            this.tbxNormalSD1.PrintForeColor = System.Drawing.SystemColors.WindowText;
            this.tbxNormalSD1.PrintId = null;
            this.tbxNormalSD1.Size = new System.Drawing.Size(91, 21);
            this.tbxNormalSD1.TabIndex = 9;
            // 
            // tbxNormalSD2
            // 
            this.tbxNormalSD2.AdvancedProperty.InputType = Quavito.Hematology.PublicControls.InputControl.DigitalOnly;
            this.tbxNormalSD2.AdvancedProperty.Minvalue = 0D;
            this.tbxNormalSD2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.tbxNormalSD2.Identifier = null;
            this.tbxNormalSD2.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.tbxNormalSD2.Location = new System.Drawing.Point(1214, 176);
            this.tbxNormalSD2.Name = "tbxNormalSD2";
            this.tbxNormalSD2.PageRepeatPrint = false;
            this.tbxNormalSD2.PrintForeColor = System.Drawing.SystemColors.WindowText;
            this.tbxNormalSD2.PrintId = null;
            this.tbxNormalSD2.Size = new System.Drawing.Size(91, 21);
            this.tbxNormalSD2.TabIndex = 9;
            // 
            // tbxLowSD1
            // 
            this.tbxLowSD1.AdvancedProperty.InputType = Quavito.Hematology.PublicControls.InputControl.DigitalOnly;
            this.tbxLowSD1.AdvancedProperty.Minvalue = 0D;
            this.tbxLowSD1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.tbxLowSD1.Identifier = null;
            this.tbxLowSD1.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.tbxLowSD1.Location = new System.Drawing.Point(1214, 215);
            this.tbxLowSD1.Name = "tbxLowSD1";
            this.tbxLowSD1.PageRepeatPrint = false;
            this.tbxLowSD1.PrintForeColor = System.Drawing.SystemColors.WindowText;
            this.tbxLowSD1.PrintId = null;
            this.tbxLowSD1.Size = new System.Drawing.Size(91, 21);
            this.tbxLowSD1.TabIndex = 9;
            // 
            // tbxLowSD2
            // 
            this.tbxLowSD2.AdvancedProperty.InputType = Quavito.Hematology.PublicControls.InputControl.DigitalOnly;
            this.tbxLowSD2.AdvancedProperty.Minvalue = 0D;
            this.tbxLowSD2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.tbxLowSD2.Identifier = null;
            this.tbxLowSD2.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.tbxLowSD2.Location = new System.Drawing.Point(1214, 254);
            this.tbxLowSD2.Name = "tbxLowSD2";
            this.tbxLowSD2.PageRepeatPrint = false;
            this.tbxLowSD2.PrintForeColor = System.Drawing.SystemColors.WindowText;
            this.tbxLowSD2.PrintId = null;
            this.tbxLowSD2.Size = new System.Drawing.Size(91, 21);
            this.tbxLowSD2.TabIndex = 9;
            // 
            // lblLowSD2
            // 
            this.lblLowSD2.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.lblLowSD2.AutoSize = true;
            this.lblLowSD2.Identifier = null;
            this.lblLowSD2.Image = null;
            this.lblLowSD2.Location = new System.Drawing.Point(1149, 258);
            this.lblLowSD2.Name = "lblLowSD2";
            this.lblLowSD2.PageRepeatPrint = false;
            this.lblLowSD2.PrintId = null;
            this.lblLowSD2.Size = new System.Drawing.Size(59, 12);
            this.lblLowSD2.TabIndex = 5;
            this.lblLowSD2.Text = "@SD（2#）";
            this.lblLowSD2.UseMnemonic = false;
            // 
            // lblLowSD1
            // 
            this.lblLowSD1.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.lblLowSD1.AutoSize = true;
            this.lblLowSD1.Identifier = null;
            this.lblLowSD1.Image = null;
            this.lblLowSD1.Location = new System.Drawing.Point(1149, 219);
            this.lblLowSD1.Name = "lblLowSD1";
            this.lblLowSD1.PageRepeatPrint = false;
            this.lblLowSD1.PrintId = null;
            this.lblLowSD1.Size = new System.Drawing.Size(59, 12);
            this.lblLowSD1.TabIndex = 5;
            this.lblLowSD1.Text = "@SD（1#）";
            this.lblLowSD1.UseMnemonic = false;
            // 
            // lblNormalSD2
            // 
            this.lblNormalSD2.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.lblNormalSD2.AutoSize = true;
            this.lblNormalSD2.Identifier = null;
            this.lblNormalSD2.Image = null;
            this.lblNormalSD2.Location = new System.Drawing.Point(1149, 180);
            this.lblNormalSD2.Name = "lblNormalSD2";
            this.lblNormalSD2.PageRepeatPrint = false;
            this.lblNormalSD2.PrintId = null;
            this.lblNormalSD2.Size = new System.Drawing.Size(59, 12);
            this.lblNormalSD2.TabIndex = 5;
            this.lblNormalSD2.Text = "@SD（2#）";
            this.lblNormalSD2.UseMnemonic = false;
            // 
            // lblNormalSD1
            // 
            this.lblNormalSD1.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.lblNormalSD1.AutoSize = true;
            this.lblNormalSD1.Identifier = null;
            this.lblNormalSD1.Image = null;
            this.lblNormalSD1.Location = new System.Drawing.Point(1149, 141);
            this.lblNormalSD1.Name = "lblNormalSD1";
            this.lblNormalSD1.PageRepeatPrint = false;
            this.lblNormalSD1.PrintId = null;
            this.lblNormalSD1.Size = new System.Drawing.Size(59, 12);
            this.lblNormalSD1.TabIndex = 5;
            this.lblNormalSD1.Text = "@SD（1#）";
            this.lblNormalSD1.UseMnemonic = false;
            // 
            // lblHighSD2
            // 
            this.lblHighSD2.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.lblHighSD2.AutoSize = true;
            this.lblHighSD2.Identifier = null;
            this.lblHighSD2.Image = null;
            this.lblHighSD2.Location = new System.Drawing.Point(1149, 102);
            this.lblHighSD2.Name = "lblHighSD2";
            this.lblHighSD2.PageRepeatPrint = false;
            this.lblHighSD2.PrintId = null;
            this.lblHighSD2.Size = new System.Drawing.Size(59, 12);
            this.lblHighSD2.TabIndex = 5;
            this.lblHighSD2.Text = "@SD（2#）";
            this.lblHighSD2.UseMnemonic = false;
            // 
            // lblHighSD1
            // 
            this.lblHighSD1.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.lblHighSD1.AutoSize = true;
            this.lblHighSD1.Identifier = null;
            this.lblHighSD1.Image = null;
            this.lblHighSD1.Location = new System.Drawing.Point(1149, 63);
            this.lblHighSD1.Name = "lblHighSD1";
            this.lblHighSD1.PageRepeatPrint = false;
            this.lblHighSD1.PrintId = null;
            this.lblHighSD1.Size = new System.Drawing.Size(59, 12);
            this.lblHighSD1.TabIndex = 5;
            this.lblHighSD1.Text = "@SD（1#）";
            this.lblHighSD1.UseMnemonic = false;
            // 
            // tbxHighMean1
            // 
            this.tbxHighMean1.AdvancedProperty.InputType = Quavito.Hematology.PublicControls.InputControl.DigitalOnly;
            this.tbxHighMean1.AdvancedProperty.Minvalue = 0D;
            this.tbxHighMean1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.tbxHighMean1.Identifier = null;
            this.tbxHighMean1.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.tbxHighMean1.Location = new System.Drawing.Point(998, 59);
            this.tbxHighMean1.Name = "tbxHighMean1";
            this.tbxHighMean1.PageRepeatPrint = false;
            this.tbxHighMean1.PrintForeColor = System.Drawing.SystemColors.WindowText;
            this.tbxHighMean1.PrintId = null;
            this.tbxHighMean1.Size = new System.Drawing.Size(80, 21);
            this.tbxHighMean1.TabIndex = 9;
            // 
            // tbxHighMean2
            // 
            this.tbxHighMean2.AdvancedProperty.InputType = Quavito.Hematology.PublicControls.InputControl.DigitalOnly;
            this.tbxHighMean2.AdvancedProperty.Minvalue = 0D;
            this.tbxHighMean2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.tbxHighMean2.Identifier = null;
            this.tbxHighMean2.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.tbxHighMean2.Location = new System.Drawing.Point(998, 98);
            this.tbxHighMean2.Name = "tbxHighMean2";
            this.tbxHighMean2.PageRepeatPrint = false;
            this.tbxHighMean2.PrintForeColor = System.Drawing.SystemColors.WindowText;
            this.tbxHighMean2.PrintId = null;
            this.tbxHighMean2.Size = new System.Drawing.Size(80, 21);
            this.tbxHighMean2.TabIndex = 9;
            // 
            // tbxNormalMean1
            // 
            this.tbxNormalMean1.AdvancedProperty.InputType = Quavito.Hematology.PublicControls.InputControl.DigitalOnly;
            this.tbxNormalMean1.AdvancedProperty.Minvalue = 0D;
            this.tbxNormalMean1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.tbxNormalMean1.Identifier = null;
            this.tbxNormalMean1.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.tbxNormalMean1.Location = new System.Drawing.Point(998, 137);
            this.tbxNormalMean1.Name = "tbxNormalMean1";
            this.tbxNormalMean1.PageRepeatPrint = false;
            this.tbxNormalMean1.PrintForeColor = System.Drawing.SystemColors.WindowText;
            this.tbxNormalMean1.PrintId = null;
            this.tbxNormalMean1.Size = new System.Drawing.Size(80, 21);
            this.tbxNormalMean1.TabIndex = 9;
            // 
            // tbxNormalMean2
            // 
            this.tbxNormalMean2.AdvancedProperty.InputType = Quavito.Hematology.PublicControls.InputControl.DigitalOnly;
            this.tbxNormalMean2.AdvancedProperty.Minvalue = 0D;
            this.tbxNormalMean2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.tbxNormalMean2.Identifier = null;
            this.tbxNormalMean2.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.tbxNormalMean2.Location = new System.Drawing.Point(998, 176);
            this.tbxNormalMean2.Name = "tbxNormalMean2";
            this.tbxNormalMean2.PageRepeatPrint = false;
            this.tbxNormalMean2.PrintForeColor = System.Drawing.SystemColors.WindowText;
            this.tbxNormalMean2.PrintId = null;
            this.tbxNormalMean2.Size = new System.Drawing.Size(80, 21);
            this.tbxNormalMean2.TabIndex = 9;
            // 
            // tbxLowMean1
            // 
            this.tbxLowMean1.AdvancedProperty.InputType = Quavito.Hematology.PublicControls.InputControl.DigitalOnly;
            this.tbxLowMean1.AdvancedProperty.Minvalue = 0D;
            this.tbxLowMean1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.tbxLowMean1.Identifier = null;
            this.tbxLowMean1.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.tbxLowMean1.Location = new System.Drawing.Point(998, 215);
            this.tbxLowMean1.Name = "tbxLowMean1";
            this.tbxLowMean1.PageRepeatPrint = false;
            this.tbxLowMean1.PrintForeColor = System.Drawing.SystemColors.WindowText;
            this.tbxLowMean1.PrintId = null;
            this.tbxLowMean1.Size = new System.Drawing.Size(80, 21);
            this.tbxLowMean1.TabIndex = 9;
            // 
            // tbxLowMean2
            // 
            this.tbxLowMean2.AdvancedProperty.InputType = Quavito.Hematology.PublicControls.InputControl.DigitalOnly;
            this.tbxLowMean2.AdvancedProperty.Minvalue = 0D;
            this.tbxLowMean2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.tbxLowMean2.Identifier = null;
            this.tbxLowMean2.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.tbxLowMean2.Location = new System.Drawing.Point(998, 254);
            this.tbxLowMean2.Name = "tbxLowMean2";
            this.tbxLowMean2.PageRepeatPrint = false;
            this.tbxLowMean2.PrintForeColor = System.Drawing.SystemColors.WindowText;
            this.tbxLowMean2.PrintId = null;
            this.tbxLowMean2.Size = new System.Drawing.Size(80, 21);
            this.tbxLowMean2.TabIndex = 9;
            // 
            // lblLowMean2
            // 
            this.lblLowMean2.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.lblLowMean2.AutoSize = true;
            this.lblLowMean2.Identifier = null;
            this.lblLowMean2.Image = null;
            this.lblLowMean2.Location = new System.Drawing.Point(909, 258);
            this.lblLowMean2.Name = "lblLowMean2";
            this.lblLowMean2.PageRepeatPrint = false;
            this.lblLowMean2.PrintId = null;
            this.lblLowMean2.Size = new System.Drawing.Size(83, 12);
            this.lblLowMean2.TabIndex = 5;
            this.lblLowMean2.Text = "@X MEAN（2#）";
            this.lblLowMean2.UseMnemonic = false;
            // 
            // lblLowMean1
            // 
            this.lblLowMean1.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.lblLowMean1.AutoSize = true;
            this.lblLowMean1.Identifier = null;
            this.lblLowMean1.Image = null;
            this.lblLowMean1.Location = new System.Drawing.Point(909, 219);
            this.lblLowMean1.Name = "lblLowMean1";
            this.lblLowMean1.PageRepeatPrint = false;
            this.lblLowMean1.PrintId = null;
            this.lblLowMean1.Size = new System.Drawing.Size(83, 12);
            this.lblLowMean1.TabIndex = 5;
            this.lblLowMean1.Text = "@X MEAN（1#）";
            this.lblLowMean1.UseMnemonic = false;
            // 
            // lblNormalMean2
            // 
            this.lblNormalMean2.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.lblNormalMean2.AutoSize = true;
            this.lblNormalMean2.Identifier = null;
            this.lblNormalMean2.Image = null;
            this.lblNormalMean2.Location = new System.Drawing.Point(909, 180);
            this.lblNormalMean2.Name = "lblNormalMean2";
            this.lblNormalMean2.PageRepeatPrint = false;
            this.lblNormalMean2.PrintId = null;
            this.lblNormalMean2.Size = new System.Drawing.Size(83, 12);
            this.lblNormalMean2.TabIndex = 5;
            this.lblNormalMean2.Text = "@X MEAN（2#）";
            this.lblNormalMean2.UseMnemonic = false;
            // 
            // lblNormalMean1
            // 
            this.lblNormalMean1.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.lblNormalMean1.AutoSize = true;
            this.lblNormalMean1.Identifier = null;
            this.lblNormalMean1.Image = null;
            this.lblNormalMean1.Location = new System.Drawing.Point(909, 141);
            this.lblNormalMean1.Name = "lblNormalMean1";
            this.lblNormalMean1.PageRepeatPrint = false;
            this.lblNormalMean1.PrintId = null;
            this.lblNormalMean1.Size = new System.Drawing.Size(83, 12);
            this.lblNormalMean1.TabIndex = 5;
            this.lblNormalMean1.Text = "@X MEAN（1#）";
            this.lblNormalMean1.UseMnemonic = false;
            // 
            // lblHighMean2
            // 
            this.lblHighMean2.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.lblHighMean2.AutoSize = true;
            this.lblHighMean2.Identifier = null;
            this.lblHighMean2.Image = null;
            this.lblHighMean2.Location = new System.Drawing.Point(909, 102);
            this.lblHighMean2.Name = "lblHighMean2";
            this.lblHighMean2.PageRepeatPrint = false;
            this.lblHighMean2.PrintId = null;
            this.lblHighMean2.Size = new System.Drawing.Size(83, 12);
            this.lblHighMean2.TabIndex = 5;
            this.lblHighMean2.Text = "@X MEAN（2#）";
            this.lblHighMean2.UseMnemonic = false;
            // 
            // lblHighMean1
            // 
            this.lblHighMean1.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.lblHighMean1.AutoSize = true;
            this.lblHighMean1.Identifier = null;
            this.lblHighMean1.Image = null;
            this.lblHighMean1.Location = new System.Drawing.Point(909, 63);
            this.lblHighMean1.Name = "lblHighMean1";
            this.lblHighMean1.PageRepeatPrint = false;
            this.lblHighMean1.PrintId = null;
            this.lblHighMean1.Size = new System.Drawing.Size(83, 12);
            this.lblHighMean1.TabIndex = 5;
            this.lblHighMean1.Text = "@X MEAN（1#）";
            this.lblHighMean1.UseMnemonic = false;
            // 
            // monthQCCtrl
            // 
            this.tblMain.SetColumnSpan(this.monthQCCtrl, 14);
            this.monthQCCtrl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.monthQCCtrl.HorizontalScrollingOffset = 0;
            this.monthQCCtrl.LevelHStr = "高";
            this.monthQCCtrl.LevelLStr = "低";
            this.monthQCCtrl.LevelMStr = "中";
            this.monthQCCtrl.Location = new System.Drawing.Point(8, 287);
            this.monthQCCtrl.Name = "monthQCCtrl";
            this.monthQCCtrl.OperatorStr = "操作者";
            this.monthQCCtrl.SDStr = "SD";
            this.monthQCCtrl.SeqStr = "日期：";
            this.monthQCCtrl.ShowOnOneGraph = true;
            this.monthQCCtrl.Size = new System.Drawing.Size(1417, 549);
            this.monthQCCtrl.Sqc2SDLineColor = System.Drawing.Color.Orange;
            this.monthQCCtrl.Sqc2SDLineStyle = System.Drawing.Drawing2D.DashStyle.DashDotDot;
            this.monthQCCtrl.Sqc3SDLineColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.monthQCCtrl.Sqc3SDLineStyle = System.Drawing.Drawing2D.DashStyle.DashDot;
            this.monthQCCtrl.SqcBackColor = System.Drawing.Color.White;
            this.monthQCCtrl.SqcDataRangeType = Quavito.Hematology.CustomControls.SingleQCDataType.SpanMonth;
            this.monthQCCtrl.SqcFont = new System.Drawing.Font("微软雅黑", 9.75F);
            this.monthQCCtrl.SqcHGridLineWidth = 1;
            this.monthQCCtrl.SqcHSpace = 44;
            this.monthQCCtrl.SqcInControlPointColor = System.Drawing.Color.FromArgb(((int)(((byte)(170)))), ((int)(((byte)(54)))), ((int)(((byte)(181)))));
            this.monthQCCtrl.SqcLBBorderLineColor = System.Drawing.Color.Black;
            this.monthQCCtrl.SqcLBBorderLineStyle = System.Drawing.Drawing2D.DashStyle.Solid;
            this.monthQCCtrl.SqcLBBorderLineWith = 2;
            this.monthQCCtrl.SqcLevel2InControlColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(148)))), ((int)(((byte)(0)))));
            this.monthQCCtrl.SqcLevel3InControlColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(39)))), ((int)(((byte)(94)))));
            this.monthQCCtrl.SqcLotSplitLineColor = System.Drawing.Color.Blue;
            this.monthQCCtrl.SqcLotSplitLineStyle = System.Drawing.Drawing2D.DashStyle.Dash;
            this.monthQCCtrl.SqcLotSplitLineWidth = 1;
            this.monthQCCtrl.SqcMeanLineColor = System.Drawing.Color.Black;
            this.monthQCCtrl.SqcMeanLineStyle = System.Drawing.Drawing2D.DashStyle.Solid;
            this.monthQCCtrl.SqcMeanLineWidth = 1;
            this.monthQCCtrl.SqcNotParticipatePointColor = System.Drawing.Color.FromArgb(((int)(((byte)(200)))), ((int)(((byte)(200)))), ((int)(((byte)(200)))));
            this.monthQCCtrl.SqcOutofControlPointColor = System.Drawing.Color.Red;
            this.monthQCCtrl.SqcPointSize = 10;
            this.monthQCCtrl.SqcSDLineColor = System.Drawing.Color.Green;
            this.monthQCCtrl.SqcSDLineStyle = System.Drawing.Drawing2D.DashStyle.Dot;
            this.monthQCCtrl.SqcSDSpace = 54;
            this.monthQCCtrl.SqcSeperatorSpaceH = 3;
            this.monthQCCtrl.SqcSeperatorSpaceV = 1;
            this.monthQCCtrl.SqcSeqBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(163)))), ((int)(((byte)(163)))), ((int)(((byte)(163)))));
            this.monthQCCtrl.SqcSeqZebraBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(196)))), ((int)(((byte)(196)))), ((int)(((byte)(196)))));
            this.monthQCCtrl.SqcShowType = Quavito.Hematology.CustomControls.MonthlyQCPoint.OnePointPerDay;
            this.monthQCCtrl.SqcTableLineColor = System.Drawing.Color.Black;
            this.monthQCCtrl.SqcTableLineStyle = System.Drawing.Drawing2D.DashStyle.Solid;
            this.monthQCCtrl.SqcTableLineWidth = 1;
            this.monthQCCtrl.SqcTopPadding = 1;
            this.monthQCCtrl.SqcTRBorderLineColor = System.Drawing.Color.FromArgb(((int)(((byte)(204)))), ((int)(((byte)(204)))), ((int)(((byte)(204)))));
            this.monthQCCtrl.SqcTRBorderLineStyle = System.Drawing.Drawing2D.DashStyle.Solid;
            this.monthQCCtrl.SqcTRBorderLineWidth = 1;
            this.monthQCCtrl.SqcTrendLineColor = System.Drawing.Color.Black;
            this.monthQCCtrl.SqcTrendLineOutofControlColor = System.Drawing.Color.Red;
            this.monthQCCtrl.SqcTrendLineStyle = System.Drawing.Drawing2D.DashStyle.Solid;
            this.monthQCCtrl.SqcTrendLineWidth = 2;
            this.monthQCCtrl.SqcTrendZebraColor = System.Drawing.Color.FromArgb(((int)(((byte)(246)))), ((int)(((byte)(246)))), ((int)(((byte)(246)))));
            this.monthQCCtrl.SqcVGridLineColor = System.Drawing.Color.LightGray;
            this.monthQCCtrl.SqcVGridLineStyle = System.Drawing.Drawing2D.DashStyle.Solid;
            this.monthQCCtrl.SqcVGridLineWidth = 1;
            this.monthQCCtrl.SqcWaringPointColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(154)))), ((int)(((byte)(0)))));
            this.monthQCCtrl.TabIndex = 11;
            this.monthQCCtrl.ValueStr = "测量值";
            this.monthQCCtrl.VerticalScrollingOffset = 0;
            // 
            // panelCondition
            // 
            this.tblMain.SetColumnSpan(this.panelCondition, 14);
            this.panelCondition.Controls.Add(this.lblChannel);
            this.panelCondition.Controls.Add(this.cmbBloodChannel);
            this.panelCondition.Controls.Add(this.cbxChannel);
            this.panelCondition.Controls.Add(this.lblQCYear);
            this.panelCondition.Controls.Add(this.dtpStart);
            this.panelCondition.Controls.Add(this.lblQCMonth);
            this.panelCondition.Controls.Add(this.dtpEnd);
            this.panelCondition.Controls.Add(this.lblParam);
            this.panelCondition.Controls.Add(this.cbxParam);
            this.panelCondition.Controls.Add(this.lblLevel);
            this.panelCondition.Controls.Add(this.cbxLevel);
            this.panelCondition.Controls.Add(this.lblQCPoint);
            this.panelCondition.Controls.Add(this.cbxQCPoint);
            this.panelCondition.Controls.Add(this.panelQcGraphDrawType);
            this.panelCondition.Controls.Add(this.panelQcDisplayType);
            this.panelCondition.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelCondition.Location = new System.Drawing.Point(8, 8);
            this.panelCondition.Name = "panelCondition";
            this.panelCondition.Size = new System.Drawing.Size(1417, 39);
            this.panelCondition.TabIndex = 0;
            // 
            // lblChannel
            // 
            this.lblChannel.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.lblChannel.AutoSize = true;
            this.lblChannel.Identifier = null;
            this.lblChannel.Image = null;
            this.lblChannel.Location = new System.Drawing.Point(3, 14);
            this.lblChannel.Name = "lblChannel";
            this.lblChannel.PageRepeatPrint = false;
            this.lblChannel.PrintId = null;
            this.lblChannel.Size = new System.Drawing.Size(35, 12);
            this.lblChannel.TabIndex = 1;
            this.lblChannel.Text = "#通道";
            this.lblChannel.UseMnemonic = false;
            // 
            // cmbBloodChannel
            // 
            this.cmbBloodChannel.AdvancedProperty.AutoSizeDropDownWith = true;
            this.cmbBloodChannel.AdvancedProperty.DeselectInUnfocusedState = true;
            this.cmbBloodChannel.AdvancedProperty.DeselectOnFontChanged = true;
            this.cmbBloodChannel.AdvancedProperty.ForbidKeyboardChgeSelect = false;
            this.cmbBloodChannel.AdvancedProperty.NormalBackColor = System.Drawing.SystemColors.Window;
            this.cmbBloodChannel.AdvancedProperty.ReadOnlyBackColor = System.Drawing.SystemColors.Control;
            this.cmbBloodChannel.AdvancedProperty.Trim = Quavito.Hematology.PublicControls.TrimMode.Both;
            this.cmbBloodChannel.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.cmbBloodChannel.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.cmbBloodChannel.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbBloodChannel.FormattingEnabled = true;
            this.cmbBloodChannel.ItemHeight = 24;
            this.cmbBloodChannel.Location = new System.Drawing.Point(44, 5);
            this.cmbBloodChannel.Name = "cmbBloodChannel";
            this.cmbBloodChannel.ReadOnly = false;
            this.cmbBloodChannel.Size = new System.Drawing.Size(99, 30);
            this.cmbBloodChannel.TabIndex = 14;
            // 
            // cbxChannel
            // 
            this.cbxChannel.AdvancedProperty.AutoSizeDropDownWith = true;
            this.cbxChannel.AdvancedProperty.DeselectInUnfocusedState = true;
            this.cbxChannel.AdvancedProperty.DeselectOnFontChanged = true;
            this.cbxChannel.AdvancedProperty.ForbidKeyboardChgeSelect = false;
            this.cbxChannel.AdvancedProperty.NormalBackColor = System.Drawing.SystemColors.Window;
            this.cbxChannel.AdvancedProperty.ReadOnlyBackColor = System.Drawing.SystemColors.Control;
            this.cbxChannel.AdvancedProperty.Trim = Quavito.Hematology.PublicControls.TrimMode.Both;
            this.cbxChannel.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.cbxChannel.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.cbxChannel.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxChannel.FormattingEnabled = true;
            this.cbxChannel.ItemHeight = 24;
            this.cbxChannel.Location = new System.Drawing.Point(149, 5);
            this.cbxChannel.Name = "cbxChannel";
            this.cbxChannel.ReadOnly = false;
            this.cbxChannel.Size = new System.Drawing.Size(99, 30);
            this.cbxChannel.TabIndex = 2;
            // 
            // lblQCYear
            // 
            this.lblQCYear.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.lblQCYear.AutoSize = true;
            this.lblQCYear.Identifier = null;
            this.lblQCYear.Image = null;
            this.lblQCYear.Location = new System.Drawing.Point(271, 14);
            this.lblQCYear.Margin = new System.Windows.Forms.Padding(20, 0, 3, 0);
            this.lblQCYear.Name = "lblQCYear";
            this.lblQCYear.PageRepeatPrint = false;
            this.lblQCYear.PrintId = null;
            this.lblQCYear.Size = new System.Drawing.Size(59, 12);
            this.lblQCYear.TabIndex = 12;
            this.lblQCYear.Text = "#质控年份";
            this.lblQCYear.UseMnemonic = false;
            // 
            // dtpStart
            // 
            this.dtpStart.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.dtpStart.Location = new System.Drawing.Point(336, 5);
            this.dtpStart.Name = "dtpStart";
            this.dtpStart.Padding = new System.Windows.Forms.Padding(3);
            this.dtpStart.Size = new System.Drawing.Size(120, 30);
            this.dtpStart.TabIndex = 13;
            this.dtpStart.Value = new System.DateTime(2016, 1, 13, 11, 38, 33, 293);
            // 
            // lblQCMonth
            // 
            this.lblQCMonth.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.lblQCMonth.AutoSize = true;
            this.lblQCMonth.Identifier = null;
            this.lblQCMonth.Image = null;
            this.lblQCMonth.Location = new System.Drawing.Point(462, 14);
            this.lblQCMonth.Name = "lblQCMonth";
            this.lblQCMonth.PageRepeatPrint = false;
            this.lblQCMonth.PrintId = null;
            this.lblQCMonth.Size = new System.Drawing.Size(59, 12);
            this.lblQCMonth.TabIndex = 3;
            this.lblQCMonth.Text = "#质控月份";
            this.lblQCMonth.UseMnemonic = false;
            // 
            // dtpEnd
            // 
            this.dtpEnd.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.dtpEnd.Location = new System.Drawing.Point(527, 5);
            this.dtpEnd.Name = "dtpEnd";
            this.dtpEnd.Padding = new System.Windows.Forms.Padding(3);
            this.dtpEnd.Size = new System.Drawing.Size(120, 30);
            this.dtpEnd.TabIndex = 2;
            this.dtpEnd.Value = new System.DateTime(2016, 1, 13, 11, 38, 33, 293);
            // 
            // lblParam
            // 
            this.lblParam.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.lblParam.AutoSize = true;
            this.lblParam.Identifier = null;
            this.lblParam.Image = null;
            this.lblParam.Location = new System.Drawing.Point(670, 14);
            this.lblParam.Margin = new System.Windows.Forms.Padding(20, 0, 3, 0);
            this.lblParam.Name = "lblParam";
            this.lblParam.PageRepeatPrint = false;
            this.lblParam.PrintId = null;
            this.lblParam.Size = new System.Drawing.Size(35, 12);
            this.lblParam.TabIndex = 4;
            this.lblParam.Text = "#参数";
            this.lblParam.UseMnemonic = false;
            // 
            // cbxParam
            // 
            this.cbxParam.AdvancedProperty.AutoSizeDropDownWith = true;
            this.cbxParam.AdvancedProperty.DeselectInUnfocusedState = true;
            this.cbxParam.AdvancedProperty.DeselectOnFontChanged = true;
            this.cbxParam.AdvancedProperty.ForbidKeyboardChgeSelect = false;
            this.cbxParam.AdvancedProperty.NormalBackColor = System.Drawing.SystemColors.Window;
            this.cbxParam.AdvancedProperty.ReadOnlyBackColor = System.Drawing.SystemColors.Control;
            this.cbxParam.AdvancedProperty.Trim = Quavito.Hematology.PublicControls.TrimMode.Both;
            this.cbxParam.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.cbxParam.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.cbxParam.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxParam.FormattingEnabled = true;
            this.cbxParam.ItemHeight = 24;
            this.cbxParam.Location = new System.Drawing.Point(711, 5);
            this.cbxParam.Margin = new System.Windows.Forms.Padding(3, 3, 20, 3);
            this.cbxParam.Name = "cbxParam";
            this.cbxParam.ReadOnly = false;
            this.cbxParam.Size = new System.Drawing.Size(110, 30);
            this.cbxParam.TabIndex = 2;
            // 
            // lblLevel
            // 
            this.lblLevel.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.lblLevel.AutoSize = true;
            this.lblLevel.Identifier = null;
            this.lblLevel.Image = null;
            this.lblLevel.Location = new System.Drawing.Point(844, 14);
            this.lblLevel.Name = "lblLevel";
            this.lblLevel.PageRepeatPrint = false;
            this.lblLevel.PrintId = null;
            this.lblLevel.Size = new System.Drawing.Size(35, 12);
            this.lblLevel.TabIndex = 5;
            this.lblLevel.Text = "#水平";
            this.lblLevel.UseMnemonic = false;
            // 
            // cbxLevel
            // 
            this.cbxLevel.AdvancedProperty.AutoSizeDropDownWith = true;
            this.cbxLevel.AdvancedProperty.DeselectInUnfocusedState = true;
            this.cbxLevel.AdvancedProperty.DeselectOnFontChanged = true;
            this.cbxLevel.AdvancedProperty.ForbidKeyboardChgeSelect = false;
            this.cbxLevel.AdvancedProperty.NormalBackColor = System.Drawing.SystemColors.Window;
            this.cbxLevel.AdvancedProperty.ReadOnlyBackColor = System.Drawing.SystemColors.Control;
            this.cbxLevel.AdvancedProperty.Trim = Quavito.Hematology.PublicControls.TrimMode.Both;
            this.cbxLevel.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.cbxLevel.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.cbxLevel.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxLevel.FormattingEnabled = true;
            this.cbxLevel.ItemHeight = 24;
            this.cbxLevel.Location = new System.Drawing.Point(885, 5);
            this.cbxLevel.Margin = new System.Windows.Forms.Padding(3, 3, 20, 3);
            this.cbxLevel.Name = "cbxLevel";
            this.cbxLevel.ReadOnly = false;
            this.cbxLevel.Size = new System.Drawing.Size(51, 30);
            this.cbxLevel.TabIndex = 2;
            this.cbxLevel.FontChanged += new System.EventHandler(this.OnCbxLevelFontChanged);
            // 
            // lblQCPoint
            // 
            this.lblQCPoint.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.lblQCPoint.AutoSize = true;
            this.lblQCPoint.Identifier = null;
            this.lblQCPoint.Image = null;
            this.lblQCPoint.Location = new System.Drawing.Point(959, 14);
            this.lblQCPoint.Name = "lblQCPoint";
            this.lblQCPoint.PageRepeatPrint = false;
            this.lblQCPoint.PrintId = null;
            this.lblQCPoint.Size = new System.Drawing.Size(47, 12);
            this.lblQCPoint.TabIndex = 6;
            this.lblQCPoint.Text = "#质控点";
            this.lblQCPoint.UseMnemonic = false;
            // 
            // cbxQCPoint
            // 
            this.cbxQCPoint.AdvancedProperty.AutoSizeDropDownWith = true;
            this.cbxQCPoint.AdvancedProperty.DeselectInUnfocusedState = true;
            this.cbxQCPoint.AdvancedProperty.DeselectOnFontChanged = true;
            this.cbxQCPoint.AdvancedProperty.ForbidKeyboardChgeSelect = false;
            this.cbxQCPoint.AdvancedProperty.NormalBackColor = System.Drawing.SystemColors.Window;
            this.cbxQCPoint.AdvancedProperty.ReadOnlyBackColor = System.Drawing.SystemColors.Control;
            this.cbxQCPoint.AdvancedProperty.Trim = Quavito.Hematology.PublicControls.TrimMode.Both;
            this.cbxQCPoint.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.cbxQCPoint.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.cbxQCPoint.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxQCPoint.FormattingEnabled = true;
            this.cbxQCPoint.ItemHeight = 24;
            this.cbxQCPoint.Location = new System.Drawing.Point(1012, 5);
            this.cbxQCPoint.Margin = new System.Windows.Forms.Padding(3, 3, 20, 3);
            this.cbxQCPoint.Name = "cbxQCPoint";
            this.cbxQCPoint.ReadOnly = false;
            this.cbxQCPoint.Size = new System.Drawing.Size(43, 30);
            this.cbxQCPoint.TabIndex = 2;
            this.cbxQCPoint.FontChanged += new System.EventHandler(this.OnCbxQCPointFontChanged);
            // 
            // panelQcGraphDrawType
            // 
            this.panelQcGraphDrawType.Controls.Add(this.lblQcGraphDrawType);
            this.panelQcGraphDrawType.Controls.Add(this.cbxQcGraphDrawType);
            this.panelQcGraphDrawType.Location = new System.Drawing.Point(1078, 3);
            this.panelQcGraphDrawType.Margin = new System.Windows.Forms.Padding(3, 3, 20, 3);
            this.panelQcGraphDrawType.Name = "panelQcGraphDrawType";
            this.panelQcGraphDrawType.Size = new System.Drawing.Size(122, 33);
            this.panelQcGraphDrawType.TabIndex = 12;
            // 
            // lblQcGraphDrawType
            // 
            this.lblQcGraphDrawType.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.lblQcGraphDrawType.AutoSize = true;
            this.lblQcGraphDrawType.Identifier = null;
            this.lblQcGraphDrawType.Image = null;
            this.lblQcGraphDrawType.Location = new System.Drawing.Point(3, 12);
            this.lblQcGraphDrawType.Name = "lblQcGraphDrawType";
            this.lblQcGraphDrawType.PageRepeatPrint = false;
            this.lblQcGraphDrawType.PrintId = null;
            this.lblQcGraphDrawType.Size = new System.Drawing.Size(59, 12);
            this.lblQcGraphDrawType.TabIndex = 6;
            this.lblQcGraphDrawType.Text = "#绘图方式";
            this.lblQcGraphDrawType.UseMnemonic = false;
            // 
            // cbxQcGraphDrawType
            // 
            this.cbxQcGraphDrawType.AdvancedProperty.AutoSizeDropDownWith = true;
            this.cbxQcGraphDrawType.AdvancedProperty.DeselectInUnfocusedState = true;
            this.cbxQcGraphDrawType.AdvancedProperty.DeselectOnFontChanged = true;
            this.cbxQcGraphDrawType.AdvancedProperty.ForbidKeyboardChgeSelect = false;
            this.cbxQcGraphDrawType.AdvancedProperty.NormalBackColor = System.Drawing.SystemColors.Window;
            this.cbxQcGraphDrawType.AdvancedProperty.ReadOnlyBackColor = System.Drawing.SystemColors.Control;
            this.cbxQcGraphDrawType.AdvancedProperty.Trim = Quavito.Hematology.PublicControls.TrimMode.Both;
            this.cbxQcGraphDrawType.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.cbxQcGraphDrawType.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.cbxQcGraphDrawType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxQcGraphDrawType.FormattingEnabled = true;
            this.cbxQcGraphDrawType.ItemHeight = 24;
            this.cbxQcGraphDrawType.Location = new System.Drawing.Point(68, 3);
            this.cbxQcGraphDrawType.Name = "cbxQcGraphDrawType";
            this.cbxQcGraphDrawType.ReadOnly = false;
            this.cbxQcGraphDrawType.Size = new System.Drawing.Size(52, 30);
            this.cbxQcGraphDrawType.TabIndex = 2;
            this.cbxQcGraphDrawType.FontChanged += new System.EventHandler(this.OnCbxQCGraphDrawTypesFontChanged);
            // 
            // panelQcDisplayType
            // 
            this.panelQcDisplayType.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.panelQcDisplayType.Controls.Add(this.lblQcDisplayType);
            this.panelQcDisplayType.Controls.Add(this.cbxQcDisplayType);
            this.panelQcDisplayType.Location = new System.Drawing.Point(1223, 3);
            this.panelQcDisplayType.MinimumSize = new System.Drawing.Size(100, 20);
            this.panelQcDisplayType.Name = "panelQcDisplayType";
            this.panelQcDisplayType.Size = new System.Drawing.Size(106, 35);
            this.panelQcDisplayType.TabIndex = 12;
            // 
            // lblQcDisplayType
            // 
            this.lblQcDisplayType.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.lblQcDisplayType.AutoSize = true;
            this.lblQcDisplayType.Identifier = null;
            this.lblQcDisplayType.Image = null;
            this.lblQcDisplayType.Location = new System.Drawing.Point(3, 12);
            this.lblQcDisplayType.Name = "lblQcDisplayType";
            this.lblQcDisplayType.PageRepeatPrint = false;
            this.lblQcDisplayType.PrintId = null;
            this.lblQcDisplayType.Size = new System.Drawing.Size(47, 12);
            this.lblQcDisplayType.TabIndex = 6;
            this.lblQcDisplayType.Text = "#质控点";
            this.lblQcDisplayType.UseMnemonic = false;
            // 
            // cbxQcDisplayType
            // 
            this.cbxQcDisplayType.AdvancedProperty.AutoSizeDropDownWith = true;
            this.cbxQcDisplayType.AdvancedProperty.DeselectInUnfocusedState = true;
            this.cbxQcDisplayType.AdvancedProperty.DeselectOnFontChanged = true;
            this.cbxQcDisplayType.AdvancedProperty.ForbidKeyboardChgeSelect = false;
            this.cbxQcDisplayType.AdvancedProperty.NormalBackColor = System.Drawing.SystemColors.Window;
            this.cbxQcDisplayType.AdvancedProperty.ReadOnlyBackColor = System.Drawing.SystemColors.Control;
            this.cbxQcDisplayType.AdvancedProperty.Trim = Quavito.Hematology.PublicControls.TrimMode.Both;
            this.cbxQcDisplayType.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.cbxQcDisplayType.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.cbxQcDisplayType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxQcDisplayType.FormattingEnabled = true;
            this.cbxQcDisplayType.ItemHeight = 24;
            this.cbxQcDisplayType.Location = new System.Drawing.Point(56, 3);
            this.cbxQcDisplayType.Name = "cbxQcDisplayType";
            this.cbxQcDisplayType.ReadOnly = false;
            this.cbxQcDisplayType.Size = new System.Drawing.Size(47, 30);
            this.cbxQcDisplayType.TabIndex = 2;
            this.cbxQcDisplayType.FontChanged += new System.EventHandler(this.OnCbxQCGraphDisplayTypesFontChanged);
            // 
            // QCMonthPanel
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.tblMain);
            this.Name = "QCMonthPanel";
            this.Size = new System.Drawing.Size(1440, 849);
            this.SizeChanged += new System.EventHandler(this.QCMonthPanel_SizeChanged);
            this.tblMain.ResumeLayout(false);
            this.tblMain.PerformLayout();
            this.panelCondition.ResumeLayout(false);
            this.panelCondition.PerformLayout();
            this.panelQcGraphDrawType.ResumeLayout(false);
            this.panelQcGraphDrawType.PerformLayout();
            this.panelQcDisplayType.ResumeLayout(false);
            this.panelQcDisplayType.PerformLayout();
            this.ResumeLayout(false);

        }
    }
}
