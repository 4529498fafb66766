/*
 * Shows research results for blood routine tests: a parameter grid sits above an RBC graph, with a
 * second graph and a reference-result button below. LoadResultControl builds a six-row table
 * inside the splitter's second panel. UpdateGraphic later resizes that table's RBC rows using the
 * current sample's blood routine test. UpdateGraphic reads RowStyles by index, so it depends on
 * the row order set up in LoadResultControl.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Quavito.Hematology.CustomControls;
using Quavito.Hematology.PublicControls;
using System.Drawing;
using Quavito.Hematology.Utility;

using Quavito.Hematology.CommonTypes;
namespace LabXpertDmuClient
{
    using Quavito.Hematology.LabXpertServices;
    /// <summary>
    /// 科研图像窗口
    /// </summary>
    public class ResearchResultPanel : ReportResultPanel
    {
        public override List<ReportType> RemarkReportTypes
        {
            // Returns a fresh single-item list on every read, so callers can change it without
            // affecting later reads.
            get { return new List<ReportType>() { ReportType.BloodRoutine }; }
        }
        private Rectangle lastBounds = Rectangle.Empty;

        GraphicCtrlExt graphicCtrlExt = new GraphicCtrlExt();

        GraphicCtrlRbc graphicCtrlRbc = new GraphicCtrlRbc();

        MRTableLayoutPanel tbPanel = new MRTableLayoutPanel();

        MRPlainButton btnShowRef = new MRPlainButton();

        public ResearchResultPanel()
        {
        }

        /// <summary>
        /// 初始化实例
        /// </summary>
        /// <param name="srcReportTarget"></param>
        public ResearchResultPanel(IReportOperateTarget srcReportTarget)
            : this()
        {
            this.reportTarget = srcReportTarget;
        }

        protected override void LoadResultControl()
        {

            ParamResult = new ResearchResultControl();
            ParamResult.ReportTarget = SimpleReportOperateTarget.BloodRoutine;
            ParamResult.Dock = DockStyle.Fill;

            graphicCtrlRbc.Dock = DockStyle.Fill;

            btnShowRef.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            btnShowRef.ForeColor = LabXpertColorTable.Instance.PlainButtonForeColor;
            btnShowRef.FlatAppearance.CheckedBackColor = LabXpertColorTable.Instance.HistoryBtnColorFocus;
            btnShowRef.FlatAppearance.MouseDownBackColor = LabXpertColorTable.Instance.HistoryBtnColorPress;
            btnShowRef.FlatAppearance.MouseOverBackColor = LabXpertColorTable.Instance.HistoryBtnColorFloat;
            btnShowRef.Size = new Size(180, 34);
            btnShowRef.Text = ResManager.GetStrOrId("IDS_REFERENCE_RESULT");
            btnShowRef.Click += new EventHandler(OnBtnShowRefClick);

            int panelOffsetHeight = 55;
            //tbPanel设置间隔
            tbPanel.Dock = DockStyle.Fill;
            tbPanel.Margin = new Padding(0);
            tbPanel.Padding = new Padding(0);
            // The first column is as wide as graphicCtrlExt, and the second takes the remaining
            // width. Row 0 stretches for the parameters. Rows 1 and 3 are 8-pixel gaps, and row 2
            // holds the RBC graph.
            tbPanel.ColumnCount = 2;
            tbPanel.ColumnStyles.Add(new ColumnStyle(System.Windows.Forms.SizeType.Absolute, graphicCtrlExt.Width));//此处设置随动图宽度
            tbPanel.ColumnStyles.Add(new ColumnStyle(System.Windows.Forms.SizeType.Percent, 100));
            tbPanel.RowCount = 6;
            tbPanel.RowStyles.Add(new RowStyle(System.Windows.Forms.SizeType.Percent, 100));
            tbPanel.RowStyles.Add(new RowStyle(System.Windows.Forms.SizeType.Absolute, 8));
            tbPanel.RowStyles.Add(new RowStyle(System.Windows.Forms.SizeType.Absolute, graphicCtrlRbc.Height));
            tbPanel.RowStyles.Add(new RowStyle(System.Windows.Forms.SizeType.Absolute, 8));
            // The graph's height is split across rows 4 and 5, with 55 pixels in row 5, so both
            // rows together equal graphicCtrlExt.Height.
            tbPanel.RowStyles.Add(new RowStyle(System.Windows.Forms.SizeType.Absolute, graphicCtrlExt.Height - panelOffsetHeight));//此处设置随动图高度
            tbPanel.RowStyles.Add(new RowStyle(System.Windows.Forms.SizeType.Absolute, panelOffsetHeight));
            //需要考虑随动图和红细胞参数高度, 参考Client\Control\ReportPrintResultPanel.cs
            tbPanel.Controls.Add(ParamResult, 0, 0);
            tbPanel.SetColumnSpan(ParamResult, 2);
            tbPanel.Controls.Add(graphicCtrlRbc, 0, 2);
            tbPanel.SetColumnSpan(graphicCtrlRbc, 2);
            tbPanel.Controls.Add(graphicCtrlExt, 0, 4);
            tbPanel.SetRowSpan(graphicCtrlExt, 2);//这里占两行, 这样下一行 btnShowRef 才会紧贴随动图
            tbPanel.Controls.Add(btnShowRef, 1, 5);
            // The table is added only to the base class's splitter panel, not to this control
            // directly.
            baseInfoSplitterContainer.Panel2.Controls.Add(tbPanel);
        }
        protected override void UpdateGraphic()
        {
            base.UpdateGraphic();
            SampleModelDto sampleViewModel = SampleModel == null ? null : SampleModel.ViewModel;
            TestModel bloodRoutineTestModel = sampleViewModel == null ? null : sampleViewModel.GetReportCurrentTest(ReportType.BloodRoutine);
            // When there is no sample, no blood routine test, or no graph type list, the RBC row
            // keeps whatever size and visibility it had before.
            if (bloodRoutineTestModel != null && bloodRoutineTestModel.GraphDataTypes != null)
            {
                graphicCtrlRbc.Visible = bloodRoutineTestModel.GraphDataTypes.Contains(GraphDataType.RbcVhf) || bloodRoutineTestModel.GraphDataTypes.Contains(GraphDataType.Rbc);
                if (graphicCtrlRbc.Visible)
                {
                    // Indices 2 and 3 are the RBC graph row and the gap beneath it. Setting both
                    // to 0 collapses the space when neither Rbc nor RbcVhf data exists.
                    tbPanel.RowStyles[2].Height = graphicCtrlRbc.Height;
                    tbPanel.RowStyles[3].Height = 8;
                }
                else
                {
                    tbPanel.RowStyles[2].Height = 0;
                    tbPanel.RowStyles[3].Height = 0;
                }
            }
            // graphicCtrlExt is hidden on every update, but its rows keep their size.
            graphicCtrlExt.Visible = false;
            // Called even when bloodRoutineTestModel is null.
            graphicCtrlRbc.UpdateGraph(bloodRoutineTestModel, SampleModel);
            this.SetRefResultButtonVisible(bloodRoutineTestModel);
        }

        private void OnBtnShowRefClick(object sender, EventArgs e)
        {
            // The dialog is modal to this panel and is disposed once it closes.
            using (ReferenceParamForm refForm = new ReferenceParamForm(SimpleReportOperateTarget.BloodRoutine))
            {
                refForm.SetModel(this.SampleModel);
                refForm.ShowDialog(this);
            }
        }

        private void SetRefResultButtonVisible(TestModel bloodRoutineTestModel)
        {
            // Ignores the test model and hides the button on every call.
            this.btnShowRef.Visible = false;
        }
    }
}
