/*
 * Collects advanced sample-search criteria in a modal dialog and, on confirmation, packs them into
 * a DBQueryCondition exposed through Conditon before setting DialogResult to OK. The constructor
 * fixes the layout, defaults the date range to the last seven days, loads instrument serials and
 * the user's flag search history, and OnLoad then fills shortcut lists and adjusts the report-type
 * row. Parameter conditions live as ParamQueryCondition objects in the Tag of each grid row: the
 * add button rebuilds the rows via FreshList, and the cell handler writes edits back into those
 * same objects, which CollectParamConditon later reads. The flag expression is edited only through
 * the flag-rule and history dialogs, and OnSureClick validates dates, time span, parameters and
 * flags in that order before building the condition.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Quavito.Hematology.ClientCommonTypes;
using Quavito.Hematology.Logger;
using Quavito.Hematology.PublicControls;
using Quavito.Hematology.Utility;
using Quavito.Hematology.ConfigService;
using LabXpertDmuClient.Properties;
using System.Linq.Expressions;
using System.Text;

using Quavito.Hematology.CommonTypes;
namespace LabXpertDmuClient
{
    using Quavito.Hematology.LabXpertServices;
    public partial class AdvanceSearchForm : MRFormFoundation
    {
        /// <summary>
        /// Maximum inclusive day span allowed when parameter or flag conditions are present; the
        /// constructor also uses it to choose the default start date.
        /// </summary>
        private const int ParamAndFlagQueryTimeSpan = 7;//参数或者Flag搜索的最大时间跨度为7天

        /// <summary>
        /// Flag search history fetched once in the constructor; UpdateSearchHistory sends new
        /// entries to the service without adding them here, so the history dialog only shows what
        /// was loaded when the form opened.
        /// </summary>
        private List<AdvanceSearchHistoryDto> searchHistory = new List<AdvanceSearchHistoryDto>();

        public AdvanceSearchForm()
        {
            InitializeComponent();

            // Column widths and visibility are set before the rest of the form is prepared, since
            // later layout depends on the table's column styles.
            SetLastNamePos();

            AdjustControls();

            // The default range is seven calendar days ending today: with a limit of 7, start is
            // today minus 6 days, so Days + 1 in IsTimeSpanValid equals exactly 7 and passes.
            endDateTimePicker.Value = DateTimeHelper.Now.Date;
            startDateTimePicker.Value = endDateTimePicker.Value.Date.AddDays(-(ParamAndFlagQueryTimeSpan - 1));

            this.ivdFilterControl.SetIvds(ClientServiceOP.Instance.ServerConfigService.GetAllIvdSerialNos());

            // 最大长度限制
            cmbDepartment.MaxLength = 50;
            // These limits override the MaxLength values set in InitializeComponent, so they are
            // the ones in effect at runtime.
            tbSampleID.MaxLength = 20;
            tbSeriousNum.MaxLength = 20;
            tbPatientName.MaxLength = 20;
            tbChartNo.MaxLength = 26;
            tbAnimalType.MaxLength = 20;
            tbOwnerName.MaxLength = 20;
            tbTester.MaxLength = 20;
            tbAuditer.MaxLength = 20;
            tbSender.MaxLength = 20;
            tbDiagnosis.MaxLength = 300;
            tbRemark.MaxLength = 120;


            // A null result from the service is replaced with an empty array so the list
            // constructor and the history button's loop never see null.
            searchHistory = new List<AdvanceSearchHistoryDto>(
                    ClientServiceOP.Instance.SampleManagerService.PrepareUserAdvanceSearchHistory() ??
                    new AdvanceSearchHistoryDto[0]);

            // Tags must be set here because GetCheckReportTypes casts each checkbox's Tag to
            // ReportType; a checkbox without a Tag would break that cast.
            InitialCheckBox();
        }
        /// <summary>
        /// Null until the user confirms with valid input; it is assigned only in OnSureClick.
        /// </summary>
        public DBQueryCondition Conditon { get; set; }

        /// <summary>
        /// Replaces the placeholder designer captions with localized strings; it runs
        /// base.LoadCtrlsText first and then overwrites individual labels, headers and buttons.
        /// </summary>
        public override void LoadCtrlsText()
        {
            base.LoadCtrlsText();
            this.Text = ResManager.GetString("IDS_MENU_ADVANCED_SEARCH");
            lblSampleDate.Text = ResManager.GetStrOrId("IDS_SAMPLE_INFO_TEST_DATE");
            lblSampleID.Text = ResManager.GetStrOrId("IDS_TITLE_SAMPLEID");
            lblChartNo.Text = ResManager.GetStrOrId("IDS_SAMPLE_INFO_MEDICAL_RECCORD_NO");
            lblPatientName.Text = ResManager.GetStrOrId("IDS_PATIENTINFO_FIRST_NAME");
            lbLastName.Text = ResManager.GetStrOrId("IDS_PATIENTINFO_LAST_NAME");
            lblDepartment.Text = ResManager.GetStrOrId("IDS_TITLE_DEPARTMENT");
            lblSender.Text = ResManager.GetStrOrId("IDS_SAMPLE_INFO_DILIVER_DOCTOR");
            lblTester.Text = ResManager.GetStrOrId("IDS_SAMPLE_INFO_OPERATE_DOCTOR");
            lblAuditer.Text = ResManager.GetStrOrId("IDS_SAMPLE_INFO_VALIDATE_DOCTOR");
            lblDiagnosis.Text = ResManager.GetStrOrId("IDS_SAMPLE_INFO_DIAGNOSIS");
            lblRemark.Text = ResManager.GetStrOrId("IDS_REMARK");
            btnSure.Text = ResManager.GetString("IDS_OK");
            ckbResearchSample.Text = ResManager.GetStrOrId("IDS_RESEARCHINFO_RESEARCHSAMPLE");
            lblSeriousNumber.Text = ResManager.GetStrOrId("IDS_LIST_LISNO");
            lblInstruments.Text = ResManager.GetStrOrId("IDS_ADVANCE_SEARCH_FILTER_INSTRUMENT");
            gboxParamSet.Text = ResManager.GetStrOrId("IDS_ADVANCE_QUERY_PARAM_CONDITION");
            colParam.HeaderText = ResManager.GetStrOrId("IDS_TITLE_PARAMETER");
            colLowerLimit.HeaderText = ResManager.GetStrOrId("IDS_SET_LOWER_LIMIT");
            colUpperLimit.HeaderText = ResManager.GetStrOrId("IDS_SET_UPPER_LIMIT");
            colRelated.HeaderText = ResManager.GetStrOrId("IDS_ADVANCE_QUERY_RELATION");
            btnAddParam.Text = ResManager.GetStrOrId("IDS_SET_SELECT");
            btnDeleteParam.Text = ResManager.GetStrOrId("IDS_DELETE");
            mrCheckBoxBR.Text = ResManager.GetStrOrId("IDS_BLOOD_TYPE_TITLE");
            mrCheckBoxHbA1c.Text = ResManager.GetStrOrId("IDS_STATE_HBA1C");
            grbxFlag.Text = ResManager.GetStrOrId("IDS_ADVANCE_FLAG_CONDITION");
            btnFlagSet.Text = ResManager.GetStrOrId("IDS_SET");
            btnFlagHistory.Text = ResManager.GetStrOrId("IDS_SAMPLE_HISTORY");
            lblPrompt.Text = ResManager.GetStrOrId("IDS_ADVANCE_FLAG_CONDITION_EXECUTE_PROMPT");
            lblAnimalType.Text = ResManager.GetStrOrId("IDS_ANIMAL_TYPE");
            lblOwnerName.Text = ResManager.GetStrOrId("IDS_OWNER_NAME");
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Computed once and passed to both layout steps so the row height and the checkbox
            // state agree.
            bool isConnectA1CInstrument = UIHelper.IsConnectA1CInstrument();

            //设置开放式下拉框的数据源
            FillShortcutItems();

            InitRelatedColumnItems();

            ReLayoutReportTypeRow(isConnectA1CInstrument);

            // Runs after the constructor's InitialCheckBox, so its choice for the HbA1c box is the
            // one the user sees.
            SetReportTypeCheckBox(isConnectA1CInstrument);
        }

        /// <summary>
        /// Blood routine is always checked; HbA1c is checked only when an A1C instrument is
        /// connected, otherwise it is cleared so it does not filter results or limit the parameter
        /// and flag lists.
        /// </summary>
        private void SetReportTypeCheckBox(bool isConnectA1CInstrument)
        {
            if (!isConnectA1CInstrument)
            {
                mrCheckBoxBR.Checked = true;
                mrCheckBoxHbA1c.Checked = false;
            }
            else
            {
                mrCheckBoxBR.Checked = true;
                mrCheckBoxHbA1c.Checked = true;
            }
        }
        /// <summary>
        /// Hides or shows the table row holding the report-type checkboxes by setting that row
        /// style's height to 0 or to 9.81.
        /// </summary>
        private void ReLayoutReportTypeRow(bool isConnectA1CInstrument)
        {
            this.mainTbl.SuspendLayout();
            try
            {
                int currRow = this.mainTbl.GetRow(this.mrTableLayoutReportTypes);
                // GetRow returns -1 when the panel is not in the table; returning inside try still
                // runs the finally block, so ResumeLayout is never skipped.
                if (currRow < 0)
                    return;
                if (!isConnectA1CInstrument)
                {
                    mainTbl.RowStyles[currRow].Height = 0;
                }
                else
                {
                    mainTbl.RowStyles[currRow].Height = 9.81f;
                }
            }
            finally
            {
                this.mainTbl.ResumeLayout();
            }
        }

        /// <summary>
        /// Binds each checkbox to the ReportType it stands for and checks both as a starting state.
        /// </summary>
        private void InitialCheckBox()
        {
            mrCheckBoxBR.Tag = ReportType.BloodRoutine;
            mrCheckBoxHbA1c.Tag = ReportType.HbA1c;
            //每次提示都全选
            mrCheckBoxBR.Checked = true;
            mrCheckBoxHbA1c.Checked = true;
        }

        /// <summary>
        /// Both branches hide the last-name field; they differ only in column widths. Columns 1, 2,
        /// 4 and 6 are percent-sized in the designer, so the values are percentages: Chinese keeps
        /// the designer's 21/29, other languages widen the label column to 24, narrow the input
        /// column to 26 and set columns 4 and 6 to 12.
        /// </summary>
        private void SetLastNamePos()
        {
            EnvironmentConfig config = ConfigProvider.ReadConfig<EnvironmentConfig>();
            if (config.CurrLanguage == MRLanguageType.Chinese)
            {
                lbLastName.Visible = false;
                tbLastName.Visible = false;
                mainTbl.ColumnStyles[1].Width = 21;
                mainTbl.ColumnStyles[2].Width = 29;

            }
            else
            {
                lbLastName.Visible = false;
                tbLastName.Visible = false;
                mainTbl.ColumnStyles[1].Width = 24;
                mainTbl.ColumnStyles[2].Width = 26;
                mainTbl.ColumnStyles[4].Width = 12;
                mainTbl.ColumnStyles[6].Width = 12;
            }
        }
        /// <summary>
        /// Row 2 holds the research-sample checkbox, so setting its height to 0 removes the empty
        /// gap left when the checkbox is hidden.
        /// </summary>
        private void AdjustControls()
        {
            ckbResearchSample.Visible = false;
            mainTbl.RowStyles[2].Height = 0;
            lblDepartment.Visible = false;
            cmbDepartment.Visible = false;
        }

        /// <summary>
        /// Binds configured shortcut tables to the sender, diagnosis, department and remark inputs;
        /// any field without an entry in ShortcutCfg is simply left without shortcut data.
        /// </summary>
        private void FillShortcutItems()
        {
            try
            {
                if (ShortcutModel.Instance.ShortcutCfg.ContainsKey(ShortcutField.Sender))
                {
                    DataTable dt = ShortcutModel.Instance.ShortcutCfg[ShortcutField.Sender];

                    UIHelper.SetMRControlShortcutData(tbSender, dt, ShortcutModel.Instance.ShortcutDataTableDisplayCol, ShortcutModel.Instance.ShortcutDataTableCols);
                }
                if (ShortcutModel.Instance.ShortcutCfg.ContainsKey(ShortcutField.Diagnosis))
                {
                    DataTable dt = ShortcutModel.Instance.ShortcutCfg[ShortcutField.Diagnosis];

                    UIHelper.SetMRControlShortcutData(tbDiagnosis, dt, ShortcutModel.Instance.ShortcutDataTableDisplayCol, ShortcutModel.Instance.ShortcutDataTableCols);
                }
                if (ShortcutModel.Instance.ShortcutCfg.ContainsKey(ShortcutField.Department))
                {
                    DataTable dt = ShortcutModel.Instance.ShortcutCfg[ShortcutField.Department];

                    UIHelper.SetMRControlShortcutData(cmbDepartment, dt, ShortcutModel.Instance.ShortcutDataTableDisplayCol, ShortcutModel.Instance.ShortcutDataTableCols);
                }

                if (ShortcutModel.Instance.ShortcutCfg.ContainsKey(ShortcutField.Remark))
                {
                    DataTable dt = ShortcutModel.Instance.ShortcutCfg[ShortcutField.Remark];

                    UIHelper.SetMRControlShortcutData(tbRemark, dt, ShortcutModel.Instance.ShortcutDataTableDisplayCol, ShortcutModel.Instance.ShortcutDataTableCols);
                }
            }
            catch (Exception ex)
            {
                // Failures are logged and swallowed so the dialog still opens without shortcuts;
                // only exceptions ExceptionHelper classifies as critical are rethrown.
                ExceptionLogger.RecordInfo(ex);

                if (ExceptionHelper.IsCritialException(ex))
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// Validation stops at the first failure and leaves the dialog open, so Conditon stays
        /// unchanged and DialogResult is not set.
        /// </summary>
        private void OnSureClick(object sender, EventArgs e)
        {
            if (startDateTimePicker.Value > endDateTimePicker.Value)
            {
                MRMsgTipsHelp.Instance.ShowTips(startDateTimePicker, ResManager.GetString("IDS_INVALID_INPUT"));
                return;
            }

            // Collected before the span check because an empty parameter list and an empty flag
            // expression together exempt the search from the seven-day limit.
            List<ParamQueryCondition> paramConditon = CollectParamConditon();

            // Example: 1st to 8th gives 7 days, 7 + 1 = 8 > 7, so it is rejected when parameters
            // or a flag expression exist; without either, any ordered range is accepted.
            if ((paramConditon.Count > 0 || !string.IsNullOrEmpty(GetFlagExpressionText())) && !IsTimeSpanValid(ParamAndFlagQueryTimeSpan))
            {
                MRMsgTipsHelp.Instance.ShowTips(startDateTimePicker, ResManager.GetString("IDS_INVALID_INPUT"));
                return;
            }

            if (!ValidateParamQueryCondition(paramConditon))
            {
                return;
            }

            if (!ValidateFlagQueryCondition())
            {
                return;
            }

            // Every text field is trimmed, so whitespace-only input arrives as an empty string;
            // hidden controls such as the department box and last-name box still contribute their
            // text.
            Conditon = new DBQueryCondition()
            {
                StartDateTime = startDateTimePicker.Value,
                EndDateTime = endDateTimePicker.Value,
                Department = cmbDepartment.Text.Trim(),
                Remark = tbRemark.Text.Trim(),
                Auditer = tbAuditer.Text.Trim(),
                Diagnosis = tbDiagnosis.Text.Trim(),
                PatientID = tbChartNo.Text.Trim(),
                PatientName = tbPatientName.Text.Trim(),
                SampleID = tbSampleID.Text.Trim(),
                Submiter = tbSender.Text.Trim(),
                Tester = tbTester.Text.Trim(),
                IsResearchSample = ckbResearchSample.Checked,
                State = DBQueryCondition.GetDefaultQueryConditionSampleStates(),
                PatientLastName = tbLastName.Text.Trim(),
                SerialNumber = tbSeriousNum.Text.Trim(),
                FilterIvds = new List<string>(ivdFilterControl.SelectedIvds),
                ParamConditon = paramConditon.ToArray(),
                IsFamilyNameFirst = UIHelper.IsFamilyNameFirst(),
                ReportTypes = new List<ReportType>(GetCheckReportTypes()),
                InnerFlagAlarmExpression = RuleCtrDataTanslater.FlagRuleToTrans(this.GetFlagExpressionText()),
                AnimalType = tbAnimalType.Text.Trim(),
                OwnerName = tbOwnerName.Text.Trim()
            };

            // History is recorded only after all validation passed, so rejected searches never
            // reach the service.
            UpdateSearchHistory(Conditon);

            // Setting DialogResult on a modally shown form closes it and returns OK to the caller,
            // which then reads Conditon.
            DialogResult = DialogResult.OK;
        }

        private String GetFlagExpressionText()
        {
            // Returns the trimmed text or an empty string; callers use IsNullOrEmpty on it to
            // decide whether a flag condition exists.
            return this.tbxFlagExpression.Text == null ? string.Empty : this.tbxFlagExpression.Text.Trim();
        }

        private void UpdateSearchHistory(DBQueryCondition condition)
        {
            if (null == condition)
                return;

            // Only a non-empty translated flag expression is sent, so searches without flag
            // conditions leave the history untouched.
            string flagTransExpression = condition.InnerFlagAlarmExpression;

            if (!string.IsNullOrEmpty(flagTransExpression))
            {
                ClientServiceOP.Instance.SampleManagerService.UpdateUserFlagSearchHistory(new AdvanceSearchHistoryDto()
                    { SearchFlagHistory = flagTransExpression });
            }
        }

        /// <summary>
        /// Walks the report-type panel and returns the Tag of each checked MRCheckBox, in the order
        /// of the panel's Controls collection; with nothing checked it returns an empty array.
        /// </summary>
        private ReportType[] GetCheckReportTypes()
        {
            List<ReportType> reportTypes = new List<ReportType>();
            foreach (Control c in mrTableLayoutReportTypes.Controls)
            {
                MRCheckBox checkbox = c as MRCheckBox;
                if (null != checkbox)
                {
                    if (checkbox.Checked)
                    {
                        reportTypes.Add((ReportType)checkbox.Tag);
                    }
                }
            }
            return reportTypes.ToArray();
        }

        /// <summary>
        /// With no box checked, all valid report types are used instead. The final filter keeps
        /// only types in SampleModelDto.ValidReportTypes and returns them in that list's order,
        /// dropping any checked type not in it.
        /// </summary>
        private ReportType[] GetValidCheckedReportTypes()
        {
            ReportType[] checkedReportTypes = GetCheckReportTypes();
            checkedReportTypes = checkedReportTypes == null || checkedReportTypes.Length <= 0 ? SampleModelDto.ValidReportTypes.ToArray() : checkedReportTypes;

            return SampleModelDto.ValidReportTypes.Where(t => checkedReportTypes.Contains(t)).ToArray();
        }

        /// <summary>
        /// 判断参数和Flag的查询时间跨度是否合法
        /// </summary>
        /// <returns></returns>
        private bool IsTimeSpanValid(int timeSpanLimit)
        {
            // Duration makes the span absolute, and TimeSpan.Days drops partial days, so the count
            // of calendar days covered is Days + 1.
            TimeSpan timeSpan = (endDateTimePicker.Value - startDateTimePicker.Value).Duration();
            if (timeSpan.Days + 1 > timeSpanLimit)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// An empty expression always passes; otherwise it is translated and checked against the
        /// checked report types, and the returned message resource id is shown on the flag text
        /// box.
        /// </summary>
        private bool ValidateFlagQueryCondition()
        {
            String flagExpForUiView = this.GetFlagExpressionText();

            if (string.IsNullOrEmpty(flagExpForUiView))
            {
                return true;
            }

            string flagExp = RuleCtrDataTanslater.FlagRuleToTrans(flagExpForUiView);

            ReportType[] checkedReportTypes = this.GetValidCheckedReportTypes();

            string messageResId = string.Empty;
            bool isValidFlagCondition = DBQueryConditionHelper.Instance.CheckFlagReportTypeContitionValid(flagExp, checkedReportTypes, out messageResId);

            if (!isValidFlagCondition)
            {
                MRMsgTipsHelp.Instance.ShowTips(this.tbxFlagExpression, messageResId);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Row i of the grid matches condition i because CollectParamConditon reads rows in order,
        /// which lets each error tip point at the right cell.
        /// </summary>
        private bool ValidateParamQueryCondition(List<ParamQueryCondition> paramconditions)
        {
            if (paramconditions.Count <= 0)
                return true;
            for (int i = 0; i < paramconditions.Count; i++)
            {
                // Lower greater than upper is an error only when both limits are non-negative; a
                // negative limit is treated as unset here and in FreshList. Example: lower 10,
                // upper 5 is rejected; lower unset, upper 5 passes.
                if (FloatCompare.FmtCompare(paramconditions[i].LowerLimit, 0, 5) >= 0 && FloatCompare.FmtCompare(paramconditions[i].UpperLimit, 0, 5) >= 0 &&
                    FloatCompare.FmtCompare(paramconditions[i].LowerLimit, paramconditions[i].UpperLimit, 5) > 0)
                {
                    mrDgvParamSet[colUpperLimit.Index, i].Selected = true;
                    MRMsgTipsHelp.Instance.ShowTips(mrDgvParamSet, colUpperLimit.Index, i, "IDS_SET_NOTE_LIMIT_ERR");
                    return false;
                }
                // A row with both limits unset constrains nothing and is flagged on its parameter
                // cell.
                if (FloatCompare.FmtCompare(paramconditions[i].LowerLimit, 0.0F, 5) < 0 &&
                    FloatCompare.FmtCompare(paramconditions[i].UpperLimit, 0.0F, 5) < 0)
                {
                    mrDgvParamSet[colParam.Index, i].Selected = true;
                    MRMsgTipsHelp.Instance.ShowTips(mrDgvParamSet, colParam.Index, i, "IDS_ADVANCE_QUERY_LOW_UP_LIMIT_EMPTY");
                    return false;
                }
                // Every row except the last must say how it joins the next one; the last row may
                // leave Related empty.
                if (i != paramconditions.Count - 1 && string.IsNullOrEmpty(paramconditions[i].Related))
                {
                    mrDgvParamSet[colRelated.Index, i].Selected = true;
                    MRMsgTipsHelp.Instance.ShowTips(mrDgvParamSet, colRelated.Index, i, "IDS_SET_CANNOT_EMPTY");
                    return false;
                }
            }
            return true;
        }

        private void InitRelatedColumnItems()
        {
            colRelated.Items.Clear();
            // The empty first item lets the last row carry no relation, matching the rule in
            // ValidateParamQueryCondition.
            colRelated.Items.AddRange("", "AND", "OR");
        }

        private void OnBtnDeleteParamClick(object sender, EventArgs e)
        {
            if (mrDgvParamSet.Rows.Count > 0 && mrDgvParamSet.SelectedRows.Count > 0)
            {
                // MultiSelect is off and rows are fully selected, so at most one row is selected
                // and only that row is removed along with its Tag condition.
                mrDgvParamSet.Rows.Remove(mrDgvParamSet.SelectedRows[0]);
            }
        }

        private List<ParamQueryCondition> CollectParamConditon()
        {
            List<ParamQueryCondition> paramCondition = new List<ParamQueryCondition>();
            if (mrDgvParamSet.Rows.Count <= 0)
                return paramCondition;
            for (int i = 0; i < mrDgvParamSet.Rows.Count; i++)
            {
                // Returns the Tag objects themselves, not copies, so edits made through
                // OnDgvCellValueChanged are already in them.
                paramCondition.Add((ParamQueryCondition)mrDgvParamSet.Rows[i].Tag);
            }
            return paramCondition;
        }

        /// <summary>
        /// Rebuilds the grid from the given conditions, showing negative limits as empty cells and
        /// storing each condition in its row's Tag.
        /// </summary>
        private void FreshList(List<ParamQueryCondition> paramconditons)
        {
            // The handler is detached while rows are rebuilt so it cannot write back into
            // conditions mid-rebuild; the finally block reattaches it. The handler is attached
            // nowhere else in this class, so it first becomes active after the first FreshList
            // call.
            mrDgvParamSet.CellValueChanged -= OnDgvCellValueChanged;
            try
            {
                mrDgvParamSet.Rows.Clear();

                foreach (var cond in paramconditons)
                {
                    int rowIndex = mrDgvParamSet.Rows.Add(
                    DataDictionary.GetParamNameExtension(cond.Param),
                    cond.LowerLimit < 0 ? null : cond.LowerLimit.ToString(System.Globalization.CultureInfo.CurrentCulture),
                    cond.UpperLimit < 0 ? null : cond.UpperLimit.ToString(System.Globalization.CultureInfo.CurrentCulture),
                    cond.Related);
                    mrDgvParamSet.Rows[rowIndex].Tag = cond;
                }
            }
            finally
            {
                mrDgvParamSet.CellValueChanged += OnDgvCellValueChanged;
            }
        }

        /// <summary>
        /// Keeps the row's Tag condition in sync with edits to the limit and relation cells; the
        /// parameter column is read-only and ignored.
        /// </summary>
        void OnDgvCellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex < 0 || e.ColumnIndex < 0 || e.RowIndex >= mrDgvParamSet.RowCount)
            {
                return;
            }

            var cell = mrDgvParamSet[e.ColumnIndex, e.RowIndex];
            if (null == cell)
            {
                return;
            }
            var paramCondition = (ParamQueryCondition)mrDgvParamSet.Rows[e.RowIndex].Tag;
            if (null == paramCondition)
            {
                return;
            }
            if (e.ColumnIndex == colLowerLimit.Index)
            {
                float limit = 0;
                // Parsing uses the current culture to match how FreshList formats limits; null or
                // unparsable text resets the limit to EmptyParamValue, i.e. unset.
                paramCondition.LowerLimit = cell.Value != null && float.TryParse(cell.Value.ToString(), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.CurrentCulture, out limit) ? limit : (float)DictionaryServiceOP.ParamConstValues.EmptyParamValue;
            }
            else if (e.ColumnIndex == colUpperLimit.Index)
            {
                float limit = 0;
                paramCondition.UpperLimit = cell.Value != null && float.TryParse(cell.Value.ToString(), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.CurrentCulture, out limit) ? limit : (float)DictionaryServiceOP.ParamConstValues.EmptyParamValue;
            }
            else if (e.ColumnIndex ==  colRelated.Index)
            {
                paramCondition.Related = cell.Value != null ? cell.Value.ToString() : string.Empty;
            }
        }

        /// <summary>
        /// Places the parameter selector directly to the right of this form at the same top edge,
        /// then shifts both left if the selector would cross the primary screen's right edge with a
        /// 10-pixel margin.
        /// </summary>
        private void FitAllParamSelectFormPosition(AllParamSelect allParamSelectFrm)
        {
            int margin = 10;

            Rectangle screenInfo = Screen.PrimaryScreen.Bounds;

            Rectangle paramSelectBounds = this.Bounds;

            Rectangle allParamSelectFormNewBounds = new Rectangle(
                paramSelectBounds.Right,
                paramSelectBounds.Top,
                allParamSelectFrm.Width,
                allParamSelectFrm.Height);

            bool isOverRightBorderAfterMove = allParamSelectFormNewBounds.Right + margin > screenInfo.Right;
            // Example: screen right 1920, this form's right 1874, selector width 300 gives
            // selector right 2174; 2174 + 10 > 1920, so offsetX = 1920 - 2174 - 10 = -264 and the
            // selector ends at 1910.
            int offsetX = isOverRightBorderAfterMove ? screenInfo.Right - allParamSelectFormNewBounds.Right - margin : 0;
            allParamSelectFormNewBounds.Offset(offsetX, 0);
            paramSelectBounds.Offset(offsetX, 0);

            // If that shift pushed this form past the left edge, only this form is moved back to X
            // = 10; the selector keeps its shifted position.
            bool isOverLeftBorderAfterMove = paramSelectBounds.X < 0;
            int offsetParamSelectFormX = isOverLeftBorderAfterMove ? -paramSelectBounds.Left + margin : 0;
            paramSelectBounds.Offset(offsetParamSelectFormX, 0);

            this.Bounds = paramSelectBounds;
            allParamSelectFrm.Bounds = allParamSelectFormNewBounds;
        }

        /// <summary>
        /// Opens the parameter selector with the current parameters pre-selected and, on OK,
        /// rebuilds the grid in the order of the new selection.
        /// </summary>
        private void OnBtnAddParamClick(object sender, EventArgs e)
        {
            List<string> selecteds = new List<string>();
            List<ParamQueryCondition> paramconditons = CollectParamConditon();
            foreach (var paramcond in paramconditons)
            {
                selecteds.Add(paramcond.Param);
            }
            // Uses the raw checked types, not GetValidCheckedReportTypes, so with no box checked
            // the service receives an empty array.
            ReportType[] checkedReportTypes = GetCheckReportTypes();
            string[][] advancedQuerySupportParams = ClientServiceOP.Instance.SampleManagerService.GetAdvanceQuerySupportParams(checkedReportTypes);
            List<string[]> allParams = advancedQuerySupportParams == null ? new List<string[]>() : advancedQuerySupportParams.ToList();
            using (AllParamSelect allParamSelectFrm = new AllParamSelect(allParams))
            {
                // Fixing both minimum and maximum size locks the selector's height to this form's
                // client height while keeping its own width.
                allParamSelectFrm.MaximumSize = new Size(allParamSelectFrm.Width, ClientSize.Height);
                allParamSelectFrm.MinimumSize = new Size(allParamSelectFrm.Width, ClientSize.Height);
                allParamSelectFrm.SetSelections(selecteds);

                FitAllParamSelectFormPosition(allParamSelectFrm);

                if (DialogResult.OK == allParamSelectFrm.ShowDialog())
                {
                    List<ParamQueryCondition> paramconditions = new List<ParamQueryCondition>();
                    List<string> newselecteds = allParamSelectFrm.GetSelections();
                    float limit = (float)DictionaryServiceOP.ParamConstValues.EmptyParamValue;
                    foreach (var newselected in newselecteds)
                    {
                        // Parameters already in the grid keep their existing condition object with
                        // its limits and relation; newly chosen ones start with unset limits and
                        // no relation, and deselected ones are dropped.
                        ParamQueryCondition paramCondition = paramconditons.Find(t => t.Param == newselected);
                        if (null == paramCondition)
                        {
                            paramconditions.Add(new ParamQueryCondition()
                            {
                                Param = newselected,
                                LowerLimit = limit,
                                UpperLimit = limit,
                                Related = string.Empty,
                            });
                        }
                        else
                        {
                            paramconditions.Add(paramCondition);
                        }

                    }
                    FreshList(paramconditions);
                }
            }
        }

        private void OnBtnFlagSetClick(object sender, EventArgs e)
        {
            ReportType[] checkedReportTypes = GetValidCheckedReportTypes();

            // A null flag list from the service cancels the action without opening the rule
            // editor.
            AbnormalAlert[] advancedQuerySupportFlags = ClientServiceOP.Instance.SampleManagerService.GetAbnormalAlertByReportType(checkedReportTypes);
            if (null == advancedQuerySupportFlags)
                return;

            using (var advanceFlagRuleForm = new FlagRuleForm(advancedQuerySupportFlags.ToList()))
            {
                // The editor starts from the current expression and its result replaces the text
                // box only when confirmed with OK.
                advanceFlagRuleForm.RuleCtrFlagViewExp = GetFlagExpressionText();
                if (advanceFlagRuleForm.ShowDialog(this) == DialogResult.OK)
                {
                    tbxFlagExpression.Text = advanceFlagRuleForm.RuleCtrFlagViewExp;
                }
            }
        }

        /// <summary>
        /// 显示高级搜索的组合flag历史数据，可进行选择
        /// </summary>
        private void OnBtnHistoryClick(object sender, EventArgs e)
        {
            List<string> advanceFlagHistoryList = new List<string>();

            foreach (var searchHistoryItem in this.searchHistory)
            {
                // Empty history entries are skipped so the history form lists only real
                // expressions.
                if (!string.IsNullOrEmpty(searchHistoryItem.SearchFlagHistory))
                    advanceFlagHistoryList.Add(searchHistoryItem.SearchFlagHistory);
            }

            using (var displayAdvanceFlagSearchHistoryForm = new AdvanceFlagSearchHistoryForm(advanceFlagHistoryList))
            {
                if (displayAdvanceFlagSearchHistoryForm.ShowDialog(this) == DialogResult.OK)
                {
                    // A confirmed dialog with no selection leaves the current expression
                    // unchanged.
                    if (!string.IsNullOrEmpty(displayAdvanceFlagSearchHistoryForm.SelectedHistoryFlagExp))
                    {
                        tbxFlagExpression.Text = displayAdvanceFlagSearchHistoryForm.SelectedHistoryFlagExp;
                    }
                }
            }
        }
    }
}
