/*
 * Shows a fixed-size indicator lamp whose picture is picked from seven theme images according to
 * its LampState. Field initializers load the images from ThemeManager's image table. The State
 * setter stores the new state and calls SetLampState, which copies the matching image into the
 * inherited Image property. BackColor and Text are pinned to transparent and empty. The size is
 * locked at 112 by 47, so the control shows nothing but its image.
 */
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;

namespace Quavito.Hematology.PublicControls
{
    public class Lamp : MRLabel
    {
        public Lamp()
        {
            // Field initializers have already run at this point, so SetLampState below finds the
            // themed images loaded; the state field still holds its default enum value here.
            base.BackColor = Color.Transparent;
            base.AutoSize = false;
            SetLampState();
            
            // Size is assigned first and both limits are then set to it, so later resizes from
            // code or the designer are clamped back to 112 by 47.
            Size = new Size(112, 47);
            MaximumSize = Size;
            MinimumSize = Size;
        }
        /// <summary>
        /// A null assignment is ignored and the previous image is kept, here and in the six other
        /// image setters. Replacing an image does not change what is shown until State is assigned
        /// again, because only SetLampState copies images into Image.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never),
        Browsable(false),
        DesignerSerializationVisibility(
          DesignerSerializationVisibility.Hidden)]
        public Image OffImage
        {
            get { return this.offImage; }
            set { this.offImage = (value == null) ? this.offImage : value; }
        }


        [EditorBrowsable(EditorBrowsableState.Never),
        Browsable(false),
        DesignerSerializationVisibility(
          DesignerSerializationVisibility.Hidden)]
        public Image GreenImage
        {
            get { return this.greenImage; }
            set { this.greenImage = (value == null) ? this.greenImage : value; }
        }


        [EditorBrowsable(EditorBrowsableState.Never),
        Browsable(false),
        DesignerSerializationVisibility(
          DesignerSerializationVisibility.Hidden)]
        public Image YellowImage
        {
            get { return this.yellowImage; }
            set { this.yellowImage = (value == null) ? this.yellowImage : value; }
        }


        [EditorBrowsable(EditorBrowsableState.Never),
        Browsable(false),
        DesignerSerializationVisibility(
          DesignerSerializationVisibility.Hidden)]
        public Image RedImage
        {
            get { return this.redImage; }
            set { this.redImage = (value == null) ? this.redImage : value; }
        }

        [EditorBrowsable(EditorBrowsableState.Never),
        Browsable(false),
        DesignerSerializationVisibility(
          DesignerSerializationVisibility.Hidden)]
        public Image GreenBlinkImage
        {
            get { return this.greenBlinkImage; }
            set { this.greenBlinkImage = (value == null) ? this.greenBlinkImage : value; }
        }

        [EditorBrowsable(EditorBrowsableState.Never),
        Browsable(false),
        DesignerSerializationVisibility(
          DesignerSerializationVisibility.Hidden)]
        public Image YellowBlinkImage
        {
            get { return this.yellowBlinkImage; }
            set { this.yellowBlinkImage = (value == null) ? this.yellowBlinkImage : value; }
        }

        [EditorBrowsable(EditorBrowsableState.Never),
        Browsable(false),
        DesignerSerializationVisibility(
          DesignerSerializationVisibility.Hidden)]
        public Image RedBlinkImage
        {
            get { return this.redBlinkImage; }
            set { this.redBlinkImage = (value == null) ? this.redBlinkImage : value; }
        }

        private Image offImage = ThemeManager.Instance.ImageTable.GetImage("Close");
        private Image greenImage = ThemeManager.Instance.ImageTable.GetImage("Green");
        private Image yellowImage = ThemeManager.Instance.ImageTable.GetImage("Yellow");
        private Image redImage = ThemeManager.Instance.ImageTable.GetImage("Red");
        private Image greenBlinkImage = ThemeManager.Instance.ImageTable.GetImage("GreenFlicker");
        private Image yellowBlinkImage = ThemeManager.Instance.ImageTable.GetImage("YellowFlicker");
        private Image redBlinkImage = ThemeManager.Instance.ImageTable.GetImage("RedFlicker");


        private LampState state;

        public LampState State
        {
            get 
            {
                return this.state; 
            }
            // Every assignment, even of the current value, reruns SetLampState. This is how the
            // picture is refreshed after one of the image properties has been replaced.
            set 
            {
                this.state = value;

                this.SetLampState();
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never),
        Browsable(false)]
        public override Color BackColor
        {
            get
            {
                return base.BackColor;
            }
            // The incoming value is discarded, so the background always stays transparent behind
            // the lamp image.
            set
            {
                base.BackColor = Color.Transparent;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never),
        Browsable(false)]
        public override string Text
        {
            get
            {
                return base.Text;
            }
            // Any text is replaced with an empty string, which keeps the label image-only.
            set
            {
                base.Text = string.Empty;
            }
        }

        /// <summary>
        /// Only hides the size limits from the designer and editor; the behaviour is the base
        /// class's, and the constructor relies on it to fix the size.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never),
        Browsable(false)]
        public override Size MaximumSize
        {
            get
            {
                return base.MaximumSize;
            }
            set
            {
                base.MaximumSize = value;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never),
        Browsable(false)]
        public override Size MinimumSize
        {
            get
            {
                return base.MinimumSize;
            }
            set
            {
                base.MinimumSize = value;
            }
        }

        /// <summary>
        /// Maps the current state to its image field and assigns that image to Image; for example,
        /// State = LampState.YellowBlink shows yellowBlinkImage.
        /// </summary>
        private void SetLampState()
        {
            switch (this.state)
            {
                case LampState.Off:
                    this.Image = this.offImage;
                    break;
                case LampState.Green:
                    this.Image = this.greenImage;
                    break;
                case LampState.Yellow:
                    this.Image = this.yellowImage;
                    break;
                case LampState.Red:
                    this.Image = this.redImage;
                    break;
                case LampState.GreenBlink:
                    this.Image = this.greenBlinkImage;
                    break;
                case LampState.YellowBlink:
                    this.Image = this.yellowBlinkImage;
                    break;
                case LampState.RedBlink:
                    this.Image = this.redBlinkImage;
                    break;
                // A value outside the seven named states leaves the current Image unchanged.
                default:                     
                    break;
            }
        }
    }
}
