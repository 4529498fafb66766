using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using Quavito.Hematology.CommonTypes;
using Quavito.Hematology.PublicControls;
using Quavito.Hematology.Utility;

namespace LabXpertDmuClient
{
    /// <summary>
    /// Chooses which of the group's supported parameters get an in-control range. Parameters
    /// already shown keep their ranges; newly checked ones get a default range.
    /// </summary>
    public partial class ConsistencyAjustParamsForm : MRFormFoundation
    {
        private readonly List<ConsistencyGroupInControlParamRange> curRanges;

        public ConsistencyAjustParamsForm(string[] groupSupportParams, List<ConsistencyGroupInControlParamRange> curDisplayParamRanges)
        {
            InitializeComponent();
            curRanges = curDisplayParamRanges ?? new List<ConsistencyGroupInControlParamRange>();
            foreach (string param in groupSupportParams ?? new string[0])
            {
                this.clbParams.Items.Add(param, curRanges.Any(r => r.ParamName == param));
            }
        }

        /// <summary>
        /// True after OK when the checked parameters differ from those shown before.
        /// </summary>
        public bool ParamDisplayChanged { get; private set; }

        /// <summary>
        /// The ranges of the checked parameters, in the order of the supported parameters.
        /// </summary>
        public List<ConsistencyGroupInControlParamRange> AdjustedDisPlayParam { get; private set; }

        public override void LoadCtrlsText()
        {
            base.LoadCtrlsText();
            this.btnOK.Text = ResManager.GetStrOrId("IDS_OK");
            this.btnCancel.Text = ResManager.GetStrOrId("IDS_CANCEL");
        }

        private void BtnOK_Click(object sender, EventArgs e)
        {
            List<string> checkedParams = this.clbParams.CheckedItems.Cast<string>().ToList();
            AdjustedDisPlayParam = checkedParams
                .Select(p => curRanges.FirstOrDefault(r => r.ParamName == p) ?? ConsistencySetPanel.CreateParamRange(p))
                .ToList();
            List<string> oldParams = curRanges.Select(r => r.ParamName).ToList();
            ParamDisplayChanged = oldParams.Count != checkedParams.Count || oldParams.Except(checkedParams).Any();
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void BtnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
