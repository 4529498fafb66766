/*
 * Extends the setup grid so that a Down key arriving straight after Return is swallowed once
 * instead of reaching the grid's own key handling.
 */
using System.Windows.Forms;
using System.Drawing.Design;
using Quavito.Hematology.PublicControls;
using Quavito.Hematology.Logger;
using Quavito.Hematology.Utility;

namespace LabXpertDmuClient
{
    public class CallanexDGV : SetupDataGridView
    {
        private bool needHandle;

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (keyData == Keys.Down && needHandle)
            {
                needHandle = false;
                return true;
            }
            else
            {
                // Any other key clears the flag, so only a Down that directly follows Return is
                // eaten; Shift+Return does not arm it.
                needHandle = (keyData == Keys.Return);
            }

            return base.ProcessCmdKey(ref msg, keyData);
        }
    }
}
