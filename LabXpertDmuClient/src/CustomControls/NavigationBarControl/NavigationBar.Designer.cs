namespace LabXpertDmuClient.CustomControls.NavigationBarControl
{
    partial class NavigationBar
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

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NavigationBar));
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.menuItemsPanel = new System.Windows.Forms.FlowLayoutPanel();
            this.scrollUpButton = new LabXpertDmuClient.CustomControls.NavigationBarControl.NavigationScrollButton();
            this.navigationBarTitle = new LabXpertDmuClient.CommandMenuItem();
            this.scrollDownButton = new LabXpertDmuClient.CustomControls.NavigationBarControl.NavigationScrollButton();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.BackColor = System.Drawing.Color.Transparent;
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.scrollUpButton, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.navigationBarTitle, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.scrollDownButton, 0, 3);
            this.tableLayoutPanel1.Controls.Add(this.menuItemsPanel, 0, 2);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 4;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 59F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 38F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 38F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(111, 233);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // menuItemsPanel
            // 
            this.menuItemsPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.menuItemsPanel.BackColor = System.Drawing.Color.Transparent;
            this.menuItemsPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.menuItemsPanel.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.menuItemsPanel.Location = new System.Drawing.Point(0, 97);
            this.menuItemsPanel.Margin = new System.Windows.Forms.Padding(0);
            this.menuItemsPanel.Name = "menuItemsPanel";
            this.menuItemsPanel.Size = new System.Drawing.Size(111, 98);
            this.menuItemsPanel.TabIndex = 4;
            this.menuItemsPanel.WrapContents = false;
            this.menuItemsPanel.ControlAdded += new System.Windows.Forms.ControlEventHandler(this.menuItemsPanel_ControlAdded);
            this.menuItemsPanel.ControlRemoved += new System.Windows.Forms.ControlEventHandler(this.menuItemsPanel_ControlRemoved);
            this.menuItemsPanel.Resize += new System.EventHandler(this.menuItemsPanel_Resize);
            // 
            // scrollUpButton
            // 
            this.scrollUpButton.BackColor = System.Drawing.Color.Transparent;
            this.scrollUpButton.BackgroundImage = global::LabXpertDmuClient.Properties.Resources.Navi_Up_Available;
            this.scrollUpButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.scrollUpButton.BkDisableColor = System.Drawing.Color.Transparent;
            this.scrollUpButton.BkDisableImg = global::LabXpertDmuClient.Properties.Resources.Navi_Up_Unavailable;
            this.scrollUpButton.BkFloatColor = System.Drawing.Color.Transparent;
            this.scrollUpButton.BkFloatImg = global::LabXpertDmuClient.Properties.Resources.Navi_Up_Float;
            this.scrollUpButton.BkFocusColor = System.Drawing.Color.Transparent;
            this.scrollUpButton.BkFocusImg = global::LabXpertDmuClient.Properties.Resources.Navi_Up_Available;
            this.scrollUpButton.BkNormalColor = System.Drawing.Color.Transparent;
            this.scrollUpButton.BkNormalImg = global::LabXpertDmuClient.Properties.Resources.Navi_Up_Available;
            this.scrollUpButton.BkPressColor = System.Drawing.Color.Transparent;
            this.scrollUpButton.BkPressImg = global::LabXpertDmuClient.Properties.Resources.Navi_Up_Press;
            this.scrollUpButton.Dock = System.Windows.Forms.DockStyle.Fill;
            this.scrollUpButton.FlatAppearance.BorderSize = 0;
            this.scrollUpButton.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.scrollUpButton.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.scrollUpButton.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.scrollUpButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.scrollUpButton.Location = new System.Drawing.Point(0, 59);
            this.scrollUpButton.Margin = new System.Windows.Forms.Padding(0);
            this.scrollUpButton.Name = "scrollUpButton";
            this.scrollUpButton.Size = new System.Drawing.Size(111, 38);
            this.scrollUpButton.TabIndex = 3;
            this.scrollUpButton.UseVisualStyleBackColor = false;
            this.scrollUpButton.Click += new System.EventHandler(this.scrollUpButton_Click);
            // 
            // navigationBarTitle
            // 
            this.navigationBarTitle.AvaiableBackColor = System.Drawing.Color.Transparent;
            this.navigationBarTitle.AvaiableImg = global::LabXpertDmuClient.Properties.Resources.Navi_Instrument_Available;
            this.navigationBarTitle.BackColor = System.Drawing.Color.Transparent;
            this.navigationBarTitle.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.navigationBarTitle.CheckedBackColor = System.Drawing.Color.Transparent;
            this.navigationBarTitle.CheckedForeColor = System.Drawing.Color.White;
            this.navigationBarTitle.Dock = System.Windows.Forms.DockStyle.Fill;
            this.navigationBarTitle.FloatBackColor = System.Drawing.Color.Transparent;
            this.navigationBarTitle.FloatImg = global::LabXpertDmuClient.Properties.Resources.Navi_Instrument_Available;
            this.navigationBarTitle.FocusBackColor = System.Drawing.Color.Transparent;
            this.navigationBarTitle.FocusImg = global::LabXpertDmuClient.Properties.Resources.Navi_Instrument_Available;
            this.navigationBarTitle.Font = new System.Drawing.Font("微软雅黑", 8.8F);
            this.navigationBarTitle.ForeColor = System.Drawing.Color.White;
            this.navigationBarTitle.Identifier = null;
            this.navigationBarTitle.Image = null;
            this.navigationBarTitle.InvalidBackColor = System.Drawing.Color.Transparent;
            this.navigationBarTitle.InvalidImg = global::LabXpertDmuClient.Properties.Resources.Navi_Instrument_Available;
            this.navigationBarTitle.Location = new System.Drawing.Point(0, 0);
            this.navigationBarTitle.Margin = new System.Windows.Forms.Padding(0);
            this.navigationBarTitle.MinWith = 0;
            this.navigationBarTitle.Name = "navigationBarTitle";
            this.navigationBarTitle.PageRepeatPrint = false;
            this.navigationBarTitle.PressBackColor = System.Drawing.Color.Transparent;
            this.navigationBarTitle.PressImg = global::LabXpertDmuClient.Properties.Resources.Navi_Instrument_Available;
            this.navigationBarTitle.PrintId = null;
            this.navigationBarTitle.Size = new System.Drawing.Size(111, 59);
            this.navigationBarTitle.TabIndex = 0;
            this.navigationBarTitle.Text = "#仪器";
            this.navigationBarTitle.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.navigationBarTitle.TextCollection = ((System.Collections.Generic.List<string>)(resources.GetObject("navigationBarTitle.TextCollection")));
            this.navigationBarTitle.UnCheckedForeColor = System.Drawing.Color.White;
            this.navigationBarTitle.UseMnemonic = false;
            // 
            // scrollDownButton
            // 
            this.scrollDownButton.BackColor = System.Drawing.Color.Transparent;
            this.scrollDownButton.BackgroundImage = global::LabXpertDmuClient.Properties.Resources.Navi_Down_Available;
            this.scrollDownButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.scrollDownButton.BkDisableColor = System.Drawing.Color.Transparent;
            this.scrollDownButton.BkDisableImg = global::LabXpertDmuClient.Properties.Resources.Navi_Down_Unavailable;
            this.scrollDownButton.BkFloatColor = System.Drawing.Color.Transparent;
            this.scrollDownButton.BkFloatImg = global::LabXpertDmuClient.Properties.Resources.Navi_Down_Float;
            this.scrollDownButton.BkFocusColor = System.Drawing.Color.Transparent;
            this.scrollDownButton.BkFocusImg = global::LabXpertDmuClient.Properties.Resources.Navi_Down_Available;
            this.scrollDownButton.BkNormalColor = System.Drawing.Color.Transparent;
            this.scrollDownButton.BkNormalImg = global::LabXpertDmuClient.Properties.Resources.Navi_Down_Available;
            this.scrollDownButton.BkPressColor = System.Drawing.Color.Transparent;
            this.scrollDownButton.BkPressImg = global::LabXpertDmuClient.Properties.Resources.Navi_Down_Press;
            this.scrollDownButton.Dock = System.Windows.Forms.DockStyle.Fill;
            this.scrollDownButton.FlatAppearance.BorderSize = 0;
            this.scrollDownButton.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.scrollDownButton.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.scrollDownButton.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.scrollDownButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.scrollDownButton.Location = new System.Drawing.Point(0, 195);
            this.scrollDownButton.Margin = new System.Windows.Forms.Padding(0);
            this.scrollDownButton.Name = "scrollDownButton";
            this.scrollDownButton.Size = new System.Drawing.Size(111, 38);
            this.scrollDownButton.TabIndex = 2;
            this.scrollDownButton.UseVisualStyleBackColor = false;
            this.scrollDownButton.Click += new System.EventHandler(this.scrollDownButton_Click);
            // 
            // NavigationBar
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(32)))), ((int)(((byte)(55)))), ((int)(((byte)(79)))));
            this.Controls.Add(this.tableLayoutPanel1);
            this.DoubleBuffered = true;
            this.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "NavigationBar";
            this.Size = new System.Drawing.Size(111, 233);
            this.Load += new System.EventHandler(this.NavigationBar_Load);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private CommandMenuItem navigationBarTitle;
        private NavigationScrollButton scrollDownButton;
        private NavigationScrollButton scrollUpButton;
        private System.Windows.Forms.FlowLayoutPanel menuItemsPanel;
 
    }
}
