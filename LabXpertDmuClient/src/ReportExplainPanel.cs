/*
 * Lets the user edit the clinical-significance texts (dog, cat, other animals) and the print flag
 * for each diagnostic hint of a blood-cell instrument type. OnEnter clears the grid and fills the
 * combo boxes. Each change of instrument type must pass CanLeave before the grid is reloaded from
 * ReportExplainManagementService. The restore button loads the service's default list into the
 * grid. CanLeave validates the grid, compares it with the stored data and can call Save. Save
 * writes cell values back onto freshly fetched nodes, maps text that matches a localized default
 * back to the default's value, logs each change and sends the update.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Quavito.Hematology.ClientCommonTypes;
using Quavito.Hematology.Utility;
using Quavito.Hematology.Logger;
using Quavito.Hematology.PublicControls;
using System.Drawing;
using System.Text;

using Quavito.Hematology.CommonTypes;
namespace LabXpertDmuClient
{
    using Quavito.Hematology.LabXpertServices;
    using InstrumentCategory = Quavito.Hematology.CommonTypes.InstrumentCategory;
    using ReportExplainInfo = Quavito.Hematology.Applications.ReportExplainInfo;
    public partial class ReportExplainPanel : ModulePanel
    {
        /// <summary>
        /// Key used in Save to fetch the reference list that edited values are compared against and
        /// mapped back to.
        /// </summary>
        private const string defaultReportExplainUser = "System";
        /// <summary>
        /// Suffix appended to the instrument type string to ask the service for that type's default
        /// list instead of its current one.
        /// </summary>
        private const string defaultAppendBack = "_DEFAULT";//<---和服务端约定

        /// <summary>
        /// Instrument types the service reports as supported; InitCbxItem offers only blood-cell
        /// groups whose CurInstrument is in this list.
        /// </summary>
        private List<InstrumentType> supportInstrumentTypes = new List<InstrumentType>();
        /// <summary>
        /// Set once the user has confirmed a restore of defaults, and cleared on OnEnter; Save uses
        /// it only to choose how the change is logged.
        /// </summary>
        private bool bRestoreDefault = false;

        /// <summary>
        /// Index of the last instrument accepted by CanLeave; the selection handler snaps back to
        /// it whenever leaving is refused.
        /// </summary>
        private int instrumentTypeSelected;

        public ReportExplainPanel()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Replaces the designer's placeholder texts on the label, the button and every column
        /// header with resource strings.
        /// </summary>
        public override void LoadCtrlsText()
        {
            base.LoadCtrlsText();

            this.lblInstrumentType.Text = ResManager.GetStrOrId("IDS_PRINT_INSTRUMENT_TYPE");//仪器型号：
            this.btnReDefault.Text = ResManager.GetStrOrId("IDS_RESTORE_DEFAULT_CLINICAL_SIGNIFICANCE");//恢复默认临床意义

            this.colPrint.HeaderText = ResManager.GetStrOrId("IDS_IS_PRINT");//是否打印
            this.colSeq.HeaderText = ResManager.GetStrOrId("IDS_SEQNO");//序号
            this.colDiagnosticHint.HeaderText = ResManager.GetStrOrId("IDS_DIAGNOSTIC_HINT");//诊断提示
            this.colExplainDog.HeaderText = ResManager.GetStrOrId("IDS_CLINICAL_SIGNIFICANCE_DOG");//临床意义-狗
            this.colExplainCat.HeaderText = ResManager.GetStrOrId("IDS_CLINICAL_SIGNIFICANCE_CAT");//临床意义-猫
            this.colExplainOther.HeaderText = ResManager.GetStrOrId("IDS_CLINICAL_SIGNIFICANCE_OTHER");//临床意义-其它动物
        }

        protected override void OnEnter()
        {
            base.OnEnter();

            // Clearing the grid before InitCbxItem selects the first instrument leaves CanLeave no
            // rows to validate or compare, so that first selection loads without a prompt.
            bRestoreDefault = false;
            this.dgvReportExplain.Rows.Clear();
            InitCbxItem();
        }

        /// <summary>
        /// Fills both combo boxes and selects the first instrument, which loads the grid through
        /// the selection handler.
        /// </summary>
        private void InitCbxItem()
        {
            List<InstrumentCbxItem> temp = new List<InstrumentCbxItem>();

            // Removing before adding keeps exactly one subscription, however many times the panel
            // is entered.
            cbxInstrumentType.SelectedIndexChanged -= OnComboBoxInstrumentTypeSelectedChanged;
            cbxInstrumentType.SelectedIndexChanged += OnComboBoxInstrumentTypeSelectedChanged;

            // The category box only ever holds the blood-cell entry, so it has no effect on which
            // rows are shown.
            cbxCategory.Items.Clear();
            cbxCategory.Items.Add(ResManager.GetStrOrId(AnalyzerHelper.GetInstrumentCategoryIds(InstrumentCategory.BloodCell)));
            cbxCategory.SelectedIndex = 0;

            cbxInstrumentType.Items.Clear();
            supportInstrumentTypes.Clear();
            // The supported list is fetched again on each entry, so types the service drops
            // disappear from the box.
            supportInstrumentTypes.AddRange(ClientServiceOP.Instance.ReportExplainManagementService.GetSupportInstrumentType());
            InstrumentClassInfo[] instrumentClassInfos = ClientServiceOP.Instance.ServerConfigService.GetInstrumentGroup();
            foreach (InstrumentClassInfo classInfo in instrumentClassInfos)
            {
                if (classInfo.InstrumentCategory == InstrumentCategory.BloodCell && supportInstrumentTypes.Contains(classInfo.CurInstrument))
                {
                    temp.Add(new InstrumentCbxItem(ResManager.GetStrOrId(classInfo.NameIDS), classInfo.CurInstrument, classInfo.NameIDS));
                }
            }
            // OrderBy is stable, so items are listed shortest display name first and names of
            // equal length keep the order of the server's instrument groups.
            cbxInstrumentType.Items.AddRange((from typeitem in temp orderby typeitem.ItemName.Length select typeitem).ToArray());
            // The chained assignment sets instrumentTypeSelected to 0 before the SelectedIndex
            // setter raises the event, so the handler's revert step already targets index 0.
            cbxInstrumentType.SelectedIndex = instrumentTypeSelected = 0;
        }

        /// <summary>
        /// Puts exactly one grid row per node, in list order; IsChanged and Save rely on row i
        /// matching node i of a freshly fetched list. A null list leaves the grid untouched.
        /// </summary>
        private void UpdateDataGridView(List<ReportExplainInfoNode> infos)
        {
            if (infos == null)
            {
                return;
            }

            int rowIndex = 0;
            int defaultItems = 0;
            DataGridViewRowCollection rowCollection = this.dgvReportExplain.Rows;
            rowCollection.Clear();

            List<ReportExplainInfoNode> lst = new List<ReportExplainInfoNode>(infos);
            foreach (ReportExplainInfoNode info in lst)
            {
                rowCollection.Insert(rowIndex, 1);
                // A node with an empty Alarm gets a placeholder row with a null hint, read-only
                // explanation cells and no print value; the other methods skip rows whose hint is
                // null.
                if (info.Alarm == string.Empty)
                {
                    DataGridViewCheckBoxCell chk =
                        (DataGridViewCheckBoxCell)this.dgvReportExplain[colPrint.Index, rowIndex];

                    this.dgvReportExplain[colExplainDog.Index, rowIndex].ReadOnly = true;
                    this.dgvReportExplain[colExplainCat.Index, rowIndex].ReadOnly = true;
                    this.dgvReportExplain[colExplainOther.Index, rowIndex].ReadOnly = true;

                    // Moves the check box glyph 100 pixels down inside its cell.
                    chk.Style.Padding = new Padding(0, 100, 0, 0);
                    rowIndex += 1;
                    defaultItems += 1;
                }
                else
                {
                    DataGridViewCheckBoxCell chk =
                        (DataGridViewCheckBoxCell)this.dgvReportExplain[colPrint.Index, rowIndex];
                    // The check box cell gets alternating row shading.
                    chk.Style.BackColor = (rowIndex % 2) == 0 ? Color.FromArgb(249, 253, 253) : Color.FromArgb(229, 235, 235);
                    chk.Value = info.IsPrint;

                    DataGridViewTextBoxCell txtCellSeq =
                        (DataGridViewTextBoxCell)this.dgvReportExplain[colSeq.Index, rowIndex];
                    // Placeholder rows are not counted in the sequence numbers. Example: nodes
                    // [empty, B, C] give B row 1 with 1 + 1 - 1 = 1, and C row 2 with 2.
                    txtCellSeq.Value = rowIndex + 1 - defaultItems;

                    DataGridViewTextBoxCell txtCellHint =
                        (DataGridViewTextBoxCell)this.dgvReportExplain[colDiagnosticHint.Index, rowIndex];
                    txtCellHint.Value = ResManager.GetStrOrId(info.Alarm);

                    DataGridViewTextBoxCell txtCellDog =
                        (DataGridViewTextBoxCell)this.dgvReportExplain[colExplainDog.Index, rowIndex];
                    txtCellDog.Value = ResManager.GetStrOrId(info.ReportExplainDog);

                    DataGridViewTextBoxCell txtCellCat =
                        (DataGridViewTextBoxCell)this.dgvReportExplain[colExplainCat.Index, rowIndex];
                    txtCellCat.Value = ResManager.GetStrOrId(info.ReportExplainCat);

                    DataGridViewTextBoxCell txtCellOther =
                        (DataGridViewTextBoxCell)this.dgvReportExplain[colExplainOther.Index, rowIndex];
                    txtCellOther.Value = ResManager.GetStrOrId(info.ReportExplainOther);

                    rowIndex += 1;
                }
            }
            // Mono opens row 1's print box editor inside the first Insert, while the box is still
            // unchecked; cancelling it leaves no editor to write that back over the stored value.
            this.dgvReportExplain.CancelEdit();
        }

        /// <summary>
        /// Lets the user change instrument only after the grid for the previous instrument passes
        /// CanLeave; otherwise the box returns to the old entry.
        /// </summary>
        private void OnComboBoxInstrumentTypeSelectedChanged(object sender, EventArgs e)
        {
            // Unhooked first because the SelectedIndex assignments below would otherwise re-enter
            // this handler.
            cbxInstrumentType.SelectedIndexChanged -= OnComboBoxInstrumentTypeSelectedChanged;
            int index = this.cbxInstrumentType.SelectedIndex;
            // Selecting the previous item again makes the SelectedItem read by IsChanged and Save
            // the instrument whose data the grid still shows.
            cbxInstrumentType.SelectedIndex = instrumentTypeSelected;
            if (!CanLeave())
            {
                cbxInstrumentType.SelectedIndexChanged += OnComboBoxInstrumentTypeSelectedChanged;
                return;
            }
            // Accepted: the new index becomes both the shown and the remembered selection before
            // the handler is hooked up again.
            instrumentTypeSelected = cbxInstrumentType.SelectedIndex = index;
            cbxInstrumentType.SelectedIndexChanged += OnComboBoxInstrumentTypeSelectedChanged;

            InstrumentCbxItem selectedItem = (InstrumentCbxItem)this.cbxInstrumentType.SelectedItem;
            if (selectedItem == null)
            {
                return;
            }
            // The type's enum name is the service key; the grid is filled from that type's current
            // list, not its defaults.
            ReportExplainInfo infos = ClientServiceOP.Instance.ReportExplainManagementService.GetReportExplainInfo(selectedItem.InstrumentType.ToString());
            UpdateDataGridView(infos.LstReportExplain);
        }

        /// <summary>
        /// After a Yes, the grid shows the defaults but nothing is stored until Save is reached
        /// through CanLeave.
        /// </summary>
        private void btnReDefault_Click(object sender, EventArgs e)
        {
            InstrumentCbxItem selectedItem = (InstrumentCbxItem)this.cbxInstrumentType.SelectedItem;
            if (selectedItem == null)
            {
                return;
            }

            DialogResult result = MRMessageBox.Show(this, ResManager.GetString("IDS_COMFIRM_REPORT_EXPLAIN"), ResManager.GetString("IDS_SET_TIP_CAPTION_HINT"), MessageBoxButtons.YesNo);
            switch (result)
            {
                case DialogResult.Yes://确定
                    // Same key as a normal load plus the default suffix, so the service returns
                    // the default list for this type.
                    ReportExplainInfo infos = ClientServiceOP.Instance.ReportExplainManagementService.GetReportExplainInfo(selectedItem.InstrumentType.ToString() + defaultAppendBack);
                    UpdateDataGridView(infos.LstReportExplain);
                    // Set after the grid is refilled; the following CanLeave usually finds
                    // changes, and Save may then log a single restore entry.
                    bRestoreDefault = true;
                    break;
                case DialogResult.No:
                default:
                    break;
            }
        }

        /// <summary>
        /// Reports whether any row's print flag or any of its three explanation texts differs from
        /// the stored list, comparing cell text with each stored value after resolving it through
        /// ResManager.GetStrOrId.
        /// </summary>
        private bool IsChanged()
        {
            try
            {
                bool bRet = false;
                InstrumentCbxItem selectedItem = (InstrumentCbxItem)this.cbxInstrumentType.SelectedItem;
                if (selectedItem == null)
                {
                    return bRet;
                }
                ReportExplainInfo infos = ClientServiceOP.Instance.ReportExplainManagementService.GetReportExplainInfo(selectedItem.InstrumentType.ToString());
                List<ReportExplainInfoNode> lst = new List<ReportExplainInfoNode>(infos.LstReportExplain);

                int rowIndex = 0;

                DataGridViewRowCollection rowCollection = this.dgvReportExplain.Rows;
                foreach (ReportExplainInfoNode node in lst)
                {
                    if (rowCollection.Count <= rowIndex)
                    {
                        break;
                    }

                    // A null hint marks a placeholder row from UpdateDataGridView; it is skipped
                    // while keeping row and node indexes aligned.
                    if (rowCollection[rowIndex].Cells[colDiagnosticHint.Index].Value == null)
                    {
                        rowIndex += 1;
                        continue;
                    }
                    // The cast needs a bool in the cell; UpdateDataGridView sets one on every row
                    // that has a hint.
                    bool bPrint = (bool)rowCollection[rowIndex].Cells[colPrint.Index].Value;
                    string strDog = rowCollection[rowIndex].Cells[colExplainDog.Index].Value.ToString();
                    string strCat = rowCollection[rowIndex].Cells[colExplainCat.Index].Value.ToString();
                    string strOther = rowCollection[rowIndex].Cells[colExplainOther.Index].Value.ToString();

                    if (node.IsPrint != bPrint || strDog != ResManager.GetStrOrId(node.ReportExplainDog) || strCat != ResManager.GetStrOrId(node.ReportExplainCat) || strOther != ResManager.GetStrOrId(node.ReportExplainOther))
                    {
                        bRet = true;
                        break;
                    }
                    rowIndex += 1;
                }
                return bRet;
            }
            catch (Exception excep)
            {
                // Any non-critical failure is logged and counts as no change, so CanLeave then
                // lets the user leave without a prompt.
                ExceptionLogger.RecordInfo(excep);
                if (ExceptionHelper.IsCritialException(excep)) throw;
                return false;
            }
        }

        /// <summary>
        /// 输入是否都有效
        /// </summary>
        private bool CheckInputContentValid()
        {
            // Commits the cell being edited so its text is part of the check.
            this.dgvReportExplain.EndEdit();
            foreach (DataGridViewRow row in this.dgvReportExplain.Rows)
            {
                // Placeholder rows have no hint and no explanations to check.
                if (row.Cells[colDiagnosticHint.Index].Value == null
                || row.Cells[colDiagnosticHint.Index].Value.ToString() == string.Empty)
                {
                    continue;
                }

                // Index 0 means every explanation is filled; the explanation columns are added
                // after print, sequence and hint, so a found column's index is above 0.
                int index = 0;
                if (string.IsNullOrEmpty(Convert.ToString(row.Cells[colExplainDog.Index].Value)))
                {
                    index = colExplainDog.Index;
                }
                else if (string.IsNullOrEmpty(Convert.ToString(row.Cells[colExplainCat.Index].Value)))
                {
                    index = colExplainCat.Index;
                }
                else if (string.IsNullOrEmpty(Convert.ToString(row.Cells[colExplainOther.Index].Value)))
                {
                    index = colExplainOther.Index;
                }

                // Only the first empty explanation (dog, then cat, then other) of the first bad
                // row gets a tip, and the check stops there.
                if (index > 0)
                {
                    MRMsgTipsHelp.Instance.ShowTips(this.dgvReportExplain, index, row.Index, "IDS_SET_CANNOT_EMPTY");    
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Returns true when the grid may be dropped: after a failed check false; with no changes
        /// true; with changes Yes returns Save's result, No discards and returns true, and Cancel
        /// or closing the dialog returns false.
        /// </summary>
        public override bool CanLeave()
        {
            if (!CheckInputContentValid())
            {
                return false;
            }

            if (IsChanged())//临床意义内容或配置发生了变化
            {
                DialogResult result = MRMessageBox.Show(this, ResManager.GetString("IDS_SET_SAVE_CURRENT_SETTRING"), ResManager.GetString("IDS_SET_TIP_CAPTION_HINT"), MessageBoxButtons.YesNoCancel);
                switch (result)
                {
                    case DialogResult.Yes:
                        {
                            return Save();
                        }
                    case DialogResult.No:
                        {
                            return true;
                        }
                    default:
                        break;
                }
                return false;
            }

            return true;
        }

        /// <summary>
        /// Writes the grid back onto a fresh copy of the selected type's nodes, logs every change
        /// and returns the service's update result. Returns false when no instrument is selected.
        /// </summary>
        private bool Save()
        {
            InstrumentCbxItem selectedItem = (InstrumentCbxItem)this.cbxInstrumentType.SelectedItem;
            if (selectedItem == null)
            {
                return false;
            }

            int rowIndex = 0;
            DataGridViewRowCollection rowCollection = this.dgvReportExplain.Rows;
            // Nodes are fetched again rather than kept from the load, so only the fields whose
            // cell text differs are overwritten.
            ReportExplainInfo infoSelectedInstrument = ClientServiceOP.Instance.ReportExplainManagementService.GetReportExplainInfo(selectedItem.InstrumentType.ToString());
            List<ReportExplainInfoNode> lstSelectedInstrument = new List<ReportExplainInfoNode>(infoSelectedInstrument.LstReportExplain);
            // Positions in this list are matched with positions in the selected type's list by
            // rowIndex.
            ReportExplainInfo infoDefault = ClientServiceOP.Instance.ReportExplainManagementService.GetReportExplainInfo(defaultReportExplainUser);
            List<ReportExplainInfoNode> lstDefault = new List<ReportExplainInfoNode>(infoDefault.LstReportExplain);

            List<string> modifyDesc = new List<string>();
            bool bModifyDefault = false;
            // Stops early when there are fewer rows than nodes; nodes without a row keep their
            // fetched values.
            foreach (ReportExplainInfoNode node in lstSelectedInstrument)
            {
                if (rowCollection.Count <= rowIndex)
                {
                    break;
                }
                if (rowCollection[rowIndex].Cells[colDiagnosticHint.Index].Value == null
                    || rowCollection[rowIndex].Cells[colDiagnosticHint.Index].Value.ToString() == string.Empty)
                {
                    rowIndex += 1;
                    continue;
                }
                //记录修改的日志
                StringBuilder sbModify = new StringBuilder();
                // Log entry starts as "instrument label:instrument name-hint text"; each changed
                // field adds " [field:old=>new],".
                sbModify.AppendFormat("{0}:{1}-{2}", ResManager.GetStrOrId("IDS_PRINT_INSTRUMENT_TYPE"), ResManager.GetStrOrId(selectedItem.NameIDS), rowCollection[rowIndex].Cells[colDiagnosticHint.Index].Value.ToString());
                //是否打印
                if (node.IsPrint != (bool)rowCollection[rowIndex].Cells[colPrint.Index].Value)
                {
                    sbModify.AppendFormat(" [{0}:{1}=>{2}],", ResManager.GetStrOrId("IDS_IS_PRINT"), node.IsPrint.ToString(), rowCollection[rowIndex].Cells[colPrint.Index].Value.ToString());
                    node.IsPrint = (bool)rowCollection[rowIndex].Cells[colPrint.Index].Value;
                }
                if (ResManager.GetStrOrId(node.Alarm) != rowCollection[rowIndex].Cells[colDiagnosticHint.Index].Value.ToString())
                {
                    sbModify.AppendFormat(" [{0}:\"{1}\"=>\"{2}\"],", ResManager.GetStrOrId("IDS_DIAGNOSTIC_HINT"), ResManager.GetStrOrId(node.Alarm), rowCollection[rowIndex].Cells[colDiagnosticHint.Index].Value.ToString());
                    node.Alarm = rowCollection[rowIndex].Cells[colDiagnosticHint.Index].Value.ToString();
                }
                //临床意义-狗
                if (ResManager.GetStrOrId(node.ReportExplainDog) != rowCollection[rowIndex].Cells[colExplainDog.Index].Value.ToString())
                {
                    sbModify.AppendFormat(" [{0}:\"{1}\"=>\"{2}\"],", ResManager.GetStrOrId("IDS_CLINICAL_SIGNIFICANCE_DOG"), ResManager.GetStrOrId(node.ReportExplainDog), rowCollection[rowIndex].Cells[colExplainDog.Index].Value.ToString());
                    node.ReportExplainDog = rowCollection[rowIndex].Cells[colExplainDog.Index].Value.ToString();
                }
                //临床意义-猫
                if (ResManager.GetStrOrId(node.ReportExplainCat) != rowCollection[rowIndex].Cells[colExplainCat.Index].Value.ToString())
                {
                    sbModify.AppendFormat(" [{0}:\"{1}\"=>\"{2}\"],", ResManager.GetStrOrId("IDS_CLINICAL_SIGNIFICANCE_CAT"), ResManager.GetStrOrId(node.ReportExplainCat), rowCollection[rowIndex].Cells[colExplainCat.Index].Value.ToString());
                    node.ReportExplainCat = rowCollection[rowIndex].Cells[colExplainCat.Index].Value.ToString();
                }
                //临床意义-其它动物
                if (ResManager.GetStrOrId(node.ReportExplainOther) != rowCollection[rowIndex].Cells[colExplainOther.Index].Value.ToString())
                {
                    sbModify.AppendFormat(" [{0}:\"{1}\"=>\"{2}\"],", ResManager.GetStrOrId("IDS_CLINICAL_SIGNIFICANCE_OTHER"), ResManager.GetStrOrId(node.ReportExplainOther), rowCollection[rowIndex].Cells[colExplainOther.Index].Value.ToString());
                    node.ReportExplainOther = rowCollection[rowIndex].Cells[colExplainOther.Index].Value.ToString();
                }
                // A trailing comma appears only when at least one field changed; it becomes ';'
                // and the entry is kept. Example: "...-Hint [Print:True=>False]," ends in
                // "...False];".
                if (sbModify[sbModify.Length - 1] == ',')
                {
                    sbModify[sbModify.Length - 1] = ';';
                    modifyDesc.Add(sbModify.ToString());
                }
                
                // Text equal to the localized form of the reference value is stored as the
                // reference value itself; any other text that differs from it marks the data as
                // modified from the defaults.
                if (node.Alarm == ResManager.GetStrOrId(lstDefault[rowIndex].Alarm))
                {
                    node.Alarm = lstDefault[rowIndex].Alarm;
                }
                else if (node.Alarm != lstDefault[rowIndex].Alarm)
                {
                    bModifyDefault = true;
                }
                // An empty AlarmPrint also takes the reference value, so it is never stored empty.
                if (node.AlarmPrint == string.Empty || node.AlarmPrint == ResManager.GetStrOrId(lstDefault[rowIndex].AlarmPrint))
                {
                    node.AlarmPrint = lstDefault[rowIndex].AlarmPrint;
                }
                else if (node.AlarmPrint != lstDefault[rowIndex].AlarmPrint)
                {
                    bModifyDefault = true;
                }
                if (node.ReportExplainDog == ResManager.GetStrOrId(lstDefault[rowIndex].ReportExplainDog))
                {
                    node.ReportExplainDog = lstDefault[rowIndex].ReportExplainDog;
                }
                else if (node.ReportExplainDog != lstDefault[rowIndex].ReportExplainDog)
                {
                    bModifyDefault = true;
                }
                if (node.ReportExplainCat == ResManager.GetStrOrId(lstDefault[rowIndex].ReportExplainCat))
                {
                    node.ReportExplainCat = lstDefault[rowIndex].ReportExplainCat;
                }
                else if (node.ReportExplainCat != lstDefault[rowIndex].ReportExplainCat)
                {
                    bModifyDefault = true;
                }
                if (node.ReportExplainOther == ResManager.GetStrOrId(lstDefault[rowIndex].ReportExplainOther))
                {
                    node.ReportExplainOther = lstDefault[rowIndex].ReportExplainOther;
                }
                else if (node.ReportExplainOther != lstDefault[rowIndex].ReportExplainOther)
                {
                    bModifyDefault = true;
                }

                // Only the print flag is compared directly, since it has no localized form.
                if (node.IsPrint != lstDefault[rowIndex].IsPrint)
                {
                    bModifyDefault = true;
                }

                rowIndex += 1;
            }
            // The nodes were edited in place; the list is reassigned so the edited list is what
            // gets sent.
            infoSelectedInstrument.LstReportExplain = lstSelectedInstrument;

            // If the user restored defaults and nothing differs from the reference list, the
            // per-field entries are replaced by one entry naming the instrument and the restore
            // action.
            if (bRestoreDefault && !bModifyDefault)
            {
                StringBuilder sbModify = new StringBuilder ();
                sbModify.AppendFormat("{0}:{1}", ResManager.GetStrOrId("IDS_PRINT_INSTRUMENT_TYPE"), ResManager.GetStrOrId(selectedItem.NameIDS));
                sbModify.AppendFormat("[{0}]", ResManager.GetStrOrId("IDS_RESTORE_DEFAULT_CLINICAL_SIGNIFICANCE"));
                modifyDesc.Clear();
                modifyDesc.Add(sbModify.ToString());
                ClientServiceOP.Instance.LogService.RecordUserOtherLog(ResManager.GetStrOrId("IDS_REPORT_EXPLAIN"), string.Join("; ", modifyDesc));
            }
            else if (modifyDesc.Count > 0)
            {
                foreach (string str in modifyDesc)
                {
                    ClientServiceOP.Instance.LogService.RecordUserOtherLog(ResManager.GetStrOrId("IDS_REPORT_EXPLAIN"), str);
                }
            }
            // The update is sent whether or not anything was logged, and its result decides
            // whether CanLeave lets the user go.
            return ClientServiceOP.Instance.ReportExplainManagementService.UpdateReportExplainInfo(infoSelectedInstrument, infoSelectedInstrument.InstrumentType);
        }
    }
}
