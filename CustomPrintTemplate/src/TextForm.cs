/*
 * Dialog for editing a text with its font and colour. Callers set TheText, TheFont and TheColor,
 * show it, and read them back. The Font button opens a font dialog with colour choice, and only
 * that dialog's OK changes the stored font and colour. Those changes are stored at once, even if
 * the form is then cancelled, so the returned values mean something only when the form closes with
 * OK.
 */
using System.Drawing;
using System.Windows.Forms;

namespace CustomPrintTemplate
{
    /// <summary>
    /// 编辑文本、字体和颜色
    /// </summary>
    public class TextForm : Form
    {
        private TextBox textBox;
        /// <summary>
        /// Null until a font is chosen or set; TheFont then falls back to the form's own font.
        /// </summary>
        private Font theFont;
        private Color theColor = Color.Black;

        public TextForm()
        {
            StartPosition = FormStartPosition.CenterParent;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ClientSize = new Size(360, 200);
            textBox = new TextBox();
            textBox.Multiline = true;
            textBox.SetBounds(8, 8, 344, 148);
            Controls.Add(textBox);
            Button font = AddButton("Font...", 8, 166);
            font.Click += delegate
            {
                using (FontDialog dialog = new FontDialog())
                {
                    dialog.ShowColor = true;
                    // Starts from the font already chosen, or from the form's font when there is
                    // none.
                    dialog.Font = theFont ?? Font;
                    dialog.Color = theColor;
                    if (dialog.ShowDialog(this) == DialogResult.OK)
                    {
                        theFont = dialog.Font;
                        theColor = dialog.Color;
                    }
                }
            };
            Button ok = AddButton("OK", 206, 166);
            // A button with a DialogResult closes a modal form with that result, so OK needs no
            // click handler.
            ok.DialogResult = DialogResult.OK;
            Button cancel = AddButton("Cancel", 284, 166);
            cancel.DialogResult = DialogResult.Cancel;
            CancelButton = cancel;
        }

        private Button AddButton(string text, int x, int y)
        {
            Button button = new Button();
            button.Text = text;
            button.SetBounds(x, y, 70, 24);
            Controls.Add(button);
            return button;
        }

        public string TheText
        {
            get { return textBox.Text; }
            set { textBox.Text = value; }
        }

        public Font TheFont
        {
            // Never returns null: setting null makes this return the form's font again.
            get { return theFont ?? Font; }
            set { theFont = value; }
        }

        public Color TheColor
        {
            get { return theColor; }
            set { theColor = value; }
        }
    }
}
