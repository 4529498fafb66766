/*
 * Draws a themed check box by painting an image over the standard CheckBox rendering, chosen from
 * the check state, the enabled state, hover and focus. CommonHelper.GetCtrlState turns those four
 * inputs into a CtrlState, and the static imgs table maps it to an image name. DrawHelper draws
 * that image in a rectangle placed from Padding, the control size, the image size and CheckAlign.
 * The enter and leave handlers track hover in mouseOn, and the constructor takes the padding from
 * theme sizes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;

namespace Quavito.Hematology.PublicControls
{
    public class MRCheckBox : CheckBox
    {
        #region 图片名称
        public const string ImgCkbSelected = "CkbSelected";
        public const string ImgCkbSelectedFloat = "CkbSelectedFloat";
        public const string ImgCkbSelectedFocus = "CkbSelectedFocus";
        public const string ImgCkbSelectedInvalid = "CkbSelectedInvalid";
        public const string ImgCkbUnselected = "CkbUnselected";
        public const string ImgCkbUnselectedFloat = "CkbUnselectedFloat";
        public const string ImgCkbUnselectedFocus = "CkbUnselectedFocus";
        public const string ImgCkbUnselectedInvalid = "CkbUnselectedInvalid";
        public const string ImgCkbComplex = "CkbComplex";
        public const string ImgCkbComplexFloat = "CkbComplexFloat";
        public const string ImgCkbComplexFocus = "CkbComplexFocus";
        public const string ImgCkbComplexInvalid = "CkbComplexInvalid";
        #endregion

        public MRCheckBox() : base()
        {
            // With ThreeState off, clicks alternate only between checked and unchecked.
            base.ThreeState = false;
            //限制控件不要有默认CkbHPadding,CkbVPadding的值为默认的0,如果你不明白，请看代码
            base.Padding = new Padding(ThemeManager.Instance.ImageTable.GetSize("CkbHPadding"),
                ThemeManager.Instance.ImageTable.GetSize("CkbVPadding"),
                ThemeManager.Instance.ImageTable.GetSize("CkbHPadding"),
                ThemeManager.Instance.ImageTable.GetSize("CkbVPadding"));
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
        /// set in the constructor decides where OnPaint places the image.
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

        /// <summary>
        /// Shared by all instances: twelve entries, four for each state group and none for press
        /// states, so any CtrlState not listed paints no overlay.
        /// </summary>
        private static Dictionary<CtrlState, string> imgs = new Dictionary<CtrlState, string>
        {
            {CtrlState.SelectedNomal, ImgCkbSelected},
            {CtrlState.SelectedFloat, ImgCkbSelectedFloat},
            {CtrlState.SelectedFocus, ImgCkbSelectedFocus},
            {CtrlState.SelectedInvalid, ImgCkbSelectedInvalid},
            {CtrlState.UnselectedNomal, ImgCkbUnselected},
            {CtrlState.UnselectedFloat, ImgCkbUnselectedFloat},
            {CtrlState.UnselectedFocus, ImgCkbUnselectedFocus},
            {CtrlState.UnselectedInvalid, ImgCkbUnselectedInvalid},
            {CtrlState.ComplexNomal, ImgCkbComplex},
            {CtrlState.ComplexFloat, ImgCkbComplexFloat},
            {CtrlState.ComplexFocus, ImgCkbComplexFocus},
            {CtrlState.ComplexInvalid, ImgCkbComplexInvalid}
        };

        /// <summary>
        /// Set on enter and cleared on leave, after the base handlers run; these handlers do not
        /// request a repaint themselves.
        /// </summary>
        private bool mouseOn;

        protected override void OnMouseEnter(EventArgs e)
        {
            base.OnMouseEnter(e);
            this.mouseOn = true;
            
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            this.mouseOn = false;

        }

        protected override void OnPaint(PaintEventArgs e)
        {
            // The base rendering is drawn first so the themed image lands on top of it.
            base.OnPaint(e);
            CtrlState state = CommonHelper.GetCtrlState(this.CheckState, this.Enabled, this.mouseOn, this.Focused);
            string imgName = string.Empty;
            if (imgs.TryGetValue(state, out imgName)
                && !string.IsNullOrEmpty(imgName)
                && e != null)
            {
                // The image is fetched only to read its size; DrawHelper then draws it again by
                // name, centred in the rectangle computed from that size.
                Image img = ThemeManager.Instance.ImageTable.GetImage(imgName);
                Size paintingSize = new Size(img.Size.Width, img.Size.Height);
                Rectangle paintingRect = ContentAlignmentHelper.GetImageRectangle(Padding, Size, paintingSize, CheckAlign);
                DrawHelper.DrawImage(e.Graphics, imgName, paintingRect, ContentAlignment.MiddleCenter);
            }
        }
    }
}
