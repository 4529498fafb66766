/*
 * Builds the negative control settings page on top of RuleControl: the base constructor runs
 * first, then this constructor replaces tableLayoutPanel1's row layout and switches off the delta
 * check and recheck parts.
 */
using System.Windows.Forms;
using Quavito.Hematology.LabXpertServices;

using Quavito.Hematology.CustomControls;

namespace LabXpertDmuClient
{
    /// <summary>
    /// 阴性质控专用设置页面
    /// </summary>
    public class RuleControlNegative : RuleControl
    {
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// 构造函数
        /// </summary>
        public RuleControlNegative()
            : base()
        {
            InitializeComponent();

            //阴性质控界面删除删除2次检测的部分
            this.tableLayoutPanel1.RowStyles.Clear();
            // Four fixed rows of 140, 290, 80 and 80 px, then a last row taking all remaining
            // height; the old rows are cleared first so the count stays five.
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(System.Windows.Forms.SizeType.Absolute, 140));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(System.Windows.Forms.SizeType.Absolute, 290));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(System.Windows.Forms.SizeType.Absolute, 80));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(System.Windows.Forms.SizeType.Absolute, 80));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(System.Windows.Forms.SizeType.Percent, 100));

            // This page hides the delta check group and does not use recheck instructions.
            this.groupBoxDeltaCheckRule.Visible = false;
            this.UseRecheckInstruction = false;
        }

        /// <summary>
        /// 销毁控件占用的资源
        /// </summary>
        /// <param name="disposing">如果使用托管资源为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // The base dispose runs in every case, even when components is null.
            base.Dispose(disposing);
        }

        /// <summary>
        /// Sets a fixed 725 by 666 size with auto scaling off, so the absolute row heights above
        /// are not rescaled.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // RuleNegativeControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Name = "RuleNegativeControl";
            this.Size = new System.Drawing.Size(725, 666);
            this.ResumeLayout(false);

        }
    }
}
