/*
 * Fills a print template with quality-control labels, values from the quality-control set and
 * instrument, and graph images exported from a multi-trend control. The constructor validates its
 * inputs, derives the instrument category and template path, and stores the model, instrument
 * info, date range and control in fields. The LoadData override reads those fields in a fixed
 * order: export images, set title, labels, basic info, register the temporary image files, then
 * push each image path. QCGraphPrintHelper chooses image dimensions from a paper and graph-type
 * key and asks the control to write the image files.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PrintPlatform.PrintFun;
using Quavito.Hematology.CustomControls;
using Quavito.Hematology.Logger;

using Quavito.Hematology.Utility;

using System.Drawing.Printing;

using Quavito.Hematology.Applications;
using Quavito.Hematology.CommonTypes;
namespace LabXpertDmuClient
{
    using Quavito.Hematology.LabXpertServices;
    /// <summary>
    /// 质控图的打印，目前质控数据源包含：全血、血清
    /// </summary>
    public class QCLJGraphPrint : PrintBase
    {
        // 质控图的相关数据
        private LJQCBatchModel model;
        // 上传time报告的相关设备信息
        private QCDetailInstrumentInfo instrumentInfo;
        // start& end用于界面显示的上下控范围
        private DateTime start;
        private DateTime end;

        /// <summary>
        /// The trend control that renders the graphs; LoadData passes it to QCGraphPrintHelper to
        /// produce the image files.
        /// </summary>
        private MultiQCTrendCtrl2D graphCtrl;

        public QCLJGraphPrint(LJQCBatchModel srcModel,
            QCDetailInstrumentInfo srcInfo,
            DateTime srcStart, DateTime srcEnd, MultiQCTrendCtrl2D srcGraphCtrl)
        {
            if (srcModel == null)
            {
                throw new ArgumentNullException("srcModel");
            }
            if (srcInfo == null)
            {
                throw new ArgumentNullException("srcInfo");
            }
            if (srcGraphCtrl == null)
            {
                throw new ArgumentNullException("srcGraphCtrl");
            }

            // The category comes from AnalyzerHelper's mapping of the instrument type, cast to
            // InstrumentCategory; srcInfo is already known to be non-null here.
            this.InstrumentCategory = srcInfo == null ? InstrumentCategory.UnKnown : (InstrumentCategory)AnalyzerHelper.GetInstrumentCategoryFromInstrumentType(srcInfo.InstrumentType);

            // This runs before the fields below are assigned, so GenerateTemplateNames must not
            // read them; the override here reads only the blood report paper setting. Only the
            // first returned name is turned into a template path.
            this.PrintTemplateNames = GenerateTemplateNames();

            if (this.PrintTemplateNames != null
                && this.PrintTemplateNames.Count() > 0)
            {
                this.PrintTemplatePath = GenerateTemplatePath(this.PrintTemplateNames[0]);
            }

            this.model = srcModel;
            this.instrumentInfo = srcInfo;
            this.start = srcStart;
            this.end = srcEnd;
            this.graphCtrl = srcGraphCtrl;
        }

        /// <summary>
        /// 加载数据
        /// </summary>
        /// <returns></returns>
        protected override bool LoadData(PrintFun printFun)
        {
            string[] files = null;
            int filesCount = 0;

            bool isSuccess = false;
            try
            {
                // Color support is passed to the image export so the generated pictures match what
                // the printer can render.
                bool isSupportColor = printFun.IsSupportsColor();
                files = QCGraphPrintHelper.GetGraphicsFiles(graphCtrl, isSupportColor);
                // Recorded before the null check so the log in finally reports 0 files when export
                // returns null.
                filesCount = files == null ? 0 : files.Length;

                // A null result returns false with isSuccess still false, so the finally block
                // logs the failure. A non-null empty array continues and succeeds with no images.
                if (files == null)
                {
                    return false;
                }

                // 打印TITLE
                PrintHelper.SetPrintData(new PrintDataObj("QC_CURVE_TITLE",
                    PrintWorker.Instance.GetReportTitle() + ResManager.GetStrOrId("IDS_PRINT_LJ_QC_GRAPH")),
                    printFun);

                // 加载LABEL
                LoadLabels(printFun);

                // 加载质控图的基本信息
                LoadGraphBasicInfo(printFun);

                // 监控打印中间文件，打印完了删除
                AddTmpPicFile(files);

                // Every image is set under the same key, PRINTID_IMAGE_QC, one call per file in
                // array order.
                for (int i = 0; i < filesCount; i++)
                {
                    PrintHelper.SetPrintData(
                        new PrintDataObj("PRINTID_IMAGE_QC", files[i]),
                        printFun);
                }

                // Set only after every step completes; an exception from any step propagates with
                // isSuccess false, so it is still logged.
                isSuccess = true;
                return true;
            }
            finally
            {
                // Logs only on failure, covering both the early return and exceptions.
                GenericLogger<TraceLogger>.RecordInfoIf(
                    !isSuccess,
                    "QCLJGraphPrint.LoadData:fail, printFun is {0}, files is {1}, filesCount is {2}, isSuccess is {3}.", printFun, files, filesCount, isSuccess);
            }
        }

        /// <summary>
        /// 生成打印模板的名称
        /// </summary>
        /// <returns></returns>
        protected override string[] GenerateTemplateNames()
        {
            string paper = "A4";
            // The "A4" default is replaced by the configured paper; for example, a B5 setting
            // yields "B5_H_QcGraph.xml".
            paper = PrintWorker.Instance.BloodReportPaper.ToString();
            string templateName = paper + "_H_QcGraph.xml";

            return new string[] { templateName };
        }

        /// <summary>
        /// 加载Label标签
        /// </summary>
        /// <param name="fun"></param>
        private void LoadLabels(PrintFun fun)
        {
            // Appended to most labels below; the print-time label is the one entry without it.
            string colon = ResManager.GetStrOrId("IDS_COLON");
            // Label visibility depends on the model's channel type, falling back to None. The values
            // in LoadGraphBasicInfo depend on instrumentInfo's channel type, so the two sources
            // can differ.
            InstrumentQCChannelType targetInstrumentType = this.model != null && this.model.QCSetInfo != null
                && this.model.QCSetInfo.QCInstrumentInfo != null ? (InstrumentQCChannelType)this.model.QCSetInfo.QCInstrumentInfo.InstrumentQCChannelType : InstrumentQCChannelType.None;
            // Label keys pair with the value keys set in LoadGraphBasicInfo; the QC type and
            // sample ID captions become empty when the channel type does not support them, hiding
            // those fields.
            Dictionary<string, string> labels = new Dictionary<string, string>()
            {
                //文件号
                {"IDC_STATIC_FILE_NO1", ResManager.GetStrOrId("IDS_STATIC_FILE_NO")+ colon},
                //批号
                {"IDC_STATIC_LOT_NO1", ResManager.GetStrOrId("IDS_LOT_NO")+ colon},
                //质控水平
                {"IDC_STATIC_QC_LEVEL1", ResManager.GetStrOrId("IDS_LABEL_LEVEL") + colon},
                //操作者
                {"IDC_STATIC_SETTER1", ResManager.GetStrOrId("IDS_STATIC_SETTER") + colon},
                //有效期
                {"IDC_STATIC_VALID_DATE1", ResManager.GetStrOrId("IDS_LICENCE_EXPIRYDATE")+ colon},
                //日期范围
                {"IDS_DATE_RANGE", ResManager.GetStrOrId("IDS_QC_DATE_RANGE") +colon},
                //质控类型
                {"IDC_STATIC_QC_TYPE", 
                    (!QCHelper.IsSupportQCSouce(targetInstrumentType))
                    ?string.Empty
                    :ResManager.GetStrOrId("IDS_ LJ_QC_CS") + colon},
                //血样模式
                {"IDC_STATIC_BLOOD_MODE1", ResManager.GetStrOrId("IDS_LABEL_MODE")+ colon},
                // 样本号
                {"IDC_STATIC_LJ_SAMPLE_ID",
                    !QCHelper.IsSupportQCSampleIDDisplay(targetInstrumentType)?
                    string.Empty :ResManager.GetStrOrId("IDS_ LJ_QC_ID")+ colon},
                //打印时间
                {"IDS_PRINT_TIME", ResManager.GetStrOrId("IDS_PRINT_TIME")},
                //上传analyzer
                {"IDS_PRINT_INSTRUMRNT", ResManager.GetStrOrId("IDS_SAMPLE_ANALYSIS_INSTRUMENT")+ colon},
                //仪器序列号
                {"IDS_MACHINE_SERIAL", ResManager.GetStrOrId("IDS_QC_INSTRUMENT_SERIALNO")+ colon},
            };
            // Each pair is written to the print function independently, so dictionary order has no
            // effect.
            labels.ToList().ForEach(p => fun.SetPrintData(p.Key, p.Value));
        }

        /// <summary>
        /// 加载质控图的基本信息
        /// </summary>
        /// <param name="fun"></param>
        private void LoadGraphBasicInfo(PrintFun fun)
        {
            // A missing or empty set makes the method return early; the labels from LoadLabels are
            // already set, but no values are written.
            QCLJSetModel setInfo = model.QCSetInfo == null || model.QCSetInfo.IsEmpty ? null : model.QCSetInfo;

            if (setInfo == null)
            {
                return;
            }

            // Falls back to None when instrumentInfo is null; this channel type controls the QC
            // type and sample ID values below.
            InstrumentQCChannelType targetInstrumentType = instrumentInfo == null ? InstrumentQCChannelType.None : (InstrumentQCChannelType)instrumentInfo.InstrumentQCChannelType;
            string instrumentname = string.Empty;

            if (instrumentInfo != null)
            {
                // The printed name depends on the channel type and instrument type as well as the
                // raw name; without instrument info it stays empty.
                instrumentname = QCHelper.GetPrintInstrumentName(instrumentInfo.Name, targetInstrumentType, instrumentInfo.InstrumentType);
            }

            // Dates use ToShortDateString, so the range prints as start, "---", end in the current
            // culture. The batch number uses the invariant culture, and the print time uses
            // DateTime's default ToString.
            Dictionary<string, string> dic = new Dictionary<string, string>()
            {
                //文件号
                {"PRINTID_QC_FILE_NO", setInfo.BatchNo.ToString(System.Globalization.CultureInfo.InvariantCulture)},
                //批号
                {"PRINTID_QC_LOT_NO", setInfo.QCMaterialInfo.LotNo},
                //质控水平
                {"PRINTID_QC_QC_LEVEL", QCHelper.GetLevelStr(setInfo.QCMaterialInfo.Level)},

                //操作者
                {"PRINTID_QC_SETTER", setInfo.InputPerson},
                //日期范围
                {"PRINTID_SAMPLEINFO_DATERANGE", start.ToShortDateString() + "---" + end.ToShortDateString()},
                //质控类型
                {"PRINTID_QC_TYPE", (!QCHelper.IsSupportQCSouce(targetInstrumentType))
                    ? string.Empty : instrumentInfo.InstrumentType == InstrumentType.H50 ? "/" :UIHelper.GetQCMaterialSourceStr((QCMaterialSource)setInfo.QCMaterialInfo.Source)},
                //血样模式
                {"PRINTID_QC_BLOOD_MODE", QCHelper.GetModeString(setInfo.QCCountInfo,instrumentInfo.InstrumentType)},
                //样本号 
                {"PRINTID_LJ_SAMPLE_ID", !QCHelper.IsSupportQCSampleIDDisplay(targetInstrumentType)
                    ? string.Empty : setInfo.QCUserIdentifier.SampleID},
                //打印时间
                {"PRINTID_COMMON_PRINT_TIME", DateTimeHelper.Now.ToString()},
                //上传机器标识
                {"PRINTID_COMMON_INSTRUMRNT", instrumentname},
                //仪器序列号
                {"PRINTID_MACHINE_SERIAL", this.instrumentInfo == null ? string.Empty : this.instrumentInfo.SerialNo},
            };

            dic.ToList().ForEach(p => fun.SetPrintData(p.Key, p.Value));
            // The expiry date is set after the dictionary, as a short date string in the current
            // culture.
            fun.SetPrintData("PRINTID_QC_VALID_DATE", setInfo.QCMaterialInfo.ValidDate.ToShortDateString());
        }
    }

    /// <summary>
    /// 质控图XQL报错的帮助方法
    /// </summary>
    public class QCGraphPrintHelper
    {
        #region LJQCGraphUserCtrl
        /// <summary>
        /// 获取QC图片的路径
        /// </summary>
        /// <param name="graphCtrl"></param>
        /// <param name="isSupportColor"></param>
        /// <returns></returns>
        public static string[] GetGraphicsFiles(MultiQCTrendCtrl2D graphCtrl, bool isSupportColor)
        {
            // Width and height pairs are chosen by a key formed as paper plus "-" plus graph type.
            int width = 0;
            int height = 0;
            string paper = "A4";
            string printGraphType = "0";
            // With the values above, the key is "A4-0", which selects width 7 and height 55.
            string paperPrintType = paper + "-" + printGraphType;
            //打印图片的宽高
            if (paperPrintType == "A4-1")
            {
                width = 12;
                height = 35;
            }
            else if (paperPrintType == "A4-0")
            {
                width = 7;
                height = 55;
            }
            else if (paperPrintType == "B5-1")
            {
                width = 10;
                height = 30;
            }
            else if (paperPrintType == "B5-0")
            {
                width = 6;
                height = 45;
            }
            else
            {
                width = 7;
                height = 45;
            }
            // The control writes the images into PrintHelper.PrintTempPath and returns their
            // paths; LoadData registers these same paths as temporary files.
            string[] files = graphCtrl.GetPrintDataPath(width, height, isSupportColor, PrintHelper.PrintTempPath);
            return files;
        }
        #endregion
    }
}
