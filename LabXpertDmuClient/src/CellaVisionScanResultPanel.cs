/*
 * Shows one sample's third-party scan result next to the instrument's own parameter results.
 * SetModel subscribes to the view model's ViewModelChanged, and ReFreshData is the one refresh
 * path; it runs from SetModel, from OnEnter, and on model changes while the panel is active.
 * ReFreshData either clears every section or fills them in a fixed order: parameter grid, flags,
 * WBC, RBC, platelets, patient/sign info, then remarks. Each result grid's Tag holds a bool for
 * "confirmed". A confirmed section is left with no rows, and OnDgvPaint draws the confirmation
 * text over that grid instead.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Quavito.Hematology.PublicControls;
using Quavito.Hematology.Utility;
using CollectionAdditory = Quavito.Hematology.Utility.CollectionAdditory;

using Quavito.Hematology.Applications;
using Quavito.Hematology.CommonTypes;
namespace LabXpertDmuClient
{
    using Quavito.Hematology.LabXpertServices;
    public partial class CellaVisionScanResultPanel : ModulePanel
    {
        #region 私有变量

        /// <summary>
        /// Current view model. A null value means nothing is shown. Its ViewModelChanged event is
        /// subscribed only while it is held here.
        /// </summary>
        private ISampleViewModel sampleModel;
        /// <summary>
        /// Static fields are resolved once, when the type is first used. This text is not reloaded
        /// by LoadCtrlsText.
        /// </summary>
        private static string ConfirmFlag = ResManager.GetStrOrId("IDS_CV_RESULT_CONFIRMED");
        private static Font ConfirmedFont = ThemeManager.Instance.ContentFont;
        private static Color ConfirmColor = LabXpertColorTable.Instance.OperatorForeColorDark;
        /// <summary>
        /// Placeholder shown wherever a count, percentage or concentration is missing.
        /// </summary>
        private static string EmptyValue = "-";
        /// <summary>
        /// RBC morphology degree shown when the flag is null or is not a key of MophologyDegreeMap.
        /// </summary>
        private static string MophologyNormalDegree = "0";
        /// <summary>
        /// Maps morphology flags to displayed degrees. For example, "2+" shows "2", while "4+" or
        /// an empty flag falls back to "0".
        /// </summary>
        private static Dictionary<string, string> MophologyDegreeMap = CollectionAdditory.CreateDictionary<string, string>(
            "1+", "1",
            "2+", "2",
            "3+", "3");

        #endregion

        #region 构造函数

        public CellaVisionScanResultPanel()
        {
            InitializeComponent();
        }

        #endregion

        #region 属性

        /// <summary>
        /// Report list passed both to GetCurrentParameters and to UIHelper.UpdateAlert, so the
        /// parameter grid and the flag box use the same reports.
        /// </summary>
        private List<ReportType> Reports
        {
            get { return SimpleReportOperateTarget.BloodRoutine.Reports; }
        }

        #endregion

        #region 公有方法

        /// <summary>
        /// 加载控件的显示名称
        /// </summary>
        public override void LoadCtrlsText()
        {
            // The not-classed count and percent headers are reset to "-" here. Those headers carry
            // data values written by RefreshScanWbcParamResult, so calling this after a refresh
            // blanks them until the next refresh.
            base.LoadCtrlsText();

            tcParamResult.Title = ResManager.GetStrOrId("IDS_TITLE_PARAM_RESULT");
            expandBoxFlag.Title = ResManager.GetStrOrId("IDS_TITLE_FLAG");

            colWhiteCell.HeaderText = ResManager.GetStrOrId("IDS_CV_TYPE_WBC");
            colWhiteCellCount.HeaderText = ResManager.GetStrOrId("IDS_TITLE_COUNT");
            colWhiteCellPercent.HeaderText = ResManager.GetStrOrId("IDS_TITLE_PERCENT");

            colNonWhiteCell.HeaderText = ResManager.GetStrOrId("IDS_NON_WHITE_CELLS");
            colNonWhiteCellCount.HeaderText = ResManager.GetStrOrId("IDS_TITLE_COUNT");
            colNonWhiteCellPercent.HeaderText = ResManager.GetStrOrId("IDS_TITLE_PERCENT");

            colNotClassed.HeaderText = ResManager.GetStrOrId("IDS_CV_PARAM_WBC_NOT_CLASSED");
            colNotClassedCount.HeaderText = EmptyValue;
            colNotClassedPercent.HeaderText = EmptyValue;

            colRedCell.HeaderText = ResManager.GetStrOrId("IDS_SCAN_RBC");
            colRedCellCount.HeaderText = ResManager.GetStrOrId("IDS_CV_RBC_MORPHOLOGY_LEVEL");

            colPlt.HeaderText = ResManager.GetStrOrId("IDS_SCAN_PLT");

            tcOther.Title = ResManager.GetStrOrId("IDS_COMMON_OTHER");
            expandBoxRemark.Title = ResManager.GetStrOrId("IDS_REMARK");
        }

        /// <summary>
        /// Unsubscribes from the old model before switching, so its events no longer refresh this
        /// panel. Passing the same model again ends with one subscription, not two. A null model is
        /// accepted, and ReFreshData then clears the display.
        /// </summary>
        public void SetModel(ISampleViewModel model)
        {
            if (sampleModel != null)
            {
                sampleModel.ViewModelChanged -= OnSampleModelChanged;
            }

            sampleModel = model;
            if (model != null)
            {
                sampleModel.ViewModelChanged += OnSampleModelChanged;
            }

            ReFreshData();
        }

        #endregion

        #region 私有方法

        /// <summary>
        /// Only the event subscription is dropped. The model reference stays, so a later OnEnter
        /// can still refresh from it.
        /// </summary>
        protected override void OnDetachApp()
        {
            base.OnDetachApp();

            if (sampleModel != null)
            {
                sampleModel.ViewModelChanged -= OnSampleModelChanged;
            }
        }

        /// <summary>
        /// Model changes are ignored while the panel is inactive, so entering the panel refreshes
        /// to catch up on any that were missed.
        /// </summary>
        protected override void OnEnter()
        {
            base.OnEnter();
            ReFreshData();
        }

        private void OnSampleModelChanged(object sender, EventArgs e)
        {
            if (Isactive)
            {
                ReFreshData();
            }
        }

        /// <summary>
        /// Past the guard, sampleModel and its ViewModel are both non-null.
        /// RefreshInstrumentParamResult relies on this, because it reads sampleModel.ViewModel
        /// without a null check. Invalidate(true) also repaints child grids, so OnDgvPaint redraws
        /// the confirmation text using the Tags just set.
        /// </summary>
        private void ReFreshData()
        {
            SampleModelDto sample = sampleModel == null ? null : sampleModel.ViewModel;
            ThirdPartyScanningTestModel testModel = sample == null ? null : sample.GetThirdPartyScanningTest();
            if (null == testModel || !testModel.IsCellaVisionTest)
            {
                ClearDisplayContent();
                return;
            }

            RefreshInstrumentParamResult();

            UIHelper.UpdateAlert(Reports, expandBoxFlag, sampleModel);

            RefreshScanWbcParamResult(testModel);
            RefreshScanRbcParamResult(testModel);
            RefreshScanPltParamResult(testModel);

            RefreshOtherContent();
            RefreshComments();

            resultTableLayout.Invalidate(true);
        }

        /// <summary>
        /// Resets every section and sets all confirmation Tags to false, so no confirmation text
        /// remains from a previous sample.
        /// </summary>
        private void ClearDisplayContent()
        {
            dgvResult.Rows.Clear();
            expandBoxFlag.Msg = string.Empty;

            ClearWhiteCellDgv();

            dgvRedCell.Rows.Clear();
            dgvPltCell.Rows.Clear();

            tlOther.SetData(null);
            expandBoxRemark.Msg = string.Empty;

            ClearConfirmedTag();
        }

        private void ClearConfirmedTag()
        {
            dgvWhiteCell.Tag = false;
            dgvNonWhiteCell.Tag = false;
            dgvRedCell.Tag = false;
            dgvPltCell.Tag = false;

            resultTableLayout.Invalidate(true);
        }

        /// <summary>
        /// Rows follow the order of DictionaryServiceOP.CellaVisionExpandParams, not the order of
        /// currentParams, and listed names with no matching parameter are skipped. For example, if
        /// the list holds A and B and only B is present, one row is added. A double result uses the
        /// format from ParamResultHelper; any other result uses ToString.
        /// </summary>
        private void RefreshInstrumentParamResult()
        {
            dgvResult.Rows.Clear();

            SampleModelDto sample = sampleModel.ViewModel;
            if (null == sample)
            {
                return;
            }

            ParamModel[] currentParams = sample.GetCurrentParameters(Reports);
            if (null == currentParams || currentParams.Length <= 0)
            {
                return;
            }

            List<string> cvParams = DictionaryServiceOP.CellaVisionExpandParams;
            foreach (string param in cvParams)
            {
                ParamModel paramModel = currentParams.FirstOrDefault(p => p.Name == param);
                if (null != paramModel)
                {
                    string paramName = DataDictionary.GetParamName(paramModel.Name);
                    string format = ParamResultHelper.GetResultFormat(paramModel);
                    string paramValue = paramModel.Result is double ? ((double)paramModel.Result).ToString(format) : paramModel.Result.ToString();
                    dgvResult.Rows.Add(new object[] { paramName, paramValue, paramModel.Unit });
                }
            }
        }

        /// <summary>
        /// The Tag is set before the early return. A confirmed WBC result therefore leaves both
        /// grids empty with the confirmation text painted over them.
        /// </summary>
        private void RefreshScanWbcParamResult(ThirdPartyScanningTestModel testModel)
        {
            this.ClearWhiteCellDgv();

            bool isWbcTest = (testModel != null && null != testModel.WbcData);

            bool isConfit = isWbcTest && testModel.WbcData.IsConfirmedReuslt;
            this.dgvWhiteCell.Tag = isConfit;
            this.dgvNonWhiteCell.Tag = isConfit;
            if (!isWbcTest || isConfit)
            {
                return;
            }

            Dictionary<string, string> cellaVisionParamsIdMap = DictionaryServiceOP.CellaVisionScanParamIdsMap;
            List<string> cellaVisionWbcParams = DictionaryServiceOP.CellaVisionCellCategoryOrder;

            // Only the WBC grid gets a total row, because computeTotal is true here and false for
            // the non-WBC grid.
            UpdateWhiteCellDgv(this.dgvWhiteCell, testModel.WbcData.WbcCategories.ToArray(), cellaVisionParamsIdMap, cellaVisionWbcParams, true);
            UpdateWhiteCellDgv(this.dgvNonWhiteCell, testModel.WbcData.NonWbcCategories.ToArray(), cellaVisionParamsIdMap, cellaVisionWbcParams, false);

            // The not-classed count and percent appear as the column headers of a grid that has no
            // rows. For example, Count 5 and Percentage 12.34 show the headers "5" and "12.3".
            ThirdPartyScanningCellCategoryData notClassedWhiteData = testModel.WbcData.NotClassedCategory;
            this.colNotClassedCount.HeaderText = notClassedWhiteData == null || notClassedWhiteData.Measurement == null ||
                                                 notClassedWhiteData.Measurement.Count == null ? EmptyValue : notClassedWhiteData.Measurement.Count.ToString();
            this.colNotClassedPercent.HeaderText = notClassedWhiteData != null && notClassedWhiteData.Measurement != null &&
                                                   notClassedWhiteData.Measurement.Percentage.HasValue ? notClassedWhiteData.Measurement.Percentage.Value.ToString("F1") : EmptyValue;
        }

        /// <summary>
        /// The header texts must be reset here too, since they hold the values and are not cleared
        /// by Rows.Clear.
        /// </summary>
        private void ClearWhiteCellDgv()
        {
            this.dgvWhiteCell.Rows.Clear();
            this.dgvNonWhiteCell.Rows.Clear();

            this.colNotClassedCount.HeaderText = EmptyValue;
            this.colNotClassedPercent.HeaderText = EmptyValue;
        }

        /// <summary>
        /// Rows follow CellaVisionMophologyTypesOrder, and morphology types not in that list are
        /// not shown. The row name comes from CellaVisionScanRbcMophoParamIdsMap when the type is a
        /// key, otherwise from the raw type, and is then passed to ResManager.GetStrOrId.
        /// </summary>
        private void RefreshScanRbcParamResult(ThirdPartyScanningTestModel testModel)
        {
            this.dgvRedCell.Rows.Clear();

            bool isRbcTest = (testModel != null && null != testModel.RbcData);

            bool isConfit = isRbcTest && testModel.RbcData.IsConfirmedReuslt;
            this.dgvRedCell.Tag = isConfit;
            if (!isRbcTest || isConfit)
            {
                return;
            }

            Dictionary<string, string> cvMophologyParams = DictionaryServiceOP.CellaVisionScanRbcMophoParamIdsMap;
            ThirdPartyScanningMophology[] mophologies = testModel.RbcData.Mophologies.ToArray();
            if (null == mophologies)
            {
                return;
            }

            List<string> cvMophologyParamsOrder = DictionaryServiceOP.CellaVisionMophologyTypesOrder;
            if (null == cvMophologyParamsOrder)
            {
                return;
            }

            foreach (String mophology in cvMophologyParamsOrder)
            {
                ThirdPartyScanningMophology category = mophologies.FirstOrDefault(p => p.Type == mophology);
                if (null != category)
                {
                    // A null flag is checked first, so ContainsKey is never called with null.
                    string degreeStr = category.Flag == null || !MophologyDegreeMap.ContainsKey(category.Flag) ? MophologyNormalDegree : MophologyDegreeMap[category.Flag];

                    dgvRedCell.Rows.Add(new object[] { ResManager.GetStrOrId(cvMophologyParams.ContainsKey(category.Type) ? cvMophologyParams[category.Type] : category.Type), degreeStr });
                }
            }
        }

        /// <summary>
        /// When the platelet result exists and is not confirmed, exactly two rows are added: count
        /// per HPF and concentration.
        /// </summary>
        private void RefreshScanPltParamResult(ThirdPartyScanningTestModel testModel)
        {
            dgvPltCell.Rows.Clear();

            bool isPltTest = (testModel != null && null != testModel.PltData);

            bool isConfit = isPltTest && testModel.PltData.IsConfirmedReuslt;
            this.dgvPltCell.Tag = isConfit;
            if (!isPltTest || isConfit)
            {
                return;
            }

            ThirdPartyScanningPLTMophologyBasicInfo basicInfo = testModel.PltData.BasicInfo;

            // A CountPerHPF equal to the EmptyParamValue sentinel shows "-". Any other value shows
            // with one decimal.
            string numValue = basicInfo != null && DictionaryServiceOP.ParamConstValues.EmptyParamValue != basicInfo.CountPerHPF
                                  ? ((double)basicInfo.CountPerHPF).ToString("F1") : EmptyValue;

            dgvPltCell.Rows.Add(new object[] { ResManager.GetStrOrId("IDS_CV_PARAM_PLT_HPF_IPF"), numValue });
            dgvPltCell.Rows.Add(new object[] { ResManager.GetStrOrId("IDS_CV_CONCENTRATION"), GetPltConcentration(basicInfo) });
        }

        /// <summary>
        /// Builds the remark text in this order: the order comment, then the WBC, RBC and platelet
        /// remarks, then per-category WBC and non-WBC remarks (indented by two spaces, in category
        /// order), then the not-classed remark last. Empty remarks produce no line, so with no
        /// remarks the box is set to an empty string. Unlike ReFreshData, this method does not
        /// check IsCellaVisionTest itself.
        /// </summary>
        private void RefreshComments()
        {
            SampleModelDto sample = sampleModel == null ? null : sampleModel.ViewModel;
            ThirdPartyScanningTestModel testModel = sample == null ? null : sample.GetThirdPartyScanningTest();
            if (null == testModel)
            {
                return;
            }

            string colon = ResManager.GetString("IDS_COLON");
            StringBuilder commentSb = new StringBuilder();

            string globalComment = testModel.ScanningTestInfo == null ? string.Empty : testModel.ScanningTestInfo.ResultComment;
            if (!string.IsNullOrEmpty(globalComment))
            {
                commentSb.AppendLine(string.Format("{0}{1}{2}", ResManager.GetStrOrId("IDS_CV_ORDER_COMMENT"), colon, globalComment));
            }

            if (null != testModel.WbcData && !string.IsNullOrEmpty(testModel.WbcData.Remark))
            {
                commentSb.AppendLine(string.Format("{0}{1}{2}", ResManager.GetStrOrId("IDS_CV_TYPE_WBC"), colon, testModel.WbcData.Remark));
            }

            if (null != testModel.RbcData && !string.IsNullOrEmpty(testModel.RbcData.Remark))
            {
                commentSb.AppendLine(string.Format("{0}{1}{2}", ResManager.GetStrOrId("IDS_SCAN_RBC"), colon, testModel.RbcData.Remark));
            }

            if (null != testModel.PltData && !string.IsNullOrEmpty(testModel.PltData.Remark))
            {
                commentSb.AppendLine(string.Format("{0}{1}{2}", ResManager.GetStrOrId("IDS_SCAN_PLT"), colon, testModel.PltData.Remark));
            }

            if (null != testModel.WbcData)
            {
            List<string> cellaVisionWbcParams = DictionaryServiceOP.CellaVisionCellCategoryOrder;
            Dictionary<string, string> cellaVisionParamsIdMap = DictionaryServiceOP.CellaVisionScanParamIdsMap;

            AppendWbcCellCategoryRemark(commentSb, testModel.WbcData.WbcCategories.ToArray(), cellaVisionParamsIdMap, cellaVisionWbcParams, colon);
            AppendWbcCellCategoryRemark(commentSb, testModel.WbcData.NonWbcCategories.ToArray(), cellaVisionParamsIdMap, cellaVisionWbcParams, colon);

            ThirdPartyScanningCellCategoryData notClassedCategory = testModel.WbcData.NotClassedCategory;
            
                // A null Type becomes an empty string, so ContainsKey is not called with null. The
                // map, or the raw type, provides the name.
                if (null != notClassedCategory && !string.IsNullOrEmpty(notClassedCategory.CellCategoryRemark))
                {
                    string type = notClassedCategory.Type == null ? string.Empty : notClassedCategory.Type;
                    string notClassedWbcName = ResManager.GetStrOrId(cellaVisionParamsIdMap == null || !cellaVisionParamsIdMap.ContainsKey(type) ? type : cellaVisionParamsIdMap[type]);
                    commentSb.AppendLine(string.Format("  {0}{1}{2}", notClassedWbcName, colon, notClassedCategory.CellCategoryRemark));
                }
            }

            expandBoxRemark.Msg = commentSb.ToString();
        }

        /// <summary>
        /// Always produces six label items in a fixed order: name, gender, age, analysis mode,
        /// signing operator and sign time. A missing patient or test info leaves the matching
        /// values empty rather than dropping the item.
        /// </summary>
        private void RefreshOtherContent()
        {
            SampleModelDto sample = sampleModel == null ? null : sampleModel.ViewModel;
            ThirdPartyScanningTestModel testModel = sample == null ? null : sample.GetThirdPartyScanningTest();
            if (null == testModel || !testModel.IsCellaVisionTest)
            {
                tlOther.SetData(new List<TitleLabelItem>());
                return;
            }

            PatientInfo patientInfo = sample == null ? null : sample.PatientInfo;
            string colon = ResManager.GetString("IDS_COLON");
            string strPatientName = UIHelper.GenerateNameStr(patientInfo);
            string patientSex = patientInfo == null ? string.Empty : patientInfo.Gender;
            double? age = patientInfo == null ? (double?)null : patientInfo.Age;
            var ageStr = string.Empty;
            // Age is written in the current culture followed by its age-type text, for example 35
            // followed by the text for the age type. A null age leaves the field empty.
            if (age != null && patientInfo != null)
            {
                ageStr = age.Value.ToString(CultureInfo.CurrentCulture) + DataDictionary.GetAgeTypeStr((Quavito.Hematology.LabXpertServices.AgeType)patientInfo.AgeType);
            }
            ThirdPartyScanningTestInfo info = testModel.ScanningTestInfo;
            string inspectionDoctor = info == null ? string.Empty : info.SignOperator;
            // An empty string is shown when there is no test info or no sign time.
            var authorisationTime = info == null ? string.Empty : (info.SignTime != null ? UIHelper.SwitchDateTimeFormat(info.SignTime.Value, false) : string.Empty);
            var analyseMode = info == null ? string.Empty : info.AnalyseMode;

            List<TitleLabelItem> dataSource = new List<TitleLabelItem>();
            dataSource.Add(new TitleLabelItem(ResManager.GetStrOrId("IDS_TITLE_PATIENT_NAME") + colon, strPatientName, false, false, false));
            dataSource.Add(new TitleLabelItem(ResManager.GetStrOrId("IDS_TITLE_GENDER") + colon, patientSex, false, false, false));
            dataSource.Add(new TitleLabelItem(ResManager.GetStrOrId("IDS_TITLE_AGE") + colon, ageStr, false, false, false));
            dataSource.Add(new TitleLabelItem(ResManager.GetStrOrId("IDS_ANALYSIS_MODE") + colon, analyseMode, false, false, false));
            dataSource.Add(new TitleLabelItem(ResManager.GetStrOrId("IDS_SAMPLE_INFO_VALIDATE_DOCTOR") + colon, inspectionDoctor, false, false, false));
            dataSource.Add(new TitleLabelItem(ResManager.GetStrOrId("IDS_LIST_AUDIT_TIME") + colon, authorisationTime, false, false, false));

            tlOther.SetData(dataSource);
        }

        /// <summary>
        /// Shared Paint handler for the WBC, non-WBC, RBC and platelet grids. A Tag that was never
        /// set is null and skips drawing. The text starts 3 pixels in from the left and 3 pixels
        /// below the column header.
        /// </summary>
        private void OnDgvPaint(object sender, PaintEventArgs e)
        {
            ResultDataGridView dgv = sender as ResultDataGridView;
            if (null == dgv || null == dgv.Tag)
            {
                return;
            }

            bool isConfirmed = (bool)dgv.Tag;
            if (isConfirmed)
            {
                DrawConfiremBackgroud(new Rectangle(3, dgv.ColumnHeadersHeight + 3, dgv.Width, dgv.Height), e.Graphics);
            }
        }

        /// <summary>
        /// Throws on a null Graphics and does nothing for a rectangle of zero or negative size.
        /// BeginContainer/EndContainer restore the smoothing and text hints afterwards, so these
        /// settings do not carry into the grid's later painting.
        /// </summary>
        private static void DrawConfiremBackgroud(Rectangle rect, System.Drawing.Graphics graphics)
        {
            if (null == graphics)
            {
                throw new ArgumentNullException("graphics");
            }

            if (rect.Width <= 0 || rect.Height <= 0)
            {
                return;
            }

            const StringAlignment lineAlighment = StringAlignment.Near;
            const StringAlignment alighment = StringAlignment.Near;

            using (SolidBrush foreBrush = new SolidBrush(ConfirmColor))
            {
                using (StringFormat drawFormat = new StringFormat())
                {
                    drawFormat.Alignment = alighment;
                    drawFormat.LineAlignment = lineAlighment;

                    System.Drawing.Drawing2D.GraphicsContainer container = graphics.BeginContainer();
                    graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
                    graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
                    graphics.DrawString(ConfirmFlag, ConfirmedFont, foreBrush, rect, drawFormat);
                    graphics.EndContainer(container);
                }
            }
        }

        /// <summary>
        /// Clears the grid first, so a failed guard leaves it empty. Rows follow orderCategories,
        /// each with count and a one-decimal percentage, or "-" when missing. The total row is
        /// added only when computeTotal is set and at least one row was added. The total sums every
        /// entry of data, including types that got no row. For example, counts 60 and 40 with
        /// percentages 60.0 and 40.0 give a total row of "100" and "100.0".
        /// </summary>
        private static void UpdateWhiteCellDgv(ResultDataGridView dgv, ThirdPartyScanningCellCategoryData[] data,
         Dictionary<string, string> paramIdsMap, List<string> orderCategories, bool computeTotal)
        {
            dgv.Rows.Clear();

            if (null == data || data.Length <= 0 || null == paramIdsMap || null == orderCategories)
            {
                return;
            }

            string resCount = string.Empty;
            string resPre = string.Empty;

            foreach (string category in orderCategories)
            {
                ThirdPartyScanningCellCategoryData categoryData = data.FirstOrDefault(p => p.Type == category);

                if (null != categoryData)
                {
                    resCount = categoryData.Measurement == null || categoryData.Measurement.Count == null ? EmptyValue : categoryData.Measurement.Count.ToString();
                    resPre = categoryData.Measurement != null && categoryData.Measurement.Percentage != null
                                        ? categoryData.Measurement.Percentage.Value.ToString("F1") : EmptyValue;
                    dgv.Rows.Add(new object[] { ResManager.GetStrOrId(paramIdsMap.ContainsKey(categoryData.Type) ? paramIdsMap[categoryData.Type] : categoryData.Type), resCount, resPre });
                }
            }

            if (dgv.Rows.Count > 0)
            {
                if (computeTotal)
                {
                    int totalCount = 0;
                    double totalPre = 0;

                    GetTotalCountAndPercent(data, out totalCount, out totalPre);

                    dgv.Rows.Add(new object[] { ResManager.GetStrOrId("IDS_CV_WBC_TOTAL"), totalCount.ToString(), totalPre.ToString("F1") });
                }
            }
        }

        /// <summary>
        /// Entries with no Measurement are skipped. A Count is summed only if its ToString text
        /// parses as an int, so text like "3.5" adds nothing. Percentages are summed as doubles
        /// with no rounding; rounding to one decimal happens when the total is displayed.
        /// </summary>
        private static void GetTotalCountAndPercent(ThirdPartyScanningCellCategoryData[] data, out int totalCount, out double totalPercent)
        {
            totalCount = 0;
            totalPercent = 0;

            int tmpValue = 0;
            foreach (ThirdPartyScanningCellCategoryData domain in data)
            {
                if (null != domain.Measurement)
                {
                    // Reset for each entry so a failed parse cannot carry an earlier value
                    // forward. TryParse also sets it to 0 on failure.
                    tmpValue = 0;
                    if (null != domain.Measurement.Count && int.TryParse(domain.Measurement.Count.ToString(), out tmpValue))
                    {
                        totalCount = totalCount + tmpValue;
                    }

                    if (null != domain.Measurement.Percentage)
                    {
                        totalPercent = totalPercent + domain.Measurement.Percentage.Value;
                    }
                }
            }
        }

        /// <summary>
        /// A concentration level other than None takes priority over the numeric value. Otherwise a
        /// double prints with one decimal, followed by two spaces and the unit. For example, 150.26
        /// prints as "150.3", then the unit. A missing basic info, or a missing or empty number,
        /// gives "-".
        /// </summary>
        private static string GetPltConcentration(ThirdPartyScanningPLTMophologyBasicInfo basicInfo)
        {
            if (null == basicInfo)
            {
                return EmptyValue;
            }

            if (basicInfo.ConcentrationLVL != PLTConcentrationLevelType.None)
            {
                return GetConcentrationLVLStr(basicInfo.ConcentrationLVL);
            }

            if (null != basicInfo.Concentration)
            {
                string numStr = basicInfo.Concentration is double ? ((double)basicInfo.Concentration).ToString("F1") : basicInfo.Concentration.ToString();
                if (string.IsNullOrEmpty(numStr))
                {
                    return EmptyValue;
                }

                return string.Format("{0}  {1}", numStr, basicInfo.ConcentrationUnit);
            }

            return EmptyValue;
        }

        /// <summary>
        /// Translates a concentration level into resource text. None, or any unlisted level, gives
        /// an empty string. None never reaches here from GetPltConcentration.
        /// </summary>
        private static string GetConcentrationLVLStr(PLTConcentrationLevelType level)
        {
            switch (level)
            {
                case PLTConcentrationLevelType.Normal:
                    return ResManager.GetStrOrId("IDS_CV_PLT_LEVEL_NORMAL");
                case PLTConcentrationLevelType.SignificantlyDecreased:
                    return ResManager.GetStrOrId("IDS_CV_PLT_LEVEL_SIGN_DEC");
                case PLTConcentrationLevelType.Decreased:
                    return ResManager.GetStrOrId("IDS_CV_PLT_LEVEL_DECREASED");
                case PLTConcentrationLevelType.Increased:
                    return ResManager.GetStrOrId("IDS_CV_PLT_LEVEL_INCREASED");
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Appends one indented line per category that has a non-empty remark, in orderCategories
        /// order. Categories missing from that list are left out. If any argument is null, nothing
        /// is appended.
        /// </summary>
        private static void AppendWbcCellCategoryRemark(StringBuilder remarkSb, ThirdPartyScanningCellCategoryData[] categories,
            Dictionary<string, string> paramIdsMap, List<string> orderCategories, string colon)
        {
            if (null == remarkSb || null == categories || null == paramIdsMap || null == orderCategories)
            {
                return;
            }

            foreach (string type in orderCategories)
            {
                ThirdPartyScanningCellCategoryData category = categories.FirstOrDefault(p => p.Type == type);
                if (null != category && !string.IsNullOrEmpty(category.CellCategoryRemark))
                {
                    remarkSb.AppendLine(string.Format("  {0}{1}{2}", ResManager.GetStrOrId(paramIdsMap.ContainsKey(type) ? paramIdsMap[type] : type), colon, category.CellCategoryRemark));
                }
            }
        }
        #endregion
    }
}
