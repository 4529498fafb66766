/*
 * Provides the single sample search used by the client, built on SearchBase. SearchPrepare asks
 * the sample manager service to count matching samples, and SearchData asks it for one page. Each
 * starts an asynchronous query on the service, polls until it completes, then collects the result.
 * Unlike the base class, results are not stored per page: AppendDataToResult concatenates the
 * General sample ids of every arrived collection into one collection kept under DefaultPageNum,
 * and GetData returns that entry. The type property is passed to every service call and also sets
 * the polling interval.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Quavito.Hematology.Logger;

using Quavito.Hematology.Applications;
using Quavito.Hematology.CommonTypes;
namespace LabXpertDmuClient.Util.SearchUtil
{
    using Quavito.Hematology.LabXpertServices;
    /// <summary>
    /// 样本搜索实体
    /// </summary>
    public class SampleSearch : SearchBase<DBQueryCondition, SampleCollectionModel>
    {
        /// <summary>
        /// Instance单例
        /// </summary>
        public static SampleSearch Instance
           = new Lazy<SampleSearch>(() => new SampleSearch(), LazyThreadSafetyMode.PublicationOnly).Value;

        private SampleSearch()
        {
            // Overrides the base default of 200; BeforeSearch divides the counted total by this,
            // so 250 matching samples give 3 pages.
            this.PerPageRecordNum = 100;
        }

        #region 属性
        /// <summary>
        /// None polls the service every 100 ms and any other value every 500 ms; the log in
        /// SearchData reports only whether it equals Advanced.
        /// </summary>
        public SearchType type { get; set; }
        #endregion

        #region 抽象方法实现
        /// <summary>
        /// 前置查询
        /// </summary>
        /// <param name="condition"></param>
        /// <returns></returns>
        public override int SearchPrepare(DBQueryCondition condition)
        {
            // When the query cannot be started the count is 0, so BeforeSearch computes 0 pages
            // and ExeSearch then skips fetching.
            if (!ClientServiceOP.Instance.SampleManagerService.BeginSearchSampleCount(condition, type
                , SampleTabConfigManager.Instance.SampleTabViewModel.GetFilterIVDSerialNos()))
            {
                return 0;
            }

            // Blocks the calling thread until the service reports that the asynchronous count has
            // finished.
            while (!ClientServiceOP.Instance.SampleManagerService.IsAsyncQueryCompleted())
            {
                Thread.Sleep(SearchType.None == type ? 100 : 500);
            }

            return ClientServiceOP.Instance.SampleManagerService.EndSearchSampleCount();

        }

        /// <summary>
        /// 页数据查询
        /// </summary>
        /// <param name="condition"></param>
        /// <returns></returns>
        public override List<SampleCollectionModel> SearchData(DBQueryCondition condition,
                                                               SampleOrderField order)
        {

            // A null return makes Retrive skip both storing and the DataArrivedEvent.
            if (!ClientServiceOP.Instance.SampleManagerService.BeginExeSearchQuery(condition, type, order,
                                                                                    SampleTabConfigManager.Instance.SampleTabViewModel.GetFilterIVDSerialNos()))
            {
                return null;
            }
                 

             while (!ClientServiceOP.Instance.SampleManagerService.IsAsyncQueryCompleted())
            {
                Thread.Sleep(SearchType.None == type ? 100 : 500);
            }
            // The service returns one collection per page; it is wrapped in a list to fit the base
            // signature, and a null result leaves the list empty after logging the condition.
            SampleCollectionModel curResult = ClientServiceOP.Instance.SampleManagerService.EndExeSearchQuery();
            List<SampleCollectionModel> result = new List<SampleCollectionModel>();
            if (curResult != null)
            {
                result.Add(curResult);
            }
            else
            {
                GenericLogger<TraceLogger>.RecordInfo("LabXpertDmuClient.Util.SearchUtil.SearchData: Call ExeSearchQuery return null, DBQueryCondition detail infos are:  startDateTime: {0}, endDateTime: {1}, CurQueryPageNum: {2}, CurQueryTotalPageCount: {3}, CurQueryTotalRecordCount: {4}, type is Advance: {5}.",
                    condition.StartDateTime, condition.EndDateTime, condition.Condition.CurQueryPageNum, condition.Condition.CurQueryTotalPageCount, condition.Condition.CurQueryTotalRecordCount,
                    type == SearchType.Advanced ? "True" : "False");
            }
            return result;
        }

        #endregion
        #region 方法重载
        /// <summary>
        /// Only the DefaultPageNum key is ever filled here, so that entry is returned instead of
        /// the base class's highest page.
        /// </summary>
        public override List<SampleCollectionModel> GetData()
        {
            List<SampleCollectionModel> searchResult;
            lock (SearchDataLock)
            {
                if (SearchResultData.TryGetValue(DefaultPageNum, out searchResult))
                {
                    return searchResult;
                }
                else
                {
                    return new List<SampleCollectionModel>();
                }
            }
        }

        /// <summary>
        /// 重载添加到结果集的操作
        /// </summary>
        /// <param name="newData"></param>
        /// <returns></returns>
        protected override bool AppendDataToResult(List<SampleCollectionModel> newData)
        {
            // Empty pages and pages without General ids are not stored, and false is returned.
            if (newData == null || newData.Count <= 0)
            {
                return false;
            }

            SampleCollectionModel searchNewData = newData.FirstOrDefault();
            if (searchNewData == null || searchNewData.SampleKeyIds == null
                    || searchNewData.SampleKeyIds.General == null || searchNewData.SampleKeyIds.General.Count == 0)
            {
                return false;
            }

            List<SampleCollectionModel> searchResult;
            SampleCollectionModel sc;
            lock (SearchDataLock)
            {
                // Later pages reuse the collection already stored under DefaultPageNum, so ids
                // from all pages accumulate in one place.
                if (SearchResultData.Count > 0)
                {
                    //Restore each search may Has same General Data, So needd to merge;
                    sc = SearchResultData[DefaultPageNum].FirstOrDefault();
                }
                else
                {
                    // The first page seeds a collection with empty lists, so MergerArray never
                    // receives a null list. Only General ids are accumulated; the other id groups
                    // keep these empty lists.
                    sc = new SampleCollectionModel()
                    {
                        CurSampleId = "",
                        KeyIdsByRackCache = new List<RackCacheDisplayModel>(),
                        SampleKeyIds = new GroupIdsModel(new Quavito.Hematology.CoreDomains.SampleSummaryGroup())
                        {
                            General = new List<string>(),
                            Danger = new List<string>(),
                            TATAlarm = new List<string>(),
                            TATWarning = new List<string>()

                        }
                    };

                    // The seeded collection is registered under DefaultPageNum so the branch above
                    // finds it on the next page.
                    searchResult = new List<SampleCollectionModel>();
                    searchResult.Add(sc);
                    SearchResultData.Add(DefaultPageNum, searchResult);
                }

                //Merge
                if (sc == null)
                {
                    // Reached when the stored list holds no collection; nothing is merged.
                    return false;
                }
                // Appends the page's General ids to the stored ones, e.g. [a, b] then [c] gives
                // [a, b, c]; duplicates are kept and the page's other id groups are dropped.
                sc.SampleKeyIds.General = MergerArray(sc.SampleKeyIds.General, searchNewData.SampleKeyIds.General);
            }
            return true;
        }
        #endregion

        /// <summary>
        /// 数组合并
        /// </summary>
        /// <param name="first"></param>
        /// <param name="second"></param>
        /// <returns></returns>
        private List<string> MergerArray(List<string> first, List<string> second)
        {
            // Builds a new list with both inputs in order, leaving them unchanged; the capacity is
            // preset to the combined count, and neither list may be null.
            List<string> all = new List<string>(first.Count + second.Count);
            all.AddRange(first);
            all.AddRange(second);
            return all;
        }
    }

}
