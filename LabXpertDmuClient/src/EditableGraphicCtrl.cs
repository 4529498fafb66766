/*
 * Shows a sample's histogram and scattergram images in a grid and opens zoomed views when they are
 * clicked. UpdateGraph reads the image bytes from a TestModel and fills three histogram slots and
 * six scatter slots in a fixed order. It hides the slots it does not use, then rebuilds the
 * table's columns and rows so the shown graphs pack together, histograms first. Each slot's Tag
 * records the data type it is showing, and the click handlers read that Tag back to choose what to
 * open. Width, column count and auto-height settings only take effect on the next UpdateGraph.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Quavito.Hematology.CustomControls;
using Quavito.Hematology.LabXpertServices;
using Quavito.Hematology.PublicControls;
using Quavito.Hematology.Utility;
using Quavito.Hematology.Logger;
using ItemType = Quavito.Hematology.CommonTypes.ItemType;

namespace LabXpertDmuClient
{
    public partial class EditableGraphicCtrl : MRUserControl
    {
        #region Fields

        /// <summary>
        /// Height of the empty spacer row that UpdateGraph inserts between two rows of graphs.
        /// </summary>
        private const int mapRowInterval = 8;
        /// <summary>
        /// Width of the spacer column between two graph columns, so graph k sits in table column
        /// k*2.
        /// </summary>
        private const int mapColInterval = 5;
        /// <summary>
        /// Number of graph columns per row; UpdateGraph divides by it and takes the remainder to
        /// place each graph.
        /// </summary>
        private int columnCnt = 2;
        /// <summary>
        /// Width of each graph column built by UpdateGraph; SetGraphWidth changes it.
        /// </summary>
        private int GraphWidth = 155;
        /// <summary>
        /// Row heights UpdateGraph gives to histogram rows and scatter rows.
        /// </summary>
        private int histHeight = 134;
        private int scatterHeight =180;
        /// <summary>
        /// When true, UpdateGraph sets the control's own Height to the computed table height.
        /// </summary>
        private bool autoHeight = false;
        /// <summary>
        /// Slot lists in fixed order; the i-th available data entry always goes into the i-th
        /// control, whatever that control's designer name says.
        /// </summary>
        private List<HistogramGraphCtrl2D> histCtrls;
        private List<ScatterGraphCtrl2D> scatterCtrls;
        /// <summary>
        /// Kept from the last UpdateGraph so the click handlers can pass them to the zoom views.
        /// </summary>
        private TestModel testModel;
        private ISampleViewModel sampleModel;
        /// <summary>
        /// Maps a zoom button's Name to the scatter control in the same TitleContainer; it is
        /// filled once in the constructor.
        /// </summary>
        private Dictionary<string, ScatterGraphCtrl2D> zoomBtnScatterMap = new Dictionary<string, ScatterGraphCtrl2D>();
        #endregion

        #region Properties
        /// <summary>
        /// Changing this does not relayout by itself; the new value is used by the next
        /// UpdateGraph.
        /// </summary>
        public int ColumnCount
        {
            get { return columnCnt; }
            set { columnCnt = value; }
        }
        /// <summary>
        /// Applied in UpdateGraph to the zoom button of each scatter slot that is shown.
        /// </summary>
        public bool ZoomBtnVisible { get; set; }
        #endregion
        #region Constructors
        /// <summary>
        /// Builds the slot lists and the button-to-scatter map after InitializeComponent, because
        /// both need the designer-created controls.
        /// </summary>
        public EditableGraphicCtrl(int columnCnt = 2)
        {
            InitializeComponent();
            // With Dock set to None, the explicit Size that UpdateGraph computes decides the table
            // size, and docking does not override it.
            this.tableLayout.Dock = DockStyle.None;
            this.columnCnt = columnCnt;
            this.ZoomBtnVisible = true;
            this.histCtrls = new List<HistogramGraphCtrl2D>
            {
                this.histWbc,this.histRbc,this.histPlt
            };
            // Every graph shares one click handler, which tells histograms and scatters apart by
            // their runtime type.
            foreach (var histCtrl in this.histCtrls)
            {
                histCtrl.MouseClick += this.OnGraphicClick;
            }
            this.scatterCtrls = new List<ScatterGraphCtrl2D>() {
                this.scatterDiff,this.scatterBaso, this.scatterRet,this.scatterNrbc,this.scatterRetExt,this.scatterPltO
            };
            foreach (var scatter in this.scatterCtrls)
            {
                scatter.MouseClick += this.OnGraphicClick;
            }

            // Dictionary.Add throws on a duplicate key, so each zoom button must have a distinct
            // Name.
            this.zoomBtnScatterMap.Clear();
            this.zoomBtnScatterMap.Add((btnDiff2D.Name), this.scatterDiff);
            this.zoomBtnScatterMap.Add(btnBaso2D.Name, this.scatterBaso);
            this.zoomBtnScatterMap.Add(btnRet2D.Name, this.scatterRet);
            this.zoomBtnScatterMap.Add(btnNrbc2D.Name, this.scatterNrbc);
            this.zoomBtnScatterMap.Add(btnRetExt2D.Name, this.scatterRetExt);
            this.zoomBtnScatterMap.Add(btnPltO2D.Name, this.scatterPltO);
        }
        #endregion

        #region Methods

        /// <summary>
        /// Reloads the localized title shown on the placeholder container when the sample has no
        /// graphs.
        /// </summary>
        public override void LoadCtrlsText()
        {
            base.LoadCtrlsText();


            this.tcEmpty.Title = ResManager.GetStrOrId("IDS_SAMPLE_GRAPH");
         

        }

        /// <summary>
        /// Only the width changes; the current height is kept.
        /// </summary>
        public void SetControlWidth(int width)
        {
            this.Size = new Size(width, this.Height);
        }

        /// <summary>
        /// Resizes every graph to the new width and keeps its aspect ratio with integer math, for
        /// example a 150x105 histogram becomes 200x140 (105*200/150), and a 150x150 scatter becomes
        /// 200x200. The table columns only pick up the new width on the next UpdateGraph.
        /// </summary>
        public void SetGraphWidth(int width)
        {
            this.GraphWidth = width;
            foreach (var histCtrl in this.histCtrls)
            {
                histCtrl.Size = new Size(width, (histCtrl.Height * width) / histCtrl.Width);
            }
            foreach (var scatter in this.scatterCtrls)
            {
                scatter.Size = new Size(width, (scatter.Height * width) / scatter.Width);
            }
        }

        public void SetControlAutoHeight(bool bAuto)
        {
            this.autoHeight = bAuto;
        }

        /// <summary>
        /// UpdateGraph turns the table's AutoScroll back on, so after the next update only the
        /// control's own scrolling stays off.
        /// </summary>
        public void HideAutoScroll()
        {
            this.tableLayout.AutoScroll = false;
            this.AutoScroll = false;
        }



        /// <summary>
        /// Fills the graph slots from the test model and rebuilds the grid layout. A null model or
        /// missing data shows the empty placeholder. Layout is suspended for the whole rebuild and
        /// resumed in the finally block, even if rendering throws.
        /// </summary>
        public void UpdateGraph(TestModel testModel, ISampleViewModel sampleModel)
        {
            try
            {
                var histTcs = new List<TitleContainer>();
                var graphTcs = new List<TitleContainer>();
                int histCnt = 0;
                int graphCnt = 0;
                this.tableLayout.SuspendLayout();

                this.testModel = testModel;
                this.sampleModel = sampleModel;
                // A null testModel makes both values null, so no data lists get filled and every
                // slot is hidden below.
                var graphData = this.testModel == null? null : this.testModel.AllGraphics;
                var types = this.testModel == null ? null : this.testModel.GraphDataTypes;

                // Removes all containers so that only slots with data are added back further down.
                this.tableLayout.Controls.Clear();

                // Keeps a type only if GraphDataTypes lists it and AllGraphics has bytes for it;
                // order here is the order slots are filled, WBC, RBC, PLT.
                var histData = new List<KeyValuePair<HistType, Byte[]>>();
                if (types != null && graphData != null)
                {
                    if (types.Contains(GraphDataType.Wbc) && graphData.ContainsKey(GraphDataType.Wbc))
                    {
                        histData.Add(new KeyValuePair<HistType, byte[]>(HistType.Wbc, graphData[GraphDataType.Wbc]));
                    }
                    if (types.Contains(GraphDataType.Rbc) && graphData.ContainsKey(GraphDataType.Rbc))
                    {
                        histData.Add(new KeyValuePair<HistType, byte[]>(HistType.Rbc, graphData[GraphDataType.Rbc]));
                    }
                    if (types.Contains(GraphDataType.Plt) && graphData.ContainsKey(GraphDataType.Plt))
                    {
                        histData.Add(new KeyValuePair<HistType, byte[]>(HistType.Plt, graphData[GraphDataType.Plt]));
                    }
                }

                // For example, three histograms with two columns gives true, because they need a
                // second row.
                this.SetControlAutoHeight(histData.Count > this.columnCnt);

                // Slot i gets the i-th entry, so when only RBC and PLT are present, histWbc shows
                // RBC and histRbc shows PLT. Tag and title are set from the entry so the display
                // and click handling follow the data, not the control name.
                for (int i = 0; i < this.histCtrls.Count; ++i)
                {
                    if (histData.Count > i)
                    {
                        var typeAndData = histData[i];
                        // GDI+ reads the stream for as long as the image lives, so the stream is left open.
                        this.histCtrls[i].Render(Image.FromStream(new MemoryStream(typeAndData.Value)));
                        this.histCtrls[i].Tag = histData[i].Key;
                        SetVisible(this.histCtrls[i],true);
                        this.SetTitle(histData[i].Key, this.histCtrls[i]);
                        histTcs.Add(this.histCtrls[i].Parent as TitleContainer);
                        ++histCnt;
                    }
                    else
                    {
                        // Unused slots hide their TitleContainer and are reset with Initialize so
                        // old images do not remain.
                        this.SetVisible(this.histCtrls[i],false);
                        this.histCtrls[i].Initialize();
                    }
                }

                // Up to seven scatter types can be collected here in this order. The loop below
                // only runs over the six scatter controls, so a seventh entry would get no slot.
                var scatterData = new List<KeyValuePair<DataName, Byte[]>>();

                if (types != null && graphData != null)
                {
                    if (types.Contains(GraphDataType.Diff) && graphData.ContainsKey(GraphDataType.Diff))
                    {
                        scatterData.Add(new KeyValuePair<DataName, byte[]>(DataName.Diff, graphData[GraphDataType.Diff]));
                    }
                    if (types.Contains(GraphDataType.Baso) && graphData.ContainsKey(GraphDataType.Baso))
                    {
                        scatterData.Add(new KeyValuePair<DataName, byte[]>(DataName.Baso, graphData[GraphDataType.Baso]));
                    }
                    if (types.Contains(GraphDataType.Ret) && graphData.ContainsKey(GraphDataType.Ret))
                    {
                        scatterData.Add(new KeyValuePair<DataName, byte[]>(DataName.Ret, graphData[GraphDataType.Ret]));
                    }
                    if (types.Contains(GraphDataType.Nrbc) && graphData.ContainsKey(GraphDataType.Nrbc))
                    {
                        scatterData.Add(new KeyValuePair<DataName, byte[]>(DataName.Nrbc, graphData[GraphDataType.Nrbc]));
                    }
                    if (types.Contains(GraphDataType.Wnb) && graphData.ContainsKey(GraphDataType.Wnb))
                    {
                        scatterData.Add(new KeyValuePair<DataName, byte[]>(DataName.Wnb, graphData[GraphDataType.Wnb]));
                    }
                    if (types.Contains(GraphDataType.RetExt) && graphData.ContainsKey(GraphDataType.RetExt))
                    {
                        scatterData.Add(new KeyValuePair<DataName, byte[]>(DataName.RetExt, graphData[GraphDataType.RetExt]));
                    }
                    if (types.Contains(GraphDataType.PltO) && graphData.ContainsKey(GraphDataType.PltO))
                    {
                        scatterData.Add(new KeyValuePair<DataName, byte[]>(DataName.PltO, graphData[GraphDataType.PltO]));
                    }
                   
                }

                // Same slot filling as the histograms: entry i goes to scatter control i, with Tag
                // and title set from the entry's DataName.
                for (int i = 0; i < this.scatterCtrls.Count; ++i)
                {
                    if (scatterData.Count > i)
                    {
                        var typeAndData = scatterData[i];
                        // GDI+ reads the stream for as long as the image lives, so the stream is left open.
                        this.scatterCtrls[i].Render(Image.FromStream(new MemoryStream(typeAndData.Value)));
                        this.scatterCtrls[i].Tag = scatterData[i].Key;

                        SetVisible(this.scatterCtrls[i], true);

                        this.SetTitle(scatterData[i].Key, this.scatterCtrls[i]);

                        graphTcs.Add(this.scatterCtrls[i].Parent as TitleContainer);

                        // The designer adds the zoom button to each scatter container before the
                        // scatter, so Controls[0] is that button.
                        if (this.scatterCtrls[i].Parent.Controls.Count > 0
                            && this.scatterCtrls[i].Parent.Controls[0] is CommandMenuItem)
                        {
                            this.scatterCtrls[i].Parent.Controls[0].Visible = this.ZoomBtnVisible;
                        }
                   
                        ++graphCnt;
                    }
                    else
                    { 
                        SetVisible(scatterCtrls[i], false);
                        this.scatterCtrls[i].Initialize();
                    }
                }
                this.tableLayout.AutoScroll = true;
                this.tableLayout.AutoSize = true;
               
                #region 计算所有图表高度


                // Width and height add up the column and row styles built below, so they match the
                // table's own sizes.
                int height = 0;
                int width = 0;
                this.tableLayout.ColumnCount = 0;
                this.tableLayout.ColumnStyles.Clear();
                // For two columns this gives graph 155, gap 5, graph 155: width 315 and
                // ColumnCount 3.
                for (int i = 0; i < this.columnCnt; ++i)
                {
                    if (this.tableLayout.ColumnStyles.Count > 0)
                    {
                        this.tableLayout.ColumnStyles.Add(new ColumnStyle(System.Windows.Forms.SizeType.Absolute, mapColInterval));
                        width += mapColInterval;
                        this.tableLayout.ColumnCount += 1;
                    }
                    this.tableLayout.ColumnStyles.Add(new ColumnStyle(System.Windows.Forms.SizeType.Absolute, GraphWidth));
                    width += GraphWidth;
                    this.tableLayout.ColumnCount += 1;

                }
                // Uses integer division, for example 3 histograms and 2 scatters in two columns
                // gives 1 + 1 = 2.
                this.tableLayout.RowCount = ((histCnt / this.columnCnt) + (graphCnt / this.columnCnt));
                this.tableLayout.Controls.Clear();
                this.tableLayout.RowStyles.Clear();
                // A new row starts at every columnCnt-th histogram, with a spacer row before it
                // unless it is the first row. Three histograms in two columns go to (0,0), (2,0)
                // and (0,2), and height becomes 134 + 8 + 134 = 276.
                for (int i = 0; i < histCnt; ++i)
                {
                    if ((i % this.columnCnt) == 0)
                    {
                        if (this.tableLayout.RowStyles.Count > 0)
                        {
                            this.tableLayout.RowStyles.Add(new RowStyle(System.Windows.Forms.SizeType.Absolute, mapRowInterval));
                            height += mapRowInterval;
                        }
                        this.tableLayout.RowStyles.Add(new RowStyle(System.Windows.Forms.SizeType.Absolute, histHeight));
                        height += histHeight;
                    }
                    this.tableLayout.Controls.Add(histTcs[i], (i % this.columnCnt) * 2, (i / this.columnCnt) * 2);
                }
                // The spacer test uses the row styles that already exist, so the first scatter row
                // gets a spacer only when histogram rows came before it.
                for (int i = 0; i < graphCnt; ++i)
                {
                    if ((i % this.columnCnt) == 0)
                    {
                        if (this.tableLayout.RowStyles.Count > 0)
                        {
                            height += mapRowInterval;
                            this.tableLayout.RowStyles.Add(new RowStyle(System.Windows.Forms.SizeType.Absolute, mapRowInterval));

                        }

                        this.tableLayout.RowStyles.Add(new RowStyle(System.Windows.Forms.SizeType.Absolute, scatterHeight));
                        height += scatterHeight;
                    }

                    // Scatter rows start after the histogram row pairs: (1 + (histCnt - 1) /
                    // columnCnt) * 2. For 3 histograms in 2 columns that is 4, so scatters go to
                    // (0,4), (2,4), (0,6), and height grows 276 + 188 + 188 = 652.
                    this.tableLayout.Controls.Add(graphTcs[i], (i % this.columnCnt) * 2, ((histCnt == 0 ? 0 : (1 + ((histCnt - 1) / this.columnCnt))) * 2) + (i / this.columnCnt) * 2);
                }
                this.tableLayout.Size = new Size(width, height);
                if (this.autoHeight)
                {

                    if (this.Height != height)
                    {
                        this.Height = height;


                    }
                }


                #endregion
                // When neither list has data, the placeholder container is brought in front of the
                // table instead.
                if (histData.Count > 0 || scatterData.Count > 0)
                {
                    this.tableLayout.BringToFront();
                }
                else
                {
                    this.tcEmpty.BringToFront();
                }
            }
            finally
            {
                this.tableLayout.ResumeLayout(true);
            }
        }

        // 设置标题
        private void SetTitle(HistType type, Control ctrl)
        {
            // Writes the title on the graph's parent container; a type outside WBC, RBC and PLT
            // leaves an empty title.
            if (ctrl == null)
            {
                return;
            }
            var c = ctrl.Parent as TitleContainer;
            if (c != null)
            {
                string title = string.Empty;
                switch (type)
                {
                    case HistType.Wbc:
                        title = "WBC";
                        break;
                    case HistType.Rbc:
                        title = "RBC";
                        break;
                    case HistType.Plt:
                        title = "PLT";
                        break;
                }
                c.Title = title;
            }
        }

        // 设置标题
        private void SetTitle(DataName type, Control ctrl)
        {
            // Same as the histogram overload; any DataName not listed gives an empty title.
            if (ctrl == null)
            {
                return;
            }
            var c = ctrl.Parent as TitleContainer;
            if (c != null)
            {
                string title = string.Empty;
                switch (type)
                {
                    case DataName.Baso:
                        title = "BASO";
                        break;
                    case DataName.Diff:
                        title = "DIFF";
                        break;
                    case DataName.Ret:
                        title = "RET";
                        break;
                    case DataName.Nrbc:
                        title = "NRBC";
                        break;
                    case DataName.PltO:
                        title = "PLT-O";
                        break;
                    case DataName.RetExt:
                        title = "RET-EXT";
                        break;
                    case DataName.Wnb:
                        title = "WNB";
                        break;
                    default:
                        break;
                }
                c.Title = title;
            }
        }

       
        /// <summary>
        /// Shows or hides the parent TitleContainer, not the graph itself, so the title and zoom
        /// button follow it; this does nothing when the parent is not a TitleContainer.
        /// </summary>
        private void SetVisible(Control ctrl, bool visible)
        {
            if (ctrl == null)
            {
                return;
            }

            var c = ctrl.Parent as TitleContainer;
            if (c != null)
            {
                c.Visible = visible;
            }
        }

       

        #endregion

        #region For 3d 2d zoom
        /// <summary>
        /// Only a left click opens a zoom. Scatters open the 3D form and histograms open the 2D
        /// zoom, each using the Tag that UpdateGraph set.
        /// </summary>
        private void OnGraphicClick(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left)
            {
                return;
            }
            if (sender is ScatterGraphCtrl2D)
            {
                // The item type stays at its default when SampleInfo is missing, but the form
                // still opens as long as the view model exists.
                ItemType itemType = default(ItemType);
                if (this.sampleModel != null && this.sampleModel.ViewModel != null && this.sampleModel.ViewModel.SampleInfo != null)
                {
                    itemType = this.sampleModel.ViewModel.SampleInfo.ItemType;
                }
                if (this.sampleModel == null || this.sampleModel.ViewModel == null)
                {
                    return;
                }
                // Tag holds the DataName of the data this slot shows, which may differ from the
                // control's designer name.
                UIHelper.Show3DForm((DataName)(sender as ScatterGraphCtrl2D).Tag,
                   this.sampleModel.ViewModel.Identifier,
                   this.testModel,
                   itemType,
                   this);
                return;
            }

            if (sender is HistogramGraphCtrl2D)
            {
                var histogram = sender as HistogramGraphCtrl2D;
                GraphDataType selectTye = (GraphDataType)(-1);

                // Converts the slot's HistType back to the matching GraphDataType; any other value
                // returns without opening anything.
                HistType histType = (HistType)histogram.Tag;
                switch (histType)
                {
                    case HistType.Wbc:
                        selectTye = GraphDataType.Wbc;
                        break;
                    case HistType.Rbc:
                        selectTye = GraphDataType.Rbc;
                        break;
                    case HistType.Plt:
                        selectTye = GraphDataType.Plt;
                        break;
                    default:
                        return;
                }

                if (this.sampleModel == null || this.sampleModel.ViewModel == null)
                {
                    return;
                }
                UIHelper.Show2DZoomHistogram(selectTye, this.sampleModel.ViewModel.Identifier, histType, this.testModel);
            }
        }

        /// <summary>
        /// Finds the scatter in the clicked button's container by the button Name and opens its 2D
        /// zoom. An unknown name is logged and ignored.
        /// </summary>
        private void OnBtn2DZommClick(object sender, EventArgs e)
        {
            var btn = sender as CommandMenuItem;
            if (btn == null)
            {
                return;
            }
            ScatterGraphCtrl2D ctrl = null;

            if (!this.zoomBtnScatterMap.TryGetValue(btn.Name, out ctrl))
            {
                GenericLogger<TraceLogger>.RecordInfo("Button not Find, button is {0}.", btn.Name);

                return;
            }
            UIHelper.Show2DZoomScattergram(ctrl);
        }
        #endregion

    }
}
