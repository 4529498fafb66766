/*
 * Lets panels of a window be torn off into floating tool windows and put back. Attach wraps a
 * container and its drag handle in a Floaty, a hidden tool window kept in Floaties. Dragging the
 * handle with the left button past the system drag size moves the container into that window at
 * the same screen spot and size. When the user closes the window, the container goes back to the
 * parent and dock style it had. Show and Hide act on the floating window while floating, and on
 * the docked container and its splitter otherwise.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Quavito.PropertyPaperDock
{
    /// <summary>
    /// 可停靠的控件：拖动把手浮动成工具窗口，关闭工具窗口回到原停靠位置
    /// </summary>
    public interface IFloaty
    {
        bool DockOnInside { get; set; }
        string Text { get; set; }
        /// <summary>
        /// Raised after a floating container has been put back into its parent.
        /// </summary>
        event EventHandler Docking;
        void Show();
        void Hide();
    }

    /// <summary>
    /// 管理窗口上的可停靠控件，Floaties按Attach的顺序排列
    /// </summary>
    public class DockExtender
    {
        private Control dockHost;
        /// <summary>
        /// Floaties hands out this list itself, so callers that change it change what Hide
        /// searches.
        /// </summary>
        private List<IFloaty> floaties = new List<IFloaty>();

        public DockExtender(Control dockHost)
        {
            this.dockHost = dockHost;
        }

        public IList<IFloaty> Floaties
        {
            get { return floaties; }
        }

        /// <summary>
        /// container为停靠的控件，handle为拖动的把手，splitter随container显示和隐藏，可为null
        /// </summary>
        public IFloaty Attach(Control container, Control handle, Splitter splitter)
        {
            // A container attached twice gets two entries, and Hide then acts on both.
            Floaty floaty = new Floaty(container, handle, splitter);
            floaties.Add(floaty);
            return floaty;
        }

        public void Hide(Control container)
        {
            // Matches by reference; a container that was never attached is ignored.
            foreach (Floaty floaty in floaties)
            {
                if (floaty.Container == container)
                {
                    floaty.Hide();
                }
            }
        }

        /// <summary>
        /// The form itself is the floating window; the container control is moved between it and
        /// dockParent, not copied.
        /// </summary>
        private class Floaty : Form, IFloaty
        {
            private Control container;
            private Control handle;
            private Splitter splitter;
            /// <summary>
            /// Where Dock puts the container back; both this and dockStyle are taken again each
            /// time a drag starts floating it.
            /// </summary>
            private Control dockParent;
            private DockStyle dockStyle;
            /// <summary>
            /// Handle-relative mouse-down point, compared with later moves to tell a click from a
            /// drag.
            /// </summary>
            private Point dragStart;
            /// <summary>
            /// True from tear-off until Dock; decides whether Show and Hide act on this window or
            /// on the docked container.
            /// </summary>
            private bool isFloating;

            public event EventHandler Docking;

            public Floaty(Control container, Control handle, Splitter splitter)
            {
                this.container = container;
                this.handle = handle;
                this.splitter = splitter;
                this.dockParent = container.Parent;
                this.dockStyle = container.Dock;
                this.FormBorderStyle = FormBorderStyle.SizableToolWindow;
                this.ShowInTaskbar = false;
                this.Text = container.Text;
                handle.MouseDown += delegate (object s, MouseEventArgs e) { dragStart = e.Location; };
                handle.MouseMove += OnHandleMouseMove;
            }

            public Control Container
            {
                get { return container; }
            }

            public bool DockOnInside { get; set; }

            private void OnHandleMouseMove(object sender, MouseEventArgs e)
            {
                // Ignores moves while already floating or without the left button held, so
                // hovering never tears the panel off.
                if (isFloating || e.Button != MouseButtons.Left)
                {
                    return;
                }
                Size drag = SystemInformation.DragSize;
                // If the drag size is 4 by 4, moving from (10,10) to (12,13) stays under both
                // limits and is ignored; reaching x 14 or y 14 starts floating.
                if (Math.Abs(e.X - dragStart.X) < drag.Width && Math.Abs(e.Y - dragStart.Y) < drag.Height)
                {
                    return;
                }
                // Screen position and size are read before removal, while the container is still
                // laid out in its parent, so the window opens over the same spot.
                Point screen = container.PointToScreen(Point.Empty);
                Size size = container.Size;
                dockParent = container.Parent;
                dockStyle = container.Dock;
                dockParent.Controls.Remove(container);
                // The splitter is hidden along with the container so no lone splitter is left
                // where it was.
                SetSplitter(false);
                container.Dock = DockStyle.Fill;
                Controls.Add(container);
                ClientSize = size;
                StartPosition = FormStartPosition.Manual;
                Location = screen;
                isFloating = true;
                // Owned by the form that held the old parent, so it stays in front of that form.
                Show(dockParent.FindForm());
            }

            /// <summary>
            /// 关闭浮动窗口时停靠回去
            /// </summary>
            protected override void OnFormClosing(FormClosingEventArgs e)
            {
                // Only a user close is turned into docking, and cancelling keeps the window alive
                // so the same Floaty can float again; closes for other reasons go through
                // normally.
                if (e.CloseReason == CloseReason.UserClosing)
                {
                    e.Cancel = true;
                    Dock();
                    return;
                }
                base.OnFormClosing(e);
            }

            /// <summary>
            /// Puts a floating container back, hides this window and raises Docking; on a docked
            /// container it only makes the container and its splitter visible again.
            /// </summary>
            private void Dock()
            {
                if (isFloating)
                {
                    Controls.Remove(container);
                    container.Dock = dockStyle;
                    dockParent.Controls.Add(container);
                    isFloating = false;
                    // base.Hide, not the Hide declared below, so the window itself is hidden
                    // rather than the container.
                    base.Hide();
                    // Raised after the container is back and isFloating is false, so handlers see
                    // the docked state.
                    if (Docking != null)
                    {
                        Docking(this, EventArgs.Empty);
                    }
                }
                // Runs in both cases, which undoes a Hide made while docked.
                container.Visible = true;
                SetSplitter(true);
            }

            private void SetSplitter(bool visible)
            {
                if (splitter != null)
                {
                    splitter.Visible = visible;
                }
            }

            /// <summary>
            /// These hide Form's Show and Hide with new, so they run only through a Floaty or
            /// IFloaty reference; a floating panel's window is shown again, a docked one goes
            /// through Dock.
            /// </summary>
            public new void Show()
            {
                if (isFloating)
                {
                    base.Show();
                    return;
                }
                Dock();
            }

            /// <summary>
            /// While floating only the window is hidden and the container stays inside it; while
            /// docked the container and splitter are hidden in place.
            /// </summary>
            public new void Hide()
            {
                if (isFloating)
                {
                    base.Hide();
                    return;
                }
                container.Visible = false;
                SetSplitter(false);
            }
        }
    }
}
