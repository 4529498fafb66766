using System.ComponentModel;
using System.Windows.Forms;

namespace Quavito.Hematology.CustomControls
{
    public partial class TrendCtrlBase
    {
        private System.ComponentModel.IContainer components = null;

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(TrendCtrlBase));
            this.scrollV = new System.Windows.Forms.VScrollBar();
            this.scrollH = new System.Windows.Forms.HScrollBar();
            this.SuspendLayout();
            // 
            // scrollV
            // 
            resources.ApplyResources(this.scrollV, "scrollV");
            this.scrollV.Name = "scrollV";
            this.scrollV.Scroll += new System.Windows.Forms.ScrollEventHandler(this.OnScroll);
            // 
            // scrollH
            // 
            resources.ApplyResources(this.scrollH, "scrollH");
            this.scrollH.Name = "scrollH";
            this.scrollH.Scroll += new System.Windows.Forms.ScrollEventHandler(this.OnScroll);
            // 
            // TrendCtrlBase
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.scrollH);
            this.Controls.Add(this.scrollV);
            this.Name = "TrendCtrlBase";
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.VScrollBar scrollV;
        private System.Windows.Forms.HScrollBar scrollH;
    }
}
