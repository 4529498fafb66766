/*
 * Shows one hematology sample's scan-based white cell results in a Windows Forms panel: patient
 * info, remark, specialist prompt, flags, parameter results, histograms and scattergrams, WBC and
 * non-WBC category tables, and a column of selected cell images. SetModel attaches a sample view
 * model and subscribes to its change events. ReFreshData redraws every section from that model,
 * but only while the panel is active; OnEnter redraws when the panel becomes active again. Graph
 * images are decoded from the byte arrays of the current blood-routine test, and cell categories
 * come from the third-party scanning test. Selected frame bytes are read through
 * HemaScanningFrameCacheManager and turned into images kept in cachedImagesDic, which is disposed
 * on every refresh and when the panel detaches. The select-pictures button opens a dialog whose
 * confirmed choice is saved through the sample manager service before the view model is refreshed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Quavito.Hematology.CustomControls;
using Quavito.Hematology.Utility;
using Quavito.Hematology.PublicControls;
using System.IO;
using System.Drawing;
using System.Drawing.Printing;

using Quavito.Hematology.Applications;
using Quavito.Hematology.CommonTypes;
namespace LabXpertDmuClient
{
    using Quavito.Hematology.LabXpertServices;
    /// <summary>
    /// 扫描型血常规结果界面
    /// </summary>
    public class ScanWbcResultPanel : ModulePanel
    {
        #region Fields
        /// <summary>
        /// Only declared here; this class neither sets nor reads it, so derived panels are the ones
        /// that can use it.
        /// </summary>
        protected IReportOperateTarget reportTarget;
        /// <summary>
        /// 直方图控件
        /// </summary>
        List<HistogramGraphCtrl2D> histCtrls;
        /// <summary>
        /// 散点图控件
        /// </summary>
        List<ScatterGraphCtrl2D> scatterCtrls;
        /// <summary>
        /// 样本model
        /// </summary>
        ISampleViewModel sampleModel;

        /// <summary>
        /// 缓存chart对象，主要针对LGC等只加载一次的大数据量chart
        /// </summary>
        Dictionary<string, Image> cachedImagesDic = new Dictionary<string, Image>();

        /// <summary>
        /// Frame bytes returned by the last GetOrCacheFramesDic call in RefreshSelectedPic, looked
        /// up by frame identifier in UIHelper.GetOrCreateScanImage; a refresh with no selected
        /// frames returns early and leaves it as it was.
        /// </summary>
        Dictionary<String, Byte[]> framesDic;
        #endregion

        #region Constructor

        /// <summary>
        /// InitializeComponent must run first, because the grid styling and the graph control lists
        /// below refer to controls that the designer code creates.
        /// </summary>
        public ScanWbcResultPanel()
            : base()
        {
            InitializeComponent();

            // 设置选中白细胞列表控件
            InitSelectedDgv();

            // Only the two category grids get the shared scan style here; dgvSelected gets its own
            // row height and colours in InitSelectedDgv.
            UIHelper.SetScanDgvStyle(dgvWhiteCells);
            UIHelper.SetScanDgvStyle(dgvNonWhiteCells);

            // Graph images are handed to these controls by position, not by type. UpdateGraphic
            // gives the i-th available histogram to the i-th control, then sets the control's Tag
            // and title from that image's key.
            histCtrls = new List<HistogramGraphCtrl2D>() { histRbc,histPlt };
            // UpdateGraphic fills these by index, walking ScatterShowTypeDic in order. The list
            // order (DIFF, BASO, RET, NRBC) decides which control shows which scattergram.
            scatterCtrls = new List<ScatterGraphCtrl2D>() { scatterDiff, scatterBaso, scatterRet, scatterNrbc };

            // Only scattergrams open the enlarged view on click; histograms get no handler.
            foreach(ScatterGraphCtrl2D item in scatterCtrls)
            {
                // Each scatter control is subscribed once for the life of the panel, and no code
                // here unsubscribes it.
                item.MouseClick += new MouseEventHandler(OnGraphicClick);
            }
        }

        #endregion

        #region Public Funcations
        /// <summary>
        /// get report types
        /// </summary>
        /// <returns></returns>
        public List<ReportType> Reports
        {
            get
            {
                // ReFreshData passes this list to the patient-info, remark and alert updates, so
                // all of them work from the blood-routine report types.
                return SimpleReportOperateTarget.BloodRoutine.Reports;
            }
        }

        /// <summary>
        /// 签收语言切换
        /// </summary>
        public override void LoadCtrlsText()
        {
            // The base call runs first, and the titles set after it replace the '#'-prefixed
            // placeholder texts written by the designer.
            base.LoadCtrlsText();

            //病人简介
            this.tcpatientBaseInfo.Title = ResManager.GetStrOrId("IDS_SAMPLE_INFO_PATIENT_INFO");
            //Flag
            this.expandBoxFlag.Title = ResManager.GetStrOrId("IDS_TITLE_FLAG");
            //专家提示
            this.expandBoxSpecialistPrompt.Title = ResManager.GetStrOrId("IDS_TITLE_SPECILIST_TIPS");
            //备注
            this.expandBoxRemark.Title = ResManager.GetStrOrId("IDS_REMARK");
            //结果数据
            this.tcpRoutineBloodResult.Title = ResManager.GetStrOrId("IDS_BLOOD_ROUTINE_RESULT");
            //图形
            this.tcpGraph.Title = ResManager.GetStrOrId("IDS_SAMPLE_GRAPH");
            //白细胞区域
            this.tcpSelectedWbc.Title = ResManager.GetStrOrId("IDS_SELECTED_WHITE_CELLS");
            // The button text is localized here as well, replacing its designer placeholder.
            btnSelectPic.Text = ResManager.GetStrOrId("IDS_SELECTED_PICTURES");

            // Wbc列表
            this.colWhiteCell.HeaderText = ResManager.GetStrOrId("IDS_PARAM_FULLNAME_LEUKOCYTES");
            this.colWhiteCellCount.HeaderText = ResManager.GetStrOrId("IDS_TITLE_COUNT");
            this.colWhiteCellPercent.HeaderText = ResManager.GetStrOrId("IDS_TITLE_PERCENT");
            // The flag headers are localized even though both flag columns are hidden in the
            // designer, so showing a column later needs no extra text work.
            this.colWhiteCellFlag.HeaderText = ResManager.GetStrOrId("IDS_TITLE_FLAG");
            // 非Wbc列表
            this.colNonWhiteCell.HeaderText = ResManager.GetStrOrId("IDS_NON_WHITE_CELLS");
            this.colNonWhiteCellCount.HeaderText = ResManager.GetStrOrId("IDS_TITLE_COUNT");
            this.colNonWhiteCellPercent.HeaderText = ResManager.GetStrOrId("IDS_TITLE_PERCENT");
            this.colNonWhiteCellFlag.HeaderText = ResManager.GetStrOrId("IDS_TITLE_FLAG");
        }

        #region ISampleViewModel 模型业务

        /// <summary>
        /// 设置数据模型
        /// </summary>
        /// <param name="model"></param>
        public void SetModel(ISampleViewModel model)
        {
            //反事件注册
            if (sampleModel != null)
            {
                // Detach from the previous model first. Otherwise it keeps raising events into
                // this panel and keeps the panel referenced after the model is swapped.
                sampleModel.ViewModelChanged -= OnSampleModelChanged;
                sampleModel.SampleStateChanged -= OnSampleStateChanged;
            }

            //设置当前model
            sampleModel = model;

            //新事件注册
            if (model != null)
            {
                // Subscribing happens only for a non-null model, so SetModel(null) detaches the
                // old model and leaves the panel with no event source, while paramResult still
                // receives the null.
                sampleModel.ViewModelChanged += OnSampleModelChanged;
                sampleModel.SampleStateChanged += OnSampleStateChanged;
            }

            //设置样本
            paramResult.SetModel(model);

            // An inactive panel is not redrawn here; OnEnter refreshes it when it becomes active.
            if (Isactive)
            {
                // ReFreshData reads sampleModel, so it has to come after the assignment and
                // subscriptions above.
                ReFreshData();
            }
        }

        #endregion

        #region Update Ui Method

        /// <summary>
        /// Adds nothing to the base behaviour; OnHandleDestroyed below is the same plain
        /// pass-through.
        /// </summary>
        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
        }

        protected override void OnHandleDestroyed(EventArgs e)
        {
            base.OnHandleDestroyed(e);
        }

        protected override void OnEnter()
        {
            base.OnEnter();

            // The redraw runs on every entry, whether or not the model changed while the panel was
            // inactive.
            ReFreshData();
        }

        protected override void OnDetachApp()
        {
            // Leaving undoes the subscriptions made in SetModel but keeps the model, so a later
            // OnEnter still redraws from it, although events stay detached until SetModel is
            // called again.
            base.OnDetachApp();

            // 本界面离开的时候，关闭事件
            if (sampleModel != null)
            {
                // sampleModel is kept, so a later SetModel unsubscribes these handlers again.
                // Removing a handler that is not attached does nothing, so that is harmless.
                sampleModel.ViewModelChanged -= OnSampleModelChanged;
                sampleModel.SampleStateChanged -= OnSampleStateChanged;
            }

            // Cached frame images are released when the panel leaves. The next ReFreshData
            // rebuilds them.
            UIHelper.DisposeImageResouce(cachedImagesDic);
        }

        #endregion

        #endregion

        #region Private Methods

        /// <summary>
        /// Called once from the constructor. It sets the row height, colours and padding that the
        /// one-column image grid needs beyond its designer settings.
        /// </summary>
        private void InitSelectedDgv()
        {
            // This matches the designer, which also sets UnifyUI to false on both category grids.
            dgvSelected.UnifyUI = false;
            // The image column is 144 wide, so a row height of 144 makes each zoomed cell a square
            // tile.
            dgvSelected.RowTemplate.Height = 144;
            dgvSelected.RowsDefaultCellStyle.BackColor = Color.White;
            dgvSelected.DefaultCellStyle.SelectionBackColor = SystemColors.Highlight;
            // A 2-pixel padding on each side leaves a 140 by 140 image area inside each 144 by 144
            // cell, and the Zoom layout of colWbcPic scales the frame into it.
            dgvSelected.DefaultCellStyle.Padding = new Padding(2);
        }

        /// <summary>
        /// The sections are redrawn in a fixed order. The panel's own steps (graphs, both category
        /// grids, selected images) treat a null model as no data and clear their controls, so a
        /// refresh after SetModel(null) blanks them.
        /// </summary>
        private void ReFreshData()
        {
            // The old cached images are disposed first. RefreshSelectedPic, which runs last, then
            // replaces every cell value, or clears the rows when nothing is selected.
            UIHelper.DisposeImageResouce(cachedImagesDic);

            //病人简介
            UIHelper.UpdatePatientInfo(Reports, this.lblPatientInfo, sampleModel);
            //备注
            UIHelper.UpdateRemark(Reports, expandBoxRemark, sampleModel);
            //专家提示
            UIHelper.UpdateSpecialistPrompt(expandBoxSpecialistPrompt, sampleModel);

            //结果数据
            paramResult.RefreshParams();
            //图形
            UpdateGraphic();
            //Flag
            UIHelper.UpdateAlert(Reports, expandBoxFlag, sampleModel);

            // 刷新白细胞列表
            RefreshWbcParams();
            // 刷新非白细胞列表
            RefreshNonWbcParams();

            // 刷新已选择图像
            RefreshSelectedPic();
        }

        /// <summary>
        /// Turns a category type into display text in two steps: the type is looked up in
        /// HemaScanParamIdsMap to get a resource id, and ResManager.GetStrOrId resolves that id.
        /// </summary>
        private string ToDisplayName(string type)
        {
            // A category type with no entry in the map is shown as its raw text rather than left
            // blank.
            var hemaScanParamIdsMap = DictionaryServiceOP.HemaScanParamIdsMap;
            if (!hemaScanParamIdsMap.ContainsKey(type))
            {
                return type;
            }

            return ResManager.GetStrOrId(hemaScanParamIdsMap[type]);
        }

        /// <summary>
        /// 刷新白细胞列表
        /// </summary>
        private void RefreshWbcParams()
        {
            // A missing sample, missing scan test, non-hematology test or missing WBC data all
            // lead to the same empty list.
            var testModel = sampleModel == null || sampleModel.ViewModel == null ? null : sampleModel.ViewModel.GetThirdPartyScanningTest();
            var cates = testModel == null || !testModel.IsHemaTest || testModel.WbcData == null ? null : testModel.WbcData.WbcCategories;
            if (cates == null || cates.Count <= 0)
            {
                // Setting RowCount to zero clears rows left over from the previously shown sample.
                dgvWhiteCells.RowCount = 0;
                return;
            }

            // RowCount is set to the category count before filling, so Rows[rowIndex] exists for
            // every index; rows keep the order of the category list.
            dgvWhiteCells.RowCount = cates.Count;
            for (var rowIndex = 0; rowIndex < cates.Count; rowIndex++)
            {
                var cate = cates[rowIndex];
                var measurement = cate.Measurement;

                var name = ToDisplayName(cate.Type);

                // A missing count shows as a blank cell, not as 0.
                var count = measurement == null || measurement.Count == null ? string.Empty : measurement.Count.ToString();
                // Percentages are shown with one decimal in the current culture, e.g. 12.345
                // becomes "12.3".
                var percent = measurement == null || measurement.Percentage == null ? string.Empty : ((double)measurement.Percentage).ToString("F1");
                // The flag column is hidden in the designer. Writing an empty value keeps every
                // row at four cells.
                var flag = string.Empty;

                // SetValues fills the cells from left to right, so the array order must match the
                // designer's column order: name, count, percent, flag.
                dgvWhiteCells.Rows[rowIndex].SetValues(new object[] { name, count, percent, flag });
            }
        }

        /// <summary>
        /// 刷新非白细胞列表
        /// </summary>
        private void RefreshNonWbcParams()
        {
            var testModel = sampleModel == null || sampleModel.ViewModel == null ? null : sampleModel.ViewModel.GetThirdPartyScanningTest();
            // The same rules as RefreshWbcParams apply here, but they read NonWbcCategories.
            var cates = testModel == null || !testModel.IsHemaTest || testModel.WbcData == null ? null : testModel.WbcData.NonWbcCategories;
            if (cates == null || cates.Count <= 0)
            {
                dgvNonWhiteCells.RowCount = 0;
                return;
            }

            // Each refresh resizes this grid to the current category count, so a shorter list
            // drops the extra rows left from the previous sample.
            dgvNonWhiteCells.RowCount = cates.Count;
            for (var rowIndex = 0; rowIndex < cates.Count; rowIndex++)
            {
                var cate = cates[rowIndex];
                var measurement = cate.Measurement;

                var name = ToDisplayName(cate.Type);

                var count = measurement == null || measurement.Count == null ? string.Empty : measurement.Count.ToString();
                // A null Percentage leaves the cell blank, while a value of 0 shows as "0.0", so
                // the table tells a missing value apart from a real zero.
                var percent = measurement == null || measurement.Percentage == null ? string.Empty : ((double)measurement.Percentage).ToString("F1");
                var flag = string.Empty;

                dgvNonWhiteCells.Rows[rowIndex].SetValues(new object[] { name, count, percent, flag });
            }
        }

        /// <summary>
        /// 更新图形数据
        /// </summary>
        private void UpdateGraphic()
        {
            // 获取图形数据
            TestModel testModel = (sampleModel == null || sampleModel.ViewModel == null) ? null : sampleModel.ViewModel.GetReportCurrentTest(ReportType.BloodRoutine);
            // A graph is used only when its type is listed in GraphDataTypes and its bytes are
            // also present in AllGraphics.
            Dictionary<GraphDataType, byte[]> graphDic = testModel == null ? null : testModel.AllGraphics;
            // Both the type list and the byte dictionary come from the blood-routine report test,
            // not from the scanning test that feeds the grids.
            GraphDataType[] graphDataTypes = testModel == null ? null : testModel.GraphDataTypes;

            // 得到有效的HistogramGraph数据
            List<KeyValuePair<HistType, byte[]>> histDataList = new List<KeyValuePair<HistType, byte[]>>();
            // If either one is missing, the list stays empty and every histogram control below is
            // hidden.
            if (graphDataTypes != null && graphDic != null)
            {
                // Histograms are collected in HistoShowTypeDic enumeration order. That order fixes
                // which control each one is assigned to below.
                foreach (KeyValuePair<HistType, GraphDataType> item in HistoShowTypeDic)
                {
                    if (graphDataTypes.Contains(item.Value) && graphDic.ContainsKey(item.Value))
                    {
                        histDataList.Add(new KeyValuePair<HistType, byte[]>(item.Key, graphDic[item.Value]));
                    }
                }
            }

            // Histogram 显示
            for (int i = 0; i < histCtrls.Count; i++)
            {
                // Controls with no matching image are hidden and reset, so a graph from the
                // previous sample never stays on screen.
                if (histDataList.Count > i)
                {
                    var histItem = histDataList[i];
                    // GDI+ reads the stream for as long as the image lives, so the stream is left open.
                    histCtrls[i].Render(Image.FromStream(new MemoryStream(histItem.Value)));
                    // The data key goes into Tag, and the container title follows that key rather
                    // than the control's designer setting.
                    histCtrls[i].Tag = histDataList[i].Key;
                    this.SetVisible(histCtrls[i], true);
                    UIHelper.SetTitle(histDataList[i].Key, histCtrls[i].Parent as TitleContainer);
                }
                else
                {
                    this.SetVisible(histCtrls[i], false);
                    // 初始化 控件
                    histCtrls[i].Initialize();
                }
            }

            // 得到有效的Scatter 数据
            List<KeyValuePair<DataName, byte[]>> scatterImages = new List<KeyValuePair<DataName, byte[]>>();
            // Scattergrams use the same rule as histograms: a type is used only when it is listed
            // in GraphDataTypes and also has bytes in AllGraphics.
            if (graphDataTypes != null && graphDic != null)
            {
                // ScatterShowTypeDic has five entries but only four controls exist. When all five
                // scattergrams are available, the fifth in order gets no control and is not shown.
                foreach (KeyValuePair<DataName, GraphDataType> item in ScatterShowTypeDic)
                {
                    if (graphDataTypes.Contains(item.Value) && graphDic.ContainsKey(item.Value))
                    {
                        scatterImages.Add(new KeyValuePair<DataName, byte[]>(item.Key, graphDic[item.Value]));
                    }
                }
            }

            // Scatter 显示
            AnalyseInfo ai = (testModel == null) ? null : testModel.AnalyseInfo;
            if (ai != null)
            {
                ai.GetsParaSeqVer(); // 散点图参数时序
            }

            // For example, with only Baso and Ret available the list is [Baso, Ret] in the
            // dictionary's listed order, so scatterDiff shows BASO, scatterBaso shows RET, and
            // scatterRet and scatterNrbc are hidden.
            for (int i = 0; i < scatterCtrls.Count; i++) // 散点一共4个（Baso DIFF RET Nrbc）
            {
                if (scatterImages.Count > i)
                {
                    var item = scatterImages[i];
                    // GDI+ reads the stream for as long as the image lives, so the stream is left open.
                    scatterCtrls[i].Render(Image.FromStream(new MemoryStream(item.Value)));
                    // The key stored here is what OnGraphicClick later casts to DataName, so a
                    // control's click follows the image it shows, not its designer ScatterType.
                    scatterCtrls[i].Tag = scatterImages[i].Key;
                    this.SetVisible(scatterCtrls[i], true);
                    UIHelper.SetTitle(scatterImages[i].Key, scatterCtrls[i].Parent as TitleContainer);
                }
                else
                {
                    this.SetVisible(scatterCtrls[i], false);
                    // 初始化 控件
                    scatterCtrls[i].Initialize();
                }
            }
        }

        /// <summary>
        /// Returns an empty string when no sample is loaded; RefreshSelectedPic treats that as
        /// "show the placeholder image".
        /// </summary>
        private string SampleId
        {
            get
            {
                if (sampleModel != null && sampleModel.ViewModel != null)
                {
                    return sampleModel.ViewModel.Identifier;
                }
                return string.Empty;
            }
        }

        /// <summary>
        /// Used as the second part of the key for the frame cache lookup in RefreshSelectedPic.
        /// </summary>
        private string ScanTestId
        {
            get
            {
                // Returns an empty string unless the scan test exists and is a hematology test.
                var testModel = sampleModel == null || sampleModel.ViewModel == null ? null : sampleModel.ViewModel.GetThirdPartyScanningTest();
                if (testModel != null && testModel.IsHemaTest)
                {
                    return testModel.Identifier;
                }
                return string.Empty;
            }
        }

        /// <summary>
        /// This is never null. It holds the WBC categories followed by the non-WBC categories, and
        /// is empty when there is no hematology scan test.
        /// </summary>
        private List<ThirdPartyScanningCellCategoryData> AllCategories
        {
            get
            {
                var testModel = sampleModel == null || sampleModel.ViewModel == null ? null : sampleModel.ViewModel.GetThirdPartyScanningTest();
                if (testModel == null || !testModel.IsHemaTest)
                {
                    return new List<ThirdPartyScanningCellCategoryData>();
                }

                var wbcData = testModel.WbcData;
                var cates = wbcData == null ? null : wbcData.WbcCategories;
                var nonCates = wbcData == null ? null : wbcData.NonWbcCategories;
                var result = new List<ThirdPartyScanningCellCategoryData>();
                if (cates != null && cates.Count > 0)
                {
                    result.AddRange(cates);
                }
                if (nonCates != null && nonCates.Count > 0)
                {
                    result.AddRange(nonCates);
                }

                return result;
            }
        }

        /// <summary>
        /// 刷新已选择的白细胞图像
        /// </summary>
        private void RefreshSelectedPic()
        {
            // Each read of AllCategories builds a new list from the scanning test, so this
            // captures the categories once for the whole refresh.
            var cates = AllCategories;
            // Only frames in the Selected state are listed. They come in category order (WBC
            // first, then non-WBC) and in frame order within each category.
            var framesIds = cates.SelectMany(c => c.Frames).Where(f => Quavito.Hematology.CommonTypes.ThirdPartyScanningFrameState.Selected == f.State).Select(id => id.Identifier).ToList();
            // With nothing selected the grid is emptied and the frame cache is not queried.
            if (framesIds.Count <= 0)
            {
                dgvSelected.RowCount = 0;
                return;
            }

            //拿到所有的标识
            var sampleId = SampleId;
            var scanTestId = ScanTestId;
            // Reassigned at the top of each loop pass before any use, so its initial empty value
            // is never looked up.
            var framesId = string.Empty;

            //全部都取出来放在内存里面
            framesDic = HemaScanningFrameCacheManager.Instance.GetOrCacheFramesDic(
                sampleId, scanTestId, ScanFrameType.SelectedWbc, framesIds);

            //创建图像
            Image img = null;

            // The row count is set before filling so each index i has a row; each row shows one
            // frame.
            dgvSelected.RowCount = framesIds.Count;
            for (int i = 0; i < framesIds.Count; ++i)
            {
                framesId = framesIds[i];

                //得到图像
                if (string.IsNullOrEmpty(sampleId) || string.IsNullOrEmpty(scanTestId) || string.IsNullOrEmpty(framesId))
                {
                    // Rows whose frame identifier is empty, or whose sample or scan test
                    // identifier is empty, get the shared placeholder without a lookup in
                    // cachedImagesDic.
                    img = emptyImg;
                }
                else
                {
                    //统一GDI++创建图像的方式
                    img = UIHelper.GetOrCreateScanImage(cachedImagesDic, framesDic, framesId);
                    // A frame that could not be built also falls back to the placeholder, so every
                    // row gets an image.
                    img = img == null ? emptyImg : img;
                }

                //放入图像
                dgvSelected[0, i].Value = img;
            }
        }

        /// <summary>
        /// 设置控件的可见性
        /// 图形控件为支持柔性布局，现在在外面再套了一层TitleContainer，需要特殊处理
        /// </summary>
        /// <param name="ctrl"></param>
        /// <param name="visible"></param>
        private void SetVisible(Control ctrl, bool visible)
        {
            if (ctrl == null)
            {
                return;
            }

            // Graph controls sit inside a TitleContainer. Hiding the container hides the title
            // with the graph. A control with no such parent is left unchanged.
            TitleContainer tCtrl = ctrl.Parent as TitleContainer;
            if (tCtrl != null)
            {
                tCtrl.Visible = visible;
            }
        }
        #endregion

        #region Event Handler

        /// <summary>
        /// 当前显示的sample发生变化
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnSampleModelChanged(object sender, EventArgs e)
        {
            // While inactive, model changes are ignored here; OnEnter redraws on return.
            if (Isactive)
            {
                ReFreshData();
            }
        }

        /// <summary>
        /// 模型状态发生变化
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnSampleStateChanged(object sender, EventArgs e)
        {
            // This only refreshes the view model and does not redraw; redrawing happens in
            // OnSampleModelChanged.
            if (sampleModel != null)
            {
                sampleModel.ReFreshViewModel();
            }
        }

        /// <summary>
        /// 图形控件点击处理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnGraphicClick(object sender, MouseEventArgs e)
        {
            // Tag holds the DataName that UpdateGraphic assigned to the scattergram.
            if (e.Button == MouseButtons.Left && sender is ScatterGraphCtrl2D)
            {
                // 获取型号类型
                ItemType itemType = ItemType.None;
                // ItemType stays None when there is no sample info, and the enlarged view still
                // opens with that value.
                if (sampleModel != null && sampleModel.ViewModel != null && sampleModel.ViewModel.SampleInfo != null)
                {
                    itemType = sampleModel.ViewModel.SampleInfo.ItemType;
                }

                // The enlarged view gets the view model's CurrentTest, not the blood-routine
                // report test that UpdateGraphic drew the thumbnails from.
                TestModel curTest = (sampleModel == null || sampleModel.ViewModel == null) ? null : sampleModel.ViewModel.CurrentTest;

                // 弹出大图
                UIHelper.Show3DForm((DataName)(sender as ScatterGraphCtrl2D).Tag, sampleModel.ViewModel.Identifier, curTest, itemType, this);
            }
        }

        /// <summary>
        /// Opens a modal dialog where the frames that count as selected can be changed for the
        /// current sample's scanning test.
        /// </summary>
        private void OnBtnSelectPicClick(object sender, EventArgs e)
        {
            var sample = sampleModel == null ? null : sampleModel.ViewModel;
            var test = sample == null ? null : sample.CurrentTest.ThirdPartyScanningTest;
            // Without a hematology scan test the dialog is not opened.
            if (test == null || !test.IsHemaTest)
            {
                return;
            }

            // The using block disposes the dialog itself only after DisposeCachedImage has run at
            // the end of its body.
            using (var dlg = new ScanWbcImageSelectForm())
            {
                // The dialog receives the whole sample view model, not only the scanning test
                // checked above.
                dlg.SetData(sample);
                // The new selection is saved only on OK. The view model is then refreshed so the
                // selected-image column can be rebuilt.
                if (DialogResult.OK == dlg.ShowDialog())
                {
                    // The dialog's CurSelectFrameIds are sent to the sample manager service under
                    // the sample's identifier, and nothing is sent when the dialog is cancelled.
                    Quavito.Hematology.LabXpertServices.ClientServiceOP.Instance.SampleManagerService.ResetWbcObservationFramesSelection(sample.Identifier, dlg.CurSelectFrameIds);
                    sampleModel.ReFreshViewModel();
                }
                // The dialog's cached images are released whether the user confirmed or cancelled.
                dlg.DisposeCachedImage();
            }
        }

        #endregion

        #region 设计器支持

        /// <summary> 
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// mainTableLayout splits the 1410-pixel width into a 240-wide left column (patient info,
        /// flag, specialist prompt, remark), an 8-pixel gap, and resultTableLayout, which spans all
        /// nine rows and fills the remaining 1162.
        /// </summary>
        private Quavito.Hematology.PublicControls.MRTableLayoutPanel mainTableLayout;
        /// <summary>
        /// Its fixed columns total 566 pixels (8 + 120 + 280 + 8 + 150), so at a width of 1162 the
        /// percent column gets 596 for results and graphs, the category grids span 120 + 280 = 400,
        /// and the selected-image column is 150.
        /// </summary>
        private Quavito.Hematology.PublicControls.MRTableLayoutPanel resultTableLayout;
        private Quavito.Hematology.CustomControls.TitleContainer tcpatientBaseInfo;
        private TitleLabel lblPatientInfo;
        private ExpandBox expandBoxFlag;
        private ExpandBox expandBoxSpecialistPrompt;
        private ExpandBox expandBoxRemark;
        private Quavito.Hematology.CustomControls.TitleContainer tcpSelectedWbc;
        private Quavito.Hematology.CustomControls.TitleContainer tcpRoutineBloodResult;
        /// <summary>
        /// Both category grids have the same four read-only, unsortable columns, with fill weights
        /// 52.5, 17.5, 17.5 and 12.5; the flag column is hidden.
        /// </summary>
        private SetupDataGridView dgvWhiteCells;
        private SetupDataGridView dgvNonWhiteCells;
        private TitleContainer tcpGraph;
        /// <summary>
        /// paramResult fills resultTableLayout's percent row: 884 minus the fixed rows 25 + 3 + 8 +
        /// 34 + 8 + 312 = 390 leaves 494 pixels, which matches its designer height.
        /// </summary>
        private MicroResultControl paramResult;
        /// <summary>
        /// Has the single image column colWbcPic, whose cells RefreshSelectedPic fills at column
        /// index 0.
        /// </summary>
        private Quavito.Hematology.PublicControls.MRDataGridView dgvSelected;
        private System.Windows.Forms.DataGridViewImageColumn colWbcPic;
        private Quavito.Hematology.PublicControls.MRDataGridViewTextBoxColumn colWhiteCell;
        private Quavito.Hematology.PublicControls.MRDataGridViewTextBoxColumn colWhiteCellCount;
        private Quavito.Hematology.PublicControls.MRDataGridViewTextBoxColumn colWhiteCellPercent;
        private Quavito.Hematology.PublicControls.MRDataGridViewTextBoxColumn colWhiteCellFlag;
        private Quavito.Hematology.PublicControls.MRDataGridViewTextBoxColumn colNonWhiteCell;
        private Quavito.Hematology.PublicControls.MRDataGridViewTextBoxColumn colNonWhiteCellCount;
        private Quavito.Hematology.PublicControls.MRDataGridViewTextBoxColumn colNonWhiteCellPercent;
        private Quavito.Hematology.PublicControls.MRDataGridViewTextBoxColumn colNonWhiteCellFlag;

        /// <summary> 
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            // Only the designer container is disposed here; the panel's cached frame images are
            // released separately, by ReFreshData and OnDetachApp.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码

        /// <summary> 
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            this.mainTableLayout = new Quavito.Hematology.PublicControls.MRTableLayoutPanel();
            this.resultTableLayout = new Quavito.Hematology.PublicControls.MRTableLayoutPanel();
            this.tcpSelectedWbc = new Quavito.Hematology.CustomControls.TitleContainer();
            this.dgvSelected = new Quavito.Hematology.PublicControls.MRDataGridView();
            this.colWbcPic = new System.Windows.Forms.DataGridViewImageColumn();
            this.tcpRoutineBloodResult = new Quavito.Hematology.CustomControls.TitleContainer();
            this.dgvWhiteCells = new SetupDataGridView();
            this.colWhiteCell = new Quavito.Hematology.PublicControls.MRDataGridViewTextBoxColumn();
            this.colWhiteCellCount = new Quavito.Hematology.PublicControls.MRDataGridViewTextBoxColumn();
            this.colWhiteCellPercent = new Quavito.Hematology.PublicControls.MRDataGridViewTextBoxColumn();
            this.colWhiteCellFlag = new Quavito.Hematology.PublicControls.MRDataGridViewTextBoxColumn();
            this.dgvNonWhiteCells = new SetupDataGridView();
            this.colNonWhiteCell = new Quavito.Hematology.PublicControls.MRDataGridViewTextBoxColumn();
            this.colNonWhiteCellCount = new Quavito.Hematology.PublicControls.MRDataGridViewTextBoxColumn();
            this.colNonWhiteCellPercent = new Quavito.Hematology.PublicControls.MRDataGridViewTextBoxColumn();
            this.colNonWhiteCellFlag = new Quavito.Hematology.PublicControls.MRDataGridViewTextBoxColumn();
            this.tcpGraph = new Quavito.Hematology.CustomControls.TitleContainer();
            this.tcscatterNrbc = new Quavito.Hematology.CustomControls.TitleContainer();
            this.scatterNrbc = new Quavito.Hematology.CustomControls.ScatterGraphCtrl2D();
            this.tcscatterRet = new Quavito.Hematology.CustomControls.TitleContainer();
            this.scatterRet = new Quavito.Hematology.CustomControls.ScatterGraphCtrl2D();
            this.tcscatterBaso = new Quavito.Hematology.CustomControls.TitleContainer();
            this.scatterBaso = new Quavito.Hematology.CustomControls.ScatterGraphCtrl2D();
            this.tcscatterDiff = new Quavito.Hematology.CustomControls.TitleContainer();
            this.scatterDiff = new Quavito.Hematology.CustomControls.ScatterGraphCtrl2D();
            this.tchistPlt = new Quavito.Hematology.CustomControls.TitleContainer();
            this.histPlt = new Quavito.Hematology.CustomControls.HistogramGraphCtrl2D();
            this.tchistRbc = new Quavito.Hematology.CustomControls.TitleContainer();
            this.histRbc = new Quavito.Hematology.CustomControls.HistogramGraphCtrl2D();
            this.paramResult = new MicroResultControl();
            this.btnSelectPic = new MRPlainButton();
            this.tcpatientBaseInfo = new Quavito.Hematology.CustomControls.TitleContainer();
            this.lblPatientInfo = new TitleLabel();
            this.expandBoxFlag = new ExpandBox();
            this.expandBoxSpecialistPrompt = new ExpandBox();
            this.expandBoxRemark = new ExpandBox();
            this.mainTableLayout.SuspendLayout();
            this.resultTableLayout.SuspendLayout();
            this.tcpSelectedWbc.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvSelected)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvWhiteCells)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvNonWhiteCells)).BeginInit();
            this.tcpGraph.SuspendLayout();
            this.tcscatterNrbc.SuspendLayout();
            this.tcscatterRet.SuspendLayout();
            this.tcscatterBaso.SuspendLayout();
            this.tcscatterDiff.SuspendLayout();
            this.tchistPlt.SuspendLayout();
            this.tchistRbc.SuspendLayout();
            this.tcpatientBaseInfo.SuspendLayout();
            this.SuspendLayout();
            // 
            // mainTableLayout
            // 
            this.mainTableLayout.ColumnCount = 3;
            this.mainTableLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 240F));
            this.mainTableLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 8F));
            this.mainTableLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.mainTableLayout.Controls.Add(this.resultTableLayout, 2, 0);
            this.mainTableLayout.Controls.Add(this.tcpatientBaseInfo, 0, 2);
            this.mainTableLayout.Controls.Add(this.expandBoxFlag, 0, 4);
            this.mainTableLayout.Controls.Add(this.expandBoxSpecialistPrompt, 0, 6);
            this.mainTableLayout.Controls.Add(this.expandBoxRemark, 0, 8);
            this.mainTableLayout.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mainTableLayout.Location = new System.Drawing.Point(0, 0);
            this.mainTableLayout.Margin = new System.Windows.Forms.Padding(0);
            this.mainTableLayout.Name = "mainTableLayout";
            this.mainTableLayout.RowCount = 9;
            this.mainTableLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 60F));
            this.mainTableLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 8F));
            this.mainTableLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 290F));
            this.mainTableLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 8F));
            this.mainTableLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 145F));
            this.mainTableLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 8F));
            this.mainTableLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 145F));
            this.mainTableLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 8F));
            this.mainTableLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.mainTableLayout.Size = new System.Drawing.Size(1410, 884);
            this.mainTableLayout.TabIndex = 0;
            // 
            // resultTableLayout
            // 
            this.resultTableLayout.ColumnCount = 6;
            this.resultTableLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.resultTableLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 8F));
            this.resultTableLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 120F));
            this.resultTableLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 280F));
            this.resultTableLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 8F));
            this.resultTableLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 150F));
            this.resultTableLayout.Controls.Add(this.tcpSelectedWbc, 5, 0);
            this.resultTableLayout.Controls.Add(this.tcpRoutineBloodResult, 0, 0);
            this.resultTableLayout.Controls.Add(this.dgvWhiteCells, 2, 0);
            this.resultTableLayout.Controls.Add(this.dgvNonWhiteCells, 2, 6);
            this.resultTableLayout.Controls.Add(this.tcpGraph, 0, 4);
            this.resultTableLayout.Controls.Add(this.paramResult, 0, 2);
            this.resultTableLayout.Controls.Add(this.btnSelectPic, 3, 4);
            this.resultTableLayout.Dock = System.Windows.Forms.DockStyle.Fill;
            this.resultTableLayout.Location = new System.Drawing.Point(248, 0);
            this.resultTableLayout.Margin = new System.Windows.Forms.Padding(0);
            this.resultTableLayout.Name = "resultTableLayout";
            this.resultTableLayout.RowCount = 7;
            this.mainTableLayout.SetRowSpan(this.resultTableLayout, 9);
            this.resultTableLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.resultTableLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 3F));
            this.resultTableLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.resultTableLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 8F));
            this.resultTableLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 34F));
            this.resultTableLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 8F));
            this.resultTableLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 312F));
            this.resultTableLayout.Size = new System.Drawing.Size(1162, 884);
            this.resultTableLayout.TabIndex = 0;
            // 
            // tcpSelectedWbc
            // 
            this.tcpSelectedWbc.BackColor = System.Drawing.Color.White;
            this.tcpSelectedWbc.Controls.Add(this.dgvSelected);
            this.tcpSelectedWbc.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tcpSelectedWbc.Location = new System.Drawing.Point(1012, 0);
            this.tcpSelectedWbc.Margin = new System.Windows.Forms.Padding(0);
            this.tcpSelectedWbc.Name = "tcpSelectedWbc";
            this.resultTableLayout.SetRowSpan(this.tcpSelectedWbc, 7);
            this.tcpSelectedWbc.Size = new System.Drawing.Size(150, 884);
            this.tcpSelectedWbc.TabIndex = 0;
            this.tcpSelectedWbc.Title = "#已选中白细胞";
            // 
            // dgvSelected
            // 
            this.dgvSelected.AllowUserToAddRows = false;
            this.dgvSelected.AllowUserToDeleteRows = false;
            this.dgvSelected.AllowUserToResizeColumns = false;
            this.dgvSelected.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dgvSelected.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dgvSelected.BackgroundColor = System.Drawing.Color.White;
            this.dgvSelected.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.dgvSelected.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.None;
            this.dgvSelected.ColumnHeadersVisible = false;
            this.dgvSelected.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colWbcPic});
            this.dgvSelected.CrossHeadText = null;
            this.dgvSelected.Identifier = null;
            this.dgvSelected.Location = new System.Drawing.Point(3, 28);
            this.dgvSelected.Name = "dgvSelected";
            this.dgvSelected.PageRepeatPrint = false;
            this.dgvSelected.PrintId = null;
            this.dgvSelected.RowHeadersVisible = false;
            this.dgvSelected.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.dgvSelected.Size = new System.Drawing.Size(144, 853);
            this.dgvSelected.TabIndex = 0;
            this.dgvSelected.VirtualModeSortedColumn = null;
            this.dgvSelected.VirtualModeSortOrder = System.Windows.Forms.SortOrder.None;
            // 
            // colWbcPic
            // 
            this.colWbcPic.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.colWbcPic.HeaderText = "以选中的白细胞";
            this.colWbcPic.ImageLayout = System.Windows.Forms.DataGridViewImageCellLayout.Zoom;
            this.colWbcPic.Name = "colWbcPic";
            this.colWbcPic.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.colWbcPic.Width = 144;
            // 
            // tcpRoutineBloodResult
            // 
            this.tcpRoutineBloodResult.BackColor = System.Drawing.Color.White;
            this.tcpRoutineBloodResult.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tcpRoutineBloodResult.Location = new System.Drawing.Point(0, 0);
            this.tcpRoutineBloodResult.Margin = new System.Windows.Forms.Padding(0);
            this.tcpRoutineBloodResult.Name = "tcpRoutineBloodResult";
            this.tcpRoutineBloodResult.Size = new System.Drawing.Size(596, 25);
            this.tcpRoutineBloodResult.TabIndex = 1;
            this.tcpRoutineBloodResult.Title = "#血常规结果";
            // 
            // dgvWhiteCells
            // 
            this.dgvWhiteCells.AllowUserToAddRows = false;
            this.dgvWhiteCells.AllowUserToDeleteRows = false;
            this.dgvWhiteCells.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dgvWhiteCells.BackgroundColor = System.Drawing.Color.White;
            this.dgvWhiteCells.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(234)))), ((int)(((byte)(241)))), ((int)(((byte)(247)))));
            dataGridViewCellStyle1.Font = new System.Drawing.Font("SimSun", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvWhiteCells.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.dgvWhiteCells.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colWhiteCell,
            this.colWhiteCellCount,
            this.colWhiteCellPercent,
            this.colWhiteCellFlag});
            this.resultTableLayout.SetColumnSpan(this.dgvWhiteCells, 2);
            this.dgvWhiteCells.CrossHeadText = null;
            this.dgvWhiteCells.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvWhiteCells.Identifier = null;
            this.dgvWhiteCells.Location = new System.Drawing.Point(604, 0);
            this.dgvWhiteCells.Margin = new System.Windows.Forms.Padding(0);
            this.dgvWhiteCells.MultiSelect = false;
            this.dgvWhiteCells.Name = "dgvWhiteCells";
            this.dgvWhiteCells.PageRepeatPrint = false;
            this.dgvWhiteCells.PrintId = null;
            this.dgvWhiteCells.ReadOnly = true;
            this.dgvWhiteCells.RowHeadersVisible = false;
            this.resultTableLayout.SetRowSpan(this.dgvWhiteCells, 3);
            this.dgvWhiteCells.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvWhiteCells.Size = new System.Drawing.Size(400, 522);
            this.dgvWhiteCells.TabIndex = 2;
            this.dgvWhiteCells.UnifyUI = false;
            this.dgvWhiteCells.VirtualModeSortedColumn = null;
            this.dgvWhiteCells.VirtualModeSortOrder = System.Windows.Forms.SortOrder.None;
            // 
            // colWhiteCell
            // 
            this.colWhiteCell.FillWeight = 52.5F;
            this.colWhiteCell.HeaderText = "#白细胞";
            this.colWhiteCell.Name = "colWhiteCell";
            this.colWhiteCell.ReadOnly = true;
            this.colWhiteCell.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // colWhiteCellCount
            // 
            this.colWhiteCellCount.FillWeight = 17.5F;
            this.colWhiteCellCount.HeaderText = "#计数";
            this.colWhiteCellCount.Name = "colWhiteCellCount";
            this.colWhiteCellCount.ReadOnly = true;
            this.colWhiteCellCount.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // colWhiteCellPercent
            // 
            this.colWhiteCellPercent.FillWeight = 17.5F;
            this.colWhiteCellPercent.HeaderText = "#%";
            this.colWhiteCellPercent.Name = "colWhiteCellPercent";
            this.colWhiteCellPercent.ReadOnly = true;
            this.colWhiteCellPercent.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // colWhiteCellFlag
            // 
            this.colWhiteCellFlag.FillWeight = 12.5F;
            this.colWhiteCellFlag.HeaderText = "#Flag";
            this.colWhiteCellFlag.Name = "colWhiteCellFlag";
            this.colWhiteCellFlag.ReadOnly = true;
            this.colWhiteCellFlag.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.colWhiteCellFlag.Visible = false;
            // 
            // dgvNonWhiteCells
            // 
            this.dgvNonWhiteCells.AllowUserToAddRows = false;
            this.dgvNonWhiteCells.AllowUserToDeleteRows = false;
            this.dgvNonWhiteCells.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dgvNonWhiteCells.BackgroundColor = System.Drawing.Color.White;
            this.dgvNonWhiteCells.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(234)))), ((int)(((byte)(241)))), ((int)(((byte)(247)))));
            dataGridViewCellStyle2.Font = new System.Drawing.Font("SimSun", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvNonWhiteCells.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle2;
            this.dgvNonWhiteCells.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colNonWhiteCell,
            this.colNonWhiteCellCount,
            this.colNonWhiteCellPercent,
            this.colNonWhiteCellFlag});
            this.resultTableLayout.SetColumnSpan(this.dgvNonWhiteCells, 2);
            this.dgvNonWhiteCells.CrossHeadText = null;
            this.dgvNonWhiteCells.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvNonWhiteCells.Identifier = null;
            this.dgvNonWhiteCells.Location = new System.Drawing.Point(604, 572);
            this.dgvNonWhiteCells.Margin = new System.Windows.Forms.Padding(0);
            this.dgvNonWhiteCells.MultiSelect = false;
            this.dgvNonWhiteCells.Name = "dgvNonWhiteCells";
            this.dgvNonWhiteCells.PageRepeatPrint = false;
            this.dgvNonWhiteCells.PrintId = null;
            this.dgvNonWhiteCells.ReadOnly = true;
            this.dgvNonWhiteCells.RowHeadersVisible = false;
            this.dgvNonWhiteCells.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvNonWhiteCells.Size = new System.Drawing.Size(400, 312);
            this.dgvNonWhiteCells.TabIndex = 3;
            this.dgvNonWhiteCells.UnifyUI = false;
            this.dgvNonWhiteCells.VirtualModeSortedColumn = null;
            this.dgvNonWhiteCells.VirtualModeSortOrder = System.Windows.Forms.SortOrder.None;
            // 
            // colNonWhiteCell
            // 
            this.colNonWhiteCell.FillWeight = 52.5F;
            this.colNonWhiteCell.HeaderText = "#非白细胞";
            this.colNonWhiteCell.Name = "colNonWhiteCell";
            this.colNonWhiteCell.ReadOnly = true;
            this.colNonWhiteCell.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // colNonWhiteCellCount
            // 
            this.colNonWhiteCellCount.FillWeight = 17.5F;
            this.colNonWhiteCellCount.HeaderText = "#计数";
            this.colNonWhiteCellCount.Name = "colNonWhiteCellCount";
            this.colNonWhiteCellCount.ReadOnly = true;
            this.colNonWhiteCellCount.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // colNonWhiteCellPercent
            // 
            this.colNonWhiteCellPercent.FillWeight = 17.5F;
            this.colNonWhiteCellPercent.HeaderText = "#%";
            this.colNonWhiteCellPercent.Name = "colNonWhiteCellPercent";
            this.colNonWhiteCellPercent.ReadOnly = true;
            this.colNonWhiteCellPercent.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // colNonWhiteCellFlag
            // 
            this.colNonWhiteCellFlag.FillWeight = 12.5F;
            this.colNonWhiteCellFlag.HeaderText = "#Flag";
            this.colNonWhiteCellFlag.Name = "colNonWhiteCellFlag";
            this.colNonWhiteCellFlag.ReadOnly = true;
            this.colNonWhiteCellFlag.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.colNonWhiteCellFlag.Visible = false;
            // 
            // tcpGraph
            // 
            this.tcpGraph.BackColor = System.Drawing.Color.White;
            this.tcpGraph.Controls.Add(this.tcscatterNrbc);
            this.tcpGraph.Controls.Add(this.tcscatterRet);
            this.tcpGraph.Controls.Add(this.tcscatterBaso);
            this.tcpGraph.Controls.Add(this.tcscatterDiff);
            this.tcpGraph.Controls.Add(this.tchistPlt);
            this.tcpGraph.Controls.Add(this.tchistRbc);
            this.tcpGraph.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tcpGraph.Location = new System.Drawing.Point(0, 530);
            this.tcpGraph.Margin = new System.Windows.Forms.Padding(0);
            this.tcpGraph.Name = "tcpGraph";
            this.resultTableLayout.SetRowSpan(this.tcpGraph, 3);
            this.tcpGraph.Size = new System.Drawing.Size(596, 354);
            this.tcpGraph.TabIndex = 4;
            this.tcpGraph.Title = "#图形";
            // 
            // tcscatterNrbc
            // 
            this.tcscatterNrbc.BackColor = System.Drawing.Color.White;
            this.tcscatterNrbc.Controls.Add(this.scatterNrbc);
            this.tcscatterNrbc.Location = new System.Drawing.Point(486, 169);
            this.tcscatterNrbc.Margin = new System.Windows.Forms.Padding(0);
            this.tcscatterNrbc.Name = "tcscatterNrbc";
            this.tcscatterNrbc.Size = new System.Drawing.Size(156, 180);
            this.tcscatterNrbc.TabIndex = 11;
            this.tcscatterNrbc.Title = "NRBC";
            // 
            // scatterNrbc
            // 
            this.scatterNrbc.CoordAxisColor = System.Drawing.Color.White;
            this.scatterNrbc.CoordBackColor = System.Drawing.Color.Black;
            this.scatterNrbc.CoordBackImage = null;
            this.scatterNrbc.CoordInfo = null;
            this.scatterNrbc.CoordMargin = new System.Windows.Forms.Padding(10, 12, 12, 10);
            this.scatterNrbc.CoordScaleFont = new System.Drawing.Font("Arial", 7F);
            this.scatterNrbc.CoordScaleLineLen = 4;
            this.scatterNrbc.CoordTextColor = System.Drawing.Color.White;
            this.scatterNrbc.CoordTitle = "NRBC";
            this.scatterNrbc.CoordTitleColor = System.Drawing.Color.White;
            this.scatterNrbc.CoordTitleFont = new System.Drawing.Font("Arial", 10F);
            this.scatterNrbc.CoordXunit = "FL";
            this.scatterNrbc.CoordYunit = "FS";
            this.scatterNrbc.IscolorfulPrint = true;
            this.scatterNrbc.Isprint = false;
            this.scatterNrbc.Location = new System.Drawing.Point(3, 27);
            this.scatterNrbc.Name = "scatterNrbc";
            this.scatterNrbc.ParasVer = Quavito.Hematology.CustomControls.ParaSeqVer.BCCommomPara;
            this.scatterNrbc.ScatterType = Quavito.Hematology.CustomControls.DataName.Nrbc;
            this.scatterNrbc.Size = new System.Drawing.Size(150, 150);
            this.scatterNrbc.TabIndex = 0;
            // 
            // tcscatterRet
            // 
            this.tcscatterRet.BackColor = System.Drawing.Color.White;
            this.tcscatterRet.Controls.Add(this.scatterRet);
            this.tcscatterRet.Location = new System.Drawing.Point(326, 169);
            this.tcscatterRet.Margin = new System.Windows.Forms.Padding(0);
            this.tcscatterRet.Name = "tcscatterRet";
            this.tcscatterRet.Size = new System.Drawing.Size(155, 180);
            this.tcscatterRet.TabIndex = 10;
            this.tcscatterRet.Title = "RET";
            // 
            // scatterRet
            // 
            this.scatterRet.CoordAxisColor = System.Drawing.Color.White;
            this.scatterRet.CoordBackColor = System.Drawing.Color.Black;
            this.scatterRet.CoordBackImage = null;
            this.scatterRet.CoordInfo = null;
            this.scatterRet.CoordMargin = new System.Windows.Forms.Padding(10, 12, 12, 10);
            this.scatterRet.CoordScaleFont = new System.Drawing.Font("Arial", 7F);
            this.scatterRet.CoordScaleLineLen = 4;
            this.scatterRet.CoordTextColor = System.Drawing.Color.White;
            this.scatterRet.CoordTitle = "RET";
            this.scatterRet.CoordTitleColor = System.Drawing.Color.White;
            this.scatterRet.CoordTitleFont = new System.Drawing.Font("Arial", 10F);
            this.scatterRet.CoordXunit = "FL";
            this.scatterRet.CoordYunit = "FS";
            this.scatterRet.IscolorfulPrint = true;
            this.scatterRet.Isprint = false;
            this.scatterRet.Location = new System.Drawing.Point(3, 27);
            this.scatterRet.Name = "scatterRet";
            this.scatterRet.ParasVer = Quavito.Hematology.CustomControls.ParaSeqVer.BCCommomPara;
            this.scatterRet.ScatterType = Quavito.Hematology.CustomControls.DataName.Ret;
            this.scatterRet.Size = new System.Drawing.Size(150, 150);
            this.scatterRet.TabIndex = 0;
            // 
            // tcscatterBaso
            // 
            this.tcscatterBaso.BackColor = System.Drawing.Color.White;
            this.tcscatterBaso.Controls.Add(this.scatterBaso);
            this.tcscatterBaso.Location = new System.Drawing.Point(166, 169);
            this.tcscatterBaso.Margin = new System.Windows.Forms.Padding(0);
            this.tcscatterBaso.Name = "tcscatterBaso";
            this.tcscatterBaso.Size = new System.Drawing.Size(155, 180);
            this.tcscatterBaso.TabIndex = 9;
            this.tcscatterBaso.Title = "BASO";
            // 
            // scatterBaso
            // 
            this.scatterBaso.CoordAxisColor = System.Drawing.Color.White;
            this.scatterBaso.CoordBackColor = System.Drawing.Color.Black;
            this.scatterBaso.CoordBackImage = null;
            this.scatterBaso.CoordInfo = null;
            this.scatterBaso.CoordMargin = new System.Windows.Forms.Padding(10, 12, 12, 10);
            this.scatterBaso.CoordScaleFont = new System.Drawing.Font("Arial", 7F);
            this.scatterBaso.CoordScaleLineLen = 4;
            this.scatterBaso.CoordTextColor = System.Drawing.Color.White;
            this.scatterBaso.CoordTitle = "BASO";
            this.scatterBaso.CoordTitleColor = System.Drawing.Color.White;
            this.scatterBaso.CoordTitleFont = new System.Drawing.Font("Arial", 10F);
            this.scatterBaso.CoordXunit = "SS";
            this.scatterBaso.CoordYunit = "FS";
            this.scatterBaso.IscolorfulPrint = true;
            this.scatterBaso.Isprint = false;
            this.scatterBaso.Location = new System.Drawing.Point(3, 27);
            this.scatterBaso.Name = "scatterBaso";
            this.scatterBaso.ParasVer = Quavito.Hematology.CustomControls.ParaSeqVer.BCCommomPara;
            this.scatterBaso.ScatterType = Quavito.Hematology.CustomControls.DataName.Baso;
            this.scatterBaso.Size = new System.Drawing.Size(150, 150);
            this.scatterBaso.TabIndex = 0;
            // 
            // tcscatterDiff
            // 
            this.tcscatterDiff.BackColor = System.Drawing.Color.White;
            this.tcscatterDiff.Controls.Add(this.scatterDiff);
            this.tcscatterDiff.Location = new System.Drawing.Point(6, 169);
            this.tcscatterDiff.Margin = new System.Windows.Forms.Padding(0);
            this.tcscatterDiff.Name = "tcscatterDiff";
            this.tcscatterDiff.Size = new System.Drawing.Size(155, 180);
            this.tcscatterDiff.TabIndex = 8;
            this.tcscatterDiff.Title = "DIFF";
            // 
            // scatterDiff
            // 
            this.scatterDiff.CoordAxisColor = System.Drawing.Color.White;
            this.scatterDiff.CoordBackColor = System.Drawing.Color.Black;
            this.scatterDiff.CoordBackImage = null;
            this.scatterDiff.CoordInfo = null;
            this.scatterDiff.CoordMargin = new System.Windows.Forms.Padding(10, 12, 12, 10);
            this.scatterDiff.CoordScaleFont = new System.Drawing.Font("Arial", 7F);
            this.scatterDiff.CoordScaleLineLen = 4;
            this.scatterDiff.CoordTextColor = System.Drawing.Color.White;
            this.scatterDiff.CoordTitle = "DIFF";
            this.scatterDiff.CoordTitleColor = System.Drawing.Color.White;
            this.scatterDiff.CoordTitleFont = new System.Drawing.Font("Arial", 10F);
            this.scatterDiff.CoordXunit = "SS";
            this.scatterDiff.CoordYunit = "FL";
            this.scatterDiff.IscolorfulPrint = true;
            this.scatterDiff.Isprint = false;
            this.scatterDiff.Location = new System.Drawing.Point(3, 27);
            this.scatterDiff.Name = "scatterDiff";
            this.scatterDiff.ParasVer = Quavito.Hematology.CustomControls.ParaSeqVer.BCCommomPara;
            this.scatterDiff.ScatterType = Quavito.Hematology.CustomControls.DataName.Diff;
            this.scatterDiff.Size = new System.Drawing.Size(150, 150);
            this.scatterDiff.TabIndex = 0;
            // 
            // tchistPlt
            // 
            this.tchistPlt.BackColor = System.Drawing.Color.White;
            this.tchistPlt.Controls.Add(this.histPlt);
            this.tchistPlt.Location = new System.Drawing.Point(166, 29);
            this.tchistPlt.Margin = new System.Windows.Forms.Padding(0);
            this.tchistPlt.Name = "tchistPlt";
            this.tchistPlt.Size = new System.Drawing.Size(156, 134);
            this.tchistPlt.TabIndex = 5;
            this.tchistPlt.Tag = "";
            this.tchistPlt.Title = "PLT";
            // 
            // histPlt
            // 
            this.histPlt.CoordAxisColor = System.Drawing.Color.White;
            this.histPlt.CoordBackColor = System.Drawing.Color.Black;
            this.histPlt.CoordBackImage = null;
            this.histPlt.CoordMargin = new System.Windows.Forms.Padding(4, 15, 4, 15);
            this.histPlt.CoordScaleFont = new System.Drawing.Font("Arial", 7F);
            this.histPlt.CoordScaleLineLen = 4;
            this.histPlt.CoordTextColor = System.Drawing.Color.White;
            this.histPlt.CoordTitle = "PLT";
            this.histPlt.CoordTitleColor = System.Drawing.Color.White;
            this.histPlt.CoordTitleFont = new System.Drawing.Font("Arial", 10F);
            this.histPlt.CoordXunit = "fL";
            this.histPlt.CoordYunit = "";
            this.histPlt.HistFillColor = System.Drawing.Color.Green;
            this.histPlt.HistMaxScaleX = 40;
            this.histPlt.HistMaxScaleY = 150;
            this.histPlt.HistScaleArrX = new int[] {
        0,
        10,
        20,
        30};
            this.histPlt.HistScaleStrideX = 5;
            this.histPlt.HistSideLineColor = System.Drawing.Color.Gold;
            this.histPlt.HistSortLineColor = System.Drawing.Color.White;
            this.histPlt.HistSortLineStyle = System.Drawing.Drawing2D.DashStyle.Dash;
            this.histPlt.HistType = Quavito.Hematology.CustomControls.HistType.Plt;
            this.histPlt.HistUseFill = true;
            this.histPlt.IscolorfulPrint = true;
            this.histPlt.Isprint = false;
            this.histPlt.Location = new System.Drawing.Point(3, 27);
            this.histPlt.Name = "histPlt";
            this.histPlt.Size = new System.Drawing.Size(150, 105);
            this.histPlt.SrcHistData = null;
            this.histPlt.TabIndex = 0;
            // 
            // tchistRbc
            // 
            this.tchistRbc.BackColor = System.Drawing.Color.White;
            this.tchistRbc.Controls.Add(this.histRbc);
            this.tchistRbc.Location = new System.Drawing.Point(6, 29);
            this.tchistRbc.Margin = new System.Windows.Forms.Padding(0);
            this.tchistRbc.Name = "tchistRbc";
            this.tchistRbc.Size = new System.Drawing.Size(155, 134);
            this.tchistRbc.TabIndex = 4;
            this.tchistRbc.Title = "RBC";
            // 
            // histRbc
            // 
            this.histRbc.CoordAxisColor = System.Drawing.Color.White;
            this.histRbc.CoordBackColor = System.Drawing.Color.Black;
            this.histRbc.CoordBackImage = null;
            this.histRbc.CoordMargin = new System.Windows.Forms.Padding(4, 15, 4, 15);
            this.histRbc.CoordScaleFont = new System.Drawing.Font("Arial", 7F);
            this.histRbc.CoordScaleLineLen = 4;
            this.histRbc.CoordTextColor = System.Drawing.Color.White;
            this.histRbc.CoordTitle = "666";
            this.histRbc.CoordTitleColor = System.Drawing.Color.White;
            this.histRbc.CoordTitleFont = new System.Drawing.Font("Arial", 10F);
            this.histRbc.CoordXunit = "66";
            this.histRbc.CoordYunit = "";
            this.histRbc.HistFillColor = System.Drawing.Color.Green;
            this.histRbc.HistMaxScaleX = 320;
            this.histRbc.HistMaxScaleY = 150;
            this.histRbc.HistScaleArrX = new int[] {
        0,
        100,
        200};
            this.histRbc.HistScaleStrideX = 50;
            this.histRbc.HistSideLineColor = System.Drawing.Color.Gold;
            this.histRbc.HistSortLineColor = System.Drawing.Color.White;
            this.histRbc.HistSortLineStyle = System.Drawing.Drawing2D.DashStyle.Dash;
            this.histRbc.HistType = Quavito.Hematology.CustomControls.HistType.Wbc;
            this.histRbc.HistUseFill = true;
            this.histRbc.IscolorfulPrint = true;
            this.histRbc.Isprint = false;
            this.histRbc.Location = new System.Drawing.Point(3, 27);
            this.histRbc.Name = "histRbc";
            this.histRbc.Size = new System.Drawing.Size(150, 105);
            this.histRbc.SrcHistData = null;
            this.histRbc.TabIndex = 0;
            // 
            // paramResult
            // 
            this.paramResult.BackColor = System.Drawing.Color.Transparent;
            this.paramResult.Dock = System.Windows.Forms.DockStyle.Fill;
            this.paramResult.Location = new System.Drawing.Point(0, 28);
            this.paramResult.Margin = new System.Windows.Forms.Padding(0);
            this.paramResult.Name = "paramResult";
            this.paramResult.Size = new System.Drawing.Size(596, 494);
            this.paramResult.TabIndex = 6;
            // 
            // btnSelectPic
            // 
            this.btnSelectPic.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSelectPic.BackColor = System.Drawing.Color.Transparent;
            this.btnSelectPic.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnSelectPic.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(56)))), ((int)(((byte)(176)))), ((int)(((byte)(38)))));
            this.btnSelectPic.ConstHeight = 34;
            this.btnSelectPic.FlatAppearance.BorderSize = 0;
            this.btnSelectPic.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.btnSelectPic.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnSelectPic.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnSelectPic.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnSelectPic.FloatImg = null;
            this.btnSelectPic.FocusImg = null;
            this.btnSelectPic.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(55)))), ((int)(((byte)(176)))), ((int)(((byte)(38)))));
            this.btnSelectPic.Image = null;
            this.btnSelectPic.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnSelectPic.InvalidImg = null;
            this.btnSelectPic.Location = new System.Drawing.Point(829, 530);
            this.btnSelectPic.Margin = new System.Windows.Forms.Padding(0, 0, 10, 0);
            this.btnSelectPic.Name = "btnSelectPic";
            this.btnSelectPic.NormalImg = null;
            this.btnSelectPic.PressedImg = null;
            this.btnSelectPic.ShowBorder = true;
            this.btnSelectPic.Size = new System.Drawing.Size(165, 34);
            this.btnSelectPic.TabIndex = 5;
            this.btnSelectPic.Text = "#选择图片";
            this.btnSelectPic.UseVisualStyleBackColor = false;
            this.btnSelectPic.Click += new System.EventHandler(this.OnBtnSelectPicClick);
            // 
            // tcpatientBaseInfo
            // 
            this.tcpatientBaseInfo.BackColor = System.Drawing.Color.White;
            this.tcpatientBaseInfo.Controls.Add(this.lblPatientInfo);
            this.tcpatientBaseInfo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tcpatientBaseInfo.Location = new System.Drawing.Point(0, 68);
            this.tcpatientBaseInfo.Margin = new System.Windows.Forms.Padding(0);
            this.tcpatientBaseInfo.Name = "tcpatientBaseInfo";
            this.tcpatientBaseInfo.Size = new System.Drawing.Size(240, 290);
            this.tcpatientBaseInfo.TabIndex = 1;
            this.tcpatientBaseInfo.Title = "#病人简介";
            // 
            // lblPatientInfo
            // 
            this.lblPatientInfo.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblPatientInfo.BackColor = System.Drawing.Color.White;
            this.lblPatientInfo.Identifier = null;
            this.lblPatientInfo.Image = null;
            this.lblPatientInfo.Location = new System.Drawing.Point(1, 26);
            this.lblPatientInfo.Name = "lblPatientInfo";
            this.lblPatientInfo.Padding = new System.Windows.Forms.Padding(5, 10, 5, 5);
            this.lblPatientInfo.PageRepeatPrint = false;
            this.lblPatientInfo.PrintId = null;
            this.lblPatientInfo.Size = new System.Drawing.Size(238, 260);
            this.lblPatientInfo.TabIndex = 0;
            this.lblPatientInfo.Text = "titleLabel1";
            this.lblPatientInfo.UseMnemonic = false;
            // 
            // expandBoxFlag
            // 
            this.expandBoxFlag.Dock = System.Windows.Forms.DockStyle.Fill;
            this.expandBoxFlag.IsShowEdit = false;
            this.expandBoxFlag.Location = new System.Drawing.Point(0, 366);
            this.expandBoxFlag.Margin = new System.Windows.Forms.Padding(0);
            this.expandBoxFlag.Msg = null;
            this.expandBoxFlag.Name = "expandBoxFlag";
            this.expandBoxFlag.Padding = new System.Windows.Forms.Padding(3, 28, 3, 3);
            this.expandBoxFlag.Size = new System.Drawing.Size(240, 145);
            this.expandBoxFlag.TabIndex = 2;
            this.expandBoxFlag.Title = "#Flag";
            // 
            // expandBoxSpecialistPrompt
            // 
            this.expandBoxSpecialistPrompt.Dock = System.Windows.Forms.DockStyle.Fill;
            this.expandBoxSpecialistPrompt.IsShowEdit = false;
            this.expandBoxSpecialistPrompt.Location = new System.Drawing.Point(0, 519);
            this.expandBoxSpecialistPrompt.Margin = new System.Windows.Forms.Padding(0);
            this.expandBoxSpecialistPrompt.Msg = null;
            this.expandBoxSpecialistPrompt.Name = "expandBoxSpecialistPrompt";
            this.expandBoxSpecialistPrompt.Padding = new System.Windows.Forms.Padding(3, 28, 3, 3);
            this.expandBoxSpecialistPrompt.Size = new System.Drawing.Size(240, 145);
            this.expandBoxSpecialistPrompt.TabIndex = 3;
            this.expandBoxSpecialistPrompt.Title = "#专家提示";
            // 
            // expandBoxRemark
            // 
            this.expandBoxRemark.Dock = System.Windows.Forms.DockStyle.Fill;
            this.expandBoxRemark.IsShowEdit = false;
            this.expandBoxRemark.Location = new System.Drawing.Point(0, 672);
            this.expandBoxRemark.Margin = new System.Windows.Forms.Padding(0);
            this.expandBoxRemark.Msg = null;
            this.expandBoxRemark.Name = "expandBoxRemark";
            this.expandBoxRemark.Padding = new System.Windows.Forms.Padding(3, 28, 3, 3);
            this.expandBoxRemark.Size = new System.Drawing.Size(240, 212);
            this.expandBoxRemark.TabIndex = 4;
            this.expandBoxRemark.Title = "#备注";
            // 
            // ScanWbcResultPanel
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.mainTableLayout);
            this.Name = "ScanWbcResultPanel";
            this.Size = new System.Drawing.Size(1410, 884);
            this.mainTableLayout.ResumeLayout(false);
            this.resultTableLayout.ResumeLayout(false);
            this.tcpSelectedWbc.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvSelected)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvWhiteCells)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvNonWhiteCells)).EndInit();
            this.tcpGraph.ResumeLayout(false);
            this.tcscatterNrbc.ResumeLayout(false);
            this.tcscatterRet.ResumeLayout(false);
            this.tcscatterBaso.ResumeLayout(false);
            this.tcscatterDiff.ResumeLayout(false);
            this.tchistPlt.ResumeLayout(false);
            this.tchistRbc.ResumeLayout(false);
            this.tcpatientBaseInfo.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// 直方图类型与图形数据类型的对应关系
        /// </summary>
        private static Dictionary<HistType, GraphDataType> HistoShowTypeDic = new Dictionary<HistType, GraphDataType>() 
        {
            {HistType.Plt, GraphDataType.Plt}, {HistType.Rbc,GraphDataType.Rbc}
        };

        /// <summary>
        /// 散点图类型与图形数据类型的对应关系
        /// </summary>
        private static Dictionary<DataName, GraphDataType> ScatterShowTypeDic = new Dictionary<DataName, GraphDataType>() 
        {
            {DataName.Diff, GraphDataType.Diff}, {DataName.Baso,GraphDataType.Baso},
            {DataName.Ret, GraphDataType.Ret}, {DataName.Nrbc,GraphDataType.Nrbc},
            {DataName.PltO, GraphDataType.PltO}, 
        };
        /// <summary>
        /// Each graph control sits in its own TitleContainer inside tcpGraph, and SetVisible shows
        /// or hides a graph by toggling that container. The RBC and PLT histograms sit side by side
        /// at x = 6 and 166, each 134 pixels high.
        /// </summary>
        private Quavito.Hematology.CustomControls.TitleContainer tchistPlt;
        private Quavito.Hematology.CustomControls.HistogramGraphCtrl2D histPlt;
        private Quavito.Hematology.CustomControls.TitleContainer tchistRbc;
        private Quavito.Hematology.CustomControls.HistogramGraphCtrl2D histRbc;
        /// <summary>
        /// The four scatter containers sit in one row at y = 169, laid out left to right as DIFF,
        /// BASO, RET and NRBC at x = 6, 166, 326 and 486.
        /// </summary>
        private Quavito.Hematology.CustomControls.TitleContainer tcscatterNrbc;
        private Quavito.Hematology.CustomControls.ScatterGraphCtrl2D scatterNrbc;
        private Quavito.Hematology.CustomControls.TitleContainer tcscatterRet;
        private Quavito.Hematology.CustomControls.ScatterGraphCtrl2D scatterRet;
        private Quavito.Hematology.CustomControls.TitleContainer tcscatterBaso;
        private Quavito.Hematology.CustomControls.ScatterGraphCtrl2D scatterBaso;
        private Quavito.Hematology.CustomControls.TitleContainer tcscatterDiff;
        private Quavito.Hematology.CustomControls.ScatterGraphCtrl2D scatterDiff;
        /// <summary>
        /// Unlike the other designer controls this button is protected, so derived panels can reach
        /// it; its Click is wired to OnBtnSelectPicClick in InitializeComponent.
        /// </summary>
        protected MRPlainButton  btnSelectPic;
        /// <summary>
        /// This placeholder is static and shared by every instance of the panel and every empty
        /// row.
        /// </summary>
        private static Image emptyImg = Properties.Resources.Empty;

        #endregion
    }
}
