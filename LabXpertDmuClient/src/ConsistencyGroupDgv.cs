/*
 * Shows consistency groups as a flat WinForms grid in which each group row is followed, while the
 * group is expanded, by one row per member IVD and, in editable mode, by an "add" row. Each row's
 * Tag tells its kind (ConsistencyGroupData, ConsistencyIVDData or ConsistencyIVDExtendRow). Click
 * handling, painting and data read-back all branch on that Tag rather than on row position.
 * Callers load the grid with SetDgvData, switch modes through DisplayIsEditable, and read edits
 * back with GetGroupData, which copies cell values into the same data objects held in the Tags.
 * The target choice, either a single IVD or the group mean, is changed by clicks on the command
 * column and shown by custom painting rather than by cell values.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;
using Quavito.Hematology.Logger;
using Quavito.Hematology.PublicControls;
using Quavito.Hematology.Utility;

namespace LabXpertDmuClient
{
    public class ConsistencyGroupDgv : MRDataGridView
    {
        /// <summary>
        /// Upper limit of IVDs per group, checked in OnClickAddIvdCell. The same value, 20, is also
        /// used as the pixel width of the icon area in the drawing methods.
        /// </summary>
        private const int maxIVDsCount = 20;
        /// <summary>
        /// Left padding of the name cell in IVD and add rows, which keeps the text clear of the
        /// 20-pixel icon drawn at the cell's left edge.
        /// </summary>
        private const int colComNamePaddingWidth = 30;
        /// <summary>
        /// Left padding of group command text. It is also the inset on both sides of the "as
        /// target" button in DrawTargetRectangle and of its click area in OnClickSetTargetIVD, so
        /// drawing and hit testing stay aligned.
        /// </summary>
        private const int colTxtCommandPadding = 25;

        private const int rowTemplateHeight = 30;
        /// <summary>
        /// Maximum length of text typed into a group name cell, applied by
        /// CreateGroupNameTextBoxCell.
        /// </summary>
        private const int MaxGroupTxtInputLength = 50;
        /// <summary>
        /// Backing field for DisplayIsEditable. FreshDgvData writes it directly and skips the
        /// setter's row adjustments, because it rebuilds every row anyway.
        /// </summary>
        private bool displayIsEditable;

        /// <summary>
        /// The three columns come in a fixed order: state icon, name, and command text. The name
        /// column is a combo box for valid IVD rows and is replaced cell by cell with text cells
        /// for group, add and invalid IVD rows.
        /// </summary>
        private DataGridViewImageColumn colImg
            = new DataGridViewImageColumn();
        private DataGridViewComboBoxColumn colComName
            = new DataGridViewComboBoxColumn();
        private DataGridViewTextBoxColumn colTxtCommand
            = new DataGridViewTextBoxColumn();

        /// <summary>
        /// Images shown in the icon column and drawn over cells. An expanded group shows
        /// groupNotExpandedImg and a collapsed one shows groupExpandedImg, consistently in
        /// FreshDgvData, AddNewGroupData and OnClickExpandImage.
        /// </summary>
        Image emptyImg = Properties.Resources.Empty;
        Image groupExpandedImg = Properties.Resources.consistency_expanded;
        Image groupNotExpandedImg = Properties.Resources.consistency_not_expanded;
        Image targetIVDImage = Properties.Resources.Ico_target;
        Image addIVDImage = Properties.Resources.SFH_Button_Plus_Focus;

        public ConsistencyGroupDgv()
        {
            UnifyUI = false;
            SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            RowTemplate.Height = rowTemplateHeight;
            MultiSelect = false;
            ColumnHeadersVisible = false;
            RowHeadersVisible = false;
            CellBorderStyle = DataGridViewCellBorderStyle.None;
            BorderStyle = BorderStyle.None;
            // With EditOnEnter, making a cell current starts editing at once, which lets
            // AddNewGroupData and OnClickAddIvdCell put the user straight into a name cell.
            EditMode = DataGridViewEditMode.EditOnEnter;
            BackgroundColor = LabXpertColorTable.Instance.OperatorDgvRowBackColor;
            DefaultCellStyle.SelectionBackColor = LabXpertColorTable.Instance.OperatorDgvRowSelectedBackColor;
            DefaultCellStyle.BackColor = ThemeManager.Instance.ColorTable.ZebraLight;
            AlternatingRowsDefaultCellStyle.BackColor = ThemeManager.Instance.ColorTable.ZebraDark;
            // Rows are added and removed only through this class, which keeps the group, IVD and
            // add row order that the other methods rely on.
            AllowUserToAddRows = false;
            AllowUserToDeleteRows = false;
            AllowUserToResizeColumns = false;
            AllowUserToOrderColumns = false; //不允许列顺序变换

            // All columns start read-only. FreshDgvEditableState and FreshDgvData unlock only the
            // name column, and only in editable mode.
            colImg.ReadOnly = true;
            colImg.SortMode = DataGridViewColumnSortMode.NotSortable;
            colImg.Width = 60;

            this.colComName.ReadOnly = true;
            this.colComName.SortMode = DataGridViewColumnSortMode.NotSortable;
            // DisplayStyle Nothing hides the drop-down button, so a valid IVD's name cell looks
            // like plain text until it is being edited.
            this.colComName.DisplayStyle = DataGridViewComboBoxDisplayStyle.Nothing;
            this.colComName.Width = 210;
            this.colComName.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            // DisplayMember and ValueMember make the combo show one property of each
            // ConsistencyIvdItemSelection and store another as the cell value after the user picks
            // an item. This is why GetGroupData accepts either a selection object or a raw value.
            this.colComName.DisplayMember = ConsistencyIvdItemSelection.DisplayItem;
            this.colComName.ValueMember = ConsistencyIvdItemSelection.ValueItem;

            this.colTxtCommand.ReadOnly = true;
            this.colTxtCommand.SortMode = DataGridViewColumnSortMode.NotSortable;
            this.colTxtCommand.Width = 280;

            // The Index of each column follows this order, and the rest of the class reads those
            // indexes through colImg, colComName and colTxtCommand.
            Columns.AddRange(new DataGridViewColumn[] { colImg, colComName, colTxtCommand });
        }

        /// <summary>
        /// Exposes the position of the name column, which holds the group name on group rows.
        /// </summary>
        public int ColGroupNameIndex
        {
            get { return colComName.Index; }
        }

        public bool DisplayIsEditable
        {
            get { return displayIsEditable; }
            // The order matters. The selection is first moved off an add row, before such rows can
            // be removed. Add rows are then inserted or removed to match the new mode. Finally the
            // repaint updates the checkbox images and target buttons, whose look depends on the
            // flag.
            set
            {
                displayIsEditable = value;
                this.CheckAndAdjustCurSelectedRow();
                this.FreshDgvEditableState();
                this.Invalidate();
            }
        }

        /// <summary>
        /// Moves the selection from an add row to the row above it, which is the group's last IVD
        /// row or the group row itself, because add rows are removed when the grid leaves editable
        /// mode. Every call that inserts an add row places it after its group row, so Index - 1 is
        /// not negative.
        /// </summary>
        private void CheckAndAdjustCurSelectedRow()
        {
            DataGridViewRow row = this.CurrentRow;
            if (row == null)
            {
                return;
            }
            if (row.Tag is ConsistencyIVDExtendRow)
            {
                this.Rows[row.Index - 1].Selected = true;
            }
        }

        /// <summary>
        /// In editable mode this unlocks the name column, locks the name cells of invalid IVDs, and
        /// adds an add row after each IVD row that is directly followed by a group row or by the
        /// end of the grid. Otherwise it removes all add rows. An IVD row already followed by an
        /// add row is not picked, so setting editable twice adds no second one.
        /// </summary>
        private void FreshDgvEditableState()
        {
            this.colComName.ReadOnly = !displayIsEditable;
            if (displayIsEditable)
            {
                //add 'addIVDRow' for ivdRow is last ivdRow of group
                List<DataGridViewRow> validIvdRows = new List<DataGridViewRow>();
                // Group rows and rows with other Tags are skipped; only IVD rows are examined.
                for (int i = 0; i < this.Rows.Count; i++)
                {
                    if (this.Rows[i].Tag is ConsistencyGroupData)
                    {
                        continue;
                    }

                    ConsistencyIVDData ivd = this.Rows[i].Tag as ConsistencyIVDData;
                    if (null == ivd)
                    {
                        continue;
                    }

                    //ReadOnly For Invalid Ivd
                    if (!ivd.IsValidIVD)
                    {
                        this[colComName.Index, i].ReadOnly = true;
                    }

                    // The end-of-grid check runs before Rows[i + 1] is read; on the last row that
                    // read would be out of range.
                    if (i == this.Rows.Count - 1)
                    {
                        validIvdRows.Add(this.Rows[i]);
                        break;
                    }
                    if (this.Rows[i + 1].Tag is ConsistencyGroupData)
                    {
                        validIvdRows.Add(this.Rows[i]);
                        continue;
                    }
                }

                // Insertion waits until the scan is done so the loop over Rows is not shifted by
                // new rows. Index is read fresh on each pass, so earlier insertions do not
                // misplace later ones. Example: with last IVD rows at 2 and 5, inserting at 3
                // moves the second row to 6, and its add row goes to 7.
                foreach (DataGridViewRow validDgvRow in validIvdRows)
                {
                    int targetRowIndex = validDgvRow.Index;
                    ConsistencyIVDData data = validDgvRow.Tag as ConsistencyIVDData;
                    if (null == data || null == data.ParentGroup)
                    {
                        continue;
                    }
                    this.InsertAddIVDRow(targetRowIndex + 1, data.ParentGroup);
                }
            }
            else
            {
                this.RemoveConsistencyIVDExtendRow();
            }
        }

        /// <summary>
        /// Rows are collected first and removed afterwards, because removing rows while enumerating
        /// the collection would disturb the enumeration. Exceptions are logged and swallowed unless
        /// ExceptionHelper judges them critical, in which case they are rethrown.
        /// </summary>
        private void RemoveConsistencyIVDExtendRow()
        {
            try
            {
                List<DataGridViewRow> extendRows = this.Rows.Cast<DataGridViewRow>()
                    .Where(row => row.Tag is ConsistencyIVDExtendRow).ToList();
                extendRows.ForEach(r => this.Rows.Remove(r));
            }
            catch (Exception ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                if (ExceptionHelper.IsCritialException(ex))
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// Rebuilds every row from groupData. A null list clears the grid and returns, leaving the
        /// editable flag and the combo items as they were. Otherwise the combo items are replaced
        /// by ivdItems, and each group is appended. Its IVD rows follow only if it is marked
        /// Expanded, and an add row follows those only in editable mode.
        /// </summary>
        private void FreshDgvData(List<ConsistencyGroupData> groupData,
            List<ConsistencyIvdItemSelection> ivdItems, bool isDisplayAsEditable)
        {
            if (null == groupData)
            {
                this.Rows.Clear();
                GenericLogger<TraceLogger>.RecordInfo("ConsistencyGroupDgv.SetData: null == groupData");
                return;
            }

            this.displayIsEditable = isDisplayAsEditable;
            this.Rows.Clear();
            this.colComName.Items.Clear();
            this.colComName.ReadOnly = !isDisplayAsEditable;
            // Every valid IVD row shares these items as its drop-down list.
            foreach (ConsistencyIvdItemSelection itemSelection in ivdItems)
            {
                this.colComName.Items.Add(itemSelection);
            }

            foreach (ConsistencyGroupData data in groupData)
            {
                int rowIndex = this.Rows.Add();

                // The group row's name cell is swapped for a text box cell before the values are
                // set, so the group name is free text rather than a combo choice.
                this[colComName.Index, rowIndex] = CreateGroupNameTextBoxCell();
                this.Rows[rowIndex].SetValues(new object[]{
                        data.Expanded ? groupNotExpandedImg : groupExpandedImg,
                        data.GroupName,
                        ResManager.GetStrOrId("IDS_CONSISTENCY_MEAN_AS_TARGET")});
                // The padding keeps the "mean as target" text clear of the checkbox image drawn by
                // DrawMeanAsTargetControl.
                this[colTxtCommand.Index, rowIndex].Style.Padding = new Padding(colTxtCommandPadding, 0, 0, 0);
                this.Rows[rowIndex].Tag = data;

                if (data.Expanded)
                {
                    //add Ivds
                    foreach (ConsistencyIVDData ivd in data.Ivds)
                    {
                        // Rows are appended in order here, so each IVD lands directly after the
                        // previous one. With two IVDs under a group at row 4, they go to rows 5
                        // and 6.
                        rowIndex++;
                        InsertIVD(rowIndex, ivd);
                    }

                    //add add IVDRow
                    if (isDisplayAsEditable)
                    {
                        // The add row goes right after the last IVD, or right after the group row
                        // when the group has no IVDs.
                        InsertAddIVDRow(rowIndex + 1, data);
                    }
                }
            }
        }

        /// <summary>
        /// Builds the text cell used for group names: at most 50 characters, bold 10-point language
        /// font, and input type None on the control's advanced property.
        /// </summary>
        MRDataGridViewTextBoxCell CreateGroupNameTextBoxCell()
        {
            MRDataGridViewTextBoxCell txtCell = new MRDataGridViewTextBoxCell();
            txtCell.MaxInputLength = MaxGroupTxtInputLength;
            txtCell.Style.Font = LabXpertThemeManager.GetLanguageFont(10f, FontStyle.Bold, GraphicsUnit.Point);
            txtCell.AdvancedProperty = new MRTextBoxAdvancedProperty();
            txtCell.AdvancedProperty.InputType = Quavito.Hematology.PublicControls.InputControl.None;
            return txtCell;
        }

        /// <summary>
        /// Reloads the grid and then tries to reselect the row that was selected before, because
        /// Rows.Clear discards the selection and the new Tags may be different objects. Nothing is
        /// reselected when no row was selected.
        /// </summary>
        public void SetDgvData(List<ConsistencyGroupData> groupData, List<ConsistencyIvdItemSelection> ivdItems, bool isDisplayAsEditable)
        {
            object lastSelectedRowTag = null;
            if (null != this.SelectedRows && this.SelectedRows.Count > 0)
            {
                lastSelectedRowTag = this.SelectedRows[0].Tag;
            }

            this.FreshDgvData(groupData, ivdItems, isDisplayAsEditable);

            if (null == lastSelectedRowTag)
            {
                return;
            }
            this.SetCurSelectedRowByHistory(lastSelectedRowTag);
        }

        /// <summary>
        /// Matches by key instead of by reference: group rows by Identifier, IVD rows by parent
        /// group Identifier plus Name, and add rows by parent group Identifier. The first matching
        /// row wins, so groups that share an Identifier, such as those created by AddNewGroupData
        /// with an empty one, resolve to the first in row order.
        /// </summary>
        private void SetCurSelectedRowByHistory(object lastSelectedRowTag)
        {
            if (null == lastSelectedRowTag)
            {
                return;
            }

            if (lastSelectedRowTag is ConsistencyGroupData)
            {
                ConsistencyGroupData group = lastSelectedRowTag as ConsistencyGroupData;
                foreach (DataGridViewRow row in Rows)
                {
                    ConsistencyGroupData rowData = row.Tag as ConsistencyGroupData;
                    if (null != rowData && rowData.Identifier == group.Identifier)
                    {
                        row.Selected = true;
                        break;
                    }
                }
            }
            else if (lastSelectedRowTag is ConsistencyIVDData)
            {
                ConsistencyIVDData ivd = lastSelectedRowTag as ConsistencyIVDData;
                foreach (DataGridViewRow row in this.Rows)
                {
                    ConsistencyIVDData rowData = row.Tag as ConsistencyIVDData;
                    if (null != rowData
                        && rowData.ParentGroup.Identifier == ivd.ParentGroup.Identifier
                        && rowData.Name == ivd.Name)
                    {
                        row.Selected = true;
                        break;
                    }
                }
            }
            else if (lastSelectedRowTag is ConsistencyIVDExtendRow)
            {
                ConsistencyIVDExtendRow extend = lastSelectedRowTag as ConsistencyIVDExtendRow;
                foreach (DataGridViewRow row in this.Rows)
                {
                    ConsistencyIVDExtendRow rowData = row.Tag as ConsistencyIVDExtendRow;
                    if (null != rowData && rowData.ParentGroup.Identifier == extend.ParentGroup.Identifier)
                    {
                        row.Selected = true;
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Removes rows only for group and IVD Tags; any other row, including an add row, is left
        /// in place.
        /// </summary>
        public void RemoveDgvRow(DataGridViewRow delRow)
        {
            if (null == delRow)
            {
                return;
            }

            // A group's rows run from its group row to the row before the next group row or the
            // end of the grid, so its IVD rows and its add row are removed with it. No data list
            // is changed here; the group simply no longer appears in GetGroupData, which walks the
            // rows.
            if (delRow.Tag is ConsistencyGroupData)
            {
                //Delete Current Group And All Owned IVD
                List<DataGridViewRow> removeRows = new List<DataGridViewRow>();
                removeRows.Add(delRow);
                for (int i = delRow.Index + 1; i < this.RowCount; i++)
                {
                    ConsistencyGroupData rowData = this.Rows[i].Tag as ConsistencyGroupData;
                    if (null != rowData)
                    {
                        break;
                    }
                    removeRows.Add(this.Rows[i]);
                }
                removeRows.ForEach(r => this.Rows.Remove(r));
            }
            else if (delRow.Tag is ConsistencyIVDData)
            {
                ConsistencyIVDData ivdData = delRow.Tag as ConsistencyIVDData;
                ConsistencyGroupData group = ivdData.ParentGroup;
                if (null == group)
                {
                    this.Rows.Remove(delRow);
                    return;
                }

                // The IVD is also taken out of its group's Ivds list, so re-expanding the group or
                // reading it back does not bring the row back.
                group.Ivds.Remove(ivdData);
                //Delete Selected ivd
                this.Rows.Remove(delRow);
            }
        }

        /// <summary>
        /// Tests only the Tag's type; together with IsConsistencyIVDExtendRow it lets callers tell
        /// group rows and add rows apart from IVD rows.
        /// </summary>
        public bool IsConsistencyGroupDataRow(DataGridViewRow row)
        {
            return (row.Tag is ConsistencyGroupData);
        }

        public bool IsConsistencyIVDExtendRow(DataGridViewRow row)
        {
            return (row.Tag is ConsistencyIVDExtendRow);
        }

        /// <summary>
        /// Walks the rows in order and copies cell values into the Tag objects, which are the same
        /// instances held in each group's Ivds list. It then returns the group objects in row
        /// order. IVDs of collapsed groups have no rows and keep the values last saved by
        /// OnClickExpandImage.
        /// </summary>
        public List<ConsistencyGroupData> GetGroupData()
        {
            if (this.Rows.Count <= 0)
            {
                return new List<ConsistencyGroupData>();
            }

            List<ConsistencyGroupData> groups = new List<ConsistencyGroupData>();
            foreach (DataGridViewRow row in this.Rows)
            {
                if (row.Tag is ConsistencyGroupData)
                {
                    ConsistencyGroupData group = row.Tag as ConsistencyGroupData;
                    // A missing name value becomes an empty string.
                    group.GroupName = this[colComName.Index, row.Index].Value == null ? string.Empty : this[colComName.Index, row.Index].Value.ToString();
                    groups.Add(group);
                    continue;
                }

                if (row.Tag is ConsistencyIVDData)
                {
                    ConsistencyIVDData ivd = row.Tag as ConsistencyIVDData;
                    //invalid IVD
                    if (!ivd.IsValidIVD)
                    {
                        object value = this[colComName.Index, row.Index].Value;
                        ivd.Name = value == null ? string.Empty : value.ToString();
                    }
                    else
                    {
                        // A cell value set by InsertIVD is a selection object. After the user
                        // picks an item, the combo stores its ValueMember instead; that value is
                        // read as the serial number and the shown text as the name. If neither is
                        // present, both fields are cleared.
                        ConsistencyIvdItemSelection selection = this[colComName.Index, row.Index].Value as ConsistencyIvdItemSelection;
                        if (null != selection)
                        {
                            ivd.Name = selection.Name;
                            ivd.SerialNo = selection.SerialNo;
                        }
                        else if (null != this[colComName.Index, row.Index].Value
                                && null != this[colComName.Index, row.Index].EditedFormattedValue)
                        {
                            ivd.SerialNo = this[colComName.Index, row.Index].Value.ToString();
                            ivd.Name = this[colComName.Index, row.Index].EditedFormattedValue.ToString();
                        }
                        else
                        {
                            ivd.SerialNo = string.Empty;
                            ivd.Name = string.Empty;
                        }
                    }
                    continue;
                }
            }

            return groups;
        }

        /// <summary>
        /// Appends a new expanded group with an empty Identifier and an empty IVD list, followed by
        /// its add row, and puts the cursor on its name cell. With EditOnEnter, the user can type
        /// the name at once. The returned object is reached later through the row Tag, so
        /// GetGroupData picks it up.
        /// </summary>
        public ConsistencyGroupData AddNewGroupData(string newGroupName)
        {
            ConsistencyGroupData groupData = new ConsistencyGroupData();
            groupData.AvgAsTarget = false;
            groupData.Expanded = true;
            groupData.GroupName = newGroupName;
            groupData.Identifier = string.Empty;
            groupData.Ivds = new List<ConsistencyIVDData>();

            int rowIndex = this.Rows.Add();
            this[colComName.Index, rowIndex] = CreateGroupNameTextBoxCell();
            this.Rows[rowIndex].SetValues(new object[]{
                    groupData.Expanded ? groupNotExpandedImg : groupExpandedImg,
                    groupData.GroupName,
                    ResManager.GetStrOrId("IDS_CONSISTENCY_MEAN_AS_TARGET")});
            this[colTxtCommand.Index, rowIndex].Style.Padding = new Padding(colTxtCommandPadding, 0, 0, 0);
            this.Rows[rowIndex].Tag = groupData;

            // The add row is inserted here whether or not the grid is in editable mode.
            this.InsertAddIVDRow(rowIndex + 1, groupData);

            this.Focus();
            this.CurrentCell = this[colComName.Index, rowIndex];
            return groupData;
        }

        /// <summary>
        /// Finds the group row by Identifier and returns the first match. It returns null for a
        /// null argument, an empty grid, or no match.
        /// </summary>
        public DataGridViewRow GetGroupDataDgvRow(ConsistencyGroupData destGroupData)
        {
            if (null == destGroupData)
            {
                return null;
            }

            if (this.Rows.Count <= 0)
            {
                return null;
            }

            DataGridViewRow row = null;
            foreach (DataGridViewRow dgvRow in this.Rows)
            {
                ConsistencyGroupData rowData = dgvRow.Tag as ConsistencyGroupData;
                if (null == rowData)
                {
                    continue;
                }
                if (rowData.Identifier == destGroupData.Identifier)
                {
                    row = dgvRow;
                    break;
                }
            }

            return row;
        }

        /// <summary>
        /// Selects the group's row and makes its read-only command cell current, so no editor
        /// opens. An unknown group leaves the selection unchanged.
        /// </summary>
        public void SetCurSelectedRow(ConsistencyGroupData selectedGroupData)
        {
            DataGridViewRow row = this.GetGroupDataDgvRow(selectedGroupData);
            if (null != row)
            {
                this.ClearSelection();
                row.Selected = true;
                this.CurrentCell = this[colTxtCommand.Index, row.Index];
            }
        }

        /// <summary>
        /// Returns the group behind the first selected row, whether that row is the group itself,
        /// one of its IVDs or its add row. Returns null when nothing is selected or the Tag is of
        /// another kind.
        /// </summary>
        public ConsistencyGroupData GetCurSelectedRowGroupData()
        {
            DataGridViewSelectedRowCollection delCollection = this.SelectedRows;
            if (null == delCollection || delCollection.Count <= 0)
            {
                return null;
            }

            if (delCollection[0].Tag is ConsistencyGroupData)
            {
                return delCollection[0].Tag as ConsistencyGroupData;
            }

            if (delCollection[0].Tag is ConsistencyIVDData)
            {
                ConsistencyIVDData ivd = delCollection[0].Tag as ConsistencyIVDData;
                return ivd.ParentGroup;
            }

            if (delCollection[0].Tag is ConsistencyIVDExtendRow)
            {
                ConsistencyIVDExtendRow row = delCollection[0].Tag as ConsistencyIVDExtendRow;
                return row.ParentGroup;
            }

            return null;
        }

        /// <summary>
        /// Setting the target uses the mouse event because OnClickSetTargetIVD needs the click's X
        /// position inside the cell. A RowIndex above -1 excludes header clicks.
        /// </summary>
        protected override void OnCellMouseClick(DataGridViewCellMouseEventArgs e)
        {
            base.OnCellMouseClick(e);

            //Cell MouseClick
            if (e.RowIndex > -1
                && e.ColumnIndex == this.colTxtCommand.Index
                && this.Rows[e.RowIndex].Tag is ConsistencyIVDData
                && this.displayIsEditable)
            {
                this.OnClickSetTargetIVD(e);
            }
        }

        /// <summary>
        /// Dispatches by column and row kind and acts on the first match only. The expand icon
        /// responds in both modes; toggling the mean as target and adding an IVD work only while
        /// editable.
        /// </summary>
        protected override void OnCellClick(DataGridViewCellEventArgs e)
        {
            base.OnCellClick(e);
            if (e.ColumnIndex == this.colImg.Index
                && this.Rows[e.RowIndex].Tag is ConsistencyGroupData)
            {
                this.OnClickExpandImage(e);
                return;
            }

            if (e.ColumnIndex == this.colTxtCommand.Index
                && this.Rows[e.RowIndex].Tag is ConsistencyGroupData
                && this.displayIsEditable)
            {
                this.OnClickMeanAsTarget(e);
                return;
            }

            if (e.ColumnIndex == this.colComName.Index
            && this.Rows[e.RowIndex].Tag is ConsistencyIVDExtendRow
                && this.displayIsEditable)
            {
                this.OnClickAddIvdCell(e);
                return;
            }
        }

        /// <summary>
        /// Creates an empty, valid, non-target IVD for the add row's group and inserts its row at
        /// the add row's index, which pushes the add row down by one. Example: a group at row 3
        /// with IVDs at 4 and 5 has its add row at 6; a click inserts the new IVD at 6 and the add
        /// row moves to 7.
        /// </summary>
        private void OnClickAddIvdCell(DataGridViewCellEventArgs e)
        {
            ConsistencyIVDExtendRow row = this.Rows[e.RowIndex].Tag as ConsistencyIVDExtendRow;
            if (null == row)
            {
                return;
            }

            ConsistencyGroupData group = row.ParentGroup;
            if (null == group)
            {
                return;
            }

            ConsistencyIVDData ivdData = new ConsistencyIVDData();
            ivdData.Name = string.Empty;
            ivdData.SerialNo = string.Empty;
            ivdData.Target = false;
            ivdData.IsValidIVD = true;
            ivdData.ParentGroup = group;

            // The cap is checked after the object is built. At 20 IVDs, a tip is shown at the
            // clicked cell and the new object is dropped without being added.
            if (group.Ivds.Count >= maxIVDsCount)
            {
                MRMsgTipsHelp.Instance.ShowTips(this, colComName.Index, e.RowIndex, "IDS_COUNTER_NOTE_MAX_COUNT");
                return;
            }

            group.Ivds.Add(ivdData);
            // The inserted row gets the column's default combo cell rather than a text cell, so
            // the user can pick an item from the list.
            this.Rows.Insert(e.RowIndex, 1);
            this.Rows[e.RowIndex].Tag = ivdData;

            this[colImg.Index, e.RowIndex].Value = emptyImg;
            this[colTxtCommand.Index, e.RowIndex].Value = string.Empty;
            this[colComName.Index, e.RowIndex].Style.Padding = new Padding(colComNamePaddingWidth, 0, 0, 0); ;

            this.CurrentCell = this[colComName.Index, e.RowIndex];
            // BeginEdit(true) opens the combo editor with its content selected.
            this.BeginEdit(true);
        }

        /// <summary>
        /// Makes the clicked IVD the group's only target and turns off the group mean, so at most
        /// one of them is marked. Clicks on invalid IVDs are ignored.
        /// </summary>
        private void OnClickSetTargetIVD(DataGridViewCellMouseEventArgs e)
        {
            ConsistencyIVDData ivdData = this.Rows[e.RowIndex].Tag as ConsistencyIVDData;
            if (null == ivdData || !ivdData.IsValidIVD)
            {
                return;
            }

            Rectangle cellRect = this.GetCellDisplayRectangle(e.ColumnIndex, e.RowIndex, false);
            // X is relative to the cell, and only clicks inside the button drawn by
            // DrawTargetRectangle count. For a 280-pixel cell, that is X from 25 through 254.
            if (e.X < colTxtCommandPadding || e.X >= (cellRect.Width - colTxtCommandPadding))
            {
                return;
            }

            ConsistencyGroupData group = ivdData.ParentGroup;
            group.AvgAsTarget = false;
            foreach (ConsistencyIVDData ivdDataInGroup in group.Ivds)
            {
                ivdDataInGroup.Target = false;
            }
            ivdData.Target = true;
            this.Invalidate();
        }

        /// <summary>
        /// Toggles the group mean as target and clears every IVD target either way, so turning it
        /// off leaves the group with no target marked.
        /// </summary>
        private void OnClickMeanAsTarget(DataGridViewCellEventArgs e)
        {
            ConsistencyGroupData group = this.Rows[e.RowIndex].Tag as ConsistencyGroupData;
            if (null == group)
            {
                return;
            }

            group.AvgAsTarget = !group.AvgAsTarget;
            foreach (ConsistencyIVDData ivdDataInGroup in group.Ivds)
            {
                ivdDataInGroup.Target = false;
            }
            this.Invalidate();
        }

        /// <summary>
        /// Collapsing removes every row between the group row and the next group row, IVDs and add
        /// row alike; expanding rebuilds them from group.Ivds. The icon and the Expanded flag are
        /// switched last, and the repaint refreshes the target markers.
        /// </summary>
        private void OnClickExpandImage(DataGridViewCellEventArgs e)
        {
            ConsistencyGroupData group = this.Rows[e.RowIndex].Tag as ConsistencyGroupData;
            if (null == group)
            {
                return;
            }

            if (group.Expanded)
            {
                // EndEdit commits any open edit, so the name cell values read below are current
                // before their rows are removed.
                this.EndEdit();
                //Delete IVD
                List<DataGridViewRow> removeRows = new List<DataGridViewRow>();
                for (int i = e.RowIndex + 1; i < this.RowCount; i++)
                {
                    ConsistencyGroupData rowData = this.Rows[i].Tag as ConsistencyGroupData;
                    if (null != rowData)
                    {
                        break;
                    }
                    removeRows.Add(this.Rows[i]);

                    //update group edit value
                    ConsistencyIVDData ivdData = this.Rows[i].Tag as ConsistencyIVDData;
                    // Selections of valid IVDs are saved back into the data first, because the
                    // rows are about to be dropped and re-expanding builds new rows from these
                    // objects. Unlike GetGroupData, empty cells leave the old name and serial
                    // number in place.
                    if (null != ivdData && ivdData.IsValidIVD)
                    {
                        ConsistencyIvdItemSelection selection = this[colComName.Index, i].Value as ConsistencyIvdItemSelection;
                        if (null != selection)
                        {
                            ivdData.Name = selection.Name;
                            ivdData.SerialNo = selection.SerialNo;
                        }
                        else if (null != this[colComName.Index, i].Value
                                && null != this[colComName.Index, i].EditedFormattedValue)
                        {
                            ivdData.SerialNo = this[colComName.Index, i].Value.ToString();
                            ivdData.Name = this[colComName.Index, i].EditedFormattedValue.ToString();
                        }
                    }
                }
                removeRows.ForEach(r => this.Rows.Remove(r));
                this[colImg.Index, e.RowIndex].Value = groupExpandedImg;
            }
            else
            {
                // IVD rows go in directly under the group in list order, and the add row follows
                // them only in editable mode.
                int targetRowIndex = e.RowIndex + 1;
                //Insert IVD
                foreach (ConsistencyIVDData ivd in group.Ivds)
                {
                    this.InsertIVD(targetRowIndex, ivd);
                    targetRowIndex++;
                }

                //add add IVDRow
                if (displayIsEditable)
                {
                    InsertAddIVDRow(targetRowIndex, group);
                }
                this[colImg.Index, e.RowIndex].Value = groupNotExpandedImg;
            }
            group.Expanded = !group.Expanded;
            this.Invalidate();
        }

        /// <summary>
        /// Inserts an add row at rowIndex, which may equal Rows.Count to append; other out-of-range
        /// indexes are ignored. Its name cell becomes a read-only text cell showing the instrument
        /// label, so it is never edited, and in editable mode a click on it runs OnClickAddIvdCell.
        /// The left padding leaves room for the plus icon painted by DrawAddIvdImage.
        /// </summary>
        private void InsertAddIVDRow(int rowIndex, ConsistencyGroupData group)
        {
            if (rowIndex < 0 || rowIndex > this.Rows.Count )
            {
                return;
            }

            this.Rows.Insert(rowIndex, 1);
            this[colComName.Index, rowIndex] = new DataGridViewTextBoxCell();
            this.Rows[rowIndex].SetValues(new object[] { emptyImg, ResManager.GetStrOrId("IDS_CONSISTENCY_INSTRUMENT"), string.Empty });
            this.Rows[rowIndex].Tag = new ConsistencyIVDExtendRow(group);
            this[colComName.Index, rowIndex].ReadOnly = true;
            this[colComName.Index, rowIndex].Style.Padding = new Padding(colComNamePaddingWidth, 0, 0, 0);
            this[colComName.Index, rowIndex].Style.ForeColor = LabXpertColorTable.Instance.DefaultBlackColor;
        }

        /// <summary>
        /// Inserts one IVD row at rowIndex, ignoring out-of-range indexes and null data. A valid
        /// IVD keeps the column's combo cell, holding a selection object built from its serial
        /// number and name. An invalid one gets a read-only gray text cell with just the name, so
        /// it cannot be changed.
        /// </summary>
        private void InsertIVD(int rowIndex, ConsistencyIVDData consistencyIvdData)
        {
            if (rowIndex < 0 || rowIndex > this.Rows.Count || null == consistencyIvdData)
            {
                return;
            }

            this.Rows.Insert(rowIndex, 1);
            this.Rows[rowIndex].Tag = consistencyIvdData;

            ConsistencyIvdItemSelection selection = new ConsistencyIvdItemSelection(consistencyIvdData.SerialNo, consistencyIvdData.Name);
            if (consistencyIvdData.IsValidIVD)
            {
                this.Rows[rowIndex].SetValues(new object[] { emptyImg, selection, string.Empty });
            }
            else
            {
                this[colComName.Index, rowIndex] = new DataGridViewTextBoxCell();
                this[colComName.Index, rowIndex].ReadOnly = true;
                this[colComName.Index, rowIndex].Style.ForeColor = LabXpertColorTable.Instance.DefaultGrayColor;
                this.Rows[rowIndex].SetValues(new object[] { emptyImg, consistencyIvdData.Name, string.Empty });
            }
            // The padding leaves room for the target icon drawn by DrawTargetIvdImage.
            this[colComName.Index, rowIndex].Style.Padding = new Padding(colComNamePaddingWidth, 0, 0, 0);
        }

        /// <summary>
        /// The checks run in order, and the first match paints the cell itself and sets Handled,
        /// which stops default painting; any other cell falls through to the base painting. The
        /// target button on an IVD row appears only in editable mode, on the current row, and for a
        /// valid IVD.
        /// </summary>
        protected override void OnCellPainting(DataGridViewCellPaintingEventArgs e)
        {
            if (e.ColumnIndex == colComName.Index
            && this.Rows[e.RowIndex].Tag is ConsistencyIVDData)
            {
                this.DrawTargetIvdImage(e);
                e.Handled = true;
                return;
            }

            if (e.ColumnIndex == colTxtCommand.Index
                && this.Rows[e.RowIndex].Tag is ConsistencyGroupData)
            {
                this.DrawMeanAsTargetControl(e);
                e.Handled = true;
                return;
            }

            if (e.ColumnIndex == colTxtCommand.Index
                && this.Rows[e.RowIndex].Tag is ConsistencyIVDData
                && this.displayIsEditable)
            {
                ConsistencyIVDData ivd = this.Rows[e.RowIndex].Tag as ConsistencyIVDData;
                if (null != this.CurrentCell
                    && this.CurrentCell.RowIndex == e.RowIndex
                    && ivd.IsValidIVD)
                {
                    this.DrawTargetRectangle(e);
                    e.Handled = true;
                    return;
                }
            }

            if (e.ColumnIndex == colComName.Index
                && this.Rows[e.RowIndex].Tag is ConsistencyIVDExtendRow
                && this.displayIsEditable)
            {
                DrawAddIvdImage(e);
                e.Handled = true;
                return;
            }

            base.OnCellPainting(e);
        }

        /// <summary>
        /// Paints the cell normally, then adds the target icon in the leftmost 20 pixels when this
        /// IVD is the group's target and the group is not using the mean.
        /// </summary>
        private void DrawTargetIvdImage(DataGridViewCellPaintingEventArgs e)
        {
            e.PaintBackground(e.ClipBounds, true);
            e.PaintContent(e.ClipBounds);

            ConsistencyIVDData ivd = this.Rows[e.RowIndex].Tag as ConsistencyIVDData;
            if (null == ivd)
            {
                return;
            }
            ConsistencyGroupData group = ivd.ParentGroup;
            if (!group.AvgAsTarget && ivd.Target)
            {
                Rectangle imgArea = new Rectangle(e.CellBounds.Left, e.CellBounds.Top, maxIVDsCount, e.CellBounds.Height);
                DrawHelper.DrawImage(e.Graphics, this.targetIVDImage,
                imgArea, ContentAlignment.MiddleCenter);
            }
        }

        /// <summary>
        /// Paints the cell normally, then draws the plus icon in the leftmost 20 pixels, inside the
        /// name cell's 30-pixel padding.
        /// </summary>
        private void DrawAddIvdImage(DataGridViewCellPaintingEventArgs e)
        {
            e.PaintBackground(e.ClipBounds, true);
            e.PaintContent(e.ClipBounds);

            Rectangle imgArea = new Rectangle(e.CellBounds.Left, e.CellBounds.Top, maxIVDsCount, e.CellBounds.Height);
            DrawHelper.DrawImage(e.Graphics, this.addIVDImage,
                imgArea, ContentAlignment.MiddleCenter);
        }

        /// <summary>
        /// Draws a checkbox image in the leftmost 20 pixels. AvgAsTarget decides checked or
        /// unchecked, and the edit mode decides the active or inactive variant, giving four
        /// possible images.
        /// </summary>
        private void DrawMeanAsTargetControl(DataGridViewCellPaintingEventArgs e)
        {
            ConsistencyGroupData group = this.Rows[e.RowIndex].Tag as ConsistencyGroupData;
            if (null == group)
            {
                return;
            }

            e.PaintBackground(e.ClipBounds, true);
            e.PaintContent(e.ClipBounds);

            Rectangle imgArea = new Rectangle(e.CellBounds.Left, e.CellBounds.Top, maxIVDsCount, e.CellBounds.Height);
            DrawHelper.DrawImage(e.Graphics, group.AvgAsTarget
                ? (this.displayIsEditable ? Properties.Resources.CkbSelectedFocus : Properties.Resources.CkbSelectedInvalid)
                : (this.displayIsEditable ? Properties.Resources.CkbUnselected : Properties.Resources.CkbUnselectedInvalid),
                imgArea, ContentAlignment.MiddleCenter);
        }

        /// <summary>
        /// Draws a button with a centered label over the command cell. The rectangle is inset by 25
        /// pixels on each side and 3 pixels top and bottom, so a 280 by 30 cell gives a 230 by 24
        /// button that starts 25 pixels right and 3 pixels down.
        /// </summary>
        private void DrawTargetRectangle(DataGridViewCellPaintingEventArgs e)
        {
            e.PaintBackground(e.ClipBounds, true);
            e.PaintContent(e.ClipBounds);

            //Draw Select RectArea
            Rectangle bounds = new Rectangle(e.CellBounds.Left + colTxtCommandPadding, e.CellBounds.Top,
                e.CellBounds.Width - 2 * colTxtCommandPadding, e.CellBounds.Height);
            bounds.Inflate(0, -3);

            using (Pen p = new Pen(LabXpertColorTable.Instance.DefaultGrayColor, 1))
            {
                using (SolidBrush backBrush = new SolidBrush(LabXpertColorTable.Instance.DefaultBtnColor))
                {
                    e.Graphics.FillRectangle(backBrush, bounds);
                }
                e.Graphics.DrawRectangle(p, bounds);

                //Draw RectArea Text
                using (StringFormat fm = new StringFormat())
                {
                    fm.Alignment = StringAlignment.Center;
                    fm.LineAlignment = StringAlignment.Center;
                    string measureString = ResManager.GetStrOrId("IDS_CONSISTENCY_AS_TARGETIVD");
                    // The graphics container keeps the smoothing and text rendering changes from
                    // leaking into later cells painted with the same Graphics.
                    GraphicsContainer state = e.Graphics.BeginContainer();
                    e.Graphics.SmoothingMode = SmoothingMode.HighQuality;
                    e.Graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
                    using (SolidBrush brush = new SolidBrush(LabXpertColorTable.Instance.DefaultBlackColor))
                    {
                        e.Graphics.DrawString(measureString, this.Font, brush, bounds, fm);
                    }
                    e.Graphics.EndContainer(state);
                }
            }
        }
    }
}
