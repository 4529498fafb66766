/*
 * Converts quality-control data between in-memory objects and the compressed JSON payloads
 * exchanged for HCP. On the outbound path, ResolveQcCommData maps a batch and its tests to
 * HcpQcData and serializes it with Encode. The file overload then writes that JSON to
 * QCSample.json in a temporary directory and zips it to the requested name. On the inbound path,
 * ResolveMqiCommData checks a JSON envelope's CRC and unpacks its Base64, compressed payload into
 * a .mqi file named after the lot. ResolveHcpGroupStatSdi and ResolveHcpGroupStatPi decompress a
 * Base64 string and walk its JSON through a chain of static Parse helpers that fill SDI or
 * precision result objects. The class keeps no state beyond its singleton, and most failures are
 * logged and reported as false or null rather than thrown.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using Quavito.Hematology.CommonTypes;
using Quavito.Hematology.Utility;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Quavito.Hematology.CoreDomains
{
    /// <summary>
    /// HCP数据处理类
    /// </summary>
    public class HcpDataProcessService : IHcpDataProcessService
    {
        /// <summary>
        /// HCP记录文件后缀
        /// </summary>
        private const string FileSuffix = ".mqi";

        /// <summary>
        /// 压缩前文件后缀
        /// </summary>
        private const string ZipFileSuffix = "QCSample.json";

        /// <summary>
        /// 构造方法
        /// </summary>
        private HcpDataProcessService()
        {
        }

        /// <summary>
        /// 单例
        /// </summary>
        private static HcpDataProcessService instance = new HcpDataProcessService();

        /// <summary>
        /// 唯一实例获取
        /// </summary>
        public static HcpDataProcessService Instance
        {
            // The static field initializer already creates the instance, so this branch only
            // matters if the field is null when read.
            get
            {
                if (instance == null)
                {
                    instance = new HcpDataProcessService();
                }

                return instance;
            }
        }

        /// <summary>
        /// 解析ＱＣ测试数据
        /// </summary>
        /// <param name="batch">QC批号</param>
        /// <param name="tests">测试数据集合</param>
        /// <param name="fileDir">临时压缩目录</param>
        /// <param name="fileName">压缩文件名</param>
        /// <returns>是否压缩成功</returns>
        public bool ResolveQcCommData(IQCBatchBase batch, List<IQCTest> tests, string fileDir, string fileName)
        {
            // Both parts must be non-empty because they are combined below into the JSON source
            // path and the zip target path.
            if ((string.IsNullOrEmpty(fileDir)) ||
                (string.IsNullOrEmpty(fileName)))
            {
                return false;
            }

            if (tests == null || batch == null)
            {
                return false;
            }

            bool bResult = false;

            try
            {
                // The intermediate file always has the fixed name QCSample.json inside fileDir, so
                // calls that share a directory reuse the same source file.
                byte[] datas = ResolveQcCommData(batch, tests);
                string source = Path.Combine(fileDir, ZipFileSuffix);

                // Deleting first matters because the stream below opens in Append mode; without
                // it, the new JSON would be added after an older file's content and the result
                // would not be a single JSON document.
                if (File.Exists(source))
                {
                    File.Delete(source);
                }

                using (FileStream fs = new FileStream(source, FileMode.Append, FileAccess.Write,FileShare.None))
                {
                    fs.Write(datas, 0, datas.Length);
                    fs.Flush();
                }

                ZipCompression zip = new ZipCompression();

                // Compression runs only if the JSON file now exists; the zip goes to
                // fileDir/fileName, and the value CompressFile returns becomes this method's
                // result.
                if (File.Exists(source))
                {
                    bResult = zip.CompressFile(source, Path.Combine(fileDir, fileName));
                }

                return bResult;
            }
            catch (Exception err)
            {
                // Every exception is logged first; those that IsCritialException flags are
                // rethrown, and any other one yields false.
                Logger.GenericLogger<Logger.ExceptionLogger>.RecordInfo(err);

                if (ExceptionHelper.IsCritialException(err))
                {
                    throw;
                }

                return false;
            }
        }

        /// <summary>
        /// 解析ＱＣ测试数据
        /// </summary>
        /// <param name="batch">QC批号</param>
        /// <param name="tests">测试数据集合</param>
        /// <returns>解析后的二进制数据</returns>
        public byte[] ResolveQcCommData(IQCBatchBase batch, List<IQCTest> tests)
        {
            // A null batch or test list gives null, not an empty payload; an empty test list still
            // produces JSON with an empty QCSamples array.
            if (batch == null || tests == null)
            {
                return null;
            }

            // One HcpQCSample is built per kept test, each stamped with the batch's instrument
            // serial and material lot, and the whole HcpQcData (Version "1.0" plus the sample
            // array) is serialized at the end.
            HcpQcData qcData = new HcpQcData();

            List<HcpQCSample> samples = new List<HcpQCSample>();

            foreach (IQCTest test in tests)
            {
                // Tests without Results are skipped entirely, so the output can hold fewer samples
                // than there were tests.
                if (null == test.Results)
                {
                    continue;
                }

                HcpQCSample sample = new HcpQCSample();
                sample.Serial = batch.InstrumentInfo.SerialNo;
                sample.AnalyzeTime = test.TestTime;
                sample.LotNo = batch.MaterialInfo.LotNo;

                List<HcpParameter> parameters = new List<HcpParameter>();

                // Values come from ResultsInCurrentUnit, so the unit stored with each parameter is
                // the one its result is currently expressed in.
                foreach (ParamObject param in test.ResultsInCurrentUnit)
                {
                    HcpParameter paramEntity = new HcpParameter();
                    paramEntity.Unit = param.Unit;
                    paramEntity.Name = NativeDataTransConverter.GetNativeHCPParamName(param.FullName);

                    // Parameters with no HCP name from NativeDataTransConverter are left out of
                    // the sample.
                    if (string.IsNullOrEmpty(paramEntity.Name))
                    {
                        continue;
                    }

                    // A double OrgResult is used as is; any other value goes through its string
                    // form, so "1,234.5" becomes 1234.5 under the invariant culture, while "abc"
                    // yields the double.MaxValue marker.
                    double paramValue = (param.OrgResult is double) ? (double)param.OrgResult : ToParamResult((param.OrgResult).ToString());

                    // The marker means the value could not be parsed, so the parameter is dropped;
                    // a result that really equals double.MaxValue is dropped the same way.
                    if (double.MaxValue.Equals(paramValue))
                    {
                        continue;
                    }

                    paramEntity.Result = paramValue;
                    parameters.Add(paramEntity);
                }

                // A test whose parameters were all dropped still produces a sample, with an empty
                // Parameters array.
                sample.Parameters = parameters.ToArray();
                samples.Add(sample);
            }

            qcData.QCSamples = samples.ToArray();
            // Encode returns null when serialization fails with a non-critical exception or gives
            // empty text.
            return Encode(qcData);
        }

        /// <summary>
        /// 解析MQI数据
        /// </summary>
        /// <param name="data">待解压数据</param>
        /// <param name="mqiFileDir">保存临时目录</param>
        /// <param name="mqiFilePath">mqi文件全路径</param>
        /// <returns>解析结果</returns>
        public bool ResolveMqiCommData(byte[] data, string mqiFileDir, ref string mqiFilePath)
        {
            // A null or empty payload fails before any parsing or logging.
            if (data == null || data.Length <= 0)
            {
                return false;
            }

            // These locals are declared outside the try so the finally block can log whatever was
            // extracted before a failure.
            long crc = 0;
            bool isParseOk = false;

            string dataString = string.Empty;

            string crcValue = string.Empty;
            string lotNo = string.Empty;
            string parseResult = string.Empty;
            string filePath = string.Empty;

            try
            {
                string source = System.Text.Encoding.UTF8.GetString(data);
                // The payload must be a UTF-8 JSON object whose Data, Crc, LotNo and Result fields
                // are all non-empty; Result is only checked for presence and logged.
                JObject json = JObject.Parse(source);

                dataString = GetTokenValue(json, "Data");
                crcValue = GetTokenValue(json, "Crc");
                lotNo = GetTokenValue(json, "LotNo");
                parseResult = GetTokenValue(json, "Result");

                if (string.IsNullOrEmpty(dataString) ||
                    string.IsNullOrEmpty(lotNo) ||
                    string.IsNullOrEmpty(crcValue) ||
                    string.IsNullOrEmpty(parseResult) ||
                    !long.TryParse(crcValue, out crc))
                {
                    return false;
                }

                // The CRC-32 is computed over the UTF-8 bytes of the Base64 text itself, not over
                // the decoded data, and must equal Crc read as a decimal long.
                ICSharpCode.SharpZipLib.Checksum.Crc32 crc32 = new ICSharpCode.SharpZipLib.Checksum.Crc32();
                crc32.Reset();
                crc32.Update(System.Text.Encoding.UTF8.GetBytes(dataString));

                if (crc32.Value != crc)
                {
                    return false;
                }

                // Base64 decoding happens only after the checksum matches; malformed Base64 throws
                // a FormatException, which the general catch turns into false.
                byte[] dataBuffer = Convert.FromBase64String(dataString);

                string strPath = mqiFileDir;
                // The file name comes from the payload's LotNo with .mqi appended, so the output
                // location depends on text received from the sender.
                filePath = FileSystemOperator.CombinePath(strPath, lotNo) + FileSuffix;

                // A LotNo whose combined path resolves outside mqiFileDir, such as one that climbs
                // with "..", is rejected before any directory or file is touched.
                if (!IsPathInDirectory(mqiFileDir, filePath))
                {
                    return false;
                }

                if (!Directory.Exists(mqiFileDir))
                {
                    FileSystemOperator.CreateDir(mqiFileDir, true);
                }

                // An existing file for the same lot is removed, so each call replaces the previous
                // one rather than merging with it.
                if (File.Exists(filePath))
                {
                    FileSystemOperator.DeleteFile(filePath);
                }

                // The ref path is set before decompression, so if decompression or writing fails
                // afterwards the caller still receives this path while the method returns false
                // and the file may be missing or incomplete.
                mqiFilePath = filePath;

                ZipCompression zip = new ZipCompression();
                byte[] decompressbytes = zip.DecompressBtyes(dataBuffer);

                // FileMode.Create would also truncate an existing file, so the delete above and
                // this mode both ensure only the new bytes remain.
                using (FileStream writer = new FileStream(filePath, FileMode.Create, FileAccess.Write))
                {
                    writer.Write(decompressbytes, 0, decompressbytes.Length);
                }

                // isParseOk becomes true only here, so the trace entry in finally is written only
                // for calls that did not succeed.
                isParseOk = true;
                return true;
            }
            catch (JsonException ex)
            {
                Logger.GenericLogger<Logger.ExceptionLogger>.RecordInfo(ex);
                return false;
            }
            catch (ArgumentException ex)
            {
                Logger.GenericLogger<Logger.ExceptionLogger>.RecordInfo(ex);
                return false;
            }
            catch (IOException ex)
            {
                Logger.GenericLogger<Logger.ExceptionLogger>.RecordInfo(ex);
                return false;
            }
            catch (Exception ex)
            {
                Logger.GenericLogger<Logger.ExceptionLogger>.RecordInfo(ex);
                return false;
            }
            finally
            {
                // On failure this records every extracted field; crc still reads 0 when Crc was
                // missing or did not parse.
                Logger.GenericLogger<Logger.TraceLogger>.RecordInfoIf(!isParseOk, string.Format("HcpDataProcessService.ResolveMqiCommData:fail, lotNo is {0}, Result is {1}, Data is {2}, CRC is {3}, calculate crc is {4}.", lotNo, parseResult, dataString, crcValue, crc.ToString()));
            }
        }

        /// <summary>
        /// 解析HCP组统计结果(/info/group_stat_sdi)
        /// </summary>
        /// <param name="datastr">待解析内容</param>
        /// <param name="sdi">SDI统计结果对象</param>
        /// <returns>true成功；否则失败</returns>
        public bool ResolveHcpGroupStatSdi(string datastr, out HcpGroupStatSdi sdi)
        {
            // sdi stays null until the JSON has parsed, but once created it remains assigned even
            // when a later step fails, so callers must check the return value rather than testing
            // sdi for null.
            sdi = null;
            JObject json = null;
            bool parseBasicRes = false;
            bool parseSampleRes = false;

            try
            {
                if (string.IsNullOrEmpty(datastr))
                {
                    return false;
                }

                // The input is Base64 text of compressed UTF-8 JSON and is undone in that order:
                // Base64 decode, decompress, then UTF-8 decode.
                ZipCompression zip = new ZipCompression();
                byte[] datasBuf = Convert.FromBase64String(datastr);
                byte[] decompressbytes = zip.DecompressBtyes(datasBuf);
                string source = Encoding.UTF8.GetString(decompressbytes);

                json = JObject.Parse(source);

                sdi = new HcpGroupStatSdi();
                // Serial and LotNo must parse before any sample is read; a failure there skips
                // sample parsing and returns false.
                parseBasicRes = ParseSdiBasicInfo(json, sdi);

                if (!parseBasicRes)
                {
                    return false;
                }

                // The result depends on ParseQcSamples, which succeeds even when the document has
                // no samples.
                parseSampleRes = ParseQcSamples(json, sdi);
                return parseSampleRes;
            }
            catch (ArgumentException ex)
            {
                Logger.GenericLogger<Logger.ExceptionLogger>.RecordInfo(ex);
                return false;
            }
            catch (FormatException ex)
            {
                Logger.GenericLogger<Logger.ExceptionLogger>.RecordInfo(ex);
                return false;
            }
            catch (JsonException ex)
            {
                Logger.GenericLogger<Logger.ExceptionLogger>.RecordInfo(ex);
                return false;
            }
            catch (OverflowException ex)
            {
                Logger.GenericLogger<Logger.ExceptionLogger>.RecordInfo(ex);
                return false;
            }
            catch (Exception ex)
            {
                Logger.GenericLogger<Logger.ExceptionLogger>.RecordInfo(ex);
                return false;
            }
            finally
            {
                // This trace runs for both success and failure, recording how far parsing got.
                Logger.GenericLogger<Logger.TraceLogger>.RecordInfo("HcpDataProcessService.ResolveHcpGroupStatSdi:finished, sdi is {0}, parseBasicRes is {1}, parseSampleRes is {2}.", sdi, parseBasicRes, parseSampleRes);
            }
        }

        /// <summary>
        /// 解析HCP组精密度统计结果(/info/group_stat_pi)
        /// </summary>
        /// <param name="datastr">待解析内容</param>
        /// <param name="pi">精密度统计结果对象</param>
        /// <returns>true成功；否则失败</returns>
        public bool ResolveHcpGroupStatPi(string datastr, out HcpGroupStatPi pi)
        {
            // pi follows the same rule as sdi in the SDI overload: it can be a partly filled
            // object while the method returns false.
            pi = null;
            JObject json = null;
            bool parseBasicRes = false;
            bool parseBatchRes = false;

            try
            {
                if (string.IsNullOrEmpty(datastr))
                {
                    return false;
                }

                // The same Base64, decompress, UTF-8 sequence as the SDI overload is applied to
                // the input.
                ZipCompression zip = new ZipCompression();
                byte[] datasBuf = Convert.FromBase64String(datastr);
                byte[] decompressbytes = zip.DecompressBtyes(datasBuf);
                string source = Encoding.UTF8.GetString(decompressbytes);

                json = JObject.Parse(source);

                pi = new HcpGroupStatPi();
                // Only Serial is required at this level; batch parsing starts only after it is
                // found.
                parseBasicRes = ParsePiBasicInfo(json, pi);

                if (!parseBasicRes)
                {
                    return false;
                }

                // Unlike the SDI path, a document without a non-empty Batches array fails at this
                // step.
                parseBatchRes = ParseQcBatches(json, pi);
                return parseBatchRes;
            }
            catch (ArgumentException ex)
            {
                Logger.GenericLogger<Logger.ExceptionLogger>.RecordInfo(ex);
                return false;
            }
            catch (FormatException ex)
            {
                Logger.GenericLogger<Logger.ExceptionLogger>.RecordInfo(ex);
                return false;
            }
            catch (JsonException ex)
            {
                Logger.GenericLogger<Logger.ExceptionLogger>.RecordInfo(ex);
                return false;
            }
            catch (OverflowException ex)
            {
                Logger.GenericLogger<Logger.ExceptionLogger>.RecordInfo(ex);
                return false;
            }
            catch (Exception ex)
            {
                Logger.GenericLogger<Logger.ExceptionLogger>.RecordInfo(ex);
                return false;
            }
            finally
            {
                Logger.GenericLogger<Logger.TraceLogger>.RecordInfo("HcpDataProcessService.ResolveHcpGroupStatPi:finished, pi is {0}, parseBasicRes is {1}, parseBatchRes is {2}.", pi, parseBasicRes, parseBatchRes);
            }
        }

        /// <summary>
        /// 获取JSON数据中的Token值
        /// </summary>
        /// <param name="obj">Json Obj对象</param>
        /// <param name="path">路径</param>
        /// <returns>Token值；不存在时为空字符串</returns>
        private static string GetTokenValue(JToken obj, string path)
        {
            // string.Empty is returned for null input, an empty path or a missing token, so
            // callers treat absent and empty values alike.
            if (obj == null || string.IsNullOrEmpty(path))
            {
                return string.Empty;
            }

            // Each path used in this class is a plain property name, so SelectToken looks up a
            // direct child property.
            JToken tok = obj.SelectToken(path);

            if (tok == null)
            {
                return string.Empty;
            }

            // For a string value this is the raw text; a nested object or array yields its JSON
            // text instead.
            return tok.ToString();
        }

        /// <summary>
        /// 判断文件路径是否位于指定目录内
        /// </summary>
        /// <param name="baseDir">目录</param>
        /// <param name="path">文件路径</param>
        /// <returns>true位于目录内；否则false</returns>
        private static bool IsPathInDirectory(string baseDir, string path)
        {
            // The root is made absolute with exactly one trailing separator, so "C:\data" and
            // "C:\data\" both become "C:\data\", and a sibling such as "C:\data2\x.mqi" fails the
            // prefix test; an empty baseDir means the current directory.
            string root = Path.GetFullPath(string.IsNullOrEmpty(baseDir) ? "." : baseDir)
                .TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            string full = Path.GetFullPath(path);
            // The test ignores case, so "c:\DATA\a.mqi" counts as inside "C:\data".
            return full.StartsWith(root, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// 将测量值转换为Double类型
        /// </summary>
        /// <param name="result">测量值</param>
        /// <returns>转换后的值；失败时为double.MaxValue</returns>
        private static double ToParamResult(string result)
        {
            double newResult = 0.0;

            // Float plus AllowThousands under the invariant culture accepts forms like "1,234.5",
            // "-0.5" or "1e3".
            if (double.TryParse(result, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out newResult))
            {
                return newResult;
            }

            // double.MaxValue is the failure marker that ResolveQcCommData checks before keeping a
            // parameter.
            return double.MaxValue;
        }

        /// <summary>
        /// 验证统计结果是否为合法的 SDI--**** 或 Double类型
        /// </summary>
        /// <param name="stat">统计结果</param>
        /// <returns>true合法；false非法</returns>
        private static bool IsValidStat(string stat)
        {
            if (string.IsNullOrEmpty(stat))
            {
                return false;
            }

            // The literal "****" is accepted in place of a number, matched exactly and
            // case-sensitively.
            if (string.Equals(stat, "****"))
            {
                return true;
            }

            double statOut = 0.0;
            // NumberStyles.Any with the invariant culture accepts forms like "1,000", "-0.5" or
            // "2e-3"; the parsed number is discarded and callers keep the original string.
            return double.TryParse(stat, NumberStyles.Any, CultureInfo.InvariantCulture, out statOut);
        }

        /// <summary>
        /// 编码序列化
        /// </summary>
        /// <param name="obj">对象</param>
        /// <returns>二进制集合</returns>
        private static byte[] Encode(object obj)
        {
            if (obj == null)
            {
                return null;
            }

            try
            {
                // The default serializer writes public properties by name, so HcpQcData becomes an
                // object with Version and QCSamples, and each sample carries Serial, LotNo, Mode,
                // AnalyzeTime and Parameters.
                JsonSerializer serializer = new JsonSerializer();
                StringWriter stringWriter = new StringWriter();

                serializer.Serialize(new JsonTextWriter(stringWriter), obj);

                string reqstr = stringWriter.ToString();

                // Empty serializer output is treated as failure and yields null rather than an
                // empty array.
                if (!string.IsNullOrEmpty(reqstr))
                {
                    byte[] bytes = System.Text.Encoding.UTF8.GetBytes(stringWriter.ToString());
                    return bytes;
                }

                return null;
            }
            catch (Exception ex)
            {
                Logger.GenericLogger<Logger.ExceptionLogger>.RecordInfo(ex);

                // Critical exceptions are rethrown after logging; all others are reported as a
                // null result.
                if (ExceptionHelper.IsCritialException(ex))
                {
                    throw;
                }

                return null;
            }
        }

        /// <summary>
        /// SDI解析基本信息
        /// </summary>
        /// <param name="token">待解析Json对象</param>
        /// <param name="sdi">SDI解析基本信息</param>
        /// <returns>解析结果</returns>
        private static bool ParseSdiBasicInfo(JToken token, HcpGroupStatSdi sdi)
        {
            try
            {
                // A null token or target fails immediately, before any field is read.
                if (token == null || sdi == null)
                {
                    return false;
                }

                // 解析序列号
                string serial = GetTokenValue(token, "Serial");

                // Serial and LotNo are both required; missing either makes the whole SDI result
                // fail.
                if (string.IsNullOrEmpty(serial))
                {
                    return false;
                }

                sdi.Serial = serial;

                // 解析LotNo
                string lotNo = GetTokenValue(token, "LotNo");

                if (string.IsNullOrEmpty(lotNo))
                {
                    return false;
                }

                sdi.LotNo = lotNo;

                // Lot version可能为空 
                string lotRev = GetTokenValue(token, "LotRevision");
                // LotRevision is stored even when absent, in which case it is the empty string.
                sdi.LotRevision = lotRev;
                return true;
            }
            catch (JsonException ex)
            {
                Logger.GenericLogger<Logger.ExceptionLogger>.RecordInfo(ex);
                return false;
            }
        }

        /// <summary>
        /// SDI解析质控样本
        /// </summary>
        /// <param name="token">待解析Json对象</param>
        /// <param name="sdi">SDI解析基本信息</param>
        /// <returns>解析结果</returns>
        private static bool ParseQcSamples(JToken token, HcpGroupStatSdi sdi)
        {
            int parseFailCount = 0;

            try
            {
                if (token == null || sdi == null)
                {
                    return false;
                }

                // 解析质控样本
                JArray samples = token.SelectToken("QcSamples") as JArray;

                // A missing or empty QcSamples array counts as success, leaving sdi.QcSamples
                // unassigned.
                if (samples == null || samples.Count <= 0)
                {
                    return true;
                }

                List<HcpQcSample> items = new List<HcpQcSample>();
                HcpQcSample item = null;

                // Each sample needs an AnalyzeTime that DateTimeHelper can parse and a successful
                // ParseSampleParamRecords; a failing sample is skipped and counted without failing
                // the call, so three samples with one bad time give two kept and a fail count of
                // 1.
                foreach (JToken child in samples.Children())
                {
                    // 解析测试时间
                    string strTestTime = GetTokenValue(child, "AnalyzeTime");
                    DateTime testTime = new DateTime();

                    if (!DateTimeHelper.TryParse(strTestTime, out testTime))
                    {
                        parseFailCount++;
                        continue;
                    }

                    // 创建质控样本对象
                    item = new HcpQcSample();
                    item.AnalyzeTime = testTime;

                    // 解析测试记录
                    bool res = ParseSampleParamRecords(child, item);

                    if (!res)
                    {
                        parseFailCount++;
                        continue;
                    }

                    // 记录测试样本
                    items.Add(item);
                }

                // Returns true even when every sample was skipped, in which case the list is
                // empty.
                sdi.QcSamples = items;
                return true;
            }
            catch (JsonException ex)
            {
                Logger.GenericLogger<Logger.ExceptionLogger>.RecordInfo(ex);
                return false;
            }
            finally
            {
                // The trace is written only when at least one sample was skipped.
                Logger.GenericLogger<Logger.TraceLogger>.RecordInfoIf(parseFailCount >= 1, "HcpDataProcessService.ParseQcSamples:finished, sdi is {0}, parseFailCount is {1}.", sdi, parseFailCount);
            }
        }

        /// <summary>
        /// 解析HCP测量参数记录
        /// </summary>
        /// <param name="token">待解析Json对象</param>
        /// <param name="sample">质控样本</param>
        /// <returns>true成功；否则失败</returns>
        private static bool ParseSampleParamRecords(JToken token, HcpQcSample sample)
        {
            int parseFailCount = 0;

            try
            {
                if (token == null || sample == null)
                {
                    return false;
                }

                JArray groupParams = token.SelectToken("Params") as JArray;

                // A sample without a non-empty Params array returns false here, which makes
                // ParseQcSamples drop that sample.
                if (groupParams == null || groupParams.Count <= 0)
                {
                    return false;
                }

                List<SdiAnalyzeRecord> records = new List<SdiAnalyzeRecord>();
                SdiAnalyzeRecord record = null;

                foreach (JToken param in groupParams.Children())
                {
                    // 解析名称
                    string paramName = GetTokenValue(param, "ParamName");

                    // Entries without ParamName are skipped and counted; the other entries still
                    // go on.
                    if (string.IsNullOrEmpty(paramName))
                    {
                        parseFailCount++;
                        continue;
                    }

                    // 创建记录对象
                    record = new SdiAnalyzeRecord();
                    record.ParamName = paramName;

                    // 解析Unit       
                    record.Unit = GetTokenValue(param, "Unit");
                    // Unit and Result are stored as text without any validation.
                    record.Result = GetTokenValue(param, "Result");

                    // 记录测试记录
                    records.Add(record);

                    // 解析 ANalyze Record
                    JToken innSectionOne = param.SelectToken("AnalyzeRecord");

                    // The record has already been added to the list, so an entry with no
                    // AnalyzeRecord is kept without statistics and is not counted as a failure.
                    if (innSectionOne == null)
                    {
                        continue;
                    }

                    // If ParseAnalyzeRecord fails, the record stays in the list with whatever
                    // statistics were set before the failing field; only the fail count changes.
                    bool res = ParseAnalyzeRecord(innSectionOne, record);

                    if (!res)
                    {
                        parseFailCount++;
                        continue;
                    }
                }

                // Returns true even if every entry was skipped, leaving an empty list on the
                // sample.
                sample.AnalyzeRecords = records;
                return true;
            }
            catch (JsonException ex)
            {
                Logger.GenericLogger<Logger.ExceptionLogger>.RecordInfo(ex);
                return false;
            }
            finally
            {
                Logger.GenericLogger<Logger.TraceLogger>.RecordInfoIf(parseFailCount >= 1, "HcpDataProcessService.ParseSampleParamRecords:finished, sample is {0}, parseFailCount is {1}.", sample, parseFailCount);
            }
        }

        /// <summary>
        /// 解析质控记录
        /// </summary>
        /// <param name="token">待解析Json对象</param>
        /// <param name="record">. 质控记录</param>
        /// <returns>true成功；否则失败</returns>
        private static bool ParseAnalyzeRecord(JToken token, SdiAnalyzeRecord record)
        {
            try
            {
                if (token == null || record == null)
                {
                    return false;
                }

                // 解析GroupMean                  
                string strGroupMean = GetTokenValue(token, "GroupMean");

                // Fields are checked and assigned in the order GroupMean, GroupSD, SDI, and the
                // first invalid one stops parsing; a bad GroupSD therefore leaves GroupMean set
                // and GroupSD, SDI, Count and Prompt unset.
                if (!IsValidStat(strGroupMean))
                {
                    return false;
                }

                record.GroupMean = strGroupMean;

                // 解析GroupSD
                string strGroupSD = GetTokenValue(token, "GroupSD");

                if (!IsValidStat(strGroupSD))
                {
                    return false;
                }

                record.GroupSD = strGroupSD;

                // 解析 SDI
                string strSdi = GetTokenValue(token, "SDI");

                if (!IsValidStat(strSdi))
                {
                    return false;
                }

                record.SDI = strSdi;

                // 解析 Count
                record.Count = GetTokenValue(token, "Count");

                // 解析 Prompt
                record.Prompt = GetTokenValue(token, "Prompt");
                // Count and Prompt are copied as text without validation, and may be empty when
                // absent.
                return true;
            }
            catch (JsonException ex)
            {
                Logger.GenericLogger<Logger.ExceptionLogger>.RecordInfo(ex);
                return false;
            }
        }

        /// <summary>
        /// PI解析基本信息
        /// </summary>
        /// <param name="token">待解析Json对象</param>
        /// <param name="pi">PI解析基本信息</param>
        /// <returns>解析结果</returns>
        private static bool ParsePiBasicInfo(JToken token, HcpGroupStatPi pi)
        {
            try
            {
                if (token == null || pi == null)
                {
                    return false;
                }

                // 解析序列号
                string serial = GetTokenValue(token, "Serial");

                // Serial is the only field required for a precision result; a missing one fails
                // the whole call.
                if (string.IsNullOrEmpty(serial))
                {
                    return false;
                }

                pi.Serial = serial;
                return true;
            }
            catch (JsonException ex)
            {
                Logger.GenericLogger<Logger.ExceptionLogger>.RecordInfo(ex);
                return false;
            }
        }

        /// <summary>
        /// 解析批信息
        /// </summary>
        /// <param name="token">待解析Json对象</param>
        /// <param name="pi">质控精密度统计结果</param>
        /// <returns>true成功；否则失败</returns>
        private static bool ParseQcBatches(JToken token, HcpGroupStatPi pi)
        {
            int parseFailCount = 0;

            try
            {
                if (token == null || pi == null)
                {
                    return false;
                }

                // 解析批信息
                JArray batches = token.SelectToken("Batches") as JArray;

                // A missing or empty Batches array fails the precision result as a whole, unlike
                // the empty-sample case in the SDI path.
                if (batches == null || batches.Count <= 0)
                {
                    return false;
                }

                List<QcBatchPrecesion> results = new List<QcBatchPrecesion>();
                QcBatchPrecesion batch = null;

                // Each batch needs a non-empty Batch id and a successful ParseQcLots, which
                // returns false only on null arguments or a JsonException; a failing batch is
                // skipped and counted.
                foreach (JToken child in batches.Children())
                {
                    // 解析批Id                        
                    string id = GetTokenValue(child, "Batch");

                    if (string.IsNullOrEmpty(id))
                    {
                        parseFailCount++;
                        continue;
                    }

                    // 创建批号对象
                    batch = new QcBatchPrecesion();
                    batch.Batch = id;

                    // 解析批号下的LotNo批
                    bool res = ParseQcLots(child, batch);

                    if (!res)
                    {
                        parseFailCount++;
                        continue;
                    }

                    // 记录批信息
                    results.Add(batch);
                }

                // Returns true even when every batch was skipped, leaving an empty list.
                pi.Batches = results;
                return true;
            }
            catch (JsonException ex)
            {
                Logger.GenericLogger<Logger.ExceptionLogger>.RecordInfo(ex);
                return false;
            }
            finally
            {
                Logger.GenericLogger<Logger.TraceLogger>.RecordInfoIf(parseFailCount >= 1, "HcpDataProcessService.ParseQcBatches:finished, pi is {0}, parseFailCount is {1}.", pi, parseFailCount);
            }
        }

        /// <summary>
        /// 解析批中的lot对象
        /// </summary>
        /// <param name="token">待解析Json对象</param>
        /// <param name="batch">lot对象集合</param>
        /// <returns>true成功；否则失败</returns>
        private static bool ParseQcLots(JToken token, QcBatchPrecesion batch)
        {
            int parseFailCount = 0;

            try
            {
                if (token == null || batch == null)
                {
                    return false;
                }

                // 解析lot精密度
                JArray lotPrecisions = token.SelectToken("LotPrecisions") as JArray;

                // A missing or empty LotPrecisions array counts as success, leaving
                // batch.LotPrecision unassigned.
                if (lotPrecisions == null || lotPrecisions.Count <= 0)
                {
                    return true;
                }

                List<QcLotPrecesion> items = new List<QcLotPrecesion>();
                QcLotPrecesion item = null;

                foreach (JToken child in lotPrecisions.Children())
                {
                    // 解析LotNo  
                    string lotNo = GetTokenValue(child, "LotNo");

                    if (string.IsNullOrEmpty(lotNo))
                    {
                        parseFailCount++;
                        continue;
                    }

                    // 解析过期时间  
                    DateTime expiry = new DateTime();

                    // Each lot needs a non-empty LotNo and an Expiry that DateTimeHelper can
                    // parse; otherwise it is skipped and counted.
                    if (!DateTimeHelper.TryParse(GetTokenValue(child, "Expiry"), out expiry))
                    {
                        parseFailCount++;
                        continue;
                    }

                    // 创建lot对象
                    item = new QcLotPrecesion();
                    item.LotNo = lotNo;
                    item.Expiry = expiry;

                    // 解析精密度记录
                    bool res = ParsePrecisions(child, item);

                    // A lot is kept only when ParsePrecisions succeeds, which happens unless its
                    // arguments are null or a JsonException occurs.
                    if (!res)
                    {
                        parseFailCount++;
                        continue;
                    }

                    // 记录批信息
                    items.Add(item);
                }

                // Returns true even when every lot was skipped.
                batch.LotPrecision = items;
                return true;
            }
            catch (JsonException ex)
            {
                Logger.GenericLogger<Logger.ExceptionLogger>.RecordInfo(ex);
                return false;
            }
            finally
            {
                Logger.GenericLogger<Logger.TraceLogger>.RecordInfoIf(parseFailCount >= 1, "HcpDataProcessService.ParseQcLots:finished, batch is {0}, parseFailCount is {1}.", batch, parseFailCount);
            }
        }

        /// <summary>
        /// 解析精密度参数记录
        /// </summary>
        /// <param name="token">待解析Json对象</param>
        /// <param name="lot">对象集合</param>
        /// <returns>true成功；否则失败</returns>
        private static bool ParsePrecisions(JToken token, QcLotPrecesion lot)
        {
            int parseFailCount = 0;

            try
            {
                if (token == null || lot == null)
                {
                    return false;
                }

                JArray precs = token.SelectToken("Precisions") as JArray;

                // A missing or empty Precisions array counts as success, leaving lot.Precise
                // unassigned.
                if (precs == null || precs.Count <= 0)
                {
                    return true;
                }

                List<Precision> records = new List<Precision>();
                Precision record = null;

                foreach (JToken paramPrec in precs.Children())
                {
                    // 解析Parma Name
                    string paramName = GetTokenValue(paramPrec, "ParamName");

                    // Each entry needs a ParamName plus PI, InnerSD and GroupSD that pass
                    // IsValidStat; any failing check skips the entry and counts it.
                    if (string.IsNullOrEmpty(paramName))
                    {
                        parseFailCount++;
                        continue;
                    }

                    // 解解析PI
                    string strPI = GetTokenValue(paramPrec, "PI");

                    if (!IsValidStat(strPI))
                    {
                        parseFailCount++;
                        continue;
                    }

                    // 解析内部SD
                    string strInnerSD = GetTokenValue(paramPrec, "InnerSD");

                    if (!IsValidStat(strInnerSD))
                    {
                        parseFailCount++;
                        continue;
                    }

                    // 解析分组SD
                    string strGroupSD = GetTokenValue(paramPrec, "GroupSD");

                    if (!IsValidStat(strGroupSD))
                    {
                        parseFailCount++;
                        continue;
                    }

                    // 解析Count
                    // 解析 Prompt
                    // 创建记录对象 
                    record = new Precision();
                    // The record is built only after all checks pass, so unlike ParseAnalyzeRecord
                    // no partly filled record is ever stored.
                    record.Name = paramName;
                    record.PI = strPI;
                    record.InnerSD = strInnerSD;
                    record.GroupSD = strGroupSD;
                    // Count and Prompt are copied without validation.
                    record.Count = GetTokenValue(paramPrec, "Count");
                    record.Prompt = GetTokenValue(paramPrec, "Prompt");

                    // 记录精密度数据
                    records.Add(record);
                }

                // Returns true even when every entry was skipped, leaving an empty list.
                lot.Precise = records;
                return true;
            }
            catch (JsonException ex)
            {
                Logger.GenericLogger<Logger.ExceptionLogger>.RecordInfo(ex);
                return false;
            }
            finally
            {
                Logger.GenericLogger<Logger.TraceLogger>.RecordInfoIf(parseFailCount >= 1, "HcpDataProcessService.ParsePrecisions:finished, lot is {0}, parseFailCount is {1}.", lot, parseFailCount);
            }
        }
    }
}
