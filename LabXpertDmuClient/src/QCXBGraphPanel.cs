/*
 * Shows the XB quality-control trend graph, with the setter and samples-per-group figures, for
 * data held by the singleton XBMultiQCViewModel. The panel subscribes to the view model's
 * ViewModelChanged event while its window handle exists and redraws the labels and the graph on
 * each notification. Entering the panel or changing instrument asks the view model to reload for
 * the current channel type. The delete, print and preview menu items all go through one click
 * handler. Delete asks for a scope and then a confirmation before calling the QC management
 * service, and print asks for a date range first.
 */
using Quavito.Hematology.CommonTypes;
using Quavito.Hematology.CustomControls;
using Quavito.Hematology.Logger;
using Quavito.Hematology.PublicControls;
using Quavito.Hematology.Utility;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using Quavito.Hematology.Applications;
namespace LabXpertDmuClient
{
    using Quavito.Hematology.LabXpertServices;
    public partial class QCXBGraphPanel : QCPanelBase
    {
        /// <summary>
        /// Created once per panel; OnMenuItemClick tells the commands apart by reference, so these
        /// same instances must be the ones GetMenus wraps.
        /// </summary>
        private CommandMenuItem lxmDelete = new CommandMenuItem();
        private CommandMenuItem lxmPrint = new CommandMenuItem();
        private CommandMenuItem lxmPreview = new CommandMenuItem();

        /// <summary>
        /// Click handlers are attached here only once, so later calls to GetMenus do not add
        /// duplicate subscriptions.
        /// </summary>
        public QCXBGraphPanel()
        {
            InitializeComponent();
            InitMenuItems();
        }

        /// <summary>
        /// LoadMultiLang replaces the trend control's built-in captions, so Render is called after
        /// it to repaint them in the current language.
        /// </summary>
        public override void LoadCtrlsText()
        {
            base.LoadCtrlsText();
            lxmDelete.Text = ResManager.GetStrOrId("IDS_DELETE");
            lxmPrint.Text = ResManager.GetStrOrId("IDS_MENU_PRINT");
            lxmPreview.Text = ResManager.GetStrOrId("IDS_MENU_PREVIEW");
            lblSetterTitle.Text = ResManager.GetStrOrId("IDS_STATIC_SETTER");
            lblCountTitle.Text = ResManager.GetStrOrId("IDS_STATIC_SAMPLE_NUM1");
            QCGraphHelper.LoadMultiLang(multiQCTrend);
            multiQCTrend.Render();
        }

        /// <summary>
        /// Subscribing after base setup means the first refresh below draws whatever data the
        /// singleton already holds, before any change notification arrives.
        /// </summary>
        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            XBMultiQCViewModel.Instance.ViewModelChanged += OnViewModelChanged;
            RefreshFileSetInfo();
            RefreshGraph();
        }

        /// <summary>
        /// The singleton's event would otherwise keep a reference to this panel and keep calling
        /// into a destroyed control.
        /// </summary>
        protected override void OnHandleDestroyed(EventArgs e)
        {
            base.OnHandleDestroyed(e);
            XBMultiQCViewModel.Instance.ViewModelChanged -= OnViewModelChanged;
        }

        /// <summary>
        /// Only requests a reload; the panel redraws when the view model raises ViewModelChanged.
        /// </summary>
        protected override void OnEnter()
        {
            base.OnEnter();
            XBMultiQCViewModel.Instance.RefreshViewModel(instrumentQCChannelType);
        }

        /// <summary>
        /// Each call builds new command bar items around the same three menu items, in the order
        /// delete, print, preview.
        /// </summary>
        public override List<QCCommandBarItem> GetMenus()
        {
            List<CommandMenuItem> clickItems = new List<CommandMenuItem>() { lxmDelete, lxmPrint, lxmPreview };
            return clickItems.Select(c => CreateCommandBarItem(c, true)).ToList();
        }

        protected override void OnInstrumentChanged()
        {
            base.OnInstrumentChanged();
            XBMultiQCViewModel.Instance.RefreshViewModel(instrumentQCChannelType);
        }
        
        private void InitMenuItems()
        {
            List<QCCommandBarItem> menuItems = GetMenus();
            foreach (QCCommandBarItem item in menuItems)
            {
                item.Command.Click += OnMenuItemClick;
            }

            QCGraphHelper.InitMenuStyle(lxmDelete, QCMenuType.Delete);
            QCGraphHelper.InitMenuStyle(lxmPrint, QCMenuType.Print);
            QCGraphHelper.InitMenuStyle(lxmPreview, QCMenuType.Preview);
        }
        
        private void RefreshFileSetInfo()
        {
            // Set info counts only when Data and QCSetInfo are non-null and QCSetInfo is not
            // IsEmpty; in every other case both value labels are cleared.
            QCXBSetModel xbSetInfo = XBMultiQCViewModel.Instance.Data != null &&
                XBMultiQCViewModel.Instance.Data.QCSetInfo != null &&
                !XBMultiQCViewModel.Instance.Data.QCSetInfo.IsEmpty ?
                XBMultiQCViewModel.Instance.Data.QCSetInfo : null;
            if (xbSetInfo == null)
            {
                lblSetterText.Text = string.Empty;
                lblCountText.Text = string.Empty;
                return;
            }
            
            lblSetterText.Text = xbSetInfo.InputPerson;
            lblCountText.Text = xbSetInfo.SamplesPerPoint.ToString();
        }

        private void RefreshGraph()
        {
            // The graph is drawn only when there is at least one channel and at least one
            // reference limit. The channel type passed is fixed to BloodRoutine. Otherwise the
            // trend is emptied and rendered blank, so stale points do not stay on screen.
            if (XBMultiQCViewModel.Instance.Data != null &&
                XBMultiQCViewModel.Instance.Data.ChannelInfo != null &&
                XBMultiQCViewModel.Instance.Data.ChannelInfo.Count > 0 &&

                XBMultiQCViewModel.Instance.Data.QCSetInfo != null &&
                XBMultiQCViewModel.Instance.Data.QCSetInfo.RefLimits != null && 
                XBMultiQCViewModel.Instance.Data.QCSetInfo.RefLimits.Count > 0)
            {
                QCGraphHelper.RefreshGraph(multiQCTrend, QCType.XB, XBMultiQCViewModel.Instance.Data.QCSetInfo.Identifier,
                    InstrumentQCChannelType.BloodRoutine, string.Empty, true);
            }
            else
            {
                multiQCTrend.ClearData();
                multiQCTrend.Render();
            }

        }

        /// <summary>
        /// Events may be raised off the UI thread. BeginInvoke queues the call on the UI thread
        /// without blocking the raiser, and the re-entered call takes the direct path.
        /// </summary>
        private void OnViewModelChanged(object sender, EventArgs e)
        {
            if (this.InvokeRequired)
            {
                BeginInvoke(new EventHandler(OnViewModelChanged), sender, e);
                return;
            }

            RefreshFileSetInfo();
            RefreshGraph();
            // End is called only after both the labels and the graph have been refreshed.
            multiQCTrend.End();
        }

        /// <summary>
        /// Nothing happens when there are no dated points. Cancelling either the scope dialog or
        /// the confirmation leaves the data unchanged, and a result other than Total or Current
        /// does nothing.
        /// </summary>
        private void HandleDeletePoints()
        {
            if (XBMultiQCViewModel.Instance.SortedDateSet.Count <= 0)
            {
                return;
            }

            SelectResult result = SelectResult.None;
            using (SelectOptionForm frm = new SelectOptionForm(SelectOption.CurrentTotal, SelectType.Delete))
            {
                if (DialogResult.OK != frm.ShowDialog(this))
                {
                    return;
                }

                result = frm.SelectResult;
            }

            //确认删除
            DialogResult msgResult = DialogResult.Cancel;
            string contentText = ResManager.GetStrOrId("IDS_ENSURE_DELETE");
            string captionText = ResManager.GetStrOrId("IDS_SET_TIP_CAPTION_HINT");
            msgResult = MRMsgTipsHelp.Instance.ShowMessage(this, contentText, captionText, MessageBoxButtons.OKCancel);
            if (DialogResult.OK != msgResult)
            {
                return;
            }

            if (SelectResult.Total == result)
            {
                ClientServiceOP.Instance.QCManagementService.RemoveAllQCPoints();

                XBMultiQCViewModel.Instance.RefreshViewModel(instrumentQCChannelType);
            }
            else if (SelectResult.Current == result)
            {
                RemoveCurrentPoints();
            }
        }

        /// <summary>
        /// Focus and scroll position are saved before the reload and written back afterwards, so
        /// the view stays where the user was. If no points are found, the service is still called
        /// with an empty dictionary.
        /// </summary>
        private void RemoveCurrentPoints()
        {
            int focusedIndex = multiQCTrend.CurrentFocusedIndex;
            int scrollOffset = multiQCTrend.HorizontalScrollingOffset;
            Dictionary<CountChannelType, string[]> currentData = GetCurrentPoints();
            ClientServiceOP.Instance.QCManagementService.RemoveQCPoints(currentData);

            XBMultiQCViewModel.Instance.RefreshViewModel(instrumentQCChannelType);

            multiQCTrend.CurrentFocusedIndex = focusedIndex;
            multiQCTrend.HorizontalScrollingOffset = scrollOffset;
        }

        /// <summary>
        /// CurrentFocusedIndex is 1-based into the sorted date set, and 0 or less means nothing is
        /// focused. Every early exit returns an empty dictionary. Each channel contributes at most
        /// one identifier, because the inner loop stops at the first point whose time matches
        /// exactly.
        /// </summary>
        private Dictionary<CountChannelType, string[]> GetCurrentPoints()
        {
            Dictionary<CountChannelType, string[]> ret = new Dictionary<CountChannelType, string[]>();

            int currIndex = multiQCTrend.CurrentFocusedIndex;
            if (currIndex <= 0)
            {
                return ret;
            }

            SortedSet<DateTime> dateSet = XBMultiQCViewModel.Instance.SortedDateSet;
            if (dateSet == null || currIndex > dateSet.Count)
            {
                return ret;
            }

            // For example, a focused index of 3 gives ElementAt(2), the third-earliest time in the
            // set.
            DateTime currTime = dateSet.ElementAt(currIndex - 1);
            if (XBMultiQCViewModel.Instance.Data == null ||
                XBMultiQCViewModel.Instance.Data.ChannelInfo == null ||
                XBMultiQCViewModel.Instance.Data.ChannelInfo.Count <= 0)
            {
                return ret;
            }

            QCChannelInfo[] channelInfoList = XBMultiQCViewModel.Instance.Data.ChannelInfo.ToArray();
            foreach (QCChannelInfo item in channelInfoList)
            {
                if (item.TestPoints == null)
                {
                    continue;
                }

                foreach (QCPointInfo point in item.TestPoints)
                {
                    if (point.Time != currTime)
                    {
                        continue;
                    }

                    // The key is the channel's Type cast to CountChannelType, and the value is an
                    // array holding one point identifier.
                    ret.Add((CountChannelType)item.Type, new string[] { point.Identifier });

                    break;
                }
            }

            return ret;
        }
       
        /// <summary>
        /// Only a Choose selection is checked here. The dialog's completion is cancelled when no
        /// dated point falls in the inclusive range from start to end, so a Total selection is
        /// never blocked by this handler.
        /// </summary>
        private void OnPreCompleteChoose(object sender, PreCompleteEventArgs e)
        {
            SelectResult result = e.Select;
            DateTime start = e.Start;
            DateTime end = e.End;
            if (SelectResult.Choose == result)
            {
                SortedSet<DateTime> timeSet = XBMultiQCViewModel.Instance.SortedDateSet;                  
                e.Cancel = timeSet.Count(d => d >= start && d <= end) <= 0;
            }
        }

        /// <summary>
        /// Printing needs non-empty set info and at least one dated point. The dialog is seeded
        /// with the first and last entries of the sorted set, which are the earliest and latest
        /// times.
        /// </summary>
        private void HandlePrint(bool isPreview)
        {
            if (XBMultiQCViewModel.Instance.Data == null ||
                XBMultiQCViewModel.Instance.Data.QCSetInfo == null ||
                XBMultiQCViewModel.Instance.Data.QCSetInfo.IsEmpty)
            {
                return;
            }

            SortedSet<DateTime> timeSet = XBMultiQCViewModel.Instance.SortedDateSet;
            if (timeSet.Count <= 0)
            {
                return;
            }

            QCXBGraphPrint printTask = null;
            DateTime start = DateTime.MinValue;
            DateTime end = DateTime.MinValue;
            SelectType type = isPreview ? SelectType.Preview : SelectType.Print;
            bool isSuccess = false;
            using (SelectOptionForm frm = new SelectOptionForm(SelectOption.TotalChoose, type))
            {
                try
                {
                    frm.PreCompleteChoose += OnPreCompleteChoose;
                    start = frm.Start = timeSet.FirstOrDefault();
                    end = frm.End = timeSet.LastOrDefault();
                    if (DialogResult.OK != frm.ShowDialog(this))
                    {
                        return;
                    }

                    start = frm.Start;
                    end = frm.End;

                    printTask = CreatePrintTask(start, end);
                    if (printTask == null)
                    {
                        return;
                    }

                    PrintHelper.Print(printTask, isPreview);

                    isSuccess = true;
                }
                finally
                {
                    // The handler is detached in finally, so it is removed on every exit path,
                    // including the early returns.
                    frm.PreCompleteChoose -= OnPreCompleteChoose;

                    // Any exit before isSuccess is set is logged, and that includes the user
                    // cancelling the dialog.
                    GenericLogger<TraceLogger>.RecordInfoIf(!isSuccess, "QCXBGraphPanel.Print:fail, isPreview is {0}, print is {1}.",
                        isPreview, printTask);
                }
            }     
        }

        /// <summary>
        /// Returns null for a reversed range or missing data. Otherwise the date range is turned
        /// into start and end indexes on the trend control before the print task is built, because
        /// the task receives that same control.
        /// </summary>
        private QCXBGraphPrint CreatePrintTask(DateTime start, DateTime end)
        {
            if (start > end || XBMultiQCViewModel.Instance.Data == null)
            {
                return null;
            }

            multiQCTrend.StartIndexPrinted = QCGraphHelper.GetStartIndex(XBMultiQCViewModel.Instance.SortedDateSet, start);
            multiQCTrend.EndIndexPrinted = QCGraphHelper.GetEndIndex(XBMultiQCViewModel.Instance.SortedDateSet, end);
            
            return new QCXBGraphPrint(XBMultiQCViewModel.Instance.Data, start, end, multiQCTrend);
        }

        private void OnMenuItemClick(object sender, EventArgs e)
        {
            CommandMenuItem clickMenu = sender as CommandMenuItem;
            if (clickMenu == lxmDelete)
            {
                HandleDeletePoints();
            }
            else if (clickMenu == lxmPrint)
            {
                HandlePrint(false);
            }
            else if (clickMenu == lxmPreview)
            {
                HandlePrint(true);
            }
        }
    }
}
