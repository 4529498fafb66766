/*
 * Lists the reasons a mouse up/down action ended: none, the mouse button was released, or focus
 * was lost.
 */
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace Quavito.Hematology.PublicControls
{
    public enum MRNumericUpDownEndMouseUpDownReason
    {
        None,
        MouseUp,
        LostFocus
    }
}
