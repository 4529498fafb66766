/*
 * Turns left-button mouse activity on a WinForms control into hover, pressed and click state for
 * the tool items an ISensorableObj exposes. The constructor subscribes five handlers to the
 * object's Control, and Dispose sets the disposed flag and unsubscribes them after clearing hover
 * flags. Move, down and click hit-test the pointer first against SensorableBounds and then against
 * each item's Bounds, taking the first item that contains it. Up clears pressed state, and a click
 * is forwarded only to an enabled item under the pointer that is still pressed. Each handler
 * repaints the control once, and only when some item's state changed.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Quavito.Hematology.Utility;

namespace Quavito.Hematology.PublicControls
{
    public sealed class MRToolItemMouseSensor : IDisposable
    {
        /// <summary>
        /// Set once in the constructor. Items, Bounds and SensorableBounds are read again on every
        /// event rather than cached, so item changes take effect on the next mouse event.
        /// </summary>
        private ISensorableObj sensorableObj;

        // Fields
        private bool disposed;

        public MRToolItemMouseSensor(ISensorableObj obj)
        {
            if(obj == null)
            {
                throw new ArgumentNullException("obj");
            }
            sensorableObj = obj;
            // AddHandlers throws ArgumentException when Control is null or disposed, so
            // construction fails with no handlers attached.
            AddHandlers();
        }

        public bool Disposed
        {
            get
            {
                return this.disposed;
            }
        }

        public void Dispose()
        {
            this.disposed = true;
            // The flag is set first, so a handler that runs while unsubscribing sees the sensor as
            // disposed.
            this.RemoveHandlers();
        }

        private void AddHandlers()
        {
            if(sensorableObj.Control == null)
            {
                throw new ArgumentException("Control is Null, cant Add MRToolItemMouseSensor Handles");
            }
            if(sensorableObj.Control.IsDisposed)
            {
                throw new ArgumentException("Control is disposed, cant Add MRToolItemMouseSensor Handles");
            }

            // The handlers are plain instance methods, so RemoveHandlers can detach them with new
            // delegates that compare equal to these.
            this.sensorableObj.Control.MouseMove += new MouseEventHandler(this.OnControlMouseMove);
            this.sensorableObj.Control.MouseLeave += new EventHandler(this.OnControlMouseLeave);
            this.sensorableObj.Control.MouseDown += new MouseEventHandler(this.OnControlMouseDown);
            this.sensorableObj.Control.MouseUp += new MouseEventHandler(this.OnControlMouseUp);
            this.sensorableObj.Control.MouseClick += new MouseEventHandler(this.OnControlMouseClick);
        }

        private void OnControlMouseClick(object sender, MouseEventArgs e)
        {
            if(this.Disposed)
            {
                return;
            }
            if(e.Button != MouseButtons.Left)
            {
                return;
            }
            if(sensorableObj.Items == null || sensorableObj.Items.Count <= 0)
            {
                return;
            }

            // A point outside the sensing area is ignored even when it lies inside some item's
            // Bounds.
            Rectangle sensorableBounds = sensorableObj.SensorableBounds;
            if(!sensorableBounds.Contains(e.Location))
            {
                return;
            }

            int selectItemIndex = -1;
            // The first match wins when items overlap. With item 0 at (0,0,20,20) and item 1 at
            // (18,0,20,20), a click at (19,5) selects item 0.
            for(int i = 0; i < sensorableObj.Items.Count; i++)
            {
                if(sensorableObj.Items[i].Bounds.Contains(e.Location))
                {
                    selectItemIndex = i;
                    break;
                }   
            }
            if(selectItemIndex < 0 || selectItemIndex >= sensorableObj.Items.Count)
            {
                return;
            }
            // WinForms raises MouseClick before MouseUp, so the pressed flag set in
            // OnControlMouseDown is still set here. A click with no matching press on the same
            // item does nothing.
            if(sensorableObj.Items[selectItemIndex].Enabled && sensorableObj.Items[selectItemIndex].MouseDown)
            {
                sensorableObj.Items[selectItemIndex].OnMouseClick(e);
            }
        }

        private void OnControlMouseUp(object sender, MouseEventArgs e)
        {
            if(this.Disposed)
            {
                return;
            }
            if(e.Button != MouseButtons.Left)
            {
                return;
            }
            if(sensorableObj.Items == null || sensorableObj.Items.Count <= 0)
            {
                return;
            }

            // Pressed state is cleared on every enabled item wherever the button is released, even
            // outside the control's items. Disabled items keep their flag.
            bool needInvalidate = false;
            for(int i = 0; i < sensorableObj.Items.Count; i++)
            {
                if(sensorableObj.Items[i].Enabled && sensorableObj.Items[i].MouseDown)
                {
                    sensorableObj.Items[i].MouseDown = false;
                    needInvalidate = true;
                }
            }
            if(needInvalidate)
            {
                // The control is repainted once for all cleared items, not once per item.
                sensorableObj.Control.Invalidate();
            }
        }

        private void OnControlMouseDown(object sender, MouseEventArgs e)
        {
            if(this.Disposed)
            {
                return;
            }
            if(e.Button != MouseButtons.Left)
            {
                return;
            }
            if(sensorableObj.Items == null || sensorableObj.Items.Count <= 0)
            {
                return;
            }


            Rectangle sensorableBounds = sensorableObj.SensorableBounds;
            if(!sensorableBounds.Contains(e.Location))
            {
                return;
            }

            int selectItemIndex = -1;
            for(int i = 0; i < sensorableObj.Items.Count; i++)
            {
                if(sensorableObj.Items[i].Bounds.Contains(e.Location))
                {
                    selectItemIndex = i;
                    break;
                }   
            }

            if(selectItemIndex < 0 || selectItemIndex >= sensorableObj.Items.Count)
            {
                return;
            }

            // A press on a disabled item, or outside every item, changes no state and does not
            // repaint.
            if(sensorableObj.Items[selectItemIndex].Enabled)
            {
                sensorableObj.Items[selectItemIndex].MouseDown = true;
                sensorableObj.Control.Invalidate();
            }
        }

        private void OnControlMouseLeave(object sender, EventArgs e)
        {
            if(this.Disposed)
            {
                return;
            }
            // An empty list needs no separate check, because the loop simply does not run.
            if(sensorableObj.Items == null)
            {
                return;
            }

            bool needInvalidate = false;
            for(int i = 0; i < sensorableObj.Items.Count; i++)
            {
                if(sensorableObj.Items[i].Enabled && sensorableObj.Items[i].Hovering)
                {
                    sensorableObj.Items[i].Hovering = false;
                    needInvalidate = true;
                }
            }
            if(needInvalidate)
            {
                sensorableObj.Control.Invalidate();
            }
        }

        private void OnControlMouseMove(object sender, MouseEventArgs e)
        {
            // Unlike the other handlers, this one does not check Disposed.
            if(sensorableObj.Items == null || sensorableObj.Items.Count <= 0)
            {
                return;
            }

            int selectItemIndex = -1;
            bool needInvalidate = false;

            Rectangle sensorableBounds = sensorableObj.SensorableBounds;
            // When the pointer is outside SensorableBounds, selectItemIndex stays -1 and the else
            // branch clears every hover.
            if(sensorableBounds.Contains(e.Location))
            {
                for(int i = 0; i < sensorableObj.Items.Count; i++)
                {
                    if(sensorableObj.Items[i].Bounds.Contains(e.Location))
                    {
                        selectItemIndex = i;
                        break;
                    }
                }
            }

            // The hovered item is set and every other enabled item is unset in one pass, so at
            // most one enabled item is left hovering. Disabled items' Hovering is never changed
            // here.
            if(selectItemIndex >= 0 && selectItemIndex < sensorableObj.Items.Count)
            {
                for(int i = 0; i < sensorableObj.Items.Count; i++)
                {
                    if(i == selectItemIndex)
                    {
                        if(sensorableObj.Items[i].Enabled && !sensorableObj.Items[i].Hovering)
                        {
                            sensorableObj.Items[i].Hovering = true;
                            needInvalidate = true;
                        }
                    }
                    else
                    {
                        if(sensorableObj.Items[i].Enabled && sensorableObj.Items[i].Hovering)
                        {
                            sensorableObj.Items[i].Hovering = false;
                            needInvalidate = true;
                        }
                    }
                    
                }
            }
            else
            {
                // No item is under the pointer, so hover is cleared on every enabled item.
                for(int i = 0; i < sensorableObj.Items.Count; i++)
                {
                    if(sensorableObj.Items[i].Enabled && sensorableObj.Items[i].Hovering)
                    {
                        sensorableObj.Items[i].Hovering = false;
                        needInvalidate = true;
                    }
                }
            }
            if(needInvalidate)
            {
                sensorableObj.Control.Invalidate();
            }
        }

        private void RemoveHandlers()
        {
            // Hover is cleared on every item, disabled ones included, without repainting, so stale
            // highlights stay on screen until the next paint.
            if(sensorableObj.Items != null)
            {
                foreach(MRToolItem item in sensorableObj.Items)
                {
                    item.Hovering = false;
                }
            }

            // Removing delegates that were never added does nothing, so a second Dispose call only
            // clears hover flags again.
            this.sensorableObj.Control.MouseMove -= new MouseEventHandler(this.OnControlMouseMove);
            this.sensorableObj.Control.MouseLeave -= new EventHandler(this.OnControlMouseLeave);
            this.sensorableObj.Control.MouseDown -= new MouseEventHandler(this.OnControlMouseDown);
            this.sensorableObj.Control.MouseUp -= new MouseEventHandler(this.OnControlMouseUp);
            this.sensorableObj.Control.MouseClick -= new MouseEventHandler(this.OnControlMouseClick);
        }
    }
}
