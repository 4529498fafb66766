/*
 * Provides a date-only picker drawn from images: MRCustomDtp paints a three-part background chosen
 * by its state, plus the short date text, and on mouse down it opens a DtpDropDown that hosts a
 * MonthCalendar. The drop-down is seeded with the current Value and closes itself when a date is
 * picked. When it closes, its selection is copied back through the Value setter, which raises
 * ValueChanged only when the calendar day differs. ValueChanging lets subscribers veto opening the
 * drop-down, and opening a new drop-down disposes the previous one, so only one exists at a time.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;

using Quavito.Hematology.PublicControls;

namespace LabXpertDmuClient
{
    /// <summary>
    /// DateTime picker dropdown
    /// </summary>
    public class DtpDropDown : MRToolStripDropDown
    {
        /// <summary>
        /// Limited to a single day in InitDropDown, so SelectionStart is the whole selection.
        /// </summary>
        private MonthCalendar calendar;

        public DtpDropDown()
        {
            this.InitDropDown();
        }

        public DateTime Value
        {
            get
            {
                return this.calendar.SelectionStart;
            }

            set
            {
                this.calendar.SetDate(value);
            }
        }

        /// <summary>
        /// Clips the drop-down to a rectangle that starts one pixel down and is four pixels
        /// shorter; for example, a 200-pixel-high drop-down keeps rows 1 to 196. The region is
        /// rebuilt on every size change so it follows the hosted calendar.
        /// </summary>
        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);

            //To Fix duplicate border bug of ToolStripControlHost
            Region = new Region(new Rectangle(0, 1, Width, Height - 4));
        }

        private void InitDropDown()
        {
            DropShadowEnabled = false;
            Padding = new Padding(0);

            this.calendar = new MonthCalendar();
            this.calendar.MaxSelectionCount = 1;
            // Selecting a day closes the drop-down, which fires Closed and lets MRCustomDtp read
            // the value back.
            this.calendar.DateSelected += new DateRangeEventHandler(this.OnCalendarDateSelected);

            ToolStripControlHost host = new ToolStripControlHost(this.calendar);

            this.Items.Add(host);
        }

        private void OnCalendarDateSelected(object sender, DateRangeEventArgs e)
        {
            this.Close();
        }
    }

    /// <summary>
    /// MRCustomDtp
    /// </summary>
    public class MRCustomDtp : MRUserControl
    {
        /// <summary>
        /// Starts at the moment of construction; only its date part takes part in change detection.
        /// </summary>
        private DateTime innerValue = System.DateTime.Now;

        private bool arrowPressed = false;

        private DtpDropDown dtpDropDown;

        /// <summary>
        /// Holds three images per state, indexed 0 to 2, which OnPaint passes together to the
        /// three-piece drawing helper; every state ArrowState can return has an entry, so the
        /// lookup cannot miss.
        /// </summary>
        private static Dictionary<ComboBoxState, Image[]> ImgDict = new Dictionary<ComboBoxState, Image[]>
        {
            { 
                ComboBoxState.Normal, 
                new Image[] 
                { 
                    Properties.Resources.DateTimePicker_Avaiable1, 
                    Properties.Resources.DateTimePicker_Avaiable2, 
                    Properties.Resources.DateTimePicker_Avaiable3
                }
            },
            { 
                ComboBoxState.Hot, 
                new Image[] 
                { 
                    Properties.Resources.DateTimePicker_Focus1, 
                    Properties.Resources.DateTimePicker_Focus2, 
                    Properties.Resources.DateTimePicker_Focus3
                }
            },
            { 
                ComboBoxState.Pressed, 
                new Image[] 
                { 
                    Properties.Resources.DateTimePicker_Press1, 
                    Properties.Resources.DateTimePicker_Press2, 
                    Properties.Resources.DateTimePicker_Press3
                }
            },
            { 
                ComboBoxState.Disabled, 
                new Image[] 
                { 
                    Properties.Resources.DateTimePicker_Invalid1, 
                    Properties.Resources.DateTimePicker_Invalid2, 
                    Properties.Resources.DateTimePicker_Invalid3
                }
            },
        };

        /// <summary>
        /// Width in pixels kept free of text on the right for the arrow part of the background.
        /// </summary>
        private static int ArrowWidth = 25;

        private System.ComponentModel.IContainer components;

        public MRCustomDtp()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Raised only from OnMouseDown, before the drop-down opens, and setting Cancel keeps it
        /// closed; the Value setter does not raise it.
        /// </summary>
        public event EventHandler<CancelEventArgs> ValueChanging;

        public event EventHandler ValueChanged;

        public DateTime Value
        {
            get
            {
                return this.innerValue;
            }

            set
            {
                // Only the calendar day is compared. Setting 10:00 on a day already held is
                // ignored and the stored time of day is kept, while a different day stores the
                // full value, repaints and raises ValueChanged.
                if (value.Date != this.innerValue.Date)
                {
                    this.innerValue = value;
                    Invalidate();

                    if (this.ValueChanged != null)
                    {
                        this.ValueChanged(this, EventArgs.Empty);
                    }
                }
            }
        }

        private Rectangle WholeRect
        {
            get
            {
                return new Rectangle(0, 0, Width, Height);
            }
        }

        /// <summary>
        /// With the designer defaults of 194 by 29 and padding 3, this yields (3, 3, 163, 23),
        /// because the width is 194 minus 6 of padding minus 25 for the arrow.
        /// </summary>
        private Rectangle TextRect
        {
            get
            {
                Padding pad = Padding;

                return new Rectangle(
                    pad.Left, Padding.Top,
                    Width - Padding.Horizontal - ArrowWidth, Height - Padding.Vertical);
            }
        }

        private bool ArrowPressed
        {
            get
            {
                return this.arrowPressed;
            }

            set
            {
                // Repaints only on an actual change, since ArrowState, and so the background,
                // depends on this flag.
                if (value != this.arrowPressed)
                {
                    this.arrowPressed = value;
                    this.Invalidate();
                }
            }
        }

        private ComboBoxState ArrowState
        {
            get
            {
                // Checked in priority order: disabled wins over pressed and pressed over focused,
                // so a focused control shows the pressed images while its drop-down is open.
                if (!Enabled)
                {
                    return ComboBoxState.Disabled;
                }
                else if (this.ArrowPressed)
                {
                    return ComboBoxState.Pressed;
                }
                else if (Focused)
                {
                    return ComboBoxState.Hot;
                }
                else
                {
                    return ComboBoxState.Normal;
                }
            }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            // Any mouse button opens the drop-down. When handlers exist, the Cancel value they
            // leave on the shared arguments decides, and the base handler runs either way.
            if (this.ValueChanging != null)
            {
                CancelEventArgs cea = new CancelEventArgs(false);
                this.ValueChanging(this, cea);

                if (!cea.Cancel)
                {
                    this.ShowDtpDropDown();
                }
            }
            else
            {
                this.ShowDtpDropDown();
            }

            base.OnMouseDown(e);
        }

        /// <summary>
        /// Focus changes switch ArrowState between Hot and Normal, so the control must repaint.
        /// </summary>
        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            Invalidate();
        }

        protected override void OnLostFocus(EventArgs e)
        {
            base.OnLostFocus(e);
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            DrawHelper.Draw3Combination(
                e.Graphics, ImgDict[ArrowState][0], ImgDict[ArrowState][1], ImgDict[ArrowState][2],
                WholeRect);

            // The container confines the smoothing and text settings to the date text and restores
            // the previous state at EndContainer.
            GraphicsContainer gc = e.Graphics.BeginContainer();
            e.Graphics.SmoothingMode = SmoothingMode.HighQuality;
            e.Graphics.TextRenderingHint = TextRenderingHint.ClearTypeGridFit;

            using (StringFormat sf = new StringFormat())
            {
                sf.Alignment = StringAlignment.Near;
                sf.LineAlignment = StringAlignment.Center;

                Rectangle rect = this.TextRect;
                // Widens the text box by 3 pixels on the left and 6 on the right, so (3, 3, 163,
                // 23) becomes (0, 3, 172, 23) and the text may run slightly into the padding.
                rect.Inflate(3, 0);
                rect.Width += 3;

                // Uses the current culture's short date format, so the time of day is never
                // displayed.
                e.Graphics.DrawString(this.Value.ToShortDateString(), Font, Brushes.Black, rect, sf);
            }

            e.Graphics.EndContainer(gc);
        }

        private void ShowDtpDropDown()
        {
            // The handler is detached before disposal, so closing or disposing the previous
            // drop-down cannot write its value into this control.
            if (this.dtpDropDown != null)
            {
                this.dtpDropDown.Closed -= this.OnDtpDropDownClosed;
                this.dtpDropDown.Dispose();
                this.dtpDropDown = null;
            }

            this.dtpDropDown = new DtpDropDown();
            this.dtpDropDown.Closed += this.OnDtpDropDownClosed;
            this.dtpDropDown.Value = this.Value;
            // Shown at the control's bottom-left corner, directly below it.
            this.dtpDropDown.Show(this, 0, Height);

            // Keeps the pressed images on screen until the drop-down closes.
            this.ArrowPressed = true;
        }

        private void OnDtpDropDownClosed(object sender, ToolStripDropDownClosedEventArgs e)
        {
            // Runs however the drop-down closes, including a click elsewhere, and copies the
            // calendar's selection back; the setter ignores it when the day is unchanged.
            this.Value = this.dtpDropDown.Value;
            this.ArrowPressed = false;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (this.components != null)
                {
                    this.components.Dispose();
                }
            }

            // The drop-down is not held in components, so it is detached and disposed separately
            // here.
            if (this.dtpDropDown != null)
            {
                this.dtpDropDown.Closed -= this.OnDtpDropDownClosed;
                this.dtpDropDown.Dispose();
                this.dtpDropDown = null;
            }

            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // MRCustomDtp
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "MRCustomDtp";
            this.Padding = new System.Windows.Forms.Padding(3);
            this.Size = new System.Drawing.Size(194, 29);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
