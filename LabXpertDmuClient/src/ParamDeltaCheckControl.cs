/*
 * Shows one grid row per delta-check parameter model and keeps the grid and the model list in
 * step. SetData or the parameter picker replaces curList, and FreshList rebuilds the rows, storing
 * each model in its row's Tag. SaveDataGridViewData writes cell values back into those same model
 * objects, and GetData and SelectParam both call it first so edits are not lost. CanLeave
 * validates the cells before the user moves away, and the change-type dictionary maps the
 * localized combo text to and from the enum.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;
using Quavito.Hematology.Utility;
using Quavito.Hematology.PublicControls;
using System.Globalization;


using Quavito.Hematology.Applications;
using Quavito.Hematology.CommonTypes;
namespace LabXpertDmuClient
{
    using Quavito.Hematology.LabXpertServices;
    using ChangeType = Quavito.Hematology.CommonTypes.ChangeType;
    public partial class ParamDeltaCheckControl : ModulePanel
    {
        public ParamDeltaCheckControl()
        {
            // The designer sets up the columns first, so the header texts and combo items below
            // can be set on existing objects.
            InitializeComponent();

            AutoScaleMode = AutoScaleMode.None;

            colName.HeaderText = ResManager.GetStrOrId("IDS_TITLE_PARAMETER");
            colTimeRange.HeaderText = ResManager.GetStrOrId("IDS_DELTACHECK_TIMERANGE");
            colComments.HeaderText = ResManager.GetStrOrId("IDS_SET_RULE_MSG");
            colChangeType.HeaderText = ResManager.GetStrOrId("IDS_DELTACHECK_CHANGETYPE");
            colAbsValue.HeaderText = ResManager.GetStrOrId("IDS_SET_DELTACHECK_VALUE");
            colPerValue.HeaderText = ResManager.GetStrOrId("IDS_SET_DELTACHECK_PERCENTAGE");
            colUsedRate.HeaderText = ResManager.GetStrOrId("IDS_SET_RULE_USAGE_RATIO");
            colPassRate.HeaderText = ResManager.GetStrOrId("IDS_SET_RULE_PASS_RATIO");

            // These three items must be the same localized strings used as keys in
            // changeTypeStr2Enum, or saving a row could not map the chosen text back to a
            // ChangeType.
            colChangeType.Items.Add(ResManager.GetStrOrId("IDS_DELTACHECK_INCREASE"));
            colChangeType.Items.Add(ResManager.GetStrOrId("IDS_DELTACHECK_DECREASE"));
            colChangeType.Items.Add(ResManager.GetStrOrId("IDS_DELTACHECK_INCREASEORDECREASE"));
            // This overrides the designer's ComboBox style, so the cell shows as plain text until
            // it is edited.
            colChangeType.DisplayStyle = DataGridViewComboBoxDisplayStyle.Nothing;
            colChangeType.AutoComplete = false;
        }

        public bool IncludeCrp
        {
            get { return includeCrp; }
            set { includeCrp = value; }
        }

        /// <summary>
        /// Checks each row in grid order and stops at the first bad cell, showing a tip at that
        /// cell and returning false; an empty grid passes.
        /// </summary>
        public override bool CanLeave()
        {
            // Commits any cell still being edited, so the check sees the value the user just
            // typed.
            dgvList.EndEdit();
            foreach (DataGridViewRow row in dgvList.Rows)
            {
                int tempInt = 0;
                // The time range must be a whole number above zero; for example "0", "2.5" or an
                // empty cell are all rejected.
                if (row.Cells[colTimeRange.Index].Value == null || !int.TryParse(row.Cells[colTimeRange.Index].Value.ToString().Trim(), out tempInt) || tempInt <= 0)
                {
                    MRMsgTipsHelp.Instance.ShowTips(dgvList, colTimeRange.Index, row.Index, "IDS_SET_NOTE_INPUT_ERR");
                    return false;
                }

                double tempDouble = 0;
                // A row needs at least one of the absolute or percentage thresholds; one of them
                // may be left empty.
                if (row.Cells[colAbsValue.Index].Value == null && row.Cells[colPerValue.Index].Value == null)
                {
                    MRMsgTipsHelp.Instance.ShowTips(dgvList, colPerValue.Index, row.Index, "IDS_SET_DELTACHECK_BOTH_EMPTY_NOTE");
                    return false;
                }
                // When TryParse fails it leaves tempDouble at 0, so the trailing test holds and
                // any text that is not a number is rejected.
                if (row.Cells[colAbsValue.Index].Value != null && !double.TryParse(row.Cells[colAbsValue.Index].Value.ToString().Trim(), out tempDouble) && tempDouble >= 0)
                {
                    MRMsgTipsHelp.Instance.ShowTips(dgvList, colAbsValue.Index, row.Index, "IDS_SET_NOTE_INPUT_ERR");
                    return false;
                }
                if (row.Cells[colPerValue.Index].Value != null && !double.TryParse(row.Cells[colPerValue.Index].Value.ToString().Trim(), out tempDouble) && tempDouble >= 0)
                {
                    MRMsgTipsHelp.Instance.ShowTips(dgvList, colPerValue.Index, row.Index, "IDS_SET_NOTE_INPUT_ERR");
                    return false;
                }
            }
            return true;
        }
        /// <summary>
        /// Writes the grid back into the models held in each row's Tag, which are the same objects
        /// held in curList.
        /// </summary>
        public void SaveDataGridViewData()
        {
            dgvList.EndEdit();
            foreach (DataGridViewRow row in dgvList.Rows)
            {
                ParamDeltaCheckModel model = (ParamDeltaCheckModel)row.Tag;
                int tempInt = 0;
                if (row.Cells[colTimeRange.Index].Value != null && int.TryParse(row.Cells[colTimeRange.Index].Value.ToString().Trim(), out tempInt))
                {
                    model.TimeRange = tempInt;
                }
                else
                {
                    // A missing or non-integer time range is stored as 0, and FreshList shows 0 as
                    // an empty cell.
                    model.TimeRange = 0;
                }

                double tempDouble = 0;
                
                if (row.Cells[colAbsValue.Index].Value != null && double.TryParse(row.Cells[colAbsValue.Index].Value.ToString().Trim(), out tempDouble))
                {
                    model.AbsValue = tempDouble;
                }
                else
                {
                    model.AbsValue = null;
                }

                if (row.Cells[colPerValue.Index].Value != null && double.TryParse(row.Cells[colPerValue.Index].Value.ToString().Trim(), out tempDouble))
                {
                    model.PerValue = tempDouble;
                }
                else
                {
                    model.PerValue = null;
                }

                // The combo text is looked up in the localized string-to-enum map built by
                // InitChangeTypeStrDic.
                model.ChangeType = changeTypeStr2Enum[row.Cells[colChangeType.Index].Value.ToString()];
                model.Comments = (string)row.Cells[colComments.Index].Value;
                if (model.Comments == null)
                {
                    model.Comments = string.Empty;
                }
            }
        }

        /// <summary>
        /// Hides the rate and comment columns and lets the percentage column fill the width they
        /// leave.
        /// </summary>
        public void HideColRate()
        {
            colUsedRate.Visible = false;
            colPassRate.Visible = false;
            colComments.Visible = false;
            colPerValue.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
        }
        /// <summary>
        /// Lets the user pick parameters in a dialog and rebuilds curList in the order of the
        /// selection.
        /// </summary>
        public void SelectParam()
        {
            if (dgvList.CurrentRow != null)
            {
                // Remembers the selected row's model so FreshList can select it again if that
                // parameter is still in the list.
                lastParamDeltaCheckModel = (ParamDeltaCheckModel)dgvList.CurrentRow.Tag;
            }
            // Saves pending edits into the models first, so parameters that stay selected keep
            // their edited values.
            SaveDataGridViewData();

            List<string> list = new List<string>();
            foreach (ParamDeltaCheckModel param in curList)
            {
                list.Add(param.Name);
            }

            // includeCrp is passed for both flags, so one setting controls both kinds of
            // inclusion.
            List<string[]> listGroup = ParamSeletct.GetParameters(supportParamters, includeCrp, includeCrp);
                
            using (AllParamSelect selectConfig = new AllParamSelect(listGroup))
            {                   
                selectConfig.StartPosition = FormStartPosition.CenterScreen;
                selectConfig.SetSelections(list);
                if (DialogResult.OK == selectConfig.ShowDialog())
                {
                    List<ParamDeltaCheckModel> tempList = new List<ParamDeltaCheckModel>();
                    List<string> selections = selectConfig.GetSelections();
                    foreach (string paramName in selections)
                    {
                        // Reuses an existing model by name, keeping its settings; a newly picked
                        // name gets IncreaseOrDecrease with empty thresholds and comments.
                        ParamDeltaCheckModel findParam = curList.Find(delegate(ParamDeltaCheckModel temp) { return temp.Name == paramName; });
                        if (findParam == null)
                        {
                            tempList.Add(
                                new ParamDeltaCheckModel()
                                    {
                                        Name = paramName,
                                        ChangeType = ChangeType.IncreaseOrDecrease,
                                        AbsValue = null,
                                        PerValue = null,
                                        Comments = string.Empty
                                    });
                        }
                        else
                        {
                            tempList.Add(findParam);
                        }
                    }
                    // Only an OK result replaces the list; if the dialog is cancelled, curList and
                    // the grid stay as they were.
                    curList = tempList;
                    FreshList();
                }
            }
        }

        public void SetSupportParameters(Dictionary<RuleParamGroup, string[]> paramters)
        {
            this.supportParamters = paramters;
        }
        /// <summary>
        /// Stores the caller's list itself rather than a copy, so later saves change the caller's
        /// models; null becomes an empty list.
        /// </summary>
        public void SetData(List<ParamDeltaCheckModel> list)
        {
            if (list == null)
            {
                list = new List<ParamDeltaCheckModel>();
            }
            this.curList = list;
            FreshList();
        }
        public List<ParamDeltaCheckModel> GetData()
        {
            // Commits the grid into the models before returning them.
            SaveDataGridViewData();
            return curList;
        }
        public void SetReadonly(bool isReadonly)
        {
            this.dgvList.ReadOnly = isReadonly;
            // Setting the grid's ReadOnly also affects its columns, so the name column is made
            // read-only again for when the grid becomes editable.
            this.colName.ReadOnly = true;
        }
        private static Dictionary<string, ChangeType> InitChangeTypeStrDic()
        {
            return new Dictionary<string, ChangeType>
                  {
                      { ResManager.GetStrOrId("IDS_DELTACHECK_INCREASE"), ChangeType.Increase},
                      { ResManager.GetStrOrId("IDS_DELTACHECK_DECREASE"), ChangeType.Decrease},
                      { ResManager.GetStrOrId("IDS_DELTACHECK_INCREASEORDECREASE"), ChangeType.IncreaseOrDecrease }
                  };
        }

        /// <summary>
        /// Rewrites a threshold cell in the form double.ToString gives, for example "1.50" becomes
        /// "1.5"; text that does not parse is left as typed.
        /// </summary>
        private void DgvList_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex < 0 || e.ColumnIndex < 0)
            {
                return;
            }
            DataGridViewCell cell = dgvList[e.ColumnIndex, e.RowIndex];
            if (cell != null)
            {
                if (dgvList.Columns[e.ColumnIndex] == colAbsValue || dgvList.Columns[e.ColumnIndex] == colPerValue)
                {
                    double value = 0;
                    if (cell.Value != null && double.TryParse(cell.Value.ToString(), out value))
                    {
                        cell.Value = value.ToString();
                    }
                }
            }
        }
        private void FreshList()
        {
            // Detached while rows are added, so filling the grid does not rewrite the cells
            // through the handler.
            dgvList.CellValueChanged -= DgvList_CellValueChanged;
            dgvList.Rows.Clear();
            int i = 0;
            foreach (ParamDeltaCheckModel info in curList)
            {
                // Cell values are given in the designer's column order: name, time range, change
                // type, absolute, percentage, comments, used rate and pass rate.
                dgvList.Rows.Add(new object[]
                                     {
                                         DataDictionary.GetParamName(info.Name),
                                         info.TimeRange > 0 ? info.TimeRange.ToString(CultureInfo.CurrentCulture) : null,
                                         GetChangeTypeStr(info.ChangeType),
                                         info.AbsValue == null ? null : info.AbsValue.Value.ToString(CultureInfo.CurrentCulture),
                                         info.PerValue == null ? null : info.PerValue.Value.ToString(CultureInfo.CurrentCulture),
                                         info.Comments,
                                         RuleInputHelper.FormatRate(info.UsedRate),
                                         RuleInputHelper.FormatRate(info.PassRate)
                                     });
                // Rows were cleared above, so i is the index of the row just added.
                dgvList.Rows[i].Tag = info;

                if (lastParamDeltaCheckModel != null && lastParamDeltaCheckModel.Name == info.Name)
                {
                    dgvList.Rows[i].Selected = true;
                    // Cleared after the first match, so only one row is selected again.
                    lastParamDeltaCheckModel = null;
                }
                i++;
            }
            dgvList.CellValueChanged += DgvList_CellValueChanged;
        }
        /// <summary>
        /// Reverse lookup over the three map entries; a type that is not in the map gives an empty
        /// string.
        /// </summary>
        private string GetChangeTypeStr(ChangeType type)
        {
            foreach (KeyValuePair<string, ChangeType> keyValues in changeTypeStr2Enum)
            {
                if (keyValues.Value == type)
                {
                    return keyValues.Key;
                }
            }
            return string.Empty;
        }
    }
}
