/*
 * Shows one sample's histogram and scatter images in a fixed grid, or a placeholder panel when
 * there are none. UpdateGraph stores the test and sample models and collects the image byte arrays
 * that are present, in a fixed order of kinds. It fills the display slots by position, titles and
 * shows the slots it uses, and hides and resets the rest. Each rendered graph keeps its data kind
 * in Tag, which OnGraphicClick reads back to open an enlarged view with the stored models. The
 * per-panel 2D buttons instead find their scatter control by button name and pass that control to
 * the zoom view.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using Quavito.Hematology.CustomControls;
using Quavito.Hematology.LabXpertServices;
using Quavito.Hematology.PublicControls;
using System.Linq;
using System.Drawing;

using Quavito.Hematology.Logger;
using Quavito.Hematology.Utility;
using LabXpertDmuClient.Properties;
using ItemType = Quavito.Hematology.CommonTypes.ItemType;

namespace LabXpertDmuClient
{
    public partial class GraphicCtrl : MRUserControl
    {
        #region Field

        // 直方图控件的控件列表
        private List<HistogramGraphCtrl2D> histCtrls;

        // 散点图控件的控件列表
        private List<ScatterGraphCtrl2D> scatterCtrls;

        // 显示图形的TestModel
        private TestModel testModel;

        // SampleMode，用于判断显示的是新鲜血还是静脉血、预稀释等。
        private ISampleViewModel sampleModel;

        // 显示2D大图图形
        private Dictionary<string, ScatterGraphCtrl2D> zoomBtnScatterMap = new Dictionary<string, ScatterGraphCtrl2D>();
        #endregion

        /// <summary>
        /// 构造函数
        /// </summary>
        public GraphicCtrl()
        {
            InitializeComponent();

            // The order of this list is the slot order UpdateGraph fills. The first available
            // histogram goes to histRbc and the second to histPlt.
            histCtrls = new List<HistogramGraphCtrl2D>() { histRbc, histPlt };

            foreach (HistogramGraphCtrl2D ctrl in histCtrls)
            {
                ctrl.MouseClick += OnGraphicClick;
            }

            // These six controls are the only scatter slots, filled in this order, while
            // UpdateGraph can collect up to seven scatter kinds.
            scatterCtrls = new List<ScatterGraphCtrl2D>() { scatterDiff, scatterBaso, scatterRet,
            scatterNrbc, scatterRetExt,scatterPltO };

            foreach (ScatterGraphCtrl2D ctrl in scatterCtrls)
            {
                ctrl.MouseClick += OnGraphicClick;
            }

            // Keys are the buttons' designer Name values, so renaming a button makes
            // OnBtn2DZommClick log and do nothing for it. Add throws if two buttons share a name.
            this.zoomBtnScatterMap.Clear();
            this.zoomBtnScatterMap.Add(btnDiff2D.Name, scatterDiff);
            this.zoomBtnScatterMap.Add(btnBaso2D.Name, scatterBaso);
            this.zoomBtnScatterMap.Add(btnRet2D.Name, scatterRet);
            this.zoomBtnScatterMap.Add(btnNrbc2D.Name, scatterNrbc);
            this.zoomBtnScatterMap.Add(btnRetExt2D.Name, scatterRetExt);
            this.zoomBtnScatterMap.Add(btnPltO2D.Name, scatterPltO);
        }

        public override void LoadCtrlsText()
        {
            base.LoadCtrlsText();
            // Runs after the base text loading, so the localized string looked up by this id
            // replaces the placeholder panel's designer title.
            tcEmpty.Title = ResManager.GetStrOrId("IDS_SAMPLE_GRAPH");
        }

        /// <summary>
        /// 根据paraModel更新控件界面显示
        /// </summary>
        /// <param name="testModel">显示数据</param>
        public void UpdateGraph(TestModel testModel, ISampleViewModel sampleModel)
        {
            try
            {
                // Layout is resumed in the finally block with a forced layout pass. Visibility and
                // row-height changes below are therefore applied together, even when decoding an
                // image throws.
                tableLayout.SuspendLayout();

                // Both models are kept for OnGraphicClick. A null testModel leaves both lookups
                // null, so every slot is hidden and the placeholder panel is brought to the front.
                this.testModel = testModel;
                this.sampleModel = sampleModel;

                var allGraphicDic = this.testModel == null ? null : this.testModel.AllGraphics;
                var graphicDataTypes = this.testModel == null ? null : this.testModel.GraphDataTypes;

                // 获取直图的数据
                var histData = new List<KeyValuePair<HistType, byte[]>>();

                // A kind is used only when it is listed in GraphDataTypes and also has bytes in
                // AllGraphics. The order of these checks sets which slot each kind lands in.
                if (graphicDataTypes != null && allGraphicDic != null)
                {
                    // 获取RBC分布曲线图
                    if (graphicDataTypes.Contains(GraphDataType.Rbc) && allGraphicDic.ContainsKey(GraphDataType.Rbc))
                    {
                        histData.Add(new KeyValuePair<HistType, byte[]>(HistType.Rbc,
                                                                        allGraphicDic[GraphDataType.Rbc]));
                    }    
                    // 获取PLT分布曲线图
                    if (graphicDataTypes.Contains(GraphDataType.Plt) && allGraphicDic.ContainsKey(GraphDataType.Plt))
                    {
                        histData.Add(new KeyValuePair<HistType, byte[]>(HistType.Plt,
                                                                        allGraphicDic[GraphDataType.Plt]));                   
                    }
                }
                // 显示收到的直方图
                for (int i = 0; i < histCtrls.Count; i++)
                {
                    // Slots are filled by position, not by kind. With only PLT data, histData[0]
                    // is PLT, so histRbc renders it and its container is retitled PLT, while
                    // histPlt is hidden.
                    if (histData.Count > i)
                    {
                        var pair = histData[i];

                        // GDI+ reads the stream for as long as the image lives, so the stream is left open.
                        histCtrls[i].Render(Image.FromStream(new MemoryStream(pair.Value)));

                        // Tag records the kind actually rendered in this slot, and OnGraphicClick
                        // casts it back to HistType.
                        histCtrls[i].Tag = histData[i].Key;

                        // 已经收到，显示出来
                        SetVisible(histCtrls[i], true);
                        // 显示页面需要显示的label名字
                        SetTitle(histData[i].Key, histCtrls[i]);
                    }
                    else
                    {
                        SetVisible(histCtrls[i], false);
                        // Each unused slot is hidden through its container and reinitialized on
                        // every call.
                        histCtrls[i].Initialize();             
                    }
                }

                TableLayoutRowStyleCollection rowStyles = tableLayout.RowStyles;

                #region 
                // Rows 0 and 1 are the histogram row and its spacer. With histograms they are 134
                // and 8, leaving the last percent row 690-(134+8+180+8+180)=180. Without
                // histograms both become 0, which moves the scatter rows up and gives the last row
                // 690-368=322.
                if (rowStyles.Count >= 2)
                {
                    RowStyle histogramRow = rowStyles[0];
                    RowStyle spacerRow = rowStyles[1];
                    histogramRow.SizeType = System.Windows.Forms.SizeType.Absolute;
                    spacerRow.SizeType = System.Windows.Forms.SizeType.Absolute;
                    if (histData.Count > 0)
                    {
                        histogramRow.Height = 134;
                        spacerRow.Height = 8;
                    }
                    else
                    {
                        histogramRow.Height = 0;
                        spacerRow.Height = 0;
                    }
                }
                else
                {
                    // Only logs; row heights stay as they are when the designer rows are missing.
                    GenericLogger<TraceLogger>.RecordInfo("GraphicCtrl: in GraphicCtrl.Designer lack rowStyle");
                }
                #endregion

                // 获取散点图的数据
                var scatterData = new List<KeyValuePair<DataName, byte[]>>();
                // All seven kinds can be collected here, but only six scatter slots exist. With
                // all seven present, PltO, which is added last, is not displayed.
                if (graphicDataTypes != null && allGraphicDic != null)
                {
                    // 添加WBC3D数据
                    if (graphicDataTypes.Contains(GraphDataType.Diff) && allGraphicDic.ContainsKey(GraphDataType.Diff))
                    {
                        scatterData.Add(new KeyValuePair<DataName, byte[]>(DataName.Diff,
                                                                        allGraphicDic[GraphDataType.Diff]));
                    }
                    // 添加WBC2D数据
                    if (graphicDataTypes.Contains(GraphDataType.Baso) && allGraphicDic.ContainsKey(GraphDataType.Baso))
                    {
                        scatterData.Add(new KeyValuePair<DataName, byte[]>(DataName.Baso,
                                                                        allGraphicDic[GraphDataType.Baso]));
                    }
                    // 添加REt散点图
                    if (graphicDataTypes.Contains(GraphDataType.Ret) && allGraphicDic.ContainsKey(GraphDataType.Ret))
                    {
                        scatterData.Add(new KeyValuePair<DataName, byte[]>(DataName.Ret,
                                                                        allGraphicDic[GraphDataType.Ret]));
                    }
                    // 添加NRBC散点图
                    if (graphicDataTypes.Contains(GraphDataType.Nrbc) && allGraphicDic.ContainsKey(GraphDataType.Nrbc))
                    {
                        scatterData.Add(new KeyValuePair<DataName, byte[]>(DataName.Nrbc,
                                                                        allGraphicDic[GraphDataType.Nrbc]));
                    }
                    // 添加WNB散点图
                    if (graphicDataTypes.Contains(GraphDataType.Wnb) && allGraphicDic.ContainsKey(GraphDataType.Wnb))
                    {
                        scatterData.Add(new KeyValuePair<DataName, byte[]>(DataName.Wnb,
                                                                        allGraphicDic[GraphDataType.Wnb]));
                    }
                    // 添加RetExt散点图
                    if (graphicDataTypes.Contains(GraphDataType.RetExt) && allGraphicDic.ContainsKey(GraphDataType.RetExt))
                    {
                        scatterData.Add(new KeyValuePair<DataName, byte[]>(DataName.RetExt,
                                                                        allGraphicDic[GraphDataType.RetExt]));
                    }
                    // 添加Plto散点图
                    if (graphicDataTypes.Contains(GraphDataType.PltO) && allGraphicDic.ContainsKey(GraphDataType.PltO))
                    {
                        scatterData.Add(new KeyValuePair<DataName, byte[]>(DataName.PltO,
                                                                        allGraphicDic[GraphDataType.PltO]));
                    }
                }


                // 显示散点图
                for (int idx = 0; idx < scatterCtrls.Count; idx++)
                {
                    // Same positional rule as for the histograms. With only Baso and Ret data,
                    // scatterDiff shows BASO and scatterBaso shows RET, and the other four slots
                    // are hidden.
                    if (scatterData.Count > idx)
                    {
                        var pair = scatterData[idx];

                        // GDI+ reads the stream for as long as the image lives, so the stream is left open.
                        scatterCtrls[idx].Render(Image.FromStream(new MemoryStream(pair.Value)));

                        // OnGraphicClick casts this Tag back to DataName, so a click opens the
                        // kind shown here rather than the control's designer ScatterType.
                        scatterCtrls[idx].Tag = scatterData[idx].Key;
                        SetVisible(scatterCtrls[idx], true);
                        SetTitle(scatterData[idx].Key, scatterCtrls[idx]);
                    }
                    else
                    {
                        SetVisible(scatterCtrls[idx], false);
                        scatterCtrls[idx].Initialize();
                    }
                }

                // tableLayout and tcEmpty both fill the whole control, so bringing one to the
                // front decides which of them is seen.
                if ((histData.Count > 0) || (scatterData.Count > 0))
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
                tableLayout.ResumeLayout(true);
            }
        }

        /// <summary>
        /// 设置直方图相关控件的标题
        /// </summary>
        /// <param name="type">直方图类型</param>
        /// <param name="ctrl">直方图控件</param>
        private void SetTitle(HistType type, Control ctrl)
        {
            // The title is written to the parent TitleContainer, not the graph. Any type other
            // than Rbc or Plt sets an empty title.
            if (ctrl == null)
            {
                return;
            }
            var title = ctrl.Parent as TitleContainer;

            if (title != null)
            {
                string str = string.Empty;

                switch (type)
                {
                    case HistType.Rbc:
                        str ="RBC";
                        break;
                    case HistType.Plt:
                        str = "PLT";
                        break;
                }

                title.Title = str;
            }
        }

        /// <summary>
        /// 设置散点图相关控件的标题
        /// </summary>
        /// <param name="type">散点图类型</param>
        /// <param name="ctrl">散点图控件</param>
        private void SetTitle(DataName type, Control ctrl)
        {
            // Covers every kind UpdateGraph collects, including Wnb, which has no dedicated slot
            // of its own. Any other value sets an empty title.
            if (ctrl == null)
            {
                return;
            }
            var title = ctrl.Parent as TitleContainer;

            if (title != null)
            {
                string str = string.Empty;

                switch (type)
                {
                    case DataName.Baso:
                        str = "BASO";
                        break;
                    case DataName.Diff:
                        str = "DIFF";
                        break;
                    case DataName.Ret:
                        str = "RET";
                        break;
                    case DataName.Nrbc:
                        str = "NRBC";
                        break;
                    case DataName.PltO:
                        str = "PLT-O";
                        break;
                    case DataName.RetExt:
                        str = "RET-EXT";
                        break;
                    case DataName.Wnb:
                        str = "WNB";
                        break;
                }

                title.Title = str;
            }
        }

        /// <summary>
        /// 设置相对应控件所在的布局的显示或隐藏
        /// </summary>
        /// <param name="ctrl">控件</param>
        /// <param name="visible">true表示显示，false表示隐藏</param>
        private void SetVisible(Control ctrl, bool visible)
        {
            // Visibility is applied to the parent container, so the title bar and the 2D button
            // hide together with the graph. A control whose parent is not a TitleContainer is left
            // unchanged.
            if (ctrl == null)
            {
                return;
            }
            var title = ctrl.Parent as TitleContainer;

            if (title != null)
            {
                title.Visible = visible;
            }
        }

        /// <summary>
        /// 图形的点击事件
        /// </summary>
        /// <param name="sender">表示图形</param>
        /// <param name="e">触发的事件参数</param>
        private void OnGraphicClick(object sender, MouseEventArgs e)
        {
            // Only a left click opens an enlarged view.
            if (e.Button != MouseButtons.Left)
            {
                return;
            }
            // 散点图
            if (sender is ScatterGraphCtrl2D)
            {
                // Falls back to Sample when the sample info is missing; without a sample model or
                // view model nothing opens.
                var sampleState = ItemType.Blood;
                // The sample state starts as Blood and is replaced by the sample's ItemType only
                // when the whole chain down to SampleInfo is non-null.
                if (this.sampleModel != null
                    && this.sampleModel.ViewModel != null
                    && this.sampleModel.ViewModel.SampleInfo != null)
                {
                    sampleState = this.sampleModel.ViewModel.SampleInfo.ItemType;
                }
                // This check runs after the state is computed, and no view opens when either model
                // is missing.
                if (this.sampleModel == null || this.sampleModel.ViewModel == null)
                {
                    return;
                }
                // The Tag holds the DataName assigned when this slot was last rendered. It is
                // passed together with the stored testModel and this control.
                UIHelper.Show3DForm((DataName)((sender as ScatterGraphCtrl2D).Tag), 
                                                    sampleModel.ViewModel.Identifier,
                                                    testModel, sampleState, this);
            }
            // 直方图
            else if (sender is HistogramGraphCtrl2D)
            {
                var histCtrl = sender as HistogramGraphCtrl2D;
                // Invalid is only a starting value: the default case returns, so only RBC and PLT
                // tags open the zoom histogram.
                var type = GraphDataType.Invalid;
                var histCtrlTag = (HistType)histCtrl.Tag;
                switch (histCtrlTag)
                {
                    case HistType.Rbc:
                        type = GraphDataType.Rbc;
                        break;
                    case HistType.Plt:
                        type = GraphDataType.Plt;
                        break;
                    default:
                        return;
                }
                // As with scatter clicks, nothing opens without a sample model and its view model.
                if (this.sampleModel == null || this.sampleModel.ViewModel == null)
                {
                    return;
                }
                UIHelper.Show2DZoomHistogram(type, sampleModel.ViewModel.Identifier,
                                                    histCtrlTag, testModel);
            }
        }
        /// <summary>
        /// 点击2D按钮的事件处理
        /// </summary>
        /// <param name="sender">表示按钮</param>
        /// <param name="e">触发的事件参数</param>
        private void OnBtn2DZommClick(object sender, EventArgs e)
        {
            // Only CommandMenuItem senders are handled, and any other sender is ignored.
            var button = sender as CommandMenuItem;
            if (button == null)
            {
                return;
            }
            ScatterGraphCtrl2D ctrl = null;
            if (!this.zoomBtnScatterMap.TryGetValue(button.Name, out ctrl))
            {
                GenericLogger<TraceLogger>.RecordInfo("Button not Find, button is {0}.", button.Name);
                return;
            }
            // The control itself is passed, so the zoom view gets whatever dataset positional
            // filling last placed in that slot.
            UIHelper.Show2DZoomScattergram(ctrl);
        }
    }
}
