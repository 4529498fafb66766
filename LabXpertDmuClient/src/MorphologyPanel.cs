/*
 * Lets the user rename morphology items that come from the server. RefreshUI queries the config,
 * adds one grid row per item of the result-level, WBC, RBC and PLT lists, and tags each row with
 * its item object. IsDataChanged compares each row's trimmed modify cell with its tagged item's
 * stored name. CanLeave offers to save when something changed. Save writes the cell texts into the
 * tagged items, which live inside the same cfg object, and sends that object back. OnEnter
 * reloads, so each visit starts from the server's values.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Quavito.Hematology.Applications;
using Quavito.Hematology.PublicControls;
using Quavito.Hematology.Utility;

namespace LabXpertDmuClient
{
    /// <summary>
    /// Setup of the morphology items: each result level and WBC, RBC and PLT field keeps its
    /// default name and may be given another name, which the results then show.
    /// </summary>
    public partial class MorphologyPanel : SetupBase
    {
        /// <summary>
        /// Config from the last query. The row tags point into its lists, so Save edits it in place
        /// before sending it. When the query returns null, the grid stays empty.
        /// </summary>
        private MorphologyConfigDto cfg;

        public MorphologyPanel()
        {
            InitializeComponent();
            this.AutoScaleMode = AutoScaleMode.None;
        }

        public override void LoadCtrlsText()
        {
            base.LoadCtrlsText();
            this.colGroup.HeaderText = ResManager.GetStrOrId("IDS_SET_MORPHOLOGY");
            this.colDefault.HeaderText = ResManager.GetStrOrId("IDS_DEFAULT");
            this.colModify.HeaderText = ResManager.GetStrOrId("IDS_SET_MODIFY");
        }

        public override void SetReadonly(bool isReadonly)
        {
            this.colModify.ReadOnly = isReadonly;
        }

        public override bool CanLeave()
        {
            // An unchanged grid leaves the decision to the base class.
            if (!this.IsDataChanged())
            {
                return base.CanLeave();
            }
            switch (MRMessageBox.Show(this, ResManager.GetString("IDS_SET_SAVE_CURRENT_SETTRING"), ResManager.GetString("IDS_SET_TIP_CAPTION_HINT"), MessageBoxButtons.YesNoCancel))
            {
                case DialogResult.Yes:
                    // Leaving is allowed only if the server accepts the names.
                    return this.Save();
                case DialogResult.No:
                    // No discards the edits by reloading from the server, so the grid matches the
                    // stored names again.
                    this.RefreshUI();
                    return true;
                default:
                    // Cancel, or closing the box, keeps the user on the panel.
                    return false;
            }
        }

        public override bool IsDataChanged()
        {
            // Commits a cell that is still being edited, so its text is in Value before comparing.
            this.dgvItems.EndEdit();
            foreach (DataGridViewRow row in this.dgvItems.Rows)
            {
                MorphologyItemConfigDto item = (MorphologyItemConfigDto)row.Tag;
                // A null cell and a null stored name both read as empty, so an untouched blank row
                // does not count as a change.
                if (GetModifyText(row) != (item.ModifyValue ?? string.Empty))
                {
                    return true;
                }
            }
            return false;
        }

        protected override void OnEnter()
        {
            base.OnEnter();
            this.RefreshUI();
        }

        private void RefreshUI()
        {
            // Clearing first keeps repeated entries from adding rows twice, and leaves an empty
            // grid when the query returns null.
            this.dgvItems.Rows.Clear();
            this.cfg = ServerConfigDataManager.Instance.ServerConfigViewModel.QueryMorphologyCfg();
            if (this.cfg == null)
            {
                return;
            }
            // This order fixes the row order: result levels, then WBC, RBC and PLT fields.
            AddRows("IDS_MORPHOLOGY_LEVEL", this.cfg.Result);
            AddRows("IDS_WBC_MORPHOLOGY", this.cfg.WbcField);
            AddRows("IDS_RBC_MORPHOLOGY", this.cfg.RbcField);
            AddRows("IDS_PLT_MORPHOLOGY", this.cfg.PltField);
        }

        private void AddRows(string groupIds, List<MorphologyItemConfigDto> items)
        {
            if (items == null)
            {
                return;
            }
            foreach (MorphologyItemConfigDto item in items)
            {
                // Columns are group, default name and modify name. The group text repeats on every
                // row of its list.
                int index = this.dgvItems.Rows.Add(ResManager.GetStrOrId(groupIds), ResManager.GetStrOrId(item.DefaultIds), item.ModifyValue);
                // The tag is the item that IsDataChanged compares against and Save writes into.
                this.dgvItems.Rows[index].Tag = item;
            }
        }

        private string GetModifyText(DataGridViewRow row)
        {
            object value = row.Cells[this.colModify.Index].Value;
            // Trimming means spaces alone are neither counted as a change nor saved.
            return value == null ? string.Empty : value.ToString().Trim();
        }

        private bool Save()
        {
            // The names are written into the items before the server call, so they stay written
            // whatever the call returns.
            foreach (DataGridViewRow row in this.dgvItems.Rows)
            {
                ((MorphologyItemConfigDto)row.Tag).ModifyValue = GetModifyText(row);
            }
            // The whole cfg is sent, untouched groups included. The returned flag decides whether
            // CanLeave lets the user go.
            return ServerConfigDataManager.Instance.ServerConfigViewModel.SetMorphologyCfg(this.cfg);
        }
    }
}
