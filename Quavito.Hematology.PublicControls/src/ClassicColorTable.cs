/*
 * Supplies one fixed dark-themed palette through the IColorTable interface, so controls can read
 * named colors from this table instead of hard-coding them. Only one object is ever handed out,
 * through Instance, because the constructor is private. Every property builds a new Color from
 * constant channel values on each read and holds no state. The four-argument FromArgb calls pass
 * alpha first, giving translucent overlays, while the three-argument calls are fully opaque.
 */
using System.Drawing;

namespace Quavito.Hematology.PublicControls
{
    public class ClassicColorTable : IColorTable
    {
        /// <summary>
        /// Holds the one shared table; it stays null until Instance is first read.
        /// </summary>
        private static IColorTable instance;

        private ClassicColorTable()
        {
        }

        public static IColorTable Instance
        {
            get
            {
                // Creates the table lazily on first access; every later read returns the same
                // object.
                if (instance == null)
                {
                    instance = new ClassicColorTable();
                }

                return instance;
            }
        }

        #region IColorTable 成员

        /// <summary>
        /// Opaque colors use FromArgb(r, g, b), which fixes alpha at 255.
        /// </summary>
        public Color MainFormBack
        {
            get { return Color.FromArgb(28, 39, 54); }
        }

        public Color TabControlBack
        {
            get { return Color.FromArgb(81, 96, 115); }
        }
        
        public Color TextBright
        {
            get { return Color.FromArgb(255, 255, 255); }
        }

        public Color FormCaptionColor
        {
            get { return Color.FromArgb(255, 255, 255); }
        }

        public Color TextDark
        {
            get { return Color.FromArgb(37, 48, 64); }
        }

        public Color TextBrightDisable
        {
            // Alpha 76 out of 255 is about 30% opacity, so disabled bright text shows as faded
            // white over whatever lies beneath.
            get { return Color.FromArgb(76, 255, 255, 255); }
        }

        public Color TreeNodeLine
        {
            get { return Color.FromArgb(50, 50, 50); }
        }

        public Color ReadOnlyBkg
        {
            get { return Color.FromArgb(224, 224, 224); }
        }

        public Color SepLineDark
        {
            // The dark separator is black at alpha 51 (20%), so it darkens the background rather
            // than painting a solid line.
            get { return Color.FromArgb(51, 0, 0, 0); }
        }

        public Color SepLineLight
        {
            get { return Color.FromArgb(25, 255, 255, 255); }
        }

        public Color GroupBoxVSepLineDark
        {
            get { return Color.FromArgb(38, 0, 0, 0); }
        }

        public Color GroupBoxVSepLineLight
        {
            // The light vertical group-box separator is white at alpha 204 (80%), while the
            // horizontal one below is fully opaque white.
            get { return Color.FromArgb(204, 255, 255, 255); }
        }

        public Color GroupBoxHSepLineDark
        {
            get { return Color.FromArgb(38, 0, 0, 0); }
        }

        public Color GroupBoxHSepLineLight
        {
            get { return Color.FromArgb(255, 255, 255); }
        }

        public Color SortBarVSepLineDark
        {
            get { return Color.FromArgb(51, 0, 0, 0); }
        }

        public Color SortBarVSepLineLight
        {
            get { return Color.FromArgb(76, 255, 255, 255); }
        }

        public Color HostStatusTitle
        {
            get { return Color.FromArgb(199, 207, 216); }
        }

        public Color HostStatusUnit
        {
            get { return Color.FromArgb(134, 145, 168); }
        }

        public Color HostStatusFault
        {
            get { return Color.FromArgb(216, 224, 230); }
        }

        public Color DgvSelection
        {
            // Alpha 51 keeps the grid selection highlight see-through, so cell text and zebra
            // striping still show under it.
            get { return Color.FromArgb(51, 0, 132, 255); }
        }

        public Color DgvText
        {
            get { return Color.FromArgb(48, 57, 96); }
        }

        public Color DgvCurrentCellFrame
        {
            get { return Color.FromArgb(0, 74, 143); }
        }

        public Color DgvRowHeaderLight
        {
            get { return Color.FromArgb(230, 236, 242); }
        }

        public Color DgvRowHeaderDark
        {
            get { return Color.FromArgb(219, 228, 234); }
        }

        public Color ZebraLight
        {
            get { return Color.FromArgb(255, 255, 255); }
        }

        public Color ZebraDark
        {
            get { return Color.FromArgb(242, 246, 247); }
        }

        public Color DgvBkg  
        {
            get { return Color.FromArgb(220, 220, 220); }
        }

        public Color GeneralBkg
        {
            get { return Color.FromArgb(195, 207, 221); }
        }

        /// <summary>
        /// TrackDrark and TrackLight give the two tones used for a track.
        /// </summary>
        public Color TrackDrark
        {
            get { return Color.FromArgb(27, 41, 53); }
        }

        public Color TrackLight
        {
            get { return Color.FromArgb(255, 255, 255); }
        }

        public Color AssociationLine
        {
            get { return Color.FromArgb(168, 173, 176); }
        }

        public Color TabPanelBack
        {
            get { return Color.FromArgb(239, 247, 249); }
        }

        public Color SearchFloat
        {
            get { return Color.FromArgb(226, 240, 255); }
        }

        public Color SearchFocus
        {
            get { return Color.FromArgb(255, 255, 255); }
        }

        public Color SearchPress
        {
            get { return Color.FromArgb(255, 255, 255); }
        }

        public Color SearchInvalid
        {
            get { return Color.FromArgb(128, 159, 191); }
        }

        public Color SearchAvaiable
        {
            get { return Color.FromArgb(209, 232, 255); }
        }

        #endregion
    }
}
