using System.Drawing;

namespace LabXpertManage.Properties
{
    /// <summary>
    /// The tray icons for the service states. No icon files ship, so each is the system's
    /// application icon.
    /// </summary>
    internal static class Resources
    {
        internal static Icon stop
        {
            get { return SystemIcons.Application; }
        }

        internal static Icon run
        {
            get { return SystemIcons.Application; }
        }

        internal static Icon starting_1
        {
            get { return SystemIcons.Application; }
        }

        internal static Icon starting_2
        {
            get { return SystemIcons.Application; }
        }
    }
}
