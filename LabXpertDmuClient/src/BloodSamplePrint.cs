/*
 * Fills the named fields of a PrintFun for five report kinds, each a SamplePrint subclass: whole
 * blood, body fluid, glycated haemoglobin (A1c) and a custom parameter report. The blood and body
 * fluid reports take their template path from the first name that GenerateTemplateNames returns.
 * The A1c and custom reports pick a fixed XML template from the blood report paper setting. Every
 * LoadReportLable override lets the base fill the common header first, then sets the title and
 * project-type fields. For A1c, LoadParamReasultAndGraphic writes the parameter results and then
 * renders the chromatogram to a temporary bitmap and fills the peak table.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.IO;
using System.Globalization;
using Quavito.Hematology.CustomControls;
using Quavito.Hematology.Utility;
using PrintPlatform.PrintFun;
using PrintPlatform.DrawObjs;
using System.Drawing;
using Quavito.Hematology.ClientCommonTypes;

using Quavito.Hematology.CommonTypes;
using Quavito.Hematology.Applications;
namespace LabXpertDmuClient
{
    using Quavito.Hematology.LabXpertServices;
    /// <summary>
    /// 全血报告单数据加载
    /// </summary>
    public class BloodSamplePrint : SamplePrint
    {
        public BloodSamplePrint(SampleModelDto sample, ReportType reportType)
            : base(sample, reportType)
        {
            // Only the first template name becomes the path. When the list is null or empty, this
            // constructor leaves PrintTemplatePath unset.
            this.PrintTemplateNames = GenerateTemplateNames();
            if (this.PrintTemplateNames != null && this.PrintTemplateNames.Count() > 0)
            {
                this.PrintTemplatePath = GenerateTemplatePath(PrintTemplateNames[0]);
            }
        }

        public override void LoadReportLable(PrintFun printFun)
        {
            // The base fills the shared header fields before the report-specific title and project
            // type are written.
            base.LoadReportLable(printFun);
            // The title comes from the print settings for the current test's instrument type, so
            // sample.CurrentTest and its AnalyseInfo must be non-null here.
            string title = ClientServiceOP.Instance.PrintManagementService.GetPrintDetails(sample.CurrentTest.AnalyseInfo.InstrumentType).BloodPrintTemplateParamInfo.PrintTitle;
            printFun.SetPrintData("PRINTID_COMMON_TITLE", title);
            printFun.SetPrintData("IDS_SAMPLE_PROJECT_TYPE", ResManager.GetStrOrId("IDS_PRINT_GENERALBLOOD_TITLE"));
        }
    }

    /// <summary>
    /// 体液报告单数据加载
    /// </summary>
    public class BodySamplePrint : SamplePrint
    {
        public BodySamplePrint(SampleModelDto sample, ReportType reportType)
            : base(sample, reportType)
        {
            this.PrintTemplateNames = GenerateTemplateNames();
            if (this.PrintTemplateNames != null && this.PrintTemplateNames.Count() > 0)
            {
                this.PrintTemplatePath = GenerateTemplatePath(PrintTemplateNames[0]);
            }
        }

        public override void LoadReportLable(PrintFun printFun)
        {
            base.LoadReportLable(printFun);
            // Same as the blood report, but the title is read from the body fluid template
            // parameters.
            printFun.SetPrintData("PRINTID_COMMON_TITLE", ClientServiceOP.Instance.PrintManagementService.GetPrintDetails(sample.CurrentTest.AnalyseInfo.InstrumentType).BodyPrintTemplateParamInfo.PrintTitle);
            printFun.SetPrintData("IDS_SAMPLE_PROJECT_TYPE", ResManager.GetStrOrId("IDS_PRINT_BODYFLUID_TITLE"));
        }

        /// <summary>
        /// Writes empty strings into the specialist tip and rule record fields, so this report
        /// prints neither.
        /// </summary>
        protected override void LoadSpecialPromptAndRuleRecord(PrintFun printFun)
        {
            printFun.SetPrintData("PRINTID_SPECIALIST_TIP", string.Empty);
            printFun.SetPrintData("PRINTID_RULE_RECORD", string.Empty);
        }

        /// <summary>
        /// Labels the four scatter slots 1 to 4 in a fixed order.
        /// </summary>
        protected override void LoadScatterColorLump(PrintFun printFun)
        {
            // nIdx is post-incremented, so the four calls use indexes 1, 2, 3 and 4 under the same
            // field key.
            int nIdx = 1;

            printFun.SetPrintData(nIdx++, "PRINTID_GRAPH_SCATTER_Diff", ResManager.GetStrOrId("IDS_PARAM_FULLNAME_MM"));
            printFun.SetPrintData(nIdx++, "PRINTID_GRAPH_SCATTER_Diff", ResManager.GetStrOrId("IDS_PARAM_FULLNAME_PMN"));
            printFun.SetPrintData(nIdx++, "PRINTID_GRAPH_SCATTER_Diff", ResManager.GetStrOrId("IDS_PARAM_FULLNAME_HFBF"));
            printFun.SetPrintData(nIdx++, "PRINTID_GRAPH_SCATTER_Diff", ResManager.GetStrOrId("IDS_PARAM_FULLNAME_BASO"));
        }
    }

    /// <summary>
    /// 糖化血红蛋白打印
    /// </summary>
    public class A1cReportPrint : SamplePrint
    {
        public A1cReportPrint(SampleModelDto sample, ReportType reportType)
            : base(sample, reportType)
        {
            // The template is chosen from the blood report paper setting as it stands at
            // construction, not from GenerateTemplateNames.
            PrintTemplatePath = GenerateTemplatePath(GetTemplateName(PrintWorker.Instance.BloodReportPaper));
        }

        public override void LoadReportLable(PrintFun printFun)
        {
            //数据头部
            base.LoadReportLable(printFun);
            //标题
            printFun.SetPrintData("PRINTID_COMMON_TITLE", PrintWorker.Instance.GetReportTitle() + ResManager.GetStrOrId("IDS_REPORT_HBA1C_TITLE"));
            printFun.SetPrintData("IDS_SAMPLE_PROJECT_TYPE", ResManager.GetStrOrId("IDS_PRINT_A1C_TITLE"));
        }

        /// <summary>
        /// Parameter results are loaded first and the chromatogram graphics second; the base
        /// implementation is not called.
        /// </summary>
        public override void LoadParamReasultAndGraphic(PrintFun printFun)
        {
            LoadParamResult(printFun);
            LoadGraphicInfo(printFun);
        }

        protected override void LoadSpecialPromptAndRuleRecord(PrintFun printFun)
        {

            printFun.SetPrintData("PRINTID_SPECIALIST_TIP", string.Empty);
            printFun.SetPrintData("PRINTID_RULE_RECORD", string.Empty);
        }

        /// <summary>
        /// 参数结果
        /// </summary>
        /// <param name="printFun"></param>
        private void LoadParamResult(PrintFun printFun)
        {
            // When no test matches this report type, or the test has no parameters, no parameter
            // result is written.
            TestModel test = sample.GetReportCurrentTest(reportType);
            // Stays None when the test carries no AnalyseInfo.
            InstrumentType instrumentType = InstrumentType.None;
            if (null != test && null != test.Parameters)
            {
                List<ParamModel> printParameters = GerPrintParamModels(test, reportType, sample.SampleInfo.ItemType);

                if (null != test.AnalyseInfo)
                {
                    instrumentType = test.AnalyseInfo.InstrumentType;
                }

                // All selected parameters go on page 1 with filtering off. The count is the list
                // size, or 0 when GerPrintParamModels returned null.
                SamplePrint.LoadParamResultPerPage(printFun, instrumentType, printParameters, 1, false, (null != printParameters) ? printParameters.Count : 0);
            }
        }   

        /// <summary>
        /// 色谱图
        /// </summary>
        /// <param name="printFun"></param>
        /// <param name="chromaGram"></param>
        private void LoadChromatogram(PrintFun printFun, Chromatogram chromaGram)
        {
            // With no chromatogram or no peak list, neither the image nor the total area field is
            // set.
            if (null == chromaGram || null == chromaGram.Peaks)
            {
                return;
            }


            List<ChromatoPeakData> peaks = new List<ChromatoPeakData>();
            foreach (ChromatoPeak item in chromaGram.Peaks)
            {
                // The peak type is cast to the service enum and mapped through UIHelper; the times
                // and areas are copied unchanged.
                peaks.Add(new ChromatoPeakData(UIHelper.GetChromatoPeakType((Quavito.Hematology.LabXpertServices.ChromatoPeakType)item.Type), item.RTime, item.Area,
                    item.AreaPercent, item.StartTime, item.EndTime));
            }

            // A null wave or baseline becomes an empty list, so ChromatogramData always receives
            // two lists.
            List<float> wave = (null == chromaGram.Wave) ? new List<float>() : new List<float>(chromaGram.Wave);
            List<float> baseLine = (null == chromaGram.BaseLine) ? new List<float>() : new List<float>(chromaGram.BaseLine);
            ChromatogramData chromaData = new ChromatogramData(chromaGram.MaxAxisX, chromaGram.MaxAxisY, wave,
                        baseLine, chromaGram.TotalArea, peaks);

            

            string tempPath = PrintHelper.PrintTempPath;
            string dateTime = BuildDateTimeString(DateTimeHelper.Now);

            // The control is created only to render the bitmap and is disposed when the block
            // ends.
            using (ChromatoGraphCtrl2D chromatoGraphCtrl = new ChromatoGraphCtrl2D())
	        {     
                //色谱位图
                chromatoGraphCtrl.Size = new Size(300,150);
                using (Image chromatoImage = chromatoGraphCtrl.GetImage(chromaData))
                {
                    if (null != chromatoImage)
                    {
                        // The file name is a timestamp string followed by "a1c.bmp", saved in the
                        // print temp folder.
                        string chromatoImagePath = Path.Combine(tempPath, dateTime+"a1c.bmp");
                        chromatoImage.Save(chromatoImagePath);
                        // Registers the file in the base class's temporary picture list.
                        this.AddTmpPicFile(chromatoImagePath);
                        // The print data receives the file path, not the Image; the bitmap file
                        // stays on disk after the Image is disposed.
                        printFun.SetPrintData("PRINTID_COMMON_IMAGE", chromatoImagePath);

                        //面积总和
                        string totalArea = UIHelper.GetChromaPeekValueFormatStr(chromaGram.TotalArea, @"F2");
                        // The total area is formatted to two decimals and inserted into the
                        // localized text. It is set only when an image was produced.
                        printFun.SetPrintData("IDS_CHROMA_TOTALAREA", string.Format(ResManager.GetStrOrId("IDS_REPORT_TOTAL_AREA"), totalArea));
                    }
                }
            }
        }

        /// <summary>
        /// 色谱表
        /// </summary>
        /// <param name="printFun"></param>
        /// <param name="peaks"></param>
        private void LoadChromaGramPeeks(PrintFun printFun, ChromatoPeak[] peaks)
        {
            // These single labels are set separately from the table header built below.
            printFun.SetPrintData("IDS_CHROMA_NAME", ResManager.GetStrOrId("IDS_REPORT_CHROMATOPEAK"));
            printFun.SetPrintData("IDS_CHROMA_KEEPTIME", ResManager.GetStrOrId("IDS_REPORT_KEEPTIME"));
            printFun.SetPrintData("IDS_CHROMA_AREA", ResManager.GetStrOrId("IDS_REPORT_AREA"));
            printFun.SetPrintData("IDS_CHROMA_PER", ResManager.GetStrOrId("IDS_TITLE_PERCENT"));

            // Each header cell key matches a data cell key in the rows below. The rows also carry
            // a ChromaSeq cell, which has no header entry.
            TableRowData headerData = new TableRowData();
            headerData.AddCellData(new TableCellData(@"ChromaName", ResManager.GetStrOrId("IDS_REPORT_CHROMATOPEAK")));
            headerData.AddCellData(new TableCellData(@"ChromaTime", ResManager.GetStrOrId("IDS_REPORT_KEEPTIME")));
            headerData.AddCellData(new TableCellData(@"ChromaArea", ResManager.GetStrOrId("IDS_REPORT_AREA")));
            headerData.AddCellData(new TableCellData(@"ChromaPercent", ResManager.GetStrOrId("IDS_TITLE_PERCENT")));
            // The header and the rows are both keyed by typeof(A1cChromaTable), which ties them to
            // the same table in the template.
            printFun.SetTableHeaderData(typeof(A1cChromaTable), headerData);

            // Pre-increment numbers the peaks from 1: the first peak gets "1", the second "2",
            // formatted with the invariant culture.
            int nSeq = 0;
            foreach (ChromatoPeak item in peaks)
            {
                TableRowData dataRow = new TableRowData();
                string strSeq = (++nSeq).ToString(CultureInfo.InvariantCulture);
                // Each value is written both as a plain print field and as a cell of the current
                // row.
                printFun.SetPrintData("PRINT_CHROMA_SEQ", strSeq);
                dataRow.AddCellData(new TableCellData(@"ChromaSeq", strSeq));

                string strName = UIHelper.GetChromaPeakName((Quavito.Hematology.LabXpertServices.ChromatoPeakType)item.Type);
                printFun.SetPrintData("PRINT_CHROMA_NAME", strName);
                dataRow.AddCellData(new TableCellData(@"ChromaName", strName));

                // The retention time and the area percent use one decimal; the area uses two.
                string strRTime =  UIHelper.GetChromaPeekValueFormatStr(item.RTime,@"F1");
                printFun.SetPrintData("PRINT_CHROMA_KEEPTIME", strRTime);
                dataRow.AddCellData(new TableCellData(@"ChromaTime", strRTime));

                string strArea = UIHelper.GetChromaPeekValueFormatStr(item.Area, @"F2");
                printFun.SetPrintData("PRINT_CHROMA_AREA", strArea);
                dataRow.AddCellData(new TableCellData(@"ChromaArea", strArea));

                string strAreaPercent = UIHelper.GetChromaPeekValueFormatStr(item.AreaPercent, @"F1");
                printFun.SetPrintData("PRINT_CHROMA_PER", strAreaPercent);
                dataRow.AddCellData(new TableCellData(@"ChromaPercent", strAreaPercent));

                // Rows are appended in the order of the chromatogram's peak list.
                printFun.AddTableRowData(typeof(A1cChromaTable), dataRow);

            }
        }

        /// <summary>
        /// 测试图像信息
        /// </summary>
        /// <param name="printFun"></param>
        private void LoadGraphicInfo(PrintFun printFun)
        {
            TestModel test = sample.GetReportCurrentTest(reportType);
            if (null == test)
            {
                return;
            }
            GraphData graphData = (null == test) ? null : test.GraphData;
            Chromatogram chromaGram = (null == graphData) ? null : graphData.Chromato;
            if (null == chromaGram)
            {
                return;
            }

            // The image and the table both need peaks; the list is copied to an array for
            // LoadChromaGramPeeks.
            if (null != chromaGram.Peaks)
            {
                LoadChromatogram(printFun, chromaGram);
                LoadChromaGramPeeks(printFun, chromaGram.Peaks.ToArray());
            }
        }

        /// <summary>
        /// Any paper other than A4 falls back to the A4 template.
        /// </summary>
        private static string GetTemplateName(PrintPaper reportpaper)
        {
            switch (reportpaper)
            {
                case PrintPaper.A4:
                    return "A4_A1cGraph.xml";
                    
                default:
                    return "A4_A1cGraph.xml";
            }
        }
    }

    /// <summary>
    /// Custom parameter report. It is always built with ReportType.BloodRoutine.
    /// </summary>
    public class CustomParamReportPrint : SamplePrint
    {
        public CustomParamReportPrint(SampleModelDto sample)
            : base(sample, ReportType.BloodRoutine)
        {
            // On non-A4 paper, GetReportTemplate returns an empty name and GenerateTemplatePath is
            // called with it.
            PrintTemplatePath = GenerateTemplatePath(this.GetReportTemplate());
        }

        public override void LoadReportLable(PrintFun printFun)
        {
            //数据头部
            base.LoadReportLable(printFun);
            //标题
            printFun.SetPrintData("PRINTID_COMMON_TITLE", PrintWorker.Instance.GetReportTitle() + ResManager.GetStrOrId("IDS_REPORT_CUSTOMPARAM_TITLE"));
            printFun.SetPrintData("IDS_SAMPLE_PROJECT_TYPE", ResManager.GetStrOrId("IDS_PRINT_GENERALBLOOD_TITLE"));
        }

        public override void LoadParamReasultAndGraphic(PrintFun printFun)
        {
            // filter is true only when partial audit is supported and the sample is neither
            // audited nor reported. For example, with partial audit on and an unaudited sample,
            // the results are filtered.
            bool filter = DisplayConfigHelper.Instance.IsSupportPartialAudit && !this.sample.IsAuditedOrReported();
            int primaryPage = 1;

            // The custom results are printed with no instrument type, starting on page 1. The
            // count is taken with Count(), or 0 when the result is null.
            SamplePrint.LoadParamResultPerPage(printFun,
                   InstrumentType.None,
                   this.sample.CustomParamResult,
                   primaryPage, filter, (null != this.sample.CustomParamResult) ? this.sample.CustomParamResult.Count() : 0);

        }

        protected override void LoadSpecialPromptAndRuleRecord(PrintFun printFun)
        {

            printFun.SetPrintData("PRINTID_SPECIALIST_TIP", string.Empty);
            printFun.SetPrintData("PRINTID_RULE_RECORD", string.Empty);
        }

        /// <summary>
        /// Any paper other than A4 yields string.Empty as the template name.
        /// </summary>
        private string GetReportTemplate()
        {
            switch (PrintWorker.Instance.BloodReportPaper)
            {
                case PrintPaper.A4:
                    return "A4_CustomParam.xml";
                default:
                    return string.Empty;
            }
        }
    }

}
