/*
 * Provides the shared base for converters between analyzer objects and LIS protocol messages: it
 * holds the protocol version, the encode system chosen from it, and the histogram, scattergram and
 * chromatogram graph settings. Message-level conversion and cloning are left to subclasses, whose
 * overrides call the static helpers here. The helpers translate analyze modes in both directions,
 * map parameter flags, ranges, units and results to and from message text, and collect alerts and
 * graph attributes read from a message. They also rebuild histograms and scattergrams from those
 * attributes and render graphs as PNG or BMP bytes.
 */
using Quavito.Hematology.CommonTypes;
using Quavito.Hematology.ConfigService;
using Quavito.Hematology.CustomControls;
using Quavito.Hematology.LisServicePlatform;
using Quavito.Hematology.Utility;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

using ProtocolGraphData = System.Collections.Generic.Dictionary<string, string>;

namespace Quavito.Hematology.CoreDomains
{
    public partial class LisObjectConvertorBase : ILisObjectConvertor, IEquatable<ILisObjectConvertor>, ICloneable, IEquatable<LisObjectConvertorBase>
    {
        /// <summary>
        /// Each instance builds its own peak attribute table from CreateChromaPeakAttributeDict;
        /// the copy constructor does not copy it but gets a fresh one from this initializer.
        /// </summary>
        protected Dictionary<ChromatoPeakType, Dictionary<ChromaPeakInfoField, string>> chromaPeakAttributeDict = CreateChromaPeakAttributeDict();
        /// <summary>
        /// Never null or empty after construction, because both constructors set it from a checked
        /// source; GetHashCode relies on that.
        /// </summary>
        protected string protocolVersion = string.Empty;
        /// <summary>
        /// new object convert instance.
        /// </summary>
        /// <param name="srcProtocolVersion">protocol version.</param>
        /// <param name="withCrp">with crp or not.</param>
        /// <param name="srcHistGraph">histogram graphic information.</param>
        /// <param name="srcScatterGraph">scattergram graphic information.</param>
        /// <param name="srcChromaGraph">chromatogram graphic information.</param>
        protected LisObjectConvertorBase(string srcProtocolVersion, bool withCrp, CommunicationGraphData srcHistGraph, CommunicationGraphData srcScatterGraph, CommunicationGraphData srcChromaGraph)
        {
            // An empty version is rejected the same way as null, always with
            // ArgumentNullException.
            if (string.IsNullOrEmpty(srcProtocolVersion))
            {
                throw new ArgumentNullException("srcProtocolVersion");
            }

            this.protocolVersion = srcProtocolVersion;
            // The encode system depends on both the protocol version and whether CRP is included,
            // so two converters of the same version can still differ here.
            this.encodeSys = LisEncodeSystem.GetsEncodeSystem(this.protocolVersion, withCrp);
            this.histGraph = srcHistGraph;
            this.scatterGraph = srcScatterGraph;
            this.chromaGraph = srcChromaGraph;
        }

        /// <summary>
        /// new object convert instance.
        /// </summary>
        /// <param name="src">source object.</param>
        protected LisObjectConvertorBase(LisObjectConvertorBase src)
        {
            if (src == null)
            {
                throw new ArgumentNullException("src");
            }

            // Copies the version, encode system, graph settings and logger by assignment, so the
            // new converter shares those objects with the source.
            this.protocolVersion = src.protocolVersion;
            this.encodeSys = src.encodeSys;
            this.histGraph = src.histGraph;
            this.scatterGraph = src.scatterGraph;
            this.Logger = src.Logger;
            this.chromaGraph = src.chromaGraph;
        }

        public ILisLogger Logger
        {
            get
            {
                return this.logger;
            }

            set
            {
                this.logger = value;
            }
        }

        /// <summary>
        /// False by default; subclasses that can confirm queries override this together with
        /// Confirm.
        /// </summary>
        public virtual bool CanConfirmQuery
        {
            get { return false; }
        }

        public override bool Equals(object obj)
        {
            // Any argument that is not a LisObjectConvertorBase becomes null through the cast and
            // compares unequal.
            return this.Equals(obj as LisObjectConvertorBase);
        }

        public bool Equals(LisObjectConvertorBase other)
        {
            if (object.ReferenceEquals(other, null))
            {
                return false;
            }

            // Equality needs the version, encode system and all three graph settings to match
            // under ==; the logger and the peak attribute table take no part.
            return this.protocolVersion == other.protocolVersion
                && this.encodeSys == other.encodeSys
                && this.histGraph == other.histGraph
                && this.scatterGraph == other.scatterGraph
                && this.chromaGraph == other.chromaGraph;
        }
        /// <summary>
        /// Subclasses must override this; the base always throws, so calling it on a converter that
        /// lacks an override fails at run time.
        /// </summary>
        public virtual bool Equals(ILisObjectConvertor other)
        {
            throw new InvalidOperationException("Equals must be implemented in subclass.");
        }

        public override int GetHashCode()
        {
            // Hashes only the version, which stays consistent with Equals because converters that
            // compare equal always share a version.
            return this.protocolVersion.GetHashCode();
        }

        public virtual object Clone()
        {
            throw new InvalidOperationException("Clone must be implemented in subclass.");
        }

        /// <summary>
        /// The base never confirms a response and returns false.
        /// </summary>
        public virtual bool Confirm(object src, object response)
        {
            return false;
        }

        public virtual bool ToMessage(object value, LisMessage msg)
        {
            throw new InvalidOperationException("ToMessage must be implemented in subclass.");
        }

        public virtual object ToObject(LisMessage msg, object reserve = null)
        {
            throw new InvalidOperationException("ToObject must be implemented in subclass.");
        }

        /// <summary>
        /// Returns an underscore-prefixed key for the value: for an AnalyzerResult with sample ID
        /// "S001" this is "_S001"; QC results use their lot number; any other type, or missing
        /// info, gives an empty string.
        /// </summary>
        public string GetFileSummary(object value)
        {
            string reserve = string.Empty;
            if (value is AnalyzerResult)
            {
                AnalyzerResult analyzerResult = value as AnalyzerResult;
                if (null != analyzerResult && null != analyzerResult.SampleInfo)
                {
                    reserve = "_" + analyzerResult.SampleInfo.SampleID;
                }
            }
            else if (value is AnalyzerQCResult)
            {
                AnalyzerQCResult qc = value as AnalyzerQCResult;
                if (null != qc && null != qc.QualityInfo)
                {
                    reserve = "_" + qc.QualityInfo.LotNo;
                }
            }
            else if (value is LisQCResult)
            {
                LisQCResult qc = value as LisQCResult;
                if (null != qc && null != qc.QualityInfo)
                {
                    reserve = "_" + qc.QualityInfo.LotNo;
                }
            }

            return reserve;
        }

        /// <summary>
        /// Gets the lis order parameters from the specified analyzer query.
        /// </summary>
        /// <param name="query">The analyzer query to get information from.</param>
        /// <returns>Information retrieved from the analyzer query.</returns>
        internal static LisOrderParameters GetLisOrderParameters(AnalyzerQuery query)
        {
            // Null is returned both for a null query and for one whose LIS order info is not
            // flagged as effective, so callers must handle null.
            bool isLisOrderEffective = query != null && query.LisOrderInfoEffective;
            if (!isLisOrderEffective)
            {
                return null;
            }

            return new LisOrderParameters()
            {
                RackID = query.ShelfNo,
                TubeID = query.TubeNo,
                OrderSerialNo = query.LisOrderSerialNo
            };
        }

        /// <summary>
        /// Splits the internal mode into words, replaces each known word with its message parts
        /// from analyzeModeConsts and joins them with "+"; words without an entry are dropped
        /// silently.
        /// </summary>
        internal static string ToMessageAnalyzeMode(string mode)
        {
            IList<string> modeParts = AnalyzeModeWords.SplitMode(mode);
            var messageParts = new List<string>();
            foreach (string p in modeParts)
            {
                if (analyzeModeConsts.ContainsKey(p))
                {
                    messageParts.AddRange(analyzeModeConsts[p]);
                }
            }

            return string.Join("+", messageParts);
        }

        /// <summary>
        /// Reverses ToMessageAnalyzeMode, optionally after filling in implied parts with
        /// GetRevisedModelParts; empty pieces from doubled "+" signs are discarded.
        /// </summary>
        internal static string ToAnalyzeMode(string messageMode, bool isNeedAdjustLisAnalyzeMode)
        {
            IEnumerable<string> messageParts;
            if (isNeedAdjustLisAnalyzeMode)
            {
                messageParts = LisObjectConvertorBase.GetRevisedModelParts(messageMode);
            }
            else
            {
                string[] parts = messageMode.Split(new char[] { '+' });
                messageParts = parts.Where<string>(m => { return !string.IsNullOrEmpty(m); });
            }
            var modeParts = new List<string>();
            // Modes are tried in analyzeModeParseOrder, and a mode matches only if every one of
            // its message parts is still present; the matched parts are then removed so a later
            // mode in the order cannot claim them again.
            foreach (string analyzeMode in analyzeModeParseOrder)
            {
                string[] analyzeModeParts = analyzeModeConsts[analyzeMode];
                if (analyzeModeParts.All(p => messageParts.Contains(p)))
                {
                    // A match on "SAAD" is recorded as AttributeSAA rather than under its own key.
                    string substituteAnalyzeMode = analyzeMode == "SAAD" ? AttributeSAA : analyzeMode;
                    modeParts.Add(substituteAnalyzeMode);
                    // Except is applied lazily to the previous sequence, so each match adds one
                    // more filter over the original parts.
                    messageParts = messageParts.Except(analyzeModeConsts[analyzeMode]);
                }
            }

            return AnalyzeModeWords.JoinMode(modeParts.ToArray());
        }

        internal static bool IsNeedAdjustLisAnalyzeMode()
        {
            // Reads the configuration on every call rather than caching it, so a changed setting
            // takes effect on the next conversion.
            LisProtocolConfig config = ConfigProvider.ReadConfig<LisProtocolConfig>();
            return config.IsAdjustLisAnalyzeMode;
        }

        /// <summary>
        /// Adds the parts a message mode implies but may omit: for example "DIFF" alone becomes
        /// DIFF plus CBC, and the NRBC part without CBC or DIFF gets both added.
        /// </summary>
        internal static IEnumerable<string> GetRevisedModelParts(string messageMode)
        {
            string[] parts = messageMode.Split(new char[] { '+' });
            // "CBC++DIFF" gives ["CBC", "DIFF"], since the empty piece between the plus signs is
            // filtered out.
            List<string> modeParts = parts.Where<string>(m => { return !string.IsNullOrEmpty(m); }).ToList();

            bool existCBC = modeParts.Contains("CBC");
            bool existDIFF = modeParts.Contains("DIFF");
            bool existNRBC = modeParts.Contains(AttributeParamNrbc);
            bool existRet = modeParts.Contains(AttrubuteParamRet);

            if (!existCBC && !existDIFF && existNRBC)
            {
                modeParts.Add("CBC");
                modeParts.Add("DIFF");
            }
            else if (!existCBC && existDIFF)
            {
                modeParts.Add("CBC");
            }
            else if (existCBC && !existDIFF && existNRBC && existRet)
            {
                modeParts.Add("DIFF");
            }

            return modeParts;
        }

        protected static string ToText(int? value)
        {
            // A null value becomes an empty string, so the message field is blank rather than
            // absent.
            return value.HasValue ? value.ToString() : string.Empty;
        }

        protected static string GetValidatedMessageText(bool isValidated)
        {
            return isValidated ? Validated : NotValidated;
        }

        /// <summary>
        /// Only the exact Validated text maps to true; any other text, including empty or null,
        /// reads as not validated.
        /// </summary>
        protected static bool GetValidated(string validated)
        {
            return validated == Validated;
        }

        protected static bool AddParameter(ILisLogger logger, Parameters parameters, ParamObject param)
        {
            // Duplicates are detected by parameter name only; the first parameter with a name is
            // kept, and the later one is logged and rejected with false.
            ParamObject duplicatedParam = parameters.FirstOrDefault<ParamObject>(p => { return p.Name == param.Name; });
            if (duplicatedParam != null)
            {
                LisRecorder.RecordInfo(logger, "LisObjectConvertorBase.AddParameter:unexpected, duplicated parameter found, param is {0}, find is {1}.", param, duplicatedParam);
                return false;
            }

            parameters.Add(param);
            return true;
        }

        /// <summary>
        /// Gets the parameters sequence version.
        /// </summary>
        /// <param name="info">analyzer information which contains parameters sequence version.</param>
        /// <returns>parameters sequence version.</returns>
        protected static ParaSeqVer GetsParaSeqVer(AnalyseInfo info)
        {
            // Converts by underlying numeric value, so the ParaVersion and ParaSeqVer enums must
            // keep matching numbers.
            return (ParaSeqVer)info.ParaVersion;
        }

        /// <summary>
        /// Gets the scatter dimension type.
        /// </summary>
        /// <param name="type">source scatter diemension type.</param>
        /// <returns>scatter diemension type.</returns>
        protected static CustomControls.DimensionType GetsDimensionType(CommonTypes.DimensionType type)
        {
            // A numeric cast between the two DimensionType enums, which therefore must keep their
            // members aligned by value.
            return (CustomControls.DimensionType)type;
        }

        /// <summary>
        /// Gets the grey cell types.
        /// </summary>
        /// <param name="graph">The cytogram datas.</param>
        /// <returns>The grey cell types.</returns>
        protected static CellType[] GetsGrayCells(GraphData graph)
        {
            // A null graph or null hidden flags both yield an empty array, meaning no cell type is
            // greyed.
            if (graph == null)
            {
                return new CellType[0];
            }

            byte[] hiddenFlags = graph.ScatterHiddenFlags;
            hiddenFlags = hiddenFlags == null ? new byte[0] : hiddenFlags;
            // Each index from CollectionAdditory.ToMaskIndice is cast directly to CellType, so
            // index n stands for the CellType with value n.
            CellType[] grayCells = CollectionAdditory.ToMaskIndice(hiddenFlags).Select(i => { return (CellType)i; }).ToArray();
            return grayCells;
        }

        protected static byte[] GetsHistData(Histogram hist)
        {
            if (hist == null)
            {
                return null;
            }

            byte[] arrayBuf = hist.GetData();
            if (arrayBuf == null)
            {
                return null;
            }

            // HistLen gives the number of valid bytes in the buffer; for a 300-byte buffer with
            // HistLen 256 the first 256 bytes are copied.
            int length = hist.HistLen;
            // A declared length longer than the buffer is treated as invalid and gives null
            // instead of a partial copy.
            if (length > arrayBuf.Length)
            {
                return null;
            }

            var returnBuf = new byte[length];
            Array.Copy(arrayBuf, returnBuf, length);
            return returnBuf;
        }

        protected static byte[] ToByteArray(List<float> list)
        {
            // An empty list gives null, not an empty array, the same result as a null list.
            if (list == null || list.Count <= 0)
            {
                return null;
            }

            // The size of one float is taken from BitConverter, which gives 4 bytes, so three
            // values give a 12-byte array.
            float f = 1.0F;
            byte[] bytesOfSingleF = BitConverter.GetBytes(f);
            int nLen = bytesOfSingleF.Length;
            byte[] returnBytes = new byte[list.Count * nLen];
            int nPos = 0;
            foreach (var e in list)
            {
                float y = (float)e;
                // Bytes follow the machine's byte order; on a little-endian machine 1.0f is
                // written as 00 00 80 3F.
                byte[] bytes = BitConverter.GetBytes(y);
                Array.Copy(bytes, 0, returnBytes, nPos, nLen);
                nPos += nLen;
            }

            return returnBytes;
        }

        protected static string GetParamDoubtFlag(ParamObject para)
        {
            const bool Doubted = true;
            bool isDoubted = (para.Flag & ParamFlag.Dubitable) != 0;
            // The result is "A" when the Dubitable bit is set and "N" otherwise.
            return isDoubted == Doubted ? "A" : "N";
        }

        /// <summary>
        /// The Modify flag text takes priority; the Modified flag is only looked up when Modify is
        /// not set, and an empty string means neither is set.
        /// </summary>
        protected static string GetParamEditFlag(ParamObject para)
        {
            string paramFlag = GetParamFlag(para, ParamFlag.Modify);
            if (!string.IsNullOrEmpty(paramFlag))
            {
                return paramFlag;
            }

            paramFlag = GetParamFlag(para, ParamFlag.Modified);
            return paramFlag;
        }

        protected static string GetParamFlag(ParamObject para, ParamFlag flagSpecified)
        {
            // Returns the key of the first attribute whose flag equals the requested one, and only
            // if the parameter has that bit; the loop stops at that first match even when the bit
            // is not set.
            foreach (string flag in paramFlagAttributes.Keys)
            {
                ProtocolParamFlagAttribute attribute = paramFlagAttributes[flag];
                if (attribute.Flag == flagSpecified)
                {
                    bool isSpecified = (para.Flag & flagSpecified) != 0;
                    return isSpecified ? flag : string.Empty;
                }
            }

            return string.Empty;
        }

        protected static string GetFormattedParamValue(UnitConvertInfo unitInfo, ParamObject para, AnalyzerResultFormattingParam formattingParam)
        {
            const ParamObjectStatus Reviewed = ParamObjectStatus.ReView;
            // Checks the ReView bit within the status bits, so other status bits set alongside it
            // do not hide a review.
            bool isReviewed = ((int)para.Status & (int)Reviewed) == (int)Reviewed;
            // The postfix is appended after a space only for reviewed parameters with a non-empty
            // postfix; a value formatted as "4.52" with postfix "R" becomes "4.52 R".
            return isReviewed && !string.IsNullOrEmpty(formattingParam.ReviewedParamResultPostfix) ?
                string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0} {1}", ParamObject.FormatParamValue(unitInfo, para.Result), formattingParam.ReviewedParamResultPostfix) :
                ParamObject.FormatParamValue(unitInfo, para.Result);
        }

        protected static string GetParamHighLowFlag(ParamObject para)
        {
            // The high or low state is computed by ParamCalService; any state other than Low or
            // High gives an empty flag.
            HighLowAlaram alarm = ParamCalService.CalParamHighLowFlag(para);
            switch (alarm)
            {
                case HighLowAlaram.Low:
                    return "L";
                case HighLowAlaram.High:
                    return "H";
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Renders the scattergram through ScatterGraphCtrl2D, then re-encodes it as 8-bit indexed
        /// PNG or BMP and returns the encoded bytes, or null when data, dimensions or a bitmap
        /// image is missing.
        /// </summary>
        protected static byte[] DrawScatterBmp(ILisLogger logger, DataName type, ParaSeqVer ver, CellType[] grayCells, CommonTypes.Scattergram scatter, bool isPrint, bool isPng)
        {
            byte[] rawData = null;
            bool isImgBitmap = false;
            bool isSuccess = false;
            try
            {
                rawData = scatter.DataBuf;
                if (rawData == null || scatter.Dimensions == null)
                {
                    return null;
                }

                using (var scatterCtrl = new ScatterGraphCtrl2D())
                {
                    // The scatter control is square, using the histogram unitary height for both
                    // sides.
                    scatterCtrl.Size = new System.Drawing.Size(HistUnitaryHeight, HistUnitaryHeight);
                    scatterCtrl.Isprint = isPrint;
                    // Dimension types are converted enum to enum with GetsDimensionType, keeping
                    // each value as it is.
                    Dictionary<CustomControls.DimensionType, int> scatterDims = scatter.Dimensions.ToDictionary(d => LisObjectConvertorBase.GetsDimensionType(d.Type), d => d.Value);
                    CoordinateInfo info = new CoordinateInfo(scatterDims);
                    using (System.Drawing.Image image = scatterCtrl.GetImage(type, info, rawData, grayCells, ver, GetScatterExtraData(scatter), GraphStyle.CommonStyle))
                    {
                        isImgBitmap = image is System.Drawing.Bitmap;
                        if (!isImgBitmap)
                        {
                            return null;
                        }

                        // The clone to 8bpp indexed format keeps the encoded image small; the
                        // original image is disposed by its own using block.
                        using (System.Drawing.Bitmap clonedImage = ((System.Drawing.Bitmap)image).Clone(
                            new System.Drawing.Rectangle(0, 0, image.Width, image.Height), System.Drawing.Imaging.PixelFormat.Format8bppIndexed))
                        {
                            using (var stream = new MemoryStream())
                            {
                                System.Drawing.Imaging.ImageFormat imageFormat = isPng ? System.Drawing.Imaging.ImageFormat.Png : System.Drawing.Imaging.ImageFormat.Bmp;
                                clonedImage.Save(stream, imageFormat);

                                var bmp = new byte[stream.Length];
                                // GetBuffer can return an internal array longer than the data
                                // written, so only stream.Length bytes are copied.
                                Array.Copy(stream.GetBuffer(), bmp, bmp.Length);
                                isSuccess = true;
                                return bmp;
                            }
                        }
                    }
                }
            }
            finally
            {
                // Every exit without success is logged, both early returns with null and
                // exceptions, which still propagate after the log call.
                if (!isSuccess)
                {
                    LisRecorder.RecordInfo(logger, "LisObjectConvertorBase.DrawScatterBmp:fail, type is {0}, scatter is {1}, isPrint is {2}, rawData is {3}, isImgBitmap is {4}, isSuccess is {5}.",
                                           type, scatter, isPrint, rawData, isImgBitmap, isSuccess);
                }
            }
        }

        /// <summary>
        /// Follows the same render, re-encode and log-on-failure steps as DrawScatterBmp, but for a
        /// histogram drawn by HistogramGraphCtrl2D.
        /// </summary>
        protected static byte[] DrawHistBmp(ILisLogger logger, HistType histType, Histogram hist, bool isPrint, bool isPng)
        {
            byte[] rawData = null;
            bool isImgBitmap = false;
            bool isSuccess = false;
            try
            {
                rawData = hist.GetData();
                if (rawData == null)
                {
                    return null;
                }

                using (var histCtrl = new HistogramGraphCtrl2D())
                {
                    // The histogram image is HistUnitaryHeight wide and a fixed 105 pixels high.
                    histCtrl.Size = new System.Drawing.Size(HistUnitaryHeight, 105);
                    histCtrl.Isprint = isPrint;
                    // All histogram metadata, such as total, length, unitary height, left and
                    // right bounds and max X, goes with the raw bytes so the control can scale the
                    // curve.
                    var histData = new HistogramData(hist.Total, hist.HistLen, hist.UnitaryHeight, hist.Left, hist.Right, rawData, hist.MaxXCoord);
                    using (System.Drawing.Image image = histCtrl.GetImage(histType, histData))
                    {
                        isImgBitmap = image is System.Drawing.Bitmap;
                        if (!isImgBitmap)
                        {
                            return null;
                        }

                        using (System.Drawing.Bitmap clonedImage = ((System.Drawing.Bitmap)image).Clone(
                            new System.Drawing.Rectangle(0, 0, image.Width, image.Height), System.Drawing.Imaging.PixelFormat.Format8bppIndexed))
                        {
                            using (var stream = new MemoryStream())
                            {
                                System.Drawing.Imaging.ImageFormat imageFormat = isPng ? System.Drawing.Imaging.ImageFormat.Png : System.Drawing.Imaging.ImageFormat.Bmp;
                                clonedImage.Save(stream, imageFormat);

                                var bmp = new byte[stream.Length];
                                Array.Copy(stream.GetBuffer(), bmp, bmp.Length);
                                isSuccess = true;
                                return bmp;
                            }
                        }
                    }
                }
            }
            finally
            {
                if (!isSuccess)
                {
                    LisRecorder.RecordInfo(logger, "LisObjectConvertorBase.DrawHistBmp:fail, histType is {0}, hist is {1}, isPrint is {2}, rawData is {3}, isImgBitmap is {4}, isSuccess is {5}.",
                                           histType, hist, isPrint, rawData, isImgBitmap, isSuccess);
                }
            }
        }

        /// <summary>
        /// Chromatograms follow the same rendering steps; a null chromatogram returns null, and the
        /// failure is logged in the finally block.
        /// </summary>
        protected static byte[] DrawChromaBmp(ILisLogger logger, Chromatogram chroma, bool isPrint, bool isPng)
        {
            bool isImgBitmap = false;
            bool isSuccess = false;
            try
            {
                if (null == chroma)
                {
                    return null;
                }

                using (var chromaCtrl = new ChromatoGraphCtrl2D())
                {
                    chromaCtrl.Isprint = isPrint;
                    List<ChromatoPeakData> peakDatas = new List<ChromatoPeakData>();
                    if (chroma.Peaks != null)
                    {
                        // Each peak type is translated with PeakTypeMap into the control's peak
                        // data; a null peak list gives a chart without peaks.
                        foreach (var peak in chroma.Peaks)
                        {
                            peakDatas.Add(new ChromatoPeakData(PeakTypeMap[peak.Type], peak.RTime, peak.Area, peak.AreaPercent, peak.StartTime, peak.EndTime));
                        }
                    }

                    var chromaData = new ChromatogramData(chroma.MaxAxisX, chroma.MaxAxisY, chroma.Wave, chroma.BaseLine, chroma.TotalArea, peakDatas);
                    // The chromatogram image uses a fixed size of 345 by 182 pixels, unlike the
                    // histogram and scatter sizes.
                    var chromaSize = new System.Drawing.Size(345, 182);
                    using (System.Drawing.Image image = chromaCtrl.GetImage(chromaData, chromaSize))
                    {
                        isImgBitmap = image is System.Drawing.Bitmap;
                        if (!isImgBitmap)
                        {
                            return null;
                        }

                        using (System.Drawing.Bitmap clonedImage = ((System.Drawing.Bitmap)image).Clone(
                            new System.Drawing.Rectangle(0, 0, image.Width, image.Height), System.Drawing.Imaging.PixelFormat.Format8bppIndexed))
                        {
                            using (var stream = new MemoryStream())
                            {
                                System.Drawing.Imaging.ImageFormat imageFormat = isPng ? System.Drawing.Imaging.ImageFormat.Png : System.Drawing.Imaging.ImageFormat.Bmp;
                                clonedImage.Save(stream, imageFormat);

                                var bmp = new byte[stream.Length];
                                Array.Copy(stream.GetBuffer(), bmp, bmp.Length);
                                isSuccess = true;
                                return bmp;
                            }
                        }
                    }
                }
            }
            finally
            {
                if (!isSuccess)
                {
                    LisRecorder.RecordInfo(logger, "LisObjectConvertorBase.DrawChromaBmp:fail, chroma is {0}, isImgBitmap is {1}, isSuccess is {2}.",
                                           chroma, isImgBitmap, isSuccess);
                }
            }
        }

        /// <summary>
        /// Builds all histograms and scattergrams from attribute values previously collected by
        /// ReadGraph, each from its own set of attribute keys.
        /// </summary>
        protected static void FillGraphData(ILisLogger logger, ProtocolGraphData rawData, AnalyseInfo analyzeInfo, GraphData graph)
        {
            graph.RbcHist = CreateHistogram(logger, rawData, HistRbcValidLen, attributeHistRbcTotal, attributeHistRbcLeft, attributeHistRbcRight, attributeHistRbcMetaLen, attributeHistRbcData, HistUnitaryHeight);
            graph.PltHist = CreateHistogram(logger, rawData, HistPltValidLen, attributeHistPltTotal, attributeHistPltLeft, attributeHistPltRight, attributeHistPltMetaLen, attributeHistPltData, HistUnitaryHeight);
            graph.DiffScatter = CreateScattergram(logger, rawData, attributeScatterDiffFscDimension, attributeScatterDiffSscDimension, attributeScatterDiffFlDimension, attributeScatterDiffFsclogDimension, attributeScatterDiffMetaLen, attributeScatterDiffBinData);
            graph.BasoScatter = CreateScattergram(logger, rawData, attributeScatterBasoFscDimension, attributeScatterBasoSscDimension, attributeScatterBasoFLDimension, attributeScatterBasoFsclogDimension, attributeScatterBasoMetaLen, attributeScatterBasoBinData);
            graph.NrbcScatter = CreateScattergram(logger, rawData, attributeScatterNrbcFscDimension, attributeScatterNrbcSscDimension, attributeScatterNrbcFLDimension, attributeScatterNrbcFsclogDimension, attributeScatterNrbcMetaLen, attributeScatterNrbcBinData);
            graph.RetScatter = CreateScattergram(logger, rawData, attributeScatterRetFscDimension, attributeScatterRetSscDimension, attributeScatterRetFLDimension, attributeScatterRetFsclogDimension, attributeScatterRetMetaLen, attributeScatterRetBinData);
            // The WNB scattergram reads its bin data from attributeScatterWnbBinData.
            graph.WnbScatter = CreateScattergram(logger, rawData, attributeScatterWnbFscDimension, attributeScatterWnbSscDimension, attributeScatterWnbFLDimension, attributeScatterWnbFsclogDimension, attributeScatterWnbMetaLen, attributeScatterWnbBinData);

            // A missing version attribute becomes an empty string, which TryGetKey is given
            // together with BC6800ParaV1 as its fallback.
            string paraVer = rawData.ContainsKey(attributeScatterCommonParaVer) ? rawData[attributeScatterCommonParaVer] : string.Empty;
            analyzeInfo.ParaVersion = TryGetKey<ParaVersion, string>(ParaVersionConsts, paraVer, ParaVersion.BC6800ParaV1);

            string encodedHiddenFlags = rawData.ContainsKey(attributeScatterCommonGraphicFlags) ? rawData[attributeScatterCommonGraphicFlags] : string.Empty;
            // Hidden flags arrive as base64 text; a missing or undecodable value ends up as an
            // empty byte array before being converted to mask bytes, which GetsGrayCells later
            // reads back.
            byte[] data = TryFromBase64String(logger, encodedHiddenFlags);
            data = data == null ? new byte[0] : data;
            graph.ScatterHiddenFlags = CollectionAdditory.ToMaskBytes(data.Select<byte, int>(b => { return b; }).ToArray());
        }

        /// <summary>
        /// Stores the value only for known histogram or scatter attributes, and a repeated id
        /// overwrites the earlier value; false tells the caller that the id is not a graph
        /// attribute, so it can try other readers.
        /// </summary>
        protected static bool ReadGraph(ProtocolGraphData graphData, string id, string value)
        {
            if (histAttributes.Contains(id))
            {
                graphData[id] = value;
                return true;
            }

            if (scatterAttributes.Contains(id))
            {
                graphData[id] = value;
                return true;
            }

            return false;
        }

        protected static BitArray CreateAlertBitArray()
        {
            // 16 bytes give 128 alert bits, all cleared at start.
            return new BitArray(new byte[16]);
        }

        protected static void SetAlerts(AbnormalAlarm alarm, BitArray alertArray)
        {
            // The buffer must match the 16 bytes from CreateAlertBitArray; CopyTo packs bit 0 into
            // the lowest bit of byte 0, so bit 9 set gives bytes[1] equal to 0x02.
            var bytes = new byte[16];
            alertArray.CopyTo(bytes, 0);
            alarm.SetAlarms(bytes);
        }

        protected static bool ReadAlert(BitArray alerts, string id, string value)
        {
            // Unknown ids return false so the caller can try another reader; known ids always
            // return true, whether or not a bit was set.
            if (!alertAttributes.ContainsKey(id))
            {
                return false;
            }

            AbnormalAlert abnormalAlert = (AbnormalAlert)(alertAttributes.ContainsKey(id) ? (int)alertAttributes[id].Alert : -1);
            if (abnormalAlert == (AbnormalAlert)(-1))
            {
                return true;
            }

            // Only the exact text "T" sets the alert bit; any other value leaves it as it is.
            if (value == "T")
            {
                alerts.Set((int)abnormalAlert, true);
            }

            return true;
        }

        /// <summary>
        /// ORs together the flag of every known flag id that appears in the array; ids with no
        /// attribute entry are ignored, and an empty array gives ParamFlag.None.
        /// </summary>
        protected static ParamFlag ToParamFlag(string[] flags)
        {
            var flag = ParamFlag.None;
            foreach (string flagId in paramFlagAttributes.Keys)
            {
                if (flags.Contains<string>(flagId))
                {
                    flag |= paramFlagAttributes[flagId].Flag;
                }
            }

            return flag;
        }

        /// <summary>
        /// Text that does not parse, including empty text, becomes the shared empty parameter
        /// value, not zero.
        /// </summary>
        protected static double ToParamRange(string range)
        {
            double low = 0;
            // The text is parsed with the invariant culture and NumberStyles.Any, so the decimal and
            // group separators do not depend on the machine's regional settings.
            bool isLowGot = double.TryParse(range, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out low);
            if (!isLowGot)
            {
                return ParamConstValues.Instance.EmptyParamValue;
            }

            return low;
        }

        protected static string ToProtocolUnit(string unit)
        {
            // Matches "10^" followed by digits and a slash anywhere in the unit, then replaces
            // every caret, so "10^9/L" becomes "10*9/L".
            if (System.Text.RegularExpressions.Regex.IsMatch(unit, @"10\^[\d]*/"))
            {
                return unit.Replace('^', '*');
            }
            else
            {
                return unit;
            }
        }

        /// <summary>
        /// Numeric text becomes a boxed double; any other text is returned unchanged as a string,
        /// so callers must handle both types.
        /// </summary>
        protected static object ToParamResult(string value)
        {
            double valueDb = 0;
            // The result is parsed with the invariant culture, as in ToParamRange.
            bool isValueDbGot = double.TryParse(value, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out valueDb);
            if (!isValueDbGot)
            {
                return value;
            }

            return valueDb;
        }

        /// <summary>
        /// Produces the id, a colon, a newline, the remark and a final period, so id "R1" with
        /// remark "text" gives "R1:" then "text." on the next line; an empty remark gives an empty
        /// string without the id.
        /// </summary>
        protected static string ToProtocolScanningRemark(string remarkId, string remark)
        {
            if (string.IsNullOrEmpty(remark))
            {
                return string.Empty;
            }

            return string.Format("{0}:{1}{2}.", remarkId, Environment.NewLine, remark);
        }
    }
}
