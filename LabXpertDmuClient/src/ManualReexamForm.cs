/*
 * Lets an operator pick which items one sample should be re-examined for and submits them as a
 * revised remaining-test-item list. The constructor maps each mode radio to its analyze mode word
 * and lays out only the supported modes. It then shows the dilution panel when the sample supports
 * it, preselects the controls from the sample's remaining items, and snapshots those choices. The
 * change handlers wired in the designer rebuild a readable command preview, while the send button
 * converts the same selections into mode words and passes them to TryReviseTestItems. The snapshot
 * and the everChanged flag decide whether the sample's original device policy is reused. The form
 * closes itself when the sample model switches to a different sample identifier.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Quavito.Hematology.PublicControls;
using Quavito.Hematology.Utility;

using Quavito.Hematology.CommonTypes;
using Quavito.Hematology.Applications;
namespace LabXpertDmuClient
{
    using Quavito.Hematology.LabXpertServices;
    public partial class ManualReexamForm : MRFormFoundation
    {
        /// <summary>
        /// Source of the sample's state and the target of the revision request; it is never null
        /// after construction because the constructor rejects null.
        /// </summary>
        private ISampleViewModel sampleModel;

        /// <summary>
        /// Supplies the mode and item words used both as radio map values and as the instruction
        /// strings sent to the sample model.
        /// </summary>
        private AnalyzeModeWordsProvider analyzeModeWords = DictionaryServiceOP.AnalyzeModeWords;
        /// <summary>
        /// Radio button to analyze mode word; rdoNone maps to an empty string, so selecting it
        /// means no blood routine mode is requested.
        /// </summary>
        private Dictionary<MRRadioButton, string> rdoRBModeMap;

        /// <summary>
        /// Snapshot of the selections made in InitTestItems, compared against the live controls by
        /// DevicePolicy and OnBtnSendCmdClick. If InitTestItems returns early these keep their
        /// defaults, so srcRBMode stays null.
        /// </summary>
        private string srcRBMode;
        private bool srcDilute;
        private bool srcMultiQuantity;
        private bool srcHasCrp;
        private bool srcHasSmear;
        private bool srcHasA1c;
        private bool srcHasSaa;
        private bool srcHasSAAD;

        /// <summary>
        /// Device policy read from the sample, reused only while the selection still equals the
        /// snapshot.
        /// </summary>
        private RerunDevicePolicy srcDevicePolicy;
        /// <summary>
        /// Becomes true after a send with any selection differing from the snapshot and never
        /// resets, so later sends use Unlimit even if the user restores the original choices.
        /// </summary>
        private bool everChanged;

        /// <summary>
        /// Identifier captured when the window handle is created; OnSampleViewModelChanged compares
        /// against it to detect a switch to another sample.
        /// </summary>
        private string orgSampleIdentifier = string.Empty;

        public ManualReexamForm(ISampleViewModel sampleModel)
        {
            if (sampleModel == null)
            {
                throw new ArgumentNullException("sampleModel");
            }
            this.sampleModel = sampleModel;

            // The initialisation order matters: the map must exist before layout, text and
            // preselection, and InitTestItems must run before SetDisplayModel because
            // SetDisplayModel reads srcHasSAAD.
            InitializeComponent();

            //初始化显示
            rdoNone.ForeColor = QCHelper.ExpiryColor;

            //1.初始化模式控制map
            InitRadioRBModeMapDict();

            //2.根据样本支持情况显隐
            InitRBModesRadiosVisiable();
            InitRerunPolicy();
            InitTestItems();

            // Builds the initial preview from the preselected controls; SetDisplayModel then hides
            // whatever groups the sample does not allow.
            UpdateCommand();
            SetDisplayModel();
        }

        /// <summary>
        /// Shows only the control groups listed in the sample's ReexamGroups; with no view model or
        /// an empty list, every one of these controls is hidden.
        /// </summary>
        private void SetDisplayModel()
        {
            List<AnalyzeModeGroup> showControlGroups = new List<AnalyzeModeGroup>();
            if (sampleModel.ViewModel != null
                && sampleModel.ViewModel.ReexamGroups != null 
                && sampleModel.ViewModel.ReexamGroups.Length > 0)
            {
                showControlGroups = sampleModel.ViewModel.ReexamGroups.ToList();
            }

            grpRoutineBlood.Visible = showControlGroups.Contains(AnalyzeModeGroup.BloodRoutine);
            chkCrp.Visible = showControlGroups.Contains(AnalyzeModeGroup.Crp);
            chkMicroChek.Visible = showControlGroups.Contains(AnalyzeModeGroup.Smear);
            chkA1c.Visible = showControlGroups.Contains(AnalyzeModeGroup.A1c);
            // SAA is hidden whenever the sample originally had SAA-D remaining, so the two cannot
            // be offered together in that case.
            cbxSaa.Visible = showControlGroups.Contains(AnalyzeModeGroup.Saa) && (!srcHasSAAD);
        }

        /// <summary>
        /// 当前样本ID
        /// </summary>
        private string CurSampleIdentifier
        {
            get
            {
                if (sampleModel == null || sampleModel.ViewModel == null)
                {
                    return string.Empty;
                }
                // Returns an empty string when there is no view model, so a model that loses its
                // view model also counts as a changed identifier.
                return sampleModel.ViewModel.Identifier;
            }
        }

        /// <summary>
        /// Returns the mode word of the first checked radio in the map's enumeration, or an empty
        /// string when none is checked or rdoNone is checked.
        /// </summary>
        private string RBAnalyzeMode
        {
            get
            {
                string analyzeMode = string.Empty;
                foreach (KeyValuePair<MRRadioButton, string> kvp in rdoRBModeMap)
                {
                    if (kvp.Key.Checked)
                    {
                        analyzeMode = kvp.Value;
                        break;
                    }
                }
                return analyzeMode;
            }
        }

        /// <summary>
        /// Display form of the mode plus checked dilution options in parentheses. For example, with
        /// a mode selected and only chkDiluteRetest checked, the result is the mode name followed
        /// by "(" + dilute text + ")". With both options checked, the two texts are joined with no
        /// separator inside one pair of parentheses.
        /// </summary>
        private string RBAnalyzeModeString
        {
            get
            {
                string analyzeMode = RBAnalyzeMode;
                if (string.IsNullOrEmpty(analyzeMode))
                {
                    return string.Empty;
                }

                string rbModeName = UIHelper.GetAnalyzeModeString(analyzeMode);
                string dilute = chkDiluteRetest.Checked ? chkDiluteRetest.Text : string.Empty;
                string multiQuantity = chkMultiQuantity.Checked ? chkMultiQuantity.Text : string.Empty;
                // The parentheses are added only when at least one option is checked, so no empty
                // "()" appears.
                string diluteAndMultiQuantity = !string.IsNullOrEmpty(dilute) || !string.IsNullOrEmpty(multiQuantity) ? string.Format("({0}{1})", dilute, multiQuantity) : string.Empty;

                return rbModeName + diluteAndMultiQuantity;
            }
        }

        private string SmearString
        {
            get
            {
                if (!chkMicroChek.Checked)
                {
                    return string.Empty;
                }

                // Each item string below is empty when its checkbox is off, which lets
                // UpdateCommand skip it without separate checks.
                return ResManager.GetStrOrId("IDS_STATE_SMEARING");
            }
        }

        private string CrpString
        {
            get
            {
                if (!chkCrp.Checked)
                {
                    return string.Empty;
                }

                return ResManager.GetStrOrId("IDS_SAMPLE_TEST_ITEM_CRP");
            }
        }

        private string SaaString
        {
            get
            {
                if (!cbxSaa.Checked)
                {
                    return string.Empty;
                }

                return ResManager.GetStrOrId("IDS_ANL_SAA");
            }
        }

        private string SAADString
        {
            get
            {
                if (!cbxSAAD.Checked)
                {
                    return string.Empty;
                }
                return ResManager.GetStrOrId("IDS_ANL_SAAD");
            }
        }

        private string A1cString
        {
            get
            {
                if (!chkA1c.Checked)
                {
                    return string.Empty;
                }

                return ResManager.GetStrOrId("IDS_A1C_MODE_A1C");
            }
        }

        /// <summary>
        /// 发送复检指令时，用于判断复检所在样本架类型的策略
        /// </summary>
        private RerunDevicePolicy DevicePolicy
        {
            // Decides which device policy is sent with the revision.
            get
            {
                // Once a changed selection has been sent, the original policy is never reused.
                if (everChanged)
                {
                    return RerunDevicePolicy.Unlimit;
                }

                // Example: if InitTestItems never ran, srcRBMode is null while curRbMode is at
                // least an empty string, so the comparison fails and Unlimit is returned.
                string curRbMode = RBAnalyzeMode;
                // The stored device policy is reused only while mode, dilute, multi-quantity, CRP,
                // SAA, SAA-D, smear and A1c all still match the snapshot taken in InitTestItems; any
                // difference falls back to the default policy.
                if (srcRBMode == curRbMode
                    && srcDilute == chkDiluteRetest.Checked
                    && srcMultiQuantity == chkMultiQuantity.Checked
                    && srcHasCrp == chkCrp.Checked
                    && srcHasSaa == cbxSaa.Checked
                    && srcHasSAAD == cbxSAAD.Checked
                    && srcHasSmear == chkMicroChek.Checked
                    && srcHasA1c == chkA1c.Checked)
                {
                    //如果未改动任何项目，直接用之前的设备
                    return srcDevicePolicy;
                }
                // The stored device policy is reused only while the mode and all checkbox states
                // still match the snapshot taken in InitTestItems; any difference falls back to
                // the default policy.
                return RerunDevicePolicy.Unlimit;
            }
        }

        #region 文本加载

        /// <summary>
        /// 加载界面控件显示文本
        /// </summary>
        public override void LoadCtrlsText()
        {
            // The base call runs first, and the overrides below replace the designer's placeholder
            // texts with resource strings.
            base.LoadCtrlsText();
            //1.窗口标题
            Text = ResManager.GetStrOrId("IDS_FLOW_LINE_CMD");
            //2.血常规
            grpRoutineBlood.Text = ResManager.GetStrOrId("IDS_BLOOD_TYPE_TITLE");
            lblRBMode.Text = ResManager.GetStrOrId("IDS_ANALYSIS_MODE");
            rdoNone.Text = ResManager.GetStrOrId("IDS_MICROCHECK_PARAM_EMPTY");

            // Mode radios get their display names from their mode words; rdoNone is skipped
            // because its value is empty and its text was set above.
            foreach (KeyValuePair<MRRadioButton, string> kvp in rdoRBModeMap)
            {
                if (rdoNone != kvp.Key)
                {
                    kvp.Key.Text = UIHelper.GetAnalyzeModeString(kvp.Value);
                }
            }
            chkDiluteRetest.Text = ResManager.GetStrOrId("IDS_REANALYSIS_DILUENT");
            chkMultiQuantity.Text = ResManager.GetStrOrId("IDS_REANALYSIS_MULTIPLICITY");
            //4.镜检分析
            chkMicroChek.Text = ResManager.GetStrOrId("IDS_STATE_SMEARING");

            //5.CRP分析
            chkCrp.Text = ResManager.GetStrOrId("IDS_SAMPLE_TEST_ITEM_CRP");
            //底部按钮
            btnSendCmd.Text = ResManager.GetStrOrId("IDS_FLOW_LINE_SEND_CMD");
            btnExit.Text = ResManager.GetStrOrId("IDS_EXIT_SYSTEM");
            chkA1c.Text = ResManager.GetString("IDS_A1C_MODE_A1C");

            cbxSaa.Text = ResManager.GetStrOrId("IDS_ANL_SAA");
            cbxSAAD.Text = ResManager.GetStrOrId("IDS_ANL_SAAD");
        }
        #endregion

        #region 初始控制

        /// <summary>
        /// Subscribing here and unsubscribing in OnHandleDestroyed ties the event subscription to
        /// the window's lifetime. The reference identifier is taken when the handle is created, not
        /// in the constructor.
        /// </summary>
        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);

            if (sampleModel != null)
            {
                sampleModel.ViewModelChanged += OnSampleViewModelChanged;
                orgSampleIdentifier = CurSampleIdentifier;
            }
        }

        protected override void OnHandleDestroyed(EventArgs e)
        {
            base.OnHandleDestroyed(e);

            if (sampleModel != null)
            {
                sampleModel.ViewModelChanged -= OnSampleViewModelChanged;
            }
        }

        /// <summary>
        /// 初始化RB模式与控件的对应关系
        /// </summary>
        private void InitRadioRBModeMapDict()
        {
            // Insertion order sets both the grid layout order in InitRBModesRadiosVisiable and the
            // search order in RBAnalyzeMode; rdoNone is added last, so it is always placed after
            // the supported modes.
            rdoRBModeMap = new Dictionary<MRRadioButton, string>();
            rdoRBModeMap[rdoCDNR] = analyzeModeWords.CDNR;
            rdoRBModeMap[rdoCDN]  = analyzeModeWords.CDN;
            rdoRBModeMap[rdoCDR]  = analyzeModeWords.CDR;
            rdoRBModeMap[rdoRET]  = analyzeModeWords.R;
            rdoRBModeMap[rdoCR]   = analyzeModeWords.CR;
            rdoRBModeMap[rdoCN]   = analyzeModeWords.CN;
            rdoRBModeMap[rdoCD]   = analyzeModeWords.CD;
            rdoRBModeMap[rdoC]    = analyzeModeWords.C;
            //为双包模式建一套只在包括PLT-8X和WBC-8X的模式时显示的控件
            rdoRBModeMap[rdoCDR8X] = analyzeModeWords.CDR8X;
            rdoRBModeMap[rdoCR8X] = analyzeModeWords.CR8X;
            rdoRBModeMap[rdoNone] = string.Empty;
        }

        /// <summary>
        /// 根据样本支持的分析模式，显示对应的界面控件
        /// </summary>
        private void InitRBModesRadiosVisiable()
        {
            // Without supported modes, the radios keep their designer positions and visibility.
            if (sampleModel == null || sampleModel.ViewModel == null
                || sampleModel.ViewModel.SupportRBModes == null
                || sampleModel.ViewModel.SupportRBModes.Length <= 0)
            {
                return;
            }

            var supportRBModes = new List<string>(sampleModel.ViewModel.SupportRBModes);
            // The grid starts lower when there are fewer modes. For example, 2 modes start at y
            // 71, 3 to 5 modes at 52, and 6 or more at 36. The count covers supported mode words,
            // not the radios actually shown.
            int startY = supportRBModes.Count <= 2 ? 71 : (supportRBModes.Count <= 5 ? 52 : 36);
            //相关表情：1.新光感模式CDN/RET+CR+CD+C共六个模式; 2.双包模式CDN/RET+CR/CR-8X+CD/CD-8X+C共六个模式:
            Point startPoint = new Point(27, startY);
            const int controlWidth = 206;
            const int controlHeight = 35;
            const int Column = 4;
            int iNum = 0;
            foreach (KeyValuePair<MRRadioButton, string> kvp in rdoRBModeMap)
            {
                if (supportRBModes.Contains(kvp.Value) || kvp.Key == rdoNone)
                {
                    kvp.Key.Visible = true;
                    // Four columns, 206 px apart and 35 px per row. For example, the sixth visible
                    // radio (iNum 5) lands in column 1, row 1, at (233, startY + 35).
                    kvp.Key.Location = new Point(startPoint.X + (iNum % Column) * controlWidth, startPoint.Y + (iNum / Column) * controlHeight);
                    iNum++;
                }
                else
                {
                    kvp.Key.Visible = false;
                }
            }
        }

        /// <summary>
        /// Hides the dilution and multi-quantity panel when the sample's operate model does not
        /// support dilution, and stretches the mode panel from 145 to 190 px into the freed space.
        /// </summary>
        private void InitRerunPolicy()
        {
            if (sampleModel == null || sampleModel.ViewModel == null || sampleModel.ViewModel.SampleOperateModel == null)
            {
                return;
            }

            SampleOperaterModel sampleOperateModel = sampleModel.ViewModel.SampleOperateModel;

            //根据样本操作支的设备支持情况对稀释重测的显隐作出变化
            mrPanel2.Visible = sampleOperateModel.SupportDilute;
            mrPanel1.Height = sampleOperateModel.SupportDilute ? 145 : 190;
        }

        /// <summary>
        /// 依据样本的剩余测试项目，初始化界面显示
        /// </summary>
        private void InitTestItems()
        {
            // Preselects the controls from what the sample still has to run, then records the
            // resulting state as the baseline for change detection.
            string[] remainTestItems;
            RerunDevicePolicy devicePolicy;
            if (sampleModel != null
                && sampleModel.ViewModel != null
                && sampleModel.ViewModel.SampleOperateModel != null
                && sampleModel.ViewModel.SampleOperateModel.RemainTestItems != null)
            {
                //1.初始化已有测试项目
                remainTestItems = sampleModel.ViewModel.SampleOperateModel.RemainTestItems.ToArray();
                devicePolicy = sampleModel.ViewModel.SampleOperateModel.DevicePolicyRB;
                bool diluteRB = sampleModel.ViewModel.SampleOperateModel.DiluteRB;
                bool multiQuantity = sampleModel.ViewModel.SampleOperateModel.MultiQuantity;

                foreach (KeyValuePair<MRRadioButton, string> kvp in rdoRBModeMap)
                {
                    // Checks every radio whose mode word is among the remaining items; rdoNone's
                    // empty value matches only if an empty item is present.
                    if (remainTestItems.Count(a => a == kvp.Value) > 0)
                    {
                        kvp.Key.Checked = true;
                    }
                }

                chkDiluteRetest.Checked = diluteRB;
                chkMultiQuantity.Checked = multiQuantity;

                chkCrp.Checked = remainTestItems.Count(a => a == analyzeModeWords.CRP) > 0;
                cbxSaa.Checked = remainTestItems.Count(a => a == analyzeModeWords.SAA) > 0;

                bool cbxSAADChecked = remainTestItems.Count(a => a == analyzeModeWords.SAAD) > 0;
                // SAA-D is shown only when it is already a remaining item, so it can be kept or
                // removed here but never newly added.
                cbxSAAD.Visible = cbxSAADChecked;
                cbxSAAD.Checked = cbxSAADChecked;
                
                // Either the SM or the SMST word counts as a pending smear, but a send always
                // submits SMST.
                chkMicroChek.Checked = remainTestItems.Count(a => a == analyzeModeWords.SM || a == analyzeModeWords.SMST) > 0;
                chkA1c.Checked = remainTestItems.Count(a => a == analyzeModeWords.A1C) > 0;

                //保存校验时需要和源数据比较的内容
                srcRBMode = RBAnalyzeMode;
                srcDilute = chkDiluteRetest.Checked;
                srcMultiQuantity = chkMultiQuantity.Checked;
                srcHasCrp = chkCrp.Checked;
                srcHasSaa = cbxSaa.Checked;
                srcHasSAAD = cbxSAAD.Checked;
                srcHasSmear = chkMicroChek.Checked;
                srcHasA1c = chkA1c.Checked;
                srcDevicePolicy = devicePolicy;
                // Resetting here clears the sticky flag before any send.
                everChanged = false;
            }            
        }    

        #endregion

        /// <summary>
        /// Rebuilds the preview as a resource prefix and colon followed by the non-empty item
        /// strings joined with " + ". For example, a mode plus smear gives "prefix: mode + smear".
        /// </summary>
        private void UpdateCommand()
        {
            string rbMode = RBAnalyzeModeString;
            string smear = SmearString;
            string crp = CrpString;
            string hba1c = A1cString;
            string saa = SaaString;
            string saad = SAADString;

            StringBuilder commandBuilder = new StringBuilder();
            commandBuilder.Append(ResManager.GetStrOrId("IDS_FLOW_LINE_CMD") + ResManager.GetStrOrId("IDS_COLON"));
            StringBuilder commamndList = new StringBuilder();

            // The append order here matches the instruction order used in OnBtnSendCmdClick.
            AppendCommandToStringBuilder(commamndList, rbMode); 
            AppendCommandToStringBuilder(commamndList, crp);
            AppendCommandToStringBuilder(commamndList, saa);
            AppendCommandToStringBuilder(commamndList, saad);
            AppendCommandToStringBuilder(commamndList, smear);
            AppendCommandToStringBuilder(commamndList, hba1c);
            commandBuilder.Append(commamndList);

            lblCommand.Text = commandBuilder.ToString();
            // Any result shown from a previous send is cleared as soon as the selection changes.
            lblStatus.Text = string.Empty;
        }

        private void AppendCommandToStringBuilder(StringBuilder commamndList, string commandStr)
        {
            if (commamndList == null)
            {
                return;
            }

            // A separator is added only between two non-empty parts, so empty items never leave a
            // dangling " + ".
            if (!string.IsNullOrEmpty(commamndList.ToString()) && !string.IsNullOrEmpty(commandStr))
            {
                commamndList.Append(" + ");
            }
            commamndList.Append(commandStr);
        }

        /// <summary>
        /// Converts the current selection into mode words in the same order as the preview and
        /// submits them. The dilution flags are forced off when no blood routine mode is chosen.
        /// </summary>
        private void OnBtnSendCmdClick(object sender, EventArgs e)
        {
            List<string> instructions = new List<string>();
            string crp = chkCrp.Checked ? analyzeModeWords.CRP : string.Empty;
            // Smear is always requested as SMST here.
            string smear = chkMicroChek.Checked ? analyzeModeWords.SMST : string.Empty;
            string modeRb = RBAnalyzeMode;
            string hba1c = chkA1c.Checked ? analyzeModeWords.A1C : string.Empty;
            string saa = cbxSaa.Checked ? analyzeModeWords.SAA : string.Empty;
            string saad = cbxSAAD.Checked ? analyzeModeWords.SAAD : string.Empty;

            AddInstruction(instructions, modeRb);
            AddInstruction(instructions, crp);
            AddInstruction(instructions, saa);
            AddInstruction(instructions, saad);
            AddInstruction(instructions, smear);
            AddInstruction(instructions, hba1c);

            TestItems reviseItems = new TestItems();
            reviseItems.Extra = new TestItemsExtra();
            reviseItems.Extra.SmearSource = ItemSource.Default;
            reviseItems.RemainTestItems = instructions.ToList();
            reviseItems.DevicePolicy = DevicePolicy;
            reviseItems.Dilute = string.IsNullOrEmpty(modeRb) ? false : chkDiluteRetest.Checked;
            reviseItems.MultiQuantity = string.IsNullOrEmpty(modeRb) ? false : chkMultiQuantity.Checked;

            //发送复检指令
            ReviseTestItemsResult reviseTestItemsResult = sampleModel.TryReviseTestItems(reviseItems);

            // "??" is shown in the help text when the sample's last tube position or rack is
            // unknown.
            string rackId;
            if (sampleModel.ViewModel == null || sampleModel.ViewModel.LatestTubePosition == null
                || sampleModel.ViewModel.LatestTubePosition.RackID == null)
            {
                rackId = "??";
            }
            else
            {
                rackId = sampleModel.ViewModel.LatestTubePosition.RackID.ToString();
            }
            //是否提示缓存样本架
            bool cacheHelpFlag = reviseItems.RemainTestItems.Count > 0 && sampleModel.HasRackCacheBlock();
            lblStatus.Text = UIHelper.GetReviseHelpInfo(reviseTestItemsResult, rackId, cacheHelpFlag);

            // The form stays open after a rejected request or when the cache hint must be read, so
            // the status text remains visible.
            if (reviseTestItemsResult == ReviseTestItemsResult.Accepted && !cacheHelpFlag)
            {
                Close();
            }

            // This is evaluated after the send, including when Close was just called; once any
            // difference from the snapshot has been sent, later sends use Unlimit.
            everChanged = everChanged
                            || srcRBMode != RBAnalyzeMode
                            || srcDilute != chkDiluteRetest.Checked
                            || srcMultiQuantity != chkMultiQuantity.Checked
                            || srcHasCrp != chkCrp.Checked
                            || srcHasSaa != cbxSaa.Checked
                            || srcHasSAAD != cbxSAAD.Checked
                            || srcHasSmear != chkMicroChek.Checked
                            || srcHasA1c != chkA1c.Checked;
        }

        /// <summary>
        /// Skips empty words so the request lists only the selected items; the bool reports whether
        /// one was added.
        /// </summary>
        private bool AddInstruction(List<string> instructions, string instruction)
        {
            if (instructions == null)
            {
                return false;
            }

            if (string.IsNullOrEmpty(instruction))
            {
                return false;
            }

            instructions.Add(instruction);
            return true;
        }

        private void OnBtnExitClick(object sender, EventArgs e)
        {
            Close();
        }

        private void OnRdoCheckedChanged(object sender, EventArgs e)
        {
            UpdateCommand();
        }

        private void OnChkMicroChekCheckedChanged(object sender, EventArgs e)
        {
            UpdateCommand();
        }

        private void OnChkCrpCheckedChanged(object sender, EventArgs e)
        {
            UpdateCommand();
        }

        private void OnSampleViewModelChanged(object sender, EventArgs e)
        {
            // A different identifier means the model now shows another sample, so choices made for
            // the original one no longer apply and the form closes.
            string strSampleIdentifierNew = CurSampleIdentifier;
            if (strSampleIdentifierNew != orgSampleIdentifier)
            {
                //关闭示窗口
                Close();
            }
        }

        private void OnChkDiluteRetestCheckedChanged(object sender, EventArgs e)
        {
            UpdateCommand();
        }

        private void OnChkMultiQuantityCheckedChanged(object sender, EventArgs e)
        {
            UpdateCommand();
        }
    }
}
