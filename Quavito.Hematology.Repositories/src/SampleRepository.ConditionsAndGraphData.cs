/*
 * Builds parameterized query conditions for sample searches and manages the per-test graph files
 * stored under DataPath, plus loading of parameter rows and graph caching. The condition helpers
 * append each DbParameter they create to a caller-owned list in the same order the conditions are
 * added, so the list must be passed to the final query unchanged. Graph files live in a day-named
 * folder under DataPath, with a compressed and an uncompressed name per test. SaveGraphData writes
 * only the compressed form, and GetGraphData prefers the compressed form when reading. The
 * parameter loaders map each returned row through OrmMapService and then convert result fields to
 * doubles when they parse.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using Quavito.Hematology.CommonTypes;
using Quavito.Hematology.CoreDomains;
using Quavito.Hematology.CustomControls;
using Quavito.Hematology.DataBaseService;
using Quavito.Hematology.Logger;
using Quavito.Hematology.OrmMaping;

using Quavito.Hematology.Utility;
namespace Quavito.Hematology.Repositories
{
    internal partial class SampleRepository : ARBaseRepository<ISample, SampleModifiedInfo>, ISampleRepository, ISampleStatisticRepository, IDisposable
    {
        #region experiment
        private static void AddCondition(LogicOptType logic, QuerySentence stce, List<DbParameter> dbParas,
            string table, string columnName, DbType dbType, string data)
        {
            // An empty value, table or column adds neither a condition nor a parameter, so callers
            // can pass optional filter fields without checking them first.
            if (string.IsNullOrEmpty(data) || string.IsNullOrEmpty(table) || string.IsNullOrEmpty(columnName))
            {
                return;
            }
            DBFieldInfo dbField = new DBFieldInfo
            {
                Table = table,
                Column = columnName,
                DataType = dbType
            };
            // The parameter returned for the LIKE condition is appended to dbParas, keeping the
            // parameter list aligned with the placeholders in stce.
            dbParas.Add(stce.AddCondition(logic, DBCompareOpt.Like, dbField, ToAsteriskString(data)));

        }

        /// <summary>
        /// Matches data against the auditor column of every listed report type: for types A and B
        /// this yields one group (auditorA LIKE v OR auditorB LIKE v) that is attached to stce
        /// through logic.
        /// </summary>
        private static void AddMatchCondition(List<ReportType> reportTypes, LogicOptType logic, QuerySentence stce, List<DbParameter> dbParas,
            string table, Dictionary<ReportType, ReportSchema> reportSchemas, DbType dbType, string data)
        {
            if (null == reportTypes || null == stce || null == dbParas || null == reportSchemas)
            {
                return;
            }

            QuerySentence groupStce = new QuerySentence();
            reportTypes.ForEach((r) =>
            {
                // A report type with no schema entry passes an empty column name, which makes
                // AddCondition skip it instead of failing.
                AddCondition(LogicOptType.Or, groupStce, dbParas, table, reportSchemas.ContainsKey(r) ? reportSchemas[r].ColumnAuditer : string.Empty, dbType, data);
            });
            // The OR alternatives are built in a separate sentence and attached as one group, so
            // they combine with the outer conditions through logic as a single unit.
            stce.AddCondition(logic, groupStce);
        }


        /// <summary>
        /// Builds a query selecting sample ids whose TAT state column, for any requested report
        /// type, equals any value in condition.TATStates.
        /// </summary>
        private QuerySentence GetReportTATStateQuerySentence(List<ReportType> reportTypes, List<DbParameter> dbParas, DBQueryCondition condition)
        {
            if (null == reportTypes || null == dbParas || null == condition)
            {
                // Invalid input yields a sentence with no columns or conditions and adds no
                // parameters.
                return new QuerySentence();
            }
            QuerySentence stce = new QuerySentence(dbIdColumn, sampleTable);
            // Projects each report schema to its TAT state column so AddReportCondition can look
            // the column up by report type.
            Dictionary<ReportType, string> reportColumns = reportSchemas.ToDictionary((r) => r.Key, (r) => r.Value.ColumnTatState);
            AddReportCondition<TATState>(reportTypes, LogicOptType.And, stce, dbParas, sampleTable, DbType.Int32, reportColumns, condition.TATStates);
            return stce;
        }

        /// <summary>
        /// Same shape as the TAT query but matches each report type's ColumnState against
        /// condition.State.
        /// </summary>
        private QuerySentence GetReportStateQuerySentence(List<ReportType> reportTypes, List<DbParameter> dbParas, DBQueryCondition condition)
        {
            if (null == reportTypes || null == dbParas || null == condition)
            {
                return new QuerySentence();
            }
            QuerySentence stce = new QuerySentence(dbIdColumn, sampleTable);
            Dictionary<ReportType, string> reportColumns = reportSchemas.ToDictionary((r) => r.Key, (r) => r.Value.ColumnState);
            AddReportCondition<SampleState>(reportTypes, LogicOptType.And, stce, dbParas, sampleTable, DbType.Int32, reportColumns, condition.State);

            return stce;
        }


        /// <summary>
        /// Every (report type, value) pair becomes one equality test, all OR-ed into one group. For
        /// types A and B with values x and y, this gives (colA=x OR colA=y OR colB=x OR colB=y) and
        /// appends four parameters in that order.
        /// </summary>
        private static void AddReportCondition<T>(List<ReportType> reportTypes, LogicOptType logic, QuerySentence stce, List<DbParameter> dbParas,
                                  string table, DbType dbType, Dictionary<ReportType, string> reportColumns, List<T> values)
        {

            if (null == reportTypes || null == stce || null == dbParas || null == reportColumns)
            {
                return;
            }
            QuerySentence stateStce = new QuerySentence();

            reportTypes.ForEach((r) =>
            {
                // Report types without a mapped column contribute nothing to the group.
                if (!reportColumns.ContainsKey(r))
                {
                    return;
                }

                DBFieldInfo dbField = new DBFieldInfo
                {
                    Column = reportColumns[r],
                    DataType = dbType,
                    Table = table
                };

                for (int i = 0; i < values.Count; i++)
                {
                    dbParas.Add(stateStce.AddCondition(LogicOptType.Or, DBCompareOpt.Equal, dbField, values[i]));
                }
            });
            // The whole OR group is joined to stce once, through logic, after all report types are
            // processed.
            stce.AddCondition(logic, stateStce);
        }
        #endregion experiment

        #region Graph
        /// <summary>
        /// Deletes the directory recursively and logs a failure only when tracing is on; errors are
        /// reported through the return value, not thrown.
        /// </summary>
        private void DeleteDirectory(string directory, bool tracing)
        {
            bool ok = FileSystemOperator.DeleteDir(directory, true);
            bool recordMsg = tracing && !ok;
            GenericLogger<TraceLogger>.RecordInfoIf(recordMsg, "SampleRepository delete directory {0} fail.", directory);
        }

        /// <summary>
        /// Queues the directory deletion on the named background worker when one is available, and
        /// otherwise deletes it on the calling thread.
        /// </summary>
        private void TriggerDeleteDirectory(string directory, bool tracing)
        {
            bool gotWorker = false;
            bool syncDelete = false;
            Stopwatch sw = new Stopwatch();
            try
            {
                // The early return still runs the finally block, but the stopwatch was never
                // started, so the elapsed time is 0.
                if (string.IsNullOrEmpty(directory))
                {
                    return;
                }

                sw.Start();
                CasualWorker<Action> deleteGraphWorker = CasualWorkersService.Instance.GetWorker<ActionCasualWorker>(DeleteGraphWorkerName);
                gotWorker = (null != deleteGraphWorker);
                syncDelete = !gotWorker;
                // When the deletion is queued, the stopwatch measures only the time spent queuing,
                // not the deletion itself.
                if (null != deleteGraphWorker)
                {
                    deleteGraphWorker.AddTask(() =>
                    {
                        DeleteDirectory(directory, tracing);
                    });
                }
                else
                {
                    DeleteDirectory(directory, tracing);
                }
            }
            finally
            {
                sw.Stop();

                // A long operation is logged together with whether a worker was found and whether
                // the delete ran synchronously, which shows which path caused the delay.
                bool lstSeconds = sw.ElapsedMilliseconds >= LongOptTimeThreshold;
                GenericLogger<TraceLogger>.RecordInfoIf(lstSeconds,
                    "SampleRepository.Delete use too much time({0} ms), gotWorker is {1}, syncDelete is {2}.", sw.ElapsedMilliseconds, gotWorker, syncDelete);
            }

        }

        /// <summary>
        /// 构造emergency对应的过滤条件
        /// </summary>
        /// <param name="emergencyState">emergency状态: "T" "F"</param>
        /// <returns>过滤条件表达式</returns>
        private string GetEmergencyFilterExpression(string emergencyState)
        {
            // A null state gives an empty filter. Otherwise the emergency column is compared to
            // the state as a quoted literal, and not-equal tests on the sample state column
            // follow.
            return emergencyState == null
                       ? string.Empty
                       : string.Format(CultureInfo.InvariantCulture, "{0}='{1}' and {2}<>{3} and {2}<>{4} and {2}<>{5} and {2}<>{6} and {2}<>{7} and {2}<>{8} ",
                         emergencyColumn, emergencyState.Replace("'", "''"),
                         sampleStateColumn, (int)SampleState.UnCompleted,
                                            (int)SampleState.UnCompleted,
                                            (int)SampleState.UnCompleted,
                                            (int)SampleState.UnCompleted,
                                            (int)SampleState.UnCompleted,
                                            (int)SampleState.UnCompleted);

        }

        /// <summary>
        /// Adds an OR group of remark matches, one per report type that has a schema, joined to
        /// stce through logic; an empty remark adds nothing.
        /// </summary>
        private void AddRemarkCondition(QuerySentence stce, List<DbParameter> dbparameters, LogicOptType logic, DBQueryCondition condition, List<ReportType> reportTypes)
        {
            if (null == stce || null == dbparameters || null == condition || null == reportTypes) return;

            string remark = condition.Remark;
            if (string.IsNullOrEmpty(remark)) return;

            QuerySentence matchStce = new QuerySentence();

            foreach (ReportType r in reportTypes)
            {
                // Report types without a schema are skipped, so the group may end up with fewer
                // alternatives than reportTypes has entries.
                ReportSchema reportSchema = reportSchemas.ContainsKey(r) ? reportSchemas[r] : null;
                if (reportSchema != null)
                {
                    AddMatchCondition(matchStce, dbparameters, LogicOptType.Or, sampleTable, reportSchema.ColumnRemark, remark);
                }
            }
            stce.AddCondition(logic, matchStce);
        }

        /// <summary>
        /// Joins the ORDER BY column for each requested field with commas, all in the same
        /// direction. For [SampleId, Time] with isDesc true, this gives "&lt;sample id column&gt;
        /// desc,&lt;create time column&gt; desc". An empty list gives an empty string.
        /// </summary>
        private string GetOrderStr(List<SampleOrderField> columns, bool isDesc)
        {
            string orderBy = string.Empty;
            foreach (SampleOrderField column in columns)
            {
                // The comma goes in before every column except the first, so the string never
                // starts or ends with one.
                if (orderBy.Length > 0)
                {
                    orderBy += ",";
                }
                switch (column)
                {
                    case SampleOrderField.SampleId:
                        orderBy += dbSampleSampleIdColumn + (isDesc ? " desc" : " asc");
                        break;
                    case SampleOrderField.SerialNo:
                        orderBy += dbSampleSerialNoColumn + (isDesc ? " desc" : " asc");
                        break;
                    case SampleOrderField.Time:
                        orderBy += dbSampleCreateTimeColumn + (isDesc ? " desc" : " asc");
                        break;
                    case SampleOrderField.TubePos:
                        orderBy += TubePosColumn + (isDesc ? " desc" : " asc");
                        break;
                    case SampleOrderField.PatientID:
                        orderBy += dbPatientIDColumn + (isDesc ? " desc" : " asc");
                        break;
                    case SampleOrderField.PatientName:
                        orderBy += CombinedPatientNameColumn + (isDesc ? " desc" : " asc");
                        break;
                    case SampleOrderField.InstrumentName:
                        orderBy += InstrumentColumn + (isDesc ? " desc" : " asc");
                        break;
                    default:
                        // An enum value without a mapped column stops the whole ordering string
                        // from being built.
                        throw new ArgumentOutOfRangeException("column");
                }

            }
            return orderBy;
        }

        /// <summary>
        /// Writes a test's graph data as a compressed file in the date folder and, on success,
        /// points the test's lazy graph properties at that file. It returns false without writing
        /// when a file already exists or there is no data.
        /// </summary>
        private bool SaveGraphData(DateTime date, ITest test)
        {
            string fullZipPicPath = GetGraphFullPath(date, test.Identifier, true);
            string fullDatPicPath = GetGraphFullPath(date, test.Identifier, false);
            // Both paths differ only in extension, so creating the folder of the uncompressed path
            // also prepares the folder for the compressed one.
            DirectoryInfo dir = new FileInfo(fullDatPicPath).Directory;
            var sw = new Stopwatch();
            if (!dir.Exists)
            {
                FileSystemOperator.CreateDir(dir.FullName, true);
            }
            bool isSuccess = false;
            // Existing graph files are never overwritten; a second save for the same test and day
            // returns false.
            if (File.Exists(fullZipPicPath) || File.Exists(fullDatPicPath))
            {
                GenericLogger<TraceLogger>.RecordInfo("SaveGraphData : fullPath{0} is Exist", fullZipPicPath);
                return isSuccess;
            }

            GraphData graphData = test.GraphData;
            bool hasData = (null != graphData && graphData.HasData);
            if (!hasData)
            {
                GenericLogger<TraceLogger>.RecordInfo("SaveGraphData : Has No GraphData test.Identifier = {0}", test.Identifier);
                return isSuccess;
            }
            sw.Start();
            //spec.1 ask the specifica for 250 In RP1
            if (test.InstrumentType == InstrumentType.H50)
            {
                int wbcMaxXCoord = 0;
                int lytMaxXCoord = 0;
                int pltMaxXCoord = 0;
                // The returned flag is ignored, so the three coordinates keep the values the call
                // writes out, or stay 0. The Wbc value is then replaced by 250.
                PicManager.TryGetMaxDisp(test.InstrumentType.ToString(), test.PatientInfo.AnimalType, out wbcMaxXCoord, out lytMaxXCoord, out pltMaxXCoord);
                wbcMaxXCoord = 250;
                Dictionary<GraphDataType, int> maxXCoords = new Dictionary<GraphDataType, int>{
                   {GraphDataType.Wbc,wbcMaxXCoord},
                   {GraphDataType.Chromato,lytMaxXCoord},
                   {GraphDataType.Plt,pltMaxXCoord}
                };
                Dictionary<GraphDataType, Histogram> histKVPs = new Dictionary<GraphDataType, Histogram>();
                foreach (var item in graphData.Histos)
                {
                    Histogram hist = item.Value;
                    if (hist.IsBmp)
                    {
                        histKVPs.Add(item.Key, item.Value);
                        continue;
                    }
                    // Only Wbc, Chromato and Plt get the coordinate range from the table; any
                    // other histogram keeps its own MaxXCoord.
                    int xCoord = maxXCoords.ContainsKey(item.Key) ? maxXCoords[item.Key] : hist.MaxXCoord;
                    // Left and Right are rescaled from a range of Total to xCoord. For example,
                    // Total 256, xCoord 250 and Left 128 give 128*250/256 = 125. UnitaryHeight is
                    // halved.
                    Histogram newHist = new Histogram(hist.Total, hist.Total, hist.UnitaryHeight / 2, hist.Left * xCoord / hist.Total, hist.Right * xCoord / hist.Total, hist.GetData(), xCoord, false);
                    histKVPs.Add(item.Key, newHist);
                }
                // The rescaled set replaces Histos on the test's own GraphData object, so the
                // caller's instance is changed as well as the file contents.
                graphData.Histos = histKVPs;
            }
            using (var ms = new MemoryStream())            
            {
                int curVer = OptPicFactory.GetCurVersion();
                PicDataOpt optPic = OptPicFactory.CreateOptPicData(curVer);
                // The data is serialized with the current format version. Only the compressed file
                // is written, and only when serialization produced at least one byte.
                optPic.Write(graphData, ms, 0, curVer);
                byte[] bits = ms.ToArray();
                if (bits.Length > 0)
                {
                    isSuccess = new ZipCompression().Compress(fullZipPicPath, bits, 0, bits.Length);
                }
            }
            if (isSuccess)
            {
                ((Test)test).GraphDataInternal = new LightWeight<GraphData>(graphData, () =>
                {
                    return GetGraphData(fullDatPicPath, fullZipPicPath);
                });

                ((Test)test).AllCacheGraphicsInternal = new LightWeight<Dictionary<GraphDataType, byte[]>>(null, () =>
                {
                    return sampleGraphicCache.TryGetCacheTestGraphics(date, test);
                });
            }
            else
            {
                GenericLogger<TraceLogger>.RecordInfo("SaveGraphData : ret is {0}", isSuccess);
            }
            sw.Stop();
            // The timing is logged only above 20 ms, and it covers rescaling, serialization and
            // compression.
            GenericLogger<TraceLogger>.RecordInfoIf(sw.ElapsedMilliseconds > 20, "SaveGraphData : Save timespan is {0}", sw.ElapsedMilliseconds);
            return isSuccess;
        }

        private string GetGraphFullPath(DateTime date, string testId, bool isZippedFile)
        {
            // The file name is testId plus one of two extensions. The folder is the date as
            // four-digit year, two-digit month and two-digit day joined by hyphens, so month 3 and
            // day 9 appear as 03 and 09.
            string fileName = testId + (isZippedFile ? zipExtName : extName);
            string dir = string.Format(CultureInfo.InvariantCulture, "{0:D4}-{1:D2}-{2:D2}", date.Year, date.Month, date.Day);
            string currentPath = Path.Combine(DataPath, dir);
            return (Path.Combine(currentPath, fileName));
        }

        /// <summary>
        /// Reads a test's graph, preferring the compressed file over the uncompressed one. It
        /// returns an empty GraphData when neither exists or when a listed file or argument
        /// exception occurs; other exception types propagate.
        /// </summary>
        private GraphData GetGraphData(string fullDatPicPath, string fullZipPicPath)
        {
            GraphData graph = new GraphData();
            Stopwatch sw = new Stopwatch();
            sw.Start();
            bool wipeCorruptedRes = false;
            bool isSuccess = false;
            try
            {
                MemoryStream stream = null;
                if (File.Exists(fullZipPicPath))
                {
                    byte[] bits = new ZipCompression().Decompress(fullZipPicPath);
                    stream = new MemoryStream(bits);
                }
                else if (File.Exists(fullDatPicPath))
                {
                    using (FileStream fileStream = new FileStream(fullDatPicPath, FileMode.Open, FileAccess.Read))
                    {
                        stream = new MemoryStream();
                        // The copy leaves the memory stream positioned at its end; the following
                        // reader works from this stream as it is.
                        fileStream.CopyTo(stream);
                    }
                }
                else
                {
                    return graph;
                }
                // The reader is chosen from the stream content, so files written in older format
                // versions can still be read.
                PicDataOpt optPic = OptPicFactory.CreateOptPicData(stream);
                graph = optPic.Read(stream);
                // Corrupted parts are wiped in place and the graph is still returned;
                // wipeCorruptedRes only marks the result as unsuccessful for the trace below.
                wipeCorruptedRes = graph.WipeCorrupted();
                isSuccess = !wipeCorruptedRes;
                return graph;
            }
            catch (ArgumentException aex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(aex);
                return graph;
            }
            catch (NotSupportedException nex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(nex);
                return graph;
            }
            catch (System.Security.SecurityException sex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(sex);
                return graph;
            }
            catch (UnauthorizedAccessException uex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(uex);
                return graph;
            }
            catch (IOException ioex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ioex);
                return graph;
            }
            finally
            {
                sw.Stop();
                // The trace fires whenever isSuccess is false, which includes the case where
                // neither file exists and any caught exception, as well as any read slower than 20
                // ms.
                GenericLogger<TraceLogger>.RecordInfoIf(!isSuccess || sw.ElapsedMilliseconds > 20, "SampleRepository.GetGraphData:fail, fullPath is {0}, wipeCorruptedRes is {1}, isSuccess is {2}.sw.ElapsedMilliseconds is{3}", fullDatPicPath, wipeCorruptedRes, isSuccess, sw.ElapsedMilliseconds);
            }
        }

        /// <summary>
        /// Removes both possible graph files for the test. A file that does not exist counts as
        /// removed, and the result is false if any existing file could not be deleted.
        /// </summary>
        private bool DeleteGraphData(DateTime date, string testid)
        {
            string zipFln = GetGraphFullPath(date, testid, true);
            string datFln = GetGraphFullPath(date, testid, false);

            bool ret = true;
            if (File.Exists(zipFln))
            {
                if (!FileSystemOperator.DeleteFile(zipFln))
                {
                    GenericLogger<TraceLogger>.RecordInfo("SampleRepository.DeleteGraphData: fail,fileName is: {0}", zipFln);
                    ret = false;
                }
            }
            if (File.Exists(datFln))
            {
                if (!FileSystemOperator.DeleteFile(datFln))
                {
                    GenericLogger<TraceLogger>.RecordInfo("SampleRepository.DeleteGraphData: fail,fileName is: {0}", datFln);
                    ret = false;
                }
            }

            return ret;

        }
        #endregion Graph

        /// <summary>
        /// Sends each blood-routine test of the sample to the graphic cache, keyed by the sample's
        /// creation time. A null sample throws, while a missing cache only logs.
        /// </summary>
        private void CacheSampleGraph(ISample sample)
        {
            if (null == sample)
            {
                throw new ArgumentNullException("sample");
            }
            else if (null == sampleGraphicCache)
            {
                GenericLogger<TraceLogger>.RecordInfo("SampleRepository.TryCacheSampleGraph: sampleGraphicCache is null.");
                return;
            }

            // Only blood-routine tests carry graphs here; a sample without them returns without
            // touching the cache.
            List<ITest> graphTests = sample.Tests.FindAll(p => p.Type == TestType.BloodRoutine);
            if (null == graphTests || graphTests.Count <= 0)
            {
                return;
            }
            foreach (ITest test in graphTests)
            {
                sampleGraphicCache.CacheSampleGraphics(sample.SampleInfo.CreateTime, test);
            }
        }


        private ISample QuerySample(object id)
        {
            ISample sample = this.QueryWithDataSetSnapShot(id);
            return sample;
        }

        private ISample QuerySample(object id, DBOptHandle handle)
        {
            ISample sample = this.QueryWithDataSetSnapShot(id, handle);
            return sample;
        }

        private ISample PseudoQuerySample(object id)
        {
            return null;
        }

        /// <summary>
        /// Loads every parameter row whose relation column equals id and whose Type column equals
        /// type, and returns an empty collection when the query returns no table.
        /// </summary>
        private Parameters GetParamObjects(DBOptHandle handle, string id, ParamObjsType type)
        {
            Parameters ret = new Parameters();
            // The relation field comes from the ORM mapping of "Test.Identify", which supplies
            // both the table queried and the column matched against id.
            DBFieldInfo paramRelFld = OrmMapService.GetDBRelationfieldInfo(paramObjectClassFullName, "Test.Identify");
            QuerySentence paramQuery = new QuerySentence("*", paramRelFld.Table);
            DBFieldInfo paramTypeFld = new DBFieldInfo
            {
                Column = "Type",
                DataType = DbType.Int32,
                Table = this.paramTable
            };

            DbParameter[] paramParams = new DbParameter[2];
            paramParams[0] = paramQuery.AddCondition(LogicOptType.And, DBCompareOpt.Equal, paramRelFld, id);
            paramParams[1] = paramQuery.AddCondition(LogicOptType.And, DBCompareOpt.Equal, paramTypeFld, type);
            DataTable dt = DBOptService.Find(handle, paramQuery, paramParams);
            if (null != dt)
            {
                double value = 0.0d;
                foreach (DataRow dr in dt.Rows)
                {
                    ParamObject pa = new ParamObject();
                    OrmMapService.SetObjectValues(typeof(ParamObject), paramObjectClassFullName, pa, dr);
                    // Each of Result, OrgResult and RefResult is replaced by its double value when
                    // InvariantStrToDouble accepts it, and otherwise keeps the value the ORM
                    // mapped.
                    if (InvariantStrToDouble(pa.Result, ref value))
                    {
                        pa.Result = value;
                    }
                    if (InvariantStrToDouble(pa.OrgResult, ref value))
                    {
                        pa.OrgResult = value;
                    }
                    if (InvariantStrToDouble(pa.RefResult, ref value))
                    {
                        pa.RefResult = value;
                    }
                    ret.Add(pa);
                }
            }
            return ret;
        }

        /// <summary>
        /// Loads custom parameter rows linked to the sample through the "Sample.Identify" mapping,
        /// converting Result to a double when it parses.
        /// </summary>
        private List<CustomParamObject> GetCustomParamObjects(DBOptHandle handle, string sampleId)
        {
            List<CustomParamObject> ret = new List<CustomParamObject>();
            DBFieldInfo paramRelFld = OrmMapService.GetDBRelationfieldInfo(customParamObjectClassFullName, "Sample.Identify");
            QuerySentence paramQuery = new QuerySentence("*", paramRelFld.Table);
            DbParameter[] paramParams = new DbParameter[1];
            paramParams[0] = paramQuery.AddCondition(LogicOptType.And, DBCompareOpt.Equal, paramRelFld, sampleId);
            DataTable dt = DBOptService.Find(handle, paramQuery, paramParams);
            if (null != dt)
            {
                double value = 0.0d;
                foreach (DataRow dr in dt.Rows)
                {
                    CustomParamObject pa = new CustomParamObject();
                    OrmMapService.SetObjectValues(typeof(CustomParamObject), customParamObjectClassFullName, pa, dr);
                    if (InvariantStrToDouble(pa.Result, ref value))
                    {
                        pa.Result = value;
                    }
                    ret.Add(pa);
                }
            }
            else
            {
                ret = new List<CustomParamObject>();
            }
            return ret;
        }

        /// <summary>
        /// lis检测到导入的数据时
        /// </summary>
        private Parameters GetLisParameters(DBOptHandle handle, string lisTestIdentifier)
        {
            // Rows are matched on the TestKey column of the LIS parameter table but mapped with
            // the ordinary parameter-object mapping.
            Parameters ret = new Parameters();
            QuerySentence paramQuery = new QuerySentence("*", this.lisParamTable);

            DbParameter[] paramParams = new DbParameter[1];
            paramParams[0] = paramQuery.AddCondition(LogicOptType.And, DBCompareOpt.Equal,
                                                     new DBFieldInfo
                                                     {
                                                         Table = lisParamTable,
                                                         Column = "TestKey",
                                                         DataType = DbType.String
                                                     }, lisTestIdentifier);
            DataTable dt = DBOptService.Find(handle, paramQuery, paramParams);
            if (null != dt)
            {
                double value = 0.0d;
                foreach (DataRow dr in dt.Rows)
                {
                    ParamObject pa = new ParamObject();
                    OrmMapService.SetObjectValues(typeof(ParamObject), paramObjectClassFullName, pa, dr);
                    // value is cleared before each parse, so a failed parse cannot carry over the
                    // previous field's number.
                    value = 0.0d;
                    if (InvariantStrToDouble(pa.Result, ref value))
                    {
                        pa.Result = value;
                    }
                    value = 0.0d;
                    if (InvariantStrToDouble(pa.OrgResult, ref value))
                    {
                        pa.OrgResult = value;
                    }
                    value = 0.0d;
                    if (InvariantStrToDouble(pa.RefResult, ref value))
                    {
                        pa.RefResult = value;
                    }
                    ret.Add(pa);
                }
            }
            return ret;
        }
    }
}
