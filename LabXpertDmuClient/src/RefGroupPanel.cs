/*
 * Loads the reference groups, edits clones of them, and compares the clones with the loaded list
 * to tell whether anything changed. The grid shows one group at a time. Each row's Tag holds that
 * group's limit object, and StoreShownGroup copies the grid text back into those objects whenever
 * the selection changes or a change check runs. Leaving with changes asks whether to save, discard
 * or stay.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using Quavito.Hematology.CommonTypes;
using Quavito.Hematology.PublicControls;
using Quavito.Hematology.Utility;

namespace LabXpertDmuClient
{
    /// <summary>
    /// Setup of the reference groups: pick a group on the left and edit the lower and upper
    /// reference limits of its parameters on the right. All groups are saved together.
    /// </summary>
    public partial class RefGroupPanel : SetupBase
    {
        /// <summary>
        /// Holds the groups as last loaded. Only RefreshUI replaces them, and they are the baseline
        /// for change detection.
        /// </summary>
        private List<RefGroupInfo> srcGroups = new List<RefGroupInfo>();
        private List<RefGroupInfo> curGroups = new List<RefGroupInfo>();
        /// <summary>
        /// Holds the group whose limits the grid shows, which is one of the curGroups items, or
        /// null when none is selected.
        /// </summary>
        private RefGroupInfo shownGroup;

        public RefGroupPanel()
        {
            InitializeComponent();
            this.AutoScaleMode = AutoScaleMode.None;
        }

        public override void LoadCtrlsText()
        {
            base.LoadCtrlsText();
            this.colParam.HeaderText = ResManager.GetStrOrId("IDS_TITLE_PARAMETER");
            this.colUnit.HeaderText = ResManager.GetStrOrId("IDS_TITLE_UNIT");
            this.colLow.HeaderText = ResManager.GetStrOrId("IDS_LOWER_LIMIT");
            this.colHigh.HeaderText = ResManager.GetStrOrId("IDS_UPPER_LIMIT");
        }

        public override void SetReadonly(bool isReadonly)
        {
            this.colLow.ReadOnly = isReadonly;
            this.colHigh.ReadOnly = isReadonly;
        }

        public override bool CanLeave()
        {
            if (!this.IsDataChanged())
            {
                return base.CanLeave();
            }
            // Yes saves the edited copies and stays here if the save fails. No reloads from the
            // view model, which drops the edits. Cancel, or any other answer, keeps the user on
            // this panel.
            switch (MRMessageBox.Show(this, ResManager.GetString("IDS_SET_SAVE_CURRENT_SETTRING"), ResManager.GetString("IDS_SET_TIP_CAPTION_HINT"), MessageBoxButtons.YesNoCancel))
            {
                case DialogResult.Yes:
                    // Leaving is allowed only if the server accepts the limits.
                    return RefRangeViewModel.Instance.SetRefRangeInfo(this.curGroups);
                case DialogResult.No:
                    this.RefreshUI();
                    return true;
                default:
                    return false;
            }
        }

        public override bool IsDataChanged()
        {
            // Commits the grid first, so text typed in the grid but not yet stored still counts as
            // a change.
            this.StoreShownGroup();
            return !CollectionAdditory.OrderEqualsIncludingNull(this.srcGroups, this.curGroups);
        }

        protected override void OnEnter()
        {
            base.OnEnter();
            this.RefreshUI();
        }

        private void RefreshUI()
        {
            this.shownGroup = null;
            this.srcGroups = RefRangeViewModel.Instance.GetRefRangeInfo();
            // The edits go to copies, so the loaded groups stay the baseline for IsDataChanged.
            this.curGroups = this.srcGroups.Select(g => (RefGroupInfo)g.Clone()).ToList();
            // Clearing the items drops the selection, so setting index 0 below raises the change
            // handler, which fills the grid with the first group.
            this.lstGroups.Items.Clear();
            foreach (RefGroupInfo group in this.curGroups)
            {
                this.lstGroups.Items.Add(group.RefGrpBasic == null ? group.GroupType.ToString() : ResManager.GetStrOrId(group.RefGrpBasic.RefGroupName));
            }
            this.dgvLimits.Rows.Clear();
            if (this.lstGroups.Items.Count > 0)
            {
                this.lstGroups.SelectedIndex = 0;
            }
        }

        private void OnLstGroupsSelectedIndexChanged(object sender, EventArgs e)
        {
            // Must run before the grid is cleared, or the edits to the group being left would be
            // lost.
            this.StoreShownGroup();
            this.dgvLimits.Rows.Clear();
            int index = this.lstGroups.SelectedIndex;
            // List items were added in curGroups order, so the index picks the matching group. An
            // index of -1 means no selection and leaves the grid empty.
            this.shownGroup = index < 0 ? null : this.curGroups[index];
            if (this.shownGroup == null || this.shownGroup.RefLimitInfos == null)
            {
                return;
            }
            foreach (RefLimit limit in this.shownGroup.RefLimitInfos)
            {
                int row = this.dgvLimits.Rows.Add(DataDictionary.GetParamName(limit.ParamName), limit.Unit,
                    limit.LowLimit.ToString(CultureInfo.CurrentCulture), limit.HighLimit.ToString(CultureInfo.CurrentCulture));
                // The Tag lets StoreShownGroup write each row straight back into its limit.
                this.dgvLimits.Rows[row].Tag = limit;
            }
        }

        /// <summary>
        /// Writes the grid back into the shown group. Text that is not a number leaves the limit
        /// as it was.
        /// </summary>
        private void StoreShownGroup()
        {
            // Commits the cell still being edited so that its text is read below.
            this.dgvLimits.EndEdit();
            foreach (DataGridViewRow row in this.dgvLimits.Rows)
            {
                RefLimit limit = (RefLimit)row.Tag;
                double value;
                // Values are shown and parsed with the same current culture. Under a culture with
                // a comma decimal separator, "2,5" becomes 2.5. An empty cell converts to an empty
                // string and fails to parse.
                if (double.TryParse(Convert.ToString(row.Cells[this.colLow.Index].Value, CultureInfo.CurrentCulture), NumberStyles.Float, CultureInfo.CurrentCulture, out value))
                {
                    limit.LowLimit = value;
                }
                if (double.TryParse(Convert.ToString(row.Cells[this.colHigh.Index].Value, CultureInfo.CurrentCulture), NumberStyles.Float, CultureInfo.CurrentCulture, out value))
                {
                    limit.HighLimit = value;
                }
            }
        }
    }
}
