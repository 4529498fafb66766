using System.Windows.Forms;
using Quavito.Hematology.Utility;
using Quavito.Hematology.ClientCommonTypes;
using Quavito.Hematology.LabXpertServices;
using Quavito.Hematology.PublicControls;
using Quavito.Hematology.CustomControls;

namespace LabXpertDmuClient
{
    /// <summary>
    /// 设置界面中规则管理界面
    /// </summary>
    public partial class RuleCheckPanel
    {
        /// <summary>
        /// 设计器需要
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// 清空使用的资源。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // RuleCheckPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Name = "RuleCheckPanel";
            this.Size = new System.Drawing.Size(555, 429);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
