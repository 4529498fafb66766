/*
 * Static helpers that place child controls by setting Location and, for the split panel, Bounds.
 * Layout validates its arguments and sends non-empty lists to one of three private routines: a
 * fixed-cell grid, top-down columns or left-to-right rows. Each routine offsets positions by the
 * owner's AutoScrollPosition. A separate set of helpers handles a vertical stack of controls
 * divided by MRSpliterLable: GetVisibleCtrls filters the list, LayoutVeritalSplitLablePanel stacks
 * it with the last control filling the rest, and AdjustVeritalSplitLable limits where a dragged
 * splitter may go.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Quavito.Hematology.PublicControls
{
    /// <summary>
    /// Layout helper
    /// </summary>
    public static class LayoutHelper
    {
        #region Public Methods

        /// <summary>
        /// AnchorControlToRight
        /// </summary>
        /// <param name="control">control to change</param>
        /// <param name="relativeControl">relative control</param>
        /// <param name="margin">horizontal margin</param>
        public static void AnchorControlToRight(
            Control control,
           Control relativeControl,
            int margin)
        {
            if ((control == null) || (relativeControl == null))
            {
                return;
            }
            // Only Left changes, to the relative control's Right plus margin; Top is kept. For
            // example, Right 120 and margin 8 give X 128.
            control.Location = new System.Drawing.Point(relativeControl.Right + margin, control.Top);
        }

        /// <summary>
        /// GetPrimaryScreenWorkingArea
        /// </summary>
        public static System.Drawing.Rectangle? GetPrimaryScreenWorkingArea()
        {
            System.Windows.Forms.Screen primaryScreen = null;
            // success is set just before returning a working area. The finally block therefore
            // traces when PrimaryScreen is null or an exception passes through, and the exception
            // itself still propagates.
            bool success = false;
            try
            {
                primaryScreen = Screen.PrimaryScreen;
                if (primaryScreen == null)
                {
                    return null;
                }
                success = true;
                return primaryScreen.WorkingArea;
            }
            finally
            {
                Logging.TraceIf(!success, "LayoutHelper.GetPrimaryScreenWorkingArea:fail, primaryScreen is {0}.",
                    primaryScreen
                    );
            }
        }

        /// <summary>
        /// Layout
        /// </summary>
        /// <param name="owner">owner</param>
        /// <param name="layRect">layout rectangle</param>
        /// <param name="children">children controls</param>
        /// <param name="setting">layout setting</param>
        public static void Layout(
           Control owner,
            System.Drawing.Rectangle layRect,
            IList<Control> children,
            LayoutSetting setting
        )
        {
            if (owner == null)
            {
                throw new ArgumentNullException("owner");
            }
            if (children == null)
            {
                throw new ArgumentNullException("children");
            }
            if (setting == null)
            {
                throw new ArgumentNullException("setting");
            }
            // Returning here for an empty list matters because every layout routine reads
            // children[0] without a check.
            if (children.Count <= 0)
            {
                return;
            }
            // IsFixCellSize takes precedence, and FlowDirection is ignored while it is true.
            // LayoutSetting's constructor sets it to true.
            if (setting.IsFixCellSize)
            {
                // layout with fix cell size
                LayoutFixCell(owner, layRect, children, setting);
                return;
            }

            // Only TopDown selects columns. Every other FlowDirection value, including RightToLeft
            // and BottomUp, uses the left-to-right routine.
            switch (setting.FlowDirection)
            {
                case System.Windows.Forms.FlowDirection.TopDown:
                    LayoutTopDown(owner, layRect, children, setting);
                    break;
                default:
                    LayoutLeftToRight(owner, layRect, children, setting);
                    break;
            }

        }

        /// <summary>
        /// 根据原目标点位置修改分隔Lable的新位置(保证ctr1 和ctr2间的距离大于等于最小控件尺寸)
        /// </summary>
        /// <param name="parent">父控件容器</param>
        /// <param name="ctr1">高度上排在前面的控件，label上面的控件</param>
        /// <param name="ctr2">高度上排在后面的控件，label下面的控件</param>
        /// <param name="label">分隔Lable</param>
        /// <param name="targetPos">用户拖动的目标位置</param>
        public static System.Drawing.Point AdjustVeritalSplitLable(Control parent, Control ctr1, Control ctr2, MRSpliterLable label, System.Drawing.Point targetPos)
        {
            if (parent == null)
            {
                throw new ArgumentNullException("parent");
            }
            if (label == null)
            {
                throw new ArgumentNullException("label");
            }
            System.Drawing.Point result;
            if (ctr1 == null || ctr2 == null)//至少有一个控件缺失的情况，lable可以随意拖动
            {
                // If either neighbour is missing, the label's current location is returned and
                // targetPos is ignored.
                return new System.Drawing.Point(label.Bounds.X, label.Bounds.Y);
            }
            result = targetPos;
            // Keeps the splitter at least MinSize below ctr1's top. For example, ctr1 at Y 0,
            // MinSize 50 and a target Y of 30 give Y 50. X is always taken from targetPos.
            if (targetPos.Y - ctr1.Location.Y < label.MinSize)
            {
                System.Drawing.Point resPoint = new System.Drawing.Point(targetPos.X, label.MinSize + ctr1.Bounds.Y);
                result = resPoint;
            }
            else if ((ctr2.Location.Y + ctr2.Bounds.Height) - result.Y < label.MinExtra)
            {
                System.Drawing.Point resPoint = new System.Drawing.Point(targetPos.X,
                    ctr2.Bounds.Y + ctr2.Bounds.Height - label.MinExtra);
                result = resPoint;
            }
            return result;
        }

        /// <summary>
        /// 垂直布局分隔布局的Panel
        /// </summary>
        /// <param name="parent">panel</param>
        /// <param name="childCtrls">子控件及分隔Label</param>
        public static void LayoutVeritalSplitLablePanel(Control parent, List<Control> childCtrls, Dictionary<Control, int> splitedCtrlSizesDict)
        {
            if (parent == null)
            {
                throw new ArgumentNullException("parent");
            }
            int ctrlCount = (childCtrls == null) ? 0 : childCtrls.Count;
            if (childCtrls == null || ctrlCount <= 0)
            {
                return;
            }
            // Stacks the controls from Y 0 in list order, keeping each control's X and width.
            int startPosY = 0;
            for (int i = 0; i < ctrlCount; i++)
            {
                Control ctrl = childCtrls[i];
                System.Drawing.Rectangle rect = ctrl.Bounds;
                rect.Y = startPosY;
                if (i == (ctrlCount - 1))
                {
                    // The last control fills whatever height remains in the parent. For example, a
                    // parent 400 high with startPosY 125 gives 275.
                    rect.Height = parent.Height - startPosY;
                    ctrl.Bounds = rect;
                    break;
                }
                else if (ctrl is MRSpliterLable)
                {
                    // Splitter labels keep their own height and only advance the running Y.
                    startPosY += rect.Height;
                }
                else
                {
                    // A stored size from the dictionary wins. Otherwise the height reaches to the
                    // next control's current Y, read before that control is moved in a later
                    // iteration. For example, a stored 120 followed by a 5 px splitter puts the
                    // next control at 125.
                    rect.Height = (splitedCtrlSizesDict != null && splitedCtrlSizesDict.ContainsKey(ctrl))
                                  ? splitedCtrlSizesDict[ctrl] : (childCtrls[i + 1].Location.Y - startPosY);
                    startPosY += rect.Height;
                }
                ctrl.Bounds = rect;
            }

        }

        /// <summary>
        /// 获取当前可见的控件
        /// </summary>
        /// <param name="allCtrls"></param>
        /// <param name="ctrlVisibleDict"></param>
        /// <returns></returns>
        public static System.Collections.Generic.List<Control> GetVisibleCtrls(System.Collections.Generic.List<Control> allCtrls,
            Dictionary<Control, bool> ctrlVisibleDict)
        {
            System.Collections.Generic.List<Control> resultList = new System.Collections.Generic.List<Control>();
            // Either argument being null yields an empty list rather than an exception.
            if (allCtrls == null || ctrlVisibleDict == null)
            {
                return resultList;
            }
            for (int i = 0; i < allCtrls.Count; i++)
            {
                bool visible = false;
                if (allCtrls[i] is MRSpliterLable)//针对分隔Lable，当前一个控件可见的时候可见
                {
                    // A splitter follows the visibility of the entry just before it in the full
                    // list. A control missing from the dictionary counts as hidden, and a splitter
                    // at index 0 is never included.
                    if (((i - 1) >= 0) && ctrlVisibleDict.TryGetValue(allCtrls[i - 1], out visible))
                    {
                        if (visible)
                        {
                            resultList.Add(allCtrls[i]);
                        }
                    }
                }
                else
                {
                    if (ctrlVisibleDict.TryGetValue(allCtrls[i], out visible))
                    {
                        if (visible)
                        {
                            resultList.Add(allCtrls[i]);
                        }
                    }
                }
            }
            //如果最后一个是分隔Lable，删除末尾的分割Lable
            if (resultList.Count > 0 && resultList[resultList.Count - 1] is MRSpliterLable)
            {
                // Only one trailing splitter is removed, so the stack does not end with a divider.
                resultList.RemoveAt(resultList.Count - 1);
            }
            return resultList;
        }

        #endregion

        #region Private Methods
        /// <summary>
        /// LayoutLeftToRight
        /// </summary>
        /// <param name="owner">owner</param>
        /// <param name="layRect">layout rectangle</param>
        /// <param name="children">children controls</param>
        /// <param name="setting">layout setting</param>
        private static void LayoutLeftToRight(
            Control owner,
            System.Drawing.Rectangle layRect,
            IList<Control> children,
            LayoutSetting setting)
        {
            // The first child goes at the paddings, and each next child goes right of the previous
            // one plus HorizontalSpace. The row wraps when the child's right edge would pass
            // layRect.Width (a width, not layRect.Right). AutoScrollPosition is zero or negative
            // when scrolled; the first child and each row start take it once, and the others
            // follow them.
            int scrollXOffset = 0;
            int scrollYOffset = 0;
            int nextXpos = 0;
            int count = 0;
            Control control = null;
            Control preControl = null;
            Control lastFirstRowCtrl = null;
            var owner4Scroll = owner as System.Windows.Forms.ScrollableControl;
            if (owner4Scroll != null)
            {
                scrollXOffset = owner4Scroll.AutoScrollPosition.X;
                scrollYOffset = owner4Scroll.AutoScrollPosition.Y;
            }
            count = children.Count;
            control = children[0];
            control.Location = new System.Drawing.Point(layRect.X + setting.LeftPadding + scrollXOffset, layRect.Y + setting.TopPadding + scrollYOffset);
            lastFirstRowCtrl = control;

            for (int i = 1; i < count; i++)
            {
                control = children[i];
                preControl = children[i - 1];

                nextXpos = preControl.Location.X + preControl.Width + setting.HorizontalSpace;
                // Example with all paddings and spaces at 10 and a layRect width of 500 with 200
                // px children: the second child goes at X 220 because 420 ≤ 500. The third child
                // would need 430 + 200 = 630, so it wraps.
                if ((nextXpos + control.Width) > layRect.Width)
                {
                    control.Location = new System.Drawing.Point(
                        layRect.X + setting.LeftPadding + scrollXOffset,
                        lastFirstRowCtrl.Location.Y + lastFirstRowCtrl.Height + setting.VerticalSpace
                        );
                    lastFirstRowCtrl = control;
                }
                else
                {
                    control.Location = new System.Drawing.Point(
                        nextXpos,
                        preControl.Location.Y
                        );
                    // Tracks the tallest control in the current row so the next wrap clears it.
                    lastFirstRowCtrl = control.Height > lastFirstRowCtrl.Height ? control : lastFirstRowCtrl;
                }
            }
        }

        /// <summary>
        /// LayoutTopDown
        /// </summary>
        /// <param name="owner">owner</param>
        /// <param name="layRect">layout rectangle</param>
        /// <param name="children">children controls</param>
        /// <param name="setting">layout setting</param>
        private static void LayoutTopDown(
            Control owner,
            System.Drawing.Rectangle layRect,
           IList<Control> children,
            LayoutSetting setting)
        {
            int scrollXOffset = 0;
            int scrollYOffset = 0;
            int nextYpos = 0;
            int count = 0;
            Control control = null;
            Control preControl = null;
            Control lastFirstLineCtrl = null;
            var owner4Scroll = owner as System.Windows.Forms.ScrollableControl;
            if (owner4Scroll != null)
            {
                scrollXOffset = owner4Scroll.AutoScrollPosition.X;
                scrollYOffset = owner4Scroll.AutoScrollPosition.Y;
            }
            count = children.Count;
            control = children[0];
            control.Location = new System.Drawing.Point(layRect.X + setting.LeftPadding + scrollXOffset, layRect.Y + setting.TopPadding + scrollYOffset);
            lastFirstLineCtrl = control;

            for (int i = 1; i < count; i++)
            {
                control = children[i];
                preControl = children[i - 1];

                nextYpos = preControl.Location.Y + preControl.Height + setting.VerticalSpace;
                // The mirror of the row rule: a child wraps when its bottom would pass
                // layRect.Height, a height rather than layRect.Bottom.
                if ((nextYpos + control.Height) > layRect.Height)
                {
                    control.Location = new System.Drawing.Point(
                        lastFirstLineCtrl.Location.X + lastFirstLineCtrl.Width + setting.HorizontalSpace,
                        layRect.Y + setting.TopPadding + scrollYOffset
                        );
                    lastFirstLineCtrl = control;
                }
                else
                {
                    control.Location = new System.Drawing.Point(
                        preControl.Location.X,
                        preControl.Location.Y + preControl.Height + setting.VerticalSpace
                        );
                    // Tracks the widest control in the current column for the next wrap.
                    lastFirstLineCtrl = control.Width > lastFirstLineCtrl.Width ? control : lastFirstLineCtrl;
                }
            }
        }

        /// <summary>
        /// LayoutFixCell
        /// </summary>
        /// <param name="owner">owner</param>
        /// <param name="layRect">layout rectangle</param>
        /// <param name="children">children controls</param>
        /// <param name="setting">layout setting</param>
        private static void LayoutFixCell(
            Control owner,
            System.Drawing.Rectangle layRect,
            IList<Control> children,
            LayoutSetting setting)
        {
            int scrollXOffset = 0;
            int scrollYOffset = 0;
            int rowIndex = 0;
            int colIndex = 0;
            int maxCol = 0;
            int count = 0;
            var owner4Scroll = owner as System.Windows.Forms.ScrollableControl;
            if (owner4Scroll != null)
            {
                scrollXOffset = owner4Scroll.AutoScrollPosition.X;
                scrollYOffset = owner4Scroll.AutoScrollPosition.Y;
            }
            // One HorizontalSpace is added back because the last column needs no trailing gap. For
            // example, width 1000, spacing 10, padding 10 and a 312 px cell give (1000 + 10 - 10)
            // / 322 = 3 columns. The child's own size is not used.
            maxCol = (layRect.Width + setting.HorizontalSpace - setting.LeftPadding) / (setting.CellSize.Width + setting.HorizontalSpace);
            // A layout narrower than one cell still gets one column, so the divisions below never
            // divide by zero.
            maxCol = (maxCol <= 0) ? 1 : maxCol;
            foreach (Control control in children)
            {
                // Children fill rows left to right. With 3 columns, child 4 is at row 1, column 1,
                // which is offset by 322 px in X and 360 px in Y with the default settings.
                rowIndex = (count) / maxCol;
                colIndex = (count) % maxCol;

                control.Location = new System.Drawing.Point(
                    layRect.X + setting.LeftPadding + colIndex * (setting.CellSize.Width + setting.HorizontalSpace) + scrollXOffset,
                    layRect.Y + setting.TopPadding + rowIndex * (setting.CellSize.Height + setting.VerticalSpace) + scrollYOffset
                    );

                count++;
            }
        }
        #endregion
    }
}
