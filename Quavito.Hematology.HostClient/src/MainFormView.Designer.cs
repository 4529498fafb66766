using Quavito.Hematology.PublicControls;

namespace Quavito.Hematology.HostClient
{
    public partial class MainFormView
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainFormView));
            this.mrPanel = new MRPanel();
            this.mrPanleBack = new MRPanel();
            this.CaptionBar = new MPCoaguMenuBar();
            this.btnSeting = new MPCommonMenuItem();
            this.btnMin = new MPCommonMenuItem();
            this.lblTitle = new MRLabel();
            this.btnClose = new MPCommonMenuItem();
            this.mrPanleBack.SuspendLayout();
            this.CaptionBar.SuspendLayout();
            this.SuspendLayout();
            // 
            // mrPanel
            // 
            this.mrPanel.BackColor = System.Drawing.Color.FromArgb(57, 94, 133);
            this.mrPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mrPanel.Location = new System.Drawing.Point(3, 0);
            this.mrPanel.Margin = new System.Windows.Forms.Padding(0);
            this.mrPanel.Name = "mrPanel";
            this.mrPanel.Size = new System.Drawing.Size(374, 452);
            this.mrPanel.TabIndex = 34;
            // 
            // mrPanleBack
            // 
            this.mrPanleBack.BackColor = System.Drawing.Color.FromArgb(25, 45, 66);
            this.mrPanleBack.Controls.Add(this.mrPanel);
            this.mrPanleBack.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mrPanleBack.Location = new System.Drawing.Point(0, 41);
            this.mrPanleBack.Margin = new System.Windows.Forms.Padding(0);
            this.mrPanleBack.Name = "mrPanleBack";
            this.mrPanleBack.Padding = new System.Windows.Forms.Padding(3, 0, 3, 55);
            this.mrPanleBack.Size = new System.Drawing.Size(380, 512);
            this.mrPanleBack.TabIndex = 35;
            this.mrPanleBack.Paint += new System.Windows.Forms.PaintEventHandler(this.OnBackgroundPaint);
            // 
            // CaptionBar
            // 
            this.CaptionBar.BackColor = System.Drawing.Color.FromArgb(25, 45, 66);
            this.CaptionBar.BorderLineStyle = LineStyle.None;
            this.CaptionBar.Controls.Add(this.btnSeting);
            this.CaptionBar.Controls.Add(this.btnMin);
            this.CaptionBar.Controls.Add(this.lblTitle);
            this.CaptionBar.Controls.Add(this.btnClose);
            this.CaptionBar.Dock = System.Windows.Forms.DockStyle.Top;
            this.CaptionBar.Location = new System.Drawing.Point(0, 0);
            this.CaptionBar.Margin = new System.Windows.Forms.Padding(0);
            this.CaptionBar.Name = "CaptionBar";
            this.CaptionBar.Radius = 8;
            this.CaptionBar.RoundStyle = Corners.None;
            this.CaptionBar.Size = new System.Drawing.Size(380, 41);
            this.CaptionBar.TabIndex = 33;
            this.CaptionBar.MouseDown += new System.Windows.Forms.MouseEventHandler(this.OnCaptionBar_MouseDown);
            // 
            // btnSeting
            // 
            this.btnSeting.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.btnSeting.AvaiableImg = Properties.Resources.Setting;
            this.btnSeting.BackColor = System.Drawing.Color.Transparent;
            this.btnSeting.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnSeting.CheckedBackColor = System.Drawing.Color.FromArgb(118, 118, 118);
            this.btnSeting.CheckedForeColor = System.Drawing.Color.White;
            this.btnSeting.Count = 0;
            this.btnSeting.FloatImg = Properties.Resources.Setting_Select;
            this.btnSeting.FocusImg = Properties.Resources.Setting_Select;
            this.btnSeting.ForeColor = System.Drawing.Color.White;
            this.btnSeting.HasCount = false;
            this.btnSeting.Identifier = null;
            this.btnSeting.Image = Properties.Resources.Setting;
            this.btnSeting.InvalidImg = Properties.Resources.Setting;
            this.btnSeting.Location = new System.Drawing.Point(262, 5);
            this.btnSeting.Name = "btnSeting";
            this.btnSeting.PageRepeatPrint = false;
            this.btnSeting.PressImg = Properties.Resources.SettingPress;
            this.btnSeting.PrintId = null;
            this.btnSeting.SelectImg = null;
            this.btnSeting.SepLineColor = System.Drawing.Color.FromArgb(203, 205, 204);
            this.btnSeting.SeprateLineStyle = SepLineStyle.None;
            this.btnSeting.Size = new System.Drawing.Size(27, 30);
            this.btnSeting.TabIndex = 22;
            this.btnSeting.ToolTip = "";
            this.btnSeting.UNCheckedForeColor = System.Drawing.Color.White;
            this.btnSeting.UseMnemonic = false;
            this.btnSeting.Click += new System.EventHandler(this.OnbtnSeting_Click);
            this.btnSeting.MouseHover += new System.EventHandler(this.OnBtnMouseHover);
            // 
            // btnMin
            // 
            this.btnMin.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.btnMin.AvaiableImg = Properties.Resources.Min_Available;
            this.btnMin.BackColor = System.Drawing.Color.Transparent;
            this.btnMin.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnMin.CheckedBackColor = System.Drawing.Color.FromArgb(118, 118, 118);
            this.btnMin.CheckedForeColor = System.Drawing.Color.White;
            this.btnMin.Count = 0;
            this.btnMin.FloatImg = Properties.Resources.Min_Float;
            this.btnMin.FocusImg = Properties.Resources.Min_Focus;
            this.btnMin.ForeColor = System.Drawing.Color.White;
            this.btnMin.HasCount = false;
            this.btnMin.Identifier = null;
            this.btnMin.Image = Properties.Resources.Min_Available;
            this.btnMin.InvalidImg = Properties.Resources.Min_Invalid;
            this.btnMin.Location = new System.Drawing.Point(301, 5);
            this.btnMin.Name = "btnMin";
            this.btnMin.PageRepeatPrint = false;
            this.btnMin.PressImg = Properties.Resources.Min_Press;
            this.btnMin.PrintId = null;
            this.btnMin.SelectImg = null;
            this.btnMin.SepLineColor = System.Drawing.Color.FromArgb(203, 205, 204);
            this.btnMin.SeprateLineStyle = SepLineStyle.None;
            this.btnMin.Size = new System.Drawing.Size(27, 30);
            this.btnMin.TabIndex = 21;
            this.btnMin.ToolTip = "";
            this.btnMin.UNCheckedForeColor = System.Drawing.Color.White;
            this.btnMin.UseMnemonic = false;
            this.btnMin.Click += new System.EventHandler(this.OnbtnMin_Click);
            // 
            // lblTitle
            // 
            this.lblTitle.AutoSize = true;
            this.lblTitle.Font = new System.Drawing.Font("微软雅黑", 12.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lblTitle.ForeColor = System.Drawing.SystemColors.Window;
            this.lblTitle.Identifier = null;
            this.lblTitle.Image = null;
            this.lblTitle.Location = new System.Drawing.Point(12, 9);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.PageRepeatPrint = false;
            this.lblTitle.PrintId = null;
            this.lblTitle.Size = new System.Drawing.Size(44, 24);
            this.lblTitle.TabIndex = 20;
            this.lblTitle.Text = "标题";
            this.lblTitle.UseMnemonic = false;
            // 
            // btnClose
            // 
            this.btnClose.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.btnClose.AvaiableImg = Properties.Resources.Close_Available;
            this.btnClose.BackColor = System.Drawing.Color.Transparent;
            this.btnClose.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnClose.CheckedBackColor = System.Drawing.Color.FromArgb(118, 118, 118);
            this.btnClose.CheckedForeColor = System.Drawing.Color.White;
            this.btnClose.Count = 0;
            this.btnClose.FloatImg = Properties.Resources.Close_Float;
            this.btnClose.FocusImg = Properties.Resources.Close_Focus;
            this.btnClose.ForeColor = System.Drawing.Color.White;
            this.btnClose.HasCount = false;
            this.btnClose.Identifier = null;
            this.btnClose.Image = Properties.Resources.Close_Available;
            this.btnClose.InvalidImg = Properties.Resources.Close_Invalid;
            this.btnClose.Location = new System.Drawing.Point(340, 5);
            this.btnClose.Name = "btnClose";
            this.btnClose.PageRepeatPrint = false;
            this.btnClose.PressImg = Properties.Resources.Close_Press;
            this.btnClose.PrintId = null;
            this.btnClose.SelectImg = null;
            this.btnClose.SepLineColor = System.Drawing.Color.FromArgb(203, 205, 204);
            this.btnClose.SeprateLineStyle = SepLineStyle.None;
            this.btnClose.Size = new System.Drawing.Size(27, 30);
            this.btnClose.TabIndex = 19;
            this.btnClose.ToolTip = "";
            this.btnClose.UNCheckedForeColor = System.Drawing.Color.White;
            this.btnClose.UseMnemonic = false;
            this.btnClose.Click += new System.EventHandler(this.OnbtnCloseClick);
            // 
            // MainFormView
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(380, 553);
            this.Controls.Add(this.mrPanleBack);
            this.Controls.Add(this.CaptionBar);
            this.Font = new System.Drawing.Font("微软雅黑", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.Name = "MainFormView";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "FormBaseCtrl";
            this.Controls.SetChildIndex(this.CaptionBar, 0);
            this.Controls.SetChildIndex(this.mrPanleBack, 0);
            this.mrPanleBack.ResumeLayout(false);
            this.CaptionBar.ResumeLayout(false);
            this.CaptionBar.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private MPCoaguMenuBar CaptionBar;
        private MRLabel lblTitle;
        private MPCommonMenuItem btnClose;
        protected MRPanel mrPanel;
        private MRPanel mrPanleBack;
        private MPCommonMenuItem btnSeting;
        private MPCommonMenuItem btnMin;
    }
}
