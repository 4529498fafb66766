using System.Drawing;
using System.Resources;

namespace LabXpertManage.Properties
{
    /// <summary>
    /// The tray icons for the service states, read from Properties/Resources.resx (flat
    /// placeholders, one colour per state).
    /// </summary>
    internal static class Resources
    {
        private static readonly ResourceManager ResourceManager = new ResourceManager("LabXpertManage.Properties.Resources", typeof(Resources).Assembly);

        internal static Icon stop
        {
            get { return (Icon)ResourceManager.GetObject("stop"); }
        }

        internal static Icon run
        {
            get { return (Icon)ResourceManager.GetObject("run"); }
        }

        internal static Icon starting_1
        {
            get { return (Icon)ResourceManager.GetObject("starting_1"); }
        }

        internal static Icon starting_2
        {
            get { return (Icon)ResourceManager.GetObject("starting_2"); }
        }
    }
}
