/*
 * Reads images embedded in the assembly by building the manifest name from
 * "CustomPrintTemplate.Resources." plus the file name. Every property access opens a new stream
 * and returns a new Bitmap or Icon, so each caller owns the object it gets.
 */
using System.Drawing;
using System.IO;
using System.Reflection;

namespace CustomPrintTemplate.Properties
{
    /// <summary>
    /// 程序的图片资源，嵌入在程序集中
    /// </summary>
    internal static class Resources
    {
        private static Stream GetStream(string name)
        {
            // GetManifestResourceStream returns null when no resource has exactly this
            // case-sensitive name.
            return Assembly.GetExecutingAssembly().GetManifestResourceStream("CustomPrintTemplate.Resources." + name);
        }

        internal static Bitmap HospitalLogo
        {
            get { return new Bitmap(GetStream("HospitalLogo.png")); }
        }

        internal static Bitmap ToolStripMenuItemParamTable_Image
        {
            get { return new Bitmap(GetStream("ParamTable.png")); }
        }

        internal static Bitmap ColorLump
        {
            get { return new Bitmap(GetStream("ColorLump.png")); }
        }

        internal static Icon TitleIcon
        {
            get { return new Icon(GetStream("TitleIcon.ico")); }
        }
    }
}
