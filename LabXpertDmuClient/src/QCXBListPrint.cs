/*
 * Prints X-B quality-control results as a table with one row per CD-mode blood parameter. The
 * first three columns hold name, reference value and allowed limit, followed by one column per
 * test point inside the date range. The constructor requires a batch model, fixes the template,
 * and stores the model and range in fields declared at the end of the class. LoadData turns on
 * table-head repetition, writes the header texts from the batch settings, then writes nine header
 * cells and the table body through BloodPrint. Missing settings or parameters leave parts of the
 * page empty rather than failing.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Quavito.Hematology.ClientCommonTypes;
using Quavito.Hematology.ConfigService;
using Quavito.Hematology.Utility;
using PrintPlatform.DrawObjs;
using PrintPlatform.PrintFun;

using Quavito.Hematology.Applications;
using Quavito.Hematology.CommonTypes;
namespace LabXpertDmuClient
{
    using Quavito.Hematology.LabXpertServices;
    /// <summary>
    /// Builds the X-B quality-control list printout from a batch model and a start/end range.
    /// </summary>
    public class QCXBListPrint : PrintBase
    {
        /// <summary>
        /// Only the model is checked for null. Any start and end values are accepted and used as
        /// the inclusive point filter.
        /// </summary>
        public QCXBListPrint(XBQCBatchModel srcModel, DateTime srcStart, DateTime srcEnd)
        {
            if (srcModel == null)
            {
                throw new ArgumentNullException("srcModel");
            }

            this.InstrumentCategory = InstrumentCategory.BloodCell;
            ConfigProvider.ReadConfig<Quavito.Hematology.ClientCommonTypes.EnvironmentConfig>();
            PrintTemplatePath = GenerateTemplatePath("XBQcList.xml");

            this.model = srcModel;
            this.start = srcStart;
            this.end = srcEnd;
        }

        /// <summary>
        /// 将数据加载到打印控件
        /// </summary>
        /// <param name="printFun">打印函数</param>
        /// <returns>数据是否可以打印</returns>
        protected override bool LoadData(PrintFun printFun)
        {
            // Repeat settings are applied to the print function before any table data is written.
            printFun.SetRowPageTableHeadRepeat(true);
            printFun.SetTableRepeatCells(9, 3);

            LoadSetInfo(printFun);

            LoadQCPoints(printFun);

            // Always reports success, even when settings or parameters are missing and the table
            // stays empty.
            return true;
        }

        /// <summary>
        /// 加载批基本信息
        /// </summary>
        /// <param name="printFun">消息处理接口</param>
        private void LoadSetInfo(PrintFun printFun)
        {
            // Without set info, none of the title, setter, date range or print-time texts are
            // written.
            QCXBSetModel setting = model.QCSetInfo;
            if (setting == null)
            {
                return;
            }

            string tColon = ResManager.GetStrOrId("IDS_COLON");
            printFun.SetPrintData("QC_TAB_LIST_TITLE", PrintWorker.Instance.GetReportTitle() + ResManager.GetStrOrId("IDS_PRINT_XB_QC_LIST"));
            printFun.SetPrintData("IDC_STATIC_SETTER1", ResManager.GetStrOrId("IDS_STATIC_SETTER") + tColon);
            printFun.SetPrintData("PRINTID_QC_SETTER", setting.InputPerson);
            printFun.SetPrintData("IDS_DATE_RANGE", ResManager.GetStrOrId("IDS_QC_DATE_RANGE") + tColon);
            printFun.SetPrintData("PRINTID_SAMPLEINFO_DATERANGE", start.ToShortDateString() + "---" + end.ToShortDateString());
            printFun.SetPrintData("IDS_PRINT_TIME", ResManager.GetStrOrId("IDS_PRINT_TIME"));
            printFun.SetPrintData("PRINTID_COMMON_PRINT_TIME", DateTimeHelper.Now.ToString());
        }

        /// <summary>
        /// 加载质控点
        /// </summary>
        /// <param name="printFun">消息处理接口</param>
        private void LoadQCPoints(PrintFun printFun)
        {
            QCXBSetModel setting = model.QCSetInfo;
            if (setting == null)
            {
                return;
            }

            // Nine header cells are written at indexes 0 to 8, so headIndex ends at 9. It is then
            // passed on so the per-point cells continue from there.
            int headIndex = 0;
            PrintHelper.SetPrintData(new PrintDataObj(headIndex++, string.Empty), printFun);
            PrintHelper.SetPrintData(new PrintDataObj(headIndex++, ResManager.GetStrOrId("IDS_SAMPLE_HISTORY_DATE")), printFun);
            PrintHelper.SetPrintData(new PrintDataObj(headIndex++, ResManager.GetStrOrId("IDS_TITLE_DATETIME")), printFun);
            PrintHelper.SetPrintData(new PrintDataObj(headIndex++, ResManager.GetStrOrId("IDS_QC_REFERENCE")), printFun);
            PrintHelper.SetPrintData(new PrintDataObj(headIndex++, "/"), printFun);
            PrintHelper.SetPrintData(new PrintDataObj(headIndex++, "/"), printFun);
            PrintHelper.SetPrintData(new PrintDataObj(headIndex++, ResManager.GetStrOrId("IDS_QC_LIMIT_ABS")), printFun);
            PrintHelper.SetPrintData(new PrintDataObj(headIndex++, "/"), printFun);
            PrintHelper.SetPrintData(new PrintDataObj(headIndex++, "/"), printFun);

            BloodPrint(setting, headIndex, printFun);
        }

        private void BloodPrint(QCXBSetModel setting, int headIndex, PrintFun printFun)
        {
            int row = 0;
            // The parameters are those displayed for the blood-routine channel in CD mode, put in
            // sequence by GetSequenceQCParams. This order fixes the row order for both the limits
            // and the results.
            var cdParamsDict = ClientServiceOP.Instance.QCManagementService.GetQCDisplayParams(InstrumentQCChannelType.BloodRoutine, new string[] { DictionaryServiceOP.AnalyzeModeWords.CD });
            var cdParams = cdParamsDict == null ? null : QCHelper.GetSequenceQCParams(cdParamsDict);
            SampleFormattingSpecification tableFormat = QCTableHelper.GetSampleFormattingSpecification();

            // When no parameter list is available, the table body stays empty while the header
            // cells remain.
            if (cdParams == null)
            {
                return;
            }

            // Null RefLimits is replaced by an empty array, so every row prints blank reference
            // and limit cells.
            IList<QCParamRefLimit> refLimits = setting.RefLimits == null ? new QCParamRefLimit[] { } : setting.RefLimits;
            foreach (var item in cdParams)
            {
                var strRef = string.Empty;
                var strRange = string.Empty;
                // Only the first limit whose ParamName matches is used.
                var refLimit = refLimits.FirstOrDefault(p => p.ParamName == item);
                if (refLimit != null)
                {
                    // The format depends on parameter name and unit. If it is empty, the values
                    // fall back to default ToString.
                    var format = ParamResultHelper.GetResultFormat(refLimit.ParamName, refLimit.Unit, 0);
                    strRef = refLimit.RefValue == null ? string.Empty : (!string.IsNullOrEmpty(format) ? refLimit.RefValue.Value.ToString(format, CultureInfo.CurrentCulture) : refLimit.RefValue.Value.ToString());
                    strRange = refLimit.Limit == null ? string.Empty : (!string.IsNullOrEmpty(format) ? refLimit.Limit.Value.ToString(format, CultureInfo.CurrentCulture) : refLimit.Limit.Value.ToString());
                }
                // Each parameter fills columns 0 to 2 of its own row, in cdParams order.
                PrintHelper.SetPrintData(new PrintDataObj(row, 0, DataDictionary.GetParamName(item)), printFun);   //检测项目
                PrintHelper.SetPrintData(new PrintDataObj(row, 1, strRef), printFun);   //参考值
                PrintHelper.SetPrintData(new PrintDataObj(row, 2, strRange), printFun); //允许范围
                row++;
            }

            // Point columns start at 3, after the three fixed columns. The printed sequence number
            // is tableRow - 2, so the first kept point shows "1" and the third shows "3" (column
            // 5).
            int tableRow = 3;
            // Only the test points of the first channel entry are listed.
            QCPointInfo[] points = model.ChannelInfo[0].TestPoints.ToArray();
            foreach (QCPointInfo p in points)
            {
                // Both bounds are inclusive. A skipped point uses no column and no sequence
                // number.
                if (p.Time < start || p.Time > end)
                {
                    continue;
                }

                // Sequence number, date and time go to consecutive indexed cells starting at 9,
                // separate from the row/column grid.
                PrintHelper.SetPrintData(new PrintDataObj(headIndex++, (tableRow - 2).ToString()), printFun);
                PrintHelper.SetPrintData(new PrintDataObj(headIndex++, p.Time.ToShortDateString()), printFun);
                PrintHelper.SetPrintData(new PrintDataObj(headIndex++, p.Time.ToShortTimeString()), printFun);

                // The row is reset for each point so its results line up with the parameter rows
                // written above.
                row = 0;
                foreach (var mode in cdParams)
                {
                    var strValue = string.Empty;
                    var paramResult = p.ParamResults.FirstOrDefault((par) => par.Name == mode);
                    // A parameter without a result still writes an empty cell, which keeps later
                    // rows in place.
                    if (paramResult != null)
                    {
                        HighLowAlaram tHighLow = HighLowAlaram.None;
                        // The value is formatted with the sample formatting spec and the batch
                        // limits, then passed through FormatQCResultStr.
                        strValue = ParamResultHelper.GetDispValue(tableFormat, refLimits, paramResult, out tHighLow);
                        strValue = QCHelper.FormatQCResultStr(strValue, false);                        
                    }

                    PrintHelper.SetPrintData(new PrintDataObj(row, tableRow, strValue), printFun);
                    row++;  //一个质控点的所有检验模式的质控结果在同一列
                }
                tableRow++;
            }
        }

        private XBQCBatchModel model;

        private DateTime start;

        private DateTime end;
    }
}
