/*
 * MRToolStripDropDown is a drop-down that hides itself when either Windows key is pressed, but
 * only while AutoClose is on. The key is still passed on to the base handling.
 */
namespace Quavito.Hematology.PublicControls
{
    using System.Windows.Forms;

    public class MRToolStripDropDown : ToolStripDropDown
    {
        protected override bool ProcessCmdKey(ref Message m, Keys keyData)
        {
            if (AutoClose)
            {
                if (Keys.LWin == keyData || Keys.RWin == keyData)
                {
                    Hide();
                }
            }
            return base.ProcessCmdKey(ref m, keyData);
        }
    }
}
