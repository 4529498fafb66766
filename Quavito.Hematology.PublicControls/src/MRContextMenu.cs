/*
 * Adds nothing to ContextMenu; it gives the menu its own type.
 */
namespace Quavito.Hematology.PublicControls
{
    using System.Windows.Forms;

    public class MRContextMenu : ContextMenu
    {
        public MRContextMenu()
        {
        }
    }
}
