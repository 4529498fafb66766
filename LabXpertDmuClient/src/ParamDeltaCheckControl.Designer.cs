using Quavito.Hematology.Applications;
using Quavito.Hematology.CommonTypes;
namespace LabXpertDmuClient
{
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Windows.Forms;
    using Quavito.Hematology.LabXpertServices;
    using Quavito.Hematology.PublicControls;
    using ChangeType = Quavito.Hematology.CommonTypes.ChangeType;

    public partial class ParamDeltaCheckControl
    {
        private IContainer components;

        private SetupDataGridView dgvList;
        private DataGridViewTextBoxColumn colName;
        private DGVTextBoxColumn colTimeRange;
        private DataGridViewComboBoxColumn colChangeType;
        private DGVTextBoxColumn colAbsValue;
        private DGVTextBoxColumn colPerValue;
        private DGVTextBoxColumn colComments;
        private DataGridViewTextBoxColumn colUsedRate;
        private DataGridViewTextBoxColumn colPassRate;
        private Dictionary<string, ChangeType> changeTypeStr2Enum = InitChangeTypeStrDic();
        private ParamDeltaCheckModel lastParamDeltaCheckModel;
        private List<ParamDeltaCheckModel> curList = new List<ParamDeltaCheckModel>();
        private Dictionary<RuleParamGroup, string[]> supportParamters;
        private bool includeCrp = true;


        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ParamDeltaCheckControl));
            this.dgvList = new SetupDataGridView();
            this.colName = new DataGridViewTextBoxColumn();
            this.colTimeRange = new DGVTextBoxColumn();
            this.colChangeType = new DataGridViewComboBoxColumn();
            this.colAbsValue = new DGVTextBoxColumn();
            this.colPerValue = new DGVTextBoxColumn();
            this.colComments = new DGVTextBoxColumn();
            this.colUsedRate = new DataGridViewTextBoxColumn();
            this.colPassRate = new DataGridViewTextBoxColumn();
            ((ISupportInitialize)(this.dgvList)).BeginInit();
            this.SuspendLayout();
            // 
            // dgvList
            // 
            resources.ApplyResources(this.dgvList, "dgvList");
            this.dgvList.AllowUserToAddRows = false;
            this.dgvList.AllowUserToDeleteRows = false;
            this.dgvList.Columns.AddRange(new DataGridViewColumn[] {
            this.colName,
            this.colTimeRange,
            this.colChangeType,
            this.colAbsValue,
            this.colPerValue,
            this.colComments,
            this.colUsedRate,
            this.colPassRate});
            this.dgvList.CrossHeadText = null;
            this.dgvList.EditMode = DataGridViewEditMode.EditOnEnter;
            this.dgvList.Identifier = null;
            this.dgvList.MultiSelect = false;
            this.dgvList.Name = "dgvList";
            this.dgvList.PageRepeatPrint = false;
            this.dgvList.PrintId = null;
            this.dgvList.RowHeadersVisible = false;
            this.dgvList.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.dgvList.ShowCellToolTips = true;
            this.dgvList.VirtualModeSortedColumn = null;
            this.dgvList.VirtualModeSortOrder = SortOrder.None;
            // 
            // colName
            // 
            resources.ApplyResources(this.colName, "colName");
            this.colName.Name = "colName";
            this.colName.ReadOnly = true;
            this.colName.SortMode = DataGridViewColumnSortMode.NotSortable;
            // 
            // colTimeRange
            // 
            this.colTimeRange.AdvancedProperty.DecimalDigits = 0;
            this.colTimeRange.AdvancedProperty.InputType = InputControl.DigitalOnly;
            this.colTimeRange.AdvancedProperty.Minvalue = 1D;
            resources.ApplyResources(this.colTimeRange, "colTimeRange");
            this.colTimeRange.Name = "colTimeRange";
            this.colTimeRange.Resizable = DataGridViewTriState.True;
            this.colTimeRange.SortMode = DataGridViewColumnSortMode.NotSortable;
            // 
            // colChangeType
            // 
            this.colChangeType.DisplayStyle = DataGridViewComboBoxDisplayStyle.ComboBox;
            resources.ApplyResources(this.colChangeType, "colChangeType");
            this.colChangeType.Name = "colChangeType";
            this.colChangeType.DropDownWidth = 100;
            // 
            // colAbsValue
            // 
            this.colAbsValue.AdvancedProperty.InputType = InputControl.DigitalOnly;
            this.colAbsValue.AdvancedProperty.Minvalue = 0D;
            resources.ApplyResources(this.colAbsValue, "colAbsValue");
            this.colAbsValue.Name = "colAbsValue";
            this.colAbsValue.Resizable = DataGridViewTriState.True;
            this.colAbsValue.SortMode = DataGridViewColumnSortMode.NotSortable;
            this.colAbsValue.Width = 75;
            // 
            // colPerValue
            // 
            this.colPerValue.AdvancedProperty.InputType = InputControl.DigitalOnly;
            this.colPerValue.AdvancedProperty.Minvalue = 0D;
            resources.ApplyResources(this.colPerValue, "colPerValue");
            this.colPerValue.Name = "colPerValue";
            this.colPerValue.SortMode = DataGridViewColumnSortMode.NotSortable;
            this.colPerValue.Width = 75;
            // 
            // colComments
            // 
            this.colComments.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            resources.ApplyResources(this.colComments, "colComments");
            this.colComments.Name = "colComments";
            this.colComments.SortMode = DataGridViewColumnSortMode.NotSortable;
            // 
            // colUsedRate
            // 
            this.colUsedRate.FillWeight = 80F;
            resources.ApplyResources(this.colUsedRate, "colUsedRate");
            this.colUsedRate.Name = "colUsedRate";
            this.colUsedRate.ReadOnly = true;
            this.colUsedRate.SortMode = DataGridViewColumnSortMode.NotSortable;
            // 
            // colPassRate
            // 
            this.colPassRate.FillWeight = 80F;
            resources.ApplyResources(this.colPassRate, "colPassRate");
            this.colPassRate.Name = "colPassRate";
            this.colPassRate.ReadOnly = true;
            this.colPassRate.SortMode = DataGridViewColumnSortMode.NotSortable;
            // 
            // ParamDeltaCheckControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.None;
            this.Controls.Add(this.dgvList);
            this.Name = "ParamDeltaCheckControl";
            ((ISupportInitialize)(this.dgvList)).EndInit();
            this.ResumeLayout(false);

        }

    }
}
