/*
 * Prints the X-B quality-control trend graph for one batch over a given date range. The
 * constructor rejects a missing batch model or graph control, fixes the template, and stores the
 * model, start, end and control. LoadData exports the graph images through QCGraphPrintHelper and
 * stops if nothing comes back. It then fills labels, the setter, date range and print time, hands
 * the files to AddTmpPicFile, and writes one image slot per file. A load that did not complete is
 * logged in the finally block.
 */
using System;
using Quavito.Hematology.CustomControls;
using Quavito.Hematology.Logger;
using Quavito.Hematology.Utility;
using PrintPlatform.DrawObjs;
using PrintPlatform.PrintFun;
using System.Linq;

using Quavito.Hematology.Applications;
namespace LabXpertDmuClient
{
    using Quavito.Hematology.LabXpertServices;
    /// <summary>
    /// X-B质控图曲线图打印
    /// </summary>
    public class QCXBGraphPrint : PrintBase
    {
        /// <summary>
        /// X-B质控批数据模型
        /// </summary>
        private XBQCBatchModel model;

        /// <summary>
        /// X-B质控开始时间
        /// </summary>
        private DateTime start;

        /// <summary>
        /// X-B质控结束时间
        /// </summary>
        private DateTime end;

        /// <summary>
        /// X-B质控曲线视图
        /// </summary>
        private MultiQCTrendCtrl2D graphCtrl;

        /// <summary>
        /// 构造方法
        /// </summary>
        /// <param name="srcModel">X-B质控批数据</param>
        /// <param name="srcStart">X-B质控开始时间</param>
        /// <param name="srcEnd">X-B质控结束时间</param>
        /// <param name="srcGraphCtrl">X-B质控曲线视图</param>
        public QCXBGraphPrint(XBQCBatchModel srcModel, DateTime srcStart, DateTime srcEnd, MultiQCTrendCtrl2D srcGraphCtrl)
        {
            if (srcModel == null)
            {
                throw new ArgumentNullException("srcModel");
            }
            if (srcGraphCtrl == null)
            {
                throw new ArgumentNullException("srcGraphCtrl");
            }

            // The category is always BloodCell. The template file is fixed and does not depend on the
            // paper setting.
            this.InstrumentCategory = InstrumentCategory.BloodCell;

            PrintTemplatePath = GenerateTemplatePath("XBQcGraph.xml");

            this.model = srcModel;
            this.start = srcStart;
            this.end = srcEnd;
            this.graphCtrl = srcGraphCtrl;
        }

        /// <summary>
        /// 执行数据加载到打印控件
        /// </summary>
        /// <param name="printFun">打印工具引用</param>
        /// <returns>数据是否可以打印</returns>
        protected override bool LoadData(PrintFun printFun)
        {
            string[] files = null;
            int filesCount = 0;
            bool isSuccess = false;
            try
            {
                bool needColor = printFun.IsSupportsColor();

                #region 数据加载

                // 图片数据
                files = QCGraphPrintHelper.GetGraphicsFiles(graphCtrl, needColor);
                // The count is taken before the check so the failure log can show it.
                filesCount = files == null ? 0 : files.Length;
                // Only a null result stops printing. An empty array continues and simply writes no
                // image slots.
                if (files == null)
                {
                    return false;
                }

                // 标签
                LoadLabels(printFun);

                // 基本数据
                LoadGraphBasicInfo(printFun);

                // 图例
                AddTmpPicFile(files);

                // Each file becomes one PRINTID_IMAGE_QC entry, in the order the helper returned
                // them.
                for (int i = 0; i < filesCount; i++)
                {
                    PrintHelper.SetPrintData(new PrintDataObj("PRINTID_IMAGE_QC", files[i]), printFun);
                }

                #endregion

                isSuccess = true;

                return true;
            }
            finally
            {
                // Logs only when isSuccess is still false, whether from the early return or an
                // exception. The exception itself is not caught.
                GenericLogger<TraceLogger>.RecordInfoIf(
                    !isSuccess,
                    "QCXBGraphPrint.LoadData:fail, printFun is {0}, files is {1}, filesCount is {2}, isSuccess is {3}.",
                    printFun,
                    files,
                    filesCount,
                    isSuccess);
            }
        }

        /// <summary>
        /// 加载模板标签
        /// </summary>
        /// <param name="fun">打印函数</param>
        private void LoadLabels(PrintFun fun)
        {
            string tColon = ResManager.GetStrOrId("IDS_COLON");
            // Label texts are written regardless of the batch settings, so they appear even when
            // LoadGraphBasicInfo writes no values.
            var v = CollectionAdditory.CreateDictionary<string, string>(
                "QC_CURVE_TITLE", PrintWorker.Instance.GetReportTitle() + ResManager.GetStrOrId("IDS_PRINT_XB_QC_GRAPH"),
                "IDC_STATIC_SETTER1", ResManager.GetStrOrId("IDS_STATIC_SETTER") + tColon,
                "IDS_DATE_RANGE", ResManager.GetStrOrId("IDS_QC_DATE_RANGE") + tColon,
                "IDS_PRINT_TIME", ResManager.GetStrOrId("IDS_PRINT_TIME"));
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
            // An empty set is treated the same as a missing one. In both cases no value slots are
            // filled.
            QCXBSetModel xb = model.QCSetInfo == null || model.QCSetInfo.IsEmpty ? null : model.QCSetInfo;
            if (xb == null)
            {
                return;
            }

            // Start and end are printed as given, in the current culture's short date format and
            // joined by "---". Their order is not checked.
            var v = CollectionAdditory.CreateDictionary<string, string>(
                "PRINTID_QC_SETTER", xb.InputPerson,
                "PRINTID_SAMPLEINFO_DATERANGE", start.ToShortDateString() + "---" + end.ToShortDateString(),
                "PRINTID_COMMON_PRINT_TIME", DateTimeHelper.Now.ToString());
            v.ToList().ForEach(p =>
                {
                    fun.SetPrintData(p.Key, p.Value);
                });
        }
    }
}
