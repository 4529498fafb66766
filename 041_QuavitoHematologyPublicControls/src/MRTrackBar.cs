using System.ComponentModel.Design;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace Quavito.Hematology.PublicControls
{
    /// <summary>
    /// None is 0, so an unset field of this type reads as None.
    /// </summary>
    internal enum ActionStyle
    {
        None = 0,
        Trim = 1,
        Begin = 2,
        End = 3,
    }

    internal enum DirectionStyle
    {
        Forward = 0,
        Reverse = 1,
    }
}
