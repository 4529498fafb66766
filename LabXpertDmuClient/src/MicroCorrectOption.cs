/*
 * Shows a dialog where the user picks which groups of microscopic-correction results to apply to a
 * sample's parameters, then merges the chosen groups into the caller's parameter list. On load,
 * SetData asks the sample manager service for corrected values of all four series, builds
 * dicSeries from fixed Diff and Nrbc lists plus any abnormal parameters found in either result
 * set, and fills the grid with a header row per series followed by that series' shown parameters
 * with old and new values. Clicking a header row toggles its check, which OptionDataGridView
 * paints over the row. After the dialog closes, GetData asks the service again with only the
 * checked series and writes replacements, additions and removals into the original list. GetData
 * relies on dicSeries, which is built during OnLoad, so it needs the form to have been loaded
 * first.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Quavito.Hematology.PublicControls;
using Quavito.Hematology.Utility;
using System.Linq;
using System.Drawing;
using System.Drawing.Drawing2D;


using Quavito.Hematology.Applications;
using Quavito.Hematology.CommonTypes;
namespace LabXpertDmuClient
{
    using Quavito.Hematology.LabXpertServices;
    public class MicroCorrectOption : MRFormFoundation
    {
        /// <summary>
        /// Maps each correction series to the parameter names it covers; built by InitDicSeries
        /// during load and walked by both FillData and GetData.
        /// </summary>
        private Dictionary<MicroCorrectSeries, List<DisplayType>> dicSeries;
        /// <summary>
        /// Holds the caller's own list by reference, so the merge done in GetData changes the list
        /// the caller passed in.
        /// </summary>
        private List<ParamModel> oldData;
        private List<ParamModel> newData;
        /// <summary>
        /// Microscopic results sent to the service; GetData and SetData send a copy of this list
        /// made with ToList, not the field itself.
        /// </summary>
        private List<ParamModel> microData;
        private string[] testIds;
        private string id;
        private IContainer components;
        private MRButton btnCancel;
        private MRButton btnOK;
        private OptionDataGridView dataGridView;
        private DataGridViewTextBoxColumn colParamName;
        private DataGridViewTextBoxColumn colSrc;
        private DataGridViewTextBoxColumn colTarget;

        internal enum ChangeType
        {
            None,

            Modify,

            Add,

            Delete
        }

        public MicroCorrectOption(List<ParamModel> curParameters, List<ParamModel> microParameters, string id, string[] testIds)
        {
            this.InitializeComponent();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.oldData = curParameters;
            this.microData = microParameters;
            this.id = id;
            this.testIds = testIds;
            // Header-row toggling is handled here rather than through a checkbox column, since the
            // check is painted by OptionDataGridView.
            this.dataGridView.CellClick += new DataGridViewCellEventHandler(this.OndataGridView_CellClick);
        }

        /// <summary>
        /// Replaces the designer's placeholder captions with localized strings looked up by
        /// resource id.
        /// </summary>
        public override void LoadCtrlsText()
        {
            base.LoadCtrlsText();

            this.Text = ResManager.GetStrOrId("IDS_MICROSCOPIC_CORRECT_PARAM_SELECT");
            this.colParamName.HeaderText = ResManager.GetStrOrId("IDS_TITLE_PARAMETER");
            this.colSrc.HeaderText = ResManager.GetStrOrId("IDS_MICROSCOPIC_CORRECT_FROM");
            this.colTarget.HeaderText = ResManager.GetStrOrId("IDS_MICROSCOPIC_CORRECT_TO");

            this.btnOK.Text = ResManager.GetStrOrId("IDS_OK");
            this.btnCancel.Text = ResManager.GetStrOrId("IDS_CANCEL");
        }

        /// <summary>
        /// Returns null when no series header is checked; otherwise returns the same list object
        /// given to the constructor, after merging. Example: with Diff and Abnormal checked, series
        /// is Diff | Abnormal, so the Nrbc key fails the (series &amp; micro) == micro test and its
        /// parameters, including WBC, are left untouched.
        /// </summary>
        public List<ParamModel> GetData()
        {
            MicroCorrectSeries series = 0;
            foreach (DataGridViewRow dr in this.dataGridView.Rows)
            {
                DisplayData dd = (DisplayData)dr.Tag;
                // Only header rows carry a series choice; parameter rows have Section false and
                // are ignored here.
                if (dd.Section && dd.Selected)
                {
                    series |= dd.SeriesType;
                }
            }
            if (series == 0)
            {
                return null;
            }

            MicroCorrectStruct microCorrect = new MicroCorrectStruct();
            microCorrect.microParams = microData.ToList();
            microCorrect.series = series;


            // The original WBC object is captured before merging so its result and flag can be put
            // back after the Nrbc series may have replaced it.
            ParamModel oldWbc = oldData.FirstOrDefault(p => p.Name == DictionaryServiceOP.ParamNameWords.Wbc);
            // The service is called again with only the checked series, so the merged values can
            // differ from the preview shown in the grid.
            this.newData = ClientServiceOP.Instance.SampleManagerService.MicroCorrectParams(this.id, oldData.ToArray(), microCorrect, testIds).ToList();
            if (this.newData != null)
            {
                foreach (MicroCorrectSeries micro in dicSeries.Keys)
                {
                    if ((series & micro) == micro)
                    {
                        foreach (var item in dicSeries[micro])
                        {
                            // Hidden entries (IsDisplay false), such as the absolute counts in
                            // Diff, are merged here too, even though they never had a grid row.
                            ParamModel obj = oldData.FirstOrDefault(p => p.Name == item.Name);
                            string value = GetParamValue(obj);
                            ParamModel objNew = newData.FirstOrDefault(p => p.Name == item.Name);
                            string valueeNew = GetParamValue(objNew);

                            if (obj == null && objNew == null)
                            {
                                continue;
                            }

                            if (obj != null && objNew != null)
                            {
                                // Values are compared as formatted strings, so a change below
                                // display precision does not replace the entry; with format F1,
                                // 12.34 and 12.31 both give 12.3 and the old object stays.
                                if (value != valueeNew)
                                {
                                    int index = oldData.IndexOf(oldData.FirstOrDefault(p => p.Name == item.Name));
                                    oldData[index] = newData.FirstOrDefault(p => p.Name == item.Name);
                                }
                            }
                            else if (obj == null)
                            {
                                oldData.Add(newData.FirstOrDefault(p => p.Name == item.Name));
                            }
                            else
                            {
                                oldData.Remove(oldData.FirstOrDefault(p => p.Name == item.Name));
                            }

                            // Runs for every parameter of a chosen series that still exists after
                            // the merge, whether or not its value changed; removed entries are
                            // skipped by the null test.
                            ParamModel oldParam = oldData.FirstOrDefault(p => p.Name == item.Name);
                            //如果是多选项修正，则添加一个复检标记
                            if (oldParam != null && oldParam.Result is double)
                            {
                                oldParam.Status |= ParamObjectStatus.ReView;
                            }
                        }
                    }
                }

                if (oldWbc != null)
                {
                    // Whether the WBC entry is the old object or a replacement, it ends up with
                    // the original result and flag, while any status added above is kept.
                    ParamModel new_Wbc = oldData.FirstOrDefault(p => p.Name == oldWbc.Name);
                    if (new_Wbc != null)
                    {
                        new_Wbc.Result = oldWbc.Result;
                        new_Wbc.Flag = oldWbc.Flag;
                    }
                }
            }

            return oldData;

        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Building the grid here means the service call runs when the form loads, not when it
            // is constructed.
            SetData();
        }



        #region Event

        private void OndataGridView_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex >= 0)
            {
                DataGridViewRow dr = this.dataGridView.Rows[e.RowIndex];
                DisplayData data = (DisplayData)dr.Tag;
                // Only header rows toggle; clicks on parameter rows or on the column header (row
                // index -1) change nothing.
                if (data.Section)
                {
                    // DisplayData is a struct, so the unboxed copy is changed and must be stored
                    // back into Tag or the toggle would be lost.
                    data.Selected = !data.Selected;
                    dr.Tag = data;
                    // The check is not a cell value, so a full repaint is needed for OnPaint to
                    // draw the new state.
                    this.dataGridView.Invalidate();
                }
            }
        }


        private void SetData()
        {
            MicroCorrectStruct microCorrect = new MicroCorrectStruct();
            microCorrect.microParams = microData.ToList();
            // The preview asks for every series at once so each group's new values can be shown
            // before the user chooses.
            microCorrect.series = MicroCorrectSeries.Diff | MicroCorrectSeries.Img | MicroCorrectSeries.Nrbc | MicroCorrectSeries.Abnormal;

            newData = ClientServiceOP.Instance.SampleManagerService.MicroCorrectParams(id, oldData.ToArray(), microCorrect, testIds).ToList();
            InitDicSeries(oldData, newData);
            FillData(oldData, newData);
        }

        /// <summary>
        /// Rows are added in dictionary key order, each series as a header row followed by its
        /// IsDisplay parameters; missing parameters show as empty text.
        /// </summary>
        private void FillData(List<ParamModel> oldData, List<ParamModel> newData)
        {
            if (oldData == null || newData == null)
            {
                return;
            }
            foreach (MicroCorrectSeries micro in dicSeries.Keys)
            {
                AddSeries(micro);
                foreach (var item in dicSeries[micro])
                {
                    if (item.IsDisplay)
                    {
                        DisplayData dd = new DisplayData { Name = item.Name, SeriesType = micro, Section = false };
                        ParamModel obj = oldData.FirstOrDefault(p => p.Name == item.Name);
                        dd.OldData = GetParamValue(obj);
                        ParamModel objNew = newData.FirstOrDefault(p => p.Name == item.Name);
                        dd.NewData = GetParamValue(objNew);
                        this.dataGridView.Rows.Add(
                            DataDictionary.GetParamName(dd.Name),
                            dd.OldData,
                            dd.NewData);
                        // The row's Tag carries its DisplayData so click handling, painting and
                        // GetData can tell header rows from parameter rows.
                        this.dataGridView.Rows[this.dataGridView.RowCount - 1].Tag = dd;
                    }
                }
            }

           
            this.btnOK.Focus();
        }

        /// <summary>
        /// Adds an empty-celled header row whose title lives only in the Tag and is drawn by
        /// OnPaint; series start checked, and an unlisted type gets an empty title.
        /// </summary>
        private void AddSeries(MicroCorrectSeries type)
        {
            string strTitle = string.Empty;
            switch (type)
            {
                case MicroCorrectSeries.Diff:
                    strTitle = ResManager.GetStrOrId("IDS_MICROSCOPIC_CORRECT_DIFF");
                    break;

                case MicroCorrectSeries.Img:
                    strTitle = ResManager.GetStrOrId("IDS_MICROSCOPIC_CORRECT_IMG");
                    break;

                case MicroCorrectSeries.Nrbc:
                    strTitle = ResManager.GetStrOrId("IDS_MICROSCOPIC_CORRECT_NRBC");
                    break;

                case MicroCorrectSeries.Abnormal:
                    strTitle = ResManager.GetStrOrId("IDS_MICROSCOPIC_ABNORMAL_WBC");
                    break;

                default:
                    break;
            }
            DisplayData dd = new DisplayData { Name = strTitle, SeriesType = type, Section = true, Selected = true };
            this.dataGridView.Rows.Add();
            this.dataGridView.Rows[this.dataGridView.RowCount - 1].Tag = dd;
        }

        /// <summary>
        /// Doubles use the helper's format, falling back to F1, in the current culture; for example
        /// 45.67 with F1 gives 45.7, or 45,7 where comma is the decimal separator. Other non-null
        /// results use ToString, and null objects or results give an empty string.
        /// </summary>
        private string GetParamValue(ParamModel obj)
        {
            string strValue = string.Empty;
            if (obj != null)
            {
                if (obj.Result is double)
                {
                    string format = ParamResultHelper.GetResultFormat(obj.Name, obj.Unit, 0);
                    if (string.IsNullOrEmpty(format))
                    {
                        format = "F1";
                    }
                    strValue = ((Double)obj.Result).ToString(format, System.Globalization.CultureInfo.CurrentCulture);
                }
                else if (obj.Result != null)
                {
                    strValue = obj.Result.ToString();
                }
            }
            return strValue;
        }

        /// <summary>
        /// Diff and Nrbc have fixed member lists; the Abnormal list is gathered from both data sets
        /// so a parameter present in only the old or only the new results still gets a row.
        /// </summary>
        private void InitDicSeries(List<ParamModel> oldData, List<ParamModel> newData)
        {
            dicSeries = new Dictionary<MicroCorrectSeries, List<DisplayType>>();
            dicSeries.Add(MicroCorrectSeries.Diff,
                new List<DisplayType>
                {
                    new DisplayType{Name = DictionaryServiceOP.ParamNameWords.NeuPercent, IsDisplay = true},
                    new DisplayType{Name = DictionaryServiceOP.ParamNameWords.LymPercent, IsDisplay = true},
                    new DisplayType{Name = DictionaryServiceOP.ParamNameWords.MonPercent, IsDisplay = true},
                    new DisplayType{Name = DictionaryServiceOP.ParamNameWords.EosPercent, IsDisplay = true},
                    new DisplayType{Name = DictionaryServiceOP.ParamNameWords.BasPercent, IsDisplay = true},

                    new DisplayType{Name = DictionaryServiceOP.ParamNameWords.NeuCount, IsDisplay = false},
                    new DisplayType{Name = DictionaryServiceOP.ParamNameWords.LymCount, IsDisplay = false},
                    new DisplayType{Name = DictionaryServiceOP.ParamNameWords.MonCount, IsDisplay = false},
                    new DisplayType{Name = DictionaryServiceOP.ParamNameWords.EosCount, IsDisplay = false},
                    new DisplayType{Name = DictionaryServiceOP.ParamNameWords.BasCount, IsDisplay = false},
                });
            // WBC is the only shown row of the Nrbc series, so its old and new values are
            // previewed even though GetData later restores the old WBC result.
            dicSeries.Add(MicroCorrectSeries.Nrbc,
                new List<DisplayType>
                {
                    new DisplayType{Name = DictionaryServiceOP.ParamNameWords.NrbcPercent, IsDisplay = false},
                    new DisplayType{Name = DictionaryServiceOP.ParamNameWords.Wbc, IsDisplay = true},
                    new DisplayType{Name = DictionaryServiceOP.ParamNameWords.NrbcCount, IsDisplay = false},
                });

            List<DisplayType> abnormalSeries = new List<DisplayType>();
            InitDicSeries(oldData, abnormalSeries);
            InitDicSeries(newData, abnormalSeries);
            dicSeries.Add(MicroCorrectSeries.Abnormal, abnormalSeries);
        }

        /// <summary>
        /// Appends names found in AbnormalParams in the order they appear in data, skipping names
        /// already listed; a null argument leaves the list unchanged.
        /// </summary>
        private void InitDicSeries(List<ParamModel> data, List<DisplayType> abnormalSeries)
        {
            if (data != null && abnormalSeries != null)
            {
                foreach (var item in data)
                {
                    if (DictionaryServiceOP.ParamNameWords.AbnormalParams.Contains(item.Name))
                    {
                        if (abnormalSeries.FirstOrDefault(p => p.Name == item.Name) == null)
                        {
                            abnormalSeries.Add(new DisplayType { Name = item.Name, IsDisplay = true });
                        }
                    }
                }
            }
        }

        private void OnbtnCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// btnOK has no DialogResult set in the designer, unlike btnCancel, so this handler
        /// supplies it.
        /// </summary>
        private void OnbtnOK_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.OK;
        }

        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout; the Font-based AutoScaleMode set here is replaced with None by the
        /// constructor after this call.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(MicroCorrectOption));
            this.btnCancel = new MRButton();
            this.btnOK = new MRButton();
            this.dataGridView = new OptionDataGridView();
            this.colParamName = new DataGridViewTextBoxColumn();
            this.colSrc = new DataGridViewTextBoxColumn();
            this.colTarget = new DataGridViewTextBoxColumn();
            ((ISupportInitialize)(this.dataGridView)).BeginInit();
            this.SuspendLayout();
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = AnchorStyles.Bottom;
            this.btnCancel.BackColor = Color.Transparent;
            this.btnCancel.BackgroundImage = ((Image)(resources.GetObject("btnCancel.BackgroundImage")));
            this.btnCancel.BackgroundImageLayout = ImageLayout.Center;
            this.btnCancel.ConstHeight = 34;
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.FlatAppearance.BorderSize = 0;
            this.btnCancel.FlatAppearance.CheckedBackColor = Color.Transparent;
            this.btnCancel.FlatAppearance.MouseDownBackColor = Color.Transparent;
            this.btnCancel.FlatAppearance.MouseOverBackColor = Color.Transparent;
            this.btnCancel.FlatStyle = FlatStyle.Flat;
            this.btnCancel.Image = null;
            this.btnCancel.Location = new Point(329, 548);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(110, 34);
            this.btnCancel.TabIndex = 4;
            this.btnCancel.Text = "#取消";
            this.btnCancel.UseVisualStyleBackColor = false;
            this.btnCancel.Click += new EventHandler(this.OnbtnCancel_Click);
            // 
            // btnOK
            // 
            this.btnOK.Anchor = AnchorStyles.Bottom;
            this.btnOK.BackColor = Color.Transparent;
            this.btnOK.BackgroundImage = ((Image)(resources.GetObject("btnOK.BackgroundImage")));
            this.btnOK.BackgroundImageLayout = ImageLayout.Center;
            this.btnOK.ConstHeight = 34;
            this.btnOK.FlatAppearance.BorderSize = 0;
            this.btnOK.FlatAppearance.CheckedBackColor = Color.Transparent;
            this.btnOK.FlatAppearance.MouseDownBackColor = Color.Transparent;
            this.btnOK.FlatAppearance.MouseOverBackColor = Color.Transparent;
            this.btnOK.FlatStyle = FlatStyle.Flat;
            this.btnOK.Image = null;
            this.btnOK.Location = new Point(188, 548);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new Size(110, 34);
            this.btnOK.TabIndex = 3;
            this.btnOK.Text = "#确定";
            this.btnOK.UseVisualStyleBackColor = false;
            this.btnOK.Click += new EventHandler(this.OnbtnOK_Click);
            // 
            // dataGridView
            // 
            this.dataGridView.AllowUserToAddRows = false;
            this.dataGridView.AllowUserToDeleteRows = false;
            this.dataGridView.AllowUserToResizeRows = false;
            this.dataGridView.BorderStyle = BorderStyle.FixedSingle;
            this.dataGridView.CausesValidation = false;
            this.dataGridView.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView.Columns.AddRange(new DataGridViewColumn[] {
                this.colParamName,
                this.colSrc,
                this.colTarget});
            this.dataGridView.EditMode = DataGridViewEditMode.EditOnEnter;
            this.dataGridView.Location = new Point(34, 59);
            this.dataGridView.MultiSelect = false;
            this.dataGridView.Name = "dataGridView";
            this.dataGridView.RowHeadersVisible = false;
            this.dataGridView.RowTemplate.Height = 23;
            this.dataGridView.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.dataGridView.ShowCellToolTips = false;
            this.dataGridView.Size = new Size(405, 471);
            this.dataGridView.TabIndex = 6;
            // 
            // colParamName
            // 
            this.colParamName.HeaderText = "参数";
            this.colParamName.Name = "colParamName";
            this.colParamName.ReadOnly = true;
            this.colParamName.SortMode = DataGridViewColumnSortMode.NotSortable;
            this.colParamName.Width = 200;
            // 
            // colSrc
            // 
            this.colSrc.HeaderText = "源";
            this.colSrc.Name = "colSrc";
            this.colSrc.ReadOnly = true;
            this.colSrc.SortMode = DataGridViewColumnSortMode.NotSortable;
            // 
            // colTarget
            // 
            this.colTarget.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            this.colTarget.HeaderText = "新";
            this.colTarget.Name = "colTarget";
            this.colTarget.ReadOnly = true;
            this.colTarget.SortMode = DataGridViewColumnSortMode.NotSortable;
            // 
            // MicroCorrectOption
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new SizeF(10F, 21F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(470, 600);
            this.Controls.Add(this.dataGridView);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Font = new Font("微软雅黑", 12F);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MaximumSize = new Size(470, 600);
            this.MinimizeBox = false;
            this.Name = "MicroCorrectOption";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "#镜检修正选项设置";
            this.Controls.SetChildIndex(this.btnOK, 0);
            this.Controls.SetChildIndex(this.btnCancel, 0);
            this.Controls.SetChildIndex(this.dataGridView, 0);
            ((ISupportInitialize)(this.dataGridView)).EndInit();
            this.ResumeLayout(false);
        }

        #region Control

        /// <summary>
        /// Tag payload for each grid row; Section marks a series header, and Selected is only read
        /// for header rows.
        /// </summary>
        internal struct DisplayData
        {
            public string Name;

            public string OldData;

            public string NewData;

            public MicroCorrectSeries SeriesType;

            public bool Section;

            public bool Selected;
        }

        /// <summary>
        /// A series member; entries with IsDisplay false get no grid row but are still merged by
        /// GetData.
        /// </summary>
        internal class DisplayType
        {
            public string Name { get; set; }

            public bool IsDisplay { get; set; }
        }

        internal class OptionDataGridView : MRDataGridView
        {
            public OptionDataGridView()
            {
                // Double buffering keeps the full repaints triggered on scroll and click from
                // flickering.
                this.DoubleBuffered = true;
            }

            protected override void OnScroll(ScrollEventArgs e)
            {
                base.OnScroll(e);
                // The header overlay is drawn at positions computed from the scroll offset, so the
                // whole control is redrawn after each scroll.
                this.Invalidate();
            }

            protected override void OnPaint(PaintEventArgs e)
            {
                base.OnPaint(e);
                if(this.RowCount > 0)
                { 
                    // top tracks the content-space top edge of each visible row, starting under
                    // the column headers and growing by each row's height.
                    int top = this.ColumnHeadersHeight;
                    int left = this.RowHeadersVisible ? this.RowHeadersWidth : 0;
                    Graphics g = e.Graphics;
                    int spacing = 3;
                    Point check = new Point();
                    Size checkSize = CheckBoxRenderer.GetGlyphSize(g, System.Windows.Forms.VisualStyles.CheckBoxState.UncheckedNormal);

                    foreach (DataGridViewRow dr in this.Rows)
                    {
                        if(dr.Visible)
                        {
                            DisplayData dd = (DisplayData)dr.Tag;
                            if (dd.Section)
                            {
                                int offset = top - this.VerticalScrollingOffset;
                                // The overlay is drawn only when the row's top edge lies between
                                // the column headers and the control's bottom, so a header partly
                                // scrolled under the column headers gets no overlay.
                                if (offset >= this.ColumnHeadersHeight && offset < this.Height)
                                {
                                    check.X = left + spacing;
                                    // Centers the glyph vertically; for a 23-pixel row and a
                                    // 13-pixel glyph it sits 5 pixels below the row top.
                                    check.Y = offset + (dr.Height - checkSize.Height) / 2;
                                    g.FillRectangle(new SolidBrush(Color.FromArgb(212, 216, 217)), new Rectangle(left + 1, offset, this.Width - 2, dr.Height));
                                    CheckBoxRenderer.DrawCheckBox(g, check, dd.Selected ? System.Windows.Forms.VisualStyles.CheckBoxState.CheckedNormal : System.Windows.Forms.VisualStyles.CheckBoxState.UncheckedNormal);
                                    using (StringFormat sf = new StringFormat())
                                    {
                                        sf.Alignment = StringAlignment.Near;
                                        sf.LineAlignment = StringAlignment.Center;
                                        // The container keeps the ClearType text hint from leaking
                                        // into later drawing on the same Graphics.
                                        GraphicsContainer container = g.BeginContainer();
                                        g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
                                        g.DrawString(dd.Name, this.Font, Brushes.Black, new Rectangle(check.X + checkSize.Width + spacing, offset, this.Width, dr.Height), sf);
                                        g.EndContainer(container);
                                    }
                                }
                            }
                            top += dr.Height;
                        }
                    }
                }
            }

        }

        #endregion
    }
}
