namespace LabXpertDmuClient.CustomControls.NavigationBarControl
{
    partial class SuspendForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SuspendForm));
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.buttonExtend = new CommandMenuItem();
            this.buttonShrink = new CommandMenuItem();
            this.flowLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.AutoSize = true;
            this.flowLayoutPanel1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.flowLayoutPanel1.BackColor = System.Drawing.Color.Transparent;
            this.flowLayoutPanel1.Controls.Add(this.buttonExtend);
            this.flowLayoutPanel1.Controls.Add(this.buttonShrink);
            this.flowLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.flowLayoutPanel1.Margin = new System.Windows.Forms.Padding(0);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Size = new System.Drawing.Size(60, 46);
            this.flowLayoutPanel1.TabIndex = 4;
            // 
            // buttonExtend
            // 
            this.buttonExtend.AvaiableBackColor = System.Drawing.Color.White;
            this.buttonExtend.AvaiableImg = LabXpertDmuClient.Properties.Resources.Suspend_Out_Available;
            this.buttonExtend.BackColor = System.Drawing.Color.White;
            this.buttonExtend.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.buttonExtend.CheckedBackColor = System.Drawing.Color.White;
            this.buttonExtend.CheckedForeColor = System.Drawing.Color.White;
            this.buttonExtend.FloatBackColor = System.Drawing.Color.Empty;
            this.buttonExtend.FloatImg = LabXpertDmuClient.Properties.Resources.Suspend_Out_Float;
            this.buttonExtend.FocusBackColor = System.Drawing.Color.Empty;
            this.buttonExtend.FocusImg = LabXpertDmuClient.Properties.Resources.Suspend_Out_Click;
            this.buttonExtend.ForeColor = System.Drawing.Color.White;
            this.buttonExtend.Identifier = null;
            this.buttonExtend.Image = null;
            this.buttonExtend.InvalidBackColor = System.Drawing.Color.Gray;
            this.buttonExtend.InvalidImg = null;
            this.buttonExtend.Location = new System.Drawing.Point(0, 0);
            this.buttonExtend.Margin = new System.Windows.Forms.Padding(0);
            this.buttonExtend.MinWith = 0;
            this.buttonExtend.Name = "buttonExtend";
            this.buttonExtend.PageRepeatPrint = false;
            this.buttonExtend.PressBackColor = System.Drawing.Color.White;
            this.buttonExtend.PressImg = LabXpertDmuClient.Properties.Resources.Suspend_Out_Click;
            this.buttonExtend.PrintId = null;
            this.buttonExtend.Size = new System.Drawing.Size(30, 46);
            this.buttonExtend.TabIndex = 3;
            this.buttonExtend.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.buttonExtend.TextCollection = ((System.Collections.Generic.List<string>)(resources.GetObject("buttonExtend.TextCollection")));
            this.buttonExtend.UnCheckedForeColor = System.Drawing.Color.White;
            this.buttonExtend.UseMnemonic = false;
            this.buttonExtend.Click += new System.EventHandler(this.button_Click);
            // 
            // buttonShrink
            // 
            this.buttonShrink.AvaiableBackColor = System.Drawing.Color.White;
            this.buttonShrink.AvaiableImg = LabXpertDmuClient.Properties.Resources.Suspend_In_Available;
            this.buttonShrink.BackColor = System.Drawing.Color.White;
            this.buttonShrink.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.buttonShrink.CheckedBackColor = System.Drawing.Color.White;
            this.buttonShrink.CheckedForeColor = System.Drawing.Color.White;
            this.buttonShrink.FloatBackColor = System.Drawing.Color.Empty;
            this.buttonShrink.FloatImg = LabXpertDmuClient.Properties.Resources.Suspend_In_Float;
            this.buttonShrink.FocusBackColor = System.Drawing.Color.Empty;
            this.buttonShrink.FocusImg = LabXpertDmuClient.Properties.Resources.Suspend_In_Click;
            this.buttonShrink.ForeColor = System.Drawing.Color.White;
            this.buttonShrink.Identifier = null;
            this.buttonShrink.Image = null;
            this.buttonShrink.InvalidBackColor = System.Drawing.Color.Gray;
            this.buttonShrink.InvalidImg = null;
            this.buttonShrink.Location = new System.Drawing.Point(30, 0);
            this.buttonShrink.Margin = new System.Windows.Forms.Padding(0);
            this.buttonShrink.MinWith = 0;
            this.buttonShrink.Name = "buttonShrink";
            this.buttonShrink.PageRepeatPrint = false;
            this.buttonShrink.PressBackColor = System.Drawing.Color.White;
            this.buttonShrink.PressImg = LabXpertDmuClient.Properties.Resources.Suspend_In_Click;
            this.buttonShrink.PrintId = null;
            this.buttonShrink.Size = new System.Drawing.Size(30, 46);
            this.buttonShrink.TabIndex = 2;
            this.buttonShrink.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.buttonShrink.TextCollection = ((System.Collections.Generic.List<string>)(resources.GetObject("buttonShrink.TextCollection")));
            this.buttonShrink.UnCheckedForeColor = System.Drawing.Color.White;
            this.buttonShrink.UseMnemonic = false;
            this.buttonShrink.Click += new System.EventHandler(this.button_Click);
            // 
            // SuspendForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(148, 46);
            this.Controls.Add(this.flowLayoutPanel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "SuspendForm";
            this.ShowInTaskbar = false;
            this.Text = "SuspendForm";
            this.TransparencyKey = System.Drawing.Color.White;
            this.flowLayoutPanel1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private CommandMenuItem buttonShrink;
        private CommandMenuItem buttonExtend;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
    }
}
