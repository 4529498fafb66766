/*
 * A borderless pop-up that shows an enlarged chart image as its background. Each Show method sizes
 * the window and replaces the background with a clone of the given image, then disposes the
 * previous one. When the form loses activation it hides itself and frees the image. Dragging with
 * the left mouse button moves the window.
 */
using System.Drawing;
using System.Windows.Forms;

using Quavito.Hematology.PublicControls;

namespace LabXpertDmuClient
{
    public partial class ZoomImageForm : Form
    {
        /// <summary>
        /// These are the Win32 WM_SYSCOMMAND and SC_MOVE values. Adding HTCAPTION to SC_MOVE makes
        /// Windows move the window as if its title bar were being dragged.
        /// </summary>
        private const uint WM_SYSCOMMAND = 0x0112;
        private const int SC_MOVE = 0xF010;
        private const int HTCAPTION = 0x0002;

        private Color borderColor = Color.FromArgb(94, 138, 184);
        public ZoomImageForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 显示光散射
        /// </summary>
        public void ShowScatter(Image imge, Size picsize)
        {
            // Scatter and histogram views stretch the image over the whole requested size.
            Size = picsize;
            BackgroundImageLayout = ImageLayout.Stretch;

            UpdateImage(imge);
        }

        /// <summary>
        /// 显示直方图
        /// </summary> 
        public void ShowHist(Image imge, Size picsize)
        {
            Size = picsize;
            BackgroundImageLayout = ImageLayout.Stretch;

            UpdateImage(imge);
        }

        /// <summary>
        /// 显示绿蓝荧光
        /// </summary>
        /// <param name="image"></param>
        /// <param name="picsize"></param>
        /// <param name="borderWidth"></param>
        public void ShowScan(Image image, Size picsize, int borderWidth)
        {
            // The window grows by borderWidth on every side. For example, 200x150 with a width of
            // 4 gives 208x158, and the centered image leaves a 4-pixel frame in borderColor.
            Size = new Size(picsize.Width + 2 * borderWidth, picsize.Height + 2 * borderWidth);
            BackgroundImageLayout = ImageLayout.Center;

            UpdateImage(image);
            BackColor = borderColor;
        }

        private void UpdateImage(Image image)
        {
            // Cloning means the form owns its image, so the caller's image can be disposed
            // independently. The old background is disposed only after the new one is set.
            var temp = BackgroundImage;
            var cloneImage = image == null ? null : (Image)image.Clone();
            BackgroundImage = cloneImage;
            if (temp != null) temp.Dispose();
        }

        private void MoveGraphicsForm(object sender, MouseEventArgs e)
        {
            Form frm = FindForm();
            if ((e.Button == System.Windows.Forms.MouseButtons.Left) && (frm != null))
            {
                // Mouse capture is released first so the system move loop can take over the drag.
                Capture = false;
                NativeMethods.SendMessage((int)frm.Handle, WM_SYSCOMMAND, SC_MOVE + HTCAPTION, 0);
            }
        }

        private void Show2DZoomForm_Deactivate(object sender, System.EventArgs e)
        {
            // Hiding rather than closing keeps the form reusable. The image is detached before it
            // is disposed, so the form never paints a disposed image.
            Visible = false;
            var image = BackgroundImage;
            BackgroundImage = null;
            if (image != null) image.Dispose();
        }

        private void Show2DZoomForm_Shown(object sender, System.EventArgs e)
        {
        }
    }
}
