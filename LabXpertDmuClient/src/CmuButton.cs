/*
 * A dialog-style button with a fixed 50-pixel height, theme colours and a language-dependent
 * 18-pixel font. ConstHeight and Font are re-declared so outside code cannot change either value.
 * RefreshBackGround redraws the backing bitmap from three-part skin images chosen by the enabled,
 * pressed and hover state, then shows it as the background image.
 */
using System;
using System.Windows.Forms;
using Quavito.Hematology.PublicControls;
using System.Drawing;
using System.ComponentModel;
using LabXpertDmuClient.Properties;


namespace LabXpertDmuClient
{
    class CmuButton : MRButton
    {
        public CmuButton()
            : base()
        {
            base.ConstHeight = 50;
            this.ForeColor = LabXpertColorTable.Instance.OperatorForeColorLight;
            this.BackColor = Color.FromArgb(225, 230, 234);
            base.Font = LabXpertThemeManager.GetLanguageFont(18, FontStyle.Regular, GraphicsUnit.Pixel);
            this.Cursor = Cursors.Hand;
        }

        public new int ConstHeight
        {
            get => base.ConstHeight;
            // Assignments are ignored, keeping the height set in the constructor.
            set { }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public new Font Font
        {
            get => base.Font;
            // Hidden from the designer; a null value throws, and any other value is discarded, so
            // the constructor's font stays in effect.
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value");
                }
            }
        }

        protected override void RefreshBackGround()
        {
            // With no bitmap nothing is drawn, but BackgroundImage is still set to Bmp below, i.e.
            // to null.
            if (!object.ReferenceEquals(Bmp, null))
            {
                // Inset by one pixel on each side, so the skin is drawn at Width-2 by Height-2.
                Rectangle rect = new Rectangle(1, 1, Width - 2, Height - 2);
                Graphics g = Graphics.FromImage(Bmp);
                // Cleared first so the previous state's image does not show through transparent
                // parts of the new one.
                g.Clear(Color.Transparent);
                if (Enabled)
                {
                    if (Press)
                    {
                        // Pressed takes priority over hover; the hover and plain branches draw the
                        // same normal images, so hovering gives no different look.
                        DrawHelper.Draw3Combination(g, Resources.DialogButtonPress1, Resources.DialogButtonPress2,
                            Resources.DialogButtonPress3, rect);
                    }
                    else if (MouseOn)
                    {
                        DrawHelper.Draw3Combination(g, Resources.DialogButtonNormal1, Resources.DialogButtonNormal2,
                            Resources.DialogButtonNormal3, rect);
                    }
                    else
                    {
                        DrawHelper.Draw3Combination(g, Resources.DialogButtonNormal1, Resources.DialogButtonNormal2,
                            Resources.DialogButtonNormal3, rect);
                    }
                }
                else
                {
                    // A disabled button always uses the invalid images, whatever the press or
                    // hover state.
                    DrawHelper.Draw3Combination(g, Resources.DialogButtonInvalid1, Resources.DialogButtonInvalid2,
                        Resources.DialogButtonInvalid3, rect);
                }
                // Disposed explicitly because the Graphics is created each refresh; the bitmap
                // itself stays owned elsewhere.
                g.Dispose();
            }
            BackgroundImage = Bmp;
        }
    }
}
