/*
 * Fills a printable quality-control list report from one batch model for one instrument, keeping
 * only test points whose time falls inside the given start–end range. The constructor rejects a
 * null model or instrument info, resolves the instrument category and picks the paper-size
 * template. LoadData then writes the header fields through LoadSetInfo and the results table
 * through LoadQCPoints. LoadQCPoints writes the fixed table header and hands the running header
 * cell index to CrpPrint for a CRP channel or to BloodPrint otherwise. All methods read the same
 * readonly fields set in the constructor.
 */
using System;
using System.Globalization;
using System.Linq;
using Quavito.Hematology.ClientCommonTypes;
using Quavito.Hematology.ConfigService;
using Quavito.Hematology.CustomControls;
using Quavito.Hematology.Logger;
using Quavito.Hematology.Utility;

using Quavito.Hematology.Applications;
using Quavito.Hematology.CommonTypes;
namespace LabXpertDmuClient
{
    using Quavito.Hematology.LabXpertServices;
    /// <summary>
    /// 质控列表打印
    /// </summary>
    public class QCListPrint : PrintBase
    {
        /// <summary>
        /// Source of the set information, channel list and test points; never null once
        /// construction succeeds.
        /// </summary>
        private readonly LJQCBatchModel model;
        /// <summary>
        /// Inclusive lower bound of the printed range, compared directly with point or date
        /// timestamps.
        /// </summary>
        private readonly DateTime start;
        private readonly DateTime end;
        private readonly QCDetailInstrumentInfo instrumentInfo;
        /// <summary>
        /// Decides both the limit column caption (absolute versus percent) and how each limit value
        /// is scaled and formatted.
        /// </summary>
        private readonly QCLimitMagnify limitMagnify;
        /// <summary>
        /// 是否CRP
        /// </summary>
        private bool isCRP
        {
            get
            {
                // True only when instrument info exists and its QC channel type casts to CRP; this
                // selects the CRP layout and the combined channel/parameter caption.
                return instrumentInfo !=null && (InstrumentQCChannelType)instrumentInfo.InstrumentQCChannelType ==InstrumentQCChannelType.CRP;
            }
        }

        /// <summary>
        /// Both null checks run before any field is set, so a failed construction leaves nothing
        /// half-initialised.
        /// </summary>
        public QCListPrint(LJQCBatchModel srcModel, DateTime srcStart, DateTime srcEnd, QCDetailInstrumentInfo srcInfo,QCLimitMagnify limitMagnify)
        {
            if (srcModel == null)
            {
                throw new ArgumentNullException("srcModel");
            }

            if (srcInfo == null)
            {
                throw new ArgumentNullException("srcInfo");
            }

            // Because srcInfo was already checked, the UnKnown branch is not reached here; the
            // category comes from the instrument type.
            InstrumentCategory = srcInfo == null ? InstrumentCategory.UnKnown : (InstrumentCategory)AnalyzerHelper.GetInstrumentCategoryFromInstrumentType(srcInfo.InstrumentType);
            ConfigProvider.ReadConfig<Quavito.Hematology.ClientCommonTypes.EnvironmentConfig>();
            // The template path is taken from the first name only, and only when at least one name
            // exists; otherwise PrintTemplatePath is left untouched.
            PrintTemplateNames = GenerateTemplateNames();
            if (PrintTemplateNames != null && PrintTemplateNames.Count() > 0)
            {
                PrintTemplatePath = GenerateTemplatePath(PrintTemplateNames[0]);
            }
            model = srcModel;
            start = srcStart;
            end = srcEnd;
            instrumentInfo = srcInfo;
            this.limitMagnify = limitMagnify;
        }

        /// <summary>
        /// 载入质控打印数据
        /// </summary>
        /// <param name="printFun">喷打</param>
        /// <returns>true 成功</returns>
        protected override bool LoadData(PrintPlatform.PrintFun.PrintFun printFun)
        {
            //设置重复打印行
            printFun.SetRowPageTableHeadRepeat(true);
            //设置重复打印的列
            printFun.SetTableRepeatCells(12, 3);
            // Header fields are written before the table; both loaders return early without
            // writing anything if the model has no set information, yet LoadData still reports
            // success.
            LoadSetInfo(printFun);
            LoadQCPoints(printFun);

             return true;
        }

        /// <summary>
        /// 获得可选报告纸张
        /// </summary>
        /// <returns></returns>
        protected override string[] GenerateTemplateNames()
        {
            string strPaperSize = "A4";
            // The file name is built from the report paper setting's text, e.g. a paper value of
            // A4 gives "A4_H_QcList.xml".
            strPaperSize = PrintWorker.Instance.BloodReportPaper.ToString();

            string strFilePath = strPaperSize + "_H_QcList.xml";
            string[] tmplate_news = { strFilePath };
            return tmplate_news;
        }


        /// <summary>
        /// Writes label/value pairs into named template fields; each label is a resource string
        /// followed by the localised colon.
        /// </summary>
        private void LoadSetInfo(PrintPlatform.PrintFun.PrintFun printFun)
        {
            var set = model.QCSetInfo;
            // With no set information, none of the header fields are filled.
            if (set == null)
            {
                return;
            }

            string colon = ResManager.GetStrOrId("IDS_COLON");


            printFun.SetPrintData("QC_TAB_LIST_TITLE", PrintWorker.Instance.GetReportTitle() + ResManager.GetStrOrId("IDS_PRINT_LJ_QC_LIST"));
            printFun.SetPrintData("IDC_STATIC_FILE_NO1", ResManager.GetStrOrId("IDS_STATIC_FILE_NO") + colon);
            printFun.SetPrintData("PRINTID_QC_FILE_NO", set.BatchNo.ToString(CultureInfo.CurrentCulture));
            printFun.SetPrintData("IDC_STATIC_LOT_NO1", ResManager.GetStrOrId("IDS_LOT_NO") + colon);
            printFun.SetPrintData("PRINTID_QC_LOT_NO", set.QCMaterialInfo.LotNo);
            printFun.SetPrintData("IDC_STATIC_QC_LEVEL1", ResManager.GetStrOrId("IDS_LABEL_LEVEL") + colon);
            printFun.SetPrintData("PRINTID_QC_QC_LEVEL", QCHelper.GetLevelStr(set.QCMaterialInfo.Level));
            var type = instrumentInfo == null ? InstrumentQCChannelType.None : (InstrumentQCChannelType)instrumentInfo.InstrumentQCChannelType;
            // Channel types without a material source get an empty label and value for the QC type
            // field.
            var isSupportMaterial = QCHelper.IsSupportQCSouce(type);
            printFun.SetPrintData("IDC_STATIC_QC_TYPE", isSupportMaterial ? ResManager.GetStrOrId("IDS_ LJ_QC_CS") + colon : string.Empty);
            // instrumentInfo is dereferenced only when the channel supports a material source.
            // H50 instruments print "/" in place of the source.
            printFun.SetPrintData("PRINTID_QC_TYPE", !isSupportMaterial? string.Empty :instrumentInfo.InstrumentType == InstrumentType.H50 ? @"/" : UIHelper.GetQCMaterialSourceStr((QCMaterialSource)set.QCMaterialInfo.Source));
            printFun.SetPrintData("IDC_STATIC_SETTER1", ResManager.GetStrOrId("IDS_STATIC_SETTER") + colon);
            printFun.SetPrintData("PRINTID_QC_SETTER", set.InputPerson);
            printFun.SetPrintData("IDC_STATIC_BLOOD_MODE1", ResManager.GetStrOrId("IDS_LABEL_MODE") + colon);
            // Joins three mode strings with dashes, e.g. sample mode, blood mode and analysis mode
            // printed as "A-B-C".
            printFun.SetPrintData("PRINTID_QC_BLOOD_MODE", UIHelper.GetSampleModeString(set.QCCountInfo.SampleMode) + "-" + UIHelper.GetBloodModeString((BloodMode)set.QCCountInfo.BloodMode) + "-" + UIHelper.GetAnalyzeModeString(set.QCCountInfo.AnalyzeMode));
            // The sample ID label and value are both blanked for channel types that do not show a
            // QC sample ID.
            var isSampleID = QCHelper.IsSupportQCSampleIDDisplay(type);
            printFun.SetPrintData("IDC_STATIC_LJ_SAMPLE_ID",isSampleID ? ResManager.GetStrOrId("IDS_ LJ_QC_ID") + colon : string.Empty);
            printFun.SetPrintData("PRINTID_LJ_SAMPLE_ID", isSampleID ? set.QCUserIdentifier.SampleID : string.Empty);
            printFun.SetPrintData("IDC_STATIC_VALID_DATE1", ResManager.GetStrOrId("IDS_LICENCE_EXPIRYDATE") + colon);
            printFun.SetPrintData("PRINTID_QC_VALID_DATE", set.QCMaterialInfo.ValidDate.ToShortDateString());
            printFun.SetPrintData("IDS_DATE_RANGE", ResManager.GetStrOrId("IDS_QC_DATE_RANGE") + colon);
            // Prints the requested range, not the dates of the points actually found.
            printFun.SetPrintData("PRINTID_SAMPLEINFO_DATERANGE", start.ToShortDateString() + "---" + end.ToShortDateString());
            printFun.SetPrintData("IDS_PRINT_TIME", ResManager.GetStrOrId("IDS_PRINT_TIME"));
            printFun.SetPrintData("PRINTID_COMMON_PRINT_TIME", DateTimeHelper.Now.ToString());
            printFun.SetPrintData("IDS_PRINT_INSTRUMRNT", ResManager.GetStrOrId("IDS_SAMPLE_ANALYSIS_INSTRUMENT") + colon);

            var instruName = instrumentInfo == null ? string.Empty : QCHelper.GetPrintInstrumentName(instrumentInfo.Name,type,instrumentInfo.InstrumentType);
            printFun.SetPrintData("PRINTID_COMMON_INSTRUMRNT", instruName);
            printFun.SetPrintData("IDS_MACHINE_SERIAL", ResManager.GetStrOrId("IDS_QC_INSTRUMENT_SERIALNO") + colon);
            var serialNo = instrumentInfo == null ? string.Empty : instrumentInfo.SerialNo;
            printFun.SetPrintData("PRINTID_MACHINE_SERIAL", serialNo);
        }

        /// <summary>
        /// 载入质控结果
        /// </summary>
        /// <param name="printFun">喷打</param>
        private void LoadQCPoints(PrintPlatform.PrintFun.PrintFun printFun)
        {
            var setting = model.QCSetInfo;
            if (setting == null)
            {
                return;
            }

            // Counter for single-index header cells; it keeps increasing across the header and
            // then through every printed point.
            int headIndex = 0;
            // The first header cell carries a "channel  parameter" caption only for CRP; the
            // general layout leaves it blank.
            PrintHelper.SetPrintData(
                new PrintDataObj(
                    headIndex++, 
                    isCRP ? string.Format("{0}  {1}", ResManager.GetStrOrId("IDS_OPT_GAIN_CAL_CHANNAL"), ResManager.GetStrOrId("IDS_TITLE_PARAMETER")) : string.Empty), 
                printFun);

            PrintHelper.SetPrintData(new PrintDataObj(headIndex++, ResManager.GetStrOrId("IDS_SAMPLE_HISTORY_DATE")), printFun);
            PrintHelper.SetPrintData(new PrintDataObj(headIndex++, ResManager.GetStrOrId("IDS_TITLE_DATETIME")), printFun);
            PrintHelper.SetPrintData(new PrintDataObj(headIndex++, ResManager.GetStrOrId("IDS_OPERATOR")), printFun);
            // Twelve header cells are written in a fixed order: parameter caption, date, time and
            // operator, then the reference caption and the limit caption, each followed by three
            // "/" fillers. Each printed point later appends its own number, date, time and
            // operator cells after these.
            PrintHelper.SetPrintData(new PrintDataObj(headIndex++, ResManager.GetStrOrId("IDS_QC_REFERENCE")), printFun);
            PrintHelper.SetPrintData(new PrintDataObj(headIndex++, @"/"), printFun);
            PrintHelper.SetPrintData(new PrintDataObj(headIndex++, @"/"), printFun);
            PrintHelper.SetPrintData(new PrintDataObj(headIndex++, @"/"), printFun);
            // CheckLimitIsSD chooses between the absolute-limit and percent-limit caption,
            // matching the formatting rule in GetdisPlyaValue.
            PrintHelper.SetPrintData(new PrintDataObj(headIndex++, QCTableHelper.CheckLimitIsSD(limitMagnify) ? ResManager.GetStrOrId("IDS_QC_LIMIT_ABS") : ResManager.GetStrOrId("IDS_QC_LIMIT_PER")), printFun);
            PrintHelper.SetPrintData(new PrintDataObj(headIndex++, @"/"), printFun);
            PrintHelper.SetPrintData(new PrintDataObj(headIndex++, @"/"), printFun);
            PrintHelper.SetPrintData(new PrintDataObj(headIndex++, @"/"), printFun);
            // headIndex is 12 here, so the branch methods continue the header cell sequence after
            // the fixed captions.
            if (isCRP)
            {
                CrpPrint(setting, headIndex, printFun);
            }
            else
            {
                BloodPrint(setting, headIndex, printFun);
            }
        }

        /// <summary>
        /// 血液分析通用通道打印
        /// </summary>
        /// <param name="setting">质控设置</param>
        /// <param name="headIndex">头标号</param>
        /// <param name="printFun">喷打</param>
        private void BloodPrint(QCLJSetModel setting, int headIndex, PrintPlatform.PrintFun.PrintFun printFun)
        {
            int index = 0;
            var type = instrumentInfo == null ? InstrumentQCChannelType.None : (InstrumentQCChannelType)instrumentInfo.InstrumentQCChannelType;
            // Display parameters depend on channel type and the set's analysis mode; if the
            // service returns nothing, no rows or points are printed.
            var dic = ClientServiceOP.Instance.QCManagementService.GetQCDisplayParams(type, new string[] { setting.QCCountInfo.AnalyzeMode });

            string[] displayParams = dic == null ? null : QCHelper.GetSequenceQCParams(dic);
            var sampleSpecification = QCTableHelper.GetSampleFormattingSpecification();
            if (displayParams == null)
            {
                return;
            }

            // Only the Default channel's reference limits are used; when absent an empty array
            // makes every limit lookup return null, leaving value and limit cells empty.
            var reference = setting.RefLimits != null && setting.RefLimits.ContainsKey(Quavito.Hematology.CommonTypes.CountChannelType.Default)
                      ? setting.RefLimits[Quavito.Hematology.CommonTypes.CountChannelType.Default]
                      : new QCParamRefLimit[0];

            foreach (string item in displayParams)
            {
                string value = string.Empty;
                string dispValue = string.Empty;
                QCParamRefLimit limit = reference.FirstOrDefault(p => p.ParamName == item);
                if (limit != null)
                {
                    string fmt = ParamResultHelper.GetResultFormat(limit.ParamName, limit.Unit, 0);

                    // A null reference value prints empty; an empty format falls back to the
                    // default ToString, otherwise the current culture is used.
                    value = limit.RefValue == null ? string.Empty : string.IsNullOrEmpty(fmt) ? limit.RefValue.Value.ToString() : limit.RefValue.Value.ToString(fmt, CultureInfo.CurrentCulture);
                    //根据现在画出来的展示的实际上限下限值为度量值做了放大后的值
                    dispValue = GetdisPlyaValue(limit, fmt);
                }
                PrintHelper.SetPrintData(new PrintDataObj(index, 0, DataDictionary.GetParamName(item)), printFun);
                PrintHelper.SetPrintData(new PrintDataObj(index, 1, value), printFun);
                PrintHelper.SetPrintData(new PrintDataObj(index, 2, dispValue), printFun);
                index++;
            }
            int y = 3;
            // Points come from the first channel only.
            var points = model.ChannelInfo[0].TestPoints;
            foreach (var point in points)
            {
                // Both bounds are inclusive; skipped points do not advance y, so printed columns
                // and numbers stay contiguous.
                if (point.Time < start || point.Time > end)
                {
                    continue;
                }
                // y starts at 3, so the first printed point is numbered 1 and sits in column 3;
                // the third printed point is numbered 3 in column 5.
                PrintHelper.SetPrintData(new PrintDataObj(headIndex++, (y - 2).ToString()), printFun);
                PrintHelper.SetPrintData(new PrintDataObj(headIndex++, point.Time.ToShortDateString()), printFun);
                PrintHelper.SetPrintData(new PrintDataObj(headIndex++, point.Time.ToShortTimeString()), printFun);
                PrintHelper.SetPrintData(new PrintDataObj(headIndex++, point.Operater), printFun);

                // Row index restarts so each point's values line up with the parameter rows
                // written above.
                index = 0;
                foreach (string item in displayParams)
                {
                    string value = string.Empty;
                    QCPointParamFinalResult result = point.ParamResults.FirstOrDefault(p => p.Name == item);
                    if (result != null)
                    {
                        HighLowAlaram alarm = HighLowAlaram.None;
                    
                        // The alarm flag is produced but not printed; only the formatted value is
                        // written.
                        value = ParamResultHelper.GetDispValue(sampleSpecification, reference, result, out alarm);
                        value = QCHelper.FormatQCResultStr(value, false);
                    }
                    // A parameter missing from this point still gets an empty cell, keeping the
                    // row count the same for every column.
                    PrintHelper.SetPrintData(new PrintDataObj(index++, y, value), printFun);
                }
                y++;
            }
        }

        /// <summary>
        /// CRP打印
        /// </summary>
        /// <param name="setting">质控信息</param>
        /// <param name="headIndex">头部标号</param>
        /// <param name="printFun">喷打</param>
        private void CrpPrint(QCLJSetModel setting, int headIndex, PrintPlatform.PrintFun.PrintFun printFun)
        {
            var type = instrumentInfo == null ? InstrumentQCChannelType.None : (InstrumentQCChannelType)instrumentInfo.InstrumentQCChannelType;
            var dic = ClientServiceOP.Instance.QCManagementService.GetQCDisplayParams(type, new string[] { setting.QCCountInfo.AnalyzeMode });

            string[] displayParams = dic == null ? null : QCHelper.GetSequenceQCParams(dic);
            var sampleSpecification = QCTableHelper.GetSampleFormattingSpecification();
            if (displayParams == null)
            {
                return;
            }

            // GetChannelCount decides how many entries of AnalyzingChannelInfo are visited, in
            // list order.
            var channelCount = QCGraphHelper.GetChannelCount(model.AnalyzingChannelInfo);
            // Row counter shared by all channels, so rows run on without gaps, e.g. three named
            // parameters in channel 0 and two in channel 1 fill rows 0 to 4.
            int headind = 0;
            for (int channelInd = 0; channelInd < channelCount; channelInd++)
            {
                var channel = model.AnalyzingChannelInfo[channelInd];
                foreach (string paraName in displayParams)
                {
                    string name = QCHelper.GetParamDisplayName(model.AnalyzingChannelInfo, channelInd, DataDictionary.GetParamName(paraName));
                    // Parameters with no display name for this channel get no row; the same test
                    // in the point pass below keeps value rows aligned with these.
                    if (string.IsNullOrEmpty(name))
                    {
                        continue;
                    }

                    string value = string.Empty;
                    string dispValue = string.Empty;
                    // Limits are looked up per channel type; a channel with no entry prints empty
                    // value and limit cells.
                    QCParamRefLimit limit = !setting.RefLimits.ContainsKey(channel.Type) ? null : setting.RefLimits[channel.Type].FirstOrDefault(p => p.ParamName.Equals(paraName));
                    if (limit != null)
                    {
                        string fmt = ParamResultHelper.GetResultFormat(limit.ParamName, limit.Unit, 0);

                        value = limit.RefValue == null ? string.Empty : string.IsNullOrEmpty(fmt) ? limit.RefValue.Value.ToString() : limit.RefValue.Value.ToString(fmt, CultureInfo.CurrentCulture);
                        //根据现在画出来的展示的实际上限下限值为度量值做了放大后的值
                        dispValue = GetdisPlyaValue(limit, fmt);
                    }

                    PrintHelper.SetPrintData(new PrintDataObj(headind, 0, name), printFun);
                    PrintHelper.SetPrintData(new PrintDataObj(headind, 1, value), printFun);
                    PrintHelper.SetPrintData(new PrintDataObj(headind, 2, dispValue), printFun);
                    headind++;
                }
            }
            int rowIndex = 3;
            // Columns come from the model's sorted date set rather than a single channel's points,
            // so a date with a result on any channel gets a column.
            var dateSet = LJMultiQCViewModel.Instance.GetSortedDateSet(model);
            foreach (DateTime date in dateSet)
            {
                // Inclusive range test, as in the general layout; skipped dates do not advance
                // rowIndex.
                if (date < start || date > end)
                {
                    continue;
                }

                PrintHelper.SetPrintData(new PrintDataObj(headIndex++, (rowIndex - 2).ToString()), printFun);
                PrintHelper.SetPrintData(new PrintDataObj(headIndex++, date.ToShortDateString()), printFun);
                PrintHelper.SetPrintData(new PrintDataObj(headIndex++, date.ToShortTimeString()), printFun);
                headind = 0;
                // The operator cell is written once per date, taken from the first channel and
                // parameter that has a result at that time.
                bool isPrintOperate = false;
                for (int channelInd = 0; channelInd < channelCount; channelInd++)
                {
                    var channel = model.AnalyzingChannelInfo[channelInd];
                    foreach (string paraName in displayParams)
                    {
                        if (string.IsNullOrEmpty(QCHelper.GetParamDisplayName(model.AnalyzingChannelInfo, channelInd, DataDictionary.GetParamName(paraName))))
                        {
                            continue;
                        }
                        // Matches a point by exact timestamp equality with the date from the set.
                        var point = channel.TestPoints.FirstOrDefault(a => a.Time == date);
                        QCPointParamFinalResult result = null;
                        if (point != null && point.ParamResults != null)
                        {
                            result = point.ParamResults.FirstOrDefault(p => p.Name.Equals(paraName));
                        }

                        if (point != null && result != null)
                        {
                            if (!isPrintOperate)
                            {
                                PrintHelper.SetPrintData(new PrintDataObj(headIndex++, point.Operater), printFun);
                                isPrintOperate = true;
                            }

                            HighLowAlaram alarm = HighLowAlaram.None;

                            // Passes the channel's own limits, or null when the channel type has
                            // no entry, to produce the display value.
                            string value = ParamResultHelper.GetDispValue(sampleSpecification, setting.RefLimits.ContainsKey(channel.Type) ? setting.RefLimits[channel.Type] : null, result, out alarm);
                            value = QCHelper.FormatQCResultStr(value, false);
                            PrintHelper.SetPrintData(new PrintDataObj(headind++, rowIndex, value), printFun);
                        }
                        else
                        { 
                            // An empty cell is still written so the row counter advances and later
                            // parameters stay on their rows.
                            PrintHelper.SetPrintData(new PrintDataObj(headind++, rowIndex, string.Empty), printFun);
                        }
                    }
                }
                rowIndex++;
            }
        }

        /// <summary>
        /// Computes the printed limit from the reference value, the stored limit and the
        /// magnification setting.
        /// </summary>
        private string GetdisPlyaValue(QCParamRefLimit limit, string fmt)
        {
            // For percent limits the result-specific format is replaced with one decimal place,
            // e.g. 12.34 prints as "12.3".
            if (!QCTableHelper.CheckLimitIsSD(limitMagnify))
            {
                fmt = "F1";
            }
            var key = QCTableHelper.GetDisPlayValue(limit.RefValue, limit.Limit, limitMagnify);

            // A null computed value prints empty; an empty format falls back to the default
            // ToString.
            return key == null ? string.Empty : string.IsNullOrEmpty(fmt) ? key.Value.ToString() : key.Value.ToString(fmt, CultureInfo.CurrentCulture);
        }
    }
}
