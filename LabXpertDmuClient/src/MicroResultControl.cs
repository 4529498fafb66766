/*
 * Result grid for microscopic-check parameters whose selection column mirrors each parameter's
 * review status bit. The constructor fixes the column layout and parameter type, installs a check
 * box header cell on the selection column and hooks grid events. Ticking a row or the header
 * changes cell values, which OnCellValueChanged turns into setting or clearing
 * ParamObjectStatus.ReView on the row's model and into the result cell's icon. Rows whose
 * parameter is in the abnormal list get a read-only, painted-over selection cell and show a tip on
 * their parameter name instead.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Data;
using System.Text;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;
using Quavito.Hematology.ClientCommonTypes;
using Quavito.Hematology.Utility;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;
using Quavito.Hematology.DryrunRuleStatistics;
using System.Linq;
using Quavito.Hematology.PublicControls;

using Quavito.Hematology.Applications;
using Quavito.Hematology.CommonTypes;
namespace LabXpertDmuClient
{
    using Quavito.Hematology.LabXpertServices;
    public class MicroResultControl : ResultControlbase
    {
        /// <summary>
        /// Set as the selection column's header in the constructor; its clicks go to
        /// CheckHeader_OnCheckBoxClicked.
        /// </summary>
        DataGridViewCheckBoxHeaderCell checkHeader = new DataGridViewCheckBoxHeaderCell();
        #region Constructor

        public MicroResultControl() :
            base()
        {
            reportTarget = SimpleReportOperateTarget.BloodRoutine;
            LoadMicroParam();

            checkHeader.OnCheckBoxClicked += new DataGridViewCheckBoxHeaderCell.CheckBoxClickedHandler(CheckHeader_OnCheckBoxClicked);
            resultDgv.Columns[ColSelected].HeaderCell = this.checkHeader;

            this.resultDgv.CellValueChanged += new DataGridViewCellEventHandler(OnCellValueChanged);
            this.resultDgv.Paint += new PaintEventHandler(OnresultDgv_Paint);
            this.resultDgv.CellMouseEnter += new DataGridViewCellEventHandler(OnresultDgv_CellMouseEnter);
            this.resultDgv.MouseLeave += new EventHandler(OnresultDgv_MouseLeave);
        }
        #endregion

        #region Methods,EventHanders

        //根据语言重新加载资源
        public override void LoadCtrlsText()
        {
            base.LoadCtrlsText();
            // The custom header cell draws this text beside its check box.
            resultDgv.Columns[ColSelected].HeaderCell.Value = ResManager.GetString("IDS_SAMPLE_SMEAR_CHECK");
        }

        protected override void FillOneParam(DataGridViewRow row, List<ParamModel> paramObjs, bool split, ParamType paramType, ParamDisplayDescription param, char paramHighChar, char paramLowChar)
        {
            base.FillOneParam(row, paramObjs, split, paramType, param, paramHighChar, paramLowChar);
            // Only the first model in paramObjs decides the box; a null first entry leaves it
            // unticked.
            ParamModel pmd = paramObjs[0];
            if (pmd != null && ((pmd.Status & ParamObjectStatus.ReView) == ParamObjectStatus.ReView))
                row.Cells[ColSelected].Value = true;
            else
                row.Cells[ColSelected].Value = false;
        }

        protected override void FreshEditState(bool isEdit)
        {
            // Skips an empty grid; FreshState needs the header cell attached to the grid.
            if (this.resultDgv.Rows.Count > 0)
                checkHeader.FreshState(isEdit);
        }

        void CheckHeader_OnCheckBoxClicked(CheckBoxState state)
        {
            // Only a definite checked or unchecked state is copied to the rows.
            if (state == CheckBoxState.UncheckedNormal ||
                state == CheckBoxState.CheckedNormal)
            {
                DataGridViewCell beginEditCell = null;
                foreach (DataGridViewRow dr in resultDgv.Rows)
                {
                        if (!dr.ReadOnly)
                        {
                            // When a selection cell is being edited, selecting the row's name cell
                            // is used to end that edit before the value is written, and the edited
                            // cell is selected again after the loop.
                            if (dr.Cells[ColSelected].IsInEditMode)
                            {
                                beginEditCell = dr.Cells[ColSelected];
                                dr.Cells[ColParamName].Selected = true;// trigger endedit event
                            }
                            // Each assignment raises CellValueChanged, which OnCellValueChanged
                            // uses to update that row's review status.
                            dr.Cells[ColSelected].Value = state == CheckBoxState.CheckedNormal;
                        }
                }
                if (beginEditCell != null) beginEditCell.Selected = true;
            }
        }

        private void OnCellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            // Changes made while hidden, without a view model or outside editing leave the model
            // alone.
            if (Visible && ViewModel != null && ViewModel.IsEditing)
            {
                if (e.RowIndex >= 0 && e.ColumnIndex >= 0)
                {
                    DataGridViewCell cell = resultDgv[e.ColumnIndex, e.RowIndex];
                    // Read-only selection cells, including those of abnormal parameters made
                    // read-only in the paint handler, are ignored.
                    if (cell != null && resultDgv.Columns[e.ColumnIndex].Name == ColSelected && !cell.ReadOnly)
                    {
                        bool isCheck = (bool)cell.Value;
                        ReportResultParamViewModel resultModel = resultDgv[ColResult, e.RowIndex].Tag as ReportResultParamViewModel;
                        // The bit changes only when it disagrees with the box: unchecking clears
                        // it with & ~ReView, checking sets it with | ReView, and other status bits
                        // are kept.
                        if ((resultModel.ParamModel.Status & ParamObjectStatus.ReView) == ParamObjectStatus.ReView)
                        {
                            if (!isCheck)
                                resultModel.ParamModel.Status = resultModel.ParamModel.Status & (~ParamObjectStatus.ReView);
                        }
                        else
                        {
                            if (isCheck)
                                resultModel.ParamModel.Status = resultModel.ParamModel.Status | ParamObjectStatus.ReView;
                        }

                        DataGridViewRow row = cell.OwningRow;
                        ((DataGridViewResultCell)row.Cells[ColResult]).IsDrawFlag = (resultModel.ParamModel.Status & ParamObjectStatus.ReView) == ParamObjectStatus.ReView;
                        row.DataGridView.InvalidateCell(row.Cells[ColResult]);
                    }
                }
            }
        }

        private void OnresultDgv_CellMouseEnter(object sender, DataGridViewCellEventArgs e)
        {
            if (Visible && e.RowIndex >= 0 && e.ColumnIndex >= 0)
            {
                DataGridViewCell cell = resultDgv[e.ColumnIndex, e.RowIndex];
                if (cell != null && resultDgv.Columns[e.ColumnIndex].Name == ColParamName)
                {
                    if (resultDgv.Rows[cell.RowIndex].Tag != null)
                    {
                        ParamDisplayDescription pd = (ParamDisplayDescription)(resultDgv.Rows[cell.RowIndex].Tag);
                        // Section and split rows never get a tip; for the rest, a name in the
                        // abnormal list shows the mapped text and returns before tips are cleared.
                        if (!pd.Section && !pd.Split)
                        {
                            if (DictionaryServiceOP.ParamNameWords.AbnormalParams.Contains(pd.Name))
                            {
                                MRMsgTipsHelp.Instance.ShowTips(resultDgv, cell.ColumnIndex, cell.RowIndex,
                                   ResManager.GetStrOrId(DictionaryServiceOP.MicroCheckIdsMap[pd.Name]));
                                return;
                            }
                        }
                    }
                }
            }
            // Every other cell entered, including header cells with negative indexes, hides any
            // tip.
            MRMsgTipsHelp.Instance.ClearShowTips();
        }

        private void OnresultDgv_MouseLeave(object sender, EventArgs e)
        {
            MRMsgTipsHelp.Instance.ClearShowTips();
        }

        private void OnresultDgv_Paint(object sender, PaintEventArgs e)
        {
            if (resultDgv.RowCount > 0)
            {
                DataGridViewCell cell = null;
                foreach (DataGridViewRow row in resultDgv.Rows)
                {
                    // The cast is unconditional, so every row's Tag must hold a
                    // ParamDisplayDescription.
                    ParamDisplayDescription pd = (ParamDisplayDescription)row.Tag;
                    if (DictionaryServiceOP.ParamNameWords.AbnormalParams.Contains(pd.Name))
                    {
                        cell = row.Cells[ColSelected];
                        // Abnormal-list rows cannot be ticked: the cell becomes read-only, which
                        // OnCellValueChanged honours, and its display area is filled with the
                        // row's background colour to hide the box.
                        cell.ReadOnly = true;
                        var rect = resultDgv.GetCellDisplayRectangle(cell.ColumnIndex, cell.RowIndex, false);
                        rect.X = rect.X + resultDgv.Location.X;
                        rect.Y = rect.Y + resultDgv.Location.Y;
                        e.Graphics.FillRectangle(new SolidBrush(row.InheritedStyle.BackColor), rect);
                    }
                }
            }
        }

        private void LoadMicroParam()
        {
            // Includes the selection and scale columns that ResearchResultControl leaves out.
            AdjustColumns(new List<string>() { ColStatus, ColSelected, ColParamName, ColFlag, ColResult, ColDeltaCheckA, ColHistory1, ColHistory2, ColUnit, ColScale });
            displyParamTypes = new List<ParamUseType>() { ParamUseType.Micro };
        }
    }
    #endregion
}
