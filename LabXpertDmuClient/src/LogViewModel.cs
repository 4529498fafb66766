/*
 * Backs a log view. Update fetches an id-to-type index for a day range from the log service, and
 * GetIndex filters those ids by type. GetData fetches a record's full details on first request,
 * caches it by id in buff, and returns one column of it.
 */
using System;
using System.Collections.Generic;
using System.Linq;


using Quavito.Hematology.CommonTypes;
namespace LabXpertDmuClient
{
    using Quavito.Hematology.LabXpertServices;
    public class LogViewModel : ILogViewModel
    {
        //Update完成后只能访问indexs与buff中的数据
        //直至下一次Update前不能修改

        private Dictionary<long, int> indexs = new Dictionary<long, int>();
        private Dictionary<long, UserLogInfo> buff = new Dictionary<long, UserLogInfo>();
        public bool Update(DateTime start, DateTime end)
        {
            // The range covers whole days: the start is cut back to midnight, and an end of 14:30
            // on some day becomes 23:59:59.999 of that same day.
            var result = ClientServiceOP.Instance.LogService.QueryIndex(start.Date, end.Date.AddDays(1).AddMilliseconds(-1));
            // A failed query leaves an empty index and returns false; records already cached in
            // buff are kept across Update calls.
            indexs = result ?? new Dictionary<long, int>();
            return result != null;
        }
        public List<long> GetIndex(LogType type)
        {
            if (type == LogType.None)
            {
                // None means no filter, so every indexed id is returned.
                return indexs.Keys.ToList();
            }
            return indexs.Where(p => p.Value == (int)type).Select(k => k.Key).ToList();
        }
        public object GetData(long id, LogColumn column)
        {
            if (!buff.ContainsKey(id))
            {
                UserLogInfo info = ClientServiceOP.Instance.LogService.QueryData(id);
                if (info != null)
                {
                    buff.Add(id, info);
                }
                else
                {
                    // A missing record is not cached, so a later call for the same id asks the
                    // service again.
                    return null;
                }
            }

            return GetDataFromUserLogInfo(buff[id], column);
        }

        ///////////////////////////////////////////////////////////////
        //以下为对每列的访问细节，在访问时按列定义取到日志某属性的方式
        private static object GetDataFromUserLogInfo(UserLogInfo info, LogColumn column)
        {
            if (info == null)
            {
                return null;
            }
            switch (column)
            {
                case LogColumn.ID:
                    return info.Id;
                case LogColumn.RecordTime:
                    return info.RecordTime;
                case LogColumn.Summary:
                    return info.Summary;
                case LogColumn.Detail:
                    return info.Detail;
                case LogColumn.Operator:
                    return info.OptName;
                default:
                    // Any column without a case here throws rather than returning null.
                    throw new ArgumentOutOfRangeException("column");
            }
        }
    }
}
