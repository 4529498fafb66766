/*
 * Loads, caches and saves reference-range aggregates that are stored across the RefRange, RefGroup
 * and RefLimit tables. Reads go through an LRU cache, and on a miss the cache calls the base
 * class's snapshot query. DoQuery, the base-class hook, reads the range row, then its groups by
 * RefRangeKey, then each group's limits by RefGroupKey. Saves go through the base class's snapshot
 * update: CreateSchema declares the table layout, FillSnapShot flattens an aggregate into rows of
 * all three tables, and GetARDiff compares two snapshots table by table. Failed lookups and calls
 * slower than LongOptTimeThreshold are written to the trace log.
 */
namespace Quavito.Hematology.Repositories
{
    #region using

    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.Common;
    using System.Diagnostics;

    using Quavito.Hematology.CommonTypes;
    using Quavito.Hematology.CoreDomains;
    using Quavito.Hematology.DataBaseService;
    using Quavito.Hematology.Logger;
    using Quavito.Hematology.OrmMaping;
    using Quavito.Hematology.Utility;

    #endregion

    /// <summary>
    /// 参考值聚合数据仓储
    /// 
    /// </summary>
    internal class RefRangeRepository : ARBaseRepository<IRefRange, DiffBase>, IRefRangeRepository
    {
        #region Fields

        /// <summary>
        /// These type names are passed to OrmMapService to look up the property-to-column mappings
        /// for RefGroupBasicInfo and RefLimit, both when rows are read and when snapshot parameters
        /// are built.
        /// </summary>
        private readonly string basicInfoClassFullName = "Quavito.Hematology.CommonTypes.RefGroupBasicInfo";
        private readonly string refLimitClassFullName = "Quavito.Hematology.CommonTypes.RefLimit";

        /// <summary>
        /// RefRange and RefGroup both key their rows on a column named Identify, and the snapshot
        /// schema and the diff use these fields as the per-table keys.
        /// </summary>
        private readonly string identifierColumnOfRefRangeTable = "Identify";
        private readonly string refRangeTableName = "RefRange";

        /// <summary>
        /// This column in RefGroup holds the owning range's identifier. GetRefGroups filters on it,
        /// and every group row in a snapshot carries it.
        /// </summary>
        private readonly string relateRefRangeKeyColumn = "RefRangeKey";

        private readonly string identifierColumnOfRefGroupTable = "Identify";
        /// <summary>
        /// This column in RefLimit holds the owning group's identifier. It joins limits to their
        /// group when reading, and together with Name it keys limit rows in GetARDiff.
        /// </summary>
        private readonly string relateRefGroupKeyColumn = "RefGroupKey";
        private readonly string refGroupTableName = "RefGroup";
        private readonly string refLimitTableName = "RefLimit";

        #endregion

        #region Constructors

        /// <summary>
        /// 初始化参考值仓储
        /// </summary>
        /// <param name="cacheSize">缓存大小（如果我们每次使用且只使用一条参考值，可以设置为1）</param>
        /// <param name="conStr">数据库连接字符串</param>
        /// <param name="dataPath">数据库所在的目录（只有在使用文件数据库时要使用）</param>
        public RefRangeRepository(int cacheSize, string conStr, string dataPath)
            : base(conStr, dataPath)
        {
            // Both size arguments of the cache take cacheSize. Query passes GetRefRange to this
            // cache as the builder for ids the cache does not hold.
            this.BufferPool = new LruCache(cacheSize, cacheSize);
        }

        #endregion

        #region Public Methods and Operators

        /// <summary>
        /// 查询
        /// 
        /// </summary>
        /// <param name="id">需要查询的聚合根对象的ID
        /// 
        /// </param>
        public IRefRange Query(object id)
        {
            // On a hit the cached instance is returned. On a miss GetRefRange loads it, and the
            // result is null when DoQuery finds no single matching RefRange row.
            return (IRefRange)this.BufferPool.GetObject(id, 
                new BuildObjectHandler(this.GetRefRange));
        }

        /// <summary>
        /// 查询所有的参考值
        /// 
        /// </summary>
        public IRefRange[] QueryAll()
        {
            Stopwatch sw = new Stopwatch();
            sw.Start();

            // The list is declared outside the try so the catch can return the ranges loaded
            // before a non-critical failure, and so the finally can log its count.
            List<IRefRange> refRanges = new List<IRefRange>();
            try
            {
                DBFieldInfo mainField = this.GetMainField();
                // Only the Identify column is selected here. Each full aggregate is then loaded
                // one id at a time through Query, so cached ids skip the database; for example,
                // three ids with one already cached cost two loads.
                QuerySentence query = new QuerySentence(this.identifierColumnOfRefRangeTable, mainField.Table);
                // The query has no condition and no parameters, so it reads the whole RefRange
                // table.
                DataTable queryResult = DBOptService.SingleFind(this.ConStr, query, null);
                if (queryResult != null)
                {
                    foreach (DataRow row in queryResult.Rows)
                    {
                        IRefRange refRange = this.Query(row[this.identifierColumnOfRefRangeTable]);
                        // Ids whose aggregate cannot be loaded are skipped, so the array holds no
                        // null entries.
                        if (refRange != null)
                        {
                            refRanges.Add(refRange);
                        }
                    }
                }

                return refRanges.ToArray();
            }
            catch (Exception ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                // Critical exceptions propagate. Any other exception is logged, and the ranges
                // read up to that point are returned.
                if (ExceptionHelper.IsCritialException(ex))
                {
                    throw;
                }

                return refRanges.ToArray();
            }
            finally
            {
                sw.Stop();
                // Timing is logged only for slow calls, and this includes calls that ended in a
                // handled exception.
                if (sw.ElapsedMilliseconds >= LongOptTimeThreshold)
                {
                    GenericLogger<TraceLogger>.RecordInfo(
                        "RefRangeRepository.QueryAll : sw = {0}, refRanges.Count = {1}",
                        sw.ElapsedMilliseconds,
                        refRanges.Count);
                }
            }
        }

        /// <summary>
        /// 修改
        /// 
        /// </summary>
        /// <paramref name="refRange"/>需要修改的参考值聚合根，
        /// <paramref name="refRange"/>需要使用无参构造函数创建，并且在创建后需要设置<code>refRange.ID</code>为数据库中参考值聚合根对应的主键
        /// <paramref name="refRange"/>在设置了ID后需要重新对reference集合进行赋值和设置相关属性
        /// </param>
        public bool Update(IRefRange refRange)
        {
            if (refRange == null)
            {
                throw new ArgumentNullException("refRange");
            }

            Stopwatch sw = new Stopwatch();
            sw.Start();

            bool ret = false;
            // The write is delegated to the base class's snapshot update, and its DiffUpdateResult
            // is reduced to a bool below.
            DiffUpdateResult updateResult = this.AddOrUpdateSerialWithDataSetSnapshot(refRange);
            // None counts as success just as Success does, so an update with nothing to change
            // returns true. Every other result returns false.
            if (DiffUpdateResult.Success == updateResult || DiffUpdateResult.None == updateResult)
            {
                ret = true;
            }

            sw.Stop();

            // A failed update is always traced, while a successful one is traced only when it is
            // slower than LongOptTimeThreshold.
            if (ret == false || sw.ElapsedMilliseconds >= LongOptTimeThreshold)
            {
                GenericLogger<TraceLogger>.RecordInfo(
                    "RefRangeRepository.Update : sw = {0},  refRange.Identifier = {1}, ret = {2}",
                    sw.ElapsedMilliseconds,
                    refRange.Identifier,
                    ret);
            }

            return ret;
        }
        #endregion

        #region Methods

        /// <summary>
        /// Describes RefRange.Identify as a string column. QueryAll selects on it and DoQuery
        /// filters on it, and each call returns a new instance.
        /// </summary>
        private DBFieldInfo GetMainField()
        {
            DBFieldInfo mainField = new DBFieldInfo()
            {
                Column = this.identifierColumnOfRefRangeTable, 
                DataType = DbType.String, 
                Table = this.refRangeTableName
            };

            return mainField;
        }

        /// <summary>
        /// Bridges the cache's builder delegate to the base class's snapshot query.
        /// </summary>
        private IRefRange GetRefRange(object id)
        {
            return this.QueryWithDataSetSnapShot(id);
        }

        /// <summary>
        /// Returns one RefGroup for each RefGroup row whose RefRangeKey equals refRange.Identifier.
        /// Each group is filled by GetRefGroupInfo on the same handle.
        /// </summary>
        private List<IRefGroup> GetRefGroups(DBOptHandle handle, IRefRange refRange)
        {
            if (refRange == null)
            {
                throw new ArgumentNullException("refRange");
            }

            Stopwatch sw = new Stopwatch();
            sw.Start();

            bool success = false;
            try
            {
                List<IRefGroup> refRanges = new List<IRefGroup>();
                DBFieldInfo mainField = new DBFieldInfo()
                {
                    Column = this.relateRefRangeKeyColumn, 
                    Table = this.refGroupTableName, 
                    DataType = DbType.String
                };

                // All columns are selected, but only Identify is read here, because
                // GetRefGroupInfo reloads the group row by that id.
                QuerySentence query = new QuerySentence("*", mainField.Table);
                DbParameter[] paramaters = new DbParameter[]
                {
                    query.AddCondition(
                        LogicOptType.And, 
                        DBCompareOpt.Equal, 
                        mainField, 
                        refRange.Identifier)
                };

                DataTable queryResult = DBOptService.Find(handle, query, paramaters);
                if (queryResult != null)
                {
                    foreach (DataRow row in queryResult.Rows)
                    {
                        string id = row[this.identifierColumnOfRefGroupTable].ToString();
                        // Each group is created with refRange as its owner and the row's Identify
                        // as its own id.
                        RefGroup refGroup = new RefGroup(refRange, id);

                        // Each row costs one GetRefGroupInfo call, which runs two queries, so a
                        // range with 4 groups costs 1 + 4 × 2 = 9 queries.
                        refGroup.RefGrpInfo = this.GetRefGroupInfo(handle, id);

                        if (refGroup != null)
                        {
                            refRanges.Add(refGroup);
                        }
                    }
                }

                // A range with no groups counts as unsuccessful only for the log below; the empty
                // list is still returned.
                success = refRanges != null && 0 != refRanges.Count;
                return refRanges;
            }
            finally
            {
                sw.Stop();
                bool isTraceIf = (sw.ElapsedMilliseconds >= LongOptTimeThreshold);
                // Logs when no group was found or when the call was slow.
                GenericLogger<TraceLogger>.RecordInfoIf(
                    !success || isTraceIf,
                    "RefRangeRepository.GetRefGroups:fail or unexpected, sw is {0}, refRange is {1}, isSuccess is {2}.",
                    sw.ElapsedMilliseconds,
                    refRange,
                    success);
            }
        }

        /// <summary>
        /// Builds a group's details from two queries on handle. The RefGroup row whose Identify
        /// equals id supplies the basic info and GroupType, and every RefLimit row whose
        /// RefGroupKey equals id supplies one RefLimit.
        /// </summary>
        private RefGroupInfo GetRefGroupInfo(DBOptHandle handle, object id)
        {
            Stopwatch sw = new Stopwatch();
            sw.Start();

            // info is created up front so that a missing group row still yields an object, with
            // default basic info and GroupType.
            RefGroupInfo info = new RefGroupInfo();
            try
            {
                // query refgroup
                // query refgroupbasicinfo
                RefGroupBasicInfo basicInfo = new RefGroupBasicInfo();
                List<RefLimit> refLimits = new List<RefLimit>();

                DBFieldInfo mainField = new DBFieldInfo()
                {
                    Column = this.identifierColumnOfRefGroupTable, 
                    Table = this.refGroupTableName, 
                    DataType = DbType.String
                };

                QuerySentence query = new QuerySentence("*", mainField.Table);
                DbParameter[] paramaters = new DbParameter[]
                {
                    query.AddCondition(
                        LogicOptType.And, 
                        DBCompareOpt.Equal, 
                        mainField, 
                        id.ToString())
                };

                DataTable queryResult = DBOptService.Find(handle, query, paramaters);
                // Zero rows and several rows are both treated as not found: basic info is left
                // unset and a trace is written, but the limits are still read.
                if (queryResult != null && queryResult.Rows.Count == 1)
                {
                    OrmMapService.SetObjectValues(
                        typeof(RefGroupBasicInfo), this.basicInfoClassFullName, basicInfo, queryResult.Rows[0]);
                    info.RefGrpBasic = basicInfo;
                    // GroupType is unboxed straight from the row. FillRefGroupRowToSnapShot writes
                    // this column as Int32.
                    info.GroupType = (RefGroupType)queryResult.Rows[0]["GroupType"];
                }
                else
                {
                    GenericLogger<TraceLogger>.RecordInfo(
                        "RefRangeRepository.GetRefGroupInfo:fail. Find RefGroup DataTable fail, relateRefGroupID is {0}.",
                        id.ToString());
                }

                // query refLimit
                mainField = new DBFieldInfo()
                {
                    Column = this.relateRefGroupKeyColumn, 
                    Table = this.refLimitTableName, 
                    DataType = DbType.String
                };

                query = new QuerySentence("*", mainField.Table);
                paramaters = new DbParameter[]
                {
                    query.AddCondition(
                        LogicOptType.And, 
                        DBCompareOpt.Equal, 
                        mainField, 
                        id.ToString())
                };

                queryResult = DBOptService.Find(handle, query, paramaters);
                if (queryResult != null)
                {
                    // Each limit row becomes a new RefLimit through the ORM mapping. A table with
                    // no rows gives an empty list rather than leaving RefLimitInfos unset.
                    foreach (DataRow row in queryResult.Rows)
                    {
                        RefLimit refLimit = new RefLimit();
                        OrmMapService.SetObjectValues(typeof(RefLimit), this.refLimitClassFullName, refLimit, row);
                        refLimits.Add(refLimit);
                    }

                    info.RefLimitInfos = refLimits;
                }
                else
                {
                    GenericLogger<TraceLogger>.RecordInfo(
                        "RefRangeRepository.GetRefGroupInfo:fail. Find RefLimit DataTable is null, relateRefGroupID is {0}.",
                        id.ToString());
                }

                return info;
            }
            finally
            {
                sw.Stop();
                bool isTraceIf = (sw.ElapsedMilliseconds >= LongOptTimeThreshold);
                // Only slowness is logged here, because a missing group row or a null limit table
                // was already traced above.
                GenericLogger<TraceLogger>.RecordInfoIf(
                    isTraceIf, "RefRangeRepository.GetRefGroupInfo:fail or unexpected id is {0}, sw is {1}.", 
                    id, 
                    sw.ElapsedMilliseconds);
            }
        }
        #endregion

        #region ARBaseRepository Members

        /// <summary>
        /// Loads one aggregate: the RefRange row whose Identify equals id, then its groups and
        /// their limits. It returns null when zero or several rows match. id must be a string,
        /// because it is cast to string when the RefRange is built.
        /// </summary>
        protected override IRefRange DoQuery(object id, DBOptHandle handle)
        {
            Stopwatch sw = new Stopwatch();
            sw.Start();

            RefRange refRange = null;
            bool success = false;
            try
            {
                DBFieldInfo mainField = this.GetMainField();
                QuerySentence query = new QuerySentence("*", mainField.Table);
                DbParameter[] paramaters = new DbParameter[]
                {
                    query.AddCondition(
                        LogicOptType.And, 
                        DBCompareOpt.Equal, 
                        mainField, 
                        id.ToString())
                };

                // The range row is read through SingleFind on ConStr, while the groups and limits
                // below are read through handle.
                DataTable queryResult = DBOptService.SingleFind(this.ConStr, query, paramaters);
                if (queryResult != null && queryResult.Rows.Count == 1)
                {
                    refRange = new RefRange((string)id);
                    refRange.RefGroups = this.GetRefGroups(handle, refRange);

                    object reportTypeObj = queryResult.Rows[0]["ReportType"];
                    // A null ReportType column maps to 0 of the ReportType enum; otherwise the
                    // stored value is unboxed as ReportType.
                    refRange.ReportType = reportTypeObj == DBNull.Value ? 0 : (ReportType)reportTypeObj;
                }

                success = null != refRange;
                return refRange;
            }
            finally
            {
                sw.Stop();
                bool isTraceIf = (sw.ElapsedMilliseconds >= LongOptTimeThreshold);
                // Logs when no range was found or when the load was slow.
                GenericLogger<TraceLogger>.RecordInfoIf(
                    !success || isTraceIf,
                    "RefRangeRepository.DoQuery:fail or unexpected id is {0}, sw is {1}, refRange is {2}, isSuccess is {3}.",
                    id,
                    sw.ElapsedMilliseconds,
                    refRange,
                    success);
            }
        }

        /// <summary>
        /// Declares the snapshot tables and their columns: Identify for RefRange and for RefGroup,
        /// and an empty column list for RefLimit. CreateDictionary receives these as alternating
        /// table and column-list arguments.
        /// </summary>
        protected override DataSet CreateSchema(DBOptHandle handle)
        {
            string[] refLimits = new string[0];
            Dictionary<string, IList<string>> tableColumnMap =
                CollectionAdditory.CreateDictionary<string, IList<string>>(
                    this.refRangeTableName, 
                    new string[] { this.identifierColumnOfRefRangeTable }, 
                    this.refGroupTableName, 
                    new string[] { this.identifierColumnOfRefGroupTable },
                    this.refLimitTableName,
                    refLimits);

            return CreateSchema(handle, tableColumnMap);
        }

        /// <summary>
        /// Flattens an aggregate into snapshot rows: one RefRange row, then for each group one
        /// RefGroup row followed by that group's RefLimit rows. A null group list is treated as
        /// empty, so a range without groups writes only its own row. root must be a RefRange,
        /// because the result of the as-cast is used without a check.
        /// </summary>
        protected override void FillSnapShot(IRefRange root, DataSet snapshot)
        {
            RefRange refRange = root as RefRange;
            this.FillRefRangeRowToSnapShot(refRange, snapshot);
            List<IRefGroup> refGroups = refRange.RefGroups;
            refGroups = (null == refGroups) ? new List<IRefGroup>() : refGroups;
            refGroups.ForEach(r => FillRefGroupRowToSnapShot(r as RefGroup, refRange.Identifier, snapshot));
        }

        protected void FillRefRangeRowToSnapShot(RefRange refRange, DataSet snapShot)
        {
            Dictionary<string, DbParameter> column2Value = new Dictionary<string, DbParameter>();
            // The range row holds only its Identify value. Parameter names are the column names
            // prefixed with @.
            column2Value.Add(this.identifierColumnOfRefRangeTable,
                DataAccess.CreateParameter("@" + this.identifierColumnOfRefRangeTable, DbType.String, refRange.Identifier));
            InsertRow(this.refRangeTableName, column2Value, snapShot);
        }

        protected void FillRefGroupRowToSnapShot(RefGroup refGroup, string refRagneKey, DataSet snapshot)
        {
            // refLimit 均为 refGroup 的属性，所以先填充引用关系
            this.FillRefGroupRowToSnapShot(refGroup, refRagneKey, refGroup.Identifier, snapshot);
            // Limit rows are tied to the group through refGroup.Identifier, which is the same
            // value written as the group row's Identify.
            this.FillRefLimitRowToSnapShot(refGroup, refGroup.Identifier, snapshot);   
        }

        protected void FillRefGroupRowToSnapShot(RefGroup refGroup, string refRagneKey, string id, DataSet snapshot)
        {
            // The columns come from the RefGroupBasicInfo ORM mapping for the RefGroup table, and
            // the two keys and GroupType are added on top.
            Dictionary<string, DBFieldInfo> columnMap = OrmMapService.GetPropertyMapInfo(
                this.basicInfoClassFullName, 
                this.refGroupTableName);

            Dictionary<string, DbParameter> column2Value =
                OrmMapService.GetUpdateParams(typeof(RefGroupBasicInfo), columnMap, refGroup.RefGrpInfo.RefGrpBasic);

            // Dictionary.Add throws if the mapping already produced RefRangeKey, Identify or
            // GroupType, so these columns must stay out of the RefGroupBasicInfo mapping.
            column2Value.Add(this.relateRefRangeKeyColumn, DataAccess.CreateParameter("@" + this.relateRefRangeKeyColumn, 
                DbType.String, refRagneKey));
            column2Value.Add(this.identifierColumnOfRefGroupTable, DataAccess.CreateParameter("@" + this.identifierColumnOfRefGroupTable, 
                DbType.String, id));

            // GroupType is stored as Int32, and GetRefGroupInfo reads it back as RefGroupType.
            column2Value.Add("GroupType", DataAccess.CreateParameter("@GroupType", 
                DbType.Int32, (int)refGroup.RefGrpInfo.GroupType));

            InsertRow(this.refGroupTableName, column2Value, snapshot);
        }

        protected void FillRefLimitRowToSnapShot(RefGroup refGroup, string id, DataSet snapshot)
        {
            // Adds one RefLimit row for each entry in refGroup.RefGrpInfo.RefLimitInfos, and each
            // row is tagged with RefGroupKey equal to id; a group with 3 limits adds 3 rows.
            Dictionary<string, DBFieldInfo> columnMap = OrmMapService.GetPropertyMapInfo(this.refLimitClassFullName, this.refLimitTableName);

            foreach (RefLimit limit in refGroup.RefGrpInfo.RefLimitInfos)
            {
                Dictionary<string, DbParameter> column2Value =
                 OrmMapService.GetUpdateParams(typeof(RefLimit), columnMap, limit);

                // The same Add rule applies: the RefLimit mapping must not already produce a
                // RefGroupKey column.
                column2Value.Add(this.relateRefGroupKeyColumn, DataAccess.CreateParameter("@" + this.relateRefGroupKeyColumn,
                    DbType.String, id));
                
                InsertRow(this.refLimitTableName, column2Value, snapshot);
            }
        }

        protected override DiffBase GetARDiff(DataSetSnapshot dsOlder, DataSetSnapshot dsNewer)
        {
            Stopwatch sw = new Stopwatch();
            sw.Start();

            try
            {
                // The differences from all three tables are collected into this one DiffBase.
                DiffBase diff = new DiffBase();

                RepositoryDifferBase<DiffBase> differ = new RepositoryDifferBase<DiffBase>();
                // RefRange and RefGroup rows are matched by Identify.
                differ.Diff(dsOlder, dsNewer, this.refRangeTableName, diff, this.identifierColumnOfRefRangeTable);
                differ.Diff(dsOlder, dsNewer, this.refGroupTableName, diff, this.identifierColumnOfRefGroupTable);
                // RefLimit rows are matched by RefGroupKey together with Name, so the limits
                // within one group need distinct Names to be matched one to one.
                differ.Diff(dsOlder, dsNewer, this.refLimitTableName, diff, this.relateRefGroupKeyColumn, "Name");

                return diff;
            }
            finally
            {
                sw.Stop();

                // Only slow diffs are traced.
                if (sw.ElapsedMilliseconds >= LongOptTimeThreshold)
                {
                    GenericLogger<TraceLogger>.RecordInfo("RefRangeRepository.GetARDiff : sw = {0}.", sw.ElapsedMilliseconds);
                }
            }
        }

        #endregion
    }
}
