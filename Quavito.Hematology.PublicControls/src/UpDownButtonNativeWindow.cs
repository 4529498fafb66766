/*
 * Subclasses the native window of an MRNumericUpDown's button pair so that its painting comes from
 * the owner's OnPaintUpDown instead of the default. Each WM_PAINT is drawn into an off-screen
 * ImageDC the size of the button and then copied onto the window with one BitBlt. Dispose detaches
 * from the handle; the owner creates and disposes this object around its own handle lifetime.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Quavito.Hematology.PublicControls
{
    /// <summary>
    /// Description of UpDownButtonNativeWindow.
    /// </summary>
    internal class UpDownButtonNativeWindow : NativeWindow, IDisposable
    {
        MRNumericUpDown owner;
        Control updownButton;
        bool ispainting;

        public UpDownButtonNativeWindow(MRNumericUpDown srcOwner)
        {
            this.owner = srcOwner;
            this.updownButton = this.owner.UpDownButton;

            // Reading Handle creates the button's handle if needed; from here on, its messages
            // pass through WndProc.
            this.AssignHandle(this.updownButton.Handle);
        }

        public void Dispose()
        {
            this.owner = null;
            this.updownButton = null;
            this.ReleaseHandle();
        }

        protected override void WndProc(ref Message m)
        {
            switch (m.Msg)
            {
                case NativeMethods.WM_PAINT:
                    // The flag makes a WM_PAINT that arrives during drawing fall through to
                    // default handling instead of nesting.
                    if (!this.ispainting)
                    {
                        this.ispainting = true;
                        NativeMethods.PaintStruct ps = new NativeMethods.PaintStruct();
                        // BeginPaint and EndPaint validate the update region so Windows stops
                        // resending WM_PAINT; the drawing itself goes through a separate DC
                        // obtained with GetDC.
                        NativeMethods.BeginPaint(m.HWnd, ref ps);
                        this.DrawUpDownButton();
                        NativeMethods.EndPaint(m.HWnd, ref ps);
                        this.ispainting = false;
                        m.Result = new IntPtr(1);
                    }
                    else
                    {
                        base.WndProc(ref m);
                    }
                    break;
                default:
                    base.WndProc(ref m);
                    break;
            }
        }

        private void DrawUpDownButton()
        {
            using (ImageDC imageDC = new ImageDC(this.updownButton.Width, this.updownButton.Height))
            {
                using (Graphics g = Graphics.FromHdc(imageDC.Hdc))
                {
                    using (PaintEventArgs e = new PaintEventArgs(g, this.updownButton.ClientRectangle))
                    {
                        this.owner.PaintUpDownInternal(e);
                    }
                }

                IntPtr hdc = NativeMethods.GetDC(this.updownButton.Handle);
                NativeMethods.BitBlt(hdc, 0, 0, this.updownButton.Width, this.updownButton.Height, imageDC.Hdc, 0, 0, NativeMethods.SRCCOPY);
                // ReleaseDC returns 0 when the DC was not released, and that case throws.
                if (NativeMethods.ReleaseDC(this.updownButton.Handle, hdc) == 0)
                {
                    throw new InvalidOperationException("Memory Leak!");
                }
            }
        }
    }
}
