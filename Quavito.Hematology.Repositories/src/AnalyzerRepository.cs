/*
 * Stores analyzers in a relational database and serves them through an LRU object cache. Each
 * analyzer is one row of the Analyzer table whose LevelType marks it as an analyzer. Its control
 * device and IVDs are further rows, tied back by ParentKey and told apart by LevelType. Rack
 * orders and tube orders sit in their own tables keyed by FlowLineKey, and patient columns are
 * stored on each tube-order row. Writes replace child sets wholesale: each set is deleted by
 * parent key and reinserted through the same handle as the parent row. Reads go through Query,
 * which hands GetAnalyzer to the cache; GetAnalyzer assembles the row, its children and its
 * orders, and successful add, delete and update raise the matching event after the database work.
 */
using Quavito.Hematology.DataBaseService;
using Quavito.Hematology.Logger;
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Data;
using Quavito.Hematology.Utility;
using Quavito.Hematology.CoreDomains;
using Quavito.Hematology.CommonTypes;
using Quavito.Hematology.OrmMaping;
using System.Diagnostics;

namespace Quavito.Hematology.Repositories
{
    /// <summary>
    /// This class is thread safe when multiple threads query data.
    /// </summary>
    internal class AnalyzerRepository : ARBaseRepository<IAnalyzer, DiffBase>, IAnalyzerRepository
    {
        /// <summary>
        /// Raise when a analyzer added success.
        /// </summary>
        public event EventHandler<AnalyzerRepositoryEventArgs> AnalyzerAdded;

        /// <summary>
        /// Raise when a analyzer deleted success.
        /// </summary>
        public event EventHandler<AnalyzerRepositoryEventArgs> AnalyzerDeleted;

        /// <summary>
        /// Raise when a analyzer updated success.
        /// </summary>
        public event EventHandler<AnalyzerRepositoryEventArgs> AnalyzerUpdated;

        #region Field

        /// <summary>
        /// Analyzer class full name with namespace
        /// </summary>
        private readonly string analyzerClassFullName = "Quavito.Hematology.CoreDomains.Analyzer";

        /// <summary>
        /// IVD class full name with namespace
        /// </summary>
        private readonly string ivdClassFullName = "Quavito.Hematology.CoreDomains.IVD";

        /// <summary>
        /// ControlDevice class full name with namespace
        /// </summary>
        private readonly string controlDeviceClassFullName = "Quavito.Hematology.CoreDomains.ControlDevice";

        /// <summary>
        /// RackOrder class full name with namespace
        /// </summary>
        private readonly string rackOrderClassFullName = "Quavito.Hematology.CommonTypes.RackOrder";

        /// <summary>
        /// PatientBasicInfo class full name with namespace
        /// </summary>
        private readonly string patientClassFullName = "Quavito.Hematology.CommonTypes.PatientBasicInfo";

        /// <summary>
        /// TubeOrder class full name with namespace
        /// </summary>
        private readonly string tubeOrderClassFullName = "Quavito.Hematology.CoreDomains.TubeOrder";

        /// <summary>
        /// Analyzer table name.
        /// </summary>
        private readonly string analyzerTable = "Analyzer";

        /// <summary>
        /// RackOrder table name.
        /// </summary>
        private readonly string rackOrderTable = "RackOrder";

        /// <summary>
        /// TubeOrder table name.
        /// </summary>
        private readonly string tubeOrderTable = "TubeOrder";

        /// <summary>
        /// Relation key column name
        /// </summary>
        private readonly string keyColumn = "FlowLineKey";

        /// <summary>
        /// Identifier name in database
        /// </summary>
        private readonly string dbIdColumn = "Identifier";

        /// <summary>
        /// LevelType name in database
        /// </summary>
        private readonly string dbLevelColumn = "LevelType";

        /// <summary>
        /// OrderNumber name in database
        /// </summary>
        private readonly string dbOrderColumn = "OrderNumber";

        /// <summary>
        /// Parent Key name in database
        /// </summary>
        private readonly string dbParentKeyColumn = "ParentKey";

        #endregion

        #region Constructor and Destructor

        /// <summary>
        /// Initializes a new instance of the <see cref="AnalyzerRepository"/> class.
        /// </summary>
        /// <param name="cacheSize">the size of buffer pool.</param>
        /// <param name="conStr">the connection string.</param>
        /// <param name="dataPath">the data path.</param>
        public AnalyzerRepository(int cacheSize, string conStr, string dataPath)
            : base(conStr, dataPath)
        {
            // The same cacheSize is passed for both LruCache arguments. Query reads through this
            // pool, Add stores a new analyzer in it after a successful insert, and DoDeleteSerial
            // evicts the identifier.
            BufferPool = new LruCache(cacheSize, cacheSize);
        }

        #endregion

        #region Methods
        /// <summary>
        /// Query a analyzer with a identifier.
        /// </summary>
        /// <param name="id">identifier</param>
        /// <returns>The analyzer found.</returns>
        public IAnalyzer Query(object id)
        {
            // GetAnalyzer is handed to the pool together with the identifier, so an analyzer that
            // is not yet cached can be built from the database. The cast throws
            // InvalidCastException if the pool holds an IAnalyzer of any other type, and Add
            // caches whatever IAnalyzer it is given.
            Analyzer analyzer = (Analyzer)BufferPool.GetObject(id, GetAnalyzer);
            return analyzer;
        }

        /// <summary>
        /// Gets the analyzers base information.
        /// </summary>
        /// <returns>The list of the analyzer.</returns>
        public List<IAnalyzer> GetAnalyzers()
        {
            List<IAnalyzer> list = new List<IAnalyzer>();
            try
            {
                // Only rows whose LevelType equals LevelType.Analyzer are analyzers proper; the
                // control-device and IVD rows that share this table carry other levels and are
                // excluded. Rows come back in ascending OrderNumber, and the returned list keeps
                // that order.
                DBFieldInfo filedInfo = new DBFieldInfo() { Column = this.dbLevelColumn, DataType = DbType.Int32, Table = this.analyzerTable };
                QuerySentence sentence = new QuerySentence("*", filedInfo.Table);
                List<DbParameter> parameters = new List<DbParameter>();
                parameters.Add(sentence.AddCondition(LogicOptType.And, DBCompareOpt.Equal, filedInfo, (int)LevelType.Analyzer));
                sentence.AddSortOrder(dbOrderColumn, DBSortOrder.Asc);
                // SingleFind takes the connection string directly, whereas the other reads in this
                // class run Find inside an explicit handle.
                DataTable dt = DBOptService.SingleFind(ConStr, sentence, parameters.ToArray());
                // A null table counts as no analyzers and yields the empty list created above.
                if (dt != null)
                {
                    foreach (DataRow dr in dt.Rows)
                    {
                        // Each row supplies only its Identifier; the full analyzer comes from
                        // Query, so cached analyzers are reused and the rest are loaded with their
                        // children and orders.
                        list.Add(this.Query((string)dr[this.dbIdColumn]));
                    }
                }
            }
            catch (Exception ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);

                if (ExceptionHelper.IsCritialException(ex))
                {
                    throw;
                }

                // A non-critical failure yields null rather than a partial list, so callers must
                // tell null (error) apart from an empty list (no analyzer rows).
                return null;
            }
            return list;
        }

        /// <summary>
        /// Adds the specified analyzer into database 
        /// </summary>
        /// <param name="analyzer">Analyzer to add</param>
        /// <returns>true if operation successful; otherwise false</returns>
        public bool Add(IAnalyzer analyzer)
        {
            // The null check runs before the lock, so a null argument fails at once without
            // waiting for other Add calls.
            if (analyzer == null)
            {
                throw new ArgumentNullException("analyzer");
            }

            // The lock serialises concurrent Add calls on this instance; no other method in this
            // class takes this lock.
            lock (this)
            {
                DBOptHandle handle = null;
                bool isSuccess = false;

                try
                {
                    Dictionary<string, DBFieldInfo> propertyMapInfo =
                        OrmMapService.GetPropertyMapInfo(this.analyzerClassFullName, this.analyzerTable);
                    Dictionary<string, DbParameter> dic = OrmMapService.GetUpdateParams(typeof(Analyzer), propertyMapInfo, analyzer);
                    // The ORM map supplies the mapped columns, and Identifier and LevelType are
                    // appended by hand so GetAnalyzer's Identifier lookup and GetAnalyzers'
                    // LevelType filter can find the row. Dictionary.Add throws ArgumentException
                    // if the map already produced either key.
                    dic.Add(this.dbIdColumn, DataAccess.CreateParameter("@" + this.dbIdColumn, DbType.String, analyzer.Identifier));
                    dic.Add(this.dbLevelColumn, DataAccess.CreateParameter("@" + this.dbLevelColumn, DbType.Int32, (int)LevelType.Analyzer));
                    // One read-write handle carries the analyzer row, its orders, its control
                    // device and its IVDs, so all of them pass through the same database operation
                    // before FinishOperated.
                    handle = DBOptService.BeginOperating(DBOptType.ReadAndWirte, ConStr);
                    // isSuccess reflects only this insert. The order and child writes below feed
                    // nothing into it and report failure only by throwing.
                    isSuccess = DBOptService.Insert(handle, dic, analyzerTable);
                    // Order writes delete by FlowLineKey first, so any rows already stored under
                    // this identifier are removed before the new ones are inserted.
                    UpdateRackOrders(handle, analyzer);
                    UpdateTubeOrders(handle, analyzer);
                    // The control device is written only for an auto system; Update then needs
                    // ControlDevice and its Owner to be non-null.
                    if (analyzer.IsAutoSystem)
                    {
                        Update(handle, analyzer.ControlDevice);
                    }
                    Update(handle, analyzer, analyzer.IVDs);
                    DBOptService.FinishOperated(handle);

                    if (isSuccess)
                    {
                        // The analyzer enters the cache and AnalyzerAdded is raised only after
                        // FinishOperated has returned and the analyzer-row insert reported
                        // success.
                        BufferPool.AddObject(analyzer.Identifier, analyzer);
                        DelegateHelper.RaiseEvent<AnalyzerRepositoryEventArgs>(AnalyzerAdded, this, new AnalyzerRepositoryEventArgs(analyzer)); 
                    }

                    return isSuccess;
                }
                catch (Exception e)
                {
                    GenericLogger<ExceptionLogger>.RecordInfo(e);
                    DBOptService.ProcessException(handle);

                    // ExceptionHelper decides which exceptions are critical; those propagate after
                    // logging. All others become a false return, with no cache entry and no event.
                    if (ExceptionHelper.IsCritialException(e))
                    {
                        throw;
                    }

                    return false;
                }
            }
        }

        /// <summary>
        /// Deletes the specified analyzer from database
        /// </summary>
        /// <param name="analyzer">Analyzer to delete</param>
        /// <returns>true if operation successful; otherwise false</returns>
        public bool Delete(IAnalyzer analyzer)
        {
            // DeleteSerial's result alone decides whether AnalyzerDeleted is raised, and the event
            // carries the caller's analyzer instance.
            bool isSuccess = DeleteSerial(analyzer);

            //删除完成后发出通知
            if (isSuccess)
            {
                DelegateHelper.RaiseEvent<AnalyzerRepositoryEventArgs>(AnalyzerDeleted, this, new AnalyzerRepositoryEventArgs(analyzer));
            }

            return isSuccess;
        }


        /// <summary>
        /// Update an analyzer.
        /// </summary>
        /// <param name="analyzer">the information of analyzer will update.</param>
        /// <returns>true if update successfully, false otherwise.</returns>
        public bool Update(IAnalyzer analyzer)
        {
            // AnalyzerUpdated is raised only when UpdateSerial reports success, again with the
            // caller's instance; this method itself does not touch BufferPool.
            bool isSuccess = UpdateSerial(analyzer);

            if (isSuccess)
            {
                DelegateHelper.RaiseEvent<AnalyzerRepositoryEventArgs>(this.AnalyzerUpdated, this, new AnalyzerRepositoryEventArgs(analyzer));
            }

            return isSuccess;
        }

        /// <summary>
        /// Update analyzer.
        /// </summary>
        /// <param name="analyzer">The analyzer.</param>
        /// <param name="handle">The database operation handle</param>
        /// <returns>true if success, false otherwise</returns>
        protected override bool DoUpdateSerial(IAnalyzer analyzer, DBOptHandle handle)
        {
            if (analyzer == null)
            {
                throw new ArgumentNullException("analyzer");
            }

            bool updateInfoRes = false;
            bool updateRackOrdersRes = false;
            bool updateTubeOrdersRes = false;
            bool isSuccess = false;

            // UpdateInfo rewrites the control device and IVDs before the analyzer row. The order
            // writes below run whatever its result, so a false from UpdateInfo still leaves the
            // orders replaced.
            updateInfoRes = UpdateInfo(handle, analyzer);
            isSuccess = updateInfoRes;
            updateRackOrdersRes = UpdateRackOrders(handle, analyzer);
            updateTubeOrdersRes = UpdateTubeOrders(handle, analyzer);

            // UpdateRackOrders and UpdateTubeOrders return true or throw, so the combined result
            // turns false only through UpdateInfo. Example: DBOptService.Update returns false →
            // updateInfoRes false → isSuccess false, although the orders were rewritten.
            isSuccess = updateInfoRes && updateRackOrdersRes && updateTubeOrdersRes;

            // This trace entry is written on every call, successful or not, with each partial
            // result.
            Logger.GenericLogger<TraceLogger>.RecordInfo("AnalyzerRepository.Update:fail, analyzer.Identifier is {0}, isAutoSystem is {1}, updateInfoRes is {2}, updateRackOrdersRes is {3}, updateTubeOrdersRes is {4}, isSuccess is {5}.", analyzer.Identifier, analyzer.IsAutoSystem, updateInfoRes, updateRackOrdersRes, updateTubeOrdersRes, isSuccess);

            return isSuccess;
        }

        /// <summary>
        /// Delete an analyzer
        /// </summary>
        /// <param name="analyzer">The analyzer</param>
        /// <param name="handle">The database operation handle</param>
        /// <returns>true if success, false otherwise</returns>
        protected override bool DoDeleteSerial(IAnalyzer analyzer, DBOptHandle handle)
        {
            if (analyzer == null)
            {
                throw new ArgumentNullException("analyzer");
            }

            bool isSuccess = false;
            try
            {
                // Children are removed first and the analyzer row last. Control-device rows are
                // removed only when IsAutoSystem is true, the same condition under which Add and
                // UpdateInfo write them.
                if (analyzer.IsAutoSystem)
                {
                    this.Delete(handle, analyzer, LevelType.ControlDevice, this.controlDeviceClassFullName);
                }

                // Rack and tube orders are cleared by FlowLineKey in their mapped tables; IVD rows
                // are cleared by ParentKey together with LevelType.IVD.
                this.DeleteOrders(analyzer, handle, this.rackOrderClassFullName);
                this.DeleteOrders(analyzer, handle, this.tubeOrderClassFullName);
                this.Delete(handle, analyzer, LevelType.IVD, this.ivdClassFullName);

                DBFieldInfo field = new DBFieldInfo() { Column = this.dbIdColumn, DataType = DbType.String, Table = this.analyzerTable };
                List<DbParameter> paras = new List<DbParameter>();
                QuerySentence sentence = new QuerySentence();
                paras.Add(sentence.AddCondition(LogicOptType.And, DBCompareOpt.Equal, field, analyzer.Identifier));
                // This delete matches on Identifier alone, and isSuccess comes only from it; the
                // child deletes above return nothing and signal failure only by throwing.
                isSuccess = DBOptService.Delete(handle, sentence, field.Table, paras.ToArray());

                // The cache entry is dropped even when isSuccess is false, so the next Query reloads
                // from the database.
                this.BufferPool.RemoveObject(analyzer.Identifier);

                return isSuccess;
            }
            finally
            {
                // The finally block logs after every attempt, including when an exception is
                // leaving; in that case isSuccess is still false.
                Logger.GenericLogger<TraceLogger>.RecordInfo("AnalyzerRepository.DoDeleteSerial:fail, analyzer.Identifier is {0}, handle is {1}, isSuccess is {2}.", analyzer.Identifier, handle, isSuccess);
            }
        }
        #endregion


        /// <summary>
        /// Update the controlDevice
        /// </summary>
        /// <param name="handle">The database operation handle</param>
        /// <param name="controlDevice">The controlDevice</param>
        private void Update(DBOptHandle handle, IControlDevice controlDevice)
        {
            // Replacement is delete-then-insert keyed by controlDevice.Owner.Identifier, so Owner
            // must be set and must be the analyzer being saved. Otherwise the control-device rows
            // of whichever analyzer Owner names are rewritten.
            this.Delete(handle, controlDevice.Owner, LevelType.ControlDevice, this.controlDeviceClassFullName);

            Dictionary<string, DBFieldInfo> propertyMapInfo =
                OrmMapService.GetPropertyMapInfo(this.controlDeviceClassFullName, this.analyzerTable);
            Dictionary<string, DbParameter> dic = OrmMapService.GetUpdateParams(typeof(ControlDevice), propertyMapInfo, controlDevice);
            // Unlike IVD rows, a control-device row carries its own Identifier, which
            // GetControlDevice reads back to construct the ControlDevice.
            dic.Add(this.dbIdColumn, DataAccess.CreateParameter("@" + this.dbIdColumn, DbType.String, controlDevice.Identifier));
            dic.Add(this.dbParentKeyColumn, DataAccess.CreateParameter("@" + this.dbParentKeyColumn, DbType.String, controlDevice.Owner.Identifier));
            // Delete removes the old row by (int)LevelType.ControlDevice, and GetControlDevice
            // reads it back with the same level, so the replace and the read meet.
            dic.Add(this.dbLevelColumn, DataAccess.CreateParameter("@" + this.dbLevelColumn, DbType.Int32, (int)LevelType.ControlDevice));

            // The insert result is not checked; only an exception from Insert reaches the caller.
            DBOptService.Insert(handle, dic, analyzerTable);
        }

        /// <summary>
        /// Updates the IVD list.
        /// </summary>
        /// <param name="handle">The DBOptHandle.</param>
        /// <param name="analyzer">The analyzer.</param>
        /// <param name="list">The ivd list.</param>
        private void Update(DBOptHandle handle, IAnalyzer analyzer, List<IIVD> list)
        {
            // All IVD rows under this analyzer are removed first, so a null or empty list leaves
            // none. Example: three stored IVDs and an empty list give zero IVD rows afterwards.
            this.Delete(handle, analyzer, LevelType.IVD, this.ivdClassFullName);

            if (list != null)
            {
                Dictionary<string, DBFieldInfo> propertyMapInfo = OrmMapService.GetPropertyMapInfo(this.ivdClassFullName,
                                                                                                   this.analyzerTable);

                foreach (IIVD ivd in list)
                {
                    Dictionary<string, DbParameter> dic = OrmMapService.GetUpdateParams(typeof(IVD), propertyMapInfo, ivd);
                    // ParentKey is taken from each ivd.Owner, not from the analyzer argument used
                    // by the delete above. The two must name the same identifier for the
                    // replacement to line up.
                    dic.Add(this.dbParentKeyColumn, DataAccess.CreateParameter("@" + this.dbParentKeyColumn, DbType.String, ivd.Owner.Identifier));
                    // GetIVDS reads IVD rows back with the same level that Update removes them
                    // by.
                    dic.Add(this.dbLevelColumn, DataAccess.CreateParameter("@" + this.dbLevelColumn, DbType.Int32, (int)LevelType.IVD));

                    DBOptService.Insert(handle, dic, analyzerTable);
                }
            }
        }

        /// <summary>
        /// Delete a info, like controldevice, ivd, from database
        /// </summary>
        /// <param name="handle">The database handle</param>
        /// <param name="analyzer">The analyzer</param>
        /// <param name="level">The info type</param>
        /// <param name="className">The info class name with namespace</param>
        private void Delete(DBOptHandle handle, IAnalyzer analyzer, LevelType level, string className)
        {
            // GetDBRelationfieldInfo resolves the table and ParentKey field for className, so one
            // method clears either control-device or IVD rows. The LevelType condition stops one
            // kind from wiping the other, since both share the parent key.
            DBFieldInfo fieldInfo = OrmMapService.GetDBRelationfieldInfo(className, this.dbParentKeyColumn);

            List<DbParameter> paras = new List<DbParameter>();
            QuerySentence sentence = new QuerySentence();
            paras.Add(sentence.AddCondition(LogicOptType.And, DBCompareOpt.Equal, fieldInfo, analyzer.Identifier)); //参数条件1

            DBFieldInfo levelField = new DBFieldInfo() { Column = this.dbLevelColumn, DataType = DbType.Int32, Table = fieldInfo.Table };
            paras.Add(sentence.AddCondition(LogicOptType.And, DBCompareOpt.Equal, levelField, (int)level));  //参数条件2

            DBOptService.Delete(handle, sentence, fieldInfo.Table, paras.ToArray());
        }

        /// <summary>
        /// Rewrites the control device (for an auto system) and the IVD rows, then updates the
        /// mapped columns of the analyzer row with a matching Identifier; Identifier and LevelType
        /// are not added to the update set here. Returns the result of DBOptService.Update and lets
        /// exceptions propagate.
        /// </summary>
        private bool UpdateInfo(DBOptHandle handle, IAnalyzer analyzer)
        {
            bool isSuccess = false;

            try
            {
                if (analyzer.IsAutoSystem)
                {
                    this.Update(handle, analyzer.ControlDevice);
                }
                Update(handle, analyzer, analyzer.IVDs);


                DBFieldInfo field = new DBFieldInfo() { Column = dbIdColumn, DataType = DbType.String, Table = analyzerTable };
                QuerySentence sentence = new QuerySentence(dbIdColumn, field.Table);
                Dictionary<string, DBFieldInfo> propertyMapInfo = OrmMapService.GetPropertyMapInfo(analyzerClassFullName, analyzerTable);
                Dictionary<string, DbParameter> dic = OrmMapService.GetUpdateParams(typeof(Analyzer), propertyMapInfo, analyzer);


                List<DbParameter> paras = new List<DbParameter>()
                              {
                                  sentence.AddCondition(
                                      LogicOptType.And,DBCompareOpt.Equal, field, analyzer.Identifier)
                              };

                isSuccess = DBOptService.Update(handle, dic, sentence, field.Table, paras.ToArray());

                return isSuccess;
            }
            finally
            {
                // isSuccess is still false when an exception leaves the try block, so this logs
                // thrown failures as well as a false update result.
                if (!isSuccess)
                {
                    Logger.GenericLogger<TraceLogger>.RecordInfo("AnalyzerRepository.UpdateInfo:fail, analyzer.Identifier is {0}, handle is {1}, isSuccess is {2}.", analyzer.Identifier, handle, isSuccess);
                }
            }
        }

        /// <summary>
        /// Update all rack orders on a specified analyzer
        /// </summary>
        /// <param name="handle">The database operation handle</param>
        /// <param name="analyzer">The specfied analyzer</param>
        /// <returns>true if sucess, flase otherwise</returns>
        private bool UpdateRackOrders(DBOptHandle handle, IAnalyzer analyzer)
        {
            bool isSuccess = false;
            try
            {
                // Every rack-order row keyed to this analyzer is deleted and the current list
                // reinserted, so the table mirrors analyzer.RackOrders; an empty list leaves no
                // rows.
                DeleteOrders(analyzer, handle, rackOrderClassFullName);

                Dictionary<string, DBFieldInfo> propertyMapInfo = OrmMapService.GetPropertyMapInfo(rackOrderClassFullName, rackOrderTable);
                foreach (RackOrder item in analyzer.RackOrders)
                {
                    Dictionary<string, DbParameter> dic = OrmMapService.GetUpdateParams(typeof(RackOrder), propertyMapInfo, item);
                    // FlowLineKey ties each row to the analyzer, and LoadOrders queries on the
                    // same key. Rack orders get no Identifier column here, and FillRackOrder
                    // rebuilds them from the mapped columns only.
                    dic.Add(this.keyColumn, DataAccess.CreateParameter("@" + this.keyColumn, DbType.String, analyzer.Identifier));

                    DBOptService.Insert(handle, dic, this.rackOrderTable);
                }

                // This is reached only after every insert has run without throwing. The Insert
                // results are not checked, so the method returns true or throws.
                isSuccess = true;

                return isSuccess;
            }
            finally
            {
                // isSuccess is false here only when an exception is propagating; the exception is
                // logged and continues to the caller.
                if (!isSuccess)
                {
                    Logger.GenericLogger<TraceLogger>.RecordInfo("AnalyzerRepository.UpdateRackOrders:fail, analyzer.Identifier is {0}, handle is {1}, isSuccess is {2}.", analyzer.Identifier, handle, isSuccess);
                }
            }
        }

        /// <summary>
        /// Update Tube Orders on a analyzer. 
        /// </summary>
        /// <param name="handle">The database operation handle.</param>
        /// <param name="analyzer">The analyzer.</param>
        /// <returns>true if udpate successfully, false otherwise.</returns>
        private bool UpdateTubeOrders(DBOptHandle handle, IAnalyzer analyzer)
        {
            bool isSuccess = false;
            try
            {
                DeleteOrders(analyzer, handle, tubeOrderClassFullName);
                Dictionary<string, DBFieldInfo> tubeOrderMapInfo = OrmMapService.GetPropertyMapInfo(tubeOrderClassFullName, tubeOrderTable);
                // Patient fields are mapped against the TubeOrder table as well: patient data
                // lives as extra columns on each tube-order row rather than in a table of its own.
                Dictionary<string, DBFieldInfo> patientMapInfo = OrmMapService.GetPropertyMapInfo(patientClassFullName, tubeOrderTable);
                foreach (ITubeOrder item in analyzer.TubeOrders)
                {
                    Dictionary<string, DbParameter> tubeOrderParams =
                        OrmMapService.GetUpdateParams(typeof(TubeOrder), tubeOrderMapInfo, item);
                    Dictionary<string, DbParameter> patientParams =
                        OrmMapService.GetUpdateParams(typeof(PatientBasicInfo), patientMapInfo, item.PatientInfo);
                    // The two parameter sets are united so that a single Insert writes the tube
                    // order and its patient. FillTubeOrder later maps that same row twice to
                    // rebuild both objects.
                    tubeOrderParams = BaseRepository.UniteDic(tubeOrderParams, patientParams); 
                    // Tube orders, unlike rack orders, store their own Identifier, which
                    // FillTubeOrder passes to the TubeOrder constructor; FlowLineKey links the row
                    // to the analyzer.
                    tubeOrderParams.Add(this.dbIdColumn, DataAccess.CreateParameter("@" + this.dbIdColumn, DbType.String, item.Identifier));
                    tubeOrderParams.Add(this.keyColumn, DataAccess.CreateParameter("@" + this.keyColumn, DbType.String, analyzer.Identifier));

                    DBOptService.Insert(handle, tubeOrderParams, this.tubeOrderTable);
                }

                // As in UpdateRackOrders, the method returns true or throws, and the finally log
                // fires only while an exception is propagating.
                isSuccess = true;
                return isSuccess;
            }
            finally
            {
                if (!isSuccess)
                {
                    Logger.GenericLogger<TraceLogger>.RecordInfo("AnalyzerRepository.UpdateTubeOrders:fail, analyzer.Identifier is {0}, handle is {1}, isSuccess is {2}.", analyzer.Identifier, handle, isSuccess);
                }
            }
        }

        /// <summary>
        /// Gets the Instrumental.
        /// </summary>
        /// <param name="id">Object id</param>
        /// <returns>The Instrumental</returns>
        private IAnalyzer GetAnalyzer(object id)
        {
            // The stopwatch covers the whole load, including LoadOrders. The finally block logs
            // when the result is null or the elapsed time reaches LongOptTimeThreshold.
            Stopwatch sw = new Stopwatch();
            sw.Start();
            DBFieldInfo fieldInfo = new DBFieldInfo() { Column = this.dbIdColumn, DataType = DbType.String, Table = this.analyzerTable };
            QuerySentence sentence = new QuerySentence("*", fieldInfo.Table);

            DBOptHandle handle = null;
            Analyzer analyzer = null;
            try
            {
                handle = DBOptService.BeginOperating(DBOptType.OnlyRead, ConStr);
                List<DbParameter> paras = new List<DbParameter>();
                // The identifier is compared as a string, so id.ToString() must give the stored
                // Identifier text. The lookup does not filter on LevelType, so it relies on
                // identifiers being unique across all rows of this table.
                paras.Add(sentence.AddCondition(LogicOptType.And, DBCompareOpt.Equal, fieldInfo, id.ToString()));
                DataTable dt = DBOptService.Find(handle, sentence, paras.ToArray());
                // Exactly one row is required; zero or several matches leave analyzer null.
                // Example: two rows share the identifier → Rows.Count is 2 → null is returned.
                if (dt != null && dt.Rows.Count == 1)
                {
                    analyzer = new Analyzer((string)dt.Rows[0][dbIdColumn]);
                    OrmMapService.SetObjectValues(typeof(Analyzer), this.analyzerClassFullName, analyzer, dt.Rows[0]);
                    // The control device and IVDs are read through the same read-only handle as
                    // the analyzer row, before that handle is finished.
                    analyzer.ControlDeviceInternal = GetControlDevice(handle, analyzer);
                    analyzer.IVDsInternal = GetIVDS(handle, analyzer);
                    // LoadOrders opens its own read handle and rethrows any failure, so an
                    // analyzer whose orders could not be read is not returned.
                    LoadOrders(analyzer);
                }

                DBOptService.FinishOperated(handle);
                return analyzer;
            }
            catch (Exception e)
            {
                Logger.GenericLogger<ExceptionLogger>.RecordInfo(e);
                DBOptService.ProcessException(handle);

                // Non-critical failures, including those rethrown by LoadOrders, make GetAnalyzer
                // return null instead of throwing.
                if (ExceptionHelper.IsCritialException(e))
                {
                    throw;
                }
                else
                {
                    return null;
                }
            }
            finally
            {
                sw.Stop();
                if (analyzer == null || sw.ElapsedMilliseconds >= LongOptTimeThreshold)
                {
                    Logger.GenericLogger<TraceLogger>.RecordInfo("AnalyzerRepository.GetAnalyzer : sw = {0}, id = {1},  (analyzer == null) = {2}", sw.ElapsedMilliseconds, id.ToString(), analyzer == null);
                }
            }
        }

        /// <summary>
        /// Gets controlDevice of a analyzer
        /// </summary>
        /// <param name="handle">The database access</param>
        /// <param name="analyzer">The analyzer</param>
        /// <returns>The found controlDevice</returns>
        private ControlDevice GetControlDevice(DBOptHandle handle, Analyzer analyzer)
        {
            ControlDevice controlDevice = null;

            // The relation field comes from the control-device mapping, and the level filter is
            // built on the Analyzer table. Exactly one matching row yields a ControlDevice;
            // otherwise the result is null. Example: no control-device row → Rows.Count 0 → null.
            DBFieldInfo fieldInfo = OrmMapService.GetDBRelationfieldInfo(this.controlDeviceClassFullName, this.dbParentKeyColumn);

            QuerySentence sentence = new QuerySentence("*", fieldInfo.Table);
            List<DbParameter> paras = new List<DbParameter>();
            paras.Add(sentence.AddCondition(LogicOptType.And, DBCompareOpt.Equal, fieldInfo, analyzer.Identifier));

            DBFieldInfo levelField = new DBFieldInfo() { Column = this.dbLevelColumn, DataType = DbType.Int32, Table = this.analyzerTable };
            paras.Add(sentence.AddCondition(LogicOptType.And, DBCompareOpt.Equal, levelField, (int)LevelType.ControlDevice));

            DataTable dt = DBOptService.Find(handle, sentence, paras.ToArray());
            if (dt != null && dt.Rows.Count == 1)
            {
                // The constructor receives the owner and the row's Identifier, and the remaining
                // mapped properties are filled from the row afterwards.
                controlDevice = new ControlDevice(analyzer, (string)dt.Rows[0][dbIdColumn]);
                OrmMapService.SetObjectValues(typeof(ControlDevice), controlDeviceClassFullName, controlDevice, dt.Rows[0]);
            }
            return controlDevice;
        }

        /// <summary>
        /// Gets the IVDs list.
        /// </summary>
        /// <param name="handle">the DBOptHandle</param>
        /// <param name="analyzer">the anlyzer</param>
        /// <returns>the IVD list</returns>
        private List<IVD> GetIVDS(DBOptHandle handle, Analyzer analyzer)
        {
            // Unlike GetControlDevice, this never returns null: a null table or no matching rows
            // give an empty list.
            List<IVD> ivds = new List<IVD>();
            DBFieldInfo fieldInfo = OrmMapService.GetDBRelationfieldInfo(this.ivdClassFullName, this.dbParentKeyColumn);

            QuerySentence sentence = new QuerySentence("*", fieldInfo.Table);
            List<DbParameter> paras = new List<DbParameter>();
            paras.Add(sentence.AddCondition(LogicOptType.And, DBCompareOpt.Equal, fieldInfo, analyzer.Identifier));

            DBFieldInfo levelField = new DBFieldInfo() { Column = this.dbLevelColumn, DataType = DbType.Int32, Table = this.analyzerTable };
            paras.Add(sentence.AddCondition(LogicOptType.And, DBCompareOpt.Equal, levelField, (int)LevelType.IVD));

            DataTable dt = DBOptService.Find(handle, sentence, paras.ToArray());
            if (dt != null)
            {
                foreach (DataRow dr in dt.Rows)
                {
                    // Owner is set before mapping, so each IVD points back to the analyzer being
                    // assembled. Update(handle, analyzer, list) later reads that Owner for
                    // ParentKey.
                    IVD ivd = new IVD() { Owner = analyzer };
                    OrmMapService.SetObjectValues(typeof(IVD), ivdClassFullName, ivd, dr);
                    ivds.Add(ivd);
                }
            }
            return ivds;
        }

        /// <summary>
        /// Load rack orders, tube orders of a specified analyzer.
        /// </summary>
        /// <param name="analyzer">The analyzer want to load.</param>
        private void LoadOrders(Analyzer analyzer)
        {
            DBOptHandle handle = null;
            try
            {
                // Orders are read through a handle of their own, separate from the one GetAnalyzer
                // holds open. The analyzer's RackOrders and TubeOrders are replaced with fresh
                // lists even when no rows match.
                List<RackOrder> rackOrderList = new List<RackOrder>();
                handle = DBOptService.BeginOperating(DBOptType.OnlyRead, ConStr);
                DBFieldInfo rackOrderRelationFiledInfo = OrmMapService.GetDBRelationfieldInfo(this.rackOrderClassFullName, this.keyColumn);
                QuerySentence rackQuerySentence = new QuerySentence("*", rackOrderRelationFiledInfo.Table);
                List<DbParameter> rackQueryParameters = new List<DbParameter>();
                rackQueryParameters.Add(
                    rackQuerySentence.AddCondition(
                    LogicOptType.And,
                    DBCompareOpt.Equal,
                    rackOrderRelationFiledInfo, analyzer.Identifier));
                this.FillRackOrder(rackOrderList, DBOptService.Find(handle, rackQuerySentence, rackQueryParameters.ToArray()));
                analyzer.RackOrders = rackOrderList;

                List<ITubeOrder> tubeOrderList = new List<ITubeOrder>();
                // The same locals are reused for the tube-order query, now resolved against the
                // TubeOrder mapping and its FlowLineKey field.
                rackOrderRelationFiledInfo = OrmMapService.GetDBRelationfieldInfo(this.tubeOrderClassFullName, this.keyColumn);
                rackQuerySentence = new QuerySentence("*", rackOrderRelationFiledInfo.Table);
                rackQueryParameters = new List<DbParameter>();
                rackQueryParameters.Add(
                    rackQuerySentence.AddCondition(
                    LogicOptType.And,
                    DBCompareOpt.Equal,
                    rackOrderRelationFiledInfo, analyzer.Identifier));
                this.FillTubeOrder(tubeOrderList, DBOptService.Find(handle, rackQuerySentence, rackQueryParameters.ToArray()), analyzer);
                analyzer.TubeOrders = tubeOrderList;

                DBOptService.FinishOperated(handle);
            }
            catch (Exception e)
            {
                Logger.GenericLogger<ExceptionLogger>.RecordInfo(e);
                DBOptService.ProcessException(handle);

                // Both branches rethrow, so every failure leaves this method as an exception after
                // logging and ProcessException; GetAnalyzer then decides between rethrowing and
                // returning null.
                if (ExceptionHelper.IsCritialException(e))
                {
                    throw;
                }

                throw;
            }
        }

        /// <summary>
        /// Delete rackorder or taburorder with a condition
        /// </summary>
        /// <param name="analyzer">The analyzer</param>
        /// <param name="handle">The database handle</param>
        /// <param name="className">The rackorder or taburorder class full name with namespace</param>
        private void DeleteOrders(IAnalyzer analyzer, DBOptHandle handle, string className)
        {
            // Removes every row of className's mapped table whose FlowLineKey equals the analyzer
            // identifier. The table comes from the relation field, so one method serves both rack
            // and tube orders.
            DBFieldInfo relationField = OrmMapService.GetDBRelationfieldInfo(className, this.keyColumn);
            DbParameter[] deleteParams = new DbParameter[1];
            QuerySentence sentence = new QuerySentence();
            deleteParams[0] = sentence.AddCondition(LogicOptType.And, DBCompareOpt.Equal, relationField, analyzer.Identifier);
            DBOptService.Delete(handle, sentence, relationField.Table, deleteParams);
        }

        /// <summary>
        /// Each row becomes a TubeOrder owned by the analyzer and built with the row's Identifier,
        /// plus a PatientBasicInfo mapped from the same row, matching how UpdateTubeOrders merged
        /// both into one insert. A null table adds nothing and leaves the list as passed in.
        /// </summary>
        private void FillTubeOrder(List<ITubeOrder> list, DataTable dt, Analyzer analyzer)
        {
            if (dt != null)
            {
                foreach (DataRow dr in dt.Rows)
                {
                    TubeOrder item = new TubeOrder(analyzer, dr[this.dbIdColumn].ToString());
                    OrmMapService.SetObjectValues(typeof(TubeOrder), tubeOrderClassFullName, item, dr);
                    PatientBasicInfo patientInfo = new PatientBasicInfo();
                    OrmMapService.SetObjectValues(typeof(PatientBasicInfo), patientClassFullName, patientInfo, dr);
                    item.PatientInfo = patientInfo;
                    list.Add(item);
                }
            }
        }

        /// <summary>
        /// Maps each row onto a new RackOrder, setting no owner or identifier beyond the mapped
        /// columns; a null table leaves the list unchanged.
        /// </summary>
        private void FillRackOrder(List<RackOrder> list, DataTable dt)
        {
            if (dt != null)
            {
                foreach (DataRow dr in dt.Rows)
                {
                    RackOrder item = new RackOrder();
                    OrmMapService.SetObjectValues(typeof(RackOrder), rackOrderClassFullName, item, dr);
                    list.Add(item);
                }
            }
        }
    }
}
