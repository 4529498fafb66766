using Quavito.Hematology.PublicControls;
namespace LabXpertDmuClient
{
    partial class PiChartPanel
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要修改
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            mainTableLayoutPanel = new MRTableLayoutPanel();
            lblLevel = new MRLabel();
            mcbLevel = new MRComboBox();
            lblGroup = new MRLabel();
            mcbGroups = new MRComboBox();
            chartContainer = new MRFlowLayoutPanel();
            mainTableLayoutPanel.SuspendLayout();
            SuspendLayout();
            // 
            // mainTableLayoutPanel
            // 
            mainTableLayoutPanel.ColumnCount = 7;
            mainTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 4F));
            mainTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 100F));
            mainTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 200F));
            mainTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 100F));
            mainTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 200F));
            mainTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            mainTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 4F));
            mainTableLayoutPanel.Controls.Add(lblLevel, 1, 0);
            mainTableLayoutPanel.Controls.Add(mcbLevel, 2, 0);
            mainTableLayoutPanel.Controls.Add(lblGroup, 3, 0);
            mainTableLayoutPanel.Controls.Add(mcbGroups, 4, 0);
            mainTableLayoutPanel.Controls.Add(chartContainer, 1, 1);
            mainTableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            mainTableLayoutPanel.Location = new System.Drawing.Point(0, 0);
            mainTableLayoutPanel.Name = "mainTableLayoutPanel";
            mainTableLayoutPanel.RowCount = 3;
            mainTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 35F));
            mainTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            mainTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 4F));
            mainTableLayoutPanel.Size = new System.Drawing.Size(1249, 833);
            mainTableLayoutPanel.TabIndex = 0;
            // 
            // lblLevel
            // 
            lblLevel.Anchor = System.Windows.Forms.AnchorStyles.Right;
            lblLevel.AutoSize = true;
            lblLevel.Identifier = null;
            lblLevel.Image = null;
            lblLevel.Location = new System.Drawing.Point(66, 11);
            lblLevel.Name = "lblLevel";
            lblLevel.PageRepeatPrint = false;
            lblLevel.PrintId = null;
            lblLevel.Size = new System.Drawing.Size(35, 12);
            lblLevel.TabIndex = 0;
            lblLevel.Text = "#水平";
            lblLevel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            lblLevel.UseMnemonic = false;
            // 
            // mcbLevel
            // 
            mcbLevel.AdvancedProperty.AutoSizeDropDownWith = true;
            mcbLevel.AdvancedProperty.DeselectInUnfocusedState = true;
            mcbLevel.AdvancedProperty.DeselectOnFontChanged = true;
            mcbLevel.AdvancedProperty.ForbidKeyboardChgeSelect = false;
            mcbLevel.AdvancedProperty.NormalBackColor = System.Drawing.SystemColors.Window;
            mcbLevel.AdvancedProperty.ReadOnlyBackColor = System.Drawing.SystemColors.Control;
            mcbLevel.AdvancedProperty.Trim = TrimMode.None;
            mcbLevel.Anchor = System.Windows.Forms.AnchorStyles.Left;
            mcbLevel.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            mcbLevel.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            mcbLevel.FormattingEnabled = true;
            mcbLevel.Location = new System.Drawing.Point(107, 6);
            mcbLevel.Name = "mcbLevel";
            mcbLevel.ReadOnly = false;
            mcbLevel.Size = new System.Drawing.Size(175, 22);
            mcbLevel.TabIndex = 1;
            mcbLevel.SelectedIndexChanged += new System.EventHandler(OnSelectedIndexChanged);
            // 
            // lblGroup
            // 
            lblGroup.Anchor = System.Windows.Forms.AnchorStyles.Right;
            lblGroup.AutoSize = true;
            lblGroup.Identifier = null;
            lblGroup.Image = null;
            lblGroup.Location = new System.Drawing.Point(366, 11);
            lblGroup.Name = "lblGroup";
            lblGroup.PageRepeatPrint = false;
            lblGroup.PrintId = null;
            lblGroup.Size = new System.Drawing.Size(35, 12);
            lblGroup.TabIndex = 2;
            lblGroup.Text = "#分组";
            lblGroup.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            lblGroup.UseMnemonic = false;
            // 
            // mcbGroups
            // 
            mcbGroups.AdvancedProperty.AutoSizeDropDownWith = true;
            mcbGroups.AdvancedProperty.DeselectInUnfocusedState = true;
            mcbGroups.AdvancedProperty.DeselectOnFontChanged = true;
            mcbGroups.AdvancedProperty.ForbidKeyboardChgeSelect = false;
            mcbGroups.AdvancedProperty.NormalBackColor = System.Drawing.SystemColors.Window;
            mcbGroups.AdvancedProperty.ReadOnlyBackColor = System.Drawing.SystemColors.Control;
            mcbGroups.AdvancedProperty.Trim = TrimMode.None;
            mcbGroups.Anchor = System.Windows.Forms.AnchorStyles.Left;
            mcbGroups.BackColor = System.Drawing.SystemColors.Window;
            mcbGroups.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            mcbGroups.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            mcbGroups.FormattingEnabled = true;
            mcbGroups.Location = new System.Drawing.Point(407, 6);
            mcbGroups.Name = "mcbGroups";
            mcbGroups.ReadOnly = false;
            mcbGroups.Size = new System.Drawing.Size(181, 22);
            mcbGroups.TabIndex = 3;
            mcbGroups.SelectedIndexChanged += new System.EventHandler(OnSelectedIndexChanged);
            // 
            // chartContainer
            // 
            chartContainer.AutoScroll = true;
            mainTableLayoutPanel.SetColumnSpan(chartContainer, 5);
            chartContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            chartContainer.Location = new System.Drawing.Point(7, 38);
            chartContainer.Name = "chartContainer";
            chartContainer.Size = new System.Drawing.Size(1235, 788);
            chartContainer.TabIndex = 4;
            // 
            // PiChartPanel
            // 
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            Controls.Add(mainTableLayoutPanel);
            Name = "PiChartPanel";
            Size = new System.Drawing.Size(1249, 833);
            mainTableLayoutPanel.ResumeLayout(false);
            mainTableLayoutPanel.PerformLayout();
            ResumeLayout(false);
        }

        #endregion

        private MRTableLayoutPanel mainTableLayoutPanel;
        private MRLabel lblLevel;
        private MRComboBox mcbLevel;
        private MRLabel lblGroup;
        private MRComboBox mcbGroups;
        private MRFlowLayoutPanel chartContainer;
    }
}
