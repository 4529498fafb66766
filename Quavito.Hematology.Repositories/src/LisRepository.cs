/*
 * Persists LIS entities in three places: one row per identifier in the Lis table, one XML file per
 * identifier under the data folder holding its communication info, and rows in the LisOrders table
 * linked by LisKey and Identifier. Reads go through an LRU buffer pool that is handed GetLis as
 * its builder; GetLis joins the row, the XML file and the orders, newest first, into one Lis
 * object. Writes touch the database row first and write the XML file, raise events or cache the
 * object only after that succeeds. Every public operation uses the same pattern: it times itself,
 * logs any exception, rethrows critical ones and otherwise returns false or a partial result.
 */
using Quavito.Hematology.CommonTypes;
using Quavito.Hematology.ConfigService;
using Quavito.Hematology.CoreDomains;
using Quavito.Hematology.DataBaseService;
using Quavito.Hematology.Logger;
using Quavito.Hematology.OrmMaping;
using Quavito.Hematology.Utility;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SQLite;
using System.Diagnostics;
using System.IO;
using System.Linq;

namespace Quavito.Hematology.Repositories
{
    /// <summary>
    /// LIS的持久化层。
    /// 数据低频改变。
    /// </summary>
    internal class LisRepository : ARBaseRepository<ILis, DiffBase>, ILisRepository
    {
        #region Fields and Constants

        /// <summary>
        /// Key passed to OrmMapService in GetLis when it fills a Lis from a table row; it must stay
        /// the full name of the concrete Lis type.
        /// </summary>
        private readonly string classFullName = typeof(Lis).FullName;
        /// <summary>
        /// Primary lookup column of the Lis table and the order-key column of LisOrders; Add and
        /// GetLis both read and write it by this name.
        /// </summary>
        private readonly string identifierColumn = "Identifier";
        private readonly string tableName = "Lis";
        private readonly string ordersTableName = "LisOrders";
        /// <summary>
        /// Suffix of each per-LIS config file, so an identifier "A" is stored in "A.xml" under the
        /// Lis subfolder of DataPath.
        /// </summary>
        private readonly string extName = ".xml";

        #endregion Fields and Constants


        #region Constructor

        /// <summary>
        /// 对象构造
        /// </summary>
        /// <param name="cacheSize">缓存大小</param>
        /// <param name="conStr">连接字符串</param>
        /// <param name="dataPath">本地序列化文件目录</param>
        public LisRepository(
            int cacheSize,
            string conStr,
            string dataPath)
            : base(conStr, dataPath)
        {
            // Both LruCache arguments take the same cacheSize. Every read path in this class goes
            // through this pool rather than straight to the database.
            this.BufferPool = new LruCache(cacheSize, cacheSize);
            // Narrows the base data path to a "Lis" subfolder, so each config file written by Add
            // and DoUpdateSerial and read by GetLis lives at DataPath/Lis/<Identifier>.xml.
            this.DataPath = Path.Combine(this.DataPath, "Lis");
            // Creates the folder on first use so later config writes do not fail for a missing
            // directory.
            if (!Directory.Exists(this.DataPath))
            {
                FileSystemOperator.CreateDir(this.DataPath, true);
            }
        }

        #endregion Constructor


        #region Public Methods

        #region ILisRepository Members

        /// <summary>
        /// Lis添加事件。
        /// </summary>
        public event EventHandler<LisRepositoryEventArgs> LisAdded;

        /// <summary>
        /// Lis修改事件。
        /// </summary>
        public event EventHandler<LisRepositoryEventArgs> LisUpdated;

        /// <summary>
        /// Lis删除事件。
        /// </summary>
        public event EventHandler<LisRepositoryEventArgs> LisDeleted;

        /// <summary>
        /// 添加Lis。
        /// </summary>
        /// <param name="lis">
        /// Lis实体。
        /// </param>
        /// <returns>
        /// 是否成功。
        /// </returns>
        public bool Add(ILis lis)
        {
            // Only the concrete Lis type carries SerialNoCheckPoint and can be mapped to columns,
            // so any other ILis implementation is rejected with the same exception as null.
            Lis lisObj = lis as Lis;
            if (lisObj == null)
            {
                throw new ArgumentNullException("lis");
            }
            Stopwatch sw = new Stopwatch();
            sw.Start();
            string identifier = lis.Identifier;
            bool ok = false;
            // Stays -1 in the trace log when the insert fails or throws, so nothing is cached.
            long caseCount = -1;
            try
            {
                DBFieldInfo mainField = this.GetMainField();
                // Column parameters come from the entity and its serial-number checkpoint; the
                // identifier column is added by hand on the next line.
                Dictionary<string, DbParameter> ps = BaseRepository.GetUpdateParameters(mainField.Table, lisObj, lisObj.SerialNoCheckPoint);
                ps.Add(this.identifierColumn, DataAccess.CreateParameter("@" + this.identifierColumn, System.Data.DbType.String, identifier));
                // The database insert is the gate: if it fails, no config file is written, no
                // event is raised and nothing is cached.
                ok = DBOptService.SingleInsert(this.ConStr, ps, mainField.Table);
                if (ok)
                {
                    string configName = lis.Identifier + this.extName;
                    string configFullName = Path.Combine(this.DataPath, configName);
                    // The config write result is only logged, so Add still returns true when the
                    // row is inserted but the XML file could not be written.
                    bool res = ConfigKeeper.UpdateConfigData(configFullName, lis.CommunicationInfo);
                    GenericLogger<TraceLogger>.RecordInfo("LisRepository.Add  UpdateConfigData() = {0}", res);
                    DelegateHelper.RaiseEvent<LisRepositoryEventArgs>(this.LisAdded, this, new LisRepositoryEventArgs(lis));
                    // Caching happens after the LisAdded event, so handlers that call Query during
                    // the event miss the pool and rebuild the object through GetLis.
                    caseCount = this.BufferPool.AddObject(lis.Identifier, lis);
                }
                return ok;
            }
            catch (Exception ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                // Critical exceptions propagate to the caller; every other failure is turned into
                // a false return after logging.
                if (ExceptionHelper.IsCritialException(ex))
                {
                    throw;
                }
                return false;
            }
            finally
            {
                sw.Stop();
                // Logged unconditionally, unlike the other methods, which trace only on failure or
                // when slow.
                GenericLogger<TraceLogger>.RecordInfo("LisRepository.Add : sw = {0}, caseCount = {1}, lis.Identifier = {2}", sw.ElapsedMilliseconds, caseCount, lis.Identifier);
            }
        }

        /// <summary>
        /// 查询所有Lis。
        /// </summary>
        /// <returns>
        /// 所有Lis组成的数组。
        /// </returns>
        public ILis[] QueryAll()
        {
            Stopwatch sw = new Stopwatch();
            sw.Start();
            List<Lis> list = new List<Lis>();
            try
            {
                DBFieldInfo mainField = this.GetMainField();
                // Selects only the identifier column; full objects are then fetched one by one
                // through the pool, so cached entries cost no extra query.
                QuerySentence qs = new QuerySentence(this.identifierColumn, mainField.Table);
                DataTable table = DBOptService.SingleFind(this.ConStr, qs, null);
                if (table != null)
                {
                    foreach (DataRow row in table.Rows)
                    {
                        // On a cache miss the pool is given GetLis to build the entry; rows whose
                        // object cannot be built come back null and are skipped below.
                        Lis lisTemp = (Lis)this.BufferPool.GetObject(row[this.identifierColumn], new BuildObjectHandler(this.GetLis));
                        if (lisTemp != null)
                        {
                            list.Add(lisTemp);
                        }
                    }
                }
                return list.ToArray();
            }
            catch (Exception ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                if (ExceptionHelper.IsCritialException(ex))
                {
                    throw;
                }
                // Returns the entries collected before the failure, so callers may receive a
                // partial list rather than an empty one.
                return list.ToArray();
            }
            finally
            {
                sw.Stop();
                // Trace output here appears only when the call reached the long-operation
                // threshold; fast, successful scans are silent.
                if (sw.ElapsedMilliseconds >= LongOptTimeThreshold)
                {
                    GenericLogger<TraceLogger>.RecordInfo("LisRepository.QueryAll : sw = {0}, list.Count = {1}", sw.ElapsedMilliseconds, list.Count);
                }
            }
        }

        /// <summary>
        /// 根据id返回指定Lis。
        /// </summary>
        /// <param name="id">
        /// Id。
        /// </param>
        /// <returns>
        /// 找到的Lis。
        /// </returns>
        public ILis Query(object id)
        {
            // Served from the pool when possible; otherwise GetLis runs, which yields null when
            // the id matches zero or several rows.
            ILis lis = (Lis)this.BufferPool.GetObject(id, new BuildObjectHandler(this.GetLis));
            return lis;
        }

        /// <summary>
        /// 修改Lis。
        /// </summary>
        /// <param name="lis">
        /// Lis实体。
        /// </param>
        /// <returns>
        /// 是否成功。
        /// </returns>
        public bool Update(ILis lis)
        {
            // The base-class UpdateSerial does the write; the override DoUpdateSerial below
            // supplies the row update and the config file rewrite for it.
            bool ok = this.UpdateSerial(lis);
            // The LisUpdated event is raised only after a successful write, so subscribers never
            // see an update that did not persist.
            if (ok)
            {
                DelegateHelper.RaiseEvent<LisRepositoryEventArgs>(this.LisUpdated, this, new LisRepositoryEventArgs(lis));
            }
            return ok;
        }

        /// <summary>
        /// 添加Order至Lis。
        /// </summary>
        /// <param name="lis">
        /// Lis。
        /// </param>
        /// <param name="order">
        /// Order。
        /// </param>
        /// <returns>
        /// 是否成功。
        /// </returns>
        public bool AddOrder(ILis lis, IOrder order)
        {
            if (lis == null)
            {
                throw new ArgumentNullException("lis");
            }
            Order orderObj = order as Order;
            if (orderObj == null)
            {
                throw new ArgumentNullException("order");
            }
            bool insertRes = false;
            bool ret = false;
            Stopwatch sw = new Stopwatch();
            try
            {
                sw.Start();
                // Builds every order column except the two key columns, which are set below;
                // together LisKey and Identifier identify one order row.
                var ps = GetUpdateParameters(orderObj);
                // Links the order to its owning LIS; GetOrders and DeleteOutOfDateOrders both
                // filter on this column.
                ps["LisKey"] = DataAccess.CreateParameter("@LisKey", System.Data.DbType.String, lis.Identifier);
                ps["Identifier"] = DataAccess.CreateParameter("@Identifier", System.Data.DbType.String, orderObj.Identifier);
                insertRes = DBOptService.SingleInsert(ConStr, ps, ordersTableName);
                ret = insertRes;
                return ret;
            }
            catch (Exception ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                if (ExceptionHelper.IsCritialException(ex))
                {
                    throw;
                }
                return false;
            }
            finally
            {
                sw.Stop();
                // Uses a strict greater-than here, whereas GetLis, GetOrders and
                // DeleteOutOfDateOrders trace once the time equals the threshold.
                bool traceLogNeeded = sw.ElapsedMilliseconds > LongOptTimeThreshold;
                // Traces both failures and slow successes; the message text is the same for both
                // cases.
                GenericLogger<TraceLogger>.RecordInfoIf(!ret || traceLogNeeded, "LisRepository.AddOrder:fail or unexpected, lis is {0}, order is {1}, insertRes is {2}, sw.ElapsedMilliseconds is {3}.", lis, order, insertRes, sw.ElapsedMilliseconds);
            }
        }

        /// <summary>
        /// 更新Order。
        /// </summary>
        /// <param name="lis">
        /// Lis。
        /// </param>
        /// <param name="order">
        /// Order。
        /// </param>
        /// <returns>
        /// 是否成功。
        /// </returns>
        public bool UpdateOrder(ILis lis, IOrder order)
        {
            if (lis == null)
            {
                throw new ArgumentNullException("lis");
            }
            Order orderObj = order as Order;
            if (orderObj == null)
            {
                throw new ArgumentNullException("order");
            }
            bool updateRes = false;
            bool ret = false;
            Stopwatch sw = new Stopwatch();
            try
            {
                sw.Start();
                // The SET list has the same columns as in AddOrder minus the two keys, so an order
                // cannot be moved to another LIS or renamed through this call.
                var ps = GetUpdateParameters(orderObj);
                QuerySentence optQuery = new QuerySentence();
                // Both conditions are joined with And, so only the row whose Identifier and LisKey
                // both match is changed; their parameters are passed alongside the SET parameters.
                updateRes = DBOptService.SingleUpdate(ConStr, ps, optQuery, ordersTableName, optQuery.AddCondition(LogicOptType.And, DBCompareOpt.Equal, new DBFieldInfo { Table = ordersTableName, Column = "Identifier", DataType = System.Data.DbType.String }, orderObj.Identifier),
                                                      optQuery.AddCondition(LogicOptType.And, DBCompareOpt.Equal, new DBFieldInfo { Table = ordersTableName, Column = "LisKey", DataType = System.Data.DbType.String }, lis.Identifier));
                ret = updateRes;
                return ret;
            }
            catch (Exception ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                if (ExceptionHelper.IsCritialException(ex))
                {
                    throw;
                }
                return false;
            }
            finally
            {
                sw.Stop();
                bool traceLogNeeded = sw.ElapsedMilliseconds > LongOptTimeThreshold;
                GenericLogger<TraceLogger>.RecordInfoIf(!ret || traceLogNeeded, "LisRepository.UpdateOrder:fail or unexpected, lis is {0}, order is {1}, updateRes is {2}, sw.ElapsedMilliseconds is {3}.", lis, order, updateRes, sw.ElapsedMilliseconds);
            }
        }

        /// <summary>
        /// 删除指定Lis下日限制外的Order。
        /// </summary>
        /// <param name="lis">
        /// Lis。
        /// </param>
        /// <param name="day">
        /// 日限制。
        /// </param>
        /// <returns>
        /// 是否成功。
        /// </returns>
        public bool DeleteOutOfDateOrders(ILis lis, LisOrderKeepDay day)
        {
            if (lis == null)
            {
                throw new ArgumentNullException("lis");
            }
            if (day == null)
            {
                throw new ArgumentNullException("day");
            }
            bool deleteRes = false;
            bool ret = false;
            Stopwatch sw = new Stopwatch();
            try
            {
                // Deletes rows for this LIS whose OrderTime falls outside the half-open window
                // [StartTime, EndTime).
                sw.Start();
                // The condition parameters are collected by hand because the nested query's
                // parameters are otherwise not handed to SingleDelete.
                List<DbParameter> ps = new List<DbParameter>();
                QuerySentence condQuery = new QuerySentence();
                // Example: an order at StartTime exactly is kept, since the test is strictly less
                // than; one a second earlier is deleted.
                ps.Add(condQuery.AddCondition(LogicOptType.Or, DBCompareOpt.LessThan, new DBFieldInfo { Table = ordersTableName, Column = "OrderTime", DataType = System.Data.DbType.DateTime }, day.StartTime));
                // Example: an order at EndTime exactly is deleted, since the test is greater or
                // equal; one a second before EndTime is kept.
                ps.Add(condQuery.AddCondition(LogicOptType.Or, DBCompareOpt.BiggerOrEqual, new DBFieldInfo { Table = ordersTableName, Column = "OrderTime", DataType = System.Data.DbType.DateTime }, day.EndTime));
                QuerySentence optQuery = new QuerySentence();
                // Restricts the deletion to this LIS; without it the date window would remove
                // matching orders of every LIS.
                ps.Add(optQuery.AddCondition(LogicOptType.And, DBCompareOpt.Equal, new DBFieldInfo { Table = ordersTableName, Column = "LisKey", DataType = System.Data.DbType.String }, lis.Identifier));
                // Nests the Or pair as one group under the LisKey condition, giving LisKey = id
                // And (OrderTime < start Or OrderTime >= end).
                optQuery.AddCondition(LogicOptType.And, condQuery);
                deleteRes = DBOptService.SingleDelete(ConStr, optQuery, ordersTableName, ps.ToArray());
                ret = deleteRes;
                return deleteRes;
            }
            catch (Exception ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                if (ExceptionHelper.IsCritialException(ex))
                {
                    throw;
                }
                return false;
            }
            finally
            {
                sw.Stop();
                bool traceLogNeeded = sw.ElapsedMilliseconds >= LongOptTimeThreshold;
                // Traces on failure or when the call reached the threshold.
                GenericLogger<TraceLogger>.RecordInfoIf(!ret || traceLogNeeded, "LisRepository.DeleteOutOfDateOrders:fail, lis is {0}, day is {1}, deleteRes is {2}, sw.ElapsedMilliseconds is {3}.", lis, day, deleteRes, sw.ElapsedMilliseconds);
            }
        }

        #endregion

        #endregion Public Methods


        #region Non-Public Methods

        /// <summary>
        /// Called with a database handle owned by the base-class UpdateSerial; it updates the
        /// single row whose identifier matches, then rewrites the config file.
        /// </summary>
        protected override bool DoUpdateSerial(ILis lis, DBOptHandle handle)
        {
            Lis lisObj = lis as Lis;
            if (lisObj == null)
            {
                throw new ArgumentNullException("lis");
            }
            bool ok = false;
            DBFieldInfo mainField = this.GetMainField();
            // Uses tableName directly while the condition and the table argument use GetMainField;
            // both resolve to the same table name.
            var ps = BaseRepository.GetUpdateParameters(this.tableName, lisObj, lisObj.SerialNoCheckPoint);
            QuerySentence query = new QuerySentence();
            DbParameter[] condition = new DbParameter[1];
            condition[0] = query.AddCondition(LogicOptType.And, DBCompareOpt.Equal, mainField, lis.Identifier);
            ok = DBOptService.Update(handle, ps, query, mainField.Table, condition);
            // As in Add, the XML file is rewritten only after the row update succeeds, and its
            // result is only logged.
            if (ok)
            {
                string configName = lis.Identifier + this.extName;
                string configFullName = Path.Combine(this.DataPath, configName);
                bool res = ConfigKeeper.UpdateConfigData(configFullName, lis.CommunicationInfo);
                GenericLogger<TraceLogger>.RecordInfo("LisRepository.Update  UpdateConfigData() = {0}", res);
            }
            return ok;
        }

        /// <summary>
        /// Inverse of GetUpdateParameters: reads the same column names back into the four info
        /// objects and builds an Order owned by the given LIS.
        /// </summary>
        private Order CreateOrder(Lis lis, DataRow row)
        {
            // Only SampleTime and SubmissionTime are mapped from DBNull to null here; the other
            // columns are cast directly, so a database null in them throws an
            // InvalidCastException.
            SampleInfo sample = new SampleInfo
            {
                SampleID = (string)row["SampleID"],
                SerialNumber = (string)row["SerialNumber"],
                ItemType = (ItemType)(int)row["ItemType"],
                SpecimenType = (string)row["SpecimenType"],
                RefGroup = (string)row["RefGroup"],
                SampleTime = row["SampleTime"] == DBNull.Value ? null : (DateTime?)row["SampleTime"],
                SubmissionTime = row["SubmissionTime"] == DBNull.Value ? null : (DateTime?)row["SubmissionTime"],
                Submiter = (string)row["Submiter"],
                CreateTime = (DateTime)row["CreateTime"],
            };
            ReportObservationInfo report = new ReportObservationInfo
            {
                Remark = (string)row["Remark"],
            };
            // Set after the initializer; the value comes from the same row as the rest of the
            // sample.
            sample.IsSuggestRecheck = (bool)row["IsSuggestRecheck"];
            // Birthday and Age are the nullable patient columns; the string and enum columns must
            // be non-null in the row.
            PatientInfo patient = new PatientInfo
            {
                PatientType = (string)row["PatientType"],
                PatientID = (string)row["PatientID"],
                PatientName = (string)row["PatientName"],
                PatientLastName = (string)row["PatientLastName"],
                Gender = (string)row["Gender"],
                Birthday = row["Birthday"] == DBNull.Value ? null : (DateTime?)row["Birthday"],
                Age = row["Age"] == DBNull.Value ? null : (double?)row["Age"],
                AgeType = (AgeType)(int)row["AgeType"],
                ChargeType = (string)row["ChargeType"],
                Department = (string)row["Department"],
                PatientArea = (string)row["PatientArea"],
                BedNo = (string)row["BedNo"],
                Diagnosis = (string)row["Diagnosis"],
                BloodType = (string)row["BloodType"]
            };
            // RackID and TubeID are the nullable analysis columns; BloodMode and SampleMode are
            // read as integer enums.
            AnalyseInfo analyse = new AnalyseInfo
            {
                BloodMode = (BloodMode)(int)row["BloodMode"],
                SampleMode = (SampleMode)(int)row["SampleMode"],
                AnalyseMode = (string)row["AnalyseMode"],
                RackID = row["RackID"] == DBNull.Value ? null : (int?)row["RackID"],
                TubeID = row["TubeID"] == DBNull.Value ? null : (int?)row["TubeID"]
            };
            // Identifier and OrderTime come straight from the row and are passed to the
            // constructor rather than read from the info objects.
            return new Order(lis, (string)row["Identifier"], (DateTime)row["OrderTime"], sample, patient, report, analyse);
        }

        /// <summary>
        /// Builds one parameter per order column, keyed by column name; callers add LisKey and
        /// Identifier when needed. Any column added here must also be read in CreateOrder.
        /// </summary>
        private static Dictionary<string, DbParameter> GetUpdateParameters(Order order)
        {
            SampleInfo sample = order.SampleInfo;
            PatientInfo patient = order.PatientInfo;
            ReportObservationInfo report = order.ObservationInfo;
            AnalyseInfo analyse = order.AnalyzeInfo;
            Dictionary<string, DbParameter> ps = new Dictionary<string, DbParameter>();
            ps["OrderTime"] = DataAccess.CreateParameter("@OrderTime", System.Data.DbType.DateTime, order.OrderTime);
            ps["SampleID"] = DataAccess.CreateParameter("@SampleID", System.Data.DbType.String, sample.SampleID);
            ps["SerialNumber"] = DataAccess.CreateParameter("@SerialNumber", System.Data.DbType.String, sample.SerialNumber);
            ps["ItemType"] = DataAccess.CreateParameter("@ItemType", System.Data.DbType.Int32, (int)sample.ItemType);
            ps["SpecimenType"] = DataAccess.CreateParameter("@SpecimenType", System.Data.DbType.String, sample.SpecimenType);
            ps["RefGroup"] = DataAccess.CreateParameter("@RefGroup", System.Data.DbType.String, sample.RefGroup);
            // Nullable values are unwrapped to their plain value or passed as null, so the
            // parameter does not carry a nullable wrapper.
            ps["SampleTime"] = DataAccess.CreateParameter("@SampleTime", System.Data.DbType.DateTime, null == sample.SampleTime ? null : (object)sample.SampleTime.Value);
            ps["SubmissionTime"] = DataAccess.CreateParameter("@SubmissionTime", System.Data.DbType.DateTime, null == sample.SubmissionTime ? null : (object)sample.SubmissionTime.Value);
            ps["Submiter"] = DataAccess.CreateParameter("@Submiter", System.Data.DbType.String, sample.Submiter);
            ps["CreateTime"] = DataAccess.CreateParameter("@CreateTime", System.Data.DbType.DateTime, sample.CreateTime);
            ps["Remark"] = DataAccess.CreateParameter("@Remark", System.Data.DbType.String, report.Remark);
            ps["IsSuggestRecheck"] = DataAccess.CreateParameter("@IsSuggestRecheck", System.Data.DbType.Boolean, sample.IsSuggestRecheck);
            ps["PatientType"] = DataAccess.CreateParameter("@PatientType", System.Data.DbType.String, patient.PatientType);
            ps["PatientID"] = DataAccess.CreateParameter("@PatientID", System.Data.DbType.String, patient.PatientID);
            ps["PatientName"] = DataAccess.CreateParameter("@PatientName", System.Data.DbType.String, patient.PatientName);
            ps["PatientLastName"] = DataAccess.CreateParameter("@PatientLastName", System.Data.DbType.String, patient.PatientLastName);
            ps["Gender"] = DataAccess.CreateParameter("@Gender", System.Data.DbType.String, patient.Gender);
            ps["Birthday"] = DataAccess.CreateParameter("@Birthday", System.Data.DbType.DateTime, null == patient.Birthday ? null : (object)patient.Birthday.Value);
            ps["Age"] = DataAccess.CreateParameter("@Age", System.Data.DbType.Double, null == patient.Age ? null : (object)patient.Age.Value);
            ps["AgeType"] = DataAccess.CreateParameter("@AgeType", System.Data.DbType.Int32, (int)patient.AgeType);
            ps["ChargeType"] = DataAccess.CreateParameter("@ChargeType", System.Data.DbType.String, patient.ChargeType);
            ps["Department"] = DataAccess.CreateParameter("@Department", System.Data.DbType.String, patient.Department);
            ps["PatientArea"] = DataAccess.CreateParameter("@PatientArea", System.Data.DbType.String, patient.PatientArea);
            ps["BedNo"] = DataAccess.CreateParameter("@BedNo", System.Data.DbType.String, patient.BedNo);
            ps["Diagnosis"] = DataAccess.CreateParameter("@Diagnosis", System.Data.DbType.String, patient.Diagnosis);
            ps["BloodType"] = DataAccess.CreateParameter("@BloodType", System.Data.DbType.String, patient.BloodType);
            ps["BloodMode"] = DataAccess.CreateParameter("@BloodMode", System.Data.DbType.Int32, (int)analyse.BloodMode);
            ps["SampleMode"] = DataAccess.CreateParameter("@SampleMode", System.Data.DbType.Int32, (int)analyse.SampleMode);
            ps["AnalyseMode"] = DataAccess.CreateParameter("@AnalyseMode", System.Data.DbType.String, analyse.AnalyseMode);
            ps["RackID"] = DataAccess.CreateParameter("@RackID", System.Data.DbType.Int32, null == analyse.RackID ? null : (object)analyse.RackID.Value);
            ps["TubeID"] = DataAccess.CreateParameter("@TubeID", System.Data.DbType.Int32, null == analyse.TubeID ? null : (object)analyse.TubeID.Value);
            return ps;
        }

        /// <summary>
        /// Returns a new descriptor of the identifier column in the Lis table on each call; it
        /// serves as the lookup condition field, and its Table is the target of the queries.
        /// </summary>
        private DBFieldInfo GetMainField()
        {
            DBFieldInfo mainField = new DBFieldInfo
            {
                Column = this.identifierColumn,
                DataType = System.Data.DbType.String,
                Table = this.tableName
            };
            return mainField;
        }

        /// <summary>
        ///  从数据库组“Lis”对象。
        /// </summary>
        /// <param name="id">当发生数据读取错误或读取的数据不正确以至无法出对象时，返回null。</param>
        /// <returns></returns>
        private ILis GetLis(object id)
        {
            // Builds one Lis from storage and is handed to the buffer pool as its builder; it
            // returns null unless exactly one row matches.
            Stopwatch sw = new Stopwatch();
            sw.Start();
            Lis lisService = null;
            List<Order> orders = null;
            DataTable requestsTable = null;
            bool isSuccess = false;
            try
            {
                DBFieldInfo mainField = this.GetMainField();
                QuerySentence optQuery;
                optQuery = new QuerySentence("*", mainField.Table);
                DbParameter[] condition = new DbParameter[1];
                // The query compares against id.ToString(), while the constructor below casts id
                // to string, so a non-string id reaches the catch block and yields null.
                condition[0] = optQuery.AddCondition(LogicOptType.And, DBCompareOpt.Equal, mainField, id.ToString());
                DataTable table = DBOptService.SingleFind(this.ConStr, optQuery, condition);
                // Zero matching rows and duplicate rows are both treated as not found.
                if (table != null && table.Rows.Count == 1)
                {
                    lisService = new Lis((string)id);
                    // Fills the entity's mapped properties from the row by the class's full name,
                    // then forces the Idle state on every freshly loaded object.
                    OrmMapService.SetObjectValues(typeof(Lis), this.classFullName, lisService, table.Rows[0]);
                    lisService.StateInternal = LisState.Idle;
                    LisSerialNoUsageCheckPoint checkPoint = new LisSerialNoUsageCheckPoint();
                    // The serial-number checkpoint is filled from the same row, mirroring how Add
                    // and DoUpdateSerial write it as part of the column parameters.
                    BaseRepository.SetObjectValues(this.tableName, table.Rows[0], checkPoint);
                    lisService.SerialNoCheckPoint = checkPoint;
                    string configName = (string)table.Rows[0][this.identifierColumn] + this.extName;
                    string configFullName = Path.Combine(this.DataPath, configName);
                    // A fresh CommunicationInfo is filled from the XML file; the read result is
                    // only logged, so a missing file still yields a Lis.
                    lisService.CommunicationInfoInternal = new CommunicationInfo();
                    bool res = ConfigKeeper.GetConfigData(configFullName, lisService.CommunicationInfoInternal);
                    orders = this.GetOrders(lisService);
                    // GetOrders returns null on a failed query; that is turned into an empty list
                    // so OrdersInternal is never null.
                    lisService.OrdersInternal = orders == null ? new List<Order>() : orders;
                    GenericLogger<TraceLogger>.RecordInfo("LisRepository.GetLis  UpdateConfigData() = {0}, orders = {1}", res, orders);
                }
                isSuccess = (null != lisService);
                return lisService;
            }
            catch (Exception ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                if (ExceptionHelper.IsCritialException(ex))
                {
                    throw;
                }
                // Returns whatever was built before the failure; an exception in the loading steps
                // after the object is created still hands back the partly filled object.
                return lisService;
            }
            finally
            {
                sw.Stop();
                bool traceLogNeeded = sw.ElapsedMilliseconds >= LongOptTimeThreshold;
                GenericLogger<TraceLogger>.RecordInfoIf(!isSuccess || traceLogNeeded, "LisRepository.GetLis:fail or unexpected id is {0}, sw is {1}, lisService is {2}, requestsTable is {3}, isSuccess is {4}.", id, sw.ElapsedMilliseconds, lisService, requestsTable, isSuccess);
            }
        }

        /// <summary>
        /// 查询lis请求列表。
        /// </summary>
        /// <param name="lis">lis。</param>
        /// <returns>null表示查询失败。注意区分查询失败和没有请求。</returns>
        private List<Order> GetOrders(Lis lis)
        {
            DataTable table = null;
            bool ok = false;
            Stopwatch sw = new Stopwatch();
            try
            {
                sw.Start();
                // Loads all columns of every order for this LIS, newest first, so OrdersInternal
                // is ordered by descending OrderTime.
                QuerySentence qs = new QuerySentence("*", this.ordersTableName);
                qs.AddSortOrder("OrderTime", DBSortOrder.Des); // 按时间逆序。
                table = DBOptService.SingleFind(this.ConStr, qs, qs.AddCondition(LogicOptType.And, DBCompareOpt.Equal, new DBFieldInfo { Table = this.ordersTableName, Column = "LisKey", DataType = System.Data.DbType.String }, lis.Identifier));
                // A null table means the query failed; the caller tells this apart from an empty
                // list, which means the LIS has no orders.
                if (null == table)
                {
                    return null;
                }
                List<DataRow> orderRows = BaseRepository.GetRows(table);
                // Each row is converted through CreateOrder; one bad row throws and aborts the
                // whole load.
                List<Order> orders = orderRows.Select(r => this.CreateOrder(lis, r)).ToList();
                ok = true;
                return orders;
            }
            finally
            {
                sw.Stop();
                bool traceLogNeeded = sw.ElapsedMilliseconds >= LongOptTimeThreshold;
                GenericLogger<TraceLogger>.RecordInfoIf(!ok || traceLogNeeded, "LisRepository.GetOrders:fail or unexpected, lis is {0}, table is {1}, sw.ElapsedMilliseconds is {2}.", lis, table, sw.ElapsedMilliseconds);
            }
        }
        #endregion Non-Public Methods


        #region Inner Classes
        /// <summary>
        /// 提交结果强制更新请求。
        /// </summary>
        private delegate void FillRequestUpdateParamFunc(LisRequestBase request, Dictionary<string, DbParameter> parameters);

        private delegate LisRequestBase ToRequestFunc(DataRow row);

        /// <summary>
        /// Request kinds with explicit numeric values, where -1 marks an invalid kind.
        /// </summary>
        private enum RequestType
        {
            Invalid = -1,

            PostResult = 0,

            PostQcResult = 1,
        }
        #endregion Inner Classes
    }
}
