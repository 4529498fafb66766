/*
 * Presents a dialog for choosing which parameters to validate, grouped by series. Each non-empty
 * array of SeriesGroupParam becomes a ParamGroupBox with one check box per entry plus a tri-state
 * header box that sets the editable entries; entries already audited start checked and disabled.
 * The dialog ends with OK only if some box differs from its entry's audited state.
 * WaitValidatedReportParams then collects the parameter names of every checked entry, including
 * those already audited.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Drawing;
using Quavito.Hematology.PublicControls;
using System.Windows.Forms;
using Quavito.Hematology.Utility;

using Quavito.Hematology.CommonTypes;
namespace LabXpertDmuClient
{
    using Quavito.Hematology.LabXpertServices;
    public class ValidatePartialForm : MRFormFoundation
    {
        public ValidatePartialForm(SeriesGroupParam[][] paramGroups)
        {
            InitializeComponent();
            Initialize(paramGroups);
        }

        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams cp = base.CreateParams;
                // WS_EX_COMPOSITED makes Windows paint the form and all its children with double
                // buffering, which reduces flicker across the many check boxes.
                cp.ExStyle |= 0x2000000; // Turn on WS_EX_COMPOSITED
                return cp;
            }
        }
        public override void LoadCtrlsText()
        {
            base.LoadCtrlsText();
            this.Text = ResManager.GetStrOrId("IDS_CMD_VALIDATION_PARTIELLE");
            btnOK.Text = ResManager.GetString("IDS_OK");
            btnCancel.Text = ResManager.GetString("IDS_CANCEL");


        }

        /// <summary>
        /// Built afresh on every read from the current boxes. Groups with no entry boxes return
        /// null and are skipped, so the result can be empty but is never null, and one checked
        /// entry can add several names from its Params list.
        /// </summary>
        public List<string> WaitValidatedReportParams
        {
            get
            {
                List<string> validatedParams = new List<string>();
                Control.ControlCollection layouts = this.flowLayoutPanel.Controls;
                foreach (Control layout in layouts)
                {
                    ParamGroupBox group = layout as ParamGroupBox;
                    if (group == null)
                    {
                        continue;
                    }
                    List<string> groupParams = group.GetCheckedParams();
                    if (groupParams == null || groupParams.Count < 0)
                    {
                        continue;
                    }
                    validatedParams.AddRange(groupParams);
                }
                return validatedParams;
            }
        }

        /// <summary>
        /// With null or empty input the method returns before sizing anything, leaving the designer
        /// layout in place.
        /// </summary>
        private void Initialize(SeriesGroupParam[][] paramGroups)
        {
            if (paramGroups == null || paramGroups.Length <= 0)
            {
                return;
            }
            int height = 0;
            foreach (SeriesGroupParam[] groupParams in paramGroups)
            {
                if (groupParams == null || groupParams.Length <= 0)
                {
                    continue;
                }
                // The series caption comes from the group's first entry.
                string series = groupParams[0].SeriesName;
                ParamGroupBox group = new ParamGroupBox();
                group.Initialize(series, groupParams);
                this.flowLayoutPanel.Controls.Add(group);
                // Each group adds its height plus 6 pixels. For example, two groups 93 pixels high
                // give 198, so the panel becomes 198 high and the form 198 + 94 = 292, capped at
                // that height.
                height = height + group.Height + 6;
            }
            this.flowLayoutPanel.Size = new Size(this.flowLayoutPanel.Width, height);
            this.MaximumSize = new Size(this.ClientSize.Width, height + 94);
            this.Size = new Size(this.ClientSize.Width, height + 94);
           
        }

        /// <summary>
        /// Pressing OK with nothing changed ends the dialog the same way as Cancel.
        /// </summary>
        private void OnBtnOKClick(object sender, EventArgs e)
        {
            if (this.IsChanged())
            {
                this.DialogResult = DialogResult.OK;
            }
            else
            {
                this.DialogResult = DialogResult.Cancel;
            }
        }

        private void OnBtnCancelClick(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// Returns true as soon as any group reports a change; controls in the panel that are not
        /// groups are ignored.
        /// </summary>
        private bool IsChanged()
        {
            Control.ControlCollection layouts = this.flowLayoutPanel.Controls;
            foreach (Control layout in layouts)
            {
                ParamGroupBox group = layout as ParamGroupBox;
                if (group == null)
                {
                    continue;
                }
                if(group.IsChanged())
                {
                    return true;
                }
            }
            return false;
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

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ValidatePartialForm));
            this.btnCancel = new Quavito.Hematology.PublicControls.MRButton();
            this.btnOK = new Quavito.Hematology.PublicControls.MRButton();
            this.flowLayoutPanel = new System.Windows.Forms.FlowLayoutPanel();
            this.SuspendLayout();
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.BackColor = System.Drawing.Color.Transparent;
            this.btnCancel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnCancel.BackgroundImage")));
            this.btnCancel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnCancel.ConstHeight = 34;
            this.btnCancel.FlatAppearance.BorderSize = 0;
            this.btnCancel.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.btnCancel.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnCancel.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnCancel.Image = null;
            this.btnCancel.Location = new System.Drawing.Point(536, 512);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(110, 34);
            this.btnCancel.TabIndex = 4;
            this.btnCancel.Text = "取消";
            this.btnCancel.UseVisualStyleBackColor = false;
            this.btnCancel.Click += new System.EventHandler(this.OnBtnCancelClick);
            // 
            // btnOK
            // 
            this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOK.BackColor = System.Drawing.Color.Transparent;
            this.btnOK.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnOK.BackgroundImage")));
            this.btnOK.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnOK.ConstHeight = 34;
            this.btnOK.FlatAppearance.BorderSize = 0;
            this.btnOK.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.btnOK.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnOK.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnOK.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnOK.Image = null;
            this.btnOK.Location = new System.Drawing.Point(369, 512);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(110, 34);
            this.btnOK.TabIndex = 3;
            this.btnOK.Text = "确定";
            this.btnOK.UseVisualStyleBackColor = false;
            this.btnOK.Click += new System.EventHandler(this.OnBtnOKClick);
            // 
            // flowLayoutPanel
            // 
            this.flowLayoutPanel.BackColor = System.Drawing.Color.Transparent;
            this.flowLayoutPanel.Location = new System.Drawing.Point(12, 42);
            this.flowLayoutPanel.Name = "flowLayoutPanel";
            this.flowLayoutPanel.Size = new System.Drawing.Size(665, 453);
            this.flowLayoutPanel.TabIndex = 5;
            // 
            // ValidatePartialForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(684, 558);
            this.Controls.Add(this.flowLayoutPanel);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.EcsKeyDialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.Font = new System.Drawing.Font("微软雅黑", 12F);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ValidatePartialForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "选择待审核参数";
            this.Controls.SetChildIndex(this.btnOK, 0);
            this.Controls.SetChildIndex(this.btnCancel, 0);
            this.Controls.SetChildIndex(this.flowLayoutPanel, 0);
            this.ResumeLayout(false);

        }

        #endregion

        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private Quavito.Hematology.PublicControls.MRButton btnCancel;
        private Quavito.Hematology.PublicControls.MRButton btnOK;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel;
    }

    //变更项和有多少项是独立的，因此没有做为成员变量
    public class ParamGroupBox : GroupBox
    {
        #region 静态常量
        /// <summary>
        /// 固定的列数
        /// </summary>
        private int colCount = 6;
        /// <summary>
        /// One font object is shared by the header boxes of every group.
        /// </summary>
        private static Font GroupFont = new Font("Arial", 15, FontStyle.Bold, GraphicsUnit.Pixel);
        /// <summary>
        /// Every entry box gets this name, so Controls.Find with it returns all entry boxes of this
        /// group but not the header box, which has its own name; the search does not descend into
        /// child controls.
        /// </summary>
        private string ParamCheckedBoxName = "ParamCheckedBox";
        #endregion
        private MRCheckBox groupCheckBox;

        /// <summary>
        /// Must be called once after construction. It creates the header box and lays out one entry
        /// box per element of groupParams, six to a row.
        /// </summary>
        public void Initialize(string series, SeriesGroupParam[] groupParams)
        {
            groupCheckBox = new MRCheckBox();
            groupCheckBox.AutoSize = true;
            groupCheckBox.BackColor = Color.FromArgb(240, 248, 250);
            groupCheckBox.Image = null;
            groupCheckBox.Location = new System.Drawing.Point(6, 0);
            groupCheckBox.Name = "groupCheckBox";
            groupCheckBox.Padding = new Padding(4, 0, 4, 0);
            groupCheckBox.Text = series;
            groupCheckBox.Font = GroupFont;
            groupCheckBox.CheckedChanged += new EventHandler(OnGroupChechBoxCheckedChanged);
            this.Controls.Add(groupCheckBox);

            // Rows needed, rounded up: 8 entries give 8/6 = 1, plus 1 for the remainder, so 2
            // rows.
            int planHeight = groupParams.Length / this.colCount + (groupParams.Length%this.colCount == 0 ? 0 : 1);
            int width = 100;
            int height = 25;
            int numberX = 8;
            int numberY = 30;
            int spanH = 0;
            int spanW = 10;
            int spanChHeight = 6;
            foreach (SeriesGroupParam param in groupParams)
            {
                MRCheckBox checkBox = new MRCheckBox();
                checkBox.Text = param.GroupName;
                checkBox.Name = ParamCheckedBoxName;
                // Checked is set before the handler is attached and before the box is added, so
                // building the group runs no change handling; an audited entry shows checked and
                // cannot be cleared.
                checkBox.Checked = param.IsAudited;
                checkBox.Location = new Point(numberX, numberY);
                checkBox.Size = new Size(width, height);
                checkBox.Enabled = !param.IsAudited;
                checkBox.Tag = param;
                checkBox.CheckedChanged += new EventHandler(OnCheckBoxCheckedChanged);
                this.Controls.Add(checkBox);
                spanH++;
                // After every sixth box the position returns to x = 8 and moves down 31 pixels (25
                // high plus a 6-pixel gap); otherwise it moves right 110 pixels (100 wide plus
                // 10).
                if (spanH%this.colCount == 0)
                {
                    numberX = 8;
                    numberY = numberY + height + spanChHeight;
                    continue;
                }
                numberX = numberX + width + spanW;
            }

            this.SetGroupCheckedBoxStatus();
            // With 8 entries the box is 6 × 110 = 660 wide and (2 + 1) × 31 = 93 high, the extra
            // row covering the 30-pixel offset above the first entry row.
            this.Size = new Size(this.colCount*(width+spanW),(planHeight+1)*(height+spanChHeight));
        }

        /// <summary>
        /// Returns null when the group has no entry boxes, otherwise the names from every checked
        /// entry, disabled ones included.
        /// </summary>
        public List<string> GetCheckedParams()
        {
            Control[] checkBoxControls = this.Controls.Find(ParamCheckedBoxName, false);
            if (checkBoxControls == null || checkBoxControls.Length <= 0)
            {
                return null;
            }
            List<string> paramsNames = new List<string>();
            foreach (Control ctrl in checkBoxControls)
            {
                MRCheckBox cbCtrl = ctrl as MRCheckBox;
                if (cbCtrl == null || !cbCtrl.Checked)
                {
                    continue;
                }
                SeriesGroupParam srcParam = (SeriesGroupParam)cbCtrl.Tag;
                paramsNames.AddRange(srcParam.Params);
            }
            return paramsNames;
        }

        /// <summary>
        /// Each box is compared with the audited state it was created from, so checking and then
        /// clearing the same entry counts as no change.
        /// </summary>
        public bool IsChanged()
        {
            Control[] checkBoxControls = this.Controls.Find(ParamCheckedBoxName, false);
            if (checkBoxControls == null || checkBoxControls.Length <= 0)
            {
                return false;
            }
            foreach (Control ctrl in checkBoxControls)
            {
                MRCheckBox cbCtrl = ctrl as MRCheckBox;
                if (cbCtrl == null)
                    continue;
                 SeriesGroupParam srcParam = (SeriesGroupParam)cbCtrl.Tag;
                 if (srcParam.IsAudited != cbCtrl.Checked)
                 {
                     return true;
                 }
            }
            return false;
        }

        private void OnGroupChechBoxCheckedChanged(object sender, EventArgs e)
        {
            MRCheckBox cbCtrl = sender as MRCheckBox;
            // An indeterminate header is not pushed down; only fully checked or unchecked states
            // are.
            if (cbCtrl.CheckState == CheckState.Indeterminate)
            {
                return;
            }
            bool checkVal = (cbCtrl.CheckState == CheckState.Checked);

            Control[] checkBoxControls = this.Controls.Find(ParamCheckedBoxName, false);
            if (checkBoxControls == null || checkBoxControls.Length <= 0)
            {
                return;
            }
            foreach (Control ctrl in checkBoxControls)
            {
                MRCheckBox cb = ctrl as MRCheckBox;
                // Disabled, already audited entries are left alone. Each assignment raises the
                // entry's handler, which recounts and resets the header while this handler is
                // detached.
                if (cb == null || (!cb.Enabled))
                    continue;
                cb.Checked = checkVal;
            }
        }

        private void OnCheckBoxCheckedChanged(object sender, EventArgs e)
        {
            this.SetGroupCheckedBoxStatus();
        }

        private void SetGroupCheckedBoxStatus()
        {
            Control[] checkBoxControls = this.Controls.Find(ParamCheckedBoxName, false);
            if (checkBoxControls == null || checkBoxControls.Length <= 0)
            {
                return;
            }
            try
            {
                // With this handler detached, setting the header state cannot push it back onto
                // the entries; the finally block reattaches it on every exit, including the early
                // returns.
                groupCheckBox.CheckedChanged -= new EventHandler(OnGroupChechBoxCheckedChanged);

                int total = checkBoxControls.Length;
                int checkTotal = 0;//选中参数的个数
                int disTotal = 0;//不可修改参数的个数
                foreach (Control ctrl in checkBoxControls)
                {
                    MRCheckBox cb = ctrl as MRCheckBox;
                    if (cb == null)
                        continue;
                    if (cb.Checked)
                    {
                        checkTotal++;
                    }
                    if (!cb.Enabled)
                    {
                        disTotal++;
                    }
                }
                // When every entry is disabled, the header is disabled too.
                if (disTotal == total)
                {
                    groupCheckBox.Enabled = false;
                }
                // None checked gives Unchecked, all gives Checked, and anything between gives
                // Indeterminate. For example, with 6 entries of which 2 are audited, clearing the
                // header unchecks the 4 editable ones and leaves 2 of 6 checked, so the header
                // shows Indeterminate.
                if (checkTotal == 0)
                {
                    groupCheckBox.CheckState = CheckState.Unchecked;

                    return;
                }
                if (checkTotal == total)
                {
                    groupCheckBox.CheckState = CheckState.Checked;
                    return;
                }
                else
                {
                    groupCheckBox.CheckState = CheckState.Indeterminate;
                }
            }
            finally
            {
                groupCheckBox.CheckedChanged += new EventHandler(OnGroupChechBoxCheckedChanged);
            }
        } 
    }
}
