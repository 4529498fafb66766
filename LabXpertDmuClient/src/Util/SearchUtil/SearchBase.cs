/*
 * Runs paged searches from several threads, one page per Retrive call. BeforeSearch claims the
 * isSearching flag and refuses a concurrent call. When the condition's CurSearchGuid differs from
 * the stored one, it starts a new search: new guid, cleared buffer, record count from
 * SearchPrepare and computed page count; otherwise the existing search continues. ExeSearch
 * fetches the page in Condition.CurQueryPageNum through SearchData and advances that number, so
 * repeated calls with the same condition walk through the pages. Each page goes to
 * AppendDataToResult and DataArrivedEvent, then EndSearch releases the flag. Separate locks guard
 * the results, the searching flag and the stored condition.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quavito.Hematology.Logger;
using Quavito.Hematology.Utility;

using Quavito.Hematology.CommonTypes;
using Quavito.Hematology.CommonTypes.SampleManagement;
namespace LabXpertDmuClient.Util.SearchUtil
{
    using Quavito.Hematology.LabXpertServices;
    /// <summary>
    /// 用于样本数据搜索的基类，该类中的方法必须支持多线程
    /// </summary>
    /// <typeparam name="TSearchCondition">查询条件类型</typeparam>
    /// <typeparam name="TSearchResult">查询结果类型</typeparam>
    public abstract class SearchBase<TSearchCondition, TSearchResult>
        where TSearchCondition : PageSearch  //查询条件必须是PageSearch类型
    {
        #region 事件
        /// <summary>
        /// 当有一页数据查询完后引发（不同的实现引发时机可能不一致）
        /// 回调函数的参数是SearchResultEventArgs类型的实例
        /// </summary>
        public event EventHandler DataArrivedEvent;
        #endregion

        #region 属性

        #region 抽象方法
        /// <summary>
        /// 预查询
        /// </summary>
        /// <param name="condition">筛选条件</param>
        /// <returns></returns>
        public abstract int SearchPrepare(TSearchCondition condition);

        /// <summary>
        /// 页数据查询
        /// </summary>
        /// <param name="condition">筛选条件</param>
        /// <param name="order">排序字段</param>
        /// <returns></returns>
        public abstract List<TSearchResult> SearchData(TSearchCondition condition,
                                                       SampleOrderField order);
        #endregion

        #region 字段

        /// <summary>
        /// 页查询数据
        /// </summary>
        protected Dictionary<int, List<TSearchResult>> SearchResultData { get; set; }

        #endregion

        #region 属性

        /// <summary>
        /// 是否是相同查询线程标志号
        /// </summary>
        private string CurSearchGuid { get; set; }

        /// <summary>
        /// 每页显示的记录数
        /// </summary>
        protected int PerPageRecordNum { get; set; }

        /// <summary>
        /// 查询的总记录数
        /// </summary>
        public int TotalRecordNum
        {
            get;
            // Assigned only in BeforeSearch when a new search starts.
            private set;
        }

        /// <summary>
        /// 查询的总页数
        /// </summary>
        public int TotalPageNum
        {
            get;
            // Assigned only in BeforeSearch; it is a ceiling of the total record count over the
            // page size.
            private set;
        }

        /// <summary>
        /// 查询条件和参数
        /// </summary>
        private TSearchCondition pageSearch { get; set; }

        /// <summary>
        /// 查询条件和参数
        /// </summary>
        public TSearchCondition PageSearch
        {
            get
            {
                TSearchCondition result;
                // The stored condition is shared with other threads, so reads and writes go
                // through SearchConditionLock.
                lock (this.SearchConditionLock)
                {
                    result = this.pageSearch;
                }
                return result;
            }
            protected set
            {
                lock (this.SearchConditionLock)
                {
                    this.pageSearch = value;
                }
            }
        }

        /// <summary>
        /// 当前查询页码号
        /// </summary>
        public int CurQueryPageNum { get; set; }

        /// <summary>
        /// 默认的每页显示记录数
        /// </summary>
        private readonly int DefaultPerPageRecordNum = 200;

        /// <summary>
        /// 默认起始页号
        /// </summary>
        protected int DefaultPageNum { get; set; }
        #endregion

        #endregion

        #region 变量
        /// <summary>
        /// 是否开始搜索
        /// </summary>
        protected bool isSearching = false;

        /// <summary>
        /// 用于异步搜索数据的线程锁
        /// </summary>
        protected object SearchDataLock = new object();

        /// <summary>
        /// 用于异步搜索数据进度的线程锁
        /// </summary>
        protected object SearchProgressLock = new object();

        /// <summary>
        /// 用于异步搜索数据条件的线程锁
        /// </summary>
        protected object SearchConditionLock = new object();
        #endregion

        #region 构造方法
        /// <summary>
        /// Starts with an empty result cache, a page size of 200, page numbering from 1 and no
        /// current search guid, so the first Retrive always starts a new search.
        /// </summary>
        public SearchBase()
        {
            this.SearchResultData = new Dictionary<int, List<TSearchResult>>();
            this.PerPageRecordNum = DefaultPerPageRecordNum;
            this.DefaultPageNum = 1;
            this.CurSearchGuid = string.Empty;
        }
        #endregion

        #region 方法

        /// <summary>
        /// 添加搜索数据到缓存区中并返回添加结果
        /// </summary>
        /// <param name="result">待添加的数据</param>
        /// <returns>添加结果</returns>
        protected virtual bool AppendDataToResult(List<TSearchResult> result)
        {
            // Called from Retrive on the searching thread while readers may call GetData, hence
            // the lock.
            lock (SearchDataLock)
            {
                if (this.SearchResultData == null)
                {
                    this.SearchResultData = new Dictionary<int, List<TSearchResult>>();
                }
                // The first data stored for a page number wins; a repeat for the same page is
                // ignored, and true is returned either way.
                if (!this.SearchResultData.ContainsKey(this.CurQueryPageNum))
                {
                    this.SearchResultData.Add(this.CurQueryPageNum, result);
                }
            }
            
            return true;
        }

        /// <summary>
        /// Returns the highest-numbered page stored, i.e. the latest page fetched, or an empty list
        /// when nothing is stored.
        /// </summary>
        public virtual List<TSearchResult> GetData()
        {
            List<TSearchResult> searchResult = new List<TSearchResult>();
            int maxPage;
            lock (SearchDataLock)
            {
                if (SearchResultData.Count <= 0)
                {
                    return new List<TSearchResult>();
                }

                // The Count check above guarantees at least one key, so this is the largest page
                // number.
                maxPage = SearchResultData.Keys.OrderByDescending(cc => cc).FirstOrDefault();
                if (SearchResultData.TryGetValue(maxPage, out searchResult))
                {
                    return searchResult;
                }
                else
                {
                    return new List<TSearchResult>();
                }
            }
        }

        /// <summary>
        /// 清除缓冲区
        /// </summary>
        /// <returns></returns>
        private bool ClearBuffer()
        {
            // Called from BeforeSearch while SearchProgressLock is held, so the locks are taken in
            // the order progress, then data.
            lock (SearchDataLock)
            {
                if (this.SearchResultData == null)
                {
                    this.SearchResultData = new Dictionary<int, List<TSearchResult>>();
                }
                else
                {
                    this.SearchResultData.Clear();
                }
            }
            return true;
        }

        /// <summary>
        /// 开始搜索，修改搜索状态为开始
        /// </summary>
        /// <returns>修改是否成功</returns>
        private bool BeforeSearch(TSearchCondition pageSearch)
        {
            try
            {
                #region 参数检测
                if (pageSearch == null)
                {
                    return false;
                }
                #endregion

                // Only one search may be in progress per instance; a second caller gets false and
                // Retrive returns without fetching.
                lock (SearchProgressLock)
                {
                    if (this.isSearching)
                    {
                        GenericLogger<TraceLogger>.RecordInfo("LabXpertDmuClient.Util.SearchUtil.SearchBase.BeforeSearch: isSearching status is {0}.",
                            isSearching);
                        return false;
                    }

                    isSearching = true;
                    // A condition without a guid, or with a guid from another search, starts a new
                    // search; a matching guid continues paging.
                    if (string.IsNullOrEmpty(pageSearch.CurSearchGuid) ||
                        pageSearch.CurSearchGuid != this.CurSearchGuid)
                    {
                        // Replaces any paging state the caller left on the condition, so a new
                        // search always begins at DefaultPageNum.
                        pageSearch.Condition = new PageSearchCondition();
                        this.CurSearchGuid = Guid.NewGuid().ToString();
                        this.ClearBuffer();                      //清除缓冲区
                        pageSearch.CurSearchGuid = this.CurSearchGuid;
                        pageSearch.Condition.CurQueryPageNum = DefaultPageNum;
                        int iTotalRecord;
                        try
                        {
                            // If counting throws, the guid is cleared so the next Retrive with
                            // this condition starts over as a new search.
                            iTotalRecord = SearchPrepare(pageSearch);                       //预查询
                        }
                        catch
                        {
                            pageSearch.CurSearchGuid = string.Empty;
                            throw;
                        }
                        pageSearch.Condition.CurQueryTotalRecordCount = iTotalRecord;
                        // Falls back to 200 when the page size is zero or negative, which also
                        // prevents a division by zero below.
                        pageSearch.Condition.PerPageCount = this.PerPageRecordNum > 0 ?
                                                            this.PerPageRecordNum : DefaultPerPageRecordNum;
                        // Ceiling division: 250 records at 100 per page gives 2 + 1 = 3 pages, 200
                        // gives exactly 2, and 0 records gives 0 pages.
                        pageSearch.Condition.CurQueryTotalPageCount = (pageSearch.Condition.CurQueryTotalRecordCount
                                                                        / pageSearch.Condition.PerPageCount)
                                                                        + ((pageSearch.Condition.CurQueryTotalRecordCount
                                                                            % pageSearch.Condition.PerPageCount) == 0 ? 0 : 1);
                        this.TotalPageNum = pageSearch.Condition.CurQueryTotalPageCount;
                        this.TotalRecordNum = pageSearch.Condition.CurQueryTotalRecordCount;
                        // Stored so other threads can read the current condition through
                        // PageSearch.
                        this.PageSearch = pageSearch;
                        this.CurQueryPageNum = DefaultPageNum;
                    }

                    // True for both a new and a continued search; the caller now owns the
                    // searching flag.
                    return true;
                }
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfo("LabXpertDmuClient.Util.SearchUtil.SearchBase.BeforeSearch finally.");
            }
        }

        /// <summary>
        /// 结束查询
        /// </summary>
        /// <returns>修改是否成功</returns>
        private bool EndSearch()
        {
            // Clears the flag set by BeforeSearch; false means no search was marked as running.
            lock (SearchProgressLock)
            {
                if (isSearching)
                {
                    isSearching = false;
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// 执行异步查询
        /// </summary>
        /// <param name="pageSearch">查询条件</param>
        protected virtual List<TSearchResult> ExeSearch(TSearchCondition pageSearch, SampleOrderField order)
        {
            if (pageSearch == null)
            {
                GenericLogger<TraceLogger>.RecordInfo("LabXpertDmuClient.Util.SearchUtil.SearchBase.Retrive : pageSearch is null, stop retrive.");
                return null;
            }

            if (pageSearch.Condition == null)
            {
                GenericLogger<TraceLogger>.RecordInfo("LabXpertDmuClient.Util.SearchUtil.SearchBase.Retrive : pageSearch.Condition is null, stop retrive.");
                return null;
            }

            // Pages past the total are not fetched; with 0 pages even page 1 is skipped.
            if (pageSearch.Condition.CurQueryPageNum <= pageSearch.Condition.CurQueryTotalPageCount)
            {
                // Set before SearchData so the base AppendDataToResult stores the page under this
                // number.
                this.CurQueryPageNum = pageSearch.Condition.CurQueryPageNum;                                              //查询当前页号
                List<TSearchResult> result = SearchData(pageSearch, order);
                lock (SearchConditionLock)
                {
                    // The check is repeated under the lock before advancing; with 3 pages,
                    // fetching page 3 moves the number to 4, and the next call returns null.
                    if (pageSearch.Condition.CurQueryPageNum <= pageSearch.Condition.CurQueryTotalPageCount)
                    {
                        pageSearch.Condition.CurQueryPageNum++;
                    }
                }
                return result;
            }
            else
            {
                // Reached once all pages have been read; both guids are logged to trace which
                // search ended.
                GenericLogger<TraceLogger>.RecordInfo("LabXpertDmuClient.Util.SearchUtil.SearchBase.Retrive : condition CurSearchGuid: {0}, Search CurSearchGuid: {1}.",
                    pageSearch.CurSearchGuid, this.CurSearchGuid);
                return null;
            }
        }

        /// <summary>
        /// 查询数据
        /// </summary>
        /// <param name="pageSearch">查询条件</param>
        /// <param name="order">排序规则</param>
        public void Retrive(TSearchCondition pageSearch, SampleOrderField order)
        {
            // Tracks whether this call set the searching flag, so the finally block never clears a
            // flag owned by another concurrent call.
            bool searchOwned = false;
            try
            {
                #region 参数检测
                if (pageSearch == null)
                {
                    GenericLogger<TraceLogger>.RecordInfo("LabXpertDmuClient.Util.SearchUtil.SearchBase.Retrive : pageSearch is null, stop retrive.");
                    return;
                }
                #endregion

                //更新开始标志位
                searchOwned = true;
                // False when the condition is null or another search is running; the flag was not
                // set here, so ownership is dropped.
                if (!this.BeforeSearch(pageSearch))
                {
                    searchOwned = false;
                    GenericLogger<TraceLogger>.RecordInfo("LabXpertDmuClient.Util.SearchUtil.SearchBase.Retrive: BeforeSearch return False .");
                    return;
                }

                List<TSearchResult> pageData = this.ExeSearch(pageSearch, order);
                // A null page, whether past the end or a failed query, is neither stored nor
                // announced.
                if (pageData != null)
                {
                    this.AppendDataToResult(pageData);
                    this.RaiseArrivedEvent(pageData);
                }
            }
            catch (Exception ex)
            {
                // Non-critical exceptions are logged and swallowed, so the caller sees an ordinary
                // return; critical ones are rethrown after the finally block releases the flag.
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                if (ExceptionHelper.IsCritialException(ex))
                {
                    throw;
                }
            }
            finally
            {
                // Runs on every exit, including the early returns above; the searching flag is
                // cleared only when this call set it, so it does not stay set after an exception.
                if (searchOwned && !this.EndSearch())
                {
                    GenericLogger<TraceLogger>.RecordInfo("LabXpertDmuClient.Util.SearchUtil.SearchBase.Retrive: EndSearch return False .");
                }
                else if (searchOwned)
                {
                    GenericLogger<TraceLogger>.RecordInfo("LabXpertDmuClient.Util.SearchUtil.SearchBase.Retrive: EndSearch success.");
                }
            }
        }

        private void RaiseArrivedEvent(List<TSearchResult> pageData)
        {
            // The handler is copied to a local so an unsubscribe on another thread between the
            // check and the call cannot leave it null.
            EventHandler handler = DataArrivedEvent;
            if (handler != null)
            {
                // Handlers receive the page in a SearchResultEventArgs, as stated on
                // DataArrivedEvent.
                SearchResultEventArgs<TSearchResult> e = new SearchResultEventArgs<TSearchResult>(pageData);
                handler(this, e);
            }
        }
        #endregion
    }

    /// <summary>
    /// 页查询基类
    /// </summary>
    /// <typeparam name="TSearchCondition">搜索条件</typeparam>
    /// <typeparam name="TSearchResult">搜索结果</typeparam>
    public abstract class PageSearchBase<TSearchCondition, TSearchResult> : SearchBase<TSearchCondition, TSearchResult>
                        where TSearchCondition : PageSearch  //查询条件必须是PageSearch类型
    {
        #region 方法
        /// <summary>
        /// Returns the requested page, or the highest stored page when that page is absent, or an
        /// empty list when nothing is stored.
        /// </summary>
        public virtual List<TSearchResult> GetDataByPageNo(int pageNo)
        {
            List<TSearchResult> searchResult;
            lock (SearchDataLock)
            {
                if (SearchResultData.Count <= 0)
                {
                    return new List<TSearchResult>();
                }

                if (SearchResultData.TryGetValue(pageNo, out searchResult))
                {
                    return searchResult;
                }
                return SearchResultData[
                    SearchResultData.Keys.OrderByDescending(cc => cc).FirstOrDefault()];
            }
        }
        #endregion
    }

    /// <summary>
    /// 搜索结果对象
    /// </summary>
    /// <typeparam name="TSearchResult"></typeparam>
    public class SearchResultEventArgs<TSearchResult> : EventArgs
    {
        /// <summary>
        /// Keeps the page list passed in as the event's search result.
        /// </summary>
        public SearchResultEventArgs(List<TSearchResult> data)
        {
            this.SearchResult = data;
        }

        /// <summary>
        /// 搜索结果数据
        /// </summary>
        public List<TSearchResult> SearchResult
        {
            get;
            set;
        }
    }
}
