using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using Quavito.Hematology.PublicControls;
using Quavito.Hematology.Utility;

namespace LabXpertDmuClient
{
    /// <summary>
    /// Chooses which tabs the sample detail plate shows and in what order. OK saves the order to
    /// the list view config of the given reports; the plate rebuilds from that config update.
    /// </summary>
    public partial class DetailPanelTabSetup : MRFormFoundation
    {
        private static readonly TagItemType[] SupportTabs = new TagItemType[]
        {
            TagItemType.ListViewReport,
            TagItemType.ListViewA1cReport,
            TagItemType.ListViewResearch,
            TagItemType.QFlag,
            TagItemType.ListViewRepeat,
            TagItemType.RuleRecord,
            TagItemType.Graph,
            TagItemType.ListViewMicroCheck
        };

        private readonly ReportListViewConfigTarget reportTarget;

        public DetailPanelTabSetup(ReportListViewConfigTarget reportTarget)
        {
            InitializeComponent();
            this.reportTarget = reportTarget;
            this.clbTabs.Format += (s, e) => e.Value = SampleViewConfigHelper.Instance.GetDisplayTabName((TagItemType)e.ListItem);

            List<TagItemType> shown = SampleViewConfigHelper.Instance.PrepareDetailPlateTabsOrder(reportTarget);
            foreach (TagItemType tab in shown)
            {
                this.clbTabs.Items.Add(tab, true);
            }
            foreach (TagItemType tab in SupportTabs.Except(shown))
            {
                this.clbTabs.Items.Add(tab, false);
            }
        }

        public override void LoadCtrlsText()
        {
            base.LoadCtrlsText();
            this.Text = ResManager.GetStrOrId("IDS_LIST_RESULT_PAGE_SETTING");
            this.btnOK.Text = ResManager.GetStrOrId("IDS_OK");
            this.btnCancel.Text = ResManager.GetStrOrId("IDS_CANCEL");
        }

        private void MoveSelected(int step)
        {
            int index = this.clbTabs.SelectedIndex;
            int target = index + step;
            if (index < 0 || target < 0 || target >= this.clbTabs.Items.Count)
            {
                return;
            }
            object item = this.clbTabs.Items[index];
            bool isChecked = this.clbTabs.GetItemChecked(index);
            this.clbTabs.Items.RemoveAt(index);
            this.clbTabs.Items.Insert(target, item);
            this.clbTabs.SetItemChecked(target, isChecked);
            this.clbTabs.SelectedIndex = target;
        }

        private void BtnUp_Click(object sender, EventArgs e)
        {
            MoveSelected(-1);
        }

        private void BtnDown_Click(object sender, EventArgs e)
        {
            MoveSelected(1);
        }

        private void BtnOK_Click(object sender, EventArgs e)
        {
            List<TagItemType> order = this.clbTabs.CheckedItems.Cast<TagItemType>().ToList();
            SampleViewConfigHelper.Instance.UpdateDetailPlateTabCollection(order, reportTarget);
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void BtnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
