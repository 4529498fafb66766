/*
 * Hosts an operator screen split into a fixed-width sample-ID edit plate on the left and an event
 * information panel filling the rest, both created in code after the designer setup. The children
 * are placed by pixel coordinates and anchors, and they are disposed when the window handle is
 * destroyed.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Quavito.Hematology.PublicControls;

namespace LabXpertDmuClient
{
    /// <summary>
    /// 操作界面容器。
    /// </summary>
    public class OperatePanel : ModulePanel
    {
        private ModifySampleIDPlate modifyPlate;
        private ModifySampleIDPlate modifyHistory;
        private IVDOperationEvtInfoPanel evtInfoPanel;
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// 初始化<see cref="OperatePanel"/>类的新实例。
        /// </summary>
        public OperatePanel()
            : base()
        {
            InitializeComponent();
            
            // Replaces the Font scaling set in InitializeComponent, so the pixel positions below
            // stay as written.
            AutoScaleMode = AutoScaleMode.None;

            modifyPlate = new ModifySampleIDPlate();
            modifyPlate.Location = new System.Drawing.Point(0, 0);
            modifyPlate.Size = new System.Drawing.Size(685, this.Height);
            modifyPlate.Anchor = AnchorStyles.Left | AnchorStyles.Top | AnchorStyles.Bottom;
            modifyPlate.Parent = this;

            evtInfoPanel = new IVDOperationEvtInfoPanel();
            evtInfoPanel.Location = new Point(695, 0);
            // With the designer width of 1377, this panel is 1377 - 695 = 682 wide, leaving a
            // 10-pixel gap after the 685-wide plate. The right anchor lets it stretch with the
            // container while the plate keeps its width.
            evtInfoPanel.Size = new Size(this.Width - 695, this.Height);
            evtInfoPanel.Anchor = AnchorStyles.Left | AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Right;
            evtInfoPanel.Parent = this;
        }

        /// <summary>
        /// OnHandleDestroyed event
        /// </summary>
        /// <param name="e">Event Args</param>
        protected override void OnHandleDestroyed(EventArgs e)
        {
            base.OnHandleDestroyed(e);
            // Children are disposed after the base handling; modifyHistory and evtInfoPanel are
            // checked for null first.
            modifyPlate.Dispose();
            if (modifyHistory != null)
            {
                modifyHistory.Dispose();
            }
            if (evtInfoPanel != null)
            {
                evtInfoPanel.Dispose();
            }
        }

        /// <summary>
        /// On paint background
        /// </summary>
        /// <param name="e">Paint Event Args</param>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
            // Fills the whole background with the theme colour without calling the base
            // implementation.
            e.Graphics.Clear(LabXpertColorTable.Instance.OperatorContentBackColor);
        }

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            //
            // OperatePanel
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "OperatePanel";
            this.Size = new System.Drawing.Size(1377, 795);
            this.ResumeLayout(false);
        }
    }
}
