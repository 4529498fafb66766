/*
 * Shows daily sample counts for one selected instrument over a month or a custom date range, with
 * one grid column per statistic item, and can export that grid to CSV. OnEnter resets the date
 * pickers, the include checkboxes and the instrument list, and empties the grid. Changing the
 * radio buttons re-runs the picker and instrument setup, and changing the instrument refreshes the
 * background checkbox. The start button checks the dates, collects the options on the UI thread,
 * and then runs the service's begin, poll and end calls on a background worker while busyStatistic
 * blocks further clicks. The result rebuilds the grid and is kept in the grid's Tag, which the
 * export button reads back.
 */
using System;
using System.IO;
using System.Text;
using System.Linq;
using System.Globalization;
using System.Windows.Forms;
using System.Collections.Generic;
using System.ComponentModel;
using Quavito.Hematology.Utility;
using Quavito.Hematology.Logger;
using Quavito.Hematology.PublicControls;
using Quavito.Hematology.CommonComponents;

using Quavito.Hematology.CommonTypes;
namespace LabXpertDmuClient
{
    using Quavito.Hematology.LabXpertServices;
    using DailySampleStatisticKey = Quavito.Hematology.CommonTypes.DailySampleStatisticKey;
    public partial class DailySampleStatisticPanel : ModulePanel
    {
        /// <summary>
        /// Largest span, in years from the start date, allowed between start and end; only checked
        /// in custom mode, where the end picker is visible.
        /// </summary>
        private const int MaxStatisticYearRange = 5;
        /// <summary>
        /// Set on the UI thread just before the worker starts and cleared through BeginInvoke in
        /// the worker's finally block; while it is true, both the start and export clicks return at
        /// once.
        /// </summary>
        private bool busyStatistic = false;
        // IVD's name for all of ivds' are selected
        private string allIvdsStr = ResManager.GetStrOrId("IDS_SET_ALL");

        #region Constructor
        public DailySampleStatisticPanel()
            : base()
        {
            // Must run first, because the lines below style the grid that InitializeComponent
            // creates.
            InitializeComponent();

            //dgv
            dgvStatResult.ReadOnly = true;
            // Zebra striping: plain rows use the dark theme color, and alternating rows and the
            // empty background use the light one.
            dgvStatResult.RowsDefaultCellStyle.BackColor = ThemeManager.Instance.ColorTable.ZebraDark;
            dgvStatResult.AlternatingRowsDefaultCellStyle.BackColor = ThemeManager.Instance.ColorTable.ZebraLight;
            dgvStatResult.BackgroundColor = ThemeManager.Instance.ColorTable.ZebraLight;
            dgvStatResult.RowTemplate.Height = 35;
            dgvStatResult.ColumnHeadersHeight = 35;
            
            // Double buffering cuts flicker while the grid is cleared and refilled.
            this.AutoScaleMode = AutoScaleMode.None;
            this.DoubleBuffered = true;
        }
        #endregion

        #region override : ModulePanel
        /// <summary>
        /// Replaces the designer's placeholder captions with resource strings, after the base class
        /// has loaded its own.
        /// </summary>
        public override void LoadCtrlsText()
        {
            base.LoadCtrlsText();

            lblStatType.Text = ResManager.GetStrOrId("IDS_STATISTIC_SAMPLESTAT_STATTYPE");
            rdoMonthStatType.Text = ResManager.GetStrOrId("IDS_STATISTIC_SAMPLESTAT_MONTHLYSTAT");
            rdoCustomStat.Text = ResManager.GetStrOrId("IDS_COUNT_USRR_DEFINED");
            lblIvdName.Text = ResManager.GetStrOrId("IDS_SAMPLE_ANALYSIS_INSTRUMENT");
            lblTestAnalyseTime.Text = ResManager.GetStrOrId("IDS_SAMPLE_INFO_TEST_DATE");
            lblInclude.Text = ResManager.GetStrOrId("IDS_STATISTIC_SAMPLESTAT_CONTAIN");
            ckbIncludeRepeate.Text = ResManager.GetStrOrId("IDS_MENU_REPEAT_RESULT");
            ckbIncludeBackground.Text = ResManager.GetStrOrId("IDS_STATISTIC_SAMPLESTAT_BACKGROUND");
            btnStartStat.Text = ResManager.GetStrOrId("IDS_STATISTIC_BEGIN");
            btnExport.Text = ResManager.GetStrOrId("IDS_MENU_EXPROT");
            // Only the fixed date column gets its header here; the item and daily-total columns
            // get theirs in FillDgvColumns each time results arrive.
            statDate.HeaderText = ResManager.GetStrOrId("IDS_SAMPLE_HISTORY_DATE");
        }

        /// <summary>
        /// Order matters: the pickers read the radio state; the checkboxes are reset to checked and
        /// enabled before InitStatIvdsSelection, so the background box can then be disabled for the
        /// first instrument. If these two were swapped, the box would end up enabled whatever the
        /// instrument.
        /// </summary>
        protected override void OnEnter()
        {
            base.OnEnter();

            InitDataTimePicker();
            InitContainCheckBox();
            InitStatIvdsSelection();

            // Passing null clears the Tag, the rows and the dynamic columns and disables export,
            // so results from an earlier visit are not shown or exported.
            ReFreshDgvData(null);
        }
        #endregion

        #region OnEnter subFunction
        /// <summary>
        /// Puts both include options back to checked and enabled; RefreshCkbIncludeBackground may
        /// then turn the background one off.
        /// </summary>
        private void InitContainCheckBox()
        {
            ckbIncludeRepeate.Checked = true;
            ckbIncludeRepeate.Enabled = true;
            ckbIncludeBackground.Checked = true;
            ckbIncludeBackground.Enabled = true;
        }

        /// <summary>
        /// Rebuilds the instrument list from the service. Each entry holds one display name, a
        /// one-element serial list and a one-element type list. If nothing is returned, the combo
        /// stays empty and unselected, and the start click then returns early because SelectedIndex
        /// is below zero.
        /// </summary>
        private void InitStatIvdsSelection()
        {
            combIvdName.Items.Clear();

            IVDInfo[] supportStatIvdInfos = ClientServiceOP.Instance.StatisticService.GetSupportStatisticIvds();
            List<KeyValuePair<string, string>> supportStatIvdSerialNos = GetSupportStatisticIvdSerialNos(supportStatIvdInfos);
            // GetSupportStatisticIvdSerialNos never returns null, so in practice this catches an
            // empty list, for example when no instrument has a serial number.
            if (supportStatIvdSerialNos == null ||
                supportStatIvdSerialNos.Count() <= 0)
            {
                return;
            }
            InstrumentType type;
            StatisticIvdSelection item;
            foreach (KeyValuePair<string, string> pair in supportStatIvdSerialNos)
            {
                // Uses the first IVD with this serial; if none matches, the enum's default value
                // is used.
                type = GetInstrumentTypeBySerialNo(supportStatIvdInfos, pair.Key);

                //加载仪器选项信息时，Text用仪器名，IvdSerialNoTag用仪器序列号集合，InstrumentTypeTag用仪器类型集合
                string name = pair.Value;
                List<string> tmpIvdSerialNos = new List<string>() { pair.Key };
                List<InstrumentType> tmpInstrumentTypes = new List<InstrumentType>() { type };
                item = new StatisticIvdSelection(name, tmpIvdSerialNos, tmpInstrumentTypes);
                combIvdName.Items.Add(item);
            }

            // Selects the first instrument, which can already trigger
            // OnCombIvdNameSelectedIndexChanged; the explicit call below makes sure the background
            // box is refreshed either way.
            combIvdName.SelectedIndex = 0;

            RefreshCkbIncludeBackground();
        }

        /// <summary>
        /// Linear search by serial number; the first match wins when serials repeat, and a miss
        /// returns default(InstrumentType) instead of throwing.
        /// </summary>
        private InstrumentType GetInstrumentTypeBySerialNo(IVDInfo[] supportIvds, string serialNo)
        {
            IVDInfo ivdInfo = supportIvds.FirstOrDefault(n => n.SerialNo == serialNo);
            if (ivdInfo == null)
            {
                return default(InstrumentType);
            }
            return ivdInfo.InstrumentType;
        }

        /// <summary>
        /// Turns the background option on (checked and enabled) when any relevant instrument type
        /// supports background statistics. Otherwise it is unchecked and disabled, so
        /// CollectSampleStatisticOption sends false. An empty combo leaves the box as it is.
        /// </summary>
        private void RefreshCkbIncludeBackground()
        {
            if (combIvdName.Items.Count <= 0)
            {
                return;
            }

            List<InstrumentType> supportBackGroundInstrumentTypes = new List<InstrumentType>();
            // The union of all types is used only when the selected entry's text equals
            // allIvdsStr; any other selection uses that entry's own type list.
            if (GetCurSelectedInstrumentName() == allIvdsStr)
            {
                supportBackGroundInstrumentTypes = GetAllSelectItemInstrumentTypes();
            }
            else
            {
                supportBackGroundInstrumentTypes = GetCurSelectedInstrumetTypes();
            }

            // An empty type list makes Any false, so the box is disabled.
            if (supportBackGroundInstrumentTypes.Any(type => ClientServiceOP.Instance.StatisticService.IsSupportBackGroundStatisticInstrumentType(type)))
            {
                ckbIncludeBackground.Checked = true;
                ckbIncludeBackground.Enabled = true;
            }
            else
            {
                ckbIncludeBackground.Checked = false;
                ckbIncludeBackground.Enabled = false;
            }
        }

        /// <summary>
        /// Collects the distinct instrument types over all combo entries, keeping first-seen order.
        /// The cast throws if an entry is not a StatisticIvdSelection; the null check only skips
        /// null entries.
        /// </summary>
        private List<InstrumentType> GetAllSelectItemInstrumentTypes()
        {
            List<InstrumentType> types = new List<InstrumentType>();
            foreach (object item in combIvdName.Items)
            {
                StatisticIvdSelection tmpItem = (StatisticIvdSelection)(item);
                if (tmpItem != null)
                {
                    List<InstrumentType> tmpInstrumentTypes = (List<InstrumentType>)(tmpItem.InstrumentTypeTag);
                    if (tmpInstrumentTypes != null && tmpInstrumentTypes.Any())
                    {
                        foreach (var type in tmpInstrumentTypes)
                        {
                            if (!types.Contains(type))
                            {
                                types.Add(type);
                            }
                        }
                    }
                }
            }

            return types;
        }

        /// <summary>
        /// Turns each IVD into a pair of serial number and display name, using the serial number
        /// when the name is empty; for example SerialNo "A1" with an empty name gives ("A1","A1").
        /// IVDs without a serial are dropped, duplicates are kept, and a null array gives an empty
        /// list.
        /// </summary>
        public List<KeyValuePair<string, string>> GetSupportStatisticIvdSerialNos(IVDInfo[] supportIvds)
        {
            if (supportIvds == null)
            {
                return new List<KeyValuePair<string, string>>();
            }

            List<KeyValuePair<string, string>> result = new List<KeyValuePair<string, string>>();
            foreach (IVDInfo ivd in supportIvds)
            {
                string serialNo = ivd.SerialNo;
                if (!string.IsNullOrEmpty(serialNo))
                {
                    result.Add(new KeyValuePair<string, string>(serialNo, string.IsNullOrEmpty(ivd.Name) ? serialNo : ivd.Name));
                }
            }
            return result;
        }

        /// <summary>
        /// Monthly mode uses the up-down spinner and the culture's year-month pattern; custom mode
        /// uses the calendar and the short date pattern. Both pickers are reset to the first and
        /// last day of the current month; in a leap-year February, that is the 1st and the 29th.
        /// </summary>
        private void InitDataTimePicker()
        {
            bool isMonthlyStatType = rdoMonthStatType.Checked;

            timePickerStart.ShowUpDown = timePickerEnd.ShowUpDown = isMonthlyStatType;
            string dateFormat = rdoMonthStatType.Checked ? System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.YearMonthPattern
                                                         : System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern;
            timePickerStart.CustomFormat = dateFormat;
            timePickerEnd.CustomFormat = dateFormat;

            DateTime today = DateTimeHelper.Now;
            timePickerStart.Value = new DateTime(today.Year, today.Month, 1);
            timePickerEnd.Value = timePickerStart.Value.AddMonths(1).AddDays(-1);

            // The end picker and the separator are visible only in custom mode, and
            // CheckStatisticConditionValid uses that visibility to decide which checks to run.
            timePickerEnd.Visible = lblSperator.Visible = rdoCustomStat.Checked;
        }

        /// <summary>
        /// Stores the DTO, or null, in the grid's Tag for export, then removes every row and every
        /// column except statDate before rebuilding. Without this removal, columns from earlier
        /// runs would pile up in front of the new ones. Export stays disabled until FillDgvRows
        /// adds the total row.
        /// </summary>
        private void ReFreshDgvData(DailySampleStatisticsDto statisticResultDto)
        {
            dgvStatResult.Tag = statisticResultDto;
            dgvStatResult.Rows.Clear();
            btnExport.Enabled = false;

            List<DataGridViewColumn> dynamicCreateCols = dgvStatResult.Columns.Cast<DataGridViewColumn>().Where(col => col.Name != statDate.Name).ToList();
            foreach (DataGridViewColumn col in dynamicCreateCols)
            {
                dgvStatResult.Columns.Remove(col);
            }

            if (statisticResultDto == null)
            {
                return;
            }

            // The order of StatisticItems sets the column order, and FillDgvRows writes the cells
            // in that same key order, so the two stay lined up.
            FillDgvColumns(statisticResultDto.StatisticItems.ToArray());
            FillDgvRows(statisticResultDto);
        }

        /// <summary>
        /// Adds one row per day and then a total row. Each row holds the date, one count per key in
        /// StatisticItems order (0 when the day lacks that key) and the row's sum. For example,
        /// keys [K1,K2] and a day with {K1:3} give [date,"3","0","3"].
        /// </summary>
        private void FillDgvRows(DailySampleStatisticsDto statisticResultDto)
        {
            if (statisticResultDto == null)
            {
                return;
            }

            var statiticItemKeys = statisticResultDto.StatisticItems;
            var staticDayResults = statisticResultDto.StatisticResults;
            var statisticItemsSum = statisticResultDto.StaticItemAllDaysSum;

            string strDateCulture = CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern;
            foreach (SingleDaySampleStatisticResult day in staticDayResults)
            {
                // Column 1: date
                string date = day.StatisticDate.HasValue ? day.StatisticDate.Value.Date.ToString(strDateCulture, CultureInfo.CurrentCulture) : string.Empty;
                List<object> cellValues = new List<object>();
                cellValues.Add(date);

                // Column 2-(N-1): statistic items
                var dayResult = day.SingleDayStatisticResults;
                // Keys missing from the day's dictionary count as 0, so every row has exactly one
                // cell per item column.
                var singleDayStatisticResultItems = statiticItemKeys.Select(key => (dayResult.ContainsKey(key)) ? dayResult[key] : 0).ToList();
                cellValues.AddRange(singleDayStatisticResultItems.Select(n => n.ToString()));

                // Column N: daily summary
                cellValues.Add(singleDayStatisticResultItems.Sum(n => n).ToString());     // day resulrt sum

                // The cell count is 1 + key count + 1, which matches the date column, the item
                // columns and the daily-total column built by FillDgvColumns.
                dgvStatResult.Rows.Add(cellValues.ToArray());
            }

            #region TOTAL
            // The total row takes each item's figure from StaticItemAllDaysSum as returned by the
            // service; it does not add up the day rows shown above.
            List<object> CellValues = new List<object>();
            CellValues.Add(ResManager.GetStrOrId("IDS_CV_WBC_TOTAL"));
            var statisticItemsSumList = statiticItemKeys.Select(key => (statisticItemsSum.ContainsKey(key)) ? statisticItemsSum[key] : 0).ToList();
            CellValues.AddRange(statisticItemsSumList.Select(n => n.ToString()));

            // The last cell is the sum of all item totals.
            CellValues.Add(statisticItemsSumList.Sum(n => n).ToString());
            dgvStatResult.Rows.Add(CellValues.ToArray());
            // Export is enabled only once a complete result, including the total row, is in the
            // grid.
            btnExport.Enabled = true;
            #endregion
        }

        /// <summary>
        /// Maps each blood mode, as a string, to whether more than one key uses it. For example,
        /// keys (M1,X), (M1,Y) and (M2,X) give {M1:true, M2:false}.
        /// </summary>
        private Dictionary<string, bool> CheckMultiMode(DailySampleStatisticKey[] statisticKeys)
        {
            Dictionary<string, bool> dicMultiMode = new Dictionary<string, bool>();
            foreach (DailySampleStatisticKey key in statisticKeys)
            {
                if (dicMultiMode.ContainsKey(key.StatisticBloodMode.ToString()))
                {
                    dicMultiMode[key.StatisticBloodMode.ToString()] = true;
                }
                else
                {
                    dicMultiMode.Add(key.StatisticBloodMode.ToString(), false);
                }
            }

            return dicMultiMode;
        }

        /// <summary>
        /// Adds one column per key, named col1, col2 and so on, with the key in its Tag, and then a
        /// daily-total column. A blood mode shared by several keys gets the header "blood-analyse"
        /// so the columns can be told apart; a mode used once shows only the blood mode. A null
        /// array adds no columns at all, not even the total.
        /// </summary>
        private void FillDgvColumns(DailySampleStatisticKey[] statisticKeys)
        {
            if (statisticKeys == null)
            {
                return;
            }

            var dicMultiMode = CheckMultiMode(statisticKeys);
            int colIndex = 1;
            foreach (DailySampleStatisticKey key in statisticKeys)
            {
                // Every key's mode was added by CheckMultiMode, so the lookup always finds it; if
                // it did not, the default pair's false would pick the short header.
                string headerText = dicMultiMode.FirstOrDefault(item => item.Key == key.StatisticBloodMode.ToString()).Value
                    ? GetStatisticItemDiaplayName(key)
                    : UIHelper.GetBloodModeString((BloodMode)key.StatisticBloodMode);
                DataGridViewTextBoxColumn col = new DataGridViewTextBoxColumn();
                col.HeaderText = headerText;
                col.Name = "col" + colIndex++;
                col.Resizable = DataGridViewTriState.True;
                col.SortMode = DataGridViewColumnSortMode.NotSortable;
                col.AutoSizeMode = DataGridViewAutoSizeColumnMode.ColumnHeader;
                col.MinimumWidth = 150;
                col.Width = 150;
                col.ReadOnly = true;
                col.Tag = key;
                dgvStatResult.Columns.Add(col);
            }

            DataGridViewTextBoxColumn colDayResultSum = new DataGridViewTextBoxColumn();
            colDayResultSum.HeaderText = ResManager.GetStrOrId("IDS_STATISTIC_SAMPLESTAT_DAILY_TOTAL");
            colDayResultSum.Name = "dayResultSum";
            colDayResultSum.Resizable = DataGridViewTriState.True;
            colDayResultSum.SortMode = DataGridViewColumnSortMode.NotSortable;
            colDayResultSum.AutoSizeMode = DataGridViewAutoSizeColumnMode.ColumnHeader;
            colDayResultSum.MinimumWidth = 150;
            colDayResultSum.Width = 150;
            colDayResultSum.ReadOnly = true;
            dgvStatResult.Columns.Add(colDayResultSum);
        }

        /// <summary>
        /// Builds "bloodMode-analyseMode" from the two display strings.
        /// </summary>
        private string GetStatisticItemDiaplayName(DailySampleStatisticKey key)
        {
            string bloodMode = UIHelper.GetBloodModeString((BloodMode)key.StatisticBloodMode);
            string analyseMode = UIHelper.GetAnalyzeModeString(key.StatisticAnalyseMode);

            return string.Format("{0}-{1}", bloodMode, analyseMode);
        }
        #endregion

        #region Validate
        /// <summary>
        /// 检查统计条件 在有效范围内
        /// </summary>
        /// <returns></returns>
        private bool CheckStatisticConditionValid()
        {
            // In monthly mode the end picker is hidden, so both checks are skipped and the method
            // returns true. In custom mode, a start date after the end date shows a tip on the
            // start picker.
            if (timePickerEnd.Visible)
            {
                //检查统计起止时间的有效性
                DateTime statStart = timePickerStart.Value;
                if (statStart.Date > timePickerEnd.Value.Date)
                {
                    MRMsgTipsHelp.Instance.ShowTips(this.timePickerStart, "IDS_INVALID_INPUT");
                    return false;
                }
            }

            //检查统计起止时间的有效性
            DateTime start = timePickerStart.Value;
            // The latest allowed end is the start plus five years; for example, a start on the 1st
            // of March allows an end up to the 1st of March five years later, and the 2nd is
            // rejected.
            DateTime end = start.AddYears(MaxStatisticYearRange);
            if (timePickerEnd.Visible)
            {
                if (timePickerEnd.Value.Date > end.Date)
                {
                    MRMsgTipsHelp.Instance.ShowTips(this.timePickerStart, "IDS_STATISTIC_ALLOW_DATE_RANGE");
                    return false;
                }
            }

            return true;
        }
        #endregion

        #region Collect Query Option
        /// <summary>
        /// Builds the query from the controls. In monthly mode, the end is the last day of the
        /// start month; for example, a start in April gives April 30. Date strips the time part.
        /// The serial and type lists are copied with ToList from the selected entry.
        /// </summary>
        private SampleStatisticOption CollectSampleStatisticOption()
        {
            SampleStatisticOption option = new SampleStatisticOption
            {
                StatisticType = (Quavito.Hematology.CommonTypes.DailySampleStatistiType)(rdoMonthStatType.Checked ? DailySampleStatistiType.Monthly : DailySampleStatistiType.Custom),
                StatisticInstrumentSerialNo = GetCurSelectedSerialNos().ToList(),
                StatisticInstrumentType = GetCurSelectedInstrumetTypes().ToList(),
                BeginDate = timePickerStart.Value.Date,
                EndDate = rdoCustomStat.Checked ? timePickerEnd.Value.Date : timePickerStart.Value.AddMonths(1).AddDays(-1).Date,
                ContainRepeatResult = ckbIncludeRepeate.Checked,
                ContainBackGroundSample = ckbIncludeBackground.Checked
            };

            return option;
        }

        /// <summary>
        /// 当前选取的仪器 序列号
        /// </summary>
        private List<string> GetCurSelectedSerialNos()
        {
            // With nothing selected, an empty list is returned instead of null.
            StatisticIvdSelection selectedItem = (StatisticIvdSelection)combIvdName.SelectedItem;
            if (selectedItem == null)
            {
                return new List<string>();
            }

            List<string> tmpIvdSerialNos = (List<string>)selectedItem.IvdSerialNoTag;

            return (null == tmpIvdSerialNos) ? new List<string>() : tmpIvdSerialNos;
        }

        // 当前选取的仪器 类型
        private List<InstrumentType> GetCurSelectedInstrumetTypes()
        {
            StatisticIvdSelection selectedItem = (StatisticIvdSelection)combIvdName.SelectedItem;
            if (selectedItem == null)
            {
                return new List<InstrumentType>();
            }

            List<InstrumentType> tmpInstrumentTypes = (List<InstrumentType>)selectedItem.InstrumentTypeTag;

            return (null == tmpInstrumentTypes) ? new List<InstrumentType>() : tmpInstrumentTypes;
        }

        // 当前选取的仪器 名称
        private string GetCurSelectedInstrumentName()
        {
            StatisticIvdSelection selectedItem = (StatisticIvdSelection)combIvdName.SelectedItem;
            if (selectedItem == null)
            {
                return string.Empty;
            }

            return selectedItem.Text == null ? string.Empty : selectedItem.Text;
        }
        #endregion

        #region Events Handler
        /// <summary>
        /// Returns silently when a run is active or no instrument is selected; invalid dates show a
        /// tip and stop here.
        /// </summary>
        private void OnBtnStatClick(object sender, EventArgs e)
        {
            if (busyStatistic)
                return;

            if (combIvdName.SelectedIndex < 0)
            {
                return;
            }

            if (!CheckStatisticConditionValid()) return;

            // All controls are read here, on the UI thread, so the worker never touches them.
            SampleStatisticOption option = CollectSampleStatisticOption();
            // Written by the worker and read by the completed handler. It stays null if begin
            // returns false or a non-critical exception is swallowed, and the grid is then just
            // cleared.
            DailySampleStatisticsDto statisticResultDto = null;
            MRBackgroundWorker worker = new MRBackgroundWorker();
            worker.DoWork += (object s, DoWorkEventArgs v) =>
            {
                try
                {
                    ProgressForm.ShowProgress(ResManager.GetString("IDS_MENU_STATISTIC"), this, 2000);
                    // When the service refuses to start, the work ends early; the finally block
                    // still closes the progress form and clears the busy flag.
                    bool queryStart = ClientServiceOP.Instance.StatisticService.BeginDailySampleStatitic(option);
                    if (!queryStart)
                    {
                        return;
                    }
                    // Polls every 200 ms with no timeout; the loop ends only when the service
                    // reports completion or throws.
                    while (!ClientServiceOP.Instance.StatisticService.IsDailySampleStatiticCompleted())
                    {
                        System.Threading.Thread.Sleep(200); // wait for server query operation
                    }

                    statisticResultDto = ClientServiceOP.Instance.StatisticService.EndDailySampleStatitic();
                    ProgressForm.CloseProgress(this);
                }
                catch (Exception ex)
                {
                    // Every exception is logged; critical ones are rethrown, and the others are
                    // swallowed, leaving the result null.
                    GenericLogger<ExceptionLogger>.RecordInfo(ex);
                    if (ExceptionHelper.IsCritialException(ex))
                    {
                        throw;
                    }
                }
                finally
                {
                    ProgressForm.CloseProgress(this);
                    // The flag is reset through BeginInvoke so that the change happens on the
                    // panel's thread.
                    BeginInvoke(new MethodInvoker(() => { busyStatistic = false; }));
                }
            };

            // Set after DoWork is wired but before RunWorkerAsync, so a second click during the
            // run is ignored.
            busyStatistic = true;
            worker.RunWorkerCompleted += (object o, RunWorkerCompletedEventArgs args) =>
            {
                // The refresh is queued on the panel's thread, because it changes grid columns and
                // rows.
                BeginInvoke(new MethodInvoker(() =>
                {
                    ReFreshDgvData(statisticResultDto);
                }));
            };
            worker.RunWorkerAsync();
        }

        /// <summary>
        /// Uses the DTO stored in the grid's Tag, so the file reflects the options of the last run
        /// and not the current control values. Without a result or its option, nothing happens.
        /// </summary>
        private void OnBtnExportClick(object sender, EventArgs e)
        {
            if (busyStatistic)
            {
                return;
            }

            DailySampleStatisticsDto resultDto = (DailySampleStatisticsDto)dgvStatResult.Tag;
            if (resultDto == null || resultDto.StatisticOption == null)
            {
                return;
            }

            using (SaveFileDialog saveFile = new SaveFileDialog())
            {
                saveFile.Filter = "(*.csv)|*.csv";

                // With no serials the name is stat_<all>_<timestamp>; otherwise the instrument
                // types and the serials are each comma-joined, for example
                // stat_T_S_yyyy_MM_dd_HH_mm_ss for one instrument of type T with serial S.
                if (!(resultDto.StatisticOption.StatisticInstrumentSerialNo.Any()))
                {
                    saveFile.FileName = string.Format("stat_{0}_{1}", allIvdsStr, DateTimeHelper.Now.ToString("yyyy_MM_dd_HH_mm_ss"));
                }
                else
                {
                    saveFile.FileName = string.Format("stat_{0}_{1}_{2}", 
                        string.Join(",", resultDto.StatisticOption.StatisticInstrumentType.Select(n=>AnalyzerHelper.GetStrFromInstrumentType(n))),
                        string.Join(",",resultDto.StatisticOption.StatisticInstrumentSerialNo), 
                        DateTimeHelper.Now.ToString("yyyy_MM_dd_HH_mm_ss"));
                }

                if (saveFile.ShowDialog(this) != DialogResult.OK)
                {
                    return;
                }

                bool isExportSucess = false;
                // Monthly and custom results both go to the CSV writer; any other type is logged
                // and reported as a failure.
                switch (resultDto.StatisticOption.StatisticType)
                {
                    //自定义统计
                    case Quavito.Hematology.CommonTypes.DailySampleStatistiType.Monthly:
                    case Quavito.Hematology.CommonTypes.DailySampleStatistiType.Custom:
                        isExportSucess = ExportCustomStatisticResut(saveFile.FileName);
                        break;
                    default:
                        isExportSucess = false;
                        GenericLogger<TraceLogger>.RecordInfo("Invalid DailySampleStatistiType:{0}", resultDto.StatisticOption.StatisticType);
                        break;
                }

                //弹出导出成功信息
                MRMessageBox.Show(isExportSucess ? ResManager.GetStrOrId("IDS_NOTE_EXPORT_COMPLETE") : ResManager.GetStrOrId("IDS_NOTE_EXPORT_FAIL"), ResManager.GetStrOrId("IDS_MENU_STATISTIC"));
            }
        }

        /// <summary>
        /// Writes the grid as CSV in UTF-16 (Encoding.Unicode): first every column header,
        /// including the date and daily-total columns, then every row, including the total row. Any
        /// existing file is overwritten. Non-critical exceptions are logged and give false;
        /// critical ones are rethrown.
        /// </summary>
        private bool ExportCustomStatisticResut(string fileName)
        {
            try
            {
                #region 按照最新文档改成CSV格式保存 PRJ08050

                // FileShare.None keeps other processes from opening the file while it is being
                // written.
                using (FileStream fileStream = new FileStream(fileName, FileMode.Create, FileAccess.Write, FileShare.None))
                using (StreamWriter sw = new StreamWriter(fileStream, System.Text.Encoding.Unicode))
                {
                    foreach (DataGridViewColumn col in dgvStatResult.Columns)
                    {
                        CsvFileWriter.WriteSingleField(sw, col.HeaderText, false);
                    }

                    CsvFileWriter.WriteLineEnd(sw);
                    foreach (DataGridViewRow row in dgvStatResult.Rows)
                    {
                        foreach (DataGridViewCell cell in row.Cells)
                        {
                            CsvFileWriter.WriteSingleField(sw, cell.Value.ToString(), false);
                        }
                        CsvFileWriter.WriteLineEnd(sw);
                    }

                    sw.Flush();
                }

                return true;
                #endregion 
            }
            catch (Exception ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                if (ExceptionHelper.IsCritialException(ex))
                {
                    throw;
                }
                return false;
            }
        }

        /// <summary>
        /// Converts the DTO into an XQDatParser statistics record, using the item-name mapping from
        /// IoTSampleStatService, and encodes it to the file; returns the encoder's success flag.
        /// </summary>
        private bool ExportMonthlyStatisticResult(DailySampleStatisticsDto resultDto, string fileName)
        {
            #region IoT改变样本统计文件格式后的保存新格式
            XQDatParser.SampleStatisticsInfo tmpIotStatisticsInfo = IoTSampleStatService.FillIoTSampleStatisticsInfo(resultDto, IoTSampleStatService.GetSampleStatItems2IoTStr());
            bool result = XQDatParser.StatisticParseService.EncodeStatistic(tmpIotStatisticsInfo, fileName);
            #endregion

            return result;
        }

        /// <summary>
        /// Both radios share this handler, and each radio whose Checked value changes raises it, so
        /// one switch runs it twice. The pickers are reset and the instrument list is rebuilt back
        /// to its first entry, but the grid keeps its last result.
        /// </summary>
        private void OnRdoStatTypeCheckedChanged(object sender, EventArgs e)
        {
            InitDataTimePicker();
            InitStatIvdsSelection();
        }

        private void OnCombIvdNameSelectedIndexChanged(object sender, EventArgs e)
        {
            // Only the background checkbox depends on the selected instrument; the grid and the
            // dates are left unchanged.
            RefreshCkbIncludeBackground();
        }
        #endregion
    }
}
