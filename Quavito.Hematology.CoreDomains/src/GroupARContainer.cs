/*
 * Wraps an ordered list of key strings and a query delegate so that items of type T are fetched on
 * demand: the list fixes the order and the count, and each read passes a key to the delegate and
 * casts the result to T. SampleEventArgs carries a non-null sample and an operation kind for
 * events. GroupARContainer bundles six sample containers, one per category.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
namespace Quavito.Hematology.CoreDomains
{
    /// <summary>
    /// Holds no items itself; every indexer read calls runQuery again, so what an item is depends
    /// on the delegate at the time of the read.
    /// </summary>
    public class ARContainer<T>
    {
        public ARContainer(List<string> indexs, QueryArobj query)
        {
            QueryIndex = indexs;
            this.runQuery = query;
        }
        /// <summary>
        /// 保持与后台数据同步的关键字
        /// </summary>
        public List<string> QueryIndex
        {
            get;
            private set;
        }

        public int Count
        {
            get
            {
                return this.QueryIndex.Count;
            }
        }

        public T this[int index]
        {
            get
            {
                // Accepts only 0 to Count-1; with keys ["a","b","c"], index 3 throws and index 1
                // queries "b".
                if (QueryIndex == null || QueryIndex.Count <= 0 || index < 0 || index > QueryIndex.Count - 1)
                {
                    throw new ArgumentOutOfRangeException("index");
                }
                return (T)runQuery(QueryIndex[index]);
            }
        }

        public T this[string data]
        {
            get
            {
                // Bypasses the key list: any string goes to the delegate, whether or not it
                // appears in QueryIndex.
                return (T)runQuery(data);
            }
        }

        public int GetIndex(string data)
        {
            {
                int result = -1;
                // Linear ordinal scan that stops at the first match, so a repeated key yields its
                // lowest position; with ["a","b","b"], "b" gives 1 and "z" gives -1.
                for (int i = 0; i < QueryIndex.Count; i++)
                {
                    if (QueryIndex[i] == data)
                    {
                        result = i;
                        break;
                    }
                }
                return result;
            }
        }
        private QueryArobj runQuery;
    }

    public class SampleEventArgs : EventArgs
    {
        private ISample sample;

        public SampleEventArgs(ISample srcSample, OperateType operateType = OperateType.Default)
        {
            // Rejecting null here lets Identifier and ToString dereference sample without a check.
            if (srcSample == null)
            {
                throw new ArgumentNullException("srcSample");
            }

            sample = srcSample;
            this.operateType = operateType;
        }

        public ISample Sample
        {
            get { return sample; }
        }

        public string Identifier
        {
            get { return sample.Identifier; }
        }

        public OperateType operateType { get; private set; }

        public override string ToString()
        {
            return string.Format(
                CultureInfo.InvariantCulture,
                "SampleEventArgs(Identifier = {0}, OperateType = {1})",
                this.Identifier, this.operateType);
        }
    }
    public class GroupARContainer
    {
        public ARContainer<ISample> Danger { get; set; }

        public ARContainer<ISample> TATAlarm { get; set; }

        public ARContainer<ISample> TATWarning { get; set; }

        public ARContainer<ISample> General { get; set; }
        public ARContainer<ISample> STAT { get; set; }
        public ARContainer<ISample> ASAP { get; set; }
    }
}
