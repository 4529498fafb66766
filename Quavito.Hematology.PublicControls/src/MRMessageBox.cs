/*
 * Shows a modal message box in the application's own form style. Each static Show overload fills
 * in defaults and forwards to the six-argument one, which creates a box, runs the instance
 * ShowDialog and disposes the box when it returns. The instance ShowDialog sets the text, caption,
 * icon and buttons before calling LayoutContent, because layout measures the text and counts the
 * buttons just created. With no owner given, ParentWindow becomes the owner. Button labels come
 * from ControlResManager, and all sizes come from pixel constants.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Quavito.Hematology.PublicControls
{
    /// <summary>
    /// Message box in the application's own form style. The static Show methods take the same
    /// arguments as MessageBox.Show. Without an owner the box is owned by ParentWindow.
    /// </summary>
    public class MRMessageBox : MRFormFoundation
    {
        /// <summary>
        /// These are pixel constants. ContentTop is the y position shared by the icon and the text.
        /// </summary>
        private const int EdgeMargin = 15;
        private const int ButtonWidth = 93;
        private const int ButtonHeight = 34;
        private const int ButtonGap = 7;
        private const int ContentTop = 44;

        private MRLabel lblContent;
        private MRPictureBox picIcon;
        /// <summary>
        /// Holds the buttons of the current dialog in left-to-right order, so an index matches
        /// Button1, Button2 or Button3 of MessageBoxDefaultButton.
        /// </summary>
        private List<MRButton> buttons = new List<MRButton>();

        public MRMessageBox()
        {
            this.SuspendLayout();
            this.lblContent = new MRLabel();
            // AutoSize with a maximum width of 420 and height 0 wraps long text at 420 pixels and
            // lets the height grow without limit.
            this.lblContent.AutoSize = true;
            this.lblContent.BackColor = Color.Transparent;
            // With mnemonics off, an ampersand in the message is shown as typed and does not
            // underline the next character.
            this.lblContent.UseMnemonic = false;
            this.lblContent.MaximumSize = new Size(420, 0);
            this.picIcon = new MRPictureBox();
            this.picIcon.Size = new Size(32, 32);
            this.picIcon.SizeMode = PictureBoxSizeMode.Zoom;
            this.picIcon.Location = new Point(14, ContentTop);
            this.Controls.Add(this.lblContent);
            this.Controls.Add(this.picIcon);

            // With no auto scaling, the pixel constants below are used exactly as written.
            this.AutoScaleMode = AutoScaleMode.None;
            this.BackColor = Color.FromArgb(82, 82, 82);
            this.ForeColor = Color.White;
            this.Font = new Font("微软雅黑", 12F);
            // Without a control box, the dialog closes only through its buttons or through
            // CancelButton.
            this.ControlBox = false;
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Name = "MRMessageBox";
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Owner of boxes shown without one, usually the main window.
        /// </summary>
        public static IWin32Window ParentWindow { get; set; }

        public string ContentText
        {
            get { return this.lblContent.Text; }
            set { this.lblContent.Text = value; }
        }

        public static DialogResult Show(string text)
        {
            // Overloads without an argument use an empty caption, an OK button, no icon and
            // Button1 as the default.
            return Show(null, text, string.Empty, MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1);
        }

        public static DialogResult Show(string text, string caption)
        {
            return Show(null, text, caption, MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1);
        }

        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons)
        {
            return Show(null, text, caption, buttons, MessageBoxIcon.None, MessageBoxDefaultButton.Button1);
        }

        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            return Show(null, text, caption, buttons, icon, MessageBoxDefaultButton.Button1);
        }

        public static DialogResult Show(IWin32Window owner, string text)
        {
            return Show(owner, text, string.Empty, MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1);
        }

        public static DialogResult Show(IWin32Window owner, string text, string caption)
        {
            return Show(owner, text, caption, MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1);
        }

        public static DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons)
        {
            return Show(owner, text, caption, buttons, MessageBoxIcon.None, MessageBoxDefaultButton.Button1);
        }

        public static DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            return Show(owner, text, caption, buttons, icon, MessageBoxDefaultButton.Button1);
        }

        public static DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons,
            MessageBoxIcon icon, MessageBoxDefaultButton defaultButton)
        {
            // The using block disposes the box after the modal loop ends, once the result has been
            // taken.
            using (MRMessageBox box = new MRMessageBox())
            {
                return box.ShowDialog(owner, text, caption, buttons, icon, defaultButton);
            }
        }

        /// <summary>
        /// Shows this box modally with the given content and returns the pressed button's result.
        /// </summary>
        public DialogResult ShowDialog(IWin32Window owner, string text, string caption, MessageBoxButtons buttons,
            MessageBoxIcon icon, MessageBoxDefaultButton defaultButton)
        {
            // The message goes into the label, and the caption becomes the form's title text.
            this.ContentText = text;
            this.Text = caption;
            this.InitIcon(icon);
            this.InitButtons(buttons, defaultButton);
            this.LayoutContent();
            return this.ShowDialog(owner ?? ParentWindow);
        }

        private void InitIcon(MessageBoxIcon icon)
        {
            Icon systemIcon = null;
            // The aliases Hand, Stop, Exclamation and Asterisk share values with these cases and
            // map the same way. None gets no icon.
            switch (icon)
            {
                case MessageBoxIcon.Error: systemIcon = SystemIcons.Error; break;
                case MessageBoxIcon.Question: systemIcon = SystemIcons.Question; break;
                case MessageBoxIcon.Warning: systemIcon = SystemIcons.Warning; break;
                case MessageBoxIcon.Information: systemIcon = SystemIcons.Information; break;
            }
            // With no icon the image is null, and LayoutContent reads that to leave the text at
            // the left margin.
            this.picIcon.Image = systemIcon == null ? null : systemIcon.ToBitmap();
            this.picIcon.Visible = systemIcon != null;
        }

        private void InitButtons(MessageBoxButtons buttons, MessageBoxDefaultButton defaultButton)
        {
            // Buttons from an earlier call are removed and disposed, so the same instance can be
            // shown again with another set.
            foreach (MRButton old in this.buttons)
            {
                this.Controls.Remove(old);
                old.Dispose();
            }
            this.buttons.Clear();

            DialogResult[] results;
            switch (buttons)
            {
                case MessageBoxButtons.OKCancel: results = new[] { DialogResult.OK, DialogResult.Cancel }; break;
                case MessageBoxButtons.AbortRetryIgnore: results = new[] { DialogResult.Abort, DialogResult.Retry, DialogResult.Ignore }; break;
                case MessageBoxButtons.YesNoCancel: results = new[] { DialogResult.Yes, DialogResult.No, DialogResult.Cancel }; break;
                case MessageBoxButtons.YesNo: results = new[] { DialogResult.Yes, DialogResult.No }; break;
                case MessageBoxButtons.RetryCancel: results = new[] { DialogResult.Retry, DialogResult.Cancel }; break;
                // OK, and any value not listed, gives a single OK button.
                default: results = new[] { DialogResult.OK }; break;
            }

            for (int i = 0; i < results.Length; i++)
            {
                MRButton button = new MRButton();
                // MRButton keeps its height at ConstHeight (the theme's by default), so the box's
                // own button height goes there.
                button.ConstHeight = ButtonHeight;
                button.Size = new Size(ButtonWidth, ButtonHeight);
                button.DialogResult = results[i];
                button.Text = GetButtonText(results[i]);
                // Tab order follows the left-to-right order of the buttons.
                button.TabIndex = i;
                this.Controls.Add(button);
                this.buttons.Add(button);
            }

            // Button1, Button2 and Button3 map to indexes 0, 1 and 2, and any other value maps to
            // 0. The index is clamped to the last button. Example: Button3 with YesNo gives 2,
            // clamped to 1, so No becomes the accept button.
            int defaultIndex = defaultButton == MessageBoxDefaultButton.Button3 ? 2
                : defaultButton == MessageBoxDefaultButton.Button2 ? 1 : 0;
            this.AcceptButton = this.buttons[Math.Min(defaultIndex, this.buttons.Count - 1)];
            // Esc maps to the Cancel button when there is one, or to the only button of an OK box.
            // YesNo and AbortRetryIgnore get no cancel button, so Esc does not close them.
            MRButton cancel = this.buttons.Find(b => b.DialogResult == DialogResult.Cancel);
            this.CancelButton = cancel ?? (this.buttons.Count == 1 ? this.buttons[0] : null);
        }

        private static string GetButtonText(DialogResult result)
        {
            switch (result)
            {
                case DialogResult.OK: return ControlResManager.GetStrOrId("IDS_DEBUG_CONT_OK");
                case DialogResult.Cancel: return ControlResManager.GetStrOrId("IDS_DEBUG_CONT_CANNEL");
                case DialogResult.Yes: return ControlResManager.GetStrOrId("IDS_DEBUG_CONT_YES");
                case DialogResult.No: return ControlResManager.GetStrOrId("IDS_DEBUG_CONT_NO");
                case DialogResult.Retry: return ControlResManager.GetStrOrId("IDS_DEBUG_CONT_RETRY");
                case DialogResult.Ignore: return ControlResManager.GetStrOrId("IDS_DEBUG_CONT_IGNORE");
                case DialogResult.Abort: return ControlResManager.GetStrOrId("IDS_DEBUG_CONT_ABORT");
            }
            // Any result not listed gets empty text. InitButtons creates none of these.
            return string.Empty;
        }

        /// <summary>
        /// The text sits right of the icon; the buttons line up at the bottom right, and the box
        /// grows to fit both.
        /// </summary>
        private void LayoutContent()
        {
            // Visible reads false until the box is shown, so whether an icon is set decides.
            bool hasIcon = this.picIcon.Image != null;
            // With an icon, the text starts at 14 + 32 + 15 = 61; without one it starts at 15.
            int textLeft = hasIcon ? this.picIcon.Right + EdgeMargin : EdgeMargin;
            this.lblContent.Location = new Point(textLeft, ContentTop);
            // The size is measured with the width fixed at 420, so the wrapped height of long text
            // is included.
            Size textSize = this.lblContent.GetPreferredSize(new Size(this.lblContent.MaximumSize.Width, 0));

            // Example: three buttons take 3 * 93 + 2 * 7 = 293 pixels.
            int buttonsWidth = this.buttons.Count * ButtonWidth + (this.buttons.Count - 1) * ButtonGap;
            // The width is the wider of the text's right edge and the button row plus its left
            // margin, plus a right margin. Example: with an icon and 300-pixel text, 361 against
            // 308 gives 376, which the minimum below then raises to 379.
            int width = Math.Max(textLeft + textSize.Width, buttonsWidth + EdgeMargin) + EdgeMargin;
            // The icon's bottom is 44 + 32 = 76, so a single line of text next to an icon still
            // leaves room for the whole icon.
            int contentBottom = Math.Max(ContentTop + textSize.Height, hasIcon ? this.picIcon.Bottom : 0);
            // Example: a 76-pixel content bottom gives 76 + 15 + 34 + 15 = 140.
            int height = contentBottom + EdgeMargin + ButtonHeight + EdgeMargin;
            // The client area is never smaller than 379 by 140.
            this.ClientSize = new Size(Math.Max(width, 379), Math.Max(height, 140));

            // The buttons are right aligned. Example: in a box 379 wide with two buttons (193
            // wide), x starts at 171 and y is 140 - 15 - 34 = 91.
            int x = this.ClientSize.Width - EdgeMargin - buttonsWidth;
            int y = this.ClientSize.Height - EdgeMargin - ButtonHeight;
            foreach (MRButton button in this.buttons)
            {
                button.Location = new Point(x, y);
                x += ButtonWidth + ButtonGap;
            }
        }
    }
}
