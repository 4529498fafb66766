using System.ComponentModel;

namespace LabXpertDmuClient
{
    using Quavito.Hematology.PublicControls;
    using System.Windows.Forms;
    using System;
    using System.Drawing;

    public partial class SamplesSheetPlate
    {
        #region new component


        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            DisplayConfigHelper.Instance.DisplayColChanged -= this.OnDisplayColChanged;
            DisplayExtraHelper.Instance.WidthConfigChanged -= this.OnWidthConfigChanged;
            if (this.collectionModel != null)
            {
                this.collectionModel.SampleCollectionChanged -= this.OnSampleCollectionChanged;
                this.collectionModel.SampleStateChanged -= this.OnSampleCollectionModelSampleStateChanged;
                this.collectionModel.SampleCollectionDirty -= this.OnSampleCollectionDirty;
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Windows Form Designer generated code

        private IContainer components;

        private MRDataGridView dgvSheet;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn3;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn4;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn5;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn6;
        private DataGridViewImageColumn dataGridViewImageColumn1;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn7;
        // main layout
        private MRTableLayoutPanel mainTableLayout;
        // annotation
        private MRPanel annotationPanel;
        private MRLabel lblCommed;
        private MRLabel lblMicroCheckAudit;
        private MRLabel lblManualAudit;
        private MRLabel lblSummaryPrinted;
        private Panel panel;
        private MRLabel lblAlarmTip;
        private MRBackImgButton button_turnup;
        private AlertTipsControl tipsControl;
        private DataGridViewImageColumn colState;
        private DataGridViewTextBoxColumn colSampleId;
        private DataGridViewTextBoxColumn colSerialNo;
        private DataGridViewTextBoxColumn colPatientName;
        private DataGridViewTextBoxColumn colTubePos;
        private DataGridViewTextBoxColumn colTime;
        private DataGridViewTextBoxColumn colAnalyzer;
        private DataGridViewTextBoxColumn colAnimalType;
        private DataGridViewTextBoxColumn colOwnerName;
        private DataGridViewTextBoxColumn colPatientID;
        private DataGridViewTextBoxColumn colFlag;

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(SamplesSheetPlate));
            this.mainTableLayout = new Quavito.Hematology.PublicControls.MRTableLayoutPanel();
            this.annotationPanel = new Quavito.Hematology.PublicControls.MRPanel();
            this.lblMicroCheckAudit = new Quavito.Hematology.PublicControls.MRLabel();
            this.lblCommed = new Quavito.Hematology.PublicControls.MRLabel();
            this.lblManualAudit = new Quavito.Hematology.PublicControls.MRLabel();
            this.lblSummaryPrinted = new Quavito.Hematology.PublicControls.MRLabel();
            this.button_turnup = new Quavito.Hematology.PublicControls.MRBackImgButton();
            this.panel = new System.Windows.Forms.Panel();
            this.dgvSheet = new Quavito.Hematology.PublicControls.MRDataGridView();
            this.colState = new System.Windows.Forms.DataGridViewImageColumn();
            this.colSampleId = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colSerialNo = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colPatientName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colTubePos = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colTime = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colAnalyzer = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colAnimalType = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colOwnerName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colPatientID = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colFlag = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.lblAlarmTip = new Quavito.Hematology.PublicControls.MRLabel();
            this.tipsControl = new LabXpertDmuClient.AlertTipsControl();
            this.dataGridViewImageColumn1 = new System.Windows.Forms.DataGridViewImageColumn();
            this.dataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn4 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn5 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn6 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn7 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.mainTableLayout.SuspendLayout();
            this.annotationPanel.SuspendLayout();
            this.panel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvSheet)).BeginInit();
            this.SuspendLayout();
            // 
            // mainTableLayout
            // 
            this.mainTableLayout.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(57)))), ((int)(((byte)(94)))), ((int)(((byte)(133)))));
            this.mainTableLayout.ColumnCount = 3;
            this.mainTableLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 4F));
            this.mainTableLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.mainTableLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 2F));
            this.mainTableLayout.Controls.Add(this.annotationPanel, 1, 2);
            this.mainTableLayout.Controls.Add(this.panel, 1, 0);
            this.mainTableLayout.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mainTableLayout.Location = new System.Drawing.Point(0, 0);
            this.mainTableLayout.Name = "mainTableLayout";
            this.mainTableLayout.RowCount = 4;
            this.mainTableLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.mainTableLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 4F));
            this.mainTableLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 32F));
            this.mainTableLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 4F));
            this.mainTableLayout.Size = new System.Drawing.Size(535, 821);
            this.mainTableLayout.TabIndex = 2;
            // 
            // annotationPanel
            // 
            this.annotationPanel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(241)))), ((int)(((byte)(245)))), ((int)(((byte)(246)))));
            this.annotationPanel.Controls.Add(this.lblMicroCheckAudit);
            this.annotationPanel.Controls.Add(this.lblCommed);
            this.annotationPanel.Controls.Add(this.lblManualAudit);
            this.annotationPanel.Controls.Add(this.lblSummaryPrinted);
            this.annotationPanel.Controls.Add(this.button_turnup);
            this.annotationPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.annotationPanel.Location = new System.Drawing.Point(4, 785);
            this.annotationPanel.Margin = new System.Windows.Forms.Padding(0);
            this.annotationPanel.Name = "annotationPanel";
            this.annotationPanel.Size = new System.Drawing.Size(529, 32);
            this.annotationPanel.TabIndex = 2;
            // 
            // lblMicroCheckAudit
            // 
            this.lblMicroCheckAudit.Identifier = null;
            this.lblMicroCheckAudit.Image = ((System.Drawing.Image)(resources.GetObject("lblMicroCheckAudit.Image")));
            this.lblMicroCheckAudit.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblMicroCheckAudit.Location = new System.Drawing.Point(307, 6);
            this.lblMicroCheckAudit.Name = "lblMicroCheckAudit";
            this.lblMicroCheckAudit.PageRepeatPrint = false;
            this.lblMicroCheckAudit.PrintId = null;
            this.lblMicroCheckAudit.Size = new System.Drawing.Size(26, 23);
            this.lblMicroCheckAudit.TabIndex = 0;
            this.lblMicroCheckAudit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblMicroCheckAudit.UseMnemonic = false;
            // 
            // lblCommed
            // 
            this.lblCommed.Identifier = null;
            this.lblCommed.Image = ((System.Drawing.Image)(resources.GetObject("lblCommed.Image")));
            this.lblCommed.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblCommed.Location = new System.Drawing.Point(162, 6);
            this.lblCommed.Name = "lblCommed";
            this.lblCommed.PageRepeatPrint = false;
            this.lblCommed.PrintId = null;
            this.lblCommed.Size = new System.Drawing.Size(26, 23);
            this.lblCommed.TabIndex = 0;
            this.lblCommed.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblCommed.UseMnemonic = false;
            // 
            // lblManualAudit
            // 
            this.lblManualAudit.Identifier = null;
            this.lblManualAudit.Image = ((System.Drawing.Image)(resources.GetObject("lblManualAudit.Image")));
            this.lblManualAudit.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblManualAudit.Location = new System.Drawing.Point(236, 6);
            this.lblManualAudit.Name = "lblManualAudit";
            this.lblManualAudit.PageRepeatPrint = false;
            this.lblManualAudit.PrintId = null;
            this.lblManualAudit.Size = new System.Drawing.Size(26, 23);
            this.lblManualAudit.TabIndex = 0;
            this.lblManualAudit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblManualAudit.UseMnemonic = false;
            // 
            // lblSummaryPrinted
            // 
            this.lblSummaryPrinted.Identifier = null;
            this.lblSummaryPrinted.Image = ((System.Drawing.Image)(resources.GetObject("lblSummaryPrinted.Image")));
            this.lblSummaryPrinted.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblSummaryPrinted.Location = new System.Drawing.Point(89, 6);
            this.lblSummaryPrinted.Name = "lblSummaryPrinted";
            this.lblSummaryPrinted.PageRepeatPrint = false;
            this.lblSummaryPrinted.PrintId = null;
            this.lblSummaryPrinted.Size = new System.Drawing.Size(26, 23);
            this.lblSummaryPrinted.TabIndex = 0;
            this.lblSummaryPrinted.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblSummaryPrinted.UseMnemonic = false;
            // 
            // button_turnup
            // 
            this.button_turnup.ButtonText = "";
            this.button_turnup.Image = ((System.Drawing.Image)(resources.GetObject("button_turnup.Image")));
            this.button_turnup.Location = new System.Drawing.Point(0, 1);
            this.button_turnup.Name = "button_turnup";
            this.button_turnup.Size = new System.Drawing.Size(62, 28);
            this.button_turnup.TabIndex = 1;
            this.button_turnup.TipText = "";
            this.button_turnup.UseVisualStyleBackColor = false;
            this.button_turnup.Click += new System.EventHandler(this.button_turnup_Click);
            // 
            // panel
            // 
            this.panel.Controls.Add(this.dgvSheet);
            this.panel.Controls.Add(this.lblAlarmTip);
            this.panel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel.Location = new System.Drawing.Point(4, 0);
            this.panel.Margin = new System.Windows.Forms.Padding(0);
            this.panel.Name = "panel";
            this.panel.Size = new System.Drawing.Size(529, 781);
            this.panel.TabIndex = 3;
            // 
            // dgvSheet
            // 
            this.dgvSheet.AllowUserToAddRows = false;
            this.dgvSheet.AllowUserToDeleteRows = false;
            this.dgvSheet.BackgroundColor = System.Drawing.Color.White;
            this.dgvSheet.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.dgvSheet.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.SingleVertical;
            this.dgvSheet.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colState,
            this.colSampleId,
            this.colSerialNo,
            this.colPatientName,
            this.colTubePos,
            this.colTime,
            this.colAnalyzer,
            this.colAnimalType,
            this.colOwnerName,
            this.colPatientID,
            this.colFlag});
            this.dgvSheet.CrossHeadText = null;
            this.dgvSheet.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvSheet.GridColor = System.Drawing.Color.FromArgb(((int)(((byte)(211)))), ((int)(((byte)(216)))), ((int)(((byte)(222)))));
            this.dgvSheet.Identifier = null;
            this.dgvSheet.Location = new System.Drawing.Point(0, 0);
            this.dgvSheet.Margin = new System.Windows.Forms.Padding(0);
            this.dgvSheet.Name = "dgvSheet";
            this.dgvSheet.PageRepeatPrint = false;
            this.dgvSheet.PrintId = null;
            this.dgvSheet.ReadOnly = true;
            this.dgvSheet.RowHeadersVisible = false;
            this.dgvSheet.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvSheet.Size = new System.Drawing.Size(529, 758);
            this.dgvSheet.TabIndex = 1;
            this.dgvSheet.VirtualMode = true;
            this.dgvSheet.VirtualModeSortedColumn = null;
            this.dgvSheet.VirtualModeSortOrder = System.Windows.Forms.SortOrder.None;
            // 
            // colState
            // 
            this.colState.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.colState.FillWeight = 90F;
            this.colState.HeaderText = "状态";
            this.colState.MinimumWidth = 90;
            this.colState.Name = "colState";
            this.colState.ReadOnly = true;
            this.colState.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.colState.Width = 90;
            // 
            // colSampleId
            // 
            this.colSampleId.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.colSampleId.FillWeight = 90F;
            this.colSampleId.HeaderText = "样本编号";
            this.colSampleId.MinimumWidth = 95;
            this.colSampleId.Name = "colSampleId";
            this.colSampleId.ReadOnly = true;
            this.colSampleId.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // colSerialNo
            // 
            this.colSerialNo.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.colSerialNo.FillWeight = 50F;
            this.colSerialNo.HeaderText = "流水号";
            this.colSerialNo.Name = "colSerialNo";
            this.colSerialNo.ReadOnly = true;
            this.colSerialNo.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.colSerialNo.Width = 60;
            // 
            // colPatientName
            // 
            this.colPatientName.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.colPatientName.FillWeight = 60F;
            this.colPatientName.HeaderText = "病人姓名";
            this.colPatientName.Name = "colPatientName";
            this.colPatientName.ReadOnly = true;
            this.colPatientName.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.colPatientName.Width = 60;
            // 
            // colTubePos
            // 
            this.colTubePos.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.colTubePos.FillWeight = 80F;
            this.colTubePos.HeaderText = "试管位置";
            this.colTubePos.Name = "colTubePos";
            this.colTubePos.ReadOnly = true;
            this.colTubePos.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.colTubePos.Width = 80;
            // 
            // colTime
            // 
            this.colTime.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.colTime.FillWeight = 73F;
            this.colTime.HeaderText = "时间";
            this.colTime.Name = "colTime";
            this.colTime.ReadOnly = true;
            this.colTime.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.colTime.Width = 73;
            // 
            // colAnalyzer
            // 
            this.colAnalyzer.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.colAnalyzer.FillWeight = 90F;
            this.colAnalyzer.HeaderText = "分析站";
            this.colAnalyzer.MinimumWidth = 90;
            this.colAnalyzer.Name = "colAnalyzer";
            this.colAnalyzer.ReadOnly = true;
            this.colAnalyzer.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // colAnimalType
            // 
            this.colAnimalType.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.colAnimalType.HeaderText = "动物类型";
            this.colAnimalType.Name = "colAnimalType";
            this.colAnimalType.ReadOnly = true;
            this.colAnimalType.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // colOwnerName
            // 
            this.colOwnerName.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.colOwnerName.HeaderText = "主人姓名";
            this.colOwnerName.Name = "colOwnerName";
            this.colOwnerName.ReadOnly = true;
            this.colOwnerName.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // colPatientID
            // 
            this.colPatientID.HeaderText = "病历号";
            this.colPatientID.Name = "colPatientID";
            this.colPatientID.ReadOnly = true;
            // 
            // colFlag
            // 
            this.colFlag.HeaderText = "Flag";
            this.colFlag.Name = "colFlag";
            this.colFlag.ReadOnly = true;
            // 
            // lblAlarmTip
            // 
            this.lblAlarmTip.BackColor = System.Drawing.Color.Red;
            this.lblAlarmTip.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.lblAlarmTip.Identifier = null;
            this.lblAlarmTip.Image = null;
            this.lblAlarmTip.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.lblAlarmTip.Location = new System.Drawing.Point(0, 758);
            this.lblAlarmTip.Name = "lblAlarmTip";
            this.lblAlarmTip.PageRepeatPrint = false;
            this.lblAlarmTip.PrintId = null;
            this.lblAlarmTip.Size = new System.Drawing.Size(529, 23);
            this.lblAlarmTip.TabIndex = 2;
            this.lblAlarmTip.Text = "报警提示";
            this.lblAlarmTip.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblAlarmTip.UseMnemonic = false;
            this.lblAlarmTip.Visible = false;
            this.lblAlarmTip.MouseClick += new System.Windows.Forms.MouseEventHandler(this.OnlblAlarmTip_MouseClick);
            // 
            // tipsControl
            // 
            this.tipsControl.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(241)))), ((int)(((byte)(245)))), ((int)(((byte)(246)))));
            this.tipsControl.SuspendLayout();
            this.tipsControl.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.tipsControl.DropShadowEnabled = false;
            this.tipsControl.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.Flow;
            this.tipsControl.ResumeLayout(false);
            this.tipsControl.Name = "AlertTips";
            this.tipsControl.ReportTarget = null;
            this.tipsControl.Size = new System.Drawing.Size(275, 162);
            // 
            // dataGridViewImageColumn1
            // 
            this.dataGridViewImageColumn1.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.dataGridViewImageColumn1.FillWeight = 60F;
            this.dataGridViewImageColumn1.HeaderText = "状态";
            this.dataGridViewImageColumn1.MinimumWidth = 60;
            this.dataGridViewImageColumn1.Name = "dataGridViewImageColumn1";
            this.dataGridViewImageColumn1.ReadOnly = true;
            this.dataGridViewImageColumn1.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewImageColumn1.Width = 60;
            // 
            // dataGridViewTextBoxColumn1
            // 
            this.dataGridViewTextBoxColumn1.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.dataGridViewTextBoxColumn1.FillWeight = 60F;
            this.dataGridViewTextBoxColumn1.HeaderText = "样本编号";
            this.dataGridViewTextBoxColumn1.MinimumWidth = 95;
            this.dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
            this.dataGridViewTextBoxColumn1.ReadOnly = true;
            this.dataGridViewTextBoxColumn1.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.dataGridViewTextBoxColumn1.Width = 120;
            // 
            // dataGridViewTextBoxColumn2
            // 
            this.dataGridViewTextBoxColumn2.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.dataGridViewTextBoxColumn2.FillWeight = 60F;
            this.dataGridViewTextBoxColumn2.HeaderText = "病人姓名";
            this.dataGridViewTextBoxColumn2.MinimumWidth = 60;
            this.dataGridViewTextBoxColumn2.Name = "dataGridViewTextBoxColumn2";
            this.dataGridViewTextBoxColumn2.ReadOnly = true;
            this.dataGridViewTextBoxColumn2.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // dataGridViewTextBoxColumn3
            // 
            this.dataGridViewTextBoxColumn3.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.dataGridViewTextBoxColumn3.FillWeight = 60F;
            this.dataGridViewTextBoxColumn3.HeaderText = "项目类型";
            this.dataGridViewTextBoxColumn3.Name = "dataGridViewTextBoxColumn3";
            this.dataGridViewTextBoxColumn3.ReadOnly = true;
            this.dataGridViewTextBoxColumn3.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.dataGridViewTextBoxColumn3.Width = 50;
            // 
            // dataGridViewTextBoxColumn4
            // 
            this.dataGridViewTextBoxColumn4.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.dataGridViewTextBoxColumn4.FillWeight = 60F;
            this.dataGridViewTextBoxColumn4.HeaderText = "模式";
            this.dataGridViewTextBoxColumn4.Name = "dataGridViewTextBoxColumn4";
            this.dataGridViewTextBoxColumn4.ReadOnly = true;
            this.dataGridViewTextBoxColumn4.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.dataGridViewTextBoxColumn4.Width = 90;
            // 
            // dataGridViewTextBoxColumn5
            // 
            this.dataGridViewTextBoxColumn5.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.dataGridViewTextBoxColumn5.FillWeight = 60F;
            this.dataGridViewTextBoxColumn5.HeaderText = "参考组";
            this.dataGridViewTextBoxColumn5.Name = "dataGridViewTextBoxColumn5";
            this.dataGridViewTextBoxColumn5.ReadOnly = true;
            this.dataGridViewTextBoxColumn5.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.dataGridViewTextBoxColumn5.Width = 65;
            // 
            // dataGridViewTextBoxColumn6
            // 
            this.dataGridViewTextBoxColumn6.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.dataGridViewTextBoxColumn6.FillWeight = 60F;
            this.dataGridViewTextBoxColumn6.HeaderText = "时间";
            this.dataGridViewTextBoxColumn6.Name = "dataGridViewTextBoxColumn6";
            this.dataGridViewTextBoxColumn6.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.dataGridViewTextBoxColumn6.Width = 60;
            // 
            // dataGridViewTextBoxColumn7
            // 
            this.dataGridViewTextBoxColumn7.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.dataGridViewTextBoxColumn7.FillWeight = 60F;
            this.dataGridViewTextBoxColumn7.HeaderText = "分析站";
            this.dataGridViewTextBoxColumn7.MinimumWidth = 90;
            this.dataGridViewTextBoxColumn7.Name = "dataGridViewTextBoxColumn7";
            this.dataGridViewTextBoxColumn7.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // SamplesSheetPlate
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.mainTableLayout);
            this.Name = "SamplesSheetPlate";
            this.Size = new System.Drawing.Size(535, 821);
            this.mainTableLayout.ResumeLayout(false);
            this.annotationPanel.ResumeLayout(false);
            this.panel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvSheet)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion
    }
}
