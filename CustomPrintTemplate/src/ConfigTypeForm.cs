using System;
using System.Drawing;
using System.Windows.Forms;

namespace CustomPrintTemplate
{
    /// <summary>
    /// 选择模板配置类型，初始为当前的MainForm.ConfigType
    /// </summary>
    public class ConfigTypeForm : Form
    {
        private ComboBox comboBoxType;

        public ConfigTypeForm()
        {
            StartPosition = FormStartPosition.CenterParent;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ClientSize = new Size(260, 90);
            comboBoxType = new ComboBox();
            comboBoxType.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBoxType.SetBounds(12, 12, 236, 21);
            foreach (ConfigType type in Enum.GetValues(typeof(ConfigType)))
            {
                comboBoxType.Items.Add(type);
            }
            comboBoxType.SelectedItem = MainForm.ConfigType;
            Button ok = new Button();
            ok.Text = "OK";
            ok.DialogResult = DialogResult.OK;
            ok.Location = new Point(92, 52);
            Button cancel = new Button();
            cancel.Text = "Cancel";
            cancel.DialogResult = DialogResult.Cancel;
            cancel.Location = new Point(173, 52);
            Controls.Add(comboBoxType);
            Controls.Add(ok);
            Controls.Add(cancel);
            AcceptButton = ok;
            CancelButton = cancel;
        }

        public ConfigType ConfigType
        {
            get { return (ConfigType)comboBoxType.SelectedItem; }
        }
    }
}
