/*
 * Shows the shortcut configuration as two linked grids and lets a user edit it. Entering the panel
 * checks the edit permission, then loads the configuration from the server. The left grid gets one
 * row per field. The right grid holds the items of every field, each tagged with its field in
 * colType; picking a field hides the rows of the other fields. Edits are checked per cell and per
 * row. On leaving, the grids are rebuilt into a configuration, compared with the loaded snapshot
 * in shortcuts, and saved, logged and pushed to ShortcutModel once the user confirms.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;
using System.Windows.Forms;
using Quavito.Hematology.Logger;
using Quavito.Hematology.PublicControls;
using Quavito.Hematology.Utility;
using System.Linq;

using Quavito.Hematology.Applications;
namespace LabXpertDmuClient
{
    using Quavito.Hematology.LabXpertServices;
    using ShortcutItem = Quavito.Hematology.Applications.ShortcutItem;
    public partial class ShortcutSetup : ModulePanel
    {
        /// <summary>
        /// Set from the permission check in SetUIReadOnly and true until then. Every place that
        /// enables btnRemoveItem ANDs it in, so a row's deletable flag alone can never re-enable
        /// removal for a user without edit rights.
        /// </summary>
        private bool allowEditShortcut = true;

        /// <summary>
        /// Maps each field to the resource id of its display name. ToString uses it for the field
        /// grid cells, the content column header and the change log. A field with no entry here,
        /// such as None, shows as an empty string.
        /// </summary>
        private static Dictionary<ShortcutField, string> shortcutIdsmap = new Dictionary<ShortcutField, string>
        {
            {ShortcutField.Department, "IDS_TITLE_DEPARTMENT"},
            {ShortcutField.PatientArea, "IDS_SAMPLE_INFO_AREA"},
            {ShortcutField.PatientType, "IDS_SAMPLE_INFO_PATIENT_TYPE"},
            {ShortcutField.SpecimenType, "IDS_ITEMTYPE"},
            {ShortcutField.Remark, "IDS_REMARK"},
            {ShortcutField.ChargeType, "IDS_SAMPLE_INFO_CHARGE_TYPE"},
            {ShortcutField.Sender, "IDS_SAMPLE_INFO_DILIVER_DOCTOR"},
            {ShortcutField.Gender, "IDS_TITLE_GENDER"},
            {ShortcutField.AgeUnit, "IDS_DATA_DICT_AGE_UNIT"},
            {ShortcutField.BedNo, "IDS_SAMPLE_INFO_BED_NO"},
            {ShortcutField.Diagnosis, "IDS_SAMPLE_INFO_DIAGNOSIS"}
        };

        /// <summary>
        /// Snapshot of the configuration as last fetched by RefreshShortcuts and the baseline
        /// CanLeave compares against. It stays null until a load succeeds, or if the service
        /// returns null.
        /// </summary>
        private ShortcutFieldItemCollection[] shortcuts = null;

        /// <summary>
        /// The field grid is made read-only so it only selects a field. EditOnEnter starts editing
        /// an item cell as soon as it is entered. The remove button has its Selectable style turned
        /// off, so clicking it does not move focus out of the item grid.
        /// </summary>
        public ShortcutSetup()
        {
            InitializeComponent();
            dgvShortcutFields.ReadOnly = true;
            colShortcutField.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            dgvShortcutItems.EditMode = DataGridViewEditMode.EditOnEnter;
            ControlStyleHelper.SetStyle(btnRemoveItem, ControlStyles.Selectable, false);
        }

        /// <summary>
        /// Read by every step that filters or validates by field. None means no field is selected,
        /// which hides all item rows and makes Add do nothing.
        /// </summary>
        private ShortcutField CurrentSelectedShortcutField
        {
            get
            {
                DataGridViewCell currentCell = dgvShortcutFields.CurrentCell;
                // The field grid cell holds the ShortcutField value itself, and formatting shows
                // its name. With no current cell, or one whose value is not set yet (Mono raises
                // CurrentCellChanged inside Rows.Add before it sets the values), the result is None.
                return currentCell == null ? ShortcutField.None : (ShortcutField)(dgvShortcutFields[colShortcutField.Name, currentCell.RowIndex].Value ?? ShortcutField.None);
            }
        }

        /// <summary>
        /// Decides whether the panel may be left. It first commits any open edit, then re-runs the
        /// cell and row checks, and only then compares the rebuilt configuration with the snapshot.
        /// Yes saves and stays on failure, No leaves with the grids unsaved (the next OnEnter
        /// reloads from the server), and Cancel stays. With no change, the base class decides.
        /// </summary>
        public override bool CanLeave()
        {
            bool hasShortcuts = false, endeditRes = false;
            bool isChanged = false;
            DialogResult dlgres = DialogResult.None;
            bool saveRes = false;
            bool hasError = false;
            try
            {
                hasShortcuts = (shortcuts != null);
                // A missing snapshot skips all checks and falls through to the base class, but it
                // is still written to the trace log in the finally block.
                hasError = hasError || !hasShortcuts;
                if (hasShortcuts)
                {
                    // GetShortcuts reads cell Value, not the editor text. Without committing here,
                    // text still being typed would be left out of the comparison and the save.
                    // EndEdit returns false when cell validation cancels, and the user stays on
                    // the panel.
                    endeditRes = dgvShortcutItems.EndEdit();
                    if (!endeditRes)
                    {
                        return false;
                    }
                    // The validating handlers only run when focus moves inside the grid. Leaving
                    // the panel may not cause such a move, so both checks are run directly before
                    // anything is compared.
                    if (!ValidateDgvShortcutItemsCurrentCell() || !ValidateDgvShortcutItemsCurrentRow())
                    {
                        return false;
                    }
                    
                    ShortcutFieldItemCollection[] newCfg = GetShortcuts();
                    isChanged = !ServiceClientsExtension.AreEqual(newCfg, shortcuts);
                    if (isChanged)
                    {
                        dlgres = MRMessageBox.Show(this, ResManager.GetString("IDS_SET_SAVE_CURRENT_SETTRING"), ResManager.GetString("IDS_SET_TIP_CAPTION_HINT"), MessageBoxButtons.YesNoCancel);
                        switch (dlgres)
                        {
                            case DialogResult.Yes:
                                saveRes = ClientServiceOP.Instance.ServerConfigService.SetsShortcutsConfig(newCfg);
                                if (saveRes)
                                {
                                    // The log text is built from the old snapshot and the new
                                    // configuration. The shortcuts field is not updated here; it
                                    // is replaced on the next RefreshShortcuts.
                                    string OpStr = CreateLogRecordStr(shortcuts, newCfg);
                                    ClientServiceOP.Instance.ServerConfigService.RecordShortcutSetupLog(OpStr);
                                    // The shared shortcut tables are refreshed only after a
                                    // successful save.
                                    ShortcutModel.Instance.UpdateShortcutDataTables();
                                }
                                hasError = hasError || !saveRes;
                                return saveRes;
                            case DialogResult.No:
                                return true;
                            case DialogResult.Cancel:
                                return false;
                            default:
                                return false;
                        }
                    }
                }
                return base.CanLeave();
            }
            finally
            {
                // Only a missing snapshot or a failed save is logged. An early return from EndEdit
                // or from validation leaves hasError false and writes nothing.
                if (hasError)
                {
                    GenericLogger<TraceLogger>.RecordInfo("ShortcutSetup.CanLeave:fail, hasShortcuts is {0}, endeditRes is {1}, isChanged is {2}, dlgres is {3}, saveRes is {4}, hasError is {5}.", hasShortcuts, endeditRes, isChanged, dlgres, saveRes, hasError);
                }
            }
        }

        #region method override
        /// <summary>
        /// The content column header is not set here, because RefreshShortItemsDgvVisibility sets
        /// it to the name of the selected field each time the selection changes.
        /// </summary>
        public override void LoadCtrlsText()
        {
            base.LoadCtrlsText();

            colShortcutField.HeaderText = ResManager.GetStrOrId("IDS_SET_SHTKEYTYPE_ITEM");
            colShortcutComment.HeaderText = ResManager.GetStrOrId("IDS_REMARK");
            colShortcutCode.HeaderText = ResManager.GetStrOrId("IDS_DATA_DICT_CODE");
            colShortcutSpellCode.HeaderText = ResManager.GetStrOrId("IDS_DATA_DICT_SHORTCUT_CODE");
            
            btnAddItem.Text = ResManager.GetStrOrId("IDS_NEW");
            btnRemoveItem.Text = ResManager.GetStrOrId("IDS_DELETE");
        }

        /// <summary>
        /// The permission is read before the reload because the reload ends in
        /// RefreshShortItemsDgvVisibility. That step reads allowEditShortcut to decide whether the
        /// remove button is enabled.
        /// </summary>
        protected override void OnEnter()
        {
            base.OnEnter();
            SetUIReadOnly();
            RefreshShortcuts();
        }
        #endregion method overrid

        #region private method
        /// <summary>
        /// Returns the localized field name from shortcutIdsmap, or an empty string for a field
        /// with no entry.
        /// </summary>
        private static string ToString(ShortcutField field)
        {
            if (!shortcutIdsmap.ContainsKey(field)) return string.Empty;
            return ResManager.GetStrOrId(shortcutIdsmap[field]);
        }

        /// <summary>
        /// Writes one item row. colType receives the enum value itself, which drives both filtering
        /// and grouping. Gender and AgeUnit content is stored as a resource id and shown
        /// translated; ReadShortcutItem maps it back. A non-critical exception is logged and
        /// swallowed, which may leave the row partly filled while the load continues.
        /// </summary>
        private void FillShortcutItemRow(int index, ShortcutField field, string content, string comment, string code, string spellCode, bool isAllowUserDelete)
        {
            try
            {
                dgvShortcutItems[colType.Name, index].Value = field;
                if (field == ShortcutField.Gender || field == ShortcutField.AgeUnit)
                {
                    dgvShortcutItems[colShortcutContent.Name, index].Value = ResManager.GetStrOrId(content);
                }
                else
                {
                    dgvShortcutItems[colShortcutContent.Name, index].Value = content;
                }

                dgvShortcutItems[colShortcutComment.Name, index].Value = comment;
                dgvShortcutItems[colShortcutCode.Name, index].Value = code;
                dgvShortcutItems[colShortcutSpellCode.Name, index].Value = spellCode;
                dgvShortcutItems[colIsAllowUserDelete.Name, index].Value = isAllowUserDelete;
                
                // Rows that may not be deleted also get locked and grayed code and content cells,
                // so those entries keep their key and text. Spell code and comment stay editable.
                if (!isAllowUserDelete)
                {
                    dgvShortcutItems[colShortcutCode.Name, index].ReadOnly = true;
                    dgvShortcutItems[colShortcutCode.Name, index].Style.BackColor = LabXpertColorTable.Instance.DgvCellReadOnlyColor;
                    
                    dgvShortcutItems[colShortcutContent.Name, index].ReadOnly = true;
                    dgvShortcutItems[colShortcutContent.Name, index].Style.BackColor = LabXpertColorTable.Instance.DgvCellReadOnlyColor;
                }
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
        /// Without the EditShortcutCfg right, both buttons are disabled and the item grid becomes
        /// read-only. The stored flag keeps later refreshes of the remove button from enabling it
        /// again.
        /// </summary>
        private void SetUIReadOnly()
        {
            bool validate = ClientServiceOP.Instance.UserService.Validate(AuthCode.EditShortcutCfg);
            allowEditShortcut = validate;
            btnAddItem.Enabled = validate;
            btnRemoveItem.Enabled = validate;
            dgvShortcutItems.ReadOnly = !validate;
        }

        /// <summary>
        /// Reverses FillShortcutItemRow for one row. Null cells become empty strings. The colType
        /// cast unboxes the enum, so each row must have had its type set. For Gender or AgeUnit,
        /// the translated text shown is turned back into the stored value through DataDictionary.
        /// </summary>
        private ShortcutItem ReadShortcutItem(DataGridViewRow row, out ShortcutField field)
        {
            field = (ShortcutField)row.Cells[colType.Name].Value;
            ShortcutItem newitem = new ShortcutItem();
            string content = row.Cells[colShortcutContent.Name].Value == null ? string.Empty : row.Cells[colShortcutContent.Name].Value.ToString();
            if (field == ShortcutField.Gender)
            {
                newitem.Content = DataDictionary.GetGenderShortcutItemValue(content);
            }
            else if (field == ShortcutField.AgeUnit)
            {
                newitem.Content = DataDictionary.GetAgeTypeShortcutItemValue(content);
            }
            else
            {
                newitem.Content = content;
            }
            newitem.Comment = row.Cells[colShortcutComment.Name].Value == null ? string.Empty : row.Cells[colShortcutComment.Name].Value.ToString();
            newitem.Code = row.Cells[colShortcutCode.Name].Value == null ? string.Empty : row.Cells[colShortcutCode.Name].Value.ToString();
            newitem.SpellCode = row.Cells[colShortcutSpellCode.Name].Value == null ? string.Empty : row.Cells[colShortcutSpellCode.Name].Value.ToString();
            // A null flag counts as deletable, the same as in every other deletable check in this
            // panel.
            newitem.IsAllowUserDelete = (row.Cells[colIsAllowUserDelete.Name].Value == null || (bool)row.Cells[colIsAllowUserDelete.Name].Value);
            return newitem;
        }

        /// <summary>
        /// Builds the configuration from the grids, not from the snapshot. Every field-grid row
        /// gets a collection, even one with no items, so a field whose items were all removed is
        /// saved as an empty list. Items are added in item-grid order, including hidden rows. Add
        /// throws if a field appears twice. The lookup throws if an item's field has no field-grid
        /// row, which cannot happen when both grids were filled by RefreshShortcuts.
        /// </summary>
        private ShortcutFieldItemCollection[] GetShortcuts()
        {
            Dictionary<ShortcutField, List<ShortcutItem>> shortcutItemsMap = new Dictionary<ShortcutField, List<ShortcutItem>>();
            List<ShortcutFieldItemCollection> shortcutCollections = new List<ShortcutFieldItemCollection>();

            ShortcutField field;
            foreach (DataGridViewRow row in dgvShortcutFields.Rows)
            {
                field = (ShortcutField)row.Cells[colShortcutField.Name].Value;
                shortcutItemsMap.Add(field, new List<ShortcutItem>());
            }

            ShortcutField type;
            ShortcutItem item;
            foreach (DataGridViewRow row in dgvShortcutItems.Rows)
            {
                type = ShortcutField.None;
                item = ReadShortcutItem(row, out type);
                shortcutItemsMap[type].Add(item);
            }

            ShortcutFieldItemCollection col;
            foreach (ShortcutField key in shortcutItemsMap.Keys)
            {
                col = new ShortcutFieldItemCollection();
                // The collection's Type is a different enum type. The cast keeps the numeric
                // value, so the two enums must agree value for value, as the reverse cast in
                // RefreshShortcuts also assumes.
                col.Type = (Quavito.Hematology.Applications.ShortcutField)key;
                col.Items = shortcutItemsMap[key].ToList();
                shortcutCollections.Add(col);
            }
            return shortcutCollections.ToArray();
        }

        /// <summary>
        /// Reloads both grids from the server. The validating and row-enter handlers are detached
        /// while rows are cleared and refilled, so half-filled rows cannot cancel moves or show
        /// tips. They are reattached in finally even on failure. Removing before adding keeps
        /// exactly one subscription each, and on the first load the removal does nothing.
        /// </summary>
        private void RefreshShortcuts()
        {
            ShortcutFieldItemCollection[] cfgs = null;
            try
            {
                dgvShortcutItems.CellValidating -= OnDgvShortcutItemsCellValidating;
                dgvShortcutItems.RowValidating -= OnDgvShortcutItemsRowValidating;
                dgvShortcutItems.RowEnter -= OnDgvShortcutItemsRowEnter;

                cfgs = ClientServiceOP.Instance.ServerConfigService.GetsShortcutsConfig();
                // The snapshot is replaced before the grids are cleared. If filling fails, the
                // snapshot holds the new configuration while the grids may be partly filled.
                shortcuts = cfgs;

                dgvShortcutFields.Rows.Clear();
                dgvShortcutItems.Rows.Clear();

                if (shortcuts != null)
                {
                    ShortcutField type;
                    int newIndex;
                    foreach (ShortcutFieldItemCollection item in shortcuts)
                    {
                        type = (ShortcutField)item.Type;
                        // The cell holds the enum value; OnDgvShortcutFieldsCellFormating turns it
                        // into the display name.
                        dgvShortcutFields.Rows.Add(type);
                        foreach (ShortcutItem shortcutItem in item.Items)
                        {
                            newIndex = dgvShortcutItems.Rows.Add();
                            this.FillShortcutItemRow(newIndex, type, shortcutItem.Content, shortcutItem.Comment, shortcutItem.Code, shortcutItem.SpellCode, shortcutItem.IsAllowUserDelete);
                        }
                    }
                    // Mono begins editing the first item row's current cell inside Rows.Add,
                    // before the row is filled; the editor takes the value here, so ending the
                    // edit keeps it.
                    dgvShortcutItems.RefreshEdit();
                }

                // Applies the filter for whichever field is current after the fill. With a null
                // configuration both grids stay empty and removal ends up disabled.
                this.RefreshShortItemsDgvVisibility();
            }
            catch (Exception ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                if (ExceptionHelper.IsCritialException(ex))
                {
                    throw;
                }
            }
            finally
            {
                dgvShortcutItems.CellValidating += OnDgvShortcutItemsCellValidating;
                dgvShortcutItems.RowValidating += OnDgvShortcutItemsRowValidating;
                dgvShortcutItems.RowEnter += OnDgvShortcutItemsRowEnter;
                GenericLogger<TraceLogger>.RecordInfo("ShortcutSetup.RefreshShortcuts:finished, getCfgRes is {0}.", cfgs);
            }
        }

        /// <summary>
        /// Only enum values are replaced by their localized names; any other value is left for
        /// default formatting.
        /// </summary>
        private void OnDgvShortcutFieldsCellFormating(object sender, DataGridViewCellFormattingEventArgs e)
        {
            if (e.Value is ShortcutField)
            {
                ShortcutField field = (ShortcutField)e.Value;
                e.Value = ToString(field);
                e.FormattingApplied = true;
            }
        }

        /// <summary>
        /// Runs on every change of the selected field, including the ones raised while
        /// RefreshShortcuts adds rows. It refilters the items, shows or hides the buttons, and sets
        /// the content length limit for the new field.
        /// </summary>
        private void OnDgvShortcutFieldCurrentCellChanged(object sender, EventArgs e)
        {
            this.RefreshShortItemsDgvVisibility();
            this.RefreshButtonAddVisibility();
            this.SetColContentMaxLength();
        }

        /// <summary>
        /// Shows only the items whose colType matches the selected field. It also moves the current
        /// cell to the code cell of the first match and enables removal from that row's deletable
        /// flag. For example, with item rows of type Department, Gender and Gender, selecting
        /// Gender shows rows 1 and 2 and makes row 1's code cell current. The comment column is
        /// hidden for Remark, whose log entry also leaves out the comment.
        /// </summary>
        private void RefreshShortItemsDgvVisibility()
        {
            ShortcutField currentfield = CurrentSelectedShortcutField;
            colShortcutContent.HeaderText = ToString(currentfield);
            colShortcutComment.Visible = (currentfield != ShortcutField.Remark);
            
            int firstVisibleDgvRowIndex = -1;
            ShortcutField rowField;
            foreach (DataGridViewRow row in dgvShortcutItems.Rows)
            {
                rowField = (ShortcutField)row.Cells[colType.Name].Value;
                row.Visible = (rowField == currentfield);
                if (firstVisibleDgvRowIndex == -1 && row.Visible)
                {
                    firstVisibleDgvRowIndex = row.Index;
                }
            }
            if (firstVisibleDgvRowIndex != -1)
            {
                dgvShortcutItems.CurrentCell = dgvShortcutItems[colShortcutCode.Index, firstVisibleDgvRowIndex];
                bool isDeletable = (dgvShortcutItems[colIsAllowUserDelete.Index, firstVisibleDgvRowIndex].Value == null || (bool)dgvShortcutItems[colIsAllowUserDelete.Index, firstVisibleDgvRowIndex].Value);
                btnRemoveItem.Enabled = isDeletable && this.allowEditShortcut;
            }
            else
            {
                btnRemoveItem.Enabled = false;
            }
        }
        
        /// <summary>
        /// AgeUnit items can neither be added nor removed, so both buttons are hidden while it is
        /// selected. Their enabled state is managed separately.
        /// </summary>
        private void RefreshButtonAddVisibility()
        {
            bool isAgeUnit = CurrentSelectedShortcutField == ShortcutField.AgeUnit;
            btnAddItem.Visible = !isAgeUnit;
            btnRemoveItem.Visible = !isAgeUnit;
        }

        /// <summary>
        /// Does nothing when no field is selected. Otherwise it appends an empty, deletable row for
        /// the selected field and opens its code cell for typing. Until code and content are filled
        /// in, the row checks keep focus in this row.
        /// </summary>
        private void OnBtnAddItemClick(object sender, EventArgs e)
        {
            ShortcutField currentField = ShortcutField.None;
            bool isSuccess = false;
            try
            {
                currentField = CurrentSelectedShortcutField;
                if (currentField == ShortcutField.None) return;

                int newIndex = dgvShortcutItems.Rows.Add();
                FillShortcutItemRow(newIndex, currentField, string.Empty, string.Empty, string.Empty, string.Empty, true);
                dgvShortcutItems.CurrentCell = dgvShortcutItems[colShortcutCode.Index, newIndex];
                dgvShortcutItems.BeginEdit(false);

                isSuccess = true;
            }
            catch (Exception ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                if (ExceptionHelper.IsCritialException(ex))
                {
                    throw;
                }
            }
            finally
            {
                if (!isSuccess)
                {
                    GenericLogger<TraceLogger>.RecordInfo("ShortcutSetup.OnBtnAddItemClick:fail, sender is {0}, e is {1}, currentField is {2}, isSuccess is {3}.", sender, e, currentField, isSuccess);
                }
            }
        }

        /// <summary>
        /// With MultiSelect off, at most one row is selected. The row is removed only after OK. In
        /// both cases, the remove button is then re-evaluated from the visible rows and the new
        /// current row.
        /// </summary>
        private void OnBtnRemoveItemClick(object sender, EventArgs e)
        {
            DataGridViewRow currentrow = null;
            bool isSuccess = false;
            try
            {
                currentrow = dgvShortcutItems.SelectedRows.Count > 0 ? dgvShortcutItems.SelectedRows[0] : null;
                if (currentrow == null) return;

                if (DialogResult.OK == MRMessageBox.Show(this, ResManager.GetStrOrId("IDS_ENSURE_DELETE"), ResManager.GetStrOrId("IDS_SET_TIP_CAPTION_HINT"), MessageBoxButtons.OKCancel))
                {
                    dgvShortcutItems.Rows.Remove(currentrow);
                }

                // Only visible rows, that is rows of the selected field, are counted. Removing a
                // field's last item therefore disables removal even when other fields still have
                // items.
                int correctrowcount = 0;
                foreach (DataGridViewRow row in dgvShortcutItems.Rows)
                {
                    if (row.Visible)
                    {
                        correctrowcount = correctrowcount + 1;
                    }
                }

                bool isDeletable = false;
                DataGridViewRow current = dgvShortcutItems.CurrentRow;
                if (current != null)
                {
                    isDeletable = (dgvShortcutItems[colIsAllowUserDelete.Index, current.Index].Value == null || (bool)dgvShortcutItems[colIsAllowUserDelete.Index, current.Index].Value);
                }
                btnRemoveItem.Enabled = (correctrowcount > 0 && isDeletable != false && this.allowEditShortcut);

                isSuccess = true;
            }
            finally
            {
                if (!isSuccess)
                {
                    GenericLogger<TraceLogger>.RecordInfo("ShortcutSetup.OnBtnRemoveItemClick:fail, sender is {0}, e is {1}, currentRow is {2}, isSuccess is {3}.", sender, e, currentrow, isSuccess);
                }
            }
        }

        /// <summary>
        /// Builds the text recorded for a save. For each old field with a matching new collection
        /// whose items differ by the helper's comparison, it writes every item of the new
        /// collection, not only the changed ones. The items go in braces, as code, field name with
        /// content, spell code and remark. Each label uses the localized colon and comma, and each
        /// item ends with a semicolon. Fields that exist only in the new configuration are not
        /// written. Either array being null gives an empty string.
        /// </summary>
        private string CreateLogRecordStr(ShortcutFieldItemCollection[] oldCfg, ShortcutFieldItemCollection[] newCfg)
        {
            if (oldCfg == null)
            {
                GenericLogger<TraceLogger>.RecordInfo("ShortcutConfig.CreateLogRecordStr: oldCfg is null");
                return string.Empty;
            }
            if (newCfg == null)
            {
                GenericLogger<TraceLogger>.RecordInfo("ShortcutConfig.CreateLogRecordStr: newCfg is null");
                return string.Empty;
            }
            
            StringBuilder sb = new StringBuilder();
            string disp_del = ResManager.GetStrOrId("IDS_COLON");
            string disp_and = ResManager.GetStrOrId("IDS_COMMA");
            string disp_semico = ";";

            string disp_code = ResManager.GetStrOrId("IDS_DATA_DICT_CODE");
            string disp_shortcutcode = ResManager.GetStrOrId("IDS_DATA_DICT_SHORTCUT_CODE");
            string disp_remark = ResManager.GetStrOrId("IDS_REMARK");

            ShortcutFieldItemCollection newCol;
            string content;
            foreach (ShortcutFieldItemCollection col in oldCfg)
            {
                ShortcutField field = (ShortcutField)col.Type;
                newCol = newCfg.FirstOrDefault(p => p.Type == (Quavito.Hematology.Applications.ShortcutField)field);
                if (newCol != null)
                {
                    if (!CollectionAdditory.UniqueCollectionEqualsIncludingNull(col.Items, newCol.Items) && newCol.Items != null)
                    {
                        sb.Append("{");
                        foreach (ShortcutItem item in newCol.Items)
                        {
                            sb.Append(disp_code + disp_del);
                            sb.Append(item.Code + disp_and);

                            sb.Append(ToString(field) + disp_del);
                            content = item.Content;
                            // Gender and AgeUnit content is stored as a resource id, so it is
                            // translated to match what the grid showed.
                            if (field == ShortcutField.Gender || field == ShortcutField.AgeUnit)
                            {
                                content = ResManager.GetStrOrId(content);
                            }
                            sb.Append(content + disp_and);

                            sb.Append(disp_shortcutcode + disp_del);

                            // Remark items end after the spell code with no remark segment,
                            // matching the hidden comment column for that field.
                            if (field == ShortcutField.Remark)
                            {
                                sb.Append(item.SpellCode + disp_semico);
                            }
                            else
                            {
                                sb.Append(item.SpellCode + disp_and);
                                sb.Append(disp_remark + disp_del);
                                sb.Append(item.Comment + disp_semico);
                            }
                        }
                        sb.Append("}");
                    }
                }
                else
                {
                    GenericLogger<TraceLogger>.RecordInfo("ShortcutSetup.CreateLogRecordStr: newItemCollection is null");
                }
            }

            return sb.ToString();
        }

        /// <summary>
        /// Checks that the current row's code and content are not empty, code first, and shows a
        /// tip on the first empty one. EditedFormattedValue includes text still in the editor.
        /// Spell code and comment may be empty. A missing or hidden row passes.
        /// </summary>
        private bool ValidateDgvShortcutItemsCurrentRow()
        {
            DataGridViewRow currentRow = dgvShortcutItems.CurrentRow;
            if (currentRow == null || !currentRow.Visible) return true;

            string code = currentRow.Cells[colShortcutCode.Name].EditedFormattedValue == null ? string.Empty : currentRow.Cells[colShortcutCode.Name].EditedFormattedValue.ToString();
            if (string.IsNullOrEmpty(code))
            {
                MRMsgTipsHelp.Instance.ShowTips(dgvShortcutItems, colShortcutCode.Index, currentRow.Index, ResManager.GetStrOrId("IDS_SET_CANNOT_EMPTY"));
                return false;
            }

            string content = currentRow.Cells[colShortcutContent.Name].EditedFormattedValue == null ? string.Empty : currentRow.Cells[colShortcutContent.Name].EditedFormattedValue.ToString();
            if (string.IsNullOrEmpty(content))
            {
                MRMsgTipsHelp.Instance.ShowTips(dgvShortcutItems, colShortcutContent.Index, currentRow.Index, ResManager.GetStrOrId("IDS_SET_CANNOT_EMPTY"));
                return false;
            }

            return true;
        }

        /// <summary>
        /// Only code and content cells are checked; any other column passes. The cell's own value
        /// is part of the collected list, so two or more case-insensitive matches mean another row
        /// of the same field already holds it. For example, codes A1 and a1 under Department give a
        /// count of 2 and fail. The empty check is reported before the duplicate check.
        /// </summary>
        private bool ValidateDgvShortcutItemsCurrentCell()
        {
            DataGridViewCell currentCell = dgvShortcutItems.CurrentCell;
            if(currentCell == null || 
                (
                 ( currentCell.ColumnIndex != colShortcutCode.Index )
                 && 
                 ( currentCell.ColumnIndex != colShortcutContent.Index )
                 )
                 ) return true;
 
            string currentContent = (currentCell.EditedFormattedValue == null) ? string.Empty : currentCell.EditedFormattedValue.ToString();
            List<string> currentFieldColumnValueList = CollectCurrentFieldColumnValues(currentCell.ColumnIndex);
            bool hasExist = ( from p in currentFieldColumnValueList
                              where ( p.ToLower() == currentContent.ToLower() )
                              select p ).ToList().Count >= 2;
            if (string.IsNullOrEmpty(currentContent))
            {
                MRMsgTipsHelp.Instance.ShowTips(dgvShortcutItems, currentCell.ColumnIndex, currentCell.RowIndex, ResManager.GetStrOrId("IDS_SET_CANNOT_EMPTY"));
                return false;
            }

            if (hasExist)
            {
                MRMsgTipsHelp.Instance.ShowTips(dgvShortcutItems, currentCell.ColumnIndex, currentCell.RowIndex, ResManager.GetStrOrId("IDS_DATA_DICT_ALREADY_EXISTS"));
                return false;
            }
            
            return true;
        }

        /// <summary>
        /// Collects the edited text of one column for every row of the selected field, which are
        /// the visible rows. On a non-critical exception it returns an empty list, so the duplicate
        /// check then finds no match and passes.
        /// </summary>
        private List<string> CollectCurrentFieldColumnValues(int colIndex)
        {
            List<string> allValues = new List<string>();
            ShortcutField rowField;
            string cellValue; 
            try
            {
                foreach (DataGridViewRow row in dgvShortcutItems.Rows)
                {
                    rowField = (ShortcutField)row.Cells[colType.Name].Value;
                    if (CurrentSelectedShortcutField == rowField)
                    {
                        cellValue = (dgvShortcutItems[colIndex, row.Index].EditedFormattedValue == null) ? string.Empty : dgvShortcutItems[colIndex, row.Index].EditedFormattedValue.ToString();
                        allValues.Add(cellValue);
                    }
                }
            }
            catch (Exception ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                if (ExceptionHelper.IsCritialException(ex))
                {
                    throw;
                }
                return new List<string>();
            }
            return allValues;
        }

        /// <summary>
        /// Cancelling keeps focus in the cell being left. That cell is still the current cell while
        /// this event runs, which is why the check reads CurrentCell.
        /// </summary>
        private void OnDgvShortcutItemsCellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            if (!this.ValidateDgvShortcutItemsCurrentCell())
            {
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Cancelling keeps the user in the row until both code and content are filled in.
        /// </summary>
        private void OnDgvShortcutItemsRowValidating(object sender, DataGridViewCellCancelEventArgs e)
        {
            if (!ValidateDgvShortcutItemsCurrentRow())
            {
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Enables removal on entering a row only if that row is deletable (null counts as
        /// deletable) and the user may edit. A non-critical exception is logged and leaves the
        /// button as it was.
        /// </summary>
        private void OnDgvShortcutItemsRowEnter(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                int rowIndex = e.RowIndex;
                bool canRemove = (dgvShortcutItems[colIsAllowUserDelete.Index, rowIndex].Value == null || (bool)dgvShortcutItems[colIsAllowUserDelete.Index, rowIndex].Value);
                canRemove = canRemove && this.allowEditShortcut;
                btnRemoveItem.Enabled = canRemove;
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
        /// Sets the content length limit for the selected field, replacing the designer's value of
        /// 50 on every selection change. For example, Diagnosis allows 300 characters and Sender
        /// 20. AgeUnit and None fall to the default, int.MaxValue, which sets no practical limit.
        /// </summary>
        private void SetColContentMaxLength()
        {
            switch (CurrentSelectedShortcutField)
            {
                case ShortcutField.Department:
                    colShortcutContent.MaxInputLength = 50;
                    break;
                case ShortcutField.Sender:
                    colShortcutContent.MaxInputLength = 20;
                    break;
                case ShortcutField.Remark:
                    colShortcutContent.MaxInputLength = 120;
                    break;
                case ShortcutField.PatientType:
                    colShortcutContent.MaxInputLength = 50;
                    break;
                case ShortcutField.PatientArea:
                    colShortcutContent.MaxInputLength = 50;
                    break;
                case ShortcutField.ChargeType:
                    colShortcutContent.MaxInputLength = 20;
                    break;
                case ShortcutField.SpecimenType:
                    colShortcutContent.MaxInputLength = 50;
                    break;
                case ShortcutField.Gender:
                    colShortcutContent.MaxInputLength = 20;
                    break;
                case ShortcutField.BedNo:
                    colShortcutContent.MaxInputLength = 20;
                    break;
                case ShortcutField.Diagnosis:
                    colShortcutContent.MaxInputLength = 300;
                    break;
                default:
                    colShortcutContent.MaxInputLength = int.MaxValue;
                    break;
            }
        }
        #endregion Method
    }
}
