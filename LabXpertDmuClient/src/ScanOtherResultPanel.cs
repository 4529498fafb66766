/*
 * Shows the non-WBC scan frames and the RBC and PLT morphology results of the current sample's
 * third-party scanning test. SetModel attaches the panel to a sample view model, and entering the
 * panel, or a model change while it is active, runs ReFreshData. ReFreshData releases cached
 * images, loads frame bytes through HemaScanningFrameCacheManager, rebuilds the thumbnail strip
 * and fills both morphology grids. The thumbnail grid is in virtual mode: its cells carry only a
 * frame identifier in Tag, and images are built on demand from framesDic into cachedImagesDic.
 * Selecting a thumbnail shows the same cached image in the large picture box.
 */
using System;
using System.Windows.Forms;
using Quavito.Hematology.LabXpertServices;
using System.Collections.Generic;
using System.Linq;
using Quavito.Hematology.Utility;
using System.Drawing;
using Quavito.Hematology.PublicControls;

namespace LabXpertDmuClient
{
    public partial class ScanOtherResultPanel : ModulePanel
    {
        #region ---Fields And Ctors---
        /// <summary>
        /// Placeholder image handed to the thumbnail grid when identifiers are missing or no image
        /// can be built. It is static and kept outside cachedImagesDic.
        /// </summary>
        static Image emptyImg = Properties.Resources.Empty;
        /// <summary>
        /// Pixel width of each thumbnail column made by CreatePicColumn.
        /// </summary>
        const int SmallPicWidth = 190;

        /// <summary>
        /// Raw morphology flags that ToDisplayFlag turns into localized text. Any other flag value
        /// is shown unchanged.
        /// </summary>
        private const string MORPHOLOGY_1_PLUS = "1+";

        private const string MORPHOLOGY_2_PLUS = "2+";

        private const string MORPHOLOGY_3_PLUS = "3+";

        private const string MORPHOLOGY_4_PLUS = "4+";


        //全局通知的model实例对象
        private ISampleViewModel sampleModel;

        // 第三方扫描帧图像字节集合, 按镜检时间顺序排列
        Dictionary<string, byte[]> framesDic;

        // 第三方扫描帧图像图片集合, 按镜检时间顺序排列
        Dictionary<string, Image> cachedImagesDic = new Dictionary<string, Image>();

        /// <summary>
        /// The designer layout is built first, then runtime styling is applied on top of it;
        /// InitSmallPicDgv replaces some designer settings, such as the cell border style.
        /// </summary>
        public ScanOtherResultPanel()
        {
            InitializeComponent();
            UIHelper.SetScanDgvStyle(dgvRbc);
            UIHelper.SetScanDgvStyle(dgvPlt);
            InitSmallPicDgv();
        }
        #endregion

        #region ---Properties---
        // 当前样本ID
        private string SampleId
        {
            get
            {
                // With no model or no view model this yields an empty string, which makes
                // OnDgvSmallPicCellValueNeeded fall back to emptyImg.
                if (sampleModel != null && sampleModel.ViewModel != null)
                {
                    return sampleModel.ViewModel.Identifier;
                }
                return string.Empty;
            }
        }

        // 当前第三方扫描测试ID
        private string ScanTestId
        {
            get
            {
                var hemaScanningTest = sampleModel?.ViewModel?.GetThirdPartyScanningTest();
                // Only a test that reports IsHemaTest counts; a missing or non-hema test gives an
                // empty string.
                if (hemaScanningTest != null && hemaScanningTest.IsHemaTest)
                {
                    return hemaScanningTest.Identifier;
                }
                return string.Empty;
            }
        }
        #endregion

        #region ---Public Method---

        public override void LoadCtrlsText()
        {
            base.LoadCtrlsText();
            // Replaces the designer's placeholder headers (the texts starting with "#") with
            // localized text. The RBC and PLT grids share the keys for level and percent.
            colRedCellName.HeaderText = ResManager.GetStrOrId("IDS_RBC_MORPHOLOGY");
            colRedCellValue.HeaderText = ResManager.GetStrOrId("IDS_MORPHOLOGY_LEVEL");
            colRedCellPercentage.HeaderText = ResManager.GetStrOrId("IDS_TITLE_PERCENT");
            colPltName.HeaderText = ResManager.GetStrOrId("IDS_PLT_MORPHOLOGY");
            colPltValue.HeaderText = ResManager.GetStrOrId("IDS_MORPHOLOGY_LEVEL");
            colPltPercentage.HeaderText = ResManager.GetStrOrId("IDS_TITLE_PERCENT");
        }

        //设置model, 并订阅相应事件
        public void SetModel(ISampleViewModel model)
        {
            // The old model is unsubscribed before the new one is stored, so passing the same
            // model twice still leaves one subscription per event. Passing null only detaches.
            if (sampleModel != null)
            {
                // 退订model事件
                sampleModel.ViewModelChanged -= OnSampleModelChanged;
                sampleModel.SampleStateChanged -= OnSampleStateChanged;
            }

            sampleModel = model;

            if (model != null)
            {
                // 订阅model事件
                sampleModel.ViewModelChanged += OnSampleModelChanged;
                sampleModel.SampleStateChanged += OnSampleStateChanged;
            }
        }
        #endregion

        #region ---Protect method---
        protected override void OnEnter()
        {
            base.OnEnter();
            // Data is reloaded on every entry because OnSampleModelChanged ignores changes while
            // the panel is inactive.
            ReFreshData();
        }

        protected override void OnDetachApp()
        {
            base.OnDetachApp();

            // Handlers are removed but sampleModel keeps its reference; only the image cache is
            // released here.
            if (sampleModel != null)
            {
                // 退订model事件
                sampleModel.ViewModelChanged -= OnSampleModelChanged;
                sampleModel.SampleStateChanged -= OnSampleStateChanged;
            }

            // 释放图片资源
            UIHelper.DisposeImageResouce(cachedImagesDic);
        }
        #endregion

        #region ---Private Methods---
        private void InitSmallPicDgv()
        {
            dgvSmallPic.UnifyUI = false;
            // Fits the designer's 134-pixel strip. UpdateGraphic later resizes row 0 to the grid's
            // current height.
            dgvSmallPic.RowTemplate.Height = 129;
            dgvSmallPic.RowsDefaultCellStyle.BackColor = Color.White;
            dgvSmallPic.DefaultCellStyle.SelectionBackColor = SystemColors.Highlight;
            dgvSmallPic.DefaultCellStyle.Padding = new Padding(2);
            dgvSmallPic.CellBorderStyle = DataGridViewCellBorderStyle.SingleVertical;
            dgvSmallPic.GridColor = LabXpertColorTable.Instance.DgvBorderColor;
        }

        private DataGridViewImageColumn CreatePicColumn(int index)
        {
            // Name and header are the 1-based frame position, so the third frame gets column "3".
            // The header stays hidden because the designer turns column headers off.
            var column = new DataGridViewImageColumn
            {
                AutoSizeMode = DataGridViewAutoSizeColumnMode.None,
                ImageLayout = DataGridViewImageCellLayout.Zoom,
                Width = SmallPicWidth,
                Name = index.ToString(),
                HeaderText = index.ToString()
            };
            return column;
        }

        private void ReFreshData()
        {
            // 释放图片资源
            UIHelper.DisposeImageResouce(cachedImagesDic);
            // Order matters: the cache is emptied and framesDic replaced before UpdateGraphic,
            // whose selection call and the grid's value requests read both dictionaries.
            UpdateCurrentFrames();
            // 更新画面
            UpdateGraphic();
            RefreshRbcParams();
            RefreshPltParams();
        }

        // 更新当前帧
        private void UpdateCurrentFrames()
        {
            framesDic = new Dictionary<string, byte[]>();
            List<string> uids = new List<string>();

            // 获取非WBC帧的查询UID
            var hemaScanningTest = sampleModel?.ViewModel?.GetThirdPartyScanningTest();
            var nonwbcFrames = hemaScanningTest?.IsHemaTest == true
                ? hemaScanningTest.NonWbcFrames
                : null;
            if (nonwbcFrames != null)
            {
                uids = nonwbcFrames.Select(f => f.Identifier).ToList();
            }

            // Frames are requested as the RbcPlt type. When no hema test or frames exist, uids
            // stays an empty list.
            framesDic = HemaScanningFrameCacheManager.Instance.GetOrCacheFramesDic(SampleId, ScanTestId, ScanFrameType.RbcPlt, uids);
        }

        private string ToDisplayName(Dictionary<string, string> idsMap, string type)
        {
            // Unmapped types are shown with their raw name instead of a localized one.
            if (!idsMap.ContainsKey(type))
            {
                return type;
            }
            return ResManager.GetStrOrId(idsMap[type]);
        }

        private string ToDisplayFlag(string flag)
        {
            switch (flag)
            {
                case MORPHOLOGY_1_PLUS:
                    return ResManager.GetStrOrId("IDS_SET_MORPHOLOGY_1_PLUS");
                case MORPHOLOGY_2_PLUS:
                    return ResManager.GetStrOrId("IDS_SET_MORPHOLOGY_2_PLUS");
                case MORPHOLOGY_3_PLUS:
                    return ResManager.GetStrOrId("IDS_SET_MORPHOLOGY_3_PLUS");
                case MORPHOLOGY_4_PLUS:
                    return ResManager.GetStrOrId("IDS_SET_MORPHOLOGY_4_PLUS");
            }

            return flag;
        }

        private void RefreshRbcParams()
        {
            var hemaScanningTest = sampleModel?.ViewModel?.GetThirdPartyScanningTest();
            var rbcData = hemaScanningTest?.IsHemaTest == true
                          ? hemaScanningTest.RbcData
                          : null;
            var mophoList = rbcData?.Mophologies;
            //数据为空，清空数据显示
            if (mophoList == null || mophoList.Count <= 0)
            {
                dgvRbc.RowCount = 0;
                return;
            }

            var rbcParamIdsMap = DictionaryServiceOP.HemaScanRbcMophoParamIdsMap;
            dgvRbc.RowCount = mophoList.Count;
            for (int i = 0; i < mophoList.Count; i++)
            {
                var rbcParam = mophoList[i];
                string rbcParamName = ToDisplayName(rbcParamIdsMap, rbcParam.Type);
                string rbcParamFlag = ToDisplayFlag(rbcParam.Flag);
                // One decimal place, so 12.345 becomes 12.3 under a culture that uses a dot. A
                // null percentage leaves the cell empty.
                string rbcParamValue = rbcParam.Percentage?.ToString("F1") ?? string.Empty;
                dgvRbc.Rows[i].SetValues(rbcParamName, rbcParamFlag, rbcParamValue);
            }
        }

        private void RefreshPltParams()
        {
            var hemaScanningTest = sampleModel?.ViewModel?.GetThirdPartyScanningTest();
            var pltData = hemaScanningTest?.IsHemaTest == true
                          ? hemaScanningTest.PltData
                          : null;
            var mophoList = pltData?.Mophologies;
            //数据为空，清空数据显示
            if (mophoList == null || mophoList.Count <= 0)
            {
                dgvPlt.RowCount = 0;
                return;
            }

            var rbcParamIdsMap = DictionaryServiceOP.HemaScanPltMophoParamIdsMap;
            dgvPlt.RowCount = mophoList.Count;
            for (int i = 0; i < mophoList.Count; i++)
            {
                var rbcParam = mophoList[i];
                string rbcParamName = ToDisplayName(rbcParamIdsMap, rbcParam.Type);
                string rbcParamFlag = ToDisplayFlag(rbcParam.Flag);
                string rbcParamValue = rbcParam.Percentage?.ToString("F1") ?? string.Empty;
                dgvPlt.Rows[i].SetValues(rbcParamName, rbcParamFlag, rbcParamValue);
            }
        }

        private void UpdateGraphic()
        {
            var hemaScanningTest = sampleModel?.ViewModel?.GetThirdPartyScanningTest();
            var nonWbcFrames = hemaScanningTest?.IsHemaTest == true
                ? hemaScanningTest.NonWbcFrames
                : null;
            // 非WBC图形的图片集合
            if (nonWbcFrames == null || nonWbcFrames.Length <= 0)
            {
                // No frames clears the large image and removes every thumbnail row and column.
                picLargeImage.Image = null;
                dgvSmallPic.Rows.Clear();
                dgvSmallPic.Columns.Clear();
                return;
            }

            //判断是否需要增加图片显示列
            var columnCount = dgvSmallPic.ColumnCount;
            // Matches the column count to the frame count. With 3 columns and 5 frames, columns
            // "4" and "5" are added. With 5 columns and 2 frames, indices 4, 3 and 2 are removed
            // from the end so the lower indices stay valid.
            if (nonWbcFrames.Length >= columnCount)
            {
                for (int i = columnCount; i < nonWbcFrames.Length; ++i)
                {
                    var col = CreatePicColumn(i + 1);
                    dgvSmallPic.Columns.Add(col);
                }
            }
            else //需要删除一些列
            {
                for (int i = columnCount - 1; i >= nonWbcFrames.Length; --i)
                {
                    dgvSmallPic.Columns.RemoveAt(i);
                }
            }

            //判断是否需要增加行
            if (dgvSmallPic.RowCount == 0)//目前固定只让在首行加数据
            {
                //增加行，并且根据表格区域的高度，动态调整行高
                dgvSmallPic.Rows.Add(1);
                // The new row is set to the grid's current height minus 2 pixels.
                dgvSmallPic.Rows[0].Height = dgvSmallPic.Height - 2;
            }

            ////设置表格内容
            for (int i = 0; i < nonWbcFrames.Length; ++i)
            {
                var frame = nonWbcFrames[i];
                // Storing the identifier in Tag is all that is needed. Virtual mode makes the grid
                // ask OnDgvSmallPicCellValueNeeded for the image when the cell is drawn. The
                // selection handler is then called directly so the large image matches the current
                // selection even if the selection did not change.
                dgvSmallPic[i, 0].Tag = frame.Identifier;
            }

            //缺省选中第一个图片
            OnDgvSmallPicSelectionChanged(dgvSmallPic, EventArgs.Empty);
        }
        #endregion

        #region Event handler
        // 第三方协议新增扫描图形
        private void OnSampleModelChanged(object sender, EventArgs e)
        {
            // Inactive panels skip the reload; OnEnter catches up later.
            if (this.Isactive)
            {
                ReFreshData();
            }
        }

        // 扫描图形状态更改
        private void OnSampleStateChanged(object sender, EventArgs e)
        {
            if (sampleModel != null)
            {
                // Only asks the model to rebuild its view model. This handler itself does not
                // reload the panel's data.
                sampleModel.ReFreshViewModel();
            }
        }

        private void OnDgvSmallPicCellValueNeeded(object sender, DataGridViewCellValueEventArgs e)
        {
            var sampleId = SampleId;
            var scanTestId = ScanTestId;
            // A cell without a Tag is treated as an empty identifier.
            var uid = dgvSmallPic[e.ColumnIndex, e.RowIndex].Tag == null ? string.Empty : (string)dgvSmallPic[e.ColumnIndex, e.RowIndex].Tag;
            // If any of the three identifiers is empty, the placeholder is used and no cache
            // lookup happens.
            if (string.IsNullOrEmpty(sampleId) || string.IsNullOrEmpty(scanTestId) || string.IsNullOrEmpty(uid))
            {
                e.Value = emptyImg;
                return;
            }

            var img = UIHelper.GetOrCreateScanImage(cachedImagesDic, framesDic, uid);
            // When the helper cannot produce an image, the placeholder is shown instead of a blank
            // cell.
            e.Value = img == null ? emptyImg : img;
        }

        private void OnDgvSmallPicSelectionChanged(object sender, EventArgs e)
        {
            var selectedCels = dgvSmallPic.SelectedCells;
            if (selectedCels != null && selectedCels.Count > 0)
            {
                // Only the first selected cell is used, since the grid allows a single selection.
                // Unlike the thumbnails, no placeholder is substituted here, so a null image
                // leaves the large picture blank.
                var uid = selectedCels[0].Tag == null ? string.Empty : (string)selectedCels[0].Tag;
                var img = UIHelper.GetOrCreateScanImage(cachedImagesDic, framesDic, uid);
                picLargeImage.Image = img;
            }
            else
            {
                // With nothing selected, the large picture is cleared.
                picLargeImage.Image = null;
            }
        }
        #endregion
    }
}
