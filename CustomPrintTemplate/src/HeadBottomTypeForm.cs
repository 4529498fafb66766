using System;
using System.Drawing;
using System.Windows.Forms;
using PrintPlatform.TemplateConverter;

namespace CustomPrintTemplate
{
    /// <summary>
    /// 5500plus模板的页眉页脚类型选择
    /// </summary>
    public class HeadBottomTypeForm : Form
    {
        private ComboBox comboBoxType;

        public HeadBottomTypeForm()
        {
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = false;
            MinimizeBox = false;
            ClientSize = new Size(260, 90);
            comboBoxType = new ComboBox();
            comboBoxType.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBoxType.SetBounds(12, 12, 236, 21);
            foreach (HeadBottomType type in Enum.GetValues(typeof(HeadBottomType)))
            {
                comboBoxType.Items.Add(type);
            }
            comboBoxType.SelectedIndex = 0;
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

        public HeadBottomType HeadBottomType
        {
            get { return (HeadBottomType)comboBoxType.SelectedItem; }
        }
    }
}
