using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Quavito.Hematology.ConfigService;
using Quavito.Hematology.PublicControls;

namespace LabXpertDmuClient
{
    /// <summary>
    /// Drop-down under the research button: an editable box for the sample's research remark that
    /// offers the recently stored remarks.
    /// </summary>
    public class ResearchRemarkDropDown : MRToolStripDropDown
    {
        private readonly ComboBox cmbRemark = new ComboBox();

        public ResearchRemarkDropDown()
        {
            cmbRemark.DropDownStyle = ComboBoxStyle.DropDown;
            cmbRemark.Size = new Size(240, 24);
            AutoSize = true;
            Padding = new Padding(2);
            Items.Add(new ToolStripControlHost(cmbRemark) { AutoSize = false, Size = cmbRemark.Size });
        }

        /// <summary>
        /// The remark typed or chosen, trimmed.
        /// </summary>
        public string ResearchRemark
        {
            get { return cmbRemark.Text.Trim(); }
            set { cmbRemark.Text = value ?? string.Empty; }
        }

        public void ShowDropDown(Control ctrl, int x, int y)
        {
            string text = cmbRemark.Text;
            cmbRemark.Items.Clear();
            cmbRemark.Items.AddRange(ConfigProvider.ReadConfig<LastRemarkConfig>().Remarks.Reverse().Cast<object>().ToArray());
            cmbRemark.Text = text;
            Show(ctrl, x, y);
            cmbRemark.Focus();
        }
    }
}
