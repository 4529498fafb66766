/*
 * Shows SDI (standard deviation index) charts for quality-control groups. The lot-number and group
 * combo boxes build a query that is sent to the GroupStatSdiViewModel singleton. Whenever that
 * view model raises GroupSdiStatModelChanged, the panel rebuilds one GroupQCCtrl chart per
 * parameter inside the flow container. The viewInitialing flag makes the combo handlers ignore
 * selection changes while the lists are being refilled. Entering the panel starts the view model's
 * timer and leaving stops it. Attaching to and detaching from the app subscribes and unsubscribes
 * the change event.
 */
using Quavito.Hematology.CommonTypes;
namespace LabXpertDmuClient
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows.Forms;

    using Quavito.Hematology.CustomControls;
    using Quavito.Hematology.PublicControls;
    using Quavito.Hematology.LabXpertServices;
    using Quavito.Hematology.Utility;

    public partial class SdiChartPanel : ModulePanel, IQCGroupRefresh
    {
        /// <summary>
        /// True while RefreshLotNo or RefreshGroups refill a combo box; both selection handlers
        /// return early while it is set, so refills send no extra queries.
        /// </summary>
        private bool viewInitialing;

        public SdiChartPanel()
        {
            this.InitializeComponent();
        }

        public override void LoadCtrlsText()
        {
            this.lblGroup.Text = ResManager.GetStrOrId("IDS_QC_HCP_SELECT_GRAPH");
            this.lblLotNo.Text = ResManager.GetStrOrId("IDS_LOT_NO");
        }

        #region IQCGroupRefresh接口实现

        /// <summary>
        /// Both handlers are detached before the refill and reattached afterwards. The old charts
        /// are cleared, then lot numbers are refilled before groups. RefreshGroups(true) finishes
        /// by sending the query with the refresh flag set. RefreshLotNo may also send one first,
        /// when the stored lot number is not in the list.
        /// </summary>
        public void RefreshAll()
        {
            this.mcbGroups.SelectedIndexChanged -= this.OnGroupsSelectedIndexChanged;
            this.mcbLotNo.SelectedIndexChanged -= this.OnLotNoSelectedIndexChanged;
            CommonHelper.RemoveAndDisposeChildren(this.chartContainer);
            this.RefreshLotNo();
            this.RefreshGroups(true);
            this.mcbGroups.SelectedIndexChanged += this.OnGroupsSelectedIndexChanged;
            this.mcbLotNo.SelectedIndexChanged += this.OnLotNoSelectedIndexChanged;
            GroupStatSdiViewModel.Instance.StartTimer() ;
        }

        #endregion

        protected override void OnAttachApp()
        {
            GroupStatSdiViewModel.Instance.GroupSdiStatModelChanged += this.OnGroupSdiStatModelChanged;
        }

        protected override void OnDetachApp()
        {
            GroupStatSdiViewModel.Instance.GroupSdiStatModelChanged -= this.OnGroupSdiStatModelChanged;
        }

        /// <summary>
        /// Lot numbers are reloaded on every entry, but groups only when the group list is empty,
        /// so the current group choice survives leaving and re-entering the panel.
        /// </summary>
        protected override void OnEnter()
        {
            base.OnEnter();
            this.RefreshLotNo();
            if (this.mcbGroups.Items.Count <= 0)
            {
                this.RefreshGroups(true);
            }

            GroupStatSdiViewModel.Instance.StartTimer();
        }

        protected override void OnLeave()
        {
            base.OnLeave();
            GroupStatSdiViewModel.Instance.StopTimer();
        }

        /// <summary>
        /// Reads the view model's current result; a missing result or parameter list just clears
        /// the charts.
        /// </summary>
        private void OnGroupSdiStatModelChanged(object sender, EventArgs e)
        {
            var groupSdiStatModelDto = GroupStatSdiViewModel.Instance.GroupSdiStatModelDto;
            if (groupSdiStatModelDto == null || groupSdiStatModelDto.Params == null)
            {
                CommonHelper.RemoveAndDisposeChildren(this.chartContainer);
                return;
            }

            // Only the first occurrence of each parameter name is used; later duplicates are
            // skipped. paramUnits gets the same keys, so the unit lookup during chart building
            // always finds its entry.
            var paramSource = new Dictionary<string, List<OneGroupResult>>(); // 不用排序
            var paramUnits = new Dictionary<string, string>();
            foreach (var param in groupSdiStatModelDto.Params)
            {
                if (!paramSource.ContainsKey(param.ParamName))
                {
                    var results = new List<OneGroupResult>();
                    foreach (var tmpSdiStat in param.SdiStats)
                    {
                        var tmpSdiResult = new OneGroupResult();
                        tmpSdiResult.GroupMean = ParamResultHelper.GetCurrentCultureFormattedValueStr(tmpSdiStat.GroupMean);
                        tmpSdiResult.GroupSD = ParamResultHelper.GetCurrentCultureFormattedValueStr(tmpSdiStat.GroupSD);
                        tmpSdiResult.Sdi = tmpSdiStat.SDI;
                        tmpSdiResult.FacilityCount = tmpSdiStat.Count;
                        tmpSdiResult.Prompt = tmpSdiStat.Prompt;
                        tmpSdiResult.SqcDate = tmpSdiStat.AnalyzeTime;
                        tmpSdiResult.QcValue = ParamResultHelper.GetCurrentCultureFormattedValueStr(tmpSdiStat.Result);
                        results.Add(tmpSdiResult);
                    }

                    paramSource.Add(param.ParamName, results);
                    paramUnits.Add(param.ParamName, param.Unit);
                }
            }

            // The finally block resumes layout on the container even if building or rendering a
            // chart throws.
            try
            {
                CommonHelper.RemoveAndDisposeChildren(this.chartContainer);
                this.chartContainer.SuspendLayout();

                foreach (var pair in paramSource)
                {
                    var gqc = new GroupQCCtrl();
                    gqc.SDStr = ResManager.GetStrOrId("IDS_LJ_QC_SD");
                    gqc.Size = new System.Drawing.Size(1696, 308);
                    gqc.SetData(new GroupResult(pair.Key, paramUnits[pair.Key], "F1", 0, 1, pair.Value.ToArray()));
                    gqc.Render();
                    this.chartContainer.Controls.Add(gqc);
                }
            }
            finally
            {
                this.chartContainer.ResumeLayout();
            }
        }

        /// <summary>
        /// Fills the lot combo from the LJ batch summaries, skipping blank lot numbers. A lot that
        /// expired 13 months ago is dropped, while one 11 months past expiry is kept. If nothing
        /// remains, the combo stays empty and no query is sent.
        /// </summary>
        private void RefreshLotNo()
        {
            QCBatchSummary[] selItems;

            try
            {
                this.viewInitialing = true;
                this.mcbLotNo.Items.Clear();

                selItems = Quavito.Hematology.LabXpertServices.ClientServiceOP.Instance.QCManagementService.QueryLJBatchSummaries();
                if (selItems == null || selItems.Length <= 0)
                {
                    return;
                }

                var nameList = new List<string>();
                foreach (var eachB in selItems)
                {
                    var tmpName = eachB.QCMaterialInfo.LotNo;
                    if (string.IsNullOrEmpty(tmpName))
                    {
                        continue;
                    }

                    // 只显示过期不到一年的批号
                    if (eachB.QCMaterialInfo.ValidDate < DateTimeHelper.Now.AddYears(-1))
                    {
                        continue;
                    }

                    nameList.Add(tmpName);
                }

                if (nameList.Count <= 0)
                {
                    return;
                }

                nameList.ForEach(l =>
                {
                    this.mcbLotNo.Items.Add(l);
                });

                var entryLotNo = GroupStatSdiViewModel.Instance.CurrentLotNo;
                // When the view model's current lot number is still listed, it is reselected and
                // no new query is sent. Otherwise the first lot is selected and ChangeQueryInfo
                // sends the query.
                if (!string.IsNullOrEmpty(entryLotNo) && nameList.Contains(entryLotNo))
                {
                    this.mcbLotNo.Text = entryLotNo;
                    return;
                }

                this.mcbLotNo.SelectedIndex = 0;
                this.ChangeQueryInfo();
            }
            finally
            {
                this.viewInitialing = false;
            }
        }

        /// <summary>
        /// The query is sent from the finally block, after viewInitialing is cleared. With
        /// needRefresh it is sent even when no groups were returned, in which case the group ID is
        /// an empty string.
        /// </summary>
        private void RefreshGroups(bool needRefresh = false)
        {
            try
            {
                this.viewInitialing = true;
                this.mcbGroups.Items.Clear();
                var queryItems = GroupStatSdiViewModel.Instance.QueryGroupInfo();
                if (queryItems == null || queryItems.Count() <= 0)
                {
                    return;
                }

                foreach (var item in queryItems)
                {
                    this.mcbGroups.Items.Add(new GroupEntry(item.GroupName, item.GroupIdentify));
                }

                // Selecting the first group raises SelectedIndexChanged, but the handler ignores
                // it because viewInitialing is still true.
                this.mcbGroups.SelectedIndex = 0;
            }
            finally
            {
                this.viewInitialing = false;
                if (needRefresh)
                {
                    this.ChangeQueryInfo(needRefresh);
                }
            }
        }

        private void OnLotNoSelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.viewInitialing)
            {
                return;
            }

            this.ChangeQueryInfo();
        }

        private void OnGroupsSelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.viewInitialing)
            {
                return;
            }

            this.ChangeQueryInfo();
        }

        /// <summary>
        /// Reads both combo selections. A missing group becomes an empty string, while a missing
        /// lot is passed on as null.
        /// </summary>
        private void ChangeQueryInfo(bool isNeedRefresh = false)
        {
            var selItem = this.mcbGroups.SelectedItem as GroupEntry;
            var group = (selItem == null) ? string.Empty : selItem.ID;
            var name = this.mcbLotNo.SelectedItem as string;
            GroupStatSdiViewModel.Instance.SetCurrentQueryInfo(name, group, isNeedRefresh);
        }
    }

    /// <summary>
    /// Item stored in the group combo. ToString returns Name, so the list shows the name while
    /// ChangeQueryInfo reads ID.
    /// </summary>
    public class GroupEntry
    {
        public GroupEntry(string srcName, string srcId)
        {
            this.Name = srcName;
            this.ID = srcId;
        }

        public string Name { get; set; }

        public string ID { get; set; }

        public override string ToString()
        {
            return this.Name;
        }
    }
}
