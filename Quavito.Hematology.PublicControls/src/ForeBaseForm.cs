using System.Windows.Forms;

namespace Quavito.Hematology.PublicControls
{
    /// <summary>
    /// Borderless front window shown over a BackBaseForm, which owns it and keeps it at its own
    /// size and position.
    /// </summary>
    public class ForeBaseForm : Form
    {
        public ForeBaseForm()
        {
            this.FormBorderStyle = FormBorderStyle.None;
            this.AutoScaleMode = AutoScaleMode.None;
        }
    }
}
