using System;

namespace LabXpertDmuClient
{
    using System;
    using System.Windows.Forms;

    using Quavito.Hematology.CustomControls;
    using Quavito.Hematology.PublicControls;
    using Quavito.Hematology.LabXpertServices;
    using Quavito.Hematology.Utility;

    partial class SdiChartPanel
    {
        /// <summary> 
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private Quavito.Hematology.PublicControls.MRTableLayoutPanel mainTableLayoutPanel;

        private Quavito.Hematology.PublicControls.MRLabel lblLotNo;
        private Quavito.Hematology.PublicControls.MRComboBox mcbLotNo;
        private Quavito.Hematology.PublicControls.MRLabel lblGroup;
        private Quavito.Hematology.PublicControls.MRComboBox mcbGroups;
        private Quavito.Hematology.PublicControls.MRFlowLayoutPanel chartContainer;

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
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.mainTableLayoutPanel = new Quavito.Hematology.PublicControls.MRTableLayoutPanel();
            this.lblGroup = new Quavito.Hematology.PublicControls.MRLabel();
            this.mcbGroups = new Quavito.Hematology.PublicControls.MRComboBox();
            this.mcbLotNo = new Quavito.Hematology.PublicControls.MRComboBox();
            this.lblLotNo = new Quavito.Hematology.PublicControls.MRLabel();
            this.chartContainer = new Quavito.Hematology.PublicControls.MRFlowLayoutPanel();
            this.mainTableLayoutPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // mainTableLayoutPanel
            // 
            this.mainTableLayoutPanel.ColumnCount = 7;
            this.mainTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 2F));
            this.mainTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 100F));
            this.mainTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 200F));
            this.mainTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 100F));
            this.mainTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 200F));
            this.mainTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.mainTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 4F));
            this.mainTableLayoutPanel.Controls.Add(this.lblGroup, 3, 1);
            this.mainTableLayoutPanel.Controls.Add(this.mcbGroups, 4, 1);
            this.mainTableLayoutPanel.Controls.Add(this.mcbLotNo, 2, 1);
            this.mainTableLayoutPanel.Controls.Add(this.lblLotNo, 1, 1);
            this.mainTableLayoutPanel.Controls.Add(this.chartContainer, 1, 2);
            this.mainTableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mainTableLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this.mainTableLayoutPanel.Name = "mainTableLayoutPanel";
            this.mainTableLayoutPanel.RowCount = 4;
            this.mainTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 2F));
            this.mainTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 35F));
            this.mainTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.mainTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 4F));
            this.mainTableLayoutPanel.Size = new System.Drawing.Size(1751, 879);
            this.mainTableLayoutPanel.TabIndex = 0;
            // 
            // lblGroup
            // 
            this.lblGroup.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.lblGroup.AutoSize = true;
            this.lblGroup.Identifier = null;
            this.lblGroup.Image = null;
            this.lblGroup.Location = new System.Drawing.Point(352, 13);
            this.lblGroup.Name = "lblGroup";
            this.lblGroup.PageRepeatPrint = false;
            this.lblGroup.PrintId = null;
            this.lblGroup.Size = new System.Drawing.Size(47, 12);
            this.lblGroup.TabIndex = 2;
            this.lblGroup.Text = "#分组：";
            this.lblGroup.UseMnemonic = false;
            // 
            // mcbGroups
            // 
            this.mcbGroups.AdvancedProperty.AutoSizeDropDownWith = true;
            this.mcbGroups.AdvancedProperty.DeselectInUnfocusedState = true;
            this.mcbGroups.AdvancedProperty.DeselectOnFontChanged = true;
            this.mcbGroups.AdvancedProperty.ForbidKeyboardChgeSelect = false;
            this.mcbGroups.AdvancedProperty.NormalBackColor = System.Drawing.SystemColors.Window;
            this.mcbGroups.AdvancedProperty.ReadOnlyBackColor = System.Drawing.SystemColors.Control;
            this.mcbGroups.AdvancedProperty.Trim = Quavito.Hematology.PublicControls.TrimMode.Both;
            this.mcbGroups.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.mcbGroups.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.mcbGroups.FormattingEnabled = true;
            this.mcbGroups.Location = new System.Drawing.Point(405, 5);
            this.mcbGroups.Name = "mcbGroups";
            this.mcbGroups.ReadOnly = false;
            this.mcbGroups.Size = new System.Drawing.Size(158, 22);
            this.mcbGroups.TabIndex = 3;
            this.mcbGroups.SelectedIndexChanged += new System.EventHandler(this.OnGroupsSelectedIndexChanged);
            // 
            // mcbLotNo
            // 
            this.mcbLotNo.AdvancedProperty.AutoSizeDropDownWith = true;
            this.mcbLotNo.AdvancedProperty.DeselectInUnfocusedState = true;
            this.mcbLotNo.AdvancedProperty.DeselectOnFontChanged = true;
            this.mcbLotNo.AdvancedProperty.ForbidKeyboardChgeSelect = false;
            this.mcbLotNo.AdvancedProperty.NormalBackColor = System.Drawing.SystemColors.Window;
            this.mcbLotNo.AdvancedProperty.ReadOnlyBackColor = System.Drawing.SystemColors.Control;
            this.mcbLotNo.AdvancedProperty.Trim = Quavito.Hematology.PublicControls.TrimMode.Both;
            this.mcbLotNo.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.mcbLotNo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.mcbLotNo.FormattingEnabled = true;
            this.mcbLotNo.Location = new System.Drawing.Point(105, 5);
            this.mcbLotNo.Name = "mcbLotNo";
            this.mcbLotNo.ReadOnly = false;
            this.mcbLotNo.Size = new System.Drawing.Size(162, 22);
            this.mcbLotNo.TabIndex = 1;
            this.mcbLotNo.SelectedIndexChanged += new System.EventHandler(this.OnLotNoSelectedIndexChanged);
            // 
            // lblLotNo
            // 
            this.lblLotNo.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.lblLotNo.AutoSize = true;
            this.lblLotNo.Identifier = null;
            this.lblLotNo.Image = null;
            this.lblLotNo.Location = new System.Drawing.Point(52, 13);
            this.lblLotNo.Name = "lblLotNo";
            this.lblLotNo.PageRepeatPrint = false;
            this.lblLotNo.PrintId = null;
            this.lblLotNo.Size = new System.Drawing.Size(47, 12);
            this.lblLotNo.TabIndex = 0;
            this.lblLotNo.Text = "#批号：";
            this.lblLotNo.UseMnemonic = false;
            // 
            // chartContainer
            // 
            this.chartContainer.AutoScroll = true;
            this.mainTableLayoutPanel.SetColumnSpan(this.chartContainer, 5);
            this.chartContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.chartContainer.Location = new System.Drawing.Point(5, 40);
            this.chartContainer.Name = "chartContainer";
            this.chartContainer.Size = new System.Drawing.Size(1739, 832);
            this.chartContainer.TabIndex = 4;
            // 
            // SdiChartPanel
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.mainTableLayoutPanel);
            this.Name = "SdiChartPanel";
            this.Size = new System.Drawing.Size(1751, 879);
            this.mainTableLayoutPanel.ResumeLayout(false);
            this.mainTableLayoutPanel.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
