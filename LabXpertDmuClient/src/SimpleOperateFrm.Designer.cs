namespace LabXpertDmuClient
{
    partial class SimpleOperateFrm
    {
        private System.ComponentModel.IContainer components = null;

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SimpleOperateFrm));
            this.modulePanel = new Quavito.Hematology.PublicControls.MRPanel();
            this.lblToBeFoundByCMU = new System.Windows.Forms.Label();
            this.lxmMenuBar = new LabXpertDmuClient.OperatorMenuBar();
            this.lblShowAutiterView = new System.Windows.Forms.Label();
            this.pnlFlowLine = new Quavito.Hematology.PublicControls.MRPanel();
            this.cboxFlowLine = new Quavito.Hematology.PublicControls.MRComboBox();
            this.lblFlowLine = new Quavito.Hematology.PublicControls.MRLabel();
            this.btnShowAutiterView = new LabXpertDmuClient.MRPlainButton();
            this.lxmHelp = new LabXpertDmuClient.LabXpertMenuItem();
            this.lxmOrder = new LabXpertDmuClient.LabXpertMenuItem();
            this.btnClose = new LabXpertDmuClient.LabXpertMenuItem();
            this.lxmMenuBar.SuspendLayout();
            this.pnlFlowLine.SuspendLayout();
            this.SuspendLayout();
            // 
            // modulePanel
            // 
            this.modulePanel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.modulePanel.Font = new System.Drawing.Font("微软雅黑", 12F);
            this.modulePanel.Location = new System.Drawing.Point(21, 78);
            this.modulePanel.Name = "modulePanel";
            this.modulePanel.Size = new System.Drawing.Size(1638, 651);
            this.modulePanel.TabIndex = 7;
            // 
            // lblToBeFoundByCMU
            // 
            this.lblToBeFoundByCMU.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblToBeFoundByCMU.AutoSize = true;
            this.lblToBeFoundByCMU.Location = new System.Drawing.Point(1345, 14);
            this.lblToBeFoundByCMU.Name = "lblToBeFoundByCMU";
            this.lblToBeFoundByCMU.Size = new System.Drawing.Size(229, 21);
            this.lblToBeFoundByCMU.TabIndex = 10;
            this.lblToBeFoundByCMU.Tag = "用于CMU查找操作员客户端主界面句柄，控件不能被删掉，Text不允许被更改，且只能作为操作客户端主窗口的直接子控件";
            this.lblToBeFoundByCMU.Text = "ExpertOperatorChildWindow";
            // 
            // lxmMenuBar
            // 
            this.lxmMenuBar.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lxmMenuBar.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(23)))), ((int)(((byte)(31)))), ((int)(((byte)(37)))));
            this.lxmMenuBar.BorderLineStyle = LabXpertDmuClient.LabXpertMenuBarPainter.LineStyle.None;
            this.lxmMenuBar.Controls.Add(this.lblShowAutiterView);
            this.lxmMenuBar.Controls.Add(this.pnlFlowLine);
            this.lxmMenuBar.Controls.Add(this.btnShowAutiterView);
            this.lxmMenuBar.Controls.Add(this.lxmHelp);
            this.lxmMenuBar.Controls.Add(this.lxmOrder);
            this.lxmMenuBar.Controls.Add(this.btnClose);
            this.lxmMenuBar.Location = new System.Drawing.Point(0, 0);
            this.lxmMenuBar.Name = "lxmMenuBar";
            this.lxmMenuBar.Radius = 8;
            this.lxmMenuBar.RoundStyle = Quavito.Hematology.PublicControls.Corners.None;
            this.lxmMenuBar.Size = new System.Drawing.Size(1680, 60);
            this.lxmMenuBar.TabIndex = 6;
            this.lxmMenuBar.ViewType = Quavito.Hematology.ClientCommonTypes.ClientViewType.Auditer;
            // 
            // lblShowAutiterView
            // 
            this.lblShowAutiterView.AutoSize = true;
            this.lblShowAutiterView.BackColor = System.Drawing.Color.Transparent;
            this.lblShowAutiterView.ForeColor = System.Drawing.Color.White;
            this.lblShowAutiterView.Location = new System.Drawing.Point(982, 17);
            this.lblShowAutiterView.Name = "lblShowAutiterView";
            this.lblShowAutiterView.Size = new System.Drawing.Size(122, 21);
            this.lblShowAutiterView.TabIndex = 9;
            this.lblShowAutiterView.Text = "数据审核客户端";
            this.lblShowAutiterView.Visible = false;
            // 
            // pnlFlowLine
            // 
            this.pnlFlowLine.BackColor = System.Drawing.Color.Transparent;
            this.pnlFlowLine.Controls.Add(this.cboxFlowLine);
            this.pnlFlowLine.Controls.Add(this.lblFlowLine);
            this.pnlFlowLine.Location = new System.Drawing.Point(446, 3);
            this.pnlFlowLine.Name = "pnlFlowLine";
            this.pnlFlowLine.Size = new System.Drawing.Size(423, 58);
            this.pnlFlowLine.TabIndex = 8;
            // 
            // cboxFlowLine
            // 
            this.cboxFlowLine.AdvancedProperty.AutoSizeDropDownWith = true;
            this.cboxFlowLine.AdvancedProperty.DeselectInUnfocusedState = true;
            this.cboxFlowLine.AdvancedProperty.DeselectOnFontChanged = true;
            this.cboxFlowLine.AdvancedProperty.ForbidKeyboardChgeSelect = false;
            this.cboxFlowLine.AdvancedProperty.NormalBackColor = System.Drawing.SystemColors.Window;
            this.cboxFlowLine.AdvancedProperty.ReadOnlyBackColor = System.Drawing.SystemColors.Control;
            this.cboxFlowLine.AdvancedProperty.Trim = Quavito.Hematology.PublicControls.TrimMode.Both;
            this.cboxFlowLine.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboxFlowLine.FormattingEnabled = true;
            this.cboxFlowLine.Location = new System.Drawing.Point(90, 11);
            this.cboxFlowLine.Name = "cboxFlowLine";
            this.cboxFlowLine.ReadOnly = false;
            this.cboxFlowLine.Size = new System.Drawing.Size(165, 29);
            this.cboxFlowLine.TabIndex = 1;
            // 
            // lblFlowLine
            // 
            this.lblFlowLine.AutoSize = true;
            this.lblFlowLine.ForeColor = System.Drawing.Color.White;
            this.lblFlowLine.Identifier = null;
            this.lblFlowLine.Image = null;
            this.lblFlowLine.Location = new System.Drawing.Point(3, 15);
            this.lblFlowLine.Name = "lblFlowLine";
            this.lblFlowLine.PageRepeatPrint = false;
            this.lblFlowLine.PrintId = null;
            this.lblFlowLine.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.lblFlowLine.Size = new System.Drawing.Size(68, 21);
            this.lblFlowLine.TabIndex = 0;
            this.lblFlowLine.Text = "#流水线";
            this.lblFlowLine.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblFlowLine.UseMnemonic = false;
            // 
            // btnShowAutiterView
            // 
            this.btnShowAutiterView.BackColor = System.Drawing.Color.Transparent;
            this.btnShowAutiterView.BackgroundImage = global::LabXpertDmuClient.Properties.Resources.AuditerViewNormal;
            this.btnShowAutiterView.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnShowAutiterView.BorderColor = System.Drawing.Color.Transparent;
            this.btnShowAutiterView.ConstHeight = 100;
            this.btnShowAutiterView.CornerRadius = 5;
            this.btnShowAutiterView.FlatAppearance.BorderSize = 0;
            this.btnShowAutiterView.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.btnShowAutiterView.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnShowAutiterView.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnShowAutiterView.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnShowAutiterView.FloatImg = global::LabXpertDmuClient.Properties.Resources.AuditerViewNormal;
            this.btnShowAutiterView.FocusImg = global::LabXpertDmuClient.Properties.Resources.AuditerViewNormal;
            this.btnShowAutiterView.ForeColor = System.Drawing.Color.White;
            this.btnShowAutiterView.Image = null;
            this.btnShowAutiterView.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnShowAutiterView.InvalidImg = global::LabXpertDmuClient.Properties.Resources.AuditerViewInvalid;
            this.btnShowAutiterView.Location = new System.Drawing.Point(874, -19);
            this.btnShowAutiterView.Name = "btnShowAutiterView";
            this.btnShowAutiterView.NormalImg = global::LabXpertDmuClient.Properties.Resources.AuditerViewNormal;
            this.btnShowAutiterView.PressedImg = global::LabXpertDmuClient.Properties.Resources.AuditerViewPress;
            this.btnShowAutiterView.ShowBorder = true;
            this.btnShowAutiterView.Size = new System.Drawing.Size(102, 100);
            this.btnShowAutiterView.TabIndex = 3;
            this.btnShowAutiterView.UseVisualStyleBackColor = false;
            this.btnShowAutiterView.Visible = false;
            this.btnShowAutiterView.Click += new System.EventHandler(this.OnBtnShowAutiterView);
            // 
            // lxmHelp
            // 
            this.lxmHelp.AvaiableImg = global::LabXpertDmuClient.Properties.Resources.Operation_tips_focus;
            this.lxmHelp.BackColor = System.Drawing.Color.Transparent;
            this.lxmHelp.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.lxmHelp.CheckedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(118)))), ((int)(((byte)(118)))), ((int)(((byte)(118)))));
            this.lxmHelp.CheckedForeColor = System.Drawing.Color.White;
            this.lxmHelp.Corners = Quavito.Hematology.PublicControls.Corners.None;
            this.lxmHelp.FloatImg = global::LabXpertDmuClient.Properties.Resources.Operation_tips_focus;
            this.lxmHelp.FocusImg = global::LabXpertDmuClient.Properties.Resources.Operation_tips_focus;
            this.lxmHelp.ForeColor = System.Drawing.Color.White;
            this.lxmHelp.HasCount = false;
            this.lxmHelp.Identifier = null;
            this.lxmHelp.Image = global::LabXpertDmuClient.Properties.Resources.Operation_tips_normal;
            this.lxmHelp.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lxmHelp.InvalidImg = global::LabXpertDmuClient.Properties.Resources.Operation_tips_focus;
            this.lxmHelp.Location = new System.Drawing.Point(45, 16);
            this.lxmHelp.MinWith = 0;
            this.lxmHelp.Name = "lxmHelp";
            this.lxmHelp.Padding = new System.Windows.Forms.Padding(3, 0, 10, 0);
            this.lxmHelp.PageRepeatPrint = false;
            this.lxmHelp.PressImg = global::LabXpertDmuClient.Properties.Resources.Operation_tips_focus;
            this.lxmHelp.PrintId = null;
            this.lxmHelp.Radius = 6;
            this.lxmHelp.SepLineColor = System.Drawing.Color.FromArgb(((int)(((byte)(203)))), ((int)(((byte)(205)))), ((int)(((byte)(204)))));
            this.lxmHelp.SeprateLineStyle = LabXpertDmuClient.LabXpertMenuItem.SepLineStyle.None;
            this.lxmHelp.ShowRetestBD = false;
            this.lxmHelp.Size = new System.Drawing.Size(170, 45);
            this.lxmHelp.Style = LabXpertDmuClient.MenuItemStyle.Cap;
            this.lxmHelp.TabIndex = 1;
            this.lxmHelp.Text = "操作提示";
            this.lxmHelp.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.lxmHelp.TextCount = null;
            this.lxmHelp.UncheckedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(44)))), ((int)(((byte)(55)))), ((int)(((byte)(61)))));
            this.lxmHelp.UnCheckedForeColor = System.Drawing.Color.White;
            this.lxmHelp.UncheckedImg = global::LabXpertDmuClient.Properties.Resources.Operation_tips_normal;
            this.lxmHelp.UseMnemonic = false;
            this.lxmHelp.Click += new System.EventHandler(this.OnMenuClick);
            // 
            // lxmOrder
            // 
            this.lxmOrder.AvaiableImg = global::LabXpertDmuClient.Properties.Resources.Order_management_focus;
            this.lxmOrder.BackColor = System.Drawing.Color.Transparent;
            this.lxmOrder.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.lxmOrder.CheckedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(118)))), ((int)(((byte)(118)))), ((int)(((byte)(118)))));
            this.lxmOrder.CheckedForeColor = System.Drawing.Color.White;
            this.lxmOrder.Corners = Quavito.Hematology.PublicControls.Corners.None;
            this.lxmOrder.FloatImg = global::LabXpertDmuClient.Properties.Resources.Order_management_focus;
            this.lxmOrder.FocusImg = global::LabXpertDmuClient.Properties.Resources.Order_management_focus;
            this.lxmOrder.ForeColor = System.Drawing.Color.White;
            this.lxmOrder.HasCount = false;
            this.lxmOrder.Identifier = null;
            this.lxmOrder.Image = global::LabXpertDmuClient.Properties.Resources.Order_management_normal;
            this.lxmOrder.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lxmOrder.InvalidImg = global::LabXpertDmuClient.Properties.Resources.Order_management_focus;
            this.lxmOrder.Location = new System.Drawing.Point(231, 16);
            this.lxmOrder.MinWith = 0;
            this.lxmOrder.Name = "lxmOrder";
            this.lxmOrder.Padding = new System.Windows.Forms.Padding(3, 0, 10, 0);
            this.lxmOrder.PageRepeatPrint = false;
            this.lxmOrder.PressImg = global::LabXpertDmuClient.Properties.Resources.Order_management_focus;
            this.lxmOrder.PrintId = null;
            this.lxmOrder.Radius = 6;
            this.lxmOrder.SepLineColor = System.Drawing.Color.FromArgb(((int)(((byte)(203)))), ((int)(((byte)(205)))), ((int)(((byte)(204)))));
            this.lxmOrder.SeprateLineStyle = LabXpertDmuClient.LabXpertMenuItem.SepLineStyle.None;
            this.lxmOrder.ShowRetestBD = false;
            this.lxmOrder.Size = new System.Drawing.Size(170, 45);
            this.lxmOrder.Style = LabXpertDmuClient.MenuItemStyle.Cap;
            this.lxmOrder.TabIndex = 2;
            this.lxmOrder.Text = "订单设置";
            this.lxmOrder.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.lxmOrder.TextCount = null;
            this.lxmOrder.UncheckedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(44)))), ((int)(((byte)(55)))), ((int)(((byte)(61)))));
            this.lxmOrder.UnCheckedForeColor = System.Drawing.Color.White;
            this.lxmOrder.UncheckedImg = global::LabXpertDmuClient.Properties.Resources.Order_management_normal;
            this.lxmOrder.UseMnemonic = false;
            this.lxmOrder.Click += new System.EventHandler(this.OnMenuClick);
            // 
            // btnClose
            // 
            this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnClose.AvaiableImg = global::LabXpertDmuClient.Properties.Resources.OperatorCloseNormal;
            this.btnClose.BackColor = System.Drawing.Color.Transparent;
            this.btnClose.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnClose.CheckedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(118)))), ((int)(((byte)(118)))), ((int)(((byte)(118)))));
            this.btnClose.CheckedForeColor = System.Drawing.Color.White;
            this.btnClose.Corners = Quavito.Hematology.PublicControls.Corners.None;
            this.btnClose.FloatImg = global::LabXpertDmuClient.Properties.Resources.OperatorCloseFocus;
            this.btnClose.FocusImg = global::LabXpertDmuClient.Properties.Resources.OperatorCloseFocus;
            this.btnClose.ForeColor = System.Drawing.Color.Red;
            this.btnClose.HasCount = false;
            this.btnClose.Identifier = null;
            this.btnClose.Image = global::LabXpertDmuClient.Properties.Resources.OperatorCloseNormal;
            this.btnClose.InvalidImg = global::LabXpertDmuClient.Properties.Resources.OperatorCloseInvalid;
            this.btnClose.Location = new System.Drawing.Point(1625, 5);
            this.btnClose.MinWith = 0;
            this.btnClose.Name = "btnClose";
            this.btnClose.PageRepeatPrint = false;
            this.btnClose.PressImg = global::LabXpertDmuClient.Properties.Resources.OperatorClosePress;
            this.btnClose.PrintId = null;
            this.btnClose.Radius = 0;
            this.btnClose.SepLineColor = System.Drawing.Color.FromArgb(((int)(((byte)(203)))), ((int)(((byte)(205)))), ((int)(((byte)(204)))));
            this.btnClose.SeprateLineStyle = LabXpertDmuClient.LabXpertMenuItem.SepLineStyle.None;
            this.btnClose.ShowRetestBD = false;
            this.btnClose.Size = new System.Drawing.Size(50, 50);
            this.btnClose.Style = LabXpertDmuClient.MenuItemStyle.Regular;
            this.btnClose.TabIndex = 1;
            this.btnClose.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.btnClose.TextCount = null;
            this.btnClose.UncheckedBackColor = System.Drawing.Color.Transparent;
            this.btnClose.UnCheckedForeColor = System.Drawing.Color.White;
            this.btnClose.UncheckedImg = null;
            this.btnClose.UseMnemonic = false;
            this.btnClose.Click += new System.EventHandler(this.OnBtnCloseClick);
            // 
            // SimpleOperateFrm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(1680, 750);
            this.Controls.Add(this.lxmMenuBar);
            this.Controls.Add(this.modulePanel);
            this.Controls.Add(this.lblToBeFoundByCMU);
            this.Font = new System.Drawing.Font("微软雅黑", 12F);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "SimpleOperateFrm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "#仪器操作事件信息";
            this.Controls.SetChildIndex(this.lblToBeFoundByCMU, 0);
            this.Controls.SetChildIndex(this.modulePanel, 0);
            this.Controls.SetChildIndex(this.lxmMenuBar, 0);
            this.lxmMenuBar.ResumeLayout(false);
            this.lxmMenuBar.PerformLayout();
            this.pnlFlowLine.ResumeLayout(false);
            this.pnlFlowLine.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private Quavito.Hematology.PublicControls.MRPanel modulePanel;
        private LabXpertDmuClient.OperatorMenuBar lxmMenuBar;
        private LabXpertDmuClient.LabXpertMenuItem lxmHelp;
        private LabXpertDmuClient.LabXpertMenuItem lxmOrder;
        private Quavito.Hematology.PublicControls.MRPanel pnlFlowLine;
        private Quavito.Hematology.PublicControls.MRLabel lblFlowLine;
        private Quavito.Hematology.PublicControls.MRComboBox cboxFlowLine;
        private LabXpertDmuClient.MRPlainButton btnShowAutiterView;
        private LabXpertDmuClient.LabXpertMenuItem btnClose;
        private System.Windows.Forms.Label lblShowAutiterView;
        private System.Windows.Forms.Label lblToBeFoundByCMU;
    }
}
