/*
 * A repository that stores consistency groups and their child lists across eight related tables,
 * with a cache in front of reads. Add and Update turn a group into DataSet rows through
 * FillSnapShot and save them through the base AddOrUpdateSerialWithDataSetSnapshot, which uses
 * GetARDiff to compare old and new rows table by table. Reads go through the cache: on a miss,
 * QueryGroup goes to the base query path, and DoQuery rebuilds the object graph from the tables.
 * The columns written by the Fill methods (GroupKey, ParamName, SectionIndex, SampleKey) must
 * match the ones the Get methods filter on and the keys GetARDiff compares by. Otherwise a saved
 * group would not read back or diff correctly.
 */
using System;
using System.Collections.Generic;
using Quavito.Hematology.CommonTypes;
using Quavito.Hematology.CoreDomains;
using System.Data;
using System.Data.Common;
using Quavito.Hematology.Utility;
using Quavito.Hematology.DataBaseService;
using Quavito.Hematology.OrmMaping;
using System.Diagnostics;
using Quavito.Hematology.Logger;

namespace Quavito.Hematology.Repositories
{
    /// <summary>
    /// Repository for IConsistencyGroup aggregates. The base class provides the snapshot save,
    /// delete and query machinery, and this class supplies the table layout, the row filling and
    /// the diff keys.
    /// </summary>
    class ConsistencyGroupRepository : ARBaseRepository<IConsistencyGroup, DiffBase>, IConsistencyGroupRepository
    {
        /// <summary>
        /// Raised only after Add has saved a group and placed it in the cache.
        /// </summary>
        public event EventHandler<ConsistencyGroupEventArgs> GroupAdded;

        /// <summary>
        /// Raised after DeleteWithSnapshot returns anything other than Fail, once the cached copy
        /// has been removed.
        /// </summary>
        public event EventHandler<ConsistencyGroupEventArgs> GroupDeleted;

        /// <summary>
        /// Raised when Update either saved changes or found nothing to change.
        /// </summary>
        public event EventHandler<ConsistencyGroupEventArgs> GroupUpdated;
        /// <summary>
        /// Names of the tables that hold a group. The names are shared by the schema, the fill, the
        /// query and the diff code, so a rename has to stay consistent across all of them.
        /// </summary>
        private readonly string consistencyGroupTable = "ConsistencyGroup";
        private readonly string consistencyGroupIvdInfoTable = "ConsistencyGroupIVDInfo";
        /// <summary>
        /// Holds one row per rack order, with a RackIndex taken from the row's position in the
        /// list.
        /// </summary>
        private readonly string consistencyGroupRackOrderTable = "ConsistencyGroupRackOrder";
        private readonly string consistencyGroupRelatedSampleTable = "ConsistencyGroupRelatedSample";
        private readonly string consistencyGroupSampleInfoTable = "ConsistencyGroupSampleInfo";
        private readonly string consistencyGroupInControlParamRangeTable = "ConsistencyGroupInControlParamRange";
        /// <summary>
        /// Holds the range sections of each in-control parameter, keyed by group, parameter name
        /// and section index.
        /// </summary>
        private readonly string consistencyGroupInControlParamRangeSectionTable = "ConsistencyInControlParamRangeSection";
        /// <summary>
        /// Holds the test summaries of a related sample. These rows are keyed by SampleKey (the
        /// sample's identifier), not by the group.
        /// </summary>
        private readonly string consistencyTestSummary = "ConsistencyTestSummary";

        /// <summary>
        /// Column names used as keys when building rows and diffing. GroupKey links each child row
        /// to its group's Identifier.
        /// </summary>
        private readonly string identifierColumn = "Identifier";
        private readonly string groupKeyColumn = "GroupKey";
        private readonly string paramKeyColumn = "ParamKey";
        private readonly string sampleKeyColumn = "SampleKey";
        /// <summary>
        /// Key column of the sample-info table in GetARDiff, alongside GroupKey.
        /// </summary>
        private readonly string sampleIDColumn = "SampleID";

        public ConsistencyGroupRepository(int cacheSize, string conStr, string dataPath)            
            : base(conStr, dataPath)
        {
            // The same cacheSize is passed as both LruCache arguments. Query, Add and Delete use
            // this pool; Update does not touch it.
            this.BufferPool = new LruCache(cacheSize, cacheSize);
        }

        public bool Add(IConsistencyGroup group)
        {
            if (null == group)
            {
                throw new ArgumentNullException("group");
            }

            Stopwatch sw = new Stopwatch();
            sw.Start();
            bool ret = false;
            // This is the same save path Update uses. Only DiffUpdateResult.Success turns into a
            // true result here.
            DiffUpdateResult diffRes=  AddOrUpdateSerialWithDataSetSnapshot(group);
            if (DiffUpdateResult.Success == diffRes)
            {
                ret = true;
            }

            // The group is cached and GroupAdded raised only when the save succeeded.
            // NothingChanged counts as false here, whereas Update
            // accepts it.
            int caseCount = 0;
            if (ret)
            {
                // The count returned by the pool is used only in the slow-operation log below.
                caseCount = this.BufferPool.AddObject(group.Identifier, group);
                DelegateHelper.RaiseEvent(this.GroupAdded, this, new ConsistencyGroupEventArgs(group));
            }

            sw.Stop();
            if (sw.ElapsedMilliseconds >= LongOptTimeThreshold)
            {
                // Logged only when the call took at least LongOptTimeThreshold milliseconds.
                TraceLogger.RecordInfo("ConsistencyGroupRepository.Add : sw = {0}, caseCount = {1}, group.Identifier = {2}", new object[] { sw.ElapsedMilliseconds, caseCount, group.Identifier });
            }
            return ret;
        }

        public bool Delete(IConsistencyGroup group)
        {
            if (null == group)
            {
                throw new ArgumentNullException("group");
            }

            Stopwatch sw = new Stopwatch();
            sw.Start();
            bool ret = false;
            DiffUpdateResult diffRes = DeleteWithSnapshot(group);

            // Any result other than Fail counts as success, including a result where there was
            // nothing to delete. The cache entry is dropped in that case as well.
            if (diffRes != DiffUpdateResult.Fail)
            {
                ret = true;
                this.BufferPool.RemoveObject(group.Identifier);
            }

            if (ret)
            {
                DelegateHelper.RaiseEvent(this.GroupDeleted, this, new ConsistencyGroupEventArgs(group));
            }

            sw.Stop();
            // Unlike Add and Update, Delete logs every call, whether or not it was slow.
            TraceLogger.RecordInfo("ConsistencyGroupRepository.Delete : sw is {0},  group.Identifier is {1}, diffRes is {2}, ret is {3}", new object[] { sw.ElapsedMilliseconds, group.Identifier, diffRes, ret });
            return ret;
        }

        /// <summary>
        /// A cache hit returns the stored object. On a miss, the pool calls QueryGroup to load the
        /// group. The cast requires the cached or built object to be a ConsistencyGroup; any other
        /// type throws InvalidCastException.
        /// </summary>
        public IConsistencyGroup Query(object id)
        {
            var group = (ConsistencyGroup)base.BufferPool.GetObject(id, new DataBaseService.BuildObjectHandler(this.QueryGroup));

            return group;
        }

        public ARContainer<IConsistencyGroup> QueryAll()
        {
            Stopwatch sw = new Stopwatch();
            sw.Start();

            List<string> list = new List<string>();
            DBFieldInfo mainField = null;
            try
            {
                // Only the Identifier column of the main group table is selected, so no child
                // tables are read here.
                mainField = this.GetMainField();
                QuerySentence qySentence = new QuerySentence(this.identifierColumn, mainField.Table);
                DataTable dataTable = DBOptService.SingleFind(this.ConStr, qySentence);
                if (dataTable != null)
                {
                    foreach (DataRow dr in dataTable.Rows)
                    {
                        list.Add(dr[this.identifierColumn].ToString());
                    }
                }

                // Only identifiers are read here. Query(object) is handed to the container as the
                // loader for each group.
                return new ARContainer<IConsistencyGroup>(list, this.Query);

            }
            catch (Exception ex)
            {
                // Non-critical failures are logged and turn into a null container. Critical
                // exceptions, as classified by ExceptionHelper, are rethrown.
                TraceLogger.RecordInfo(ex);
                if (ExceptionHelper.IsCritialException(ex))
                {
                    throw;
                }
                return null;
            }
            finally
            {
                sw.Stop();
                if (sw.ElapsedMilliseconds >= LongOptTimeThreshold)
                {
                    // list.Count is the number of identifiers read before any failure, so after an
                    // exception it can be smaller than the table.
                    TraceLogger.RecordInfo("ConsistencyGroupRepository.QueryAll : sw = {0}, list.Count = {1}", new object[] { sw.ElapsedMilliseconds, list.Count });
                }
            }
        }

        public bool Update(IConsistencyGroup group, ConsistencyOperateType operateType = ConsistencyOperateType.Default)
        {

            if (null == group)
            {
                throw new ArgumentNullException("group");
            }
            Stopwatch sw = new Stopwatch();
            sw.Start();
            bool ret = false;
            DiffUpdateResult diffRes = AddOrUpdateSerialWithDataSetSnapshot(group);
            // Both Success and None count as success. None is the value for a diff with no
            // changes, so resaving an unchanged group returns true and still raises GroupUpdated.
            if (DiffUpdateResult.Success == diffRes || diffRes == DiffUpdateResult.None)
            {
                ret = true;
            }
            if (ret)
            {
                DelegateHelper.RaiseEvent(this.GroupUpdated, this, new ConsistencyGroupEventArgs(group));
            }

            sw.Stop();
            // A failed update is always logged; a successful one is logged only when it was slow.
            if (!ret || sw.ElapsedMilliseconds >= LongOptTimeThreshold)
            {
                TraceLogger.RecordInfo("ConsistencyGroupRepository.Update : sw = {0},  sample.Identifier = {1}, ret = {2}", new object[] { sw.ElapsedMilliseconds, group.Identifier, ret });
            }
            return ret;
        
        }

        /// <summary>
        /// Rebuilds a full group from the database using the given handle. The main row must match
        /// the id exactly once; zero or several matches leave the result null. Each child list is
        /// loaded in turn, sorted by the index or time column written at save time.
        /// </summary>
        protected override IConsistencyGroup DoQuery(object id, DBOptHandle handle)
        {
            Stopwatch sw = new Stopwatch();
            sw.Start();
            ConsistencyGroup group = null;
            try
            {
                DBFieldInfo table = new DBFieldInfo()
                {
                    Column = identifierColumn,
                    Table = this.consistencyGroupTable,
                    DataType = DbType.String
                };
                QuerySentence qySent = new QuerySentence("*", table.Table);

                // The id is compared as a string against Identifier, so any id type works as long
                // as its ToString gives the stored identifier.
                DbParameter[] parms = new DbParameter[] { qySent.AddCondition(LogicOptType.And, DBCompareOpt.Equal, table, id.ToString()) };

                DataTable dataTable = DBOptService.Find(handle, qySent, parms);

                if (null != dataTable && dataTable.Rows.Count == 1)
                {
                    string sampleIDentifier = (string)dataTable.Rows[0][identifierColumn];
                    group = new ConsistencyGroup((string)dataTable.Rows[0][identifierColumn]);

                    // Plain columns of the main row are copied onto the group through the ORM
                    // mapping for ConsistencyGroup.
                    OrmMapService.SetObjectValues(typeof(ConsistencyGroup), typeof(ConsistencyGroup).FullName, group, dataTable.Rows[0]);

                    group.GroupIvdInfos = this.GetGroupLists<ConsistencyGroupIVDInfo>(handle, group, "IvdIndex", DBSortOrder.Asc);
                    group.GroupRackOrders = this.GetGroupLists<ConsistencyGroupRackOrder>(handle, group, "RackIndex", DBSortOrder.Asc);
                    group.GroupSampleInfos = this.GetGroupLists<ConsistencyGroupSampleInfo>(handle, group, "SampleIndex", DBSortOrder.Asc);


                    // Each parameter range then gets its sections, which are looked up by group
                    // identifier plus the range's ParamName, because section rows carry both.
                    List<ConsistencyGroupInControlParamRange> paramRanges = this.GetGroupLists<ConsistencyGroupInControlParamRange>(handle, group, "ParamIndex", DBSortOrder.Asc);
                    if (paramRanges != null)
                    {
                        foreach (var paramRange in paramRanges)
                        {
                            paramRange.ParamRangeSections = this.GetInControlParamSectionList(handle, paramRange,group.Identifier);
                        }
                    }
                    group.GroupInControlParams = paramRanges;


                    // Related samples are ordered by creation time. Each one loads its test
                    // summaries by its own SampleIdentifier.
                    List<ConsistencyGroupRelatedSample> relatedSamples = this.GetGroupLists<ConsistencyGroupRelatedSample>(handle, group, "SampleCreateTime", DBSortOrder.Asc);
                    if (relatedSamples != null)
                    {
                        foreach (var relatedSample in relatedSamples)
                        {
                            relatedSample.RelatedTestSummarys = this.GetTestSummaryList(handle, relatedSample);
                        }
                    }

                    group.GroupRelatedSamples = relatedSamples;
                }

                return group;
            }
            finally
            {

                sw.Stop();
                // A null result is always logged, so a missing or duplicated identifier leaves a
                // trace even on a fast query.
                if (group == null || sw.ElapsedMilliseconds >= LongOptTimeThreshold)
                {
                    TraceLogger.RecordInfo("ConsistencyGroupRepository.DoQuery(object id) : sw = {0}, id = {1},  (group == null) = {2}", new object[] { sw.ElapsedMilliseconds, id.ToString(), group == null });
                }
            }
        }

        /// <summary>
        /// Builds one DiffBase holding the changes in all eight tables. For each table, rows are
        /// matched by the listed key columns; for example, a section row matches only if GroupKey,
        /// ParamName and SectionIndex are all equal in both snapshots.
        /// </summary>
        protected override DiffBase GetARDiff(DataSetSnapshot dsOlder, DataSetSnapshot dsNewer)
        {
            Stopwatch sw = new Stopwatch();
            sw.Start();
            string[] primariyKey = new string[] { "Identifier" };
            DiffBase diff = null;
            try
            {
                diff = new DiffBase();
                ConsistencyGroupRepositoryDiffer differ = new ConsistencyGroupRepositoryDiffer();
                differ.Diff(dsOlder, dsNewer, this.consistencyGroupTable, diff, primariyKey);
                // Parameter ranges match on GroupKey and ParamName, not on ParamIndex. Reordering
                // ranges therefore changes the ParamIndex values in place rather than deleting and
                // re-adding rows.
                differ.Diff(dsOlder, dsNewer, this.consistencyGroupInControlParamRangeTable, diff, groupKeyColumn, "ParamName");
                differ.Diff(dsOlder, dsNewer, this.consistencyGroupInControlParamRangeSectionTable, diff, groupKeyColumn, "ParamName", "SectionIndex");
                differ.Diff(dsOlder, dsNewer, this.consistencyGroupIvdInfoTable, diff, groupKeyColumn, "SerialNo");
                differ.Diff(dsOlder, dsNewer, this.consistencyGroupRackOrderTable, diff, groupKeyColumn, "RackNo");
                differ.Diff(dsOlder, dsNewer, this.consistencyGroupSampleInfoTable, diff, groupKeyColumn, this.sampleIDColumn);
                differ.Diff(dsOlder, dsNewer, this.consistencyGroupRelatedSampleTable, diff, groupKeyColumn, "SampleIdentifier");
                // Test summaries match on SampleKey and TestIdentifier, which are the columns
                // FillRelatedSamplesToSnapshot writes for them.
                differ.Diff(dsOlder, dsNewer, this.consistencyTestSummary, diff, sampleKeyColumn, "TestIdentifier");

                return diff;
            }
            finally
            {
                sw.Stop();
                if (sw.ElapsedMilliseconds >= LongOptTimeThreshold)
                {
                    TraceLogger.RecordInfo("ConsistencyGroupRepository.GetARDiff : sw = {0}.", new object[] { sw.ElapsedMilliseconds });
                }
            }
        }

        protected override DataSet CreateSchema(DBOptHandle handle)
        {
            // An empty array is reused for every table that gets no column entries. Only the group
            // table and the parameter range table list Identifier.
            string[] tables = new string[0];
            Dictionary<string, IList<string>> schemaTableList = CollectionAdditory.CreateDictionary<string, IList<string>>(new object[]
			{
				this.consistencyGroupTable,
				new string[]
				{
					this.identifierColumn
				},
                this.consistencyGroupSampleInfoTable,
                tables,
				this.consistencyGroupIvdInfoTable,
                tables,
                this.consistencyGroupInControlParamRangeTable,
				new string[]
				{
					this.identifierColumn
				},
                this.consistencyGroupInControlParamRangeSectionTable,
                tables,
                this.consistencyGroupRackOrderTable,
                tables,
                this.consistencyGroupRelatedSampleTable,
                tables,
                this.consistencyTestSummary,
                tables
			});
            // The base CreateSchema receives this table-to-column map and builds the DataSet from
            // it.
            return base.CreateSchema(handle, schemaTableList);
        }

        /// <summary>
        /// Writes the whole group graph into the snapshot DataSet, one table at a time. root must
        /// be a ConsistencyGroup: the as cast gives null for any other type, and the first access
        /// to group then throws. Null child lists are treated as empty.
        /// </summary>
        protected override void FillSnapShot(IConsistencyGroup root, DataSet snapshot)
        {
            var group = root as ConsistencyGroup;

            this.FillGroupRowToSnapShot(group,snapshot);
            // Indexes for these three lists start at zero. For example, a list [a, b, c] is
            // written with IvdIndex 0, 1 and 2, and DoQuery sorts by that column to restore the
            // order.
            this.FillListWithIndexToGroupSnapshot<ConsistencyGroupIVDInfo>(group.GroupIvdInfos, group.Identifier, snapshot, this.consistencyGroupIvdInfoTable, "IvdIndex");
            this.FillListWithIndexToGroupSnapshot<ConsistencyGroupRackOrder>(group.GroupRackOrders, group.Identifier, snapshot, this.consistencyGroupRackOrderTable, "RackIndex");
            this.FillListWithIndexToGroupSnapshot<ConsistencyGroupSampleInfo>(group.GroupSampleInfos, group.Identifier, snapshot, this.consistencyGroupSampleInfoTable, "SampleIndex");

            var GroupInControlParams = group.GroupInControlParams;
            GroupInControlParams = (GroupInControlParams == null) ? new List<ConsistencyGroupInControlParamRange>() : GroupInControlParams;

            int index = 0;
            // Unlike the lists above, ParamIndex starts at one: the closure increments index
            // before each call, so three ranges get 1, 2 and 3.
            GroupInControlParams.ForEach(t => this.FillInControlParamToSnapShot(group, t, snapshot, ++index));

            var relatedSamples = group.GroupRelatedSamples;
            relatedSamples = (relatedSamples == null) ? new List<ConsistencyGroupRelatedSample>() : relatedSamples;

            // Each related sample writes its own row and then its test summaries, keyed by the
            // sample rather than by the group.
            relatedSamples.ForEach(t=>this.FillRelatedSamplesToSnapShot(group,t,snapshot));
		}

        /// <summary>
        /// Builds the main group row from the ORM-mapped properties and adds Identifier explicitly.
        /// Dictionary.Add throws if the mapping already produced an Identifier entry, so the
        /// mapping must not include that column.
        /// </summary>
        protected void FillGroupRowToSnapShot(IConsistencyGroup group, DataSet snapShot)
        {
            DBFieldInfo dbfield = new DBFieldInfo
            {
                Column = this.identifierColumn,
                Table = this.consistencyGroupTable,
                DataType = DbType.String
            };
            Dictionary<string, DbParameter> parameters = this.GetGroupDic(dbfield, group);
            parameters.Add(this.identifierColumn, DataAccess.CreateParameter("@" + this.identifierColumn, DbType.String, group.Identifier));
            this.InsertRow(this.consistencyGroupTable, parameters, snapShot);
        }

        /// <summary>
        /// The loader handed to the cache. It defers to the base snapshot query, which keeps a
        /// snapshot of the loaded state for later diffs.
        /// </summary>
        private IConsistencyGroup QueryGroup(object id)
		{
            return this.QueryWithDataSetSnapShot(id);
		}


        /// <summary>
        /// Describes Identifier in the main group table as a string column. QueryAll uses it to
        /// pick the table to read.
        /// </summary>
        private DBFieldInfo GetMainField()
        {
            DBFieldInfo dbfield = new DBFieldInfo
            {
                Column = this.identifierColumn,
                DataType = DbType.String,
                Table = this.consistencyGroupTable
            };
            return dbfield;
        }

        /// <summary>
        /// Loads all rows of T's table whose relation column equals the group's identifier,
        /// optionally sorted by orderStr. It returns an empty list, never null, when the query
        /// returns no table. The relation field comes from the ORM mapping registered under
        /// "ConsistencyGroup.Identify" for T.
        /// </summary>
        private List<T> GetGroupLists<T>(DBOptHandle handle,IConsistencyGroup group, string orderStr,DBSortOrder order)
            where T : new ()
        {
            var list = new List<T>();

            var dbfield = OrmMapService.GetDBRelationfieldInfo(typeof(T).FullName, "ConsistencyGroup.Identify");
            QuerySentence qySent = new QuerySentence("*", dbfield.Table);
            if (!string.IsNullOrEmpty(orderStr))
            {
                qySent.AddSortOrder(orderStr, order);
            }
            DbParameter[] parms = new DbParameter[] { qySent.AddCondition(LogicOptType.And, DBCompareOpt.Equal, dbfield, group.Identifier) };

            var dataTable = DBOptService.Find(handle, qySent, parms);


            if (null != dataTable)
            {
                foreach (DataRow dr in dataTable.Rows)
                {
                    // For reference types, default(T) is null, so each row gets a new T before its
                    // column values are mapped onto it.
                    T entity = default(T);
                    if (default(T) != null)
                    {
                        entity = default(T);
                    }
                    else
                    {
                        entity = new T();
                    }

                    OrmMapService.SetObjectValues(typeof(T), typeof(T).FullName, entity, dr);

                    list.Add(entity);
                }
            }

            return list;

        }

        /// <summary>
        /// Loads a related sample's test summaries by matching the relation column to
        /// sample.SampleIdentifier, ordered by AnalyseTime, oldest first.
        /// </summary>
        private List<ConsistencyTestSummary> GetTestSummaryList(DBOptHandle handle, ConsistencyGroupRelatedSample sample)
        {
            var list = new List<ConsistencyTestSummary>();

            var dbfield = OrmMapService.GetDBRelationfieldInfo(typeof(ConsistencyTestSummary).FullName, "ConsistencyGroupRelatedSample.Identify");
            QuerySentence qySent = new QuerySentence("*", dbfield.Table);
            qySent.AddSortOrder("AnalyseTime", DBSortOrder.Asc);
            DbParameter[] parms = new DbParameter[] { qySent.AddCondition(LogicOptType.And, DBCompareOpt.Equal, dbfield, sample.SampleIdentifier) };

            var dataTable = DBOptService.Find(handle, qySent, parms);


            if (null != dataTable)
            {

                foreach (DataRow dr in dataTable.Rows)
                {
                    var entity =new ConsistencyTestSummary();

                    OrmMapService.SetObjectValues(typeof(ConsistencyTestSummary), typeof(ConsistencyTestSummary).FullName, entity, dr);

                    list.Add(entity);
                }
            }

            return list;
        }

        /// <summary>
        /// Returns the sections of one parameter range. A section row matches only if both the
        /// group relation column equals groupIdentifier and ParamName equals the range's name,
        /// joined with And. Results are sorted by SectionIndex, which
        /// FillParamSectionListToGroupSnapshot writes starting at one.
        /// </summary>
        private List<ConsistencyInControlParamRangeSection> GetInControlParamSectionList(DBOptHandle handle, ConsistencyGroupInControlParamRange param, string groupIdentifier)
        {
            var list = new List<ConsistencyInControlParamRangeSection>();

            var relationField = OrmMapService.GetDBRelationfieldInfo(typeof(ConsistencyInControlParamRangeSection).FullName, "ConsistencyGroup.Identify");
            var paramField = this.GetParamMainFieldInfo();

            QuerySentence qySent = new QuerySentence("*", relationField.Table);
            DbParameter[] parms = new DbParameter[] 
            { 
                qySent.AddCondition(LogicOptType.And, DBCompareOpt.Equal, relationField, groupIdentifier),
                qySent.AddCondition(LogicOptType.And, DBCompareOpt.Equal, paramField, param.ParamName)
                
                };

            qySent.AddSortOrder("SectionIndex", DBSortOrder.Asc);
            var dataTable = DBOptService.Find(handle, qySent, parms);


            if (null != dataTable)
            {

                foreach (DataRow dr in dataTable.Rows)
                {
                    var entity = new ConsistencyInControlParamRangeSection();

                    OrmMapService.SetObjectValues(typeof(ConsistencyInControlParamRangeSection), typeof(ConsistencyInControlParamRangeSection).FullName, entity, dr);

                    list.Add(entity);
                }
            }

            return list;
        }
        /// <summary>
        /// Points the ParamName filter at the section table, not at the parameter range table,
        /// because it is used only in the section query.
        /// </summary>
        private DBFieldInfo GetParamMainFieldInfo()
        {
            DBFieldInfo dbfield = new DBFieldInfo
            {
                Column = "ParamName",
                DataType = DbType.String,
                Table = this.consistencyGroupInControlParamRangeSectionTable
            };
            return dbfield;
        }

        /// <summary>
        /// Maps the group's properties onto parameters for the columns of dbfield.Table. Only the
        /// Table of dbfield is used.
        /// </summary>
        private Dictionary<string, DbParameter> GetGroupDic(DBFieldInfo dbfield, IConsistencyGroup group)
        {
            var propertyMapInfo = OrmMapService.GetPropertyMapInfo(typeof(ConsistencyGroup).FullName, dbfield.Table);
            var parameters = OrmMapService.GetUpdateParams(typeof(ConsistencyGroup), propertyMapInfo, group);
            return parameters;
        }


        /// <summary>
        /// Writes one parameter range row with its GroupKey and 1-based ParamIndex, and then writes
        /// that range's sections. The sections are tagged with the range's ParamName so that
        /// GetInControlParamSectionList and the diff key can find them again.
        /// </summary>
        private void FillInControlParamToSnapShot(IConsistencyGroup group, ConsistencyGroupInControlParamRange paramRange, DataSet snapshot,int index)
        {
            var propertyMapInfo = OrmMapService.GetPropertyMapInfo(typeof(ConsistencyGroupInControlParamRange).FullName, this.consistencyGroupInControlParamRangeTable);
            var parameters = OrmMapService.GetUpdateParams(typeof(ConsistencyGroupInControlParamRange), propertyMapInfo, paramRange);
            parameters.Add(groupKeyColumn, DataAccess.CreateParameter("@" + groupKeyColumn, DbType.String, group.Identifier));
            parameters.Add("ParamIndex", DataAccess.CreateParameter("@ParamIndex", DbType.Int32, index));
            this.InsertRow(this.consistencyGroupInControlParamRangeTable, parameters, snapshot);
            this.FillParamSectionListToGroupSnapshot(paramRange.ParamRangeSections, group.Identifier, snapshot, this.consistencyGroupInControlParamRangeSectionTable, paramRange.ParamName);
        }



        /// <summary>
        /// Writes one related sample row linked to the group by GroupKey. Its test summaries are
        /// then written with SampleKey set to the sample's SampleIdentifier, which is the value
        /// GetTestSummaryList filters on.
        /// </summary>
        private void FillRelatedSamplesToSnapShot(IConsistencyGroup group, ConsistencyGroupRelatedSample relatedSample, DataSet snapshot)
        {
            var propertyMapInfo = OrmMapService.GetPropertyMapInfo(typeof(ConsistencyGroupRelatedSample).FullName, this.consistencyGroupRelatedSampleTable);
            var parameters = OrmMapService.GetUpdateParams(typeof(ConsistencyGroupRelatedSample), propertyMapInfo, relatedSample);
            parameters.Add(groupKeyColumn, DataAccess.CreateParameter("@" + groupKeyColumn, DbType.String, group.Identifier));
            this.InsertRow(this.consistencyGroupRelatedSampleTable, parameters, snapshot);

            string sampleID = relatedSample.SampleIdentifier;

            this.FillListToGroupSnapshot<ConsistencyTestSummary>(relatedSample.RelatedTestSummarys, sampleID, snapshot, this.consistencyTestSummary, this.sampleKeyColumn);

        }

        /// <summary>
        /// Writes each item as a row with GroupKey set to id and indexColumnName set to the item's
        /// zero-based position in the list. A null list writes nothing.
        /// </summary>
        private void FillListWithIndexToGroupSnapshot<T>(List<T> datas, string id, DataSet snapshot, string tableName,string indexColumnName)
        {
            if (datas != null)
            {
                var propertyMapInfo = OrmMapService.GetPropertyMapInfo(typeof(T).FullName, tableName);
                int count = datas.Count;

                for (int i = 0; i < count; i++)
                {
                    var t = datas[i];
                    var parameters = OrmMapService.GetUpdateParams(typeof(T), propertyMapInfo, t);
                    parameters.Add(groupKeyColumn, DataAccess.CreateParameter("@" + groupKeyColumn, DbType.String, id));
                    parameters.Add(indexColumnName, DataAccess.CreateParameter("@" + indexColumnName, DbType.Int32, i));
                    this.InsertRow(tableName, parameters, snapshot);
                
                }
            }
        }

        /// <summary>
        /// Writes each item with only GroupKey added and no index column, so the row order in the
        /// table carries no meaning.
        /// </summary>
        private void FillListToGroupSnapshot<T>(List<T> datas, string id, DataSet snapshot, string tableName)
        {
            if (datas != null)
            {
               
                var propertyMapInfo = OrmMapService.GetPropertyMapInfo(typeof(T).FullName, tableName);
                foreach (var t in datas)
                {
                    var parameters = OrmMapService.GetUpdateParams(typeof(T), propertyMapInfo, t);
                    parameters.Add(groupKeyColumn, DataAccess.CreateParameter("@" + groupKeyColumn, DbType.String, id));
                    this.InsertRow(tableName, parameters, snapshot);

                }
            }
        }

        /// <summary>
        /// Section rows get their ParamName from the owning range. The indexer overwrites any
        /// mapped ParamName instead of throwing on a duplicate key. SectionIndex is incremented
        /// before use, so two sections get 1 and 2.
        /// </summary>
        private void FillParamSectionListToGroupSnapshot(List<ConsistencyInControlParamRangeSection> datas, string id, DataSet snapshot, string tableName, string paramName)
        {
            if (datas != null)
            {

                var propertyMapInfo = OrmMapService.GetPropertyMapInfo(typeof(ConsistencyInControlParamRangeSection).FullName, tableName);
                int index = 0;
                foreach (var t in datas)
                {
                    var parameters = OrmMapService.GetUpdateParams(typeof(ConsistencyInControlParamRangeSection), propertyMapInfo, t);
                    parameters["ParamName"] = DataAccess.CreateParameter("@ParamName", DbType.String, paramName);
                    parameters.Add(groupKeyColumn, DataAccess.CreateParameter("@" + groupKeyColumn, DbType.String, id));
                    parameters.Add("SectionIndex", DataAccess.CreateParameter("@SectionIndex", DbType.Int32, ++index));
                    this.InsertRow(tableName, parameters, snapshot);

                }
            }
        }

        /// <summary>
        /// Like the GroupKey overload, but the key column is chosen by the caller.
        /// FillRelatedSamplesToSnapShot passes SampleKey so that test summaries link to their
        /// sample.
        /// </summary>
        private void FillListToGroupSnapshot<T>(List<T> datas, string id, DataSet snapshot, string tableName, string identifyColumn)
        {
            if (datas != null)
            {

                var propertyMapInfo = OrmMapService.GetPropertyMapInfo(typeof(T).FullName, tableName);
                foreach (var t in datas)
                {
                    var parameters = OrmMapService.GetUpdateParams(typeof(T), propertyMapInfo, t);
                    parameters.Add(identifyColumn, DataAccess.CreateParameter("@" + identifyColumn, DbType.String, id));
                    this.InsertRow(tableName, parameters, snapshot);

                }
            }
        }
		
	}
}
