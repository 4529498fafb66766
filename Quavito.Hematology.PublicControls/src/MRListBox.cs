/*
 * Hides the inherited BackgroundImage from the property grid and IntelliSense; reading and writing
 * it still go straight to the base ListBox.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Quavito.Hematology.PublicControls
{
    public class MRListBox : ListBox
    {
        /// <summary>
        /// listbox不需要背景图，故设置为browsable=false
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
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
