/*
 * A menu item that, unless UseMnemonic is set, shows ampersands literally instead of turning them
 * into access keys.
 */
using System.ComponentModel;
using System.Windows.Forms;

namespace Quavito.Hematology.PublicControls
{
    public class MRToolStripMenuItem : ToolStripMenuItem
    {
        private bool useMnemonic;
        [Browsable(true)]
        [EditorBrowsable(EditorBrowsableState.Always)]
        public bool UseMnemonic
        {
            get
            {
                return useMnemonic;
            }
            set
            {
                useMnemonic = value;
            }
        }

        public override string Text
        {
            get
            {
                return base.Text;
            }
            set
            {
                // With UseMnemonic false, which is the default, every & is doubled before storing,
                // so "A&B" displays as A&B and Text reads back as "A&&B"; null and empty values
                // pass through unchanged. Changing UseMnemonic later does not re-process text
                // already set.
                if (useMnemonic)
                {
                    base.Text = value;
                }
                else
                {
                    if (!string.IsNullOrEmpty(value))
                    {
                        string temp = value;
                        if (temp.Contains("&"))
                        {
                            temp = temp.Replace("&", "&&");
                        }
                        base.Text = temp;
                    }
                    else
                    {
                        base.Text = value;
                    }
                }
            }
        }
    }
}
