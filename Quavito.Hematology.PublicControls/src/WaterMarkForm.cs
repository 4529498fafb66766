/*
 * Displays a line of text as a floating, borderless window over an owner form or the screen. The
 * window's shape is cut to the text's glyph outlines, so only the letters show, filled with the
 * chosen color. One private Form is created lazily by Show, sized and shaped by UpdateWaterMark,
 * and positioned by UpdateLocation. Property setters, the form's own events and the owner's move
 * and resize events all lead into those two methods, which do nothing while no form exists. Hide
 * unhooks the handlers, closes the form and drops it, so the next Show builds a new one from the
 * current settings.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;

namespace Quavito.Hematology.PublicControls
{
    /// <summary>
    /// to Show The Watermark on The Form
    /// </summary>
    public class WaterMarkForm
    {
        //The Watermark Form
        private Form waterMarkForm = null;

        #region public readwrite

        /// <summary>
        /// The watermark text.
        /// </summary>
        public string WatermarkText
        {
            set
            {
                // Equal strings are skipped so the region is not rebuilt for nothing. The size is
                // rebuilt before the location because centering reads the new Width and Height.
                if (value != waterMarkText)
                {
                    waterMarkText = value;
                    UpdateWaterMark();
                    UpdateLocation();
                }
            }
            get
            {
                return waterMarkText;
            }
        }
        private string waterMarkText = string.Empty;

        /// <summary>
        /// Gets or sets the font of the displayed watermark text.
        /// </summary>
        public Font WaterMarkFont
        {
            set
            {
                // A null font is ignored, so the getter never returns null.
                if (null != value)
                {
                    waterMarkFont = value;
                    UpdateWaterMark();
                    UpdateLocation();

                }
            }
            get
            {
                return waterMarkFont;
            }
        }

        //the font of water mark
        private Font waterMarkFont = new Font("Microsoft YaHei", 36, GraphicsUnit.Pixel);

        /// <summary>
        /// Gets or sets the color of the displayed watermark text.
        /// </summary>
        public Color WaterMarkColor
        {
            set
            {
                if (value != waterMarkColor)
                {
                    waterMarkColor = value;
                    // Only BackColor changes. The region is the glyph shape, so the new color
                    // fills the letters without rebuilding it.
                    if (null != waterMarkForm)
                    {
                        waterMarkForm.BackColor = waterMarkColor;
                    }
                }
            }
            get
            {
                return waterMarkColor;
            }
        }
        // the color of the water mark
        private Color waterMarkColor = Color.FromArgb(217, 56, 56); // "# d93838"

        /// <summary>
        /// show the watermark postion
        /// </summary>
        public ShowPosition WaterMarkPos
        {
            set
            {
                if (value != waterMarkPos)
                {
                    waterMarkPos = value;
                    UpdateLocation();
                }
            }
            get
            {
                return waterMarkPos;
            }
        }
        /// <summary>
        /// Defaults to centering on the owner passed to Show.
        /// </summary>
        private ShowPosition waterMarkPos = ShowPosition.CenterParent;

        // watermark position option of the FormWaterMark.
        public enum ShowPosition
        {
            CenterParent, // center in the Owner window.
            CenterScreen, // center in the screen.
        }

        #endregion

        /// <summary>
        /// show the watermark form
        /// </summary>
        public void Show(Form owner)
        {
            if (owner == null)
            {
                throw new ArgumentNullException("owner");
            }

            // Calling Show while the watermark is visible does nothing, even when a different
            // owner is passed; moving it to a new owner needs Hide first.
            if (null != waterMarkForm && waterMarkForm.Visible)
            {
                return;
            }

            // IsDisposed covers a form closed by some route other than Hide. A disposed form
            // cannot be shown again, so a fresh one is built.
            if (null == waterMarkForm || waterMarkForm.IsDisposed)
            {
                CreateWaterMarkForm();
            }

            // The previous owner's handlers are removed before the new owner's are added, so its
            // moves no longer reposition the watermark. For a newly created form Owner is null and
            // this step is skipped.
            Form oldOwner = waterMarkForm.Owner;
            if (null != oldOwner)
            {
                oldOwner.LocationChanged -= OnOwnerBoundsChanged;
                oldOwner.SizeChanged -= OnOwnerBoundsChanged;
            }

            owner.LocationChanged += OnOwnerBoundsChanged;
            owner.SizeChanged += OnOwnerBoundsChanged;

            // Showing with an owner makes the watermark an owned window that stays above it. The
            // Shown event then runs the first size and location pass.
            waterMarkForm.Show(owner);
        }

        public void Hide()
        {
            if (null != waterMarkForm)
            {
                // Handlers are removed before Close, while Owner can still be read from the form.
                Form owner = waterMarkForm.Owner;
                if (null != owner)
                {
                    owner.LocationChanged -= OnOwnerBoundsChanged;
                    owner.SizeChanged -= OnOwnerBoundsChanged;
                }

                waterMarkForm.Shown -= OnShown;
                waterMarkForm.SizeChanged -= OnSizeChanged;
                waterMarkForm.LocationChanged -= OnLocationChanged;

                // Close on a modeless form also disposes it, and clearing the field makes the next
                // Show call CreateWaterMarkForm.
                waterMarkForm.Close();
                waterMarkForm = null;
            }
        }

        //when watermark form shown, we must set the mark location
        protected void OnShown(object sender,EventArgs e)
        {
            UpdateWaterMark();
            UpdateLocation();
        }

        private void OnSizeChanged(object sender, EventArgs e)
        {
            // A maximized window is restored to Normal and re-fitted, keeping it at the text-sized
            // bounds. Ordinary size changes are left alone.
            if (FormWindowState.Maximized == waterMarkForm.WindowState)
            {
                waterMarkForm.WindowState = FormWindowState.Normal;
                UpdateWaterMark();
                UpdateLocation();

            }
        }

        private void OnLocationChanged(object sender, EventArgs e)
        {
            if (FormWindowState.Maximized == waterMarkForm.WindowState)
            {
                waterMarkForm.WindowState = FormWindowState.Normal;
            }

            // Any move of the watermark is answered by recentering it, so it returns to its
            // computed position.
            UpdateLocation();
        }

        private void OnOwnerBoundsChanged(object sender, EventArgs e)
        {
            // The sender test ignores events from a form that is no longer the owner.
            if (waterMarkForm != null 
                && waterMarkForm.Visible
                && sender == waterMarkForm.Owner)
            {
                UpdateLocation();
            }
        }

        private void CreateWaterMarkForm()
        {
            waterMarkForm = new Form();

            // AutoScaleMode None keeps the measured size as set. Manual start position makes the
            // form honour the Location assigned by UpdateLocation.
            waterMarkForm.AutoScaleMode = AutoScaleMode.None;
            waterMarkForm.FormBorderStyle = FormBorderStyle.None;
            waterMarkForm.MaximizeBox = false;
            waterMarkForm.MinimizeBox = false;
            waterMarkForm.Name = "WaterMarkForm";
            waterMarkForm.ShowInTaskbar = false;
            waterMarkForm.StartPosition = FormStartPosition.Manual;
            waterMarkForm.Text = "WaterMarkForm";
            waterMarkForm.BackColor = waterMarkColor;

            // Painting styles are applied through ControlStyleHelper, and Selectable is set false
            // for the watermark window.
            ControlStyleHelper.SetStyle(waterMarkForm, ControlStyles.UserPaint, true);
            ControlStyleHelper.SetStyle(waterMarkForm, ControlStyles.AllPaintingInWmPaint, true);
            ControlStyleHelper.SetStyle(waterMarkForm, ControlStyles.OptimizedDoubleBuffer, true);
            ControlStyleHelper.SetStyle(waterMarkForm, ControlStyles.SupportsTransparentBackColor, true);
            ControlStyleHelper.SetStyle(waterMarkForm, ControlStyles.ResizeRedraw, true);
            ControlStyleHelper.SetStyle(waterMarkForm, ControlStyles.Selectable, false);

            // These three handlers are detached again in Hide.
            waterMarkForm.Shown += OnShown;
            waterMarkForm.SizeChanged += OnSizeChanged;
            waterMarkForm.LocationChanged += OnLocationChanged;
        }

        //show the ware mark
        private void UpdateWaterMark()
        {
            if (null == waterMarkForm)
            {
                return;
            }

            //if the text is empty,the form must be small
            if (string.IsNullOrEmpty(waterMarkText))
            {
                // With no text, a 1x1 size and a 1x1 region leave one pixel of the window.
                waterMarkForm.Size = new Size(1, 1);
                using (Region emptyRgn = new Region(new Rectangle(0, 0, 1, 1)))
                {
                    waterMarkForm.Region = emptyRgn;
                }
                return;
            }

            using (Graphics g = waterMarkForm.CreateGraphics())
            {
                // create the StringFormat.
                using (StringFormat sf = new StringFormat())
                {
                    sf.Alignment = StringAlignment.Near;
                    sf.LineAlignment = StringAlignment.Near;

                    // calculate the size of watermark form
                    int maxWidth = Screen.PrimaryScreen.WorkingArea.Width;
                    int shadowOffset = 3; // the best shadow offset value is 3 by test
                    Size size = g.MeasureString(waterMarkText, waterMarkFont, maxWidth, sf).ToSize();
                    size.Width += shadowOffset;
                    waterMarkForm.Size = size;

                    // create the region from the background text
                    using (System.Drawing.Drawing2D.GraphicsPath path = new System.Drawing.Drawing2D.GraphicsPath())
                    {
                        // The path uses the same rectangle and StringFormat as the measurement, so
                        // the glyph outlines land inside the form. The region built from the path
                        // clips the window to the letters.
                        path.AddString(waterMarkText, waterMarkFont.FontFamily, (int)waterMarkFont.Style, waterMarkFont.Size, new Rectangle(0, 0, size.Width, size.Height), sf);
                        using (Region rgn = new Region(path))
                        {
                            waterMarkForm.Region = new Region(path);
                        }
                    }
                }
            }
        }

        //update watermark location
        private void UpdateLocation()
        {
            if (null == waterMarkForm)
            {
                return;
            }

            // Values other than the two named positions leave the location unchanged.
            switch (waterMarkPos)
            {
                case ShowPosition.CenterParent:
                    {
                        // Without an owner the location is left as is. Example: an owner at (100,
                        // 50) sized 800x600 and a 203x48 watermark give x = 100 + 597 / 2 = 398
                        // and y = 50 + 552 / 2 = 326.
                        Form owner = waterMarkForm.Owner;
                        if (null != owner)
                        {
                            Rectangle ownerBounds = owner.Bounds;
                            waterMarkForm.Location = new Point(ownerBounds.Left + (ownerBounds.Width - waterMarkForm.Width) / 2,
                                ownerBounds.Top + (ownerBounds.Height - waterMarkForm.Height) / 2);
                        }
                    }
                    break;
                case ShowPosition.CenterScreen:
                    {
                        // Centers within the primary screen's Bounds width and height, measured
                        // from the coordinate origin.
                        Rectangle displayBounds = Screen.PrimaryScreen.Bounds;
                        waterMarkForm.Location = new Point((displayBounds.Width - waterMarkForm.Width) / 2,
                            (displayBounds.Height - waterMarkForm.Height) / 2);
                    }
                    break;
            }
        }
    }
}
