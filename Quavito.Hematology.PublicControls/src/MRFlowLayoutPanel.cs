/*
 * FlowLayoutPanel with double buffering turned on to cut repaint flicker; BackgroundImage is
 * hidden from the property grid and IntelliSense but still passes straight through to the base.
 */
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;

namespace Quavito.Hematology.PublicControls
{
    public class MRFlowLayoutPanel : FlowLayoutPanel
    {
        public MRFlowLayoutPanel()
        {
            this.DoubleBuffered = true;
        }

        [ 
            EditorBrowsable(EditorBrowsableState.Never),
            Browsable(false),
        ]
        public override Image BackgroundImage
        {
            get
            {
                return base.BackgroundImage;
            }
            set
            {
                base.BackgroundImage = value;
            }
        }
    }
}
