namespace LabXpertDmuClient
{
    using System;
    using System.Windows.Forms;
    using System.ComponentModel;
    using System.Drawing;
    using Quavito.Hematology.CustomControls;
    using Quavito.Hematology.PublicControls;

    partial class Show3DForm
    {
        #region private var
        /// <summary>
        ///  Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private XHD3DPicBox d3DPicBox;
        private MRPlainButton btnStart;
        private MRPlainButton btnBackword;
        private MRPlainButton btnForward;
        private MRPlainButton btnRestore;
        private Panel panelOpt;
        private Label lblSign;

        private MRCtrlButton mrBtnBasoGhost;
        private MRCtrlButton mrBtnBaso;
        private MRCtrlButton mrBtnBasoWbc;
        private MRCtrlButton mrBtnDiffGhost;
        private MRCtrlButton mrBtnDiffLym;
        private MRCtrlButton mrBtnDiffMon;
        private MRCtrlButton mrBtnDiffEos;
        private MRCtrlButton mrBtnDiffNeu;
        private MRCtrlButton mrBtnDiffAly;
        private MRCtrlButton mrBtnDiffImm;
        private MRCtrlButton mrBtnDiffHf;
        private MRCtrlButton mrBtnRetRbc;
        private MRCtrlButton mrBtnRetLfr;
        private MRCtrlButton mrBtnRetMfr;
        private MRCtrlButton mrBtnRetHfr;
        private MRCtrlButton mrBtnRetWbc;
        private MRCtrlButton mrBtnRetPlt;
        private MRCtrlButton mrBtnRetIpf;
        private MRCtrlButton mrBtnNrbcGhost;
        private MRCtrlButton mrBtnNrbc;
        private MRCtrlButton mrBtnNrbcWbc;
        private MRCtrlButton mrBtnNotype;
        private MRCtrlButton mrBtnWnbNrbc;
        private MRCtrlButton mrBtnWnbLym;
        private MRCtrlButton mrBtnWnbGhost;
        private MRCtrlButton mrBtnWnbWbc;
        private MRCtrlButton mrBtnRetHipf;
        private System.Windows.Forms.Panel flpBtns;
        private MRCtrlButton mrBtnDiffBaso;
        private MRCtrlButton mrBtnWnbBaso;

        #endregion private var

        /// <summary>
        ///  Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }

            if (disposing)
            {
                if (generalBrush != null)
                {
                    generalBrush.Dispose();
                    generalBrush = null;
                }
                if (generalPen != null)
                {
                    generalPen.Dispose();
                    generalPen = null;
                }
                if (sf != null)
                {
                    this.sf.Dispose();
                    this.sf = null;
                }
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码

        /// <summary>
        /// 初始化窗口布局
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Show3DForm));
            this.panelOpt = new System.Windows.Forms.Panel();
            this.btnStart = new MRPlainButton();
            this.btnRestore = new MRPlainButton();
            this.btnBackword = new MRPlainButton();
            this.btnForward = new MRPlainButton();
            this.lblSign = new System.Windows.Forms.Label();
            this.d3DPicBox = new Quavito.Hematology.CustomControls.XHD3DPicBox();
            this.flpBtns = new System.Windows.Forms.Panel();
            this.mrBtnBasoGhost = new Quavito.Hematology.PublicControls.MRCtrlButton();
            this.mrBtnBaso = new Quavito.Hematology.PublicControls.MRCtrlButton();
            this.mrBtnBasoWbc = new Quavito.Hematology.PublicControls.MRCtrlButton();
            this.mrBtnDiffGhost = new Quavito.Hematology.PublicControls.MRCtrlButton();
            this.mrBtnDiffLym = new Quavito.Hematology.PublicControls.MRCtrlButton();
            this.mrBtnDiffMon = new Quavito.Hematology.PublicControls.MRCtrlButton();
            this.mrBtnDiffEos = new Quavito.Hematology.PublicControls.MRCtrlButton();
            this.mrBtnDiffNeu = new Quavito.Hematology.PublicControls.MRCtrlButton();
            this.mrBtnDiffAly = new Quavito.Hematology.PublicControls.MRCtrlButton();
            this.mrBtnDiffImm = new Quavito.Hematology.PublicControls.MRCtrlButton();
            this.mrBtnDiffHf = new Quavito.Hematology.PublicControls.MRCtrlButton();
            this.mrBtnDiffBaso = new Quavito.Hematology.PublicControls.MRCtrlButton();
            this.mrBtnRetRbc = new Quavito.Hematology.PublicControls.MRCtrlButton();
            this.mrBtnRetLfr = new Quavito.Hematology.PublicControls.MRCtrlButton();
            this.mrBtnRetMfr = new Quavito.Hematology.PublicControls.MRCtrlButton();
            this.mrBtnRetHfr = new Quavito.Hematology.PublicControls.MRCtrlButton();
            this.mrBtnRetWbc = new Quavito.Hematology.PublicControls.MRCtrlButton();
            this.mrBtnRetPlt = new Quavito.Hematology.PublicControls.MRCtrlButton();
            this.mrBtnRetIpf = new Quavito.Hematology.PublicControls.MRCtrlButton();
            this.mrBtnRetHipf = new Quavito.Hematology.PublicControls.MRCtrlButton();
            this.mrBtnNrbcGhost = new Quavito.Hematology.PublicControls.MRCtrlButton();
            this.mrBtnNrbc = new Quavito.Hematology.PublicControls.MRCtrlButton();
            this.mrBtnNrbcWbc = new Quavito.Hematology.PublicControls.MRCtrlButton();
            this.mrBtnNotype = new Quavito.Hematology.PublicControls.MRCtrlButton();
            this.mrBtnWnbGhost = new Quavito.Hematology.PublicControls.MRCtrlButton();
            this.mrBtnWnbWbc = new Quavito.Hematology.PublicControls.MRCtrlButton();
            this.mrBtnWnbNrbc = new Quavito.Hematology.PublicControls.MRCtrlButton();
            this.mrBtnWnbLym = new Quavito.Hematology.PublicControls.MRCtrlButton();
            this.mrBtnWnbBaso = new Quavito.Hematology.PublicControls.MRCtrlButton();
            this.panelOpt.SuspendLayout();
            this.flpBtns.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelOpt
            // 
            this.panelOpt.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panelOpt.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(211)))), ((int)(((byte)(222)))), ((int)(((byte)(233)))));
            this.panelOpt.Controls.Add(this.btnStart);
            this.panelOpt.Controls.Add(this.btnRestore);
            this.panelOpt.Controls.Add(this.btnBackword);
            this.panelOpt.Controls.Add(this.btnForward);
            this.panelOpt.Location = new System.Drawing.Point(6, 380);
            this.panelOpt.Name = "panelOpt";
            this.panelOpt.Size = new System.Drawing.Size(553, 90);
            this.panelOpt.TabIndex = 8;
            this.panelOpt.Paint += new System.Windows.Forms.PaintEventHandler(this.OnPanelOptPaint);
            // 
            // btnStart
            // 
            this.btnStart.BackColor = System.Drawing.Color.Transparent;
            this.btnStart.BackgroundImage = global::LabXpertDmuClient.Properties.Resources.StartTurnAvailable;
            this.btnStart.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnStart.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(56)))), ((int)(((byte)(176)))), ((int)(((byte)(38)))));
            this.btnStart.ConstHeight = 34;
            this.btnStart.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnStart.FloatImg = global::LabXpertDmuClient.Properties.Resources.StartTurnFloat;
            this.btnStart.FocusImg = global::LabXpertDmuClient.Properties.Resources.StartTurnfocus;
            this.btnStart.ForeColor = System.Drawing.Color.White;
            this.btnStart.Image = null;
            this.btnStart.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnStart.InvalidImg = global::LabXpertDmuClient.Properties.Resources.StartTurnInvalid;
            this.btnStart.Location = new System.Drawing.Point(85, 17);
            this.btnStart.Margin = new System.Windows.Forms.Padding(0);
            this.btnStart.MaximumSize = new System.Drawing.Size(56, 58);
            this.btnStart.MinimumSize = new System.Drawing.Size(56, 58);
            this.btnStart.Name = "btnStart";
            this.btnStart.NormalImg = global::LabXpertDmuClient.Properties.Resources.StartTurnAvailable;
            this.btnStart.PressedImg = global::LabXpertDmuClient.Properties.Resources.StartTurnPress;
            this.btnStart.ShowBorder = false;
            this.btnStart.Size = new System.Drawing.Size(56, 58);
            this.btnStart.TabIndex = 0;
            this.btnStart.UseVisualStyleBackColor = true;
            this.btnStart.Click += new System.EventHandler(this.ToolStripBtnStart_Click);
            this.btnStart.MouseEnter += new System.EventHandler(this.BtnStart_MouseEnter);
            this.btnStart.MouseLeave += new System.EventHandler(this.BtnStart_MouseLeave);
            // 
            // btnRestore
            // 
            this.btnRestore.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.btnRestore.BackColor = System.Drawing.Color.Transparent;
            this.btnRestore.BackgroundImage = global::LabXpertDmuClient.Properties.Resources.RetourAvailable;
            this.btnRestore.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnRestore.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(52)))), ((int)(((byte)(83)))), ((int)(((byte)(145)))));
            this.btnRestore.ConstHeight = 34;
            this.btnRestore.FlatAppearance.BorderSize = 0;
            this.btnRestore.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.btnRestore.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnRestore.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnRestore.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnRestore.FloatImg = global::LabXpertDmuClient.Properties.Resources.RetourFloat;
            this.btnRestore.FocusImg = global::LabXpertDmuClient.Properties.Resources.Retourfocus;
            this.btnRestore.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(52)))), ((int)(((byte)(83)))), ((int)(((byte)(145)))));
            this.btnRestore.Image = null;
            this.btnRestore.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnRestore.InvalidImg = global::LabXpertDmuClient.Properties.Resources.RetourInvalid;
            this.btnRestore.Location = new System.Drawing.Point(245, 30);
            this.btnRestore.Margin = new System.Windows.Forms.Padding(0);
            this.btnRestore.MaximumSize = new System.Drawing.Size(132, 34);
            this.btnRestore.MinimumSize = new System.Drawing.Size(132, 34);
            this.btnRestore.Name = "btnRestore";
            this.btnRestore.NormalImg = global::LabXpertDmuClient.Properties.Resources.RetourAvailable;
            this.btnRestore.Padding = new System.Windows.Forms.Padding(41, 0, 0, 0);
            this.btnRestore.PressedImg = global::LabXpertDmuClient.Properties.Resources.RetourPress;
            this.btnRestore.ShowBorder = false;
            this.btnRestore.Size = new System.Drawing.Size(132, 34);
            this.btnRestore.TabIndex = 0;
            this.btnRestore.Text = "#恢复";
            this.btnRestore.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnRestore.UseVisualStyleBackColor = false;
            this.btnRestore.Click += new System.EventHandler(this.ToolStripBtnStop_Click);
            this.btnRestore.MouseEnter += new System.EventHandler(this.BtnRestore_MouseEnter);
            this.btnRestore.MouseLeave += new System.EventHandler(this.BtnRestore_MouseLeave);
            // 
            // btnBackword
            // 
            this.btnBackword.BackColor = System.Drawing.Color.Transparent;
            this.btnBackword.BackgroundImage = global::LabXpertDmuClient.Properties.Resources.TurnLeftOnceAvailable;
            this.btnBackword.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnBackword.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(56)))), ((int)(((byte)(176)))), ((int)(((byte)(38)))));
            this.btnBackword.ConstHeight = 34;
            this.btnBackword.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnBackword.FloatImg = global::LabXpertDmuClient.Properties.Resources.TurnLeftOnceFloat;
            this.btnBackword.FocusImg = global::LabXpertDmuClient.Properties.Resources.TurnLeftOncefocus;
            this.btnBackword.ForeColor = System.Drawing.Color.White;
            this.btnBackword.Image = null;
            this.btnBackword.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnBackword.InvalidImg = global::LabXpertDmuClient.Properties.Resources.TurnLeftOnceInvalid;
            this.btnBackword.Location = new System.Drawing.Point(28, 28);
            this.btnBackword.Margin = new System.Windows.Forms.Padding(0);
            this.btnBackword.MaximumSize = new System.Drawing.Size(65, 36);
            this.btnBackword.MinimumSize = new System.Drawing.Size(65, 36);
            this.btnBackword.Name = "btnBackword";
            this.btnBackword.NormalImg = global::LabXpertDmuClient.Properties.Resources.TurnLeftOnceAvailable;
            this.btnBackword.PressedImg = global::LabXpertDmuClient.Properties.Resources.TurnLeftOncePress;
            this.btnBackword.ShowBorder = false;
            this.btnBackword.Size = new System.Drawing.Size(65, 36);
            this.btnBackword.TabIndex = 0;
            this.btnBackword.UseVisualStyleBackColor = true;
            this.btnBackword.Click += new System.EventHandler(this.BtnBackword_Click);
            this.btnBackword.MouseEnter += new System.EventHandler(this.BtnBackword_MouseEnter);
            this.btnBackword.MouseLeave += new System.EventHandler(this.BtnBackword_MouseLeave);
            // 
            // btnForward
            // 
            this.btnForward.BackColor = System.Drawing.Color.Transparent;
            this.btnForward.BackgroundImage = global::LabXpertDmuClient.Properties.Resources.TurnRightOnceAvailable;
            this.btnForward.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnForward.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(56)))), ((int)(((byte)(176)))), ((int)(((byte)(38)))));
            this.btnForward.ConstHeight = 34;
            this.btnForward.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnForward.FloatImg = global::LabXpertDmuClient.Properties.Resources.TurnRightOnceFloat;
            this.btnForward.FocusImg = global::LabXpertDmuClient.Properties.Resources.TurnRightOncefocus;
            this.btnForward.ForeColor = System.Drawing.Color.White;
            this.btnForward.Image = null;
            this.btnForward.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnForward.InvalidImg = global::LabXpertDmuClient.Properties.Resources.TurnRightOnceInvalid;
            this.btnForward.Location = new System.Drawing.Point(133, 28);
            this.btnForward.Margin = new System.Windows.Forms.Padding(0);
            this.btnForward.MaximumSize = new System.Drawing.Size(65, 36);
            this.btnForward.MinimumSize = new System.Drawing.Size(65, 36);
            this.btnForward.Name = "btnForward";
            this.btnForward.NormalImg = global::LabXpertDmuClient.Properties.Resources.TurnRightOnceAvailable;
            this.btnForward.PressedImg = global::LabXpertDmuClient.Properties.Resources.TurnRightOncePress;
            this.btnForward.ShowBorder = false;
            this.btnForward.Size = new System.Drawing.Size(65, 36);
            this.btnForward.TabIndex = 0;
            this.btnForward.UseVisualStyleBackColor = true;
            this.btnForward.Click += new System.EventHandler(this.BtnForward_Click);
            this.btnForward.MouseEnter += new System.EventHandler(this.BtnForward_MouseEnter);
            this.btnForward.MouseLeave += new System.EventHandler(this.BtnForward_MouseLeave);
            // 
            // lblSign
            // 
            this.lblSign.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(211)))), ((int)(((byte)(222)))), ((int)(((byte)(233)))));
            this.lblSign.Location = new System.Drawing.Point(382, 33);
            this.lblSign.Name = "lblSign";
            this.lblSign.Size = new System.Drawing.Size(100, 350);
            this.lblSign.TabIndex = 9;
            this.lblSign.Paint += new System.Windows.Forms.PaintEventHandler(this.LblSign_Paint);
            // 
            // d3DPicBox
            // 
            this.d3DPicBox.AutoRotary = false;
            this.d3DPicBox.BackColor = System.Drawing.Color.Black;
            this.d3DPicBox.CoordLineNameDrawInfo.OffsetDown = 0.05F;
            this.d3DPicBox.CoordLineNameDrawInfo.OffsetLeft = 0.4F;
            this.d3DPicBox.CoordLineNameDrawInfo.Zoom = 0.3F;
            this.d3DPicBox.IsSliderVisible = true;
            this.d3DPicBox.Location = new System.Drawing.Point(6, 33);
            this.d3DPicBox.Margin = new System.Windows.Forms.Padding(0);
            this.d3DPicBox.Name = "d3DPicBox";
            this.d3DPicBox.ScaleTextDrawInfo.OffsetDown = 0.3F;
            this.d3DPicBox.ScaleTextDrawInfo.OffsetLeft = 0.4F;
            this.d3DPicBox.ScaleTextDrawInfo.Zoom = 0.4F;
            this.d3DPicBox.ShowDiffText = false;
            this.d3DPicBox.Size = new System.Drawing.Size(377, 350);
            this.d3DPicBox.TabIndex = 5;
            this.d3DPicBox.XLine.Length = 6F;
            this.d3DPicBox.XLine.LineColor = System.Drawing.Color.Yellow;
            this.d3DPicBox.YLine.Length = 6F;
            this.d3DPicBox.YLine.LineColor = System.Drawing.Color.Red;
            this.d3DPicBox.ZLine.Length = 6F;
            this.d3DPicBox.ZLine.LineColor = System.Drawing.Color.Green;
            this.d3DPicBox.Load += new System.EventHandler(this.D3DPicBox_Load);
            // 
            // flpBtns
            // 
            this.flpBtns.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.flpBtns.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(211)))), ((int)(((byte)(222)))), ((int)(((byte)(233)))));
            this.flpBtns.Controls.Add(this.mrBtnBasoGhost);
            this.flpBtns.Controls.Add(this.mrBtnBaso);
            this.flpBtns.Controls.Add(this.mrBtnBasoWbc);
            this.flpBtns.Controls.Add(this.mrBtnDiffGhost);
            this.flpBtns.Controls.Add(this.mrBtnDiffLym);
            this.flpBtns.Controls.Add(this.mrBtnDiffMon);
            this.flpBtns.Controls.Add(this.mrBtnDiffEos);
            this.flpBtns.Controls.Add(this.mrBtnDiffNeu);
            this.flpBtns.Controls.Add(this.mrBtnDiffAly);
            this.flpBtns.Controls.Add(this.mrBtnDiffImm);
            this.flpBtns.Controls.Add(this.mrBtnDiffHf);
            this.flpBtns.Controls.Add(this.mrBtnDiffBaso);
            this.flpBtns.Controls.Add(this.mrBtnRetRbc);
            this.flpBtns.Controls.Add(this.mrBtnRetLfr);
            this.flpBtns.Controls.Add(this.mrBtnRetMfr);
            this.flpBtns.Controls.Add(this.mrBtnRetHfr);
            this.flpBtns.Controls.Add(this.mrBtnRetWbc);
            this.flpBtns.Controls.Add(this.mrBtnRetPlt);
            this.flpBtns.Controls.Add(this.mrBtnRetIpf);
            this.flpBtns.Controls.Add(this.mrBtnRetHipf);
            this.flpBtns.Controls.Add(this.mrBtnNrbcGhost);
            this.flpBtns.Controls.Add(this.mrBtnNrbc);
            this.flpBtns.Controls.Add(this.mrBtnNrbcWbc);
            this.flpBtns.Controls.Add(this.mrBtnNotype);
            this.flpBtns.Controls.Add(this.mrBtnWnbGhost);
            this.flpBtns.Controls.Add(this.mrBtnWnbWbc);
            this.flpBtns.Controls.Add(this.mrBtnWnbNrbc);
            this.flpBtns.Controls.Add(this.mrBtnWnbBaso);
            this.flpBtns.Controls.Add(this.mrBtnWnbLym);
            this.flpBtns.Location = new System.Drawing.Point(476, 33);
            this.flpBtns.Name = "flpBtns";
            this.flpBtns.Size = new System.Drawing.Size(82, 434);
            this.flpBtns.TabIndex = 28;
            // 
            // mrBtnBasoGhost
            // 
            this.mrBtnBasoGhost.AutoSize = true;
            this.mrBtnBasoGhost.BackColor = System.Drawing.Color.Transparent;
            this.mrBtnBasoGhost.BackgroundImage = global::LabXpertDmuClient.Properties.Resources.On_Available;
            this.mrBtnBasoGhost.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.mrBtnBasoGhost.ConstHeight = 24;
            this.mrBtnBasoGhost.FlatAppearance.BorderSize = 0;
            this.mrBtnBasoGhost.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.mrBtnBasoGhost.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.mrBtnBasoGhost.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.mrBtnBasoGhost.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.mrBtnBasoGhost.FloatImg = ((System.Drawing.Image)(resources.GetObject("mrBtnBasoGhost.FloatImg")));
            this.mrBtnBasoGhost.Image = null;
            this.mrBtnBasoGhost.InvalidImg = global::LabXpertDmuClient.Properties.Resources.On_Invalid;
            this.mrBtnBasoGhost.Location = new System.Drawing.Point(1, -2);
            this.mrBtnBasoGhost.Name = "mrBtnBasoGhost";
            this.mrBtnBasoGhost.NormalImg = global::LabXpertDmuClient.Properties.Resources.On_Available;
            this.mrBtnBasoGhost.PressedImg = ((System.Drawing.Image)(resources.GetObject("mrBtnBasoGhost.PressedImg")));
            this.mrBtnBasoGhost.Size = new System.Drawing.Size(60, 24);
            this.mrBtnBasoGhost.TabIndex = 0;
            this.mrBtnBasoGhost.Tag = "BasoGhost";
            this.mrBtnBasoGhost.UseVisualStyleBackColor = false;
            this.mrBtnBasoGhost.Visible = false;
            this.mrBtnBasoGhost.Click += new System.EventHandler(this.OnMrbtnClick);
            // 
            // mrBtnBaso
            // 
            this.mrBtnBaso.AutoSize = true;
            this.mrBtnBaso.BackColor = System.Drawing.Color.Transparent;
            this.mrBtnBaso.BackgroundImage = global::LabXpertDmuClient.Properties.Resources.On_Available;
            this.mrBtnBaso.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.mrBtnBaso.ConstHeight = 24;
            this.mrBtnBaso.FlatAppearance.BorderSize = 0;
            this.mrBtnBaso.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.mrBtnBaso.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.mrBtnBaso.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.mrBtnBaso.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.mrBtnBaso.FloatImg = ((System.Drawing.Image)(resources.GetObject("mrBtnBaso.FloatImg")));
            this.mrBtnBaso.Image = null;
            this.mrBtnBaso.InvalidImg = global::LabXpertDmuClient.Properties.Resources.On_Invalid;
            this.mrBtnBaso.Location = new System.Drawing.Point(1, 14);
            this.mrBtnBaso.Name = "mrBtnBaso";
            this.mrBtnBaso.NormalImg = global::LabXpertDmuClient.Properties.Resources.On_Available;
            this.mrBtnBaso.PressedImg = ((System.Drawing.Image)(resources.GetObject("mrBtnBaso.PressedImg")));
            this.mrBtnBaso.Size = new System.Drawing.Size(60, 24);
            this.mrBtnBaso.TabIndex = 1;
            this.mrBtnBaso.Tag = "Baso";
            this.mrBtnBaso.UseVisualStyleBackColor = false;
            this.mrBtnBaso.Visible = false;
            this.mrBtnBaso.Click += new System.EventHandler(this.OnMrbtnClick);
            // 
            // mrBtnBasoWbc
            // 
            this.mrBtnBasoWbc.AutoSize = true;
            this.mrBtnBasoWbc.BackColor = System.Drawing.Color.Transparent;
            this.mrBtnBasoWbc.BackgroundImage = global::LabXpertDmuClient.Properties.Resources.On_Available;
            this.mrBtnBasoWbc.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.mrBtnBasoWbc.ConstHeight = 24;
            this.mrBtnBasoWbc.FlatAppearance.BorderSize = 0;
            this.mrBtnBasoWbc.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.mrBtnBasoWbc.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.mrBtnBasoWbc.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.mrBtnBasoWbc.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.mrBtnBasoWbc.FloatImg = ((System.Drawing.Image)(resources.GetObject("mrBtnBasoWbc.FloatImg")));
            this.mrBtnBasoWbc.Image = null;
            this.mrBtnBasoWbc.InvalidImg = global::LabXpertDmuClient.Properties.Resources.On_Invalid;
            this.mrBtnBasoWbc.Location = new System.Drawing.Point(1, 28);
            this.mrBtnBasoWbc.Name = "mrBtnBasoWbc";
            this.mrBtnBasoWbc.NormalImg = global::LabXpertDmuClient.Properties.Resources.On_Available;
            this.mrBtnBasoWbc.PressedImg = ((System.Drawing.Image)(resources.GetObject("mrBtnBasoWbc.PressedImg")));
            this.mrBtnBasoWbc.Size = new System.Drawing.Size(60, 24);
            this.mrBtnBasoWbc.TabIndex = 2;
            this.mrBtnBasoWbc.Tag = "BasoWbc";
            this.mrBtnBasoWbc.UseVisualStyleBackColor = false;
            this.mrBtnBasoWbc.Visible = false;
            this.mrBtnBasoWbc.Click += new System.EventHandler(this.OnMrbtnClick);
            // 
            // mrBtnDiffGhost
            // 
            this.mrBtnDiffGhost.AutoSize = true;
            this.mrBtnDiffGhost.BackColor = System.Drawing.Color.Transparent;
            this.mrBtnDiffGhost.BackgroundImage = global::LabXpertDmuClient.Properties.Resources.On_Available;
            this.mrBtnDiffGhost.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.mrBtnDiffGhost.ConstHeight = 24;
            this.mrBtnDiffGhost.FlatAppearance.BorderSize = 0;
            this.mrBtnDiffGhost.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.mrBtnDiffGhost.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.mrBtnDiffGhost.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.mrBtnDiffGhost.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.mrBtnDiffGhost.FloatImg = ((System.Drawing.Image)(resources.GetObject("mrBtnDiffGhost.FloatImg")));
            this.mrBtnDiffGhost.Image = null;
            this.mrBtnDiffGhost.InvalidImg = global::LabXpertDmuClient.Properties.Resources.On_Invalid;
            this.mrBtnDiffGhost.Location = new System.Drawing.Point(1, 42);
            this.mrBtnDiffGhost.Name = "mrBtnDiffGhost";
            this.mrBtnDiffGhost.NormalImg = global::LabXpertDmuClient.Properties.Resources.On_Available;
            this.mrBtnDiffGhost.PressedImg = ((System.Drawing.Image)(resources.GetObject("mrBtnDiffGhost.PressedImg")));
            this.mrBtnDiffGhost.Size = new System.Drawing.Size(60, 24);
            this.mrBtnDiffGhost.TabIndex = 3;
            this.mrBtnDiffGhost.Tag = "DiffGhost";
            this.mrBtnDiffGhost.UseVisualStyleBackColor = false;
            this.mrBtnDiffGhost.Visible = false;
            this.mrBtnDiffGhost.Click += new System.EventHandler(this.OnMrbtnClick);
            // 
            // mrBtnDiffLym
            // 
            this.mrBtnDiffLym.AutoSize = true;
            this.mrBtnDiffLym.BackColor = System.Drawing.Color.Transparent;
            this.mrBtnDiffLym.BackgroundImage = global::LabXpertDmuClient.Properties.Resources.On_Available;
            this.mrBtnDiffLym.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.mrBtnDiffLym.ConstHeight = 24;
            this.mrBtnDiffLym.FlatAppearance.BorderSize = 0;
            this.mrBtnDiffLym.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.mrBtnDiffLym.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.mrBtnDiffLym.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.mrBtnDiffLym.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.mrBtnDiffLym.FloatImg = ((System.Drawing.Image)(resources.GetObject("mrBtnDiffLym.FloatImg")));
            this.mrBtnDiffLym.Image = null;
            this.mrBtnDiffLym.InvalidImg = global::LabXpertDmuClient.Properties.Resources.On_Invalid;
            this.mrBtnDiffLym.Location = new System.Drawing.Point(1, 56);
            this.mrBtnDiffLym.Name = "mrBtnDiffLym";
            this.mrBtnDiffLym.NormalImg = global::LabXpertDmuClient.Properties.Resources.On_Available;
            this.mrBtnDiffLym.PressedImg = ((System.Drawing.Image)(resources.GetObject("mrBtnDiffLym.PressedImg")));
            this.mrBtnDiffLym.Size = new System.Drawing.Size(60, 24);
            this.mrBtnDiffLym.TabIndex = 4;
            this.mrBtnDiffLym.Tag = "DiffLym";
            this.mrBtnDiffLym.UseVisualStyleBackColor = false;
            this.mrBtnDiffLym.Visible = false;
            this.mrBtnDiffLym.Click += new System.EventHandler(this.OnMrbtnClick);
            // 
            // mrBtnDiffMon
            // 
            this.mrBtnDiffMon.AutoSize = true;
            this.mrBtnDiffMon.BackColor = System.Drawing.Color.Transparent;
            this.mrBtnDiffMon.BackgroundImage = global::LabXpertDmuClient.Properties.Resources.On_Available;
            this.mrBtnDiffMon.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.mrBtnDiffMon.ConstHeight = 24;
            this.mrBtnDiffMon.FlatAppearance.BorderSize = 0;
            this.mrBtnDiffMon.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.mrBtnDiffMon.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.mrBtnDiffMon.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.mrBtnDiffMon.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.mrBtnDiffMon.FloatImg = ((System.Drawing.Image)(resources.GetObject("mrBtnDiffMon.FloatImg")));
            this.mrBtnDiffMon.Image = null;
            this.mrBtnDiffMon.InvalidImg = global::LabXpertDmuClient.Properties.Resources.On_Invalid;
            this.mrBtnDiffMon.Location = new System.Drawing.Point(1, 70);
            this.mrBtnDiffMon.Name = "mrBtnDiffMon";
            this.mrBtnDiffMon.NormalImg = global::LabXpertDmuClient.Properties.Resources.On_Available;
            this.mrBtnDiffMon.PressedImg = ((System.Drawing.Image)(resources.GetObject("mrBtnDiffMon.PressedImg")));
            this.mrBtnDiffMon.Size = new System.Drawing.Size(60, 24);
            this.mrBtnDiffMon.TabIndex = 5;
            this.mrBtnDiffMon.Tag = "DiffMon";
            this.mrBtnDiffMon.UseVisualStyleBackColor = false;
            this.mrBtnDiffMon.Visible = false;
            this.mrBtnDiffMon.Click += new System.EventHandler(this.OnMrbtnClick);
            // 
            // mrBtnDiffEos
            // 
            this.mrBtnDiffEos.AutoSize = true;
            this.mrBtnDiffEos.BackColor = System.Drawing.Color.Transparent;
            this.mrBtnDiffEos.BackgroundImage = global::LabXpertDmuClient.Properties.Resources.On_Available;
            this.mrBtnDiffEos.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.mrBtnDiffEos.ConstHeight = 24;
            this.mrBtnDiffEos.FlatAppearance.BorderSize = 0;
            this.mrBtnDiffEos.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.mrBtnDiffEos.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.mrBtnDiffEos.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.mrBtnDiffEos.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.mrBtnDiffEos.FloatImg = ((System.Drawing.Image)(resources.GetObject("mrBtnDiffEos.FloatImg")));
            this.mrBtnDiffEos.Image = null;
            this.mrBtnDiffEos.InvalidImg = global::LabXpertDmuClient.Properties.Resources.On_Invalid;
            this.mrBtnDiffEos.Location = new System.Drawing.Point(1, 84);
            this.mrBtnDiffEos.Name = "mrBtnDiffEos";
            this.mrBtnDiffEos.NormalImg = global::LabXpertDmuClient.Properties.Resources.On_Available;
            this.mrBtnDiffEos.PressedImg = ((System.Drawing.Image)(resources.GetObject("mrBtnDiffEos.PressedImg")));
            this.mrBtnDiffEos.Size = new System.Drawing.Size(60, 24);
            this.mrBtnDiffEos.TabIndex = 6;
            this.mrBtnDiffEos.Tag = "DiffEos";
            this.mrBtnDiffEos.UseVisualStyleBackColor = false;
            this.mrBtnDiffEos.Visible = false;
            this.mrBtnDiffEos.Click += new System.EventHandler(this.OnMrbtnClick);
            // 
            // mrBtnDiffNeu
            // 
            this.mrBtnDiffNeu.AutoSize = true;
            this.mrBtnDiffNeu.BackColor = System.Drawing.Color.Transparent;
            this.mrBtnDiffNeu.BackgroundImage = global::LabXpertDmuClient.Properties.Resources.On_Available;
            this.mrBtnDiffNeu.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.mrBtnDiffNeu.ConstHeight = 24;
            this.mrBtnDiffNeu.FlatAppearance.BorderSize = 0;
            this.mrBtnDiffNeu.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.mrBtnDiffNeu.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.mrBtnDiffNeu.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.mrBtnDiffNeu.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.mrBtnDiffNeu.FloatImg = ((System.Drawing.Image)(resources.GetObject("mrBtnDiffNeu.FloatImg")));
            this.mrBtnDiffNeu.Image = null;
            this.mrBtnDiffNeu.InvalidImg = global::LabXpertDmuClient.Properties.Resources.On_Invalid;
            this.mrBtnDiffNeu.Location = new System.Drawing.Point(1, 98);
            this.mrBtnDiffNeu.Name = "mrBtnDiffNeu";
            this.mrBtnDiffNeu.NormalImg = global::LabXpertDmuClient.Properties.Resources.On_Available;
            this.mrBtnDiffNeu.PressedImg = ((System.Drawing.Image)(resources.GetObject("mrBtnDiffNeu.PressedImg")));
            this.mrBtnDiffNeu.Size = new System.Drawing.Size(60, 24);
            this.mrBtnDiffNeu.TabIndex = 7;
            this.mrBtnDiffNeu.Tag = "DiffNeu";
            this.mrBtnDiffNeu.UseVisualStyleBackColor = false;
            this.mrBtnDiffNeu.Visible = false;
            this.mrBtnDiffNeu.Click += new System.EventHandler(this.OnMrbtnClick);
            // 
            // mrBtnDiffAly
            // 
            this.mrBtnDiffAly.AutoSize = true;
            this.mrBtnDiffAly.BackColor = System.Drawing.Color.Transparent;
            this.mrBtnDiffAly.BackgroundImage = global::LabXpertDmuClient.Properties.Resources.On_Available;
            this.mrBtnDiffAly.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.mrBtnDiffAly.ConstHeight = 24;
            this.mrBtnDiffAly.FlatAppearance.BorderSize = 0;
            this.mrBtnDiffAly.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.mrBtnDiffAly.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.mrBtnDiffAly.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.mrBtnDiffAly.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.mrBtnDiffAly.FloatImg = ((System.Drawing.Image)(resources.GetObject("mrBtnDiffAly.FloatImg")));
            this.mrBtnDiffAly.Image = null;
            this.mrBtnDiffAly.InvalidImg = global::LabXpertDmuClient.Properties.Resources.On_Invalid;
            this.mrBtnDiffAly.Location = new System.Drawing.Point(1, 112);
            this.mrBtnDiffAly.Name = "mrBtnDiffAly";
            this.mrBtnDiffAly.NormalImg = global::LabXpertDmuClient.Properties.Resources.On_Available;
            this.mrBtnDiffAly.PressedImg = ((System.Drawing.Image)(resources.GetObject("mrBtnDiffAly.PressedImg")));
            this.mrBtnDiffAly.Size = new System.Drawing.Size(60, 24);
            this.mrBtnDiffAly.TabIndex = 8;
            this.mrBtnDiffAly.Tag = "DiffAly";
            this.mrBtnDiffAly.UseVisualStyleBackColor = false;
            this.mrBtnDiffAly.Visible = false;
            this.mrBtnDiffAly.Click += new System.EventHandler(this.OnMrbtnClick);
            // 
            // mrBtnDiffImm
            // 
            this.mrBtnDiffImm.AutoSize = true;
            this.mrBtnDiffImm.BackColor = System.Drawing.Color.Transparent;
            this.mrBtnDiffImm.BackgroundImage = global::LabXpertDmuClient.Properties.Resources.On_Available;
            this.mrBtnDiffImm.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.mrBtnDiffImm.ConstHeight = 24;
            this.mrBtnDiffImm.FlatAppearance.BorderSize = 0;
            this.mrBtnDiffImm.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.mrBtnDiffImm.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.mrBtnDiffImm.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.mrBtnDiffImm.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.mrBtnDiffImm.FloatImg = ((System.Drawing.Image)(resources.GetObject("mrBtnDiffImm.FloatImg")));
            this.mrBtnDiffImm.Image = null;
            this.mrBtnDiffImm.InvalidImg = global::LabXpertDmuClient.Properties.Resources.On_Invalid;
            this.mrBtnDiffImm.Location = new System.Drawing.Point(1, 126);
            this.mrBtnDiffImm.Name = "mrBtnDiffImm";
            this.mrBtnDiffImm.NormalImg = global::LabXpertDmuClient.Properties.Resources.On_Available;
            this.mrBtnDiffImm.PressedImg = ((System.Drawing.Image)(resources.GetObject("mrBtnDiffImm.PressedImg")));
            this.mrBtnDiffImm.Size = new System.Drawing.Size(60, 24);
            this.mrBtnDiffImm.TabIndex = 9;
            this.mrBtnDiffImm.Tag = "DiffImm";
            this.mrBtnDiffImm.UseVisualStyleBackColor = false;
            this.mrBtnDiffImm.Visible = false;
            this.mrBtnDiffImm.Click += new System.EventHandler(this.OnMrbtnClick);
            // 
            // mrBtnDiffHf
            // 
            this.mrBtnDiffHf.AutoSize = true;
            this.mrBtnDiffHf.BackColor = System.Drawing.Color.Transparent;
            this.mrBtnDiffHf.BackgroundImage = global::LabXpertDmuClient.Properties.Resources.On_Available;
            this.mrBtnDiffHf.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.mrBtnDiffHf.ConstHeight = 24;
            this.mrBtnDiffHf.FlatAppearance.BorderSize = 0;
            this.mrBtnDiffHf.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.mrBtnDiffHf.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.mrBtnDiffHf.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.mrBtnDiffHf.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.mrBtnDiffHf.FloatImg = ((System.Drawing.Image)(resources.GetObject("mrBtnDiffHf.FloatImg")));
            this.mrBtnDiffHf.Image = null;
            this.mrBtnDiffHf.InvalidImg = global::LabXpertDmuClient.Properties.Resources.On_Invalid;
            this.mrBtnDiffHf.Location = new System.Drawing.Point(1, 136);
            this.mrBtnDiffHf.Name = "mrBtnDiffHf";
            this.mrBtnDiffHf.NormalImg = global::LabXpertDmuClient.Properties.Resources.On_Available;
            this.mrBtnDiffHf.PressedImg = ((System.Drawing.Image)(resources.GetObject("mrBtnDiffHf.PressedImg")));
            this.mrBtnDiffHf.Size = new System.Drawing.Size(60, 24);
            this.mrBtnDiffHf.TabIndex = 10;
            this.mrBtnDiffHf.Tag = "DiffHf";
            this.mrBtnDiffHf.UseVisualStyleBackColor = false;
            this.mrBtnDiffHf.Visible = false;
            this.mrBtnDiffHf.Click += new System.EventHandler(this.OnMrbtnClick);
            // 
            // mrBtnDiffBaso
            // 
            this.mrBtnDiffBaso.AutoSize = true;
            this.mrBtnDiffBaso.BackColor = System.Drawing.Color.Transparent;
            this.mrBtnDiffBaso.BackgroundImage = global::LabXpertDmuClient.Properties.Resources.On_Available;
            this.mrBtnDiffBaso.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.mrBtnDiffBaso.ConstHeight = 24;
            this.mrBtnDiffBaso.FlatAppearance.BorderSize = 0;
            this.mrBtnDiffBaso.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.mrBtnDiffBaso.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.mrBtnDiffBaso.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.mrBtnDiffBaso.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.mrBtnDiffBaso.FloatImg = ((System.Drawing.Image)(resources.GetObject("mrBtnDiffBaso.FloatImg")));
            this.mrBtnDiffBaso.Image = null;
            this.mrBtnDiffBaso.InvalidImg = global::LabXpertDmuClient.Properties.Resources.On_Invalid;
            this.mrBtnDiffBaso.Location = new System.Drawing.Point(1, 146);
            this.mrBtnDiffBaso.Name = "mrBtnDiffBaso";
            this.mrBtnDiffBaso.NormalImg = global::LabXpertDmuClient.Properties.Resources.On_Available;
            this.mrBtnDiffBaso.PressedImg = ((System.Drawing.Image)(resources.GetObject("mrBtnDiffBaso.PressedImg")));
            this.mrBtnDiffBaso.Size = new System.Drawing.Size(60, 24);
            this.mrBtnDiffBaso.TabIndex = 27;
            this.mrBtnDiffBaso.Tag = "DiffBaso";
            this.mrBtnDiffBaso.UseVisualStyleBackColor = false;
            this.mrBtnDiffBaso.Visible = false;
            this.mrBtnDiffBaso.Click += new System.EventHandler(this.OnMrbtnClick);
            // 
            // mrBtnRetRbc
            // 
            this.mrBtnRetRbc.AutoSize = true;
            this.mrBtnRetRbc.BackColor = System.Drawing.Color.Transparent;
            this.mrBtnRetRbc.BackgroundImage = global::LabXpertDmuClient.Properties.Resources.On_Available;
            this.mrBtnRetRbc.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.mrBtnRetRbc.ConstHeight = 24;
            this.mrBtnRetRbc.FlatAppearance.BorderSize = 0;
            this.mrBtnRetRbc.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.mrBtnRetRbc.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.mrBtnRetRbc.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.mrBtnRetRbc.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.mrBtnRetRbc.FloatImg = ((System.Drawing.Image)(resources.GetObject("mrBtnRetRbc.FloatImg")));
            this.mrBtnRetRbc.Image = null;
            this.mrBtnRetRbc.InvalidImg = global::LabXpertDmuClient.Properties.Resources.On_Invalid;
            this.mrBtnRetRbc.Location = new System.Drawing.Point(1, 158);
            this.mrBtnRetRbc.Name = "mrBtnRetRbc";
            this.mrBtnRetRbc.NormalImg = global::LabXpertDmuClient.Properties.Resources.On_Available;
            this.mrBtnRetRbc.PressedImg = ((System.Drawing.Image)(resources.GetObject("mrBtnRetRbc.PressedImg")));
            this.mrBtnRetRbc.Size = new System.Drawing.Size(60, 24);
            this.mrBtnRetRbc.TabIndex = 11;
            this.mrBtnRetRbc.Tag = "RetRbc";
            this.mrBtnRetRbc.UseVisualStyleBackColor = false;
            this.mrBtnRetRbc.Visible = false;
            this.mrBtnRetRbc.Click += new System.EventHandler(this.OnMrbtnClick);
            // 
            // mrBtnRetLfr
            // 
            this.mrBtnRetLfr.AutoSize = true;
            this.mrBtnRetLfr.BackColor = System.Drawing.Color.Transparent;
            this.mrBtnRetLfr.BackgroundImage = global::LabXpertDmuClient.Properties.Resources.On_Available;
            this.mrBtnRetLfr.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.mrBtnRetLfr.ConstHeight = 24;
            this.mrBtnRetLfr.FlatAppearance.BorderSize = 0;
            this.mrBtnRetLfr.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.mrBtnRetLfr.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.mrBtnRetLfr.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.mrBtnRetLfr.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.mrBtnRetLfr.FloatImg = ((System.Drawing.Image)(resources.GetObject("mrBtnRetLfr.FloatImg")));
            this.mrBtnRetLfr.Image = null;
            this.mrBtnRetLfr.InvalidImg = global::LabXpertDmuClient.Properties.Resources.On_Invalid;
            this.mrBtnRetLfr.Location = new System.Drawing.Point(1, 168);
            this.mrBtnRetLfr.Name = "mrBtnRetLfr";
            this.mrBtnRetLfr.NormalImg = global::LabXpertDmuClient.Properties.Resources.On_Available;
            this.mrBtnRetLfr.PressedImg = ((System.Drawing.Image)(resources.GetObject("mrBtnRetLfr.PressedImg")));
            this.mrBtnRetLfr.Size = new System.Drawing.Size(60, 24);
            this.mrBtnRetLfr.TabIndex = 12;
            this.mrBtnRetLfr.Tag = "RetLfr";
            this.mrBtnRetLfr.UseVisualStyleBackColor = false;
            this.mrBtnRetLfr.Visible = false;
            this.mrBtnRetLfr.Click += new System.EventHandler(this.OnMrbtnClick);
            // 
            // mrBtnRetMfr
            // 
            this.mrBtnRetMfr.AutoSize = true;
            this.mrBtnRetMfr.BackColor = System.Drawing.Color.Transparent;
            this.mrBtnRetMfr.BackgroundImage = global::LabXpertDmuClient.Properties.Resources.On_Available;
            this.mrBtnRetMfr.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.mrBtnRetMfr.ConstHeight = 24;
            this.mrBtnRetMfr.FlatAppearance.BorderSize = 0;
            this.mrBtnRetMfr.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.mrBtnRetMfr.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.mrBtnRetMfr.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.mrBtnRetMfr.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.mrBtnRetMfr.FloatImg = ((System.Drawing.Image)(resources.GetObject("mrBtnRetMfr.FloatImg")));
            this.mrBtnRetMfr.Image = null;
            this.mrBtnRetMfr.InvalidImg = global::LabXpertDmuClient.Properties.Resources.On_Invalid;
            this.mrBtnRetMfr.Location = new System.Drawing.Point(1, 182);
            this.mrBtnRetMfr.Name = "mrBtnRetMfr";
            this.mrBtnRetMfr.NormalImg = global::LabXpertDmuClient.Properties.Resources.On_Available;
            this.mrBtnRetMfr.PressedImg = ((System.Drawing.Image)(resources.GetObject("mrBtnRetMfr.PressedImg")));
            this.mrBtnRetMfr.Size = new System.Drawing.Size(60, 24);
            this.mrBtnRetMfr.TabIndex = 13;
            this.mrBtnRetMfr.Tag = "RetMfr";
            this.mrBtnRetMfr.UseVisualStyleBackColor = false;
            this.mrBtnRetMfr.Visible = false;
            this.mrBtnRetMfr.Click += new System.EventHandler(this.OnMrbtnClick);
            // 
            // mrBtnRetHfr
            // 
            this.mrBtnRetHfr.AutoSize = true;
            this.mrBtnRetHfr.BackColor = System.Drawing.Color.Transparent;
            this.mrBtnRetHfr.BackgroundImage = global::LabXpertDmuClient.Properties.Resources.On_Available;
            this.mrBtnRetHfr.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.mrBtnRetHfr.ConstHeight = 24;
            this.mrBtnRetHfr.FlatAppearance.BorderSize = 0;
            this.mrBtnRetHfr.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.mrBtnRetHfr.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.mrBtnRetHfr.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.mrBtnRetHfr.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.mrBtnRetHfr.FloatImg = ((System.Drawing.Image)(resources.GetObject("mrBtnRetHfr.FloatImg")));
            this.mrBtnRetHfr.Image = null;
            this.mrBtnRetHfr.InvalidImg = global::LabXpertDmuClient.Properties.Resources.On_Invalid;
            this.mrBtnRetHfr.Location = new System.Drawing.Point(1, 196);
            this.mrBtnRetHfr.Name = "mrBtnRetHfr";
            this.mrBtnRetHfr.NormalImg = global::LabXpertDmuClient.Properties.Resources.On_Available;
            this.mrBtnRetHfr.PressedImg = ((System.Drawing.Image)(resources.GetObject("mrBtnRetHfr.PressedImg")));
            this.mrBtnRetHfr.Size = new System.Drawing.Size(60, 24);
            this.mrBtnRetHfr.TabIndex = 14;
            this.mrBtnRetHfr.Tag = "RetHfr";
            this.mrBtnRetHfr.UseVisualStyleBackColor = false;
            this.mrBtnRetHfr.Visible = false;
            this.mrBtnRetHfr.Click += new System.EventHandler(this.OnMrbtnClick);
            // 
            // mrBtnRetWbc
            // 
            this.mrBtnRetWbc.AutoSize = true;
            this.mrBtnRetWbc.BackColor = System.Drawing.Color.Transparent;
            this.mrBtnRetWbc.BackgroundImage = global::LabXpertDmuClient.Properties.Resources.On_Available;
            this.mrBtnRetWbc.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.mrBtnRetWbc.ConstHeight = 24;
            this.mrBtnRetWbc.FlatAppearance.BorderSize = 0;
            this.mrBtnRetWbc.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.mrBtnRetWbc.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.mrBtnRetWbc.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.mrBtnRetWbc.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.mrBtnRetWbc.FloatImg = ((System.Drawing.Image)(resources.GetObject("mrBtnRetWbc.FloatImg")));
            this.mrBtnRetWbc.Image = null;
            this.mrBtnRetWbc.InvalidImg = global::LabXpertDmuClient.Properties.Resources.On_Invalid;
            this.mrBtnRetWbc.Location = new System.Drawing.Point(1, 210);
            this.mrBtnRetWbc.Name = "mrBtnRetWbc";
            this.mrBtnRetWbc.NormalImg = global::LabXpertDmuClient.Properties.Resources.On_Available;
            this.mrBtnRetWbc.PressedImg = ((System.Drawing.Image)(resources.GetObject("mrBtnRetWbc.PressedImg")));
            this.mrBtnRetWbc.Size = new System.Drawing.Size(60, 24);
            this.mrBtnRetWbc.TabIndex = 15;
            this.mrBtnRetWbc.Tag = "RetWbc";
            this.mrBtnRetWbc.UseVisualStyleBackColor = false;
            this.mrBtnRetWbc.Visible = false;
            this.mrBtnRetWbc.Click += new System.EventHandler(this.OnMrbtnClick);
            // 
            // mrBtnRetPlt
            // 
            this.mrBtnRetPlt.AutoSize = true;
            this.mrBtnRetPlt.BackColor = System.Drawing.Color.Transparent;
            this.mrBtnRetPlt.BackgroundImage = global::LabXpertDmuClient.Properties.Resources.On_Available;
            this.mrBtnRetPlt.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.mrBtnRetPlt.ConstHeight = 24;
            this.mrBtnRetPlt.FlatAppearance.BorderSize = 0;
            this.mrBtnRetPlt.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.mrBtnRetPlt.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.mrBtnRetPlt.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.mrBtnRetPlt.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.mrBtnRetPlt.FloatImg = ((System.Drawing.Image)(resources.GetObject("mrBtnRetPlt.FloatImg")));
            this.mrBtnRetPlt.Image = null;
            this.mrBtnRetPlt.InvalidImg = global::LabXpertDmuClient.Properties.Resources.On_Invalid;
            this.mrBtnRetPlt.Location = new System.Drawing.Point(1, 224);
            this.mrBtnRetPlt.Name = "mrBtnRetPlt";
            this.mrBtnRetPlt.NormalImg = global::LabXpertDmuClient.Properties.Resources.On_Available;
            this.mrBtnRetPlt.PressedImg = ((System.Drawing.Image)(resources.GetObject("mrBtnRetPlt.PressedImg")));
            this.mrBtnRetPlt.Size = new System.Drawing.Size(60, 24);
            this.mrBtnRetPlt.TabIndex = 16;
            this.mrBtnRetPlt.Tag = "RetPlt";
            this.mrBtnRetPlt.UseVisualStyleBackColor = false;
            this.mrBtnRetPlt.Visible = false;
            this.mrBtnRetPlt.Click += new System.EventHandler(this.OnMrbtnClick);
            // 
            // mrBtnRetIpf
            // 
            this.mrBtnRetIpf.AutoSize = true;
            this.mrBtnRetIpf.BackColor = System.Drawing.Color.Transparent;
            this.mrBtnRetIpf.BackgroundImage = global::LabXpertDmuClient.Properties.Resources.On_Available;
            this.mrBtnRetIpf.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.mrBtnRetIpf.ConstHeight = 24;
            this.mrBtnRetIpf.FlatAppearance.BorderSize = 0;
            this.mrBtnRetIpf.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.mrBtnRetIpf.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.mrBtnRetIpf.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.mrBtnRetIpf.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.mrBtnRetIpf.FloatImg = ((System.Drawing.Image)(resources.GetObject("mrBtnRetIpf.FloatImg")));
            this.mrBtnRetIpf.Image = null;
            this.mrBtnRetIpf.InvalidImg = global::LabXpertDmuClient.Properties.Resources.On_Invalid;
            this.mrBtnRetIpf.Location = new System.Drawing.Point(1, 238);
            this.mrBtnRetIpf.Name = "mrBtnRetIpf";
            this.mrBtnRetIpf.NormalImg = global::LabXpertDmuClient.Properties.Resources.On_Available;
            this.mrBtnRetIpf.PressedImg = ((System.Drawing.Image)(resources.GetObject("mrBtnRetIpf.PressedImg")));
            this.mrBtnRetIpf.Size = new System.Drawing.Size(60, 24);
            this.mrBtnRetIpf.TabIndex = 17;
            this.mrBtnRetIpf.Tag = "RetIpf";
            this.mrBtnRetIpf.UseVisualStyleBackColor = false;
            this.mrBtnRetIpf.Visible = false;
            this.mrBtnRetIpf.Click += new System.EventHandler(this.OnMrbtnClick);
            // 
            // mrBtnRetHipf
            // 
            this.mrBtnRetHipf.AutoSize = true;
            this.mrBtnRetHipf.BackColor = System.Drawing.Color.Transparent;
            this.mrBtnRetHipf.BackgroundImage = global::LabXpertDmuClient.Properties.Resources.On_Available;
            this.mrBtnRetHipf.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.mrBtnRetHipf.ConstHeight = 24;
            this.mrBtnRetHipf.FlatAppearance.BorderSize = 0;
            this.mrBtnRetHipf.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.mrBtnRetHipf.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.mrBtnRetHipf.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.mrBtnRetHipf.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.mrBtnRetHipf.FloatImg = ((System.Drawing.Image)(resources.GetObject("mrBtnRetHipf.FloatImg")));
            this.mrBtnRetHipf.Image = null;
            this.mrBtnRetHipf.InvalidImg = global::LabXpertDmuClient.Properties.Resources.On_Invalid;
            this.mrBtnRetHipf.Location = new System.Drawing.Point(1, 261);
            this.mrBtnRetHipf.Name = "mrBtnRetHipf";
            this.mrBtnRetHipf.NormalImg = global::LabXpertDmuClient.Properties.Resources.On_Available;
            this.mrBtnRetHipf.PressedImg = ((System.Drawing.Image)(resources.GetObject("mrBtnRetHipf.PressedImg")));
            this.mrBtnRetHipf.Size = new System.Drawing.Size(60, 24);
            this.mrBtnRetHipf.TabIndex = 26;
            this.mrBtnRetHipf.Tag = "RetHipf";
            this.mrBtnRetHipf.UseVisualStyleBackColor = false;
            this.mrBtnRetHipf.Visible = false;
            this.mrBtnRetHipf.Click += new System.EventHandler(this.OnMrbtnClick);
            // 
            // mrBtnNrbcGhost
            // 
            this.mrBtnNrbcGhost.AutoSize = true;
            this.mrBtnNrbcGhost.BackColor = System.Drawing.Color.Transparent;
            this.mrBtnNrbcGhost.BackgroundImage = global::LabXpertDmuClient.Properties.Resources.On_Available;
            this.mrBtnNrbcGhost.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.mrBtnNrbcGhost.ConstHeight = 24;
            this.mrBtnNrbcGhost.FlatAppearance.BorderSize = 0;
            this.mrBtnNrbcGhost.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.mrBtnNrbcGhost.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.mrBtnNrbcGhost.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.mrBtnNrbcGhost.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.mrBtnNrbcGhost.FloatImg = ((System.Drawing.Image)(resources.GetObject("mrBtnNrbcGhost.FloatImg")));
            this.mrBtnNrbcGhost.Image = null;
            this.mrBtnNrbcGhost.InvalidImg = global::LabXpertDmuClient.Properties.Resources.On_Invalid;
            this.mrBtnNrbcGhost.Location = new System.Drawing.Point(1, 284);
            this.mrBtnNrbcGhost.Name = "mrBtnNrbcGhost";
            this.mrBtnNrbcGhost.NormalImg = global::LabXpertDmuClient.Properties.Resources.On_Available;
            this.mrBtnNrbcGhost.PressedImg = ((System.Drawing.Image)(resources.GetObject("mrBtnNrbcGhost.PressedImg")));
            this.mrBtnNrbcGhost.Size = new System.Drawing.Size(60, 24);
            this.mrBtnNrbcGhost.TabIndex = 18;
            this.mrBtnNrbcGhost.Tag = "NrbcGhost";
            this.mrBtnNrbcGhost.UseVisualStyleBackColor = false;
            this.mrBtnNrbcGhost.Visible = false;
            this.mrBtnNrbcGhost.Click += new System.EventHandler(this.OnMrbtnClick);
            // 
            // mrBtnNrbc
            // 
            this.mrBtnNrbc.AutoSize = true;
            this.mrBtnNrbc.BackColor = System.Drawing.Color.Transparent;
            this.mrBtnNrbc.BackgroundImage = global::LabXpertDmuClient.Properties.Resources.On_Available;
            this.mrBtnNrbc.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.mrBtnNrbc.ConstHeight = 24;
            this.mrBtnNrbc.FlatAppearance.BorderSize = 0;
            this.mrBtnNrbc.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.mrBtnNrbc.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.mrBtnNrbc.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.mrBtnNrbc.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.mrBtnNrbc.FloatImg = ((System.Drawing.Image)(resources.GetObject("mrBtnNrbc.FloatImg")));
            this.mrBtnNrbc.Image = null;
            this.mrBtnNrbc.InvalidImg = global::LabXpertDmuClient.Properties.Resources.On_Invalid;
            this.mrBtnNrbc.Location = new System.Drawing.Point(1, 298);
            this.mrBtnNrbc.Name = "mrBtnNrbc";
            this.mrBtnNrbc.NormalImg = global::LabXpertDmuClient.Properties.Resources.On_Available;
            this.mrBtnNrbc.PressedImg = ((System.Drawing.Image)(resources.GetObject("mrBtnNrbc.PressedImg")));
            this.mrBtnNrbc.Size = new System.Drawing.Size(60, 24);
            this.mrBtnNrbc.TabIndex = 19;
            this.mrBtnNrbc.Tag = "Nrbc";
            this.mrBtnNrbc.UseVisualStyleBackColor = false;
            this.mrBtnNrbc.Visible = false;
            this.mrBtnNrbc.Click += new System.EventHandler(this.OnMrbtnClick);
            // 
            // mrBtnNrbcWbc
            // 
            this.mrBtnNrbcWbc.AutoSize = true;
            this.mrBtnNrbcWbc.BackColor = System.Drawing.Color.Transparent;
            this.mrBtnNrbcWbc.BackgroundImage = global::LabXpertDmuClient.Properties.Resources.On_Available;
            this.mrBtnNrbcWbc.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.mrBtnNrbcWbc.ConstHeight = 24;
            this.mrBtnNrbcWbc.FlatAppearance.BorderSize = 0;
            this.mrBtnNrbcWbc.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.mrBtnNrbcWbc.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.mrBtnNrbcWbc.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.mrBtnNrbcWbc.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.mrBtnNrbcWbc.FloatImg = ((System.Drawing.Image)(resources.GetObject("mrBtnNrbcWbc.FloatImg")));
            this.mrBtnNrbcWbc.Image = null;
            this.mrBtnNrbcWbc.InvalidImg = global::LabXpertDmuClient.Properties.Resources.On_Invalid;
            this.mrBtnNrbcWbc.Location = new System.Drawing.Point(1, 312);
            this.mrBtnNrbcWbc.Name = "mrBtnNrbcWbc";
            this.mrBtnNrbcWbc.NormalImg = global::LabXpertDmuClient.Properties.Resources.On_Available;
            this.mrBtnNrbcWbc.PressedImg = ((System.Drawing.Image)(resources.GetObject("mrBtnNrbcWbc.PressedImg")));
            this.mrBtnNrbcWbc.Size = new System.Drawing.Size(60, 24);
            this.mrBtnNrbcWbc.TabIndex = 20;
            this.mrBtnNrbcWbc.Tag = "NrbcWbc";
            this.mrBtnNrbcWbc.UseVisualStyleBackColor = false;
            this.mrBtnNrbcWbc.Visible = false;
            this.mrBtnNrbcWbc.Click += new System.EventHandler(this.OnMrbtnClick);
            // 
            // mrBtnNotype
            // 
            this.mrBtnNotype.AutoSize = true;
            this.mrBtnNotype.BackColor = System.Drawing.Color.Transparent;
            this.mrBtnNotype.BackgroundImage = global::LabXpertDmuClient.Properties.Resources.On_Available;
            this.mrBtnNotype.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.mrBtnNotype.ConstHeight = 24;
            this.mrBtnNotype.FlatAppearance.BorderSize = 0;
            this.mrBtnNotype.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.mrBtnNotype.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.mrBtnNotype.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.mrBtnNotype.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.mrBtnNotype.FloatImg = ((System.Drawing.Image)(resources.GetObject("mrBtnNotype.FloatImg")));
            this.mrBtnNotype.Image = null;
            this.mrBtnNotype.InvalidImg = global::LabXpertDmuClient.Properties.Resources.On_Invalid;
            this.mrBtnNotype.Location = new System.Drawing.Point(1, 326);
            this.mrBtnNotype.Name = "mrBtnNotype";
            this.mrBtnNotype.NormalImg = global::LabXpertDmuClient.Properties.Resources.On_Available;
            this.mrBtnNotype.PressedImg = ((System.Drawing.Image)(resources.GetObject("mrBtnNotype.PressedImg")));
            this.mrBtnNotype.Size = new System.Drawing.Size(60, 24);
            this.mrBtnNotype.TabIndex = 21;
            this.mrBtnNotype.Tag = "Notype";
            this.mrBtnNotype.UseVisualStyleBackColor = false;
            this.mrBtnNotype.Visible = false;
            this.mrBtnNotype.Click += new System.EventHandler(this.OnMrbtnClick);
            // 
            // mrBtnWnbGhost
            // 
            this.mrBtnWnbGhost.AutoSize = true;
            this.mrBtnWnbGhost.BackColor = System.Drawing.Color.Transparent;
            this.mrBtnWnbGhost.BackgroundImage = global::LabXpertDmuClient.Properties.Resources.On_Available;
            this.mrBtnWnbGhost.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.mrBtnWnbGhost.ConstHeight = 24;
            this.mrBtnWnbGhost.FlatAppearance.BorderSize = 0;
            this.mrBtnWnbGhost.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.mrBtnWnbGhost.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.mrBtnWnbGhost.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.mrBtnWnbGhost.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.mrBtnWnbGhost.FloatImg = ((System.Drawing.Image)(resources.GetObject("mrBtnWnbGhost.FloatImg")));
            this.mrBtnWnbGhost.Image = null;
            this.mrBtnWnbGhost.InvalidImg = global::LabXpertDmuClient.Properties.Resources.On_Invalid;
            this.mrBtnWnbGhost.Location = new System.Drawing.Point(1, 342);
            this.mrBtnWnbGhost.Name = "mrBtnWnbGhost";
            this.mrBtnWnbGhost.NormalImg = global::LabXpertDmuClient.Properties.Resources.On_Available;
            this.mrBtnWnbGhost.PressedImg = ((System.Drawing.Image)(resources.GetObject("mrBtnWnbGhost.PressedImg")));
            this.mrBtnWnbGhost.Size = new System.Drawing.Size(60, 24);
            this.mrBtnWnbGhost.TabIndex = 24;
            this.mrBtnWnbGhost.Tag = "WnbGhost";
            this.mrBtnWnbGhost.UseVisualStyleBackColor = false;
            this.mrBtnWnbGhost.Visible = false;
            this.mrBtnWnbGhost.Click += new System.EventHandler(this.OnMrbtnClick);
            // 
            // mrBtnWnbWbc
            // 
            this.mrBtnWnbWbc.AutoSize = true;
            this.mrBtnWnbWbc.BackColor = System.Drawing.Color.Transparent;
            this.mrBtnWnbWbc.BackgroundImage = global::LabXpertDmuClient.Properties.Resources.On_Available;
            this.mrBtnWnbWbc.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.mrBtnWnbWbc.ConstHeight = 24;
            this.mrBtnWnbWbc.FlatAppearance.BorderSize = 0;
            this.mrBtnWnbWbc.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.mrBtnWnbWbc.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.mrBtnWnbWbc.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.mrBtnWnbWbc.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.mrBtnWnbWbc.FloatImg = ((System.Drawing.Image)(resources.GetObject("mrBtnWnbWbc.FloatImg")));
            this.mrBtnWnbWbc.Image = null;
            this.mrBtnWnbWbc.InvalidImg = global::LabXpertDmuClient.Properties.Resources.On_Invalid;
            this.mrBtnWnbWbc.Location = new System.Drawing.Point(1, 359);
            this.mrBtnWnbWbc.Name = "mrBtnWnbWbc";
            this.mrBtnWnbWbc.NormalImg = global::LabXpertDmuClient.Properties.Resources.On_Available;
            this.mrBtnWnbWbc.PressedImg = ((System.Drawing.Image)(resources.GetObject("mrBtnWnbWbc.PressedImg")));
            this.mrBtnWnbWbc.Size = new System.Drawing.Size(60, 24);
            this.mrBtnWnbWbc.TabIndex = 25;
            this.mrBtnWnbWbc.Tag = "WnbWbc";
            this.mrBtnWnbWbc.UseVisualStyleBackColor = false;
            this.mrBtnWnbWbc.Visible = false;
            this.mrBtnWnbWbc.Click += new System.EventHandler(this.OnMrbtnClick);
            // 
            // mrBtnWnbNrbc
            // 
            this.mrBtnWnbNrbc.AutoSize = true;
            this.mrBtnWnbNrbc.BackColor = System.Drawing.Color.Transparent;
            this.mrBtnWnbNrbc.BackgroundImage = global::LabXpertDmuClient.Properties.Resources.On_Available;
            this.mrBtnWnbNrbc.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.mrBtnWnbNrbc.ConstHeight = 24;
            this.mrBtnWnbNrbc.FlatAppearance.BorderSize = 0;
            this.mrBtnWnbNrbc.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.mrBtnWnbNrbc.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.mrBtnWnbNrbc.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.mrBtnWnbNrbc.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.mrBtnWnbNrbc.FloatImg = ((System.Drawing.Image)(resources.GetObject("mrBtnWnbNrbc.FloatImg")));
            this.mrBtnWnbNrbc.Image = null;
            this.mrBtnWnbNrbc.InvalidImg = global::LabXpertDmuClient.Properties.Resources.On_Invalid;
            this.mrBtnWnbNrbc.Location = new System.Drawing.Point(1, 376);
            this.mrBtnWnbNrbc.Name = "mrBtnWnbNrbc";
            this.mrBtnWnbNrbc.NormalImg = global::LabXpertDmuClient.Properties.Resources.On_Available;
            this.mrBtnWnbNrbc.PressedImg = ((System.Drawing.Image)(resources.GetObject("mrBtnWnbNrbc.PressedImg")));
            this.mrBtnWnbNrbc.Size = new System.Drawing.Size(60, 24);
            this.mrBtnWnbNrbc.TabIndex = 22;
            this.mrBtnWnbNrbc.Tag = "WnbNrbc";
            this.mrBtnWnbNrbc.UseVisualStyleBackColor = false;
            this.mrBtnWnbNrbc.Visible = false;
            this.mrBtnWnbNrbc.Click += new System.EventHandler(this.OnMrbtnClick);
            // 
            // mrBtnWnbLym
            // 
            this.mrBtnWnbLym.AutoSize = true;
            this.mrBtnWnbLym.BackColor = System.Drawing.Color.Transparent;
            this.mrBtnWnbLym.BackgroundImage = global::LabXpertDmuClient.Properties.Resources.On_Available;
            this.mrBtnWnbLym.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.mrBtnWnbLym.ConstHeight = 24;
            this.mrBtnWnbLym.FlatAppearance.BorderSize = 0;
            this.mrBtnWnbLym.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.mrBtnWnbLym.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.mrBtnWnbLym.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.mrBtnWnbLym.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.mrBtnWnbLym.FloatImg = ((System.Drawing.Image)(resources.GetObject("mrBtnWnbLym.FloatImg")));
            this.mrBtnWnbLym.Image = null;
            this.mrBtnWnbLym.InvalidImg = global::LabXpertDmuClient.Properties.Resources.On_Invalid;
            this.mrBtnWnbLym.Location = new System.Drawing.Point(1, 398);
            this.mrBtnWnbLym.Name = "mrBtnWnbLym";
            this.mrBtnWnbLym.NormalImg = global::LabXpertDmuClient.Properties.Resources.On_Available;
            this.mrBtnWnbLym.PressedImg = ((System.Drawing.Image)(resources.GetObject("mrBtnWnbLym.PressedImg")));
            this.mrBtnWnbLym.Size = new System.Drawing.Size(60, 24);
            this.mrBtnWnbLym.TabIndex = 26;
            this.mrBtnWnbLym.Tag = "WnbLym";
            this.mrBtnWnbLym.UseVisualStyleBackColor = false;
            this.mrBtnWnbLym.Visible = false;
            this.mrBtnWnbLym.Click += new System.EventHandler(this.OnMrbtnClick);
            // 
            // mrBtnWnbBaso
            // 
            this.mrBtnWnbBaso.AutoSize = true;
            this.mrBtnWnbBaso.BackColor = System.Drawing.Color.Transparent;
            this.mrBtnWnbBaso.BackgroundImage = global::LabXpertDmuClient.Properties.Resources.On_Available;
            this.mrBtnWnbBaso.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.mrBtnWnbBaso.ConstHeight = 24;
            this.mrBtnWnbBaso.FlatAppearance.BorderSize = 0;
            this.mrBtnWnbBaso.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.mrBtnWnbBaso.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.mrBtnWnbBaso.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.mrBtnWnbBaso.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.mrBtnWnbBaso.FloatImg = ((System.Drawing.Image)(resources.GetObject("mrBtnWnbBaso.FloatImg")));
            this.mrBtnWnbBaso.Image = null;
            this.mrBtnWnbBaso.InvalidImg = global::LabXpertDmuClient.Properties.Resources.On_Invalid;
            this.mrBtnWnbBaso.Location = new System.Drawing.Point(1, 410);
            this.mrBtnWnbBaso.Name = "mrBtnWnbBaso";
            this.mrBtnWnbBaso.NormalImg = global::LabXpertDmuClient.Properties.Resources.On_Available;
            this.mrBtnWnbBaso.PressedImg = ((System.Drawing.Image)(resources.GetObject("mrBtnWnbBaso.PressedImg")));
            this.mrBtnWnbBaso.Size = new System.Drawing.Size(60, 24);
            this.mrBtnWnbBaso.TabIndex = 23;
            this.mrBtnWnbBaso.Tag = "WnbBaso";
            this.mrBtnWnbBaso.UseVisualStyleBackColor = false;
            this.mrBtnWnbBaso.Visible = false;
            this.mrBtnWnbBaso.Click += new System.EventHandler(this.OnMrbtnClick);
            // 
            // Show3DForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(566, 475);
            this.Controls.Add(this.lblSign);
            this.Controls.Add(this.d3DPicBox);
            this.Controls.Add(this.flpBtns);
            this.Controls.Add(this.panelOpt);
            this.Font = new System.Drawing.Font("微软雅黑", 12F);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = global::LabXpertDmuClient.Properties.Resources.LOGO1;
            this.Margin = new System.Windows.Forms.Padding(6, 5, 6, 5);
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(600, 475);
            this.MinimizeBox = false;
            this.Name = "Show3DForm";
            this.Padding = new System.Windows.Forms.Padding(4, 0, 4, 4);
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Show3DForm";
            this.Controls.SetChildIndex(this.panelOpt, 0);
            this.Controls.SetChildIndex(this.flpBtns, 0);
            this.Controls.SetChildIndex(this.d3DPicBox, 0);
            this.Controls.SetChildIndex(this.lblSign, 0);
            this.panelOpt.ResumeLayout(false);
            this.flpBtns.ResumeLayout(false);
            this.flpBtns.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
