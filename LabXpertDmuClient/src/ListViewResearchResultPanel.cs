/*
 * Extends the report result panel with a blood-routine layout: a research result grid on top, an
 * RBC/PLT graph beneath it, and an extended graph with a reference-result button at the bottom.
 * The LoadResultControl override runs from the base constructor, and this works because the graph,
 * table and button fields are created by field initializers, which run before any base
 * constructor. Each refresh takes the current blood-routine test from the view model and collapses
 * the RBC/PLT rows when the test has neither graph type. It then passes the test to both graphs,
 * and the button opens a modal reference dialog for the same model.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Quavito.Hematology.PublicControls;
using Quavito.Hematology.LabXpertServices;
using System.Drawing;
using Quavito.Hematology.Utility;
using ReportType = Quavito.Hematology.CommonTypes.ReportType;

namespace LabXpertDmuClient
{
    public class ListViewResearchResultPanel : ListViewReportResultPanel
    {
        private IReportOperateTarget reportTarget;


        /// <summary>
        /// 构造函数
        /// </summary>
        public ListViewResearchResultPanel()
        {
            // The implicit base constructor chain has already built the layout and called
            // LoadResultControl by now, so this InitializeComponent only creates the components
            // container.
            this.InitializeComponent();
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="srcReportTarget">报告页面类型</param>
        public ListViewResearchResultPanel(IReportOperateTarget srcReportTarget)
            :this()
        {
            this.reportTarget = srcReportTarget;
        }
        protected override void LoadResultControl()
        {
            this.ParamResult = new ResearchResultControl();
            this.ParamResult.Dock = DockStyle.Fill;
            // The target is fixed to blood routine and is not taken from the constructor argument.
            this.ParamResult.ReportTarget = SimpleReportOperateTarget.BloodRoutine;
            this.graphicCtrlRbc.Dock = DockStyle.Fill;

            this.btnShowRef.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            btnShowRef.ForeColor = LabXpertColorTable.Instance.PlainButtonForeColor;
            btnShowRef.FlatAppearance.CheckedBackColor = LabXpertColorTable.Instance.HistoryBtnColorFocus;
            btnShowRef.FlatAppearance.MouseDownBackColor = LabXpertColorTable.Instance.HistoryBtnColorPress;
            btnShowRef.FlatAppearance.MouseOverBackColor = LabXpertColorTable.Instance.HistoryBtnColorFloat;
            btnShowRef.Size = new Size(180, 34);
            btnShowRef.Text = ResManager.GetStrOrId("IDS_REFERENCE_RESULT");
            this.btnShowRef.Click += new EventHandler(this.OnBtnShowRefClick);

            int btnHeight = 55;

            this.tbPanel.Dock = DockStyle.Fill;
            this.tbPanel.Margin = new Padding(0,0,0,0);
            this.tbPanel.Padding = new Padding(0, 0, 0, 0);
            this.tbPanel.ColumnCount = 2;
            float extWidth = this.graphicCtrlExt.Width;
            // The first column is exactly as wide as the extended graph; the second takes the
            // remaining width, where the top-right anchored button sits.
            this.tbPanel.ColumnStyles.Add(new ColumnStyle(System.Windows.Forms.SizeType.Absolute, extWidth));
            this.tbPanel.ColumnStyles.Add(new ColumnStyle(System.Windows.Forms.SizeType.Percent, 100f));
            this.tbPanel.RowCount = 6;
            tbPanel.RowStyles.Add(new RowStyle(System.Windows.Forms.SizeType.Percent, 100f));
            tbPanel.RowStyles.Add(new RowStyle(System.Windows.Forms.SizeType.Absolute, 8f));
            tbPanel.RowStyles.Add(new RowStyle(System.Windows.Forms.SizeType.Absolute, graphicCtrlRbc.Height));
            tbPanel.RowStyles.Add(new RowStyle(System.Windows.Forms.SizeType.Absolute, 8f));
            // Rows 4 and 5 add up to the height of the extended graph, which spans both. For a
            // 200-pixel graph, row 4 is 145 and row 5 is 55, and the button shares row 5 in the
            // second column.
            tbPanel.RowStyles.Add(new RowStyle(System.Windows.Forms.SizeType.Absolute,(this.graphicCtrlExt.Height - btnHeight)));

            tbPanel.RowStyles.Add(new RowStyle(System.Windows.Forms.SizeType.Absolute, btnHeight));

            this.tbPanel.Controls.Add(this.ParamResult, 0, 0);
            // The grid and the RBC graph span both columns; only the bottom rows are split between
            // the extended graph and the button. Row 0 gets whatever height the fixed rows leave.
            this.tbPanel.SetColumnSpan(this.ParamResult, 2);

            this.tbPanel.Controls.Add(this.graphicCtrlRbc, 0, 2);
            this.tbPanel.SetColumnSpan(this.graphicCtrlRbc, 2);
            
            this.tbPanel.Controls.Add(this.graphicCtrlExt, 0, 4);
            this.tbPanel.SetRowSpan(this.graphicCtrlExt, 2);

            this.tbPanel.Controls.Add(this.btnShowRef, 1, 5); 
            this.mainLayoutPanel.Controls.Add(this.tbPanel,1,1);
        }

        private void OnBtnShowRefClick(object sender, EventArgs e)
        {
            // The dialog is modal to this panel, and the using block disposes it once it closes.
            using (ReferenceParamForm form = new ReferenceParamForm(SimpleReportOperateTarget.BloodRoutine))
            {
                form.SetModel(this.SampleModel);
                form.ShowDialog(this);
            }
        }

        protected override void UpdateGraphic()
        {
            SampleModelDto sample = (this.SampleModel == null) ? null : this.SampleModel.ViewModel;
                    // A missing link anywhere in the chain (no model, no view model, no current
                    // blood-routine test) leaves the test null.
                    TestModel currentBloodRoutineTestModel = (sample == null) ? null : sample.GetReportCurrentTest(ReportType.BloodRoutine);
                    
            //RBC&PLT 图
            if (currentBloodRoutineTestModel != null && currentBloodRoutineTestModel.GraphDataTypes != null)
            {
                 this.graphicCtrlRbc.Visible = currentBloodRoutineTestModel.GraphDataTypes.Contains(GraphDataType.Rbc) || currentBloodRoutineTestModel.GraphDataTypes.Contains(GraphDataType.Plt);

                if (graphicCtrlRbc.Visible)
                {

                    tbPanel.RowStyles[2].Height = (float)graphicCtrlRbc.Height;
                    tbPanel.RowStyles[3].Height = 8f;
                }
                else
                {
                    // Collapsing the graph row and the gap above it to zero hands their height to
                    // the 100 percent row holding the grid.
                    tbPanel.RowStyles[2].Height = 0;
                    tbPanel.RowStyles[3].Height = 0;
                }
            }

            // Both graphs are updated even when the test is null.
            this.graphicCtrlExt.UpdateGraph(currentBloodRoutineTestModel);

            this.graphicCtrlRbc.UpdateGraph(currentBloodRoutineTestModel,SampleModel);
            this.SetRefResultButtonVisible(currentBloodRoutineTestModel);
        }

        private void SetRefResultButtonVisible(TestModel bloodRoutineTestModel)
        {
            this.btnShowRef.Visible = bloodRoutineTestModel != null;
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

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
        }

        #endregion

        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private GraphicCtrlExt graphicCtrlExt = new GraphicCtrlExt();
        private GraphicCtrlRbc graphicCtrlRbc = new GraphicCtrlRbc();
        private MRTableLayoutPanel tbPanel = new MRTableLayoutPanel();
        private MRPlainButton btnShowRef = new MRPlainButton();
    }
}
