using System.Windows.Forms;

namespace Quavito.Hematology.PublicControls
{
    public class MRToolStripDropDownMenu : ToolStripDropDownMenu
    {
        public MRToolStripDropDownMenu() { }

        /// <summary>
        /// Only an auto-closing menu hides on either Windows key. The key still goes on to the base
        /// handling.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message m, Keys keyData)
        {
            // Prevent this menu to pop up the "Windows Logo" menu when pressing 'Windows' key.
            if (this.AutoClose)
            {
                if (Keys.LWin == keyData || Keys.RWin == keyData)
                {
                    this.Hide();
                }
            }
            return base.ProcessCmdKey(ref m, keyData);
        }
    }
}
