/*
 * A popup control that shows four status labels, each with an image and localized text, and sizes
 * itself by how many reports the bound target holds. Assigning ReportTarget stores the target and
 * then picks a wide or narrow size. Reports reads the target's list on each access, and
 * IsShowExtendStateImage turns its count into the layout choice. The constructor builds the
 * labels, and LoadCtrlsText later fills in their texts.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Quavito.Hematology.PublicControls;
using Quavito.Hematology.Utility;

using Quavito.Hematology.CommonTypes;
namespace LabXpertDmuClient
{
    using Quavito.Hematology.LabXpertServices;
    /// <summary>
    /// 报告状态图
    /// </summary>
    public class AlertTipsDropdown : MRUserControl
    {
        #region 参数定义

        /// <summary>
        /// Stays null until ReportTarget is assigned. The size is chosen only in that setter, so
        /// later changes to the target's report count do not resize the control until the target is
        /// assigned again.
        /// </summary>
        protected IReportOperateTarget reportTarget = null;

        /// <summary>
        /// 报告列表
        /// </summary>
        public List<ReportType> Reports
        {
            get
            {
                // With no target this is an empty list, so the count is 0 and the narrow layout is
                // used.
                if (reportTarget != null)
                {
                    return reportTarget.Reports;
                }
                return new List<ReportType>();
            }
        }

        /// <summary>
        /// 报告是否是多报告状态，控制是否显示多报告状态列
        /// </summary>
        public bool IsShowExtendStateImage
        {
            // More than one report widens the popup to fit the extra state column.
            get
            {
                // For example, one report gives false and the narrow width of 389, and two reports
                // give true and the width of 622.
                if (Reports.Count > 1)
                {
                    return true;
                }

                return false;
            }
        }

        #endregion

        #region Public methods    

        /// <summary>
        /// 绑定报告模型     
        /// </summary>
        public IReportOperateTarget ReportTarget
        {
            get { return reportTarget; }
            // The size is recomputed on every assignment. The container reads it when opening, so
            // set the target before the popup is shown.
            set
            {
                reportTarget = value;
                SetSizeAndControlVisible();
            }
        }

        #endregion

        #region Constructor

        public AlertTipsDropdown()
        {
            // The label fields are created here, so LoadCtrlsText has objects to write into.
            InitializeComponent();
        }

        /// <summary>
        /// Label texts are filled from string resource ids after the base texts load.
        /// </summary>
        public override void LoadCtrlsText()
        {
            base.LoadCtrlsText();
            this.lblMicroCheckAudit.Text = ResManager.GetStrOrId("IDS_COMMENT_MICROSCOPIC_VALIDATED");
            this.lblCommed.Text = ResManager.GetStrOrId("IDS_SAMPLE_STATUS_COMM_OUT");
            this.lblManualAudit.Text = ResManager.GetStrOrId("IDS_SAMPLE_STATUS_MANUAL_VALIDATED");
            this.lblSummaryPrinted.Text = ResManager.GetStrOrId("IDS_SAMPLE_STATE_PRINTED");
        }

        #endregion

        #region Private methods

        private void SetSizeAndControlVisible()
        {
            if (IsShowExtendStateImage)
            {
                // Width 622 selects the wide layout and 389 the narrow one; the height stays 177.
                // The designer size of 306x177 applies until a target is set.
                this.Size = new System.Drawing.Size(622, 177);
            }
            else
            {
                this.Size = new System.Drawing.Size(389, 177);
            }
        }
        #endregion

        #region 释放及私有界面设计器

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region private designed code

        /// <summary>
        /// The label images come from the control's resource file. All four labels sit at x 14 and
        /// are 256 wide, stacked at y 9, 49, 91 and 132, so they fit inside even the 306-wide
        /// designer size.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AlertTipsDropdown));
            this.lblSummaryPrinted = new LabXpertDmuClient.CustomControls.AlertTipsLabel();
            this.lblMicroCheckAudit = new LabXpertDmuClient.CustomControls.AlertTipsLabel();
            this.lblManualAudit = new LabXpertDmuClient.CustomControls.AlertTipsLabel();
            this.lblCommed = new LabXpertDmuClient.CustomControls.AlertTipsLabel();
            this.SuspendLayout();
            // 
            // lblSummaryPrinted
            // 
            this.lblSummaryPrinted.Identifier = null;
            this.lblSummaryPrinted.Image = ((System.Drawing.Image)(resources.GetObject("lblSummaryPrinted.Image")));
            this.lblSummaryPrinted.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblSummaryPrinted.Location = new System.Drawing.Point(14, 9);
            this.lblSummaryPrinted.Name = "lblSummaryPrinted";
            this.lblSummaryPrinted.PageRepeatPrint = false;
            this.lblSummaryPrinted.PrintId = null;
            this.lblSummaryPrinted.Size = new System.Drawing.Size(256, 26);
            this.lblSummaryPrinted.TabIndex = 9;
            this.lblSummaryPrinted.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblSummaryPrinted.UseMnemonic = false;
            // 
            // lblMicroCheckAudit
            // 
            this.lblMicroCheckAudit.Identifier = null;
            this.lblMicroCheckAudit.Image = ((System.Drawing.Image)(resources.GetObject("lblMicroCheckAudit.Image")));
            this.lblMicroCheckAudit.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblMicroCheckAudit.Location = new System.Drawing.Point(14, 132);
            this.lblMicroCheckAudit.Name = "lblMicroCheckAudit";
            this.lblMicroCheckAudit.PageRepeatPrint = false;
            this.lblMicroCheckAudit.PrintId = null;
            this.lblMicroCheckAudit.Size = new System.Drawing.Size(256, 23);
            this.lblMicroCheckAudit.TabIndex = 8;
            this.lblMicroCheckAudit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblMicroCheckAudit.UseMnemonic = false;
            // 
            // lblManualAudit
            // 
            this.lblManualAudit.Identifier = null;
            this.lblManualAudit.Image = ((System.Drawing.Image)(resources.GetObject("lblManualAudit.Image")));
            this.lblManualAudit.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblManualAudit.Location = new System.Drawing.Point(14, 91);
            this.lblManualAudit.Name = "lblManualAudit";
            this.lblManualAudit.PageRepeatPrint = false;
            this.lblManualAudit.PrintId = null;
            this.lblManualAudit.Size = new System.Drawing.Size(256, 25);
            this.lblManualAudit.TabIndex = 7;
            this.lblManualAudit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblManualAudit.UseMnemonic = false;
            // 
            // lblCommed
            // 
            this.lblCommed.Identifier = null;
            this.lblCommed.Image = ((System.Drawing.Image)(resources.GetObject("lblCommed.Image")));
            this.lblCommed.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblCommed.Location = new System.Drawing.Point(14, 49);
            this.lblCommed.Name = "lblCommed";
            this.lblCommed.PageRepeatPrint = false;
            this.lblCommed.PrintId = null;
            this.lblCommed.Size = new System.Drawing.Size(256, 23);
            this.lblCommed.TabIndex = 4;
            this.lblCommed.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblCommed.UseMnemonic = false;
            // 
            // AlertTipsDropdown
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lblSummaryPrinted);
            this.Controls.Add(this.lblMicroCheckAudit);
            this.Controls.Add(this.lblManualAudit);
            this.Controls.Add(this.lblCommed);
            this.Name = "AlertTipsDropdown";
            this.Size = new System.Drawing.Size(306, 177);
            this.ResumeLayout(false);
        }

        #endregion

        /// <summary>
        /// The designer reads and writes these four label fields, and LoadCtrlsText sets their
        /// texts.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private LabXpertDmuClient.CustomControls.AlertTipsLabel lblCommed;
        private LabXpertDmuClient.CustomControls.AlertTipsLabel lblManualAudit;
        private LabXpertDmuClient.CustomControls.AlertTipsLabel lblMicroCheckAudit;
        private LabXpertDmuClient.CustomControls.AlertTipsLabel lblSummaryPrinted;

        #endregion    
    }
}
