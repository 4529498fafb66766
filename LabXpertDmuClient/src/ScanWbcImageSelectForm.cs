/*
 * Lets the user pick frame images from a sample's hematology scan test, grouped by cell category,
 * and shows the picks in a strip below. SetData stores the sample, loads the raw frame bytes into
 * framesDic, lays out the upper grid as a title row per category followed by picture rows, and
 * then rebuilds the lower strip. The only selection state is the Selected flag of the FrameTag
 * held by each upper-grid cell. CurSelectFrameIds, the lower strip and the selection count are all
 * derived from those flags by scanning the grid. Images are decoded on demand through the shared
 * UIHelper cache in cachedImagesDic, which DisposeCachedImage releases.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Drawing;
using System.Windows.Forms;
using Quavito.Hematology.PublicControls;
using Quavito.Hematology.Utility;
using System.Linq;
using LabXpertDmuClient.Properties;
using Quavito.Hematology.Logger;
using Quavito.Hematology.CustomControls;

using Quavito.Hematology.Applications;
namespace LabXpertDmuClient
{
    using Quavito.Hematology.LabXpertServices;
    public partial class ScanWbcImageSelectForm : MRFormFoundation
    {
        /// <summary>
        /// Carried in the Tag of each picture cell of dgvAllPic. Title-row cells and unused
        /// trailing cells keep a null Tag, and every scan relies on that to skip them.
        /// </summary>
        private class FrameTag
        {
            private string identifier;
            private bool selected;

            public FrameTag(string srcIdentifier, bool srcSelected)
            {
                identifier = srcIdentifier;
                selected = srcSelected;
            }

            public string Identifier
            {
                get { return identifier; }
                set { identifier = value; }
            }

            public bool Selected
            {
                get { return selected; }
                set { selected = value; }
            }
        }

        /// <summary>
        /// Checked only when a click turns a cell on. Selections loaded from frame state in
        /// RefreshAllPicDgv are not limited by it.
        /// </summary>
        private const int MaxSelectCount = 5;
        /// <summary>
        /// Pixel width of every image column in both grids. PicRowHeight falls back to it so that
        /// picture cells stay square.
        /// </summary>
        private const int ColWidth = 128;
        /// <summary>
        /// Shared placeholder, shown wherever no image can be produced for a cell.
        /// </summary>
        private static Image emptyImg = Resources.Empty;
        /// <summary>
        /// Maps a category type to the resource id used for that category's title text.
        /// </summary>
        private Dictionary<String, String> idsMap = DictionaryServiceOP.HemaScanParamIdsMap;
        /// <summary>
        /// Raw image bytes keyed by frame id, filled by UpdateCurrentFrames. Every image shown is
        /// decoded from this dictionary.
        /// </summary>
        private Dictionary<String, byte[]> framesDic;
        /// <summary>
        /// Decoded images keyed by frame id, filled by UIHelper.GetOrCreateScanImage and released
        /// only by DisposeCachedImage.
        /// </summary>
        private Dictionary<String, Image> cachedImagesDic = new Dictionary<String, Image>();
        private SampleModelDto sampleDto;

        public ScanWbcImageSelectForm()
        {
            // Must run first, because the two Init methods below configure grids it creates.
            InitializeComponent();
            InitAllPicDgv();
            InitSelectedPicDgv();
        }

        /// <summary>
        /// Rebuilt on every read by visiting each cell row by row. The ids therefore follow grid
        /// order (category, then position), not the order of the clicks. Returns an empty list when
        /// nothing is selected.
        /// </summary>
        public List<string> CurSelectFrameIds
        {
            get
            {
                List<String> ids = new List<String>();
                DataGridViewCell cell;
                FrameTag tag;
                for (int i = 0; i < this.dgvAllPic.RowCount; i++)
                {
                    for (int j = 0; j < this.dgvAllPic.ColumnCount; j++)
                    {
                        cell = this.dgvAllPic[j, i];
                        tag = cell.Tag as FrameTag;
                        if (tag != null && tag.Selected)
                        {
                            ids.Add(tag.Identifier);
                        }
                    }
                }

                return ids;
            }
        }

        private int CurSelecteFrameCount
        {
            // Does a full scan of the grid on each read.
            get
            {
                List<String> ids = CurSelectFrameIds;
                return ids.Count;
            }
        }

        private string SampleId
        {
            // Empty when no sample is set. Image lookups treat empty as "show the placeholder".
            get
            {
                if (this.sampleDto != null)
                {
                    return sampleDto.Identifier;
                }

                return string.Empty;
            }
        }

        private string TestId
        {
            // Returns empty unless the sample has a third-party scanning test that is a hema test.
            get
            {
                ThirdPartyScanningTestModel thirdPartyScanningTest = this.sampleDto == null ? null : this.sampleDto.GetThirdPartyScanningTest();
                if (thirdPartyScanningTest != null && thirdPartyScanningTest.IsHemaTest)
                {
                    return (thirdPartyScanningTest.Identifier);
                }

                return string.Empty;
            }
        }

        private int TitleRowHeight
        {
            get { return 30; }
        }

        private int PicRowHeight
        {
            // Uses the first column's width as the row height, so a 128-wide column gives 128×128
            // cells.
            get
            {
                if (this.dgvAllPic.ColumnCount > 0)
                {
                    return this.dgvAllPic.Columns[0].Width;
                }

                return ColWidth;
            }
        }

        #region Override
        /// <summary>
        /// Replaces the designer's default texts with localized strings.
        /// </summary>
        public override void LoadCtrlsText()
        {
            base.LoadCtrlsText();

            this.Text = ResManager.GetStrOrId("IDS_SELECTED_PICTURES");
            this.lblAllPic.Text = ResManager.GetStrOrId("IDS_OPTIONS");
            this.lblSelectedPic.Text = ResManager.GetStrOrId("IDS_SELECTED_WHITE_CELLS");
            this.btnOK.Text = ResManager.GetStrOrId("IDS_OK");
            this.btnCancel.Text = ResManager.GetStrOrId("IDS_CANCEL");
            this.btnDelete.Text = ResManager.GetString("IDS_DELETE");
            this.lblWbcOptTips.Text = ResManager.GetStrOrId("IDS_HEMA_WBC_OPT_TIPS");
        }
        #endregion Override

        /// <summary>
        /// Nothing in this class calls this, so decoded images stay cached until the owner of the
        /// form calls it.
        /// </summary>
        public void DisposeCachedImage()
        {
            UIHelper.DisposeImageResouce(cachedImagesDic);
        }

        #region 初始化
        private List<ThirdPartyScanningCellCategoryData> AllCategories
        {
            // Returns a new list on every read, WBC categories first and then non-WBC ones. It is
            // empty, never null, when there is no sample, no hema test or no WBC data.
            get
            {
                ThirdPartyScanningTestModel thirdPartyScanningTest = this.sampleDto == null ? null : this.sampleDto.GetThirdPartyScanningTest();
                if (thirdPartyScanningTest == null || !thirdPartyScanningTest.IsHemaTest)
                {
                    return new List<ThirdPartyScanningCellCategoryData>();
                }

                ThirdPartyScanningWbcObservationData wbc = thirdPartyScanningTest.WbcData;
                List<ThirdPartyScanningCellCategoryData> wbcCategories = wbc == null ? null : wbc.WbcCategories;
                List<ThirdPartyScanningCellCategoryData> nonWbcCategories = wbc == null ? null : wbc.NonWbcCategories;
                List<ThirdPartyScanningCellCategoryData> categories = new List<ThirdPartyScanningCellCategoryData>();
                if (wbcCategories != null && wbcCategories.Count > 0)
                {
                    categories.AddRange(wbcCategories);
                }

                if (nonWbcCategories != null && nonWbcCategories.Count > 0)
                {
                    categories.AddRange(nonWbcCategories);
                }

                return categories;
            }
        }
  
        /// <summary>
        /// The order matters. Frame bytes must be loaded before the grids ask for images. The upper
        /// grid must be rebuilt before the lower one, because the lower one reads selection from
        /// the upper grid's tags.
        /// </summary>
        public void SetData(SampleModelDto sample)
        {
            this.sampleDto = sample;
            this.UpdateCurrentFrames();
            this.RefreshAllPicDgv();
            this.RefreshSelectedPicDgv();
        }

        private void UpdateCurrentFrames()
        {
            // Collects the frame ids of every category that has a frame list, then asks the cache
            // manager for the WBC frame bytes of this sample and test.
            List<String> frameIds = new List<string>();
            AllCategories.Where(c => c.Frames != null).ToList().ForEach(c => { frameIds.AddRange(c.Frames.Select(p => p.Identifier)); });
            this.framesDic = HemaScanningFrameCacheManager.Instance.GetOrCacheFramesDic(this.SampleId, this.TestId, ScanFrameType.Wbc, frameIds);
        }

        private void InitAllPicDgv()
        {
            this.dgvAllPic.DefaultCellStyle.Padding = new Padding(2);
            // Keeps the grid's own selection color from showing. Chosen frames are marked instead
            // by the border drawn in OnDgvAllPicCellPainting.
            this.dgvAllPic.DefaultCellStyle.SelectionBackColor = Color.White;
        }

        private void InitSelectedPicDgv()
        {
            this.dgvSelectedPic.DefaultCellStyle.Padding = new Padding(2);
        }

        /// <summary>
        /// For each category with frames, adds a title row tagged with the category type, then
        /// picture rows of `column` cells. Example: with 9 columns and 20 frames it adds a title
        /// row and three picture rows holding 9, 9 and 2 frames. The last 7 cells of the third row
        /// keep null tags.
        /// </summary>
        private void RefreshAllPicDgv()
        {
            // Drops every row along with its tags, so any earlier selection is discarded and
            // rebuilt from frame state.
            this.dgvAllPic.RowCount = 0;
            int column = this.dgvAllPic.ColumnCount;
            if (column <= 0)
            {
                return;
            }

            List<ThirdPartyScanningCellCategoryData> categories = this.AllCategories;
            if (categories.Count <= 0)
            {
                return;
            }

            int row;
            foreach (ThirdPartyScanningCellCategoryData category in categories)
            {
                if (category != null)
                {
                    List<HemaScanningFrameData> frames = category.Frames;
                    if (frames != null && frames.Count > 0)
                    {
                        row = this.dgvAllPic.Rows.Add();
                        this.dgvAllPic.Rows[row].Height = this.TitleRowHeight;
                        this.dgvAllPic.Rows[row].Tag = category.Type;
                        for (int i = 0; i < frames.Count; i++)
                        {
                            // Wraps across the columns. Each time the index returns to 0, a new
                            // picture row is started.
                            int curColumn = i % column;
                            if (curColumn == 0)
                            {
                                row = this.dgvAllPic.Rows.Add();
                                this.dgvAllPic.Rows[row].Height = this.PicRowHeight;
                            }

                            HemaScanningFrameData frame = frames[i];
                            // The initial Selected flag comes from the frame's stored state. A
                            // null frame leaves the cell empty.
                            this.dgvAllPic[curColumn, row].Tag = frame == null ? null : new FrameTag(frame.Identifier, Quavito.Hematology.CommonTypes.ThirdPartyScanningFrameState.Selected == frame.State);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Keeps one row holding one column per selected id, growing or shrinking the columns to
        /// match. Example: 3 columns and 5 ids adds columns named "4" and "5"; 5 columns and 2 ids
        /// removes indexes 4, 3 and 2.
        /// </summary>
        private void RefreshSelectedPicDgv()
        {
            List<String> ids = this.CurSelectFrameIds;
            if (ids.Count <= 0)
            {
                // Removing rows as well as columns means the next non-empty call re-adds the
                // single row below.
                this.dgvSelectedPic.Rows.Clear();
                this.dgvSelectedPic.Columns.Clear();
                return;
            }

            int columnCount = this.dgvSelectedPic.ColumnCount;
            if (ids.Count >= columnCount)
            {
                for (int j = columnCount; j < ids.Count; j++)
                {
                    DataGridViewImageColumn imgColumn = this.CreatePicColumn(j + 1);
                    this.dgvSelectedPic.Columns.Add(imgColumn);
                }
            }
            else
            {
                for (int j = columnCount - 1; j >= ids.Count; j--)
                {
                    this.dgvSelectedPic.Columns.RemoveAt(j);
                }
            }

            if (this.dgvSelectedPic.RowCount <= 0)
            {
                this.dgvSelectedPic.Rows.Add(1);
                // Sizes the single row to almost the full grid height, since this grid has no
                // scroll bars.
                this.dgvSelectedPic.Rows[0].Height = this.dgvSelectedPic.Height - 2;
            }

            string sampleId = this.SampleId;
            string testId = this.TestId;
            String id = String.Empty;
            Image img = null;
            for (int i = 0; i < ids.Count; i++)
            {
                id = ids[i];
                // A missing sample, test or frame id falls back to the placeholder without
                // touching the cache.
                if (string.IsNullOrEmpty(sampleId) || string.IsNullOrEmpty(testId) || string.IsNullOrEmpty(id))
                {
                    img = emptyImg;
                }
                else
                {
                    img = UIHelper.GetOrCreateScanImage(this.cachedImagesDic, this.framesDic, id);
                    img = img == null ? emptyImg : img;
                }

                if (string.IsNullOrEmpty(id))
                {
                    GenericLogger<TraceLogger>.RecordInfo("ScanWbcImageSelectForm.RefreshSelectedPicDgv: sampleId is {0}, testId is {1}, frameId is {2}", sampleId, testId, id);
                }

                // The frame id is kept in the Tag so OnBtnDeleteClick can map a lower cell back to
                // the matching upper-grid tag.
                this.dgvSelectedPic[i, 0].Tag = id;
                this.dgvSelectedPic[i, 0].Value = img;
            }
        }

        /// <summary>
        /// Counts the frames of the first category whose type matches. Returns 0 when no category
        /// matches or its frame list is null.
        /// </summary>
        private int GetCategoryFrameCount(string type)
        {
            List<ThirdPartyScanningCellCategoryData> categories = this.AllCategories;
            if (categories.Count <= 0)
            {
                return 0;
            }

            ThirdPartyScanningCellCategoryData category = categories.FirstOrDefault(c => c.Type == type);
            if (category != null && category.Frames != null)
            {
                return category.Frames.Count;
            }

            return 0;
        }

        /// <summary>
        /// index is the 1-based position of the column and serves as both its name and its header.
        /// </summary>
        private DataGridViewImageColumn CreatePicColumn(int index)
        {
            DataGridViewImageColumn column = new DataGridViewImageColumn();
            column.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            column.ImageLayout = DataGridViewImageCellLayout.Zoom;
            column.Width = ColWidth;
            column.Name = index.ToString();
            column.HeaderText = index.ToString();
            return column;
        }
        #endregion
        #region EventHandle

        /// <summary>
        /// The upper grid is in virtual mode, so this runs only for cells being shown, and images
        /// are decoded lazily. Title cells and empty cells get the placeholder.
        /// </summary>
        private void OnDgvAllPicCellValueNeeded(object sender, DataGridViewCellValueEventArgs e)
        {
            string sampleId = this.SampleId;
            string testId = this.TestId;
            FrameTag tag = this.dgvAllPic[e.ColumnIndex, e.RowIndex].Tag as FrameTag;
            string frameId = tag == null ? string.Empty : tag.Identifier;
            if (string.IsNullOrEmpty(sampleId) || string.IsNullOrEmpty(this.TestId) || string.IsNullOrEmpty(frameId))
            {
                e.Value = emptyImg;
                return;
            }

            Image img = UIHelper.GetOrCreateScanImage(this.cachedImagesDic, this.framesDic, frameId);
            e.Value = img == null ? emptyImg : img;
        }

        private void OnBtnOKClick(object sender, EventArgs e)
        {
            // Setting DialogResult closes the modal form with that result.
            this.DialogResult = DialogResult.OK;
        }

        private void OnBtnCancelClick(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// Only title rows carry a string Tag. For those, the row is filled with the hint color and
        /// "title(count)" is drawn over it, such as a mapped title followed by "(12)". The title
        /// falls back to the raw type when idsMap has no entry.
        /// </summary>
        private void OnDgvAllPicRowPostPaint(object sender, DataGridViewRowPostPaintEventArgs e)
        {
            if (e.RowIndex >= 0)
            {
                DataGridViewRow row = this.dgvAllPic.Rows[e.RowIndex];
                String type = row.Tag == null ? String.Empty : (String)row.Tag;
                if (!String.IsNullOrEmpty(type))
                {
                    using (SolidBrush gridLinebrush = new SolidBrush(LabXpertColorTable.Instance.NoOperateHintColor))
                    {
                        // The container undoes the smoothing and text-rendering changes made below
                        // once drawing is done.
                        GraphicsContainer container = e.Graphics.BeginContainer();
                        e.Graphics.FillRectangle(gridLinebrush, e.RowBounds);
                        gridLinebrush.Color = LabXpertColorTable.Instance.MenuTextColor;

                        using (StringFormat format = new StringFormat())
                        {
                            e.Graphics.SmoothingMode = SmoothingMode.HighQuality;
                            e.Graphics.TextRenderingHint = TextRenderingHint.ClearTypeGridFit;
                            format.Alignment = StringAlignment.Near;
                            format.LineAlignment = StringAlignment.Center;
                            string title = this.idsMap.ContainsKey(type) ? ResManager.GetStrOrId(this.idsMap[type]) : type;
                            string content = string.Format("{0}({1})", title, this.GetCategoryFrameCount(type));
                            e.Graphics.DrawString(content, this.dgvAllPic.Font, gridLinebrush, e.RowBounds, format);
                        }

                        e.Graphics.EndContainer(container);
                    }
                }
            }
        }

        /// <summary>
        /// For a selected frame, paints the background and image normally and then draws a 2-pixel
        /// highlight border. e.Handled stops the default painting from drawing over the border.
        /// Unselected cells get default painting.
        /// </summary>
        private void OnDgvAllPicCellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            FrameTag tag = this.dgvAllPic[e.ColumnIndex, e.RowIndex].Tag as FrameTag;
            if (tag != null && tag.Selected)
            {
                string id = tag.Identifier;
                if (!string.IsNullOrEmpty(id))
                {
                    DataGridViewCell cell = this.dgvAllPic[e.ColumnIndex, e.RowIndex];
                    e.PaintBackground(e.ClipBounds, cell.Selected);
                    e.PaintContent(e.ClipBounds);
                    Rectangle rect = e.CellBounds;
                    // The border is inset by the cell padding. With Padding(2) on a 128×128 cell,
                    // it becomes 124×124 at offset (2,2).
                    rect.Width -= cell.InheritedStyle.Padding.Horizontal;
                    rect.Height -= cell.InheritedStyle.Padding.Vertical;
                    rect.X += cell.InheritedStyle.Padding.Left;
                    rect.Y += cell.InheritedStyle.Padding.Top;
                    using (Pen boldBlueLine = new Pen(SystemColors.Highlight, 2))
                    {
                        e.Graphics.DrawRectangle(boldBlueLine, rect);
                    }

                    e.Handled = true;
                }
            }
        }

        /// <summary>
        /// Toggles the clicked frame. The cap is checked only when adding, so deselecting is always
        /// allowed. The cell is then invalidated so its border redraws, and the lower strip is
        /// rebuilt.
        /// </summary>
        private void OnDgvAllPicCellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            DataGridViewCell cell = this.dgvAllPic[e.ColumnIndex, e.RowIndex];
            FrameTag tag = cell.Tag as FrameTag;
            if (tag != null)
            {
                if (!tag.Selected)
                {
                    int curCount = this.CurSelecteFrameCount;
                    if (curCount >= MaxSelectCount)
                    {
                        string tips = String.Format(ResManager.GetStrOrId("IDS_MAX_SELECT_PICTURES"), MaxSelectCount);
                        MRMsgTipsHelp.Instance.ShowTips(this.dgvAllPic, e.ColumnIndex, e.RowIndex, tips);
                        return;
                    }
                }

                tag.Selected = !tag.Selected;
                this.dgvAllPic.InvalidateCell(cell);
                this.RefreshSelectedPicDgv();
            }
        }

        /// <summary>
        /// Collects the frame ids of the selected cells in the lower strip and skips, with a log
        /// entry, any cell without an id. Only if at least one id remains does it ask for
        /// confirmation.
        /// </summary>
        private void OnBtnDeleteClick(object sender, EventArgs e)
        {
            DataGridViewSelectedCellCollection cells = this.dgvSelectedPic.SelectedCells;
            if (cells != null && cells.Count > 0)
            {
                List<String> ids = new List<string>();
                string tag;
                foreach (DataGridViewCell cell in cells)
                {
                    tag = cell.Tag == null ? string.Empty : (string)cell.Tag;
                    if (!String.IsNullOrEmpty(tag))
                    {
                        ids.Add(tag);
                    }
                    else
                    {
                        GenericLogger<TraceLogger>.RecordInfo("ScanWbcImageSelectForm.OnBtnDeleteClick: frameId is NullOrEmpty");
                    }
                }

                if (ids.Count > 0)
                {
                    DialogResult result = MRMessageBox.Show(ResManager.GetStrOrId("IDS_ENSURE_DELETE"), ResManager.GetStrOrId("IDS_DELETE"), MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                    if (result != DialogResult.Yes)
                    {
                        return;
                    }

                    DataGridViewCell c = null;
                    FrameTag t = null;
                    // Clears the flag on every upper-grid cell whose id was chosen, so the rebuild
                    // below drops those columns.
                    for (int i = 0; i < this.dgvAllPic.RowCount; i++)
                    {
                        for (int j = 0; j < this.dgvAllPic.ColumnCount; j++)
                        {
                            c = this.dgvAllPic[j, i];
                            t = c.Tag as FrameTag;
                            if (t != null && t.Selected && ids.Contains(t.Identifier))
                            {
                                t.Selected = false;
                                this.dgvAllPic.InvalidateCell(c);
                            }
                        }
                    }

                    this.RefreshSelectedPicDgv();
                }
            }
        }

        /// <summary>
        /// Right-click shows the full frame in the zoom form and leaves selection unchanged. Unlike
        /// CellValueNeeded, it does not check the sample or test id before looking up the image.
        /// </summary>
        private void dgvAllPic_CellMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                DataGridViewCell cell = this.dgvAllPic[e.ColumnIndex, e.RowIndex];
                FrameTag tag = cell.Tag as FrameTag;
                if (tag != null)
                {
                    string frameId = tag.Identifier;
                    if (string.IsNullOrEmpty(frameId))
                    {
                        return;
                    }

                    Image img = UIHelper.GetOrCreateScanImage(this.cachedImagesDic, this.framesDic, frameId);
                    if (img != null)
                    {
                        ZoomFormManager.ShowScan2DZoomForm(img, img.Size);
                    }
                }
            }
        }
        #endregion
    }
}
