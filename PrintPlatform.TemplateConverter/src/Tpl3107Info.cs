/*
 * Modal dialog that collects output device, orientation, page capacity and font size as strings;
 * OK closes it only when Valid holds, and callers read the properties afterwards.
 */
using System;
using System.Windows.Forms;
using PrintPlatform.Common;

namespace PrintPlatform.TemplateConverter
{
    /// <summary>
    /// 3107模板信息对话框：输出设备、纸张方向、每页容量和缺省字号
    /// </summary>
    public partial class Tpl3107Info : Form
    {
        public Tpl3107Info()
        {
            InitializeComponent();
            // Selecting the first entries of the designer's lists keeps Device and Orient from
            // ever being empty.
            comboBoxDevice.SelectedIndex = 0;
            comboBoxOrient.SelectedIndex = 0;
        }

        public string Device
        {
            get { return comboBoxDevice.Text; }
        }

        public string Orient
        {
            get { return comboBoxOrient.Text; }
        }

        public string Capacity
        {
            get { return textBoxCapacity.Text.Trim(); }
        }

        public string FontSize
        {
            get { return textBoxFontSize.Text.Trim(); }
        }

        /// <summary>
        /// 容量和字号都是正整数时有效
        /// </summary>
        public bool Valid
        {
            get
            {
                int capacity, fontSize;
                // For example "5" or " 12 " pass, while "0", "-3", "2.5" or an empty box fail; the
                // message does not say which field was wrong.
                return int.TryParse(Capacity, out capacity) && capacity > 0
                    && int.TryParse(FontSize, out fontSize) && fontSize > 0;
            }
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            if (!Valid)
            {
                MessageBox.Show(ResourceManager.GetString("IDS_PRINT_INPUTERROR"));
                return;
            }
            // Setting DialogResult closes the modal dialog; invalid input returns first, so the
            // dialog stays open for correction.
            DialogResult = DialogResult.OK;
        }
    }
}
