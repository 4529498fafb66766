/*
 * An IPv4 entry box that hosts a borderless TextBox filling the control. Typed characters are
 * limited to digits, dots and control keys. The TextBox's TextChanged is raised again as the
 * control's own, and Text reads and writes the TextBox. Tab can jump between the dot-separated
 * numbers before focus leaves. The height follows the TextBox's preferred height plus the
 * control's border. IsValid checks the text only when read and blocks no input.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Quavito.Hematology.PublicControls
{
    /// <summary>
    /// IPv4 address box: one text field that accepts digits and dots only. IsValid tells whether
    /// the text is four numbers from 0 to 255.
    /// </summary>
    [Designer(typeof(IPAddrCtrlDesigner))]
    public class IPAddrCtrl : UserControl
    {
        private TextBox textBox = new TextBox();
        private bool autoHeight = true;

        public IPAddrCtrl()
        {
            this.textBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textBox.MaxLength = 15;
            this.textBox.Dock = DockStyle.Fill;
            this.textBox.KeyPress += OnTextBoxKeyPress;
            // Raised again on the control so its TextChanged subscribers see every edit.
            this.textBox.TextChanged += (s, e) => this.OnTextChanged(e);
            this.Controls.Add(this.textBox);
            this.BackColor = SystemColors.Window;
            this.AllowInternalTab = true;
            // Runs once at construction so the first height matches the initial font.
            this.AdjustHeight();
        }

        /// <summary>
        /// When true, Tab moves the caret to the next number of the address before leaving the
        /// control.
        /// </summary>
        [DefaultValue(true)]
        public bool AllowInternalTab { get; set; }

        /// <summary>
        /// When true the height follows the font.
        /// </summary>
        [DefaultValue(true)]
        public bool AutoHeight
        {
            get { return this.autoHeight; }
            set
            {
                this.autoHeight = value;
                this.AdjustHeight();
            }
        }

        [DefaultValue(false)]
        public bool ReadOnly
        {
            get { return this.textBox.ReadOnly; }
            set { this.textBox.ReadOnly = value; }
        }

        /// <summary>
        /// Distance in pixels from the top of the control to the text baseline.
        /// </summary>
        [Browsable(false)]
        public int Baseline
        {
            get
            {
                FontFamily family = this.Font.FontFamily;
                // Ascent in pixels: the font height scaled by cell ascent over line spacing,
                // rounded up and added to the TextBox's top.
                float ascent = this.Font.GetHeight() * family.GetCellAscent(this.Font.Style) / family.GetLineSpacing(this.Font.Style);
                return this.textBox.Top + (int)Math.Ceiling(ascent);
            }
        }

        [Browsable(false)]
        public bool IsValid
        {
            get
            {
                // Exactly four parts are needed: "10.0.1" gives three and "10.0.1.5." gives five,
                // and both fail.
                string[] parts = this.textBox.Text.Split('.');
                if (parts.Length != 4)
                {
                    return false;
                }
                foreach (string part in parts)
                {
                    int value;
                    // Each part needs one to three characters that parse to at most 255, so "256"
                    // and an empty part fail while "010" passes as 10.
                    if (part.Length == 0 || part.Length > 3 || !int.TryParse(part, out value) || value > 255)
                    {
                        return false;
                    }
                }
                return true;
            }
        }

        [Browsable(true), EditorBrowsable(EditorBrowsableState.Always)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public override string Text
        {
            get { return this.textBox.Text; }
            set { this.textBox.Text = value; }
        }

        protected override void OnFontChanged(EventArgs e)
        {
            base.OnFontChanged(e);
            this.AdjustHeight();
        }

        [DefaultValue(typeof(System.Windows.Forms.BorderStyle), "None")]
        public new System.Windows.Forms.BorderStyle BorderStyle
        {
            get { return base.BorderStyle; }
            set
            {
                base.BorderStyle = value;
                this.AdjustHeight();
            }
        }

        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            this.textBox.Focus();
        }

        protected override bool ProcessDialogKey(Keys keyData)
        {
            if (keyData == Keys.Tab && this.AllowInternalTab)
            {
                int next = this.textBox.Text.IndexOf('.', this.textBox.SelectionStart + this.textBox.SelectionLength);
                if (next >= 0)
                {
                    int end = this.textBox.Text.IndexOf('.', next + 1);
                    this.textBox.Select(next + 1, (end < 0 ? this.textBox.TextLength : end) - next - 1);
                    return true;
                }
            }
            return base.ProcessDialogKey(keyData);
        }

        private void OnTextBoxKeyPress(object sender, KeyPressEventArgs e)
        {
            // Only typed characters pass through this filter; control characters such as Backspace
            // are let through, and Text set in code is not checked.
            if (!char.IsControl(e.KeyChar) && !char.IsDigit(e.KeyChar) && e.KeyChar != '.')
            {
                e.Handled = true;
            }
        }

        private void AdjustHeight()
        {
            if (this.autoHeight)
            {
                // Adds the non-client border height (Height minus ClientSize.Height) to the
                // TextBox's preferred height, so a border does not cut the text.
                this.Height = this.textBox.PreferredHeight + (this.Height - this.ClientSize.Height);
            }
        }
    }
}
