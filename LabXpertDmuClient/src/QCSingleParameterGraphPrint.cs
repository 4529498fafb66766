/*
 * Prepares a single-parameter quality-control curve report by filling named slots of a print
 * template. The constructor validates its inputs, derives the instrument category, picks a
 * template from the current paper setting, and keeps the data for later. The LoadData override
 * first asks the graph control to export image files along with the first and last result dates.
 * If the export is incomplete, it gives up; otherwise it fills label texts, batch and statistics
 * values, the image list handed to AddTmpPicFile, a month range, and one image slot per file. A
 * load that does not finish is logged in the finally block with whatever values were gathered.
 */
using System;
using Quavito.Hematology.CustomControls;
using Quavito.Hematology.Logger;
using Quavito.Hematology.Utility;
using PrintPlatform.DrawObjs;
using PrintPlatform.PrintFun;
using System.Collections.Generic;
using System.Linq;

using Quavito.Hematology.Applications;
using Quavito.Hematology.CommonTypes;
namespace LabXpertDmuClient
{
    using Quavito.Hematology.LabXpertServices;
    /// <summary>
    /// 单参数质控结果曲线打印
    /// </summary>
    public class QCSingleParameterGraphPrint : PrintBase
    {
        /// <summary>
        /// 仪器信息
        /// </summary>
        private QCDetailInstrumentInfo ivd;

        /// <summary>
        /// 批信息
        /// </summary>
        private LJQCBatchModel batch;

        /// <summary>
        /// 曲线视图
        /// </summary>
        private SingleQCCtrl graphCtrl;

        /// <summary>
        /// 统计
        /// </summary>
        private QCStatisticCalResult result;

        /// <summary>
        /// 结果格式化字符串
        /// </summary>
        private string fmt;

        /// <summary>
        /// 通道
        /// </summary>
        private string channel = string.Empty;

        /// <summary>
        /// 检测项目名
        /// </summary>
        private string paramName = string.Empty;

        /// <summary>
        /// 失控原因
        /// </summary>
        private List<string> lostControlErrors = new List<string>();

        /// <summary>
        /// 失控结论
        /// </summary>
        private string lostControlConclusion = string.Empty;

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="srcIvd">仪器信息</param>
        /// <param name="srcBatch">批模型</param>
        /// <param name="srcParamName">检测项目</param>
        /// <param name="srcLostControlErrors">失控原因</param>
        /// <param name="srcLostControlConclusion">失控结论</param>
        /// <param name="srcGraphCtrl">曲线视图</param>
        /// <param name="srcResult">统计结果</param>
        /// <param name="srcFmt">结果格式化</param>
        /// <param name="srcChannel">通道</param>
        public QCSingleParameterGraphPrint(
            QCDetailInstrumentInfo srcIvd,
            LJQCBatchModel srcBatch,
            string srcParamName,
            IList<string> srcLostControlErrors,
            string srcLostControlConclusion,
            SingleQCCtrl srcGraphCtrl,
            QCStatisticCalResult srcResult,
            string srcFmt,
            string srcChannel)
        {
            // Only the instrument, the error list, the conclusion and the graph control are
            // required. A null batch, parameter name, statistics result or channel is tolerated
            // and later prints as empty text.
            if (srcIvd == null)
            {
                throw new ArgumentNullException("srcIvd");
            }
            if (srcLostControlErrors == null)
            {
                throw new ArgumentNullException("srcLostControlErrors");
            }
            if (srcLostControlConclusion == null)
            {
                throw new ArgumentNullException("srcLostControlConclusion");
            }
            if (srcGraphCtrl == null)
            {
                throw new ArgumentNullException("srcGraphCtrl");
            }

            // The category comes from mapping the instrument type through AnalyzerHelper. It is
            // set before the template names and path are produced.
            this.InstrumentCategory = srcIvd == null ? InstrumentCategory.UnKnown : (InstrumentCategory)AnalyzerHelper.GetInstrumentCategoryFromInstrumentType(srcIvd.InstrumentType);

            // GenerateTemplateNames returns a single name, so the path is always built from
            // element 0 when the array is non-empty.
            PrintTemplateNames = GenerateTemplateNames();
            if (PrintTemplateNames != null && PrintTemplateNames.Count() > 0)
            {
                PrintTemplatePath = GenerateTemplatePath(PrintTemplateNames[0]);
            }

            this.ivd = srcIvd;
            this.batch = srcBatch;
            this.paramName = srcParamName;
            // The error list is copied, so later changes to the caller's list do not alter the
            // printed out-of-control text.
            this.lostControlErrors = new List<string>(srcLostControlErrors);
            this.lostControlConclusion = srcLostControlConclusion;
            this.graphCtrl = srcGraphCtrl;
            this.result = srcResult;
            this.fmt = srcFmt;
            this.channel = srcChannel;
        }

        /// <summary>
        /// 执行数据加载到打印控件
        /// </summary>
        /// <param name="printFun">打印工具引用</param>
        /// <returns>数据是否可以打印</returns>
        protected override bool LoadData(PrintFun printFun)
        {
            // DateTime.MinValue means "not filled in". The check after the image export treats it
            // as a failed export.
            DateTime qcResultFirstDate = DateTime.MinValue;
            DateTime qcResultLastDate = DateTime.MinValue;
            string[] files = null;
            int filesCount = 0;
            bool isSuccess = false;
            try
            {
                #region 数据加载

                // The printer's colour capability is passed to the image export, so the images are
                // drawn in colour only when the printer supports it.
                bool needColor = printFun.IsSupportsColor();

                // 图片数据
                files = graphCtrl.GetPrintDataPath(needColor, PrintHelper.PrintTempPath, out qcResultFirstDate, out qcResultLastDate);
                // The count is taken before the validity check, so the finally log reports it even
                // when the method returns early.
                filesCount = files == null ? 0 : files.Length;
                // Printing is refused when there are no files, when either date is still unset, or
                // when the first date is later than the last. Equal dates are accepted.
                if (files == null || qcResultFirstDate == DateTime.MinValue
                    || qcResultLastDate == DateTime.MinValue || DateTime.Compare(qcResultFirstDate, qcResultLastDate) > 0)
                {
                    return false;
                }

                // 标签
                LoadLabels(printFun);

                // 基本数据
                LoadGraphBasicInfo(printFun);

                // 图例
                AddTmpPicFile(files);

                // Year and month are joined without zero padding, so month 3 of year Y becomes
                // "Y/3".
                string tSlash = "/";
                string firstMonth = string.Join(tSlash, qcResultFirstDate.Year, qcResultFirstDate.Month);
                string lastMonth = string.Join(tSlash, qcResultLastDate.Year, qcResultLastDate.Month);
                // If both dates fall in the same month, one month is printed. Otherwise both are
                // joined with "---", e.g. "Y/3---Y/5".
                if (firstMonth == lastMonth)
                {
                    PrintHelper.SetPrintData(new PrintDataObj("PRINTID_QC_MONTH", firstMonth), printFun);
                }
                else
                {
                    PrintHelper.SetPrintData(new PrintDataObj("PRINTID_QC_MONTH", string.Join("---", firstMonth, lastMonth)), printFun);
                }
                // Each exported file gets its own PRINTID_IMAGE_QC entry, in array order.
                for (int i = 0; i < filesCount; i++)
                {
                    PrintHelper.SetPrintData(new PrintDataObj("PRINTID_IMAGE_QC", files[i]), printFun);
                }

                #endregion

                // The flag is set only on the last step, so both an early return and any exception
                // leave it false.
                isSuccess = true;

                return true;
            }
            finally
            {
                // The log is written only on failure. There is no catch, so an exception still
                // propagates after logging.
                GenericLogger<TraceLogger>.RecordInfoIf(
                    !isSuccess,
                    "QCSingleParamGraphPrint.LoadData:fail, printFun is {0}, qcResultFirstDate is {1}, files is {2}, filesCount is {3}, qcResultLastDate is {4}, isSuccess is {5}.",
                    printFun,
                    qcResultFirstDate,
                    files,
                    filesCount,
                    qcResultLastDate,
                    isSuccess);
            }
        }

        protected override string[] GenerateTemplateNames()
        {
            // The "A4" start value is replaced right away by the paper setting's ToString. A
            // setting that prints as A4 yields "A4_QcSingleParam.xml".
            string tPaper = "A4";
            tPaper = PrintWorker.Instance.BloodReportPaper.ToString();
            string v = tPaper + "_QcSingleParam.xml";

            return new string[] { v };
        }

        /// <summary>
        /// 加载标签
        /// </summary>
        /// <param name="fun">打印函数</param>
        private void LoadLabels(PrintFun fun)
        {
            // The localized colon is appended to most labels. The print-time and appraise-person
            // labels are used without it.
            string tColon = ResManager.GetStrOrId("IDS_COLON");
            // The channel label is shown only when a channel was supplied. Otherwise its slots get
            // an empty string.
            string tChannelToDisp = string.IsNullOrEmpty(channel) ? string.Empty : ResManager.GetStrOrId("IDS_OPT_GAIN_CAL_CHANNAL") + tColon;
            // Keys are template slot names. The sample ID and source labels become empty when the
            // instrument's QC channel type does not support them, matching the empty values that
            // LoadGraphBasicInfo writes for the same cases.
            var v = CollectionAdditory.CreateDictionary<string, string>(
               "QC_CURVE_TITLE", PrintWorker.Instance.GetReportTitle() + ResManager.GetStrOrId("IDS_QC_SINGLEPARAMGRAPHIC"),
               "IDC_STATIC_QC_LEVEL1", ResManager.GetStrOrId("IDS_LABEL_LEVEL") + tColon,
               "IDC_STATIC_LJ_SAMPLE_ID", QCHelper.IsSupportQCSampleIDDisplay((InstrumentQCChannelType)ivd.InstrumentQCChannelType) ? ResManager.GetStrOrId("IDS_ LJ_QC_ID") + tColon : string.Empty,
               "IDS_PRINT_TIME", ResManager.GetStrOrId("IDS_PRINT_TIME"),
               "IDS_PRINT_INSTRUMRNT", ResManager.GetStrOrId("IDS_SAMPLE_ANALYSIS_INSTRUMENT") + tColon,
               "IDS_MACHINE_SERIAL", ResManager.GetStrOrId("IDS_QC_INSTRUMENT_SERIALNO") + tColon,
               "IDS_QC_ITEM", ResManager.GetStrOrId("IDS_TITLE_PARAMETER") + tColon,
               "IDC_STATIC_LOT_NO1", ResManager.GetStrOrId("IDS_LOT_NO") + tColon,
               "IDS_QC_SOURCE", QCHelper.IsSupportQCSouce((InstrumentQCChannelType)ivd.InstrumentQCChannelType) ? ResManager.GetStrOrId("IDS_ LJ_QC_CS") + tColon : string.Empty,
               "IDS_QC_MONTH", ResManager.GetStrOrId("IDS_QC_MONTH") + tColon,
               "IDS_QC_AVAILABILITY_TIMES", ResManager.GetStrOrId("IDS_QC_AVAILABILITY_TIMES") + tColon,
               "IDS_QC_AVG", ResManager.GetStrOrId("IDS_QC_AVG") + tColon,
               "IDS_QC_SD", ResManager.GetStrOrId("IDS_LJ_QC_SD") + tColon,
               "IDS_QC_CV", ResManager.GetStrOrId("IDS_CV") + tColon,
               "IDS_QC_APPRAISE_PERSON", ResManager.GetStrOrId("IDS_QC_APPRAISE_PERSON"),
               "IDS_QC_LOSE_CONTROL_REASON", ResManager.GetStrOrId("IDS_QC_ANALYSE_AND_TIP") + tColon,
               "PRINTID_TABLE_HEAD1", tChannelToDisp,//表格上方displays的通道名 
               "IDS_CHANNEL", tChannelToDisp);//Levey曲线部分
            v.ToList().ForEach(p =>
                {
                    fun.SetPrintData(p.Key, p.Value);
                });
        }

        /// <summary>
        /// 加载曲线图的基本数据
        /// </summary>
        /// <param name="fun">打印函数</param>
        private void LoadGraphBasicInfo(PrintFun fun)
        {
            // Each missing level in the chain (batch, set info) turns the values below it into
            // null. Those values then print as empty strings.
            QCLJSetModel qcSetInfo = batch == null ? null : batch.QCSetInfo;
            QCMaterialInfo material = qcSetInfo == null ? null : qcSetInfo.QCMaterialInfo;
            QCUserIdentifier identifier = qcSetInfo == null ? null : qcSetInfo.QCUserIdentifier;
            var paramNameMap = DictionaryServiceOP.ParamIdsMap;
            // The parameter is shown by its resource text only when the name is non-empty and
            // present in ParamIdsMap. Otherwise the item slot is empty.
            string tParamToDisp = !string.IsNullOrEmpty(paramName) && paramNameMap.ContainsKey(paramName) ? ResManager.GetStrOrId(paramNameMap[paramName]) : string.Empty;
            string tLine = "\n";
            // Count and CV need both a result and its Range. Without either, the count prints "0"
            // and the CV prints nothing.
            int count = result == null || result.Range == null ? 0 : result.CalCount;
            double? cv = result == null || result.Range == null ? null : result.Range.CV;
            // CV is printed with one decimal and a percent sign, so 2.36 becomes "2.4%". The
            // decimal separator follows the current culture.
            string cvStr = cv == null ? string.Empty : (cv.Value.ToString("F1") + "%");
            // The instrument name falls back to the serial number when Name is empty. It is then
            // passed to GetPrintInstrumentName together with the QC channel type and instrument
            // type.
            string instrumentToDisp = QCHelper.GetPrintInstrumentName(string.IsNullOrEmpty(ivd.Name) ? ivd.SerialNo : ivd.Name, (InstrumentQCChannelType)ivd.InstrumentQCChannelType, ivd.InstrumentType);
            // A null channel becomes an empty string, so the two channel slots never receive null.
            string channelStr = string.IsNullOrEmpty(channel) ? string.Empty : channel;
            // The out-of-control text is the errors joined by newlines, then the conclusion on the
            // next line. With no errors the text starts with an empty line. The source is "/" for
            // H50. Mean and SD use fmt, while CV uses its own format.
            var v = CollectionAdditory.CreateDictionary<string, string>(
               "PRINTID_COMMON_PRINT_TIME", DateTimeHelper.Now.ToString(),
               "PRINTID_COMMON_INSTRUMRNT", instrumentToDisp,
               "PRINTID_MACHINE_SERIAL", ivd.SerialNo, 
               "PRINTID_QC_ITEM", tParamToDisp,
               "PRINTID_QC_LOT_NO", material == null ? string.Empty : material.LotNo,
               "PRINTID_QC_SOURCE", (material == null || !QCHelper.IsSupportQCSouce((InstrumentQCChannelType)ivd.InstrumentQCChannelType)) ? string.Empty : (ivd.InstrumentType == InstrumentType.H50 ? "/" : UIHelper.GetQCMaterialSourceStr((QCMaterialSource)material.Source)),
               "PRINTID_QC_LOSE_CONTROL_REASON", string.Join(tLine, new string[] { string.Join(tLine, lostControlErrors.ToArray()), lostControlConclusion }),
               "PRINTID_QC_QC_LEVEL", material == null ? string.Empty : QCHelper.GetLevelStr(material.Level),
               "PRINTID_LJ_SAMPLE_ID", (identifier == null || !QCHelper.IsSupportQCSampleIDDisplay((InstrumentQCChannelType)ivd.InstrumentQCChannelType)) ? string.Empty : identifier.SampleID,
               "PRINTID_QC_AVAILABILITY_TIMES", count.ToString(),
               "PRINTID_QC_AVG", (result != null && result.Range != null && result.Range.Mean != null) ? result.Range.Mean.Value.ToString(fmt) : string.Empty,
               "PRINTID_QC_SD", (result != null && result.Range != null && result.Range.SD != null) ? result.Range.SD.Value.ToString(fmt) : string.Empty,
               "PRINTID_QC_CV", cvStr,
               "PRINTID_TABLE_HEAD2", channelStr,//表格上方channel 
               "PRINTID_CHANNEL", channelStr);//Levey曲线部分
            // Each key/value pair is written into the template through SetPrintData.
            v.ToList().ForEach(p =>
                {
                    fun.SetPrintData(p.Key, p.Value);
                });
        }
    }
}
