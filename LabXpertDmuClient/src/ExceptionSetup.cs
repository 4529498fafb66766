/*
 * Shows one grid row per supported alert and maps those rows to and from ExceptionModel objects.
 * SetSupportException has to run first: it rebuilds the rows and stores each alert in the name
 * cell's Tag. SetData then matches incoming models against that Tag, and GetData reads it for rows
 * that have no model. SetData also keeps a JSON snapshot keyed by Alert in SrcDic, and
 * IsDataChanged rebuilds curList through GetData and compares its JSON with that snapshot.
 */
using Quavito.Hematology.Utility;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Windows.Forms;

using Quavito.Hematology.CommonTypes;
namespace LabXpertDmuClient
{
    using Quavito.Hematology.LabXpertServices;
    public partial class ExceptionSetup : SetupBase
    {
        public ExceptionSetup()
        {
            InitializeComponent();
            this.AutoScaleMode = AutoScaleMode.None;
        }

        public override void LoadCtrlsText()
        {
            base.LoadCtrlsText();
            colName.HeaderText = ResManager.GetStrOrId("IDS_TITLE_FLAG");
            colComments.HeaderText = ResManager.GetStrOrId("IDS_SET_RULE_MSG");
            colUsedRate.HeaderText = ResManager.GetStrOrId("IDS_SET_RULE_USAGE_RATIO");
            colPassRate.HeaderText = ResManager.GetStrOrId("IDS_SET_RULE_PASS_RATIO");
        }
        public override bool CanLeave()
        {
            // If any child control fails validation, the page refuses to leave before the base
            // checks run.
            if (!this.ValidateChildren())
            {
                return false;
            }
            return base.CanLeave();
        }
        List<ExceptionModel> curList = new List<ExceptionModel>();
        public override void SetData(object data)
        {
            ExceptionModel[] srcArray = data as ExceptionModel[];
            // SrcDic is the baseline that IsDataChanged compares against, and curList is built
            // from it.
            SrcDic = GetJsonDicFromArray(srcArray, "Alert");
            curList = GetListFromJsonDic<ExceptionModel>(SrcDic);

            foreach (ExceptionModel item in curList)
            {
                foreach (DataGridViewRow dgvRow in dgvList.Rows)
                {
                    // A model is shown only if some row's name-cell Tag holds the same alert, and
                    // it goes to the first such row. Rows with no matching model keep the defaults
                    // from SetSupportException.
                    if (item.Alert == (Quavito.Hematology.CommonTypes.AbnormalAlert)(AbnormalAlert)(dgvRow.Cells[colName.Index].Tag))
                    {
                        // Keeping the model on the row lets GetData update this object, so its
                        // UsedRate and PassRate, which the grid only displays, carry through.
                        dgvRow.Tag = item;
                        dgvRow.Cells[colCheck.Name].Value = item.IsEnabled;
                        dgvRow.Cells[colComments.Name].Value = item.Comments;
                        dgvRow.Cells[colUsedRate.Name].Value = RuleInputHelper.FormatRate(item.UsedRate);
                        dgvRow.Cells[colPassRate.Name].Value = RuleInputHelper.FormatRate(item.PassRate);
                        break;
                    }
                }
            }
            // Focuses the first row's name cell, so the grid must have at least one row.
            dgvList.CurrentCell = dgvList[colName.Index, 0];
        }

        public override object GetData()
        {
            // With EditOnEnter a cell may still be in edit mode, and EndEdit commits it so the
            // values read below include it.
            dgvList.EndEdit();
            List<ExceptionModel> models = new List<ExceptionModel>();
            foreach (DataGridViewRow item in dgvList.Rows)
            {
                // The direct cast relies on every row having a bool here, which
                // SetSupportException seeds as false.
                bool isenable = (bool)item.Cells[colCheck.Name].Value;
                String cmt = (string)item.Cells[colComments.Name].Value;
                if (cmt == null)
                {
                    cmt = string.Empty;
                }
                ExceptionModel model = item.Tag as ExceptionModel;
                // Rows never matched in SetData get a fresh model built from the alert in the
                // name-cell Tag, with no rates set here.
                if (model == null)
                {
                    model = new ExceptionModel() { Alert = (Quavito.Hematology.CommonTypes.AbnormalAlert)(AbnormalAlert)item.Cells[colName.Name].Tag };
                }
                model.IsEnabled = isenable;
                model.Comments = cmt;
                models.Add(model);
            }
            // Storing the result lets IsDataChanged compare what is currently on screen.
            curList = models;
            return curList.ToArray();
        }

        public override void SetReadonly(bool isReadonly)
        {
            // Only true acts here, and false leaves the grid's ReadOnly as it was.
            if (isReadonly)
            {
                dgvList.ReadOnly = true;
            }
        }

        public override bool IsDataChanged()
        {
            GetData();
            // A count mismatch counts as changed without comparing content. For example, 3 source
            // models against 5 grid rows returns true.
            if (SrcDic != null && curList != null && SrcDic.Count == curList.Count)
            {
                Dictionary<string, string> curDic = GetJsonDicFromArray(curList.ToArray(), "Alert");
                return HasChange(SrcDic, curDic);
            }
            return true;
        }

        public void SetSupportException(AbnormalAlert[] alerts)
        {
            dgvList.Rows.Clear();
            foreach (AbnormalAlert alert in alerts)
            {
                // Values go in column order: unchecked, the localized alert name from AlertIdsMap,
                // an empty message, then zero usage and pass rates.
                dgvList.Rows.Add(false, ResManager.GetString(DictionaryServiceOP.AlertIdsMap[alert])
                    , string.Empty, RuleInputHelper.FormatRate(0), RuleInputHelper.FormatRate(0));
                // This Tag is the key that SetData and GetData use to identify the row's alert.
                dgvList[colName.Index, dgvList.Rows.Count - 1].Tag = alert;
            }
        }


    }
}
