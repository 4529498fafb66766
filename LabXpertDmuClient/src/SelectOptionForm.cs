/*
 * Lets the user pick current data, all data or a date range for the operation named by a
 * SelectType, and exposes the pick as SelectResult. The caller passes SelectOption flags and can
 * set Start and End to the available range. OnShown then lays out only the flagged options. On OK,
 * ValidInput checks the choice and lets PreCompleteChoose subscribers veto it; only then does
 * SetSelectResult record it and the dialog close.
 */
using System;
using System.Threading;
using System.Windows.Forms;
using LabXpertDmuClient.Properties;
using Quavito.Hematology.PublicControls;
using Quavito.Hematology.Utility;

namespace LabXpertDmuClient
{
	public partial class SelectOptionForm : MRFormFoundation
	{
		/// <summary>
		/// Form height with no option shown. Each visible option adds its own height, and the total
		/// is floored at MinHeight.
		/// </summary>
		private const int BaseHeight = 124;

		private const int CurrentHeight = 40;

		private const int TotalHeight = 40;

		private const int ChooseHeight = 90;

		private const int MinHeight = 180;

		private const int StartY = 55;

		private SelectOption options;

		private SelectType select;

		private DateTime testStart;

		private DateTime testEnd;

		/// <summary>
		/// Backing delegate for PreCompleteChoose. ValidInput copies it to a local before the null
		/// check, so the check and the call use the same delegate list.
		/// </summary>
		private EventHandler<PreCompleteEventArgs> preCompleteChoose;

		/// <summary>
		/// Lock-free subscription: if another thread swaps preCompleteChoose between the read and the exchange,
		/// the loop retries with the newer list so no handler is lost.
		/// </summary>
		public event EventHandler<PreCompleteEventArgs> PreCompleteChoose
		{
			add
			{
				EventHandler<PreCompleteEventArgs> current = preCompleteChoose;
				EventHandler<PreCompleteEventArgs> original;
				do
				{
					original = current;
					EventHandler<PreCompleteEventArgs> updated = (EventHandler<PreCompleteEventArgs>)Delegate.Combine(original, value);
					current = Interlocked.CompareExchange<EventHandler<PreCompleteEventArgs>>(ref preCompleteChoose, updated, original);
				}
				while ((object)current != original);
			}
			remove
			{
				EventHandler<PreCompleteEventArgs> current = preCompleteChoose;
				EventHandler<PreCompleteEventArgs> original;
				do
				{
					original = current;
					EventHandler<PreCompleteEventArgs> updated = (EventHandler<PreCompleteEventArgs>)Delegate.Remove(original, value);
					current = Interlocked.CompareExchange<EventHandler<PreCompleteEventArgs>>(ref preCompleteChoose, updated, original);
				}
				while ((object)current != original);
			}
		}

		public SelectResult SelectResult
		{
			get;
			private set;
		}

		public DateTime Start
		{
			get
			{
				// Drops the time of day, so the range begins at midnight of the picked day.
				return dtpStart.Value.Date;
			}
			set
			{
				dtpStart.Value = value;
				testStart = value;
			}
		}

		public DateTime End
		{
			get
			{
				DateTime value = dtpEnd.Value;
				// Returns the last second of the picked day: a pick of 10:00 on the 5th gives
				// 23:59:59 on the 5th, so the whole end day is included.
				return value.Date.AddDays(1.0).AddSeconds(-1.0);
			}
			set
			{
				dtpEnd.Value = value;
				testEnd = value;
			}
		}

		public SelectOptionForm()
		{
			InitializeComponent();
		}

		public SelectOptionForm(SelectOption srcOption, SelectType srcSelect)
			: this()
		{
			options = srcOption;
			select = srcSelect;
		}

		public override void LoadCtrlsText()
		{
			mrbCurrent.Text = ResManager.GetStrOrId("IDS_QC_CURRENT");
			mrbAll.Text = ResManager.GetStrOrId("IDS_QC_ALL");
			mrbManual.Text = ResManager.GetStrOrId("IDS_QC_SPECIFIED_DATA");
			// Only Communicate gets a start label on OK; every other type uses the plain OK text.
			btnOK.Text = ((SelectType.Communicate == select) ? ResManager.GetStrOrId("IDS_QC_START") : ResManager.GetStrOrId("IDS_OK"));
			btnCancel.Text = ResManager.GetStrOrId("IDS_CANCEL");
			switch (select)
			{
			case SelectType.Delete:
				Text = ResManager.GetStrOrId("IDS_DELETE");
				break;
			case SelectType.Print:
				Text = ResManager.GetStrOrId("IDS_MENU_PRINT");
				break;
			case SelectType.Preview:
				Text = ResManager.GetStrOrId("IDS_MENU_PREVIEW");
				break;
			case SelectType.Communicate:
				Text = ResManager.GetStrOrId("IDS_SAMPLE_HISTORY_COMM");
				break;
			case SelectType.Export:
				Text = ResManager.GetStrOrId("IDS_MENU_EXPROT");
				break;
			}
		}

		protected override void OnShown(EventArgs e)
		{
			Init();
			base.OnShown(e);
		}

		private void Init()
		{
			try
			{
				mrbCurrent.Visible = ((options & SelectOption.Current) != 0);
				mrbAll.Visible = ((options & SelectOption.Total) != 0);
				mrbManual.Visible = ((options & SelectOption.Choose) != 0);
				mgbDate.Visible = mrbManual.Visible;
				// Options stack downward from StartY in the order Current, All, Manual. With all
				// three flags, the tops are 55, 95 and 135, the date group sits at 167, and the
				// height is 124+40+40+90=294. With only Current, 164 is raised to 180.
				int height = BaseHeight;
				int top = StartY;
				if (mrbCurrent.Visible)
				{
					mrbCurrent.Top = top;
					height += CurrentHeight;
					top += CurrentHeight;
				}
				if (mrbAll.Visible)
				{
					mrbAll.Top = top;
					height += TotalHeight;
					top += TotalHeight;
				}
				if (mrbManual.Visible)
				{
					mrbManual.Top = top;
					mgbDate.Top = top + 32;
					height += ChooseHeight;
				}
				base.Height = ((height > MinHeight) ? height : MinHeight);
				// The first visible option is checked by default; if none is visible, nothing is
				// checked.
				if (mrbCurrent.Visible)
				{
					mrbCurrent.Checked = true;
				}
				else if (mrbAll.Visible)
				{
					mrbAll.Checked = true;
				}
				else if (mrbManual.Visible)
				{
					mrbManual.Checked = true;
				}
			}
			finally
			{
				// Runs even if layout throws, so the date pickers' enabled state matches the
				// Manual option.
				OnManualCheckedChanged(mrbManual, EventArgs.Empty);
			}
		}

		private void OnBtnOKClick(object sender, EventArgs e)
		{
			if (ValidInput())
			{
				SetSelectResult();
				// Setting DialogResult closes a modally shown dialog; when validation fails, the
				// form stays open.
				base.DialogResult = DialogResult.OK;
			}
		}

		private void OnBtnCancelClick(object sender, EventArgs e)
		{
			base.DialogResult = DialogResult.Cancel;
		}

		private void OnManualCheckedChanged(object sender, EventArgs e)
		{
			bool isManual = mrbManual.Checked;
			dtpStart.Enabled = isManual;
			dtpEnd.Enabled = isManual;
		}

		private bool ValidInput()
		{
			EventHandler<PreCompleteEventArgs> eventHandler = null;
			// Subscribers may set Cancel and Tips on the args to veto the Current choice; their
			// Tips text is shown beside OK.
			if (mrbCurrent.Visible && mrbCurrent.Checked)
			{
				eventHandler = preCompleteChoose;
				if (eventHandler != null)
				{
					PreCompleteEventArgs preCompleteEventArgs = new PreCompleteEventArgs(LabXpertDmuClient.SelectResult.Current);
					eventHandler(this, preCompleteEventArgs);
					if (preCompleteEventArgs.Cancel)
					{
						MRMsgTipsHelp.Instance.ShowTips(btnOK, preCompleteEventArgs.Tips);
						return false;
					}
				}
			}
			if (mrbManual.Visible && mrbManual.Checked)
			{
				DateTime start = Start;
				DateTime end = End;
				// Fails when the range is inverted or lies wholly before testStart or after
				// testEnd, the bounds stored by the Start and End setters; a partial overlap
				// passes.
				if (start > end || start > testEnd || end < testStart)
				{
					MRMsgTipsHelp.Instance.ShowTips(btnOK, ResManager.GetStrOrId("IDS_QC_NORECORDS"));
					return false;
				}
				eventHandler = preCompleteChoose;
				if (eventHandler != null)
				{
					PreCompleteEventArgs chooseEventArgs = new PreCompleteEventArgs(LabXpertDmuClient.SelectResult.Choose)
					{
						Start = start,
						End = end
					};
					eventHandler(this, chooseEventArgs);
					if (chooseEventArgs.Cancel)
					{
						// Unlike the Current case, a veto here shows a fixed resource message and
						// ignores the handler's Tips.
						MRMsgTipsHelp.Instance.ShowTips(btnOK, ResManager.GetStrOrId("IDS_QC_NORECORDS"));
						return false;
					}
				}
			}
			return true;
		}

		private void SetSelectResult()
		{
			if (mrbCurrent.Visible && mrbCurrent.Checked)
			{
				SelectResult = LabXpertDmuClient.SelectResult.Current;
				return;
			}
			if (mrbAll.Visible && mrbAll.Checked)
			{
				SelectResult = LabXpertDmuClient.SelectResult.Total;
				return;
			}
			if (mrbManual.Visible && mrbManual.Checked)
			{
				SelectResult = LabXpertDmuClient.SelectResult.Choose;
				return;
			}
			// Reached only when no visible option is checked, such as when no option flag was
			// given.
			SelectResult = LabXpertDmuClient.SelectResult.None;
		}
	}
}
