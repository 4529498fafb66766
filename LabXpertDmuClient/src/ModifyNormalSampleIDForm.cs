/*
 * Moves chosen test runs of one sample to a new sample number through the sample manager service.
 * SetData fills the grid with the sample's analysed tests and stores each row's test ID in its
 * Tag. On OK, the click handler checks that a row is ticked and builds one ModifySampleIDInfo per
 * ticked row. It sends these with the sample's identifier and the typed number, then turns the
 * returned flags into a tip or closes the dialog with OK. SetData must run before the dialog is
 * used; until then the grid is empty and OK only shows the select-a-test tip.
 */
using Quavito.Hematology.CommonTypes;
namespace LabXpertDmuClient
{
    using Quavito.Hematology.LabXpertServices;
    using Quavito.Hematology.Logger;
    using Quavito.Hematology.PublicControls;
    using Quavito.Hematology.Utility;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Linq;
    using System.Windows.Forms;

    /// <summary>
    /// Dialog that moves the checked test runs of one sample to a new sample number; the caller
    /// reads DialogResult and SrcDeleted after it closes.
    /// </summary>
    public class ModifyNormalSampleIDForm : MRFormFoundation
    {
        private const string Crp = "CRP";
        private bool cellValueChanging;
        private IContainer components;
        private DataGridViewTextBoxColumn colAnalyzeTime;
        private DataGridViewCheckBoxColumn colSelected;
        private DataGridViewTextBoxColumn colTestItem;
        private DataGridViewTextBoxColumn colTubePos;
        private MRButton btnCancel;
        private MRButton btnModifyItems;
        private MRDataGridView dgvItems;
        private MRLabel lblNewSampleID;
        private MRLabel lblOldIDContent;
        private MRLabel lblOldIDTitle;
        private MRTextBox txtNewSampleID;
        /// <summary>
        /// Set by SetData, possibly to null; the OK handler reads its inner identifier, and a null
        /// here or inside makes OK do nothing.
        /// </summary>
        private SampleViewModel viewModel;
        /// <summary>
        /// Becomes true only on the success path when the service result carries the Delete flag;
        /// it is never reset, and SrcDeleted exposes it.
        /// </summary>
        private bool srcDeleted;
        private const string Smear = "SMEAR";
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn3;
        private DataGridViewCheckBoxColumn dataGridViewCheckBoxColumn1;

        public ModifyNormalSampleIDForm()
        {           
            this.InitializeComponent();
            // Runs after InitializeComponent, so this limit of 20 replaces the 25 set there.
            this.txtNewSampleID.MaxLength = 20;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout with placeholder texts that LoadCtrlsText and SetData replace. The
        /// grid's four columns go in as test item, analyse time, tube position and checkbox, the
        /// same order as the values SetData passes to Rows.Add.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(ModifyNormalSampleIDForm));
            DataGridViewCellStyle style = new DataGridViewCellStyle();
            this.txtNewSampleID = new MRTextBox();
            this.lblNewSampleID = new MRLabel();
            this.btnModifyItems = new MRButton();
            this.dgvItems = new MRDataGridView();
            this.colTestItem = new DataGridViewTextBoxColumn();
            this.colAnalyzeTime = new DataGridViewTextBoxColumn();
            this.colTubePos = new DataGridViewTextBoxColumn();
            this.colSelected = new DataGridViewCheckBoxColumn();
            this.btnCancel = new MRButton();
            this.lblOldIDTitle = new MRLabel();
            this.lblOldIDContent = new MRLabel();
            this.dataGridViewTextBoxColumn1 = new DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn2 = new DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn3 = new DataGridViewTextBoxColumn();
            this.dataGridViewCheckBoxColumn1 = new DataGridViewCheckBoxColumn();
            ((ISupportInitialize) this.dgvItems).BeginInit();
            base.SuspendLayout();
            this.txtNewSampleID.AdvancedProperty.InputType = InputControl.AcsiiOnly;
            this.txtNewSampleID.Identifier = null;
            this.txtNewSampleID.ImeMode = ImeMode.Disable;
            this.txtNewSampleID.Location = new Point(0xc2, 0x139);
            this.txtNewSampleID.MaxLength = 0x19;
            this.txtNewSampleID.Name = "txtNewSampleID";
            this.txtNewSampleID.PageRepeatPrint = false;
            this.txtNewSampleID.PrintForeColor = SystemColors.WindowText;
            this.txtNewSampleID.PrintId = null;
            this.txtNewSampleID.Size = new Size(0x189, 0x1d);
            this.txtNewSampleID.TabIndex = 3;
            this.lblNewSampleID.AutoSize = true;
            this.lblNewSampleID.BackColor = Color.Transparent;
            this.lblNewSampleID.Identifier = null;
            this.lblNewSampleID.Image = null;
            this.lblNewSampleID.Location = new Point(0x1b, 0x13c);
            this.lblNewSampleID.Name = "lblNewSampleID";
            this.lblNewSampleID.PageRepeatPrint = false;
            this.lblNewSampleID.PrintId = null;
            this.lblNewSampleID.Size = new Size(100, 0x15);
            this.lblNewSampleID.TabIndex = 2;
            this.lblNewSampleID.Text = "#新样本编号";
            this.lblNewSampleID.UseMnemonic = false;
            this.btnModifyItems.BackColor = Color.Transparent;
            this.btnModifyItems.BackgroundImage = (Image) resources.GetObject("btnModifyItems.BackgroundImage");
            this.btnModifyItems.BackgroundImageLayout = ImageLayout.Center;
            this.btnModifyItems.ConstHeight = 0x22;
            this.btnModifyItems.FlatAppearance.BorderSize = 0;
            this.btnModifyItems.FlatAppearance.CheckedBackColor = Color.Transparent;
            this.btnModifyItems.FlatAppearance.MouseDownBackColor = Color.Transparent;
            this.btnModifyItems.FlatAppearance.MouseOverBackColor = Color.Transparent;
            this.btnModifyItems.FlatStyle = FlatStyle.Flat;
            this.btnModifyItems.Image = null;
            this.btnModifyItems.Location = new Point(0x147, 0x167);
            this.btnModifyItems.Name = "btnModifyItems";
            this.btnModifyItems.Size = new Size(0x76, 0x22);
            this.btnModifyItems.TabIndex = 1;
            this.btnModifyItems.Text = "确定";
            this.btnModifyItems.UseVisualStyleBackColor = false;
            this.btnModifyItems.Click += new EventHandler(this.OnBtnModifyItemsClick);
            this.dgvItems.AllowUserToAddRows = false;
            this.dgvItems.AllowUserToDeleteRows = false;
            style.BackColor = Color.FromArgb(0xf1, 0xf5, 0xf6);
            this.dgvItems.AlternatingRowsDefaultCellStyle = style;
            this.dgvItems.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            this.dgvItems.BackgroundColor = Color.White;
            this.dgvItems.CellBorderStyle = DataGridViewCellBorderStyle.SingleVertical;
            this.dgvItems.Columns.AddRange(new DataGridViewColumn[] { this.colTestItem, this.colAnalyzeTime, this.colTubePos, this.colSelected });
            this.dgvItems.CrossHeadText = null;
            this.dgvItems.Identifier = null;
            this.dgvItems.Location = new Point(0x1f, 50);
            this.dgvItems.Name = "dgvItems";
            this.dgvItems.PageRepeatPrint = false;
            this.dgvItems.PrintId = null;
            this.dgvItems.RowHeadersVisible = false;
            this.dgvItems.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.dgvItems.Size = new Size(0x22c, 0xda);
            this.dgvItems.TabIndex = 0;
            this.dgvItems.VirtualModeSortedColumn = null;
            this.dgvItems.VirtualModeSortOrder = SortOrder.None;
            this.colTestItem.HeaderText = "项目";
            this.colTestItem.Name = "colTestItem";
            this.colTestItem.ReadOnly = true;
            this.colTestItem.SortMode = DataGridViewColumnSortMode.NotSortable;
            this.colAnalyzeTime.HeaderText = "分析时间";
            this.colAnalyzeTime.Name = "colAnalyzeTime";
            this.colAnalyzeTime.ReadOnly = true;
            this.colAnalyzeTime.SortMode = DataGridViewColumnSortMode.NotSortable;
            this.colTubePos.HeaderText = "试管位置";
            this.colTubePos.Name = "colTubePos";
            this.colTubePos.ReadOnly = true;
            this.colTubePos.SortMode = DataGridViewColumnSortMode.NotSortable;
            this.colSelected.HeaderText = "选择";
            this.colSelected.Name = "colSelected";
            this.colSelected.Resizable = DataGridViewTriState.True;
            this.btnCancel.BackColor = Color.Transparent;
            this.btnCancel.BackgroundImage = (Image) resources.GetObject("btnCancel.BackgroundImage");
            this.btnCancel.BackgroundImageLayout = ImageLayout.Center;
            this.btnCancel.ConstHeight = 0x22;
            this.btnCancel.FlatAppearance.BorderSize = 0;
            this.btnCancel.FlatAppearance.CheckedBackColor = Color.Transparent;
            this.btnCancel.FlatAppearance.MouseDownBackColor = Color.Transparent;
            this.btnCancel.FlatAppearance.MouseOverBackColor = Color.Transparent;
            this.btnCancel.FlatStyle = FlatStyle.Flat;
            this.btnCancel.Image = null;
            this.btnCancel.Location = new Point(0x1d5, 0x167);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(0x76, 0x22);
            this.btnCancel.TabIndex = 1;
            this.btnCancel.Text = "取消";
            this.btnCancel.UseVisualStyleBackColor = false;
            this.btnCancel.Click += new EventHandler(this.OnBtnCancelClick);
            this.lblOldIDTitle.AutoSize = true;
            this.lblOldIDTitle.BackColor = Color.Transparent;
            this.lblOldIDTitle.Identifier = null;
            this.lblOldIDTitle.Image = null;
            this.lblOldIDTitle.Location = new Point(0x1b, 0x117);
            this.lblOldIDTitle.Name = "lblOldIDTitle";
            this.lblOldIDTitle.PageRepeatPrint = false;
            this.lblOldIDTitle.PrintId = null;
            this.lblOldIDTitle.Size = new Size(100, 0x15);
            this.lblOldIDTitle.TabIndex = 2;
            this.lblOldIDTitle.Text = "#新样本编号";
            this.lblOldIDTitle.UseMnemonic = false;
            this.lblOldIDContent.AutoSize = true;
            this.lblOldIDContent.BackColor = Color.Transparent;
            this.lblOldIDContent.Identifier = null;
            this.lblOldIDContent.Image = null;
            this.lblOldIDContent.Location = new Point(190, 0x117);
            this.lblOldIDContent.Name = "lblOldIDContent";
            this.lblOldIDContent.PageRepeatPrint = false;
            this.lblOldIDContent.PrintId = null;
            this.lblOldIDContent.Size = new Size(50, 0x15);
            this.lblOldIDContent.TabIndex = 2;
            this.lblOldIDContent.Text = "XXXX";
            this.lblOldIDContent.UseMnemonic = false;
            this.dataGridViewTextBoxColumn1.HeaderText = "项目";
            this.dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
            this.dataGridViewTextBoxColumn1.ReadOnly = true;
            this.dataGridViewTextBoxColumn1.SortMode = DataGridViewColumnSortMode.NotSortable;
            this.dataGridViewTextBoxColumn1.Width = 0x8a;
            this.dataGridViewTextBoxColumn2.HeaderText = "分析时间";
            this.dataGridViewTextBoxColumn2.Name = "dataGridViewTextBoxColumn2";
            this.dataGridViewTextBoxColumn2.ReadOnly = true;
            this.dataGridViewTextBoxColumn2.SortMode = DataGridViewColumnSortMode.NotSortable;
            this.dataGridViewTextBoxColumn2.Width = 0x8b;
            this.dataGridViewTextBoxColumn3.HeaderText = "试管位置";
            this.dataGridViewTextBoxColumn3.Name = "dataGridViewTextBoxColumn3";
            this.dataGridViewTextBoxColumn3.ReadOnly = true;
            this.dataGridViewTextBoxColumn3.SortMode = DataGridViewColumnSortMode.NotSortable;
            this.dataGridViewTextBoxColumn3.Width = 0x8a;
            this.dataGridViewCheckBoxColumn1.HeaderText = "选择";
            this.dataGridViewCheckBoxColumn1.Name = "dataGridViewCheckBoxColumn1";
            this.dataGridViewCheckBoxColumn1.Resizable = DataGridViewTriState.True;
            this.dataGridViewCheckBoxColumn1.Width = 0x8a;
            base.AutoScaleMode = AutoScaleMode.None;
            base.ClientSize = new Size(620, 420);
            base.Controls.Add(this.btnCancel);
            base.Controls.Add(this.btnModifyItems);
            base.Controls.Add(this.txtNewSampleID);
            base.Controls.Add(this.lblOldIDContent);
            base.Controls.Add(this.lblOldIDTitle);
            base.Controls.Add(this.lblNewSampleID);
            base.Controls.Add(this.dgvItems);
            this.Font = new Font("微软雅黑", 12f);
            base.FormBorderStyle = FormBorderStyle.FixedSingle;
            base.MaximizeBox = false;
            this.MaximumSize = new Size(620, 420);
            base.MinimizeBox = false;
            base.Name = "ModifyNormalSampleIDForm";
            base.ShowInTaskbar = false;
            base.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "#修改样本编号";
            base.Controls.SetChildIndex(this.dgvItems, 0);
            base.Controls.SetChildIndex(this.lblNewSampleID, 0);
            base.Controls.SetChildIndex(this.lblOldIDTitle, 0);
            base.Controls.SetChildIndex(this.lblOldIDContent, 0);
            base.Controls.SetChildIndex(this.txtNewSampleID, 0);
            base.Controls.SetChildIndex(this.btnModifyItems, 0);
            base.Controls.SetChildIndex(this.btnCancel, 0);
            ((ISupportInitialize) this.dgvItems).EndInit();
            base.ResumeLayout(false);
            base.PerformLayout();
        }

        /// <summary>
        /// Cancel leaves srcDeleted as it is and sends nothing to the service.
        /// </summary>
        private void OnBtnCancelClick(object sender, EventArgs e)
        {
            base.DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// The finally block logs every click, including the early return and the no-selection
        /// path, where the ID is still empty and the result still Success.
        /// </summary>
        private void OnBtnModifyItemsClick(object sender, EventArgs e)
        {
            string newSampleID = string.Empty;
            ModifySampleIDResult result = ModifySampleIDResult.Success;
            try
            {
                if (!this.ValidateSelect())
                {
                    // The tip is placed at the checkbox column of the first row, pointing the user
                    // to where a selection is made.
                    MRMsgTipsHelp.Instance.ShowTips(this.dgvItems, this.colSelected.Index, 0, "IDS_NOTE_SELECT_TARGET_TEST");
                }
                else
                {
                    // Without a loaded sample there is no identifier to send, so the dialog stays
                    // open with no message.
                    if ((this.viewModel == null) || (this.viewModel.ViewModel == null))
                    {
                        return;
                    }
                    // Each entry holds one test ID, so the service receives one info per ticked
                    // row.
                    ModifySampleIDInfo[] modifyInfos = this.ModifyInfos.ToArray();
                    // Apart from the box's 20-character limit and ASCII-only input, the form does
                    // no format check; a bad number comes back as the SampleIDInvalid flag.
                    newSampleID = this.txtNewSampleID.Text;
                    // The result can combine flags, and the branches below test them with masks.
                    // For example, Fail|Delete masked with (Fail|Delete) is not equal to Fail, so
                    // it skips the failure branch, reaches the success path and sets srcDeleted.
                    result = ClientServiceOP.Instance.SampleManagerService.ModifyNormalSampleID(this.viewModel.ViewModel.Identifier, modifyInfos, newSampleID);
                    // The result is a flag set; the checks run in this order, so a format error
                    // hides any other flag and only the first match is shown.
                    if (ModifySampleIDResult.SampleIDInvalid == (result & ModifySampleIDResult.SampleIDInvalid))
                    {
                        MRMsgTipsHelp.Instance.ShowTips(this.txtNewSampleID, "IDS_INVALID_INPUT");
                        // Focus returns to the box so the number can be corrected and OK pressed
                        // again.
                        this.txtNewSampleID.Focus();
                    }
                    else if (ModifySampleIDResult.NotExist == (result & ModifySampleIDResult.NotExist))
                    {
                        // The service reports that the source sample no longer exists; the dialog
                        // stays open.
                        MRMsgTipsHelp.Instance.ShowTips(this.btnModifyItems, "IDS_NOTE_SAMPLE_WAS_DELETED");
                    }
                    else if ((ModifySampleIDResult.DestAudit == (result & ModifySampleIDResult.DestAudit)) || (ModifySampleIDResult.DestEditing == (result & ModifySampleIDResult.DestEditing)))
                    {
                        // A blocked target and an existing target share one message, with the new
                        // ID filled into it.
                        MRMsgTipsHelp.Instance.ShowTips(this.btnModifyItems, string.Format(ResManager.GetStrOrId("IDS_MODIFY_ID_ERR_TARGET_STATE_LIMIT"), newSampleID));
                    }
                    else if (ModifySampleIDResult.Fail == (result & (ModifySampleIDResult.Fail | ModifySampleIDResult.Delete)))
                    {
                        // A failure keeps the dialog open with its message, for another try or Cancel.
                        MRMsgTipsHelp.Instance.ShowTips(this.btnModifyItems, "IDS_FAIL");
                    }
                    else
                    {
                        //判断样本是否已经删除
                        if (ModifySampleIDResult.Delete == (result & ModifySampleIDResult.Delete))
                        {
                            // A deleted source sample still counts as success; it only reaches the
                            // caller through SrcDeleted.
                            this.srcDeleted = true;
                        }
                        // Setting DialogResult closes the modal dialog.
                        base.DialogResult = DialogResult.OK;
                    }
                }
            }
            finally
            {
                // The log shows the typed ID and the result only when the service was called;
                // otherwise it shows the starting values.
                TraceLogger.RecordInfo("ModifyNormalSampleIDForm.OnBtnModifyItemsClick:finished, newSampleID is {0}, result is {1}.", new object[] { newSampleID, result });
            }
        }

        /// <summary>
        /// The base texts are loaded first, then each caption is replaced by its resource string.
        /// The old-ID value label is left to SetData, and the input box keeps its text.
        /// </summary>
        public override void LoadCtrlsText()
        {
            base.LoadCtrlsText();
            this.Text = ResManager.GetStrOrId("IDS_MODIFY_SAMPLEID");
            this.colTestItem.HeaderText = ResManager.GetStrOrId("IDS_SET_PROJECT_TYPE_FILTER");
            this.colAnalyzeTime.HeaderText = ResManager.GetStrOrId("IDS_SAMPLE_TEST_TIME");
            this.colTubePos.HeaderText = ResManager.GetStrOrId("IDS_WLT_TUBEPOS");
            this.colSelected.HeaderText = ResManager.GetStrOrId("IDS_SET_SELECT");
            this.lblOldIDTitle.Text = ResManager.GetStrOrId("IDS_TITLE_SAMPLEID");
            this.btnModifyItems.Text = ResManager.GetStrOrId("IDS_OK");
            this.btnCancel.Text = ResManager.GetStrOrId("IDS_CANCEL");
            this.lblNewSampleID.Text = ResManager.GetStrOrId("IDS_MODIFY_NEW_SAMPLE_ID");
        }

        /// <summary>
        /// Lists only tests that have an analyse time; each row's Tag holds its TestID, which
        /// ModifyInfos reads back.
        /// </summary>
        public void SetData(SampleViewModel model)
        {
            this.viewModel = model;
            SampleModelDto sampleTests = (this.viewModel == null) ? null : this.viewModel.ViewModel;
            if (((this.viewModel != null) && (sampleTests != null)) && (sampleTests.SampleInfo != null))
            {
                // Replaces the designer placeholder with the current sample number shown above the
                // input box.
                this.lblOldIDContent.Text = this.viewModel.ViewModel.SampleInfo.SampleID;
                AnalyzeTestModel[] modelTests = sampleTests.GetAnalyzeModelTests();
                if ((modelTests != null) && (modelTests.Length > 0))
                {
                    // Tests without an analyse time are left out, so AnalyseTime.Value below
                    // always has a value.
                    var filterTest = from t in modelTests where t.AnalyseTime.HasValue select t;
                    // Rows are appended without clearing the grid first, so each call to SetData
                    // adds its tests after any rows already listed.
                    foreach (AnalyzeTestModel testModel in filterTest)
                    {
                        // The checkbox starts as a bool false, since ValidateSelect and
                        // ModifyInfos cast the cell value to bool.
                        int addedRow = this.dgvItems.Rows.Add(new object[] { testModel.AnalyseModeText, UIHelper.SwitchDateTimeFormat(testModel.AnalyseTime.Value, false), UIHelper.GetTubePosString(testModel.TubePosition), false });
                        this.dgvItems.Rows[addedRow].Tag = testModel.TestID;
                    }
                    // With one row, it is checked in advance, so OK works without ticking it.
                    if (1 == this.dgvItems.RowCount)
                    {
                        this.dgvItems[this.colSelected.Index, 0].Value = true;
                    }
                }
            }
        }

        /// <summary>
        /// True as soon as any row is checked; false for an empty grid.
        /// </summary>
        public bool ValidateSelect()
        {
            foreach (DataGridViewRow row in this.dgvItems.Rows)
            {
                // Reads the cell by column name. Every row starts with a bool from SetData, so the
                // cast only sees true or false.
                bool isChecked = (bool) row.Cells[this.colSelected.Name].Value;
                if (isChecked)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Returns the report list of SimpleReportOperateTarget.All; nothing in this form reads it.
        /// </summary>
        public List<ReportType> Reports
        {
            get
            {
                return SimpleReportOperateTarget.All.Reports;
            }
        }

        /// <summary>
        /// Meaningful after the dialog closes with OK; after Cancel or before any click it is
        /// false.
        /// </summary>
        public bool SrcDeleted
        {
            get
            {
                return this.srcDeleted;
            }
        }

        /// <summary>
        /// One entry per checked row, each holding a single test ID; empty when nothing is checked.
        /// </summary>
        private List<ModifySampleIDInfo> ModifyInfos
        {
            get
            {
                List<ModifySampleIDInfo> modifyInfos = new List<ModifySampleIDInfo>();
                bool isSelected = false;
                foreach (DataGridViewRow row in this.dgvItems.Rows)
                {
                    isSelected = (bool) row.Cells[this.colSelected.Name].Value;
                    if (isSelected)
                    {
                        ModifySampleIDInfo info = new ModifySampleIDInfo();
                        // The Tag holds the TestID that SetData stored, and ToString gives the
                        // string form the service expects.
                        string identifier = row.Tag.ToString();
                        // One single-item list per row, so two ticked rows give two infos with one
                        // ID each, not one info with two IDs.
                        info.TestIDs = (new string[] { identifier }).ToList();
                        modifyInfos.Add(info);
                    }
                }
                return modifyInfos;
            }
        }
    }
}
