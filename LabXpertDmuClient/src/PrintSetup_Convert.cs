/*
 * Loads the print settings for the chosen instrument type from PrintWorker and the server
 * configuration into the panel's controls, lets the user edit them, detects unsaved edits and
 * writes them back. OnEnter fills the instrument and item-type combos, loads the cached parameter
 * orders and template parameters, builds the table of supported templates and then refreshes every
 * control group. Edits flow through the control handlers into PrintTemplateParamInfo and, via
 * CollectReportParamOrderData, into the three order lists; IsChanged compares these and the other
 * control values with the stored settings. Save writes each changed group on its own and records
 * one combined user log. Leaving the panel or switching instrument first offers to save pending
 * edits.
 */
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using Quavito.Hematology.ConfigService;
using Quavito.Hematology.Logger;
using Quavito.Hematology.PublicControls;
using PrintPlatform.PrinterManager;
using Quavito.Hematology.Utility;
using System;
using ZXing.Common;
using System.Text;

using System.IO;
using LabXpertDmuClient.CustomControls;
using LabXpertDmuClient.Print.PrintTemplate;

using Quavito.Hematology.CommonTypes;
namespace LabXpertDmuClient
{
    using Quavito.Hematology.LabXpertServices;
    using PrintTemplateParam = Quavito.Hematology.CommonTypes.PrintTemplateParam;
    using ResearchParamAndGraphicsPrintSetInfo = Quavito.Hematology.CommonTypes.ResearchParamAndGraphicsPrintSetInfo;
    partial class PrintSetup : ModulePanel
    {
        #region Init Controls

        /// <summary>
        /// Sets every caption from localized resources after the base panel loads its own; the
        /// three parameter selectors get the same column header.
        /// </summary>
        public override void LoadCtrlsText()
        {
            base.LoadCtrlsText();
            this.gbxPrintSetup.Text = ResManager.GetStrOrId("IDS_PRINT_REPORT_SETUP");
            this.gbxPrintParam.Text = ResManager.GetStrOrId("IDS_PRINT_SET_PARA_SEQ");
            this.gbxPrintTemplate.Text = ResManager.GetStrOrId("IDS_PRINT_SET_SELECT_TEMPLATE");
            this.gbxAutoPrintSample.Text = ResManager.GetStrOrId("IDS_PRINT_SET_AUTO_PRINT_SAMPLE");
            this.lbPrintTitle.Text = ResManager.GetStrOrId("IDS_PRINT_TITLE");
            this.lbAnalyzerDisplay.Text = ResManager.GetStrOrId("IDS_PRINT_INSTRUMENT_DISPLAY");
            this.lbPaper.Text = ResManager.GetStrOrId("IDS_PRINT_PAPER_SIZE");
            this.lbTotalPage.Text = ResManager.GetStrOrId("IDS_PRINT_PAGE_STYLE");
            this.chkHasImage.Text = ResManager.GetStrOrId("IDS_PRINT_SCATTER_IMAGE");     
            this.cbxSampleArrived.Text = ResManager.GetStrOrId("IDS_PRINT_SET_SAMPLE_ARRIVED");
            this.cbxSampleAudited.Text = ResManager.GetStrOrId("IDS_PRINT_SET_SAMPLE_AUDITED");
            this.cbxSampleWaitMircro.Text = ResManager.GetStrOrId("IDS_AUTO_PRINT_WAIT_MICROCHECK_SAMPLE");
            this.gbxPrinter.Text = ResManager.GetStrOrId("IDS_GESETTING_PRINT_STATIC_PRINTER");
            this.gbxHostptilName.Text = ResManager.GetStrOrId("IDS_PRINT_HOSPITAL_INFO");
            this.lbHospitalPrompt.Text = ResManager.GetStrOrId("IDS_PRINT_HOSPITAL_INFO_PROMPT");
            this.lbFirstRow.Text = ResManager.GetStrOrId("IDS_PRINT_HOSPITAL_ROW_1");
            this.lbSecondRow.Text = ResManager.GetStrOrId("IDS_PRINT_HOSPITAL_ROW_2");
            this.lbThirdRow.Text = ResManager.GetStrOrId("IDS_PRINT_HOSPITAL_ROW_3");
            this.lbLogo.Text = ResManager.GetStrOrId("IDS_PRINT_HOSPITAL_ICON");
            this.lbItemType.Text = ResManager.GetStrOrId("IDS_BLOODMODE");
            this.ctrlReportParametersSelection.SetItemColumnHeaderText(ResManager.GetStrOrId("IDS_TITLE_PARAMETER"));
            this.ctrlBodyParameterSelection.SetItemColumnHeaderText(ResManager.GetStrOrId("IDS_TITLE_PARAMETER"));
            this.ctrlA1cParameterSelection.SetItemColumnHeaderText(ResManager.GetStrOrId("IDS_TITLE_PARAMETER"));
            this.grpPrintOptions.Text = ResManager.GetStrOrId("IDS_PRINT_OPTIONS");
            this.chkEditFlag.Text = ResManager.GetStrOrId("IDS_GESETTING_RPINT_PRINTEFLAG");
            this.chkDubitableFlag.Text = ResManager.GetStrOrId("IDS_GESETTING_RPINT_PRINT_R_FLAG");
            this.chkCorrectedFlag.Text = ResManager.GetStrOrId("IDS_GESETTING_RPINT_PRINT_CORRECT_FLAG");            
            this.chkOverLimitFlag.Text = ResManager.GetStrOrId("IDS_GESETTING_RPINT_PRINT_LINE_FLAG");
            this.chkHLFlag.Text = ResManager.GetStrOrId("IDS_GESETTING_RPINT_PRINTHLFLAG");
            this.chkTempFlag.Text = ResManager.GetStrOrId("IDS_GESETTING_RPINT_PRINTTFLAG");
            this.lblInstrumentType.Text = ResManager.GetStrOrId("IDS_PRINT_INSTRUMENT_TYPE");
            this.chkSplitPage.Text = ResManager.GetStrOrId("IDS_PRINT_SPLIT_PAGE");                          
            this.chkReportUnscaramble.Text = ResManager.GetStrOrId("IDS_PRINT_REPORT_UNSCRAMBLE");
            this.chkHasHistory.Text = ResManager.GetStrOrId("IDS_PRINT_HISTORY");
        }

        /// <summary>
        /// 刷新缓存数据
        /// </summary>
        private void RefreshDataCache(InstrumentType instrumentType)
        {         
            // Replaces the three order lists with the stored ones for the given instrument;
            // CollectReportParamOrderData later refills these same fields from the selectors, and
            // IsUserDisplayConfigChanged compares them with fresh PrintWorker values.
            this.blParamsOrder = PrintWorker.Instance.BlReportParamsOrder(instrumentType);
            this.bdParamsOrder = PrintWorker.Instance.BdReportParamsOrder(instrumentType);
            this.a1cParamsOrder = PrintWorker.Instance.A1cReportParamsOrder(instrumentType);           
            //科研参数为只读
            var researchParams = PrintWorker.Instance.ResearchPrintSetInfo(instrumentType);
            // Research settings are assigned onto the existing curResearchPrintSetInfo object
            // field by field rather than replacing the object. No control in this panel edits
            // them, so IsResearchSetInfoChanged normally finds them equal to PrintWorker's values.
            curResearchPrintSetInfo.BdResearchParams = researchParams.BdResearchParams;
            curResearchPrintSetInfo.BlResearchParams = researchParams.BlResearchParams;
            curResearchPrintSetInfo.IsPrintResearchGraphic = researchParams.IsPrintResearchGraphic;
            curResearchPrintSetInfo.A1cParams = researchParams.A1cParams;   
            // Blood and body-fluid template parameters are replaced with the stored ones.
            // InitSupportPrintTemplateParam and every Refresh method read these entries, so this
            // has to run before them.
            this.PrintTemplateParamInfo[ItemType.Blood] = PrintWorker.Instance.BloodPrintTemplateParamInfo(instrumentType);
            this.PrintTemplateParamInfo[ItemType.BodyFluid] = PrintWorker.Instance.BodyPrintTemplateParamInfo(instrumentType);
        }

        /// <summary>
        /// The order matters. InitCbxItem fills the combos and selects the first instrument and
        /// item type. The cache is then loaded for that instrument, or for InstrumentType.None when
        /// no instrument is listed. The supported-template table is built from the freshly loaded
        /// template parameters, and only then does RefreshPrintTemplate read that table.
        /// </summary>
        protected override void OnEnter()
        {
            base.OnEnter();
            bool isSupportBody = DisplayConfigHelper.Instance.SupportBodyFluid;
            bool isSupportA1c = ClientServiceOP.Instance.ServerConfigService.IsSupportTestType(TestType.HbA1c);
            this.InitCbxItem(isSupportBody, isSupportA1c);
            var curInstrumentType = InstrumentType.None;
            InstrumentCbxItem currentInstrumentType = (InstrumentCbxItem)this.cbxInstrumentType.SelectedItem;
            if (currentInstrumentType != null)
            {
                curInstrumentType = currentInstrumentType.InstrumentType;
            }
            // PrintWorker is synchronized before its per-instrument values are read by
            // RefreshDataCache.
            PrintWorker.Instance.SyncPrintInfo();
            RefreshDataCache(curInstrumentType);           
            //支持的模板参数
            InitSupportPrintTemplateParam();
            //刷新数据至界面
            this.RefreshReportDgvData();
            this.RefreshPrintTemplate();
            this.RefreshAutoPrintSampleSet();
            this.RefreshPrinters();
            // This object becomes the pending copy of the laboratory texts: IsHospitalNameChanged
            // and IsHospitalLogoChanged later overwrite its fields from the text boxes, while the
            // server copy is fetched again for each comparison.
            this.printLaboratoryParam = ClientServiceOP.Instance.ServerConfigService.GetLaboratoryName();
            this.tbxHospitalName.Text = this.printLaboratoryParam.FirstRowText;
            this.tbxSecondRow.Text = this.printLaboratoryParam.SecondRowText;
            this.tbxThirdRow.Text = this.printLaboratoryParam.ThirdRowText;
            this.tbxLogo.Text = this.printLaboratoryParam.LogoFileName;
            // The picture box is pointed at the local path PrintHelper derives from the stored
            // logo file name.
            this.pictureLogo.ImageLocation = PrintHelper.GetHospitalLogoPath(this.printLaboratoryParam.LogoFileName);
            this.RefreshFlagPrintOptions();
        }
        #endregion

        #region 刷新打印相关的各个客户端参数
        /// <summary>
        /// RefreshHasImage runs before RefreshTotalPage because the split-page state depends on
        /// chkHasImage.Checked. All of these read the selected item-type entry, so the item combo
        /// must already have a selection.
        /// </summary>
        private void RefreshPrintTemplate()
        {
            this.RefreshPrintTitle();
            this.RefreshPaper();
            this.RefreshHasImage();
            this.RefreshTotalPage();
            this.RefreshHasReportExplain();
            this.RefreshHasHistory();
            this.RefreshAnalyzerDisplay();
        }

        /// <summary>
        /// 刷新打印纸张
        /// </summary>
        private void RefreshPaper()
        {
            // Lists the papers found for the selected item type in supportPrintTemplateParams,
            // then selects PrintWorker.Instance.BloodReportPaper whichever item type is shown.
            // InitSupportPrintTemplateParam adds that paper for both item types, so it is among
            // the listed items.
            ItemType itemType = ((ReportCbxItem)this.cbxItemType.SelectedItem).ItemType;
            this.cbxPaper.Items.Clear();
            if (this.supportPrintTemplateParams.ContainsKey(itemType))
            {
                foreach (var paper in this.supportPrintTemplateParams[itemType].Keys)
                {
                    this.cbxPaper.Items.Add(paper);
                }
            }
            this.cbxPaper.SelectedItem = PrintWorker.Instance.BloodReportPaper;
        }

        /// <summary>
        /// 刷新图片是否支持
        /// </summary>
        private void RefreshHasImage()
        {
            // The inner dictionary is keyed by bool, so it holds at most two entries: with image
            // and without image. Two entries mean both template variants exist for this paper and
            // the box is left to the user. One entry forces HasImage to that sole key and disables
            // the box. Example: only with-image templates found, so HasImage becomes true and the
            // box is locked checked.
            ItemType itemType = ((ReportCbxItem)this.cbxItemType.SelectedItem).ItemType;
            PrintPaper printPaper = PrintWorker.Instance.BloodReportPaper;
            if (this.supportPrintTemplateParams[itemType][printPaper].Keys.Count > 1)
            {
                this.chkHasImage.Enabled = true;
            }
            else
            {
                this.PrintTemplateParamInfo[itemType].HasImage = this.supportPrintTemplateParams[itemType][printPaper].First().Key;
                this.chkHasImage.Enabled = false;
            }
            this.chkHasImage.Checked = this.PrintTemplateParamInfo[itemType].HasImage;
        }

        /// <summary>
        /// 刷新报告解读
        /// </summary>
        private void RefreshHasReportExplain()
        {
            // Body fluid has no report explanation option here, so the box is cleared and
            // disabled; for blood it reflects the stored HasReportExplain.
            ItemType itemType = ((ReportCbxItem)this.cbxItemType.SelectedItem).ItemType;
            if (itemType == ItemType.BodyFluid)
            {
                this.chkReportUnscaramble.Checked = false;
                this.chkReportUnscaramble.Enabled = false;
                return;
            }
            this.chkReportUnscaramble.Enabled = true;
            this.chkReportUnscaramble.Checked = this.PrintTemplateParamInfo[itemType].HasReportExplain;
        }

        private void RefreshHasHistory()
        {
            // Shows the stored history-result setting of the selected item type.
            ItemType itemType = ((ReportCbxItem)this.cbxItemType.SelectedItem).ItemType;
            this.chkHasHistory.Checked = this.PrintTemplateParamInfo[itemType].HasHistoryResult;
        }

        private void RefreshAnalyzerDisplay()
        {
            // The handler is detached while the items are rebuilt, so Clear and SelectedIndex = 0
            // do not overwrite AnalyzerDisplay in PrintTemplateParamInfo.
            this.cbxAnalyzerDisplay.SelectedIndexChanged -= new System.EventHandler(this.OnComboBoxAnalyzerDisplaySelectedChanged);
            this.cbxAnalyzerDisplay.Items.Clear();
            string stringName = string.Empty;

            InstrumentCbxItem currentInstrumentType = (InstrumentCbxItem)this.cbxInstrumentType.SelectedItem;
            if (currentInstrumentType != null)
            {
                stringName = currentInstrumentType.NameIDS;            
            }

            // Option 0 is the prefix plus the localized instrument name, built from an empty
            // resource ID when no instrument is selected. Options 1 and 2 are fixed texts.
            // OnComboBoxAnalyzerDisplaySelectedChanged relies on this index order.
            this.cbxAnalyzerDisplay.Items.Add(PrintSetup.prefixInstrumentType + " " + ResManager.GetStrOrId(stringName));
            this.cbxAnalyzerDisplay.Items.Add(ResManager.GetStrOrId("IDS_COMMON_NAME"));
            this.cbxAnalyzerDisplay.Items.Add(ResManager.GetStrOrId("IDS_PRINT_INSTRUMENT_DISPLAY_EMPTY"));
            this.cbxAnalyzerDisplay.SelectedIndex = 0;
            this.cbxAnalyzerDisplay.SelectedIndexChanged += new System.EventHandler(this.OnComboBoxAnalyzerDisplaySelectedChanged);

            ItemType itemType = ((ReportCbxItem)this.cbxItemType.SelectedItem).ItemType;
            // A stored value is shown by passing it through ResManager.GetStrOrId, which turns the
            // resource IDs saved for options 1 and 2 back into their text. This runs after the
            // handler is reattached.
            if (this.PrintTemplateParamInfo[itemType].AnalyzerDisplay != null && this.PrintTemplateParamInfo[itemType].AnalyzerDisplay != string.Empty)
            {
                this.cbxAnalyzerDisplay.Text = ResManager.GetStrOrId(this.PrintTemplateParamInfo[itemType].AnalyzerDisplay);
            }
        }

        /// <summary>
        /// 刷新页数
        /// </summary>
        private void RefreshTotalPage()
        {
            // Split-page is disabled and unchecked for body fluid and for instruments in
            // toUnableInstrumentType. Otherwise it shows checked only when more than one page is
            // stored and the image box is checked, which matches chkSplitPage_CheckedChanged
            // turning the image on whenever splitting is chosen.
            ItemType itemType = ((ReportCbxItem)this.cbxItemType.SelectedItem).ItemType;
            InstrumentCbxItem currentInstrumentType = (InstrumentCbxItem)this.cbxInstrumentType.SelectedItem;
            PrintPaper curPaper = PrintWorker.Instance.BloodReportPaper;
            if (itemType == ItemType.BodyFluid || toUnableInstrumentType.Contains(currentInstrumentType.InstrumentType))
            {
                this.chkSplitPage.Checked = false;
                this.chkSplitPage.Enabled = false;
                return;
            }
            this.chkSplitPage.Enabled = true;
            this.chkSplitPage.Checked = this.PrintTemplateParamInfo[itemType].TotalPages > 1 && this.chkHasImage.Checked;
        }

        /// <summary>
        /// 刷新报告标题
        /// </summary>
        private void RefreshPrintTitle()
        {
            // PrintTemplateParamInfo holds only Blood and BodyFluid keys; the HbA1c entry maps to
            // Blood, so it shows the blood title.
            ItemType itemType = ((ReportCbxItem)this.cbxItemType.SelectedItem).ItemType;
            if (this.PrintTemplateParamInfo.ContainsKey(itemType))
            {
                this.tbxPrintTitle.Text = this.PrintTemplateParamInfo[itemType].PrintTitle;
            }
            else
            {
                this.tbxPrintTitle.Text = string.Empty;
            }
        }

        /// <summary>
        /// 开关
        /// </summary>
        /// <param name="state"></param>
        /// <returns></returns>
        private static string GetSwithString(bool state)
        {
            // Converts a flag state to the localized open or close text used in the flag section
            // of the print-details log.
            return state ? ResManager.GetStrOrId("IDS_OPEN") : ResManager.GetStrOrId("IDS_CLOSE");
        }
        #endregion

        #region ctrls event

        /// <summary>
        /// Returns true to let the user leave. With unsaved edits the user is asked: Yes leaves
        /// only if Save succeeds, No leaves without saving, and Cancel or closing the box stays on
        /// the panel.
        /// </summary>
        public override bool CanLeave()
        {
            if (this.IsChanged())
            {
                DialogResult dlResult = MRMessageBox.Show(this, ResManager.GetString("IDS_SET_SAVE_CURRENT_SETTRING"),
                    ResManager.GetString("IDS_SET_TIP_CAPTION_HINT"), MessageBoxButtons.YesNoCancel);
                switch (dlResult)
                {
                    case DialogResult.Yes:
                        return this.Save();
                    case DialogResult.No:
                        return true;
                    default:
                        return false;
                }
            }
            return true;
        }


        #endregion

        #region Combox item event linkage
        /// <summary>
        /// 初始化项目类型下拉框
        /// </summary>
        private void InitCbxItem(bool isSupportBody, bool isSupportA1c)
        {
            // Blood is always the first entry. The HbA1c entry reuses ItemType.Blood with the A1c
            // selector control, so it shares the blood template parameters.
            List<ReportCbxItem> cbxItems = new List<ReportCbxItem>() { 
                new ReportCbxItem(ResManager.GetStrOrId("IDS_ITEMTYPE_BLOOD"), this.ctrlReportParametersSelection, ItemType.Blood) 
            };

            if (isSupportA1c)
            {
                cbxItems.Add(new ReportCbxItem(ResManager.GetStrOrId("IDS_STATE_HBA1C"), ctrlA1cParameterSelection, ItemType.Blood));
            }
           
            try
            {
                // Both selection handlers are detached for the rebuild and reattached in finally.
                // Filling and selecting items therefore fires neither handler, and an exception
                // still leaves each handler attached once, since removal comes before each
                // addition.
                this.cbxItemType.SelectedIndexChanged -= new System.EventHandler(this.OnComboBoxSelectedChanged);
                this.cbxInstrumentType.SelectedIndexChanged -= new System.EventHandler(this.OnComboBoxInstrumentTypeSelectedChanged);
                this.cbxCategory.Items.Clear();
                // Only the blood cell category is offered, and only instruments of that category
                // are listed below.
                this.cbxCategory.Items.Add(ResManager.GetStrOrId(AnalyzerHelper.GetInstrumentCategoryIds(Quavito.Hematology.CommonTypes.InstrumentCategory.BloodCell)));
                this.cbxCategory.SelectedIndex = 0;
                this.cbxInstrumentType.Items.Clear();
                InstrumentClassInfo[] instrumentClassInfos = ClientServiceOP.Instance.ServerConfigService.GetInstrumentGroup();
                foreach (InstrumentClassInfo instrumentClassInfo in instrumentClassInfos)
                {
                    if (instrumentClassInfo.InstrumentCategory == Quavito.Hematology.CommonTypes.InstrumentCategory.BloodCell)
                    {
                        // dicInstrumentTypeIDS is static and shared by every panel instance. The
                        // first name resource ID seen for an instrument type is kept, and
                        // GetPrintDetailsChangedContent looks instrument names up here.
                        if (!dicInstrumentTypeIDS.Keys.Contains(instrumentClassInfo.CurInstrument))
                        {
                            dicInstrumentTypeIDS.Add(instrumentClassInfo.CurInstrument, instrumentClassInfo.NameIDS);
                        }
                        InstrumentCbxItem instrumentCbx = new InstrumentCbxItem(
                            ResManager.GetStrOrId(instrumentClassInfo.NameIDS), 
                            instrumentClassInfo.CurInstrument, instrumentClassInfo.NameIDS);
                        this.cbxInstrumentType.Items.Add(instrumentCbx);
                    }
                }
                // The first instrument is selected and recorded in instrumentTypeSelected, the
                // baseline that OnComboBoxInstrumentTypeSelectedChanged restores while it checks
                // for unsaved edits.
                this.cbxInstrumentType.SelectedIndex = this.instrumentTypeSelected = 0;
                InstrumentType curInstrumentType = InstrumentType.None;
                InstrumentCbxItem currentInstrumentType = (InstrumentCbxItem)this.cbxInstrumentType.SelectedItem;
                if (currentInstrumentType != null)
                {
                    curInstrumentType = currentInstrumentType.InstrumentType;
                }

                // Body fluid is offered only when the server returns at least one body-fluid
                // report parameter for the selected instrument; a null or empty result leaves it
                // out.
                var bodyParams = ClientServiceOP.Instance.ServerConfigService.GetDisplayParams(
                    new ParamUseType[] { ParamUseType.RePort }, new CellSeriesType[1], ItemType.BodyFluid, TestType.BloodRoutine, curInstrumentType);
                bool isSupportBodyFluid = (bodyParams != null && bodyParams.Length > 0);
                if (isSupportBodyFluid)
                {
                    cbxItems.Add(new ReportCbxItem(ResManager.GetStrOrId("IDS_ITEMTYPE_BODYFLUID"), this.ctrlBodyParameterSelection, ItemType.BodyFluid));
                }
                this.cbxItemType.Items.Clear();
                this.cbxItemType.Items.AddRange(cbxItems.ToArray());
                this.cbxItemType.SelectedIndex = 0;
                // Shows the first entry's selector and hides the others.
                SetCbxItemRelateParamSelectControlVisible(cbxItems, cbxItems[0]);
                // This reads PrintTemplateParamInfo as it stands before OnEnter reloads the cache;
                // RefreshPrintTemplate later calls it again with the loaded values.
                this.RefreshAnalyzerDisplay();
            }
            finally
            {
                this.cbxItemType.SelectedIndexChanged += new System.EventHandler(this.OnComboBoxSelectedChanged);
                this.cbxInstrumentType.SelectedIndexChanged += new System.EventHandler(this.OnComboBoxInstrumentTypeSelectedChanged);
            }
        }

        /// <summary>
        /// 项目类型下拉框改变
        /// </summary>
        private void OnComboBoxSelectedChanged(object sender, System.EventArgs e)
        {
            // Returns while the combo has no selection, as after its items are cleared. Otherwise
            // it first collects the selectors into the order lists so edits survive the switch.
            // RefreshReportDgvData then rebuilds all three selectors from those lists before the
            // template controls are refreshed for the new entry.
            ReportCbxItem curCbxItem = (ReportCbxItem)this.cbxItemType.SelectedItem;
            if (curCbxItem == null)
            {
                return;
            }
            List<ReportCbxItem> options = this.cbxItemType.Items.Cast<ReportCbxItem>().ToList<ReportCbxItem>();
            SetCbxItemRelateParamSelectControlVisible(options, curCbxItem);
            this.CollectReportParamOrderData();
            this.RefreshReportDgvData();
            this.RefreshPrintTemplate();         
        }

        private void OnComboBoxInstrumentTypeSelectedChanged(object sender, EventArgs e)
        {
            InstrumentCbxItem curCbxItem = (InstrumentCbxItem)this.cbxInstrumentType.SelectedItem;
            if (curCbxItem == null)
            {
                return;
            }
            // The requested index is saved and the combo is put back on the previous instrument,
            // with this handler detached so the reset does not re-enter it. IsChanged and Save
            // then compare and store the pending edits against the instrument they were made for.
            this.cbxInstrumentType.SelectedIndexChanged -= new System.EventHandler(this.OnComboBoxInstrumentTypeSelectedChanged);
            int selectIndex = this.cbxInstrumentType.SelectedIndex;
            this.cbxInstrumentType.SelectedIndex = this.instrumentTypeSelected;
            // Yes saves and No drops the edits; both go on to the new instrument. Cancel
            // reattaches the handler and leaves the previous instrument selected.
            if (this.IsChanged())
            {
                DialogResult dlResult = MRMessageBox.Show(this, ResManager.GetString("IDS_SET_SAVE_CURRENT_SETTRING"),
                    ResManager.GetString("IDS_SET_TIP_CAPTION_HINT"), MessageBoxButtons.YesNoCancel);
                switch (dlResult)
                {
                    case DialogResult.Yes:
                        this.Save();
                        break;
                    case DialogResult.No:
                        break;
                    case DialogResult.Cancel:
                        this.cbxInstrumentType.SelectedIndexChanged += new System.EventHandler(this.OnComboBoxInstrumentTypeSelectedChanged);
                        return;
                }
            }
          
            // Commits the new instrument as both the combo selection and the new baseline before
            // the handler is reattached.
            this.instrumentTypeSelected = this.cbxInstrumentType.SelectedIndex = selectIndex;
            this.cbxInstrumentType.SelectedIndexChanged += new System.EventHandler(this.OnComboBoxInstrumentTypeSelectedChanged);

            int itemIndex = this.cbxItemType.SelectedIndex;
            // The item list is rebuilt the same way InitCbxItem builds it, because body-fluid
            // availability depends on the instrument now selected.
            List<ReportCbxItem> cbxItems = new List<ReportCbxItem>() { 
                new ReportCbxItem(ResManager.GetStrOrId("IDS_ITEMTYPE_BLOOD"), this.ctrlReportParametersSelection, ItemType.Blood) 
            };
            if (ClientServiceOP.Instance.ServerConfigService.IsSupportTestType(TestType.HbA1c))
            {
                cbxItems.Add(new ReportCbxItem(ResManager.GetStrOrId("IDS_STATE_HBA1C"), ctrlA1cParameterSelection, ItemType.Blood));
            }

            InstrumentType curInstrumentType = InstrumentType.None;
            InstrumentCbxItem currentInstrumentType = (InstrumentCbxItem)this.cbxInstrumentType.SelectedItem;
            if (currentInstrumentType != null)
            {
                curInstrumentType = currentInstrumentType.InstrumentType;
            }

            var bodyParams = ClientServiceOP.Instance.ServerConfigService.GetDisplayParams(
               new ParamUseType[] { ParamUseType.RePort }, new CellSeriesType[1], ItemType.BodyFluid, TestType.BloodRoutine, curInstrumentType);
            bool isSupportBodyFluid = (bodyParams != null && bodyParams.Length > 0);
            if (isSupportBodyFluid)
            {
                cbxItems.Add(new ReportCbxItem(ResManager.GetStrOrId("IDS_ITEMTYPE_BODYFLUID"), this.ctrlBodyParameterSelection, ItemType.BodyFluid));
            }
            // The item handler is detached so clearing and refilling the list does not trigger a
            // refresh against stale data.
            this.cbxItemType.SelectedIndexChanged -= new System.EventHandler(this.OnComboBoxSelectedChanged);
            this.cbxItemType.Items.Clear();
            this.cbxItemType.Items.AddRange(cbxItems.ToArray());
            this.cbxItemType.SelectedIndexChanged += new System.EventHandler(this.OnComboBoxSelectedChanged);

            // The cache is reloaded for the new instrument, replacing the previous instrument's
            // lists and template parameters before the selectors are rebuilt from them.
            RefreshDataCache(curCbxItem.InstrumentType);
            //刷新数据至界面
            this.RefreshReportDgvData();
            // Items.Clear reset the selection to -1, so setting index 0 is a real change and fires
            // OnComboBoxSelectedChanged. That handler shows the right selector and refreshes the
            // template controls; the lists it collects match what RefreshReportDgvData just
            // loaded.
            this.cbxItemType.SelectedIndex = 0;
        }

        void OnComboBoxAnalyzerDisplaySelectedChanged(object sender, EventArgs e)
        {
            // Index 0 stores the displayed text itself, including the prefix. Indexes 1 and 2
            // store the resource IDs of their texts. Nothing is stored for an item type without a
            // PrintTemplateParamInfo entry.
            object selectedItem = this.cbxAnalyzerDisplay.SelectedItem;
            if (selectedItem == null)
            {
                return;
            }
            ItemType itemType = ((ReportCbxItem)this.cbxItemType.SelectedItem).ItemType;
            if (this.PrintTemplateParamInfo.ContainsKey(itemType))
            {
                switch (this.cbxAnalyzerDisplay.SelectedIndex)
                {
                    case 0:
                        this.PrintTemplateParamInfo[itemType].AnalyzerDisplay = this.cbxAnalyzerDisplay.Text;
                        break;
                    case 1:
                        this.PrintTemplateParamInfo[itemType].AnalyzerDisplay = "IDS_COMMON_NAME";
                        break;
                    case 2:
                        this.PrintTemplateParamInfo[itemType].AnalyzerDisplay = "IDS_PRINT_INSTRUMENT_DISPLAY_EMPTY";
                        break;
                }
            }
        }

        /// <summary>
        /// 设置参数选择控件可见性
        /// </summary>
        private static void SetCbxItemRelateParamSelectControlVisible(List<ReportCbxItem> items, ReportCbxItem curCbxItem)
        {
            // Every selector is hidden and only the chosen entry's one is shown; blood and HbA1c
            // share an item type but have separate controls.
            foreach (ReportCbxItem item in items)
            {
                item.Control.Visible = false;
            }
            curCbxItem.Control.Visible = true;
        }
        #endregion

        #region auto printsample event linkage
        /// <summary>
        /// 主要是防止与样本审核的多次副本打印冲突
        /// </summary>
        private void OnCbxSampleArrivedCheckedChanged(object sender, EventArgs e)
        {
            // Setting the other box to false raises its CheckedChanged event. If its handler runs,
            // it sees at most one box checked and changes nothing, so the two handlers cannot
            // loop.
            if (this.cbxSampleArrived.Checked && this.cbxSampleAudited.Checked)
            {
                this.cbxSampleAudited.Checked = false;
            }
        }

        /// <summary>
        /// 主要是防止与样本审核的多次副本打印冲突
        /// </summary>
        private void OnCbxSampleAuditedCheckedChanged(object sender, EventArgs e)
        {
            if (this.cbxSampleArrived.Checked && this.cbxSampleAudited.Checked)
            {
                this.cbxSampleArrived.Checked = false;
            }
        }
        #endregion

        #region Print custom options
        /// <summary>
        /// 刷新自动打印样本设置
        /// </summary>
        private void RefreshAutoPrintSampleSet()
        {
            // The three auto-print boxes are set from a PrintConfig obtained from
            // ConfigProvider.New; IsAutoPrintSetChanged later compares against a config obtained
            // the same way.
            PrintConfig print = ConfigProvider.New<PrintConfig>();
            this.cbxSampleArrived.Checked = print.IsAutoSampleArrived;
            this.cbxSampleAudited.Checked = print.IsAutoSampleAudited;
            this.cbxSampleWaitMircro.Checked = print.IsAutoSampleWaitingMicro;
            GenericLogger<TraceLogger>.RecordInfo("PrintSetup.RefreshAutoPrintSampleSet:print with auto mircro arrived flag: {0}.", this.cbxSampleWaitMircro.Checked);
        }

        /// <summary>
        /// 刷新时刷新打印机
        /// </summary>
        private void RefreshPrinters()
        {
            // Lists installed printers in enumeration order and selects the default one.
            // oldPrinter records that name as the baseline for IsPrinterChanged.
            this.cbxPrinters.Items.Clear();
            int printerNum = this.printerManager.EnumInstalledPrinters();
            for (int i = 0; i < printerNum; i++)
            {
                this.cbxPrinters.Items.Add(this.printerManager.GetPrinterName(i));
            }
            this.cbxPrinters.Text = this.printerManager.GetDefaultPrinter();
            this.oldPrinter = this.cbxPrinters.Text;
        }

        /// <summary>
        /// 刷新标志打印选项
        /// </summary>
        private void RefreshFlagPrintOptions()
        {
            // All six flags are loaded, although three boxes are then hidden. The hidden boxes
            // keep their stored values, so they never register as a change in
            // IsFlagPrintOptionsChanged and are saved back unchanged by CollectFlagsPrintOptions.
            PrintParamFlagsSpecification flags = PrintWorker.Instance.FlagsPrintOptions;
            this.chkCorrectedFlag.Checked = flags.PrintingCorrectFlag;
            this.chkDubitableFlag.Checked = flags.PrintingDubitableFlag;
            this.chkEditFlag.Checked = flags.PrintingEditFlag;
            this.chkHLFlag.Checked = flags.PrintingHighlowFlag;
            this.chkOverLimitFlag.Checked = flags.PrintingOverlimitFlag;
            this.chkTempFlag.Checked = flags.PrintingTemperatureFlag;            
            this.chkCorrectedFlag.Visible = false;
            this.chkOverLimitFlag.Visible = false;
            this.chkTempFlag.Visible = false;
            GenericLogger<TraceLogger>.RecordInfo(
                 "PrintSetup.RefreshFlagPrintOptions: chkCorrectedFlag={0}.chkOverLimitFlag={1}.chkTempFlag={2}.",
                 chkCorrectedFlag.Checked, chkOverLimitFlag.Checked, chkTempFlag.Checked);
        }

        /// <summary>
        /// 刷新打印选项中参数的顺序
        /// </summary>
        private void RefreshReportDgvData()
        {
            // For each of the three selectors, the selected side is the current order list and the
            // unselected side is every report parameter the server offers that is not in it.
            // Example: offered WBC, RBC, PLT with order PLT, WBC gives unselected RBC and selected
            // PLT, WBC. A null server result empties both sides. Non-critical exceptions are
            // logged and swallowed, so the panel stays usable.
            string[] a = null;
            string[] b = null;
            string[] c = null;
            try
            {
                InstrumentType curInstrumentType = InstrumentType.None;
                InstrumentCbxItem currentInstrumentType = (InstrumentCbxItem)this.cbxInstrumentType.SelectedItem;
                if (currentInstrumentType != null)
                {
                    curInstrumentType = currentInstrumentType.InstrumentType;
                }
                //维护ParameterSelectionControl中的参数
                a = ClientServiceOP.Instance.ServerConfigService.GetDisplayParams(
                    new ParamUseType[] { ParamUseType.RePort }, new CellSeriesType[] 
                { CellSeriesType.WBC, CellSeriesType.RBC, CellSeriesType.PLT,CellSeriesType.RET,CellSeriesType.NRBC}, ItemType.Blood, TestType.BloodRoutine, curInstrumentType);               
                // Except keeps the server's order and yields each name once.
                var unSelectedBLParams = a == null ? new List<string>() : a.Except(this.blParamsOrder).ToList();                
                var selectedBLPrams = a == null ? new List<string>() : this.blParamsOrder; 
                var unSelectedAllBLParameters = unSelectedBLParams.Select(n => new ParameterSelectionItem(n)).Cast<ICollectionSelectionControlItem>().ToList();
                var selectedAllBLParameters =selectedBLPrams.Select(n => new ParameterSelectionItem(n)).Cast<ICollectionSelectionControlItem>().ToList();                
                ctrlReportParametersSelection.SetItems(unSelectedAllBLParameters,selectedAllBLParameters);


                // Body-fluid parameters are requested with a one-element CellSeriesType array
                // holding the default value.
                b = ClientServiceOP.Instance.ServerConfigService.GetDisplayParams(
                      new ParamUseType[] { ParamUseType.RePort }, new CellSeriesType[1], ItemType.BodyFluid, TestType.BloodRoutine, curInstrumentType);               
                var unSelectedBDParams = b == null ? new List<string>() : b.Except(this.bdParamsOrder).ToList();
                var selectedBDPrams = b == null ? new List<string>() :this.bdParamsOrder;
                var unSelectedAllBDParameters = unSelectedBDParams.Select(n => new ParameterSelectionItem(n)).Cast<ICollectionSelectionControlItem>().ToList();
                var selectedAllBDParameters = selectedBDPrams.Select(n => new ParameterSelectionItem(n)).Cast<ICollectionSelectionControlItem>().ToList();
                ctrlBodyParameterSelection.SetItems(unSelectedAllBDParameters, selectedAllBDParameters);

                // HbA1c parameters are requested by TestType.HbA1c with default(ItemType).
                c = ClientServiceOP.Instance.ServerConfigService.GetDisplayParams(
                     new ParamUseType[] { ParamUseType.RePort }, new CellSeriesType[1], default(ItemType), TestType.HbA1c, curInstrumentType);             
                var unSelectedA1cParams = c == null ? new List<string>() : c.Except(this.a1cParamsOrder).ToList();
                var selectedA1cPrams = c == null ? new List<string>() : this.a1cParamsOrder;
                var unSelectedAllA1cParameters = unSelectedA1cParams.Select(n => new ParameterSelectionItem(n)).Cast<ICollectionSelectionControlItem>().ToList();
                var selectedAllA1cParameters = selectedA1cPrams.Select(n => new ParameterSelectionItem(n)).Cast<ICollectionSelectionControlItem>().ToList();
                ctrlA1cParameterSelection.SetItems(unSelectedAllA1cParameters, selectedAllA1cParameters);
            }
            catch (Exception e)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(e);
                if (ExceptionHelper.IsCritialException(e))
                    throw;
            }
        }

        /// <summary>
        /// 数据是否发生改变
        /// </summary>
        /// <returns></returns>
        private bool IsChanged()
        {
            // The || operators short-circuit, so later checks run only while the earlier ones
            // report no change. The checks have side effects: the first pulls the selectors into
            // the order lists, and the two laboratory checks rewrite printLaboratoryParam from the
            // text boxes.
            return IsUserDisplayConfigChanged() || IsPrinterChanged() || IsHospitalLogoChanged() || IsHospitalNameChanged() || IsAutoPrintSetChanged();
        }

        /// <summary>
        /// 打印机是否发生改变
        /// </summary>
        /// <returns></returns>
        private bool IsPrinterChanged()
        {
            // An edited printer name counts as a change only while printerManager reports at least
            // one installed printer.
            return this.cbxPrinters.Text != this.oldPrinter && this.printerManager != null && this.printerManager.EnumInstalledPrinters() != 0;
        }

        /// <summary>
        /// 判断打印医院名称是否发生改变
        /// </summary>
        /// <returns></returns>
        private bool IsHospitalNameChanged()
        {         
            // printLaboratoryParam is filled with the three row texts and the server's current
            // logo name, so a logo edit does not count here and only the row texts can make it
            // differ from the server copy. Save calls IsHospitalLogoChanged before this and reads
            // the local path before this check replaces it.
            var curLaboratoryParam = ClientServiceOP.Instance.ServerConfigService.GetLaboratoryName();
            this.printLaboratoryParam.FirstRowText = this.tbxHospitalName.Text;
            this.printLaboratoryParam.SecondRowText = this.tbxSecondRow.Text;
            this.printLaboratoryParam.ThirdRowText = this.tbxThirdRow.Text;
            this.printLaboratoryParam.LogoFileName = curLaboratoryParam.LogoFileName;
            return curLaboratoryParam != this.printLaboratoryParam;
        }

        /// <summary>
        /// 判断打印logo是否发生改变
        /// </summary>
        /// <returns></returns>
        private bool IsHospitalLogoChanged()
        {
            // Copies the logo path from the text box into printLaboratoryParam and compares file
            // names only. Save reads this field to upload the file, so this check has to run right
            // before the upload.
            var curLaboratoryParam = ClientServiceOP.Instance.ServerConfigService.GetLaboratoryName();
            this.printLaboratoryParam.LogoFileName = this.tbxLogo.Text;
            return curLaboratoryParam.LogoFileName != this.printLaboratoryParam.LogoFileName;
        }

        /// <summary>
        /// 判断打印选项是否发生改变
        /// </summary>
        /// <returns></returns>
        private bool IsFlagPrintOptionsChanged()
        {
            // True when any of the six flag boxes differs from PrintWorker's stored flag options,
            // hidden boxes included.
            var curFlag = PrintWorker.Instance.FlagsPrintOptions;
            return (this.chkCorrectedFlag.Checked != curFlag.PrintingCorrectFlag)
                || (this.chkDubitableFlag.Checked != curFlag.PrintingDubitableFlag)
                || (this.chkEditFlag.Checked != curFlag.PrintingEditFlag)
                || (this.chkHLFlag.Checked != curFlag.PrintingHighlowFlag)
                || (this.chkOverLimitFlag.Checked != curFlag.PrintingOverlimitFlag)
                || (this.chkTempFlag.Checked != curFlag.PrintingTemperatureFlag);
        }

        /// <summary>
        /// 判断自动打印样本设置是否发生改变
        /// </summary>
        /// <returns></returns>
        private bool IsAutoPrintSetChanged()
        {
            // A PrintConfig is obtained from ConfigProvider.New on each call and its three flags
            // are compared with the boxes.
            PrintConfig print = ConfigProvider.New<PrintConfig>();
            return (this.cbxSampleArrived.Checked != print.IsAutoSampleArrived)
                || (this.cbxSampleAudited.Checked != print.IsAutoSampleAudited)
                || (this.cbxSampleWaitMircro.Checked != print.IsAutoSampleWaitingMicro);
        }

        /// <summary>
        /// 判断打印显示配置是否发生改变
        /// </summary>
        /// <returns></returns>
        private bool IsUserDisplayConfigChanged()
        {
            // Collects the selectors first so the order lists are current. It then compares them,
            // both template parameter sets, the paper, the research info and the flag options with
            // PrintWorker's values for the selected instrument. Order lists are compared element
            // by element in sequence, so reordering alone counts as a change. A non-critical
            // exception is logged and reported as no change.
            try
            {
                this.CollectReportParamOrderData();
                InstrumentType curInstrumentType = InstrumentType.None;
                InstrumentCbxItem currentInstrumentType = (InstrumentCbxItem)this.cbxInstrumentType.SelectedItem;
                if (currentInstrumentType != null)
                {
                    curInstrumentType = currentInstrumentType.InstrumentType;
                }

                return (!CollectionAdditory.OrderedEquals(blParamsOrder, PrintWorker.Instance.BlReportParamsOrder(curInstrumentType)))
                    || (!CollectionAdditory.OrderedEquals(bdParamsOrder, PrintWorker.Instance.BdReportParamsOrder(curInstrumentType)))
                    || (!CollectionAdditory.OrderedEquals(a1cParamsOrder, PrintWorker.Instance.A1cReportParamsOrder(curInstrumentType)))
                    || !IsSameTemplateParam(this.PrintTemplateParamInfo[ItemType.Blood], PrintWorker.Instance.BloodPrintTemplateParamInfo(curInstrumentType))
                    || !IsSameTemplateParam(this.PrintTemplateParamInfo[ItemType.BodyFluid], PrintWorker.Instance.BodyPrintTemplateParamInfo(curInstrumentType))
                    || ((PrintPaper)this.cbxPaper.SelectedItem != PrintWorker.Instance.BloodReportPaper)
                    || this.IsResearchSetInfoChanged()
                    || this.IsFlagPrintOptionsChanged();
            }
            catch (Exception e)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(e);
                if (ExceptionHelper.IsCritialException(e))
                    throw;
                return false;
            }
        }

        /// <summary>
        /// 收集最后排序数据
        /// </summary>
        private void CollectReportParamOrderData()
        {
            // Each list is cleared and refilled in selector order with the names of
            // ParameterSelectionItem entries; items of other types are skipped. Non-critical
            // exceptions are logged and swallowed.
            try
            {
                //血常规
                this.blParamsOrder.Clear();
                List<ICollectionSelectionControlItem> temp = this.ctrlReportParametersSelection.GetSelectedItems();
                var tempParamNames = temp.Select(i => (i as ParameterSelectionItem)).Where(i => i != null).Select(i => i.Name);
                this.blParamsOrder.AddRange(tempParamNames);
               
                //体液
                this.bdParamsOrder.Clear();
                temp = this.ctrlBodyParameterSelection.GetSelectedItems();
                tempParamNames = temp.Select(i => (i as ParameterSelectionItem)).Where(i => i != null).Select(i => i.Name);
                this.bdParamsOrder.AddRange(tempParamNames);

                //糖化血
                this.a1cParamsOrder.Clear();
                temp = this.ctrlA1cParameterSelection.GetSelectedItems();
                tempParamNames = temp.Select(i => (i as ParameterSelectionItem)).Where(i => i != null).Select(i => i.Name);
                this.a1cParamsOrder.AddRange(tempParamNames);
            }
            catch (Exception e)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(e);
                if (ExceptionHelper.IsCritialException(e))
                    throw;
            }
        }

        /// <summary>
        /// 收集标志打印选项数据
        /// </summary>
        /// <returns></returns>
        private PrintParamFlagsSpecification CollectFlagsPrintOptions()
        {
            // The constructor takes the flags in the order high-low, temperature, corrected, edit,
            // over-limit, dubitable, which differs from the order used in RefreshFlagPrintOptions;
            // keep the arguments aligned with it.
            var flags =  new PrintParamFlagsSpecification(
                    this.chkHLFlag.Checked, this.chkTempFlag.Checked, this.chkCorrectedFlag.Checked,
                    this.chkEditFlag.Checked, this.chkOverLimitFlag.Checked, this.chkDubitableFlag.Checked);
            return flags;
        }

        /// <summary>
        /// 判断白细胞血小板科研参数是否发生改变
        /// </summary>
        /// <returns></returns>
        private bool IsResearchSetInfoChanged()
        {
            try
            {
                // Without research info there is nothing to differ, so false. Otherwise it
                // compares with PrintWorker's stored research info for the selected instrument,
                // and a non-critical exception counts as no change.
                if (this.curResearchPrintSetInfo == null)
                {
                    return false;
                }
                InstrumentType curInstrumentType = InstrumentType.None;
                InstrumentCbxItem currentInstrumentType = (InstrumentCbxItem)this.cbxInstrumentType.SelectedItem;
                if (currentInstrumentType != null)
                {
                    curInstrumentType = currentInstrumentType.InstrumentType;
                }

                return !IsSameResearchSetInfo(this.curResearchPrintSetInfo, PrintWorker.Instance.ResearchPrintSetInfo(curInstrumentType));
            }
            catch (Exception ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                if (ExceptionHelper.IsCritialException(ex)) throw;
                return false;
            }
        }


        /// <summary>
        /// Equal when both references are the same, both null included, or when both are non-null
        /// and all six fields match; a single null side gives false.
        /// </summary>
        private static bool IsSameTemplateParam(PrintTemplateParam a, PrintTemplateParam b)
        {
            return ReferenceEquals(a, b) || (a != null && b != null && a.HasImage == b.HasImage && a.TotalPages == b.TotalPages
                && a.PrintTitle == b.PrintTitle && a.HasReportExplain == b.HasReportExplain
                && a.HasHistoryResult == b.HasHistoryResult && a.AnalyzerDisplay == b.AnalyzerDisplay);
        }

        /// <summary>
        /// Same rule as IsSameTemplateParam: the graphic switch must match and the three parameter
        /// lists must match element by element in order.
        /// </summary>
        private static bool IsSameResearchSetInfo(ResearchParamAndGraphicsPrintSetInfo a, ResearchParamAndGraphicsPrintSetInfo b)
        {
            return ReferenceEquals(a, b) || (a != null && b != null && a.IsPrintResearchGraphic == b.IsPrintResearchGraphic
                && CollectionAdditory.OrderedEquals(a.BlResearchParams, b.BlResearchParams)
                && CollectionAdditory.OrderedEquals(a.BdResearchParams, b.BdResearchParams)
                && CollectionAdditory.OrderedEquals(a.A1cParams, b.A1cParams));
        }

        /// <summary>
        /// Saves each group only if its own check reports a change, in this order: display config,
        /// printer, logo, hospital name, auto print. Each success flag starts true, so an unchanged
        /// group counts as success, and the result is true only when every attempted group
        /// succeeded. One user log entry joins the descriptions collected along the way.
        /// </summary>
        private bool Save()
        {
            bool isDisplayConfigSaveComplete = true;
            bool isPrinterSaveComplete = true;
            bool isLogoSaveComplete = true;
            bool isAutoPrintSetSaveComplete = true;
            List<string> savedLogs = new List<string>();

            //保存显示配置
            if (this.IsUserDisplayConfigChanged())
            {
                // The lists were just refilled from the selectors by the check above; ToList gives
                // the details object their current contents.
                PrintDetails details = new PrintDetails();
                details.BdReportParams = bdParamsOrder.ToList();
                details.BlReportParams = blParamsOrder.ToList();
                details.A1cReportParams = a1cParamsOrder.ToList();
                details.BloodPrintTemplateParamInfo = PrintTemplateParamInfo[ItemType.Blood];
                details.BodyPrintTemplateParamInfo = PrintTemplateParamInfo[ItemType.BodyFluid];
                details.ResearchPrintSetInfo = this.curResearchPrintSetInfo;
                details.ParamFlagsSpecification = this.CollectFlagsPrintOptions();
                details.Paper = (PrintPaper)this.cbxPaper.SelectedItem;
                InstrumentCbxItem currentInstrumentType = (InstrumentCbxItem)this.cbxInstrumentType.SelectedItem;
                // With no instrument selected, Save returns false here before the printer, logo,
                // name or auto-print groups are tried.
                if (currentInstrumentType == null)
                {
                    return false;
                }
                var curInstrumentType = currentInstrumentType.InstrumentType;
                // The change text is built before UpdatePrintDetails because it compares details
                // with PrintWorker's stored values, which the update and the following
                // SyncPrintInfo replace.
                string configChangedContent = GetPrintDetailsChangedContent(details, curInstrumentType);
                isDisplayConfigSaveComplete = PrintWorker.Instance.UpdatePrintDetails(details, curInstrumentType);
                if (isDisplayConfigSaveComplete)
                {
                    savedLogs.Add(configChangedContent);
                }
                // PrintWorker is synchronized for this instrument after the update, whether or not
                // the update succeeded.
                PrintWorker.Instance.SyncPrintInfo(curInstrumentType);
            }
            //保存机打印机
            if (this.IsPrinterChanged())
            {
                // The printer chosen in the combo becomes the default; the log names it only when
                // that succeeds.
                isPrinterSaveComplete = this.printerManager.SetDefaultPrinter(this.cbxPrinters.Text);
                if (isPrinterSaveComplete)
                {
                    savedLogs.Add(string.Format("{0}:{1}", ResManager.GetStrOrId("IDS_GESETTING_PRINT_STATIC_PRINTER"), this.cbxPrinters.Text));
                }
            }

            //保存打印医院标识
            if (this.IsHospitalLogoChanged())
            {
                // IsHospitalLogoChanged has just put the chosen local path into
                // printLaboratoryParam.LogoFileName. That file is streamed to the server, and the
                // server's laboratory parameters are read back so the log pairs the local path
                // with the logo name the server now holds.
                string oldLogoFileName = this.printLaboratoryParam.LogoFileName;
                Stream stream = FileIOHelper.GetStreamFromFile(this.printLaboratoryParam.LogoFileName);
                ClientServiceOP.Instance.FileTransferService.UploadLogoFile(this.printLaboratoryParam.LogoFileName, stream);
                string logoFileName = PrintWorker.Instance.GetPrintLogoFileName();
                var printLaboratoryParam = ClientServiceOP.Instance.ServerConfigService.GetLaboratoryName();
                savedLogs.Add(string.Format("{0}:{1}({2})", ResManager.GetStrOrId("IDS_PRINT_HOSPITAL_ICON"), oldLogoFileName, printLaboratoryParam.LogoFileName));
            }

            //保存医院名称
            if (this.IsHospitalNameChanged())
            {
                // IsHospitalNameChanged has filled printLaboratoryParam from the text boxes along
                // with the stored logo name. Each row that differs from the server copy is logged,
                // and the outcome of SetLaboratoryName is held in isLogoSaveComplete.
                var prevPrintLaboratoryParam = ClientServiceOP.Instance.ServerConfigService.GetLaboratoryName();
                bool rowTips1 = prevPrintLaboratoryParam.FirstRowText != this.printLaboratoryParam.FirstRowText;
                bool rowTips2 = prevPrintLaboratoryParam.SecondRowText != this.printLaboratoryParam.SecondRowText;
                bool rowTips3 = prevPrintLaboratoryParam.ThirdRowText != this.printLaboratoryParam.ThirdRowText;
                isLogoSaveComplete = ClientServiceOP.Instance.ServerConfigService.SetLaboratoryName(this.printLaboratoryParam);
                if (rowTips1)
                {
                    savedLogs.Add(string.Format("{0}:{1}", ResManager.GetStrOrId("IDS_PRINT_HOSPITAL_ROW_1"), this.printLaboratoryParam.FirstRowText));
                }
                if (rowTips2)
                {
                    savedLogs.Add(string.Format("{0}:{1}", ResManager.GetStrOrId("IDS_PRINT_HOSPITAL_ROW_2"), this.printLaboratoryParam.SecondRowText));
                }
                if (rowTips3)
                {
                    savedLogs.Add(string.Format("{0}:{1}", ResManager.GetStrOrId("IDS_PRINT_HOSPITAL_ROW_3"), this.printLaboratoryParam.ThirdRowText));
                }
            }

            //保存自动样本设置
            if (this.IsAutoPrintSetChanged())
            {
                // Old values are read for the log before the box states are written over them. The
                // group counts as saved only if both the config update and
                // AutoPrintSampleManager.UpdateAutoPrintSet succeed; the second call is skipped
                // once the first fails.
                PrintConfig print = ConfigProvider.ReadConfig<PrintConfig>();
                string logChanged = this.GetAutoPrintSetChangedContent(print);
                print.IsAutoSampleArrived = this.cbxSampleArrived.Checked;
                print.IsAutoSampleAudited = this.cbxSampleAudited.Checked;
                print.IsAutoSampleWaitingMicro = this.cbxSampleWaitMircro.Checked;
                isAutoPrintSetSaveComplete = print.UpdateConfig(false);
                isAutoPrintSetSaveComplete = isAutoPrintSetSaveComplete && AutoPrintSampleManager.Instace.UpdateAutoPrintSet();
                if (isAutoPrintSetSaveComplete)
                {
                    savedLogs.Add(logChanged);
                }
            }

            // Nothing is logged when no group produced a description.
            if (savedLogs.Count > 0)
            {
                ClientServiceOP.Instance.LogService.RecordUserOtherLog(ResManager.GetStrOrId("IDS_MENU_PRINT"), string.Join("; ", savedLogs));
            }


            return isDisplayConfigSaveComplete && isPrinterSaveComplete && isLogoSaveComplete && isAutoPrintSetSaveComplete;
        }

        /// <summary>
        /// 记录自动打印样本设置修改时界面显示的内容
        /// </summary>
        /// <returns></returns>
        private string GetAutoPrintSetChangedContent(PrintConfig oldPrintConfig)
        {
            // Adds one entry for each box whose state differs from the old config, using the open
            // or close text. Example: only the arrived box turned on gives the auto-print caption
            // followed by [arrived caption:open text]. Returns an empty string when nothing
            // differs.
            List<string> conentGrp = new List<string>();
            if (oldPrintConfig.IsAutoSampleArrived != this.cbxSampleArrived.Checked)
            {
                conentGrp.Add(string.Format("{0}:{1}",
                    ResManager.GetStrOrId("IDS_PRINT_SET_SAMPLE_ARRIVED"),
                    this.cbxSampleArrived.Checked ? ResManager.GetStrOrId("IDS_RADIO_OPEN") : ResManager.GetStrOrId("IDS_RADIO_CLOSE")));
            }
            if (oldPrintConfig.IsAutoSampleAudited != this.cbxSampleAudited.Checked)
            {
                conentGrp.Add(string.Format("{0}:{1}",
                    ResManager.GetStrOrId("IDS_PRINT_SET_SAMPLE_AUDITED"),
                    this.cbxSampleAudited.Checked ? ResManager.GetStrOrId("IDS_RADIO_OPEN") : ResManager.GetStrOrId("IDS_RADIO_CLOSE")));
            }
            if (oldPrintConfig.IsAutoSampleWaitingMicro != this.cbxSampleWaitMircro.Checked)
            {
                conentGrp.Add(string.Format("{0}:{1}",
                    ResManager.GetStrOrId("IDS_AUTO_PRINT_WAIT_MICROCHECK_SAMPLE"),
                    this.cbxSampleWaitMircro.Checked ? ResManager.GetStrOrId("IDS_RADIO_OPEN") : ResManager.GetStrOrId("IDS_RADIO_CLOSE")));
            }
            if (conentGrp.Count <= 0)
            {
                return string.Empty;
            }
            return string.Format("{0}[{1}]", ResManager.GetStrOrId("IDS_PRINT_SET_AUTO_PRINT_SAMPLE"), string.Join(",", conentGrp));
        }

        /// <summary>
        /// 获取打印内容修改记录
        /// </summary>
        private static string GetPrintDetailsChangedContent(PrintDetails details, InstrumentType iType)
        {
            // Builds a log text that compares details with PrintWorker's stored values for iType,
            // in sections: parameter order, research parameters, template options and paper, then
            // flag options. The instrument label is written at most once at the start of the
            // parameter or research section, tracked by haveChangedLog. iType must already be in
            // dicInstrumentTypeIDS, which InitCbxItem fills for the listed instruments.
            StringBuilder sbInstrument = new StringBuilder();
            StringBuilder curContent = new StringBuilder();
            bool haveChangedLog = false;            
            string instrumentType = dicInstrumentTypeIDS[iType];             
            sbInstrument.AppendFormat("{0}:{1}; ", ResManager.GetStrOrId("IDS_PRINT_INSTRUMENT_TYPE"), ResManager.GetStrOrId(instrumentType));
            // Each order list is compared element by element in sequence; a changed list is logged
            // in full with display names from DataDictionary.
            bool isReportBLParamChanged = !CollectionAdditory.OrderedEquals(details.BlReportParams, PrintWorker.Instance.BlReportParamsOrder(iType));
            bool isReportBDParamChanged = !CollectionAdditory.OrderedEquals(details.BdReportParams, PrintWorker.Instance.BdReportParamsOrder(iType));
            bool isA1cParamChanged = !CollectionAdditory.OrderedEquals(details.A1cReportParams, PrintWorker.Instance.A1cReportParamsOrder(iType));
            List<string> paramContentGrp = new List<string>();
            if (isReportBLParamChanged)
            {
                paramContentGrp.Add(string.Format("{0}:{1}",
                    ResManager.GetStrOrId("IDS_ITEMTYPE_BLOOD"),
                    string.Join(",", details.BlReportParams.Select(p=> DataDictionary.GetParamName(p)))));
            }
            if (isReportBDParamChanged)
            {
                paramContentGrp.Add(string.Format("{0}:{1}",
                    ResManager.GetStrOrId("IDS_ITEMTYPE_BODYFLUID"),
                    string.Join(",", details.BdReportParams.Select(p => DataDictionary.GetParamName(p)))));
            }

            if (isA1cParamChanged)
            {
                // HbA1c parameters are named with GetParamNameExtension, unlike the blood and
                // body-fluid lists.
                paramContentGrp.Add(string.Format("{0}:{1}",
                    ResManager.GetStrOrId("IDS_STATE_HBA1C"),
                    string.Join(",", details.A1cReportParams.Select(p => DataDictionary.GetParamNameExtension(p)))));
            }
            if (paramContentGrp.Count > 0)
            {
                curContent.Append(sbInstrument);
                haveChangedLog = true;
                curContent.AppendFormat("{0}[{1}]", ResManager.GetStrOrId("IDS_PRINT_SET_PARA_SEQ"), string.Join("; ", paramContentGrp));
            }

            // The same list is reused for the research section after clearing.
            paramContentGrp.Clear();
            ResearchParamAndGraphicsPrintSetInfo researchSetInfo = PrintWorker.Instance.ResearchPrintSetInfo(iType);
            bool isResearchedBLParamChanged = !CollectionAdditory.OrderedEquals(details.ResearchPrintSetInfo.BlResearchParams, researchSetInfo.BlResearchParams);
            bool isResearchedBDParamChanged = !CollectionAdditory.OrderedEquals(details.ResearchPrintSetInfo.BdResearchParams, researchSetInfo.BdResearchParams);
            if (isResearchedBLParamChanged)
            {
                paramContentGrp.Add(string.Format("{0}:{1}",
                    ResManager.GetStrOrId("IDS_ITEMTYPE_BLOOD"),
                    string.Join(",", details.ResearchPrintSetInfo.BlResearchParams.Select(p => DataDictionary.GetParamName(p)))));
            }
            if (isResearchedBDParamChanged)
            {
                paramContentGrp.Add(string.Format("{0}:{1}",
                    ResManager.GetStrOrId("IDS_ITEMTYPE_BODYFLUID"),
                    string.Join(",", details.ResearchPrintSetInfo.BdResearchParams.Select(p => DataDictionary.GetParamName(p)))));
            }
            // The research graphic switch is logged as the open or close text of its new state.
            if (details.ResearchPrintSetInfo.IsPrintResearchGraphic != researchSetInfo.IsPrintResearchGraphic)
            {
                paramContentGrp.Add(string.Format("{0}:{1}",
                    ResManager.GetStrOrId("IDS_PRINT_SET_RESEARCH_SCATTER"),
                    details.ResearchPrintSetInfo.IsPrintResearchGraphic ? ResManager.GetStrOrId("IDS_RADIO_OPEN") : ResManager.GetStrOrId("IDS_RADIO_CLOSE")));
            }
            bool isResearchedA1cParamChanged = !CollectionAdditory.OrderedEquals(details.ResearchPrintSetInfo.A1cParams, researchSetInfo.A1cParams);
            if (isResearchedA1cParamChanged)
            {
                paramContentGrp.Add(string.Format("{0}:{1}",
                    ResManager.GetStrOrId("IDS_STATE_HBA1C"),
                    string.Join(",", details.ResearchPrintSetInfo.A1cParams.Select(p => DataDictionary.GetParamName(p)))));
            }
            if (paramContentGrp.Count > 0)
            {
                // A "; " separator follows earlier text. If there is no earlier text, the
                // instrument label starts the text unless it was already written.
                if (curContent.Length > 0)
                {
                    curContent.Append("; ");
                }
                else if (!haveChangedLog)
                {
                    curContent.Append(sbInstrument);
                    haveChangedLog = true;
                }
                curContent.AppendFormat("{0}[{1}]", ResManager.GetStrOrId("IDS_PRINT_SET_RESEARCH_PARA"), string.Join("; ", paramContentGrp));
            }

            PrintTemplateParam curBloodPrintTemplateInfo = PrintWorker.Instance.BloodPrintTemplateParamInfo(iType);
            List<string> bloodPrintTemplateParamContentGrp = new List<string>();
            // Each field that differs adds one entry. The analyzer display goes through the
            // resource lookup, image, explanation and history use bool.ToString, and split page is
            // logged as True when more than one page is set.
            if (details.BloodPrintTemplateParamInfo != curBloodPrintTemplateInfo)
            {
                bloodPrintTemplateParamContentGrp.Clear();
                if (details.BloodPrintTemplateParamInfo.AnalyzerDisplay != curBloodPrintTemplateInfo.AnalyzerDisplay)
                {
                    bloodPrintTemplateParamContentGrp.Add(string.Format("{0}:{1}", ResManager.GetStrOrId("IDS_PRINT_INSTRUMENT_DISPLAY"), ResManager.GetStrOrId(details.BloodPrintTemplateParamInfo.AnalyzerDisplay)));
                }
                if (details.BloodPrintTemplateParamInfo.PrintTitle != curBloodPrintTemplateInfo.PrintTitle)
                {
                    bloodPrintTemplateParamContentGrp.Add(string.Format("{0}:{1}", ResManager.GetStrOrId("IDS_PRINT_TITLE"), details.BloodPrintTemplateParamInfo.PrintTitle));
                }
                if (details.BloodPrintTemplateParamInfo.HasImage != curBloodPrintTemplateInfo.HasImage)
                {
                    bloodPrintTemplateParamContentGrp.Add(string.Format("{0}:{1}", ResManager.GetStrOrId("IDS_PRINT_SCATTER_IMAGE"), details.BloodPrintTemplateParamInfo.HasImage.ToString()));
                }                               
                if (details.BloodPrintTemplateParamInfo.TotalPages != curBloodPrintTemplateInfo.TotalPages)
                {
                    bloodPrintTemplateParamContentGrp.Add(string.Format("{0}:{1}", ResManager.GetStrOrId("IDS_PRINT_SPLIT_PAGE"), details.BloodPrintTemplateParamInfo.TotalPages>1? "True":"False"));
                }
                if (details.BloodPrintTemplateParamInfo.HasReportExplain != curBloodPrintTemplateInfo.HasReportExplain)
                {
                    bloodPrintTemplateParamContentGrp.Add(string.Format("{0}:{1}", ResManager.GetStrOrId("IDS_PRINT_REPORT_UNSCRAMBLE"), details.BloodPrintTemplateParamInfo.HasReportExplain.ToString()));
                }
                if (details.BloodPrintTemplateParamInfo.HasHistoryResult != curBloodPrintTemplateInfo.HasHistoryResult)
                {
                    bloodPrintTemplateParamContentGrp.Add(string.Format("{0}:{1}", ResManager.GetStrOrId("IDS_PRINT_HISTORY"), details.BloodPrintTemplateParamInfo.HasHistoryResult.ToString()));
                }
            }

            PrintTemplateParam curBodyPrintTemplateInfo = PrintWorker.Instance.BodyPrintTemplateParamInfo(iType);
            List<string> bodyPrintTemplateParamContentGrp = new List<string>();
            if (details.BodyPrintTemplateParamInfo != curBodyPrintTemplateInfo)
            {
                bodyPrintTemplateParamContentGrp.Clear();
                if (details.BodyPrintTemplateParamInfo.AnalyzerDisplay != curBodyPrintTemplateInfo.AnalyzerDisplay)
                {
                    bodyPrintTemplateParamContentGrp.Add(string.Format("{0}:{1}", ResManager.GetStrOrId("IDS_PRINT_INSTRUMENT_DISPLAY"), ResManager.GetStrOrId(details.BodyPrintTemplateParamInfo.AnalyzerDisplay)));
                }
                if (details.BodyPrintTemplateParamInfo.PrintTitle != curBodyPrintTemplateInfo.PrintTitle)
                {
                    bodyPrintTemplateParamContentGrp.Add(string.Format("{0}:{1}", ResManager.GetStrOrId("IDS_PRINT_TITLE"), details.BodyPrintTemplateParamInfo.PrintTitle));
                }
                if (details.BodyPrintTemplateParamInfo.HasImage != curBodyPrintTemplateInfo.HasImage)
                {
                    bodyPrintTemplateParamContentGrp.Add(string.Format("{0}:{1}", ResManager.GetStrOrId("IDS_PRINT_SCATTER_IMAGE"), details.BodyPrintTemplateParamInfo.HasImage.ToString()));
                }               
                if (details.BodyPrintTemplateParamInfo.TotalPages != curBodyPrintTemplateInfo.TotalPages)
                {
                    bodyPrintTemplateParamContentGrp.Add(string.Format("{0}:{1}", ResManager.GetStrOrId("IDS_PRINT_SPLIT_PAGE"), details.BodyPrintTemplateParamInfo.TotalPages>1 ? "True" : "False"));
                }
                if (details.BodyPrintTemplateParamInfo.HasReportExplain != curBodyPrintTemplateInfo.HasReportExplain)
                {
                    bodyPrintTemplateParamContentGrp.Add(string.Format("{0}:{1}", ResManager.GetStrOrId("IDS_PRINT_REPORT_UNSCRAMBLE"), details.BodyPrintTemplateParamInfo.HasReportExplain.ToString()));
                }
                if (details.BodyPrintTemplateParamInfo.HasHistoryResult != curBodyPrintTemplateInfo.HasHistoryResult)
                {
                    bodyPrintTemplateParamContentGrp.Add(string.Format("{0}:{1}", ResManager.GetStrOrId("IDS_PRINT_HISTORY"), details.BodyPrintTemplateParamInfo.HasHistoryResult.ToString()));
                }
            }
            // The template section opens with the template caption when either item type has
            // template entries or the paper differs. Bracketed blood, body and paper parts follow.
            if (bloodPrintTemplateParamContentGrp.Count > 0 || bodyPrintTemplateParamContentGrp.Count > 0
                  || details.Paper != PrintWorker.Instance.BloodReportPaper)
            {
                if (curContent.Length > 0)
                {
                    curContent.Append("; ");
                }
                if (bloodPrintTemplateParamContentGrp.Count > 0 || bodyPrintTemplateParamContentGrp.Count > 0 && !haveChangedLog)
                {
                    curContent.Append(sbInstrument);
                    haveChangedLog = true;
                }                
                curContent.Append(ResManager.GetStrOrId("IDS_PRINT_SET_SELECT_TEMPLATE"));
            }
            if (bloodPrintTemplateParamContentGrp.Count > 0)
            {
                curContent.AppendFormat("[{0}[{1}]]", ResManager.GetStrOrId("IDS_ITEMTYPE_BLOOD"), string.Join("; ", bloodPrintTemplateParamContentGrp));
            }
            if (bodyPrintTemplateParamContentGrp.Count > 0)
            {
                curContent.AppendFormat("[{0}[{1}]]", ResManager.GetStrOrId("IDS_ITEMTYPE_BODYFLUID"), string.Join("; ", bodyPrintTemplateParamContentGrp));
            }           
            if (details.Paper != PrintWorker.Instance.BloodReportPaper)
            {
                // The paper is logged with its enum ToString and the part ends with a semicolon.
                curContent.AppendFormat("[{0}:{1}];", ResManager.GetStrOrId("IDS_PRINT_PAPER_SIZE"), details.Paper.ToString());
            }

            //标志打印选项内容
            PrintParamFlagsSpecification curParamFlags = details.ParamFlagsSpecification;
            // Written only when PrintWorker reports the flag options changed. Only the three flags
            // whose boxes stay visible are logged, each followed by a comma and space.
            if (curParamFlags != null && PrintWorker.Instance.IsPrintOptionsChanged(curParamFlags))
            {
                if (curContent.Length > 0)
                {
                    curContent.Append("; ");
                }
                curContent.AppendFormat("{0}:{1}, ", ResManager.GetStrOrId("IDS_GESETTING_RPINT_PRINTEFLAG"), GetSwithString(curParamFlags.PrintingEditFlag));
                curContent.AppendFormat("{0}:{1}, ", ResManager.GetStrOrId("IDS_GESETTING_RPINT_PRINT_R_FLAG"), GetSwithString(curParamFlags.PrintingDubitableFlag));
                curContent.AppendFormat("{0}:{1}, ", ResManager.GetStrOrId("IDS_GESETTING_RPINT_PRINTHLFLAG"), GetSwithString(curParamFlags.PrintingHighlowFlag));
            }
            return curContent.ToString();
        }


        #endregion

        #region ParametersSelectionControl Methods

        /// <summary>
        /// All three selectors get the same 26-wide button area and the same button set.
        /// </summary>
        private void InitParametersSelectionCtrl()
        { 
            SetParameterSelectionControlButton(this.ctrlReportParametersSelection, 26);
            SetParameterSelectionControlButton(this.ctrlBodyParameterSelection, 26);
            SetParameterSelectionControlButton(this.ctrlA1cParameterSelection, 26);
        }

        private static void SetParameterSelectionControlButton(ParameterSelectionCtrl control, int btnWidth)
        {
            control.SetButtonAreaWidth(btnWidth);
            // The button order here is the order shown: add, insert, delete, then move to top, up,
            // down and bottom.
            control.SetButtonItems(new CollectionSelectionControlButtonItem[]
            {
                ParameterSelectionCtrl.AddParameterButtonItem,
                ParameterSelectionCtrl.InsertParameterButtonItem,
                ParameterSelectionCtrl.DeleteParameterButtonItem,
                CollectionSelectionControl.MoveSelectionToTopButtonItem,
                CollectionSelectionControl.MoveSelectionUpButtonItem,
                CollectionSelectionControl.MoveSelectionDownButtonItem,
                CollectionSelectionControl.MoveSelectionBottomButtonItem
            });
        }
  

        /// <summary>
        /// 插入选中项
        /// </summary>
        private static void Insert(MRDataGridView dgvUnselect, MRDataGridView dgvSelected)
        {
            // Moves the selected row of dgvUnselect into dgvSelected just after that grid's
            // selected row and selects the new row. When dgvSelected is empty or has no selection,
            // the row is appended. Both cells of the new row hold the same value. Nothing happens
            // without a selected source row, and non-critical exceptions are logged and swallowed.
            if (dgvUnselect == null || dgvSelected == null || dgvUnselect.SelectedRows.Count == 0)
            {
                return;
            }
            try
            {
                string cellValue = (string)dgvUnselect[0, dgvUnselect.SelectedRows[0].Index].Value;
                //选中列表中没有选中项
                if (dgvSelected.SelectedRows.Count == 0 || dgvSelected.RowCount == 0)
                {
                    dgvSelected.Rows.Add(cellValue, cellValue);
                    dgvSelected.Rows[0].Selected = true;
                    dgvSelected.CurrentCell = dgvSelected[0, 0];
                }
                else
                {
                    int selectedRowIndex = dgvSelected.SelectedRows[0].Index;
                    //判断是否插入到最后一条记录后
                    if (selectedRowIndex == (dgvSelected.RowCount - 1))
                    {
                        dgvSelected.Rows.Add(cellValue, cellValue);
                    }
                    else
                    {
                        // Example: with the row at index 2 of 5 selected, the new row goes to
                        // index 3 and becomes the selected and current row.
                        dgvSelected.Rows.Insert(selectedRowIndex + 1, cellValue, cellValue);
                    }
                    dgvSelected.Rows[selectedRowIndex+1].Selected = true;
                    dgvSelected.CurrentCell = dgvSelected[0, selectedRowIndex+1];
                }

                //从选中列表中删除
                dgvUnselect.Rows.Remove(dgvUnselect.SelectedRows[0]);
            }
            catch (Exception e)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(e);
                if (ExceptionHelper.IsCritialException(e))
                {
                    throw;
                }
            }
        }        

        /// <summary>
        /// 选中
        /// </summary>
        private static void Add(MRDataGridView dgvUnselect, MRDataGridView dgvSelected)
        {
            // Appends the selected source row's value to the end of dgvSelected, selects and
            // focuses it there, then removes the source row.
            if (dgvUnselect == null || dgvSelected == null || dgvUnselect.SelectedRows.Count == 0)
            {
                return;
            }
            try
            {
                string cellValue = (string)dgvUnselect[0, dgvUnselect.SelectedRows[0].Index].Value;
                dgvSelected.Rows.Add(cellValue, cellValue);
                dgvSelected.Rows[dgvSelected.RowCount - 1].Selected = true;
                dgvSelected.CurrentCell = dgvSelected[0, dgvSelected.RowCount - 1];
                dgvUnselect.Rows.Remove(dgvUnselect.SelectedRows[0]);
            }
            catch (Exception e)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(e);
                if (ExceptionHelper.IsCritialException(e))
                {
                    throw;
                }
            }
        }        

        /// <summary>
        /// 删除选中项
        /// </summary>
        private static void Delete(MRDataGridView dgvUnselect, MRDataGridView dgvSelected)
        {
            // Removes the selected row from dgvSelected and returns its value to the end of
            // dgvUnselect, except for the "SplitLine" marker, which is dropped without going back.
            if (dgvUnselect == null || dgvSelected == null || dgvSelected.SelectedRows.Count == 0)
            {
                return;
            }
            try
            {
                string cellValue = (string)dgvSelected[0, dgvSelected.SelectedRows[0].Index].Value;
                dgvSelected.Rows.Remove(dgvSelected.SelectedRows[0]);
                if (cellValue != "SplitLine")
                {
                    dgvUnselect.Rows.Add(cellValue, cellValue);
                    dgvUnselect.CurrentCell = dgvUnselect[0, dgvUnselect.RowCount - 1];
                }
            }
            catch (Exception e)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(e);
                if (ExceptionHelper.IsCritialException(e))
                {
                    throw;
                }
            }
        }        

        /// <summary>
        /// Move To Top
        /// </summary>
        /// <param name="dgvSelected"></param>
        private static void UpTop(MRDataGridView dgvSelected)
        {
            // Already at the top means no move; otherwise the selected row goes to index 0.
            if (dgvSelected == null || dgvSelected.SelectedRows.Count == 0)
            {
                return;
            }
            try
            {
                int rowIndex = dgvSelected.SelectedRows[0].Index;
                if (rowIndex == 0)
                {
                    return;
                }            
                MoveTo(dgvSelected.SelectedRows[0], 0, dgvSelected);
            }
            catch (Exception e)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(e);
                if (ExceptionHelper.IsCritialException(e))
                {
                    throw;
                }
            }
        }

        
        /// <summary>
        /// Moves the selected row up by one; nothing happens at index 0.
        /// </summary>
        private static void UpOne(MRDataGridView dgvSelected)
        {
            if (dgvSelected == null || dgvSelected.SelectedRows.Count == 0)
            {
                return;
            }
            try
            {
                int rowIndex = dgvSelected.SelectedRows[0].Index;
                if (rowIndex == 0)
                {
                    return;
                }
                MoveTo(dgvSelected.SelectedRows[0], rowIndex - 1, dgvSelected);
            }
            catch (Exception e)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(e);
                if (ExceptionHelper.IsCritialException(e))
                {
                    throw;
                }
            }
        }        

        /// <summary>
        /// 选中向下
        /// </summary>
        /// <param name="dgvSelected"></param>
        private static void DownOne(MRDataGridView dgvSelected)
        {
            // Moves the selected row down by one; nothing happens on the last row.
            if (dgvSelected == null || dgvSelected.SelectedRows.Count == 0)
            {
                return;
            }
            try
            {
                int rowIndex = dgvSelected.SelectedRows[0].Index;
                if (rowIndex == dgvSelected.RowCount - 1)
                {
                    return;
                }
                MoveTo(dgvSelected.SelectedRows[0], rowIndex + 1, dgvSelected);
            }
            catch (Exception e)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(e);
                if (ExceptionHelper.IsCritialException(e))
                {
                    throw;
                }
            }
        }        

        /// <summary>
        /// 移动到最后
        /// </summary>
        /// <param name="dgvSelected"></param>
        private static void DownButtom(MRDataGridView dgvSelected)
        {
            // Moves the selected row to index RowCount - 1; nothing happens if it is already last.
            if (dgvSelected == null || dgvSelected.SelectedRows.Count == 0)
            {
                return;
            }
            try
            {
                int rowIndex = dgvSelected.SelectedRows[0].Index;
                if (rowIndex == dgvSelected.RowCount - 1)
                {
                    return;
                }
                MoveTo(dgvSelected.SelectedRows[0], dgvSelected.RowCount - 1, dgvSelected);
            }
            catch (Exception e)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(e);
                if (ExceptionHelper.IsCritialException(e))
                {
                    throw;
                }
            }
        }
        #endregion

        #region Utility Methods
        /// <summary>
        /// 把datagridviewRow移动到指定位置
        /// </summary>
        /// <param name="row"></param>
        /// <param name="desPos"></param>
        /// <param name="grid"></param>
        private static void MoveTo(DataGridViewRow row, int desPos, MRDataGridView grid)
        {
            // desPos is checked against the row count before removal. After Remove the grid has
            // one row fewer, so a desPos equal to the new count means append. Example: 5 rows,
            // moving row 1 to the bottom gives desPos 4; after removal RowCount is 4, so Add puts
            // it last. The moved row is reselected and made current.
            if (grid == null || desPos < 0 || desPos >= grid.RowCount || row == null)
            {
                return;
            }
            try
            {
                grid.Rows.Remove(row);
                if (desPos == grid.RowCount)
                {
                    grid.Rows.Add(row);
                }
                else
                {
                    grid.Rows.Insert(desPos, row);
                }
                row.Selected = true;
                grid.CurrentCell = row.Cells[0];
            }
            catch (Exception e)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(e);
                if (ExceptionHelper.IsCritialException(e))
                {
                    throw;
                }
            }
        }
        #endregion

        /// <summary>
        /// 初始化支持的报告模板
        /// </summary>
        private void InitSupportPrintTemplateParam()
        {
            // Rebuilds supportPrintTemplateParams as item type, then paper, then has-image flag,
            // then page counts, by asking SamplePrintTemplateNameCreator for template files in the
            // blood-cell print folder. filters holds one slot per PrintTemplateNameCombineFactor
            // value. Slots 0 to 5 receive the category, report type, item type, paper, image name
            // part and page count, and slot 6 receives
            // SamplePrintTemplateNameCreator.SearchManyChar.
            this.supportPrintTemplateParams.Clear();
            var filterCount = Enum.GetValues(typeof(PrintTemplateNameCombineFactor)).Length;
            var filters = new string[filterCount];
            InstrumentCategory reportInstrumentType = InstrumentCategory.BloodCell;
            ReportType reportType = ReportType.BloodRoutine;
            var reportImageDict = SamplePrintTemplateNameCreator.ImageDict;
            filters[0] = reportInstrumentType.ToString();
            filters[1] = reportType.ToString();
            filters[6] = SamplePrintTemplateNameCreator.SearchManyChar;
            List<ItemType> itemTypes = new List<ItemType>() { ItemType.Blood, ItemType.BodyFluid };
            var printPapers = Enum.GetValues(typeof(PrintPaper));
            foreach (ItemType itemType in itemTypes)
            {
                filters[2] = itemType.ToString();
                foreach (PrintPaper paper in printPapers)
                {
                    filters[3] = paper.ToString();
                    // Each ImageDict entry pairs the bool has-image key stored in the table with
                    // the name part used in the file search.
                    foreach (var hasImage in reportImageDict)
                    {
                        filters[4] = hasImage.Value;
                        // Page counts are tried from 1 up to maxTotalPages, and the loop stops at
                        // the first count with no matching file, so the recorded counts are
                        // contiguous from 1. Example: files for 1 and 2 pages but not 3 give [1,
                        // 2], and a 4-page file is never reached. With no 1-page file, nothing is
                        // recorded for that image option.
                        for (int i = 1; i <= maxTotalPages; i++)
                        {
                            filters[5] = i.ToString();
                            var supportReportTemplateNames =
                                SamplePrintTemplateNameCreator.GetFileNamesByTemplateFactors(
                                    SamplePrintTemplateNameCreator.GetPrintDir(reportInstrumentType), filters).ToList();
                            if (supportReportTemplateNames.Count() <= 0)
                            {
                                 break;
                            }
                            if (!this.supportPrintTemplateParams.ContainsKey(itemType))
                            {
                                this.supportPrintTemplateParams.Add(itemType,
                                    new Dictionary<PrintPaper, Dictionary<bool, List<int>>>());
                            }
                            if (!this.supportPrintTemplateParams[itemType].ContainsKey(paper))
                            {
                                this.supportPrintTemplateParams[itemType].Add(paper, new Dictionary<bool, List<int>>());
                            }
                            if (!this.supportPrintTemplateParams[itemType][paper].ContainsKey(hasImage.Key))
                            {
                                this.supportPrintTemplateParams[itemType][paper].Add(hasImage.Key,new List<int>());
                            }
                            this.supportPrintTemplateParams[itemType][paper][hasImage.Key].Add(i);
                        }
                    }
                }
                // After the scan, the stored paper, image setting and page count for this item
                // type are added if absent. The stored configuration therefore always has an entry
                // even without a matching file, which RefreshPaper and RefreshHasImage need when
                // they look up the stored paper.
                if (!this.supportPrintTemplateParams.ContainsKey(itemType))
                {
                    this.supportPrintTemplateParams.Add(itemType,
                        new Dictionary<PrintPaper, Dictionary<bool, List<int>>>());
                }
                if (!this.supportPrintTemplateParams[itemType].ContainsKey(PrintWorker.Instance.BloodReportPaper))
                {
                    this.supportPrintTemplateParams[itemType].Add(PrintWorker.Instance.BloodReportPaper,
                        new Dictionary<bool, List<int>>() { { this.PrintTemplateParamInfo[itemType].HasImage, 
                            new List<int>() {this.PrintTemplateParamInfo[itemType].TotalPages } } });
                }
                else if (!this.supportPrintTemplateParams[itemType][PrintWorker.Instance.BloodReportPaper].ContainsKey(
                    this.PrintTemplateParamInfo[itemType].HasImage))
                {
                    this.supportPrintTemplateParams[itemType][PrintWorker.Instance.BloodReportPaper]
                        .Add(this.PrintTemplateParamInfo[itemType].HasImage, 
                        new List<int>() { this.PrintTemplateParamInfo[itemType].TotalPages });
                }
                else if (!this.supportPrintTemplateParams[itemType][PrintWorker.Instance.BloodReportPaper]
                    [this.PrintTemplateParamInfo[itemType].HasImage].Contains(this.PrintTemplateParamInfo[itemType].TotalPages))
                {
                    this.supportPrintTemplateParams[itemType][PrintWorker.Instance.BloodReportPaper]
                        [this.PrintTemplateParamInfo[itemType].HasImage].Add(this.PrintTemplateParamInfo[itemType].TotalPages);
                }
            }        
        }

        /// <summary>
        /// Re-evaluates the image and split-page boxes after the paper selection changes.
        /// </summary>
        private void cbxPaper_SelectedIndexChanged(object sender, EventArgs e)
        {
            ItemType itemType = ((ReportCbxItem)this.cbxItemType.SelectedItem).ItemType;
            this.RefreshHasImage();
            this.RefreshTotalPage();
            return;         
        }

        private void cbxTotalPage_SelectedIndexChanged(object sender, EventArgs e)
        {
            ItemType itemType = ((ReportCbxItem)this.cbxItemType.SelectedItem).ItemType;
            // The selected entry's Key is the page count stored as TotalPages for the current item
            // type.
            Shadow<int> page = ((Shadow<int>)this.cbxTotalPage.SelectedItem);
            this.PrintTemplateParamInfo[itemType].TotalPages = page.Key;
        }

        private void chkHasImage_CheckedChanged(object sender, EventArgs e)
        {
            // Stores the image state, then re-evaluates split page, which stays checked only while
            // the image box is checked.
            ItemType itemType = ((ReportCbxItem)this.cbxItemType.SelectedItem).ItemType;
            this.PrintTemplateParamInfo[itemType].HasImage = this.chkHasImage.Checked;
            this.RefreshTotalPage();
            return;
        }

      
        private void btnLogoPath_Click(object sender, EventArgs e)
        {
            // Only a path is taken here. Files over 2 MiB (2 × 1024 × 1024 = 2,097,152 bytes) are
            // rejected with a prompt. The chosen file is uploaded later by Save once
            // IsHospitalLogoChanged sees the new path. Any exception while reading the file size
            // shows the logo error prompt instead.
            OpenFileDialog dlg = new OpenFileDialog();
            dlg.Filter = "Image files(*.jpg;*.jpeg;*.bmp;*.png)|*.jpg; *.jpeg; *.bmp; *.png|JPEG( *.jpg; *.jpeg)|*.jpg; *.jpeg|PNG (*.png)|*.png|BMP (*.bmp)|*.bmp";
            if (DialogResult.OK == dlg.ShowDialog())
            {
                try
                {
                    FileInfo file = new FileInfo(dlg.FileName);
                    long filesize = file.Length;
                    if (filesize > (long)2 * 1024 * 1024)
                    {
                        MRMessageBox.Show(this, ResManager.GetStrOrId("IDS_LOGO_SIZE_ERR_PROMPT"), ResManager.GetStrOrId("IDS_SET_TIP_CAPTION_HINT"));
                        return;
                    }
                    this.tbxLogo.Text = dlg.FileName;
                    this.pictureLogo.ImageLocation = dlg.FileName;
                }
                catch
                {
                    MRMessageBox.Show(this, ResManager.GetStrOrId("IDS_LOGO_ERR_PROMPT"), ResManager.GetStrOrId("IDS_SET_TIP_CAPTION_HINT"));
                }
            }
        }

        private void tbxPrintTitle_TextChanged(object sender, EventArgs e)
        {
            ItemType itemType = ((ReportCbxItem)this.cbxItemType.SelectedItem).ItemType;
            // Stored per selected item type, so with the HbA1c entry chosen this edits the blood
            // title.
            this.PrintTemplateParamInfo[itemType].PrintTitle = this.tbxPrintTitle.Text;
        }

        private void chkSplitPage_CheckedChanged(object sender, EventArgs e)
        {
            ItemType itemType = ((ReportCbxItem)this.cbxItemType.SelectedItem).ItemType;
            // Split maps to 2 pages and unsplit to 1. Choosing split also checks the image box,
            // which raises that box's CheckedChanged event.
            this.PrintTemplateParamInfo[itemType].TotalPages = this.chkSplitPage.Checked ? 2 : 1;
            if (this.chkSplitPage.Checked && !this.chkHasImage.Checked)
            {
                this.chkHasImage.Checked = true;
            }
        }

        private void chkHasHistoryResult_CheckedChanged(object sender, EventArgs e)
        {
            ItemType itemType = ((ReportCbxItem)this.cbxItemType.SelectedItem).ItemType;
            // Stores the history-result choice for the selected item type.
            this.PrintTemplateParamInfo[itemType].HasHistoryResult = this.chkHasHistory.Checked;
        }

        private void chkHasReportExplain_CheckedChanged(object sender, EventArgs e)
        {
            ItemType itemType = ((ReportCbxItem)this.cbxItemType.SelectedItem).ItemType;
            // Stores the report explanation choice for the selected item type; for body fluid the
            // box is disabled and cleared by RefreshHasReportExplain.
            this.PrintTemplateParamInfo[itemType].HasReportExplain = this.chkReportUnscaramble.Checked;
        }
    }
}
