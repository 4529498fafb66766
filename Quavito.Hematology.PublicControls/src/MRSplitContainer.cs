using System.Windows.Forms;

namespace Quavito.Hematology.PublicControls
{
    /// <summary>
    /// Split container of the client's screens. Double buffered, so moving the splitter does not
    /// flicker.
    /// </summary>
    public class MRSplitContainer : SplitContainer
    {
        public MRSplitContainer()
        {
            SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint, true);
        }
    }
}
