/*
 * Stores and loads per-sample history: actions in the HistoryAction table, and routes in
 * HistoryGraph with their nodes and rules read from related tables, all kept in an LRU buffer pool
 * keyed by sample key. Each database method runs its queries on one DBOptService handle and calls
 * FinishOperated when done. On an exception it logs, calls ProcessException, and rethrows only
 * critical exceptions. Reads go through BufferPool and are loaded by the private GetSampleHistory
 * overloads. Add and AddRoute insert only entries whose OrderNum is greater than the number of
 * rows already stored, and Add and DeleteBySampleKey touch the cache only after the database work
 * has finished.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using Quavito.Hematology.CommonTypes;
using Quavito.Hematology.CoreDomains;
using Quavito.Hematology.DataBaseService;
using Quavito.Hematology.Logger;
using Quavito.Hematology.OrmMaping;
using Quavito.Hematology.Utility;
using System.Diagnostics;

namespace Quavito.Hematology.Repositories
{
    internal class SampleHistoryRepository : BaseRepository, ISampleHistoryRepository
    {
        #region fields
        /// <summary>
        /// Full type names passed to OrmMapService to pick the property-to-column mapping for each
        /// history type.
        /// </summary>
        private readonly string classFullName = "Quavito.Hematology.CoreDomains.HistoryRoute";
        private readonly string classActFullName = "Quavito.Hematology.CommonTypes.HistoryAction";
        private readonly string classActDetailFullName = "Quavito.Hematology.CommonTypes.HistoryActionDetail";
        private readonly string classNodeFullName =  "Quavito.Hematology.CommonTypes.HistoryNode";
        private readonly string classRuleFullName = "Quavito.Hematology.CommonTypes.HistoryRule";

        /// <summary>
        /// SampleKey is the column every table here is filtered on; NodeGuid links rule rows to
        /// their node.
        /// </summary>
        private readonly string identifierColumn = "SampleKey";
        private readonly string nodeGuidColumn = "NodeGuid";

        private readonly string messageColumn = "Message";
        private readonly string orderNumColumn = "OrderNum";

        private readonly string graphTable = "HistoryGraph";
        private readonly string actionTable = "HistoryAction";
        #endregion

        public SampleHistoryRepository(int cacheSize, string conStr, string dataPath) : base(conStr, dataPath)
        {
            BufferPool = new LruCache(cacheSize, cacheSize);
        }

        #region ISampleHistoryRepository Members

        /// <summary>
        /// The key and GetSampleHistory(object) are handed to BufferPool.GetObject, and the result
        /// is cast with as, so anything that is not an ISampleHistory comes back as null.
        /// </summary>
        public ISampleHistory QuerySampleHistory(string samplekey)
        {
            var result =
                BufferPool.GetObject(samplekey, GetSampleHistory) as ISampleHistory;
            return result;
        }

        /// <summary>
        /// All identifiers are read through one read-only handle that the lambda captures, so a
        /// cache miss for any id queries on that shared handle instead of opening its own. Ids with
        /// no history are left out, so the list can be shorter than the input. A non-critical
        /// failure discards any histories already collected and returns an empty list.
        /// </summary>
        public List<ISampleHistory> QuerySamplesHistory(string[] identifiers)
        {
            if (identifiers == null)
            {
                return new List<ISampleHistory>(0);
            }

            DBOptHandle handle = null;
            try
            {
                handle = DBOptService.BeginOperating(DBOptType.OnlyRead, ConStr);
                var result = new List<ISampleHistory>();
                foreach (var id in identifiers)
                {
                    var history =
                        (SampleHistory)BufferPool.GetObject(id, n => GetSampleHistory(n, handle));
                    if (history != null)
                    {
                        result.Add(history);
                    }
                }

                DBOptService.FinishOperated(handle);
                return result;
            }
            catch (Exception ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                DBOptService.ProcessException(handle);
                if (ExceptionHelper.IsCritialException(ex))
                    throw;
                return new List<ISampleHistory>(0);
            }
        }

        /// <summary>
        /// Opens a write operation and counts the rows already stored in HistoryAction for the
        /// sample. Any action with OrderNum not above that count is treated as already saved and
        /// skipped. Example: with 3 stored rows and actions numbered 1 to 5, only 4 and 5 are
        /// inserted, which expects order numbers to start at 1 and rise by one.
        /// </summary>
        public bool Add(ISampleHistory histroy)
        {
            if (histroy == null)
            {
                throw new ArgumentNullException("histroy");
            }

            var sw = new Stopwatch();
            sw.Start();
            bool isSuccess = false;
            var caseCount = 0;
            DBOptHandle handle = null;
            try
            {
                handle = DBOptService.BeginOperating(DBOptType.OnlyWrite, ConStr);
                var mainField = this.GetMainField(this.actionTable);
                var actionTableCount = this.GetHistroyActCount(handle, histroy.Identifier, this.actionTable);
                // Starting at true means a history with no new actions still succeeds, and the &&
                // below keeps a single failed insert from being masked while the remaining actions
                // are still attempted.
                isSuccess = true;
                foreach (var act in histroy.Action)
                {
                    if (act.OrderNum <= actionTableCount)
                    {
                        continue;
                    }

                    var actprinfos = OrmMapService.GetPropertyMapInfo(this.classActFullName, mainField.Table);
                    var actparams = OrmMapService.GetUpdateParams(typeof(HistoryAction), actprinfos, act);
                    var actDetailprinfos = OrmMapService.GetPropertyMapInfo(this.classActDetailFullName, mainField.Table);
                    var actDetailparams = OrmMapService.GetUpdateParams(typeof(HistoryActionDetail), actDetailprinfos, act.ActionDetail);
                    // The action and its detail are merged into one parameter set, so both are
                    // written to the same HistoryAction row, which is how GetHistoryAction reads
                    // them back.
                    actparams = UniteDic(actparams, actDetailparams);
                    isSuccess = DBOptService.Insert(handle, actparams, mainField.Table) && isSuccess;
                }

                DBOptService.FinishOperated(handle);
                // The cache is updated only after the database work finishes and every insert
                // succeeded. caseCount stays 0 otherwise and is reported only in the
                // slow-operation trace below.
                if (isSuccess)
                    caseCount = BufferPool.AddObject(histroy.Identifier, histroy);
                return isSuccess;
            }
            catch (Exception ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                DBOptService.ProcessException(handle);
                if (ExceptionHelper.IsCritialException(ex))
                    throw;
                return false;
            }
            finally
            {
                sw.Stop();
                if (sw.ElapsedMilliseconds >= LongOptTimeThreshold)
                {
                    GenericLogger<TraceLogger>.RecordInfo(
                    "HistoryRouteRepository.AddRoute : sw = {0}, caseCount = {1}, histroy.Identifier = {2}",
                    sw.ElapsedMilliseconds, caseCount, histroy.Identifier);
                }
            }
        }

        /// <summary>
        /// Deletes the sample's rows from HistoryGraph and HistoryAction on one write handle, then
        /// drops the cache entry. Success means no exception was thrown: the two delete results and
        /// the removal count are only logged, and the log is written when the call failed or
        /// exceeded LongOptTimeThreshold.
        /// </summary>
        public bool DeleteBySampleKey(string sampleKey)
        {
            if (string.IsNullOrEmpty(sampleKey))
            {
                throw new ArgumentNullException("sampleKey");
            }

            var sw = new Stopwatch();
            DBOptHandle handle = null;
            bool deleteGraphRes = false;
            bool deleteActionsRes = false;
            int removeBufferRes = 0;
            bool isSuccess = false;
            try
            {
                sw.Start();
                handle = DBOptService.BeginOperating(DBOptType.OnlyWrite, ConStr);

                var sentence = new QuerySentence();
                var field = new DBFieldInfo { Table = graphTable, Column = identifierColumn, DataType = DbType.String };
                var paramInfo = new[] { sentence.AddCondition(LogicOptType.And, DBCompareOpt.Equal, field, sampleKey) };
                deleteGraphRes = DBOptService.Delete(handle, sentence, graphTable, paramInfo);

                var actionSentence = new QuerySentence();
                var actionField = new DBFieldInfo { Table = actionTable, Column = identifierColumn, DataType = DbType.String };
                var actionParamInfo = new[] { actionSentence.AddCondition(LogicOptType.And, DBCompareOpt.Equal, actionField, sampleKey) };
                deleteActionsRes = DBOptService.Delete(handle, actionSentence, actionTable, actionParamInfo);

                DBOptService.FinishOperated(handle);
                removeBufferRes = BufferPool.RemoveObject(sampleKey);
                isSuccess = true;
                return isSuccess;
            }
            catch (Exception ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                DBOptService.ProcessException(handle);
                if (ExceptionHelper.IsCritialException(ex))
                    throw;
                return false;
            }
            finally
            {
                sw.Stop();
                var unexpected = sw.ElapsedMilliseconds >= LongOptTimeThreshold;
                GenericLogger<TraceLogger>.RecordInfoIf(!isSuccess || unexpected, "SampleHistoryRepository.DeleteBySampleKey:fail or unexpected, "
                    + "sampleKey is {0}, sw is {1}, deleteGraphRes is {2}, deleteActionsRes is {3}, removeBufferRes is {4}, isSuccess is {5}.",
                    sampleKey, sw.ElapsedMilliseconds, deleteGraphRes, deleteActionsRes, removeBufferRes, isSuccess);
            }
        }
        #endregion

        #region private methods
        /// <summary>
        /// also check the history in the Action Table
        /// </summary>
        private SampleHistory GetSampleHistory(object id, DBOptHandle handle)
        {
            // Works on the caller's handle and never finishes it; QuerySamplesHistory owns that
            // handle and calls FinishOperated once for all ids.
            if (handle == null)
            {
                return null;
            }

            var route = this.GetHistoryRoute(handle, id);
            var action = this.GetHistoryAction(handle, id);
            var sampleHistory = this.GetSampleHistory(id, route, action);
            return sampleHistory;
        }

        /// <summary>
        /// Returns null when both lists are null or empty, so a sample with no stored history
        /// produces no cache value. A list is assigned only when it has entries, otherwise the
        /// property keeps what the SampleHistory constructor set.
        /// </summary>
        private SampleHistory GetSampleHistory(object id, List<HistoryRoute> routes, List<HistoryAction> lst)
        {
            var checkGet = (routes != null && routes.Count != 0) || (lst != null && lst.Count > 0);
            if (!checkGet)
            {
                return null;
            }

            var his = new SampleHistory(id.ToString());
            if (routes != null && routes.Count > 0)
            {
                his.Routes = routes;
            }

            if (lst != null && lst.Count > 0)
            {
                his.Action = lst;
            }

            return his;
        }

        /// <summary>
        /// The loader for QuerySampleHistory opens its own read-only operation and finishes it
        /// before assembling the result. A non-critical failure yields null, just like a sample
        /// with no history.
        /// </summary>
        private ISampleHistory GetSampleHistory(object id)
        {
            SampleHistory sampleHistory = null;
            DBOptHandle handle = null;
            try
            {
                handle = DBOptService.BeginOperating(DBOptType.OnlyRead, ConStr);
                var route = this.GetHistoryRoute(handle, id);
                var action = this.GetHistoryAction(handle, id);
                DBOptService.FinishOperated(handle);
                sampleHistory = this.GetSampleHistory(id, route, action);
                return sampleHistory;
            }
            catch (Exception ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                DBOptService.ProcessException(handle);
                if (ExceptionHelper.IsCritialException(ex))
                    throw;
                return null;
            }
        }

        /// <summary>
        /// Reads every HistoryAction row for the sample key and turns each into an action with its
        /// detail, returning an empty list when Find returns null.
        /// </summary>
        private List<HistoryAction> GetHistoryAction(DBOptHandle handle, object id)
        {
            var actions = new List<HistoryAction>();
            var sampleKey = id.ToString();
            var mainField = this.GetMainField(this.actionTable);
            var sentence = new QuerySentence("*", mainField.Table);
            var paramInfo = new[] { sentence.AddCondition(LogicOptType.And, DBCompareOpt.Equal, mainField, id.ToString()) };
            var table = DBOptService.Find(handle, sentence, paramInfo);
            if (table != null)
            {
                foreach (DataRow r in table.Rows)
                {
                    // The constructor values here are placeholders; SetObjectValues overwrites
                    // whichever properties the ORM mapping covers from the row.
                    var act = new HistoryAction(id.ToString(), new HistoryActionDetail(), -1, SampleDoneAction.QueryOrder, string.Empty, DateTimeHelper.Now);
                    OrmMapService.SetObjectValues(typeof(HistoryAction), this.classActFullName, act, r);
                    var detail = new HistoryActionDetail();
                    // The detail is mapped from the same row as the action, mirroring the merged
                    // row written by Add.
                    OrmMapService.SetObjectValues(typeof(HistoryActionDetail), this.classActDetailFullName, detail, r);
                    act.ActionDetail = detail;
                    actions.Add(act);
                }
            }

            return actions;
        }

        /// <summary>
        /// Loads HistoryGraph rows for the sample, newest OrderNum first. For each row it
        /// deserializes the Message column when it is not DBNull, then queries the nodes linked
        /// through HistoryGraph.SampleKey and, for each node, the rules linked by its NodeGuid.
        /// </summary>
        private List<HistoryRoute> GetHistoryRoute(DBOptHandle handle, object id)
        {
            var sw = new Stopwatch();
            sw.Start();
            var sampleKey = id.ToString();
            HistoryRoute route = null;
            var routes = new List<HistoryRoute>();
            var mainField = this.GetMainField(this.graphTable);
            var sentence = new QuerySentence("*", mainField.Table);
            var paramInfo = new[] { sentence.AddCondition(LogicOptType.And, DBCompareOpt.Equal, mainField, sampleKey) };
            sentence.AddSortOrder(this.orderNumColumn, DBSortOrder.Des);
            DataTable historyTable = DBOptService.Find(handle, sentence, paramInfo);

            if (historyTable != null)
            {
                foreach (DataRow dr in historyTable.Rows)
                {
                    route = new HistoryRoute(sampleKey);
                    OrmMapService.SetObjectValues(typeof(HistoryRoute), this.classFullName, route, dr);
                    if (dr[this.messageColumn] != DBNull.Value)
                    {
                        route.BRRuleModelDetails = RuleModelSerializeBase.ToModelDetails((string)dr[this.messageColumn]);
                    }

                    // The node query filters only on the sample key, so it runs once per route row
                    // and each route receives every node row of that sample.
                    var nodeField = OrmMapService.GetDBRelationfieldInfo(this.classNodeFullName, "HistoryGraph.SampleKey");
                    // Reusing sentence and paramInfo is harmless because the outer Find has
                    // already run and its rows are held in historyTable.
                    sentence = new QuerySentence("*", nodeField.Table);
                    paramInfo = new[] { sentence.AddCondition(LogicOptType.And, DBCompareOpt.Equal, nodeField, sampleKey) };
                    DataTable nodes = DBOptService.Find(handle, sentence, paramInfo);
                    if (nodes != null)
                    {
                        foreach (DataRow node in nodes.Rows)
                        {
                            HistoryNode historyNode = new HistoryNode(string.Empty, string.Empty);
                            OrmMapService.SetObjectValues(typeof(HistoryNode), this.classNodeFullName, historyNode, node);
                            var guid = (string)node[this.nodeGuidColumn];
                            var ruleField = OrmMapService.GetDBRelationfieldInfo(this.classRuleFullName, "HistoryNode.NodeGuid");
                            sentence = new QuerySentence("*", ruleField.Table);
                            paramInfo = new[] { sentence.AddCondition(LogicOptType.And, DBCompareOpt.Equal, ruleField, guid) };
                            DataTable rules = DBOptService.Find(handle, sentence, paramInfo);
                            if (rules != null)
                            {
                                foreach (DataRow rule in rules.Rows)
                                {
                                    HistoryRule historyRule = new HistoryRule(string.Empty, string.Empty);
                                    OrmMapService.SetObjectValues(typeof(HistoryRule), this.classRuleFullName, historyRule, rule);
                                    historyNode.Rules.Add(historyRule);
                                }
                            }
                            route.Nodes.Add(historyNode);
                        }
                    }
                    routes.Add(route);
                }
            }

            sw.Stop();
            if (sw.ElapsedMilliseconds >= LongOptTimeThreshold)
            {
                // Because route holds the last mapped row, route == null is true only when no
                // graph rows were found.
                GenericLogger<TraceLogger>.RecordInfo(
                   "HistoryRouteRepository.GetHistoryRoute: sw = {0}, id = {1}, (route == null) = {2}",
                   sw.ElapsedMilliseconds, id.ToString(), route == null);
            }

            return routes;
        }

        /// <summary>
        /// A null list returns false and an empty list returns true without opening a database
        /// operation. Existing rows are counted for the first route's identifier only, and every
        /// route is compared against that count, so the list is expected to belong to one sample.
        /// Unlike Add, this method does not touch BufferPool.
        /// </summary>
        public bool AddRoute(List<HistoryRoute> routes)
        {
            if (routes == null)
            {
                return false;
            }

            if (routes.Count == 0)
            {
                return true;
            }

            DBOptHandle handle = null;
            try
            {
                bool isSuccess = false;
                handle = DBOptService.BeginOperating(DBOptType.OnlyWrite, ConStr);
                var mainField = this.GetMainField(this.graphTable);
                var routeCount = GetHistroyActCount(handle, routes[0].Identifier, this.graphTable);
                foreach (var route in routes)
                {
                    if (route.OrderNum <= routeCount)
                    {
                        continue;
                    }
                    var prinfos = OrmMapService.GetPropertyMapInfo(this.classFullName, mainField.Table);
                    var parameters = OrmMapService.GetUpdateParams(typeof(HistoryRoute), prinfos, route);
                    // SampleKey and Message are added beside the mapped properties. Message holds
                    // BRRuleModelDetails as JSON, which GetHistoryRoute turns back into model
                    // details.
                    parameters.Add
                    (
                        this.identifierColumn,
                        DataAccess.CreateParameter("@" + this.identifierColumn, DbType.String, route.Identifier)
                    );
                    parameters.Add
                    (
                        this.messageColumn,
                        DataAccess.CreateParameter("@" + this.messageColumn, DbType.String, RuleModelSerializeBase.ToJsonStr(route.BRRuleModelDetails))
                    );

                    // The return value is the result of the last insert performed; when every
                    // route is skipped it stays false.
                    isSuccess = DBOptService.Insert(handle, parameters, mainField.Table);
                }
                DBOptService.FinishOperated(handle);
                return isSuccess;
            }
            catch (Exception ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                DBOptService.ProcessException(handle);
                if (ExceptionHelper.IsCritialException(ex))
                    throw;
                return false;
            }
        }

        /// <summary>
        /// Counts the rows for the id by selecting all of them, and returns 0 when Find returns
        /// null. Add and AddRoute use this count as the highest OrderNum already stored.
        /// </summary>
        private int GetHistroyActCount(DBOptHandle handle, string id, string tableName)
        {
            var field = new DBFieldInfo(){ Column = this.identifierColumn, DataType = DbType.String, Table = tableName };
            var sentence = new QuerySentence("*", field.Table);
            var paramInfo = new[] { sentence.AddCondition(LogicOptType.And, DBCompareOpt.Equal, field, id) };
            var dt = DBOptService.Find(handle, sentence, paramInfo);
            if (dt != null)
            {
                return dt.Rows.Count;
            }

            return 0;
        }

        /// <summary>
        /// Returns a new string-typed SampleKey field for the given table on every call.
        /// </summary>
        private DBFieldInfo GetMainField(string tableName)
        {
            return new DBFieldInfo { Column = this.identifierColumn, DataType = DbType.String, Table = tableName };
        }
        #endregion
    }
}
