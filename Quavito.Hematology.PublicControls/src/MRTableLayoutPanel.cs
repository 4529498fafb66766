/*
 * A TableLayoutPanel that turns on double buffering in its constructor and hides BackgroundImage
 * from the designer's property grid and from IntelliSense, while reads and writes still pass
 * through to the base.
 */
using System.Drawing;

namespace Quavito.Hematology.PublicControls
{
    public class MRTableLayoutPanel : System.Windows.Forms.TableLayoutPanel
    {
        /// <summary>
        /// 两缓冲
        /// </summary>
        public MRTableLayoutPanel()
        {
            this.DoubleBuffered = true;
        }

        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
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
