/*
 * A DataGridView row for GroupDataGridView that acts either as a group header or as a leaf, and
 * records the IGridGroup it belongs to. On each Paint it first sets padding on the grid's
 * GroupColumn and DropDownColumn cells, then lets the base class draw. After that it paints on
 * top: the group or expand/collapse icon, a drop-down button image that depends on read-only,
 * hover and mouse-button state, and dotted tree lines for expanded groups. IconRect and
 * DropDownRect turn the grid's cell display rectangles into the areas used both for drawing and
 * for IsiconHit. Clone copies the row's fields and clones the image and the group.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Quavito.Hematology.PublicControls
{
    /// <summary>
    /// GroupDataGridViewRow
    /// </summary>
    public class GroupDataGridViewRow : DataGridViewRow
    {
        #region Private Members
        /// <summary>
        /// Selects header behaviour: group rows get GroupIdentent padding, icons, drop-downs and
        /// lines from their own icon. Leaf rows get LeafIdentent padding and branch lines.
        /// </summary>
        private bool isgroupRow = false;
        private String identifier;
        /// <summary>
        /// PaintGroupLine compares this value by reference with the next row's Group to decide
        /// whether the row's lines continue downward.
        /// </summary>
        private IGridGroup group;
        /// <summary>
        /// When set, this image replaces the expand/collapse images in PaintGroupIcon.
        /// </summary>
        private Image customGroupImage;
        #endregion

        #region Construcation
        /// <summary>
        /// default construcation
        /// </summary>
        public GroupDataGridViewRow()
            : this(null, false)
        {
        }

        /// <summary>
        /// construcation
        /// </summary>
        /// <param name="group">specify the group object</param>
        public GroupDataGridViewRow(IGridGroup group)
            : this(group, false)
        {
        }

        /// <summary>
        /// construcation
        /// </summary>
        /// <param name="group">specify the group object</param>
        /// <param name="isGroupRow">specify whether is a group row</param>
        public GroupDataGridViewRow(IGridGroup group, bool isGroupRow)
        {
            this.group = group;
            this.isgroupRow = isGroupRow;
        }
        #endregion

        #region Properties
        /// <summary>
        /// Group
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IGridGroup Group
        {
            get
            {
                return group;
            }
            set
            {
                group = value;
            }
        }

        /// <summary>
        /// GroupRow
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool IsgroupRow
        {
            get
            {
                return isgroupRow;
            }
            set
            {
                isgroupRow = value;
            }
        }

        /// <summary>
        /// Identifier
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public String Identifier
        {
            get
            {
                return identifier;
            }
            set
            {
                identifier = value;
            }
        }

        /// <summary>
        /// CustomGroupImage
        /// </summary>
        public Image CustomGroupImage
        {
            get
            {
                return customGroupImage;
            }
            set
            {
                customGroupImage = value;
            }
        }
        
        /// <summary>
        /// A single dotted pen is built once from the theme's TreeNodeLine colour when the type
        /// initialises, and all rows share it.
        /// </summary>
        private static Pen CreateGroupLinePen()
        {
            var result = new Pen(ThemeManager.Instance.ColorTable.TreeNodeLine);
            result.DashStyle = DashStyle.Dot;
            return result;
        }

        private Rectangle IconRect
        {
            get
            {
                // Returns Rectangle.Empty when the row is not in a live GroupDataGridView, the
                // grid has no group column, or the theme has no image for the key.
                var dgGrid = this.DataGridView as GroupDataGridView;
                if ((dgGrid == null) || (dgGrid.IsDisposed) || (dgGrid.GroupColumn == null))
                {
                    return Rectangle.Empty;
                }
                Rectangle cellRect = dgGrid.GetCellDisplayRectangle(dgGrid.GroupColumn.Index, this.Index, false);
                // X is recomputed as Right minus the column width, so the icon is placed relative
                // to the cell's right edge. For example, Right 200 with width 120 gives X = 80.
                cellRect.X = cellRect.Right - dgGrid.GroupColumn.Width;
                var image = ThemeManager.Instance.ImageTable.GetImage("PlugIconAvailable");
                if (image == null)
                {
                    return Rectangle.Empty;
                }
                // The icon's size comes from the PlugIconAvailable image and is centred
                // vertically. With IconLeftMargin 4, a 16x16 image, top 30 and height 24, the
                // rectangle is (84, 34, 16, 16).
                var rect = new Rectangle(cellRect.Left + dgGrid.IconLeftMargin, cellRect.Top + (cellRect.Height - image.Height) / 2,
                        image.Width, image.Height ) ;
                return rect;
            }
        }

        private Rectangle DropDownRect
        {
            get
            {
                var dgGrid = DataGridView as GroupDataGridView;
                if ((dgGrid == null) || (dgGrid.IsDisposed) || (dgGrid.DropDownColumn == null))
                {
                    return Rectangle.Empty;
                }
                Rectangle cellRect = dgGrid.GetCellDisplayRectangle(dgGrid.DropDownColumn.Index, this.Index, false);
                cellRect.X = cellRect.Right - dgGrid.DropDownColumn.Width;
                // X and Width are both derived from the column width, so Right is unchanged.
                cellRect.Width = dgGrid.DropDownColumn.Width;
                // A strip DropDownWidth wide, flush with the cell's right edge and at full cell
                // height. For example, Right 300, width 20, top 30 and height 24 give (280, 30,
                // 20, 24).
                return new Rectangle(cellRect.Right - dgGrid.DropDownWidth, cellRect.Top, dgGrid.DropDownWidth, cellRect.Height);
            }
        }
        #endregion

        #region Overrides
        public override object Clone()
        {
            // The image and the group are cloned so the copy does not share them with this row.
            // The identifier string and the flag are copied as they are.
            var result = base.Clone() as GroupDataGridViewRow;
            if (result != null)
            {
                result.customGroupImage = (this.customGroupImage == null) ? null : (Image)this.customGroupImage.Clone();
                result.group = (this.group == null) ? null : (IGridGroup)this.group.Clone();
                result.identifier = identifier;
                result.isgroupRow = isgroupRow;
            }

            return result;
        }
        #endregion

        #region internal functions
        internal bool IsiconHit(System.Windows.Forms.DataGridViewCellMouseEventArgs e)
        {
            // A negative column index, such as the row header, is never treated as an icon hit.
            if (e.ColumnIndex < 0)
            {
                return false;
            }
            var dg = (GroupDataGridView)this.DataGridView;
            if (dg != null && !dg.IsDisposed)
            {
                // With cutOverflow true this is only the visible part of the cell. Intersecting it
                // with IconRect means a partly scrolled-out icon is hit only where it can be seen.
                System.Drawing.Rectangle cellRect = dg.GetCellDisplayRectangle(dg.GroupColumn.Index, this.Index, true);
                Rectangle rect = this.IconRect;
                rect.Intersect(cellRect);
                // The test uses the current screen mouse position converted to grid coordinates,
                // not the coordinates stored in e.
                return rect.Contains(dg.PointToClient(Control.MousePosition));
            }
            else
            {
                return false;
            }
        }
        #endregion

        #region Paint Override
        protected override void Paint(Graphics graphics, Rectangle clipBounds, Rectangle rowBounds,
            int rowIndex, DataGridViewElementStates rowState, bool isFirstDisplayedRow, bool isLastVisibleRow)
        {

            // Padding is adjusted before base.Paint so the base draws the cell content already
            // indented and clear of the drop-down area.
            SetGroupColumnCellPadding();
            SetDropDownColumnCellPadding();

            base.Paint(graphics, clipBounds, rowBounds, rowIndex, rowState, isFirstDisplayedRow, isLastVisibleRow);

            //paint : icon
            PaintGroupIcon(graphics);
            PaintDropDown(graphics);
            PaintGroupLine(graphics);
        }

        private void SetGroupColumnCellPadding()
        {
            var dg = (GroupDataGridView)this.DataGridView;
            if (dg != null && !dg.IsDisposed)
            {
                if (dg.GroupColumn != null)
                {
                    if (this.IsgroupRow)
                    {
                        // Only Left is changed and the other sides keep their values. The style is
                        // assigned only when the value differs.
                        Padding padding = this.Cells[dg.GroupColumn.Name].Style.Padding;
                        if (padding.Left != dg.GroupIdentent)
                        {
                            padding = this.Cells[dg.GroupColumn.Name].Style.Padding;
                            padding.Left = dg.GroupIdentent;
                            this.Cells[dg.GroupColumn.Name].Style.Padding = padding;
                        }

                    }
                    if (!this.IsgroupRow)
                    {
                        if (this.Cells[dg.GroupColumn.Name].Style.Padding.Left != dg.LeafIdentent)
                        {
                            Padding padding = this.Cells[dg.GroupColumn.Name].Style.Padding;
                            padding.Left = dg.LeafIdentent;
                            this.Cells[dg.GroupColumn.Name].Style.Padding = padding;
                        }
                    }
                }
            }
        }

        private void SetDropDownColumnCellPadding()
        {

            var dg = (GroupDataGridView)this.DataGridView;
            if (dg != null && !dg.IsDisposed)
            {
                // Only group rows reserve right padding equal to DropDownWidth, so cell content
                // stops before the button image.
                if ((dg.DropDownColumn != null) && this.IsgroupRow && (this.Cells[dg.DropDownColumn.Name].Style.Padding.Right != dg.DropDownWidth))
                {
                    Padding padding = this.Cells[dg.DropDownColumn.Name].Style.Padding;
                    padding.Right = dg.DropDownWidth;
                    this.Cells[dg.DropDownColumn.Name].Style.Padding = padding;
                }
            }
        }

        private void PaintGroupIcon(Graphics graphics)
        {
            if (graphics == null)
            {
                return;
            }
            var dg = (GroupDataGridView)this.DataGridView;
            // The icon is drawn only on group rows that have both a group and a grid group column.
            // A custom image takes precedence; otherwise Expanded chooses between the two theme
            // images.
            if (IsgroupRow && (dg.GroupColumn != null) && (group != null))
            {
                Rectangle cellRect = dg.GetCellDisplayRectangle(dg.GroupColumn.Index, this.Index, true);
            
                // The clip is set inside a graphics container, and EndContainer restores the
                // previous clip, so later painting, such as PaintDropDown, is not limited to this
                // cell.
                GraphicsContainer gsContainer = graphics.BeginContainer();
                using (var gsContainerRegion = new Region(cellRect))
                {//如果不加这些代码的话，会出现带图片的group在移动时闪烁的严重问题
                    graphics.Clip = gsContainerRegion;
                    if (customGroupImage != null)
                    {
                        // The custom image keeps its own size and is centred within IconRect.
                        graphics.DrawImage(customGroupImage, ContentAlignmentHelper.GetImageRectangle(
                            IconRect, customGroupImage.Size, ContentAlignment.MiddleCenter));
                    }
                    else
                    {
                        if (!group.Expanded)
                        {
                            Image image = ThemeManager.Instance.ImageTable.GetImage("PlugIconAvailable");
                            if (image != null)
                            {
                                graphics.DrawImage(image, IconRect);
                            }
                        }
                        else
                        {
                            Image image = ThemeManager.Instance.ImageTable.GetImage("MinusIconAvailable");
                            if (image != null)
                            {
                                graphics.DrawImage(image, IconRect);
                            }
                        }
                    }
                }
                graphics.EndContainer(gsContainer);
            }
        }

        private void PaintDropDown(Graphics graphics)
        {
            if (graphics == null)
            {
                return;
            }
            var dg = (GroupDataGridView)this.DataGridView;
            // Drawn only on group rows that have a group and a grid drop-down column.
            if (IsgroupRow && (dg.DropDownColumn != null) && (group != null))
            {
                // cell rect
                Rectangle cellRect = dg.GetCellDisplayRectangle(dg.DropDownColumn.Index, this.Index, true);
                
                GraphicsContainer gsContainer = graphics.BeginContainer();
                using (var gsContainerRegion = new Region(cellRect))
                {//如果不加这些代码的话，会出现带图片的group在移动时闪烁的严重问题
                    graphics.Clip = gsContainerRegion;
                    // Hover state comes from the live mouse position, so the button image only
                    // changes when the row is repainted.
                    bool hitted = DropDownRect.Contains(dg.PointToClient(Control.MousePosition));
                    // Read-only takes precedence over hover. While hovering, a held left button
                    // selects the Press image and otherwise the Float image is used. Each image is
                    // scaled from its full source rectangle into DropDownRect.
                    if (Cells[dg.DropDownColumn.Index].ReadOnly)
                    {
                        Image imageOut = ThemeManager.Instance.ImageTable.GetImage("Invalid");
                        graphics.DrawImage(imageOut, DropDownRect, new Rectangle(0, 0, imageOut.Width, imageOut.Height)
                                           , GraphicsUnit.Pixel);
                    }
                    else
                        if (hitted)
                        {
                            Image imageOut;
                            if (Control.MouseButtons == MouseButtons.Left)
                                imageOut = ThemeManager.Instance.ImageTable.GetImage("Press");
                            else
                                imageOut = ThemeManager.Instance.ImageTable.GetImage("Float");
                            graphics.DrawImage(imageOut, DropDownRect, new Rectangle(0, 0, imageOut.Width, imageOut.Height)
                                               , GraphicsUnit.Pixel);

                        }
                        else
                        {
                            Image image;
                            image = ThemeManager.Instance.ImageTable.GetImage("Available");
                            graphics.DrawImage(image, DropDownRect, new Rectangle(0, 0, image.Width, image.Height), GraphicsUnit.Pixel);
                        }
                }
                graphics.EndContainer(gsContainer);
            }
        }

        /// <summary>
        /// Initialised from CreateGroupLinePen once for the type, so a later theme colour change
        /// does not affect it.
        /// </summary>
        private static Pen groupLinePen = CreateGroupLinePen();

        /// <summary>
        /// paint group identify lines
        /// </summary>
        private void PaintGroupLine(Graphics graphics)
        {
            if (graphics == null)
            {
                throw new ArgumentNullException("graphics");
            }
            var dg = this.DataGridView as GroupDataGridView;
            System.Windows.Forms.DataGridViewColumn groupColumn = dg == null ? null : dg.GroupColumn;
            bool displayGroupLine = dg == null ? false : dg.DisplayGroupLine;
            // Lines are drawn only when the grid shows group lines, has a group column, and this
            // row's group is expanded.
            if (!displayGroupLine || (groupColumn == null))
            {
                return;
            }
            if ((group == null) || (!group.Expanded))
            {
                return;
            }
            int selfIdx = this.Index;
            bool isGroupRow = this.IsgroupRow;
            
            System.Drawing.Rectangle cellRect = dg.GetCellDisplayRectangle(groupColumn.Index, selfIdx, false);
            Rectangle iconrect = IconRect;
            int centerX = (iconrect.Left + iconrect.Right) / 2;

            int nextIdx = selfIdx + 1;
            int rowCount = dg.Rows.Count;
            // The following row, or null when this is the last row or the next row is not a
            // GroupDataGridViewRow.
            GroupDataGridViewRow peekrow =
                ((nextIdx < rowCount) && (dg.Rows[nextIdx] is GroupDataGridViewRow))
                                    ? (GroupDataGridViewRow)dg.Rows[nextIdx]
                                    : null;

            // A group row gets a downward line from its icon only when the next row has the same
            // group. A group row followed by a different group gets no line.
            if (isGroupRow &&
                peekrow != null &&
                peekrow.Group == this.Group
                )
            {
                //vertial line
                int startY = iconrect.Bottom;
                // Length = Height - iconHeight / 2 - 1, floored at 0. For example, a 24 px row
                // with a 16 px icon gives 15.
                int length = Math.Max(0, this.Height - iconrect.Height / 2 - 1);
                graphics.DrawLine(groupLinePen, new System.Drawing.Point(centerX, startY), new System.Drawing.Point(centerX, startY + length));
                return;
            }
            if (!isGroupRow)
            {
                // A leaf whose next row is missing or has a different group is the last one. Its
                // vertical line is half the row height; other leaves get a full-height line.
                bool leafDraw = (peekrow == null || peekrow.Group != this.Group);

                int cY = cellRect.Top + 1;
                int height = leafDraw ? this.Height / 2 : this.Height;//line
                // The horizontal branch runs from the icon centre to 5 px short of the cell's
                // right edge. With cell left 80, width 120 and centerX 92, the length is 120 - 12
                // - 5 = 103.
                int horSlen = Math.Max(0, cellRect.Width - (centerX - cellRect.Left) - 5);

                //vertical line
                graphics.DrawLine(groupLinePen, new System.Drawing.Point(centerX, cY), new System.Drawing.Point(centerX, cY + height));
                // Moves to mid-row for the horizontal branch. With top 30 and height 24, the
                // branch is at 31 + 12 = 43.
                cY += cellRect.Height / 2;

                //horizal line
                graphics.DrawLine(groupLinePen, new System.Drawing.Point(centerX, cY), new System.Drawing.Point(centerX + horSlen, cY));
                return;
            }

        }
        #endregion
    }
}
