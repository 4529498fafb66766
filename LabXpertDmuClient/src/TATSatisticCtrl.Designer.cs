namespace LabXpertDmuClient
{
    using Quavito.Hematology.PublicControls;
    using System.ComponentModel;
    using System.Resources;
    using System.Windows.Forms;
    partial class TATSatisticCtrl
    {
        private IContainer components = null;
        private MRButton btnRun;
        private MRDateTimePicker dtpBegin;
        private MRLabel lblTimeRange;
        private MRDateTimePicker dtpEnd;
        private MRLabel lblSperator;
        private MRLabel lblProgress;
        private TATStatisticDraw tatStatisticDraw;
        private MRPanel mrPanel1;
        private MRPanel mrPanel2;
        private MRLabel lblTitle;
        private Quavito.Hematology.PublicControls.Line line2;
        private Quavito.Hematology.PublicControls.Line line1;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(TATSatisticCtrl));
            this.btnRun = new MRButton();
            this.dtpEnd = new MRDateTimePicker();
            this.dtpBegin = new MRDateTimePicker();
            this.lblTimeRange = new MRLabel();
            this.lblSperator = new MRLabel();
            this.lblProgress = new MRLabel();
            this.mrPanel1 = new MRPanel();
            this.mrPanel2 = new MRPanel();
            this.line2 = new Quavito.Hematology.PublicControls.Line();
            this.line1 = new Quavito.Hematology.PublicControls.Line();
            this.lblTitle = new MRLabel();
            this.tatStatisticDraw = new TATStatisticDraw();
            this.mrPanel1.SuspendLayout();
            this.mrPanel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnRun
            // 
            this.btnRun.BackColor = System.Drawing.Color.Transparent;
            this.btnRun.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnRun.BackgroundImage")));
            this.btnRun.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnRun.ConstHeight = 34;
            this.btnRun.FlatAppearance.BorderSize = 0;
            this.btnRun.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.btnRun.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnRun.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnRun.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnRun.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnRun.Image = null;
            this.btnRun.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnRun.Location = new System.Drawing.Point(553, 60);
            this.btnRun.Name = "btnRun";
            this.btnRun.Size = new System.Drawing.Size(93, 34);
            this.btnRun.TabIndex = 2;
            this.btnRun.Text = "#开始统计";
            this.btnRun.UseVisualStyleBackColor = false;
            this.btnRun.Click += new System.EventHandler(this.OnbtnRun_Click);
            // 
            // dtpEnd
            // 
            this.dtpEnd.AllowUserClearValue = false;
            this.dtpEnd.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dtpEnd.Location = new System.Drawing.Point(353, 63);
            this.dtpEnd.Name = "dtpEnd";
            this.dtpEnd.Size = new System.Drawing.Size(161, 21);
            this.dtpEnd.TabIndex = 1;
            this.dtpEnd.Value = new System.DateTime(2014, 9, 25, 15, 31, 51, 735);
            // 
            // dtpBegin
            // 
            this.dtpBegin.AllowUserClearValue = false;
            this.dtpBegin.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dtpBegin.Location = new System.Drawing.Point(152, 63);
            this.dtpBegin.Name = "dtpBegin";
            this.dtpBegin.Size = new System.Drawing.Size(161, 21);
            this.dtpBegin.TabIndex = 0;
            this.dtpBegin.Value = new System.DateTime(2014, 9, 25, 15, 31, 51, 735);
            // 
            // lblTimeRange
            // 
            this.lblTimeRange.AutoSize = true;
            this.lblTimeRange.BackColor = System.Drawing.Color.Transparent;
            this.lblTimeRange.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lblTimeRange.Identifier = null;
            this.lblTimeRange.Image = null;
            this.lblTimeRange.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblTimeRange.Location = new System.Drawing.Point(20, 67);
            this.lblTimeRange.Name = "lblTimeRange";
            this.lblTimeRange.PageRepeatPrint = false;
            this.lblTimeRange.PrintId = null;
            this.lblTimeRange.Size = new System.Drawing.Size(59, 12);
            this.lblTimeRange.TabIndex = 5;
            this.lblTimeRange.Text = "#时间范围";
            this.lblTimeRange.UseMnemonic = false;
            // 
            // lblSperator
            // 
            this.lblSperator.AutoSize = true;
            this.lblSperator.BackColor = System.Drawing.Color.Transparent;
            this.lblSperator.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lblSperator.Identifier = null;
            this.lblSperator.Image = null;
            this.lblSperator.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblSperator.Location = new System.Drawing.Point(327, 67);
            this.lblSperator.Name = "lblSperator";
            this.lblSperator.PageRepeatPrint = false;
            this.lblSperator.PrintId = null;
            this.lblSperator.Size = new System.Drawing.Size(11, 12);
            this.lblSperator.TabIndex = 9;
            this.lblSperator.Text = "-";
            this.lblSperator.UseMnemonic = false;
            // 
            // lblProgress
            // 
            this.lblProgress.AutoSize = true;
            this.lblProgress.BackColor = System.Drawing.Color.Transparent;
            this.lblProgress.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lblProgress.Identifier = null;
            this.lblProgress.Image = null;
            this.lblProgress.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblProgress.Location = new System.Drawing.Point(150, 101);
            this.lblProgress.Name = "lblProgress";
            this.lblProgress.PageRepeatPrint = false;
            this.lblProgress.PrintId = null;
            this.lblProgress.Size = new System.Drawing.Size(35, 12);
            this.lblProgress.TabIndex = 10;
            this.lblProgress.Text = "#进度";
            this.lblProgress.UseMnemonic = false;
            this.lblProgress.Visible = false;
            // 
            // mrPanel1
            // 
            this.mrPanel1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(177)))), ((int)(((byte)(196)))), ((int)(((byte)(215)))));
            this.mrPanel1.Controls.Add(this.mrPanel2);
            this.mrPanel1.Dock = DockStyle.Fill;
            this.mrPanel1.Location = new System.Drawing.Point(0, 0);
            this.mrPanel1.Margin = new Padding(0);
            this.mrPanel1.Name = "mrPanel1";
            this.mrPanel1.Padding = new Padding(1);
            this.mrPanel1.Size = new System.Drawing.Size(782, 872);
            this.mrPanel1.TabIndex = 12;
            // 
            // mrPanel2
            // 
            this.mrPanel2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(213)))), ((int)(((byte)(230)))), ((int)(((byte)(245)))));
            this.mrPanel2.Controls.Add(this.line2);
            this.mrPanel2.Controls.Add(this.line1);
            this.mrPanel2.Controls.Add(this.lblTitle);
            this.mrPanel2.Controls.Add(this.tatStatisticDraw);
            this.mrPanel2.Controls.Add(this.lblSperator);
            this.mrPanel2.Controls.Add(this.lblProgress);
            this.mrPanel2.Controls.Add(this.btnRun);
            this.mrPanel2.Controls.Add(this.lblTimeRange);
            this.mrPanel2.Controls.Add(this.dtpEnd);
            this.mrPanel2.Controls.Add(this.dtpBegin);
            this.mrPanel2.Dock = DockStyle.Fill;
            this.mrPanel2.Location = new System.Drawing.Point(1, 1);
            this.mrPanel2.Margin = new Padding(0);
            this.mrPanel2.Name = "mrPanel2";
            this.mrPanel2.Size = new System.Drawing.Size(780, 870);
            this.mrPanel2.TabIndex = 0;
            // 
            // line2
            // 
            this.line2.BackColor = System.Drawing.Color.Transparent;
            this.line2.Identifier = null;
            this.line2.LineColor = System.Drawing.Color.FromArgb(((int)(((byte)(77)))), ((int)(((byte)(84)))), ((int)(((byte)(94)))));
            this.line2.LineEndCap = System.Drawing.Drawing2D.LineCap.Square;
            this.line2.LineStartCap = System.Drawing.Drawing2D.LineCap.Square;
            this.line2.LineStyle = Quavito.Hematology.PublicControls.LineStyle.Horizontal;
            this.line2.LineWidth = 1F;
            this.line2.Location = new System.Drawing.Point(20, 126);
            this.line2.Name = "line2";
            this.line2.PageRepeatPrint = false;
            this.line2.PrintId = null;
            this.line2.Size = new System.Drawing.Size(740, 23);
            this.line2.TabIndex = 21;
            this.line2.Text = "line2";
            // 
            // line1
            // 
            this.line1.BackColor = System.Drawing.Color.Transparent;
            this.line1.Identifier = null;
            this.line1.LineColor = System.Drawing.Color.FromArgb(((int)(((byte)(77)))), ((int)(((byte)(84)))), ((int)(((byte)(94)))));
            this.line1.LineEndCap = System.Drawing.Drawing2D.LineCap.Square;
            this.line1.LineStartCap = System.Drawing.Drawing2D.LineCap.Square;
            this.line1.LineStyle = Quavito.Hematology.PublicControls.LineStyle.Horizontal;
            this.line1.LineWidth = 1F;
            this.line1.Location = new System.Drawing.Point(20, 32);
            this.line1.Name = "line1";
            this.line1.PageRepeatPrint = false;
            this.line1.PrintId = null;
            this.line1.Size = new System.Drawing.Size(740, 23);
            this.line1.TabIndex = 20;
            this.line1.Text = "line1";
            // 
            // lblTitle
            // 
            this.lblTitle.AutoSize = true;
            this.lblTitle.BackColor = System.Drawing.Color.Transparent;
            this.lblTitle.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(77)))), ((int)(((byte)(84)))), ((int)(((byte)(94)))));
            this.lblTitle.Identifier = null;
            this.lblTitle.Image = null;
            this.lblTitle.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblTitle.Location = new System.Drawing.Point(20, 17);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.PageRepeatPrint = false;
            this.lblTitle.PrintId = null;
            this.lblTitle.Size = new System.Drawing.Size(49, 19);
            this.lblTitle.TabIndex = 12;
            this.lblTitle.Text = "#标题";
            this.lblTitle.UseMnemonic = false;
            // 
            // tatStatisticDraw
            // 
            this.tatStatisticDraw.BackColor = System.Drawing.Color.Transparent;
            this.tatStatisticDraw.Data = null;
            this.tatStatisticDraw.Location = new System.Drawing.Point(20, 155);
            this.tatStatisticDraw.Name = "tatStatisticDraw";
            this.tatStatisticDraw.Size = new System.Drawing.Size(740, 710);
            this.tatStatisticDraw.TabIndex = 11;
            // 
            // TATSatisticCtrl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.mrPanel1);
            this.Margin = new Padding(0);
            this.Name = "TATSatisticCtrl";
            this.Size = new System.Drawing.Size(782, 872);
            this.mrPanel1.ResumeLayout(false);
            this.mrPanel2.ResumeLayout(false);
            this.mrPanel2.PerformLayout();
            this.ResumeLayout(false);

        }
    }
}
