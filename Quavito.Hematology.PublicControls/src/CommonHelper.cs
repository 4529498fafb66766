/*
 * Static helpers for the custom controls. They build a Cursor from an Icon by writing it to a
 * memory stream, and map checked, enabled, hover, focus and press flags onto one CtrlState value
 * used for drawing. They also empty a container by removing and disposing its children. The
 * GetCtrlState overloads share one priority: disabled wins over everything, then hover, then
 * focus, otherwise the plain state; the five-argument overload adds a pressed state.
 * ClearAndDisposeChildren first clears the tips shown by MRMsgTipsHelp and then hands the work to
 * RemoveAndDisposeChildren.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace Quavito.Hematology.PublicControls
{
    /// <summary>
    /// 常用调用辅助类
    /// </summary>
    public sealed class CommonHelper
    {
        /// <summary>
        /// The private constructor blocks instances, since the class holds only static members.
        /// </summary>
        private CommonHelper()
        {
        }

        /// <summary>
        /// create cursor from icon
        /// </summary>
        /// <param name="icon"></param>
        /// <returns></returns>
        public static Cursor CreateCursor(Icon icon)
        {
            if (icon == null)
            {
                throw new ArgumentNullException("icon");
            }
            // The icon is written into the stream, and Position is set back to zero before the
            // Cursor constructor reads it; without the rewind, reading would start at the end of
            // the written data.
            using (MemoryStream sm = new MemoryStream())
            {
                icon.Save(sm);
                sm.Position = 0;
                // The stream is disposed when the using block exits, after the Cursor has been
                // built from it.
                return new Cursor(sm);
            }
        }

        /// <summary>
        /// 获取控件状态
        /// </summary>
        /// <param name="isChecked">控件是否被选中</param>
        /// <param name="isEnable">是否可用</param>
        /// <param name="isMouseOn">鼠标是否 mouse on</param>
        /// <param name="isFocused">是否含有焦点</param>
        /// <returns>控件状态</returns>
        public static CtrlState GetCtrlState(bool isChecked, bool isEnable, bool isMouseOn, bool isFocused)
        {
            // The checked flag picks the Selected* or Unselected* family. Within each family,
            // disabled comes first, then hover, then focus. Example: checked, enabled, mouse on
            // and focused gives SelectedFloat, because the hover test runs before the focus test.
            if (isChecked)
            {
                if (isEnable)
                {
                    if (isMouseOn)
                    {
                        return CtrlState.SelectedFloat;
                    }
                    if (isFocused)
                    {
                        return CtrlState.SelectedFocus;
                    }
                    return CtrlState.SelectedNomal;
                }
                return CtrlState.SelectedInvalid;
            }

            if (isEnable)
            {
                if (isMouseOn)
                {
                    return CtrlState.UnselectedFloat;
                }

                if (isFocused)
                {
                    return CtrlState.UnselectedFocus;
                }
                return CtrlState.UnselectedNomal;
            }

            // Unchecked and disabled; the hover and focus flags are ignored here.
            return CtrlState.UnselectedInvalid;
        }

        /// <summary>
        /// 获取控件状态
        /// </summary>
        /// <param name="state">check state</param>
        /// <param name="isEnable">是否可用</param>
        /// <param name="isMouseOn">鼠标是否 mouse on</param>
        /// <param name="isFocused">是否含有焦点</param>
        /// <returns>控件状态</returns>
        public static CtrlState GetCtrlState(CheckState state, bool isEnable, bool isMouseOn, bool isFocused)
        {
            // Same priority as the boolean overload, with Indeterminate mapped to the Complex*
            // family. The nested negations work out as follows: disabled gives *Invalid; enabled
            // without hover gives *Focus or *Nomal depending on focus; hovering gives *Float.
            switch (state)
            {
                case CheckState.Checked:
                    if (!isEnable)
                    {
                        return CtrlState.SelectedInvalid;
                    }

                    if (!isMouseOn)
                    {
                        if (!isFocused)
                        {
                            return CtrlState.SelectedNomal;
                        }
                        return CtrlState.SelectedFocus;
                    }
                    return CtrlState.SelectedFloat;
                case CheckState.Indeterminate:
                    if (!isEnable)
                    {
                        return CtrlState.ComplexInvalid;
                    }

                    if (!isMouseOn)
                    {
                        if (!isFocused)
                        {
                            return CtrlState.ComplexNomal;
                        }
                        return CtrlState.ComplexFocus;
                    }
                    return CtrlState.ComplexFloat;
                case CheckState.Unchecked:
                    if (!isEnable)
                    {
                        return CtrlState.UnselectedInvalid;
                    }

                    if (!isMouseOn)
                    {
                        if (!isFocused)
                        {
                            return CtrlState.UnselectedNomal;
                        }
                        return CtrlState.UnselectedFocus;
                    }
                    return CtrlState.UnselectedFloat;
                // Any value outside the three CheckState members falls back to UnselectedInvalid.
                default:
                    return CtrlState.UnselectedInvalid;
            }
        }

        /// <summary>
        /// 获取控件当前应该表现的状态
        /// </summary>
        /// <param name="state">check state</param>
        /// <param name="isEnable">是否可用</param>
        /// <param name="isMouseOn">鼠标是否 mouse on</param>
        /// <param name="isFocused">是否含有焦点</param>
        /// <param name="isPress">是否被按下</param>
        /// <returns>控件状态</returns>
        public static CtrlState GetCtrlState(CheckState state, bool isEnable, bool isMouseOn, bool isFocused, bool isPress)
        {
            // A disabled control skips all the flag checks below and gets the *Invalid member for
            // its check state.
            if (isEnable)
            {
                // Float is chosen when hovering without a press, focused or not. It is also chosen
                // when focused and pressed while the mouse is off the control. Example: focused,
                // pressed, mouse off gives *Float; focused, pressed, mouse on misses this branch
                // and the focus branch and reaches the press branch, giving *Press.
                if ((!isFocused && !isPress && isMouseOn) || (isFocused && !isPress && isMouseOn) || (isFocused && isPress && !isMouseOn))
                {
                    // In each branch, Checked maps to Selected* and Unchecked to Unselected*. Any
                    // other value, Indeterminate included, maps to Complex*.
                    if (CheckState.Checked == state)
                    {
                        return CtrlState.SelectedFloat;
                    }
                    else if (CheckState.Unchecked == state)
                    {
                        return CtrlState.UnselectedFloat;
                    }
                    else
                    {
                        return CtrlState.ComplexFloat;
                    }
                }
                else if (isFocused && !isPress && !isMouseOn)
                {
                    if (CheckState.Checked == state)
                    {
                        return CtrlState.SelectedFocus;
                    }
                    else if (CheckState.Unchecked == state)
                    {
                        return CtrlState.UnselectedFocus;
                    }
                    else
                    {
                        return CtrlState.ComplexFocus;
                    }
                }
                else if (isPress)
                {
                    // Pressed with the mouse on the control gives *Press. Pressed with the mouse
                    // off and no focus matches no branch and falls through to the normal state
                    // below.
                    if (isMouseOn)
                    {
                        if (CheckState.Checked == state)
                        {
                            return CtrlState.SelectedPress;
                        }
                        else if (CheckState.Unchecked == state)
                        {
                            return CtrlState.UnselectedPress;
                        }
                        else
                        {
                            return CtrlState.ComplexPress;
                        }
                    }
                }
                // Reached when enabled with no hover, focus or press, and also in the unfocused,
                // pressed, mouse-off case.
                if (CheckState.Checked == state)
                {
                    return CtrlState.SelectedNomal;
                }
                else if (CheckState.Unchecked == state)
                {
                    return CtrlState.UnselectedNomal;
                }
                else
                {
                    return CtrlState.ComplexNomal;
                }
            }
            if (CheckState.Checked == state)
            {
                return CtrlState.SelectedInvalid;
            }
            else if (CheckState.Unchecked == state)
            {
                return CtrlState.UnselectedInvalid;
            }
            else
            {
                return CtrlState.ComplexInvalid;
            }
        }

        /// <summary>
        /// 清除容器的子控件且拿所有的子控件调用Dispose方法
        /// <para>若容器为空或者无子控件则无任何效果</para>
        /// </summary>
        /// <param name="container">容器（父控件）</param>
        public static void ClearAndDisposeChildren(Control container)
        {
            // The tip singleton is cleared on every call, even for a null or empty container,
            // because the emptiness check sits inside RemoveAndDisposeChildren.
            MRMsgTipsHelp.Instance.ClearShowTips();
            RemoveAndDisposeChildren(container);
        }

        /// <summary>
        /// Removes the container's children and disposes them, leaving the message tips as they
        /// are. A null container or one without children is left alone.
        /// </summary>
        /// <param name="container">容器（父控件）</param>
        public static void RemoveAndDisposeChildren(Control container)
        {
            if (container == null || container.Controls == null || container.Controls.Count <= 0)
            {
                return;
            }

            // The children are copied into a list first. The collection is then emptied in one
            // Clear, and the copies are disposed afterwards, so the loop never enumerates
            // container.Controls while it changes.
            List<Control> cList = new List<Control>();
            foreach (Control c in container.Controls)
            {
                cList.Add(c);
            }

            container.Controls.Clear();

            foreach (Control c in cList)
            {
                // A child that was already disposed elsewhere is skipped rather than disposed
                // twice.
                if (!c.IsDisposed)
                {
                    c.Dispose();
                }
            }
            cList.Clear();
        }
    }
}
