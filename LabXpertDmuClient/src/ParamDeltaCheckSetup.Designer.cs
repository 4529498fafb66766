namespace LabXpertDmuClient
{
    partial class ParamDeltaCheckSetup
    {
        /// <summary> 
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// 清理所有正在使用的资源。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码
        private Quavito.Hematology.PublicControls.MRButton btnSelectParam;
        private ParamDeltaCheckControl paramDeltaCheckControl;

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ParamDeltaCheckSetup));
            this.btnSelectParam = new Quavito.Hematology.PublicControls.MRButton();
            this.paramDeltaCheckControl = new LabXpertDmuClient.ParamDeltaCheckControl();
            this.SuspendLayout();
            // 
            // btnSelectParam
            // 
            this.btnSelectParam.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.btnSelectParam.BackColor = System.Drawing.Color.Transparent;
            this.btnSelectParam.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnSelectParam.BackgroundImage")));
            this.btnSelectParam.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnSelectParam.ConstHeight = 34;
            this.btnSelectParam.FlatAppearance.BorderSize = 0;
            this.btnSelectParam.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.btnSelectParam.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnSelectParam.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnSelectParam.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnSelectParam.Image = null;
            this.btnSelectParam.Location = new System.Drawing.Point(366, 513);
            this.btnSelectParam.Name = "btnSelectParam";
            this.btnSelectParam.Size = new System.Drawing.Size(105, 34);
            this.btnSelectParam.TabIndex = 4;
            this.btnSelectParam.Text = "选择参数";
            this.btnSelectParam.UseVisualStyleBackColor = false;
            this.btnSelectParam.Click += new System.EventHandler(this.BtnSelectParam_Click);
            // 
            // paramDeltaCheckControl
            // 
            this.paramDeltaCheckControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.paramDeltaCheckControl.Location = new System.Drawing.Point(0, 2);
            this.paramDeltaCheckControl.Margin = new System.Windows.Forms.Padding(0);
            this.paramDeltaCheckControl.Name = "paramDeltaCheckControl";
            this.paramDeltaCheckControl.Size = new System.Drawing.Size(850, 505);
            this.paramDeltaCheckControl.TabIndex = 29;
            // 
            // ParamDeltaCheckSetup
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.paramDeltaCheckControl);
            this.Controls.Add(this.btnSelectParam);
            this.Name = "ParamDeltaCheckSetup";
            this.Size = new System.Drawing.Size(850, 550);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
