/*
 * Implements a two-grid picker: the left grid holds alternatives, the right grid holds the chosen
 * items in order, and the middle panel holds buttons built from button items. The static
 * button-item properties pair a caption or image with a static action that forwards to an instance
 * method. SetButtonItems stores each item in its button's Tag, and OnButtonItemClicked invokes
 * that item's Action with this control. Every operation acts on the first entry of a grid's
 * SelectedRows and reads the item from the item column; it does nothing when no row is selected or
 * the cell holds no ICollectionSelectionControlItem. Callers usually call SetItems to fill both
 * grids and GetSelectedItems to read back the ordered result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Quavito.Hematology.PublicControls;
using Quavito.Hematology.Logger;
using Quavito.Hematology.Utility;

namespace LabXpertDmuClient
{
    /// <summary>
    /// 条目集合选择控件
    /// </summary>
    public partial class CollectionSelectionControl : MRUserControl
    {
        /// <summary>
        /// 构造方法
        /// </summary>
        public CollectionSelectionControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 按钮项 - "添加"
        /// </summary>
        public static CollectionSelectionControlButtonItem AddSelectionButtonItem
        {
            // Each read builds a new button item. The text comes from the resource lookup and the
            // tip is empty, so hovering shows an empty tip.
            get { return new CollectionSelectionControlButtonItem(ResManager.GetStrOrId("IDS_TABLEREVIEW_ADD"), String.Empty, AddSelection); }
        }

        /// <summary>
        /// 按钮项 - "插入"
        /// </summary>
        public static CollectionSelectionControlButtonItem InsertSelectionButtonItem
        {
            get { return new CollectionSelectionControlButtonItem(ResManager.GetStrOrId("IDS_BUTTONTEXT_INSERT"), String.Empty, InsertSelection); }
        }

        /// <summary>
        /// 按钮项 - "移除"
        /// </summary>
        public static CollectionSelectionControlButtonItem RemoveSelectionButtonItem
        {
            get { return new CollectionSelectionControlButtonItem(ResManager.GetStrOrId("IDS_DELETE"), String.Empty, RemoveSelection); }
        }

        /// <summary>
        /// 按钮项 - "置顶"
        /// </summary>
        public static CollectionSelectionControlButtonItem MoveSelectionToTopButtonItem
        {
            // The four move buttons pass an empty text and show only an image from
            // CollectionSelectionControlImage.
            get { return new CollectionSelectionControlButtonItem(string.Empty, String.Empty, CollectionSelectionControlImage.MoveTopImg, MoveSelectionToTop); }
        }

        /// <summary>
        /// 按钮项 - "上移"
        /// </summary>
        public static CollectionSelectionControlButtonItem MoveSelectionUpButtonItem
        {
            get { return new CollectionSelectionControlButtonItem(string.Empty, String.Empty, CollectionSelectionControlImage.MoveUpImg, MoveSelectionUp); }
        }

        /// <summary>
        /// 按钮项 - "下移"
        /// </summary>
        public static CollectionSelectionControlButtonItem MoveSelectionDownButtonItem
        {
            get { return new CollectionSelectionControlButtonItem(string.Empty, String.Empty, CollectionSelectionControlImage.MoveDownImg, MoveSelectionDown); }
        }

        /// <summary>
        /// 按钮项 - "置底"
        /// </summary>
        public static CollectionSelectionControlButtonItem MoveSelectionBottomButtonItem
        {
            get { return new CollectionSelectionControlButtonItem(string.Empty, String.Empty, CollectionSelectionControlImage.MoveBottomImg, MoveSelectionBottom); }
        }

        /// <summary>
        /// 选择项数
        /// </summary>
        public int SelectionCount
        {
            get
            {
                // The designer sets AllowUserToAddRows to false, so there is no placeholder
                // new-row and the count is the number of real rows.
                return dgvSelected.Rows.Count;
            }
        }

        /// <summary>
        /// 选择操作 - "添加"
        /// </summary>
        /// <param name="ctrl">条目集合选择控件</param>
        public static void AddSelection(CollectionSelectionControl ctrl)
        {
            // These static forwarders give button items an action that takes the control, so a
            // button can reach private instance methods such as AddSelection and InsertSelection.
            ctrl.AddSelection();
        }

        /// <summary>
        /// 选择操作 - "插入"
        /// </summary>
        /// <param name="ctrl">条目集合选择控件</param>
        public static void InsertSelection(CollectionSelectionControl ctrl)
        {
            ctrl.InsertSelection();
        }

        /// <summary>
        /// 选择操作 - "移除"
        /// </summary>
        /// <param name="ctrl">条目集合选择控件</param>
        public static void RemoveSelection(CollectionSelectionControl ctrl)
        {
            ctrl.RemoveSelection();
        }

        /// <summary>
        /// 选择操作 - "置顶"
        /// </summary>
        /// <param name="ctrl">条目集合选择控件</param>
        public static void MoveSelectionToTop(CollectionSelectionControl ctrl)
        {
            ctrl.MoveSelectionToTop();
        }

        /// <summary>
        /// 选择操作 - "上移"
        /// </summary>
        /// <param name="ctrl">条目集合选择控件</param>
        public static void MoveSelectionUp(CollectionSelectionControl ctrl)
        {
            ctrl.MoveSelectionUp();
        }

        /// <summary>
        /// 选择操作 - "下移"
        /// </summary>
        /// <param name="ctrl">条目集合选择控件</param>
        public static void MoveSelectionDown(CollectionSelectionControl ctrl)
        {
            ctrl.MoveSelectionDown();
        }

        /// <summary>
        /// 选择操作 - "置底"
        /// </summary>
        /// <param name="ctrl">条目集合选择控件</param>
        public static void MoveSelectionBottom(CollectionSelectionControl ctrl)
        {
            ctrl.MoveSelectionBottom();
        }

        /// <summary>
        /// 设置按钮区域宽度
        /// </summary>
        /// <param name="percent">按钮区域占比，取值范围是[0, 100]</param>
        public void SetButtonAreaWidth(int percent)
        {
            // The division is done on ints before the result is stored as a float, so an odd
            // remainder is dropped. For example, percent 25 gives (75)/2 = 37, so the columns
            // become 37, 25 and 37, which sum to 99. Values outside [0, 100] are not checked.
            float percentage = (100 - percent) / 2;

            var columns = mrtblLayoutMain.ColumnStyles;
            // The designer defines three column styles; SetColumnStyle ignores any index outside
            // that range.
            SetColumnStyle(columns, 0, System.Windows.Forms.SizeType.Percent, percentage);
            SetColumnStyle(columns, 1, System.Windows.Forms.SizeType.Percent, percent);
            SetColumnStyle(columns, 2, System.Windows.Forms.SizeType.Percent, percentage);
        }

        /// <summary>
        /// 设置项列头文本
        /// </summary>
        /// <param name="itemColumnName">项列头文本</param>
        public void SetItemColumnHeaderText(string itemColumnName)
        {
            if (itemColumnName == null)
            {
                throw new ArgumentNullException("itemColumnName");
            }

            // Both grids share one header text, so the two lists always show the same column
            // title.
            colAlternativeItem.HeaderText = itemColumnName;
            colSelectedItem.HeaderText = itemColumnName;
        }

        /// <summary>
        /// 设置按钮项
        /// </summary>
        /// <param name="buttonItems">按钮项集合</param>
        public void SetButtonItems(params CollectionSelectionControlButtonItem[] buttonItems)
        {
            if (buttonItems == null)
            {
                throw new ArgumentNullException("buttonItems");
            }

            // Buttons are stacked from y = 8, one every 41 px (34 px high plus a 7 px gap), and
            // inset 5 px on each side. For example, the third button (i = 2) gets top 8 + 82 = 90.
            // Existing panel controls are not removed first.
            int left = 5;
            int top = 8;
            int step = 41;
            int width = pnlButtons.Width - 10;
            for (int i = 0; i < buttonItems.Length; ++i)
            {
                var item = buttonItems[i];
                var button = new MRButton();
                // Anchoring both Left and Right lets each button stretch when the panel's width
                // changes with the table layout.
                button.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right)));
                button.BackColor = System.Drawing.Color.Transparent;
                button.BackgroundImage = null;
                button.BackgroundImageLayout = ImageLayout.Center;
                button.ConstHeight = 34;
                button.FlatAppearance.BorderSize = 0;
                button.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
                button.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
                button.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
                button.FlatStyle = FlatStyle.Flat;
                button.Image = item.Image;
                button.Location = new System.Drawing.Point(left, top + step * i);
                button.Name = String.Empty;
                button.Size = new System.Drawing.Size(width, 34);
                button.Text = item.Text;
                button.UseVisualStyleBackColor = true;
                // The Tag carries the button item, so the click and hover handlers can recover its
                // Action and Tip from the sender.
                button.Tag = item;
                button.Click += OnButtonItemClicked;
                button.MouseHover += OnButtonMouseHover;
                button.MouseLeave += OnButtonMouseLeave;
                pnlButtons.Controls.Add(button);
            }
        }

        /// <summary>
        /// 设置项
        /// </summary>
        /// <param name="alternatives">备选项目</param>
        /// <param name="selections">已选项目</param>
        public void SetItems(List<ICollectionSelectionControlItem> alternatives, List<ICollectionSelectionControlItem> selections)
        {
            if (alternatives == null)
            {
                throw new ArgumentNullException("alternatives");
            }

            if (selections == null)
            {
                throw new ArgumentNullException("selections");
            }

            // Both grids are cleared first, so this replaces any earlier contents rather than
            // merging into them. Each list element becomes the single cell value of one row, in
            // list order. Duplicates are not checked, so the same item may appear in both grids.
            dgvAlternatives.Rows.Clear();
            dgvSelected.Rows.Clear();
            alternatives.ForEach(i => dgvAlternatives.Rows.Add(i));
            selections.ForEach(i => dgvSelected.Rows.Add(i));
        }

        /// <summary>
        /// 获取已选择的项目
        /// </summary>
        /// <returns>已选项目</returns>
        public List<ICollectionSelectionControlItem> GetSelectedItems()
        {
            var items = new List<ICollectionSelectionControlItem>();
            var rows = dgvSelected.Rows;
            foreach (DataGridViewRow row in rows)
            {
                // The cell is found by the column's Name, and values that are not items are
                // skipped rather than added as null.
                var item = row.Cells[colSelectedItem.Name].Value as ICollectionSelectionControlItem;
                if (item != null)
                {
                    items.Add(item);
                }
            }

            return items;
        }

        // 重写方法LoadCtrlsText， 实现控件的文本的本地化工作
        public override void LoadCtrlsText()
        {
            // The base class runs first, then the two labels replace their designer placeholder
            // text with resource strings.
            base.LoadCtrlsText();

            lblAlternatives.Text = ResManager.GetStrOrId("IDS_TABLEREVIEW_SELECT");
            lblSelected.Text = ResManager.GetStrOrId("IDS_TABLEREVIEW_SELECTED");
        }

        /// <summary>
        /// 获取已选择的指定索引项
        /// </summary>
        /// <param name="index">选择索引</param>
        /// <returns>选择项</returns>
        public ICollectionSelectionControlItem GetSelection(int index)
        {
            // An index outside 0..Count-1 yields null instead of throwing.
            return GetItem(dgvSelected, colSelectedItem, index);
        }

        /// <summary>
        /// 获取已选择的当前项
        /// </summary>
        /// <returns>当前选择项</returns>
        public ICollectionSelectionControlItem GetCurrentSelection()
        {
            // Returns null when no row of the selected grid is selected.
            return GetCurrentItem(dgvSelected, colSelectedItem);
        }

        /// <summary>
        /// 获取已选择的当前项索引
        /// </summary>
        /// <returns>当前选择项索引</returns>
        public int GetCurrentSelectionIndex()
        {
            // Returns -1 when no row is selected.
            return GetCurrentItemIndex(dgvSelected);
        }

        /// <summary>
        /// 选择备选的当前项插入到位置索引
        /// </summary>
        /// <param name="index">位置索引</param>
        public void SelectCurrentAlternativeToIndex(int index)
        {
            // Valid positions run from 0 to the selected grid's row count inclusive; the count
            // itself appends. An out-of-range index, or no current alternative, leaves both grids
            // unchanged.
            InsertSelectRowToIndex(dgvAlternatives, dgvSelected, colAlternativeItem, index);
        }

        /// <summary>
        /// 废弃已选择中的当前项
        /// </summary>
        public void DiscardSelection()
        {
            // Unlike RemoveSelection, the row is dropped outright and not returned to the
            // alternatives grid.
            RemoveSelectRow(dgvSelected, colSelectedItem);
        }

        /// <summary>
        /// 移除已选择中的当前项, 移动到备选中
        /// </summary>
        public void RemoveSelection()
        {
            // The item goes to the end of the alternatives grid, not back to its earlier position,
            // and becomes that grid's selected and current row.
            MoveSelectRow(dgvSelected, dgvAlternatives, colSelectedItem);
        }

        /// <summary>
        /// 上下移动已选择中的当前项到偏移位置
        /// </summary>
        /// <param name="offset">偏移量</param>
        public void MoveSelectionOffset(int offset)
        {
            // The target is not clamped. For example, offset -2 from row 1 gives -1, so nothing
            // moves.
            MoveSelectRowToOffset(dgvSelected, offset);
        }

        /// <summary>
        /// "向上"移动已选择中的当前项
        /// </summary>
        public void MoveSelectionUp()
        {
            MoveSelectRowToOffset(dgvSelected, -1);
        }

        /// <summary>
        /// "向下"移动已选择中的当前项
        /// </summary>
        public void MoveSelectionDown()
        {
            MoveSelectRowToOffset(dgvSelected, 1);
        }

        /// <summary>
        /// 插入已选择指定项到已选择中
        /// </summary>
        /// <param name="item">被插入选择项</param>
        /// <param name="index">位置索引</param>
        public void InsertToIndex(ICollectionSelectionControlItem item, int index)
        {
            if (item == null)
            {
                throw new ArgumentNullException("item");
            }

            // The index must be in 0..Count, or the call does nothing. The item is not removed
            // from the alternatives grid.
            InsertToIndex(item, dgvSelected, index);
        }

        /// <summary>
        /// 备选项目格式化
        /// </summary>
        protected virtual void OnDgvAlternativesCellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
        }

        /// <summary>
        /// 已选项目格式化
        /// </summary>
        protected virtual void OnDgvSelectedCellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
        }

        private static void SetColumnStyle(TableLayoutColumnStyleCollection columns, int index, System.Windows.Forms.SizeType sizeType, float width)
        {
            // An out-of-range index yields null, so the call leaves the styles unchanged.
            var column = index < 0 || index >= columns.Count ? null : columns[index];
            if (column != null)
            {
                column.SizeType = sizeType;
                column.Width = width;
            }
        }

        private void OnButtonMouseHover(object sender, EventArgs e)
        {
            var btn = sender as Button;
            // The tip is empty when the sender's Tag holds no button item. Nothing is shown when
            // the sender is not a Button.
            var item = btn == null ? null : btn.Tag as CollectionSelectionControlButtonItem;
            var tip = item == null ? String.Empty : item.Tip;
            if (btn != null)
            {
                MRMsgTipsHelp.Instance.ShowTips(btn, tip); ;
            }
        }

        private void OnButtonMouseLeave(object sender, EventArgs e)
        {
            // Clears whatever tip the hover handler showed.
            MRMsgTipsHelp.Instance.ClearShowTips();
        }

        private int GetCurrentItemIndex(DataGridView dgv)
        {
            var rows = dgv.SelectedRows;
            // The designer sets MultiSelect to false with full-row selection, so SelectedRows
            // holds at most one row, and rows[0] is that row.
            var row = rows.Count <= 0 ? null : rows[0];
            if (row != null)
            {
                return row.Index;
            }

            return -1;
        }

        private ICollectionSelectionControlItem GetItem(DataGridView dgv, DataGridViewColumn colItem, int index)
        {
            // Out-of-range indices return null, as does a row whose cell is not an item.
            var row = index < 0 || index >= dgv.Rows.Count ? null : dgv.Rows[index];
            var item = row == null ? null : row.Cells[colItem.Name].Value as ICollectionSelectionControlItem;
            return item;
        }

        private ICollectionSelectionControlItem GetCurrentItem(DataGridView dgv, DataGridViewColumn colItem)
        {
            var rows = dgv.SelectedRows;
            var row = rows.Count <= 0 ? null : rows[0];
            var item = row == null ? null : row.Cells[colItem.Name].Value as ICollectionSelectionControlItem;
            return item;
        }

        private void RemoveSelectRow(DataGridView dgv, DataGridViewColumn colItem)
        {
            var rows = dgv.SelectedRows;
            var row = rows.Count <= 0 ? null : rows[0];
            var item = row == null ? null : row.Cells[colItem.Name].Value as ICollectionSelectionControlItem;
            // A row whose cell holds no item is left in place.
            if (item == null)
            {
                return;
            }

            dgv.Rows.Remove(row);
        }

        private void MoveSelectRow(DataGridView source, DataGridView dest, DataGridViewColumn colItem)
        {
            var rows = source.SelectedRows;
            var row = rows.Count <= 0 ? null : rows[0];
            var item = row == null ? null : row.Cells[colItem.Name].Value as ICollectionSelectionControlItem;
            if (item == null)
            {
                return;
            }

            // The row is removed from the source grid, and only its item value is added to the
            // destination, which builds a fresh row there. Rows.Add returns the new row's index,
            // which then becomes selected and current, so the next button click acts on the row
            // just moved.
            source.Rows.Remove(row);
            var rowIndex = dest.Rows.Add(item);

            dest.Rows[rowIndex].Selected = true;
            dest.CurrentCell = dest[0, rowIndex];
        }

        private void InsertToIndex(ICollectionSelectionControlItem item, DataGridView dgv, int index)
        {
            // The count itself is allowed and appends at the end. Any index outside that range is
            // ignored silently.
            if (index < 0 || index > dgv.Rows.Count)
            {
                return;
            }

            dgv.Rows.Insert(index, item);
        }

        private void InsertSelectRowToIndex(DataGridView source, DataGridView dest, DataGridViewColumn colItem, int index)
        {
            // The index is checked before anything is removed, so a bad index cannot take the item
            // out of the source grid without placing it in the destination.
            if (index < 0 || index > dest.Rows.Count)
            {
                return;
            }

            var sourceRows = source.SelectedRows;
            var sourceRow = sourceRows.Count <= 0 ? null : sourceRows[0];
            var item = sourceRow == null ? null : sourceRow.Cells[colItem.Name].Value as ICollectionSelectionControlItem;
            if (item == null)
            {
                return;
            }

            source.Rows.Remove(sourceRow);

            dest.Rows.Insert(index, item);
            // Selecting the inserted row and making its first cell current keeps later move
            // operations pointed at it.
            dest.Rows[index].Selected = true;
            dest.CurrentCell = dest[0, index];
        }

        private void InsertSelectRow(DataGridView source, DataGridView dest, DataGridViewColumn colItem)
        {
            var sourceRows = source.SelectedRows;
            var sourceRow = sourceRows.Count <= 0 ? null : sourceRows[0];
            var item = sourceRow == null ? null : sourceRow.Cells[colItem.Name].Value as ICollectionSelectionControlItem;
            if (item == null)
            {
                return;
            }

            source.Rows.Remove(sourceRow);

            // With no selection in the destination, the item is appended. Otherwise it goes
            // directly below the selected row. For example, with row 2 selected, the item is
            // inserted at 3 and becomes the selection.
            var destRows = dest.SelectedRows;
            if (destRows.Count <= 0)
            {
                var rowIndex = dest.Rows.Add(item);
                dest.Rows[rowIndex].Selected = true;
                dest.CurrentCell = dest[0, rowIndex];
            }
            else
            {
                var currIndex = dest.SelectedRows[0].Index;
                dest.Rows.Insert(currIndex + 1, item);
                dest.Rows[currIndex + 1].Selected = true;
                dest.CurrentCell = dest[0, currIndex + 1];
            }
        }

        /// <summary>
        /// The same row object is removed and reinserted, so its cells and values move with it. The
        /// index is a position in the list after removal. Exceptions are logged; they are rethrown
        /// only when IsCritialException returns true and are otherwise swallowed.
        /// </summary>
        private void MoveSelectRowToPosition(DataGridView dgv, int index)
        {
            try
            {
                var rows = dgv.SelectedRows;
                var row = rows.Count <= 0 ? null : rows[0];
                if (row == null)
                {
                    return;
                }

                // A row already at the target is left alone, which keeps top on the first row and
                // bottom on the last row a no-op.
                if (row.Index == index)
                {
                    return;
                }

                dgv.Rows.Remove(row);
                dgv.Rows.Insert(index, row);
                row.Selected = true;
                dgv.CurrentCell = row.Cells[0];
            }
            catch (Exception ex)
            {
                ExceptionLogger.RecordInfo(ex);
                if (ExceptionHelper.IsCritialException(ex))
                {
                    throw;
                }
            }
        }

        private void MoveSelectRowToOffset(DataGridView dgv, int offset)
        {
            try
            {
                var rows = dgv.SelectedRows;
                var row = rows.Count <= 0 ? null : rows[0];
                if (row == null)
                {
                    return;
                }

                // Targets outside the grid are ignored rather than clamped. For example, up from
                // row 0 gives -1, and down from row 4 of 5 gives 5 ≥ 5; both leave the order
                // unchanged.
                var index = row.Index + offset;
                if (index < 0 || index >= dgv.Rows.Count || row.Index == index)
                {
                    return;
                }

                dgv.Rows.Remove(row);
                // Reinserting the same row object is what lets the following lines reselect it and
                // move the current cell onto it.
                dgv.Rows.Insert(index, row);
                row.Selected = true;
                dgv.CurrentCell = row.Cells[0];
            }
            catch (Exception ex)
            {
                ExceptionLogger.RecordInfo(ex);
                if (ExceptionHelper.IsCritialException(ex))
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// "Add" appends the current alternative to the end of the selected grid.
        /// </summary>
        private void AddSelection()
        {
            MoveSelectRow(dgvAlternatives, dgvSelected, colAlternativeItem);
        }

        private void InsertSelection()
        {
            // "Insert" places the current alternative directly below the selected grid's current
            // row, or at the end when none is selected.
            InsertSelectRow(dgvAlternatives, dgvSelected, colAlternativeItem);
        }

        private void MoveSelectionToTop()
        {
            MoveSelectRowToPosition(dgvSelected, 0);
        }

        private void MoveSelectionBottom()
        {
            // Count - 1 is taken before the removal, and it equals the last position after
            // reinsertion. For example, with 5 rows, moving row 1 inserts it at 4 among the 4
            // remaining rows, which appends it.
            MoveSelectRowToPosition(dgvSelected, dgvSelected.Rows.Count - 1);
        }

        private void OnButtonItemClicked(object sender, EventArgs e)
        {
            var btn = sender as Button;
            var item = btn == null ? null : btn.Tag as CollectionSelectionControlButtonItem;
            // When the sender is not a Button, or its Tag is not a button item, the click is
            // ignored. Otherwise the item's action runs against this control.
            if (item != null)
            {
                item.Action(this);
            }
        }
    }
}
