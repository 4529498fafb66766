/*
 * ListView with double buffering enabled to reduce repaint flicker.
 */
using System.Windows.Forms;

namespace Quavito.Hematology.PublicControls
{
    public class MRListView : ListView
    {
        public MRListView()
        {
            this.DoubleBuffered = true;
        }
    }
}
