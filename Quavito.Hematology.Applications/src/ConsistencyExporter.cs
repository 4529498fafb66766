/*
 * Builds consistency comparison results as CSV text: two header rows, then one row per sample. For
 * each parameter, a block of columns holds a reference value (the mean or the target instrument's
 * result), then each compared instrument's result, then its deviation. Header and data rows are
 * written into separate memory streams, read back as strings and joined. The helpers write an
 * empty field whenever data is missing, so every row keeps the column layout of the header.
 */
using Quavito.Hematology.CommonTypes;
using Quavito.Hematology.Logger;
using Quavito.Hematology.Utility;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;

namespace Quavito.Hematology.Applications
{
    internal class ConsistencyExporter
    {
        /// <summary>
        /// The same UTF-16 encoding is handed to every writer and reader, so the text read back
        /// matches what was written.
        /// </summary>
        private static readonly Encoding ExportEncoding = Encoding.Unicode;
        private const int ExportBufferSize = 1024;
        private const string DeviationPercentFmt = "F2";

        /// <summary>
        /// Returns an empty string, with no header, when samples, parameters or instruments are
        /// null or empty.
        /// </summary>
        public static string ExportResults(List<ConsistencySampleDto> samples,
            List<string> parameters, TargetValueType targetType,
            List<ConsistencyGroupInstrumentInfo> ivdInfos,
            Dictionary<string, UnitConvertInfo> curUnitConvInfo)
        {
            if (samples == null || samples.Count <= 0)
            {
                return string.Empty;
            }
            if (parameters == null || parameters.Count <= 0)
            {
                return string.Empty;
            }
            if (ivdInfos == null || ivdInfos.Count <= 0)
            {
                return string.Empty;
            }

            List<string> exportList = new List<string>();
            int instrumentCount = ivdInfos.Count;
            // The first instrument flagged as target, or null when none is. Its name heads the
            // reference column when the reference is not the mean.
            var targetIvdInfo = ivdInfos.FirstOrDefault((p) => p.IsTargetIvd);
            using (var contentStream = new MemoryStream())  // encoding will leave an empty bom at the head
            {
                // The writer is created with leaveOpen true, so the stream stays usable for
                // ReadText while and after the writer is disposed.
                using (StreamWriter headerWriter = new StreamWriter(contentStream, ExportEncoding, ExportBufferSize, true))
                {
                    // export header to string
                    ExportParamFixedHeader(headerWriter);
                    parameters.ForEach((p) => ExportParameterHeader(headerWriter, p, targetType, instrumentCount));
                    CsvFileWriter.WriteLineEnd(headerWriter);
                    ExportSampleIDAndAnalyzeTimeHeader(headerWriter);
                    // The lambda ignores the parameter, so the same instrument header block is
                    // repeated once under each parameter name.
                    parameters.ForEach((p) => ExportInstrumentsHeader(headerWriter, targetType, targetIvdInfo, ivdInfos));
                    CsvFileWriter.WriteLineEnd(headerWriter);
                    // Flushing first moves the buffered characters into the stream before ReadText
                    // rewinds it to read them.
                    headerWriter.Flush();
                    exportList.Add(ReadText(contentStream));

                    using (var resultsStream = new MemoryStream())
                    {
                        using (StreamWriter resultsWriter = new StreamWriter(resultsStream, ExportEncoding, ExportBufferSize, true))
                        {
                            foreach (var sample in samples)
                            {
                                ExportSampleIDAndAnalyzeTime(resultsWriter, sample.SampleID, sample.AnalysisTime);
                                parameters.ForEach((p) => ExportResult(resultsWriter, p, targetType, ivdInfos, sample.TestData, sample.MeanResults,curUnitConvInfo));
                                CsvFileWriter.WriteLineEnd(resultsWriter);
                            }
                            resultsWriter.Flush();
                            exportList.Add(ReadText(resultsStream));
                        }
                    }
                }
            }
            return string.Join(string.Empty, exportList);
        }

        /// <summary>
        /// The reader also leaves the stream open, so the caller's using block stays the only owner
        /// that disposes it. Position is reset before reading so the whole content is returned.
        /// </summary>
        private static string ReadText(Stream stream)
        {
            using (StreamReader reader = new StreamReader(stream, ExportEncoding, false, ExportBufferSize, true))
            {
                stream.Position = 0;
                return reader.ReadToEnd();
            }
        }

        /// <summary>
        /// The label is followed by one blank field, so the parameter names start above the third
        /// column, after sample ID and test time.
        /// </summary>
        private static void ExportParamFixedHeader(StreamWriter writer)
        {
            CsvFileWriter.WriteSingleField(writer, ResManager.GetStrOrId("IDS_TITLE_PARAMETER"), false);
            CsvFileWriter.WriteSingleField(writer, string.Empty, false);
        }

        private static void ExportSampleIDAndAnalyzeTimeHeader(StreamWriter writer)
        {
            CsvFileWriter.WriteSingleField(writer, ResManager.GetStrOrId("IDS_TITLE_SAMPLEID"), false);
            CsvFileWriter.WriteSingleField(writer, ResManager.GetStrOrId("IDS_SAMPLE_TEST_TIME"), false);
        }

        /// <summary>
        /// Writes the parameter name and then blanks spanning the rest of its block. With 3
        /// instruments and a target reference that is not the mean, this gives 2 × 2 = 4 blanks: 5
        /// columns, matching the target name, 2 instrument names and 2 deviation headers in the row
        /// below.
        /// </summary>
        private static void ExportParameterHeader(StreamWriter writer, string param
            , TargetValueType targetValueType, int instrumentCount)
        {
            CsvFileWriter.WriteSingleField(writer, ResManager.GetStrOrId(ParaNameWords.GetParamIds(param)), false);
            int instrumentSubNameCount = targetValueType == TargetValueType.TargetIvdResult
                ? instrumentCount * 2
                : (instrumentCount - 1) * 2;
            for (int i = 0; i < instrumentSubNameCount; i++)
            {
                CsvFileWriter.WriteSingleField(writer, string.Empty, false);
            }
        }

        private static void ExportInstrumentsHeader(StreamWriter writer
            , TargetValueType targetValueType
            , ConsistencyGroupInstrumentInfo targetIvdInfo
            , List<ConsistencyGroupInstrumentInfo> ivdInfos)
        {
            // With the mean as reference, the first column is a fixed label. Otherwise it is the
            // target instrument's name, or its serial number when the name is empty.
            if (targetValueType == TargetValueType.TargetIvdResult)
            {
                // the first one is the traget value

                CsvFileWriter.WriteSingleField(writer
                    , ResManager.GetStrOrId("IDS_CONSISTENCY_TARGET_VALUE"), false);
                ExportInstrumentsHeader(writer, ivdInfos, false);
                ExportInstrumentsHeader(writer, ivdInfos, true);
            }
            else
            {
                string targetIvdName = targetIvdInfo == null
                    ? string.Empty
                    : string.IsNullOrEmpty(targetIvdInfo.Name) ? targetIvdInfo.SerialNo : targetIvdInfo.Name;
                CsvFileWriter.WriteSingleField(writer, targetIvdName, false);
                ExportInstrumentsHeader(writer, ivdInfos, false);
                ExportInstrumentsHeader(writer, ivdInfos, true);
            }
        }

        /// <summary>
        /// Instruments flagged as target are skipped, since their column is the leading reference
        /// column. The deviation pass adds the localized relative deviation text after each name.
        /// </summary>
        private static void ExportInstrumentsHeader(StreamWriter writer
            , List<ConsistencyGroupInstrumentInfo> ivdInfos
            , bool isDevaiation)
        {            
            // export header
            foreach (var it in ivdInfos)
            {
                if (it.IsTargetIvd)
                {
                    continue;
                }
                if (!isDevaiation)
                {
                    CsvFileWriter.WriteSingleField(writer, string.IsNullOrEmpty(it.Name) 
                        ? it.SerialNo
                        : it.Name, false);
                    continue;
                }
                CsvFileWriter.WriteSingleField(writer, string.Format("{0} {1}"
                    , string.IsNullOrEmpty(it.Name) 
                        ? it.SerialNo
                        : it.Name
                    , ResManager.GetStrOrId("IDS_CONSISTENCY_RELATIVE_DEVIATION"))
                    , false);
            }
        }

        private static void ExportSampleIDAndAnalyzeTime(StreamWriter writer, string sampleId, DateTime time)
        {
            CsvFileWriter.WriteSingleField(writer, sampleId, false);
            // Time uses a 24-hour clock, with the same pattern in every culture.
            CsvFileWriter.WriteSingleField(writer, time.ToString("yyyy-MM-dd HH:mm:ss"), false);
        }

        /// <summary>
        /// Digits from the unit conversion info give a fixed-point format, so Digit 2 gives "F2"
        /// and 5.126 is written as "5.13". Without an entry, the format stays empty and doubles use
        /// their general format.
        /// </summary>
        private static void ExportResult(StreamWriter writer, string parameter
            , TargetValueType targetValueType
            , List<ConsistencyGroupInstrumentInfo> ivdInfos
            , Dictionary<string, ConsistencyTestDto> tests, List<ConsistencyParamComputeResult> meanResults,
            Dictionary<string, UnitConvertInfo> curUnitConvInfo)
        {
            //adjust the precision of the export data by the setting of current unit
            string strFmt = string.Empty;
            if(curUnitConvInfo.ContainsKey(parameter)
                &&(null != curUnitConvInfo[parameter]))            {
                    strFmt = string.Format("F{0}", curUnitConvInfo[parameter].Digit);
            }
            // In mean mode, the row is the mean followed by the values and deviations of all
            // instruments. Otherwise, the values are ordered target-first to sit under the target
            // name column. OrderBy on !IsTargetIvd puts false first and keeps the rest in their
            // order, and the deviation pass then skips the target.
            if (targetValueType == TargetValueType.TargetIvdResult)
            {
                var meanRes = meanResults.FirstOrDefault((p) => p.ParamName == parameter);
                CsvFileWriter.WriteSingleField(writer
                    , meanRes == null ? string.Empty : FormatParamValue(meanRes.Result, strFmt), false);
                ExportResultValue(writer, parameter, ivdInfos, tests, true, false,strFmt);
                ExportResultValue(writer, parameter, ivdInfos, tests, true, true,strFmt);
            }
            else
            {
                ExportResultValue(writer, parameter, ivdInfos.OrderBy((p) => !p.IsTargetIvd).ToList(), tests, false, false, strFmt);
                ExportResultValue(writer, parameter, ivdInfos, tests, false, true, strFmt);
            }
        }

        /// <summary>
        /// Follows tests[SerialNo], then CurTest, then Results[CurTest], then the first entry with
        /// the parameter's name. When any step is missing, one empty field is written so the
        /// columns stay aligned.
        /// </summary>
        private static void ExportResultValue(StreamWriter writer, string parameter
            , List<ConsistencyGroupInstrumentInfo> ivds, Dictionary<string, ConsistencyTestDto> tests,
            bool isMean, bool isDevaiation, string fmt)
        {
            foreach (var ivd in ivds)
            {
                if (!isMean && isDevaiation && ivd.IsTargetIvd)
                {
                    continue;
                }
                if (null == tests || !tests.ContainsKey(ivd.SerialNo))
                {
                    CsvFileWriter.WriteSingleField(writer, string.Empty, false);
                    continue;
                }
                var test = tests[ivd.SerialNo];
                if (test == null || string.IsNullOrEmpty(test.CurTest))
                {
                    CsvFileWriter.WriteSingleField(writer, string.Empty, false);
                    continue;
                }
                var key = test.CurTest;
                if (test.Results == null || !test.Results.ContainsKey(key))
                {
                    CsvFileWriter.WriteSingleField(writer, string.Empty, false);
                    continue;
                }
                var testResult = test.Results[key];
                var paramResult = testResult.FirstOrDefault((p) => p.ParamName == parameter);
                if (null == paramResult)
                {
                    CsvFileWriter.WriteSingleField(writer, string.Empty, false);
                    continue;
                }

                CsvFileWriter.WriteSingleField(writer, isDevaiation
                    ? FormatDevValue(paramResult.Deviation, paramResult.DeviationType, fmt)
                    : FormatParamValue(paramResult.Result, fmt), false);
            }
        }

        /// <summary>
        /// Doubles equal to the shared empty-parameter value print as an empty field. Doubles are
        /// formatted with the current culture, and any other type uses its own ToString.
        /// </summary>
        public static string FormatParamValue(object val, string fmt)
        {
            if (null == val)
            {
                return string.Empty;
            }
            if (val is double)
            {
                double tmp = (double)val;
                if (tmp == ParamConstValues.Instance.EmptyParamValue)
                {
                    return string.Empty;
                }
                return tmp.ToString(fmt, CultureInfo.CurrentCulture);
            }
            return val.ToString();
        }

        /// <summary>
        /// Percent deviations always get two decimals and a percent sign, whatever the unit digits,
        /// so 3.456 gives "3.46%". Other deviations use the unit's format.
        /// </summary>
        public static string FormatDevValue(double? dev, OffsetType offType, string fmt)
        {
            if (null == dev)
            {
                return string.Empty;
            }
            if (offType == OffsetType.PercentVal)
            {
                return string.Format("{0}%", dev.Value.ToString(DeviationPercentFmt,
                    CultureInfo.CurrentCulture));
            }
            return dev.Value.ToString(fmt, CultureInfo.CurrentCulture);
        }
    }
}
