/*
 * Displays the current sample's flow graph, its alarm flags and a sample-flow control, fed by a
 * sample view model and a route view model. The two SetModel overloads bind and unbind those
 * models' events. OnAttachApp and OnDetachApp pair the sampleFlowControl request handlers.
 * Entering the panel, or a sample change while Isactive, runs ReFreshData. ReFreshData redraws the
 * graph and alerts, pushes operation info, then reloads route data and rebuilds the flow control
 * in RefreshRouteModel. The report list comes from the optional reportTarget.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Text;
using Quavito.Hematology.PublicControls;
using Quavito.Hematology.Logger;
using Quavito.Hematology.Utility;

using Quavito.Hematology.CommonTypes;
using Quavito.Hematology.Applications;
namespace LabXpertDmuClient
{
    using Quavito.Hematology.LabXpertServices;
    /// <summary>
    /// 用于未检测tab下：直接流式图形和延时流式
    /// </summary>
    public partial class GraphPanel : ModulePanel, IReportOperateTarget
    {
        #region 成员变量
        /// <summary>
        /// Either model may be null. Every handler and helper below checks for that, except the two
        /// sampleFlowControl request handlers that call sampleModel directly.
        /// </summary>
        ISampleViewModel sampleModel = null;
        IRouteDataViewModel routeModel = null;

        /// <summary>
        /// This stays null when the parameterless constructor is used, and Reports then yields an
        /// empty list.
        /// </summary>
        IReportOperateTarget reportTarget = null;
        #endregion

        #region Construction and Destruction
        public GraphPanel()
        {
            this.InitializeComponent();
        }

        public GraphPanel(IReportOperateTarget srcReportTarget) : this()
        {
            this.reportTarget = srcReportTarget;
        }
        #endregion Construction and Destruction

        #region Properties
        /// <summary>
        /// 报表类型
        /// </summary>
        public List<ReportType> Reports
        {
            get
            {
                if (this.reportTarget != null)
                {
                    return this.reportTarget.Reports;
                }

                // A fresh empty list is returned on each call. With no target,
                // Contains(BloodRoutine) is false and GetCurrentAlarms receives an empty report
                // list.
                return new List<ReportType>();
            }
        }
        #endregion Properties      

        #region 重写虚方法
        /// <summary>
        /// 加载本窗体的文字
        /// </summary>
        public override void LoadCtrlsText()
        {
            base.LoadCtrlsText();
            this.expandBoxFlag.Title = ResManager.GetString("IDS_TITLE_FLAG");

            this.sampleFlowControl.LoadCtrlsText();
        }
        #endregion

        #region IHostPanel Members
        public void SetModel(ISampleViewModel model)
        {
            // The handlers are detached from the previous model first. Passing the same model
            // twice therefore unsubscribes and resubscribes, so each event still calls each
            // handler once.
            if (this.sampleModel != null)
            {
                this.sampleModel.ViewModelChanged -= this.OnSampleModelChanged;
                this.sampleModel.SampleOptInfoChanged -= this.OnSampleOptInfoChanged;
                this.sampleModel.SampleStateChanged -= this.OnSampleStateChanged;
            }

            // Unlike the route overload, this does not refresh anything. The display updates on
            // the next model event or OnEnter.
            this.sampleModel = model;
            if (model != null)
            {
                this.sampleModel.ViewModelChanged += this.OnSampleModelChanged;
                this.sampleModel.SampleOptInfoChanged += this.OnSampleOptInfoChanged;
                this.sampleModel.SampleStateChanged += this.OnSampleStateChanged;
            }
        }

        public void SetModel(IRouteDataViewModel model)
        {
            if (this.routeModel != null)
            {
                this.routeModel.ViewModelChanged -= this.OnRouteModelChanged;
            }

            this.routeModel = model;
            if (model != null)
            {
                this.routeModel.ViewModelChanged += this.OnRouteModelChanged;
            }

            // The route view is rebuilt immediately. Passing null clears sampleFlowControl through
            // RefreshRouteModel's else branch.
            this.RefreshRouteModel();
        }

        protected override void OnAttachApp()
        {
            base.OnAttachApp();

            // These subscriptions must be matched by the removals in OnDetachApp, or repeated
            // attaches would call each handler more than once.
            this.sampleFlowControl.RequestRefresh += this.OnSampleFlowControlRequestRefresh;
            this.sampleFlowControl.RequestShiftState += this.OnSampleFlowControlRequestShiftState;
            this.sampleFlowControl.RequsetShowCriticalComment += this.OnSampleFlowControlRequsetShowCriticalComment;
            this.sampleFlowControl.RequestShowReexam += this.OnSampleFlowControlRequestShowReexam;
        }

        protected override void OnDetachApp()
        {
            base.OnDetachApp();

            // Only the event links are removed here. The model references stay, so a later
            // SetModel still unsubscribes from them before binding the new model.
            if (this.sampleModel != null)
            {
                this.sampleModel.ViewModelChanged -= this.OnSampleModelChanged;
                this.sampleModel.SampleOptInfoChanged -= this.OnSampleOptInfoChanged;
                this.sampleModel.SampleStateChanged -= this.OnSampleStateChanged;
            }

            if (this.routeModel != null)
            {
                this.routeModel.ViewModelChanged -= this.OnRouteModelChanged;
            }


            this.sampleFlowControl.RequestRefresh -= this.OnSampleFlowControlRequestRefresh;
            this.sampleFlowControl.RequestShiftState -= this.OnSampleFlowControlRequestShiftState;
            this.sampleFlowControl.RequsetShowCriticalComment -= this.OnSampleFlowControlRequsetShowCriticalComment;
            this.sampleFlowControl.RequestShowReexam -= this.OnSampleFlowControlRequestShowReexam;
        }       
        #endregion IHostPanel Members

        protected override void OnEnter()
        {
            base.OnEnter();

            // Entering always refreshes, which catches up on model changes skipped while the panel
            // was inactive.
            this.DirectRefresh();
        }

        private void DirectRefresh()
        {
            this.ReFreshData();
        }

        #region 公共事件响应方法
        private void OnSampleModelChanged(object sender, EventArgs e)
        {
            // Changes that arrive while the panel is inactive are not drawn. The next OnEnter
            // redraws everything.
            if (this.Isactive)
            {
                this.ReFreshData();
            }
        }

        private void OnSampleOptInfoChanged(object sender, StringEventArgs e)
        {
            // Operation info updates the flow control directly, even when the panel is inactive.
            this.sampleFlowControl.RefreshSampleOptInfo(e.Info, e.Error);
        }

        private void OnSampleStateChanged(object sender, EventArgs e)
        {
            //对应状态改变的触发事件
            if (this.sampleModel != null)
            {
                // A state change reloads the sample view model instead of redrawing the UI
                // directly.
                this.sampleModel.ReFreshViewModel();
            }
        }

        private void OnRouteModelChanged(object sender, EventArgs e)
        {
            this.RefreshRouteModel();
        }

        private void OnSampleFlowControlRequestRefresh(object sender, EventArgs e)
        {
            this.sampleModel.RaiseSampleStateChanged();
        }

        private void OnSampleFlowControlRequestShiftState(object sender, ShiftStateArgs e)
        {
            // Pending edits are ended before the audit state changes. The shift goes ahead
            // whatever EndEdit returns, whereas the two dialog handlers below stop when it returns
            // false.
            if (this.sampleModel.IsEditing)
            {
                this.sampleModel.EndEdit(true);
            }

            // Each result has its own response. NotExist reports deletion and refreshes the sample
            // collection. IsEditting shows a tip. OutOfDate asks whether to reload. True raises a
            // state change. Any other value shows a generic failure tip.
            OperateResult result = this.sampleModel.ShiftAuditMethod(e.TargetState);

            if (OperateResult.NotExist == result)
            {
                MRMessageBox.Show(ResManager.GetStrOrId("IDS_NOTE_SAMPLE_WAS_DELETED"), ResManager.GetStrOrId("IDS_SET_TIP_CAPTION_HINT"));
                this.sampleModel.RaiseRefreshSampleCollection();
            }
            else if (OperateResult.IsEditting == result)
            {
                MRMsgTipsHelp.Instance.ShowTipsAtCursor("IDS_NOTE_SAMPLE_EDITTING");
            }
            else if (OperateResult.OutOfDate == result)
            {
                DialogResult dr = MRMessageBox.Show(ResManager.GetStrOrId("IDS_ERROR_NOT_NEW_NOTE"),
                                  ResManager.GetStrOrId("IDS_SET_TIP_CAPTION_HINT"), MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if (DialogResult.Yes == dr)
                {
                    this.sampleModel.ReFreshViewModel();
                }
            }
            else if (OperateResult.True == result)
            {
                this.sampleModel.RaiseSampleStateChanged();
            }
            else
            {
                MRMsgTipsHelp.Instance.ShowTipsAtCursor("IDS_FAIL");
            }
        }

        private void OnSampleFlowControlRequsetShowCriticalComment(object sender, EventArgs e)
        {
            // The dialog needs a loaded sample, so nothing opens without a view model.
            if ((null == this.sampleModel) || (null == this.sampleModel.ViewModel))
            {
                return;
            }

            // If ending a pending edit fails, the dialog is not opened, which avoids editing on
            // top of uncommitted changes.
            if (this.sampleModel.IsEditing && !this.sampleModel.EndEdit(true))
            {
                return;
            }

            // The using block disposes the modal form once ShowDialog returns.
            using (EditCriticalCommentForm editForm = new EditCriticalCommentForm(this.sampleModel))
            {
                editForm.ShowDialog(this);
            }
        }

        private void OnSampleFlowControlRequestShowReexam(object sender, EventArgs e)
        {
            if ((null == this.sampleModel) || (null == this.sampleModel.ViewModel))
            {
                return;
            }

            if (this.sampleModel.IsEditing && !this.sampleModel.EndEdit(true))
            {
                return;
            }

            using (ManualReexamForm manualForm = new ManualReexamForm(this.sampleModel))
            {
                manualForm.ShowDialog(this);
            }
        }
        #endregion 公共事件响应方法

        /// <summary>
        /// The steps run in a fixed order: graph, alert flags, operation info, then route data.
        /// RefreshRouteModel reads the sample view model that the earlier steps used.
        /// </summary>
        private void ReFreshData()
        {
            // 更新 流式直方图
            this.UpdateGraphic();
            this.UpdateAlert();

            // With no sample or view model, the flow control receives an empty string and a false
            // error flag.
            string sampleOptInfo = string.Empty;
            SampleOperaterModel operaterModel = null;
            if (this.sampleModel != null && this.sampleModel.ViewModel != null)
            {
                operaterModel = this.sampleModel.ViewModel.SampleOperateModel;
                sampleOptInfo = SampleOptInfoHelper.GetSampleOptInfo(operaterModel);
            }

            this.sampleFlowControl.RefreshSampleOptInfo(sampleOptInfo, operaterModel != null && operaterModel.HasErrorRunState);

            if (this.routeModel != null)
            {
                // The route data is reloaded from the model before the flow control is rebuilt
                // from it.
                this.routeModel.RefreshRouteDataModel();

                this.RefreshRouteModel();
            }
        }

        #region private Helpers
        /// <summary>
        /// 更新审核信息栏
        /// </summary>
        private void RefreshRouteModel()
        {
            StringBuilder routeHistory = new StringBuilder();

            if (this.routeModel != null && this.routeModel.ViewModel != null)
            {
                RouteDataModel routeData = this.routeModel.ViewModel;
                routeHistory.Append(UIHelper.FormatRouteRuleHistory(routeData));

                if (this.sampleModel != null && this.sampleModel.ViewModel != null)
                {
                    // This flag is true only when the report list includes BloodRoutine.
                    bool hasHighMicroScope = this.Reports.Contains(ReportType.BloodRoutine);

                    // SetDatas runs only when both view models exist. If only the route data is
                    // present, the case is logged and the flow control keeps its previous
                    // contents.
                    this.sampleFlowControl.SetDatas(
                        routeData.Action,
                        this.sampleModel.ViewModel.SampleState,
                        hasHighMicroScope,
                        this.sampleModel.ViewModel.AllowShiftAuditWay,
                        this.sampleModel.ViewModel.CriticalCommet.CriticalTag,
                        this.sampleModel.ViewModel.ReexamGroups,
                        this.sampleModel.ViewModel.CanReexamCmd,
                        ItemType.Blood);
                }
                else
                {
                    GenericLogger<TraceLogger>.RecordInfo("GraphPanel.RefreshRouteModel : (this.sampleModel == null || this.sampleModel.ViewModel == null )");
                }
            }
            else
            {
                // Without route data, the flow control is cleared instead of showing stale values.
                this.sampleFlowControl.ClearDatas();
            }
        }

        private void UpdateGraphic()
        {
            // 更新流式图
            SampleModelDto dto = this.sampleModel == null ? null : this.sampleModel.ViewModel;
            // With no model or view model, a null test is passed on, together with a possibly null
            // sampleModel.
            TestModel test = dto == null ? null : dto.GetReportCurrentTest(ReportType.BloodRoutine);
            this.graphicCtrl.UpdateGraph(test, this.sampleModel);
        }

        private void UpdateAlert()
        {
            SampleModelDto dto = this.sampleModel == null ? null : this.sampleModel.ViewModel;
            // Alarms are filtered by the current report list. A missing view model empties the
            // flag box.
            AbnormalAlert[] alerts = dto == null ? null : dto.GetCurrentAlarms(this.Reports);
            if (alerts == null)
            {
                this.expandBoxFlag.Msg = string.Empty;
                return;
            }

            this.expandBoxFlag.Msg = UIHelper.GetAlert(alerts);
        }
        #endregion private Helpers
    }
}
