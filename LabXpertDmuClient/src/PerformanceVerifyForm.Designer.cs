namespace LabXpertDmuClient
{
    using System.ComponentModel;
    using System.Windows.Forms;

    using Quavito.Hematology.PublicControls;

    using LabXpertDmuClient.Properties;
    partial class PerformanceVerifyForm
    {
        private System.ComponentModel.IContainer components = null;

        private Quavito.Hematology.PublicControls.MRDataGridView dgvTests;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        ///<param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PerformanceVerifyForm));
            this.colSampleId = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colAnaliysTime = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.btnSelectParam = new Quavito.Hematology.PublicControls.MRButton();
            this.dgvTests = new Quavito.Hematology.PublicControls.MRDataGridView();
            ((System.ComponentModel.ISupportInitialize)(this.dgvTests)).BeginInit();
            this.SuspendLayout();
            // 
            // btnSelectParam
            // 
            this.btnSelectParam.BackColor = System.Drawing.Color.Transparent;
            this.btnSelectParam.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnSelectParam.BackgroundImage")));
            this.btnSelectParam.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnSelectParam.ConstHeight = 34;
            this.btnSelectParam.FlatAppearance.BorderSize = 0;
            this.btnSelectParam.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.btnSelectParam.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnSelectParam.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnSelectParam.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnSelectParam.Image = null;
            this.btnSelectParam.Location = new System.Drawing.Point(12, 42);
            this.btnSelectParam.Name = "btnSelectParam";
            this.btnSelectParam.Size = new System.Drawing.Size(188, 34);
            this.btnSelectParam.TabIndex = 52;
            this.btnSelectParam.Text = "#选择参数";
            this.btnSelectParam.UseVisualStyleBackColor = false;
            this.btnSelectParam.Click += new System.EventHandler(this.OnBtnSelectParamClick);
            // 
            // dgvTests
            // 
            this.dgvTests.AllowUserToAddRows = false;
            this.dgvTests.AllowUserToDeleteRows = false;
            this.dgvTests.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.dgvTests.BackgroundColor = System.Drawing.SystemColors.Window;
            this.dgvTests.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.SingleVertical;
            this.dgvTests.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colSampleId,
            this.colAnaliysTime});
            this.dgvTests.CrossHeadText = null;
            this.dgvTests.GridColor = System.Drawing.Color.LightGray;
            this.dgvTests.Identifier = null;
            this.dgvTests.Location = new System.Drawing.Point(9, 88);
            this.dgvTests.Margin = new System.Windows.Forms.Padding(0);
            this.dgvTests.MultiSelect = false;
            this.dgvTests.Name = "dgvTests";
            this.dgvTests.PageRepeatPrint = false;
            this.dgvTests.PrintId = null;
            this.dgvTests.RowHeadersVisible = false;
            this.dgvTests.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
            this.dgvTests.ShowCellToolTips = false;
            this.dgvTests.Size = new System.Drawing.Size(1422, 693);
            this.dgvTests.TabIndex = 2;
            this.dgvTests.UnifyUI = false;
            this.dgvTests.VirtualModeSortedColumn = null;
            this.dgvTests.VirtualModeSortOrder = System.Windows.Forms.SortOrder.None;
            // 
            // colSampleId
            // 
            this.colSampleId.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.colSampleId.Frozen = true;
            this.colSampleId.HeaderText = "#样本编号";
            this.colSampleId.Name = "colSampleId";
            this.colSampleId.ReadOnly = true;
            this.colSampleId.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            // 
            // colAnaliysTime
            // 
            this.colAnaliysTime.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.colAnaliysTime.HeaderText = "#分析时间";
            this.colAnaliysTime.MinimumWidth = 2;
            this.colAnaliysTime.Name = "colAnaliysTime";
            this.colAnaliysTime.ReadOnly = true;
            this.colAnaliysTime.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            this.colAnaliysTime.Width = 160;
            // 
            // PerformanceVerifyForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(1440, 790);
            this.Controls.Add(this.btnSelectParam);
            this.Controls.Add(this.dgvTests);
            this.Font = new System.Drawing.Font("微软雅黑", 12F);
            this.Icon = Resources.LOGO1;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PerformanceVerifyForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "#数据截屏";
            this.Controls.SetChildIndex(this.dgvTests, 0);
            this.Controls.SetChildIndex(this.btnSelectParam, 0);
            ((System.ComponentModel.ISupportInitialize)(this.dgvTests)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private MRButton btnSelectParam;
        private DataGridViewTextBoxColumn colSampleId;
        private DataGridViewTextBoxColumn colAnaliysTime;
    }
}
