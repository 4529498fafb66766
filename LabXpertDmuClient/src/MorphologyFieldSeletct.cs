using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using Quavito.Hematology.Applications;
using Quavito.Hematology.PublicControls;
using Quavito.Hematology.Utility;

namespace LabXpertDmuClient
{
    /// <summary>
    /// Picks morphology fields from the configured WBC, RBC and PLT fields, in that order. A field
    /// shows its modified name when one is set, otherwise its localized default.
    /// </summary>
    public partial class MorphologyFieldSeletct : MRFormFoundation
    {
        public MorphologyFieldSeletct()
        {
            InitializeComponent();
            MorphologyConfigDto cfg = ServerConfigDataManager.Instance.ServerConfigViewModel.QueryMorphologyCfg();
            if (cfg == null)
            {
                return;
            }
            foreach (List<MorphologyItemConfigDto> fields in new[] { cfg.WbcField, cfg.RbcField, cfg.PltField })
            {
                foreach (MorphologyItemConfigDto field in fields ?? new List<MorphologyItemConfigDto>())
                {
                    string name = string.IsNullOrEmpty(field.ModifyValue) ? ResManager.GetString(field.DefaultIds) : field.ModifyValue;
                    this.clbFields.Items.Add(name, false);
                }
            }
        }

        public override void LoadCtrlsText()
        {
            base.LoadCtrlsText();
            this.Text = ResManager.GetStrOrId("IDS_SET_SELECT");
            this.btnOK.Text = ResManager.GetStrOrId("IDS_OK");
            this.btnCancel.Text = ResManager.GetStrOrId("IDS_CANCEL");
        }

        //获得勾选的列表
        public List<string> GetSelections()
        {
            return this.clbFields.CheckedItems.Cast<string>().ToList();
        }

        private void BtnOK_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void BtnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
