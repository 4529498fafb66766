/*
 * Lists a sample's history as one text line per step, with a one-line operation message and a row
 * of links below. SetDatas stores the sample state and decides which links show; ClearDatas
 * empties the list and message and hides every link except refresh. The stored state sets both the
 * audit-way link's text and the state its click requests. Clicks change nothing here; they only
 * raise events for the owner.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using Quavito.Hematology.CommonTypes;
using Quavito.Hematology.PublicControls;
using Quavito.Hematology.Utility;

namespace LabXpertDmuClient
{
    using Quavito.Hematology.LabXpertServices;

    /// <summary>
    /// Shows a sample's processing steps (time, actor, action) and the last operation message,
    /// with links that ask the owning panel to switch the audit way, show the critical value
    /// comment or show the re-examination.
    /// </summary>
    public class SampleFlowControl : MRUserControl
    {
        private readonly ListBox lstActions = new ListBox();
        private readonly Label lblOptInfo = new Label();
        private readonly FlowLayoutPanel pnlLinks = new FlowLayoutPanel();
        private readonly LinkLabel lnkShiftState = new LinkLabel();
        private readonly LinkLabel lnkCriticalComment = new LinkLabel();
        private readonly LinkLabel lnkReexam = new LinkLabel();
        private readonly LinkLabel lnkRefresh = new LinkLabel();

        /// <summary>
        /// Stays None until SetDatas. UpdateShiftStateText and the click handler both read it, so
        /// the two follow the same state.
        /// </summary>
        private SampleState sampleState = SampleState.None;

        public SampleFlowControl()
        {
            lstActions.Dock = DockStyle.Fill;
            lstActions.BorderStyle = BorderStyle.None;
            lstActions.IntegralHeight = false;
            lblOptInfo.Dock = DockStyle.Bottom;
            lblOptInfo.AutoEllipsis = true;
            lblOptInfo.Height = 20;
            pnlLinks.Dock = DockStyle.Bottom;
            pnlLinks.Height = 22;
            pnlLinks.WrapContents = false;
            pnlLinks.Controls.AddRange(new Control[] { lnkShiftState, lnkCriticalComment, lnkReexam, lnkRefresh });
            // Every link starts hidden; SetDatas shows the first three according to its flags, and
            // the refresh link alone is turned back on at once.
            foreach (LinkLabel link in pnlLinks.Controls)
            {
                link.AutoSize = true;
                link.Visible = false;
            }
            lnkRefresh.Visible = true;
            lnkShiftState.LinkClicked += OnShiftStateLinkClicked;
            lnkCriticalComment.LinkClicked += (s, e) => Raise(RequsetShowCriticalComment);
            lnkReexam.LinkClicked += (s, e) => Raise(RequestShowReexam);
            lnkRefresh.LinkClicked += (s, e) => Raise(RequestRefresh);
            // lstActions is added first and the bottom-docked pair after it. Docking runs from the
            // last-added control back, so the links take the bottom strip, the message label sits
            // above them, and the list fills the rest.
            Controls.Add(lstActions);
            Controls.Add(lblOptInfo);
            Controls.Add(pnlLinks);
        }

        public event EventHandler RequestRefresh;

        public event EventHandler<ShiftStateArgs> RequestShiftState;

        public event EventHandler RequsetShowCriticalComment;

        public event EventHandler RequestShowReexam;

        public override void LoadCtrlsText()
        {
            base.LoadCtrlsText();
            lnkCriticalComment.Text = ResManager.GetStrOrId("IDS_CRITICAL_COMMENT");
            lnkReexam.Text = ResManager.GetStrOrId("IDS_REEXAM_MODE");
            lnkRefresh.Text = ResManager.GetStrOrId("IDS_MENU_REFRESH");
            UpdateShiftStateText();
        }

        /// <summary>
        /// Shows the steps in the given order. The audit way can be switched only between the
        /// waiting-for-manual-audit and waiting-for-microscope-check states.
        /// </summary>
        public void SetDatas(List<HistoryAction> actions, SampleState state, bool hasCBCReport, bool allowShiftAuditWay,
            bool criticalTag, AnalyzeModeGroup[] reexamGroups, bool canReexamCmd, ItemType itemType)
        {
            sampleState = state;
            lstActions.BeginUpdate();
            lstActions.Items.Clear();
            if (actions != null)
            {
                foreach (HistoryAction action in actions)
                {
                    // Each line is the time to the second as yyyy-MM-dd HH:mm:ss, then the actor
                    // and the action, separated by two spaces.
                    lstActions.Items.Add(string.Format(CultureInfo.CurrentCulture, "{0}  {1}  {2}",
                        action.ActTime.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.CurrentCulture), action.Actor, action.Action));
                }
            }
            lstActions.EndUpdate();
            // Shown only with a CBC report, shifting allowed and one of the two audit-wait states;
            // WaitManualAudit with both flags true shows it, while the same state without a CBC
            // report hides it.
            lnkShiftState.Visible = hasCBCReport && allowShiftAuditWay
                && (state == SampleState.WaitManualAudit || state == SampleState.WaitMicroCheckAudit);
            UpdateShiftStateText();
            lnkCriticalComment.Visible = criticalTag;
            // Needs the command allowed and at least one re-examination group; a null or empty
            // array hides the link.
            lnkReexam.Visible = canReexamCmd && reexamGroups != null && reexamGroups.Length > 0;
        }

        public void ClearDatas()
        {
            sampleState = SampleState.None;
            lstActions.Items.Clear();
            lblOptInfo.Text = string.Empty;
            lnkShiftState.Visible = false;
            lnkCriticalComment.Visible = false;
            lnkReexam.Visible = false;
        }

        public void RefreshSampleOptInfo(string info, bool isError)
        {
            lblOptInfo.Text = info ?? string.Empty;
            // A non-error message takes the control's own ForeColor, which also undoes any red
            // left by an earlier error.
            lblOptInfo.ForeColor = isError ? Color.Red : ForeColor;
        }

        private void UpdateShiftStateText()
        {
            // The text names the state a click would switch to: in WaitMicroCheckAudit it offers
            // manual audit, and in any other state it offers microscope check.
            lnkShiftState.Text = sampleState == SampleState.WaitMicroCheckAudit
                ? ResManager.GetStrOrId("IDS_SET_MANUAL_AUDIT")
                : ResManager.GetStrOrId("IDS_SET_MICROCHECK_AUDIT");
        }

        private void OnShiftStateLinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            var handler = RequestShiftState;
            if (handler != null)
            {
                handler(this, new ShiftStateArgs(sampleState == SampleState.WaitMicroCheckAudit
                    ? SampleState.WaitManualAudit : SampleState.WaitMicroCheckAudit));
            }
        }

        /// <summary>
        /// The lambdas pass each event's delegate as read at click time, so subscribers added later
        /// are raised too; with none, nothing happens.
        /// </summary>
        private void Raise(EventHandler handler)
        {
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }
    }
}
