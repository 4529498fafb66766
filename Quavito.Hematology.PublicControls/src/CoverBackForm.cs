/*
 * A full-screen, borderless form shown as a layered window whose whole surface is the pixels of
 * its BackgroundImage, including per-pixel alpha. Whenever the image is set or the size changes,
 * UpdateView sends the bitmap to the window through UpdateLayeredWindow instead of normal
 * painting. Alt+F4 is swallowed. On close, the form reactivates its owner and disposes the image
 * it held.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Security;
using System.Security.Permissions;
using System.Windows.Forms;

namespace Quavito.Hematology.PublicControls
{
    public class CoverBackForm : Form
    {
        public CoverBackForm()
            : base()
        {
            SetStyle(ControlStyles.UserPaint, true);
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            SetStyle(ControlStyles.ResizeRedraw, true);

            AutoScaleDimensions = new SizeF(6F, 12F);
            AutoScaleMode = AutoScaleMode.None;

            // The form first covers the primary screen; UpdateView later resizes the client area
            // to the size of the bitmap.
            this.Bounds = Screen.PrimaryScreen.Bounds;

            FormBorderStyle = FormBorderStyle.None;

            ShowInTaskbar = false;
            WindowState = FormWindowState.Maximized;
        }

        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams cp = base.CreateParams;
                // UpdateLayeredWindow accepts only a window with this style; without it, the image
                // is not shown.
                cp.ExStyle |= WSEX.WS_EX_LAYERED;// 窗口需要支持alpha通道

                return cp;
            }
        }

        public override Image BackgroundImage
        {
            get
            {
                return base.BackgroundImage;
            }

            set
            {
                base.BackgroundImage = value;
                // Every assignment, including null, runs UpdateView; for null it returns at once.
                this.UpdateView();
            }
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            UpdateView();
        }

        protected override bool ProcessDialogKey(Keys keyData)
        {
            // Alt+F4 is reported as handled, so the keyboard cannot close the cover and closing
            // has to come from code.
            if ((keyData & Keys.Alt) == Keys.Alt && (keyData & Keys.F4) == Keys.F4)
            {
                return true;
            }

            return base.ProcessDialogKey(keyData);
        }

        protected override void OnClosed(EventArgs e)
        {
            base.OnClosed(e);

            if (Owner != null)
            {
                // Focus goes back to the owner once the cover closes.
                Owner.Activate();
            }

            // The image is detached before it is disposed; setting null runs UpdateView, which
            // returns early. The form therefore owns whatever image it was given.
            Image img = BackgroundImage;
            BackgroundImage = null;
            if (img != null)
            {
                img.Dispose();
            }
        }

        private void UpdateView()
        {
            if (BackgroundImage == null)
            {
                return;
            }

            IntPtr screenDc = NativeMethods.GetDC(IntPtr.Zero);
            IntPtr memDc = NativeMethods.CreateCompatibleDC(screenDc);
            IntPtr hBitmap = IntPtr.Zero;
            IntPtr hOldBitmap = IntPtr.Zero;
            // Only a Bitmap can be pushed; any other Image type leaves the window unchanged, and
            // the finally block still frees the DCs.
            Bitmap bitmap = BackgroundImage as Bitmap;

            try
            {
                if (bitmap == null)
                {
                    return;
                }

                // When the size differs, this raises OnSizeChanged and so a nested UpdateView runs
                // before this one continues.
                this.ClientSize = bitmap.Size;

                // Color.FromArgb(0) is transparent black, used as the background of the GDI bitmap
                // so that transparent pixels stay transparent.
                hBitmap = bitmap.GetHbitmap(Color.FromArgb(0)); // ARGB
                hOldBitmap = NativeMethods.SelectObject(memDc, hBitmap);

                if (hBitmap == IntPtr.Zero
                    || memDc == IntPtr.Zero
                    || hOldBitmap == IntPtr.Zero)
                {
                    // do exception.
                    Marshal.GetExceptionCode();
                    Marshal.GetLastWin32Error();
                }

                NativeMethods.SIZE size = new NativeMethods.SIZE(bitmap.Width, bitmap.Height);
                NativeMethods.POINT pointSource = new NativeMethods.POINT(0, 0);
                // The window stays at its current Location; the size and the source point cover
                // the whole bitmap from its top-left corner.
                NativeMethods.POINT topPos = new NativeMethods.POINT(Location.X, Location.Y);
                NativeMethods.BlendFunction blend = new NativeMethods.BlendFunction();
                blend.BlendOp = NativeMethods.AC_SRC_OVER;
                blend.BlendFlags = 0x00;
                // A constant alpha of 255 adds no extra fading, so each pixel's own alpha alone
                // sets its opacity.
                blend.SourceConstantAlpha = 255;
                blend.AlphaFormat = NativeMethods.AC_SRC_ALPHA;

                bool bRet = NativeMethods.UpdateLayeredWindow(
                    this.Handle,            // handle to the layered window   
                    screenDc,               // handle to the screen DC   
                    ref topPos,             // new screen position   
                    ref size,               // new size of the layered window   
                    memDc,                  // handle to the layered window surface DC  
                    ref pointSource,        // layer position   
                    0,                      // color key   
                    ref blend,              // specifies the opacity    
                    NativeMethods.ULW_ALPHA // specifies the alpha channel 
                    );

                if (bRet == false)
                {
                    // do exception.
                    Marshal.GetExceptionCode();
                    Marshal.GetLastWin32Error();
                }
            }
            finally
            {
                // Runs on every exit, including the early return: the screen DC is released, the
                // old bitmap is put back into the memory DC before the GDI bitmap is deleted, and
                // the memory DC is deleted last.
                NativeMethods.ReleaseDC(IntPtr.Zero, screenDc);

                if (IntPtr.Zero != hBitmap)
                {
                    NativeMethods.SelectObject(memDc, hOldBitmap);
                    NativeMethods.DeleteObject(hBitmap);
                }

                NativeMethods.DeleteDC(memDc);
            }
        }
    }
}
