/*
 * Helpers for a sample-detail view. They put patient and sample fields into a title label or a
 * plain-text block, put alarm, specialist-prompt and remark text into expand boxes, decode and
 * cache scan-frame images, collect shared directory paths from analyzer and LIS settings, and set
 * up autocomplete on combo boxes and text controls. The display methods read the same
 * ISampleViewModel; when it or its ViewModel is null they show empty values. The image helpers
 * share a cache dictionary owned by the caller: GetOrCreateScanImage fills it and
 * DisposeImageResouce empties it. SetSystemComboBoxShortcutData builds entries joined by strLink,
 * and GetComboBoxControlMatchedText splits on that same strLink.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Quavito.Hematology.ClientCommonTypes;
using Quavito.Hematology.CustomControls;
using Quavito.Hematology.DryrunRuleStatistics;
using Quavito.Hematology.Logger;
using Quavito.Hematology.PublicControls;
using Quavito.Hematology.Utility;

using Quavito.Hematology.Applications;
using Quavito.Hematology.CommonTypes;
namespace LabXpertDmuClient
{
    using Quavito.Hematology.LabXpertServices;
    /// <summary>
    /// 界面辅助类，主要作用是包含一些复用的代码。
    /// </summary>
    public static partial class UIHelper
    {
        /// <summary>
        /// Fills the header label for the current sample in a fixed field order. Without a model
        /// every caption still appears, with an empty value. The analysis-mode row and the
        /// tube-position row are added only when currentTests is set, which happens only when a
        /// model is present. Keep the fields and conditions in step with GetPatientInfoString so
        /// the label and the text agree.
        /// </summary>
        public static void UpdatePatientInfo(List<ReportType> reportTypes, TitleLabel lblPatientInfo, ISampleViewModel sampleModel)
        {
            string sampleId = string.Empty;
            string cageNo = string.Empty;
            string patientId = string.Empty;
            string refGroup = string.Empty;
            string fullName = string.Empty;
            string gender = string.Empty;
            double? age = null;
            string ageStr = string.Empty;
            string owerName = string.Empty;
            string deliverName = string.Empty;
            string tubePosString = string.Empty;
            string analyzeModeString = string.Empty;
            string bloodModeString = string.Empty;

            // The colon text is looked up once and added after every caption below.
            string colon = ResManager.GetString("IDS_COLON");

            TestModel[] currentTests = null;
            if (null != sampleModel && null != sampleModel.ViewModel)
            {
                SampleModelDto sampleResult = sampleModel.ViewModel;
                // The report types passed in are handed to GetCurrentTests, which decides the set
                // of tests used for blood mode, analysis mode and tube position.
                currentTests = sampleResult.GetCurrentTests(reportTypes);
                PatientInfo patientInfo = sampleResult.PatientInfo;
                SampleInfo sampleInfo = sampleResult.SampleInfo;

                sampleId = sampleInfo.SampleID;
                cageNo = patientInfo.AnimalType;
                patientId = patientInfo.PatientID;

                refGroup =  sampleInfo.RefGroup;
                fullName = GenerateNameStr(patientInfo);
                gender = patientInfo.Gender;
                age = patientInfo.Age;
                if (age != null && patientInfo != null)
                {
                    // Example: Age 3.5 becomes "3.5" under en-US, or "3,5" in a culture with a
                    // decimal comma. The text for the age type is appended directly after the
                    // number.
                    ageStr = age.Value.ToString(CultureInfo.CurrentCulture) + DataDictionary.GetAgeTypeStr((AgeType)patientInfo.AgeType);
                }
                owerName = patientInfo.OwnerName;
                deliverName = sampleInfo.Submiter;
                List<BloodMode> currentTestsType = SampleModelDto.GetBloodModes(currentTests);
                bloodModeString = GetBloodModeString(currentTestsType);
                analyzeModeString = JoinAnalyzeModeTexts(
                    currentTests.Select(t => t.AnalyseModeText));
                tubePosString = GetTubePosString(currentTests);
            }

            // Every item passes the same three false flags, so all rows are built alike.
            List<TitleLabelItem> items = new List<TitleLabelItem>();
            items.Add(new TitleLabelItem(ResManager.GetString("IDS_TITLE_SAMPLEID") + colon, sampleId, false, false, false));
            items.Add(new TitleLabelItem(ResManager.GetString("IDS_ANIMAL_TYPE") + colon, cageNo, false, false, false));
            items.Add(new TitleLabelItem(ResManager.GetString("IDS_SAMPLE_INFO_MEDICAL_RECCORD_NO") + colon, patientId, false, false, false));
            items.Add(new TitleLabelItem(ResManager.GetString("IDS_SAMPLE_INFO_REF_RANGE") + colon, refGroup, false, false, false));
            items.Add(new TitleLabelItem(ResManager.GetString("IDS_TITLE_PATIENT_NAME") + colon, fullName, false, false, false));
            items.Add(new TitleLabelItem(ResManager.GetString("IDS_TITLE_GENDER") + colon, gender, false, false, false));
            items.Add(new TitleLabelItem(ResManager.GetString("IDS_TITLE_AGE") + colon, ageStr, false, false, false));
            items.Add(new TitleLabelItem(ResManager.GetString("IDS_OWNER_NAME") + colon, owerName, false, false, false));
            items.Add(new TitleLabelItem(ResManager.GetString("IDS_SAMPLE_INFO_DILIVER_DOCTOR") + colon, deliverName, false, false, false));

            items.Add(new TitleLabelItem(ResManager.GetString("IDS_TITLE_BLOOD_MODE") + colon, bloodModeString, false, false, false));


            if (currentTests != null)
            {
                // Support modes are pooled over the instrument types of all current tests. Null or
                // empty results are skipped.
                List<string> allSupportModes = new List<string>();
                foreach (var item in currentTests)
                {
                    string[] supportModes = ClientServiceOP.Instance.AnalyzerManagerService.GetSupportModes(item.AnalyseInfo.InstrumentType);
                    if (null != supportModes && supportModes.Count() > 0)
                    {
                        allSupportModes.AddRange(supportModes);
                    }
                }
                // Example: instruments returning {"A","B"} and {"A"} give 2 distinct modes, so the
                // row is shown. If both return only {"A"}, the count is 1 and the row is left out.
                if (allSupportModes.Distinct().Count() > 1)
                {
                    items.Add(new TitleLabelItem(ResManager.GetString("IDS_ANALYSIS_MODE") + colon, analyzeModeString, false, false, false));
                }

                // The tube-position row appears only when GetTubePosString produced text.
                if (tubePosString != string.Empty)
                {
                    items.Add(new TitleLabelItem(ResManager.GetString("IDS_WLT_TUBEPOS") + colon, tubePosString, false, false, false));
                }
            }

            lblPatientInfo.SetData(items);
        }

        /// <summary>
        /// Builds the same fields as UpdatePatientInfo, under the same conditions, as text. Each
        /// line is caption + colon + four spaces + value, and each line ends with a newline from
        /// AppendLine. Without a model the captions are still written, with empty values.
        /// </summary>
        public static string GetPatientInfoString(List<ReportType> reportTypes, ISampleViewModel sampleModel)
        {
            string sampleId = string.Empty;
            string cageNo = string.Empty;
            string patientId = string.Empty;
            string refGroup = string.Empty;
            string fullName = string.Empty;
            string gender = string.Empty;
            double? age = null;
            string ageStr = string.Empty;
            string owerName = string.Empty;
            string deliverName = string.Empty;
            string tubePosString = string.Empty;
            string analyzeModeString = string.Empty;
            string bloodModeString = string.Empty;

            string colon = ResManager.GetString("IDS_COLON");
            // Four spaces separate each caption from its value.
            string link = "    ";

            TestModel[] currentTests = null;
            if (null != sampleModel && null != sampleModel.ViewModel)
            {
                SampleModelDto sampleResult = sampleModel.ViewModel;
                currentTests = sampleResult.GetCurrentTests(reportTypes);
                PatientInfo patientInfo = sampleResult.PatientInfo;
                SampleInfo sampleInfo = sampleResult.SampleInfo;

                sampleId = sampleInfo.SampleID;
                cageNo = patientInfo.AnimalType;
                patientId = patientInfo.PatientID;

                refGroup = sampleInfo.RefGroup;
                fullName = GenerateNameStr(patientInfo);
                gender = patientInfo.Gender;
                age = patientInfo.Age;
                if (age != null && patientInfo != null)
                {
                    ageStr = age.Value.ToString(CultureInfo.CurrentCulture) + DataDictionary.GetAgeTypeStr((AgeType)patientInfo.AgeType);
                }
                owerName = patientInfo.OwnerName;
                deliverName = sampleInfo.Submiter;

                List<BloodMode> currentTestsType = SampleModelDto.GetBloodModes(currentTests);
                bloodModeString = GetBloodModeString(currentTestsType);
                analyzeModeString = JoinAnalyzeModeTexts(
                    currentTests.Select(t => t.AnalyseModeText));
                tubePosString = GetTubePosString(currentTests);
            }

            StringBuilder builder = new StringBuilder();
            builder.AppendLine(ResManager.GetString("IDS_TITLE_SAMPLEID") + colon + link + sampleId);
            builder.AppendLine(ResManager.GetString("IDS_ANIMAL_TYPE") + colon + link + cageNo);
            builder.AppendLine(ResManager.GetString("IDS_SAMPLE_INFO_MEDICAL_RECCORD_NO") + colon + link + patientId);
            builder.AppendLine(ResManager.GetString("IDS_SAMPLE_INFO_REF_RANGE") + colon + link + refGroup);
            builder.AppendLine(ResManager.GetString("IDS_TITLE_PATIENT_NAME") + colon + link + fullName);
            builder.AppendLine(ResManager.GetString("IDS_TITLE_GENDER") + colon + link + gender);
            builder.AppendLine(ResManager.GetString("IDS_TITLE_AGE") + colon + link + ageStr);
            builder.AppendLine(ResManager.GetString("IDS_OWNER_NAME") + colon + link + owerName);
            builder.AppendLine(ResManager.GetString("IDS_SAMPLE_INFO_DILIVER_DOCTOR") + colon + link + deliverName);
            builder.AppendLine(ResManager.GetString("IDS_TITLE_BLOOD_MODE") + colon + link + bloodModeString);

            // Same rules as the label version: the analysis mode is written only when more than
            // one distinct support mode exists, and the tube position only when it is non-empty.
            if (currentTests != null)
            {
                List<string> allSupportModes = new List<string>();
                foreach (var item in currentTests)
                {
                    //先获取分析采用模式
                    string[] supportModes = ClientServiceOP.Instance.AnalyzerManagerService.GetSupportModes(item.AnalyseInfo.InstrumentType);
                    if (null != supportModes && supportModes.Count() > 0)
                    {
                        allSupportModes.AddRange(supportModes);
                    }
                }
                if (allSupportModes.Distinct().Count() > 1)
                {
                    builder.AppendLine(ResManager.GetString("IDS_ANALYSIS_MODE") + colon + link + analyzeModeString);
                }

                if (tubePosString != string.Empty)
                {
                    builder.AppendLine(ResManager.GetString("IDS_WLT_TUBEPOS") + colon + link + tubePosString);
                }
            }

            return builder.ToString();
        }

        /// <summary>
        /// A null model, a null ViewModel or a null alarm array each leaves the message empty.
        /// Otherwise GetAlert formats the alarms for the current report types.
        /// </summary>
        public static void UpdateAlert(List<ReportType> reportTypes, ExpandBox expandBoxFlag, ISampleViewModel sampleModel)
        {
            SampleModelDto sample = sampleModel == null ? null : sampleModel.ViewModel;
            AbnormalAlert[] alarms = sample == null ? null : sample.GetCurrentAlarms(reportTypes);
            expandBoxFlag.Msg = alarms == null ? string.Empty : GetAlert(alarms);
        }

        /// <summary>
        /// The message is reset to empty when there is no model, so text from an earlier sample
        /// does not remain.
        /// </summary>
        public static void UpdateSpecialistPrompt(ExpandBox expandBoxSpecialistPrompt, ISampleViewModel sampleModel)
        {
            string outAlert = string.Empty;

            if (null != sampleModel && null != sampleModel.ViewModel)
            {
                SampleModelDto sampleResult = sampleModel.ViewModel;
                outAlert = GetSpecialistPrompt(sampleResult);
            }
            expandBoxSpecialistPrompt.Msg = outAlert;
        }

        /// <summary>
        /// GetRemarksOnShow supplies remarks by report type. JoinRemarksWithTitle adds titles only
        /// when more than one non-empty remark is present.
        /// </summary>
        public static void UpdateRemark(List<ReportType> remarkReportTypes, ExpandBox expandBoxRemark, ISampleViewModel sampleModel)
        {
            string outRemark = string.Empty;
            if (null != sampleModel && null != sampleModel.ViewModel)
            {
                outRemark = JoinRemarksWithTitle(GetRemarksOnShow(remarkReportTypes, sampleModel));
            }
            expandBoxRemark.Msg = outRemark;
        }

        /// <summary>
        /// Returns null when the dictionary is null, the key is absent, or decoding fails. A
        /// non-critical failure is logged and swallowed; a critical one is rethrown. The caller
        /// owns any image returned.
        /// </summary>
        public static Image GetFramgeImge(Dictionary<string, byte[]> framesDic, string frameId)
        {
            Image image = null;
            if (null != framesDic && framesDic.ContainsKey(frameId))
            {
                try
                {
                    // The stream is kept open for as long as the image uses it.
                    MemoryStream ms = new MemoryStream();
                    ms.Write(framesDic[frameId], 0, framesDic[frameId].Length);
                    // Rewinding to the start is needed because Write leaves the position at the
                    // end, and FromStream reads from the current position.
                    ms.Position = 0;
                    image = Image.FromStream(ms);
                }
                catch (Exception ex)
                {
                    ExceptionLogger.RecordInfo(ex);
                    if (ExceptionHelper.IsCritialException(ex))
                    {
                        throw;
                    }
                }
            }
            return image;
        }

        /// <summary>
        /// 是否有连接第三方采图仪（是否IVD采图仪）
        /// </summary>
        /// <returns></returns>
        public static bool IsConnectThirdPartyScanning(AnalyzerInfo[] analyzers, AnalyzerChannelType channel)
        {
            if (null == analyzers || analyzers.Length == 0) { return false; }
            // The cast maps the parameter onto the CommonTypes channel type so the two can be
            // compared. The result is true if any analyzer has that channel.
            AnalyzerInfo info = analyzers.FirstOrDefault(p => p.Channel == (Quavito.Hematology.CommonTypes.AnalyzerChannelType)channel);
            if (null != info) { return true; }
            return false;
        }

        /// <summary>
        /// Disposes every non-null cached image and then clears the dictionary, so no disposed
        /// image can be returned from the cache afterward.
        /// </summary>
        public static void DisposeImageResouce(Dictionary<string, Image> imagesDic)
        {
            if (null != imagesDic)
            {
                // The values are copied to a list before the loop, so the loop does not run over
                // the dictionary's live value collection.
                List<Image> images = imagesDic.Values.ToList();
                foreach (Image image in images)
                {
                    if (null != image)
                    {
                        image.Dispose();
                    }
                }
                images.Clear();
                imagesDic.Clear();
            }
        }

        /// <summary>
        /// Returns null if the cache, the frame dictionary or the id is missing. Only images that
        /// decode are stored, so a frame that failed is tried again on the next call. Cached images
        /// belong to the cache and are released through DisposeImageResouce.
        /// </summary>
        public static Image GetOrCreateScanImage(Dictionary<string, Image> cachedImagesDic, Dictionary<string, byte[]> framesDic, string frameId)
        {
            if (null == cachedImagesDic || null == framesDic || string.IsNullOrEmpty(frameId))
            {
                return null;
            }
            if (cachedImagesDic.ContainsKey(frameId))
            {
                return cachedImagesDic[frameId];
            }
            Image image = GetFramgeImge(framesDic, frameId);
            if (null != image)
            {
                cachedImagesDic[frameId] = image;
            }
            return image;
        }

        /// <summary>
        /// For every HemaChannel analyzer that has IVDs, all of its send directories are added
        /// first, then all of its receive directories. Entries are added as read, without removing
        /// duplicates.
        /// </summary>
        public static List<string> GetHemaShareDirectoryNames()
        {
            List<string> shareDirectories = new List<string>();
            AnalyzerInfo[] analyzers = ClientServiceOP.Instance.AnalyzerManagerService.GetAnalyzers();
            if (null != analyzers)
            {
                foreach (AnalyzerInfo analyzer in analyzers)
                {
                    if (analyzer.Channel == Quavito.Hematology.CommonTypes.AnalyzerChannelType.HemaChannel && analyzer.IVDs != null)
                    {
                        shareDirectories.AddRange(analyzer.IVDs.Select(p => p.SendDir).ToList());
                        shareDirectories.AddRange(analyzer.IVDs.Select(p => p.ReceiveDir).ToList());
                    }
                }
            }
            return shareDirectories;
        }

        /// <summary>
        /// The LIS result directory comes first, then the worksheet directory; empty ones are
        /// skipped. Any non-critical failure is logged and gives an empty list, while a critical
        /// one is rethrown.
        /// </summary>
        public static List<string> GetLisShareDirectoryNames()
        {
            List<string> shareDirectories = new List<string>();
            try
            {
                LisModel lis = ClientServiceOP.Instance.LisManagerService.LoadLis();
                if (lis != null)
                {
                    string resultDir = lis.CommunicationInfo.ResultDirectory;
                    string worksheetDir = lis.CommunicationInfo.WorksheetDirectory;
                    if (!string.IsNullOrEmpty(resultDir))
                    {
                        shareDirectories.Add(resultDir);
                    }
                    if (!string.IsNullOrEmpty(worksheetDir))
                    {
                        shareDirectories.Add(worksheetDir);
                    }
                }
                return shareDirectories;
            }
            catch (Exception ex)
            {
                ExceptionLogger.RecordInfo(ex);
                if (ExceptionHelper.IsCritialException(ex))
                {
                    throw;
                }
                return new List<string>();
            }
        }

        /// <summary>
        /// Returns without change if the control, table or column array is null; displayCol is not
        /// checked. Old suggestions are cleared before the table is handed to SetShortcutData.
        /// </summary>
        public static void SetMRControlShortcutData(MRTextBox tb, DataTable table, string displayCol, string[] tableCols)
        {
            if (null == tb || null == table || null == tableCols)
                return;

            tb.AutoCompleteCustomSource.Clear();
            tb.AutoCompleteMode = AutoCompleteMode.Suggest;
            tb.AutoCompleteSource = AutoCompleteSource.CustomSource;
            tb.SetShortcutData(table, displayCol, tableCols);
        }

        /// <summary>
        /// Same steps as the MRTextBox overload, applied to an MRComboBox.
        /// </summary>
        public static void SetMRControlShortcutData(MRComboBox cbx, DataTable table, string displayCol, string[] tableCols)
        {
            if (null == cbx || null == table || null == tableCols)
                return;

            cbx.AutoCompleteCustomSource.Clear();
            cbx.AutoCompleteMode = AutoCompleteMode.Suggest;
            cbx.AutoCompleteSource = AutoCompleteSource.CustomSource;
            cbx.SetShortcutData(table, displayCol, tableCols);
        }

        #region ComboBox输入匹配

        /// <summary>
        /// The suggestion list holds each display value once. Then, for each shortcut column, every
        /// non-empty shortcut becomes shortcut + strLink + display. Example: a row with display
        /// "Beta" and shortcut "bt" adds "Beta" and "bt" + strLink + "Beta". A null
        /// shortcutColumnNames gives display names only.
        /// </summary>
        public static void SetSystemComboBoxShortcutData(ComboBox ctrl, DataTable table, string displayColumnName, string[] shortcutColumnNames)
        {
            if (null == ctrl || null == table || string.IsNullOrEmpty(displayColumnName)) return;

            // DropDown style lets the user type, which autocomplete needs.
            ctrl.DropDownStyle = ComboBoxStyle.DropDown;
            ctrl.AutoCompleteMode = AutoCompleteMode.Suggest;  // 这里直接做智能搜索，使用suggest比append好用
            ctrl.AutoCompleteSource = AutoCompleteSource.CustomSource;  // 使用自定义数据源

            // 清除原有数据
            ctrl.AutoCompleteCustomSource.Clear();
            // 枚举列全名进行自动匹配
            for (int i = 0; i < table.Rows.Count; i++)
            {
                string display = table.Rows[i][displayColumnName].ToString();
                // The Contains checks keep duplicate rows from adding the same suggestion twice.
                if (!ctrl.AutoCompleteCustomSource.Contains(display))
                {
                    ctrl.AutoCompleteCustomSource.Add(display);
                }
            }
            // 枚举拼音缩写进行自动匹配
            if (null != shortcutColumnNames)
            {
                foreach (string scColumnName in shortcutColumnNames)
                {
                    for (int i = 0; i < table.Rows.Count; i++)
                    {
                        string shortCut = table.Rows[i][scColumnName].ToString();
                        if (!string.IsNullOrEmpty(shortCut))
                        {
                            string shortcutEntry = shortCut + strLink + table.Rows[i][displayColumnName].ToString();
                            if (!ctrl.AutoCompleteCustomSource.Contains(shortcutEntry))
                            {
                                ctrl.AutoCompleteCustomSource.Add(shortcutEntry);
                            }
                        }
                    }
                }   
            }
        }

        /// <summary>
        /// Turns typed text into a display name. For empty text or a null combo box, found is true
        /// and the result is empty. If the text contains strLink (a picked shortcut suggestion),
        /// the part after the last strLink is returned.
        /// </summary>
        public static string GetComboBoxControlMatchedText(ComboBox cbx, string srcText, out bool found)
        {
            string result = string.Empty;
            found = false;
            if (string.IsNullOrEmpty(srcText) || null == cbx)
            {
                found = true;
                return string.Empty;
            }

            int pos = srcText.LastIndexOf(strLink, StringComparison.OrdinalIgnoreCase);
            int linkLength = strLink.Length;
            if (pos == -1) // 直接输入全称
            {
                // Takes the first suggestion that starts with the text, ignoring case. Display
                // names were added before shortcut entries, so they win. Example: "bt" does not
                // match "Beta" but matches "bt" + strLink + "Beta", which gives "Beta".
                foreach(string item in cbx.AutoCompleteCustomSource)
                {
                    if (item.IndexOf(srcText, StringComparison.OrdinalIgnoreCase) == 0)
                    {
                        int loc = item.LastIndexOf(strLink, StringComparison.OrdinalIgnoreCase);
                        result = loc >= 0? item.Substring(loc + linkLength) : item;
                        found = true;
                        break;
                    }
                }
                if (!found)
                {
                    // When nothing matches, the typed text is returned as it is and found stays
                    // false.
                    result = srcText;
                }
            }
            else // 输入缩写
            {
                found = true;
                result = srcText.Substring(pos + linkLength);
            }
            return result;
        }

        #endregion ComboBox输入匹配
        /// <summary>
        /// 获取支持的下拉参数
        /// </summary>
        /// <returns></returns>
        public static List<string> GetSupportCrpParams()
        {
            // Starts from the server's CRP serial report parameters. DefaultCrp is appended at the
            // end only when the server configuration says it is supported.
            List<string> supportedParams = ClientServiceOP.Instance.ServerConfigService.GetCrpSerialReportParams().ToList();
            bool result = ServerConfigDataManager.Instance.ServerConfigViewModel.QueryIsSupportDefaultCrpParam();
            if (result)
            {
                supportedParams.Add(DictionaryServiceOP.ParamNameWords.DefaultCrp);
            }
            return supportedParams;
        }

        /// <summary>
        /// Null or empty input gives false. Any other text must equal the dictionary service's SAA
        /// diluent recheck instruction exactly, including case.
        /// </summary>
        public static bool IsSAARecheckInstruction(string recheckInstruction)
        {
            if (string.IsNullOrEmpty(recheckInstruction))
            {
                return false;
            }
            return recheckInstruction == ClientServiceOP.Instance.DictionaryService.SaaDiluentRecheckInstruction;
        }

        /// <summary>
        /// Sets the width only on visible columns from startColumnIndex onward; hidden columns keep
        /// their width. An exception, such as an out-of-range index, is logged and rethrown only
        /// when IsCritialException reports it critical.
        /// </summary>
        public static void SetDataGridViewColumnWidth(DataGridView dgv, int startColumnIndex, int columnWidth)
        {
            if (dgv != null)
            {
                try
                {
                    for (int i = startColumnIndex; i < dgv.ColumnCount; i++)
                    {
                        if (dgv.Columns[i].Visible)
                        {
                            dgv.Columns[i].Width = columnWidth;
                        }
                    }
                }
                catch (Exception ex)
                {
                    ExceptionLogger.RecordInfo(ex);
                    if (ExceptionHelper.IsCritialException(ex))
                    {
                        throw;
                    }
                }
            }
        }

        /// <summary>
        /// 格式化形态检查显示结果
        /// </summary>
        /// <returns></returns>
        public static string MorphologyResultToString(ParamModel[] paramModels)
        {
            if (paramModels == null)
            {
                return string.Empty;
            }
            string colon = ResManager.GetStrOrId("IDS_COLON");
            // Gives one "Name:Result" line per parameter, using the colon resource. Null
            // parameters and null results are skipped.
            List<string> result = paramModels.Where(p => p != null && p.Result != null).Select(p => p.Name + colon + p.Result.ToString()).ToList();
            return string.Join(Environment.NewLine, result);
        }

        /// <summary>
        /// Only results that parse as numbers under the current culture are kept; others are
        /// skipped. The name goes through MicroCheckIdsMap to a resource id, and the value is shown
        /// with one decimal plus the percent text. Example: "12.345" becomes "12.3" under en-US.
        /// </summary>
        public static string WbcParametersResultToString(ParamModel[] paramModels)
        {
            if (paramModels == null)
            {
                return string.Empty;
            }
            List<string> result = new List<string>();
            string colon = ResManager.GetStrOrId("IDS_COLON");
            foreach (ParamModel pm in paramModels)
            {
                if (pm != null && pm.Result != null)
                {
                    double val = 0;
                    if (double.TryParse(pm.Result.ToString(), out val))
                    {
                        string s_result = ResManager.GetStrOrId(DictionaryServiceOP.MicroCheckIdsMap[pm.Name]) + colon + val.ToString("F1", CultureInfo.CurrentCulture) + ResManager.GetStrOrId("IDS_TITLE_PERCENT");
                        result.Add(s_result);
                    }
                }
            }
            return string.Join(Environment.NewLine, result);
        }

        /// <summary>
        /// Null and empty remarks are dropped. If more than one remains, each is wrapped in
        /// &lt;&lt; and &gt;&gt;. Example: ["a", "", "b"] with "; " gives "&lt;&lt;a&gt;&gt;;
        /// &lt;&lt;b&gt;&gt;", while ["a"] alone gives "a".
        /// </summary>
        public static string JoinRemarks(IEnumerable<string> remarks, string separator)
        {
            if (remarks == null)
            {
                return string.Empty;
            }
            IEnumerable<string> singleRemarks = remarks.Where(r => !string.IsNullOrEmpty(r));
            int remarkCount = singleRemarks.Count();
            bool multiple = remarkCount > 1;
            string prefix = (multiple ? "<<" : string.Empty);
            string postfix = (multiple ? ">>" : string.Empty);
            return string.Join(separator, singleRemarks.Select(r => prefix + r + postfix));
        }

        /// <summary>
        /// Keeps only non-empty remarks. With two or more, they are ordered by ReportType value and
        /// each gets a title line. A single remark is shown bare, and none gives an empty string.
        /// </summary>
        public static string JoinRemarksWithTitle(Dictionary<ReportType, string> remarks)
        {
            if (remarks == null)
            {
                return string.Empty;
            }
            Dictionary<ReportType, string> validReport = remarks.Where(r => !string.IsNullOrEmpty(r.Value))
                .ToDictionary(n => n.Key, n => n.Value);
            List<string> showRemark = new List<string>();
            bool marked = (validReport.Count() > 1);
            showRemark.AddRange(marked ? validReport.OrderBy(r => r.Key).Select(
                pair => GetFormatedRemarktitle(pair.Key) + pair.Value) : validReport.Values);
            return string.Join(Environment.NewLine, showRemark);
        }

        /// <summary>
        /// A report type with no mapped resource id gets no title, so its remark appears without a
        /// header. Otherwise the title is the resource text in square brackets followed by a
        /// newline.
        /// </summary>
        private static string GetFormatedRemarktitle(ReportType type)
        {
            string resIds = DictionaryServiceOP.ReportTypeEnumToIdsDict.ContainsKey(type) ? DictionaryServiceOP.ReportTypeEnumToIdsDict[type] : string.Empty;
            if (string.IsNullOrEmpty(resIds))
                return string.Empty;

            return string.Format("[{0}]" + Environment.NewLine, ResManager.GetStrOrId(resIds));
        }

        /// <summary>
        /// A null or empty list means no filter, so every report counts; otherwise the report must
        /// be in the list.
        /// </summary>
        private static bool IsInterestedReport(ReportType report, IList<ReportType> reportTypes)
        {
            return (null == reportTypes || reportTypes.Count <= 0 || reportTypes.Contains(report));
        }

        /// <summary>
        /// Only BloodRoutine gives true.
        /// </summary>
        private static bool ConcernMicroCheck(ReportType reportType)
        {
            return (reportType == ReportType.BloodRoutine);
        }
    }
}
