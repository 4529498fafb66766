/*
 * Carries the width picked in LineWidthPlate; the constructor sets it once, and Width exposes it
 * read-only.
 */
using System;

namespace Quavito.Hematology.PublicControls
{
    public class LineWidthSelectedEventArgs : EventArgs
    {
        //线宽
        private float width = 0;

        /// <summary>
        /// 线宽
        /// </summary>
        public float Width
        {
            get { return this.width; }
        }
 
        public LineWidthSelectedEventArgs(float srcWidth)
        {
            this.width = srcWidth;
        }
    }
}
