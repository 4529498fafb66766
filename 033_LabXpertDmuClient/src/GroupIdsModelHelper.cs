using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using Quavito.Hematology.Applications;
namespace LabXpertDmuClient
{
    using Quavito.Hematology.LabXpertServices;
    /// <summary>
    /// 分组id帮助类
    /// </summary>
    public class GroupIdsModelHelper
    {
        /// <summary>
        /// Searches only Danger, TATAlarm, TATWarning and General. A null group counts as not
        /// found.
        /// </summary>
        public static bool Contains(GroupIdsModel model,string id)
        {
            if (model.Danger != null && model.Danger.Contains(id))
            {
                return true;
            }
            if (model.TATAlarm != null && model.TATAlarm.Contains(id))
            {
                return true;
            }
            if (model.TATWarning != null && model.TATWarning.Contains(id))
            {
                return true;
            }
            if (model.General != null && model.General.Contains(id))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 重新排序样本id列表
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public static List<string> GetOrderList(GroupIdsModel model,SortOrder order)
        {
            
            // In urgency-first mode the groups always come in the order Danger, TATAlarm,
            // TATWarning, STAT, ASAP, General. Otherwise only General is listed.
            bool isUrgencyFirst = DisplayConfigHelper.Instance.IsUrgencySampleFirst;
            // Descending reverses the IDs inside each group. The order of the groups themselves
            // never changes.
            bool isAscendingOrder = order == SortOrder.Descending;
            
            //排序后，样本顺序
            List<string> res = new List<string>();
            if (isUrgencyFirst)
            {
                if (model.Danger != null)
                {
                    // Enumerable.Reverse yields a new sequence and leaves the model's array
                    // untouched.
                    res.AddRange(isAscendingOrder ? model.Danger.Reverse() : model.Danger);
                }
                if (model.TATAlarm != null)
                {
                    res.AddRange(isAscendingOrder ? model.TATAlarm.Reverse() : model.TATAlarm);
                }
                if (model.TATWarning != null)
                {
                    res.AddRange(isAscendingOrder ? model.TATWarning.Reverse() : model.TATWarning);
                }
                if (model.STAT != null)
                {
                    res.AddRange(isAscendingOrder ? model.STAT.Reverse() : model.STAT);
                }
                if (model.ASAP != null)
                {
                    res.AddRange(isAscendingOrder ? model.ASAP.Reverse() : model.ASAP);
                }
                if (model.General != null)
                {
                    res.AddRange(isAscendingOrder ? model.General.Reverse() : model.General);
                }
            }
            else
            {
                res.AddRange(isAscendingOrder ? model.General.Reverse() : model.General);
            }
            return res;
        }

        /// <summary>
        /// 分组样本id总数
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public static int IdsCount(GroupIdsModel model)
        {
            int res = 0;
            // Counts the same groups, with the same null checks, that GetOrderList emits for the
            // current setting, so the total equals that list's length.
            bool isUrgencyFirst = DisplayConfigHelper.Instance.IsUrgencySampleFirst;
            if (isUrgencyFirst)
            {
                if (model.Danger != null)
                {
                    res+= model.Danger.Length;
                }
                if (model.TATAlarm != null)
                {
                    res += model.TATAlarm.Length;
                }
                if (model.TATWarning != null)
                {
                    res += model.TATWarning.Length;
                }

                if (model.STAT != null)
                {
                    res += model.STAT.Length;
                }
                if (model.ASAP != null)
                {
                    res += model.ASAP.Length;
                }
                if (model.General != null)
                {
                    res += model.General.Length;
                }
            }
            else
            {
                res +=  model.General.Length;
            }

            return res;
        }
    }
}
