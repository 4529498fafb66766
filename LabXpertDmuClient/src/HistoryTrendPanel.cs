/*
 * Shows a sample's current blood-routine result next to its earlier results, in one of four views
 * chosen by radio buttons: a numeric comparison grid, a trend chart, a grid of histogram and
 * scatter images, and an all-information grid with parameters, remarks and graphs for each sample.
 * Data comes from an ISampleViewModel passed to SetModel. Its change event marks every view as
 * stale, and ReFreshData rebuilds only the visible view, and only while its stale flag is set.
 * Every view reverses TrendHistoryInfos and puts the current sample in the last column. The two
 * virtual-mode grids fetch cell values on demand and cache rendered images per sample and test.
 * The selected view is read from HistoryTrendConfig and saved back to it.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Quavito.Hematology.PublicControls;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using Quavito.Hematology.Utility;
using Quavito.Hematology.Logger;
using Quavito.Hematology.ClientCommonTypes;
using Quavito.Hematology.CustomControls;
using System.Drawing;
using Quavito.Hematology.ConfigService;
using LabXpertServices = Quavito.Hematology.LabXpertServices;

using Quavito.Hematology.Applications;
using Quavito.Hematology.CommonTypes;
namespace LabXpertDmuClient
{
    using Quavito.Hematology.LabXpertServices;
    /// <summary>
    /// 样本管理-历史弹窗显示(定量结果对照和趋势)
    /// </summary>
    public class HistoryTrendPanel : ModulePanel
    {
        #region Constructors
        /// <summary>
        /// The radio-button map must exist before SetRadioButtonCheckStateOnly looks up the
        /// configured view. CheckDisplayItem is called explicitly because that method keeps
        /// OnCheckedChanged detached while it sets the check state, so visibility would otherwise
        /// not be applied.
        /// </summary>
        public HistoryTrendPanel()
        {
            InitializeComponent();
            InitRadioButtonChildMenuEnumMap();

            // All four views fill the same panel and lie on top of each other; CheckDisplayItem
            // leaves only the checked button's view visible.
            dgvParams.Dock = DockStyle.Fill;
            dgvGraph.Dock = DockStyle.Fill;
            trendCtrl.Dock = DockStyle.Fill;
            dgvAllInfo.Dock = DockStyle.Fill;
            SetRadioButtonCheckStateOnly();
            CheckDisplayItem();

            // The header height leaves room for the two-line date and time captions that MergeStr
            // builds for every sample column.
            dgvParams.ColumnHeadersHeight = 60;
            dgvParams.Columns.Clear();

            dgvGraph.ColumnHeadersHeight = 60;
            dgvGraph.Columns.Clear();
            // The graph grid runs in virtual mode, so its images come from
            // OnDgvGraphCellValueNeeded; a click opens a zoomed copy.
            dgvGraph.CellClick += new DataGridViewCellEventHandler(OnDgvGraphCellClick);
            //显示趋势。初始化配置项
            trendCtrl.TrendProperty.DateFormat = CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern;
            // Together with the line above, this replaces the fixed date and time patterns set in
            // InitializeComponent with the current culture's patterns for the trend column
            // headers.
            trendCtrl.TrendProperty.TimeFormat = CultureInfo.CurrentCulture.DateTimeFormat.LongTimePattern;
        }
        #endregion

        #region Properties
        /// <summary>
        /// 样本的报告类型，目前只支持全血细胞
        /// </summary>
        private ReportType Report
        {
            // Every query in this panel uses this value, so only the blood-routine test's
            // parameters and graphs are shown.
            get { return ReportType.BloodRoutine; }
        }

        /// <summary>
        /// Maps each custom parameter name to its unit, built from the current sample and its
        /// history. It is used to decide whether a stored custom result can still be shown.
        /// </summary>
        private Dictionary<string, string> CustomParamCurrentUnit
        {
            get
            {
                if (customParamCurrentUnit == null)
                {
                    // The Lazy is created on first read. OnSampleModelChanged replaces it, so the
                    // table is rebuilt from the new sample the next time it is read.
                    this.customParamCurrentUnit = new Lazy<Dictionary<string, string>>(() => GetCustomParamCurrentUnit(), false);
                }
                var result = customParamCurrentUnit.Value;
                // A null table becomes an empty dictionary, so callers can call ContainsKey and
                // the indexer without a null check.
                return result == null ?
                        new Dictionary<string, string>() :
                        result;
            }
        }

        #endregion

        #region Methods
        /// <summary>
        /// 数据模型赋值
        /// </summary>
        /// <param name="model"></param>
        public void SetModel(ISampleViewModel model)
        {
            // The handler is removed from the previous model before it is replaced, so a discarded
            // model can no longer mark this panel stale. Assigning a model does not refresh
            // anything by itself: the views update when the model raises ViewModelChanged or when
            // the panel is entered.
            if (sampleModel != null)
            {
                sampleModel.ViewModelChanged -= OnSampleModelChanged;
            }

            sampleModel = model;

            if (model != null)
            {
                sampleModel.ViewModelChanged += OnSampleModelChanged;
            }
        }

        /// <summary>
        /// 界面加载
        /// </summary>
        public override void LoadCtrlsText()
        {
            base.LoadCtrlsText();
            trendCtrl.LoadCtrlsText();
            rdoParam.Text = ResManager.GetString("IDS_SAMPLE_HISTORY_PARAM_COMPARE");     // "定量结果对照";
            rdoGraph.Text = ResManager.GetString("IDS_SAMPLE_HISTORY_GRAPH_COMPARE");     // "图形对照";
            rdoTrend.Text = ResManager.GetString("IDS_SAMPLE_HISTORY_TREND_GRAPH");       // "趋势图";
            rdoAllInfo.Text = ResManager.GetStrOrId("IDS_SET_ALL");
        }

        /// <summary>
        /// Only the event subscription is dropped; sampleModel keeps its reference. A later
        /// SetModel removes the handler again, and removing a handler that is not attached has no
        /// effect.
        /// </summary>
        protected override void OnDetachApp()
        {
            base.OnDetachApp();

            //反注册事件
            if (sampleModel != null)
            {
                sampleModel.ViewModelChanged -= OnSampleModelChanged;
            }
        }

        /// <summary>
        /// The configured view is re-applied without running OnCheckedChanged. Then the visible
        /// view is rebuilt, but only if a model change marked it stale while the panel was
        /// inactive.
        /// </summary>
        protected override void OnEnter()
        {
            base.OnEnter();
            SetRadioButtonCheckStateOnly();
            ReFreshData();
        }

        /// <summary>
        /// Joins two strings with a line break between them; for example, a short date and a short
        /// time become a two-line column header.
        /// </summary>
        private static string MergeStr(string a, string b)
        {
            var tmp = new StringBuilder();
            tmp.Append(a);
            tmp.AppendLine();
            tmp.Append(b);
            return tmp.ToString();
        }

        /// <summary>
        /// 切换到对应的弹窗，更新显示
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnCheckedChanged(System.Object sender, EventArgs e)
        {
            // Visibility and data refresh happen first. The newly selected view is then written to
            // configuration so that SetRadioButtonCheckStateOnly restores it later.
            CheckDisplayItem();

            UpdateHistoryTrendConfig();
        }

        /// <summary>
        /// The first checked button in the order Param, Graph, Trend, AllInfo decides the visible
        /// view. If no button is checked, visibility is left unchanged, but ReFreshData still runs.
        /// </summary>
        private void CheckDisplayItem()
        {
            if (rdoParam.Checked)
            {
                dgvParams.Visible = true;
                trendCtrl.Visible = false;
                dgvGraph.Visible = false;
                dgvAllInfo.Visible = false;
            }
            else if (rdoGraph.Checked)
            {
                dgvParams.Visible = false;
                trendCtrl.Visible = false;
                dgvGraph.Visible = true;
                dgvAllInfo.Visible = false;
            }
            else if (rdoTrend.Checked)
            {
                dgvParams.Visible = false;
                trendCtrl.Visible = true;
                dgvGraph.Visible = false;
                dgvAllInfo.Visible = false;
            }
            else if (rdoAllInfo.Checked)
            {
                dgvAllInfo.Visible = true;
                dgvParams.Visible = false;
                trendCtrl.Visible = false;
                dgvGraph.Visible = false;
            }
            // A view that was hidden when the model changed still has its stale flag set, so
            // switching to it rebuilds it here.
            ReFreshData();
        }

        /// <summary>
        /// The four views and the custom-unit table become stale together. While the panel is
        /// inactive nothing is rebuilt; OnEnter does that later.
        /// </summary>
        private void OnSampleModelChanged(object sender, EventArgs e)
        {
            this.needRefreshParm = true;
            this.needRefreshTrend = true;
            this.needRefreshGraph = true;
            this.needRefreshAllInfo = true;
            this.customParamCurrentUnit = new Lazy<Dictionary<string, string>>(() => GetCustomParamCurrentUnit(), false);

            if (this.Isactive)
            {
                SetRadioButtonCheckStateOnly();
                ReFreshData();
            }
        }

        /// <summary>
        /// Each view is rebuilt at most once per model change, because its flag is cleared right
        /// after the rebuild; switching back and forth between views reuses what is already built.
        /// Without a view model every view is emptied, and the flags keep their values.
        /// </summary>
        private void ReFreshData()
        {
            if (sampleModel != null && sampleModel.ViewModel != null)
            {
                if (this.rdoParam.Checked)
                {
                    if (this.needRefreshParm)
                    {
                        RefreshDgvParams(sampleModel.ViewModel, sampleModel.TrendHistoryInfos);
                        this.needRefreshParm = false;
                    }
                }
                else if (this.rdoTrend.Checked)
                {
                    if (this.needRefreshTrend)
                    {
                        CreateTrendHeader();
                        RefreshTrendPic(sampleModel.ViewModel);
                        this.needRefreshTrend = false;
                    }
                }
                else if (this.rdoGraph.Checked)
                {
                    if (this.needRefreshGraph)
                    {
                        RefreshDgvGraph(sampleModel.ViewModel, sampleModel.TrendHistoryInfos);
                        this.needRefreshGraph = false;
                    }
                }
                else if (this.rdoAllInfo.Checked)
                {
                    if (this.needRefreshAllInfo)
                    {
                        RefreshDgvAllInfo(sampleModel.ViewModel, sampleModel.TrendHistoryInfos);
                        this.needRefreshAllInfo = false;
                    }
                }
            }
            else
            {
                // CreateTrendHeader clears the trend control itself and returns early, because
                // there is no view model.
                CreateTrendHeader();

                dgvParams.Columns.Clear();

                trendCtrl.ClearData();

                dgvGraph.Columns.Clear();

                dgvAllInfo.Columns.Clear();
            }
        }

        /// <summary>
        /// Builds the custom-parameter unit table from the current sample first and then from each
        /// history record in the given order. The first unit seen for a name wins. So if the
        /// current sample reports a custom parameter in mmol/L and an older record in mg/dL, the
        /// table holds mmol/L.
        /// </summary>
        private Dictionary<string, string> GetCustomParamCurrentUnit()
        {
            Dictionary<string, string> dict = new Dictionary<string, string>();
            if (this.sampleModel == null) { return dict; }

            List<Quavito.Hematology.Applications.ParamModel[]> paramModelDatas = new List<Quavito.Hematology.Applications.ParamModel[]>();

            var curModel = this.sampleModel.ViewModel;
            if (curModel != null && curModel.CustomParamResult != null)
            {
                paramModelDatas.Add(curModel.CustomParamResult);
            }

            var infoArray = this.sampleModel.TrendHistoryInfos;
            if (infoArray != null)
            {
                // History records with no custom results are skipped; each remaining list is
                // copied to an array so it can be walked like the current sample's array.
                paramModelDatas.AddRange(infoArray.Select(p => p.CustomParamResult).Where(c => c != null).Select(c => c.ToArray()));
            }

            foreach (var paramModels in paramModelDatas)
            {
                if (paramModels.Length > 0)
                {
                    foreach (var curCustomParam in paramModels)
                    {
                        // Only entries that IsCustomParam accepts are kept. ContainsKey prevents
                        // Add from throwing when a name reappears in a later record.
                        if (curCustomParam.IsCustomParam() &&
                            !dict.ContainsKey(curCustomParam.Name))
                        {
                            dict.Add(curCustomParam.Name, curCustomParam.Unit);
                        }
                    }
                }
            }

            return dict;
        }
        #endregion

        #region Trend
        /// <summary>
        /// The handler is removed before it is added, so exactly one ResultCompareDataNeeded
        /// subscription exists however often the trend view is rebuilt. Invalidate then repaints
        /// the control with the layout set up by CreateTrendHeader.
        /// </summary>
        private void RefreshTrendPic(SampleModelDto model)
        {
            this.trendCtrl.ResultCompareDataNeeded -= new EventHandler<ResultCompareDataNeededEventArgs>(OnTrendResultCompareDataNeeded);
            this.trendCtrl.ResultCompareDataNeeded += new EventHandler<ResultCompareDataNeededEventArgs>(OnTrendResultCompareDataNeeded);

            this.trendCtrl.Invalidate();
        }

        /// <summary>
        /// Sizes the trend chart: one row per displayed parameter, in GetDisplayParams order, and
        /// one column per history record plus one for the current sample. For example, 3 history
        /// records and 25 parameters give 25 rows and 4 columns, and AddTimeInfo receives 4 times.
        /// </summary>
        private void CreateTrendHeader()
        {
            this.trendCtrl.ClearData();

            if (this.sampleModel == null || this.sampleModel.ViewModel == null)
            {
                this.trendCtrl.Invalidate();
                return;
            }

            var model = this.sampleModel.ViewModel;
            var historyInfos = this.sampleModel.TrendHistoryInfos;

            int totalCount = GetDisplayParams(model, historyInfos).Count;
            this.trendCtrl.RowCount = totalCount;
            this.trendCtrl.ColumnCount = historyInfos != null ? historyInfos.Length + 1 : 1;
            //趋势页列头时间用的这方法
            //趋势值部分列头用的另外的方法
            this.trendCtrl.AddTimeInfo(GetAnalyseTimes(model, historyInfos));
            // Render is called only when the control already has a window handle.
            if (this.trendCtrl.IsHandleCreated)
            {
                this.trendCtrl.Render();
            }
        }

        /// <summary>
        /// Returns one time per trend column, in the same order as the other views. The history
        /// records come in reverse list order, followed by the current sample's creation time. For
        /// a list h0, h1, h2, the array is h2, h1, h0, current. As a side effect, the trend
        /// control's ColumnCount is set to this length.
        /// </summary>
        private DateTime[] GetAnalyseTimes(SampleModelDto model, HistoryInfo[] historyInfos)
        {
            int columnCount = this.trendCtrl.ColumnCount = historyInfos != null ? historyInfos.Length + 1 : 1;
            DateTime[] times = new DateTime[columnCount];
            List<HistoryInfo> curInfo = new List<HistoryInfo>();
            if (historyInfos != null)
            {
                curInfo.AddRange(historyInfos);
                curInfo.Reverse();
            }

            int k = 0;
            foreach (var history in curInfo)
            {
                times[k++] = history.AnalyzeDate;
            }
            // Without SampleInfo, the last slot keeps default(DateTime).
            if (model.SampleInfo != null)
            {
                times[k] = model.SampleInfo.CreateTime;
            }

            return times;
        }


        /// <summary>
        /// 趋势页显示的数据
        /// 结果数据列头在个方法中完成
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnTrendResultCompareDataNeeded(object sender, ResultCompareDataNeededEventArgs e)
        {
            // Answers the trend control's request for a window of rows and columns by refilling
            // e.Results. First it creates one OneParamResult per row in the window, holding max,
            // min and delta, with one slot per requested column. Then it walks the columns and
            // writes each parameter's value and high/low flags into slot col - colStart. For
            // example, for rows 2..4 and columns 1..3, each row gets 3 slots, and column 3 writes
            // slot 2.
            var model = this.sampleModel.ViewModel;
            var historyInfos = this.sampleModel.TrendHistoryInfos;
            int rowStart = e.RowStartIndex;
            int rowEnd = e.RowEndIndex;
            int colStart = e.ColumnStartIndex;
            int colEnd = e.ColumnEndIndex;
            Dictionary<ParamKey, OneParamResult> data = e.Results;
            // Entries from a previous request are removed, so the dictionary holds only the
            // requested window.
            data.Clear();

            int colCount = colEnd - colStart + 1;
            int rowCount = rowEnd - rowStart + 1;
            // An empty or inverted window returns with e.Results left empty.
            if (colCount <= 0 || rowCount <= 0) { return; }
            // Entries are keyed by position in the GetDisplayParams list, which is also the trend
            // row index set up in CreateTrendHeader; that is why the row index can be used as the
            // key here.
            Dictionary<int, CalcResult> minMaxValueDict = FillMinMaxValue(rowStart, rowEnd, model, historyInfos);
            for (int index = rowStart; index <= rowEnd; index++)
            {
                OneTestResult[] testResult = new OneTestResult[colCount];
                if (minMaxValueDict.ContainsKey(index))
                {
                    var minMaxValue = minMaxValueDict.Where(k => k.Key == index).First().Value;
                    // A non-empty max string means at least one numeric result existed, and only
                    // then is the row's calculation marked valid.
                    bool calcIsValid = !string.IsNullOrEmpty(minMaxValue.Maxvalue);
                    var resultTmp = new OneParamResult(minMaxValue.Maxvalue
                                            , minMaxValue.Minvalue
                                            , minMaxValue.Delta
                                            , calcIsValid
                                            , string.Empty
                                            , string.Empty
                                            , testResult);
                    // The key holds the mapped parameter name and the use type; the column loop
                    // below matches history parameters against it.
                    data.Add((ParamKey)minMaxValue.ParamKey, resultTmp);
                }
            }

            for (int col = colStart; col <= colEnd; col++)
            {
                // i is the slot within the requested window, so the first requested column always
                // writes slot 0.
                var i = col - colStart;
                var tmp = GetParamHistoryDatas(col, model, historyInfos);
                foreach (var item in data)
                {
                    OneTestResult[] result = item.Value.GetResult();
                    // Every slot starts as an invalid zero, so a column with no matching or no
                    // numeric result is drawn as missing.
                    result[i].Result = 0; result[i].Isvalid = false;

                    if (tmp != null)
                    {
                        // Stored names are mapped with DataDictionary.GetParamName before
                        // comparison, because the key was built from the mapped form of the name.
                        ParamModel value = tmp.FirstOrDefault(k => DataDictionary.GetParamName(k.Name) == item.Key.Name && k.ParamUseType == item.Key.UseType);
                        // A result is written only when IsShowCustomParamHistoryResult accepts it
                        // against the current custom-unit table; otherwise its slot stays invalid.
                        if (value != null && value.IsShowCustomParamHistoryResult(CustomParamCurrentUnit))
                        {
                            HintResult hintResult = value.HintResult;
                            // The alarm flags are set even when the result is not a double; such a
                            // slot keeps its flags but stays invalid.
                            if (hintResult.Hlalarm == Quavito.Hematology.CommonTypes.HighLowAlaram.High)
                            {
                                result[i].IsalarmH = true;
                            }
                            if (hintResult.Hlalarm == Quavito.Hematology.CommonTypes.HighLowAlaram.Low)
                            {
                                result[i].IsalarmL = true;
                            }
                            if (value.Result is double)
                            {
                                result[i].Result = (double)(value.Result);
                                result[i].Isvalid = true;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Custom parameters take their unit from the table built from this sample and its history;
        /// all other parameters take it from ParamUnitMannager. Returns null for an empty name or
        /// for a custom name not in the table.
        /// </summary>
        private string GetParamCurrentUnit(string paramName, ParamUseType paramUseType)
        {
            if (string.IsNullOrEmpty(paramName)) { return null; }

            if (paramUseType == ParamUseType.Custom)
            {
                if (!this.CustomParamCurrentUnit.ContainsKey(paramName))
                {
                    return null;
                }

                return this.CustomParamCurrentUnit[paramName];
            }
            else
            {
                return ParamUnitMannager.Instace.GetCurrentParamUnit(paramName);
            }
        }

        /// <summary>
        /// For each displayed parameter, collects the current result and every history result that
        /// matches name, use type and current unit, then stores the max and min of the numeric ones
        /// as formatted strings, plus the current result's delta check. Every displayed parameter
        /// gets an entry, with empty max and min when nothing is numeric, so the keys run from 0 to
        /// count-1 without gaps. For example, results 4.2, 5.1 and 3.8 give max 5.1 and min 3.8.
        /// </summary>
        private Dictionary<int, CalcResult> FillMinMaxValue(int start, int end, SampleModelDto model, HistoryInfo[] historyInfos)
        {
            Dictionary<int, CalcResult> dict = new Dictionary<int, CalcResult>();

            int index = 0;
            List<ParamModel> paramModels = new List<ParamModel>();

            List<ParamDisplayDescription> displayParams = GetDisplayParams(model, historyInfos);
            TestModel curTestModel = (model == null) ? null : model.GetReportCurrentTest(Report);
            var curParamModel = CombineParamModels((curTestModel == null) ? new ParamModel[0] : curTestModel.Parameters, model.CustomParamResult);

            foreach (var item in displayParams)
            {
                paramModels.Clear();

                // The current result is matched on the unmapped name and the use type, the same
                // fields the display description carries.
                var curParam = curParamModel.FirstOrDefault(k => item.Name == k.Name && item.UseType == k.ParamUseType);
                if (curParam != null)
                {
                    paramModels.Add(curParam);
                }
                //2013-7-8 查询历史的Result时，考虑用户自定义参数的单位也可能有变化的情况，和查询当前的逻辑保持一致
                if (historyInfos != null)
                {
                    string curUnit = GetParamCurrentUnit(item.Name, item.UseType);
                    // Each history record contributes at most its first matching parameter;
                    // records without a match are dropped by the null filter.
                    paramModels.AddRange(historyInfos.Select(result =>
                        CombineParamModels(result.TestParameters.ToArray(),
                        result.CustomParamResult.ToArray())
                        .FirstOrDefault(k => k.IsMatchCondition(item.Name, item.UseType, curUnit)))
                        .Where(r => r != null));
                }

                // The default delta has empty text and is in control; it stays that way when there
                // is no current result for this parameter.
                DeltaCheck deltaData = new DeltaCheck(string.Empty, true, string.Empty, true);
                var tmp = paramModels.Where(p =>
                        p.Result is Double).Select(k =>
                        (double)k.Result);

                if (tmp.Count() > 0)
                {
                    var maxvalue = tmp.Max();
                    var minvalue = tmp.Min();
                    if (curParam != null)
                    {
                        deltaData = FormatDeltaCheckData(curParam);
                    }
                    // The number format comes from the first collected model. That is the current
                    // result when it exists, and otherwise the first matching history record.
                    var resultFormat = ParamResultHelper.GetResultFormat(paramModels[0], 0);

                    dict.Add(index, new CalcResult(new ParamKey(DataDictionary.GetParamName(item.Name), item.UseType)
                        , maxvalue.ToString(resultFormat, CultureInfo.CurrentCulture)
                        , minvalue.ToString(resultFormat, CultureInfo.CurrentCulture)
                        , deltaData));
                }
                else
                {
                    dict.Add(index, new CalcResult(new ParamKey(DataDictionary.GetParamName(item.Name), item.UseType)
                        , string.Empty
                        , string.Empty
                        , deltaData));
                }
                index++;
            }
            return dict;
        }

        /// <summary>
        /// Appends custom results to test results. If either array is null or empty, the test array
        /// is returned unchanged, and it may itself be null: (null, [c1]) gives null, and ([t1],
        /// null) gives [t1].
        /// </summary>
        private static ParamModel[] CombineParamModels(ParamModel[] testParamModel, ParamModel[] customParamModel)
        {
            if (testParamModel == null ||
                testParamModel.Length <= 0 ||
                customParamModel == null ||
                customParamModel.Length <= 0)
            {
                return testParamModel;
            }

            List<ParamModel> result = new List<ParamModel>(testParamModel);
            result.AddRange(customParamModel);
            return result.ToArray();
        }

        /// <summary>
        /// Maps a trend column to that sample's parameters. Columns use the reversed history order,
        /// so a column index reads historyInfos[Length - index - 1], and column Length is the
        /// current sample. With 3 records, column 0 reads record 2, column 2 reads record 0, column
        /// 3 is the current sample, and column 4 is logged and yields null. Without history, only
        /// column 0 has data.
        /// </summary>
        private ParamModel[] GetParamHistoryDatas(int index, SampleModelDto model, HistoryInfo[] historyInfos)
        {
            TestModel curModel = (model == null) ? null : model.GetReportCurrentTest(Report);
            if (curModel == null)
            {
                return null;
            }

            ParamModel[] param = null;

            if (historyInfos == null)
            {
                if (index == 0)
                {
                    param = CombineParamModels(curModel.Parameters, model.CustomParamResult);
                }

                return param;
            }

            if (index < historyInfos.Length)
            {
                //列为分析时间的升序，而读取的历史信息HistoryInfo是根乐时间降序的
                var history = historyInfos[historyInfos.Length - index - 1];
                param = CombineParamModels(history.TestParameters.ToArray(), history.CustomParamResult.ToArray());
            }
            else if (index == historyInfos.Length)
            {
                //2014-6-26 无数据的情况也需要呈现
                param = CombineParamModels(curModel.Parameters, model.CustomParamResult);
            }
            else
            {
                // An out-of-range column is logged and returns null; the trend handler then leaves
                // that column's slots invalid.
                GenericLogger<TraceLogger>.RecordInfo("HistoryTrendPanel.GetParamHistoryDatas datas == null; index = {0}, historyInfos.Length = {1}",
                    new object[] { index, historyInfos.Length });
            }

            return param;
        }

        #endregion

        #region Base Code
        /// <summary>
        /// 获取所有用到的仪器
        /// </summary>
        /// <param name="model"></param>
        /// <param name="historyInfos"></param>
        /// <returns></returns>
        private InstrumentType[] GetAllInstrumentTypes(SampleModelDto model, IEnumerable<HistoryInfo> historyInfos)
        {
            List<InstrumentType> lstTypes = new List<InstrumentType>();
            var reportCurrentTest = (model == null) ? null : model.GetReportCurrentTest(Report);
            if (reportCurrentTest != null)
            {
                lstTypes.Add(reportCurrentTest.AnalyseInfo.InstrumentType);
            }
            if (historyInfos != null)
            {
                lstTypes = lstTypes.Union(historyInfos.SelectMany(h => h.InstrumentTypes)).ToList();
            }
            return lstTypes.Distinct().ToArray();
        }

        /// <summary>
        /// 获取显示的参数名称集合
        /// </summary>
        /// <param name="model"></param>
        /// <param name="historyInfos"></param>
        /// <returns></returns>
        private List<ParamDisplayDescription> GetDisplayParams(SampleModelDto model, HistoryInfo[] historyInfos)
        {
            // Builds the parameter row list from the current test and every history record, so a
            // parameter measured only in an older sample still gets a row. This order defines the
            // rows of the comparison grid, the all-information grid and the trend chart, and
            // FillMinMaxValue relies on it matching the trend row count.
            var reportCurrentTest = (model == null) ? null : model.GetReportCurrentTest(Report);
            List<ParamModel[]> parameters = new List<ParamModel[]>();
            List<ParamModel[]> customParamResults = new List<ParamModel[]>();
            if (reportCurrentTest != null)
            {
                parameters.Add(reportCurrentTest.Parameters);
                // Custom results are added only together with the current test, so both lists stay
                // the same length and pair up by position.
                customParamResults.Add(model.CustomParamResult);
            }
            if (historyInfos != null)
            {
                foreach (var history in historyInfos)
                {
                    parameters.Add(history.TestParameters.ToArray());
                    customParamResults.Add(history.CustomParamResult.ToArray());
                }
            }
            var paramDisplayDescriptions = ParamResultHelper.GetDisplayParams(ParamUseType.RePort, parameters, customParamResults, true);
            return paramDisplayDescriptions;
        }

        #endregion

        #region Parameter Compare
        /// <summary>
        /// 显示定量结果对照
        /// </summary>
        /// <param name="model"></param>
        private void RefreshDgvParams(SampleModelDto model, HistoryInfo[] historyInfos)
        {
            // Rebuilds the comparison grid from scratch: one column per history record in reversed
            // list order, one for the current sample, then the absolute and percent delta-check
            // columns. The highlight handler stays detached while columns are cleared and added.
            // At the end it is reattached, and the current cell moves to the top-left cell, which
            // highlights that column.
            dgvParams.CurrentCellChanged -= OnParamsCurrentCellChanged;
            dgvParams.Columns.Clear();

            List<HistoryInfo> curInfo = new List<HistoryInfo>();
            if (historyInfos != null)
            {
                curInfo.AddRange(historyInfos);
                curInfo.Reverse();
            }

            int colNumber = 0;
            foreach (var history in curInfo)
            {
                string value = MergeStr(history.AnalyzeDate.ToShortDateString(), history.AnalyzeDate.ToShortTimeString());

                // Columns are named by running number, and AddSampleParams later writes values by
                // the same position index; history columns never shrink below 110 pixels.
                var col = UIHelper.DgvAddTextColumn(dgvParams, colNumber.ToString(CultureInfo.InvariantCulture), value, ParameterColWidth, true);
                col.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
                col.MinimumWidth = 110;
                colNumber++;
            }

            // The current sample's column header shows its creation date and time.
            DateTime modelAnalyzeDate = model == null ? DateTime.MinValue : model.SampleInfo.CreateTime;
            string curValue = MergeStr(modelAnalyzeDate.ToShortDateString(), modelAnalyzeDate.ToShortTimeString());
            var curCol = UIHelper.DgvAddTextColumn(dgvParams, colNumber.ToString(CultureInfo.InvariantCulture), curValue, 110, true);
            curCol.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            curCol.MinimumWidth = 110;

            UIHelper.DgvAddTextColumn(dgvParams, colDeltaAbs, ResManager.GetString("IDS_TITLE_DELTA_CHECK_SHORT") + "(#)", 40, true);
            UIHelper.DgvAddTextColumn(dgvParams, colDeltaPercent, ResManager.GetString("IDS_TITLE_DELTA_CHECK_SHORT") + "(%)", 40, true);

            // Rows are added after all columns exist, so every new row has a cell for each sample
            // and delta column.
            InitParamRows(model, historyInfos);

            int index = 0;
            foreach (var history in curInfo)
            {
                AddSampleParams(index, CombineParamModels(history.TestParameters.ToArray(), history.CustomParamResult.ToArray()), CustomParamCurrentUnit);
                index++;
            }
            TestModel curModel = (model == null) ? null : model.GetReportCurrentTest(Report);
            var paramModels = (curModel == null) ? new Quavito.Hematology.Applications.ParamModel[0] : curModel.Parameters;
            paramModels = CombineParamModels(paramModels, model.CustomParamResult);
            // The current sample fills the column right after the history columns, at an index
            // equal to the number of history records, and only it supplies delta-check values.
            AddSampleParams(index, paramModels, CustomParamCurrentUnit);
            AddDeltaCheckData(paramModels);

            dgvParams.CurrentCellChanged += OnParamsCurrentCellChanged;
            // Setting null first makes the next assignment a real change, so CurrentCellChanged
            // fires and column 0 is highlighted.
            dgvParams.CurrentCell = null;
            if (dgvParams.RowCount > 0)
                dgvParams.CurrentCell = dgvParams[0, 0];
        }

        /// <summary>
        /// Highlights every cell in the current cell's column and resets all other cells to the
        /// window color. It visits every cell, so the cost grows with rows times columns.
        /// </summary>
        void OnParamsCurrentCellChanged(object sender, EventArgs e)
        {
            if (dgvParams.CurrentCell != null)
            {
                var curSelectColIndex = dgvParams.CurrentCell.ColumnIndex;
                foreach (DataGridViewRow row in dgvParams.Rows)
                {
                    foreach (DataGridViewCell cell in row.Cells)
                    {
                        if (cell.ColumnIndex == curSelectColIndex)
                        {
                            cell.Style.BackColor = Color.LightCyan;
                        }
                        else
                        {
                            cell.Style.BackColor = SystemColors.Window;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Matches on the unmapped parameter name stored in the row's header tag, not on the
        /// displayed header text. The loop does not stop early, so when two rows match, the last
        /// one wins; returns null when no row matches.
        /// </summary>
        private DataGridViewRow FindParamRow(string name, ParamUseType useType)
        {
            DataGridViewRow result = null;
            foreach (DataGridViewRow row in dgvParams.Rows)
            {
                var curParamDescription = (ParamDisplayDescription)row.HeaderCell.Tag;
                if (curParamDescription.Name == name && curParamDescription.UseType == useType)
                {
                    result = row;
                }
            }
            return result;
        }

        private readonly string colDeltaAbs = "DeltaAbs";
        private readonly string colDeltaPercent = "DeltaPercent";

        /// <summary>
        /// The header shows the mapped name, and the tag keeps the full description for
        /// FindParamRow and the delta lookup.
        /// </summary>
        private void InitParamRows(SampleModelDto model, HistoryInfo[] historyInfos)
        {
            List<ParamDisplayDescription> displayParams = GetDisplayParams(model, historyInfos);
            foreach (var item in displayParams)
            {
                dgvParams.Rows.Add(1);
                var row = dgvParams.Rows[dgvParams.RowCount - 1];
                row.HeaderCell.Value = DataDictionary.GetParamName(item.Name);
                row.HeaderCell.Tag = item;
            }
        }

        /// <summary>
        /// Writes one sample's results into the column at index. Doubles are formatted with
        /// ParamResultHelper's format for that parameter; any other result object is put in the
        /// cell as it is. A parameter without a row, or one rejected by the unit check, leaves its
        /// cell empty.
        /// </summary>
        private void AddSampleParams(int index, Quavito.Hematology.Applications.ParamModel[] paramObjects, Dictionary<string, string> curCustomParamUnit)
        {
            foreach (var item in paramObjects)
            {
                if (item.IsShowCustomParamHistoryResult(curCustomParamUnit))
                {
                    DataGridViewRow row = FindParamRow(item.Name, item.ParamUseType);
                    if (row != null)
                    {
                        string format = ParamResultHelper.GetResultFormat(item, 0);
                        var displayValue = (item.Result is double) ? ((double)item.Result).ToString(format, CultureInfo.CurrentCulture) : item.Result;
                        row.Cells[index].Value = displayValue;
                    }
                }
            }
        }

        /// <summary>
        /// Fills both delta columns for each current parameter that has a row; parameters with
        /// delta checks disabled get empty text.
        /// </summary>
        private void AddDeltaCheckData(Quavito.Hematology.Applications.ParamModel[] paramObjects)
        {
            foreach (var item in paramObjects)
            {
                DataGridViewRow row = FindParamRow(item.Name, item.ParamUseType);
                if (row != null)
                {
                    DeltaCheck data = FormatDeltaCheckData(item);

                    row.Cells[colDeltaAbs].Value = data.AbsData;
                    // A delta out of control turns red. Copying the color to SelectionForeColor
                    // keeps it red while the full row is selected.
                    row.Cells[colDeltaAbs].Style.ForeColor = (data.AbsIsInControl) ? Color.Black : Color.Red;
                    row.Cells[colDeltaAbs].Style.SelectionForeColor = row.Cells[colDeltaAbs].Style.ForeColor;

                    row.Cells[colDeltaPercent].Value = data.PercentData;
                    row.Cells[colDeltaPercent].Style.ForeColor = (data.PercentIsInControl) ? Color.Black : Color.Red;
                    row.Cells[colDeltaPercent].Style.SelectionForeColor = row.Cells[colDeltaPercent].Style.ForeColor;
                }
            }
        }

        /// <summary>
        /// Starts from empty, in-control values and fills only the enabled checks. The absolute
        /// delta uses the parameter's result format with argument 1. The percent always has one
        /// decimal: 12.34 becomes "12.3%" in a culture that uses a point as decimal separator.
        /// </summary>
        private DeltaCheck FormatDeltaCheckData(ParamModel data)
        {
            DeltaCheck result = new DeltaCheck(string.Empty, true, string.Empty, true);
            if (data.DCResultDtoAbs.Enable)
            {
                var resultFormat = ParamResultHelper.GetResultFormat(data, 1);
                result.AbsData = data.DCResultDtoAbs.Value.ToString(resultFormat, CultureInfo.CurrentCulture);
                result.AbsIsInControl = data.DCResultDtoAbs.IsPass;
            }
            if (data.DCResultDtoPercent.Enable)
            {
                result.PercentData = data.DCResultDtoPercent.Value.ToString("F1", CultureInfo.CurrentCulture) + "%";
                result.PercentIsInControl = data.DCResultDtoPercent.IsPass;
            }
            return result;
        }

        #endregion

        #region Graph Compare
        /// <summary>
        /// Rendered images for the graph grid, keyed first by sample identifier concatenated with
        /// test identifier, then by grid row index. The row indexes are valid only for the rows
        /// InitGraphRows creates, so RefreshDgvGraph clears the cache before it rebuilds.
        /// </summary>
        private Dictionary<string, Dictionary<int, Image>> graphCache = new Dictionary<string, Dictionary<int, Image>>();

        /// <summary>
        /// The zoom sizes are used by the pop-up forms; the cell sizes below set column width and
        /// row height in the graph grid.
        /// </summary>
        private Size histZoomSize = new System.Drawing.Size(300, 200);
        private Size scatterZoomSize = new System.Drawing.Size(300, 300);
        private Size histSize = new Size(110, 75);
        private Size scatterSize = new Size(110, 110);

        /// <summary>
        /// Rebuilds only the structure of the image grid: history columns in reversed list order,
        /// then the current sample, and one row per graph type. No images are created here; the
        /// virtual grid asks OnDgvGraphCellValueNeeded for each visible cell. Without a current
        /// blood-routine test with analysis info, the grid stays without columns.
        /// </summary>
        private void RefreshDgvGraph(SampleModelDto model, HistoryInfo[] historyInfos)
        {
            dgvGraph.Columns.Clear();
            ClearImageCache();

            dgvGraph.ColumnHeadersDefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            TestModel analyzeTest = model == null ? null : model.GetReportCurrentTest(this.Report);
            if (model == null || analyzeTest == null || analyzeTest.AnalyseInfo == null)
            {
                return;
            }

            List<HistoryInfo> curInfo = new List<HistoryInfo>();
            if (historyInfos != null)
            {
                curInfo.AddRange(historyInfos);
                curInfo.Reverse();
            }

            int k = 0;
            foreach (HistoryInfo history in curInfo)
            {
                // 使用数字为index为表头, 因为可能有8列数据
                string collgraph = MergeStr(history.AnalyzeDate.ToShortDateString(), history.AnalyzeDate.ToShortTimeString());

                DataGridViewImageColumn newColumn = UIHelper.DgvAddImageColumn(dgvGraph, k.ToString(CultureInfo.InvariantCulture), collgraph, histSize.Width, true);
                newColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
                newColumn.MinimumWidth = histSize.Width;
                newColumn.SortMode = DataGridViewColumnSortMode.NotSortable;
                k++;
            }

            //2013-7-15 模式历史，获取并加载当前记录的列
            var curInfoAnalyzeDate = model.SampleInfo.CreateTime;
            string currentCollgraph = MergeStr(curInfoAnalyzeDate.ToShortDateString(), model.SampleInfo.CreateTime.ToShortTimeString());
            DataGridViewImageColumn currentColumn = UIHelper.DgvAddImageColumn(dgvGraph, k.ToString(CultureInfo.InvariantCulture), currentCollgraph, histSize.Width, true);
            currentColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            currentColumn.MinimumWidth = histSize.Width;
            currentColumn.SortMode = DataGridViewColumnSortMode.NotSortable;
            // The reversed list is passed only to collect instrument types, so its order does not
            // affect which rows are created.
            InitGraphRows(model, curInfo);
        }

        /// <summary>
        /// 图形对照的数据
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void OnDgvGraphCellValueNeeded(object sender, DataGridViewCellValueEventArgs e)
        {
            // Supplies a cell's image, rendering it on the first request and serving it from
            // graphCache afterwards. Columns below the history count map to historyInfos[Length -
            // column - 1], matching the reversed column order, and any other column is the current
            // sample. For example, with 2 records, column 0 reads record 1, column 1 reads record
            // 0, and column 2 is the current sample.
            if (e.RowIndex >= 0 && e.ColumnIndex >= 0)
            {
                var historyInfos = this.sampleModel.TrendHistoryInfos;
                if (historyInfos != null && historyInfos.Length > 0 && e.ColumnIndex < historyInfos.Length)
                {
                    //将图片数据放缓存
                    var info = historyInfos[historyInfos.Length - e.ColumnIndex - 1];
                    var sample = info.SampleIdentifier;
                    var test = info.BloodRoutineTestIdentifier;
                    // The two identifiers are simply concatenated, so "S7" and "T2" give the key
                    // "S7T2".
                    string key = sample + test;

                    if (!this.graphCache.ContainsKey(key))
                    {
                        this.graphCache[key] = new Dictionary<int, Image>();
                    }

                    if (!this.graphCache[key].ContainsKey(e.RowIndex))
                    {
                        this.graphCache[key][e.RowIndex] = GetSampleGraph(e.RowIndex, sample, test);
                    }

                    e.Value = this.graphCache[key][e.RowIndex];
                }
                else    //2013-7-16 历史模式，加载当前记录
                {
                    var sample = (this.sampleModel.ViewModel == null) ? string.Empty : this.sampleModel.ViewModel.Identifier;
                    var reportCurrentTest = (this.sampleModel.ViewModel == null) ?
                                            null : this.sampleModel.ViewModel.GetReportCurrentTest(ReportType.BloodRoutine);
                    var curTest = (reportCurrentTest == null) ? string.Empty : reportCurrentTest.Identifier;

                    string key = sample + curTest;
                    // Without a view model or test, both parts are empty, so the cell shows
                    // nothing and nothing is cached.
                    if (string.IsNullOrEmpty(key))
                    {
                        e.Value = null;
                        return;
                    }

                    if (!this.graphCache.ContainsKey(key))
                    {
                        this.graphCache[key] = new Dictionary<int, Image>();
                    }

                    if (!this.graphCache[key].ContainsKey(e.RowIndex))
                    {
                        this.graphCache[key][e.RowIndex] = GetSampleGraph(e.RowIndex, sample, curTest);
                    }

                    e.Value = this.graphCache[key][e.RowIndex];
                }
            }
        }

        /// <summary>
        /// Empties each inner row map and then the outer map, so the next CellValueNeeded renders
        /// images anew.
        /// </summary>
        private void ClearImageCache()
        {
            if (this.graphCache != null)
            {
                foreach (var dict in this.graphCache)
                {
                    if (dict.Value != null)
                    {
                        dict.Value.Clear();
                    }
                }
                graphCache.Clear();
            }
        }

        /// <summary>
        /// Adds one row per graph type that the sample manager service returns for these
        /// instruments and the blood-routine report, and stores the type in the header tag for
        /// GetSampleGraph. The first two rows get histogram height and the rest scatter height;
        /// OnDgvGraphCellClick uses the same split to choose the zoom form.
        /// </summary>
        private void InitGraphRows(SampleModelDto model, List<HistoryInfo> historyInfos)
        {
            var instrumentTypes = GetAllInstrumentTypes(model, historyInfos);
            var graphDataTypes = ClientServiceOP.Instance.SampleManagerService.GetGraphDataTypes(instrumentTypes, new ReportType[] { this.Report });
            if (graphDataTypes != null)
            {
                for (int i = 0; i < graphDataTypes.Length; i++)
                {
                    dgvGraph.Rows.Add(1);
                    var row = dgvGraph.Rows[dgvGraph.RowCount - 1];
                    row.HeaderCell.Tag = graphDataTypes[i];
                    row.HeaderCell.Value = GetDisplayName(graphDataTypes[i]);
                    row.Height = (i < 2) ? histSize.Height : scatterSize.Height;
                }
            }
        }
        /// <summary>
        /// Fixed row captions; any type not listed gets an empty caption.
        /// </summary>
        private string GetDisplayName(GraphDataType type)
        {
            switch (type)
            {
                case GraphDataType.Wbc:
                    return "WBC";
                case GraphDataType.Rbc:
                    return "RBC";
                case GraphDataType.Plt:
                    return "PLT";
                case GraphDataType.Baso:
                    return "BASO";
                case GraphDataType.Diff:
                    return "DIFF";
                case GraphDataType.Ret:
                    return "RET";
                case GraphDataType.Nrbc:
                    return "NRBC";
                case GraphDataType.PltO:
                    return "PLT-O";
                case GraphDataType.RetExt:
                    return "RET-EXT";
                case GraphDataType.Wnb:
                    return "WNB";
                case GraphDataType.RbcVhf:
                    return "RBC-VHF";
                case GraphDataType.RbcSct:
                    return "RBC-SCT";
                default:
                    return string.Empty;
            }
        }
        /// <summary>
        /// Loads the stored graph for one sample and test through LoadHistoryGraphManager. When
        /// nothing is found, both graph data and analysis info are null and are passed on as null.
        /// </summary>
        private Image GetSampleGraph(int rowIndex, string sampleID, string testID)
        {
            var analyzeGraph = LoadHistoryGraphManager.Instance.GetSampleGraph(new SampleTestIdentifier(sampleID, testID));
            var graphData = analyzeGraph == null ? null : analyzeGraph.Graph;
            var analyzeInfo = analyzeGraph == null ? null : analyzeGraph.AnalyzeInfo;
            return this.GetSampleGraph(rowIndex, graphData, analyzeInfo);
        }

        /// <summary>
        /// The graph type comes from the header tag that InitGraphRows set; a row without a tag, or
        /// with a type not listed, gives no image.
        /// </summary>
        private Image GetSampleGraph(int rowIndex, Quavito.Hematology.CommonTypes.GraphData graphData, AnalyseInfo analyzeInfo)
        {
            var row = dgvGraph.Rows[rowIndex];
            if (row != null && row.HeaderCell.Tag != null)
            {
                var type = (GraphDataType)row.HeaderCell.Tag;
                switch (type)
                {
                    case GraphDataType.Wbc:
                        return GetImageWBC(graphData, histSize);
                    case GraphDataType.Rbc:
                        return GetImageRBC(graphData, histSize);
                    case GraphDataType.Plt:
                        return GetImagePLT(graphData, histSize);
                    case GraphDataType.Baso:
                    case GraphDataType.Diff:
                    case GraphDataType.Ret:
                    case GraphDataType.Nrbc:
                    case GraphDataType.PltO:
                    case GraphDataType.RetExt:
                    case GraphDataType.Wnb:
                    case GraphDataType.RbcVhf:
                    case GraphDataType.RbcSct:
                        return GetScatterImage(analyzeInfo, graphData, type, scatterSize);
                    default:
                        return null;
                }
            }
            return null;
        }

        /// <summary>
        /// A stored histogram is either a ready bitmap or raw counts. For a bitmap, the first
        /// HistLen bytes of the data are decoded as an image. Otherwise a HistogramData built from
        /// total, length, unit height, bounds, counts and max X coordinate is drawn by a histogram
        /// control of the requested size. A missing WBC entry is drawn with null data.
        /// </summary>
        private Image GetImageWBC(Quavito.Hematology.CommonTypes.GraphData graphData, Size wbcHistSize)
        {
            Image result = null;
            var histogramControl = CreateHistogramGraphCtrl(wbcHistSize.Width, wbcHistSize.Height);
            if (graphData == null || graphData.Histos == null || !graphData.Histos.ContainsKey(Quavito.Hematology.CommonTypes.GraphDataType.Wbc))
            {
                result = histogramControl.GetImage(HistType.Wbc, null);

            }
            else
            {
                var tmphist = graphData.Histos[Quavito.Hematology.CommonTypes.GraphDataType.Wbc];
                // The MemoryStream stays open because an Image made by Image.FromStream needs its
                // stream for as long as the image is used.
                result = tmphist.IsBmp ?
                           Image.FromStream(new MemoryStream(tmphist.GetData(), 0, tmphist.HistLen)) :
                           histogramControl.GetImage(HistType.Wbc,
                                                        tmphist == null ? null :
                                                        new HistogramData(tmphist.Total,
                                                                          tmphist.HistLen,
                                                                          tmphist.UnitaryHeight,
                                                                          tmphist.Left,
                                                                          tmphist.Right,
                                                                          tmphist.GetData(),
                                                                          tmphist.MaxXCoord));
            }
            return result;
        }

        /// <summary>
        /// Same steps as GetImageWBC, applied to the RBC histogram.
        /// </summary>
        private Image GetImageRBC(Quavito.Hematology.CommonTypes.GraphData graphData, Size rbcHistSize)
        {
            Image result = null;
            var histogramControl = CreateHistogramGraphCtrl(rbcHistSize.Width, rbcHistSize.Height);
            if (graphData == null || graphData.Histos == null || !graphData.Histos.ContainsKey(Quavito.Hematology.CommonTypes.GraphDataType.Rbc))
            {
                result = histogramControl.GetImage(HistType.Rbc, null);
            }
            else
            {
                var tmphist = graphData.Histos[Quavito.Hematology.CommonTypes.GraphDataType.Rbc];
                result = tmphist.IsBmp ?
                           Image.FromStream(new MemoryStream(tmphist.GetData(), 0, tmphist.HistLen)) :
                           histogramControl.GetImage(HistType.Rbc,
                                                        tmphist == null ? null :
                                                        new HistogramData(tmphist.Total,
                                                                          tmphist.HistLen,
                                                                          tmphist.UnitaryHeight,
                                                                          tmphist.Left,
                                                                          tmphist.Right,
                                                                          tmphist.GetData(),
                                                                          tmphist.MaxXCoord));
            }
            return result;
        }

        /// <summary>
        /// Same steps as GetImageWBC, applied to the PLT histogram.
        /// </summary>
        private Image GetImagePLT(Quavito.Hematology.CommonTypes.GraphData graphData, Size pltHistSize)
        {
            Image result = null;
            var histogramControl = CreateHistogramGraphCtrl(pltHistSize.Width, pltHistSize.Height);
            if (graphData == null || graphData.Histos == null || !graphData.Histos.ContainsKey(Quavito.Hematology.CommonTypes.GraphDataType.Plt))
            {
                result = histogramControl.GetImage(HistType.Plt, null);
            }
            else
            {
                var tmphist = graphData.Histos[Quavito.Hematology.CommonTypes.GraphDataType.Plt];
                result = tmphist.IsBmp ?
                           Image.FromStream(new MemoryStream(tmphist.GetData(), 0, tmphist.HistLen)) :
                           histogramControl.GetImage(HistType.Plt,
                                                        tmphist == null ? null :
                                                        new HistogramData(tmphist.Total,
                                                                          tmphist.HistLen,
                                                                          tmphist.UnitaryHeight,
                                                                          tmphist.Left,
                                                                          tmphist.Right,
                                                                          tmphist.GetData(),
                                                                          tmphist.MaxXCoord));
            }
            return result;
        }

        /// <summary>
        /// Maps the graph type to the scatter control's DataName and renders the scattergram. With
        /// no coordinates, the control draws with default coordinate info and no points. A bitmap
        /// payload is decoded from the whole DataBuf. Otherwise the points, coordinate info, extra
        /// data, grey cell types and parameter sequence version all go to the control. Types
        /// outside the switch keep DataName.None.
        /// </summary>
        private Image GetScatterImage(AnalyseInfo analyzeInfo, Quavito.Hematology.CommonTypes.GraphData graphData, GraphDataType type, Size scatterSize)
        {
            Image result = null;
            var coordinateInfo = new CoordinateInfo();
            var scatterControl = CreateScatterGraphCtrl(scatterSize.Width, scatterSize.Height);
            var paraSeqVer = GraphExtension.GetsParaSeqVer(analyzeInfo);
            var grayCells = (graphData == null) ? new CellType[0] : GraphExtension.GetsGrayCells(graphData);
            var coords = GraphExtension.GetsScattergram(graphData, type);

            DataName dataName = DataName.None;
            switch (type)
            {
                case GraphDataType.Baso:
                    dataName = DataName.Baso;
                    break;
                case GraphDataType.Diff:
                    dataName = DataName.Diff;
                    break;
                case GraphDataType.Ret:
                    dataName = DataName.Ret;
                    break;
                case GraphDataType.Nrbc:
                    dataName = DataName.Nrbc;
                    break;
                case GraphDataType.PltO:
                    dataName = DataName.PltO;
                    break;
                case GraphDataType.RetExt:
                    dataName = DataName.RetExt;
                    break;
                case GraphDataType.Wnb:
                    dataName = DataName.Wnb;
                    break;
                case GraphDataType.RbcVhf:
                    dataName = DataName.RbcVhf;
                    break;
                case GraphDataType.RbcSct:
                    dataName = DataName.RbcSct;
                    break;
            }

            if (coords == null)
            {
                result = scatterControl.GetImage(dataName, coordinateInfo, null, grayCells, paraSeqVer, null, default(GraphStyle));
            }
            else
            {
                result = coords.IsBmp
                         ? Image.FromStream(new MemoryStream(coords.DataBuf, 0, coords.DataBuf.Length))
                         : scatterControl.GetImage(dataName,
                                                    GraphExtension.GetCoordinateInfo(coords),
                                                    coords.DataBuf,
                                                    grayCells,
                                                    paraSeqVer,
                                                    GraphExtension.GetScatterExtraData(coords),
                                                    default(GraphStyle));
            }
            return result;
        }

        /// <summary>
        /// A new control is built for each image only to render it; it is not added to any form
        /// here.
        /// </summary>
        private static HistogramGraphCtrl2D CreateHistogramGraphCtrl(int width, int height)
        {
            var histogram = new HistogramGraphCtrl2D
            {
                Width = width,
                Height = height
            };
            return histogram;
        }

        private static ScatterGraphCtrl2D CreateScatterGraphCtrl(int width, int height)
        {
            var scatter = new ScatterGraphCtrl2D
            {
                Width = width,
                Height = height
            };
            return scatter;
        }

        /// <summary>
        /// 点击弹出放大图形的对话框
        /// </summary>
        /// <param name="sender">发送者</param>
        /// <param name="e">鼠标参数</param>
        private void OnDgvGraphCellClick(object sender, DataGridViewCellEventArgs e)
        {
            // Both indexes are checked because header clicks arrive with -1.
            if (e.ColumnIndex >= 0 && e.RowIndex >= 0 &&
                e.ColumnIndex < dgvGraph.ColumnCount && e.RowIndex < dgvGraph.RowCount)
            {
                // Reading Value on a virtual-mode grid raises CellValueNeeded, so the image comes
                // from graphCache; empty cells do nothing.
                Image img = dgvGraph[e.ColumnIndex, e.RowIndex].Value as Image;
                if (img != null)
                {
                    // Row < 2: Histgram; Row >= 2 Scatter
                    if (e.RowIndex < 2)
                    {
                        ZoomFormManager.ShowHist2DZoomForm(img, histZoomSize);
                    }
                    else
                    {
                        ZoomFormManager.ShowScatter2DZoomForm(img, scatterZoomSize);
                    }
                }
            }
        }

        #endregion

        #region 全部显示

        /// <summary>
        /// 显示全部信息
        /// </summary>
        /// <param name="model"></param>
        private void RefreshDgvAllInfo(SampleModelDto model, HistoryInfo[] historyInfos)
        {
            // Rebuilds the all-information grid in four steps. First, three columns per sample
            // (parameters, comments, graphs) sharing one two-line date header, with history in
            // reversed list order and the current sample last. Next, parameter rows padded to the
            // height of the graph section. Then section tags on the cells to be merged. Cell
            // contents come later from OnDgvAllInfoCellValueNeeded.
            dgvAllInfo.Columns.Clear();
            //先清除图片缓存字典
            ClearAllInfoDgvGraphCache();

            // 分析时间升序排序，与目前表格生成的逻辑一致
            List<HistoryInfo> curInfo = new List<HistoryInfo>();
            if (historyInfos != null)
            {
                curInfo.AddRange(historyInfos);
                curInfo.Reverse();
            }
            string collIdentifier = string.Empty;
            foreach (var history in curInfo)
            {
                string collText = MergeStr(history.AnalyzeDate.ToShortDateString(), history.AnalyzeDate.ToShortTimeString());
                DgvAddOneSample(history.SampleIdentifier, collText);
            }
            collIdentifier = model != null && model.SampleInfo != null
                ? MergeStr(model.SampleInfo.CreateTime.ToShortDateString(), model.SampleInfo.CreateTime.ToShortTimeString()) : string.Empty;
            // The current sample's columns come after all history columns; an empty identifier
            // adds none.
            DgvAddOneSample(model == null ? string.Empty : model.Identifier, collIdentifier);

            PadDgvRows(model, historyInfos);

            BindTagToNeedMergeCells();

            dgvAllInfo.Invalidate();
        }

        /// <summary>
        /// 初始化一个样本的表格结构
        /// </summary>
        /// <param name="sampleIdentifier"></param>
        /// <param name="columnHeaderText"></param>
        private void DgvAddOneSample(string sampleIdentifier, string columnHeaderText)
        {
            // A sample without an identifier gets no columns, because the cell callbacks find a
            // column's sample only through that identifier. Each column's Tag says which kind of
            // data it holds, and its header tag holds the sample identifier; the value and click
            // handlers read both.
            if (string.IsNullOrEmpty(sampleIdentifier)) return;

            var col = UIHelper.DgvAddSupportMergeTextBoxColumn(dgvAllInfo, columnHeaderText, ParameterColWidth);
            if (col != null)
            {
                col.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
                col.MinimumWidth = ParameterColWidth;
                col.Tag = dgvAllInfo.ParameterColTag;
                col.HeaderCell.Tag = sampleIdentifier;
            }

            var commentCol = UIHelper.DgvAddSupportMergeTextBoxColumn(dgvAllInfo, columnHeaderText, CommentColWidth);
            if (commentCol != null)
            {
                commentCol.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
                commentCol.MinimumWidth = CommentColWidth;
                commentCol.Tag = dgvAllInfo.CommentColTag;
                commentCol.HeaderCell.Tag = sampleIdentifier;
            }

            var graphCol = UIHelper.DgvAddSupportMergeTextBoxColumn(dgvAllInfo, columnHeaderText, GraphColWidth);
            if (graphCol != null)
            {
                graphCol.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
                graphCol.MinimumWidth = GraphColWidth;
                graphCol.Tag = dgvAllInfo.GraphColTag;
                graphCol.HeaderCell.Tag = sampleIdentifier;
            }
        }

        /// <summary>
        /// 根据params的个数填充行数
        /// </summary>
        /// <param name="model"></param>
        /// <param name="historyInfos"></param>
        private void PadDgvRows(SampleModelDto model, HistoryInfo[] historyInfos)
        {
            // Adds one row per displayed parameter, then pads with blank rows up to the larger of
            // MinDgvRowCount and the row number returned by SetShowGraphTypes. For example, with
            // 12 parameter rows and a returned 18, 8 blank rows are added to reach 20; with 25
            // rows and a returned 30, 5 are added.
            List<ParamDisplayDescription> displayParams = GetDisplayParams(model, historyInfos);

            foreach (var item in displayParams)
            {
                var index = dgvAllInfo.Rows.Add(1);
                var row = dgvAllInfo.Rows[index];
                row.HeaderCell.Value = DataDictionary.GetParamName(item.Name);
                row.HeaderCell.Tag = item;
            }

            var instrumentTypes = GetAllInstrumentTypes(model, historyInfos);
            var clientServiceOP = ClientServiceOP.Instance.SampleManagerService;
            var graphDataTypes = clientServiceOP.GetSpecificClassGraphDataTypes(instrumentTypes, new ReportType[] { this.Report },
                new UserGraphClass[] { UserGraphClass.Hist, UserGraphClass.ReportScatter, UserGraphClass.ResearchScatter });
            var sampleGraph = LoadHistoryGraphManager.Instance.GetSampleGraph(
                new SampleTestIdentifier(model.Identifier, model.CurrentTest.Identifier));
            var graph = sampleGraph == null ? null : sampleGraph.Graph;
            // The graph types come from the service for these instruments, and the graph data from
            // the current sample only.
            var rowNumber = dgvAllInfo.SetShowGraphTypes(graphDataTypes, graph);
            var minRowCount = Math.Max(rowNumber, MinDgvRowCount);
            var curCount = dgvAllInfo.RowCount;
            if (curCount < minRowCount) dgvAllInfo.Rows.Add(minRowCount - curCount);
        }

        /// <summary>
        /// 绑定tag
        /// </summary>
        private void BindTagToNeedMergeCells()
        {
            // Tags every cell of the comment and graph columns that CheckColumnNeedMerge reports,
            // joining the column's sample identifier with the name of the row's section. So all
            // cells in one section of one column share a tag; for example, every remark row of
            // sample A1 carries "A1Comment". Graph cells outside every image section get the
            // shared EmptyCell tag, and comment cells outside the three sections are left
            // untagged.
            var columnCount = dgvAllInfo.ColumnCount;
            var rowCount = dgvAllInfo.RowCount;
            var commentColTag = dgvAllInfo.CommentColTag;
            var graphColTag = dgvAllInfo.GraphColTag;
            for (int i = 0; i < columnCount; i++)
            {
                //检查是否是合并列，合并列进行标记
                if (dgvAllInfo.CheckColumnNeedMerge(i))
                {
                    var columnTag = dgvAllInfo.Columns[i].Tag == null ? string.Empty : (string)dgvAllInfo.Columns[i].Tag;
                    var sampleIdentifier = dgvAllInfo.Columns[i].HeaderCell.Tag == null ? string.Empty : (string)dgvAllInfo.Columns[i].HeaderCell.Tag;
                    if (columnTag == commentColTag)
                    {
                        for (int j = 0; j < rowCount; j++)
                        {
                            if (dgvAllInfo.IsCommentSectionContentCell(j))
                            {
                                dgvAllInfo[i, j].Tag = sampleIdentifier + CommentCellTagStr;
                            }
                            else if (dgvAllInfo.IsDiagnosisSectionContentCell(j))
                            {
                                dgvAllInfo[i, j].Tag = sampleIdentifier + DiagnosisCellTagStr;
                            }
                            else if (dgvAllInfo.IsMicroParameterSectionContentCell(j))
                            {
                                dgvAllInfo[i, j].Tag = sampleIdentifier + MicroParameterCellTagStr;
                            }
                        }
                    }
                    else if (columnTag == graphColTag)
                    {
                        for (int j = 0; j < rowCount; j++)
                        {
                            if (dgvAllInfo.IsDiffImageSectionCell(j))
                            {
                                dgvAllInfo[i, j].Tag = sampleIdentifier + DiffGraghCellTagStr;
                            }
                            else if (dgvAllInfo.IsWnbImageSectionCell(j))
                            {
                                dgvAllInfo[i, j].Tag = sampleIdentifier + WnbGraphCellTagStr;
                            }
                            else if (dgvAllInfo.IsRbcImageSectionCell(j))
                            {
                                dgvAllInfo[i, j].Tag = sampleIdentifier + RbcGraphCellTagStr;
                            }
                            else if (dgvAllInfo.IsPltImageSectionCell(j))
                            {
                                dgvAllInfo[i, j].Tag = sampleIdentifier + PltGraphCellTagStr;
                            }
                            else if (dgvAllInfo.IsRetImageSectionCell(j))
                            {
                                dgvAllInfo[i, j].Tag = sampleIdentifier + RetGraphCellTagStr;
                            }
                            else if (dgvAllInfo.IsBasoImageSectionCell(j))
                            {
                                dgvAllInfo[i, j].Tag = sampleIdentifier + BasoGraphCellTagStr;
                            }
                            else if (dgvAllInfo.IsNrbcImageSectionCell(j))
                            {
                                dgvAllInfo[i, j].Tag = sampleIdentifier + NrbcGraphCellTagStr;
                            }
                            else if (dgvAllInfo.IsRetExtImageSectionCell(j))
                            {
                                dgvAllInfo[i, j].Tag = sampleIdentifier + RetExtGraphCellTagStr;
                            }
                            else if (dgvAllInfo.IsPltOImageSectionCell(j))
                            {
                                dgvAllInfo[i, j].Tag = sampleIdentifier + PltOGraphCellTagStr;
                            }
                            else
                            {
                                dgvAllInfo[i, j].Tag = GraphColNeedMergeEmptyCellTag;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 全部显示的数据
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void OnDgvAllInfoCellValueNeeded(object sender, DataGridViewCellValueEventArgs e)
        {
            // Routes each cell by its column tag: parameter columns use the row's parameter
            // description, comment columns the row's section, and graph columns the row's image.
            // Padding rows have no header tag and show empty in parameter columns.
            if (e.RowIndex >= 0 && e.ColumnIndex >= 0)
            {
                var tag = dgvAllInfo.Columns[e.ColumnIndex].Tag == null ? string.Empty : (string)dgvAllInfo.Columns[e.ColumnIndex].Tag;
                //header是文本合并表示哪个样本
                var header = dgvAllInfo.Columns[e.ColumnIndex].HeaderCell.Tag == null ? string.Empty : (string)dgvAllInfo.Columns[e.ColumnIndex].HeaderCell.Tag;
                if (tag == dgvAllInfo.ParameterColTag)
                {
                    if (dgvAllInfo.Rows[e.RowIndex].HeaderCell.Tag != null)
                    {
                        ParamDisplayDescription description = (ParamDisplayDescription)dgvAllInfo.Rows[e.RowIndex].HeaderCell.Tag;
                        e.Value = GetParamColCellValue(description, header);
                    }
                    else
                    {
                        e.Value = string.Empty;
                    }
                }
                else if (tag == dgvAllInfo.CommentColTag)
                {
                    int rowIndex = e.RowIndex;
                    e.Value = GetCommentColCellValue(rowIndex, header);
                }
                else if (tag == dgvAllInfo.GraphColTag)
                {
                    int rowIndex = e.RowIndex;
                    e.Value = GetGraphColCellValue(rowIndex, header);
                }
                else
                {
                    e.Value = string.Empty;
                }
            }
        }

        /// <summary>
        /// 获取参数列某一格的值
        /// </summary>
        /// <param name="paramDescription"></param>
        /// <param name="sampleIdentifier"></param>
        /// <returns></returns>
        private object GetParamColCellValue(ParamDisplayDescription paramDescription, string sampleIdentifier)
        {

            // Finds the sample's parameters through GetData, looking in the history records first
            // and then at the current sample. The parameter is matched on unmapped name and use
            // type. Numeric results are formatted, other result objects are returned as they are,
            // and missing or unit-rejected results show empty.
            var paramName = paramDescription.Name;
            var useType = paramDescription.UseType;
            var paramModels = GetData(sampleIdentifier, (history) => CombineParamModels(history.TestParameters.ToArray(), history.CustomParamResult.ToArray()), (cur) =>
            {
                return GetCurSampleParamModels(cur);
            });
            var param = (paramModels == null) ? null : paramModels.FirstOrDefault(p => p.ParamUseType == useType && p.Name == paramName);
            if (param != null && param.IsShowCustomParamHistoryResult(CustomParamCurrentUnit))
            {
                var format = ParamResultHelper.GetResultFormat(param, 0);
                return (param.Result is double) ? ((double)(param.Result)).ToString(format, CultureInfo.CurrentCulture) : param.Result;
            }
            return string.Empty;
        }

        /// <summary>
        /// Takes the blood-routine parameters from GetCurrentParameters rather than from a test's
        /// Parameters, then appends the custom results; returns an empty array without a model.
        /// </summary>
        private ParamModel[] GetCurSampleParamModels(ISampleViewModel viewModel)
        {
            if (viewModel == null) { return new ParamModel[0]; }
            var curModel = viewModel.ViewModel;
            var paramModels = (curModel == null) ? new ParamModel[0] : curModel.GetCurrentParameters(new List<ReportType> { Report });
            var customParamModels = (curModel == null) ? new ParamModel[0] : curModel.CustomParamResult;
            return CombineParamModels(paramModels, customParamModels);
        }

        /// <summary>
        /// Returns the blood-routine remark, or empty when there are no remarks or none for that
        /// report.
        /// </summary>
        private string GetBloodRoutineReportRemark(Dictionary<ReportType, string> remarks)
        {
            if (remarks == null)
            {
                return string.Empty;
            }
            if (!remarks.ContainsKey(ReportType.BloodRoutine))
            {
                return string.Empty;
            }
            return remarks[ReportType.BloodRoutine];
        }

        /// <summary>
        /// 综合信息列取样本
        /// </summary>
        /// <param name="rowIndex"></param>
        /// <param name="sampleIdentifier"></param>
        /// <returns></returns>
        private string GetCommentColCellValue(int rowIndex, string sampleIdentifier)
        {
            // Each section has a title row with a fixed caption and content rows with the sample's
            // remark, diagnosis or micro-check text; null text becomes empty.
            string retValue = String.Empty;
            if (dgvAllInfo.IsCommentSectionContentCell(rowIndex))
            {
                string comment = GetData(sampleIdentifier, (history) => GetBloodRoutineReportRemark(history.Remark), (cur) => GetBloodRoutineReportRemark(cur.ReportRemarks));
                comment = comment == null ? string.Empty : comment;
                retValue = comment;
            }
            else if (dgvAllInfo.IsCommentSectionTitleCell(rowIndex))
            {
                retValue = ResManager.GetStrOrId("IDS_REMARK");
            }
            else if (dgvAllInfo.IsDiagnosisSectionContentCell(rowIndex))
            {
                var diagnosis = GetData(sampleIdentifier, (history) => history.Diagnosis, (cur) => cur.ViewModel == null ? string.Empty : cur.ViewModel.GetDiagnosis());
                diagnosis = diagnosis == null ? string.Empty : diagnosis;
                retValue = diagnosis;
            }
            else if (dgvAllInfo.IsDiagnosisSectionTitleCell(rowIndex))
            {
                retValue = ResManager.GetStrOrId("IDS_TITLE_DIAGNOSIS"); //诊断提示
            }
            else if (dgvAllInfo.IsMicroParameterSectionContentCell(rowIndex))
            {
                string wbcResult = GetData(sampleIdentifier, (history) => UIHelper.WbcParametersResultToString(history.MicroCheckParameters.ToArray()),
                    (cur) => cur.ViewModel == null ? string.Empty : UIHelper.WbcParametersResultToString(cur.ViewModel.MicroCheckResult));
                string morphologyResult = GetData(sampleIdentifier, (history) =>
                    UIHelper.MorphologyResultToString(history.MorphologyCheckResult.ToArray()),
                    (cur) => cur.ViewModel == null ? string.Empty : UIHelper.MorphologyResultToString(cur.ViewModel.MorphologyCheckResult));
                // Only non-empty parts are joined, one per line, so a cell with only morphology
                // text has no leading blank line.
                var contents = new List<string> { wbcResult, morphologyResult };
                var results = contents.Where((p) => !string.IsNullOrEmpty(p)).Select((p) => p).ToList();
                retValue = string.Join(Environment.NewLine, results);
            }
            else if (dgvAllInfo.IsMicroParameterSectionTitleCell(rowIndex))
            {
                retValue = ResManager.GetStrOrId("IDS_TITLE_MICRO_CHECK"); //样本微观数据
            }
            else
            {
                retValue = string.Empty;
            }
            return retValue;
        }

        /// <summary>
        /// Resolves a sample identifier to its data. The first history record with that identifier
        /// wins, and only when none matches is the identifier compared with the current sample.
        /// Returns null for an empty identifier, a missing fetcher, or an identifier that matches
        /// neither. The class constraint lets null mean not found.
        /// </summary>
        private TTarget GetData<TTarget>(string sampleIdentifier, Func<HistoryInfo, TTarget> historySampleDataFetcher,
            Func<ISampleViewModel, TTarget> curSampleDataFetcher)
            where TTarget : class
        {
            if (string.IsNullOrEmpty(sampleIdentifier) || historySampleDataFetcher == null || curSampleDataFetcher == null)
            {
                return null;
            }
            var trendInfos = this.sampleModel.TrendHistoryInfos;
            var curModel = this.sampleModel.ViewModel;
            var curSampleIdentifier = curModel == null ? string.Empty : curModel.Identifier;
            var historyInfor = trendInfos == null ? null : trendInfos.FirstOrDefault(p => p.SampleIdentifier == sampleIdentifier);
            if (historyInfor != null)
            {
                return historySampleDataFetcher(historyInfor);
            }
            else
            {
                if (sampleIdentifier == curSampleIdentifier)
                {
                    return curSampleDataFetcher(this.sampleModel);
                }
            }
            return null;
        }

        /// <summary>
        /// 图像列取值
        /// </summary>
        /// <param name="rowIndex"></param>
        /// <param name="sampleIdentifier"></param>
        /// <returns></returns>
        private object GetGraphColCellValue(int rowIndex, string sampleIdentifier)
        {
            // Rows outside every image section, marked by the -1 value from GetRowGraphType, show
            // empty, as does a sample without a blood-routine test identifier. Otherwise each
            // image is rendered once per sample-and-test key and graph type, then served from
            // allInfoDgvGraphCache.
            var rowGraphType = GetRowGraphType(rowIndex);
            if (rowGraphType == (GraphDataType)(-1))
            {
                return string.Empty;
            }

            var sample = GetData(sampleIdentifier, (history) => history.SampleIdentifier, (cur) =>
            {
                return cur.ViewModel == null ? string.Empty : cur.ViewModel.Identifier;
            });

            var test = GetData(sampleIdentifier, (history) => history.BloodRoutineTestIdentifier, (cur) =>
            {
                return cur.ViewModel == null ? string.Empty : cur.ViewModel.GetCurrentBloodRoutineTestIdentifier();
            });

            if (string.IsNullOrEmpty(test))
            {
                return string.Empty;
            }

            var testIdentifier = sample + test;

            //将图片数据放缓存 allInfoDgvGraphCache
            if (!this.allInfoDgvGraphCache.ContainsKey(testIdentifier))
            {
                this.allInfoDgvGraphCache[testIdentifier] = new Dictionary<GraphDataType, Image>();
            }

            if (!this.allInfoDgvGraphCache[testIdentifier].ContainsKey(rowGraphType))
            {
                this.allInfoDgvGraphCache[testIdentifier][rowGraphType] = GetSampleGraph(rowGraphType, sample, test);
            }

            return this.allInfoDgvGraphCache[testIdentifier][rowGraphType];
        }

        /// <summary>
        /// Loads the graph the same way as the row-based overload, but picks the renderer by graph
        /// type and draws at the larger all-information sizes: 150 by 105 for histograms and 150
        /// square for scatters. Types not listed return null.
        /// </summary>
        private Image GetSampleGraph(GraphDataType graphType, string sampleID, string testID)
        {
            var analyzeGraph = LoadHistoryGraphManager.Instance.GetSampleGraph(new SampleTestIdentifier(sampleID, testID));
            var graphData = analyzeGraph == null ? null : analyzeGraph.Graph;
            var analyzeInfo = analyzeGraph == null ? null : analyzeGraph.AnalyzeInfo;
            switch (graphType)
            {
                case GraphDataType.Wbc:
                    return GetImageWBC(graphData, dgvAllInfoHistSize);
                case GraphDataType.Rbc:
                    return GetImageRBC(graphData, dgvAllInfoHistSize);
                case GraphDataType.Plt:
                    return GetImagePLT(graphData, dgvAllInfoHistSize);
                case GraphDataType.Baso:
                case GraphDataType.Diff:
                case GraphDataType.Ret:
                case GraphDataType.Nrbc:
                case GraphDataType.PltO:
                case GraphDataType.RetExt:
                case GraphDataType.Wnb:
                    return GetScatterImage(analyzeInfo, graphData, graphType, dgvAllInfoScatterSize);
                default:
                    return null;
            }
        }

        /// <summary>
        /// Checks the grid's image sections in a fixed order and returns the first match; -1 cast
        /// to GraphDataType marks a row that belongs to no image section.
        /// </summary>
        private GraphDataType GetRowGraphType(int rowIndex)
        {
            GraphDataType type = (GraphDataType)(-1);
            if (dgvAllInfo.IsDiffImageSectionCell(rowIndex))
            {
                type = GraphDataType.Diff;
            }
            else if (dgvAllInfo.IsWnbImageSectionCell(rowIndex))
            {
                type = GraphDataType.Wnb;
            }
            else if (dgvAllInfo.IsWbcImageSectionCell(rowIndex))
            {
                type = GraphDataType.Wbc;
            }
            else if (dgvAllInfo.IsRbcImageSectionCell(rowIndex))
            {
                type = GraphDataType.Rbc;
            }
            else if (dgvAllInfo.IsPltImageSectionCell(rowIndex))
            {
                type = GraphDataType.Plt;
            }
            else if (dgvAllInfo.IsRetImageSectionCell(rowIndex))
            {
                type = GraphDataType.Ret;
            }
            else if (dgvAllInfo.IsBasoImageSectionCell(rowIndex))
            {
                type = GraphDataType.Baso;
            }
            else if (dgvAllInfo.IsNrbcImageSectionCell(rowIndex))
            {
                type = GraphDataType.Nrbc;
            }
            else if (dgvAllInfo.IsRetExtImageSectionCell(rowIndex))
            {
                type = GraphDataType.RetExt;
            }
            else if (dgvAllInfo.IsPltOImageSectionCell(rowIndex))
            {
                type = GraphDataType.PltO;
            }

            return type;
        }

        /// <summary>
        /// Empties the per-sample image maps and then the outer map, so the rebuilt grid renders
        /// its images anew.
        /// </summary>
        private void ClearAllInfoDgvGraphCache()
        {
            if (this.allInfoDgvGraphCache != null)
            {
                foreach (var dict in this.allInfoDgvGraphCache)
                {
                    if (dict.Value != null)
                    {
                        dict.Value.Clear();
                    }
                }
                this.allInfoDgvGraphCache.Clear();
            }
        }

        /// <summary>
        /// Gives the zoom-window title for a content row of the comment column; other rows get an
        /// empty title.
        /// </summary>
        private string GetCommentColCellTitle(int rowIndex)
        {
            if (dgvAllInfo.IsCommentSectionContentCell(rowIndex))
            {
                return ResManager.GetStrOrId("IDS_REMARK");
            }
            if (dgvAllInfo.IsDiagnosisSectionContentCell(rowIndex))
            {
                return ResManager.GetStrOrId("IDS_TITLE_DIAGNOSIS");
            }
            if (dgvAllInfo.IsMicroParameterSectionContentCell(rowIndex))
            {
                return ResManager.GetStrOrId("IDS_TITLE_MICRO_CHECK");
            }
            return string.Empty;
        }

        private bool IsCommentColTitleCell(int rowIndex)
        {
            return dgvAllInfo.IsCommentSectionTitleCell(rowIndex)
                || dgvAllInfo.IsDiagnosisSectionTitleCell(rowIndex)
                || dgvAllInfo.IsMicroParameterSectionTitleCell(rowIndex);
        }

        /// <summary>
        /// 点击弹出放大图形的对话框
        /// </summary>
        /// <param name="sender">发送者</param>
        /// <param name="e">鼠标参数</param>
        private void OnDgvAllInfoCellClick(object sender, DataGridViewCellEventArgs e)
        {
            // Opens a zoom view for the clicked cell. In graph columns, WBC, RBC and PLT rows open
            // the histogram view and the other image rows the scatter view. In comment columns, a
            // text view opens with the section title, except for empty text and title rows.
            int rowIndex = e.RowIndex;
            int colIndex = e.ColumnIndex;
            if (colIndex < 0 || rowIndex < 0 || colIndex >= dgvAllInfo.ColumnCount || rowIndex >= dgvAllInfo.RowCount) return;
            var value = dgvAllInfo[colIndex, rowIndex].Value;

            if (value == null) return;
            string tag = dgvAllInfo.Columns[colIndex].Tag == null ? string.Empty : (string)dgvAllInfo.Columns[colIndex].Tag;
            if (tag == dgvAllInfo.GraphColTag)
            {
                if (value is Image)
                {
                    var img = value as Image;
                    if (dgvAllInfo.IsWbcImageSectionCell(rowIndex) || dgvAllInfo.IsRbcImageSectionCell(rowIndex) || dgvAllInfo.IsPltImageSectionCell(rowIndex))
                    {
                        ZoomFormManager.ShowHist2DZoomForm(img, histZoomSize);
                    }
                    else if (dgvAllInfo.IsDiffImageSectionCell(rowIndex) || dgvAllInfo.IsWnbImageSectionCell(rowIndex) || dgvAllInfo.IsRetImageSectionCell(rowIndex)
                        || dgvAllInfo.IsBasoImageSectionCell(rowIndex) || dgvAllInfo.IsNrbcImageSectionCell(rowIndex) || dgvAllInfo.IsRetExtImageSectionCell(rowIndex) || dgvAllInfo.IsPltOImageSectionCell(rowIndex))
                    {
                        ZoomFormManager.ShowScatter2DZoomForm(img, scatterZoomSize);
                    }
                }
            }
            else if (tag == dgvAllInfo.CommentColTag)
            {
                // Comment-column values come from GetCommentColCellValue, which always returns a
                // string.
                string txt = (string)value;
                if (!string.IsNullOrEmpty(txt) && !IsCommentColTitleCell(rowIndex))
                {
                    string title = GetCommentColCellTitle(rowIndex);
                    ZoomFormManager.ShowTextZoomForm(title, txt);
                }
            }
        }
        #endregion


        #region RadioButton Child Menu Control
        /// <summary>
        /// Links each stored menu option to its radio button, so the saved view can be restored
        /// from configuration.
        /// </summary>
        private readonly Dictionary<HistoryTrendChildMenuOption, MRRadioButton> radioButtonTrendMenuMap = new Dictionary<HistoryTrendChildMenuOption, MRRadioButton>();

        private void InitRadioButtonChildMenuEnumMap()
        {
            radioButtonTrendMenuMap.Clear();

            radioButtonTrendMenuMap[HistoryTrendChildMenuOption.AllInfo] = rdoAllInfo;
            radioButtonTrendMenuMap[HistoryTrendChildMenuOption.ParameterCompare] = rdoParam;
            radioButtonTrendMenuMap[HistoryTrendChildMenuOption.TrendGraph] = rdoTrend;
            radioButtonTrendMenuMap[HistoryTrendChildMenuOption.GraphCompare] = rdoGraph;
        }


        /// <summary>
        /// An option that is not in the map falls back to the all-information view.
        /// </summary>
        private MRRadioButton GetCurSelectedChildMenuByConfigFile()
        {
            var historyTrendConfig = ConfigProvider.ReadConfig<HistoryTrendConfig>();
            var historyTrendOption = historyTrendConfig.CurSelectedHistoryTrendOption;

            var curSelectRadioButton = radioButtonTrendMenuMap.ContainsKey(historyTrendOption)
                ? radioButtonTrendMenuMap[historyTrendOption] : rdoAllInfo;
            return curSelectRadioButton;
        }

        /// <summary>
        /// Turns the checked button into a menu option, defaulting to AllInfo, and writes it into
        /// the stored HistoryTrendConfig.
        /// </summary>
        private void UpdateHistoryTrendConfig()
        {
            HistoryTrendChildMenuOption historyTrendOption = HistoryTrendChildMenuOption.AllInfo;
            if (rdoAllInfo.Checked)
            {
                historyTrendOption = HistoryTrendChildMenuOption.AllInfo;
            }
            else if (rdoParam.Checked)
            {
                historyTrendOption = HistoryTrendChildMenuOption.ParameterCompare;
            }
            else if (rdoTrend.Checked)
            {
                historyTrendOption = HistoryTrendChildMenuOption.TrendGraph;
            }
            else if (rdoGraph.Checked)
            {
                historyTrendOption = HistoryTrendChildMenuOption.GraphCompare;
            }

            var historyTrendConfig = ConfigProvider.ReadConfig<HistoryTrendConfig>();
            historyTrendConfig.CurSelectedHistoryTrendOption = historyTrendOption;
            historyTrendConfig.UpdateConfig(false);
        }

        /// <summary>
        /// Checks the configured button without running OnCheckedChanged, which would save the
        /// configuration again and refresh. The finally block reattaches the handlers even if
        /// reading the configuration throws.
        /// </summary>
        private void SetRadioButtonCheckStateOnly()
        {
            try
            {
                UnRegisterRadioButtonCheckEvents();

                var curSelectedChildMenu = GetCurSelectedChildMenuByConfigFile();
                if (curSelectedChildMenu == null)
                {
                    rdoAllInfo.Checked = true;
                }
                else
                {
                    curSelectedChildMenu.Checked = true;
                }
            }
            finally
            {
                RegisterRadioButtonCheckEvents();
            }
        }

        /// <summary>
        /// Detaching first ensures each button has OnCheckedChanged attached exactly once, whatever
        /// its state was before.
        /// </summary>
        private void RegisterRadioButtonCheckEvents()
        {
            UnRegisterRadioButtonCheckEvents();

            this.rdoParam.CheckedChanged += OnCheckedChanged;
            this.rdoGraph.CheckedChanged += OnCheckedChanged;
            this.rdoTrend.CheckedChanged += OnCheckedChanged;
            this.rdoAllInfo.CheckedChanged += OnCheckedChanged;
        }

        private void UnRegisterRadioButtonCheckEvents()
        {
            this.rdoParam.CheckedChanged -= OnCheckedChanged;
            this.rdoGraph.CheckedChanged -= OnCheckedChanged;
            this.rdoTrend.CheckedChanged -= OnCheckedChanged;
            this.rdoAllInfo.CheckedChanged -= OnCheckedChanged;
        }
        #endregion

        #region Clean Up
        /// <summary>
        /// Disposes the designer's component container before the base class cleanup.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Fields
        /// <summary>
        /// Suffixes that BindTagToNeedMergeCells appends to a sample identifier to tag the sections
        /// of a comment column.
        /// </summary>
        const string CommentCellTagStr = "Comment";
        const string DiagnosisCellTagStr = "Diagnosis";
        const string MicroParameterCellTagStr = "MicroParameter";

        /// <summary>
        /// Suffixes for the image sections of a graph column, used the same way.
        /// </summary>
        const string DiffGraghCellTagStr = "DiffGraph";
        const string WnbGraphCellTagStr = "WnbGraph";
        const string RbcGraphCellTagStr = "RbcGraph";
        const string PltGraphCellTagStr = "PltGraph";
        const string RetGraphCellTagStr = "RetGraph";
        const string BasoGraphCellTagStr = "BasoGraph";
        const string NrbcGraphCellTagStr = "NrbcGraph";
        const string RetExtGraphCellTagStr = "RetExtGraph";
        const string PltOGraphCellTagStr = "PltOGraph";

        /// <summary>
        /// Images for the all-information grid, keyed by sample identifier plus test identifier and
        /// then by graph type; RefreshDgvAllInfo clears it on every rebuild.
        /// </summary>
        Dictionary<string, Dictionary<GraphDataType, Image>> allInfoDgvGraphCache = new Dictionary<string, Dictionary<GraphDataType, Image>>();
        /// <summary>
        /// Render sizes for all-information graph cells; the width matches GraphColWidth.
        /// </summary>
        Size dgvAllInfoHistSize = new System.Drawing.Size(150, 105);
        Size dgvAllInfoScatterSize = new System.Drawing.Size(150, 150);


        /// <summary>
        /// Set only by SetModel; the refresh paths check it for null, while the cell and trend
        /// callbacks read it directly.
        /// </summary>
        private ISampleViewModel sampleModel;

        /// <summary>
        /// Widths of the parameter, comment and graph columns of the all-information grid; the
        /// parameter width also serves as the width of the history columns in the comparison grid.
        /// </summary>
        private const int ParameterColWidth = 80;
        private const int CommentColWidth = 200;
        private const int GraphColWidth = 150;

        /// <summary>
        /// Lower bound on the number of rows in the all-information grid after padding.
        /// </summary>
        private const int MinDgvRowCount = 20;
        private const string GraphColNeedMergeEmptyCellTag = "EmptyCell";

        /// <summary>
        /// All flags start true, so the first time each view is shown it is built.
        /// </summary>
        private bool needRefreshParm = true;
        private bool needRefreshTrend = true;
        private bool needRefreshGraph = true;
        private bool needRefreshAllInfo = true;

        /// <summary>
        /// Null until CustomParamCurrentUnit is first read; replaced on every model change.
        /// </summary>
        Lazy<Dictionary<string, string>> customParamCurrentUnit;
        #endregion

        #region Component Designer generated code
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private MRTableLayoutPanel mainTableLayout;
        private System.Windows.Forms.Panel panel1;
        /// <summary>
        /// dgvGraph and dgvAllInfo run in virtual mode and fill cells through their CellValueNeeded
        /// handlers, while dgvParams holds its values directly in its cells.
        /// </summary>
        private MRDataGridView dgvGraph;
        private MRDataGridView dgvParams;
        private HistoryTrendCtrl trendCtrl;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private MRRadioButton rdoGraph;
        private MRRadioButton rdoParam;
        private MRRadioButton rdoTrend;
        private MRRadioButton rdoAllInfo;
        private HistoryTrendAllInfoDataGridView dgvAllInfo;

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.mainTableLayout = new MRTableLayoutPanel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.dgvGraph = new MRDataGridView();
            this.dgvParams = new MRDataGridView();
            this.trendCtrl = new HistoryTrendCtrl();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.rdoGraph = new MRRadioButton();
            this.rdoParam = new MRRadioButton();
            this.rdoTrend = new MRRadioButton();
            this.rdoAllInfo = new MRRadioButton();
            this.dgvAllInfo = new LabXpertDmuClient.HistoryTrendAllInfoDataGridView();
            this.mainTableLayout.SuspendLayout();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvGraph)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvParams)).BeginInit();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // mainTableLayout
            // 
            this.mainTableLayout.ColumnCount = 1;
            this.mainTableLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.mainTableLayout.Controls.Add(this.panel1, 0, 1);
            this.mainTableLayout.Controls.Add(this.tableLayoutPanel1, 0, 0);
            this.mainTableLayout.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mainTableLayout.Location = new System.Drawing.Point(0, 0);
            this.mainTableLayout.Margin = new System.Windows.Forms.Padding(0);
            this.mainTableLayout.Name = "mainTableLayout";
            this.mainTableLayout.RowCount = 2;
            this.mainTableLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 50F));
            this.mainTableLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.mainTableLayout.Size = new System.Drawing.Size(959, 702);
            this.mainTableLayout.TabIndex = 0;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.dgvGraph);
            this.panel1.Controls.Add(this.dgvParams);
            this.panel1.Controls.Add(this.trendCtrl);
            this.panel1.Controls.Add(this.dgvAllInfo);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(3, 53);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(953, 646);
            this.panel1.TabIndex = 3;
            // 
            // dgvGraph
            // 
            this.dgvGraph.AllowUserToAddRows = false;
            this.dgvGraph.AllowUserToDeleteRows = false;
            this.dgvGraph.AllowUserToResizeColumns = false;
            this.dgvGraph.RowHeadersWidth = 100;
            this.dgvGraph.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this.dgvGraph.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
            this.dgvGraph.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.None;
            this.dgvGraph.BackgroundColor = System.Drawing.Color.White;
            this.dgvGraph.CrossHeadText = null;
            this.dgvGraph.Identifier = null;
            this.dgvGraph.Location = new System.Drawing.Point(561, 409);
            this.dgvGraph.Name = "dgvGraph";
            this.dgvGraph.PageRepeatPrint = false;
            this.dgvGraph.PrintId = null;
            this.dgvGraph.Size = new System.Drawing.Size(240, 150);
            this.dgvGraph.TabIndex = 4;
            this.dgvGraph.VirtualMode = true;
            this.dgvGraph.VirtualModeSortedColumn = null;
            this.dgvGraph.VirtualModeSortOrder = System.Windows.Forms.SortOrder.None;
            this.dgvGraph.CellValueNeeded += new System.Windows.Forms.DataGridViewCellValueEventHandler(this.OnDgvGraphCellValueNeeded);
            // 
            // dgvParams
            // 
            this.dgvParams.AllowUserToAddRows = false;
            this.dgvParams.AllowUserToDeleteRows = false;
            this.dgvParams.AllowUserToResizeColumns = false;
            this.dgvParams.RowHeadersWidth = 135;
            this.dgvParams.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this.dgvParams.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.None;
            this.dgvParams.BackgroundColor = System.Drawing.Color.White;
            this.dgvParams.CrossHeadText = null;
            this.dgvParams.Identifier = null;
            this.dgvParams.Location = new System.Drawing.Point(581, 158);
            this.dgvParams.Name = "dgvParams";
            this.dgvParams.PageRepeatPrint = false;
            this.dgvParams.PrintId = null;
            this.dgvParams.Size = new System.Drawing.Size(240, 150);
            this.dgvParams.TabIndex = 3;
            this.dgvParams.VirtualModeSortedColumn = null;
            this.dgvParams.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvParams.VirtualModeSortOrder = System.Windows.Forms.SortOrder.None;
            // 
            // trendCtrl
            // 
            this.trendCtrl.ColumnCount = 2;
            this.trendCtrl.HorizontalScrollingOffset = 0;
            this.trendCtrl.Location = new System.Drawing.Point(5, 14);
            this.trendCtrl.Margin = new System.Windows.Forms.Padding(5);
            this.trendCtrl.Name = "trendCtrl";
            this.trendCtrl.RowCount = 10;
            this.trendCtrl.Size = new System.Drawing.Size(510, 482);
            this.trendCtrl.TabIndex = 2;
            this.trendCtrl.TrendProperty.AlarmHPointColor = System.Drawing.Color.Red;
            this.trendCtrl.TrendProperty.AlarmLPointColor = System.Drawing.Color.Blue;
            this.trendCtrl.TrendProperty.AvgLineStyle = System.Drawing.Drawing2D.DashStyle.DashDot;
            this.trendCtrl.TrendProperty.AvgLineWidth = 1F;
            this.trendCtrl.TrendProperty.DateFormat = "yyyy-MM-dd";
            this.trendCtrl.TrendProperty.DecimalDigits = 4;
            this.trendCtrl.TrendProperty.DeltaOutofControlColor = System.Drawing.Color.Red;
            this.trendCtrl.TrendProperty.FrameLineColor = System.Drawing.Color.Black;
            this.trendCtrl.TrendProperty.FrameLineWidth = 1F;
            this.trendCtrl.TrendProperty.IntegerDigits = 4;
            this.trendCtrl.TrendProperty.InvalidPointColor = System.Drawing.Color.Red;
            this.trendCtrl.TrendProperty.LimitLineStyle = System.Drawing.Drawing2D.DashStyle.Dot;
            this.trendCtrl.TrendProperty.MarginV = 10;
            this.trendCtrl.TrendProperty.NavigationColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.trendCtrl.TrendProperty.NavigationPrintColor = System.Drawing.Color.White;
            this.trendCtrl.TrendProperty.ParamSpaceHeight = 50;
            this.trendCtrl.TrendProperty.PointBrushColor = System.Drawing.Color.Black;
            this.trendCtrl.TrendProperty.PointWidth = 5F;
            this.trendCtrl.TrendProperty.SpacePixelH = 5;
            this.trendCtrl.TrendProperty.SpacePixelV = 5;
            this.trendCtrl.TrendProperty.TextColor = System.Drawing.Color.Black;
            this.trendCtrl.TrendProperty.TimeFormat = "hh:mm:ss";
            this.trendCtrl.TrendProperty.TrendLineColor = System.Drawing.Color.Black;
            this.trendCtrl.TrendProperty.TrendLineWidth = 1F;
            this.trendCtrl.VerticalScrollingOffset = 0;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 4;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel1.Controls.Add(this.rdoGraph, 3, 0);
            this.tableLayoutPanel1.Controls.Add(this.rdoParam, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.rdoTrend, 2, 0);
            this.tableLayoutPanel1.Controls.Add(this.rdoAllInfo, 0, 0);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(3, 3);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 1;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(953, 44);
            this.tableLayoutPanel1.TabIndex = 4;
            // 
            // rdoGraph
            // 
            this.rdoGraph.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.rdoGraph.AutoSize = true;
            this.rdoGraph.Image = null;
            this.rdoGraph.Location = new System.Drawing.Point(735, 9);
            this.rdoGraph.Name = "rdoGraph";
            this.rdoGraph.Padding = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.rdoGraph.Size = new System.Drawing.Size(149, 25);
            this.rdoGraph.TabIndex = 2;
            this.rdoGraph.TabStop = true;
            this.rdoGraph.Text = "#直方图/散点图";
            this.rdoGraph.UseVisualStyleBackColor = true;
            // 
            // rdoParam
            // 
            this.rdoParam.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.rdoParam.AutoSize = true;
            this.rdoParam.Image = null;
            this.rdoParam.Location = new System.Drawing.Point(87, 9);
            this.rdoParam.Name = "rdoParam";
            this.rdoParam.Padding = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.rdoParam.Size = new System.Drawing.Size(110, 25);
            this.rdoParam.TabIndex = 0;
            this.rdoParam.TabStop = true;
            this.rdoParam.Text = "#参数对照";
            this.rdoParam.UseVisualStyleBackColor = true;
            // 
            // rdoTrend
            // 
            this.rdoTrend.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.rdoTrend.AutoSize = true;
            this.rdoTrend.Image = null;
            this.rdoTrend.Location = new System.Drawing.Point(428, 9);
            this.rdoTrend.Name = "rdoTrend";
            this.rdoTrend.Padding = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.rdoTrend.Size = new System.Drawing.Size(94, 25);
            this.rdoTrend.TabIndex = 1;
            this.rdoTrend.TabStop = true;
            this.rdoTrend.Text = "#趋势图";
            this.rdoTrend.UseVisualStyleBackColor = true;
            // 
            // rdoAllInfo
            // 
            this.rdoAllInfo.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.rdoAllInfo.AutoSize = true;
            this.rdoAllInfo.Image = null;
            this.rdoAllInfo.Location = new System.Drawing.Point(428, 9);
            this.rdoAllInfo.Name = "rdoAllInfo";
            this.rdoAllInfo.Padding = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.rdoAllInfo.Size = new System.Drawing.Size(94, 25);
            this.rdoAllInfo.TabIndex = 2;
            this.rdoAllInfo.TabStop = true;
            this.rdoAllInfo.Text = "#全部";
            this.rdoAllInfo.UseVisualStyleBackColor = true;
            // 
            // dgvAllInfo
            // 
            this.dgvAllInfo.AllowUserToAddRows = false;
            this.dgvAllInfo.AllowUserToDeleteRows = false;
            this.dgvAllInfo.AllowUserToResizeColumns = false;
            this.dgvAllInfo.ColumnHeadersHeight = 60;
            this.dgvAllInfo.RowHeadersWidth = 135;
            this.dgvAllInfo.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this.dgvAllInfo.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.None;
            this.dgvAllInfo.BackgroundColor = System.Drawing.Color.White;
            this.dgvAllInfo.CrossHeadText = null;
            this.dgvAllInfo.Identifier = null;
            this.dgvAllInfo.Location = new System.Drawing.Point(400, 120);
            this.dgvAllInfo.Name = "dgvAllInfo";
            this.dgvAllInfo.PageRepeatPrint = false;
            this.dgvAllInfo.PrintId = null;
            this.dgvAllInfo.Size = new System.Drawing.Size(240, 150);
            this.dgvAllInfo.TabIndex = 4;
            this.dgvAllInfo.VirtualMode = true;
            this.dgvAllInfo.VirtualModeSortedColumn = null;
            this.dgvAllInfo.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvAllInfo.VirtualModeSortOrder = System.Windows.Forms.SortOrder.None;
            this.dgvAllInfo.CellValueNeeded += new System.Windows.Forms.DataGridViewCellValueEventHandler(this.OnDgvAllInfoCellValueNeeded);
            this.dgvAllInfo.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.OnDgvAllInfoCellClick);
            // 
            // HistoryTrendPanel
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.mainTableLayout);
            this.Name = "HistoryTrendPanel";
            this.Size = new System.Drawing.Size(959, 702);
            this.mainTableLayout.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvGraph)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvParams)).EndInit();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion
    }

}
