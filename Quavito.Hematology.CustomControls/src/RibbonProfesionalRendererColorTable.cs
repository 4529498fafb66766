/*
 * Supplies fixed colours as read-only properties; none can be set, so the palette is changed only
 * by editing these getters.
 */
using System.Drawing;

namespace Quavito.Hematology.CustomControls
{
    /// <summary>
    /// Colours of the QC flag bar: grid rows and separators, the column header gradient, the
    /// scale, and the gradients of normal and warning flags.
    /// </summary>
    public class RibbonProfesionalRendererColorTable
    {
        public Color CommonText { get { return Color.Black; } }

        public Color CommonWarning { get { return Color.Red; } }

        /// <summary>
        /// The two alternate colours pair white with a light grey-blue.
        /// </summary>
        public Color DgvAlternateColor1 { get { return Color.White; } }

        public Color DgvAlternateColor2 { get { return Color.FromArgb(240, 244, 248); } }

        public Color DgvHorizontalSepratorLine { get { return Color.FromArgb(221, 225, 230); } }

        public Color DgvVerticalSepratorLine { get { return Color.FromArgb(205, 210, 216); } }

        public Color SepratorLine1 { get { return Color.FromArgb(160, 166, 173); } }

        public Color SepratorLine2 { get { return Color.White; } }

        public Color QflagScale { get { return Color.FromArgb(128, 128, 128); } }

        /// <summary>
        /// Header colours 1 to 5 run from lightest to darkest, each channel dropping from about 250
        /// to about 200.
        /// </summary>
        public Color DgvColumnHeader1 { get { return Color.FromArgb(250, 251, 252); } }

        public Color DgvColumnHeader2 { get { return Color.FromArgb(241, 243, 246); } }

        public Color DgvColumnHeader3 { get { return Color.FromArgb(232, 235, 239); } }

        public Color DgvColumnHeader4 { get { return Color.FromArgb(220, 224, 229); } }

        public Color DgvColumnHeader5 { get { return Color.FromArgb(200, 205, 211); } }

        /// <summary>
        /// Normal colours 1 to 3 go from light to dark green.
        /// </summary>
        public Color QflagNormal1 { get { return Color.FromArgb(150, 220, 150); } }

        public Color QflagNormal2 { get { return Color.FromArgb(90, 190, 90); } }

        public Color QflagNormal3 { get { return Color.FromArgb(40, 150, 40); } }

        /// <summary>
        /// Warning colours 1 to 3 go from light to dark red, matching the steps of the normal set.
        /// </summary>
        public Color QflagWarning1 { get { return Color.FromArgb(250, 160, 160); } }

        public Color QflagWarning2 { get { return Color.FromArgb(235, 90, 90); } }

        public Color QflagWarning3 { get { return Color.FromArgb(200, 30, 30); } }
    }
}
