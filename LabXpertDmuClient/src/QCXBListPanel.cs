/*
 * Shows the XB quality-control list for the current set: two labels for the setter and samples per
 * point, and a grid with fixed header rows and columns followed by one column per date from the
 * shared XBMultiQCViewModel singleton. While the control's handle exists it listens to
 * ViewModelChanged, and each change rebuilds the labels and the whole grid. The delete, print,
 * preview and export menu items share one click handler that dispatches on reference identity.
 * Delete and print open a SelectOptionForm whose choice is checked by OnPreCompleteChoose before
 * it closes, and a delete ends by asking the view model to refresh for the current channel type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quavito.Hematology.CustomControls;
using System.Windows.Forms;
using Quavito.Hematology.Utility;
using Quavito.Hematology.PublicControls;

using Quavito.Hematology.CommonTypes;
namespace LabXpertDmuClient
{
    using Quavito.Hematology.LabXpertServices;
	public partial class QCXBListPanel : QCPanelBase
	{
		/// <summary>
		/// Count of non-data header rows that every QCTableHelper call receives; all calls must use
		/// the same value or data lands in header rows.
		/// </summary>
		private const int FixedRowCount = 3;
		/// <summary>
		/// Three leading columns, matching the designer's colParam, colRefValue and colLimit; date
		/// columns start after them.
		/// </summary>
		private const int FixedColCount = 3;
		/// <summary>
		/// Reset in OnHandleCreated, so the first OnEnter after a handle is made only adjusts
		/// scrolling and later entries refresh data.
		/// </summary>
		private bool firstEnter = true;
		private CommandMenuItem lxmDelete = new CommandMenuItem();
		private CommandMenuItem lxmPrint = new CommandMenuItem();
		private CommandMenuItem lxmPreview = new CommandMenuItem();
		private CommandMenuItem lxmExport = new CommandMenuItem();

		public QCXBListPanel()
		{
			InitializeComponent();
			// Must run after InitializeComponent, because it works on the designer-created grid
			// and its columns.
			QCTableHelper.InitDataGrid(dgvList, FixedRowCount, FixedColCount);
			InitMenuItems();
		}

		public override void LoadCtrlsText()
		{
			base.LoadCtrlsText();
			lblSetterTitle.Text = ResManager.GetStrOrId("IDS_STATIC_SETTER");
			lblCountTitle.Text = ResManager.GetStrOrId("IDS_STATIC_SAMPLE_NUM1");
			lxmDelete.Text = ResManager.GetStrOrId("IDS_DELETE");
			lxmPrint.Text = ResManager.GetStrOrId("IDS_MENU_PRINT");
			lxmPreview.Text = ResManager.GetStrOrId("IDS_MENU_PREVIEW");
			lxmExport.Text = ResManager.GetStrOrId("IDS_MENU_EXPROT");
		}

		public override List<QCCommandBarItem> GetMenus()
		{
			var menuItems = new List<CommandMenuItem>
				{
					lxmDelete,
					lxmPrint,
					lxmPreview,
					lxmExport,
				};

			return menuItems.Select(c => CreateCommandBarItem(c, true)).ToList();
		}

        /// <summary>
        /// Subscribing here and unsubscribing in OnHandleDestroyed keeps the singleton's event from
        /// holding a reference to this panel after its handle is gone.
        /// </summary>
        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
			firstEnter = true;
            XBMultiQCViewModel.Instance.ViewModelChanged += OnViewModelChanged;

            // Fills the panel at once from whatever the view model already holds, without waiting
            // for the next change event.
            RefreshFileSetInfo();
            RefreshDgv();
        }

		protected override void OnHandleDestroyed(EventArgs e)
		{
			base.OnHandleDestroyed(e);
			XBMultiQCViewModel.Instance.ViewModelChanged -= OnViewModelChanged;
		}

		protected override void OnEnter()
		{
			base.OnEnter();
			if (firstEnter)
			{
				dgvList.Columns[0].Selected = false; //防止自动选中第一个单元格，触发导致滚动到前边
				firstEnter = false;
				dgvList.End(); 
			}
			else
			{
				// On later entries the data is reloaded; the redraw then comes through
				// OnViewModelChanged, not from here.
				XBMultiQCViewModel.Instance.RefreshViewModel(this.instrumentQCChannelType);
			}
		}

		protected override void OnInstrumentChanged()
		{
			base.OnInstrumentChanged();

			XBMultiQCViewModel.Instance.RefreshViewModel(this.instrumentQCChannelType);
		}


		private void InitMenuItems()
		{
			var menus = GetMenus();
			foreach (var item in menus)
			{
				item.Command.Click += OnMenuItemClick;
			}
			QCGraphHelper.InitMenuStyle(lxmDelete, QCMenuType.Delete);
			QCGraphHelper.InitMenuStyle(lxmPrint, QCMenuType.Print);
			QCGraphHelper.InitMenuStyle(lxmPreview, QCMenuType.Preview);
			QCGraphHelper.InitMenuStyle(lxmExport, QCMenuType.Export);
		}

		private void OnMenuItemClick(object sender, EventArgs e)
		{
			var menuItem = sender as CommandMenuItem;
			// Nothing happens if the item cannot take focus.
			if (menuItem == null || !menuItem.Focus())
			{
				return;
			}

			// Only date columns count as samples: with the three fixed columns and no dates, 3 - 3
			// = 0 and no action is started.
			var countOfSample = dgvList.ColumnCount - dgvList.CannotSelectedColumnsCount;
			if (countOfSample <= 0)
			{
				return;
			}

			if (ReferenceEquals(menuItem, lxmDelete))
			{
				//删除
				this.HandleDeletePoints();
			}
			else if (ReferenceEquals(menuItem, lxmPrint))
			{
				//打印
				this.HandlePrint(false);
			}
			else if (ReferenceEquals(menuItem, lxmPreview))
			{
				//预览
				this.HandlePrint(true);
			}
			else if (ReferenceEquals(menuItem, lxmExport))
			{
				//导出
				var data = XBMultiQCViewModel.Instance.Data;
				// With no data or no set, the export falls back to an empty set identifier.
				var setModel = data == null ? null : data.QCSetInfo;
				var setIdentifer = setModel == null ? string.Empty : setModel.Identifier;
				var dates = XBMultiQCViewModel.Instance.SortedDateSet;
				this.HandleExport("XB", setIdentifer, dates);
			}
		}

		#region 删除

		private void HandleDeletePoints()
		{
			// Offers current-or-total; only Current and Total lead to a removal below.
			var command = SelectResult.None;
			using (var pop = new SelectOptionForm(SelectOption.CurrentTotal, SelectType.Delete))
			{
				try
				{
					pop.PreCompleteChoose += OnPreCompleteChoose;
					if (System.Windows.Forms.DialogResult.OK != pop.ShowDialog(this))
					{
						return;
					}

					command = pop.SelectResult;
				}
				finally
				{
					pop.PreCompleteChoose -= OnPreCompleteChoose;
				}
			}

			// A second confirmation follows the option dialog; cancelling either one deletes
			// nothing.
			var result = DialogResult.Cancel;
			var message = ResManager.GetStrOrId("IDS_ENSURE_DELETE");
			var caption = ResManager.GetStrOrId("IDS_SET_TIP_CAPTION_HINT");
			result = MRMsgTipsHelp.Instance.ShowMessage(this, message, caption, MessageBoxButtons.OKCancel);
			if (DialogResult.OK != result)
			{
				return;
			}

			// The refresh sits in finally so the grid is reloaded even if a removal throws part
			// way.
			try
			{
				if (SelectResult.Total == command)
				{
					ClientServiceOP.Instance.QCManagementService.RemoveAllQCPoints();
				}
				else if (SelectResult.Current == command)
				{
					this.RemoveCurrentPoints();
				}
			}
			finally
			{
				XBMultiQCViewModel.Instance.RefreshViewModel(this.instrumentQCChannelType);
			}


		}

		private void RemoveCurrentPoints()
		{
			// Current points are taken from the grid's present selection.
			var currentPoints = QCTableHelper.GetCurrentPoints(this.dgvList);
			ClientServiceOP.Instance.QCManagementService.RemoveQCPoints(currentPoints);
		}

		#endregion

		#region 打印

		/// <summary>
		/// Validates the option dialog before it closes: Current needs at least one selected
		/// column, and Choose needs at least one date inside the inclusive range start..end.
		/// </summary>
		private void OnPreCompleteChoose(object sender, PreCompleteEventArgs e)
		{
			var result = e.Select;
			var start = e.Start;
			var end = e.End;
			if (result == SelectResult.Current)
			{
				e.Cancel = dgvList.SelectedColumns.Count <= 0;
				// The tip text is set on every Current check; whether it is shown depends on
				// Cancel.
				e.Tips = ResManager.GetStrOrId("IDS_QC_NOSELECT");
			}
			else if (result == SelectResult.Choose)
			{
				var dates = XBMultiQCViewModel.Instance.SortedDateSet;
				e.Cancel = !dates.Any(d => d >= start && d <= end);
			}
		}

		private void HandlePrint(bool preview)
		{
			// Both stay at MinValue if the dialog is cancelled, though that path returns early.
			var start = DateTime.MinValue;
			var end = DateTime.MinValue;
			var command = preview ? SelectType.Preview : SelectType.Print;
			using (var pop = new SelectOptionForm(SelectOption.TotalChoose, command))
			{
				try
				{
					pop.PreCompleteChoose += OnPreCompleteChoose;
					var dates = XBMultiQCViewModel.Instance.SortedDateSet;
					// Presets the dialog to the first and last date; an empty date set gives
					// default(DateTime) for both.
					start = pop.Start = dates.FirstOrDefault();
					end = pop.End = dates.LastOrDefault();					
					if (DialogResult.OK != pop.ShowDialog(this))
					{
						return;
					}

					start = pop.Start;
					end = pop.End;
				}
				finally
				{
					pop.PreCompleteChoose -= OnPreCompleteChoose;
				}
			}

			// An inverted range or missing data prints nothing.
			if (XBMultiQCViewModel.Instance.Data == null || start > end)
			{
				return;
			}

			PrintHelper.Print(new QCXBListPrint(XBMultiQCViewModel.Instance.Data, start, end), preview);
		}

		#endregion

		#region 显示

		private void RefreshFileSetInfo()
		{
			// A set that is null or reports IsEmpty is treated the same as no set, blanking both
			// labels.
			var setter = (XBMultiQCViewModel.Instance.Data == null ||
				   XBMultiQCViewModel.Instance.Data.QCSetInfo == null ||
				   XBMultiQCViewModel.Instance.Data.QCSetInfo.IsEmpty) ? null : XBMultiQCViewModel.Instance.Data.QCSetInfo;

			if (setter == null)
			{
				lblSetterText.Text = string.Empty;
				lblCountText.Text = string.Empty;
				return;
			}

			lblSetterText.Text = setter.InputPerson;
			lblCountText.Text = setter.SamplesPerPoint.ToString();
		}

		private void RefreshDgv()
		{
			// Clearing and redrawing the diagonal header happen before the support check, so an
			// unsupported instrument shows an empty grid rather than stale data.
			QCTableHelper.ClearDgv(dgvList, FixedRowCount, FixedColCount);
			QCTableHelper.FillListDiagonalHeader(dgvList, false, false);
			if (!IsSupportXBQC)
			{
				return;
			}
			QCTableHelper.CreateFarAlignColumns(dgvList, FixedRowCount, FixedColCount, XBMultiQCViewModel.Instance.SortedDateSet, true);
			QCTableHelper.CreateRows(dgvList, FixedRowCount, XBMultiQCViewModel.Instance.Data == null ? null : XBMultiQCViewModel.Instance.Data.ChannelInfo,
				InstrumentQCChannelType.BloodRoutine, string.Empty);
			this.FillResult();
		}

		private void FillResult()
		{
			// Stays null when the set has no reference limits; the same value goes to both
			// FillRefLimits and FillData.
			Dictionary<Quavito.Hematology.CommonTypes.CountChannelType, IList<QCParamRefLimit>> dictionary = null;
			var magnify = ClientServiceOP.Instance.QCManagementService.GetQCLimitMagnify();
			if (XBMultiQCViewModel.Instance.Data != null &&
				XBMultiQCViewModel.Instance.Data.QCSetInfo != null &&
				XBMultiQCViewModel.Instance.Data.QCSetInfo.RefLimits != null)
			{
				// All reference limits of the set go under the single key Default.
				dictionary = new Dictionary<Quavito.Hematology.CommonTypes.CountChannelType, IList<QCParamRefLimit>>
					{
						{Quavito.Hematology.CommonTypes.CountChannelType.Default, XBMultiQCViewModel.Instance.Data.QCSetInfo.RefLimits}
					};
			}
            QCTableHelper.FillRefLimits(dgvList, FixedRowCount, dictionary, XBMultiQCViewModel.Instance.SortedDateSet, magnify);
			{
				// An empty channel list is passed as null, like a missing one.
				IList<QCChannelInfo> channelInfo = null;
				if (XBMultiQCViewModel.Instance.Data != null &&
					XBMultiQCViewModel.Instance.Data.ChannelInfo != null &&
					XBMultiQCViewModel.Instance.Data.ChannelInfo.Count > 0)
				{
					channelInfo = XBMultiQCViewModel.Instance.Data.ChannelInfo;
				}
                QCTableHelper.FillData(dgvList, FixedRowCount, FixedColCount, channelInfo, dictionary, XBMultiQCViewModel.Instance.SortedDateSet,
					DateTime.MaxValue, false, InstrumentQCChannelType.BloodRoutine, string.Empty, true);
			}

		}

		#endregion

        #region OnViewModelChanged
		private void OnViewModelChanged(object sender, EventArgs e)
		{
			// Events may come from another thread; BeginInvoke re-enters this same handler on the
			// UI thread without blocking the sender.
			if (this.InvokeRequired)
			{
				this.BeginInvoke(new EventHandler(OnViewModelChanged), sender, e);
				return;
			}

            RefreshFileSetInfo();
            RefreshDgv();
            dgvList.Columns[0].Selected = false; //防止自动选中第一个单元格，触发导致滚动到前边
            this.dgvList.End();
		}
		#endregion
	
	}
}
