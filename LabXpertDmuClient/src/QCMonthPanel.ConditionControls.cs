/*
 * Builds and wires the filter bar of the monthly QC chart panel: combo boxes for channel, blood
 * channel, parameter, level, point selection, draw type and display type, plus a start/end date
 * range. Each refill method detaches its change handlers, repopulates and preselects items, and
 * then reattaches them, so programmatic changes neither trigger reloads nor the unsaved-changes
 * prompt. User changes first pass through OnCmbSelectedChangingEvent, which can veto them while
 * edits are pending. Accepted changes then go through HandleCmbSelectedIndexChanged into the
 * shared monthly graphic view model, or directly to RefreshBaseInfo and RefreshGraphics. The same
 * file also lays out the condition panel from computed combo widths and builds print jobs for the
 * menu items.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Quavito.Hematology.PublicControls;
using Quavito.Hematology.Utility;
using Quavito.Hematology.Logger;
using Quavito.Hematology.CustomControls;
using Math = System.Math;
using Quavito.Hematology.ClientCommonTypes;
using System.Drawing;
using Quavito.Hematology.CommonComponents;
using Quavito.Hematology.CommonTypes;
namespace LabXpertDmuClient
{
    using Quavito.Hematology.LabXpertServices;
    public partial class QCMonthPanel : QCPanelBase
    {
        #region property
        /// <summary>
        /// 获取计算好的长度属性
        /// </summary>
        private void ComputeQCPointComboBoxSuggestedLength()
        {
            // Measures every localized draw-type label, not only the selected one, so the stored
            // width fits the longest entry; the result is read by LayoutPanelCondition.
            List<string> strsItem = QCPointItemIds.Select(ids => ResManager.GetStrOrId(ids)).ToList();
            // The width comes from the combo's own font plus ComboBoxReservedWidth, which is why
            // the value is recomputed when the font changes.
            int suggestedWidth = UIHelper.ComputeSuggestedWidth(cbxQCPoint, strsItem, ComboBoxReservedWidth);
            this.qcpointComboBoxSuggestedWidth = suggestedWidth;
        }

        /// <summary>
        /// 获取计算好的长度属性
        /// </summary>
        private void ComputeQCGraphDrawTypesComboBoxSuggestedLength()
        {
            // Same measurement as for the point combo, over the draw-type labels;
            // LayoutPanelCondition later forces cbxQcGraphDrawType to exactly this width.
            List<string> strsItem = QCGraphDrawTypeIds.Select(ids => ResManager.GetStrOrId(ids)).ToList();
            int suggestedWidth = UIHelper.ComputeSuggestedWidth(cbxQcGraphDrawType, strsItem, ComboBoxReservedWidth);
            this.qcgraphDrawTypesComboBoxSuggestedWidth = suggestedWidth;
        }

        /// <summary>
        /// 获取计算好的长度属性
        /// </summary>
        private void ComputeQCGraphDisplayTypesComboBoxSuggestedLength()
        {
            // Display-type labels are measured even when the display-type combo is hidden by
            // configuration; LayoutPanelCondition skips hidden controls, so the value then only
            // sets the combo's width.
            List<string> strsItem = QCGraphDisplayTypeIds.Select(ids => ResManager.GetStrOrId(ids)).ToList();
            int suggestedWidth = UIHelper.ComputeSuggestedWidth(cbxQcDisplayType, strsItem, ComboBoxReservedWidth);
            this.qcgraphDisplayTypesComboBoxSuggestedWidth = suggestedWidth;
        }
        #endregion

        #region InitializeComponents
        /// <summary>
        /// All three menu items share one click handler, which tells them apart by comparing the
        /// sender.
        /// </summary>
        private void InitializeMenuItems()
        {
            lxmPrint.Click += OnMenuItemClick;
            lxmPreview.Click += OnMenuItemClick;
            lxmLostControl.Click += OnMenuItemClick;
            QCGraphHelper.InitMenuStyle(lxmPrint, QCMenuType.Print);
            QCGraphHelper.InitMenuStyle(lxmPreview, QCMenuType.Preview);
            QCGraphHelper.InitMenuStyle(lxmLostControl, QCMenuType.LoseControl);
        }
        #endregion
        #region Events
        /// <summary>
        /// Label widths depend on the font, so each font change recomputes the matching suggested
        /// width; the new value takes effect the next time LayoutPanelCondition runs.
        /// </summary>
        private void OnCbxLevelFontChanged(object sender, EventArgs e)
        {
            ComputeLevelComboBoxSuggestedLength();
        }
        private void OnCbxQCPointFontChanged(object sender, EventArgs e)
        {
            ComputeQCPointComboBoxSuggestedLength();
        }
        private void OnCbxQCGraphDrawTypesFontChanged(object sender, EventArgs e)
        {
            ComputeQCGraphDrawTypesComboBoxSuggestedLength();
        }
        private void OnCbxQCGraphDisplayTypesFontChanged(object sender, EventArgs e)
        {
            ComputeQCGraphDisplayTypesComboBoxSuggestedLength();
        }
        private void InitCmbGraphDrawType()
        {
            // Detaching first keeps Items.Clear and the SelectedIndex assignment below from firing
            // the handler or the save prompt, and stops repeated calls from stacking
            // subscriptions; -= with a new delegate works because delegates compare by target and
            // method.
            this.cbxQcGraphDrawType.SelectedIndexChanged -= new System.EventHandler(this.OnCbxQcGraphDrawTypeSelectedIndexChanged);
            this.cbxQcGraphDrawType.SelectedIndexChanging -= new System.EventHandler<System.ComponentModel.CancelEventArgs>(this.OnCmbSelectedChangingEvent);

            List<string> strs = QCGraphDrawTypeIds.Select(ids => ResManager.GetStrOrId(ids)).ToList();
            this.cbxQcGraphDrawType.Items.Clear();
            this.cbxQcGraphDrawType.Items.AddRange(strs.Cast<object>().ToArray());
            // Index 0 is set with the handlers detached, so the first draw type is selected
            // without pushing ShowOnOneGraph to the chart.
            cbxQcGraphDrawType.SelectedIndex = 0;
            
            this.cbxQcGraphDrawType.SelectedIndexChanged += new System.EventHandler(this.OnCbxQcGraphDrawTypeSelectedIndexChanged);
            this.cbxQcGraphDrawType.SelectedIndexChanging += new System.EventHandler<System.ComponentModel.CancelEventArgs>(this.OnCmbSelectedChangingEvent);
        }
        private void InitCmbPoint()
        {
            // The point combo is routed through OnCmbQcGraphDrawTypeSelectedIndexChanged, which
            // forwards to HandleCmbSelectedIndexChanged; that method recognizes cbxQCPoint by the
            // sender.
            this.cbxQCPoint.SelectedIndexChanged -= new System.EventHandler(this.OnCmbQcGraphDrawTypeSelectedIndexChanged);
            this.cbxQCPoint.SelectedIndexChanging -= new System.EventHandler<System.ComponentModel.CancelEventArgs>(this.OnCmbSelectedChangingEvent);

            List<string> strs = QCPointItemIds.Select(ids => ResManager.GetStrOrId(ids)).ToList();
            this.cbxQCPoint.Items.Clear();
            this.cbxQCPoint.Items.AddRange(strs.Cast<object>().ToArray());
            cbxQCPoint.SelectedIndex = 0;

            this.cbxQCPoint.SelectedIndexChanged += new System.EventHandler(this.OnCmbQcGraphDrawTypeSelectedIndexChanged);
            this.cbxQCPoint.SelectedIndexChanging += new System.EventHandler<System.ComponentModel.CancelEventArgs>(this.OnCmbSelectedChangingEvent);
        }
        /// <summary>
        /// 初始化控件
        /// </summary>
        private void InitMonthControl()
        {
            // When configuration forbids choosing a monthly display type, the combo and its label
            // are hidden; LayoutPanelCondition then skips both, so they take no horizontal space.
            if (!DisplayConfigHelper.Instance.AllowSelectQcMonthType)
            {
                this.cbxQcDisplayType.Visible = false;
                this.lblQcDisplayType.Visible = false;
            }
            // The lot combos use SelectionChangeCommitted, which WinForms raises only for user
            // picks, so filling them in code does not run their handlers; SelectedIndexChanging
            // still routes user changes through the save prompt.
            this.cbxHighLot1.SelectionChangeCommitted += new EventHandler(this.OnCbxHighLot1SelectionChangeCommitted);
            this.cbxHighLot1.SelectedIndexChanging += this.OnCmbSelectedChangingEvent;

            this.cbxHighLot2.SelectionChangeCommitted += new EventHandler(this.OnCbxHighLot2SelectionChangeCommitted);
            this.cbxHighLot2.SelectedIndexChanging += this.OnCmbSelectedChangingEvent;

            this.cbxNormalLot1.SelectionChangeCommitted += new EventHandler(this.OnCbxNormalLot1SelectionChangeCommitted);
            this.cbxNormalLot1.SelectedIndexChanging += this.OnCmbSelectedChangingEvent;

            this.cbxNormalLot2.SelectionChangeCommitted += new EventHandler(this.OnCbxNormalLot2SelectionChangeCommitted);
            this.cbxNormalLot2.SelectedIndexChanging += this.OnCmbSelectedChangingEvent;

            this.cbxLowLot1.SelectionChangeCommitted += new EventHandler(this.OncbxLowLot1SelectionChangeCommitted);
            this.cbxLowLot1.SelectedIndexChanging += this.OnCmbSelectedChangingEvent;

            this.cbxLowLot2.SelectionChangeCommitted += new EventHandler(this.OnCbxLowLot2SelectionChangeCommitted);
            this.cbxLowLot2.SelectedIndexChanging += this.OnCmbSelectedChangingEvent;

            // Twelve boxes take these handlers: a mean and an SD box for each of two lots at the
            // high, normal and low levels.
            List<MRTextBox> tbxMeans = new List<MRTextBox>() 
            {                
                this.tbxHighMean1, this.tbxHighMean2, this.tbxNormalMean1 ,this.tbxNormalMean2, this.tbxLowMean1,this.tbxLowMean2,
                this.tbxHighSD1,this.tbxHighSD2,this.tbxNormalSD1,this.tbxNormalSD2,this.tbxLowSD1,this.tbxLowSD2
            };

            // The handlers are added with += only, so each call of this method adds another
            // subscription per box.
            tbxMeans.ForEach(t => t.LostFocus += new EventHandler(OnTbxMeanSDLostFocus));
            
            tbxMeans.ForEach(t => t.GotFocus += new EventHandler(OnTbxMeanSDGotFocus));
        }
        private void InitCmbQcType()
        {
            // Same detach, fill, select index 0 and reattach sequence as the other combos, so the
            // initial display type neither rebuilds the base info controls nor updates the view
            // model.
            this.cbxQcDisplayType.SelectedIndexChanged -= new System.EventHandler(this.OnCbxQcDisplayTypeSelectedIndexChanged);
            this.cbxQcDisplayType.SelectedIndexChanging -= new System.EventHandler<System.ComponentModel.CancelEventArgs>(this.OnCmbSelectedChangingEvent);

            List<string> strs = QCGraphDisplayTypeIds.Select(ids => ResManager.GetStrOrId(ids)).ToList();
            this.cbxQcDisplayType.Items.Clear();
            this.cbxQcDisplayType.Items.AddRange(strs.Cast<object>().ToArray());
            cbxQcDisplayType.SelectedIndex = 0;

            this.cbxQcDisplayType.SelectedIndexChanged += new System.EventHandler(this.OnCbxQcDisplayTypeSelectedIndexChanged);
            this.cbxQcDisplayType.SelectedIndexChanging += new System.EventHandler<System.ComponentModel.CancelEventArgs>(this.OnCmbSelectedChangingEvent);
        }
        /// <summary>
        /// 刷新下拉框
        /// </summary>
        private void RefreshCmbChannel()
        {
            // The handlers are detached before Items.Clear so that clearing the list does not
            // refresh base info or graphics.
            this.cbxChannel.SelectedIndexChanged -= new System.EventHandler(OnCmbChannelSelectedIndexChanged);
            this.cbxChannel.SelectedIndexChanging -= new System.EventHandler<System.ComponentModel.CancelEventArgs>(this.OnCmbSelectedChangingEvent);

            this.cbxChannel.Items.Clear();
            CountChannelType[] channels = this.CountChannelTypes;
            if (channels == null)
            {
                // With no channel types the combo is left empty and the method ends here, before
                // the handlers are reattached below.
                GenericLogger<TraceLogger>.RecordInfo("QCMonthPanel.RefreshCmbChannel: CountChannelType is null");
                return;
            }
            for (int i = 0; i < channels.Length; i++)
            {
                string strChannel = GetChannelTypeString(channels[i]);
                // Several channel types can map to the same localized text; each text is added
                // only once, so two channels with equal text give one entry.
                if (!cbxChannel.Items.Contains(ResManager.GetStrOrId(strChannel)))
                {
                    cbxChannel.Items.Add(ResManager.GetStrOrId(strChannel));
                }
            }
            // The first listed channel becomes selected while the handlers are still detached, so
            // no refresh runs for it.
            cbxChannel.SelectedIndex = 0;

            this.cbxChannel.SelectedIndexChanged += new System.EventHandler(OnCmbChannelSelectedIndexChanged);
            this.cbxChannel.SelectedIndexChanging += new System.EventHandler<System.ComponentModel.CancelEventArgs>(this.OnCmbSelectedChangingEvent);
        }

        /// <summary>
        /// 初始全血通道下拉框
        /// </summary>
        private void InitCmbBloodChanel()
        {
            // The finally block reattaches the handlers even if building or selecting the item
            // throws, so the blood channel combo keeps reacting to the user.
            try
            {
                this.cmbBloodChannel.SelectedIndexChanged -= new System.EventHandler(OnCmbBloodChannelSelectedIndexChanged);
                this.cmbBloodChannel.SelectedIndexChanging -= new System.EventHandler<System.ComponentModel.CancelEventArgs>(this.OnCmbBloodSelectedChangingEvent);

                // The list holds one entry, the routine blood channel; BloodChannelDisplayItem
                // carries the channel type that the selection handler reads back.
                var list = new BloodChannelDisplayItem[]{new BloodChannelDisplayItem(InstrumentQCChannelType.BloodRoutine,
                    ResManager.GetStrOrId("IDS_ITEMTYPE_BLOOD"))};

                this.cmbBloodChannel.Items.Clear();
                this.cmbBloodChannel.Items.AddRange(list);
                this.cmbBloodChannel.SelectedIndex = 0;
            }
            finally
            {
                this.cmbBloodChannel.SelectedIndexChanged += new System.EventHandler(OnCmbBloodChannelSelectedIndexChanged);
                this.cmbBloodChannel.SelectedIndexChanging += new System.EventHandler<System.ComponentModel.CancelEventArgs>(this.OnCmbBloodSelectedChangingEvent);
            }
        }

        private void OnCmbBloodChannelSelectedIndexChanged(object sender, EventArgs e)
        {
            // The chosen channel type is stored first because RefreshParamComboxItems and the view
            // model refresh both read curQcChannelType.
            this.curQcChannelType = ((BloodChannelDisplayItem)this.cmbBloodChannel.SelectedItem).QcChannelType;
            //更新当前质控图数据
            QCLJMonthlyGraphicViewModel.Instance.RefreshViewModel(CurPointSelectCondition, CurDisplayInfo, curQcChannelType, false, false);
            //刷新界面
            LastDisplayCfgItem dispInfo = LastDisplayInfo;
            // LastDisplayInfo is read after the view model refresh, so the previously used
            // parameter and level are restored for the new channel; parameters are refilled before
            // RefreshBaseInfo because refilling sets curParaName.
            this.RefreshParamComboxItems(dispInfo.ParamName);
            this.RefreshLevelComboxItems(dispInfo.Level);
            this.RefreshBaseInfo();
            this.RefreshGraphics();
        }
        private void OnCmbBloodSelectedChangingEvent(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // The current choices are recorded through UpdateLastUsedItems before the shared
            // prompt runs, so the last used parameter and level are remembered even if the change
            // is cancelled.
            this.UpdateLastUsedItems();
            OnCmbSelectedChangingEvent(sender, e);
        }
        #endregion

        #region methods
        /// <summary>
        /// Places the visible controls of the condition panel left to right in their Controls order
        /// and centers each one vertically; without the panel there is nothing to lay out.
        /// </summary>
        private void LayoutPanelCondition()
        {
            Control panel = this.panelCondition;
            if (panel == null)
            {
                return;
            }
            SizeType sizetype = SizeHelper.Instance.CurSizeType;
            bool isSmall = (sizetype == SizeType.Small);

            Rectangle rectPanel = panel.ClientRectangle;

            Dictionary<Control, int> xAlign = new Dictionary<Control, int>();
            Dictionary<Control, int> preferredWidth = new Dictionary<Control, int>();

            // On non-small sizes, six labels get anchor positions as fractions of the panel width;
            // for a width of 1000 they start at 105, 320, 430, 580, 720 and 840. In small size
            // there are no anchors and the controls are packed side by side.
            if (!isSmall)
            {
                int width = rectPanel.Width;
                xAlign.Add(this.lblQCYear, (int)(width * 0.11) - 5);
                xAlign.Add(this.lblParam, (int)(width * 0.32));
                xAlign.Add(this.lblLevel, (int)(width * 0.43));
                xAlign.Add(this.lblQCPoint, (int)(width * 0.58));
                xAlign.Add(this.lblQcGraphDrawType, (int)(width * 0.72));
                xAlign.Add(this.lblQcDisplayType, (int)(width * 0.84));
            }

            // The four combos listed here are never made narrower than their computed text width,
            // but they stay wider if their current bounds already are.
            preferredWidth[this.cbxLevel] = levelComboxSuggestedWidth;
            preferredWidth[this.cbxQCPoint] = qcpointComboBoxSuggestedWidth;
            preferredWidth[this.cbxQcGraphDrawType] = qcgraphDrawTypesComboBoxSuggestedWidth;
            preferredWidth[this.cbxQcDisplayType] = qcgraphDisplayTypesComboBoxSuggestedWidth;

            int xPos = 0;
            foreach (Control ctrl in panel.Controls)
            {
                if (!ctrl.Visible)
                {
                    continue;
                }
                Rectangle rectCtrl = ctrl.Bounds;
                if (xAlign.ContainsKey(ctrl))
                {
                    // An anchor only pushes a control to the right: a run of wide controls that
                    // already passed the anchor is not overlapped, and the label starts right
                    // after it.
                    xPos = Math.Max(xAlign[ctrl], xPos);
                }
                int? width = !preferredWidth.ContainsKey(ctrl) ? null : new int?(preferredWidth[ctrl]);
                int iWidth = width == null ? rectCtrl.Width : Math.Max((int)width, rectCtrl.Width);
                // Each control is centered in the panel height; for a 40-pixel panel and a
                // 20-pixel combo, yPos is 10.
                int yPos = (rectPanel.Height - rectCtrl.Height) / 2;
                Rectangle rectDest = new Rectangle(xPos, yPos, iWidth, rectCtrl.Height);
                ctrl.Bounds = rectDest;
                xPos += iWidth;
            }
            // After the loop these two combos are set to exactly their suggested widths, so a
            // wider width taken in the loop is reduced again; their neighbours keep the positions
            // computed above.
            this.cbxQcGraphDrawType.Width = qcgraphDrawTypesComboBoxSuggestedWidth;
            this.cbxQcDisplayType.Width = qcgraphDisplayTypesComboBoxSuggestedWidth;
        }

        /// <summary>
        /// 刷新月质控级别提示
        /// </summary>
        private void RefreshLevelTips()
        {
            // There are three tip labels, for high, normal and low; the level types supported by
            // the current display type fill them in order, and unused slots stay empty.
            string[] levelStrs = new string[] { string.Empty, string.Empty, string.Empty };
            var types = QCMonthPanelDisplayTypeHelper.GetSupportLevelTypes(this.curPanelDisplayType);
            // If more than three level types were returned, the loop is skipped and all three tips
            // are cleared; two types fill high and normal and leave low empty.
            if (levelStrs.Length >= types.Length)
            {
                for (int i = 0; i < types.Length; i++)
                {
                    levelStrs[i] = QCHelper.GetLevelStr(types[i]);

                }
            }
            this.SetLevelTipText(levelStrs[0], levelStrs[1], levelStrs[2]);
        }
        /// <summary>
        /// The order of the arguments sets the text of the high, normal and low labels in that
        /// order.
        /// </summary>
        private void SetLevelTipText(string highStr, string midStr, string lowStr)
        {
            this.lblHigh.Text = highStr;
            this.lblNormal.Text = midStr;
            this.lblLow.Text = lowStr;
        }

        /// <summary>
        /// 刷新参数下列框
        /// </summary>
        private void RefreshParamComboxItems(string lastParam)
        {
            // The finally block reattaches the handlers on every exit, including the early return
            // below when no parameters are found.
            try
            {
                this.cbxParam.SelectedIndexChanged -= new System.EventHandler(this.OnCmbParamSelectedIndexChanged);
                this.cbxParam.SelectedIndexChanging -= new System.EventHandler<System.ComponentModel.CancelEventArgs>(this.OnCmbSelectedChangingEvent);

                this.cbxParam.Items.Clear();
                // 根据当前质控项目和当前通道获得质控参数显示参数
                Dictionary<CountChannelType, string[]> paramsDict = null;
                // The CRP channel queries the CRP and SAA analysis modes. Every other channel queries a
                // single empty mode.
                if (this.curQcChannelType == InstrumentQCChannelType.CRP)
                {
                    // The two analysis mode words are passed together, so a single call returns
                    // parameters for both modes.
                    paramsDict = ClientServiceOP.Instance.QCManagementService.GetQCDisplayParams(this.curQcChannelType, new string[] { DictionaryServiceOP.AnalyzeModeWords.CRP, DictionaryServiceOP.AnalyzeModeWords.SAA });
                }
                else
                {
                    paramsDict = ClientServiceOP.Instance.QCManagementService.GetQCDisplayParams(this.curQcChannelType, new string[] { string.Empty });
                }
                // GetSequenceQCParams turns the per-channel dictionary into the ordered list whose
                // order the combo items follow, which is why ivdParas can be indexed with a combo
                // index further down.
                string[] ivdParas = paramsDict == null? null:QCHelper.GetSequenceQCParams(paramsDict);

                // When nothing is found the combo stays empty and curParaName keeps its previous
                // value, because the return comes before the assignment further down.
                if (null == ivdParas || ivdParas.Length <= 0)
                    return;

                foreach (string iVDName in ivdParas)
                {                  
                    this.cbxParam.Items.Add(new ParamComboxItem(DataDictionary.GetParamName(iVDName), iVDName));
                }

                #region 选中上次使用的参数，没有则不选中
                // IndexOf finds the last parameter through ParamComboxItem's equality check on a
                // newly built item; an empty name or no match gives -1, which leaves the combo
                // without a selection.
                int lastParamIdx = string.IsNullOrEmpty(lastParam) ? -1 : this.cbxParam.Items.IndexOf(new ParamComboxItem(DataDictionary.GetParamName(lastParam), lastParam));
                this.cbxParam.SelectedIndex = lastParamIdx;
                // The items were added in the order of ivdParas, so the same index gives the
                // parameter's internal name; with no selection curParaName becomes empty.
                this.curParaName = lastParamIdx < 0 ? string.Empty : ivdParas[lastParamIdx];
                #endregion
            }
            finally
            {
                this.cbxParam.SelectedIndexChanged += new System.EventHandler(this.OnCmbParamSelectedIndexChanged);
                this.cbxParam.SelectedIndexChanging += new System.EventHandler<System.ComponentModel.CancelEventArgs>(this.OnCmbSelectedChangingEvent);
            }
        }

        private void RefreshLevelComboxItems(string lastLevel)
        {
            // The level combo uses OnCmbParamSelectedIndexChanged as its change handler, which
            // rereads the selected parameter and redraws; it is detached here so that refilling
            // causes no redraw.
            this.cbxLevel.SelectedIndexChanged -= new System.EventHandler(this.OnCmbParamSelectedIndexChanged);
            this.cbxLevel.SelectedIndexChanging -= new System.EventHandler<System.ComponentModel.CancelEventArgs>(this.OnCmbSelectedChangingEvent);
            
            this.cbxLevel.Items.Clear();

            // The level entries are the keys of AllLevelItems for the current display type; a
            // display type with no entry leaves the combo empty.
            if (AllLevelItems.ContainsKey(this.curPanelDisplayType))
            {
                this.cbxLevel.Items.AddRange(AllLevelItems[this.curPanelDisplayType].Keys.ToArray());
            }

            // The last used level is matched by its text; an empty or unknown level gives -1 and
            // no selection.
            int lastLevelIdx = string.IsNullOrEmpty(lastLevel) ? -1 : this.cbxLevel.Items.IndexOf(lastLevel);
            this.cbxLevel.SelectedIndex = lastLevelIdx;

            this.cbxLevel.SelectedIndexChanged += new System.EventHandler(this.OnCmbParamSelectedIndexChanged);
            this.cbxLevel.SelectedIndexChanging += new System.EventHandler<System.ComponentModel.CancelEventArgs>(this.OnCmbSelectedChangingEvent);
        }

        /// <summary>
        /// 刷新年下拉框
        /// </summary>
        private void RefreshYearAndMonthComboxItems()
        {
            // Both date pickers are detached so that the two value assignments neither trigger a
            // view model update nor show the save prompt.
            this.dtpStart.ValueChanged -= new System.EventHandler(this.OnCbxQCYearSelectedIndexChanged);
            this.dtpStart.ValueChanging -= new System.EventHandler<System.ComponentModel.CancelEventArgs>(this.OnCmbSelectedChangingEvent);

            this.dtpEnd.ValueChanged -= new System.EventHandler(this.OnCbxQCYearSelectedIndexChanged);
            this.dtpEnd.ValueChanging -= new System.EventHandler<System.ComponentModel.CancelEventArgs>(this.OnCmbSelectedChangingEvent);

            var now = DateTimeHelper.Now;
            // The range becomes the whole current month, the 1st to its last day; for a 30-day
            // month that is the 1st to the 30th, and DaysInMonth also covers leap years.
            this.dtpStart.Value = new DateTime(now.Year, now.Month, 1);
            this.dtpEnd.Value = new DateTime(now.Year, now.Month, DateTime.DaysInMonth(now.Year, now.Month));

            this.dtpStart.ValueChanged += new System.EventHandler(this.OnCbxQCYearSelectedIndexChanged);
            this.dtpStart.ValueChanging += new System.EventHandler<System.ComponentModel.CancelEventArgs>(this.OnCmbSelectedChangingEvent);

            this.dtpEnd.ValueChanged += new System.EventHandler(this.OnCbxQCYearSelectedIndexChanged);
            this.dtpEnd.ValueChanging += new System.EventHandler<System.ComponentModel.CancelEventArgs>(this.OnCmbSelectedChangingEvent);
        }

        /// <summary>
        /// 创建打印任务
        /// </summary>
        /// <returns></returns>
        private QCMonthlyGraphPrint CreatePrintTask()
        {
            // These are declared outside the try so that the finally block can log whatever had
            // been read when the task is abandoned.
            QCDetailInstrumentInfo ivd = null;
            string paramName = string.Empty;
            string levels = string.Empty;

            bool isSuccess = false;
            try
            {
                ivd = this.CurrentQCSupportIVDInfo;
                paramName = this.curParaName;
                levels = this.cbxLevel.Text;

                // Without instrument info no print job is built; isSuccess is still false, so the
                // finally block logs the failure.
                if (null == ivd)
                    return null;

                List<QCMonthlyGraphPrint.QCMonthLevel> levelList = new List<QCMonthlyGraphPrint.QCMonthLevel>();

                var originLevels = QCMonthPanelDisplayTypeHelper.GetSupportLevelTypes(this.curPanelDisplayType);
                // The default value of QCMaterialLevel is removed from the supported levels, so no
                // print level is built for it.
                var levelWithoutBlood = originLevels.Except(new QCMaterialLevel[] { default(QCMaterialLevel) }).ToArray();
                foreach (var l in levelWithoutBlood)
                {
                    // Each printed level carries the batch models of its two lot combos, index 0
                    // and index 1.
                    levelList.Add(new QCMonthlyGraphPrint.QCMonthLevel(l, GetLJQCBatchModel(l, GetCbxBatchNo(l, 0)), GetLJQCBatchModel(l, GetCbxBatchNo(l, 1))));
                }
                isSuccess = true;

                //记录起始时间
                DateTime startTime = DateTime.MinValue;
                DateTime endTime = DateTime.MinValue;
                // The year and month printed are taken from the start of the lot data time span.
                this.GetLotDataTimsSpan(out startTime, out endTime);

                QCMonthlyGraphPrint print = new QCMonthlyGraphPrint(
                    monthQCCtrl,
                    ivd,
                    this.CurrentParamFmt)
                {
                    ParamName = paramName,
                    Levels = levels,
                    Year = startTime.Year,
                    Month = startTime.Month,
                    SupportedLevels = levelList.ToArray(),
                    PrintLotData = this.CurDisplayType == QcMonthDisplayType.Month,
                    StartTime = startTime,
                    EndTime = endTime,
                    Channel = this.CurChannelType
                };
                return print;
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfoIf(!isSuccess,
                    "QCMonthPanel.CreatePrintTask:fail, ivd is {0}, paramName is {1}, levels is {2},  isSuccess is {3}.",
                    ivd, paramName, levels, isSuccess);
            }
        }
        /// <summary>
        /// 失控规则
        /// </summary>
        private void ShowLostControlFrm()
        {
            // Nothing opens while AttentionSave returns false; the rule selection dialog is modal
            // and disposed when it closes.
            if (!AttentionSave())
            {
                return;
            }
            using (QCLostRuleSelectForm frm = new QCLostRuleSelectForm())
            {
                frm.ShowDialog();
            }
            return;
        }
        /// <summary>
        /// 打印
        /// </summary>
        private void Print(bool isPreview)
        {
            // Pending edits are handled by AttentionSave first; if it returns false, neither print
            // nor preview runs.
            if (!AttentionSave())
            {
                return;
            }
            QCMonthlyGraphPrint print = null;
            bool isSuccess = false;
            try
            {
                // A null task, meaning no instrument info, ends here; isSuccess stays false and
                // the finally block logs the failure with a null print.
                print = this.CreatePrintTask();
                if (null == print)
                {
                    return;
                }
                PrintHelper.Print(print, isPreview);
                isSuccess = true;
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfoIf(!isSuccess,
                    "QCMonthlyPanel.Print:fail, isPreview is {0}, print is {1}, isSuccess is {2}."
                    , isPreview, print, isSuccess);
            }
        }
        #endregion
        #region event handler

        /// <summary>
        /// Moving focus to the menu item first makes the previously focused control, such as a mean
        /// or SD box, lose focus and run its LostFocus handler before printing; if focus cannot be
        /// taken, the click is ignored.
        /// </summary>
        private void OnMenuItemClick(object sender, EventArgs e)
        {
            CommandMenuItem item = sender as CommandMenuItem;
            if (!item.Focus())
            {
                return;
            }
            if (sender == lxmPrint)
            {
                this.Print(false);
                return;
            }
            else if (sender == lxmPreview)
            {
                this.Print(true);
                return;
            }
            else if (sender == lxmLostControl)
            {
                ShowLostControlFrm();
            }
        }
        /// <summary>
        /// The base info controls are rebuilt for the new display type before the view model is
        /// given the new condition.
        /// </summary>
        private void OnCbxQcDisplayTypeSelectedIndexChanged(object sender, EventArgs e)
        {
            this.RefreshBaseInfoControls();
            this.HandleCmbSelectedIndexChanged(sender, e);
        }

        /// <summary>
        /// Runs before a condition control changes its value. It acts only while IsContentChanged
        /// is set; with no pending edits, e.Cancel is left as it was.
        /// </summary>
        private void OnCmbSelectedChangingEvent(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (IsContentChanged)
            {
                var dlgRes = Quavito.Hematology.PublicControls.MRMessageBox.Show(this, ResManager.GetStrOrId("IDS_SET_SAVE_CURRENT_SETTRING"), ResManager.GetStrOrId("IDS_SET_TIP_CAPTION_HINT"), MessageBoxButtons.YesNoCancel);
                switch (dlgRes)
                {
                    // Yes saves the content but still cancels the switch, so the user stays on the
                    // current selection.
                    case System.Windows.Forms.DialogResult.Yes:
                        this.SaveQcMonthPanelContent();
                        e.Cancel = true;
                        break;
                    // No drops the edits by restoring the original range info and redrawing, and
                    // the pending switch is still cancelled.
                    case System.Windows.Forms.DialogResult.No:
                        SetOrgRangeInfo();
                        ManualRefreshGraphics();
                        e.Cancel = true;
                        break;
                    case System.Windows.Forms.DialogResult.Cancel:
                        e.Cancel = true;
                        break;
                    // Any other dialog result lets the change go ahead.
                    default:
                        e.Cancel = false;
                        break;
                }
            }
        }

        private void OnCmbParamSelectedIndexChanged(object sender, EventArgs e)
        {
            // The item is read from cbxParam even when the level combo raised the event, so a
            // level change also refreshes using the current parameter; with no selection
            // curParaName becomes empty.
            ParamComboxItem curParamItem = (ParamComboxItem)this.cbxParam.SelectedItem;
            this.curParaName = null == curParamItem? string.Empty : curParamItem.ParamName;
            this.RefreshBaseInfo();
            this.RefreshGraphics();
        }

        /// <summary>
        /// Serves as the change handler of the point combo, which is wired to it in InitCmbPoint.
        /// </summary>
        private void OnCmbQcGraphDrawTypeSelectedIndexChanged(object sender, EventArgs e)
        {
            this.HandleCmbSelectedIndexChanged(sender, e);
        }

        /// <summary>
        /// A draw-type change only tells the chart whether to use one graph; the view model is not
        /// updated.
        /// </summary>
        private void OnCbxQcGraphDrawTypeSelectedIndexChanged(object sender, EventArgs e)
        {
            this.monthQCCtrl.ShowOnOneGraph = ShowOnOneGraph;
        }

        /// <summary>
        /// Both date pickers share this handler, and every change goes to the view model once
        /// initDisplayInfo is set.
        /// </summary>
        private void OnCbxQCYearSelectedIndexChanged(object sender, EventArgs e)
        {
            this.HandleCmbSelectedIndexChanged(sender, e);
        }

        /// <summary>
        /// A channel change redraws from the data already loaded, without pushing a new condition
        /// to the view model.
        /// </summary>
        private void OnCmbChannelSelectedIndexChanged(object sender, EventArgs e)
        {
            this.RefreshBaseInfo();
            this.RefreshGraphics();
        }

        /// <summary>
        /// Refreshes the base info and then the graphics from the view model's current data.
        /// </summary>
        private void OnInstanceLJQCMonthlyGraphicViewModelChanged(object sender, EventArgs e)
        {
            this.RefreshBaseInfo();
            this.RefreshGraphics();
        }

        /// <summary>
        /// For the point combo, the view model is updated only when the point selection condition
        /// really changed; otherwise only the chart's display type is updated.
        /// </summary>
        private void HandleCmbSelectedIndexChanged(object sender, EventArgs e)
        {
            if (sender == this.cbxQCPoint)
            {
                if (this.lastPointSelectCondition != CurPointSelectCondition)
                {
                    // The new condition is stored even before initDisplayInfo is set, so the same
                    // selection does not cause a second update once the display info is ready.
                    lastPointSelectCondition = CurPointSelectCondition;
                    if (false == this.initDisplayInfo)
                    {
                        return;
                    }
                    QCLJMonthlyGraphicViewModel.Instance.SetQCLJMonthlyGraphicModelCondition(this.CurPointSelectCondition, this.CurDisplayInfo, curQcChannelType, false);
                }
                else
                {
                    monthQCCtrl.SqcShowType = this.ControlPointSelectCondition;
                }

            }
            else
            {
                // Other controls update the view model only after initDisplayInfo is set; earlier
                // changes are not sent.
                if (this.initDisplayInfo)
                {
                    QCLJMonthlyGraphicViewModel.Instance.SetQCLJMonthlyGraphicModelCondition(this.CurPointSelectCondition, this.CurDisplayInfo, curQcChannelType, false);
                }
            }
        }


        #endregion
    }
}
