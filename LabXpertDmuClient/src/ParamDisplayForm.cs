/*
 * Lets the user pick which parameters the blood and body-fluid QC views show, and saves the choice
 * through the QC service. The constructor loads the display settings once, then fills each checked
 * list. For each list it keeps the parameter names in the same order as the items, so a checked
 * index maps back to a name. OK collects the checked names in list order and saves only when
 * either list differs from what was loaded. A failed save keeps the dialog open.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using Quavito.Hematology.PublicControls;
using Quavito.Hematology.Utility;

using Quavito.Hematology.CommonTypes;
namespace LabXpertDmuClient
{
    using Quavito.Hematology.LabXpertServices;

    /// <summary>
    /// Chooses which parameters the blood and body-fluid QC views show. Shown parameters come
    /// first in their current order, followed by the other report and research parameters.
    /// </summary>
    public partial class ParamDisplayForm : MRFormFoundation
    {
        /// <summary>
        /// Loaded once, and also the object edited and sent back on OK. When null, both lists show
        /// all parameters unchecked and OK saves nothing.
        /// </summary>
        private readonly QCDisplayParamsInfo displayParamsInfo;
        /// <summary>
        /// Names in the same order as the items of clbBlood, so item i is bloodParams[i];
        /// bodyParams does the same for clbBody.
        /// </summary>
        private readonly List<string> bloodParams;
        private readonly List<string> bodyParams;

        public ParamDisplayForm()
        {
            InitializeComponent();
            displayParamsInfo = ClientServiceOP.Instance.QCManagementService.GetQCDisplayParamsInfo();
            bloodParams = FillParams(this.clbBlood, QCDisplayParamType.Blood, ItemType.Blood);
            bodyParams = FillParams(this.clbBody, QCDisplayParamType.Body, ItemType.BodyFluid);
        }

        /// <summary>
        /// True after OK when the saved selection differs from the one loaded.
        /// </summary>
        public bool ParamsDisplayUpdated { get; private set; }

        public override void LoadCtrlsText()
        {
            base.LoadCtrlsText();
            this.lblBlood.Text = ResManager.GetStrOrId(QCDisplayParamType.Blood.GetDisplayIDS());
            this.lblBody.Text = ResManager.GetStrOrId(QCDisplayParamType.Body.GetDisplayIDS());
            this.btnOK.Text = ResManager.GetStrOrId("IDS_OK");
            this.btnCancel.Text = ResManager.GetStrOrId("IDS_CANCEL");
        }

        private List<string> FillParams(CheckedListBox list, QCDisplayParamType type, ItemType itemType)
        {
            // Without loaded settings nothing is pre-checked.
            List<string> shown = displayParamsInfo == null ? new List<string>() : displayParamsInfo.GetQcDisplayParams(type);
            // Report and research parameters for this sample type, with a one-element cell series
            // array holding the enum's default value. A null answer counts as no parameters.
            string[] all = ClientServiceOP.Instance.ServerConfigService.GetDisplayParams(
                new ParamUseType[] { ParamUseType.RePort, ParamUseType.Research }, new CellSeriesType[1], itemType) ?? new string[0];
            // Union keeps the shown names first in their saved order, then appends the other
            // available names, dropping duplicates. For example, shown [B, A] and all [A, C, B]
            // give [B, A, C].
            List<string> names = shown.Union(all).ToList();
            foreach (string name in names)
            {
                // Items display the parameter's name but follow the order of names, which is what
                // lets GetChecked map indices back.
                list.Items.Add(DataDictionary.GetParamName(name), shown.Contains(name));
            }
            return names;
        }

        private static List<string> GetChecked(CheckedListBox list, List<string> names)
        {
            // CheckedIndices come in ascending order, so the result follows list order. For
            // example, checked indices 0 and 2 of [B, A, C] give [B, C].
            return list.CheckedIndices.Cast<int>().Select(i => names[i]).ToList();
        }

        private void BtnOK_Click(object sender, EventArgs e)
        {
            if (displayParamsInfo != null)
            {
                List<string> blood = GetChecked(this.clbBlood, bloodParams);
                List<string> body = GetChecked(this.clbBody, bodyParams);
                // If neither list differs from the loaded lists, the dialog still closes with OK,
                // but nothing is saved and ParamsDisplayUpdated stays false.
                if (!CollectionAdditory.OrderedEquals(blood, displayParamsInfo.GetQcDisplayParams(QCDisplayParamType.Blood))
                    || !CollectionAdditory.OrderedEquals(body, displayParamsInfo.GetQcDisplayParams(QCDisplayParamType.Body)))
                {
                    // The loaded object is changed before the save call, so after a failed save it
                    // already holds the new lists.
                    displayParamsInfo.QCDisplayParams[QCDisplayParamType.Blood] = blood.ToArray();
                    displayParamsInfo.QCDisplayParams[QCDisplayParamType.Body] = body.ToArray();
                    // A failed save keeps the dialog open.
                    if (!ClientServiceOP.Instance.QCManagementService.SetQCDisplayParamsInfo(displayParamsInfo))
                    {
                        MRMessageBox.Show(ResManager.GetStrOrId("IDS_SAVE_FAIL"), ResManager.GetStrOrId("IDS_SET_TIP_CAPTION_HINT"), MessageBoxButtons.OK);
                        return;
                    }
                    this.ParamsDisplayUpdated = true;
                }
            }
            // Reached when no settings were loaded, when nothing changed, or after a successful
            // save.
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void BtnCancel_Click(object sender, EventArgs e)
        {
            // The button's designer setting makes the form's result Cancel.
            this.Close();
        }
    }
}
