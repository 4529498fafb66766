/*
 * Holds a text item's downward and leftward offsets and its zoom factor as plain floats; only zoom
 * is range checked.
 */
namespace Quavito.Hematology.CustomControls
{
    public class TextDrawInfo
    {
        #region Init...

        /// <summary> 
        /// 文本偏移量及缩放初始化
        /// </summary>
        public TextDrawInfo(float down, float left, float zoom)
        {
            offsetDown = down; 
            offsetLeft = left;
            // Zoom is stored here without the setter's check, so the 0.2 floor applies only when
            // Zoom is set later.
            this.zoom = zoom;
        }

        #endregion

        #region Property...

        public float OffsetDown
        {
            get { return offsetDown; }
            set { offsetDown = value; }
        }

        public float OffsetLeft
        {
            get { return offsetLeft; }
            set { offsetLeft = value; }
        }

        public float Zoom
        {
            get
            {
                return this.zoom;
            }
            set
            {
                // Values below 0.2 throw; 0.2 itself is accepted, as is any larger zoom.
                if (value < .2f)
                    throw new System.ArgumentOutOfRangeException("value");
                this.zoom = value;
            }
        }

        #endregion

        #region Fields...

        float offsetDown;
        float offsetLeft;
        float zoom;

        #endregion
    }
}
