/*
 * Builds CSV export text for quality-control batches. Static helpers turn batch, point and
 * reference-limit data into formatted cell strings. A set of same-signature writer methods each
 * emit one header or data cell, or a pair of cells. Export puts a basic information block ahead of
 * the results section. The basic block is written into two in-memory streams, one holding labels
 * and one holding values, which are read back and joined so the labels form one CSV row and the
 * values the next. Number formatting relies on the shared unit, unit-conversion and empty-value
 * singletons.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quavito.Hematology.CommonTypes;
using Quavito.Hematology.CoreDomains;
using Quavito.Hematology.DiskManagement;
using Quavito.Hematology.Repositories;
using Quavito.Hematology.Utility;
using System.IO;

namespace Quavito.Hematology.Applications
{
    partial class QCManagementApp : ServiceProviderBase, IQCManagementApp
    {
        /// <summary>
        /// Buffer size given to every StreamWriter and StreamReader created for export text.
        /// </summary>
        private const int ExportBufferSize = 1024;
        private const int TimeOut = 15000;

        /// <summary>
        /// Repository for LJ batches; repsXB below is the matching one for XB batches.
        /// </summary>
        private ILJQCBatchRepository repository;
        private IXBQCBatchRepository repsXB;
        private ClientServiceProviderContextBase context;
        private QCDetailInstrumentInfo currentIVDInfo;
        private QCType currentQCType;
        private int currentBatchNo;
        private LJQCBatchModel curLJMultiQCModel;
        private LJQCBatchModel curLJSingleGraphModel;
        private QCLJMonthlyGraphicModel curLJMonthlyGraphModel;

        #region 导出字段转换相关方法
        /// <summary>
        /// Joins the sample, blood and analyze mode texts with "-". A null count info gives an
        /// empty cell. An empty mode text still keeps its separator, so two dashes can end up side
        /// by side.
        /// </summary>
        private static string GetExportModes(QCCountInfo info)
        {
            if (info == null)
            {
                return string.Empty;
            }

            string sampleModes = ResManager.GetStrOrId(SampleModeHelper.GetIds(info.SampleMode));
            string bloodModes = ResManager.GetStrOrId(BloodModeHelper.GetIds(info.BloodMode));
            string analyzeModes = AnalyzeModeWords.GetText(info.AnalyzeMode);
            var texts = new string[] { sampleModes, bloodModes, analyzeModes };
            return string.Join("-", texts);
        }

        /// <summary>
        /// Produces the localized parameter name, followed by its current unit in parentheses when
        /// the unit dictionary has a non-empty entry. For example, a unit text of "g/L" yields the
        /// name followed by "(g/L)". A missing or empty unit leaves the bare name.
        /// </summary>
        private static string GetExportParameterColumnHeader(string param, Dictionary<string, string> paramUnitDic)
        {
            string paramText = ResManager.GetStrOrId(ParaNameWords.GetParamIds(param));
            string unitText = paramUnitDic.ContainsKey(param) ? paramUnitDic[param] : string.Empty;
            string unitDesc = string.IsNullOrEmpty(unitText) ? string.Empty : "(" + unitText + ")";

            return paramText + unitDesc;
        }

        /// <summary>
        /// Formats the reference value using the conversion info for that parameter and unit, so
        /// the exported digits match the displayed precision. A null limit gives an empty cell.
        /// </summary>
        private static string GetExportRefValue(QCParamRefLimit refLimit)
        {
            if (refLimit == null)
            {
                return string.Empty;
            }

            UnitConvertInfo convert = UnitConvertInfoCollection.Instance.GetConvertInfo(refLimit.ParamName, refLimit.Unit);
            return QCParamRefLimit.Format(convert, refLimit.RefValue);
        }

        /// <summary>
        /// Same lookup as GetExportRefValue, but formats the limit value instead of the reference
        /// value.
        /// </summary>
        private static string GetExportLimitValue(QCParamRefLimit refLimit)
        {
            if (refLimit == null)
            {
                return string.Empty;
            }

            UnitConvertInfo convert = UnitConvertInfoCollection.Instance.GetConvertInfo(refLimit.ParamName, refLimit.Unit);
            return QCParamRefLimit.Format(convert, refLimit.Limit);
        }

        /// <summary>
        /// The operator is taken from the point's first test only. A null point or a point with no
        /// tests gives an empty string.
        /// </summary>
        private static string GetExportTester(IQCPoint point)
        {
            if (point == null)
            {
                return string.Empty;
            }

            IQCTest test = point.Tests.FirstOrDefault();
            return test == null ? string.Empty : test.Operater;
        }

        /// <summary>
        /// Looks up the conversion info by the result's own name and unit and formats the result
        /// with it. A null result exports as an empty cell.
        /// </summary>
        private static string GetExportPointResult(QCPointParamFinalResult fr)
        {
            if (fr == null)
            {
                return string.Empty;
            }

            UnitConvertInfo convert = UnitConvertInfoCollection.Instance.GetConvertInfo(fr.Name, fr.Unit);
            return QCPointParamFinalResult.FormatParamValue(convert, fr.Result);
        }

        /// <summary>
        /// Both a null value and the shared empty-parameter marker export as blank. When conversion
        /// info exists, the value gets one more decimal than its Digit setting: Digit 2 builds
        /// "F3", so 12.3456 becomes "12.346". The format string is built with the invariant
        /// culture, while the number itself uses the current culture's decimal separator.
        /// </summary>
        private static string GetExportFmtResult(string name, double? value, string unit)
        {
            if (value == null)
            {
                return string.Empty;
            }

            if (value == ParamConstValues.Instance.EmptyParamValue)
            {
                return string.Empty;
            }

            UnitConvertInfo convert = UnitConvertInfoCollection.Instance.GetConvertInfo(name, unit);

            double dblRst = value.Value;
            if (convert != null)
            {
                string format = string.Format(System.Globalization.CultureInfo.InvariantCulture, "F{0}", convert.Digit + 1);
                return dblRst.ToString(format, System.Globalization.CultureInfo.CurrentCulture);
            }
            else
            {
                return dblRst.ToString(System.Globalization.CultureInfo.CurrentCulture);
            }
        }

        /// <summary>
        /// CV values always use one decimal place, so 3.456 becomes "3.5". Null and the
        /// empty-parameter marker give an empty cell, as in GetExportFmtResult.
        /// </summary>
        private static string GetExportCVFmtResult(double? value)
        {
            if (value == null)
            {
                return string.Empty;
            }

            if (value == ParamConstValues.Instance.EmptyParamValue)
            {
                return string.Empty;
            }

            double dblRst = value.Value;
            return dblRst.ToString("F1", System.Globalization.CultureInfo.CurrentCulture);
        }

        /// <summary>
        /// Maps each analyzing channel to its localized name and drops any with no text. The rest
        /// are joined using the localized text of the resource "IDS_KEYBOARD_KEY_NUMPAD_ADD" as the
        /// separator. A batch with no named channels yields an empty string, and ExportBasicQCInfo
        /// then leaves out the channel column.
        /// </summary>
        private static string GetExportChannel(IQCBatchBase batch)
        {
            var wordList = (from c in batch.AnalyzingChannels
                            select ResManager.GetStrOrId(CountChannelTypeHelper.GetIds(c.Type)) into ids
                            where !string.IsNullOrEmpty(ids)
                            select ids).ToList();

            return string.Join(ResManager.GetStrOrId("IDS_KEYBOARD_KEY_NUMPAD_ADD"), wordList);
        }

        private static bool NeedExportMode(QCDetailInstrumentInfo ivd)
        {
            if (ivd == null)
            {
                return false;
            }

            return ivd.InstrumentQCChannelType.HasFlag(InstrumentQCChannelType.BloodRoutine) ||
                ivd.InstrumentQCChannelType.HasFlag(InstrumentQCChannelType.BloodRoutine);
        }

        /// <summary>
        /// Only LJ batches have an operator column. The header writer and the data writer both
        /// check this so the header and data rows keep the same column count.
        /// </summary>
        private static bool NeedExportOperator(IQCBatchBase batch)
        {
            return batch is ILJQCBatch;
        }
        #endregion

        #region 用于ExportSetter的方法
        /// <summary>
        /// All writer methods below share the signature (writer, batch, serial number, state), so
        /// any of them can fill a column slot. Header writers ignore state, while data writers cast
        /// it to IQCPoint. This one writes nothing, whereas ExportEmpty writes one blank cell.
        /// </summary>
        private static void ExportNone(StreamWriter writer, IQCBatchBase batch, int sn, Object state)
        {

        }

        private static void ExportEmpty(StreamWriter writer, IQCBatchBase batch, int sn, Object state)
        {
            CsvFileWriter.WriteSingleField(writer, string.Empty, false);
        }

        private static void ExportDateHeader(StreamWriter writer, IQCBatchBase batch, int sn, Object state)
        {
            CsvFileWriter.WriteSingleField(writer, ResManager.GetStrOrId("IDS_SAMPLE_HISTORY_DATE"), false);
        }

        private static void ExportTimeHeader(StreamWriter writer, IQCBatchBase batch, int sn, Object state)
        {
            CsvFileWriter.WriteSingleField(writer, ResManager.GetStrOrId("IDS_SAMPLE_HISTORY_TIME"), false);
        }

        private static void ExportOpreatorHeader(StreamWriter writer, IQCBatchBase batch, int sn, Object state)
        {
            bool needExportOerator = NeedExportOperator(batch);
            if (needExportOerator)
            {
                CsvFileWriter.WriteSingleField(writer, ResManager.GetStrOrId("IDS_OPERATOR"), false);
            }
        }

        private static void ExportReferenceHeader(StreamWriter writer, IQCBatchBase batch, int sn, Object state)
        {
            CsvFileWriter.WriteSingleField(writer, ResManager.GetStrOrId("IDS_QC_REFERENCE"), false);
        }

        private static void ExportLimitHeader(StreamWriter writer, IQCBatchBase batch, int sn, Object state)
        {
            CsvFileWriter.WriteSingleField(writer, ResManager.GetStrOrId("IDS_QC_LIMIT_ABS"), false);
        }

        private static void ExportMeanHeader(StreamWriter writer, IQCBatchBase batch, int sn, Object state)
        {
            CsvFileWriter.WriteSingleField(writer, ResManager.GetStrOrId("IDS_LJ_QC_Mean"), false);
        }

        private static void ExportSDHeader(StreamWriter writer, IQCBatchBase batch, int sn, Object state)
        {
            CsvFileWriter.WriteSingleField(writer, ResManager.GetStrOrId("IDS_LJ_QC_SD"), false);
        }

        private static void ExportCVHeader(StreamWriter writer, IQCBatchBase batch, int sn, Object state)
        {
            CsvFileWriter.WriteSingleField(writer, ResManager.GetStrOrId("IDS_CV"), false);
        }


        private static void ExportSN(StreamWriter writer, IQCBatchBase batch, int sn, Object state)
        {
            CsvFileWriter.WriteSingleField(writer, sn.ToString(System.Globalization.CultureInfo.CurrentCulture), false);
        }

        private static void ExportTestDate(StreamWriter writer, IQCBatchBase batch, int sn, Object state)
        {
            // State must be an IQCPoint; any other object makes the cast throw.
            IQCPoint pt = (IQCPoint)state;
            DateTime dt = pt.Time;
            CsvFileWriter.WriteSingleField(writer, dt.ToShortDateString(), false);
        }

        private static void ExportTestTime(StreamWriter writer, IQCBatchBase batch, int sn, Object state)
        {
            IQCPoint pt = (IQCPoint)state;
            DateTime dt = pt.Time;
            CsvFileWriter.WriteSingleField(writer, dt.ToShortTimeString(), false);
        }

        /// <summary>
        /// A null point is allowed here because GetExportTester returns an empty string for it.
        /// </summary>
        private static void ExportOperator(StreamWriter writer, IQCBatchBase batch, int sn, Object state)
        {
            bool needExportOerator = NeedExportOperator(batch);
            if (needExportOerator)
            {
                IQCPoint pt = (IQCPoint)state;
                CsvFileWriter.WriteSingleField(writer, GetExportTester(pt), false);
            }
        }

        /// <summary>
        /// Each parameter takes two columns: the header here and a blank cell. These line up with
        /// the result and alarm cells written by ExportResult.
        /// </summary>
        private static void ExportParameterHeader(StreamWriter writer, string param, Dictionary<string, string> paramUnitDic)
        {
            CsvFileWriter.WriteSingleField(writer, GetExportParameterColumnHeader(param, paramUnitDic), false);
            CsvFileWriter.WriteSingleField(writer, string.Empty, false);
        }

        /// <summary>
        /// Writes the reference and then a blank cell, so it fills the same two columns as each
        /// parameter.
        /// </summary>
        private static void ExportReference(StreamWriter writer, QCParamRefLimit refLimit)
        {
            CsvFileWriter.WriteSingleField(writer, GetExportRefValue(refLimit), false);
            CsvFileWriter.WriteSingleField(writer, string.Empty, false);
        }

        private static void ExportLimit(StreamWriter writer, QCParamRefLimit refLimit)
        {
            CsvFileWriter.WriteSingleField(writer, GetExportLimitValue(refLimit), false);
            CsvFileWriter.WriteSingleField(writer, string.Empty, false);
        }

        /// <summary>
        /// Writes two cells for one parameter: the formatted result, then the high/low alarm text.
        /// The alarm is computed from the parameter's reference limit, or from null when the
        /// dictionary has no entry. A null point gives a null final result and an empty result
        /// cell.
        /// </summary>
        private static void ExportResult(StreamWriter writer, IQCPoint point, 
            string parameter, Dictionary<string, QCParamRefLimit> refLimits)
        {
            QCPointParamFinalResult fr = point == null ? null : point.GetFinalResult(parameter);

            CsvFileWriter.WriteSingleFieldWithoutTrans(writer, GetExportPointResult(fr), false);
            var fmt = ApplicationsHelper.GetSampleFormattingSpecification();
            QCParamRefLimit refLimit = refLimits.ContainsKey(parameter) ? refLimits[parameter] : null;
            HighLowAlaram alaram = QCCalculateService.Instance.CalculateHighLowAlarm(refLimit, fr);
            CsvFileWriter.WriteSingleField(writer, HighLowAlarmHelper.GetText(alaram, fmt), false);
        }
        #endregion

        private string ReadText(Stream stream)
        {
            // The reader is opened with leaveOpen set, so disposing it leaves the caller's
            // MemoryStream open for the caller's own using block. Byte-order-mark detection is
            // off, so the text is decoded with the export encoding.
            using (StreamReader reader = new StreamReader(stream, this.exportEncoding, false, ExportBufferSize, true))
            {
                // The writer leaves the position at the end of the data, so it is rewound first;
                // without this ReadToEnd would return an empty string.
                stream.Position = 0;
                return reader.ReadToEnd();
            }
        }

        /// <summary>
        /// Output is the basic info block (empty for XB batches) followed directly by the results
        /// section. Both use the current per-parameter unit map for headers and values.
        /// </summary>
        private string Export(IQCBatchBase batch, List<string> parameters, DateTime srcStart, DateTime srcEnd)
        {
            Dictionary<string, string> paramUnitDic = UnitContext.Instance.CurrentParamUnit;

            string frontInfo = ExportBasicQCInfo(batch);

            string result = ExportResults(batch, parameters, paramUnitDic, srcStart, srcEnd);

            return frontInfo + result;
        }

        /// <summary>
        /// XB batches have no basic info block. For other batches, each label cell written to the
        /// front stream is matched by a value cell in the back stream, so the two rows stay aligned
        /// column by column.
        /// </summary>
        private string ExportBasicQCInfo(IQCBatchBase batch)
        {
            if (batch is IXBQCBatch)
            {
                return string.Empty;
            }

            QCMaterialInfo materialInfo = batch.MaterialInfo;

            // The writers use leaveOpen, so the memory streams can still be read back after
            // flushing while the writers are still open.
            using (MemoryStream frontStream = new MemoryStream())
            using (MemoryStream backStream = new MemoryStream())
            using (StreamWriter frontWriter = new StreamWriter(frontStream, exportEncoding, ExportBufferSize, true))
            using (StreamWriter backWriter = new StreamWriter(backStream, exportEncoding, ExportBufferSize, true))
            {
                CsvFileWriter.WriteSingleField(frontWriter, ResManager.GetStrOrId("IDS_STATIC_FILE_NO"), false);
                CsvFileWriter.WriteSingleField(backWriter, batch.BatchNo.ToString(System.Globalization.CultureInfo.CurrentCulture), false);

                string lotNo = materialInfo == null ? string.Empty : materialInfo.LotNo;
                // The lot number, expiry date, mode and level columns appear only when the
                // material has a non-empty lot number. This also keeps the expiry and level reads
                // off a null materialInfo.
                bool needExportMaterial = !string.IsNullOrEmpty(lotNo);
                if (needExportMaterial)
                {
                    CsvFileWriter.WriteSingleField(frontWriter, ResManager.GetStrOrId("IDS_LOT_NO"), false);
                    CsvFileWriter.WriteSingleField(backWriter, lotNo, false);

                    CsvFileWriter.WriteSingleField(frontWriter, ResManager.GetStrOrId("IDS_LICENCE_EXPIRYDATE"), false);
                    CsvFileWriter.WriteSingleField(backWriter, materialInfo.ValidDate.Date.ToShortDateString(), false);

                    CsvFileWriter.WriteSingleField(frontWriter, ResManager.GetStrOrId("IDS_LABEL_MODE"), false);
                    CsvFileWriter.WriteSingleField(backWriter, GetExportModes(batch.CountInfo), false);

                    CsvFileWriter.WriteSingleField(frontWriter, ResManager.GetStrOrId("IDS_LABEL_LEVEL"));
                    CsvFileWriter.WriteSingleField(backWriter, ResManager.GetStrOrId(QCMaterialLevelHelper.GetIds(materialInfo.Level)), false);
                }

                string channel = GetExportChannel(batch);
                if (!string.IsNullOrEmpty(channel))
                {
                    CsvFileWriter.WriteSingleField(frontWriter, ResManager.GetStrOrId("IDS_OPT_GAIN_CAL_CHANNAL"), false);
                    CsvFileWriter.WriteSingleField(backWriter, channel, false);
                }

                CsvFileWriter.WriteLineEnd(frontWriter);
                CsvFileWriter.WriteLineEnd(backWriter);

                // StreamWriter buffers its output, so without these flushes ReadText could read
                // only part of the rows, or nothing.
                frontWriter.Flush();
                backWriter.Flush();

                // Front comes first, so the label row is followed by the value row; each already
                // ends with its own line end.
                return ReadText(frontStream) + ReadText(backStream);
            }
        }
    }
}
