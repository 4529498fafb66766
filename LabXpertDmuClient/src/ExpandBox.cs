/*
 * A titled box that shows a message under a painted title strip. The control paints the strip and
 * border itself, and the docked text label repaints its own text, cutting it to a prefix plus a
 * "......" line when it is too tall. Setting Msg stores the text and calls Refresh, which copies
 * it into the label. The expand button opens a MsgForm dialog with the full title and message, and
 * the edit button, visible only when IsShowEdit is true, raises Edit.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Quavito.Hematology.Utility;
using Quavito.Hematology.PublicControls;

namespace LabXpertDmuClient
{
    public partial class ExpandBox : MRUserControl
    {
        /// <summary>
        /// The pens, brush and fonts are shared by every ExpandBox: the static constructor creates
        /// them once, and instances only read them.
        /// </summary>
        private static Pen borderPen;
        private static SolidBrush brush;
        /// <summary>
        /// This is the height of the title strip painted in OnPaint; the top padding of 28 keeps
        /// the docked text label below this strip.
        /// </summary>
        private static int titleHeight;
        private static Font titleFont;
        private static Font txtFont;
        /// <summary>
        /// This holds the full message text. The label may show a shortened form, so Msg and the
        /// expand dialog read this field, not the label.
        /// </summary>
        private string msg;
        private bool isShowEdit;

        static ExpandBox()
        {
            borderPen = new Pen(Color.FromArgb(174, 179, 198));
            brush = new SolidBrush(Color.FromArgb(234, 241, 247));
            titleHeight = 25;
            titleFont = LabXpertThemeManager.GetLanguageFont(14f, FontStyle.Bold, GraphicsUnit.Pixel);
            txtFont = LabXpertThemeManager.GetLanguageFont(14f, FontStyle.Regular, GraphicsUnit.Pixel);
        }

        public ExpandBox()
            : base()
        {
            // The fonts are assigned after InitializeComponent because the labels are created
            // there; the edit button starts hidden until a caller sets IsShowEdit.
            InitializeComponent();

            IsShowEdit = false;
            this.lblTitle.Font = titleFont;
            this.lblTextMan.Font = txtFont;
        }

        public string Title
        {
            get { return lblTitle.Text; }
            set { lblTitle.Text = value; }
        }

        public string Msg
        {
            get { return this.msg; }
            set
            {
                this.msg = value;
                // A null value skips the conversion and is passed on to the label unchanged.
                if (msg != null)
                {
                    this.msg = msg.ToString(System.Globalization.CultureInfo.CurrentCulture);
                }
                // The text reaches the screen through Refresh, which copies msg into lblTextMan.
                this.Refresh();
            }
        }

        public bool IsShowEdit
        {
            get { return this.isShowEdit; }
            set
            {
                this.isShowEdit = value;
                // The property and the button visibility are kept in step, so the getter reflects
                // what the user sees.
                this.btnEdit.Visible = value;
            }
        }

        public override void Refresh()
        {
            base.Refresh();
            // Assigning the label text after the base refresh makes the label repaint through
            // OnLblTextManPaint, where truncation happens.
            lblTextMan.Text = msg;
        }

        public event EventHandler Edit;

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            
            this.DrawTitleBackground(new System.Drawing.Rectangle(0, 0, base.Width, titleHeight), e.Graphics);
            // The width and height are reduced by one because a one-pixel pen draws on the right
            // and bottom edge coordinates; for a 184x211 box the border runs from (0,0) to
            // (183,210).
            e.Graphics.DrawRectangle(borderPen, new Rectangle(0, 0, base.Width - 1, base.Height - 1));
        }

        private void DrawTitleBackground(Rectangle rect, System.Drawing.Graphics graphics)
        {

            if (graphics == null)
            {
                throw new ArgumentNullException("g");
            }
            // An empty or negative strip draws nothing.
            if (rect.Width <= 0 || rect.Height <= 0)
            {
                return;
            }
            SmoothingMode oldSmoothingMode = graphics.SmoothingMode;
            // Smoothing is turned off so the fill and separator have hard pixel edges, and the
            // caller's mode is restored afterwards for the border drawn next.
            graphics.SmoothingMode = SmoothingMode.None;
            graphics.FillRectangle(brush, rect);

            using (Pen pen = new Pen(Color.FromArgb(211, 216, 222)))
            {
                // The separator lies on rect.Bottom, which is y = 25 for the title strip.
                graphics.DrawLine(pen, new Point(rect.Left, rect.Bottom), new Point(rect.Right, rect.Bottom));
            }

            graphics.SmoothingMode = oldSmoothingMode;
        }

        private void OnLblTextManPaint(object sender, PaintEventArgs e)
        {
            using (SolidBrush brush = new SolidBrush(lblTextMan.ForeColor))
            {
                using (StringFormat format = new StringFormat())
                {
                    ContentAlignmentHelper.SetStringFormatAlign(format, this.lblTextMan.TextAlign);
                    Rectangle itemTextBounds = new Rectangle(
                       this.lblTextMan.Padding.Left,
                       this.lblTextMan.Padding.Top,
                       this.lblTextMan.Width - this.lblTextMan.Padding.Horizontal,
                       this.lblTextMan.Height - this.lblTextMan.Padding.Vertical);
                    string text = this.lblTextMan.Text;
                    // The text is measured with wrapping at the text width, so txtSize.Height is
                    // the height of all wrapped lines.
                    SizeF txtSize = e.Graphics.MeasureString(text, this.lblTextMan.Font, itemTextBounds.Width, format);
                    // Truncation runs only when the wrapped text is taller than the area and there
                    // is text to cut.
                    if (txtSize.Height > itemTextBounds.Height && !string.IsNullOrEmpty(this.lblTextMan.Text))
                    {
                        string originText = this.lblTextMan.Text;
                        //预测可显示的最小字符
                        for (int i = 0; i < originText.Length; i++)
                        {
                            // Each attempt is a growing prefix followed by a "......" line. If the
                            // 40-character prefix is the first one that no longer fits, the
                            // 39-character prefix is kept.
                            text = originText.Substring(0, i + 1) + Environment.NewLine + "......";
                            SizeF size = e.Graphics.MeasureString(text, this.lblTextMan.Font, itemTextBounds.Width, format);
                            // The two extra pixels tolerate a slight overflow before a prefix
                            // counts as too tall.
                            if (size.Height > itemTextBounds.Height + 2)
                            {
                                // The code steps back one character; if even a single character
                                // does not fit, only "......" is drawn.
                                text = i > 0 ? originText.Substring(0, i) + Environment.NewLine + "......" : "......";
                                break;
                            }
                        }
                    }
                    // The container saves the Graphics state, so the smoothing and text-hint
                    // changes end at EndContainer and do not reach other drawing.
                    System.Drawing.Drawing2D.GraphicsContainer state = e.Graphics.BeginContainer();
                    e.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
                    e.Graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
                    // Clearing with the label's back colour wipes what was drawn on the label
                    // before, so only this possibly shortened text remains.
                    e.Graphics.Clear(this.lblTextMan.BackColor);
                    e.Graphics.DrawString(text, this.lblTextMan.Font, brush, itemTextBounds, format);
                    e.Graphics.EndContainer(state);
                }
            }
        }

        private void OnbtnExpand_Click(object sender, EventArgs e)
        {
            // The dialog gets the untruncated title and message, and the using block disposes the
            // form once it closes.
            using (MsgForm form = new MsgForm(this.Title, this.Msg))
            {
                form.ShowDialog();
            }
        }

        private void OnbtnEdit_Click(object sender, EventArgs e)
        {
            // Edit is raised with this box as the sender; the box itself changes nothing.
            DelegateHelper.RaiseEvent(this.Edit, this);
        }
    }
}
