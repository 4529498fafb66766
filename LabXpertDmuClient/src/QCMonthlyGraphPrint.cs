/*
 * Fills a print template for one QC parameter's monthly graph, covering up to three material
 * levels with up to two lots each. The constructor fixes the instrument category and picks the
 * template from the configured report paper. The caller then sets the public properties before
 * printing. The base class calls LoadData, which writes the caption texts first and then the
 * values. Both passes walk the same fixed table of template IDs, where slot i of that table is
 * paired with entry i of SupportedLevels. The graph and its legend are rendered by the control to
 * image files under the print temp path, and each file is registered with AddTmpPicFile.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Drawing;
using PrintPlatform.PrintFun;
using PrintPlatform.DrawObjs;
using Quavito.Hematology.CustomControls;
using Quavito.Hematology.Utility;

using Quavito.Hematology.CommonTypes;
namespace LabXpertDmuClient
{
    using Quavito.Hematology.LabXpertServices;
    /// <summary>
    /// Print job for the monthly QC graph; each template element ID gets its text or image path
    /// through PrintFun.SetPrintData or PrintHelper.SetPrintData.
    /// </summary>
    public class QCMonthlyGraphPrint : PrintBase
    {
        #region 测试月L－J图本地化,分开实现.

        /// <summary>
        /// Both the graph control and the instrument info are required, and either one being null
        /// throws ArgumentNullException. The parameter format string may be anything accepted by
        /// the numeric ToString of the range values.
        /// </summary>
        public QCMonthlyGraphPrint(MonthlyQCCtrl srcGraphCtrl/*L－J图(控件)*/, QCDetailInstrumentInfo srcIvd, string srcParamFmt)
        {
            if (srcGraphCtrl == null)
            {
                throw new ArgumentNullException("srcGraphCtrl");
            }
            if (srcIvd == null)
            {
                throw new ArgumentNullException("srcIvd");
            }

            // The category comes from the instrument type and is set before GenerateTemplateNames
            // runs.
            InstrumentCategory = srcIvd == null ? InstrumentCategory.UnKnown : (InstrumentCategory)AnalyzerHelper.GetInstrumentCategoryFromInstrumentType(srcIvd.InstrumentType);
            // GenerateTemplateNames is called before the fields below are assigned; its shown
            // override reads only PrintWorker settings, so this order works.
            PrintTemplateNames = this.GenerateTemplateNames();		
			if (PrintTemplateNames != null && PrintTemplateNames.Count() > 0)
            {
                // Only the first template name becomes the template path.
                PrintTemplatePath = GenerateTemplatePath(PrintTemplateNames[0]);
            }

            this.graphCtrl = srcGraphCtrl;
            this.ivd = srcIvd;
            this.currentParamFmt = srcParamFmt;
        }

        /// <summary>
        /// Key used to look up the parameter's display name, its channel ranges, its control state
        /// and its lost-rule code. A name that is not found leaves those cells blank.
        /// </summary>
        private string paramName = string.Empty;
        public string ParamName
        {
            get { return paramName; } set { paramName = value; }
        }

        /// <summary>
        /// Printed unchanged as the level cell's value.
        /// </summary>
        private string levels = string.Empty;
        public string Levels
        {
            get { return levels; } set { levels = value; }
        }

        /// <summary>
        /// Year and Month are used only when PrintLotData is false, and both must have values or
        /// the month cell stays empty.
        /// </summary>
        private int? year;
        public int? Year
        {
            get { return year; } set { year = value; }
        }

        /// <summary>
        /// StartTime and EndTime are used only when PrintLotData is true. If either one is left at
        /// DateTime.MinValue, the month cell stays empty.
        /// </summary>
        private DateTime startTime;
        public DateTime StartTime
        {
            get { return startTime; } set { startTime = value; }
        }

        private DateTime endTime;
        public DateTime EndTime
        {
            get { return endTime; } set { endTime = value; }
        }

        private int? month;
        public int? Month
        {
            get { return month; } set { month = value; }
        }

        /// <summary>
        /// Entry i fills template slot i (high, mid, low). Entries past the third are ignored, and
        /// missing or null entries leave their slot blank.
        /// </summary>
        private QCMonthLevel[] supportedLevels = new QCMonthLevel[] { };
        public QCMonthLevel[] SupportedLevels
        {
            get { return supportedLevels; } set { supportedLevels = value; }
        }

        /// <summary>
        /// True prints the month as a start---end range with plain lot captions. False prints a
        /// single year/month and adds "(1#)" and "(2#)" to the two lot captions.
        /// </summary>
        private bool printLotData = true;
        public bool PrintLotData
        {
            get { return printLotData; } set { printLotData = value; }
        }

        /// <summary>
        /// Passed to QCHelper.GetChannel for the channel caption and to GetChannelInfo to pick the
        /// statistics of each batch.
        /// </summary>
        private CountChannelType channel;
        public CountChannelType Channel
        {
            get { return channel; } set { channel = value; }
        }

        /// <summary>
        /// One material level with up to two lot summaries. A null batch blanks every column of
        /// that lot in the printout.
        /// </summary>
        public class QCMonthLevel
        {
            private QCMaterialLevel level;
            private QCBatchSummary batch1;
            private QCBatchSummary batch2;

            public QCMonthLevel(QCMaterialLevel srcLevel, QCBatchSummary srcBatch1, QCBatchSummary srcBatch2)
            {
                level = srcLevel;
                batch1 = srcBatch1;
                batch2 = srcBatch2;
            }

            public QCMaterialLevel Level
            {
                get { return level; } set { level = value; }
            }

            public QCBatchSummary Batch1
            {
                get { return batch1; }
            }

            public QCBatchSummary Batch2
            {
                get { return batch2; }
            }
        }

        #region 数据绑定。

        /// <summary>
        /// Captions are loaded before data; always reports success.
        /// </summary>
        protected override bool LoadData(PrintFun fun)
        {
            LoadLabels(fun);
            LoadGraphInfo(fun);

            return true;
        }

        /// <summary>
        /// Template element IDs for one level row. The "Label"/"Lable" properties name caption
        /// cells, and the others name the value cells filled from batch data.
        /// </summary>
        class QCMonthLevelPrintIds
        {
            private string levelLabelIds = string.Empty;
            public string LevelLabelIds
            {
                get { return levelLabelIds; }
                set { levelLabelIds = value; }
            }

            private string lotNo1LabelIds = string.Empty;
            public string LotNo1LabelIds
            {
                get { return lotNo1LabelIds; }
                set { lotNo1LabelIds = value; }
            }

            private string lotNo1ValidityLabelIds = string.Empty;
            public string LotNo1ValidityLabelIds
            {
                get { return lotNo1ValidityLabelIds; }
                set { lotNo1ValidityLabelIds = value; }
            }

            private string lotNo2LabelIds = string.Empty;
            public string LotNo2LabelIds
            {
                get { return lotNo2LabelIds; }
                set { lotNo2LabelIds = value; }
            }

            private string lotNo2ValidityLabelIds = string.Empty;
            public string LotNo2ValidityLabelIds
            {
                get { return lotNo2ValidityLabelIds; }
                set { lotNo2ValidityLabelIds = value; }
            }

            private string lotNo1Ids = string.Empty;
            public string LotNo1Ids
            {
                get { return lotNo1Ids; }
                set { lotNo1Ids = value; }
            }

            private string lotNo1ValidityIds = string.Empty;
            public string LotNo1ValidityIds
            {
                get { return lotNo1ValidityIds; }
                set { lotNo1ValidityIds = value; }
            }

            private string lotNo2Ids = string.Empty;
            public string LotNo2Ids
            {
                get { return lotNo2Ids; }
                set { lotNo2Ids = value; }
            }

            private string lotNo2ValidityIds = string.Empty;
            public string LotNo2ValidityIds
            {
                get { return lotNo2ValidityIds; }
                set { lotNo2ValidityIds = value; }
            }

            public string LotNo1SetLableIds { get; set; }
            public string LotNo2SetLableIds { get; set; }
            public string LotNo1CalLableIds { get; set; }
            public string LotNo2CalLableIds { get; set; }
            public string LotNo1StateLableIds { get; set; }
            public string LotNo2StateLableIds { get; set; }

            public string LotNo1SetIds { get; set; }
            public string LotNo2SetIds { get; set; }
            public string LotNo1CalIds { get; set; }
            public string LotNo2CalIds { get; set; }
            public string LotNo1StateIds { get; set; }
            public string LotNo2StateIds { get; set; }
        }

        /// <summary>
        /// Fixed slot order high, mid, low. Both load passes index this array and SupportedLevels
        /// with the same i.
        /// </summary>
        static QCMonthLevelPrintIds[] monthLevelPrintIds = new QCMonthLevelPrintIds[]
        {
            new QCMonthLevelPrintIds()
            {
                LevelLabelIds = "IDS_QC_LEVEL_HIGH",
                LotNo1LabelIds = "IDS_QC_HIGH_NO1",
                LotNo1ValidityLabelIds = "IDS_QC_HIGH_VALIDITY1",
                LotNo2LabelIds = "IDS_QC_HIGH_NO2",
                LotNo2ValidityLabelIds = "IDS_QC_HIGH_VALIDITY2",
                LotNo1Ids = "PRINTID_QC_HIGH_NO1",
                LotNo1ValidityIds = "PRINTID_QC_HIGH_VALIDITY1",
                LotNo2Ids = "PRINTID_QC_HIGH_NO2",
                LotNo2ValidityIds = "PRINTID_QC_HIGH_VALIDITY2",

                LotNo1SetLableIds = "IDS_QC_HIGH_SET_NO1",
                LotNo1CalLableIds = "IDS_QC_HIGH_CAL_NO1",
                LotNo1StateLableIds = "IDS_QC_HIGH_STATE_NO1",
                LotNo2SetLableIds = "IDS_QC_HIGH_SET_NO2",
                LotNo2CalLableIds = "IDS_QC_HIGH_CAL_NO2",
                LotNo2StateLableIds = "IDS_QC_HIGH_STATE_NO2",

                LotNo1SetIds = "PRINT_QC_HIGH_SET_NO1",
                LotNo2SetIds = "PRINT_QC_HIGH_SET_NO2",
                LotNo1CalIds = "PRINT_QC_HIGH_CAL_NO1",
                LotNo2CalIds = "PRINT_QC_HIGH_CAL_NO2",
                LotNo1StateIds = "PRINT_QC_HIGH_STATE_NO1",
                LotNo2StateIds = "PRINT_QC_HIGH_STATE_NO2"
            },
            new QCMonthLevelPrintIds()
            {
                LevelLabelIds = "IDS_QC_LEVEL_MID",
                LotNo1LabelIds = "IDS_QC_MID_NO1",
                LotNo1ValidityLabelIds = "IDS_QC_MID_VALIDITY1",
                LotNo2LabelIds = "IDS_QC_MID_NO2",
                LotNo2ValidityLabelIds = "IDS_QC_MID_VALIDITY2",
                LotNo1Ids = "PRINTID_QC_MID_NO1",
                LotNo1ValidityIds = "PRINTID_QC_MID_VALIDITY1",
                LotNo2Ids = "PRINTID_QC_MID_NO2",
                LotNo2ValidityIds = "PRINTID_QC_MID_VALIDITY2",

                LotNo1SetLableIds = "IDS_QC_MID_SET_NO1",
                LotNo1CalLableIds = "IDS_QC_MID_CAL_NO1",
                LotNo1StateLableIds = "IDS_QC_MID_STATE_NO1",
                LotNo2SetLableIds = "IDS_QC_MID_SET_NO2",
                LotNo2CalLableIds = "IDS_QC_MID_CAL_NO2",
                LotNo2StateLableIds = "IDS_QC_MID_STATE_NO2",

                LotNo1SetIds = "PRINT_QC_MID_SET_NO1",
                LotNo2SetIds = "PRINT_QC_MID_SET_NO2",
                LotNo1CalIds = "PRINT_QC_MID_CAL_NO1",
                LotNo2CalIds = "PRINT_QC_MID_CAL_NO2",
                LotNo1StateIds = "PRINT_QC_MID_STATE_NO1",
                LotNo2StateIds = "PRINT_QC_MID_STATE_NO2"
            },
            new QCMonthLevelPrintIds()
            {
                LevelLabelIds = "IDS_QC_LEVEL_LOW",
                LotNo1LabelIds = "IDS_QC_LOW_NO1",
                LotNo1ValidityLabelIds = "IDS_QC_LOW_VALIDITY1",
                LotNo2LabelIds = "IDS_QC_LOW_NO2",
                LotNo2ValidityLabelIds = "IDS_QC_LOW_VALIDITY2",
                LotNo1Ids = "PRINTID_QC_LOW_NO1",
                LotNo1ValidityIds = "PRINTID_QC_LOW_VALIDITY1",
                LotNo2Ids = "PRINTID_QC_LOW_NO2",
                LotNo2ValidityIds = "PRINTID_QC_LOW_VALIDITY2",

                LotNo1SetLableIds = "IDS_QC_LOW_SET_NO1",
                LotNo1CalLableIds = "IDS_QC_LOW_CAL_NO1",
                LotNo1StateLableIds = "IDS_QC_LOW_STATE_NO1",
                LotNo2SetLableIds = "IDS_QC_LOW_SET_NO2",
                LotNo2CalLableIds = "IDS_QC_LOW_CAL_NO2",
                LotNo2StateLableIds = "IDS_QC_LOW_STATE_NO2",

                LotNo1SetIds = "PRINT_QC_LOW_SET_NO1",
                LotNo2SetIds = "PRINT_QC_LOW_SET_NO2",
                LotNo1CalIds = "PRINT_QC_LOW_CAL_NO1",
                LotNo2CalIds = "PRINT_QC_LOW_CAL_NO2",
                LotNo1StateIds = "PRINT_QC_LOW_STATE_NO1",
                LotNo2StateIds = "PRINT_QC_LOW_STATE_NO2"

            }
        };

        /// <summary>
        /// Builds a text property with flag 2u and a background of QCHelper.ExpiryColor.
        /// </summary>
        private static PrintObjProperty CreateExpiredTextProperty()
        {
            PrintObjProperty expiredTextProperty = new PrintObjProperty(
                        new TextProperty() { PropertyFlag = 2u, BackColor = QCHelper.ExpiryColor.ToArgb() }, true);
            return expiredTextProperty;
        }

        /// <summary>
        /// Joins the available statistics as "X=mean, SD=sd, CV=cv%". Mean and SD use
        /// currentParamFmt, CV always uses one decimal, and null parts are skipped with no stray
        /// separator. Example with format "F2": mean 5.123, SD null, CV 3.94 gives "X=5.12, &lt;CV
        /// caption&gt;=3.9%".
        /// </summary>
        private string GetStatString(QCParamVariableRange range)
        {
            if (range == null)
            {
                return string.Empty;
            }

            string statStr = string.Empty;
            if (range.Mean != null)
            {
                // The mean label is the literal "X", not a resource string.
                statStr += "X=" + range.Mean.Value.ToString(currentParamFmt);
            }

            if (range.SD != null)
            {
                string sdStr = ResManager.GetStrOrId("IDS_LJ_QC_SD");
                // A separator is added only if something was already written, so a lone SD starts
                // the string.
                statStr += (string.IsNullOrEmpty(statStr) ? string.Empty : ", ") + sdStr + "=" + range.SD.Value.ToString(currentParamFmt);
            }

            if (range.CV != null)
            {
                string cvStr = ResManager.GetStrOrId("IDS_CV");
                statStr += (string.IsNullOrEmpty(statStr) ? string.Empty : ", ") + cvStr + "=" + range.CV.Value.ToString("F1") + "%";
            }
            return statStr;
        }

        /// <summary>
        /// Writes the localized captions: fixed report headers first, then per-slot level and lot
        /// captions, which are blanked wherever the slot has no level or batch.
        /// </summary>
        private void LoadLabels(PrintFun fun)
        {
            string colonStr = ResManager.GetStrOrId("IDS_COLON");
            // The lot-number suffixes appear only when PrintLotData is false.
            string strNo1 = printLotData ? string.Empty : "(1#)";
            string strNo2 = printLotData ? string.Empty : "(2#)";

            // If the channel has a name, the text becomes the generic channel caption plus a
            // colon; otherwise it stays empty and both channel header cells print blank.
            string channelStr = QCHelper.GetChannel(this.channel);
            if (!string.IsNullOrEmpty(channelStr))
            {
                channelStr = ResManager.GetStrOrId("IDS_OPT_GAIN_CAL_CHANNAL") + colonStr;
            };

            // The array lists each template ID followed by its localized text; most captions end
            // with the localized colon.
            Dictionary<string, string> titleKeyValues = CollectionAdditory.CreateDictionary<string, string>(new object[] { "QC_CURVE_TITLE",
                PrintWorker.Instance.GetReportTitle() + ResManager.GetStrOrId("IDS_QC_MONTHGRAPHIC"),
                "IDS_PRINT_TIME", ResManager.GetStrOrId("IDS_PRINT_TIME"),
                "IDS_PRINT_INSTRUMRNT", ResManager.GetStrOrId("IDS_SAMPLE_ANALYSIS_INSTRUMENT") + colonStr,
                "IDS_MACHINE_SERIAL", ResManager.GetStrOrId("IDS_QC_INSTRUMENT_SERIALNO") + colonStr,
                "IDS_QC_ITEM", ResManager.GetStrOrId("IDS_TITLE_PARAMETER") + colonStr,
                "IDC_STATIC_QC_LEVEL1", ResManager.GetStrOrId("IDS_LABEL_LEVEL") + colonStr,
                "IDS_QC_MONTH", ResManager.GetStrOrId("IDS_PRINT_QC_YEAR_MONTH") + colonStr,
                "PRINTID_TABLE_HEAD1", channelStr,
                "IDS_CHANNEL", channelStr,
                "IDS_QC_RULE", ResManager.GetStrOrId("IDS_QC_USE_RULE") + colonStr,
                "IDS_QC_LOSE_CONTROL_REASON", ResManager.GetStrOrId("IDS_QC_RULE_ANALYZE") + colonStr,
                "IDS_MEMO", ResManager.GetStrOrId("IDS_REMARK") + colonStr,
                "IDS_OPERATER", ResManager.GetStrOrId("IDS_OPERATOR") + colonStr,
                "IDS_TABLEREVIEW_AUDITOR", ResManager.GetStrOrId("IDS_SAMPLE_INFO_VALIDATE_DOCTOR") + colonStr
                });
            // Each caption is pushed into the template under its ID.
            titleKeyValues.ToList().ForEach(p => fun.SetPrintData(p.Key, p.Value));

            // Always runs three times, once per slot, so unused slots get empty captions rather
            // than keeping template defaults.
            for (int i = 0; i < monthLevelPrintIds.Length; i++)
            {
                QCMonthLevelPrintIds ids = monthLevelPrintIds[i];

                // A slot with no matching SupportedLevels entry is treated as having no level and
                // no lots.
                QCMonthLevel level = i >= supportedLevels.Length ? null : supportedLevels[i];
                bool hasLevel = level != null;
                bool hasNo1 = level != null && level.Batch1 != null;
                bool hasNo2 = level != null && level.Batch2 != null;
                // The level caption comes from QCHelper.GetLevelStr for the level's material
                // level.
                fun.SetPrintData(ids.LevelLabelIds, hasLevel ? QCHelper.GetLevelStr(level.Level) : string.Empty);
                fun.SetPrintData(ids.LotNo1LabelIds, hasNo1 ? ResManager.GetStrOrId("IDS_LOT_NO") + strNo1 + colonStr : string.Empty);
                fun.SetPrintData(ids.LotNo1ValidityLabelIds, hasNo1 ? ResManager.GetStrOrId("IDS_LICENCE_EXPIRYDATE") + colonStr : string.Empty);

                fun.SetPrintData(ids.LotNo1SetLableIds, hasNo1 ? ResManager.GetStrOrId("IDS_QC_PRE_SETTING") + colonStr : string.Empty);
                fun.SetPrintData(ids.LotNo1CalLableIds, hasNo1 ? ResManager.GetStrOrId("IDS_QC_ATUO_CALCULATE") + colonStr : string.Empty);
                fun.SetPrintData(ids.LotNo1StateLableIds, hasNo1 ? ResManager.GetStrOrId("IDS_TITLE_STATE") + colonStr : string.Empty);

                // Lot 2 captions depend only on Batch2, so a level with only a second lot still
                // shows lot 2's captions.
                fun.SetPrintData(ids.LotNo2LabelIds, hasNo2 ? ResManager.GetStrOrId("IDS_LOT_NO") + strNo2 + colonStr : string.Empty);
                fun.SetPrintData(ids.LotNo2ValidityLabelIds, hasNo2 ? ResManager.GetStrOrId("IDS_LICENCE_EXPIRYDATE") + colonStr : string.Empty);

                fun.SetPrintData(ids.LotNo2SetLableIds, hasNo2 ? ResManager.GetStrOrId("IDS_QC_PRE_SETTING") + colonStr : string.Empty);
                fun.SetPrintData(ids.LotNo2CalLableIds, hasNo2 ? ResManager.GetStrOrId("IDS_QC_ATUO_CALCULATE") + colonStr : string.Empty);
                fun.SetPrintData(ids.LotNo2StateLableIds, hasNo2 ? ResManager.GetStrOrId("IDS_TITLE_STATE") + colonStr : string.Empty);
            }
        }

        /// <summary>
        /// Writes the data values: parameter name, month, enabled rules, per-lot lot number,
        /// expiry, preset and calculated statistics, control state, and lost-rule text. It then
        /// renders the legend and graph images and sends their paths.
        /// </summary>
        private void LoadGraphInfo(PrintFun fun)
        {
            Dictionary<string, string> idsMap = DictionaryServiceOP.ParamIdsMap;
            // The parameter's display name is a resource looked up through the ID map; an unmapped
            // ParamName gives an empty cell.
            string paramStr = idsMap.ContainsKey(paramName) ? ResManager.GetStrOrId(idsMap[paramName]) : string.Empty;

            string timeSep = "/";
            string monthStr = string.Empty;
            if (printLotData)
            {
                // Gives "year/month---year/month" from StartTime and EndTime, with the month not
                // zero-padded.
                monthStr = startTime == DateTime.MinValue || endTime == DateTime.MinValue ?
                    string.Empty : string.Join("---", new string[] { string.Join(timeSep, startTime.Year, startTime.Month),
                        string.Join(timeSep, endTime.Year, endTime.Month) });
            }
            else
            {
                // Gives "year/month" from the nullable Year and Month.
                monthStr = !year.HasValue || !month.HasValue ? string.Empty : string.Join(timeSep, year, month);
            }

            string qcRuleStr = string.Empty;
            string comma = ResManager.GetStrOrId("IDS_COMMA");
            // The service returns each rule type with an enabled flag. Enabled types are joined by
            // the localized comma in the dictionary's enumeration order.
            Dictionary<QCLostRuleType, bool> lostRules = ClientServiceOP.Instance.QCManagementService.GetQcLostControl();
            foreach(QCLostRuleType ruleType in lostRules.Keys)
            {
                if (lostRules[ruleType])
                {
                    if (qcRuleStr.Length > 0)
                    {
                        qcRuleStr += comma;
                    }
                    qcRuleStr += QCHelper.GetQCLostRuleTypeStr(ruleType);
                }
            }

            // Unlike the caption pass, this prints the raw channel name, with null turned into
            // empty.
            string channelStr = QCHelper.GetChannel(this.channel);
            channelStr = string.IsNullOrEmpty(channelStr) ? string.Empty : channelStr;
            // Collects lost-rule records for both lots of every slot, in slot order.
            StringBuilder stbLostRules = new StringBuilder();
            for (int i = 0; i < monthLevelPrintIds.Length; i++)
            {
                QCMonthLevelPrintIds ids = monthLevelPrintIds[i];
                QCMonthLevel level = i >= supportedLevels.Length ? null : supportedLevels[i];
                // Each lot is resolved on its own; a null batch gives null material info and
                // channel info, so every cell of that lot prints empty.
                QCBatchSummary batch1 = level == null ? null : level.Batch1;
                QCBatchSummary batch2 = level == null ? null : level.Batch2;
                QCMaterialInfo materialInfo1 = batch1 == null ? null : batch1.QCMaterialInfo;
                QCMaterialInfo materialInfo2 = batch2 == null ? null : batch2.QCMaterialInfo;
                fun.SetPrintData(ids.LotNo1Ids, materialInfo1 == null ? string.Empty : materialInfo1.LotNo);
                fun.SetPrintData(ids.LotNo2Ids, materialInfo2 == null ? string.Empty : materialInfo2.LotNo);
                // Expiry dates use the current culture's short date format.
                string expiryDateStr1 = materialInfo1 == null ? string.Empty : materialInfo1.ValidDate.ToShortDateString();
                string expiryDateStr2 = materialInfo2 == null ? string.Empty : materialInfo2.ValidDate.ToShortDateString();
                PrintHelper.SetPrintData(new PrintDataObj(ids.LotNo1ValidityIds, expiryDateStr1), fun);
                PrintHelper.SetPrintData(new PrintDataObj(ids.LotNo2ValidityIds, expiryDateStr2), fun);

                // The per-lot statistics come from the monthly graph view model singleton, keyed
                // by batch identifier, the selected channel and ParamName.
                QCChannelInfo channelInfo1 = batch1 == null ? null :
                    QCLJMonthlyGraphicViewModel.Instance.GetChannelInfo(batch1.Identifier, channel, paramName);
                QCChannelInfo channelInfo2 = batch2 == null ? null :
                    QCLJMonthlyGraphicViewModel.Instance.GetChannelInfo(batch2.Identifier, channel, paramName);

                // "Set" cells print the preset range (ParamRangeInfo). Each lookup needs a channel
                // info, the dictionary and a ParamName key, or the cell is empty.
                fun.SetPrintData(ids.LotNo1SetIds, channelInfo1 != null && channelInfo1.ParamRangeInfo != null && channelInfo1.ParamRangeInfo.ContainsKey(paramName) ?
                    GetStatString(channelInfo1.ParamRangeInfo[paramName]) : string.Empty);
                fun.SetPrintData(ids.LotNo2SetIds, channelInfo2 != null && channelInfo2.ParamRangeInfo != null && channelInfo2.ParamRangeInfo.ContainsKey(paramName) ?
                    GetStatString(channelInfo2.ParamRangeInfo[paramName]) : string.Empty);
                // "Cal" cells print the calculated range (StatisticsParamRangeInfo), formatted by
                // the same GetStatString.
                fun.SetPrintData(ids.LotNo1CalIds, channelInfo1 != null && channelInfo1.StatisticsParamRangeInfo != null && channelInfo1.StatisticsParamRangeInfo.ContainsKey(paramName) ?
                    GetStatString(channelInfo1.StatisticsParamRangeInfo[paramName]) : string.Empty);
                fun.SetPrintData(ids.LotNo2CalIds, channelInfo2 != null && channelInfo2.StatisticsParamRangeInfo != null && channelInfo2.StatisticsParamRangeInfo.ContainsKey(paramName) ?
                    GetStatString(channelInfo2.StatisticsParamRangeInfo[paramName]) : string.Empty);
                // A true control state prints the out-of-control text and false prints in-control;
                // a missing entry prints nothing.
                fun.SetPrintData(ids.LotNo1StateIds, channelInfo1 != null && channelInfo1.ParamControlState != null && channelInfo1.ParamControlState.ContainsKey(paramName) ?
                    (channelInfo1.ParamControlState[paramName] ? ResManager.GetStrOrId("IDS_QC_OUT_CONTROL") : ResManager.GetStrOrId("IDS_QC_IN_CONTROL")) : string.Empty);
                fun.SetPrintData(ids.LotNo2StateIds, channelInfo2 != null && channelInfo2.ParamControlState != null && channelInfo2.ParamControlState.ContainsKey(paramName) ?
                    (channelInfo2.ParamControlState[paramName] ? ResManager.GetStrOrId("IDS_QC_OUT_CONTROL") : ResManager.GetStrOrId("IDS_QC_IN_CONTROL")) : string.Empty);

                // Lot 1's record comes before lot 2's in each slot; empty records add nothing.
                stbLostRules.Append(GetLostRuleRecord(materialInfo1, channelInfo1));
                stbLostRules.Append(GetLostRuleRecord(materialInfo2, channelInfo2));
            }

            // When the instrument has no name, its serial number is used as the display name.
            string ivdName = QCHelper.GetPrintInstrumentName(
                string.IsNullOrEmpty(ivd.Name) ? ivd.SerialNo : ivd.Name,
                (InstrumentQCChannelType)ivd.InstrumentQCChannelType, ivd.InstrumentType);
            // Same ID/value pair layout as the caption dictionary; the print time is the current
            // time from DateTimeHelper in its default string form.
            Dictionary<string, string> dataKeyValues = CollectionAdditory.CreateDictionary<string, string>(new object[] {
                "PRINTID_COMMON_INSTRUMRNT", ivdName,
                "PRINTID_MACHINE_SERIAL", ivd.SerialNo,
                "PRINTID_COMMON_PRINT_TIME", DateTimeHelper.Now.ToString(),
                "PRINTID_QC_ITEM", paramStr,
                "PRINTID_QC_QC_LEVEL", levels,
                "PRINTID_QC_MONTH", monthStr,
                "PRINTID_TABLE_HEAD2", channelStr,
                "PRINTID_CHANNEL", channelStr,
                "PRINT_QC_RULE", qcRuleStr,
                "PRINTID_QC_LOSE_CONTROL_REASON", stbLostRules.ToString(),
                "PRINTID_PATIENTINFO_COMMENT", string.Empty
                });
            dataKeyValues.ToList().ForEach(p => fun.SetPrintData(p.Key, p.Value));

            // Legend size is the constants scaled by 6.2: 6.2×120 = 744 wide and 6.2×4 = 24.8,
            // truncated to 24 high.
            float imgWidthScale = 6.2f;
            int imgConstWidth = 120;
            int imgConstHeight = 4;
            // The control writes the legend image under PrintHelper.PrintTempPath, and the path is
            // registered as a temp picture.
            string backImgPath = graphCtrl.GetLegendDataPath(new Size((int)(imgWidthScale * imgConstWidth), (int)(imgWidthScale * imgConstHeight)), PrintHelper.PrintTempPath);
            this.AddTmpPicFile(backImgPath);
            PrintHelper.SetPrintData(new PrintDataObj("PRINTID_COMMON_GRAPHICS", backImgPath), fun);

            string[] graphImgFiles = null;
            // Only the ratio 275/115 ≈ 2.39 is passed to the control, which chooses the image size
            // itself.
            float imgWidth = 275;
            float imgHeight = 115;
            graphCtrl.GetPrintDataPath(imgWidth/imgHeight, PrintHelper.PrintTempPath, ref graphImgFiles);
            // A null result from the control becomes an empty array, so the registration and the
            // loop below see no files.
            graphImgFiles = graphImgFiles == null ? new string[] { } : graphImgFiles;
            this.AddTmpPicFile(graphImgFiles);
            // Each non-empty file path is sent in order under the same two image IDs, and empty
            // entries are skipped.
            for (int i = 0; i < graphImgFiles.Length; i++)
            {
                string file = graphImgFiles[i];
                if (string.IsNullOrEmpty(file))
                {
                    continue;
                }
                PrintHelper.SetPrintData(new PrintDataObj("PRINTID_QC_HIGH_GRAPHIC", file), fun);
                PrintHelper.SetPrintData(new PrintDataObj("PRINTID_IMAGE_QC", file), fun);//废弃ID统一QC图
            }
        }

        /// <summary>
        /// Gives "lot number (rule text)" followed by spaces that separate consecutive records. It
        /// uses the first lost-rule code whose Name equals ParamName, and returns empty when any
        /// input is null, no code matches, or the rule type has no text.
        /// </summary>
        private string GetLostRuleRecord( QCMaterialInfo materailInfo,QCChannelInfo info)
        {
            if (materailInfo == null || info == null || info.ParamLostRuleCode == null)
            {
                return string.Empty;
            }

            QCParamLostRuleCode ruleCode = info.ParamLostRuleCode.FirstOrDefault(
                c => c.Name == paramName);
            if (ruleCode == null)
            {
                return string.Empty;
            }

            string ruleType = QCHelper.GetQCLostRuleTypeStr(ruleCode.LostRoleCode);
            if (!string.IsNullOrEmpty(ruleType))
            {
                return materailInfo.LotNo + " (" + ruleType + ")      ";
            }
            else
            {
                return string.Empty;
            }
        }
        #endregion // 数据绑定。

        /// <summary>
        /// The paper name comes from the BloodReportPaper setting, so a paper value of A4 gives
        /// "A4_QcMonthly.xml". Only this one name is returned.
        /// </summary>
        protected override string[] GenerateTemplateNames()
        {
            //QC月L－J图纸张，改为配制项控制
            string paperA4Format = "A4";
            paperA4Format = PrintWorker.Instance.BloodReportPaper.ToString();
            string strQcMonthlyPaperName = paperA4Format + "_" + "QcMonthly.xml";
            return new string[] { strQcMonthlyPaperName };
        }

        #region 成员。

        /// <summary>
        /// Renders the legend and graph images during LoadGraphInfo.
        /// </summary>
        private MonthlyQCCtrl graphCtrl;
        /// <summary>
        /// Supplies the instrument name, serial number, QC channel type and instrument type for the
        /// header.
        /// </summary>
        private QCDetailInstrumentInfo ivd;
        /// <summary>
        /// Numeric format for the mean and SD in GetStatString.
        /// </summary>
        private string currentParamFmt;

        #endregion // 成员。

        #endregion // 测试月L－J图本地化,分开实现.
    }
}
