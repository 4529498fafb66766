/*
 * Start-up choice dialog: the user picks a blank template, the wizard or an existing template, and
 * OK stores the choice in WizardType, while Cancel leaves it None. Init reads the show-at-startup
 * flag from the current user's registry into ShowFrom and the check box. Without Init, the box
 * starts checked and ShowFrom is true. Closing the form by any route writes the box back as "1" or
 * "0".
 */
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Win32;

namespace CustomPrintTemplate
{
    /// <summary>
    /// 启动时的选择：空白模板、向导、从已有模板创建
    /// </summary>
    public enum WizardType
    {
        None,
        Blank,
        Wizard,
        FromTpl
    }

    /// <summary>
    /// 启动对话框。“启动时显示”保存在注册表当前用户Software\Quavito\PrintPlatform的ShowWelcome，
    /// 取消勾选后ShowFrom为false，不再显示
    /// </summary>
    public class WizardLogonForm : Form
    {
        private const string RegistryPath = "Software\\Quavito\\PrintPlatform";
        private const string ShowValueName = "ShowWelcome";
        /// <summary>
        /// Set only by Init; unticking the box changes the registry on close but not this value.
        /// </summary>
        private bool showFrom = true;
        private WizardType wizardType = WizardType.None;
        private RadioButton radioBlank;
        private RadioButton radioWizard;
        private RadioButton radioFromTpl;
        private CheckBox checkBoxShow;

        public WizardLogonForm()
        {
            StartPosition = FormStartPosition.CenterScreen;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ClientSize = new Size(300, 170);
            radioBlank = AddRadio("Blank template", 12);
            radioWizard = AddRadio("Template wizard", 40);
            radioFromTpl = AddRadio("From an existing template", 68);
            radioBlank.Checked = true;
            checkBoxShow = new CheckBox();
            checkBoxShow.Text = "Show at startup";
            checkBoxShow.Checked = true;
            checkBoxShow.SetBounds(16, 100, 270, 22);
            Controls.Add(checkBoxShow);
            Button ok = new Button();
            ok.Text = "OK";
            ok.Location = new Point(132, 134);
            ok.Click += delegate
            {
                // Blank is the fallback, so WizardType is never None after OK.
                wizardType = radioWizard.Checked ? WizardType.Wizard
                    : radioFromTpl.Checked ? WizardType.FromTpl : WizardType.Blank;
                DialogResult = DialogResult.OK;
            };
            Button cancel = new Button();
            cancel.Text = "Cancel";
            cancel.DialogResult = DialogResult.Cancel;
            cancel.Location = new Point(213, 134);
            Controls.Add(ok);
            Controls.Add(cancel);
            AcceptButton = ok;
            CancelButton = cancel;
            // Saved on every close, including Cancel and the title-bar button, so the check box
            // setting is kept even when no choice is made.
            FormClosed += delegate { SaveShowFrom(); };
        }

        private RadioButton AddRadio(string text, int y)
        {
            RadioButton radio = new RadioButton();
            radio.Text = text;
            radio.SetBounds(16, y, 270, 22);
            Controls.Add(radio);
            return radio;
        }

        /// <summary>
        /// 读取是否在启动时显示
        /// </summary>
        public bool Init()
        {
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(RegistryPath))
            {
                // A missing key or value counts as show.
                object value = key == null ? null : key.GetValue(ShowValueName);
                // Any value but "0" means show, so "1" or a DWORD 1 shows, while a DWORD 0 hides
                // just like the string "0".
                showFrom = value == null || value.ToString() != "0";
            }
            checkBoxShow.Checked = showFrom;
            // Returns true whatever was read; the flag itself is in ShowFrom.
            return true;
        }

        public bool ShowFrom
        {
            get { return showFrom; }
        }

        public WizardType WizardType
        {
            get { return wizardType; }
        }

        private void SaveShowFrom()
        {
            // CreateSubKey opens the key for writing, creating it if needed; the string written
            // reads back through Init's ToString comparison.
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(RegistryPath))
            {
                key.SetValue(ShowValueName, checkBoxShow.Checked ? "1" : "0");
            }
        }
    }
}
