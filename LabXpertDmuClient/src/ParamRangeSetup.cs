/*
 * Edits a list of parameter range rules, each with optional lower and upper limits, a message and
 * read-only usage and pass rates. SetData copies the supplied models into curList, and FreshList
 * rebuilds the grid with each row's Tag pointing at its model. Cell validation writes accepted
 * edits straight into that tagged model, so GetData only has to return curList. The select button
 * asks ParamSeletct for candidates built from the groups given to SetSupportParamters, then
 * replaces curList with the chosen names.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Windows.Forms;

using Quavito.Hematology.PublicControls;
using Quavito.Hematology.Utility;

using Quavito.Hematology.Applications;
using Quavito.Hematology.CommonTypes;
namespace LabXpertDmuClient
{
    using Quavito.Hematology.LabXpertServices;
    public partial class ParamRangeSetup : SetupBase
    {
        /// <summary>
        /// Model of the row that was current when the selection dialog opened; FreshList reselects
        /// the row with the same name and then clears this, so it takes effect once.
        /// </summary>
        private ParamRangeModel lastParam = null;

        /// <summary>
        /// The models under edit; the reference never changes, and its contents are replaced
        /// through Clear and AddRange.
        /// </summary>
        private readonly List<ParamRangeModel> curList = new List<ParamRangeModel>();
        /// <summary>
        /// Group-to-names map handed to ParamSeletct.GetParameters; null until SetSupportParamters
        /// is called.
        /// </summary>
        private Dictionary<RuleParamGroup, string[]> supportParamters = null;

        public ParamRangeSetup()
        {
            InitializeComponent();

            this.AutoScaleMode = AutoScaleMode.None;
        }

        public override void LoadCtrlsText()
        {
            base.LoadCtrlsText();

            this.colName.HeaderText = ResManager.GetStrOrId("IDS_TITLE_PARAMETER");
            this.colLowerLimit.HeaderText = ResManager.GetStrOrId("IDS_SET_LOWER_LIMIT");
            this.colUpperLimit.HeaderText = ResManager.GetStrOrId("IDS_SET_UPPER_LIMIT");
            this.colComments.HeaderText = ResManager.GetStrOrId("IDS_SET_RULE_MSG");

            this.colUsedRate.HeaderText = ResManager.GetStrOrId("IDS_SET_RULE_USAGE_RATIO");
            this.colPassRate.HeaderText = ResManager.GetStrOrId("IDS_SET_RULE_PASS_RATIO");

            this.btnSelectParam.Text = ResManager.GetStrOrId("IDS_SET_SELECT");
        }

        /// <summary>
        /// If any child control fails validation, leaving is refused without consulting the base
        /// check.
        /// </summary>
        public override bool CanLeave()
        {
            if (!ValidateChildren())
            {
                return false;
            }

            return base.CanLeave();
        }

        public void SetSupportParamters(Dictionary<RuleParamGroup, string[]> paramters)
        {
            supportParamters = paramters;
        }

        /// <summary>
        /// data must be a ParamRangeModel array; any other value becomes null through the as cast,
        /// and AddRange throws on null.
        /// </summary>
        public override void SetData(object data)
        {
            curList.Clear();
            curList.AddRange(data as ParamRangeModel[]);
            FreshList();
        }

        /// <summary>
        /// The array is new, but its elements are the same model instances that the grid edits.
        /// </summary>
        public override object GetData()
        {
            return curList.ToArray();
        }

        /// <summary>
        /// Only true has an effect; passing false does not bring back the button or editing.
        /// </summary>
        public override void SetReadonly(bool isReadonly)
        {
            if (isReadonly)
            {
                this.btnSelectParam.Visible = false;

                this.dgvList.ReadOnly = true;
            }
        }

        /// <summary>
        /// Preselects the current names, and after OK rebuilds curList in the dialog's order.
        /// Existing models are reused by name, keeping their limits and message, while new names
        /// get fresh models. For example, with A and B listed and B and C chosen, B is kept as is,
        /// C is new and A is dropped.
        /// </summary>
        private void BtnSelectParam_Click(object sender, EventArgs e)
        {
            List<string> lastSelections = new List<string>();

            foreach (ParamRangeModel param in curList)
            {
                lastSelections.Add(param.Name);
            }

            List<string[]> datas = ParamSeletct.GetParameters(supportParamters, true, true);
            using (AllParamSelect dlg = new AllParamSelect(datas))
            {
                dlg.SetSelections(lastSelections);
                dlg.StartPosition = FormStartPosition.CenterScreen;

                // Remembers the current row's model so the refreshed grid can select it again.
                if (this.dgvList.CurrentRow != null)
                {
                    this.lastParam = (ParamRangeModel)this.dgvList.CurrentRow.Tag;
                }

                if (DialogResult.OK == dlg.ShowDialog())
                {
                    List<ParamRangeModel> selectedParams = new List<ParamRangeModel>();

                    List<string> tmp = dlg.GetSelections();
                    foreach (string item in tmp)
                    {
                        // Find returns the first model with a matching name, or null for a name
                        // not listed before.
                        ParamRangeModel param = curList.Find((t) => { return t.Name == item; });

                        if (param == null)
                        {
                            selectedParams.Add(new ParamRangeModel() { Name = item, Comments = string.Empty });
                        }
                        else
                        {
                            selectedParams.Add(param);
                        }
                    }

                    this.curList.Clear();
                    this.curList.AddRange(selectedParams);

                    this.FreshList();
                }
            }
        }

        private void FreshList()
        {
            // Both handlers stay detached while rows are rebuilt, and the matching += at the end
            // restores them. Removing a handler that is not attached does nothing, so the first
            // call is fine and each pair leaves exactly one subscription.
            this.dgvList.CellValidating -= new DataGridViewCellValidatingEventHandler(DgvList_CellValidating);
            this.dgvList.CellValueChanged -= DgvList_CellValueChanged;
            this.dgvList.Rows.Clear();

            // Tracks the index of the row just added; the grid was cleared, so it follows the
            // order of Rows.Add.
            int i = 0;

            foreach (ParamRangeModel param in curList)
            {
                // Values follow column order; an unset limit shows as an empty cell, and set
                // limits use the current culture, the same culture the validator parses with.
                this.dgvList.Rows.Add(new object[] { DataDictionary.GetParamName(param.Name),
                                                     param.LowerLimit == null ? null : param.LowerLimit.Value.ToString(CultureInfo.CurrentCulture),
                                                     param.UpperLimit == null ? null : param.UpperLimit.Value.ToString(CultureInfo.CurrentCulture),
                                                     param.Comments,
                                                     RuleInputHelper.FormatRate(param.UsedRate),
                                                     RuleInputHelper.FormatRate(param.PassRate)});

                // The Tag ties the row to its model; the validating handler casts it back to write
                // edits.
                this.dgvList.Rows[i].Tag = param;

                if (this.lastParam != null && this.lastParam.Name == param.Name)
                {
                    this.dgvList.Rows[i].Selected = true;
                    this.lastParam = null;
                }

                i++;
            }

            this.dgvList.CellValidating += new DataGridViewCellValidatingEventHandler(DgvList_CellValidating);
            this.dgvList.CellValueChanged += DgvList_CellValueChanged;
        }

        /// <summary>
        /// Only editable columns are handled: the message, lower limit and upper limit. Setting
        /// e.Cancel shows a tip and keeps the user in the cell until the text is accepted.
        /// </summary>
        private void DgvList_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            DataGridViewCell cell = this.dgvList[e.ColumnIndex, e.RowIndex];

            if (cell != null && !this.dgvList.Columns[e.ColumnIndex].ReadOnly)
            {
                ParamRangeModel param = (ParamRangeModel)this.dgvList.Rows[e.RowIndex].Tag;

                if (this.dgvList.Columns[e.ColumnIndex] == this.colComments)
                {
                    // The trimmed message is stored on every validation, even when the text has
                    // not changed.
                    param.Comments = e.FormattedValue.ToString().Trim();
                }
                else if (this.dgvList.Columns[e.ColumnIndex] == this.colLowerLimit)
                {
                    // Blank or whitespace-only text clears the limit rather than being rejected.
                    if (e.FormattedValue.ToString().Trim().Length == 0)
                    {
                        param.LowerLimit = null;
                        return;
                    }

                    double v = 0;
                    if (double.TryParse(e.FormattedValue.ToString().Trim(), out v))
                    {
                        if (v < 0)
                        {
                            MRMsgTipsHelp.Instance.ShowTips(dgvList, e.ColumnIndex, e.RowIndex, "IDS_SET_NOTE_INPUT_ERR");
                            e.Cancel = true;
                            return;
                        }

                        // Lower may equal upper; only a strictly greater value is refused. With
                        // upper 10, typing 12 is cancelled and 10 is accepted.
                        if (param.UpperLimit != null && param.UpperLimit < v)
                        {
                            MRMsgTipsHelp.Instance.ShowTips(dgvList, e.ColumnIndex, e.RowIndex, "IDS_SET_NOTE_LIMIT_ERR");
                            e.Cancel = true;
                            return;
                        }

                        // Text that passes is stored in the model at once, before the cell value
                        // is committed.
                        param.LowerLimit = v;
                    }
                    else
                    {
                        MRMsgTipsHelp.Instance.ShowTips(dgvList, e.ColumnIndex, e.RowIndex, "IDS_INVALID_INPUT");
                        e.Cancel = true;
                    }
                }
                else if (this.dgvList.Columns[e.ColumnIndex] == this.colUpperLimit)
                {
                    if (e.FormattedValue.ToString().Trim().Length == 0)
                    {
                        param.UpperLimit = null;
                        return;
                    }

                    double v = 0;
                    if (double.TryParse(e.FormattedValue.ToString().Trim(), out v))
                    {
                        if (v < 0)
                        {
                            MRMsgTipsHelp.Instance.ShowTips(dgvList, e.ColumnIndex, e.RowIndex, "IDS_SET_NOTE_INPUT_ERR");
                            e.Cancel = true;
                            return;
                        }

                        // Mirrors the lower-limit check: with lower 5, an upper of 4 is refused
                        // and 5 is allowed.
                        if (param.LowerLimit != null && v < param.LowerLimit)
                        {
                            MRMsgTipsHelp.Instance.ShowTips(dgvList, e.ColumnIndex, e.RowIndex, "IDS_SET_NOTE_LIMIT_ERR");
                            e.Cancel = true;
                            return;
                        }

                        param.UpperLimit = v;
                    }
                    else
                    {
                        MRMsgTipsHelp.Instance.ShowTips(dgvList, e.ColumnIndex, e.RowIndex, "IDS_INVALID_INPUT");
                        e.Cancel = true;
                    }
                }
            }
        }

        /// <summary>
        /// After a limit cell is committed, its text is rewritten as the parsed number in the
        /// current culture, so "007.50" is shown as "7.5". Header indices (negative) are ignored,
        /// and text that does not parse is left unchanged.
        /// </summary>
        private void DgvList_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex < 0 || e.ColumnIndex < 0)
            {
                return;
            }

            DataGridViewCell cell = this.dgvList[e.ColumnIndex, e.RowIndex];

            if (cell != null)
            {
                if (this.dgvList.Columns[e.ColumnIndex] == this.colLowerLimit || this.dgvList.Columns[e.ColumnIndex] == this.colUpperLimit)
                {
                    double v = 0;
                    if (cell.Value != null && double.TryParse(cell.Value.ToString(), out v))
                    {
                        cell.Value = v.ToString(CultureInfo.CurrentCulture);
                    }
                }
            }
        }
    }
}
