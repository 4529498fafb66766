/*
 * Settings panel that loads display options from DisplayConfigHelper when it is entered, lets the
 * user edit them, and writes back only the groups that changed. OnEnter syncs the helper, copies
 * its lists into working fields and fills every control from them. Each Is*Changed check first
 * runs a Collect* method that rebuilds a working list from its control, then compares it with the
 * helper's stored value. Save runs the same checks, sends each changed group to
 * ServerConfigService on its own, and then has the helper reload it. CanLeave calls Save only when
 * the user agrees, and OnEnter must run before any check because the working lists stay null until
 * then.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quavito.Hematology.CustomControls;
using System.Windows.Forms;
using Quavito.Hematology.Utility;
using Quavito.Hematology.Logger;
using Quavito.Hematology.PublicControls;

using Quavito.Hematology.Applications;
using Quavito.Hematology.CommonTypes;
namespace LabXpertDmuClient
{
    using Quavito.Hematology.LabXpertServices;
	public partial class DisplaySetup : ModulePanel
	{
		/// <summary>
		/// Working copies of the helper's settings, edited through the UI and compared against the
		/// helper to detect changes; the Collect* methods clear and refill them in place.
		/// </summary>
		private List<string> blParamsOrder;
		private List<string> bdParamsOrder;
		private List<string> microParamsOrder;
		private List<SampleListCol> displayCols;
		/// <summary>
		/// Holds the Name (analyzer identifier) of each checked analyzer box; an empty list means
		/// no filter.
		/// </summary>
		private List<string> filterAnalyzers;
		/// <summary>
		/// Analyzer boxes in slot order: analyzer i from GetAnalyzers goes to chkAnalyzerList[i],
		/// so chk1 is slot 0.
		/// </summary>
		private List<MRCheckBox> chkAnalyzerList;

		public DisplaySetup()
		{
			InitializeComponent();
			// The high and low combo boxes are filled here, before any refresh picks an index in
			// them.
			InitCbxItem();
			InitHighLowCbxItem();
			// The list holds seven boxes, so at most seven analyzers can be shown; chkAll is kept
			// out of it.
			chkAnalyzerList = new List<MRCheckBox> { chk1, chk2, chk3, chk4, chk5, chk6, chk7 };

			// The sample column list uses this panel's own add, delete and move handlers so that
			// fixed columns cannot be removed or moved.
			ctrlSampleDisplayColumnsSelection.SetButtonAreaWidth(25);
			ctrlSampleDisplayColumnsSelection.SetButtonItems(new CollectionSelectionControlButtonItem(
				ResManager.GetStrOrId("IDS_TABLEREVIEW_ADD"), string.Empty, AddSampleDisplayColumn),
				new CollectionSelectionControlButtonItem(
				ResManager.GetStrOrId("IDS_DELETE"), string.Empty, RemoveSampleDisplayColumn),
				new CollectionSelectionControlButtonItem(
				string.Empty, string.Empty, CollectionSelectionControlImage.MoveUpImg, MoveSampleDisplayColumnUp),
				new CollectionSelectionControlButtonItem(
				string.Empty, string.Empty, CollectionSelectionControlImage.MoveDownImg, MoveSampleDisplayColumnDown));

			// The three parameter lists share one button set: add, insert, delete, split line and
			// four move buttons.
			ctrlReportParametersSelection.SetButtonAreaWidth(36);
			ctrlReportParametersSelection.SetButtonItems(ParameterSelectionCtrl.AddParameterButtonItem,
				ParameterSelectionCtrl.InsertParameterButtonItem, ParameterSelectionCtrl.DeleteParameterButtonItem, ParameterSelectionCtrl.AddSplitLineButtonItem,
				CollectionSelectionControl.MoveSelectionToTopButtonItem, CollectionSelectionControl.MoveSelectionUpButtonItem,
				CollectionSelectionControl.MoveSelectionDownButtonItem, CollectionSelectionControl.MoveSelectionBottomButtonItem);

			ctrlBodyParameterSelection.SetButtonAreaWidth(36);
			ctrlBodyParameterSelection.SetButtonItems(ParameterSelectionCtrl.AddParameterButtonItem,
				ParameterSelectionCtrl.InsertParameterButtonItem, ParameterSelectionCtrl.DeleteParameterButtonItem, ParameterSelectionCtrl.AddSplitLineButtonItem,
				CollectionSelectionControl.MoveSelectionToTopButtonItem, CollectionSelectionControl.MoveSelectionUpButtonItem,
				CollectionSelectionControl.MoveSelectionDownButtonItem, CollectionSelectionControl.MoveSelectionBottomButtonItem);

			ctrlMicroCheckParametersSelection.SetButtonAreaWidth(36);
			ctrlMicroCheckParametersSelection.SetButtonItems(ParameterSelectionCtrl.AddParameterButtonItem,
				ParameterSelectionCtrl.InsertParameterButtonItem, ParameterSelectionCtrl.DeleteParameterButtonItem, ParameterSelectionCtrl.AddSplitLineButtonItem,
				CollectionSelectionControl.MoveSelectionToTopButtonItem, CollectionSelectionControl.MoveSelectionUpButtonItem,
				CollectionSelectionControl.MoveSelectionDownButtonItem, CollectionSelectionControl.MoveSelectionBottomButtonItem);
		}

		public override void LoadCtrlsText()
		{
			base.LoadCtrlsText();
			lbItemType.Text = ResManager.GetStrOrId("IDS_BLOODMODE");
			gbxColorSet.Text = ResManager.GetStrOrId("IDS_SET_COLOR_SETTING");
			gbxReportParamsOrder.Text = ResManager.GetStrOrId("IDS_SET_REPORT_PARAM_ORDER");
			gbxMicroParamsOrder.Text = ResManager.GetStrOrId("IDS_SET_MICRO_PARAM_ORDER");
			rdoBkgColor.Text = ResManager.GetStrOrId("IDS_SET_BACKGROUD_COLOR");
			rdoTextColor.Text = ResManager.GetStrOrId("IDS_SET_TEXT_COLOR_POSITION");
			gbxDisplayCols.Text = ResManager.GetStrOrId("IDS_TABLEREVIEW_SAMPLELIST");
			gbxFranceNameOrderSet.Text = ResManager.GetStrOrId("IDS_SET_FRANCH_NAME_ORDER");
			rbFamilyNameFirst.Text = ResManager.GetStrOrId("IDS_SET_LAST_NAME_FIRST");
			rbFamilyNameLast.Text = ResManager.GetStrOrId("IDS_SET_FIRST_NAME_FIRST");

			grpUserGuide.Text = ResManager.GetStrOrId("IDS_CLIENT_SETTING_WIZARD");
			btnRunUserGuide.Text = ResManager.GetStrOrId("IDS_CLIENT_SETTING_WIZARD");
			gbxAnalyzers.Text = ResManager.GetStrOrId("IDS_SET_DISPLAY_SAMPLE_FILTER");
			chkAll.Text = ResManager.GetStrOrId("IDS_SET_DISPLAY_FILTER_SHOW_ALL");
			gbxQc.Text = ResManager.GetStrOrId("IDS_SET_QC_MONTH_GRAPH_DISPLAY_SWITCH");
			cbSelectQcMonthType.Text = ResManager.GetStrOrId("IDS_SET_QC_MONTH_GRAPH_ENABLE_DATA_RANGE");
			gbxSampleOrder.Text = ResManager.GetStrOrId("IDS_SET_SAMPLE_ORDER");
			chkUrgencySampleFirst.Text = ResManager.GetStrOrId("IDS_SET_URGENT_TOPMOST");

			ctrlSampleDisplayColumnsSelection.SetItemColumnHeaderText(ResManager.GetStrOrId("IDS_TABLEREVIEW_NAME_COLUMN"));
			ctrlReportParametersSelection.SetItemColumnHeaderText(ResManager.GetStrOrId("IDS_TITLE_PARAMETER"));
			ctrlBodyParameterSelection.SetItemColumnHeaderText(ResManager.GetStrOrId("IDS_TITLE_PARAMETER"));
			ctrlMicroCheckParametersSelection.SetItemColumnHeaderText(ResManager.GetStrOrId("IDS_TITLE_PARAMETER"));

			lblHighLowFlag.Text = ResManager.GetStrOrId("IDS_ADSETTING_MANUFACT_HLALERTSYMBOL");
		}

		/// <summary>
		/// Yes saves and then leaves, No leaves and drops the edits (the next OnEnter reloads
		/// them), and Cancel or a closed dialog keeps the user on the panel.
		/// </summary>
		public override bool CanLeave()
		{
			if (IsChanged())
			{
				DialogResult r = MRMessageBox.Show(this, ResManager.GetString("IDS_SET_SAVE_CURRENT_SETTRING"),
				  ResManager.GetString("IDS_SET_TIP_CAPTION_HINT"), MessageBoxButtons.YesNoCancel);
				switch (r)
				{
					case DialogResult.Yes:
						Save();
						return true;
					case DialogResult.No:
						return true;
					default:
						return false;
				}
			}
			return true;
		}

		protected override void OnEnter()
		{
			base.OnEnter();

			// Sync first so the copies below start from the helper's latest values, then copy each
			// array into a new list so edits never touch the helper's data.
			DisplayConfigHelper.Instance.SyncConfig();
			blParamsOrder = new List<string>(DisplayConfigHelper.Instance.BlReportParamsOrder);
			bdParamsOrder = new List<string>(DisplayConfigHelper.Instance.BdReportParamsOrder);
			microParamsOrder = new List<string>(DisplayConfigHelper.Instance.MicroParamsOrder);
			displayCols = new List<SampleListCol>(DisplayConfigHelper.Instance.DisplayCols);
			filterAnalyzers = new List<string>(DisplayConfigHelper.Instance.FilterAnalyzers);
			RefrshColorSet();
			RefreshHighLowFlag();
			RefreshDgvData();
			RefreshQcMonthSet();
			RefreshSampleOrderSet();

			// Setting index 0 shows the blood list again; if the index was 1 this fires
			// OnComboBoxSelectedChanged, which collects from the controls just filled and redraws
			// them.
			this.cbxItemType.SelectedIndex = 0;
			bool bodyFluidVisible = DisplayConfigHelper.Instance.SupportBodyFluid;
			this.cbxItemType.Visible = bodyFluidVisible;
			this.lbItemType.Visible = bodyFluidVisible;

			// RefreshDisplayNameFormatSet reads gbxQc.Visible, so it must run after
			// RefreshQcMonthSet has set that.
			RefreshAnalyzers();

			RefreshDisplayNameFormatSet();
		}

		/// <summary>
		/// The short-circuit || stops at the first changed group, so later Collect* methods may not
		/// run on that call.
		/// </summary>
		private bool IsChanged()
		{
			return IsUserDisplayConfigChanged() || IsHighLowFlagChanged() || IsDisplayColsConfigChanged()
				|| IsQcMonthSetChanged() || IsDisplayNameFormatChanged() || IsSampleOrderSetChanged();
		}

		/// <summary>
		/// The single | runs every check even after one is true, so each Collect* step refreshes
		/// its working list before Save builds the DTO from them.
		/// </summary>
		private bool IsUserDisplayConfigChanged()
		{
			return IsBdReportParamsChanged() | IsBlReportParamsChanged() | IsMicroParamsChanged()
				| IsColorPositionChanged() | IsFilterAnalyzersChanged();
		}

		/// <summary>
		/// Collecting refreshes both the blood and body fluid lists, so this and
		/// IsBlReportParamsChanged repeat the same work; order matters, since OrderedEquals treats
		/// a reordered list as changed.
		/// </summary>
		private bool IsBdReportParamsChanged()
		{
			CollectReportParamOrderData();
			return !CollectionAdditory.OrderedEquals(bdParamsOrder, DisplayConfigHelper.Instance.BdReportParamsOrder);
		}

		private bool IsBlReportParamsChanged()
		{
			CollectReportParamOrderData();
			return !CollectionAdditory.OrderedEquals(blParamsOrder, DisplayConfigHelper.Instance.BlReportParamsOrder);
		}

		private bool IsMicroParamsChanged()
		{
			CollectMicroParamOrderData();
			return !CollectionAdditory.OrderedEquals(microParamsOrder, DisplayConfigHelper.Instance.MicroParamsOrder);
		}

		/// <summary>
		/// A checked background radio counts as 1 and anything else as 0, compared with the numeric
		/// value of the stored ColorPosition.
		/// </summary>
		private bool IsColorPositionChanged()
		{
			return (rdoBkgColor.Checked ? 1 : 0) != (int)DisplayConfigHelper.Instance.ColorPosition;
		}

		/// <summary>
		/// With no stored specification the flags always count as changed, so Save writes the
		/// selected pair the first time.
		/// </summary>
		private bool IsHighLowFlagChanged()
		{
			var oldValue = DisplayConfigHelper.Instance.SampleFormattingSpecification;
			if (null == oldValue)
			{
				return true;
			}
			string newHigh = cmbHigh.Text;
			string newLow = cmbLow.Text;
			return oldValue.ParamHighFlagText != newHigh || oldValue.ParamLowFlagText != newLow;
		}

		/// <summary>
		/// Analyzer order is ignored here: UniqueCollectionEquals compares the checked identifiers
		/// with the stored filter as sets.
		/// </summary>
		private bool IsFilterAnalyzersChanged()
		{
			CollectFilterAnalyzers();
			return !CollectionAdditory.UniqueCollectionEquals(filterAnalyzers, new List<string>(DisplayConfigHelper.Instance.FilterAnalyzers));
		}

		private bool IsDisplayColsConfigChanged()
		{
			CollectDisplayColOrderData();
			return !CollectionAdditory.OrderedEquals(displayCols, DisplayConfigHelper.Instance.DisplayCols);
		}

		private bool IsQcMonthSetChanged()
		{
			return cbSelectQcMonthType.Checked != DisplayConfigHelper.Instance.AllowSelectQcMonthType;
		}

		private bool IsSampleOrderSetChanged()
		{
			return chkUrgencySampleFirst.Checked != DisplayConfigHelper.Instance.IsUrgencySampleFirst;
		}

		/// <summary>
		/// The name order counts only while its group is visible; a hidden group never reports a
		/// change, and no radio checked means Default.
		/// </summary>
		private bool IsDisplayNameFormatChanged()
		{
			NameFormat nameFormat = NameFormat.Default;
			if (this.gbxFranceNameOrderSet.Visible)
			{
				if (this.rbFamilyNameFirst.Checked)
				{
					nameFormat = NameFormat.FamilyNameFirst;
				}
				else if (this.rbFamilyNameLast.Checked)
				{
					nameFormat = NameFormat.FamilyNameLast;
				}
				else
				{
					nameFormat = NameFormat.Default;
				}
				return DisplayConfigHelper.Instance.GetDisplayActualNameFormat() != nameFormat;
			}

			return false;
		}

		private void Save()
		{
			// Colors, analyzer filter and the three parameter orders travel together in one
			// UserDisplayConfigDTO, so a change in any of them resends all five.
			if (IsUserDisplayConfigChanged())
			{
				// The research parameters are not edited here, so the current ones are kept.
				var dto = new UserDisplayConfigDTO(blParamsOrder.ToList(), bdParamsOrder.ToList(), microParamsOrder.ToList(),
					(Quavito.Hematology.Applications.ColorPosition)(rdoBkgColor.Checked ? ColorPosition.BkgdColor : ColorPosition.TextColor),
					filterAnalyzers.ToList(), DisplayConfigHelper.Instance.ResearchParamsOrder.ToList());

				// Logging and syncing happen only when the server accepts the update; if it fails
				// the other groups below are still saved.
				bool success = ClientServiceOP.Instance.ServerConfigService.UpdateUserDisplayConfig(dto);
				if (success)
				{
					// These checks still compare against the helper's old values because
					// SyncConfig has not run yet, so each log records only the part that really
					// changed.
					if (IsBdReportParamsChanged())
					{
						DisplayConfigHelper.Instance.RecordBdReportParamsLog(bdParamsOrder);
					}
					if (IsBlReportParamsChanged())
					{
						DisplayConfigHelper.Instance.RecordBlReportParamsLog(blParamsOrder);
					}
					if (IsMicroParamsChanged())
					{
						DisplayConfigHelper.Instance.RecordMicroReportParamsLog(microParamsOrder);
					}
					if (IsColorPositionChanged())
					{
						DisplayConfigHelper.Instance.RecordColorPositionLog((Quavito.Hematology.LabXpertServices.ColorPosition)dto.ColorPosition);
					}
					if (IsFilterAnalyzersChanged())
					{
						// The log uses the shown analyzer names (checkbox Text), not the
						// identifiers stored in filterAnalyzers.
						var selectedAnalyzers = chkAnalyzerList.Where(t => filterAnalyzers.Contains(t.Name)).Select(s => s.Text);
						var logList = selectedAnalyzers.ToList();
						DisplayConfigHelper.Instance.RecordFilterAnalyzersLog(logList);
					}
					// Syncing last makes the helper match the saved values, so a later IsChanged
					// returns false for this group.
					DisplayConfigHelper.Instance.SyncConfig();
				}
			}
			if (IsDisplayColsConfigChanged())
			{
				// Each column is mapped to its display name; ToDictionary throws on duplicate
				// keys, so a column may be selected only once.
				var dictionary = displayCols.ToDictionary(c => c, c => UIHelper.GetDisplayColName(c));
				ClientServiceOP.Instance.ServerConfigService.UpdateDisplayCols(dictionary);
				DisplayConfigHelper.Instance.UpdateDisplayCols();
			}

			if (IsQcMonthSetChanged())
			{
				ClientServiceOP.Instance.ServerConfigService.UpdateDisplayQcMonthType(cbSelectQcMonthType.Checked);
				DisplayConfigHelper.Instance.UpdateQcMonthTypeSet();
			}

			if (IsDisplayNameFormatChanged())
			{
				var nameFormat = NameFormat.Default;
				// Save runs this only when the group is visible; anything other than the
				// family-name-first radio is saved as FamilyNameLast.
				if (this.rbFamilyNameFirst.Checked)
				{
					nameFormat = NameFormat.FamilyNameFirst;
				}
				else
				{
					nameFormat = NameFormat.FamilyNameLast;
				}

				ClientServiceOP.Instance.ServerConfigService.UpdateDisplayNameFormat(nameFormat);
				DisplayConfigHelper.Instance.UpdateCultureAndNameFormat();
			}

			if (IsSampleOrderSetChanged())
			{
				ClientServiceOP.Instance.ServerConfigService.UpdateSampleOrderSet(chkUrgencySampleFirst.Checked);
				DisplayConfigHelper.Instance.UpdateSampleOrderSet();
			}

			// The flags are saved last, and only the two combo texts are sent in the new
			// specification.
			if (IsHighLowFlagChanged())
			{
				ClientServiceOP.Instance.ServerConfigService.UpdateSampleFormattingSpecification(CollectHighLowFlagData());
				DisplayConfigHelper.Instance.UpdateSampleFormattingSpecification();
			}
		}

		/// <summary>
		/// Index 0 is blood and 1 is body fluid; OnComboBoxSelectedChanged depends on that order.
		/// </summary>
		private void InitCbxItem()
		{
			this.cbxItemType.Items.Clear();
			this.cbxItemType.Items.Add(ResManager.GetStrOrId("IDS_ITEMTYPE_BLOOD"));
			this.cbxItemType.Items.Add(ResManager.GetStrOrId("IDS_ITEMTYPE_BODYFLUID"));
			this.cbxItemType.SelectedIndex = 0;
			// The handler is attached after SelectedIndex is set, so filling the box does not fire
			// it.
			this.cbxItemType.SelectedIndexChanged += new System.EventHandler(this.OnComboBoxSelectedChanged);
		}

		/// <summary>
		/// The handler keeps the four preview boxes in the color group showing the chosen H and L
		/// texts.
		/// </summary>
		private void InitHighLowCbxItem()
		{
			cmbHigh.Items.Add(ResManager.GetString("IDS_H_FLAG_1"));
			cmbHigh.Items.Add(ResManager.GetString("IDS_H_FLAG_2"));
			cmbHigh.Items.Add(ResManager.GetString("IDS_H_FLAG_3"));
			cmbHigh.SelectedIndexChanged += OnCmbHighLowSelectedIndexChanged;
			cmbLow.Items.Add(ResManager.GetString("IDS_L_FLAG_1"));
			cmbLow.Items.Add(ResManager.GetString("IDS_L_FLAG_2"));
			cmbLow.Items.Add(ResManager.GetString("IDS_L_FLAG_3"));
			cmbLow.SelectedIndexChanged += OnCmbHighLowSelectedIndexChanged;
		}

		/// <summary>
		/// Any stored position other than TextColor selects the background radio.
		/// </summary>
		private void RefrshColorSet()
		{
			if (DisplayConfigHelper.Instance.ColorPosition == ColorPosition.TextColor)
			{
				rdoTextColor.Select();
			}
			else
			{
				rdoBkgColor.Select();
			}
		}

		/// <summary>
		/// Picks the stored flag texts in the combo boxes; a null specification or a text that is
		/// not in the list gives index 0, for example IndexOf returning -1 becomes 0.
		/// </summary>
		private void RefreshHighLowFlag()
		{
			var spec = DisplayConfigHelper.Instance.SampleFormattingSpecification;
			var highIndex = (null == spec) ? 0 : cmbHigh.Items.IndexOf(spec.ParamHighFlagText);
			var lowIndex = (null == spec) ? 0 : cmbLow.Items.IndexOf(spec.ParamLowFlagText);
			highIndex = highIndex < 0 ? 0 : highIndex;
			lowIndex = lowIndex < 0 ? 0 : lowIndex;
			cmbHigh.SelectedIndex = highIndex;
			cmbLow.SelectedIndex = lowIndex;
			UpdateHighLowDemoText();
		}

		private void RefreshQcMonthSet()
		{
			cbSelectQcMonthType.Checked = DisplayConfigHelper.Instance.AllowSelectQcMonthType;

			// The QC group is shown only to users who pass the AuthCode.QcMonthDisplayTypeSetup check.
			gbxQc.Visible = ClientServiceOP.Instance.UserService.Validate(AuthCode.QcMonthDisplayTypeSetup);
		}

		/// <summary>
		/// The QC group and the name order group share a one-row, three-column table; when one is
		/// hidden the visible one spans all three columns.
		/// </summary>
		private void RefreshDisplayNameFormatSet()
		{
			if (UIHelper.IsChinese)
			{
				gbxFranceNameOrderSet.Visible = false;
			}
			else
			{
				gbxFranceNameOrderSet.Visible = false;
			}

			if (!gbxQc.Visible)
			{
                this.mrTableLayoutPanel1.SetColumnSpan(gbxFranceNameOrderSet, 3);
			}
			else if (!this.gbxFranceNameOrderSet.Visible)
			{
                this.mrTableLayoutPanel1.SetColumnSpan(gbxQc, 3);
			}
		}

		/// <summary>
		/// The check box is loaded from the helper while the whole group is kept hidden, and the
		/// loaded value is logged.
		/// </summary>
		private void RefreshSampleOrderSet()
		{
			chkUrgencySampleFirst.Checked = DisplayConfigHelper.Instance.IsUrgencySampleFirst;

			gbxSampleOrder.Visible = false;
			GenericLogger<TraceLogger>.RecordInfo("RefreshSampleOrderSet: IsUrgencySampleFirst = {0} ",
				DisplayConfigHelper.Instance.IsUrgencySampleFirst);
		}

		/// <summary>
		/// Assigns analyzers to boxes by position and hides the boxes left over; with three
		/// analyzers chk1 to chk3 are shown and chk4 to chk7 are cleared and hidden.
		/// </summary>
		private void RefreshAnalyzers()
		{
			var analyzers = ClientServiceOP.Instance.AnalyzerManagerService.GetAnalyzers();

			if (analyzers != null && analyzers.Length > 0)
			{
				int i = 0;
				// The loop stops at the shorter of the two lists, so analyzers beyond the seventh
				// get no box.
				for (; i < analyzers.Length && i < chkAnalyzerList.Count; i++)
				{
					chkAnalyzerList[i].Name = analyzers[i].Identifier;
					chkAnalyzerList[i].Text = ToShowName(analyzers[i]);
					chkAnalyzerList[i].Visible = true;
				}
			}

			// j starts after the last analyzer; with seven or more analyzers it starts at 7 and
			// nothing is hidden.
			int j = analyzers == null || analyzers.Length <= 0 ? 0 : analyzers.Length;
			for (; j < chkAnalyzerList.Count; j++)
			{
				chkAnalyzerList[j].Name = string.Empty;
				chkAnalyzerList[j].Text = string.Empty;
				chkAnalyzerList[j].Visible = false;
			}

			string[] filterAnalyzers = DisplayConfigHelper.Instance.FilterAnalyzers;
			// Start from 'no filter' with every box clear, then check each box whose identifier
			// appears in the stored filter.
			chkAll.Checked = true;
			chkAnalyzerList.ForEach(c => c.Checked = false);
			if (filterAnalyzers != null && filterAnalyzers.Length > 0)
			{
				for (int i = 0; i < filterAnalyzers.Length; i++)
				{
					foreach (var chkAnalyzer in chkAnalyzerList)
					{
						if (chkAnalyzer.Name == filterAnalyzers[i])
						{
							chkAnalyzer.Checked = true;
						}
					}
				}
			}

			gbxAnalyzers.Visible = false;
			GenericLogger<TraceLogger>.RecordInfo("RefreshAnalyzers: chkAll = {0} ", chkAll.Checked);
		}

		/// <summary>
		/// Network analyzers use Name or else the control device IP, comm-port analyzers use the
		/// first IVD's name or serial number, and any other case or a null info gives an empty
		/// string.
		/// </summary>
		private static string ToShowName(AnalyzerInfo info)
		{
			if (null != info)
			{
				if (null != info.ControlDevice)
				{
					var cdName = info.Name;
					return string.IsNullOrEmpty(cdName) ? info.ControlDevice.IP : cdName;
				}
				if (info.Channel == Quavito.Hematology.CommonTypes.AnalyzerChannelType.CommportChannel)
				{
					// Comm-port analyzers read IVDs[0], so they need at least one IVD entry. The
					// name falls back to the serial number.
					var name = info.IVDs[0].Name;
					return string.IsNullOrEmpty(name) ? info.IVDs[0].SerialNo : name;
				}
			}
			return string.Empty;
		}

		/// <summary>
		/// Index 0 shows the blood report list and any other index shows the body fluid list; both
		/// controls sit at the same place.
		/// </summary>
		private void OnComboBoxSelectedChanged(object sender, System.EventArgs e)
		{
			if (this.cbxItemType.SelectedIndex == 0)
			{
				ctrlBodyParameterSelection.Visible = false;
				ctrlReportParametersSelection.Visible = true;
			}
			else
			{
				ctrlBodyParameterSelection.Visible = true;
				ctrlReportParametersSelection.Visible = false;
			}
			// Collect before redrawing so edits in either list are kept in the working fields and
			// come back when the lists are rebuilt.
			CollectReportParamOrderData();
			RefreshReportDgvData();
		}

		private void OnCmbHighLowSelectedIndexChanged(object sender, EventArgs e)
		{
			UpdateHighLowDemoText();
		}

		private void UpdateHighLowDemoText()
		{
			string newHigh = cmbHigh.Text;
			string newLow = cmbLow.Text;
			tbBkgH.Text = newHigh;
			tbTextH.Text = newHigh;
			tbBkgL.Text = newLow;
			tbTextL.Text = newLow;
		}

		/// <summary>
		/// Only ParameterSelectionItem entries are kept, so other entries such as split lines added
		/// by the split line button are left out of the saved order.
		/// </summary>
		private void CollectReportParamOrderData()
		{
			blParamsOrder.Clear();
			var items = ctrlReportParametersSelection.GetSelectedItems();
			var parameterItems = items.Select(i => i as ParameterSelectionItem).Where(i => i != null);
			var paramNames = parameterItems.Select(i => i.Name);
			blParamsOrder.AddRange(paramNames);
			bdParamsOrder.Clear();
			items = ctrlBodyParameterSelection.GetSelectedItems();
			parameterItems = items.Select(i => i as ParameterSelectionItem).Where(i => i != null);
			paramNames = parameterItems.Select(i => i.Name);
			bdParamsOrder.AddRange(paramNames);
		}

		private void CollectMicroParamOrderData()
		{
			microParamsOrder.Clear();
			var items = ctrlMicroCheckParametersSelection.GetSelectedItems();
			var parameterItems = items.Select(i => i as ParameterSelectionItem).Where(i => i != null);
			var paramNames = parameterItems.Select(i => i.Name);
			microParamsOrder.AddRange(paramNames);
		}

		/// <summary>
		/// Rebuilds displayCols from the selected column items in the order the control shows them.
		/// </summary>
		private void CollectDisplayColOrderData()
		{
			displayCols.Clear();
			var items = ctrlSampleDisplayColumnsSelection.GetSelectedItems();
			foreach (ICollectionSelectionControlItem item in items)
			{
				SampleDisplayColumnSelectionItem colItem = item as SampleDisplayColumnSelectionItem;
				if (colItem != null)
				{
					displayCols.Add(colItem.Column);
				}
			}
		}

		private SampleFormattingSpecification CollectHighLowFlagData()
		{
			return new SampleFormattingSpecification { ParamHighFlagText = cmbHigh.Text, ParamLowFlagText = cmbLow.Text};
		}

		/// <summary>
		/// Passes the index SelectionCount minus one; with five selected columns that is index 4.
		/// </summary>
		private void AddSampleDisplayColumn(CollectionSelectionControl ctrl)
		{
			int oldCnt = ctrl.SelectionCount;
			ctrl.SelectCurrentAlternativeToIndex(oldCnt - 1);
		}

		/// <summary>
		/// SampleId and SampleState are fixed and are never removed; a selection that is not a
		/// column item is removed.
		/// </summary>
		private void RemoveSampleDisplayColumn(CollectionSelectionControl ctrl)
		{
			var currentSelectItem = ctrl.GetCurrentSelection();
			var item = currentSelectItem as SampleDisplayColumnSelectionItem;
			bool isFixed = null != item && item.IsFixed;
			if (!isFixed)
			{
				ctrl.RemoveSelection();
			}
		}

		/// <summary>
		/// The move runs only when the selected column and its neighbor at index plus offset
		/// (offset -1 is up, 1 is down) are both column items and neither is fixed, so fixed
		/// columns keep their places.
		/// </summary>
		private void MoveSampleIDDisplayColumn(CollectionSelectionControl ctrl, int offset)
		{
			int currentSelectIndex = ctrlSampleDisplayColumnsSelection.GetCurrentSelectionIndex();
			var currentItem = ctrl.GetSelection(currentSelectIndex);
			var currentColumnItem = currentItem as SampleDisplayColumnSelectionItem;
			var nextItem = ctrl.GetSelection(currentSelectIndex + offset);
			var nextColumnItem = nextItem as SampleDisplayColumnSelectionItem;
			bool canMove = null != currentColumnItem && !currentColumnItem.IsFixed && null != nextColumnItem && !nextColumnItem.IsFixed;

			if (canMove)
			{
				ctrl.MoveSelectionOffset(offset);
			}
		}

		private void MoveSampleDisplayColumnUp(CollectionSelectionControl ctrl)
		{
			MoveSampleIDDisplayColumn(ctrl, -1);
		}

		private void MoveSampleDisplayColumnDown(CollectionSelectionControl ctrl)
		{
			MoveSampleIDDisplayColumn(ctrl, 1);
		}

		/// <summary>
		/// Hidden boxes are cleared in RefreshAnalyzers, so their empty names stay out of the list
		/// unless checked again.
		/// </summary>
		private void CollectFilterAnalyzers()
		{
			filterAnalyzers.Clear();
			foreach (var chkAnalyzer in chkAnalyzerList)
			{
				if (chkAnalyzer.Checked)
				{
					filterAnalyzers.Add(chkAnalyzer.Name);
				}
			}
		}

		private void RefreshDgvData()
		{
			RefreshReportDgvData();
			RefreshMicroDgvData();
			RefreshDisplayColDgvData();
		}

		/// <summary>
		/// Offers every server parameter not already selected; the selected list keeps the user's
		/// order.
		/// </summary>
		private void RefreshReportDgvData()
		{
			string[] displayParams = null, bodydisplayParams = null;
			var traceSuccess = false;
			try
			{
				CellSeriesType[] allParams = { CellSeriesType.PLT, CellSeriesType.RBC, CellSeriesType.WBC };
				displayParams = ClientServiceOP.Instance.ServerConfigService.GetDisplayParams(new[] { ParamUseType.RePort }, allParams, ItemType.Blood, TestType.BloodRoutine, InstrumentType.None);
				// If the server returns null, both lists are set empty; the working field itself
				// is kept.
				var remainderParams = null == displayParams ? new List<string>()
				  : displayParams.Except(blParamsOrder).ToList();
				var selectedParams = null == displayParams ? new List<string>() : blParamsOrder;
				var remainderItems = remainderParams.Select(n => new ParameterSelectionItem(n)).Cast<ICollectionSelectionControlItem>().ToList();
				var selectedItems = selectedParams.Select(n => new ParameterSelectionItem(n)).Cast<ICollectionSelectionControlItem>().ToList();
				ctrlReportParametersSelection.SetItems(remainderItems, selectedItems);

				bodydisplayParams = ClientServiceOP.Instance.ServerConfigService.GetDisplayParams(new[] { ParamUseType.RePort }, new[] { CellSeriesType.None },
					ItemType.BodyFluid, TestType.BloodRoutine, InstrumentType.None);
				remainderParams = null == bodydisplayParams ? new List<string>()
					: bodydisplayParams.Except(bdParamsOrder).ToList();
				selectedParams = null == bodydisplayParams ? new List<string>() : bdParamsOrder;
				remainderItems = remainderParams.Select(n => new ParameterSelectionItem(n)).Cast<ICollectionSelectionControlItem>().ToList();
				selectedItems = selectedParams.Select(n => new ParameterSelectionItem(n)).Cast<ICollectionSelectionControlItem>().ToList();
				ctrlBodyParameterSelection.SetItems(remainderItems, selectedItems);

				traceSuccess = true;
			}
			finally
			{
				// traceSuccess is set only at the end of the try, so an exception from either call
				// writes this log, with the arrays fetched so far.
				GenericLogger<TraceLogger>.RecordInfoIf(!traceSuccess
                    , "DisplaySetup.RefreshReportDgvData:fail, displayParams is {0}, bodydisplayParams is {1}.", displayParams, bodydisplayParams);
			}
		}

		private void RefreshMicroDgvData()
		{
			string[] displayParams = null;
			var traceSuccess = false;
			try
            {
                CellSeriesType[] microParams = { CellSeriesType.None };
                displayParams = ClientServiceOP.Instance.ServerConfigService.GetDisplayParams(new[] { ParamUseType.RePort, ParamUseType.Micro }, microParams, ItemType.Blood, TestType.BloodRoutine, InstrumentType.None);
				var remainderParams = null == displayParams ? new List<string>()
					: displayParams.Except(microParamsOrder).Except(DictionaryServiceOP.CrpParams).Except(DictionaryServiceOP.SaaParams).ToList();
				var selectedParams = null == displayParams ? new List<string>() : microParamsOrder;
				var remainderItems = remainderParams.Select(n => new ParameterSelectionItem(n)).Cast<ICollectionSelectionControlItem>().ToList();
				var selectedItems = selectedParams.Select(n => new ParameterSelectionItem(n)).Cast<ICollectionSelectionControlItem>().ToList();
				ctrlMicroCheckParametersSelection.SetItems(remainderItems, selectedItems);

				// Unlike the report lists, a null result from the server is also logged as a
				// failure.
				traceSuccess = (null != displayParams);
			}
			finally
			{
                GenericLogger<TraceLogger>.RecordInfoIf(!traceSuccess, "DisplaySetup.RefreshMicroDgvData:fail, displayParams is {0}.", displayParams);
			}
		}

		private void RefreshDisplayColDgvData()
		{
			var selectedCols = displayCols;
			var forbiddenCols = new List<SampleListCol> { SampleListCol.TubePos };
			// Offered columns are every SampleListCol value not yet selected, minus TubePos, which
			// is never offered.
			var unSelectedCols = Enum.GetValues(typeof(SampleListCol)).Cast<SampleListCol>().Except(selectedCols).Except(forbiddenCols).ToList();

			var selectedItems = selectedCols.Select(c => new SampleDisplayColumnSelectionItem(c)).Cast<ICollectionSelectionControlItem>().ToList();
			var unSelectedItems = unSelectedCols.Select(c => new SampleDisplayColumnSelectionItem(c)).Cast<ICollectionSelectionControlItem>().ToList();
			ctrlSampleDisplayColumnsSelection.SetItems(unSelectedItems, selectedItems);
		}

		private void OnBtnRunUserGuide(object sender, EventArgs e)
		{
			var frm = new UserGuideForm(false);
			// After OK the note is shown before the guide data is saved, and the application then
			// exits so the new settings take effect on restart.
			if (DialogResult.OK == frm.ShowDialog(this))
			{
				MRMessageBox.Show(this, ResManager.GetStrOrId("IDS_SET_NOTE_REBOOT_EFFECT"));
				frm.SaveGuideData();
				Application.Exit();
			}
		}

		/// <summary>
		/// Keeps chkAll and the analyzer boxes exclusive: chkAll means no filter and is turned on
		/// again whenever no analyzer box stays checked.
		/// </summary>
		private void OnAnalyzerCheckedChanged(object sender, EventArgs e)
		{
			var chk = sender as MRCheckBox;
			if (null != chk)
			{
				if (chkAll == chk)
				{
					// Clearing the other boxes fires this handler for each, which sets chkAll to
					// true again and so changes nothing.
					if (chk.Checked)
					{
						chkAnalyzerList.ForEach(c => c.Checked = false);
					}
					else if (chkAnalyzerList.Count(c => c.Checked) <= 0)
					{
						// Unchecking chkAll with no analyzer checked turns it back on, since an
						// empty filter means show all.
						chkAll.Checked = true;
					}
				}
				else
				{
					// Checking any analyzer box turns chkAll off; clearing the last one turns it
					// back on.
					chkAll.Checked = chkAnalyzerList.Count(c => c.Checked) > 0 ? false : true;
				}
			}
		}

		/// <summary>
		/// Item wrapping one sample list column; ToString gives the text shown, which is the same
		/// name Save sends with each column.
		/// </summary>
		private class SampleDisplayColumnSelectionItem : ICollectionSelectionControlItem
		{
			private SampleListCol column;
			public SampleDisplayColumnSelectionItem(SampleListCol srcColumn)
			{
				column = srcColumn;
			}

			public SampleListCol Column { get { return column; } }
			/// <summary>
			/// These two columns are fixed: RemoveSampleDisplayColumn and MoveSampleIDDisplayColumn
			/// refuse to remove or move them.
			/// </summary>
			public bool IsFixed { get { return column == SampleListCol.SampleId || column == SampleListCol.SampleState; } }

			public override string ToString()
			{
				return UIHelper.GetDisplayColName(column);
			}
		}
	}
}
