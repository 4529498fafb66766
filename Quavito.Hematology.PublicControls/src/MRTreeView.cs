/*
 * A TreeView subclass with an empty constructor, so it behaves as the base.
 */
using System.Windows.Forms;

namespace Quavito.Hematology.PublicControls
{
    public class MRTreeView : TreeView
    {
        public MRTreeView()
        {

        }
    }
}
