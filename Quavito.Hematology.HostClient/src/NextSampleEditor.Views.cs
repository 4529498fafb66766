/*
 * Lets the operator type a sample number, pick an analyze mode from a set of radio buttons, and
 * pass both to NextSampleApp.Intstance.ChangeNextSample, either from the save button, the Return
 * key or a registered hotkey. The radio buttons are rebuilt from ViewModel.WorkInfo.OptsModels
 * whenever the panel attaches or the view model reports a host or usability change. When
 * WorkInfo.CanAutoQuery is set, the modes stay disabled and a save may send the number alone,
 * unless the manual edit box is checked. The isEditSaving flag is set around each save so that
 * host-info updates arriving meanwhile do not change which controls are enabled. Event
 * subscriptions to the NextSampleApp singleton are made on attach and removed on detach.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Quavito.Hematology.PublicControls;
using Quavito.Hematology.Utility;

namespace Quavito.Hematology.HostClient
{
    public partial class NextSampleEditor : ModuleTitlePanel
    {
        /// <summary>
        /// Windows hotkey message id; WndProc uses it to route a registered hotkey to the same save
        /// path as the button.
        /// </summary>
        private const int WM_HOTKEY = 0x0312;

        /// <summary>
        /// Both fonts belong to this panel and are disposed in Dispose; radio buttons for nodes
        /// with IsEnlarged get the bold 14.25 pt font, the rest the 12 pt regular one.
        /// </summary>
        private readonly Font BlodFont = new Font("微软雅黑", 14.25f, FontStyle.Bold);
        private readonly Font NormalFont = new Font("微软雅黑", 12f, FontStyle.Regular);

        public NextSampleEditor()
        {
            InitializeComponent();
        }

        #region TilePanel

        public override string TitleText
        {
            get
            {
                return base.TitleText;
            }
            set
            {
                base.TitleText = value;
            }
        }

        /// <summary>
        /// The base texts are loaded first, then the designer placeholder captions are replaced
        /// with resource strings.
        /// </summary>
        public override void LoadCtrlsText()
        {
            base.LoadCtrlsText();
            lblNextSampleDesc.Text = ResManager.GetStrOrId("IDS_SET_NEXTSAMPLE_DESC");
            this.gpbxAnalyzeModel.Text = ResManager.GetStrOrId("IDS_OPTIC_MODE");
            this.grpSampleNo.Text = ResManager.GetStrOrId("IDS_WKC_BARCODE");
            this.btnSave.Text = ResManager.GetStrOrId("IDS_SET_MODIFY");
            this.chkManualEdit.Text = ResManager.GetStrOrId("IDS_MANUAL_EDIT");
        }

        public override void ActiveFocus()
        {
            txtSampleNo.Focus();
        }

        /// <summary>
        /// RegisteEvents first drops any earlier subscription, so attaching again leaves one
        /// handler per event before the view is built from the current view model.
        /// </summary>
        protected override void OnAttachApp()
        {
            base.OnAttachApp();

            RegisteEvents();
            InitShowView();
        }

        /// <summary>
        /// Unsubscribing here stops the NextSampleApp singleton from calling into this panel after
        /// it leaves the app.
        /// </summary>
        protected override void OnDetachApp()
        {
            base.OnDetachApp();

            UnregisteEvents();
        }

        protected override void OnEnter()
        {
            base.OnEnter();
            txtSampleNo.Focus();
        }

        /// <summary>
        /// The hotkey is handled only when its id equals HotKeyId.SetNextSampple and the panel is
        /// visible; that message is then consumed and not passed to the base, while every other
        /// message goes on to base.WndProc.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            if (m.Msg == WM_HOTKEY)
            {
                if (m.WParam.ToInt32() == HotKeyId.SetNextSampple && this.Visible)
                {
                    this.OnbtnSave_Click(this, EventArgs.Empty);
                    return;
                }
            }
            base.WndProc(ref m);
        }

        /// <summary>
        /// 初始显示视图
        /// </summary>
        private void InitShowView()
        {
            var hostInfo = NextSampleApp.Intstance.ViewModel;
            // When the app cannot be used, every edit control is disabled and isEditSaving is
            // reset so later host-info updates are not blocked by a save that never finished.
            bool visible = hostInfo != null && hostInfo.CanAppUsed;

            EnableCanEdit(visible);
            this.isEditSaving = visible ? this.isEditSaving : false;
            // Layout is suspended while radio buttons are relabelled or added, so the panel lays
            // out once at the end.
            this.gpbxAnalyzeModel.SuspendLayout();
            this.SuspendLayout();
            InitAnalyzeModel(hostInfo);
            // Modes are enabled only when the app is usable and auto query is off; under auto
            // query they stay disabled until the manual edit box is checked.
            EnableAnalyzeMode(hostInfo.CanAppUsed && !hostInfo.WorkInfo.CanAutoQuery);
            this.gpbxAnalyzeModel.ResumeLayout(false);
            this.gpbxAnalyzeModel.PerformLayout();
            this.ResumeLayout(false);

            // The manual edit box is shown only under auto query, where it is the way to pick a
            // mode by hand.
            chkManualEdit.Visible = hostInfo.CanAppUsed && hostInfo.WorkInfo.CanAutoQuery;

            this.txtSampleNo.Focus();
        }

        /// <summary>
        /// 初始化分析模式
        /// </summary>
        private void InitAnalyzeModel(IHostViewModel mode)
        {
            // Existing radio buttons are reused in control order and new ones created for the
            // rest; for example, with 3 buttons and 5 modes the first 3 are relabelled and two are
            // added at y = 20 + 3*40 = 140 and 180, while with 2 modes the third button is hidden.
            var analyzeModes = mode.WorkInfo.OptsModels;
            Point start = new Point(16, 20);
            int padding = 40;
            int index = 0;
            foreach (Control ctrl in pnlAnalyzeModel.Controls)
            {
                MRRadioButton rad = ctrl as MRRadioButton;
                if (rad == null)
                {
                    // Non-radio children are taken out of the tab order and not counted against
                    // the mode list.
                    ctrl.TabStop = false;
                    continue; //不是MRRadioButton
                }

                // This method runs on every host-info change, so the handler is removed before
                // adding it to keep exactly one subscription per reused button.
                rad.KeyDown -= OnSampleNo_KeyDown;
                rad.KeyDown += OnSampleNo_KeyDown;
                if (index >= analyzeModes.Count)
                {
                    rad.Visible = false;
                    continue; //已经多出的MRRadioButton，未使用，Visible为False
                }

                AnalyzeModelNode node = analyzeModes[index++];
                rad.Text = node.ModelName;
                rad.Font = node.IsEnlarged ? BlodFont : NormalFont;
                rad.Visible = true;
                // A node's IsDefault decides the checked state each time the list is rebuilt,
                // overwriting the operator's earlier choice.
                rad.Checked = node.IsDefault;
                rad.TabStop = true;
                rad.TabIndex = index;
            }

            // Continues from where the reuse loop stopped, so only modes beyond the existing
            // buttons get new controls.
            for (; index < analyzeModes.Count; index++)
            {
                AnalyzeModelNode node = analyzeModes[index];
                MRRadioButton rad = new MRRadioButton()
                {
                    Text = node.ModelName,
                    Font = node.IsEnlarged ? BlodFont : NormalFont,
                    Visible = true,
                    Checked = node.IsDefault,
                    AutoSize = true,
                    Image = null,
                    Location = new System.Drawing.Point(16, start.Y + index * padding),
                    Name = "rdbtnModels" + index.ToString(),
                    Padding = new System.Windows.Forms.Padding(4, 0, 4, 0),
                    Size = new System.Drawing.Size(134, 30),
                    TabIndex = index,
                    TabStop = true,
                    UseVisualStyleBackColor = true,
                };
                rad.KeyDown += OnSampleNo_KeyDown;
                this.pnlAnalyzeModel.Controls.Add(rad);
            }
        }
        #endregion TilePanel

        #region EventProcess

        /// <summary>
        /// 注册事件
        /// </summary>
        private void RegisteEvents()
        {
            UnregisteEvents();

            var mode = NextSampleApp.Intstance.ViewModel;
            mode.CanAppUsedChanged += OnCanAppUsedChanged;
            mode.HostInfoChanged += OnHostInfoChanged;
            NextSampleApp.Intstance.ChangeNextSampleNoFinished += OnChangeNextSampleNoFinished;
            NextSampleApp.Intstance.PrepareChangeNextSampleNo += OnPrepareChangeNextSampleNo;
        }

        private void UnregisteEvents()
        {
            var hostInfo = NextSampleApp.Intstance.ViewModel;
            hostInfo.CanAppUsedChanged -= OnCanAppUsedChanged;
            hostInfo.HostInfoChanged -= OnHostInfoChanged;
            NextSampleApp.Intstance.ChangeNextSampleNoFinished -= OnChangeNextSampleNoFinished;
            NextSampleApp.Intstance.PrepareChangeNextSampleNo -= OnPrepareChangeNextSampleNo;
        }

        /// <summary>
        /// 获取分析模式
        /// </summary>
        private string GetAnalyzeMode()
        {
            // Only a visible, enabled and checked button counts, so while the modes are disabled
            // the result is empty and Save treats it as no mode chosen.
            foreach (Control ctrl in pnlAnalyzeModel.Controls)
            {
                MRRadioButton rad = ctrl as MRRadioButton;
                if (rad != null && rad.Visible && rad.Enabled && rad.Checked)
                {
                    return rad.Text;
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// Returns the first visible button in control order, used as the anchor for tips and Tab
        /// focus; null when no mode is shown.
        /// </summary>
        private MRRadioButton GetFirstVisibleAnalyzeMode()
        {
            foreach (Control ctrl in pnlAnalyzeModel.Controls)
            {
                MRRadioButton rad = ctrl as MRRadioButton;
                if (rad != null && rad.Visible)
                {
                    return rad;//第一缺省分析模式
                }
            }
            return null;
        }

        private void EnableCanEdit(bool enable)
        {
            btnSave.Enabled = enable;
            txtSampleNo.Enabled = enable;
            EnableAnalyzeMode(enable);
        }

        /// <summary>
        /// Hidden spare buttons are skipped and keep whatever enabled state they had.
        /// </summary>
        private void EnableAnalyzeMode(bool enable)
        {
            foreach (Control ctrl in pnlAnalyzeModel.Controls)
            {
                MRRadioButton rad = ctrl as MRRadioButton;
                if (rad != null && rad.Visible)
                {
                    rad.Enabled = enable;
                }
            }
        }

        private void Save()
        {
            // The text box is disabled when the app is not usable, so a hotkey or Return press
            // then does nothing.
            if(!this.txtSampleNo.Enabled)
            {
                return;
            }

            bool modelChanged = false;

            /*------------ 先检查样本编号 ------------*/
            string sampleNo = this.txtSampleNo.Text;
            if (string.IsNullOrEmpty(sampleNo))
            {
                MsgTipsHelp.Instance.ShowTips(this.txtSampleNo, "IDS_SET_NOTE_EMPTY_ENTRY");
                this.txtSampleNo.Focus(); //叹号定位在此
                return;
            }

            /*------------ 检查分析模式 ------------*/
            string mode = this.GetAnalyzeMode();
            if (string.IsNullOrEmpty(mode))
            {
                // A missing mode is an error only when auto query is off or the operator chose
                // manual edit; otherwise the number is sent alone.
                if (!NextSampleApp.Intstance.ViewModel.WorkInfo.CanAutoQuery || this.chkManualEdit.Checked)
                {
                    MRRadioButton firstRdbtn = this.GetFirstVisibleAnalyzeMode();
                    MsgTipsHelp.Instance.ShowTips(firstRdbtn, "IDS_SET_NOTE_EMPTY_ENTRY");//叹号定位在分析模式
                    if (firstRdbtn != null)
                    {
                        firstRdbtn.Focus();
                        // The first button is unchecked after focusing it, since focusing a radio
                        // button can check it and the operator must pick a mode explicitly.
                        firstRdbtn.Checked = false;
                    }
                    return;
                }
            }

            /*------------ 开始设置下一样本 ------------*/
            if (string.IsNullOrEmpty(mode))
            {
                // On success nothing here clears isEditSaving; OnChangeNextSampleNoFinished calls
                // LimitEditForSave(false) to unlock the controls.
                this.LimitEditForSave(true); 
                modelChanged = NextSampleApp.Intstance.ChangeNextSample(sampleNo);
                if (!modelChanged)
                {
                    this.LimitEditForSave(false);
                    MsgTipsHelp.Instance.ShowTips(this.txtSampleNo, NextSampleApp.Intstance.LastErrorMsg);
                    return;
                }
            }
            else
            {
                // With a mode the lock is released right after the call whatever the result, and
                // enabled states are recomputed from the view model.
                this.LimitEditForSave(true);
                modelChanged = NextSampleApp.Intstance.ChangeNextSample(sampleNo, mode);
                this.LimitEditForSave(false);
                // If the box was checked and the change succeeded, this raises
                // OnChkManualEditCheckedChanged, which disables the modes and clears the input and selection.
                if (modelChanged)
                {
                    this.chkManualEdit.Checked = false;
                }

                if (modelChanged)
                {
                    bool autoQuery = NextSampleApp.Intstance.ViewModel.WorkInfo.CanAutoQuery; //需要先取到AutoQuery状态,然后再进行ClearInputAndWaitNext
                    // With auto query off the modes stay enabled and ClearInputAndWaitNext keeps
                    // the chosen mode for the next sample; with auto query on the selection is
                    // cleared.
                    this.EnableAnalyzeMode(!autoQuery);
                    this.ClearInputAndWaitNext(autoQuery);
                    this.chkManualEdit.Visible = autoQuery;
                }
                else
                {
                    //ChangeNextSample失败
                    if (this.chkManualEdit.Checked)
                    {
                        // LimitEditForSave(false) disables the modes under auto query, so they are
                        // re-enabled here while manual edit is still checked to let the operator
                        // retry.
                        this.EnableAnalyzeMode(true);
                    }
                    MsgTipsHelp.Instance.ShowTips(this.txtSampleNo, NextSampleApp.Intstance.LastErrorMsg);
                    this.Focus();
                }
            }
        }

        /// <summary>
        /// 限制编辑，防止快速触发两次设置下一样本查询
        /// </summary>
        private void LimitEditForSave(bool isLimit)
        {
            // Setting the flag only stops OnHostInfoChanged from changing enabled states;
            // releasing it reapplies the usability and auto query rules to every edit control.
            if (isLimit)
            {
                this.isEditSaving = true;
            }
            else
            {
                this.isEditSaving = false;

                var mode = NextSampleApp.Intstance.ViewModel;
                this.EnableCanEdit(mode.CanAppUsed);
                this.EnableAnalyzeMode(mode.CanAppUsed && !mode.WorkInfo.CanAutoQuery);

                this.chkManualEdit.Visible = mode.CanAppUsed && mode.WorkInfo.CanAutoQuery;
            }
        }


        /// <summary>
        /// 清空输入状态，等待下一次输入
        /// </summary>
        private void ClearInputAndWaitNext(bool clearAnalyzeModel)
        {
            this.txtSampleNo.Text = string.Empty;
            // Focus is not moved to the text box while the view model is in its minimal display
            // mode.
            if(!NextSampleApp.Intstance.ViewModel.IsMinShowModel)
            {
                this.txtSampleNo.Focus();
            }

            // Passing false clears only the number and keeps the chosen mode.
            if(!clearAnalyzeModel)
            {
                return;
            }

            foreach (Control ctrl in pnlAnalyzeModel.Controls)
            {
                MRRadioButton rad = ctrl as MRRadioButton;
                if (rad != null && rad.Visible && rad.Checked)
                {
                    rad.Checked = false;
                }
            }
        }
        #endregion EventProcess

        #region EventHandler
        private void OnCanAppUsedChanged(object sender, EventArgs e)
        {
            InitShowView();
        }

        /// <summary>
        /// Attached to the text box and every radio button: Return saves, and Tab jumps to the
        /// checked visible mode or, if none is checked, to the first visible one.
        /// </summary>
        private void OnSampleNo_KeyDown(object sender, KeyEventArgs e)
        {
            if (Keys.Return == e.KeyCode)
            {
                e.Handled = true;
                Save();
            }
            else if (Keys.Tab == e.KeyCode)
            {
                e.Handled = true;
                MRRadioButton focusCtrl = this.GetFirstVisibleAnalyzeMode();
                foreach (var i in pnlAnalyzeModel.Controls)
                {
                    MRRadioButton rad = i as MRRadioButton;
                    if (rad != null && rad.Visible && rad.Checked)
                    {
                        focusCtrl = rad;
                        break;
                    }
                }

                if (focusCtrl != null)
                {
                    focusCtrl.Select();
                }
            }
        }

        private void OnbtnSave_Click(object sender, EventArgs e)
        {
            Save();
        }

        /// <summary>
        /// Mirrors the number the app is about to set into the text box, writing only when the text
        /// differs.
        /// </summary>
        private void OnPrepareChangeNextSampleNo(object sender, SingleEventArgs<string> e)
        {
            if (txtSampleNo.Text != e.ArgValue)
            {
                this.txtSampleNo.Text = e.ArgValue;
            }
        }

        /// <summary>
        /// On success the number and mode selection are cleared; on failure the modes are enabled
        /// and the first one focused but unchecked so a mode must be picked again.
        /// </summary>
        private void OnChangeNextSampleNoFinished(object sender, CmdResultEventArgs e)
        {
            LimitEditForSave(false);
            if (e.Result)
            {
                this.ClearInputAndWaitNext(true);
            }
            else
            {
                this.EnableAnalyzeMode(true);
                var firstRdbtn = this.GetFirstVisibleAnalyzeMode();
                if (firstRdbtn != null)
                {
                    firstRdbtn.Focus();
                    firstRdbtn.Checked = false;
                }
            }
        }

        /// <summary>
        /// The buttons are always rebuilt, but enabled and visible states are left alone while a
        /// save holds isEditSaving; LimitEditForSave(false) applies them once the save ends.
        /// </summary>
        private void OnHostInfoChanged(object sender, EventArgs e)
        {
            var hostInfo = NextSampleApp.Intstance.ViewModel;
            this.gpbxAnalyzeModel.SuspendLayout();
            this.SuspendLayout();
            this.InitAnalyzeModel(hostInfo);

            if (!this.isEditSaving)
            {
                EnableAnalyzeMode(hostInfo.CanAppUsed && !hostInfo.WorkInfo.CanAutoQuery);
                chkManualEdit.Visible = hostInfo.CanAppUsed && hostInfo.WorkInfo.CanAutoQuery;
            }

            this.gpbxAnalyzeModel.ResumeLayout(false);
            this.gpbxAnalyzeModel.PerformLayout();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Checking enables the modes and, if the box is empty, fills in the view model's next
        /// sample number selected for overwriting; unchecking disables the modes and clears the
        /// number and selection.
        /// </summary>
        private void OnChkManualEditCheckedChanged(object sender, EventArgs e)
        {
            if (this.chkManualEdit.Checked)
            {
                this.EnableAnalyzeMode(true);
                if (this.txtSampleNo.Text == string.Empty)
                {
                    this.txtSampleNo.Text = NextSampleApp.Intstance.ViewModel.NextSampleInfo.SampleNo;
                    this.txtSampleNo.SelectAll();
                    this.txtSampleNo.Focus();
                }
            }
            else
            {
                //清空状态
                this.EnableAnalyzeMode(false);
                this.ClearInputAndWaitNext(true);
            }
        }
        #endregion EventHandler
    }
}
