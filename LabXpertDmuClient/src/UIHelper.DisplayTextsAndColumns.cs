/*
 * Turns sample, report and parameter data into localized display text and status images for table
 * views, and adds configured columns to DataGridView controls. The GetTableDisplay methods share
 * one pipeline. CheckTableDisplayFieldsValid validates the input and yields the report field
 * array. The fields are then filtered to the requested report types, ordered by type, projected to
 * one value each, and joined with a separator from ResManager. Status images are built lazily and
 * kept in the shared sampleStateTableViewImages and paramStateImages dictionaries, so repeated
 * calls for the same combination return the same Bitmap. Enum-to-text lookups return string.Empty
 * for None, unmapped or unknown values, so callers can bind the result directly.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using Quavito.Hematology.CustomControls;
using Quavito.Hematology.PublicControls;
using Quavito.Hematology.Utility;

#endregion

using Quavito.Hematology.Applications;
using Quavito.Hematology.CommonTypes;
namespace LabXpertDmuClient
{
    using Quavito.Hematology.LabXpertServices;
    public static partial class UIHelper
    {
        public static string GetTableDisplayRepeatNo(TableDisplayFields sampleFields, List<ReportType> reportTypes)
        {
            // Filled only through the out parameter of the validation call. It is not read when
            // that call returns false.
            TableReportDisplayFields[] allReportFields = null;
            if (!CheckTableDisplayFieldsValid(sampleFields, reportTypes, out allReportFields))
            {
                // Invalid input or report types give an empty cell rather than an exception.
                return string.Empty;
            }

            // Only fields whose Type is among the requested report types are kept. OrderBy sorts
            // by the enum's underlying value and is stable, so fields with equal types keep their
            // array order. No Distinct is applied here, so two reports with repeat number 1 both
            // appear. For example, repeat numbers 2 and 1 for types ordered B then A give "1",
            // separator, "2".
            IEnumerable<string> numberList = allReportFields.Where((r) =>
                {
                    return reportTypes.Contains(r.Type);
                }).OrderBy((r) =>
                    {
                        return r.Type;
                    }).Select((r) =>
                        {
                            return r.RepeatNo.ToString();
                        });

            // The separator is the localized string for IDS_COMMA, so the joined text follows the
            // current resource language.
            return string.Join(ResManager.GetStrOrId("IDS_COMMA"), numberList);

        }

        public static string GetTableDisplayAnalyzeModes(TableDisplayFields sampleFields, List<ReportType> reportTypes)
        {
            TableReportDisplayFields[] allReportFields = null;
            if (!CheckTableDisplayFieldsValid(sampleFields, reportTypes, out allReportFields))
            {
                return string.Empty;
            }

            // Same filter and order as the repeat-number pipeline, but the raw AnalyzeMode strings
            // are kept. Null or empty entries are dropped later in JoinAnalyzeModeTexts, not here.
            IEnumerable<string> analyzeModeTexts = allReportFields.Where((r) =>
                {
                    return reportTypes.Contains(r.Type);
                }).OrderBy((r) =>
                    {
                        return r.Type;
                    }).Select((r) =>
                        {
                            return r.AnalyzeMode;
                        });

            return JoinAnalyzeModeTexts(analyzeModeTexts);
        }

        /// <summary>
        /// Public so callers holding their own analyze-mode list can format it the same way. The
        /// separator comes from the IDS_KEYBOARD_KEY_NUMPAD_ADD resource.
        /// </summary>
        public static string JoinAnalyzeModeTexts(IEnumerable<string> analyzeModeTexts)
        {
            // Null and empty modes are skipped, so no doubled separators appear. An empty or
            // all-empty sequence gives string.Empty. Duplicates are not removed.
            return string.Join(ResManager.GetStrOrId("IDS_KEYBOARD_KEY_NUMPAD_ADD"), analyzeModeTexts.Where((m) =>
            {
                return !string.IsNullOrEmpty(m);
            }));
        }

        public static string GetTableDisplaySampleModes(TableDisplayFields sampleFields, List<ReportType> reportTypes)
        {
            TableReportDisplayFields[] allReportFields = null;
            if (!CheckTableDisplayFieldsValid(sampleFields, reportTypes, out allReportFields))
            {
                return string.Empty;
            }

            // Each field's SampleMode is turned into text before Distinct, so two reports whose
            // modes map to the same text show that text once. The first occurrence in type order
            // fixes its position.
            IEnumerable<string> sampleModes = allReportFields.Where((r) =>
                {
                    return reportTypes.Contains(r.Type);
                }).OrderBy((r) =>
                    {
                        return r.Type;
                    }).Select((r) =>
                        {
                            return GetSampleModeString(r.SampleMode);
                        }).Distinct();
            // Empty texts are removed after Distinct, so a mode that maps to an empty string never
            // adds a separator.
            return string.Join(ResManager.GetStrOrId("IDS_COMMA"), sampleModes.Where((p) =>
            {
                return !string.IsNullOrEmpty(p);
            }));
        }

        public static string GetTableDisplayBloodModes(TableDisplayFields sampleFields, List<ReportType> reportTypes)
        {
            TableReportDisplayFields[] allReportFields = null;
            if (!CheckTableDisplayFieldsValid(sampleFields, reportTypes, out allReportFields))
            {
                return string.Empty;
            }

            // BloodMode is stored as a number on the report field and is cast to the BloodMode
            // enum before lookup. As with sample modes, equal texts collapse through Distinct and
            // empty texts are filtered out before joining.
            IEnumerable<string> bloodModes = allReportFields.Where((r) =>
                {
                    return reportTypes.Contains(r.Type);
                }).OrderBy((r) =>
                    {
                        return r.Type;
                    }).Select((r) =>
                    {
                        return GetBloodModeString((BloodMode)r.BloodMode);
                    }).Distinct();

            return string.Join(ResManager.GetStrOrId("IDS_COMMA"), bloodModes.Where((p) =>
            {
                return !string.IsNullOrEmpty(p);
            }));
        }

        public static Image GetStateImage(TableDisplayFields sampleFields, List<ReportType> reportTypes)
        {
            Bitmap img = null;
            // The combination is computed from the sample's fields and the requested report types.
            // It is also the cache key.
            SampleStateImageCombination ids = GetSampleStateImageType(sampleFields, reportTypes);
            // The None combination maps straight to the shared Empty resource and is never stored
            // in the cache.
            if (ids == SampleStateImageCombination.None) return global::LabXpertDmuClient.Properties.Resources.Empty;
            else if (!sampleStateTableViewImages.TryGetValue(ids, out img))
            {
                // On a cache miss the image is built once and added to the cache. Later calls with
                // the same combination reuse that Bitmap, so callers must not dispose or draw on
                // it.
                img = CreateSampleStateTableViewImage(ids);
                sampleStateTableViewImages.Add(ids, img);
            }
            return img;
        }

        public static Image GetParamStateImage(ParamModel model, SampleState sampleState)
        {
            // A missing parameter model shows the Empty resource instead of failing.
            if (model == null)
            {
                return global::LabXpertDmuClient.Properties.Resources.Empty;
            }

            // Starts at None. The partial-audit check below is the only step that can change it.
            ParamImageCombinatin imageCombination = ParamImageCombinatin.None;
            // This applies only when partial audit is enabled, the sample is in none of the listed
            // audited, reported or None states, and the IsDanger bit is set in the parameter
            // status. The test masks the flag, so other status bits do not matter.
            if (DisplayConfigHelper.Instance.IsSupportPartialAudit && sampleState != SampleState.AutoAudited && sampleState != SampleState.UnCompletedAudited
                && sampleState != SampleState.None && sampleState != SampleState.ManualAudited && sampleState != SampleState.MicroCheckAudited
                && sampleState != SampleState.Reported && (model.Status & ParamObjectStatus.IsDanger) == ParamObjectStatus.IsDanger)
            {
                // imageCombination is still None at this point, so the ternary evaluates to
                // OnlyParamAudit.
                imageCombination = imageCombination == ParamImageCombinatin.OnlyDanger ? ParamImageCombinatin.Both : ParamImageCombinatin.OnlyParamAudit;
            }

            Bitmap img = null;
            // A combination with no cached image gives EmptyImage rather than null. This holds for
            // None as well, unless paramStateImages has an entry for it.
            if (!paramStateImages.TryGetValue(imageCombination, out img))
            {
                return EmptyImage;
            }
            return img;
        }

        /// <summary>
        /// Draws the count onto the given image in place and returns that same instance, so any
        /// image passed in is changed. A null image or an empty count returns the argument
        /// unchanged.
        /// </summary>
        public static Image GetInvalidSampleCountImage(Image img, string countStr)
        {
            if (img != null && !string.IsNullOrEmpty(countStr))
            {
                // The text area leaves the left 30 pixels free and spans the rest of the image.
                // For example, a 100x40 image gives the rectangle (30, 0, 70, 40), and the count
                // is centred in it.
                Rectangle textRect = new Rectangle(30, 0, img.Width - 30, img.Height);
                using (Graphics imgGraphics = Graphics.FromImage(img))
                {
                    imgGraphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
                    imgGraphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
                    using (StringFormat sf = new StringFormat())
                    {
                        sf.Alignment = StringAlignment.Center;
                        sf.LineAlignment = StringAlignment.Center;

                        // The font is created per call and disposed once the text is drawn,
                        // together with the Graphics and StringFormat.
                        using (Font f = LabXpertThemeManager.GetFont("Arial", 20f, FontStyle.Regular, GraphicsUnit.Point))
                        {
                            imgGraphics.DrawString(countStr, f, Brushes.White, textRect, sf);
                        }
                    }
                }
            }
            return img;
        }

        public static string GetItemTypeString(ItemType itemType)
        {
            switch (itemType)
            {
                case ItemType.None: return string.Empty;
                case ItemType.Blood: return ResManager.GetStrOrId("IDS_ITEMTYPE_BLOOD");
                case ItemType.BodyFluid: return ResManager.GetStrOrId("IDS_ITEMTYPE_BODYFLUID");
                default: return string.Empty;
            }

        }

        public static string GetReportTypeString(ReportType reportType)
        {
            // The report-type map comes from DictionaryServiceOP. A null map or a missing key
            // gives string.Empty instead of a lookup exception.
            Dictionary<ReportType, string> reportTypesIdsMap = DictionaryServiceOP.ReportTypeEnumToIdsDict;
            if (reportTypesIdsMap == null)
            {
                return string.Empty;
            }

            if (!reportTypesIdsMap.ContainsKey(reportType))
            {
                return string.Empty;
            }

            return ResManager.GetStrOrId(reportTypesIdsMap[reportType]);
        }

        public static string GetReexamStateString(ReexamState type)
        {
            switch (type)
            {
                case ReexamState.None: return ResManager.GetStrOrId("IDS_SAMPLE_NO_REEXAM");
                case ReexamState.Reexam: return ResManager.GetStrOrId("IDS_SAMPLE_STATUS_REANALYSIS");
                case ReexamState.Smear: return ResManager.GetStrOrId("IDS_STATE_SMEARING");
                default: return string.Empty;
            }
        }

        public static string GetSampleScanStateString(SampleScanState type)
        {
            switch (type)
            {
                case SampleScanState.None: return string.Empty;
                case SampleScanState.ScanOK: return ResManager.GetStrOrId("IDS_SCAN_SUCCESS_SAMPLES");
                case SampleScanState.ScanFail: return ResManager.GetStrOrId("IDS_SCAN_FAIL_SAMPLES");
                default: return string.Empty;
            }
        }
        public static string GetSamplePrintStateString(SampleTabPrintState type)
        {
            switch (type)
            {
                case SampleTabPrintState.None: return string.Empty;
                case SampleTabPrintState.HasPrinted: return ResManager.GetStrOrId("IDS_SAMPLE_STATE_PRINTED");
                case SampleTabPrintState.NotPrinted: return ResManager.GetStrOrId("IDS_SAMPLE_STATE_UNPRINTED");
                default: return string.Empty;
            }
        }
        public static string GetSampleDangerStateString(SampleTabDangerState danger)
        {
            // The null check runs first, so ContainsKey is never called on a missing map. Unmapped
            // states give string.Empty.
            if (dangerStateIdsMap == null || !dangerStateIdsMap.ContainsKey(danger))
            {
                return string.Empty;
            }
            return ResManager.GetStrOrId(dangerStateIdsMap[danger]);
        }
        public static string GetTATStateString(SampleTabTATState tat)
        {
            // The same guard as the danger-state lookup, applied to the TAT-state map.
            if (tatStateIdsMap == null || !tatStateIdsMap.ContainsKey(tat))
            {
                return string.Empty;
            }
            return ResManager.GetStrOrId(tatStateIdsMap[tat]);
        }
        public static string GetEmergencyStateString(SampleTabEmergencyState emergency)
        {
            // The same guard, applied to the emergency-state map.
            if (emergencyStateIdsMap == null || !emergencyStateIdsMap.ContainsKey(emergency))
            {
                return string.Empty;
            }
            return ResManager.GetStrOrId(emergencyStateIdsMap[emergency]);
        }

        public static string GetAbnormalAlertTypeString(AbnormalAlertType type)
        {
            switch (type)
            {
                case AbnormalAlertType.None: return string.Empty;
                // Couting is the enum member's own spelling, and it maps to the count flag text.
                case AbnormalAlertType.Couting: return ResManager.GetStrOrId("IDS_FLAG_COUNT");
                case AbnormalAlertType.Diff: return ResManager.GetStrOrId("IDS_FLAG_DIFF");
                case AbnormalAlertType.Error: return ResManager.GetStrOrId("IDS_FLAG_ERROR");
                case AbnormalAlertType.Morphology: return ResManager.GetStrOrId("IDS_FLAG_MORPH");
                default: return string.Empty;
            }
        }

        public static string GetTransmitStateString(SampleTabCommunicationState type)
        {
            switch (type)
            {
                case SampleTabCommunicationState.None: return string.Empty;
                case SampleTabCommunicationState.HasCommunicate: return ResManager.GetStrOrId("IDS_SAMPLE_STATUS_COMM_OUT");
                case SampleTabCommunicationState.NotCommunicate: return ResManager.GetStrOrId("IDS_UNCOMMUNICATIED");
                case SampleTabCommunicationState.Fail: return ResManager.GetStrOrId("IDS_TRANSMIT_FAIL_SAMPLES");
                default: return string.Empty;
            }
        }

        public static string GetSampleTabSampleStateString(SampleTabSampleState type)
        {
            switch (type)
            {
                case SampleTabSampleState.None: return string.Empty;
                case SampleTabSampleState.AutoAudited: return ResManager.GetStrOrId("IDS_SAMPLE_STATUS_AUTO_VALIDATED");
                case SampleTabSampleState.ManualAudited: return ResManager.GetStrOrId("IDS_SAMPLE_STATUS_MANUAL_VALIDATED");
                case SampleTabSampleState.MicroCheckAudited: return ResManager.GetStrOrId("IDS_COMMENT_MICROSCOPIC_VALIDATED");
                case SampleTabSampleState.PreAudited: return ResManager.GetStrOrId("IDS_VALIDATE_SAMPLE_IN_ADVANCE");
                case SampleTabSampleState.Uncomplete: return ResManager.GetStrOrId("IDS_UNCOMPLETE");
                case SampleTabSampleState.WaitManualAudit: return ResManager.GetStrOrId("IDS_WAIT_MANUALAUDIT_SAMPLES");
                case SampleTabSampleState.WaitMicroCheckAudit: return ResManager.GetStrOrId("IDS_MENU_WAIT_MICRO_CHECK_SAMPLES");
                case SampleTabSampleState.PreComm: return ResManager.GetStrOrId("IDS_REPORT_SAMPLE_IN_ADVANCE");
                default: return string.Empty;
            }
        }

        public static string GetReviseHelpInfo(ReviseTestItemsResult state, string rackId, bool block)
        {
            switch (state)
            {
                // When block is true, the restriction note is appended after a "\n" line break.
                // The ManualDispatch case uses Environment.NewLine instead.
                case ReviseTestItemsResult.Accepted: return block == false ? ResManager.GetStrOrId("IDS_FLOW_LINE_CMD_SENT") : ResManager.GetStrOrId("IDS_FLOW_LINE_CMD_SENT") + "\n" + ResManager.GetStrOrId("IDS_ERROR_NOTE_SAMPLE_RESTRICT");
                // The second line is a format string from the resources with rackId inserted,
                // formatted with the current culture.
                case ReviseTestItemsResult.ManualDispatch: return ResManager.GetStrOrId("IDS_FLOW_LINE_NOTE_MOVE_RACK_1") + Environment.NewLine +
                    string.Format(System.Globalization.CultureInfo.CurrentCulture,
                    ResManager.GetStrOrId("IDS_FLOW_LINE_NOTE_MOVE_RACK_2"), rackId);
                case ReviseTestItemsResult.AutoSysBusy: return ResManager.GetStrOrId("IDS_FLOW_LINE_CMD_DENIED_RUNNING");
                // ModeLimit falls through to Unloaded, so both show the same denied-command text.
                case ReviseTestItemsResult.ModeLimit:
                case ReviseTestItemsResult.Unloaded: return ResManager.GetStrOrId("IDS_FLOW_LINE_CMD_DENIED");
                case ReviseTestItemsResult.NotExist: return ResManager.GetStrOrId("IDS_NOTE_SAMPLE_WAS_DELETED");
                case ReviseTestItemsResult.Disconnected: return ResManager.GetStrOrId("IDS_NOTE_FLOW_LINE_NOT_CONNECTED");
                case ReviseTestItemsResult.Audited: return ResManager.GetStrOrId("IDS_SAMPLE_EDIT_START_FAIL");
                default: return string.Empty;
            }
        }

        public static string GetReagentName(ReagentType type)
        {
            string value = string.Empty;
            // The resource key is read from DictionaryServiceOP.ReagentIdsMap by type, and
            // ResManager turns it into display text.
            string key = DictionaryServiceOP.ReagentIdsMap[type];
            value = ResManager.GetStrOrId(key);
            return value;
        }

        public static string GetReagentVolume(ReagentObject reagent)
        {
            // The unit is looked up by the reagent's type. The result is the volume followed by
            // the unit in parentheses, for example Volumn 250 with unit "mL" gives "250 (mL)".
            // string.Format without a culture uses the current culture for the number.
            string unit = DictionaryServiceOP.ReagentUnitMap[reagent.ReagentType];
            return string.Format("{0} ({1})", reagent.Volumn, unit);
        }

        public static string FormatRouteRuleHistory(RouteDataModel model)
        {
            System.Text.StringBuilder builder = new System.Text.StringBuilder();
            if (model != null && model.Messages != null)
            {
                // Count() is the LINQ extension, while the loop reads items by index. Empty
                // entries are skipped, and each kept entry gets strPrefix.
                for (int i = 0; i < model.Messages.Count(); i++)
                {
                    if (!string.IsNullOrEmpty(model.Messages[i]))
                    {
                        // The line break depends on the index, not on whether anything has been
                        // written yet. With messages ["", "A"], the output is a newline followed
                        // by strPrefix + "A".
                        if (i > 0) builder.Append(Environment.NewLine);
                        builder.Append(strPrefix + model.Messages[i]);
                    }
                }
            }
                        
            // The suggested re-exam text follows two AppendLine calls, so it sits after a blank
            // line. Its own AppendLine also leaves a trailing newline.
            if (model != null && !string.IsNullOrEmpty(model.SuggesttedReexamMessage))
            {
                builder.AppendLine();
                builder.AppendLine();
                builder.AppendLine(model.SuggesttedReexamMessage);
            }
                        
            return builder.ToString();
        }

        /// <summary>
        /// Adds a non-sortable string text column. The width argument goes to FillWeight, a
        /// relative weight used under fill sizing, not a pixel width.
        /// </summary>
        public static MRDataGridViewTextBoxColumn DgvAddTextColumn(DataGridView dgv, string name, string headtext, int width, bool readOnly)
        {
            MRDataGridViewTextBoxColumn col = null;
            MRDataGridViewTextBoxColumn tempCol = null;

            try
            {
                // Both variables point to the new column. tempCol is cleared only after Add
                // succeeds, so the finally block disposes the column only when a setter or Add
                // throws. On success the grid holds the column and it is not disposed here.
                tempCol = new MRDataGridViewTextBoxColumn();
                col = tempCol;

                col.ReadOnly = readOnly;
                col.Name = name;
                col.ValueType = typeof(string);
                col.HeaderText = headtext;
                col.FillWeight = width;
                col.SortMode = DataGridViewColumnSortMode.NotSortable;
                dgv.Columns.Add(col);

                tempCol = null;
            }
            finally
            {
                if (null != tempCol)
                {
                    tempCol.Dispose();
                }
            }

            return col;
        }

        /// <summary>
        /// Adds a read-only tri-state radio button column. Unlike the text and check box helpers,
        /// width here is a width in pixels with DisplayedCells auto-sizing.
        /// </summary>
        public static MRDataGridViewRadiobuttonColumn DgvAddRadiobuttonColumn(DataGridView dgv, string name, string headtext, int width)
        {
            MRDataGridViewRadiobuttonColumn col = null;
            MRDataGridViewRadiobuttonColumn tempCol = null;

            try
            {
                tempCol = new MRDataGridViewRadiobuttonColumn();
                col = tempCol;

                col.AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
                // ThreeState lets cells hold the Indeterminate value. The False, Indeterminate and
                // True values are mapped to SelectedStatus members, so cell values must be
                // SelectedStatus.
                col.ThreeState = true;
                col.HeaderText = headtext;
                col.Name = name;
                col.ReadOnly = true;
                col.Width = width;
                col.FalseValue = SelectedStatus.NoSelected;
                col.IndeterminateValue = SelectedStatus.Indeterminate;
                col.TrueValue = SelectedStatus.Selected;
                dgv.Columns.Add(col);

                tempCol = null;
            }
            finally
            {
                if (null != tempCol)
                {
                    tempCol.Dispose();
                }
            }

            return col;
        }

        /// <summary>
        /// Adds a boolean check box column with FillWeight taken from width. It uses the same
        /// dispose-on-failure pattern as the text column.
        /// </summary>
        public static DataGridViewCheckBoxColumn DgvAddCheckBoxColumn(DataGridView dgv, string name, string headtext, int width, bool readOnly)
        {
            DataGridViewCheckBoxColumn col = null;
            DataGridViewCheckBoxColumn tempCol = null;

            try
            {
                tempCol = new DataGridViewCheckBoxColumn();
                col = tempCol;

                col.ReadOnly = readOnly;
                col.Name = name;
                col.ValueType = typeof(bool);
                col.HeaderText = headtext;
                col.FillWeight = width;
                dgv.Columns.Add(col);

                tempCol = null;
            }
            finally
            {
                if (tempCol != null)
                {
                    tempCol.Dispose();
                }
            }

            return col;
        }

        /// <summary>
        /// Adds a read-only, unnamed merge text column. Because Name is empty, callers must keep
        /// the returned reference to find the column later.
        /// </summary>
        public static DataGridViewMergeTextBoxColumn DgvAddSupportMergeTextBoxColumn(DataGridView dgv, string headerText, int colWidth)
        {
            DataGridViewMergeTextBoxColumn column = null;

            try
            {
                // The column is returned only after Add succeeds.
                column = new DataGridViewMergeTextBoxColumn();

                column.ReadOnly = true;
                column.Name = string.Empty;
                column.HeaderText = headerText;
                column.FillWeight = colWidth;
                column.SortMode = DataGridViewColumnSortMode.NotSortable;
                dgv.Columns.Add(column);
                return column;                
            }
            catch (Exception ex)
            {
                // Every failure is logged first. Critical exceptions are rethrown, and any other
                // failure returns null. A column created before the failure is not disposed here.
                Quavito.Hematology.Logger.GenericLogger<Quavito.Hematology.Logger.ExceptionLogger>.RecordInfo(ex);
                if (Quavito.Hematology.Utility.ExceptionHelper.IsCritialException(ex))
                {
                    throw;
                }
                return null;
            }
        }

        /// <summary>
        /// Adds an image column whose images stretch to fill the cell, with FillWeight from width.
        /// It uses the same dispose-on-failure pattern as the other column helpers.
        /// </summary>
        public static DataGridViewImageColumn DgvAddImageColumn(DataGridView dgv, string name, string headtext, int width, bool readOnly)
        {
            DataGridViewImageColumn col = null;
            DataGridViewImageColumn tempCol = null;

            try
            {
                tempCol = new DataGridViewImageColumn();
                col = tempCol;

                col.ReadOnly = readOnly;
                col.Name = name;
                col.ValueType = typeof(string);
                col.HeaderText = headtext;
                col.ImageLayout = DataGridViewImageCellLayout.Stretch;
                col.FillWeight = width;

                dgv.Columns.Add(col);

                tempCol = null;
            }
            finally
            {
                if (tempCol != null)
                {
                    tempCol.Dispose();
                }
            }

            return col;
        }

        /// <summary>
        /// A null model gives string.Empty. Otherwise the prompts are joined the same way as the
        /// route messages: empty entries are skipped, each kept line gets strPrefix, and a line
        /// break goes before every kept entry after index 0.
        /// </summary>
        public static string GetSpecialistPrompt(SampleModelDto model)
        {
            if (model == null)
            {
                return string.Empty;
            }
            System.Text.StringBuilder builder = new System.Text.StringBuilder();
            for (int i = 0; i < model.SpecialistPrompt.Length; i++)
            {
                if (!string.IsNullOrEmpty(model.SpecialistPrompt[i]))
                {
                    if (i > 0) builder.Append(Environment.NewLine);
                    builder.Append(strPrefix + model.SpecialistPrompt[i]);
                }
            }

            return builder.ToString();
        }

        /// <summary>
        /// A null alert array gives string.Empty. Otherwise the alerts are turned into texts by
        /// ParamResultHelper.GetAlertString and joined with the same prefix and line-break rule as
        /// the route messages.
        /// </summary>
        public static string GetAlert(AbnormalAlert[] flagAlarms)
        {
            if (flagAlarms == null)
            {
                return string.Empty;
            }
            System.Collections.Generic.List<string> texts = ParamResultHelper.GetAlertString(flagAlarms);

            System.Text.StringBuilder builder = new System.Text.StringBuilder();
            for (int i = 0; i < texts.Count; i++)
            {
                if (!string.IsNullOrEmpty(texts[i]))
                {
                    if (i > 0) builder.Append(Environment.NewLine);
                    builder.Append(strPrefix + texts[i]);
                }
            }

            return builder.ToString();
        }

    }
}
