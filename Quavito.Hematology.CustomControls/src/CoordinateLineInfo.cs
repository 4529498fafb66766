/*
 * Holds the name, drawn length and color of one coordinate line; the private constructor sets the
 * defaults and the public one chains to it before storing the name.
 */
using System.Drawing;

namespace Quavito.Hematology.CustomControls
{
    public class CoordinateLineInfo
    {
        #region Init...

        /// <summary>
        /// Chaining to this() first gives every named instance a length of 6.0 and a white color.
        /// </summary>
        public CoordinateLineInfo(string name)
            : this()
        {
            coordingName = name;
        }

        /// <summary> 
        /// 坐标线初始化
        /// </summary>
        private CoordinateLineInfo()
        {
            coordingLength = 6.0f;
            coordingLineColor = Color.White;
        }

        #endregion

        #region Property...

        public float Length 
        {
            get
            {
                return coordingLength;
            }
            set
            {
                // Lengths below 1.0 throw, so 0.5 is rejected while 1.0 is kept; the default 6.0
                // passes.
                if (value < 1.0f)
                    throw new System.ArgumentOutOfRangeException("value");

                coordingLength = value;
            }
        }

        public Color LineColor
        {
            get
            {
                return coordingLineColor;
            }
            set
            {
                coordingLineColor = value;
            }
        }

        /// <summary>
        /// Internal, so only code in this assembly can read or rename a line.
        /// </summary>
        internal string Name
        {
            get
            {
                return coordingName;
            }
            set
            {
                coordingName = value;
            }
        }

        #endregion

        #region Field...

        float coordingLength;

        Color coordingLineColor;

        string coordingName;

        #endregion
    }
}
