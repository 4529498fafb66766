/*
 * Lets the user edit rack barcode ranges for the enabled analyzer in a grid. Each row maps a
 * start..end range to a set of analysis items and a re-exam flag. Fresh loads the server's rack
 * orders into the grid, with re-exam racks first. Save reads the grid back through GetDataFromUI
 * and compares it with the server copy as JSON. Only when they differ does it validate the current
 * row, send the whole list with UpdateRackOrders and, on success, call Fresh again. Save runs from
 * the buttons, row validation, CanLeave and TimerSave, so RowValidating is unhooked whenever rows
 * are rebuilt or the current cell is moved in code.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;
using Quavito.Hematology.Utility;
using Quavito.Hematology.PublicControls;

using Quavito.Hematology.CommonTypes;
namespace LabXpertDmuClient
{
    using Quavito.Hematology.LabXpertServices;
    public partial class RackOrders : OrderBase, IOrderView
    {
        /// <summary>
        /// Order matters: InitializeComponent creates the grid before InitDgv hooks its events, and
        /// analyzerID must be read before InitComBox, which queries supported modes by that ID.
        /// </summary>
        public RackOrders()
        {
            InitializeComponent();
            // Overrides the designer's Font scaling, so the fixed pixel sizes set in the designer
            // are not rescaled.
            AutoScaleMode = AutoScaleMode.None;
            InitDgv();
            AnalyzerCfgModel.Instance.AnalyzerChanged += new EventHandler(OnAnalyzerChanged);
            analyzerID = AnalyzerCfgModel.Instance.EnableAnalyzerID;
            InitComBox();
        }

        /// <summary>
        /// Cached ID of the enabled analyzer, re-read by Fresh; when it is null or empty, Fresh
        /// disables the whole control.
        /// </summary>
        private string analyzerID;

        public void OnBtnDeleteClick(object sender, EventArgs e)
        {
            // Walks SelectedRows from last to first, because removing a row also removes it from
            // SelectedRows and would shift the indexes still to be visited.
            for (int index = dgv.SelectedRows.Count; index > 0; index--)
            {
                dgv.Rows.Remove(dgv.SelectedRows[index - 1]);
            }
            bool change = false;
            // The result is ignored; Save still shows validation tips or a save-failure message
            // itself.
            Save(out change);
        }

        public void OnBtnAddClick(object sender, EventArgs e)
        {
            bool change = false;
            // Pending edits are saved first. A false result with change set means the grid differs
            // but failed validation or was rejected, so the new row is not added. A false result
            // with no change just means there was nothing to save.
            if (!Save(out change))
            {
                if (change)
                {
                    return;
                }
            }
            if (dgv.RowCount < 100)
            {
                // The empty bound strings fail int.TryParse in GetDataFromUI and become -1, so
                // this row cannot pass validation until both bounds are typed in.
                dgv.Rows.Add(string.Empty, string.Empty, UIHelper.GetAnalyzeModeString(DictionaryServiceOP.AnalyzeModeWords.CD), false,false, false, false);
                try
                {
                    // Moving the current cell fires RowValidating for the row being left. The
                    // resulting Save would read this incomplete new row too, so the handler is
                    // detached for the move and restored in finally even if the move throws.
                    dgv.RowValidating -= OnRowValidating;
                    dgv.CurrentCell = dgv[0, dgv.RowCount - 1];
                }
                finally
                {
                    dgv.RowValidating += OnRowValidating;
                }
                // Passing true selects the whole contents of the first cell of the new row for
                // editing.
                dgv.BeginEdit(true);
            }
            else
            {
                MRMsgTipsHelp.Instance.ShowTipsAtCursor("IDS_COUNTER_NOTE_MAX_COUNT");
            }
        }

        public void OnBtnBatchAddClick(object sender, EventArgs e)
        {
        }

        public void OnBtnSaveClick(object sender, EventArgs e)
        {
            bool change = false;
            Save(out change);
        }

        public void OnBtnClearAllClick(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Replaces the designer's fixed header texts with localized strings from the resource
        /// manager.
        /// </summary>
        public override void LoadCtrlsText()
        {
            base.LoadCtrlsText();
            this.colStart.HeaderText = ResManager.GetStrOrId("IDS_RACK_LOWER");
            this.colEnd.HeaderText = ResManager.GetStrOrId("IDS_RACK_UPPER");
            this.colMode.HeaderText = ResManager.GetStrOrId("IDS_BLOOD_TYPE_TITLE");
            this.colCRP.HeaderText = ResManager.GetStrOrId("IDS_SAMPLE_TEST_ITEM_CRP");
            this.colSM.HeaderText = ResManager.GetStrOrId("IDS_STATE_SMEARING");
            this.colReexamRack.HeaderText = ResManager.GetStrOrId("IDS_REEXAM_RACK");
            this.colA1C.HeaderText = ResManager.GetStrOrId("IDS_A1C_MODE_A1C");
            this.colSaa.HeaderText = ResManager.GetStrOrId("IDS_ANL_SAA");
        }

        /// <summary>
        /// Leaving is refused only when the grid differs from the server and the save failed; an
        /// unchanged grid falls through to the base check.
        /// </summary>
        public override bool CanLeave()
        {
            bool change = false;
            if (!Save(out change))
            {
                if (change)
                {
                    return false;
                }
            }
            return base.CanLeave();
        }

        /// <summary>
        /// Reloads from the server each time the view is entered, discarding any grid state left
        /// from before.
        /// </summary>
        protected override void OnEnter()
        {
            base.OnEnter();
            Fresh();
        }

        protected override void OnHandleDestroyed(EventArgs e)
        {
            base.OnHandleDestroyed(e);
            // A new delegate with the same target and method compares equal, so this removes the
            // subscription made in the constructor.
            AnalyzerCfgModel.Instance.AnalyzerChanged -= new EventHandler(OnAnalyzerChanged);
        }

        protected override void TimerSave()
        {
            // Skipped for an empty grid. Tips are suppressed so background saves never show
            // validation tips or the failure box.
            if (dgv.RowCount > 0)
            {
                bool change = false;
                Save(out change, false);
            }
        }

        private void InitDgv()
        {
            dgv.BackgroundColor = LabXpertColorTable.Instance.OperatorDgvBackgroundColor;
            OperatorRenderHelper.SetDgvStyle(dgv);
            // The custom painting, the silent DataError handler and the row validation all depend
            // on these hooks.
            dgv.CellPainting += new DataGridViewCellPaintingEventHandler(OnDgvCellPainting);
            dgv.DataError += new DataGridViewDataErrorEventHandler(OnDataError);
            dgv.RowValidating += OnRowValidating;
            dgv.CurrentCellChanged += new EventHandler(OnCurrentCellChanged);
        }

        private void OnCurrentCellChanged(object sender, System.EventArgs e)
        {
            UpdateLastCallTick();
        }

        private void InitComBox()
        {
            var analyzeModes = ClientServiceOP.Instance.AnalyzerManagerService.GetSupportRBModes(analyzerID);
            colMode.Items.Clear();
            // The leading empty item lets a row have no blood-routine mode. If the service returns
            // null or an empty array, this blank entry is the only choice.
            colMode.Items.Add(string.Empty);
            if (analyzeModes != null && analyzeModes.Length > 0)
            {
                foreach (var mode in analyzeModes)
                {
                    colMode.Items.Add(UIHelper.GetAnalyzeModeString(mode));
                }
            }
        }

        /// <summary>
        /// Returns true when there is no current row. Only the current row's own fields are
        /// checked, but the overlap test covers every row. Every tip is anchored at the current
        /// row.
        /// </summary>
        private bool ValidateRackOrders(List<RackOrder> orders, RackOrder curOrder, bool needValidateTip)
        {
            if (curOrder == null)
            {
                return true;
            }
            int currentrow = orders.IndexOf(curOrder);

            if (curOrder.StartRange < 0)
            {
                if (needValidateTip)
                {
                    MRMsgTipsHelp.Instance.ShowTips(this.dgv, this.colStart.Index, currentrow, "IDS_INVALID_INPUT");
                }
                return false;
            }

            if (curOrder.EndRange < 0)
            {
                if (needValidateTip)
                {
                    MRMsgTipsHelp.Instance.ShowTips(this.dgv, this.colEnd.Index, currentrow, "IDS_INVALID_INPUT");
                }
                return false;
            }

            if (curOrder.EndRange < curOrder.StartRange)
            {
                if (needValidateTip)
                {
                    MRMsgTipsHelp.Instance.ShowTips(this.dgv, this.colEnd.Index, currentrow, "IDS_INVALID_INPUT");
                }
                return false;
            }

            // An empty AnalyseItems means no mode was chosen and no item box is ticked. The tip
            // goes to the first visible mode column, or is not shown if all of them are hidden.
            if (string.IsNullOrEmpty(curOrder.AnalyseItems))
            {
                if (needValidateTip)
                {
                    var orderIndex = GetFirstVisibleModeCol();
                    if (orderIndex != null)
                    {
                        MRMsgTipsHelp.Instance.ShowTips(this.dgv, orderIndex.Index, currentrow, "IDS_INVALID_INPUT");
                    }
                }
                return false;
            }
            // Bounds are inclusive and each row is checked against every other row. For 10–20 and
            // 15–30, item 10–20 finds start 15 inside it. For 1–100 and 10–20, the same happens
            // with start 10. Two identical 5–5 rows also fail. The comparison o != item is by
            // reference, which works because GetDataFromUI creates a separate object per row.
            foreach (var item in orders)
            {
                if (orders.Exists(o => o != item && o.StartRange >= item.StartRange && o.StartRange <= item.EndRange))
                {
                    if (needValidateTip)
                    {
                        MRMsgTipsHelp.Instance.ShowTips(this.dgv, this.colStart.Index, currentrow, "IDS_INVALID_INPUT");
                    }
                    return false;
                }
                if (orders.Exists(o => o != item && o.EndRange >= item.StartRange && o.EndRange <= item.EndRange))
                {
                    if (needValidateTip)
                    {
                        MRMsgTipsHelp.Instance.ShowTips(this.dgv, this.colEnd.Index, currentrow, "IDS_INVALID_INPUT");
                    }
                    return false;
                }
            }

            return true;
        }

        private List<RackOrder> GetDataFromUI(out RackOrder curOrder)
        {
            curOrder = null;
            // Commits the cell being edited, so a value still being typed is included in what is
            // read.
            dgv.EndEdit();
            List<RackOrder> classedRack = new List<RackOrder>();
            RackOrder order;
            int bound;

            foreach (DataGridViewRow row in dgv.Rows)
            {
                order = new RackOrder { RackType = RackType.Default };

                bound = 0;
                // A null or non-integer bound becomes -1, which ValidateRackOrders rejects as
                // invalid input.
                if (row.Cells[colStart.Name].Value != null && int.TryParse(row.Cells[colStart.Name].Value.ToString(), out bound))
                {
                    order.StartRange = bound;
                }
                else
                {
                    order.StartRange = -1;
                }

                if (row.Cells[colEnd.Name].Value != null && int.TryParse(row.Cells[colEnd.Name].Value.ToString(), out bound))
                {
                    order.EndRange = bound;
                }
                else
                {
                    order.EndRange = -1;
                }

                // The blood-routine mode is read only while its column is visible. Each item
                // column then appends to AnalyseItems through GetAnalyseModeByCellValue, which
                // also receives the text built so far.
                order.AnalyseItems = row.Cells[colMode.Name].Visible && row.Cells[colMode.Name].Value != null ? UIHelper.GetAnalyseMode(row.Cells[colMode.Name].Value.ToString()) : string.Empty;
                order.AnalyseItems += UIHelper.GetAnalyseModeByCellValue(row, colCRP.Name, DictionaryServiceOP.AnalyzeModeWords.CRP, order.AnalyseItems);
                order.AnalyseItems += UIHelper.GetAnalyseModeByCellValue(row, colSaa.Name, DictionaryServiceOP.AnalyzeModeWords.SAA, order.AnalyseItems);
                order.AnalyseItems += UIHelper.GetAnalyseModeByCellValue(row, colSM.Name, DictionaryServiceOP.AnalyzeModeWords.SMST, order.AnalyseItems);
                order.AnalyseItems += UIHelper.GetAnalyseModeByCellValue(row, colA1C.Name, DictionaryServiceOP.AnalyzeModeWords.A1C, order.AnalyseItems);

                // A null checkbox value counts as not a re-exam rack.
                order.IsReexamRack = row.Cells[colReexamRack.Name].Value != null && (bool)row.Cells[colReexamRack.Name].Value;

                classedRack.Add(order);

                // The row that owns the current cell becomes curOrder, the only row whose own
                // fields are validated.
                if (dgv.CurrentCell != null && dgv.CurrentCell.OwningRow == row)
                {
                    curOrder = order;
                }
            }
            return classedRack;
        }

        private void OnAnalyzerChanged(object sender, System.EventArgs e)
        {
            Fresh();
        }

        private void Fresh()
        {
            try
            {
                // Setting RowCount and cell values would otherwise fire RowValidating and call
                // Save in the middle of the rebuild.
                dgv.RowValidating -= OnRowValidating;
                analyzerID = AnalyzerCfgModel.Instance.EnableAnalyzerID;
                InitComBox();
                this.Enabled = !string.IsNullOrEmpty(analyzerID);
                SetDisplayModel();
                List<RackOrder> rackOrders = GetGroupRackOrders();
                // Adds or removes grid rows so there is exactly one row per server order before
                // the values are written.
                dgv.RowCount = rackOrders.Count;
                for (int i = 0; i < rackOrders.Count; i++)
                {
                    RackOrder order = rackOrders[i];
                    DataGridViewRow row = dgv.Rows[i];
                    // Values must follow the designer's column order: start, end, mode, CRP, SAA,
                    // smear, A1C, re-exam.
                    row.SetValues(order.StartRange,
                                  order.EndRange,
                                  UIHelper.GetBloodAnalyzeModeString(order.AnalyseItems),
                                  order.AnalyseItems.Contains(DictionaryServiceOP.AnalyzeModeWords.CRP),
                                  order.AnalyseItems.Contains(DictionaryServiceOP.AnalyzeModeWords.SAA),
                                  order.AnalyseItems.Contains(DictionaryServiceOP.AnalyzeModeWords.SMST),
                                  order.AnalyseItems.Contains(DictionaryServiceOP.AnalyzeModeWords.A1C),
                                  order.IsReexamRack);
                    // Re-exam rows get the dark back color; the others alternate colors by even or
                    // odd row index.
                    if (order.IsReexamRack)
                    {
                        row.DefaultCellStyle.BackColor = LabXpertColorTable.Instance.DgvRowBackColorDark;
                    }
                    else
                    {
                        row.DefaultCellStyle.BackColor = ((row.Index % 2 == 0) ? LabXpertColorTable.Instance.OperatorDgvRowBackColor : LabXpertColorTable.Instance.OperatorDgvAltRowBackColor);
                    }
                }
            }
            finally
            {
                dgv.RowValidating += OnRowValidating;
            }
        }

        /// <summary>
        /// Cancelling keeps the user on a changed row that failed validation or saving. A row that
        /// differs in nothing from the server passes. The cancel state is then passed to the grid's
        /// SetValidating.
        /// </summary>
        private void OnRowValidating(object sender, DataGridViewCellCancelEventArgs e)
        {
            bool change = false;
            if (!Save(out change))
            {
                if (change)
                {
                    e.Cancel = true;
                }
            }
            dgv.SetValidating(e.Cancel);
        }

        private void SetDisplayModel()
        {
            // A null result leaves every column's visibility as it was.
            AnalyzeModeGroup[] _displayGroup = ClientServiceOP.Instance.ServerConfigService.GetAnalyzeModeGroup(new[] { analyzerID });
            if (_displayGroup == null) return;

            colMode.Visible = _displayGroup.Contains(AnalyzeModeGroup.BloodRoutine);
            colCRP.Visible = _displayGroup.Contains(AnalyzeModeGroup.Crp);
            colSaa.Visible = _displayGroup.Contains(AnalyzeModeGroup.Saa);
            colSM.Visible = _displayGroup.Contains(AnalyzeModeGroup.Smear);
            colA1C.Visible = _displayGroup.Contains(AnalyzeModeGroup.A1c);
        }

        private List<RackOrder> GetGroupRackOrders()
        {
            List<RackOrder> sortedRackOrders = new List<RackOrder>();
            if (!string.IsNullOrEmpty(analyzerID))
            {
                var rack = ClientServiceOP.Instance.AnalyzerManagerService.GetRackOrders(analyzerID);

                if (rack != null)
                {
                    // Re-exam racks are listed before the others, and only Default racks are kept.
                    // Fresh fills the grid in this same order, so an unedited grid serializes
                    // identically in Save.
                    sortedRackOrders.AddRange(from o in rack where o.IsReexamRack && o.RackType == RackType.Default select o);
                    sortedRackOrders.AddRange(from o in rack where !o.IsReexamRack && o.RackType == RackType.Default select o);
                }
            }

            return sortedRackOrders;
        }

        private void OnDgvCellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            Rectangle bounds = e.CellBounds;
            using (Pen borderPen = new Pen(dgv.GridColor))
            {
                e.Paint(bounds, e.PaintParts);
                e.PaintContent(bounds);

                // After default painting, a one-pixel vertical line is drawn just inside the right
                // edge. Setting Handled stops the grid from painting the cell again over it.
                e.Graphics.DrawLine(borderPen, new Point(bounds.Right - 1, bounds.Top + 1), new Point(bounds.Right - 1, bounds.Bottom - 2));
                e.Handled = true;
            }
        }

        /// <summary>
        /// Having a handler stops DataGridView from showing its default error dialog for bad cell
        /// values.
        /// </summary>
        private void OnDataError(object sender, DataGridViewDataErrorEventArgs e)
        {
        }

        /// <summary>
        /// Returns true only when something changed and the server accepted it. No change returns
        /// false with change false. A validation or server failure returns false with change true.
        /// </summary>
        private bool Save(out bool change, bool needValidateTip = true)
        {
            var rackOrders = GetGroupRackOrders();
            var curRackOrders = (from p in rackOrders where p.RackType == RackType.Default select p).ToArray();
            RackOrder curOrder;
            var rackOrdersFromUi = GetDataFromUI(out curOrder);
            // The comparison is order-sensitive: JSON strings of the grid rows and the server rows
            // must match exactly.
            change = (CompareHelper.GetJsonStrFromArray(rackOrdersFromUi.ToArray()) != CompareHelper.GetJsonStrFromArray(curRackOrders));
            bool result = false;
            if (change)
            {
                if (!ValidateRackOrders(rackOrdersFromUi, curOrder, needValidateTip))
                {
                    return false;
                }
                // The full grid list is sent, not just the edited row.
                result = ClientServiceOP.Instance.AnalyzerManagerService.UpdateRackOrders(analyzerID, rackOrdersFromUi.ToArray());

                if (result)
                {
                    // Reloading after a successful save re-sorts re-exam racks to the top and
                    // reapplies the row colors.
                    Fresh();
                }
                else
                {
                    if (needValidateTip)
                    {
                        MRMessageBox.Show(this, ResManager.GetStrOrId("IDS_SAVE_FAIL"));
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Checks columns in their grid order and returns null if every analysis-mode column is
        /// hidden.
        /// </summary>
        private DataGridViewColumn GetFirstVisibleModeCol()
        {
            if (colMode.Visible)
            {
                return colMode;
            }
            if (colCRP.Visible)
            {
                return colCRP;
            }
            if (colSaa.Visible)
            {
                return colSaa;
            }
            if (colSM.Visible)
            {
                return colSM;
            }
            if (colA1C.Visible)
            {
                return colA1C;
            }
            return null;
        }
    }
}
