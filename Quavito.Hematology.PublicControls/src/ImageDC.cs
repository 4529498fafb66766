/*
 * Creates a memory device context and a bitmap, both compatible with the screen, then selects the
 * bitmap into the context. It keeps the bitmap the context had before, so Dispose can select it
 * back before deleting the new bitmap and the context. Hdc is the handle for drawing until
 * Dispose.
 */
using System;

namespace Quavito.Hematology.PublicControls
{
    /// <summary>
    /// Memory device context with a screen-compatible bitmap of the given size selected into it.
    /// Dispose restores and frees both.
    /// </summary>
    internal sealed class ImageDC : IDisposable
    {
        private IntPtr hdc;
        private IntPtr hBitmap;
        private IntPtr hOldBitmap;

        public ImageDC(int width, int height)
        {
            IntPtr screenDc = NativeMethods.GetDC(IntPtr.Zero);
            try
            {
                this.hdc = NativeMethods.CreateCompatibleDC(screenDc);
                this.hBitmap = NativeMethods.CreateCompatibleBitmap(screenDc, width, height);
                this.hOldBitmap = NativeMethods.SelectObject(this.hdc, this.hBitmap);
            }
            finally
            {
                // The screen DC is needed only to create the others, and it is released even when
                // a creation call throws.
                NativeMethods.ReleaseDC(IntPtr.Zero, screenDc);
            }
        }

        public IntPtr Hdc
        {
            get { return this.hdc; }
        }

        public void Dispose()
        {
            // After the first Dispose hdc is zero, so a second call does nothing.
            if (this.hdc != IntPtr.Zero)
            {
                // The original bitmap goes back in first, because GDI does not delete a bitmap
                // still selected into a context.
                NativeMethods.SelectObject(this.hdc, this.hOldBitmap);
                NativeMethods.DeleteObject(this.hBitmap);
                NativeMethods.DeleteDC(this.hdc);
                this.hdc = IntPtr.Zero;
            }
        }
    }
}
