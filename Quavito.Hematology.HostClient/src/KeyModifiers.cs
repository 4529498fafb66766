using System;
using System.Windows.Forms;

namespace Quavito.Hematology.HostClient
{
    /// <summary>
    /// KeyModifiers Enum.
    /// </summary>
    [Flags]
    public enum KeyModifiers
    {
        /// <summary>
        /// None key was pressed.
        /// </summary>
        None = 0x0000,
        /// <summary>
        /// One of the ALT key was pressed.
        /// </summary>
        Alt = 0x0001,
        /// <summary>
        /// One of the CTRL key was pressed.
        /// </summary>
        Ctrl = 0x0002,
        /// <summary>
        /// One of the SHIFT key was pressed.
        /// </summary>
        Shift = 0x0004,
        /// <summary>
        /// One of the WINDOWS key was pressed.
        /// </summary>
        Win = 0x0008,
    } // End enum
}
