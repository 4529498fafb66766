using Quavito.Hematology.PublicControls;
using Quavito.Hematology.LabXpertServices;
using Quavito.Hematology.Utility;
using System;
using System.Collections.Generic;
using System.Windows.Forms;


namespace LabXpertDmuClient
{
    public class CmuAddTubeOrderForm : CoverFormFoundation
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private BatchOrdersOption batchOrdersOption = null;

        public CmuAddTubeOrderForm(Dictionary<AnalyzeModeGroup, bool> analyzeModeGroupViewCfg)
        {
            if (analyzeModeGroupViewCfg == null)
            {
                throw new ArgumentNullException("analyzeModeGroupViewCfg");
            }
            InitializeComponent();
            InitMode();
            //初始化样本模式界面可视性
            this.cbxCrpMode.Visible = analyzeModeGroupViewCfg.ContainsKey(AnalyzeModeGroup.Crp) ? analyzeModeGroupViewCfg[AnalyzeModeGroup.Crp] : false;
            this.cbxSMSTMode.Visible = analyzeModeGroupViewCfg.ContainsKey(AnalyzeModeGroup.Smear) ? analyzeModeGroupViewCfg[AnalyzeModeGroup.Smear] : false;
            this.cbxA1CMode.Visible = analyzeModeGroupViewCfg.ContainsKey(AnalyzeModeGroup.A1c) ? analyzeModeGroupViewCfg[AnalyzeModeGroup.A1c] : false;
            this.cbxSaaMode.Visible = analyzeModeGroupViewCfg.ContainsKey(AnalyzeModeGroup.Saa) ? analyzeModeGroupViewCfg[AnalyzeModeGroup.Saa] : false;
            //设置字体
            this.btnYes.Font = LabXpertThemeManager.GetLanguageFont(16F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.btnNo.Font = LabXpertThemeManager.GetLanguageFont(16F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);

        }

        /// <summary>
        /// 用户操作界面获取的输入信息
        /// </summary>
        /// <value>The batch orders option.</value>
        public BatchOrdersOption BatchOrdersOption
        {
            get
            {
                return batchOrdersOption;
            }
        }
        /// <summary>
        /// 加载控件显示文本
        /// </summary>
        public override void LoadCtrlsText()
        {
            base.LoadCtrlsText();
            
            this.Text = Quavito.Hematology.Utility.ResManager.GetStrOrId("IDS_WKC_BATCH_ADD_TUBE_WORKLIST");
            this.lblCount.Text = Quavito.Hematology.Utility.ResManager.GetStrOrId("IDS_WKC_ADDSAMPLE_COUNT");
            this.lblMode.Text = Quavito.Hematology.Utility.ResManager.GetStrOrId("IDS_BLOODMODE");
            this.lblPreFix.Text = Quavito.Hematology.Utility.ResManager.GetStrOrId("IDS_WKC_ADDSAMPLE_STARTSAMPLENUM");
            this.btnYes.Text = Quavito.Hematology.Utility.ResManager.GetStrOrId("IDS_OK");
            this.btnNo.Text = Quavito.Hematology.Utility.ResManager.GetStrOrId("IDS_CANCEL");
            this.cbxCrpMode.Text = Quavito.Hematology.Utility.ResManager.GetStrOrId("IDS_SAMPLE_TEST_ITEM_CRP");
            this.cbxSMSTMode.Text = Quavito.Hematology.Utility.ResManager.GetStrOrId("IDS_STATE_SMEARING");
            this.cbxA1CMode.Text = Quavito.Hematology.Utility.ResManager.GetStrOrId("IDS_A1C_MODE_A1C");
            this.lblRackNo.Text = Quavito.Hematology.Utility.ResManager.GetStrOrId("IDS_SHELFNO");
            this.lblTubeNo.Text = Quavito.Hematology.Utility.ResManager.GetStrOrId("IDS_TESTTUBENO");
            this.cbxSaaMode.Text = Quavito.Hematology.Utility.ResManager.GetStrOrId("IDS_ANL_SAA");
            
            //设置标签前景色字体
            List<System.Windows.Forms.Control> labels = new List<Control>()
            {
                this.lblCount,
                this.lblMode,
                this.lblPreFix,
                this.cbxCrpMode,
                this.cbxSMSTMode,
                this.cbxA1CMode,
                this.lblRackNo,
                this.lblTubeNo,
                this.cbxSaaMode
            };
            labels.ForEach(n =>
                {
                    n.ForeColor = LabXpertColorTable.Instance.OperatorForeColorDark;
                    n.Font = LabXpertThemeManager.GetLanguageFont(18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
                });
        }

        private void OnBtnYesClick(object sender, EventArgs e)
        {
            if (!ValidateInput())
            {
                return;
            }
            this.DialogResult = System.Windows.Forms.DialogResult.OK;
            
        }

        private void OnBtnNoClick(object sender, EventArgs e)
        {
            this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        }

        private void InitMode()
        {
            string meterModel = AnalyzerCfgModel.Instance.EnableAnalyzerID;
            string[] support = ClientServiceOP.Instance.AnalyzerManagerService.GetSupportRBModes(meterModel);
            //获取支持的类型
            this.cbxMode.Items.Clear();
            // Add an Empty item
            cbxMode.Items.Add(string.Empty);
            if (support != null && support.Length > 0)
            {
                foreach (string str in support)
                {
                    cbxMode.Items.Add(UIHelper.GetAnalyzeModeString(str));
                }

                //设置为血常规或全血计数

                cbxMode.Text = UIHelper.GetAnalyzeModeString(DictionaryServiceOP.AnalyzeModeWords.CD);
            }
        }

        private bool ValidateInput()
        {
            if (string.IsNullOrEmpty(this.tbxPrefix.Text) || this.tbxPrefix.Text.Equals("0"))
            {
                tbxPrefix.Focus();
                MRMsgTipsHelp.Instance.ShowTips(this.tbxPrefix, ResManager.GetStrOrId("IDS_INVALID_INPUT"));
                return false;
            }
            string startSampleId = tbxPrefix.Text;

            if (string.IsNullOrEmpty(this.tbxCount.Text))
            {
                tbxCount.Focus();
                MRMsgTipsHelp.Instance.ShowTips(this.tbxCount, ResManager.GetStrOrId("IDS_INVALID_INPUT"));
                return false;
            }
            int? sampleCount = UIHelper.GetInt32FromString(tbxCount.Text);
            int count = sampleCount.HasValue ? sampleCount.Value : 0;

            string sampleMode = cbxMode.Text;
            bool isContainCrp = this.cbxCrpMode.Visible ? this.cbxCrpMode.Checked : false;

            bool isContainSMST = this.cbxSMSTMode.Visible ? this.cbxSMSTMode.Checked : false;

            var isContainA1C = this.cbxA1CMode.Visible ? this.cbxA1CMode.Checked : false;

            var isContainSaa = this.cbxSaaMode.Visible ? this.cbxSaaMode.Checked : false;

            if (string.IsNullOrEmpty(this.cbxMode.Text) && !isContainCrp && !isContainSMST
                && !isContainA1C && !isContainSaa)
            {
                this.cbxMode.Focus();
                MRMsgTipsHelp.Instance.ShowTips(this.cbxMode, ResManager.GetStrOrId("IDS_INVALID_INPUT"));
                return false;
            }

            var rackno = UIHelper.GetInt32FromString(txtRackNo.Text);
            var tubeNo = UIHelper.GetInt32FromString(txtTubeNo.Text);

            if ((!rackno.HasValue && tubeNo.HasValue) || (rackno.HasValue && !tubeNo.HasValue))
            {
                var ctrl = rackno.HasValue ? txtTubeNo : txtRackNo;
                ctrl.Focus();
                MRMsgTipsHelp.Instance.ShowTips(ctrl, ResManager.GetStrOrId("IDS_INVALID_INPUT"));
                return false;
            }

            this.batchOrdersOption = new BatchOrdersOption()
            {
                Mode = sampleMode,
                IsContainCrp = isContainCrp,
                IsContainSMST = isContainSMST,
                IsContainA1C = isContainA1C,
                IsContainSaa = isContainSaa,
                StartSampleId = startSampleId,
                SampleCount = count,
                RackNo = rackno,
                TubeNo = tubeNo
            };

            return true;
        }

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要修改
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CmuAddTubeOrderForm));
            this.btnYes = new CmuButton();
            this.btnNo = new CmuButton();
            this.lblPreFix = new Quavito.Hematology.PublicControls.MRLabel();
            this.lblCount = new Quavito.Hematology.PublicControls.MRLabel();
            this.lblMode = new Quavito.Hematology.PublicControls.MRLabel();
            this.cbxCrpMode = new Quavito.Hematology.PublicControls.TouchCheckBox();
            this.cbxSMSTMode = new Quavito.Hematology.PublicControls.TouchCheckBox();
            this.cbxMode = new Quavito.Hematology.PublicControls.MRComboBox();
            this.tbxPrefix = new Quavito.Hematology.PublicControls.MRTextBox();
            this.tbxCount = new Quavito.Hematology.PublicControls.MRTextBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.cbxA1CMode = new Quavito.Hematology.PublicControls.TouchCheckBox();
            this.lblTubeNo = new Quavito.Hematology.PublicControls.MRLabel();
            this.lblRackNo = new Quavito.Hematology.PublicControls.MRLabel();
            this.txtTubeNo = new Quavito.Hematology.PublicControls.MRTextBox();
            this.txtRackNo = new Quavito.Hematology.PublicControls.MRTextBox();
            this.cbxSaaMode = new Quavito.Hematology.PublicControls.TouchCheckBox();
            this.panel1.SuspendLayout();
            this.flowLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnYes
            // 
            this.btnYes.BackColor = System.Drawing.Color.Transparent;
            this.btnYes.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnYes.BackgroundImage")));
            this.btnYes.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnYes.ConstHeight = 50;
            this.btnYes.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnYes.FlatAppearance.BorderSize = 0;
            this.btnYes.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.btnYes.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnYes.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnYes.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnYes.Font = new System.Drawing.Font("Microsoft YaHei", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.btnYes.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.btnYes.Image = null;
            this.btnYes.Location = new System.Drawing.Point(211, 304);
            this.btnYes.Name = "btnYes";
            this.btnYes.Size = new System.Drawing.Size(155, 50);
            this.btnYes.TabIndex = 7;
            this.btnYes.Text = "#确定";
            this.btnYes.UseVisualStyleBackColor = false;
            this.btnYes.Click += new System.EventHandler(this.OnBtnYesClick);
            // 
            // btnNo
            // 
            this.btnNo.BackColor = System.Drawing.Color.Transparent;
            this.btnNo.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnNo.BackgroundImage")));
            this.btnNo.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnNo.ConstHeight = 50;
            this.btnNo.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnNo.FlatAppearance.BorderSize = 0;
            this.btnNo.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.btnNo.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnNo.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnNo.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnNo.Font = new System.Drawing.Font("Microsoft YaHei", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.btnNo.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.btnNo.Image = null;
            this.btnNo.Location = new System.Drawing.Point(495, 304);
            this.btnNo.Name = "btnNo";
            this.btnNo.Size = new System.Drawing.Size(155, 50);
            this.btnNo.TabIndex = 8;
            this.btnNo.Text = "#取消";
            this.btnNo.UseVisualStyleBackColor = false;
            this.btnNo.Click += new System.EventHandler(this.OnBtnNoClick);
            // 
            // lblPreFix
            // 
            this.lblPreFix.AutoSize = true;
            this.lblPreFix.ForeColor = System.Drawing.Color.White;
            this.lblPreFix.Identifier = null;
            this.lblPreFix.Image = null;
            this.lblPreFix.Location = new System.Drawing.Point(49, 30);
            this.lblPreFix.Name = "lblPreFix";
            this.lblPreFix.PageRepeatPrint = false;
            this.lblPreFix.PrintId = null;
            this.lblPreFix.Size = new System.Drawing.Size(84, 21);
            this.lblPreFix.TabIndex = 5;
            this.lblPreFix.Text = "#起始编号";
            this.lblPreFix.UseMnemonic = false;
            // 
            // lblCount
            // 
            this.lblCount.AutoSize = true;
            this.lblCount.ForeColor = System.Drawing.Color.Transparent;
            this.lblCount.Identifier = null;
            this.lblCount.Image = null;
            this.lblCount.Location = new System.Drawing.Point(49, 96);
            this.lblCount.Name = "lblCount";
            this.lblCount.PageRepeatPrint = false;
            this.lblCount.PrintId = null;
            this.lblCount.Size = new System.Drawing.Size(84, 21);
            this.lblCount.TabIndex = 6;
            this.lblCount.Text = "#试管个数";
            this.lblCount.UseMnemonic = false;
            // 
            // lblMode
            // 
            this.lblMode.AutoSize = true;
            this.lblMode.ForeColor = System.Drawing.Color.Transparent;
            this.lblMode.Identifier = null;
            this.lblMode.Image = null;
            this.lblMode.Location = new System.Drawing.Point(49, 162);
            this.lblMode.Name = "lblMode";
            this.lblMode.PageRepeatPrint = false;
            this.lblMode.PrintId = null;
            this.lblMode.Size = new System.Drawing.Size(52, 21);
            this.lblMode.TabIndex = 7;
            this.lblMode.Text = "#模式";
            this.lblMode.UseMnemonic = false;
            // 
            // cbxCrpMode
            // 
            this.cbxCrpMode.AutoSize = true;
            this.cbxCrpMode.ForeColor = System.Drawing.Color.Transparent;
            this.cbxCrpMode.Image = null;
            this.cbxCrpMode.Location = new System.Drawing.Point(3, 3);
            this.cbxCrpMode.Name = "cbxCrpMode";
            this.cbxCrpMode.Padding = new System.Windows.Forms.Padding(15, 10, 15, 10);
            this.cbxCrpMode.Size = new System.Drawing.Size(100, 45);
            this.cbxCrpMode.TabIndex = 3;
            this.cbxCrpMode.Text = "#CRP";
            this.cbxCrpMode.UseVisualStyleBackColor = true;
            // 
            // cbxSMSTMode
            // 
            this.cbxSMSTMode.AutoSize = true;
            this.cbxSMSTMode.ForeColor = System.Drawing.Color.Transparent;
            this.cbxSMSTMode.Image = null;
            this.cbxSMSTMode.Location = new System.Drawing.Point(215, 3);
            this.cbxSMSTMode.Name = "cbxSMSTMode";
            this.cbxSMSTMode.Padding = new System.Windows.Forms.Padding(15, 10, 15, 10);
            this.cbxSMSTMode.Size = new System.Drawing.Size(112, 45);
            this.cbxSMSTMode.TabIndex = 4;
            this.cbxSMSTMode.Text = "#SMST";
            this.cbxSMSTMode.UseVisualStyleBackColor = true;
            // 
            // cbxMode
            // 
            this.cbxMode.AdvancedProperty.AutoSizeDropDownWith = true;
            this.cbxMode.AdvancedProperty.DeselectInUnfocusedState = true;
            this.cbxMode.AdvancedProperty.DeselectOnFontChanged = true;
            this.cbxMode.AdvancedProperty.ForbidKeyboardChgeSelect = false;
            this.cbxMode.AdvancedProperty.NormalBackColor = System.Drawing.SystemColors.Window;
            this.cbxMode.AdvancedProperty.ReadOnlyBackColor = System.Drawing.SystemColors.Control;
            this.cbxMode.AdvancedProperty.Trim = Quavito.Hematology.PublicControls.TrimMode.Both;
            this.cbxMode.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.cbxMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxMode.FormattingEnabled = true;
            this.cbxMode.ItemHeight = 35;
            this.cbxMode.Location = new System.Drawing.Point(211, 159);
            this.cbxMode.Name = "cbxMode";
            this.cbxMode.ReadOnly = false;
            this.cbxMode.Size = new System.Drawing.Size(121, 41);
            this.cbxMode.TabIndex = 2;
            // 
            // tbxPrefix
            // 
            this.tbxPrefix.AdvancedProperty.InputType = Quavito.Hematology.PublicControls.InputControl.NotRangeLimitDigitalOnly;
            this.tbxPrefix.Identifier = null;
            this.tbxPrefix.Location = new System.Drawing.Point(211, 27);
            this.tbxPrefix.MaxLength = 25;
            this.tbxPrefix.Name = "tbxPrefix";
            this.tbxPrefix.PageRepeatPrint = false;
            this.tbxPrefix.PrintForeColor = System.Drawing.SystemColors.WindowText;
            this.tbxPrefix.PrintId = null;
            this.tbxPrefix.Size = new System.Drawing.Size(569, 29);
            this.tbxPrefix.TabIndex = 0;
            // 
            // tbxCount
            // 
            this.tbxCount.AdvancedProperty.DecimalDigits = 0;
            this.tbxCount.AdvancedProperty.InputType = Quavito.Hematology.PublicControls.InputControl.DigitalOnly;
            this.tbxCount.AdvancedProperty.Maxvalue = 200D;
            this.tbxCount.AdvancedProperty.Minvalue = 1D;
            this.tbxCount.Identifier = null;
            this.tbxCount.Location = new System.Drawing.Point(211, 93);
            this.tbxCount.Name = "tbxCount";
            this.tbxCount.PageRepeatPrint = false;
            this.tbxCount.PrintForeColor = System.Drawing.SystemColors.WindowText;
            this.tbxCount.PrintId = null;
            this.tbxCount.Size = new System.Drawing.Size(569, 29);
            this.tbxCount.TabIndex = 1;
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(202)))), ((int)(((byte)(219)))), ((int)(((byte)(236)))));
            this.panel1.Controls.Add(this.flowLayoutPanel1);
            this.panel1.Controls.Add(this.btnNo);
            this.panel1.Controls.Add(this.lblMode);
            this.panel1.Controls.Add(this.btnYes);
            this.panel1.Controls.Add(this.cbxMode);
            this.panel1.Controls.Add(this.lblTubeNo);
            this.panel1.Controls.Add(this.lblRackNo);
            this.panel1.Controls.Add(this.lblCount);
            this.panel1.Controls.Add(this.txtTubeNo);
            this.panel1.Controls.Add(this.txtRackNo);
            this.panel1.Controls.Add(this.tbxCount);
            this.panel1.Controls.Add(this.lblPreFix);
            this.panel1.Controls.Add(this.tbxPrefix);
            this.panel1.Location = new System.Drawing.Point(12, 55);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(823, 399);
            this.panel1.TabIndex = 12;
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.Controls.Add(this.cbxCrpMode);
            this.flowLayoutPanel1.Controls.Add(this.cbxSaaMode);
            this.flowLayoutPanel1.Controls.Add(this.cbxSMSTMode);
            this.flowLayoutPanel1.Controls.Add(this.cbxA1CMode);
            this.flowLayoutPanel1.Location = new System.Drawing.Point(347, 154);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Size = new System.Drawing.Size(442, 52);
            this.flowLayoutPanel1.TabIndex = 10;
            // 
            // cbxA1CMode
            // 
            this.cbxA1CMode.AutoSize = true;
            this.cbxA1CMode.ForeColor = System.Drawing.Color.Transparent;
            this.cbxA1CMode.Image = null;
            this.cbxA1CMode.Location = new System.Drawing.Point(333, 3);
            this.cbxA1CMode.Name = "cbxA1CMode";
            this.cbxA1CMode.Padding = new System.Windows.Forms.Padding(15, 10, 15, 10);
            this.cbxA1CMode.Size = new System.Drawing.Size(100, 45);
            this.cbxA1CMode.TabIndex = 9;
            this.cbxA1CMode.Text = "#A1C";
            this.cbxA1CMode.UseVisualStyleBackColor = true;
            // 
            // lblTubeNo
            // 
            this.lblTubeNo.AutoSize = true;
            this.lblTubeNo.ForeColor = System.Drawing.Color.Transparent;
            this.lblTubeNo.Identifier = null;
            this.lblTubeNo.Image = null;
            this.lblTubeNo.Location = new System.Drawing.Point(500, 228);
            this.lblTubeNo.Name = "lblTubeNo";
            this.lblTubeNo.PageRepeatPrint = false;
            this.lblTubeNo.PrintId = null;
            this.lblTubeNo.Size = new System.Drawing.Size(68, 21);
            this.lblTubeNo.TabIndex = 6;
            this.lblTubeNo.Text = "#试管号";
            this.lblTubeNo.UseMnemonic = false;
            // 
            // lblRackNo
            // 
            this.lblRackNo.AutoSize = true;
            this.lblRackNo.ForeColor = System.Drawing.Color.Transparent;
            this.lblRackNo.Identifier = null;
            this.lblRackNo.Image = null;
            this.lblRackNo.Location = new System.Drawing.Point(49, 228);
            this.lblRackNo.Name = "lblRackNo";
            this.lblRackNo.PageRepeatPrint = false;
            this.lblRackNo.PrintId = null;
            this.lblRackNo.Size = new System.Drawing.Size(68, 21);
            this.lblRackNo.TabIndex = 6;
            this.lblRackNo.Text = "#管架号";
            this.lblRackNo.UseMnemonic = false;
            // 
            // txtTubeNo
            // 
            this.txtTubeNo.AdvancedProperty.DecimalDigits = 0;
            this.txtTubeNo.AdvancedProperty.InputType = Quavito.Hematology.PublicControls.InputControl.DigitalOnly;
            this.txtTubeNo.AdvancedProperty.Maxvalue = 10D;
            this.txtTubeNo.AdvancedProperty.Minvalue = 1D;
            this.txtTubeNo.Identifier = null;
            this.txtTubeNo.Location = new System.Drawing.Point(659, 225);
            this.txtTubeNo.Name = "txtTubeNo";
            this.txtTubeNo.PageRepeatPrint = false;
            this.txtTubeNo.PrintForeColor = System.Drawing.SystemColors.WindowText;
            this.txtTubeNo.PrintId = null;
            this.txtTubeNo.Size = new System.Drawing.Size(121, 29);
            this.txtTubeNo.TabIndex = 6;
            // 
            // txtRackNo
            // 
            this.txtRackNo.AdvancedProperty.DecimalDigits = 0;
            this.txtRackNo.AdvancedProperty.InputType = Quavito.Hematology.PublicControls.InputControl.DigitalOnly;
            this.txtRackNo.AdvancedProperty.Maxvalue = 9999D;
            this.txtRackNo.AdvancedProperty.Minvalue = 0D;
            this.txtRackNo.Identifier = null;
            this.txtRackNo.Location = new System.Drawing.Point(211, 225);
            this.txtRackNo.Name = "txtRackNo";
            this.txtRackNo.PageRepeatPrint = false;
            this.txtRackNo.PrintForeColor = System.Drawing.SystemColors.WindowText;
            this.txtRackNo.PrintId = null;
            this.txtRackNo.Size = new System.Drawing.Size(121, 29);
            this.txtRackNo.TabIndex = 5;
            // 
            // cbxSaaMode
            // 
            this.cbxSaaMode.AutoSize = true;
            this.cbxSaaMode.ForeColor = System.Drawing.Color.Transparent;
            this.cbxSaaMode.Image = null;
            this.cbxSaaMode.Location = new System.Drawing.Point(109, 3);
            this.cbxSaaMode.Name = "cbxSaaMode";
            this.cbxSaaMode.Padding = new System.Windows.Forms.Padding(15, 10, 15, 10);
            this.cbxSaaMode.Size = new System.Drawing.Size(100, 45);
            this.cbxSaaMode.TabIndex = 10;
            this.cbxSaaMode.Text = "#SAA";
            this.cbxSaaMode.UseVisualStyleBackColor = true;
            // 
            // CmuAddTubeOrderForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(850, 474);
            this.Controls.Add(this.panel1);
            this.Font = new System.Drawing.Font("Microsoft YaHei", 12F);
            this.Name = "CmuAddTubeOrderForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "#批量增加试管订单";
            this.Controls.SetChildIndex(this.panel1, 0);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.flowLayoutPanel1.ResumeLayout(false);
            this.flowLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private CmuButton btnYes;
        private CmuButton btnNo;
        private MRLabel lblPreFix;
        private MRLabel lblCount;
        private MRLabel lblMode;
        private TouchCheckBox cbxCrpMode;
        private TouchCheckBox cbxSMSTMode;
        private MRComboBox cbxMode;
        private MRTextBox tbxPrefix;
        private MRTextBox tbxCount;
        private Panel panel1;
        private MRLabel lblTubeNo;
        private MRLabel lblRackNo;
        private MRTextBox txtTubeNo;
        private MRTextBox txtRackNo;
        private TouchCheckBox cbxA1CMode;
        private FlowLayoutPanel flowLayoutPanel1;
        private TouchCheckBox cbxSaaMode;
    }
}
