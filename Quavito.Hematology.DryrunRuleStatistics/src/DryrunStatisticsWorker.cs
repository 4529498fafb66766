/*
 * Runs the dry-run statistics on a BackgroundWorker thread. It loads the whole micro-check CSV,
 * then streams the dry-run CSV line by line, keeping its two header lines plus only the rows whose
 * sample ID is in the micro-check data. Both tables go to SampleResultStatistic, which writes a
 * header, a result per micro-check sample and a final summary. Progress and failures are sent
 * through ReportProgress with -1 as the percentage and the text as user state, so
 * WorkerReportsProgress must be true.
 */
using Quavito.Hematology.Logger;
using Quavito.Hematology.Utility;
using System;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Text;

namespace Quavito.Hematology.DryrunRuleStatistics
{
    class DryrunStatisticsWorker : BackgroundWorker
    {
        /// <summary>
        /// Assigned during the work and left in this public field after it ends.
        /// </summary>
        public SampleResultStatistic sampleResultStatistic;
        private string dryRunCsvPath = string.Empty;
        private string microCheckCsvPath = string.Empty;

        public DryrunStatisticsWorker(string dryRunCsvPath, string microCheckCsvPath)
        {
            this.dryRunCsvPath = dryRunCsvPath;
            this.microCheckCsvPath = microCheckCsvPath;
        }

        protected override void OnDoWork(DoWorkEventArgs e)
        {
            // The base call raises the DoWork event, so any subscribed handlers run before the
            // work below.
            base.OnDoWork(e);
            DataTable microCheckDt = null;
            bool readSuccess = CsvFileOperateHelper.CsvToDatatable(this.microCheckCsvPath, out microCheckDt);//将微镜检结果从csv文件读到datatable中
            if (false == readSuccess)    //读取csv文件失败    
            {
                ReportProgress(-1, ResManager.GetStrOrId("IDS_RULE_STAT_READ_MICRO_RESULT_FAILED"));
                return;
            }
            // Receives the two dry-run header lines as rows 0 and 1, then only the matching data
            // rows.
            DataTable dryrunDt = new DataTable(); //不要将所有的数据都读进来，这样做是为了节省内存，只根据SampleID筛选相应的数据会好，防止内存溢出
            using (var stream = CsvFileOperateHelper.GetStreamFromFile(dryRunCsvPath)) //以流的方式读该取文件
            {
                using (var sr = new StreamReader(stream, Encoding.Default))
                {
                    int rowIndex = 0;
                    int dryRunSampleIdIndex = -1;
                    // Cancellation is checked before each line. Stopping here still goes on to
                    // create the statistic object and write its header below.
                    while (!sr.EndOfStream && (!this.CancellationPending)) //检测到暂定，立刻停止
                    {
                        if (rowIndex < 2)
                        {
                            var dataLine = CsvFileOperateHelper.ReadCompletedLine(sr); //先将前两行读取下来（不做判断）
                            var dataList = CsvFileOperateHelper.SplitCsvData(dataLine);//切割csv文件中的数据存储到List<string>中
                            var result = CsvFileOperateHelper.CreateDataTableByCsv(dataList, dryrunDt);//一个dataline创建为一个DataTable Row
                            if (!result)
                            {
                                ReportProgress(-1, ResManager.GetStrOrId("IDS_RULE_STAT_READ_DEBUG_DATA_FAILED"));
                                return;
                            }
                            if (rowIndex == 1)  //读到第二行，即读到microCheckSample中的行 
                            {
                                // Stays -1 when the second line has no sample ID header;
                                // FilterDryRunCsvToDt then returns false, and the work ends with a
                                // failure message.
                                dryRunSampleIdIndex = Array.IndexOf(dryrunDt.Rows[1].ItemArray, ResManager.GetStrOrId("IDS_TITLE_SAMPLEID"));//将dry run csv第二行中与sampleId匹配的数据下标保存下来，一遍遍历时使用
                            }
                            rowIndex++;
                        }
                        else   //检查当前行的sampleID是否存在，若存在，则保存到dryrunDt中，否则跳过
                        {
                            // Relies on row 1 of the micro-check table holding its headers; the
                            // lookup repeats for every dry-run line with the same result.
                            int sampleIdIndex = Array.IndexOf(microCheckDt.Rows[1].ItemArray, ResManager.GetStrOrId("IDS_TITLE_SAMPLEID"));
                            if (sampleIdIndex < 0)
                            {
                                ReportProgress(-1, ResManager.GetStrOrId("IDS_RULE_STAT_READ_DEBUG_DATA_FAILED"));
                                return;
                            }
                            var result = CsvFileOperateHelper.FilterDryRunCsvToDt(sr, dryrunDt, microCheckDt, dryRunSampleIdIndex, sampleIdIndex);
                            if (!result)
                            {
                                ReportProgress(-1, ResManager.GetStrOrId("IDS_RULE_STAT_READ_DEBUG_DATA_FAILED"));
                                return;
                            }
                            // rowIndex counts logical lines consumed, so the third line reports 1.
                            ReportProgress(-1, string.Format(ResManager.GetStrOrId("IDS_RULE_STAT_SAMPLE_FILTE_STEP"), rowIndex - 1));
                            rowIndex++;
                        }
                    }
                }
            }

            sampleResultStatistic = new SampleResultStatistic(dryrunDt, microCheckDt); //其他的SampleResultStatistic方法是对上一步筛选得到的结果进行统计
            int failedCount = 0;
            //写文件头
            sampleResultStatistic.WriteCombineDataHeader();

            //加入样本的数据，判断并写出SampleID结果情况             
            for (int i = microCheckDt.Rows.Count, rowIndex = 2; rowIndex < i && !CancellationPending; rowIndex++)
            {
                // Micro-check rows from index 2 are the samples; a failed sample is logged and
                // counted, and the loop goes on.
                var result = sampleResultStatistic.WriteCombinedStatisticsResults(rowIndex);
                if (!result)
                {
                    GenericLogger<TraceLogger>.RecordInfo(string.Format("Statistics Failed,Failed Sample Index:{0}", rowIndex));
                    failedCount++;
                }
                ReportProgress(-1, string.Format(ResManager.GetStrOrId("IDS_RULE_STAT_DATA_PROCESSING") + Environment.NewLine + ResManager.GetStrOrId("IDS_RULE_STAT_DATA_PROCESS_PERCENTAGE"), rowIndex - 1, sampleResultStatistic.MicroSampleAmount));
            }
            GenericLogger<TraceLogger>.RecordInfo(string.Format("Counts of Filed Statistical Samples:{0}", failedCount)); //若出现失败，应针对相应数据做多少统计
            // The summary is written only if the work was not cancelled.
            if (!CancellationPending)
            {
               sampleResultStatistic.WriteStatisticResult();
            }
        }
    }
}
