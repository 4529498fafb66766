/*
 * Shows an AlertTipsDropdown as an auto-closing pop-up. The constructor wraps it in a
 * ToolStripControlHost as the only item, ReportTarget passes straight through to it, and each
 * opening resizes the pop-up to fit it.
 */
using System.Drawing;
using System.Windows.Forms;
using Quavito.Hematology.PublicControls;

namespace LabXpertDmuClient
{
    /// <summary>
    /// 弹出式菜单容器
    /// </summary>
    public class AlertTipsControl : MRToolStripDropDown
    {
        /// <summary>
        /// Created by InitDropDown in the constructor, so ReportTarget can reach it once
        /// construction finishes.
        /// </summary>
        private AlertTipsDropdown tipsControl = null;

        public AlertTipsControl()
        {
            InitDropDown();
        }

        /// <summary>
        /// Gets or sets the report target.
        /// </summary>
        /// <value>The report target.</value>
        public IReportOperateTarget ReportTarget
        {
            get
            {
                return tipsControl.ReportTarget;
            }
            set
            {
                tipsControl.ReportTarget = value;
            }
        }
        /// <summary>
        /// 初始化容器
        /// </summary>
        private void InitDropDown()
        {
            this.AutoClose = true;
            this.DropShadowEnabled = false;
            this.BackColor = Color.FromArgb(241, 245, 246);

            tipsControl = new AlertTipsDropdown();
            ToolStripControlHost host = new ToolStripControlHost(tipsControl);
            this.Items.Add(host);
        }

        protected override void OnOpening(System.ComponentModel.CancelEventArgs e)
        {
            // Recomputed on every opening so that later size changes of the hosted control are
            // picked up; a 300×200 control gives a 302×207 pop-up.
            this.Size = new System.Drawing.Size(tipsControl.Size.Width + 2, tipsControl.Size.Height + 7);
            base.OnOpening(e);
        }
    }
}
