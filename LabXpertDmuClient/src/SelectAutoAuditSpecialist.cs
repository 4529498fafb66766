/*
 * Shows a fixed-size dialog that lists up to six specialist rule usages as checkboxes and returns
 * the ones the user leaves checked. The constructor stores the usages and pairs them by index with
 * the six checkboxes created in InitializeComponent. On load, SetControlsState makes each matching
 * box visible, checked, labelled and tagged with its usage. LoadCtrlsText sets the localized
 * captions through ResManager. When the dialog closes with OK, the caller reads SelectedUsages,
 * which gathers the tags of the boxes that are still checked.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Quavito.Hematology.LabXpertServices;
using Quavito.Hematology.PublicControls;
using Quavito.Hematology.Utility;

namespace LabXpertDmuClient
{
    /// <summary>
    /// 选择规则拷贝的目标树（专家规则）.
    /// </summary>
    public class SelectAutoAuditSpecialist : MRFormFoundation
    {
        #region Fields

        private IContainer components;

        private MRCheckBox cbx1;

        private MRCheckBox cbx2;

        private MRCheckBox cbx3;

        private MRCheckBox cbx4;

        private MRCheckBox cbx5;

        private MRCheckBox cbx6;

        private MRButton btnOK;

        private Label lblTips;

        private MRButton btnCancel;

        #endregion

        #region Properties

        /// <summary>
        /// The constructor replaces this with its argument. Each entry becomes the Tag of the
        /// checkbox at the same index.
        /// </summary>
        private readonly List<SpecialistUsage> selectUsages = new List<SpecialistUsage>();

        /// <summary>
        /// Holds the six checkboxes in display order. Index i here pairs with index i in
        /// selectUsages.
        /// </summary>
        private readonly List<MRCheckBox> chkUsages = new List<MRCheckBox>();

        /// <summary>
        /// 用户选中的规则.
        /// </summary>
        public List<SpecialistUsage> SelectedUsages
        {
            // Built anew on each read from the current check states, so reading it after the
            // dialog has closed gives the user's final choice.
            get { return GetSelectedUsages(); }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="SelectAutoAuditSpecialist" /> class.
        /// </summary>
        /// <param name="usages">规则目标</param>
        public SelectAutoAuditSpecialist(List<SpecialistUsage> usages)
        {
            // This call must come first, because it creates cbx1 to cbx6 and the list built below
            // would otherwise hold null entries.
            this.InitializeComponent();
            this.selectUsages = usages;
            this.chkUsages = new List<MRCheckBox>
                {
                    this.cbx1, 
                    this.cbx2, 
                    this.cbx3, 
                    this.cbx4, 
                    this.cbx5, 
                    this.cbx6
                };
        }
        #endregion

        #region Methods
        
        /// <summary>
        /// 载入控件文本.
        /// </summary>
        public override void LoadCtrlsText()
        {
            base.LoadCtrlsText();
            // Blanks the placeholder text on all six boxes. SetControlsState writes labels only on
            // the boxes that carry a usage.
            this.chkUsages.ForEach(n => n.Text = string.Empty);

            this.Text = ResManager.GetStrOrId("IDS_LOG_COPY_RULE");
            this.lblTips.Text = ResManager.GetStrOrId("IDS_RULE_OVERRIDE_TIP");
            this.btnCancel.Text = ResManager.GetStrOrId("IDS_CANCEL");
            this.btnOK.Text = ResManager.GetStrOrId("IDS_OK");
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Fills the checkboxes once the form loads, using the usages the constructor stored.
            this.SetControlsState();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// 点击确定.
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">参数</param>
        private void OnBtnOnClick(object sender, EventArgs e)
        {
            // Setting DialogResult on a modal form closes it, after which the caller reads
            // SelectedUsages.
            this.DialogResult = System.Windows.Forms.DialogResult.OK;
        }

        /// <summary>
        /// 点击取消.
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">参数</param>
        private void OnBtnCancelClick(object sender, EventArgs e)
        {
            // The designer also sets this DialogResult on btnCancel and makes it the form's
            // CancelButton, so pressing Esc gives the same result.
            this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        }

        /// <summary>
        /// 设置checkbox的标签文本及枚举值标签.
        /// </summary>
        private void SetControlsState()
        {
            // A null list or more than six usages leaves every box hidden and untagged, so
            // SelectedUsages is then empty.
            if (this.selectUsages == null || this.chkUsages == null || this.selectUsages.Count > this.chkUsages.Count)
            {
                return;
            }

            // 首先清除所有
            this.chkUsages.ForEach(n => n.Tag = null);

            // For example, four usages make cbx1 to cbx4 visible, checked and tagged, while cbx5
            // and cbx6 stay hidden with a null Tag.
            for (int i = 0; i < this.selectUsages.Count; i++)
            {
                this.chkUsages[i].Visible = true;
                this.chkUsages[i].Checked = true;
                this.chkUsages[i].Tag = this.selectUsages[i];
                this.chkUsages[i].Text = UIHelper.GetString(this.selectUsages[i]);
            }
        }

        /// <summary>
        /// 得到选中的规则.
        /// </summary>
        /// <returns>选中的规则.</returns>
        private List<SpecialistUsage> GetSelectedUsages()
        {
            List<SpecialistUsage> result = new List<SpecialistUsage>();
            if (this.chkUsages != null)
            {
                foreach (var item in this.chkUsages)
                {
                    // A null Tag marks an unused box. For example, with four usages and cbx2
                    // unchecked, the result holds usages 0, 2 and 3 in checkbox order.
                    if (item.Tag != null && item.Checked)
                    {
                        result.Add((SpecialistUsage)item.Tag);
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(SelectAutoAuditSpecialist));
            this.cbx1 = new MRCheckBox();
            this.cbx2 = new MRCheckBox();
            this.cbx3 = new MRCheckBox();
            this.cbx4 = new MRCheckBox();
            this.cbx5 = new MRCheckBox();
            this.cbx6 = new MRCheckBox();
            this.btnOK = new MRButton();
            this.lblTips = new Label();
            this.btnCancel = new MRButton();
            this.SuspendLayout();
            // 
            // cbx1
            // 
            this.cbx1.AutoSize = true;
            this.cbx1.BackColor = Color.Transparent;
            this.cbx1.Image = null;
            this.cbx1.Location = new Point(38, 126);
            this.cbx1.Name = "cbx1";
            this.cbx1.Padding = new Padding(4, 0, 4, 0);
            this.cbx1.Size = new Size(88, 25);
            this.cbx1.TabIndex = 2;
            this.cbx1.Text = "#规则1";
            this.cbx1.UseVisualStyleBackColor = false;
            this.cbx1.Visible = false;
            // 
            // cbx2
            // 
            this.cbx2.AutoSize = true;
            this.cbx2.BackColor = Color.Transparent;
            this.cbx2.Image = null;
            this.cbx2.Location = new Point(280, 126);
            this.cbx2.Name = "cbx2";
            this.cbx2.Padding = new Padding(4, 0, 4, 0);
            this.cbx2.Size = new Size(88, 25);
            this.cbx2.TabIndex = 3;
            this.cbx2.Text = "#规则2";
            this.cbx2.UseVisualStyleBackColor = false;
            this.cbx2.Visible = false;
            // 
            // cbx3
            // 
            this.cbx3.AutoSize = true;
            this.cbx3.BackColor = Color.Transparent;
            this.cbx3.Image = null;
            this.cbx3.Location = new Point(38, 198);
            this.cbx3.Name = "cbx3";
            this.cbx3.Padding = new Padding(4, 0, 4, 0);
            this.cbx3.Size = new Size(88, 25);
            this.cbx3.TabIndex = 4;
            this.cbx3.Text = "#规则3";
            this.cbx3.UseVisualStyleBackColor = false;
            this.cbx3.Visible = false;
            // 
            // cbx4
            // 
            this.cbx4.AutoSize = true;
            this.cbx4.BackColor = Color.Transparent;
            this.cbx4.Image = null;
            this.cbx4.Location = new Point(280, 198);
            this.cbx4.Name = "cbx4";
            this.cbx4.Padding = new Padding(4, 0, 4, 0);
            this.cbx4.Size = new Size(88, 25);
            this.cbx4.TabIndex = 5;
            this.cbx4.Text = "#规则4";
            this.cbx4.UseVisualStyleBackColor = false;
            this.cbx4.Visible = false;
            // 
            // cbx5
            // 
            this.cbx5.AutoSize = true;
            this.cbx5.BackColor = Color.Transparent;
            this.cbx5.Image = null;
            this.cbx5.Location = new Point(38, 275);
            this.cbx5.Name = "cbx5";
            this.cbx5.Padding = new Padding(4, 0, 4, 0);
            this.cbx5.Size = new Size(88, 25);
            this.cbx5.TabIndex = 6;
            this.cbx5.Text = "#规则5";
            this.cbx5.UseVisualStyleBackColor = false;
            this.cbx5.Visible = false;
            // 
            // cbx6
            // 
            this.cbx6.AutoSize = true;
            this.cbx6.BackColor = Color.Transparent;
            this.cbx6.Image = null;
            this.cbx6.Location = new Point(280, 275);
            this.cbx6.Name = "cbx6";
            this.cbx6.Padding = new Padding(4, 0, 4, 0);
            this.cbx6.Size = new Size(88, 25);
            this.cbx6.TabIndex = 7;
            this.cbx6.Text = "#规则6";
            this.cbx6.UseVisualStyleBackColor = false;
            this.cbx6.Visible = false;
            // 
            // btnOK
            // 
            this.btnOK.BackColor = Color.Transparent;
            this.btnOK.BackgroundImage = (Image)resources.GetObject("btnOK.BackgroundImage");
            this.btnOK.BackgroundImageLayout = ImageLayout.Center;
            this.btnOK.ConstHeight = 34;
            this.btnOK.FlatAppearance.BorderSize = 0;
            this.btnOK.FlatAppearance.CheckedBackColor = Color.Transparent;
            this.btnOK.FlatAppearance.MouseDownBackColor = Color.Transparent;
            this.btnOK.FlatAppearance.MouseOverBackColor = Color.Transparent;
            this.btnOK.FlatStyle = FlatStyle.Flat;
            this.btnOK.Image = null;
            this.btnOK.Location = new Point(185, 336);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new Size(110, 34);
            this.btnOK.TabIndex = 8;
            this.btnOK.Text = "#确定";
            this.btnOK.UseVisualStyleBackColor = false;
            this.btnOK.Click += new EventHandler(this.OnBtnOnClick);
            // 
            // lblTips
            // 
            this.lblTips.BackColor = Color.Transparent;
            this.lblTips.Location = new Point(38, 53);
            this.lblTips.Name = "lblTips";
            this.lblTips.Size = new Size(430, 67);
            this.lblTips.TabIndex = 9;
            this.lblTips.Text = "#如下被选中规则，将会被覆盖！";
            // 
            // btnCancel
            // 
            this.btnCancel.BackColor = Color.Transparent;
            this.btnCancel.BackgroundImage = (Image)resources.GetObject("btnCancel.BackgroundImage");
            this.btnCancel.BackgroundImageLayout = ImageLayout.Center;
            this.btnCancel.ConstHeight = 34;
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.FlatAppearance.BorderSize = 0;
            this.btnCancel.FlatAppearance.CheckedBackColor = Color.Transparent;
            this.btnCancel.FlatAppearance.MouseDownBackColor = Color.Transparent;
            this.btnCancel.FlatAppearance.MouseOverBackColor = Color.Transparent;
            this.btnCancel.FlatStyle = FlatStyle.Flat;
            this.btnCancel.Image = null;
            this.btnCancel.Location = new Point(332, 336);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(110, 34);
            this.btnCancel.TabIndex = 8;
            this.btnCancel.Text = "#取消";
            this.btnCancel.UseVisualStyleBackColor = false;
            this.btnCancel.Click += new EventHandler(this.OnBtnCancelClick);
            // 
            // SelectAutoAuditSpecialist
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(500, 410);
            this.Controls.Add(this.lblTips);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.cbx6);
            this.Controls.Add(this.cbx5);
            this.Controls.Add(this.cbx4);
            this.Controls.Add(this.cbx3);
            this.Controls.Add(this.cbx2);
            this.Controls.Add(this.cbx1);
            this.Font = new Font("微软雅黑", 12F);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MaximumSize = new Size(500, 410);
            this.MinimizeBox = false;
            this.Name = "SelectAutoAuditSpecialist";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "#选择目标规则树";
            this.Controls.SetChildIndex(this.cbx1, 0);
            this.Controls.SetChildIndex(this.cbx2, 0);
            this.Controls.SetChildIndex(this.cbx3, 0);
            this.Controls.SetChildIndex(this.cbx4, 0);
            this.Controls.SetChildIndex(this.cbx5, 0);
            this.Controls.SetChildIndex(this.cbx6, 0);
            this.Controls.SetChildIndex(this.btnOK, 0);
            this.Controls.SetChildIndex(this.btnCancel, 0);
            this.Controls.SetChildIndex(this.lblTips, 0);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
