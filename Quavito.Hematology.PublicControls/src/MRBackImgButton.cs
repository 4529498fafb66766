/*
 * MRBackImgButton is a flat, transparent button that shows one of five images as its
 * BackgroundImage, chosen from its enabled, focused, pressed, hovered and checked state. The mouse
 * and focus overrides update the mouseOn and press flags and then call GetImage. GetImage maps the
 * current state to disableImg, floatImg, pressImg, focusImg or normalImg. Each image setter also
 * recomputes the image at once, so images can be assigned in any order. The Text and BackColor
 * setters ignore the values given to them, and ButtonText is the way to set text.
 */
namespace Quavito.Hematology.PublicControls
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;
    using System.ComponentModel;

    public class MRBackImgButton : Button
    {
        /// <summary>
        /// mouseOn and press are changed only by this control's mouse handlers, and isChecked only
        /// through IsChecked.
        /// </summary>
        private bool mouseOn;
        private bool press;
        private bool isChecked;
        private Image disableImg;
        private Image normalImg;
        private Image floatImg;
        private Image focusImg;
        private Image pressImg;
        /// <summary>
        /// The tip text is only stored; nothing in this class displays it.
        /// </summary>
        private string tipText = string.Empty;

        public MRBackImgButton()
            : base()
        {
            SetStyle(ControlStyles.ResizeRedraw, true);
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            SetStyle(ControlStyles.UserPaint, true);

            // A flat style with no border and transparent state colours keeps the base button from
            // drawing its own hover and press effects over the images.
            FlatStyle = FlatStyle.Flat;
            FlatAppearance.BorderSize = 0;
            FlatAppearance.CheckedBackColor = Color.Transparent;
            FlatAppearance.MouseDownBackColor = Color.Transparent;
            FlatAppearance.MouseOverBackColor = Color.Transparent;
            BackColor = Color.Transparent;

            BackgroundImageLayout = ImageLayout.Center;
        }

        public string TipText
        {
            get { return tipText; }
            set { tipText = value; }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public bool IsChecked
        {
            get { return isChecked; }
            set
            {
                // Recomputing only on a real change avoids reassigning BackgroundImage when
                // nothing changed.
                if (value != isChecked)
                {
                    isChecked = value;
                    BackgroundImage = GetImage();
                }
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public Image DisableImg
        {
            get { return disableImg; }
            set
            {
                disableImg = value;
                BackgroundImage = GetImage();
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public Image NormalImg
        {
            get { return normalImg; }
            set
            {
                normalImg = value;
                BackgroundImage = GetImage();
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public Image FloatImg
        {
            get { return floatImg; }
            set
            {
                floatImg = value;
                BackgroundImage = GetImage();
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public Image FocusImg
        {
            get { return focusImg; }
            set
            {
                focusImg = value;
                BackgroundImage = GetImage();
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public Image PressImg
        {
            get { return pressImg; }
            set
            {
                pressImg = value;
                BackgroundImage = GetImage();
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public override ImageLayout BackgroundImageLayout
        {
            get { return base.BackgroundImageLayout; }
            set { base.BackgroundImageLayout = value; }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public new FlatStyle FlatStyle
        {
            get { return base.FlatStyle; }
            set { base.FlatStyle = value; }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public new FlatButtonAppearance FlatAppearance
        {
            get { return base.FlatAppearance; }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public override Color BackColor
        {
            get { return base.BackColor; }
            // Any assigned colour is replaced with Transparent.
            set { base.BackColor = Color.Transparent; }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public override string Text
        {
            get { return base.Text; }
            // Any assigned text is discarded, so text set in code or by the designer stays empty.
            // ButtonText writes base.Text directly.
            set { base.Text = string.Empty; }
        }

        protected override bool ShowFocusCues
        {
            get { return false; }
        }

        [DefaultValue(null)]
        [Category("外观")]
        [Description("按钮文本")]
        public string ButtonText
        {
            get { return base.Text; } 
            set { base.Text = value; }
        } 

        protected override void OnEnabledChanged(EventArgs e)
        {
            base.OnEnabledChanged(e);
            BackgroundImage = GetImage();
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            base.OnMouseEnter(e);
            mouseOn = true;
            BackgroundImage = GetImage();
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            mouseOn = false;
            BackgroundImage = GetImage();
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            press = true;
            BackgroundImage = GetImage();
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            // press is cleared before base.OnMouseUp, so the click that the base Button raises
            // there already sees the released image.
            press = false;
            BackgroundImage = GetImage();
            base.OnMouseUp(e);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            if (e != null)
            {
                // While a press holds mouse capture, moves outside the bounds still arrive here,
                // so this check switches between the hover and the plain images.
                if (ClientRectangle.Contains(e.Location))
                {
                    if (!mouseOn)
                    {
                        mouseOn = true;
                        BackgroundImage = GetImage();
                    }
                }
                else
                {
                    if (mouseOn)
                    {
                        mouseOn = false;
                        BackgroundImage = GetImage();
                    }
                }
            }
            base.OnMouseMove(e);
        }

        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            BackgroundImage = GetImage();
        }

        protected override void OnLostFocus(EventArgs e)
        {
            base.OnLostFocus(e);
            BackgroundImage = GetImage();
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            // The Region trims 1 pixel from every side, clipping both drawing and clicks. For
            // example, a 40x30 button keeps a 38x28 region at (1,1).
            this.Region = new Region(new Rectangle(1, 1, Width - 2, Height - 2));
            BackgroundImage = GetImage();
        }

        private Image GetImage()
        {            
            if (Enabled)
            {
                // The hover image wins when the pointer is over an unpressed button, or when a
                // focused button is pressed but the pointer has left it. Because this check comes
                // before isChecked, hover also overrides the checked look.
                if ((!Focused && !press && mouseOn)
                    || (Focused && !press && mouseOn)
                    || (Focused && press && !mouseOn))
                {
                    return floatImg;
                }
                // A checked button shows the press image whenever the hover case above did not
                // apply.
                if (isChecked)
                {
                    return pressImg;
                }
                else
                {
                    // Focused, pressed and with the pointer inside gives pressImg. Not focused,
                    // pressed and with the pointer inside matches no branch, so it gives
                    // normalImg.
                    if (Focused && !press && !mouseOn)
                    {
                        return focusImg;
                    }
                    else if (Focused && press && mouseOn)
                    {
                        return pressImg;
                    }
                    else
                    {
                        return normalImg;
                    }
                }
            }
            else
            {
                // The disabled state ignores every other flag. A null image here, or in any
                // branch, leaves the button without a background image.
                return disableImg;
            }
        }
    }
}
