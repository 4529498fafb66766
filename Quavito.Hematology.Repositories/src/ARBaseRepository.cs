/*
 * Loads, saves and deletes aggregate roots by comparing DataSet snapshots instead of writing whole
 * objects. A query loads the root through the DoQuery override, then snapshots it and stores that
 * on the root as its baseline. A save builds a fresh snapshot, diffs it against the baseline
 * through GetARDiff and replays the change items through DBOptService inside one write operation.
 * A delete diffs the baseline against an empty snapshot. Each snapshot change on the root is
 * bracketed by BeginUpdateSnapshot and EndUpdateSnapshot, while serial updates and deletes bypass
 * snapshots and run an override inside the shared Call wrapper.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Diagnostics;
using Quavito.Hematology.CoreDomains;
using Quavito.Hematology.DataBaseService;
using Quavito.Hematology.Logger;
using Quavito.Hematology.Utility;

namespace Quavito.Hematology.Repositories
{
    /// <summary>
    /// AR访问对象基类.<br/>
    /// <br/>
    /// 实现各类AR访问对象的类,所有各类AR的对象必须继承此类，好处是统一一些访问方法.<br/>
    /// </summary>
    public class ARBaseRepository<TRoot, TDiff> : BaseRepository
        where TRoot : IEntityObjectRoot<string>
        where TDiff : DiffBase
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the<see cref="ARBaseRepository{TRoot,TDiff}"/>  class.
        /// </summary>
        public ARBaseRepository(string conStr, string dataPath)
            : base(conStr, dataPath)
        {

        }
        #endregion

        #region Protected Methods

        #region DataSet

        #region Protected Method

        /// <summary>
        /// Creates the snap shot.
        /// </summary>
        /// <param name="root">The root.</param>
        protected DataSetSnapshot ToSnapShot(TRoot root, DBOptHandle handle)
        {
            // The schema is built once per repository instance and cached by PrepareSchema, so the
            // handle only matters on the very first call.
            RepositorySnapshotShema snapShotSchema = this.PrepareSchema(handle);
            // DataSet.Clone copies tables, columns and keys but no rows, so every snapshot starts
            // empty and only FillSnapShot decides its contents.
            DataSet snapshot = snapShotSchema.OriginSchema.Clone();

            // Subclasses add the rows that represent the root; with the default no-op override the
            // snapshot stays empty.
            this.FillSnapShot(root, snapshot);

            // The filled DataSet is converted with the snapshot schema so it can be compared with
            // other snapshots of the same shape in GetARDiff.
            DataSetSnapshot rootDataSetSnapshot =
                DataSetSnapshot.ToSnapshot(snapShotSchema.SnapshotSchema, snapshot);

            return rootDataSetSnapshot;
        }

        /// <summary>
        /// Creates the snapshot.
        /// </summary>
        /// <param name="root"></param>
        /// <param name="snapshot"></param>
        protected virtual void FillSnapShot(TRoot root, DataSet snapshot)
        {
        }



        /// <summary>
        /// 仅流水号信息.
        /// 不处理其他相关的SnapShot.
        /// </summary>
        /// <param name="root"></param>
        /// <returns></returns>
        protected bool UpdateSerial(TRoot root)
        {
            // Runs the DoUpdateSerial override inside Call's write operation; no snapshot is read
            // or replaced, so the root's baseline for later diffs stays as it was.
            return this.Call(root, this.DoUpdateSerial);
        }

        /// <summary>
        /// 根据SnapShot取得未知信息创建AR.
        /// </summary>
        /// <param name="id"></param>
        /// <param name="handle"></param>
        /// <returns></returns>
        protected TRoot QueryWithDataSetSnapShot(object id, DBOptHandle handle)
        {
            // Without an open operation nothing can be read, so the caller gets default(TRoot)
            // instead of an exception.
            if (handle == null)
            {
                return default(TRoot);
            }

            // DoQuery does the actual loading on the caller's handle; the base version returns
            // default, so a subclass must override it for a query to find anything.
            TRoot root = this.DoQuery(id, handle);
            if (root != null)
            {
                // 当前为Query操作，Gets a OLD SnapShot , CoreDomains.ARWithSnapShot<string, DataSetSnapshot>
                var ar = root as CoreDomains.ARWithSnapShot<string, DataSetSnapshot>;
                // The root must derive from ARWithSnapShot<string, DataSetSnapshot>. The snapshot
                // is taken from the root exactly as loaded, so it mirrors the stored rows and a
                // later save writes only what changed since this load.
                DataSetSnapshot rootDataSetSnapshot = this.ToSnapShot(root, handle);
                // The Begin/End pair is how the root accepts a new baseline; the snapshot returned
                // by Begin is ignored here.
                ar.BeginUpdateSnapshot();
                ar.EndUpdateSnapshot(rootDataSetSnapshot);

            }

            return root;
        }

        /// <summary>
        /// 根据SnapShot取得未知信息创建AR.
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        protected TRoot QueryWithDataSetSnapShot(object id)
        {
            // Timing covers the whole call including DoAfterQuery and is only logged once it
            // reaches LongOptTimeThreshold.
            Stopwatch sw = new Stopwatch();
            sw.Start();
            DBOptHandle handle = null;

            try
            {
                // Opens its own read-only operation, unlike the overload above, which works on the
                // caller's handle.
                handle = DBOptService.BeginOperating(DBOptType.OnlyRead, this.ConStr);
                TRoot root = this.QueryWithDataSetSnapShot(id, handle);
                DBOptService.FinishOperated(handle);

                // Runs after FinishOperated, so the hook sees the loaded root without an open
                // database operation; it is also called when DoQuery found nothing and returned
                // default.
                this.DoAfterQuery(root);

                return root;
            }
            catch (Exception ex)
            {
                // ProcessException receives whatever handle exists, which is still null if
                // BeginOperating itself threw.
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                DBOptService.ProcessException(handle);

                // Critical exceptions propagate; any other failure returns default, the same value
                // a missing record produces.
                if (ExceptionHelper.IsCritialException(ex))
                {
                    throw;
                }

                return default(TRoot);
            }
            finally
            {
                sw.Stop();
                bool isLongOpt = sw.ElapsedMilliseconds >= LongOptTimeThreshold;
                if (isLongOpt)
                {
                    // 记录耗时过长的操作
                    GenericLogger<TraceLogger>.RecordInfo(
                        "ARBaseRepository.QueryWithDataSetSnapShot : sw = {0}",
                        sw.ElapsedMilliseconds);
                }
            }
        }

        /// <summary>
        /// 查询成功后需要进行的处理.
        /// </summary>
        /// <param name="root"></param>
        protected virtual void DoAfterQuery(TRoot root)
        {
        }
        #endregion


        #region Virtual Protected Method

        /// <summary>
        /// Queries the specified ID.
        /// </summary>
        /// <param name="id">The ID.</param>
        protected virtual TRoot DoQuery(object id, DBOptHandle handle)
        {
            return default(TRoot);
        }
        #endregion


        /// <summary>
        /// Deletes the with snapshot.
        /// </summary>
        /// <param name="root">The root.</param>
        /// <returns></returns>
        protected DiffUpdateResult DeleteWithSnapshot(TRoot root)
        {
            // The root must carry a DataSetSnapshot baseline, as in QueryWithDataSetSnapShot.
            CoreDomains.ARWithSnapShot<string, DataSetSnapshot> ar = root as CoreDomains.ARWithSnapShot<string, DataSetSnapshot>;
            DiffUpdateResult diffResult = DiffUpdateResult.None;
            DataSetSnapshot newSnapshot = null;
            DataSetSnapshot rootOldSnapshot = null;
            bool startUpdateSnapshot = false;

            bool hasOldSnapshot = false;
            DBOptHandle handle = null;
            Stopwatch sw = new Stopwatch();
            sw.Start();

            try
            {
                // Begin hands back the current baseline; from here on the finally block calls End
                // exactly once, which the startUpdateSnapshot flag ensures.
                rootOldSnapshot = ar.BeginUpdateSnapshot();
                startUpdateSnapshot = true;
                // newSnapshot is what End receives; it starts as the old baseline so that an early
                // return or a failure leaves the root's baseline unchanged.
                newSnapshot = rootOldSnapshot;

                hasOldSnapshot = null != rootOldSnapshot;
                // With no baseline there is nothing to diff against, so no database operation is
                // opened, End restores the null baseline and the case is always traced below.
                if (!hasOldSnapshot)
                {
                    // If without old snapshot, it means that father object had been delete.
                    return DiffUpdateResult.None;
                }

                handle = DBOptService.BeginOperating(DBOptType.OnlyWrite, this.ConStr);
                DataSetSnapshot schema = this.PrepareSchema(handle).SnapshotSchema;
                // The empty snapshot has the schema's tables but no rows, so the diff from the
                // baseline to it describes removing everything the baseline holds.
                DataSetSnapshot emptySnapshot = DataSetSnapshot.ToEmptySnapshot(schema);

                TDiff sampledType;
                diffResult = this.SaveDiff(handle, rootOldSnapshot, emptySnapshot, out sampledType);
                // The hook receives the computed diff and the still-open handle before
                // FinishOperated, and it runs even when diffResult is Fail.
                this.DoAfterDelete(root, handle, sampledType);

                DBOptService.FinishOperated(handle);
                // Only after FinishOperated returns does the root's baseline become the empty
                // snapshot, so a later AddOrUpdateSerialWithDataSetSnapshot diffs from empty.
                newSnapshot = emptySnapshot;
                return diffResult;
            }
            catch (Exception ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                DBOptService.ProcessException(handle);

                if (ExceptionHelper.IsCritialException(ex))
                {
                    throw;
                }

                // After a non-critical exception the old baseline is kept, so a retry diffs from
                // the same rows again.
                return DiffUpdateResult.Fail;
            }
            finally
            {

                if (startUpdateSnapshot)
                {
                    ar.EndUpdateSnapshot(newSnapshot);
                }

                sw.Stop();
                // Deletes without a baseline are traced even when fast, because nothing was
                // written for them.
                bool isLongOpt = sw.ElapsedMilliseconds >= LongOptTimeThreshold || (!hasOldSnapshot);
                GenericLogger<TraceLogger>.RecordInfoIf(isLongOpt,
                    "ARBaseRepository.DeleteWithSnapshot : root={0}, sw = {1}, hasOldSnapshot = {2}",
                    root, sw.ElapsedMilliseconds, hasOldSnapshot)
                    ;
            }
        }

        /// <summary>
        /// Adds or updates the root with snapshot.
        /// </summary>
        /// <param name="root"></param>
        /// <returns></returns>
        protected DiffUpdateResult AddOrUpdateSerialWithDataSetSnapshot(TRoot root)
        {
            // The root must be an ARWithSnapShot<string, DataSetSnapshot>; its stored snapshot is
            // the starting point of the diff.
            CoreDomains.ARWithSnapShot<string, DataSetSnapshot> ar = root as CoreDomains.ARWithSnapShot<string, DataSetSnapshot>;
            DiffUpdateResult diffResult = DiffUpdateResult.None;
            bool startUpdateSnapshot = false;
            Stopwatch sw = new Stopwatch();
            sw.Start();
            DBOptHandle handle = null;

            DataSetSnapshot rootOldSnapshot = null;

            try
            {
                // Despite its name, rootNewSnapshot is the diff's starting point; rootOldSnapshot
                // is what End receives and begins as that same baseline.
                DataSetSnapshot rootNewSnapshot = ar.BeginUpdateSnapshot();
                startUpdateSnapshot = true;
                rootOldSnapshot = rootNewSnapshot;

                // The write operation is opened before the empty-snapshot fallback because
                // PrepareSchema may need the handle to build the schema on first use.
                handle = DBOptService.BeginOperating(DBOptType.OnlyWrite, this.ConStr);

                if (rootNewSnapshot == null)
                {
                    // 调用此方法，则AR应为新增的AR,此时没有旧的Snapshot,为了统一处理，使用EmptySnapshot.
                    rootNewSnapshot = DataSetSnapshot.ToEmptySnapshot(this.PrepareSchema(handle).SnapshotSchema);
                }

                // The new snapshot is built from the root's current state on the same handle,
                // through FillSnapShot.
                DataSetSnapshot newSnapshot = this.ToSnapShot(root, handle);
                TDiff modifiedInfo;
                diffResult = this.SaveDiff(handle, rootNewSnapshot, newSnapshot, out modifiedInfo);
                // The hook receives the computed diff and the still-open handle before the
                // operation is finished.
                this.DoAfterDiffAddOrUpdate(root, handle, modifiedInfo);

                DBOptService.FinishOperated(handle);
                // Reached whenever no exception occurred, so the fresh snapshot becomes the
                // baseline even when SaveDiff reported Fail.
                rootOldSnapshot = newSnapshot;
                return diffResult;
            }
            catch (Exception ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                DBOptService.ProcessException(handle);

                if (ExceptionHelper.IsCritialException(ex))
                {
                    throw;
                }

                // After a non-critical exception the previous baseline is restored (null for a
                // root that never had one), so the next save diffs against it again.
                return DiffUpdateResult.Fail;
            }
            finally
            {
                if (startUpdateSnapshot)
                {
                    // End runs on every path after Begin, with either the new snapshot or the
                    // untouched old one.
                    ar.EndUpdateSnapshot(rootOldSnapshot);
                }

                sw.Stop();
                bool isLongOpt = sw.ElapsedMilliseconds >= LongOptTimeThreshold;

                if (isLongOpt)
                {
                    // 记录耗时过长的操作
                    GenericLogger<TraceLogger>.RecordInfo(
                        "ARBaseRepository.AddOrUpdaeSerialWithDataSetSnapshot : sw = {0}",
                        sw.ElapsedMilliseconds);
                }
            }
        }

        #endregion

        /// <summary>
        /// 删除后操作，需要子类override.
        /// </summary>
        /// <param name="root"></param>
        /// <param name="handle"></param>
        protected virtual void DoAfterDelete(TRoot root, DBOptHandle handle, TDiff modifiedInfo)
        {

        }
        /// <summary>
        /// 执行保存后操作.
        /// </summary>
        /// <param name="root"></param>
        /// <param name="handle"></param>
        /// <param name="modifiedInfo"></param>
        protected virtual void DoAfterDiffAddOrUpdate(TRoot root, DBOptHandle handle, TDiff modifiedInfo)
        {

        }


        /// <summary>
        /// 仅更新流水信息
        /// </summary>
        /// <param name="root"></param>
        /// <param name="handle"></param>
        /// <returns></returns>
        protected virtual bool DoUpdateSerial(TRoot root, DBOptHandle handle)
        {
            // Default for roots without serial data: it is traced and reported as false, so Call
            // also traces it as a failed operation.
            GenericLogger<TraceLogger>.RecordInfo("ARBaseRepository.DoUpdateSerial: No override.");
            return false;
        }

        /// <summary>
        /// 更新流水信息，带了参数.
        /// </summary>
        /// <typeparam name="TExpandParam"></typeparam>
        /// <param name="root"></param>
        /// <param name="expandParam"></param>
        /// <param name="defaultValue"></param>
        /// <returns></returns>
        protected bool UpdateSerial<TExpandParam>(TRoot root, out object expandParam, TExpandParam defaultValue)
        {
            // The out value holds defaultValue first and is overwritten with whatever the override
            // wrote once Call returns.
            expandParam = defaultValue;
            object outParam = defaultValue;
            // The lambda fits the extra out parameter into Call's two-argument signature; outParam
            // is captured so the value written inside the override is visible afterwards, and it
            // stays defaultValue if the override never runs.
            Func<TRoot, DBOptHandle, bool> func = (rootTemp, handleTemp) =>
                {
                    return this.DoUpdateSerial<TExpandParam>(rootTemp, handleTemp, out outParam, defaultValue);
                };

            bool isSucceed = this.Call(root, func);
            expandParam = outParam;

            return isSucceed;
        }

        /// <summary>
        /// 带参数更新流水信息.
        /// </summary>
        /// <typeparam name="TExpandParam"></typeparam>
        /// <param name="root"></param>
        /// <param name="handle"></param>
        /// <param name="expandParam"></param>
        /// <param name="defaultValue"></param>
        /// <returns></returns>
        protected virtual bool DoUpdateSerial<TExpandParam>(TRoot root, DBOptHandle handle, out object expandParam, TExpandParam defaultValue)
        {
            // Same default as the parameterless overload: it traces, echoes defaultValue back and
            // reports failure.
            GenericLogger<TraceLogger>.RecordInfo("ARBaseRepository.DoUpdateSerial: No override.");
            expandParam = defaultValue;
            return false;
        }


        /// <summary>
        /// 删除流水表.
        /// </summary>
        /// <param name="root"></param>
        /// <returns></returns>
        protected bool DeleteSerial(TRoot root)
        {
            // Runs the DoDeleteSerial override in its own write operation through Call; the
            // snapshot baseline is left alone.
            return this.Call(root, this.DoDeleteSerial);
        }

        /// <summary>
        /// 删除流水表.
        /// </summary>
        /// <param name="root"></param>
        /// <param name="handle"></param>
        /// <returns></returns>
        protected virtual bool DoDeleteSerial(TRoot root, DBOptHandle handle)
        {
            GenericLogger<TraceLogger>.RecordInfo("ARBaseRepository.DoDeleteSerial: No override.");
            return false;
        }

        /// <summary>
        /// 得到当前变化.
        /// </summary>
        /// <param name="oldSnapshot"></param>
        /// <param name="newSnapshot"></param>
        /// <returns></returns>
        protected virtual TDiff GetARDiff(DataSetSnapshot oldSnapshot, DataSetSnapshot newSnapshot)
        {
            // There is no default diff, so DeleteWithSnapshot and
            // AddOrUpdateSerialWithDataSetSnapshot throw here unless a subclass overrides it;
            // those callers then handle the exception like any other.
            throw new InvalidOperationException("Must implemented in child class.");
        }

        /// <summary>
        /// Saves the diff.
        /// </summary>
        /// <param name="handle"></param>
        /// <param name="oldSnapshot"></param>
        /// <param name="newSnapshot"></param>
        /// <returns></returns>
        protected DiffUpdateResult SaveDiff(DBOptHandle handle, DataSetSnapshot oldSnapshot, DataSetSnapshot newSnapshot,
            out TDiff modifiedInfo)
        {
            // The diff goes out through modifiedInfo so the after-delete and after-save hooks can
            // see exactly what was replayed.
            modifiedInfo = this.GetARDiff(oldSnapshot, newSnapshot);
            return this.DoDiffUpdate(modifiedInfo, handle);
        }

        /// <summary>
        /// 更新对象变化信息. 
        /// </summary>
        /// <param name="modifiedInfo">变化对象集合.</param>
        /// <param name="handle">接口句柄</param>
        /// <returns></returns>
        protected DiffUpdateResult DoDiffUpdate(DiffBase modifiedInfo, DBOptHandle handle)
        {
            // Only failed Add and Update calls are counted; a Delete can change the outcome only
            // by throwing.
            int addFailCount = 0;
            int updateFailCount = 0;
            bool newOperationSuccess = false;
            DiffUpdateResult diffResult = DiffUpdateResult.None;

            Stopwatch sw = new Stopwatch();
            sw.Start();
            try
            {
                // 具体执行数据库操作
                foreach (ModifiedInfo modifiedRootItem in modifiedInfo)
                {
                    // Each item names its table; Add uses the column values in ModifiedDic, Delete
                    // uses the condition ModifiedStce with Dbparas, and Update uses both.
                    switch (modifiedRootItem.UpdateType)
                    {
                        case UpdateType.Add:

                            {
                                newOperationSuccess = DBOptService.Insert(handle, modifiedRootItem.ModifiedDic, modifiedRootItem.TableName);
                                // A failed insert does not stop the loop; the remaining items are
                                // still applied and the failure only shows in the final result.
                                addFailCount += newOperationSuccess ? 0 : 1;
                                break;
                            }

                        case UpdateType.Delete:

                            DBOptService.Delete(handle, modifiedRootItem.ModifiedStce, modifiedRootItem.TableName, modifiedRootItem.Dbparas);
                            break;

                        case UpdateType.Update:

                            {
                                newOperationSuccess = DBOptService.Update(handle, modifiedRootItem.ModifiedDic, modifiedRootItem.ModifiedStce, modifiedRootItem.TableName, modifiedRootItem.Dbparas);
                                updateFailCount += newOperationSuccess ? 0 : 1;
                                break;
                            }

                        default:

                            // There is no catch here, so an unknown update type ends the loop and
                            // the exception reaches the caller, with earlier items already sent.
                            throw new InvalidOperationException("Not Support.");
                    }
                }

                // Example: an empty diff gives None; three items with one failed insert give
                // addFailCount 1 and therefore Fail; three successful items give Success.
                if (modifiedInfo.Count <= 0)
                {
                    diffResult = DiffUpdateResult.None;
                }
                else
                {
                    diffResult = (addFailCount <= 0) && (updateFailCount <= 0) ? DiffUpdateResult.Success : DiffUpdateResult.Fail;
                }

                return diffResult;
            }
            finally
            {
                sw.Stop();

                bool isLongOpt = sw.ElapsedMilliseconds >= LongOptTimeThreshold;

                if (isLongOpt)
                {
                    GenericLogger<TraceLogger>.RecordInfo(
                        "ARBaseRepository.DoDiffUpdate : sw = {0}, modifiedInfo count is {1}.",
                        sw.ElapsedMilliseconds,
                        modifiedInfo == null ? 0 : modifiedInfo.Count);
                }

                // Any result other than Success is traced, including None for an empty diff and
                // the still-None value when an exception left the try block early.
                if (DiffUpdateResult.Success != diffResult)
                {
                    // 操作失败需要记录.
                    GenericLogger<TraceLogger>.RecordInfo(
                                            "BaseRepository.DoDiffUpdate(List<ModifiedInfo> modifiedInfo, DBOptHandle handle) : diffResult = {0}, addFailCount = {1}, updateFailCount = {2}",
                                            diffResult, addFailCount, updateFailCount);
                }
            }
        }


        #endregion
        private bool Call(TRoot root, Func<TRoot, DBOptHandle, bool> func)
        {
            // These checks run before the try block, so a null root or func throws straight to the
            // caller with no timing or logging.
            if (root == null)
            {
                throw new ArgumentNullException("root");
            }

            if (func == null)
            {
                throw new ArgumentNullException("func");
            }

            Stopwatch sw = new Stopwatch();
            sw.Start();
            DBOptHandle handle = null;
            bool isSucceed = false;

            try
            {
                handle = DBOptService.BeginOperating(DBOptType.OnlyWrite, this.ConStr);
                // func's return value is the result; a false return still finishes the operation
                // normally.
                isSucceed = func.Invoke(root, handle);

                DBOptService.FinishOperated(handle);
                return isSucceed;
            }
            catch (Exception ex)
            {
                // Unlike the query and snapshot paths, exceptions here go to the trace log rather
                // than the exception log.
                GenericLogger<TraceLogger>.RecordInfo(ex);
                DBOptService.ProcessException(handle);

                if (ExceptionHelper.IsCritialException(ex))
                {
                    throw;
                }

                return false;
            }
            finally
            {
                sw.Stop();
                bool isLongOpt = sw.ElapsedMilliseconds >= LongOptTimeThreshold;
                // Any false result is traced, whether func returned it, an exception was caught,
                // or a critical exception is being rethrown.
                if (!isSucceed || isLongOpt)
                {
                    // 记录失败或耗时过长的操作
                    GenericLogger<TraceLogger>.RecordInfo(
                        "ARBaseRepository.Call:fail or unexpected, sw = {0}, isSuccess={1}, root = {2}, func = {3}.",
                        sw.ElapsedMilliseconds, isSucceed, root, func);
                }
            }
        }

    }
}
