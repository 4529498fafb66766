/*
 * Paints a label with its image in a fixed strip at the left and its text to the right,
 * left-aligned and vertically centred. Painting runs inside a graphics container, so the smoothing
 * and text-rendering settings changed here are undone afterwards. Paint errors are logged instead
 * of propagating unless they are critical.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Quavito.Hematology.PublicControls;
using Quavito.Hematology.Logger;
using Quavito.Hematology.Utility;

namespace LabXpertDmuClient.CustomControls
{
    /// <summary>
    /// 报告状态标签
    /// </summary>
    public class AlertTipsLabel : MRLabel
    {
        private const int textPaintLocationOffsetX = 5;
        /// <summary>
        /// Width in pixels of the left strip that holds the image; the strip spans the label's full
        /// height.
        /// </summary>
        private const int imageRectangleWidth = 25;
        #region 重载绘制事件
        /// <summary>
        /// 绘制接口
        /// </summary>
        /// <param name="e"></param>
        protected override void OnPaint(PaintEventArgs e)
        {
            GraphicsContainer cont = e.Graphics.BeginContainer();
            try
            {
                Rectangle imageRectangle = new Rectangle(0, 0, AlertTipsLabel.imageRectangleWidth, this.Size.Height);
                if (this.Image != null)
                {
                    // Placement within the strip follows ImageAlign, mirrored for right-to-left
                    // layouts by RtlTranslateAlignment.
                    DrawImage(e.Graphics, Image, imageRectangle, RtlTranslateAlignment(ImageAlign));
                }

                // Text starts 30 pixels in, leaving a gap after the 25-pixel image strip.
                Rectangle textRect = new Rectangle(30, 0, this.Size.Width - AlertTipsLabel.imageRectangleWidth, this.Size.Height);

                using (StringFormat strFormat = new StringFormat())
                {
                   
                    using (Brush text_brush = new SolidBrush(ForeColor))
                    {
                        e.Graphics.SmoothingMode = SmoothingMode.HighQuality;
                        e.Graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;

                        strFormat.Alignment = StringAlignment.Near;
                        strFormat.LineAlignment = StringAlignment.Center;

                        e.Graphics.DrawString(this.Text, this.Font, text_brush, textRect, strFormat);
                    }
                }
            }
            catch (Exception ex)
            {
                // Every exception is logged, and only those that ExceptionHelper classes as
                // critical are rethrown; ordinary drawing failures leave the label partly painted
                // instead of ending the paint cycle.
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                if (ExceptionHelper.IsCritialException(ex))
                {
                    throw;
                }
            }
            finally
            {
                // Restores the graphics state saved by BeginContainer, even after an exception.
                e.Graphics.EndContainer(cont);
            }
        
        }
        #endregion

        #region 构造

        public AlertTipsLabel()
        {
            InitializeComponent();

        }
        #endregion

        /// <summary>
        /// Disposes the designer components container when there is one, then lets the base class
        /// release the control.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Designer

        /// <summary>
        /// Designer-generated setup that only sets the control name inside a suspended layout.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // AlertTipsLabel
            // 
            this.Name = "AlertTipsLabel";
            this.ResumeLayout(false);

        }
        private System.ComponentModel.IContainer components;
        #endregion
    }
}
