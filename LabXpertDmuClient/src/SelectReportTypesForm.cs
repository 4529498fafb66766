/*
 * Lists every valid report type in a checked list box, all checked at first, and lets the user
 * untick some. The caller can set the button texts and an optional tip before showing it, then
 * reads GetReportTypes after OK.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Quavito.Hematology.CommonTypes;
using Quavito.Hematology.PublicControls;
using Quavito.Hematology.Utility;

namespace LabXpertDmuClient
{
    /// <summary>
    /// Asks which reports an operation applies to. Every valid report type is listed and checked
    /// at first; the caller reads the checked ones after OK.
    /// </summary>
    public partial class SelectReportTypesForm : MRFormFoundation
    {
        public SelectReportTypesForm()
        {
            InitializeComponent();
            foreach (ReportType type in ReportTypeHelper.ValidReportTypes)
            {
                // The second argument checks the item, so an untouched dialog returns every valid
                // type.
                this.clbReportTypes.Items.Add(new ReportTypeItem(type), true);
            }
        }

        public string BtnOkText
        {
            get { return this.btnOK.Text; }
            set { this.btnOK.Text = value; }
        }

        public string BtnCancelText
        {
            get { return this.btnCancel.Text; }
            set { this.btnCancel.Text = value; }
        }

        public string Tips
        {
            get { return this.lblTips.Text; }
            set { this.lblTips.Text = value; }
        }

        /// <summary>
        /// The tip label starts hidden in the designer; set this to true to show Tips.
        /// </summary>
        public bool IsShowTip
        {
            get { return this.lblTips.Visible; }
            set { this.lblTips.Visible = value; }
        }

        /// <summary>
        /// The checked report types, in list order.
        /// </summary>
        public List<ReportType> GetReportTypes()
        {
            List<ReportType> result = new List<ReportType>();
            // An empty list comes back when nothing is checked; the OK button does not block that
            // case.
            foreach (ReportTypeItem item in this.clbReportTypes.CheckedItems)
            {
                result.Add(item.Type);
            }
            return result;
        }

        private void OnBtnOKClick(object sender, EventArgs e)
        {
            // Setting DialogResult ends a dialog shown with ShowDialog; neither handler calls
            // Close.
            this.DialogResult = DialogResult.OK;
        }

        private void OnBtnCancelClick(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
        }

        private class ReportTypeItem
        {
            public ReportTypeItem(ReportType type)
            {
                Type = type;
            }

            public ReportType Type { get; private set; }

            /// <summary>
            /// The list box shows items by ToString, so this supplies the display text while Type
            /// keeps the value.
            /// </summary>
            public override string ToString()
            {
                return UIHelper.GetReportTypeString(Type);
            }
        }
    }
}
