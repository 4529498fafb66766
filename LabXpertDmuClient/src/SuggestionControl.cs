/*
 * Shows a titled text panel: a colored title band across the top with word-wrapped content below
 * it. SetData stores the two strings and calls UpdateSize, which measures the content and pins the
 * control's size. Its height grows to fit while its width stays fixed at 380. OnPaint draws the
 * stored strings, using the same 18-pixel font that UpdateSize measured with, so the measured
 * height matches the drawn text.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Quavito.Hematology.PublicControls;

namespace LabXpertDmuClient
{
    public class SuggestionControl : MRUserControl
    {
        #region Fields

        private const int TitleHeight = 26;
        private const int Space = 5; 
        private string sugTitle;
        private string sugContent;
        /// <summary>
        /// Fixed width and smallest height, the same size set in InitializeComponent.
        /// </summary>
        Size minSize = new Size(380, 80);

        #endregion

        #region Constructor

        public SuggestionControl()
        {
            this.InitializeComponent();
            // Not selectable, so the control does not take keyboard focus.
            this.SetStyle(ControlStyles.Selectable, false);
        }

        #endregion

        #region Public Methods

        public void SetData(string title, string content)
        {
            this.sugTitle = title;
            this.sugContent = content;
            this.UpdateSize();
        }

        #endregion

        #region Protected Methods

        protected override void OnPaint(PaintEventArgs e)
        {
            e.Graphics.Clear(LabXpertColorTable.Instance.OperatorDgvAltRowBackColor);
            using (SolidBrush brush = new SolidBrush(LabXpertColorTable.Instance.TubeLabelColor))
            {
                Rectangle rect = this.TitleRect;
                // One pixel narrower because DrawRectangle covers Width + 1 pixels. This keeps the
                // right border line inside the control.
                rect.Width -= 1;
                e.Graphics.FillRectangle(brush, rect);
                using (Pen pen = new Pen(Color.FromArgb(196, 213, 228)))
                {
                    e.Graphics.DrawRectangle(pen, rect);
                }

                using (StringFormat format = new StringFormat())
                {
                    GraphicsContainer container = e.Graphics.BeginContainer();
                    e.Graphics.SmoothingMode = SmoothingMode.HighQuality;
                    e.Graphics.CompositingQuality = CompositingQuality.HighQuality;
                    e.Graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;

                    format.Alignment = StringAlignment.Center;
                    format.LineAlignment = StringAlignment.Center;
                    // The same brush is recolored for the title text, and again for the content,
                    // after it fills the band.
                    brush.Color = LabXpertColorTable.Instance.OperatorForeColorLight;
                    e.Graphics.DrawString(this.sugTitle, LabXpertThemeManager.GetLanguageFont(16f, FontStyle.Regular, GraphicsUnit.Pixel), brush, this.TitleRect, format);

                    format.Alignment = StringAlignment.Near;
                    brush.Color = LabXpertColorTable.Instance.OperatorForeColorDark;
                    e.Graphics.DrawString(this.sugContent, LabXpertThemeManager.GetLanguageFont(18f, FontStyle.Regular, GraphicsUnit.Pixel), brush, this.ContentRect, format);

                    e.Graphics.EndContainer(container);
                }
            }
        }

        #endregion

        #region Private Methods

        private Rectangle TitleRect
        {
            get
            {
                return new Rectangle(0, 0, this.Width, TitleHeight);
            }
        }

        private Rectangle ContentRect
        {
            get
            {
                return new Rectangle(Space, TitleHeight, this.Width - 2 * Space, this.Height - TitleHeight);
            }
        }

        /// <summary>
        /// 更新控件大小
        /// </summary>
        private void UpdateSize()
        {
            // Minimum and maximum are cleared first so the new size is not clamped by limits left
            // from the previous SetData.
            this.MinimumSize = Size.Empty;
            this.MaximumSize = Size.Empty;
            Size newSize = this.minSize;
            if (!string.IsNullOrEmpty(this.sugContent))
            {
                using (Graphics g = this.CreateGraphics())
                {
                    // Measured at the content width, 380 - 2 * 5 = 370, which matches the wrap
                    // width ContentRect gives when drawing.
                    SizeF sf = g.MeasureString(this.sugContent, LabXpertThemeManager.GetLanguageFont(18f, FontStyle.Regular, GraphicsUnit.Pixel),
                        this.minSize.Width - 2 * Space);

                    // Title band plus measured text plus 12 pixels of margin, never below 80.
                    // Example: text 60 pixels high gives 26 + 60 + 12 = 98, while text 30 pixels
                    // high gives 68, which is raised to 80.
                    int height = TitleHeight + (int)sf.Height + 12;
                    newSize = new Size(this.minSize.Width, Math.Max(this.minSize.Height, height));
                }
            }

            // Setting minimum, maximum and Size to the same value fixes the size against layout by
            // the host.
            this.MinimumSize = newSize;
            this.MaximumSize = newSize;
            this.Size = newSize;
        }

        #endregion

        #region Component Designer generated code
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
            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary> 
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();

            // 
            // SuggestionControl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.MinimumSize = new Size(380, 80);
            this.Name = "SuggestionControl";
            this.Size = new System.Drawing.Size(380, 80);

            this.ResumeLayout(false);
        }
        #endregion
    }
}
