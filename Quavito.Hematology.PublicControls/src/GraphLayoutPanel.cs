/*
 * Arranges child controls in a scrollable panel by handing them, with one shared LayoutSetting, to
 * LayoutHelper.Layout. The padding, spacing, cell-size and direction properties are views onto
 * that setting. Each setter re-runs LayoutCtrls only when the new value differs from the stored
 * one. Adding a child, removing one or resizing the panel also re-runs the layout, and scrolling
 * forces an immediate repaint of the panel and all its children.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;

namespace Quavito.Hematology.PublicControls
{
    public class GraphLayoutPanel : MRPanel
    {
        /// <summary>
        /// Holds every layout parameter and is passed unchanged to LayoutHelper.Layout on each
        /// pass, so the public properties only read and write this one object.
        /// </summary>
        private LayoutSetting laySetting = new LayoutSetting();
        public GraphLayoutPanel()
        {
            // Scroll bars appear when children are placed beyond the visible client area.
            this.AutoScroll = true;
        }

        /// <summary>
        /// 距GraphLayoutPanel左侧的间距
        /// </summary>
        public int LeftPadding
        {
            get { return laySetting.LeftPadding; }
            set
            {
                // Assigning the value already stored does not trigger a relayout.
                if (value != laySetting.LeftPadding)
                {
                    laySetting.LeftPadding = value;
                    LayoutCtrls();
                }
            }
        }

        /// <summary>
        /// 距GraphLayoutPanel顶侧的间距
        /// </summary>
        public int TopPadding
        {
            get { return laySetting.TopPadding; }
            set
            {
                if (value != laySetting.TopPadding)
                {
                    laySetting.TopPadding = value;
                    LayoutCtrls();
                }
            }
        }

        /// <summary>
        /// 单元格之间水平间距
        /// </summary>
        public int SeqHSpace
        {
            get { return laySetting.HorizontalSpace; }
            set
            {
                if (value != laySetting.HorizontalSpace)
                {
                    laySetting.HorizontalSpace = value;
                    LayoutCtrls();
                }
            }
        }

        /// <summary>
        /// 单元格之间垂直间距
        /// </summary>
        public int SepVSpace
        {
            get { return laySetting.VerticalSpace; }
            set
            {
                if (value != laySetting.VerticalSpace)
                {
                    laySetting.VerticalSpace = value;
                    LayoutCtrls();
                }
            }
        }

        /// <summary>
        /// 单元格是否使用固定大小
        /// </summary>
        public bool IsFixCell
        {
            get { return laySetting.IsFixCellSize; }
            set
            {
                if (value != laySetting.IsFixCellSize)
                {
                    laySetting.IsFixCellSize = value;
                    LayoutCtrls();
                }
            }
        }

        /// <summary>
        /// 单元格大小
        /// </summary>
        public Size CellSize
        {
            get { return laySetting.CellSize; }
            set
            {
                // Size inequality compares both width and height, so changing either one triggers
                // a relayout.
                if (value != laySetting.CellSize)
                {
                    laySetting.CellSize = value;
                    LayoutCtrls();
                }
            }
        }

        /// <summary>
        /// 布局方向
        /// </summary>
        public FlowDirection FlowDirection
        {
            get { return laySetting.FlowDirection; }
            set
            {
                if (value != laySetting.FlowDirection)
                {
                    laySetting.FlowDirection = value;
                    LayoutCtrls();
                }
            }
        }

        /// <summary>
        /// 列数。
        /// 返回0时，可能出现问题。
        /// </summary>
        protected int ColumnCount
        {
            get
            {
                // Adding one SeqHSpace accounts for the last column needing no trailing gap.
                // Example: Width 500, LeftPadding 20, SeqHSpace 10 and cell width 90 give
                // widthLeft 490, totalWidth 100 and 4 columns.
                int widthLeft = this.Width + SeqHSpace - LeftPadding;
                int totalWidth = (CellSize.Width + SeqHSpace);
                int result = widthLeft / totalWidth;
                // Example: a panel 50 wide with 90-wide cells computes 0 here and reports 1
                // column.
                result = (result <= 0) ? 1 : result; //  重置 0 ，防止死循环
                return result;
            }
        }

        /// <summary>
        /// 重新排列子控件
        /// </summary>
        public void LayoutCtrls()
        {
            // Copies the children into a list in Controls order, which is the order passed to the
            // layout helper.
            List<Control> temp = new List<Control>();
            foreach (Control control in this.Controls)
            {
                temp.Add(control);
            }

            // The bounds are the panel's full size starting at (0,0), taken fresh on each call.
            LayoutHelper.Layout(this, new Rectangle(0, 0, this.Width, this.Height), temp, laySetting);
        }

        /// <summary>
        /// 滚动面板时的处理
        /// </summary>
        /// <param name="se"></param>
        protected override void OnScroll(ScrollEventArgs se)
        {
            base.OnScroll(se);
            // Passing true also invalidates the children, and Update paints them at once rather
            // than waiting for a later paint message.
            this.Invalidate(true);
            this.Update();
        }

        /// <summary>
        /// 尺寸变化后进行布局
        /// </summary>
        /// <param name="e"></param>
        protected override void OnSizeChanged(EventArgs e)
        {
            // The layout runs before the base raises SizeChanged, so SizeChanged handlers already
            // see the rearranged children.
            LayoutCtrls();
            base.OnSizeChanged(e);
        }

        /// <summary>
        /// 增加控件后进行布局
        /// </summary>
        /// <param name="e"></param>
        protected override void OnControlAdded(ControlEventArgs e)
        {
            // The new control is already in Controls here, so it is included in the layout that
            // runs after ControlAdded handlers.
            base.OnControlAdded(e);
            LayoutCtrls();
        }

        /// <summary>
        /// 删除控件后进行布局
        /// </summary>
        /// <param name="e"></param>
        protected override void OnControlRemoved(ControlEventArgs e)
        {
            // The removed control is no longer in Controls, so the remaining children close the
            // gap.
            base.OnControlRemoved(e);
            LayoutCtrls();
        }
    }
}
