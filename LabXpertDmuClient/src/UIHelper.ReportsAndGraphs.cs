using Quavito.Hematology.CommonTypes;
using Quavito.Hematology.Applications;
namespace LabXpertDmuClient
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Globalization;
    using System.Linq;
    using System.Text;
    using System.Windows.Forms;
    using Quavito.Hematology.CustomControls;
    using Quavito.Hematology.LabXpertServices;
    using Quavito.Hematology.PublicControls;
    using Quavito.Hematology.Utility;

    /// <summary>
    /// Represents helper functions for UI operations.
    /// </summary>
    public static partial class UIHelper
    {
        /// <summary>
        /// Gets the all report remarks.
        /// </summary>
        /// <param name="row">The row display field box.</param>
        /// <param name="reportTypes">The report types.</param>
        /// <returns>return all report remarks from TableDisplayFields</returns>
        public static string GetAllReportRemarks(TableDisplayFields row, IList<ReportType> reportTypes)
        {
            // get reports of current Row
            var reports = row == null ? null : row.Reports;

            // expand text
            var items = reports == null ? null : reports.Where(r => IsInterestedReport(r.Type, reportTypes))
                .OrderBy(r => r.Type).Select(r => r.Remark);

            // join the remarks
            return JoinRemarks(items, " ");
        }

        /// <summary>
        /// Gets all report audit time.
        /// </summary>
        /// <param name="row">The row.</param>
        /// <param name="reportTypes">reportTypes a list.</param>
        /// <returns>return all report audit time</returns>
        public static string GetAllReportAuditTime(TableDisplayFields row, List<ReportType> reportTypes)
        {
            var reports = row == null ? null : row.Reports;
            var items = reports == null ? null : reports.Where(r => IsInterestedReport(r.Type, reportTypes)).OrderBy(r => r.Type).Select(r => r.AuditInfo.AuditTime);
            // A missing row or report list gives an empty string.
            if (items == null)
            {
                return string.Empty;
            }

            // convert datetime to Text
            Func<DateTime?, string> Time2Text = t => t.HasValue ? SwitchDateTimeFormat(t.Value, false) : string.Empty;
            var itemText = items.Select(t => Time2Text(t));

            // distinct the text
            string separator = ResManager.GetString("IDS_COMMA");
            // Null audit times become empty text and are dropped. Times that format to the same
            // text collapse into one entry, so reports audited at the same shown time list that
            // time once.
            return string.Join(separator, itemText.Where(s => !string.IsNullOrEmpty(s)).Distinct());
        }

        /// <summary>
        /// Gets all report auditers.
        /// </summary>
        /// <param name="row">The row.</param>
        /// <param name="reportTypes">reportTypes a list.</param>
        /// <returns>return all report auditers</returns>
        public static string GetAllReportAuditers(TableDisplayFields row, List<ReportType> reportTypes)
        {
            var reports = row == null ? null : row.Reports;
            var items = reports == null ? null : reports.Where(r => IsInterestedReport(r.Type, reportTypes)).OrderBy(r => r.Type).Select(r => r.AuditInfo.Auditer);
            if (items == null)
            {
                return string.Empty;
            }

            // distinct the text
            string separator = ResManager.GetString("IDS_COMMA");
            // Empty auditor names are dropped, and a person who audited several reports is listed
            // once.
            return string.Join(separator, items.Where(s => !string.IsNullOrEmpty(s)).Distinct());
        }

        /// <summary>
        /// Gets the show remark of the edit remark.
        /// </summary>
        /// <param name="reportType">The report type.</param>
        /// <param name="model">The model.</param>
        /// <param name="editRemark">The edit remark</param>
        /// <param name="needPrefix">A value indicating whether need prefix or not.</param>
        /// <returns>The show remark.</returns>
        public static string GetShowRemark(ReportType reportType, SampleModelDto model, string editRemark, bool needPrefix = true)
        {
            if (model == null)
            {
                return string.Empty;
            }

            string prefix = needPrefix ? strPrefix : string.Empty;
            // Report types without micro-check show only the prefixed edit remark, or nothing when
            // it is empty.
            if (!ConcernMicroCheck(reportType))
            {
                return !string.IsNullOrEmpty(editRemark) ? prefix + editRemark : string.Empty;
            }

            var test = model.GetReportCurrentTest(reportType);

            // verified result of ATYP is not shown
            string separator = ResManager.GetString("IDS_COLON");
            var showRemarkBuilder = new StringBuilder();
            string showRemark = string.Empty;
            // Micro-check lines appear only while the current test exists and has not been
            // micro-corrected. The morphology lines below are added either way.
            if (test != null && !test.IsMicroCorrected)
            {
                foreach (ParamModel par in model.MicroCheckResult)
                {
                    if (par.Result != null && par.Result.ToString() != string.Empty)
                    {
                        // Result text must parse as a number under the current culture and is
                        // shown with one decimal and a percent sign, e.g. "12.34" gives "12.3%".
                        // The display name comes from looking up par.Name in MicroCheckIdsMap.
                        showRemarkBuilder.AppendLine(prefix + ResManager.GetStrOrId(DictionaryServiceOP.MicroCheckIdsMap[par.Name])
                            + separator + double.Parse(par.Result.ToString()).ToString("F1", CultureInfo.CurrentCulture) + "%");
                    }
                    else
                    {
                        // An empty result still lists the name, followed by the colon text and no
                        // value.
                        showRemarkBuilder.AppendLine(prefix + ResManager.GetStrOrId(DictionaryServiceOP.MicroCheckIdsMap[par.Name])
                            + separator);
                    }
                }
            }

            foreach (ParamModel par in model.MorphologyCheckResult)
            {
                if (string.IsNullOrEmpty(par.Result.ToString()))
                {
                    showRemarkBuilder.AppendLine(prefix + par.Name);
                }
                else
                {
                    showRemarkBuilder.AppendLine(prefix + par.Name + separator + par.Result);
                }
            }

            // The edit remark goes last and without a line break.
            if (!string.IsNullOrEmpty(editRemark))
            {
                showRemarkBuilder.Append(prefix + editRemark);
            }

            showRemark = showRemarkBuilder.ToString();

            // remove the \n at the end of the string
            if (showRemark.EndsWith(Environment.NewLine))
            {
                // Only a trailing newline left by AppendLine is removed, which happens when there
                // is no edit remark. For example "A: 1.0%\r\nB\r\n" becomes "A: 1.0%\r\nB", and
                // inner line breaks stay.
                showRemark = showRemark.Remove(showRemark.LastIndexOf(Environment.NewLine), Environment.NewLine.Length);
            }

            return showRemark;
        }

        /// <summary>
        /// Show 2d histogram zoom form.
        /// </summary>
        /// <param name="graphDataType">Type of the graph data.</param>
        /// <param name="sampleID">The sample identifier.</param>
        /// <param name="histType">Type of the hist.</param>
        /// <param name="testModel">The test model.</param>
        public static void Show2DZoomHistogram(GraphDataType graphDataType, string sampleID, HistType histType, TestModel testModel)
        {
            if (testModel == null || testModel.AnalyseInfo == null)
            {
                return;
            }

            AnalyzeGraphDto dto = LoadHistoryGraphManager.Instance.GetSampleGraph(new SampleTestIdentifier(sampleID, testModel.Identifier));
            GraphData graph = dto == null ? null : dto.Graph;
            if (graph == null)
            {
                return;
            }

            Histogram hist = graph.GetsHistogram(graphDataType);
            if (hist == null)
            {
                return;
            }

            var histCtrl2D = new HistogramGraphCtrl2D
            {
                Width = 300,
                Height = 210,
                IsShowMoreXScale = true
            };

            // A BMP histogram already holds encoded image bytes in the first HistLen bytes of
            // data. Other histograms are drawn from their values onto a 300 x 210 control, the
            // same size the zoom form is given. The stream is not disposed here because an Image
            // read by Image.FromStream needs its stream open for the image's whole life.
            Image img = hist.IsBmp ? Image.FromStream(new System.IO.MemoryStream(hist.GetData(), 0, hist.HistLen)) : histCtrl2D.GetImage(histType, new HistogramData(hist.Total, hist.HistLen, hist.UnitaryHeight, hist.Left, hist.Right, hist.GetData(), hist.MaxXCoord));

            // encapsulated the image display method
            ZoomFormManager.ShowHist2DZoomForm(img, new Size(300, 210));
        }

        /// <summary>
        /// Show 2d scatter gram zoom form.
        /// </summary>
        /// <param name="scatterGraphCtrl">The scatter graph ctrl2d.</param>
        public static void Show2DZoomScattergram(ScatterGraphCtrl2D scatterGraphCtrl)
        {
            if (scatterGraphCtrl == null || scatterGraphCtrl.Image == null)
            {
                return;
            }

            var origin = (Image)scatterGraphCtrl.Image.Clone();
            var orginSize = new Size(origin.Width, origin.Height);
            var clone = new Bitmap(orginSize.Width * 2, orginSize.Height * 2);
            using (Graphics g = Graphics.FromImage(clone))
            {
                g.SmoothingMode = SmoothingMode.HighQuality;
                // Nearest-neighbour scaling turns each source pixel into a sharp 2 x 2 block, so
                // single scatter points are not blurred. For example, a 256 x 256 scattergram is
                // shown at 512 x 512.
                g.InterpolationMode = InterpolationMode.NearestNeighbor;
                g.CompositingQuality = CompositingQuality.HighQuality;
                g.DrawImage(origin, new Rectangle(0, 0, orginSize.Width * 2, orginSize.Height * 2), new Rectangle(0, 0, orginSize.Width, orginSize.Height), GraphicsUnit.Pixel);
            }

            // encapsulated the image display method
            ZoomFormManager.ShowScatter2DZoomForm(clone, new Size(orginSize.Width * 2, orginSize.Height * 2));
        }

        /// <summary>
        /// Show 3D Form.
        /// </summary>
        /// <param name="dataName">The data name.</param>
        /// <param name="sampleID">The sample id.</param>
        /// <param name="testModel">The test model.</param>
        /// <param name="itemType">The item type.</param>
        /// <param name="owner">the owner control</param>
        public static void Show3DForm(DataName dataName, string sampleID, TestModel testModel, ItemType itemType, Control owner)
        {
            if (string.IsNullOrEmpty(sampleID) || testModel == null || testModel.AnalyseInfo == null)
            {
                return;
            }

            AnalyzeGraphDto dto = LoadHistoryGraphManager.Instance.GetSampleGraph(new SampleTestIdentifier(sampleID, testModel.Identifier));
            GraphData graph = dto == null ? null : dto.Graph;
            AnalyseInfo analysed = dto == null ? null : dto.AnalyzeInfo;
            // Both the graph and its analysis info are needed. If either is missing, nothing is
            // shown.
            if (graph == null || analysed == null)
            {
                return;
            }

            Scattergram scattergram = null;
            string title = string.Empty;
            switch (dataName)
            {
                case DataName.Diff:
                    scattergram = graph.GetsScattergram(GraphDataType.Diff);
                    title = ResManager.GetStrOrId("DIFF");
                    break;
                case DataName.Nrbc:
                    scattergram = graph.GetsScattergram(GraphDataType.Nrbc);
                    title = ResManager.GetStrOrId("NRBC");
                    break;
                case DataName.Baso:
                    scattergram = graph.GetsScattergram(GraphDataType.Baso);
                    title = ResManager.GetStrOrId("BASO");
                    break;
                case DataName.Ret:
                    scattergram = graph.GetsScattergram(GraphDataType.Ret);
                    title = ResManager.GetStrOrId("RET");
                    break;
                case DataName.Wnb:
                    scattergram = graph.GetsScattergram(GraphDataType.Wnb);
                    title = ResManager.GetStrOrId("WNB");
                    break;
                case DataName.RbcVhf:
                    scattergram = graph.GetsScattergram(GraphDataType.RbcVhf);
                    // VHF is titled "RBC VHF" rather than its enum name.
                    title = ResManager.GetStrOrId("RBC VHF");
                    break;
            }

            // Only DIFF, NRBC, BASO, RET, WNB and VHF have a 3D view. Any other DataName leaves
            // scattergram null and no form opens.
            if (scattergram == null)
            {
                return;
            }

            ScatterData[] points = scattergram.GetsPoints();
            // A scattergram with no points opens no form.
            if (points == null || points.Length <= 0)
            {
                return;
            }

            CoordinateInfo spCoordinateInfo = scattergram.GetsCoordinateInfoExt();

            // create a new form to display 3d image
            using (var form = new Show3DForm(points, dataName, spCoordinateInfo, graph.GetsGrayCells(), itemType, analysed.GetsParaSeqVer()))
            {
                form.Text = title;
                // ShowDialog blocks until the form closes, and the using block then disposes it.
                form.ShowDialog(owner);
            }
        }

        /// <summary>
        /// Set the second-level style for layered menu.
        /// </summary>
        /// <param name="item">The item.</param>
        public static void SetSecondLevelMenuStyle(LabXpertMenuItem item)
        {
            item.BackColor = Color.Transparent;
            item.BackgroundImageLayout = ImageLayout.Center;
            item.CheckedBackColor = Color.White;
            item.CheckedBarHeight = 8;
            item.CheckedForeColor = Color.FromArgb(76, 83, 93);
            item.ForeColor = Color.FromArgb(76, 83, 93);
            item.SepLineColor = Color.FromArgb(203, 205, 204);
            item.SeprateLineStyle = LabXpertMenuItem.SepLineStyle.BothFull;
            item.TextAlign = ContentAlignment.MiddleCenter;
            item.UnCheckedForeColor = Color.FromArgb(76, 83, 93);
            item.MinWith = 110;
        }

        /// <summary>
        /// Set the MenuItemControl's left position by calculate.
        /// </summary>
        /// <param name="menus">The menus.</param>
        /// <param name="needCalWidth">if set to <c>true</c> width need calculate.</param>
        /// <param name="left">The left.</param>
        public static void SetMenuPostion(MenuItemBase[] menus, bool needCalWidth, int left = 0)
        {
            if (menus == null)
            {
                return;
            }

            // Negative start positions are clamped to 0. Visible items are laid side by side from
            // there, and hidden ones take no space. For example, widths 100, hidden, 120 from left
            // 10 give Left 10 and 110. With needCalWidth each width is first reset to NeedWidth,
            // so the next position uses the new width.
            left = left > 0 ? left : 0;
            foreach (MenuItemBase c in menus)
            {
                if (c.Visible)
                {
                    if (needCalWidth)
                    {
                        c.Width = c.NeedWidth;
                    }

                    c.Left = left;
                    left += c.Width;
                }
            }
        }

        /// <summary>
        /// Gets the count mode string.
        /// </summary>
        /// <param name="keyValuePair">The key value pair.</param>
        /// <returns>the count mode string</returns>
        public static string GetCountModeStr(KeyValuePair<SampleMode, BloodMode> keyValuePair)
        {
            // The sample mode text comes first, then strSpace, then the blood mode text.
            return GetSampleModeString(keyValuePair.Key) + strSpace + GetBloodModeString(keyValuePair.Value);
        }

        /// <summary>
        /// Switch the datetime format according to the display style.
        /// </summary>
        /// <param name="dateTime">The date time.</param>
        /// <param name="isMulRowDisplay">if set to <c>true</c> the displaystyle is mulrow.</param>
        /// <returns>The datetime with special format.</returns>
        public static string SwitchDateTimeFormat(DateTime dateTime, bool isMulRowDisplay)
        {
            string separator = isMulRowDisplay ? Environment.NewLine : " ";

            // if the sample count data's not today, need distinct with "yyyy/MM/dd", only show"HH:mm" when is today
            if (dateTime.Date != DateTimeHelper.Now.Date)
            {
                // Times from other days carry the date after the time, on a new line in multi-row
                // display. Both parts use the current culture's short formats, and "today" is
                // judged against DateTimeHelper.Now.
                return dateTime.ToShortTimeString() + separator + dateTime.ToShortDateString();
            }

            return dateTime.ToShortTimeString();
        }

        /// <summary>
        /// Determines whether the specific tube2 position is same with tube1.
        /// </summary>
        /// <param name="tube1">The 1st tube.</param>
        /// <param name="tube2">The 2nd tube.</param>
        /// <returns>Same or not</returns>
        public static bool IsSameTube(TubePosition tube1, TubePosition tube2)
        {
            if (tube1 == null || tube2 == null)
            {
                return false;
            }

            string id1 = tube1.RackIdentifier;
            string id2 = tube2.RackIdentifier;

            // Tubes without rack identifiers are matched on numeric rack and tube IDs. If any of
            // the four is missing the tubes count as different, even when both sides are missing.
            // When either tube has an identifier, the comparison is left to
            // TubePosition.IsSameTube.
            if (string.IsNullOrEmpty(id1) && string.IsNullOrEmpty(id2))
            {
                int? rack1ID = tube1.RackID;
                int? rack1NbPos = tube1.TubeID;

                int? rack2ID = tube2.RackID;
                int? rack2NbPos = tube2.TubeID;

                if (rack1ID == null || rack2ID == null || rack1NbPos == null || rack2NbPos == null)
                {
                    return false;
                }

                return rack1NbPos == rack2NbPos && rack1ID == rack2ID;
            }

            return ServiceClientsExtension.IsSameTube(tube1, tube2);
        }

        /// <summary>
        /// Gets the search set entries.
        /// </summary>
        /// <returns>Return the search set entries.</returns>
        public static Dictionary<UserSearchSetType, UserSearchSetEntry> GetSearchSetEntries()
        {
            // A new dictionary is built on each call, with texts from the current resources.
            var entries = new Dictionary<UserSearchSetType, UserSearchSetEntry>() 
            { 
                { UserSearchSetType.Batch, new UserSearchSetEntry(UserSearchSetType.Batch, ResManager.GetStrOrId("IDS_SAMART_SEARCH_RECENT_SAMPLES")) },
                { UserSearchSetType.Location, new UserSearchSetEntry(UserSearchSetType.Location, ResManager.GetStrOrId("IDS_INTELLIGENTLY_LOCATIE_TODAY_SAMPLE")) }
            };

            return entries;
        }

        /// <summary>
        /// Removes all space.
        /// </summary>
        /// <param name="src">The source string.</param>
        /// <returns>Return the string which remove all space.</returns>
        public static string RemoveAllSpace(string src)
        {
            if (string.IsNullOrEmpty(src))
            {
                return string.Empty;
            }

            // Only the plain space character is removed, so tabs and other whitespace stay. Null
            // or empty input gives an empty string.
            return src.Replace(" ", string.Empty);
        }

        /// <summary>
        /// Get AnalyseMode by CellColumn's value.
        /// </summary>
        /// <param name="row">The datagridview row.</param>
        /// <param name="cellColName">The name of the cell column.</param>
        /// <param name="analyzeMode">The analyze mode.</param>
        /// <param name="analyseItems">The analyse items.</param>
        /// <returns>Return the Analyze string.</returns>
        public static string GetAnalyseModeByCellValue(DataGridViewRow row, string cellColName, string analyzeMode, string analyseItems)
        {
            // A hidden column counts as unchecked. A non-null cell value must be a bool.
            if (row.Cells[cellColName].Visible && row.Cells[cellColName].Value != null && (bool)row.Cells[cellColName].Value)
            {
                if (string.IsNullOrEmpty(analyseItems))
                {
                    return analyzeMode;
                }

                // The "+" lets the caller append this mode to items already collected, e.g. "A"
                // then "+B". When no items are collected yet, the mode gets no sign.
                return "+" + analyzeMode;
            }

            return string.Empty;
        }

        /// <summary>
        /// Get AnalyseMode by value.
        /// </summary>
        /// <param name="isContain">if set to <c>true</c> analyze is container.</param>
        /// <param name="analyzeMode">The analyze mode.</param>
        /// <param name="analyseItems">The analyse items.</param>
        /// <returns>Return the Analyze string.</returns>
        public static string GetAnalyseModeByBooleanValue(bool isContain, string analyzeMode, string analyseItems)
        {
            if (isContain)
            {
                if (string.IsNullOrEmpty(analyseItems))
                {
                    return analyzeMode;
                }

                // Same rule as the cell version: the mode gets a "+" only when analysis items
                // already exist.
                return "+" + analyzeMode;
            }

            return string.Empty;
        }

        /// <summary>
        /// Gets the int32 from string.
        /// </summary>
        /// <param name="intStr">The int string.</param>
        /// <returns>Return a int object converted by a string.</returns>
        public static int? GetInt32FromString(string intStr)
        {
            if (string.IsNullOrEmpty(intStr))
            {
                return null;
            }

            int intValue = 0;
            // NumberStyles.Any accepts signs, group separators, currency symbols and parentheses,
            // e.g. "(1,234)" gives -1234 under an English culture. Decimal text parses only with a
            // zero fraction, so "12.0" gives 12 and "12.5" gives null. Unparsable text gives null,
            // not 0.
            bool isIntValid = int.TryParse(intStr, NumberStyles.Any, CultureInfo.CurrentCulture, out intValue);
            return isIntValid ? intValue : (int?)null;
        }

        /// <summary>
        /// Gets the A1C display parameters.
        /// </summary>
        /// <returns>Return the A1C parameters to show on export report module.</returns>
        public static string[] GetA1CDisplayParameters()
        {
            return ClientServiceOP.Instance.ServerConfigService.GetA1CDisplayParameters();
        }

        /// <summary>
        /// Determines whether [is connect a1 c instrument].
        /// </summary>
        /// <returns>
        ///   <c>true</c> if [is connect a1 c instrument]; otherwise, <c>false</c>.
        /// </returns>
        public static bool IsConnectA1CInstrument()
        {
            var analyzers = ClientServiceOP.Instance.AnalyzerManagerService.GetAnalyzers();
            if (analyzers == null || analyzers.Length == 0)
            {
                return false;
            }

            var supportInstrumentTypes = new List<InstrumentType>();
            // Null IVD entries are skipped. Any IVD whose type appears in HbA1cInstrumentTypes
            // makes the result true. No analyzers or no type list gives false.
            foreach (var analyzer in analyzers)
            {
                if (analyzer.IVDs != null)
                {
                    foreach (var ivd in analyzer.IVDs)
                    {
                        if (ivd == null)
                        {
                            continue;
                        }

                        supportInstrumentTypes.Add(ivd.InstrumentType);
                    }
                }
            }

            var instrumentTypes = DictionaryServiceOP.HbA1cInstrumentTypes;
            if (instrumentTypes == null)
            {
                return false;
            }

            var movingInstrumentTypes = supportInstrumentTypes.Intersect(DictionaryServiceOP.HbA1cInstrumentTypes).ToList();

            if (movingInstrumentTypes.Count > 0)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Gets the auto comm options list.
        /// </summary>
        /// <param name="currentAutoCommOccasion">The current auto comm occasion.</param>
        /// <returns>Return the string list of auto comm options.</returns>
        public static List<string> GetAutoCommOptionsList(AutoCommOccasion currentAutoCommOccasion)
        {
            var list = new List<string>();

            var allEnum = ((AutoCommOccasion[])Enum.GetValues(typeof(AutoCommOccasion))).ToList();
            foreach (var ac in allEnum)
            {
                if (ac != AutoCommOccasion.CommAfterReportComplete)
                {
                    list.Add(GetAutoCommOccasionString(ac));
                    continue;
                }

                // The HbA1c option is offered only while such an instrument is connected, or when
                // it is already the current setting, so that setting stays in the list. The
                // options follow the enum's declared order.
                bool isConnected = IsConnectA1CInstrument();
                if (isConnected
                    || AutoCommOccasion.CommAfterReportComplete == currentAutoCommOccasion)
                {
                    list.Add(GetAutoCommOccasionString(ac));
                    continue;
                }
            }

            return list;
        }

        /// <summary>
        /// Gets the auto comm occasion string.
        /// </summary>
        /// <param name="autoCommOccasion">The auto comm occasion.</param>
        /// <returns>Return the auto comm occasion string.</returns>
        public static string GetAutoCommOccasionString(AutoCommOccasion autoCommOccasion)
        {
            // The returned text is also what GetAutoCommOccasion matches on, so each occasion's
            // text must stay distinct. Values without a case give an empty string.
            switch (autoCommOccasion)
            {
                case AutoCommOccasion.CommAfterSampleComplete:
                    return ResManager.GetStrOrId("IDS_SAMPLE_COMM_AFTERSAMPLE");
                case AutoCommOccasion.CommAfterReportComplete:
                    return ResManager.GetStrOrId("IDS_SAMPLE_COMM_AFTERREPORT");
                case AutoCommOccasion.CommAtferTestComplete:
                    return ResManager.GetStrOrId("IDS_SAMPLE_COMM_AFTERTEST");
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Gets the auto comm occasion.
        /// </summary>
        /// <param name="autoCommOccasionStr">The auto comm occasion string.</param>
        /// <returns>Return the auto comm occasion.</returns>
        public static AutoCommOccasion GetAutoCommOccasion(string autoCommOccasionStr)
        {
            // Text that matches no occasion falls back to AfterSampleTested. If several match, the
            // first in enum order wins.
            var result = AutoCommOccasion.CommAfterSampleComplete;
            var accs = from p in ((AutoCommOccasion[])Enum.GetValues(typeof(AutoCommOccasion))).ToList()
                       where GetAutoCommOccasionString(p) == autoCommOccasionStr
                       select p;
            if (accs.Count() > 0)
            {
                result = accs.First();
            }

            return result;
        }

        /// <summary>
        /// Sets the scan DGV style.
        /// </summary>
        /// <param name="dgv">The DGV.</param>
        public static void SetScanDgvStyle(MRDataGridView dgv)
        {
            dgv.UnifyUI = false;
            dgv.RowsDefaultCellStyle.BackColor = Color.White;
            dgv.AlternatingRowsDefaultCellStyle.BackColor = Color.FromArgb(241, 245, 246);
            dgv.CellBorderStyle = DataGridViewCellBorderStyle.SingleVertical;
            dgv.DefaultCellStyle.SelectionBackColor = Color.FromArgb(184, 212, 226);
            dgv.GridColor = Color.FromArgb(211, 216, 222);
        }

        /// <summary>
        /// Sets the title.
        /// </summary>
        /// <param name="type">The type.</param>
        /// <param name="container">A title container instance.</param>
        public static void SetTitle(HistType type, TitleContainer container)
        {
            if (container != null)
            {
                var title = string.Empty;
                switch (type)
                {
                    case HistType.Rbc:
                        title = "RBC";
                        break;
                    case HistType.Plt:
                        title = "PLT";
                        break;
                }

                // Types without a case set an empty title, clearing any earlier one.
                container.Title = title;
            }
        }

        /// <summary>
        /// Sets the title.
        /// </summary>
        /// <param name="type">The type.</param>
        /// <param name="container">A title container instance.</param>
        public static void SetTitle(DataName type, TitleContainer container)
        {
            if (container != null)
            {
                var title = string.Empty;
                switch (type)
                {
                    case DataName.Baso:
                        title = "BASO";
                        break;
                    case DataName.Diff:
                        title = "DIFF";
                        break;
                    case DataName.Ret:
                        title = "RET";
                        break;
                    case DataName.Nrbc:
                        title = "NRBC";
                        break;
                    case DataName.PltO:
                        title = "PLT-O";
                        break;
                    case DataName.RetExt:
                        title = "RET-EXT";
                        break;
                    case DataName.Wnb:
                        title = "WNB";
                        break;
                }

                // Types without a case, such as VHF, set an empty title. The names are fixed text
                // and are not looked up in resources.
                container.Title = title;
            }
        }

        /// <summary>
        /// Update MicroCheck Verify Info.
        /// </summary>
        /// <param name="lblMicroCheckVerifyInfo">The label microcheck verifyinfo.</param>
        /// <param name="sampleModel">The sample model.</param>
        public static void UpdateMicroCheckVerifyInfo(MRTextBox lblMicroCheckVerifyInfo, ISampleViewModel sampleModel)
        {
            // Without a sample model or view model, the label keeps its previous text. Without a
            // current test or verify info, it is emptied.
            if (sampleModel != null && sampleModel.ViewModel != null)
            {
                SampleModelDto viewModel = sampleModel.ViewModel;
                TestModel currentTest = viewModel.CurrentTest;

                MicroCheckVerifyInfo microCheckVerifyInfo = currentTest == null ? null : currentTest.MicroCheckVerifyInfo;
                lblMicroCheckVerifyInfo.Text = microCheckVerifyInfo == null ? string.Empty : microCheckVerifyInfo.MicroCheckVerifier;
            }
        }
    }
}
