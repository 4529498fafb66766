/*
 * Carries the one color picked in a ColorPlate, set once at construction; it is Color.Empty when
 * the no-color row was chosen.
 */
using System;
using System.Drawing;

namespace Quavito.Hematology.PublicControls
{
    public class ColorSelectedEventArgs : EventArgs
    {
        #region Private Fields

        private Color color;

        #endregion Private Fields

        #region Public Constructors

        public ColorSelectedEventArgs(Color srcColor)
            : base()
        {
            color = srcColor;
        }

        #endregion Public Constructors

        #region Public Properties

        public Color Color
        {
            get { return color; }
        }

        #endregion Public Properties
    }
}
