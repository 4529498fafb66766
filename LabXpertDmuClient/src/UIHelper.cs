/*
 * UIHelper turns domain values such as sample modes, analysis modes, QC material sources, count
 * channels, tube positions, patient names, ages and audit results into display text by looking up
 * resource ids through ResManager.GetStrOrId. It also renders small bitmaps for menu commands and
 * sample-state cells. The reverse lookups (GetSampleMode, GetAnalyseMode) compare incoming text
 * against the same resource lookups, so they only map text produced under the currently loaded
 * resources. Some methods rely on shared static state: the sampleStateDetailViewImages cache, the
 * audit tip maps and CheckTableDisplayFieldsValid.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quavito.Hematology.Utility;
using Quavito.Hematology.ConfigService;
using Quavito.Hematology.ClientCommonTypes;
using Quavito.Hematology.DryrunRuleStatistics;

using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using LabXpertDmuClient.Properties;

using Quavito.Hematology.Applications;
using Quavito.Hematology.CommonTypes;
namespace LabXpertDmuClient
{
    using Quavito.Hematology.LabXpertServices;
    public static partial class UIHelper
    {
        #region 公开方法

        /// <summary>
        /// Returns the localized label for a sample mode. None and any value not listed give an
        /// empty string, which GetSampleMode turns back into None.
        /// </summary>
        public static string GetSampleModeString(SampleMode sampleMode)
        {
            switch (sampleMode)
            {
                case SampleMode.None:
                    return string.Empty;
                case SampleMode.Auto:
                    return ResManager.GetStrOrId("IDS_INMODE_AUTO");
                case SampleMode.Manual:
                    return ResManager.GetStrOrId("IDS_INMODE");
                case SampleMode.Close:
                    return ResManager.GetStrOrId("IDS_INMODE_CLOSE");
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Reverses GetSampleModeString by comparing data with each mode's current localized label
        /// in turn. Text that matches no label, including null or empty, yields SampleMode.None, so
        /// a label stored under another language will not match.
        /// </summary>
        public static SampleMode GetSampleMode(string data)
        {
            SampleMode mode = SampleMode.None;
            if (data == ResManager.GetStrOrId("IDS_INMODE_AUTO"))
            {
                mode = SampleMode.Auto;
            }
            else if (data == ResManager.GetStrOrId("IDS_INMODE"))
            {
                mode = SampleMode.Manual;
            }
            else if (data == ResManager.GetStrOrId("IDS_INMODE_CLOSE"))
            {
                mode = SampleMode.Close;
            }
            return mode;
        }

        /// <summary>
        /// Uses analyseMode as a key into AnalyzeModeWords.ModeIdsMap to get a resource id, then
        /// localizes it. A key that is not in the map gives an empty string.
        /// </summary>
        public static string GetAnalyzeModeString(string analyseMode)
        {
            var analyzeModeWords = DictionaryServiceOP.AnalyzeModeWords;
            if (!analyzeModeWords.ModeIdsMap.ContainsKey(analyseMode))
            {
                return string.Empty;
            }
            return ResManager.GetStrOrId(analyzeModeWords.ModeIdsMap[analyseMode]);
        }

        /// <summary>
        /// Only three material sources have labels; every other value shows as empty.
        /// </summary>
        public static string GetQCMaterialSourceStr(QCMaterialSource type)
        {
            switch (type)
            {
                case QCMaterialSource.Other_BR60:
                    return ResManager.GetStrOrId("IDS_QC_SUBTYPE_OTHER_BR60");
                case QCMaterialSource.Quavito_BC_6D:
                    return ResManager.GetStrOrId("IDS_QC_SUBTYPE_QUAVITO_BC_6D");
                case QCMaterialSource.Quavito_BC_RET:
                    return ResManager.GetStrOrId("IDS_QC_SUBTYPE_QUAVITO_BC_RET");
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Crp and Saa channels reuse the same numbered resource ids, so Crp1 and Saa1 produce
        /// identical text, as do Crp2 and Saa2.
        /// </summary>
        public static string GetCountChannelName(CountChannelType channel)
        {
            switch (channel)
            {
                case CountChannelType.Default:
                    return string.Empty;
                case CountChannelType.Crp1:
                    return ResManager.GetStrOrId("IDS_OPT_GAIN_CAL_CHANNAL_1");
                case CountChannelType.Crp2:
                    return ResManager.GetStrOrId("IDS_OPT_GAIN_CAL_CHANNAL_2");
                case CountChannelType.Crp3:
                    return ResManager.GetStrOrId("IDS_OPT_GAIN_CAL_CHANNAL_3");
                case CountChannelType.Crp4:
                    return ResManager.GetStrOrId("IDS_OPT_GAIN_CAL_CHANNAL_4");
                case CountChannelType.Saa1:
                    return ResManager.GetStrOrId("IDS_OPT_GAIN_CAL_CHANNAL_1");
                case CountChannelType.Saa2:
                    return ResManager.GetStrOrId("IDS_OPT_GAIN_CAL_CHANNAL_2");
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Splits analyseItems on '+', trims each piece and drops blanks, then returns the label of
        /// the first piece that is one of the ten blood modes in validModes. The input order
        /// decides the winner, not the order of validModes. If no piece matches, the result is
        /// empty. analyseItems must not be null, because Split is called on it without a check.
        /// </summary>
        public static string GetBloodAnalyzeModeString(string analyseItems)
        {
            string[] validModes = new string[] { DictionaryServiceOP.AnalyzeModeWords.C, DictionaryServiceOP.AnalyzeModeWords.CD, DictionaryServiceOP.AnalyzeModeWords.CR
                , DictionaryServiceOP.AnalyzeModeWords.CN, DictionaryServiceOP.AnalyzeModeWords.CDR, DictionaryServiceOP.AnalyzeModeWords.CDN
                , DictionaryServiceOP.AnalyzeModeWords.CDNR, DictionaryServiceOP.AnalyzeModeWords.R, DictionaryServiceOP.AnalyzeModeWords.CR8X
                , DictionaryServiceOP.AnalyzeModeWords.CDR8X };

            string[] analyseArray = analyseItems.Split('+');
            var analyseItemModesArray =

                (from m in analyseArray select m.Trim() into m where !string.IsNullOrEmpty(m) select m).ToArray();

            foreach (var mode in analyseItemModesArray)
            {
                if (validModes.Contains(mode))
                {
                    return GetAnalyzeModeString(mode);
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// Reverses GetAnalyzeModeString by returning the first ModeIdsMap key whose localized
        /// label equals data. If two ids localize to the same text, the key met first during
        /// enumeration wins. Null or empty input, or no match, gives an empty string.
        /// </summary>
        public static string GetAnalyseMode(string data)
        {
            if (string.IsNullOrEmpty(data))
            {
                return string.Empty;
            }

            AnalyzeModeWordsProvider words = DictionaryServiceOP.AnalyzeModeWords;

            string result = words.ModeIdsMap.Keys.FirstOrDefault(k => ResManager.GetStrOrId(words.ModeIdsMap[k]) == data);
            if (result != null)
            {
                return result;
            }
            return string.Empty;
        }

        /// <summary>
        /// Formats a position as "rack-tube" and writes "??" for a missing part, so Rack 3 with no
        /// tube gives "3-??". A null position, or one with neither part, gives an empty string.
        /// </summary>
        public static string GetTubePosString(TubePosition tubePos)
        {
            if (tubePos == null || (tubePos.RackID == null && tubePos.TubeID == null))
            {
                return string.Empty;
            }
            return string.Format("{0}-{1}", tubePos.RackID == null ? "??" : tubePos.RackID.ToString(), tubePos.TubeID == null ? "??" : tubePos.TubeID.ToString());
        }

        /// <summary>
        /// Collects the formatted positions of each model's three analyse infos, skips the empty
        /// ones, removes duplicates and joins the rest with the localized comma. Two models in the
        /// same rack and tube therefore show that position only once. models must not be null.
        /// </summary>
        public static string GetTubePosString(TestModel[] models)
        {
            List<string> positions = new List<string>();
            foreach (var model in models)
            {
                var analyseInfo = model.AnalyseInfo;
                var crpAnalyseInfo = model.CrpAnalyseInfo;
                var SmearAnalyseInfo = model.SmearAnalyseInfo;
                string analyseInfoPos = GetTubePosString(analyseInfo);
                if (!string.IsNullOrEmpty(analyseInfoPos))
                {
                    positions.Add(analyseInfoPos);
                }
                string crpAnalyseInfoPos = GetTubePosString(crpAnalyseInfo);
                if (!string.IsNullOrEmpty(crpAnalyseInfoPos))
                {
                    positions.Add(crpAnalyseInfoPos);
                }
                string SmearAnalyseInfoPos = GetTubePosString(SmearAnalyseInfo);
                if (!string.IsNullOrEmpty(SmearAnalyseInfoPos))
                {
                    positions.Add(SmearAnalyseInfoPos);
                }
            }
            // If no model carried any position, the result is an empty string instead of an empty
            // join.
            if (positions.Count <= 0)
            {
                return string.Empty;
            }
            return string.Join(ResManager.GetStrOrId("IDS_COMMA"), positions.Distinct().ToArray());
        }

        /// <summary>
        /// Builds alert groups in a fixed order: WBC, RBC, PLT, then a single CRP/SAA group. Groups
        /// missing from the dictionary are skipped, so a list index does not identify a group. A
        /// null dictionary gives an empty list.
        /// </summary>
        public static List<AbnormalAlert[]> GetGroupedAlerts(Dictionary<RuleAlertGroup, AbnormalAlert[]> alerts)
        {
            if (alerts == null)
            {
                return new List<AbnormalAlert[]>();
            }
            List<AbnormalAlert[]> groups = new List<AbnormalAlert[]>();
            if (alerts.ContainsKey(RuleAlertGroup.Wbc))
            {
                groups.Add(alerts[RuleAlertGroup.Wbc]);
            }
            if (alerts.ContainsKey(RuleAlertGroup.Rbc))
            {
                groups.Add(alerts[RuleAlertGroup.Rbc]);
            }
            if (alerts.ContainsKey(RuleAlertGroup.Plt))
            {
                groups.Add(alerts[RuleAlertGroup.Plt]);
            }

            // When both CRP and SAA alerts exist they form one group. Union keeps the CRP alerts
            // first and drops SAA alerts that equal a CRP alert.
            if (alerts.ContainsKey(RuleAlertGroup.Crp) && alerts.ContainsKey(RuleAlertGroup.Saa))
            {
                groups.Add(alerts[RuleAlertGroup.Crp].Union(alerts[RuleAlertGroup.Saa]).ToArray());
            }
            else if (alerts.ContainsKey(RuleAlertGroup.Crp))
            {
                groups.Add(alerts[RuleAlertGroup.Crp]);
            }
            else if (alerts.ContainsKey(RuleAlertGroup.Saa))
            {
                groups.Add(alerts[RuleAlertGroup.Saa]);
            }

            return groups;
        }

        public static string GetTubePosString(AnalyseInfoBase analyseInfo)
        {
            // Same formatting rule as the TubePosition overload, applied to the rack and tube
            // fields of an analyse info.
            if (analyseInfo == null || (analyseInfo.RackID == null && analyseInfo.TubeID == null))
            {
                return string.Empty;
            }
            return string.Format("{0}-{1}", analyseInfo.RackID == null ? "??" : analyseInfo.RackID.ToString(), analyseInfo.TubeID == null ? "??" : analyseInfo.TubeID.ToString());
        }

        /// <summary>
        /// Picks a position from the report that was analysed most recently among those requested.
        /// It rebuilds the map from entries sorted by AnalyseTime, newest first, and returns the
        /// formatted position of the first entry whose ReportType is in reportTypes. Null
        /// arguments, or no matching type, give an empty string.
        /// </summary>
        public static string GetTubePosString(Dictionary<ReportType, TubePositionDto> tubePositions, List<ReportType> reportTypes)
        {
            if (tubePositions == null || reportTypes == null)
            {
                return string.Empty;
            }
            var dic = (from p in tubePositions orderby p.Value.AnalyseTime descending select p).ToDictionary(p => p.Key, p => p.Value);
            foreach (var tuple in dic)
            {
                if (reportTypes.Contains(tuple.Key))
                {
                    return GetTubePosString(tuple.Value.TubePosition);
                }
            }

            return string.Empty;
        }
        /// <summary>
        /// A null patient gives an empty string; otherwise the first and last names go through the
        /// configured name format.
        /// </summary>
        public static string GenerateNameStr(PatientInfo info)
        {
            if (info == null)
            {
                return string.Empty;
            }

            return GenerateNameStr(info.PatientName, info.PatientLastName);
        }

        /// <summary>
        /// Resolves the name order from the configured DisplayNameFormat. When that setting is
        /// Default, it derives the order from the current language config and the current UI
        /// culture instead. It then lets CultureHelper combine the two names.
        /// </summary>
        public static string GenerateNameStr(string firstname, string lastname)
        {
            PersonNameFormat nameFormat = GetPersonNameFormat(DisplayConfigHelper.Instance.DisplayNameFormat);
            MRLanguageType CurrLanguage = ConfigProvider.ReadConfig<Quavito.Hematology.ClientCommonTypes.EnvironmentConfig>().CurrLanguage;
            if (DisplayConfigHelper.Instance.DisplayNameFormat == NameFormat.Default)
            {
                nameFormat = CultureHelper.GetDefaultNameFormat(CurrLanguage, CultureInfo.CurrentCulture);
            }

            return CultureHelper.FormatPersonName(CurrLanguage, firstname, lastname, nameFormat);
        }
        #endregion

        /// <summary>
        /// Applies the same format rule as GenerateNameStr, but reads the environment config only
        /// when the configured format is Default.
        /// </summary>
        public static PersonNameFormat GetPersonNameFormat()
        {
            PersonNameFormat nameFormat = GetPersonNameFormat(DisplayConfigHelper.Instance.DisplayNameFormat);
            if (DisplayConfigHelper.Instance.DisplayNameFormat == NameFormat.Default)
            {
                MRLanguageType CurrLanguage = ConfigProvider.ReadConfig<Quavito.Hematology.ClientCommonTypes.EnvironmentConfig>().CurrLanguage;
                nameFormat = CultureHelper.GetDefaultNameFormat(CurrLanguage, CultureInfo.CurrentCulture);
            }
            return nameFormat;
        }

        /// <summary>
        /// True only when the resolved format is FamilyNameFirst; every other format, including a
        /// culture-derived one, gives false.
        /// </summary>
        public static bool IsFamilyNameFirst()
        {
            if (GetPersonNameFormat() != PersonNameFormat.FamilyNameFirst)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Rounds the age to a whole number with "F0" in the current culture, so 3.6 becomes "4",
        /// then appends the text for the age unit. A missing patient or age gives an empty string.
        /// </summary>
        public static string GetAgeString(PatientInfo patientInfo)
        {
            if (patientInfo == null || patientInfo.Age == null)
            {
                return string.Empty;
            }
            return patientInfo.Age.Value.ToString("F0", CultureInfo.CurrentCulture) + " " + DataDictionary.GetAgeTypeStr((AgeType)patientInfo.AgeType);
        }

        /// <summary>
        /// Renders the image onto a canvas the size of the menu item, positioned by its ImageAlign,
        /// with no horizontal offset and a transparent background.
        /// </summary>
        public static Image GetCommandImage(MenuItemBase ctrl, Image srcImage)
        {
            return UIHelper.GetCommandImage(ctrl.Size, 0, srcImage, ctrl.ImageAlign, Color.Transparent);
        }

        /// <summary>
        /// Returns a new bitmap of the given size with srcImage drawn at its own pixel size, not
        /// scaled. xc and yc centre the image: a 100x40 canvas with a 24x24 image gives xc 38 and
        /// yc 8, so MiddleCenter draws at (38, 8). offsetX shifts every alignment, right-aligned
        /// ones too, so parts past the canvas edge are cut off. An alignment not listed keeps the
        /// image at the top-left corner. A null source returns null.
        /// </summary>
        public static Image GetCommandImage(Size size, int offsetX, Image srcImage, ContentAlignment align, Color fillColor)
        {
            if (srcImage == null)
            {
                return null;
            }
            Bitmap image = new Bitmap(size.Width, size.Height);

            Rectangle destRect = new Rectangle(0, 0, srcImage.Width, srcImage.Height);
            int xc = (size.Width - srcImage.Width) / 2;
            int yc = (size.Height - srcImage.Height) / 2;
            switch (align)
            {
                case System.Drawing.ContentAlignment.TopLeft:
                    destRect = new Rectangle(offsetX, 0, srcImage.Width, srcImage.Height);
                    break;

                case System.Drawing.ContentAlignment.TopCenter:
                    destRect = new Rectangle(offsetX + xc, 0, srcImage.Width, srcImage.Height);
                    break;

                case System.Drawing.ContentAlignment.TopRight:
                    destRect = new Rectangle(offsetX + size.Width - srcImage.Width, 0, srcImage.Width, srcImage.Height);

                    break;

                case System.Drawing.ContentAlignment.MiddleLeft:
                    destRect = new Rectangle(offsetX, yc, srcImage.Width, srcImage.Height);
                    break;

                case System.Drawing.ContentAlignment.MiddleCenter:
                    destRect = new Rectangle(offsetX + xc, yc, srcImage.Width, srcImage.Height);
                    break;

                case System.Drawing.ContentAlignment.MiddleRight:
                    destRect = new Rectangle(offsetX + size.Width - srcImage.Width, yc, srcImage.Width, srcImage.Height);
                    break;

                case System.Drawing.ContentAlignment.BottomLeft:
                    destRect = new Rectangle(offsetX, size.Height - srcImage.Height, srcImage.Width, srcImage.Height);
                    break;

                case System.Drawing.ContentAlignment.BottomCenter:
                    destRect = new Rectangle(offsetX + xc, size.Height - srcImage.Height, srcImage.Width, srcImage.Height);
                    break;

                case System.Drawing.ContentAlignment.BottomRight:
                    destRect = new Rectangle(offsetX + size.Width - srcImage.Width, size.Height - srcImage.Height, srcImage.Width, srcImage.Height);
                    break;
            }
            // Clearing with fillColor first paints every pixel the image does not cover.
            using (Graphics g = Graphics.FromImage(image))
            {
                g.Clear(fillColor);
                g.DrawImage(srcImage, destRect, new Rectangle(0, 0, srcImage.Width, srcImage.Height), GraphicsUnit.Pixel);
            }

            return image;
        }

        /// <summary>
        /// Picks the arrow image for the control state; states not listed fall back to
        /// Arrow_Available. It then draws the arrow on a canvas 10 pixels taller than the arrow,
        /// placed at the bottom, which leaves a 10-pixel transparent band above it.
        /// </summary>
        public static Image GetOtherMenuImage(ControlState state, bool twoColor)
        {
            Image srcImage = Resources.Arrow_Available;
            switch (state)
            {
                case ControlState.Available:
                    srcImage = Resources.Arrow_Available;
                    break;
                case ControlState.Float:
                    srcImage = Resources.Arrow_Float;
                    break;
                case ControlState.Focus:
                    srcImage = Resources.Arrow_Focus;
                    break;
                case ControlState.Invalid:
                    srcImage = Resources.Arrow_Invalid;
                    break;
                case ControlState.Press:
                    srcImage = Resources.Arrow_Press;
                    break;
                case ControlState.Checked:
                    srcImage = Resources.Arrow_Selected;
                    break;
            }


            Bitmap image = new Bitmap(srcImage.Width, srcImage.Height + 10);
            Size size = new Size(srcImage.Width, srcImage.Height + 10);
            Rectangle destRect = new Rectangle(size.Width - srcImage.Width, 10, srcImage.Width, srcImage.Height);

            using (Graphics g = Graphics.FromImage(image))
            {
                g.Clear(Color.Transparent);
                g.DrawImage(srcImage, destRect, new Rectangle(0, 0, srcImage.Width, srcImage.Height), GraphicsUnit.Pixel);
            }

            return image;
        }

        /// <summary>
        /// The alert flag is shown only when BloodRoutine is among the requested report types;
        /// otherwise, or when an argument is null, the result is an empty string.
        /// </summary>
        public static string GetSampleAlertFlag(SampleDisplayFieldsBase sampleFields, List<ReportType> reportTypes)
        {
            if (sampleFields == null || reportTypes == null)  {
                return string.Empty;
            }
            if (!reportTypes.Contains(ReportType.BloodRoutine))
            {
                return string.Empty;
            }
            return sampleFields.SampleAlertFlag;
        }

        /// <summary>
        /// Caches one bitmap per state-image combination in sampleStateDetailViewImages. The bitmap
        /// is created on first request and the same instance is returned to every later caller.
        /// </summary>
        public static Image GetStateImage(SampleDisplayFields sampleFields, List<ReportType> reportTypes)
        {
            Bitmap img = null;
            SampleStateImageCombination sampleStateImageType = GetSampleStateImageType(sampleFields, reportTypes);

            if (!sampleStateDetailViewImages.TryGetValue(sampleStateImageType, out img))
            {
                img = CreateSampleStateDetailViewImage(sampleStateImageType);

                sampleStateDetailViewImages.Add(sampleStateImageType, img);
            }

            return img;
        }

        /// <summary>
        /// Maps each result to a resource id, using the unaudit map or the single-audit map as
        /// chosen by the flag. Results with no entry, or with empty text, are dropped. Repeated
        /// texts appear once, and the rest are joined with newlines. A null or empty input gives an
        /// empty string.
        /// </summary>
        public static string GetSingleAuditResultTips(IEnumerable<Quavito.Hematology.CommonTypes.OperateResult> operateResults, bool isUnauditOperateResults)
        {
            if (operateResults == null || operateResults.Count<Quavito.Hematology.CommonTypes.OperateResult>() <= 0)
            {
                return string.Empty;
            }
            List<string> items = new List<string>();
            var tipMap = isUnauditOperateResults ? UnAuditOperateResultTip : SingleAuditOperateResultTip;
            foreach (var opResult in operateResults)
            {
                items.Add(tipMap.ContainsKey(opResult) ? ResManager.GetStrOrId(tipMap[opResult]) : string.Empty);
            }
            items.RemoveAll(s => string.IsNullOrEmpty(s));
            var results = items.Distinct<string>();
            if (results.Count<string>() <= 0)
            {
                return string.Empty;
            }
            return string.Join(Environment.NewLine, results);
        }

        /// <summary>
        /// A result with no entry in BatchAuditOperateResultTipMap gets a new default TipInfo
        /// instead of an exception.
        /// </summary>
        public static TipInfo GetBatchAuditResultTipInfo(Quavito.Hematology.CommonTypes.OperateResult result)
        {
            if (!BatchAuditOperateResultTipMap.ContainsKey(result))
            {
                return new TipInfo();
            }
            return BatchAuditOperateResultTipMap[result];
        }

        /// <summary>
        /// CheckTableDisplayFieldsValid both validates the arguments and supplies infoArray; on
        /// failure the result is an empty string. Instrument names of the requested report types
        /// are sorted by ReportType value, and empty names are skipped. Duplicate names are kept,
        /// unlike in GetTableDisplayTesters.
        /// </summary>
        public static string GetTableDisplayInstrumentName(TableDisplayFields sampleFields, List<ReportType> reportTypes)
        {
            TableReportDisplayFields[] infoArray = null;
            if (!CheckTableDisplayFieldsValid(sampleFields, reportTypes, out infoArray))
            {
                return string.Empty;
            }
            var results = from r in infoArray
                          where reportTypes.Contains(r.Type)
                          orderby r.Type
                          select r.InstrumentName;
            return string.Join(ResManager.GetStrOrId("IDS_COMMA"), results.Where(i => !string.IsNullOrEmpty(i)));
        }

        /// <summary>
        /// Follows the same selection and order as GetTableDisplayInstrumentName, but removes
        /// repeated testers, so one tester on several reports is listed once.
        /// </summary>
        public static string GetTableDisplayTesters(TableDisplayFields sampleFields, List<ReportType> reportTypes)
        {
            TableReportDisplayFields[] infoArray = null;
            if (!CheckTableDisplayFieldsValid(sampleFields, reportTypes, out infoArray))
            {
                return string.Empty;
            }
            var testers = from r in infoArray
                          where reportTypes.Contains(r.Type)
                          orderby r.Type
                          select r.Tester;
            return string.Join(ResManager.GetStrOrId("IDS_COMMA"), testers.Distinct().Where(t => !string.IsNullOrEmpty(t)));
        }
    }
}
