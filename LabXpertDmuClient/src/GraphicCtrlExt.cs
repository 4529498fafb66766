/*
 * Shows a test result's PLT-O and RET-EXT scatter images side by side in a control held at 316 by
 * 180, or a titled empty panel when neither can be shown. UpdateGraph reads the model's image
 * bytes and its list of graph types. It renders each image that is present, hides and clears each
 * that is not, and then brings either the table or the empty panel to the front. Both graph
 * controls send clicks to one handler, which opens a zoomed view. InitializeComponent must build
 * the layout before the constructor wires those clicks.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Quavito.Hematology.CustomControls;
using Quavito.Hematology.LabXpertServices;
using Quavito.Hematology.PublicControls;
using Quavito.Hematology.Utility;

namespace LabXpertDmuClient
{
    /// <summary>
    /// 自定义图形控件
    /// </summary>
    public class GraphicCtrlExt : MRUserControl
    {
        /// <summary>
        /// The two graph panels sit in a three-column table (50%, a 5 px gap, 50%). tableLayout and
        /// tcEmpty are both docked Fill in the same parent, so only the one last brought to front
        /// is seen.
        /// </summary>
        private IContainer components;
        private MRTableLayoutPanel tableLayout;
        private TitleContainer tcscatterRetExt;
        private ScatterGraphCtrl2D scatterRetExt;
        private TitleContainer tcscatterPltO;
        private ScatterGraphCtrl2D scatterPltO;
        private TitleContainer tcEmpty;

        public GraphicCtrlExt()
        {
            InitializeComponent();

            // Wired after InitializeComponent because the graph controls do not exist before it
            // runs. Both graphs share one click handler.
            scatterPltO.MouseClick += new MouseEventHandler(this.OnGraphicClick);
            scatterRetExt.MouseClick += new MouseEventHandler(this.OnGraphicClick);
        }

        public override void LoadCtrlsText()
        {
            base.LoadCtrlsText();

            // Replaces the designer title of the placeholder each time control texts are loaded.
            tcEmpty.Title = ResManager.GetStrOrId("IDS_SAMPLE_GRAPH");
        }

        /// <summary>
        /// AllGraphics is read as a map from graph type to encoded image bytes. For example,
        /// suppose GraphDataTypes holds only RetExt and AllGraphics has a RetExt entry. Then the
        /// RET-EXT panel is shown and rendered, the PLT-O panel is hidden and cleared, and the
        /// table comes to the front.
        /// </summary>
        public void UpdateGraph(TestModel testModel)
        {
            // A null testModel gives null for both values and falls through to the placeholder
            // branch.
            var graphs = (null == testModel) ? null : testModel.AllGraphics;
            var graphDataTypes = (null == testModel) ? null : testModel.GraphDataTypes;

            // The table is shown only when both collections exist and at least one of the two
            // scatter types is listed. Otherwise both graphs are cleared and the placeholder
            // covers the table.
            if (null != graphDataTypes && null != graphs 
                && (graphDataTypes.Contains(GraphDataType.PltO) || graphDataTypes.Contains(GraphDataType.RetExt)))
            {
                // A type listed in GraphDataTypes but missing from AllGraphics has its panel
                // hidden and its graph cleared, not rendered.
                if (graphDataTypes.Contains(GraphDataType.PltO) && graphs.ContainsKey(GraphDataType.PltO))
                {
                    // GDI+ reads the stream for as long as the image lives, so the stream is left open.
                    Image image = Image.FromStream(new MemoryStream(graphs[GraphDataType.PltO]));
                    tcscatterPltO.Visible = true;
                    scatterPltO.Render(image);
                }
                else
                {
                    tcscatterPltO.Visible = false;
                    scatterPltO.Initialize();
                }

                if (graphDataTypes.Contains(GraphDataType.RetExt) && graphs.ContainsKey(GraphDataType.RetExt))
                {
                    // GDI+ reads the stream for as long as the image lives, so the stream is left open.
                    Image image = Image.FromStream(new MemoryStream(graphs[GraphDataType.RetExt]));
                    tcscatterRetExt.Visible = true;
                    scatterRetExt.Render(image);
                }
                else
                {
                    tcscatterRetExt.Visible = false;
                    scatterRetExt.Initialize();
                }

                // Brings the table over the placeholder, even when both panels ended up hidden.
                tableLayout.BringToFront();
            }
            else
            {
                scatterRetExt.Initialize();
                scatterPltO.Initialize();
                tcEmpty.BringToFront();
            }
        }

        /// <summary>
        /// Both scatter graphs route their MouseClick here, so the sender identifies which graph
        /// was clicked.
        /// </summary>
        private void OnGraphicClick(object sender, MouseEventArgs e)
        {
            // Only a left click opens the zoom view. Other buttons are ignored.
            if (e.Button != MouseButtons.Left)
            {
                return;
            }

            if (sender is ScatterGraphCtrl2D)
            {
                // The clicked control itself is passed on, so the zoom view opens for whichever of
                // the two graphs raised the click.
                UIHelper.Show2DZoomScattergram(sender as ScatterGraphCtrl2D);
            }
            else
            {
                return;
            }
        }

        protected override void Dispose(bool disposing)
        {
            // Designer components are released only on an explicit dispose, while the base call
            // runs in both cases.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary>
        /// RET-EXT goes in column 0 and PLT-O in column 2, with the 5 px column empty between them.
        /// Each scatter control is 150 by 150, and equal minimum and maximum sizes fix the whole
        /// control at 316 by 180.
        /// </summary>
        private void InitializeComponent()
        {
            this.tableLayout = new Quavito.Hematology.PublicControls.MRTableLayoutPanel();
            this.tcscatterPltO = new Quavito.Hematology.CustomControls.TitleContainer();
            this.scatterPltO = new Quavito.Hematology.CustomControls.ScatterGraphCtrl2D();
            this.tcscatterRetExt = new Quavito.Hematology.CustomControls.TitleContainer();
            this.scatterRetExt = new Quavito.Hematology.CustomControls.ScatterGraphCtrl2D();
            this.tcEmpty = new Quavito.Hematology.CustomControls.TitleContainer();
            this.tableLayout.SuspendLayout();
            this.tcscatterPltO.SuspendLayout();
            this.tcscatterRetExt.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayout
            // 
            this.tableLayout.ColumnCount = 3;
            this.tableLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 5F));
            this.tableLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayout.Controls.Add(this.tcscatterPltO, 2, 0);
            this.tableLayout.Controls.Add(this.tcscatterRetExt, 0, 0);
            this.tableLayout.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayout.Location = new System.Drawing.Point(0, 0);
            this.tableLayout.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayout.Name = "tableLayout";
            this.tableLayout.RowCount = 1;
            this.tableLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayout.Size = new System.Drawing.Size(316, 180);
            this.tableLayout.TabIndex = 8;
            // 
            // tcscatterPltO
            // 
            this.tcscatterPltO.BackColor = System.Drawing.Color.White;
            this.tcscatterPltO.Controls.Add(this.scatterPltO);
            this.tcscatterPltO.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tcscatterPltO.Location = new System.Drawing.Point(160, 0);
            this.tcscatterPltO.Margin = new System.Windows.Forms.Padding(0);
            this.tcscatterPltO.Name = "tcscatterPltO";
            this.tcscatterPltO.Size = new System.Drawing.Size(156, 180);
            this.tcscatterPltO.TabIndex = 5;
            this.tcscatterPltO.Title = "PLT-O";
            // 
            // scatterPltO
            // 
            this.scatterPltO.CoordAxisColor = System.Drawing.Color.White;
            this.scatterPltO.CoordBackColor = System.Drawing.Color.Black;
            this.scatterPltO.CoordBackImage = null;
            this.scatterPltO.CoordMargin = new System.Windows.Forms.Padding(10, 12, 12, 10);
            this.scatterPltO.CoordScaleFont = new System.Drawing.Font("Arial", 7F);
            this.scatterPltO.CoordScaleLineLen = 4;
            this.scatterPltO.CoordTextColor = System.Drawing.Color.White;
            this.scatterPltO.CoordTitle = "PLT-O";
            this.scatterPltO.CoordTitleFont = new System.Drawing.Font("Arial", 10F);
            this.scatterPltO.CoordXunit = "SS";
            this.scatterPltO.CoordYunit = "FS";
            this.scatterPltO.IscolorfulPrint = true;
            this.scatterPltO.Isprint = false;
            this.scatterPltO.Location = new System.Drawing.Point(3, 27);
            this.scatterPltO.Name = "scatterPltO";
            this.scatterPltO.ParasVer = Quavito.Hematology.CustomControls.ParaSeqVer.BC6800ParaV1;
            this.scatterPltO.ScatterType = Quavito.Hematology.CustomControls.DataName.PltO;
            this.scatterPltO.Size = new System.Drawing.Size(150, 150);
            this.scatterPltO.TabIndex = 0;
            // 
            // tcscatterRetExt
            // 
            this.tcscatterRetExt.BackColor = System.Drawing.Color.White;
            this.tcscatterRetExt.Controls.Add(this.scatterRetExt);
            this.tcscatterRetExt.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tcscatterRetExt.Location = new System.Drawing.Point(0, 0);
            this.tcscatterRetExt.Margin = new System.Windows.Forms.Padding(0);
            this.tcscatterRetExt.Name = "tcscatterRetExt";
            this.tcscatterRetExt.Size = new System.Drawing.Size(155, 180);
            this.tcscatterRetExt.TabIndex = 4;
            this.tcscatterRetExt.Title = "RET-EXT";
            // 
            // scatterRetExt
            // 
            this.scatterRetExt.CoordAxisColor = System.Drawing.Color.White;
            this.scatterRetExt.CoordBackColor = System.Drawing.Color.Black;
            this.scatterRetExt.CoordBackImage = null;
            this.scatterRetExt.CoordMargin = new System.Windows.Forms.Padding(10, 12, 12, 10);
            this.scatterRetExt.CoordScaleFont = new System.Drawing.Font("Arial", 7F);
            this.scatterRetExt.CoordScaleLineLen = 4;
            this.scatterRetExt.CoordTextColor = System.Drawing.Color.White;
            this.scatterRetExt.CoordTitle = "RET-EXT";
            this.scatterRetExt.CoordTitleFont = new System.Drawing.Font("Arial", 10F);
            this.scatterRetExt.CoordXunit = "SS";
            this.scatterRetExt.CoordYunit = "FL";
            this.scatterRetExt.IscolorfulPrint = true;
            this.scatterRetExt.Isprint = false;
            this.scatterRetExt.Location = new System.Drawing.Point(3, 27);
            this.scatterRetExt.Name = "scatterRetExt";
            this.scatterRetExt.ParasVer = Quavito.Hematology.CustomControls.ParaSeqVer.BC6800ParaV1;
            this.scatterRetExt.ScatterType = Quavito.Hematology.CustomControls.DataName.RetExt;
            this.scatterRetExt.Size = new System.Drawing.Size(150, 150);
            this.scatterRetExt.TabIndex = 0;
            // 
            // tcEmpty
            // 
            this.tcEmpty.BackColor = System.Drawing.Color.White;
            this.tcEmpty.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tcEmpty.Location = new System.Drawing.Point(0, 0);
            this.tcEmpty.Margin = new System.Windows.Forms.Padding(0);
            this.tcEmpty.Name = "tcEmpty";
            this.tcEmpty.Size = new System.Drawing.Size(316, 180);
            this.tcEmpty.TabIndex = 9;
            this.tcEmpty.Title = "#图形";
            // 
            // GraphicCtrlExt
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.tableLayout);
            this.Controls.Add(this.tcEmpty);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.MaximumSize = new System.Drawing.Size(316, 180);
            this.MinimumSize = new System.Drawing.Size(316, 180);
            this.Name = "GraphicCtrlExt";
            this.Size = new System.Drawing.Size(316, 180);
            this.tableLayout.ResumeLayout(false);
            this.tcscatterPltO.ResumeLayout(false);
            this.tcscatterRetExt.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
