/*
 * Provides a skinned panel that paints a nine-part background image set over its full area and
 * draws an optional title inside a 30-pixel caption strip. The background color is forced to
 * Transparent, and the panel cannot take focus itself. Subclasses hook in through LoadCtrlsText,
 * called on load for localized text, and through OnAttachApp and OnDetachApp, which AttachApp and
 * DetachApp wrap while keeping IsAttachApp in step.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Quavito.Hematology.PublicControls
{
    public class PlatePanel : UserControl, ILocalizable, IAppViewBinding
    {
        #region SkinBoundGroup


        /// <summary>
        /// Part names passed to DrawHelper.Draw9Combination: three for the title bar and six for
        /// the plate body.
        /// </summary>
        private const string StrTitleBar1 = "TitleBar1";
        private const string StrTitleBar2 = "TitleBar2";
        private const string StrTitleBar3 = "TitleBar3";
        private const string StrPlate4 = "Plate4";
        private const string StrPlate5 = "Plate5";
        private const string StrPlate6 = "Plate6";
        private const string StrPlate7 = "Plate7";
        private const string StrPlate8 = "Plate8";
        private const string StrPlate9 = "Plate9";

        #endregion

        /// <summary>
        /// Height of the caption strip in pixels; TitleRect places the title text inside it.
        /// </summary>
        private const int CaptionHeight = 30;

        private System.ComponentModel.IContainer components;

        #region construct

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null) { components.Dispose(); }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // PlatePanel
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Name = "PlatePanel";
            this.Size = new System.Drawing.Size(539, 383);
            this.ResumeLayout(false);

        }

        #endregion

        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public override Color BackColor
        {
            get
            {
                return base.BackColor;
            }
            set
            {
                base.BackColor = value;
            }
        }


        private string title;


        /// <summary>
        /// Left and right inset of the title in pixels; TitleRect uses it on both sides.
        /// </summary>
        private int titleLeftStart = 20;

        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected int TitleLeftStart
        {
            get
            {
                return titleLeftStart;
            }
            set
            {
                titleLeftStart = value;
            }
        }

        /// <summary>
        /// Gap in pixels between the bottom of the title text and the bottom of the caption strip.
        /// </summary>
        private int titleBottomEnd = 7;

        protected Rectangle TitleRect
        {
            get
            {
                // E.g. with a 16-pixel menu font on a 539-pixel-wide panel: x = 20, y = 30 - 7 -
                // 16 = 7, width = 539 - 40 = 499, height = 16, so the text ends 7 pixels above the
                // caption's bottom edge.
                return new Rectangle(
                    titleLeftStart,
                    PlatePanel.CaptionHeight - titleBottomEnd - ThemeManager.Instance.MenuFont.Height,
                    Width - 2 * titleLeftStart,
                    ThemeManager.Instance.MenuFont.Height);
            }
        }

        public string Title
        {
            get
            {
                return title;
            }
            set
            {
                // Repaints only when the title actually changes.
                if (value != title)
                {
                    title = value;
                    Invalidate();
                }
            }
        }

        public bool IsAttachApp { get; private set; }

        public virtual void LoadCtrlsText() { }

        public PlatePanel()
        {
            InitializeComponent();

            SetStyle(ControlStyles.Selectable, false);
            DoubleBuffered = true;
            AutoScaleMode = AutoScaleMode.None;
        }

        public void AttachApp()
        {
            // The flag is set before the hook runs, so an override already sees the panel as
            // attached.
            IsAttachApp = true;

            OnAttachApp();
        }

        public void DetachApp()
        {
            // The hook runs while IsAttachApp is still true, and the flag is cleared only
            // afterwards.
            OnDetachApp();
            IsAttachApp = false;
        }

        protected virtual void OnAttachApp() { }

        protected virtual void OnDetachApp() { }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Localized text is loaded once the control loads, after the base Load handlers have
            // run.
            LoadCtrlsText();
        }

        protected override void OnBackColorChanged(EventArgs e)
        {
            base.OnBackColorChanged(e);
            // Any assigned color is replaced with Transparent; the second pass stops because
            // assigning the same color raises no further change event.
            BackColor = Color.Transparent;
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            // The base fill runs first and the skin images are painted over it.
            base.OnPaintBackground(e);

            PaintBackground(e);
            
        }

        protected override void OnPaint(PaintEventArgs e)
        {            
            PaintTitle(e);
        }

        /// <summary>
        /// Virtual so subclasses can replace the skin; the nine parts are stretched to the full
        /// client area.
        /// </summary>
        protected virtual void PaintBackground(PaintEventArgs e)
        {
            if (e != null)
            {
                DrawHelper.Draw9Combination(e.Graphics, StrTitleBar1, StrTitleBar2, StrTitleBar3, StrPlate4, StrPlate5, StrPlate6, StrPlate7, StrPlate8, StrPlate9, new Rectangle(0, 0, this.Width, this.Height));
            }
        }

        private void PaintTitle(PaintEventArgs e)
        {
            // Nothing is drawn when the title is null or empty.
            if (!string.IsNullOrEmpty(Title))
            {
                using (SolidBrush textBrush = new SolidBrush(ThemeManager.Instance.ColorTable.TextDark))
                using (StringFormat sf = new StringFormat())
                {
                    // Long titles are cut with an ellipsis to fit TitleRect instead of wrapping or
                    // spilling over.
                    sf.Trimming = StringTrimming.EllipsisCharacter;
                    sf.Alignment = StringAlignment.Near;
                    sf.LineAlignment = StringAlignment.Center;

                    // Saves the graphics state so the quality settings are undone by EndContainer
                    // once the title is drawn.
                    System.Drawing.Drawing2D.GraphicsContainer cc = e.Graphics.BeginContainer();
                    e.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
                    e.Graphics.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighQuality;
                    e.Graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;

                    e.Graphics.DrawString(Title,
                        ThemeManager.Instance.MenuFont, textBrush,
                        TitleRect, sf);

                    e.Graphics.EndContainer(cc);
                }
            }
        }
    }
}
