/*
 * Lets the user pick which parameters make up the performance-verify specification, and writes
 * that choice back through the sample manager service. The constructor stores the report types,
 * and OnLoad uses them to fetch the supported parameters. Names already in the stored
 * specification are shown as selected and the rest as available, each wrapped in
 * ParameterSelectionItem so the control keeps the raw name while offering a localized text. OK
 * reads the selection back as names, replaces the specification's parameter list and sets
 * DialogResult to OK. Cancel only sets DialogResult. A save that finds no specification or returns
 * false is only written to the trace log.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using Quavito.Hematology.Logger;
using Quavito.Hematology.PublicControls;
using Quavito.Hematology.Utility;

using Quavito.Hematology.CommonTypes;
namespace LabXpertDmuClient
{
    using Quavito.Hematology.LabXpertServices;
    public class PerformanceParametersSelectionForm : MRFormFoundation
    {
        /// <summary>
        /// Wrapper class for a parameter which we can use generic selection control to select parameters.
        /// </summary>
        private class ParameterSelectionItem : ICollectionSelectionControlItem
        {
            /// <summary>
            /// The name of parameter.
            /// </summary>
            private string name = string.Empty;

            /// <summary>
            /// Initializes a new instance of the ParameterSelectionItem class.
            /// </summary>
            /// <param name="srcName">The name of parameter.</param>
            public ParameterSelectionItem(string srcName)
            {
                // Empty names are rejected too, with ArgumentNullException. A blank name from
                // either service list in OnLoad therefore throws while the form loads.
                if (string.IsNullOrEmpty(srcName))
                {
                    throw new ArgumentNullException("srcName");
                }

                name = srcName;
            }

            /// <summary>
            /// Gets the name of parameter.
            /// </summary>
            public string Name
            {
                get { return name; }
            }

            /// <summary>
            /// Returns a String that represents the current Object.
            /// </summary>
            /// <returns>A String that represents the current Object.</returns>
            public override string ToString()
            {
                // Gives the localized text by mapping the raw name to a resource id and resolving
                // it. It returns an empty string when the map is missing or does not contain the
                // name, so such items have blank text rather than throwing.
                var paramIdsMap = DictionaryServiceOP.ParamIdsMap;

                if (paramIdsMap == null || !paramIdsMap.ContainsKey(name))
                {
                    return string.Empty;
                }

                return ResManager.GetStrOrId(paramIdsMap[name]);
            }
        }

        /// <summary>
        /// the report types collection.
        /// </summary>
        private ReportType[] reportTypes = new ReportType[] { };

        /// <summary>
        /// Initializes a new instance of the PerformanceParametersSelectionForm class.
        /// </summary>
        /// <param name="srcReports">some report types.</param>
        public PerformanceParametersSelectionForm(ReportType[] srcReports)
        {
            InitializeComponent();
            // The order of this array is the set of selection buttons handed to the control;
            // adding or removing an entry changes which list operations the user gets.
            this.ctrlSelection.SetButtonItems(
                new CollectionSelectionControlButtonItem[] { 
                    CollectionSelectionControl.AddSelectionButtonItem, 
                    CollectionSelectionControl.InsertSelectionButtonItem,                    
                    CollectionSelectionControl.RemoveSelectionButtonItem,
                    CollectionSelectionControl.MoveSelectionToTopButtonItem,
                    CollectionSelectionControl.MoveSelectionUpButtonItem,
                    CollectionSelectionControl.MoveSelectionDownButtonItem,
                    CollectionSelectionControl.MoveSelectionBottomButtonItem });

            // Stored without a null check; it is first used in OnLoad, where it is passed straight
            // to the service.
            this.reportTypes = srcReports;
        }

        /// <summary>
        /// Set all text of controls according to current resolution language.
        /// </summary>
        public override void LoadCtrlsText()
        {
            // Base texts are loaded first so the assignments below override any the base sets.
            base.LoadCtrlsText();

            this.Text = ResManager.GetStrOrId("IDS_SET_SELECT");
            this.btnOK.Text = ResManager.GetStrOrId("IDS_OK");
            this.btnCancel.Text = ResManager.GetStrOrId("IDS_CANCEL");

            this.ctrlSelection.SetItemColumnHeaderText(ResManager.GetStrOrId("IDS_TABLEREVIEW_NAME_COLUMN"));
        }

        /// <summary>
        /// To get user selected parameters.
        /// </summary>
        /// <returns>the selected parameter names.</returns>
        public List<string> GetSelectedParameters()
        {
            // The order of the returned names follows the order the control returns, which is the
            // order the user arranged.
            List<ICollectionSelectionControlItem> selectedItems = this.ctrlSelection.GetSelectedItems();

            // Items that are not ParameterSelectionItem become null through "as" and are dropped,
            // so only wrapped parameter names reach the caller.
            return (from item in selectedItems
                    select item as ParameterSelectionItem into paramItem
                    where paramItem != null
                    select paramItem.Name).ToList();
        }

        /// <summary>
        /// Loads the form.
        /// </summary>
        /// <param name="e">event parameters.</param>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // Returns one array of names per group; ConcatParameters merges them into one sequence
            // below.
            string[][] paras = ClientServiceOP.Instance.SampleManagerService
                                   .GetPerformanceVerifySupportParams(reportTypes);

            var additionalAddSelected = ParamResultHelper.ConcatParameters(paras);
            PerformanceVerifySpecification controlDeviceSpecification = ClientServiceOP.Instance.SampleManagerService
                                                        .GetPerformanceVerifySpecification();
            // With no stored specification, nothing starts as selected and every supported
            // parameter is offered as available.
            List<string> hasAddSelected = controlDeviceSpecification == null
                                              ? new List<string>()
                                              : controlDeviceSpecification.Parameters.ToList();
             // Except is a set operation, so it also removes duplicates. Example: supported [A, B,
             // A, C] and saved [B] give available [A, C]. Saved names are not checked against the
             // supported list, so a saved name that is no longer supported still appears as
             // selected.
             var allReportPara = additionalAddSelected.Except(hasAddSelected)
                 .Select(p => new ParameterSelectionItem(p)).ToList();

             var hasAddSelectedItems = hasAddSelected
                .Select(p => new ParameterSelectionItem(p)).ToList();

            // The available list goes first and the already-saved list second; swapping them would
            // show the saved parameters as unselected.
            this.ctrlSelection.SetItems(allReportPara.Cast<ICollectionSelectionControlItem>().ToList(),                 
                hasAddSelectedItems.Cast<ICollectionSelectionControlItem>().ToList());
        }

        /// <summary>
        /// Saves user selected parameters.
        /// </summary>
        private void SaveSelectedParameters()
        {
            // Declared outside the try so the finally block can log their values.
            PerformanceVerifySpecification controlDeviceSpecification = null;
            bool setRes = false;
            bool isOK = false;

            try
            {
                List<string> shownMrfDiffMorphologyTypes = this.GetSelectedParameters();

                controlDeviceSpecification = ClientServiceOP.Instance.SampleManagerService
                                                            .GetPerformanceVerifySpecification();

                // With no specification there is nothing to update; isOK stays false, so the
                // finally block logs the failure.
                if (controlDeviceSpecification == null)
                {
                    return;
                }

                // Replaces the whole parameter list. An empty selection saves an empty list.
                controlDeviceSpecification.Parameters = shownMrfDiffMorphologyTypes.ToList();
                // The service reports success as a bool; only true counts as a successful save.
                setRes = ClientServiceOP.Instance.SampleManagerService.SetPerformanceVerifySpecification(controlDeviceSpecification);
                isOK = setRes;
            }
            finally
            {
                // Runs on every exit, including an exception, which is logged here and then still
                // propagates to the caller.
                TraceLogger.RecordInfoIf(!isOK, "PerformanceParametersSelectionForm.SaveSelectedParameters:fail, specification is {0}, setRes is {1}.", controlDeviceSpecification, setRes);
            }
        }

        /// <summary>
        /// OK button click event handler.
        /// </summary>
        /// <param name="sender">event sender.</param>
        /// <param name="e">event parameters.</param>
        private void OnBtnOKClick(object sender, EventArgs e)
        {
            // Saving comes before DialogResult is set, because setting it closes a modal form. The
            // save result is not checked, so the dialog closes with OK even if saving failed.
            this.SaveSelectedParameters();
            this.DialogResult = DialogResult.OK;           
        }

        /// <summary>
        /// Cancel button click event handler.
        /// </summary>
        /// <param name="sender">event sender.</param>
        /// <param name="e">event parameters.</param>
        private void OnBtnCancelClick(object sender, EventArgs e)
        {
            // Nothing is saved; the stored specification stays as it was.
            this.DialogResult = DialogResult.Cancel;           
        }

        /// <summary>
        /// Disposes the resources.
        /// </summary>
        /// <param name="disposing">
        /// true to release both managed and unmanaged resources; false to release 
        /// only unmanaged resources.
        /// </param>
        protected override void Dispose(bool disposing)
        {
            // Designer components are released only on explicit disposal, not from a finalizer.
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        #region Windows Form Designer generated codes
        private System.ComponentModel.IContainer components;
        private CollectionSelectionControl ctrlSelection;
        private MRButton btnOK;
        private MRButton btnCancel;

        /// <summary>
        /// Initializes every components and forms.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PerformanceParametersSelectionForm));
            this.ctrlSelection = new LabXpertDmuClient.CollectionSelectionControl();
            this.btnOK = new Quavito.Hematology.PublicControls.MRButton();
            this.btnCancel = new Quavito.Hematology.PublicControls.MRButton();
            this.SuspendLayout();

            this.ctrlSelection.Anchor = ((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right;
            this.ctrlSelection.BackColor = Color.Transparent;
            this.ctrlSelection.Location = new Point(12, 43);
            this.ctrlSelection.Name = "ctrlSelection";
            this.ctrlSelection.Size = new Size(576, 408);
            this.ctrlSelection.TabIndex = 0;

            this.btnOK.Anchor = (AnchorStyles.Bottom | AnchorStyles.Right);
            this.btnOK.BackColor = Color.Transparent;
            this.btnOK.BackgroundImage = ((Image)(resources.GetObject("btnOK.BackgroundImage")));
            this.btnOK.BackgroundImageLayout = ImageLayout.Center;
            this.btnOK.ConstHeight = 34;
            this.btnOK.FlatAppearance.BorderSize = 0;
            this.btnOK.FlatAppearance.CheckedBackColor = Color.Transparent;
            this.btnOK.FlatAppearance.MouseDownBackColor = Color.Transparent;
            this.btnOK.FlatAppearance.MouseOverBackColor = Color.Transparent;
            this.btnOK.FlatStyle = FlatStyle.Flat;
            this.btnOK.Image = null;
            this.btnOK.Location = new Point(339, 472);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new Size(107, 34);
            this.btnOK.TabIndex = 2;
            this.btnOK.Text = "#确定";
            this.btnOK.UseVisualStyleBackColor = false;
            this.btnOK.Click += new System.EventHandler(this.OnBtnOKClick);

            this.btnCancel.Anchor = (AnchorStyles.Bottom | AnchorStyles.Right);
            this.btnCancel.BackColor = Color.Transparent;
            this.btnCancel.BackgroundImage = ((Image)(resources.GetObject("btnCancel.BackgroundImage")));
            this.btnCancel.BackgroundImageLayout = ImageLayout.Center;
            this.btnCancel.ConstHeight = 34;
            this.btnCancel.FlatAppearance.BorderSize = 0;
            this.btnCancel.FlatAppearance.CheckedBackColor = Color.Transparent;
            this.btnCancel.FlatAppearance.MouseDownBackColor = Color.Transparent;
            this.btnCancel.FlatAppearance.MouseOverBackColor = Color.Transparent;
            this.btnCancel.FlatStyle = FlatStyle.Flat;
            this.btnCancel.Image = null;
            this.btnCancel.Location = new Point(461, 472);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(107, 34);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "#取消";
            this.btnCancel.UseVisualStyleBackColor = false;
            this.btnCancel.Click += new System.EventHandler(this.OnBtnCancelClick);

            this.AutoScaleMode = AutoScaleMode.None;
            this.ClientSize = new Size(600, 524);
            this.MinimumSize = new Size(600, 524);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.ctrlSelection);            
            this.Font = new Font("微软雅黑", 12F);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PerformanceParametersSelectionForm";
            this.ShowInTaskbar = false;
            this.Text = "PerformanceParametersSelectionForm";
            this.Controls.SetChildIndex(this.ctrlSelection, 0);
            this.Controls.SetChildIndex(this.btnOK, 0);
            this.Controls.SetChildIndex(this.btnCancel, 0);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
