/*
 * Lets the user pick a date range and a month or year granularity, asks the statistic service for
 * the work history over that range, and fills the grid with one row per period. The constructor
 * seeds the pickers and the type list, LoadCtrlsText swaps the designer placeholder texts for
 * resource strings, and the button click runs the query. Periods the service reports without
 * work-day history are left out of the grid.
 */
using System;
using System.Globalization;
using System.Windows.Forms;
using Quavito.Hematology.CommonTypes;
using Quavito.Hematology.PublicControls;
using Quavito.Hematology.Utility;

namespace LabXpertDmuClient
{
    using Quavito.Hematology.LabXpertServices;

    /// <summary>
    /// Work history by month or by year: for each period, whether the auto-audit rules were
    /// edited and the shares of auto audit, manual audit, smear, reexam and revise.
    /// </summary>
    public partial class WorkDayHistoryStatisticsPanel : ModulePanel
    {
        public WorkDayHistoryStatisticsPanel()
        {
            InitializeComponent();
            this.AutoScaleMode = AutoScaleMode.None;
            DateTime now = DateTimeHelper.Now;
            // The default range runs from the date one month before today to today, both at
            // midnight; the end date is widened to the whole day when queried.
            this.dtpStart.Value = now.AddMonths(-1).Date;
            this.dtpEnd.Value = now.Date;
            this.cmbType.Items.Add(StatisticType.Month);
            this.cmbType.Items.Add(StatisticType.Year);
            // Selecting Month here means the combo always has an item when the click handler casts
            // SelectedItem to StatisticType.
            this.cmbType.SelectedIndex = 0;
        }

        /// <summary>
        /// Replaces the designer's placeholder button and header texts with strings looked up by
        /// resource id.
        /// </summary>
        public override void LoadCtrlsText()
        {
            base.LoadCtrlsText();
            this.btnStatistic.Text = ResManager.GetStrOrId("IDS_STATISTIC");
            this.colTime.HeaderText = ResManager.GetStrOrId("IDS_TITLE_DATETIME");
            this.colRuleEdited.HeaderText = ResManager.GetStrOrId("IDS_SET_RULE_MODIFY");
            this.colAutoAudit.HeaderText = ResManager.GetStrOrId("IDS_SET_AUTO_AUDIT");
            this.colManualAudit.HeaderText = ResManager.GetStrOrId("IDS_SAMPLE_FLOW_MANUAL_VALIDATE");
            this.colSmear.HeaderText = ResManager.GetStrOrId("IDS_STATE_SMEARING");
            this.colReexam.HeaderText = ResManager.GetStrOrId("IDS_SAMPLE_STATUS_REANALYSIS");
            this.colRevise.HeaderText = ResManager.GetStrOrId("IDS_REVISE");
        }

        private void OnBtnStatisticClick(object sender, EventArgs e)
        {
            // The grid is cleared before the query, so an empty or missing result leaves an empty
            // grid rather than the previous rows.
            this.dgvHistory.Rows.Clear();
            StatisticType type = (StatisticType)this.cmbType.SelectedItem;
            // The whole last day is included.
            WorkDayHistoryStatistic statistic = ClientServiceOP.Instance.StatisticService.GetWorkDayHistoryStatistics(
                this.dtpStart.Value.Date, this.dtpEnd.Value.Date.AddDays(1).AddSeconds(-1), type);
            if (statistic == null || statistic.StaticInfos == null)
            {
                return;
            }
            // A yearly row shows only the four-digit year; a monthly row shows the year and the
            // two-digit month.
            string timeFormat = type == StatisticType.Year ? "yyyy" : "yyyy-MM";
            foreach (WorkDayHistoryInfo info in statistic.StaticInfos)
            {
                if (!info.HasWorkDayHistory)
                {
                    continue;
                }
                // The values are positional and must follow the column order colTime to colRevise;
                // the boolean goes into the check box column, and the five shares are formatted by
                // RuleInputHelper.FormatRate.
                this.dgvHistory.Rows.Add(
                    info.Time.ToString(timeFormat, CultureInfo.CurrentCulture),
                    info.EditAutoAuditRule,
                    RuleInputHelper.FormatRate(info.AutoAuditPercent),
                    RuleInputHelper.FormatRate(info.ManualAuditPercent),
                    RuleInputHelper.FormatRate(info.SmearPercent),
                    RuleInputHelper.FormatRate(info.ReexamPercent),
                    RuleInputHelper.FormatRate(info.RevisePercent));
            }
        }
    }
}
