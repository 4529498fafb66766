namespace Quavito.Hematology.DryrunRuleStatistics
{
    partial class DryrunRuleStatisticForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private Quavito.Hematology.PublicControls.MRLabel processingLable;
        private Quavito.Hematology.PublicControls.MRButton btnImportRuleCsv;
        private Quavito.Hematology.PublicControls.MRButton btnImportMicroCheckCsv;
        private Quavito.Hematology.PublicControls.MRButton btnExportStatisticCsv;
        private Quavito.Hematology.PublicControls.MRToolBar mrToolBar1;
        private Quavito.Hematology.PublicControls.MRLinkLabel ExportMicroModelLinkLabel;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DryrunRuleStatisticForm));
            this.processingLable = new Quavito.Hematology.PublicControls.MRLabel();
            this.btnImportRuleCsv = new Quavito.Hematology.PublicControls.MRButton();
            this.btnImportMicroCheckCsv = new Quavito.Hematology.PublicControls.MRButton();
            this.btnExportStatisticCsv = new Quavito.Hematology.PublicControls.MRButton();
            this.mrToolBar1 = new Quavito.Hematology.PublicControls.MRToolBar();
            this.ExportMicroModelLinkLabel = new Quavito.Hematology.PublicControls.MRLinkLabel();
            this.btnBeginStatistics = new Quavito.Hematology.PublicControls.MRButton();
            this.ImportCsvListLabel = new Quavito.Hematology.PublicControls.MRLabel();
            this.SuspendLayout();
            // 
            // processingLable
            // 
            resources.ApplyResources(this.processingLable, "processingLable");
            this.processingLable.BackColor = System.Drawing.Color.Transparent;
            this.processingLable.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.processingLable.Identifier = null;
            this.processingLable.Name = "processingLable";
            this.processingLable.PageRepeatPrint = false;
            this.processingLable.PrintId = null;
            this.processingLable.Tag = "";
            this.processingLable.UseMnemonic = false;
            // 
            // btnImportRuleCsv
            // 
            this.btnImportRuleCsv.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.btnImportRuleCsv, "btnImportRuleCsv");
            this.btnImportRuleCsv.ConstHeight = 34;
            this.btnImportRuleCsv.FlatAppearance.BorderSize = 0;
            this.btnImportRuleCsv.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.btnImportRuleCsv.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnImportRuleCsv.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnImportRuleCsv.Name = "btnImportRuleCsv";
            this.btnImportRuleCsv.UseVisualStyleBackColor = false;
            this.btnImportRuleCsv.Click += new System.EventHandler(this.btnImportRuleCsv_Click);
            // 
            // btnImportMicroCheckCsv
            // 
            this.btnImportMicroCheckCsv.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.btnImportMicroCheckCsv, "btnImportMicroCheckCsv");
            this.btnImportMicroCheckCsv.ConstHeight = 34;
            this.btnImportMicroCheckCsv.FlatAppearance.BorderSize = 0;
            this.btnImportMicroCheckCsv.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.btnImportMicroCheckCsv.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnImportMicroCheckCsv.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnImportMicroCheckCsv.Name = "btnImportMicroCheckCsv";
            this.btnImportMicroCheckCsv.UseVisualStyleBackColor = false;
            this.btnImportMicroCheckCsv.Click += new System.EventHandler(this.btnImportMicroCheckCsv_Click);
            // 
            // btnExportStatisticCsv
            // 
            this.btnExportStatisticCsv.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.btnExportStatisticCsv, "btnExportStatisticCsv");
            this.btnExportStatisticCsv.ConstHeight = 34;
            this.btnExportStatisticCsv.FlatAppearance.BorderSize = 0;
            this.btnExportStatisticCsv.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.btnExportStatisticCsv.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnExportStatisticCsv.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnExportStatisticCsv.Name = "btnExportStatisticCsv";
            this.btnExportStatisticCsv.UseVisualStyleBackColor = false;
            this.btnExportStatisticCsv.Click += new System.EventHandler(this.btnExportStatisticCsv_Click);
            // 
            // mrToolBar1
            // 
            this.mrToolBar1.ItemSize = 100;
            resources.ApplyResources(this.mrToolBar1, "mrToolBar1");
            this.mrToolBar1.Name = "mrToolBar1";
            this.mrToolBar1.SelectedItem = -1;
            // 
            // ExportMicroModelLinkLabel
            // 
            this.ExportMicroModelLinkLabel.ActiveLinkColor = System.Drawing.Color.DeepSkyBlue;
            resources.ApplyResources(this.ExportMicroModelLinkLabel, "ExportMicroModelLinkLabel");
            this.ExportMicroModelLinkLabel.BackColor = System.Drawing.Color.Transparent;
            this.ExportMicroModelLinkLabel.LinkColor = System.Drawing.Color.DodgerBlue;
            this.ExportMicroModelLinkLabel.Name = "ExportMicroModelLinkLabel";
            this.ExportMicroModelLinkLabel.TabStop = true;
            this.ExportMicroModelLinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.mrLinkLabel_LinkClicked);
            // 
            // btnBeginStatistics
            // 
            this.btnBeginStatistics.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.btnBeginStatistics, "btnBeginStatistics");
            this.btnBeginStatistics.ConstHeight = 34;
            this.btnBeginStatistics.FlatAppearance.BorderSize = 0;
            this.btnBeginStatistics.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.btnBeginStatistics.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnBeginStatistics.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnBeginStatistics.Name = "btnBeginStatistics";
            this.btnBeginStatistics.UseVisualStyleBackColor = false;
            this.btnBeginStatistics.Click += new System.EventHandler(this.btnBeginStatistics_Click);
            // 
            // ImportCsvListLabel
            // 
            this.ImportCsvListLabel.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.ImportCsvListLabel, "ImportCsvListLabel");
            this.ImportCsvListLabel.ForeColor = System.Drawing.Color.DodgerBlue;
            this.ImportCsvListLabel.Identifier = null;
            this.ImportCsvListLabel.Name = "ImportCsvListLabel";
            this.ImportCsvListLabel.PageRepeatPrint = false;
            this.ImportCsvListLabel.PrintId = null;
            this.ImportCsvListLabel.UseMnemonic = false;
            // 
            // DryrunRuleStatisticForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.ImportCsvListLabel);
            this.Controls.Add(this.btnBeginStatistics);
            this.Controls.Add(this.ExportMicroModelLinkLabel);
            this.Controls.Add(this.btnExportStatisticCsv);
            this.Controls.Add(this.btnImportMicroCheckCsv);
            this.Controls.Add(this.btnImportRuleCsv);
            this.Controls.Add(this.processingLable);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DryrunRuleStatisticForm";
            this.ShowInTaskbar = false;
            this.Controls.SetChildIndex(this.processingLable, 0);
            this.Controls.SetChildIndex(this.btnImportRuleCsv, 0);
            this.Controls.SetChildIndex(this.btnImportMicroCheckCsv, 0);
            this.Controls.SetChildIndex(this.btnExportStatisticCsv, 0);
            this.Controls.SetChildIndex(this.ExportMicroModelLinkLabel, 0);
            this.Controls.SetChildIndex(this.btnBeginStatistics, 0);
            this.Controls.SetChildIndex(this.ImportCsvListLabel, 0);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private Quavito.Hematology.PublicControls.MRButton btnBeginStatistics;
          private Quavito.Hematology.PublicControls.MRLabel ImportCsvListLabel;
    }
}
