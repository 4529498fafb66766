/*
 * Hidden marquee progress bar that owns a floating window built around itself. Clicking or
 * hovering opens that window, but only while its progress list reports at least one task and the
 * window is not already showing. Disposing the bar also disposes the window.
 */
using System;
using System.Windows.Forms;

namespace Quavito.Hematology.PublicControls
{
    /// <summary>
    /// 角标进度条类
    /// </summary>
    public class ContainerProgressBar : MRProgressBar
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public ContainerProgressBar()
        {
            this.InitializeComponent();
            // The window receives this bar and is kept for the bar's whole life; Dispose releases
            // it.
            this.expando = new ContainerProgressFloatWindow(this);
        }

        #region 事件响应

        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            this.ShowExpanPanle();
        }

        protected override void OnMouseHover(EventArgs e)
        {
            base.OnMouseHover(e);
            this.ShowExpanPanle();
        }

        #endregion

        #region Construction Function

        protected override void Dispose(bool disposing)
        {
            // Dispose of resources that have been created.
            if (disposing && !this.expando.IsDisposed)
            {
                this.expando.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.Style = ProgressBarStyle.Marquee;
            this.Visible = false;
            this.ResumeLayout(false);
        }

        private void ShowExpanPanle()
        {
            if (this.expando == null || this.expando.IsDisposed)
            {
                return;
            }
            // With zero tasks there is nothing to list, so the window stays closed.
            if (this.expando.ProgressBarsWnd.TaskCount <= 0)
            {
                return;
            }
            // ShowWind runs only when the window is hidden, so repeated hovers over an open window
            // do nothing.
            if (!this.expando.Visible)
            {
                this.expando.ShowWind();
            }
        }

        #endregion

        #region 数据
        private ContainerProgressFloatWindow expando;
        #endregion
    }
}
