/*
 * Mutable settings read by LayoutHelper.Layout: padding and spacing in pixels, a fixed cell size,
 * and the flow direction used when cells are not fixed. FlowDirection is not set in the
 * constructor, so it stays at the enum's default, LeftToRight.
 */
using System.Windows.Forms;

namespace Quavito.Hematology.PublicControls
{
    /// <summary>
    /// Layout setting
    /// </summary>
    public class LayoutSetting
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public LayoutSetting()
        {
            LeftPadding = 10;
            TopPadding = 10;
            VerticalSpace = 10;
            HorizontalSpace = 10;
            // With this default, LayoutHelper uses the fixed-cell grid and ignores FlowDirection
            // until the flag is cleared.
            IsFixCellSize = true;
            // Used only by the fixed-cell grid, where it sets the pitch between positions. The
            // children are not resized to it.
            CellSize = new System.Drawing.Size(312, 350);
        }

        /// <summary>
        /// LeftPadding
        /// </summary>
        public int LeftPadding
        {
            get;
            set;
        }

        /// <summary>
        /// TopPadding
        /// </summary>
        public int TopPadding
        {
            get;
            set;
        }

        /// <summary>
        /// VerticalSpace
        /// </summary>
        public int VerticalSpace
        {
            get;
            set;
        }

        /// <summary>
        /// HorizontalSpace
        /// </summary>
        public int HorizontalSpace
        {
            get;
            set;
        }

        /// <summary>
        /// IsFixCellSize
        /// </summary>
        public bool IsFixCellSize
        {
            get;
            set;
        }

        /// <summary>
        /// CellSize
        /// </summary>
        public System.Drawing.Size CellSize
        {
            get;
            set;
        }

        /// <summary>
        /// FlowDirection
        /// </summary>
        public FlowDirection FlowDirection
        {
            get;
            set;
        }
    }
}
