/*
 * Draws a themed check box in the same way as MRCheckBox but adds pressed images. GetCtrlState
 * gets the check state, the enabled state, hover, focus and a press flag, and the static imgs
 * table maps the resulting CtrlState to one of fifteen image names, five per state group. OnPaint
 * draws that image over the base CheckBox rendering at a rectangle computed from Padding, the
 * size, the image size and CheckAlign. The enter, leave, down and up handlers update mouseOn and
 * press and then invalidate, so the image follows the pointer at once.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;

namespace Quavito.Hematology.PublicControls
{
    public class TouchCheckBox : CheckBox
    {  
        public const string ImgCkbSelected = "TouchCkbSelected";
        public const string ImgCkbSelectedFloat = "TouchCkbSelectedFloat";
        public const string ImgCkbSelectedFocus = "TouchCkbSelectedFocus";
        public const string ImgCkbSelectedInvalid = "TouchCkbSelectedInvalid";
        public const string ImgCkbSelectedPress = "TouchCkbSelectedPress";
        public const string ImgCkbUnselected = "TouchCkbUnselected";
        public const string ImgCkbUnselectedFloat = "TouchCkbUnselectedFloat";
        public const string ImgCkbUnselectedFocus = "TouchCkbUnselectedFocus";
        public const string ImgCkbUnselectedInvalid = "TouchCkbUnselectedInvalid";
        public const string ImgCkbUnselectedPress = "TouchCkbUnselectedPress";
        public const string ImgCkbComplex = "TouchCkbComplex";
        public const string ImgCkbComplexFloat = "TouchCkbComplexFloat";
        public const string ImgCkbComplexFocus = "TouchCkbComplexFocus";
        public const string ImgCkbComplexInvalid = "TouchCkbComplexInvalid";
        public const string ImgCkbComplexPress = "TouchCkbComplexPress";

        public TouchCheckBox():base()
        { 
            // With ThreeState off, clicks alternate between checked and unchecked; the padding
            // below comes from the theme's own horizontal and vertical sizes for this control.
            base.ThreeState = false;
            //限制控件不要有默认TouchCkbHPadding,TouchCkbVPadding的值为默认的0,如果你不明白，请看代码
            base.Padding = new Padding(ThemeManager.Instance.ImageTable.GetSize("TouchCkbHPadding"),
                ThemeManager.Instance.ImageTable.GetSize("TouchCkbVPadding"),
                ThemeManager.Instance.ImageTable.GetSize("TouchCkbHPadding"),
                ThemeManager.Instance.ImageTable.GetSize("TouchCkbVPadding"));
        }

        [EditorBrowsable(EditorBrowsableState.Never),
        Browsable(false)]
        public override Image BackgroundImage
        {
            get
            {
                return base.BackgroundImage;
            }
            set
            {
                base.BackgroundImage = value;
            }
        }

        /// <summary>
        /// Declared protected, so Padding is not on this type's public surface; the theme padding
        /// set in the constructor feeds the image placement in OnPaint.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never),
        Browsable(false)]
        protected new Padding Padding
        {
            get
            {
                return base.Padding;
            }
            set
            {
                base.Padding = value;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never),
        Browsable(false)]
        public new Image Image
        {
            get
            {
                return base.Image;
            }
            set
            {
                base.Image = value;
            }
        }

        #region Properties and Fields

        /// <summary>
        /// 存储图片
        /// </summary>
        private static Dictionary<CtrlState, string> imgs = new Dictionary<CtrlState, string>
        {
            {CtrlState.SelectedNomal, ImgCkbSelected},
            {CtrlState.SelectedFloat, ImgCkbSelectedFloat},
            {CtrlState.SelectedFocus, ImgCkbSelectedFocus},
            {CtrlState.SelectedInvalid, ImgCkbSelectedInvalid},
            {CtrlState.SelectedPress,ImgCkbSelectedPress},

            {CtrlState.UnselectedNomal, ImgCkbUnselected},
            {CtrlState.UnselectedFloat, ImgCkbUnselectedFloat},
            {CtrlState.UnselectedFocus, ImgCkbUnselectedFocus},
            {CtrlState.UnselectedInvalid, ImgCkbUnselectedInvalid},
            {CtrlState.UnselectedPress, ImgCkbUnselectedPress},

            {CtrlState.ComplexNomal, ImgCkbComplex},
            {CtrlState.ComplexFloat, ImgCkbComplexFloat},
            {CtrlState.ComplexFocus, ImgCkbComplexFocus},
            {CtrlState.ComplexInvalid, ImgCkbComplexInvalid},
            {CtrlState.ComplexPress,ImgCkbComplexPress}
        };

        /// <summary>
        /// Hover and press flags passed to GetCtrlState; both stay false until the mouse handlers
        /// below change them.
        /// </summary>
        private bool mouseOn=false;
        private bool press=false;

        #endregion Properties and Fields

        #region Function sections
        protected override void OnMouseEnter(EventArgs e)
        {
            // The flag is updated before the base handler runs, so anything the handler triggers
            // already sees the new state; Invalidate then forces a repaint.
            this.mouseOn = true;
            base.OnMouseEnter(e);
            this.Invalidate();
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            this.mouseOn = false;
            base.OnMouseLeave(e);
            this.Invalidate();
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            // Any mouse button sets press, and any button release in OnMouseUp clears it again.
            this.press = true;
            base.OnMouseDown(e);
            this.Invalidate();
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            this.press = false;
            base.OnMouseUp(e);
            this.Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            // The base rendering comes first and the themed image goes on top; a CtrlState absent
            // from imgs, or a null e, skips the overlay.
            base.OnPaint(e);
            CtrlState state = CommonHelper.GetCtrlState(this.CheckState, this.Enabled, this.mouseOn, this.Focused, this.press);
            string imgName = string.Empty;
            if (imgs.TryGetValue(state, out imgName)
                && !string.IsNullOrEmpty(imgName)
                && e != null)
            {
                // The size comes from the image table; DrawHelper draws the named image again,
                // centred in the rectangle that GetImageRectangle computes.
                Image img = ThemeManager.Instance.ImageTable.GetImage(imgName);
                Size paintingSize = new Size(img.Size.Width, img.Size.Height);
                Rectangle paintingRect = ContentAlignmentHelper.GetImageRectangle(Padding, Size, paintingSize, CheckAlign);
                DrawHelper.DrawImage(e.Graphics, imgName, paintingRect, ContentAlignment.MiddleCenter);
            }
        }        
        #endregion Function sections     
    }
}
