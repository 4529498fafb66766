/*
 * Shows a live grid of instrument connection states, with one row per analyzer slot. The first
 * column shows the analyzer's control device or small line, and the later columns show each of its
 * IVDs. The analyzers array is the shared state: the constructor and a 2-second timer fetch it,
 * SetSize grows the form to fit it, and the panel's Paint handler draws from it. Closing the form
 * stops the timer. Dispose releases the font, brushes and string format built as fields.
 */
using System;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using Quavito.Hematology.PublicControls;
using Quavito.Hematology.Utility;

using Quavito.Hematology.CommonTypes;
namespace LabXpertDmuClient
{
    using Quavito.Hematology.LabXpertServices;
    public class IVDStateForm : MRFormFoundation
    {
        /// <summary>
        /// Width of images in the online, offline and none states; this value is also used as the
        /// drawn image height for every state.
        /// </summary>
        private const int IvdBmpWidthOnline = 30; //连接上在线的模块宽度。
        /// <summary>
        /// Width used only for DisMatch images.
        /// </summary>
        private const int IvdBmpWidthOffline = 50; //连接断开或者不匹配的模块宽度。
        private Font txtFont = LabXpertThemeManager.GetLanguageFont(11.0f, FontStyle.Bold, GraphicsUnit.Point);
        Brush txtBrushOn = new SolidBrush(Color.FromArgb(37, 48, 64));
        Brush txtBrushOff = new SolidBrush(Color.FromArgb(168, 172, 176));
        StringFormat sf = new StringFormat
        {
            Alignment = StringAlignment.Center
        };
        /// <summary>
        /// Latest snapshot from the service, replaced on each tick; it may be null, and the paint
        /// and sizing code then return early.
        /// </summary>
        AnalyzerInfo[] analyzers;
        Timer stateTimer = new Timer();
        /// <summary>
        /// Size of one grid cell in pixels; column 0 and every IVD column are this wide.
        /// </summary>
        int ivdWidth = 120;
        int ivdHeight = 90;


        public IVDStateForm()
        {
            InitializeComponent();

            // Loaded before SetSize so the first layout matches the data.
            analyzers = ClientServiceOP.Instance.AnalyzerManagerService.GetAnalyzers();

            SetSize();

            panel.Paint += new PaintEventHandler(Onpanel_Paint);
            this.FormClosing += new FormClosingEventHandler(OnFormClosing);
            stateTimer.Tick += new EventHandler(OnStateTimerTick);
            stateTimer.Interval = 2000;
            stateTimer.Start();
        }

        #region Override function

        public override void LoadCtrlsText()
        {
            base.LoadCtrlsText();
            this.Text = ResManager.GetStrOrId("IDS_INSTRUMENT_CONNECTION_STATUS");
        }
        #endregion

        #region Override event
        protected override bool ProcessDialogKey(Keys keyData)
        {
            // Escape closes the dialog as Cancel only when Ctrl and Alt are not held; every other
            // key goes to the base handling.
            if ((keyData & (Keys.Control | Keys.Alt)) == 0)
            {
                Keys key = keyData & Keys.KeyCode;
                if (key == Keys.Escape)
                {
                    this.DialogResult = DialogResult.Cancel;
                    return true;
                }
            }
            return base.ProcessDialogKey(keyData);
        }
        #endregion

        #region Private Function

        private void OnStateTimerTick(object sender, EventArgs e)
        {
            // The order is fetch, then resize, then Refresh, which repaints at once so the new
            // states show.
            analyzers = ClientServiceOP.Instance.AnalyzerManagerService.GetAnalyzers();
            SetSize();
            panel.Refresh();
        }

        private void Onpanel_Paint(object sender, PaintEventArgs e)
        {
            int ivdBmpWidth = IvdBmpWidthOnline;
            int leftMarign = 47;
            int topMarign = 12;
            int txtLMarign = 5;

            if (analyzers == null)
            {
                return;
            }

            Graphics g = e.Graphics;
            GraphicsContainer gc = g.BeginContainer();
            g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            g.SmoothingMode = SmoothingMode.HighQuality;

            int maxCount = UIHelper.MaxAnalyzerCount + UIHelper.MaxHemaCount;
            // Loops over every possible slot, not over analyzers.Length, so empty slots still get
            // the striped background. Row i shows the analyzer whose Order is i + 1; for example,
            // Order 3 is row 2 at y = 180.
            for (int i = 0; i < maxCount; i++)
            {
                g.FillRectangle(new SolidBrush(i % 2 == 0 ? Color.FromArgb(241, 245, 246) : Color.White), new Rectangle(0, i * ivdHeight, panel.Width, ivdHeight));//背景单双行效果

                AnalyzerInfo analyzer = analyzers.FirstOrDefault(p => (p.Order == i + 1));
                if (analyzer != null)
                {
                    ControlDeviceInfo cDevice = analyzer.ControlDevice;
                    if (cDevice != null)
                    {
                        NetState state = NetState.None;
                        Bitmap image;
                        bool isSmalliLine = analyzer.IsSmallLine;
                        // A small line shows as online if any of its IVDs is online; otherwise the
                        // PLC's own state is shown.
                        if (isSmalliLine)//小型流水线要么全断开，要么全连上
                        {
                            state = analyzer.IVDs.Any(a => a.NetState == NetState.OnLine) ? NetState.OnLine : NetState.OffLine;
                            image = GetControlDeviceBmp(state, true);
                        }
                        else
                        {
                            state = cDevice.NetState;//先显示PLC的状态
                            image = GetControlDeviceBmp(state, false);
                        }

                        // The device image sits at x = 47 and 12 px below the row top. Its width
                        // depends on the state, and its height is always 30.
                        g.DrawImage(image, new Rectangle(leftMarign, i * ivdHeight + topMarign, GetIvdBmpWidth(state), ivdBmpWidth));
                        // Names are centered in the lower half of the cell, for example y = 45 to
                        // 90 for row 0.
                        g.DrawString(analyzer.Name, txtFont, state == NetState.OnLine ? txtBrushOn : txtBrushOff, new RectangleF(txtLMarign, i * ivdHeight + ivdHeight / 2, ivdWidth - txtLMarign, ivdHeight / 2), sf);
                    }

                    // IVD j is drawn in column j + 1, so IVD 0 starts at x = 120 + 47 = 167.
                    for (int j = 0; j < analyzer.IVDs.Count; j++)
                    {
                        string name = analyzer.IVDs[j].Name;
                        // An IVD with no name is labelled by its serial number.
                        if (string.IsNullOrEmpty(name))
                        {
                            name = analyzer.IVDs[j].SerialNo;
                        }
                        g.DrawImage(GetIvdBmp(analyzer.IVDs[j].NetState), new Rectangle((j + 1) * ivdWidth + leftMarign, i * ivdHeight + topMarign, GetIvdBmpWidth(analyzer.IVDs[j].NetState), ivdBmpWidth));
                        g.DrawString(name, txtFont, analyzer.IVDs[j].NetState == NetState.OnLine ? txtBrushOn : txtBrushOff, new RectangleF((j + 1) * ivdWidth + txtLMarign, i * ivdHeight + ivdHeight / 2, ivdWidth - txtLMarign, ivdHeight / 2), sf);
                    }
                }
            }

            // Vertical divider at x = 120 that separates the control-device column from the IVD
            // columns.
            g.DrawLine(new Pen(Color.FromArgb(216, 220, 221)), new Point(ivdWidth, 0), new Point(ivdWidth, panel.Height));

            g.EndContainer(gc);
        }

        private void OnFormClosing(object sender, FormClosingEventArgs e)
        {
            stateTimer.Stop();
        }

        private void SetSize()
        {
            if (analyzers == null)
            {
                return;
            }

            int maxIVDCount = 0;
            foreach (AnalyzerInfo analyzer in analyzers)
            {
                if (analyzer.IVDs.Count > maxIVDCount)
                {
                    maxIVDCount = analyzer.IVDs.Count;
                }
            }
            // One extra column is counted for the control device.
            maxIVDCount += 1;
            int aCount = analyzers.Length;

            int panelWidth = panel.Width;
            int panelHeight = panel.Height;
            // The form only grows, and only when the panel is too small. this.Width - panel.Width
            // keeps the border around the panel. The height allows at least 4 rows, and
            // MaximumSize is set too so the form cannot be stretched past the grid. For example, 6
            // analyzers need 540 px against the panel's 360, so the form is resized.
            if (panel.Width < maxIVDCount * ivdWidth || panel.Height < aCount * ivdHeight)
            {
                panelWidth = this.Width - panel.Width + maxIVDCount * ivdWidth;
                int row = aCount > 4 ? aCount : 4;
                panelHeight = this.Height - panel.Height + row * ivdHeight;
                this.MaximumSize = new Size(panelWidth, panelHeight);
                this.Size = new Size(panelWidth, panelHeight);
            }
        }

        private Bitmap GetControlDeviceBmp(NetState state, bool isSmallLine)
        {
            // None uses the IVD unconnected image, and DisMatch uses one image whether or not the
            // analyzer is a small line.
            switch (state)
            {
                case NetState.OnLine:
                    return isSmallLine ? FrequentUseImages.SamllLine_Connect : FrequentUseImages.Apparatus_Connect;
                case NetState.OffLine:
                    return isSmallLine ? FrequentUseImages.SamllLine_Unconnect_frm : FrequentUseImages.Apparatus_Unconnect_frm;
                case NetState.None:
                    return FrequentUseImages.IVD_Unconnect_frm;
                case NetState.DisMatch:
                    return FrequentUseImages.Apparatus_Dismatch_frm;
                default:
                    return FrequentUseImages.IVD_Unconnect_frm;
            }
        }

        /// <summary>
        /// Only DisMatch gets the wider image.
        /// </summary>
        private int GetIvdBmpWidth(NetState state)
        {
            switch (state)
            {
                case NetState.OnLine:
                case NetState.OffLine:
                case NetState.None:
                    return IvdBmpWidthOnline;
                case NetState.DisMatch:
                    return IvdBmpWidthOffline;
                default:
                    return IvdBmpWidthOnline;
            }
        }

        private Bitmap GetIvdBmp(NetState state)
        {
            switch (state)
            {
                case NetState.OnLine:
                    return FrequentUseImages.IVD_Connect;
                case NetState.OffLine:
                case NetState.None:
                    return FrequentUseImages.IVD_Unconnect_frm;
                case NetState.DisMatch:
                    // This DisMatch image comes from the project resources, not from the shared
                    // image set.
                    return Properties.Resources.IVD_Dismatch_frm;
                default:
                    return FrequentUseImages.IVD_Unconnect_frm;
            }
        }
        #endregion

        #region Private event
        /// <summary>
        /// The GDI objects are disposed whatever the value of disposing.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            txtFont.Dispose();
            txtFont = null;
            txtBrushOn.Dispose();
            txtBrushOn = null;
            txtBrushOff.Dispose();
            txtBrushOff = null;
            sf.Dispose();
            sf = null;
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Windows Form Designer generated code

        /// <summary>
        /// Designer layout: the panel is anchored on all four sides and starts at 480x360 inside a
        /// fixed 490x397 form.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(IVDStateForm));
            this.panel = new Quavito.Hematology.PublicControls.MRPanel();
            this.SuspendLayout();
            // 
            // panel 
            // 
            this.panel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right));
            this.panel.BackColor = System.Drawing.Color.Gainsboro;
            this.panel.Location = new System.Drawing.Point(5, 32);
            this.panel.Name = "panel";
            this.panel.Size = new System.Drawing.Size(480, 360);
            this.panel.TabIndex = 2;
            // 
            // IVDStateForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(10F, 21F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.Black;
            this.ClientSize = new System.Drawing.Size(490, 397);
            this.Controls.Add(this.panel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(490, 397);
            this.MinimizeBox = false;
            this.Name = "IVDStateForm";
            this.Padding = new System.Windows.Forms.Padding(1);
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "#仪器连接状态";

            this.Controls.SetChildIndex(this.panel, 0);

            this.ResumeLayout(false);
        }

        private System.ComponentModel.IContainer components;
        private Quavito.Hematology.PublicControls.MRPanel panel;
        #endregion
    }
}
