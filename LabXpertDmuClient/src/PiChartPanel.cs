/*
 * Shows per-parameter precision charts for a chosen QC level and group. Changes to either
 * drop-down go through ChangeQueryInfo, which passes the level and group ID to the shared
 * GroupStatPreciseViewModel. The view model then raises GroupPiStatModelChanged, which is
 * subscribed only while the panel is attached. On that event the handler rebuilds one
 * GroupPreciseCtrl per parameter inside chartContainer. The viewInitialing flag keeps selection
 * handlers quiet while the combo boxes are being filled, and the view model's timer runs from
 * OnEnter or RefreshAll until OnLeave.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quavito.Hematology.CustomControls;
using Quavito.Hematology.LabXpertServices;
using Quavito.Hematology.PublicControls;
using Quavito.Hematology.Utility;

namespace LabXpertDmuClient
{
    public partial class PiChartPanel : ModulePanel, IQCGroupRefresh
    {
        /// <summary>
        /// 指示视图是否正在初始化。
        /// </summary>
        private bool viewInitialing = false;

         public PiChartPanel()
        {
            InitializeComponent();
        }

        public override void LoadCtrlsText()
        {
            lblGroup.Text = ResManager.GetStrOrId("IDS_QC_HCP_SELECT_GRAPH");
            lblLevel.Text = ResManager.GetStrOrId("IDS_LABEL_LEVEL");
        }

        /// <summary>
        /// 重置视图
        /// </summary>
        public void RefreshAll()
        {
            //clear previous state of group selection and charts
            mcbGroups.SelectedIndexChanged -= OnSelectedIndexChanged;
            // Detaching both handlers stops the list rebuild from issuing extra queries.
            // RefreshGroups(true) then issues exactly one query from its finally block.
            mcbLevel.SelectedIndexChanged -= OnSelectedIndexChanged;            
            chartContainer.Controls.Clear();

            RefreshGroups(true);
            mcbGroups.SelectedIndexChanged += OnSelectedIndexChanged;
            mcbLevel.SelectedIndexChanged += OnSelectedIndexChanged;

            // Restarts the view model timer after a full reset.
            GroupStatPreciseViewModel.Instance.StartTimer();
        }

        protected override void OnAttachApp()
        {
            // Paired with the removal in OnDetachApp so a detached panel no longer rebuilds
            // charts.
            GroupStatPreciseViewModel.Instance.GroupPiStatModelChanged += OnGroupPiStatModelChanged;
        }

        protected override void OnDetachApp()
        {
            GroupStatPreciseViewModel.Instance.GroupPiStatModelChanged -= OnGroupPiStatModelChanged;
        }

        protected override void OnEnter()
        {
            base.OnEnter();

            // The group list is only loaded when empty, so re-entering the panel keeps the user's
            // current selection.
            if (mcbGroups.Items.Count <= 0)
                RefreshGroups(true);
            GroupStatPreciseViewModel.Instance.StartTimer();

            ChangeQueryInfo();
        }

        protected override void OnLeave()
        {
            base.OnLeave();

            // Stops the timer on leave, mirroring the start in OnEnter.
            GroupStatPreciseViewModel.Instance.StopTimer();
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // The level list is filled once here. Its initial selection is index 0, which is Low.
            RefreshQualityLevel();
        }

        private void OnGroupPiStatModelChanged(object sender, EventArgs e)
        {
            var statsModel = GroupStatPreciseViewModel.Instance.GroupPiStatModelDto;
            // With no model or no parameters, the existing charts are removed and disposed,
            // leaving the panel empty.
            if (statsModel == null || statsModel.Params == null)
            {
                CommonHelper.RemoveAndDisposeChildren(chartContainer);
                return;
            }

            // Keyed by ParamName. A duplicate name would make Dictionary.Add throw before any
            // chart is rebuilt.
            var statsDict = new Dictionary<string, List<OnePreciseResult>>();
            foreach (var hcpParam in statsModel.Params)
            {
                var paramSummary = new List<OnePreciseResult>();
                foreach (var sdiModel in hcpParam.SdiStats)
                {
                    var result = new OnePreciseResult();
                    result.Batch = sdiModel.LotBatch;
                    result.LotNo = sdiModel.LotNo;
                    result.ExpiryDate = sdiModel.Expiry;
                    result.PI = sdiModel.PI;
                    // SD values become strings in current-culture format for display, while PI is
                    // passed through unchanged.
                    result.InnerSD = ParamResultHelper.GetCurrentCultureFormattedValueStr(sdiModel.InnerSD);
                    result.GroupSD = ParamResultHelper.GetCurrentCultureFormattedValueStr(sdiModel.GroupSD);
                    result.FacilityCount = sdiModel.Count;
                    result.Prompt = sdiModel.Prompt;
                    paramSummary.Add(result);
                }
                statsDict.Add(hcpParam.ParamName, paramSummary);
            }

            try
            {
                // Old charts are disposed before new ones are added. SuspendLayout and the
                // ResumeLayout in finally make the flow panel lay out once, even if a chart
                // throws.
                CommonHelper.RemoveAndDisposeChildren(chartContainer);
                chartContainer.SuspendLayout();
                foreach (var item in statsDict)
                {
                    var childCtrl = new GroupPreciseCtrl();
                    childCtrl.SDStr = ResManager.GetStrOrId("IDS_LJ_QC_SD");
                    // Each chart has a fixed size, and the flow panel (AutoScroll in the designer)
                    // wraps and scrolls them.
                    childCtrl.Size = new System.Drawing.Size(760, 180);
                    childCtrl.SetData(new GroupPreciseResult(item.Key, "F1", 0, 1, item.Value.ToArray()));
                    childCtrl.Render();
                    chartContainer.Controls.Add(childCtrl);
                }
            }
            finally
            {
                chartContainer.ResumeLayout();
            }
        }

        /// <summary>
        /// 刷新分组项目信息
        /// </summary>
        private void RefreshGroups(bool needRefresh = false)
        {
            try
            {
                viewInitialing = true;

                mcbGroups.Items.Clear();
                var ids = GroupStatSdiViewModel.Instance.QueryGroupInfo();
                // An empty result returns early, but finally still runs. When needRefresh is set,
                // the query then goes out with an empty group ID.
                if (ids == null || ids.Count() <= 0)
                {
                    return;
                }

                foreach (var id in ids)
                {
                    mcbGroups.Items.Add(new GroupEntry(id.GroupName, id.GroupIdentify));
                }

                // Setting index 0 raises SelectedIndexChanged, which is ignored because
                // viewInitialing is still true.
                mcbGroups.SelectedIndex = 0;
            }
            finally
            {
                viewInitialing = false;
                // The flag is cleared before querying, so the query sees the final selection.
                if (needRefresh)
                    ChangeQueryInfo(needRefresh);
            }

        }

        /// <summary>
        /// 刷新质量水平信息
        /// </summary>
        private void RefreshQualityLevel()
        {
            try
            {
                viewInitialing = true;

                mcbLevel.Items.Clear();
                mcbLevel.Items.Add(QCHelper.GetLevelStr(QCMaterialLevel.Low));
                mcbLevel.Items.Add(QCHelper.GetLevelStr(QCMaterialLevel.Normal));
                mcbLevel.Items.Add(QCHelper.GetLevelStr(QCMaterialLevel.High));

                // As with groups, this initial selection does not trigger a query.
                mcbLevel.SelectedIndex = 0;
            }
            finally
            {
                viewInitialing = false;

            }
        }

        private void OnSelectedIndexChanged(object sender, EventArgs e)
        {
            // Skips events raised while the combo boxes are being populated programmatically.
            if (viewInitialing)
                return;

            ChangeQueryInfo();
        }

        private void ChangeQueryInfo(bool isNeedRefresh = false)
        {
            var lvl = QCHelper.GetLevel(mcbLevel.SelectedItem as string);
            var groupEntry = mcbGroups.SelectedItem as GroupEntry;
            // A missing group selection sends an empty ID rather than null.
            var groupID = groupEntry == null ? string.Empty : groupEntry.ID;

            GroupStatPreciseViewModel.Instance.SetCurrentQueryInfo((QCMaterialLevel)lvl, groupID, isNeedRefresh);
        }
    }
}
