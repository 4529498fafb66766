/*
 * Orders and counts the sample ids held in a GroupIdsModel, whose lists split samples into Danger,
 * TATAlarm, TATWarning, STAT, ASAP and General groups. When the display setting puts urgent
 * samples first, GetOrderList joins the groups in that fixed priority order and IdsCount adds up
 * the same lists. The count therefore matches the length of the ordered list. With the setting
 * off, both use General alone. Contains checks whether an id is in some of the groups.
 */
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
    public static class GroupIdsModelHelper
    {
        /// <summary>
        /// Searches Danger, TATAlarm, TATWarning and General in turn and returns at the first hit.
        /// Null lists are skipped, and STAT and ASAP are not searched.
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
        public static List<string> GetOrderList(this GroupIdsModel model,SortOrder order)
        {
            
            // The setting is read on each call, so a change takes effect at the next ordering.
            bool isUrgencyFirst = DisplayConfigHelper.Instance.IsUrgencySampleFirst;
            // This is true for Descending. Each group is then reversed on its own while the group
            // order stays fixed: Danger [a,b] and General [c,d,e] give [b,a,e,d,c].
            bool isAscendingOrder = order == SortOrder.Descending;
            
            //排序后，样本顺序
            List<string> res = new List<string>();
            if (isUrgencyFirst)
            {
                // Null groups are skipped, so a missing list adds nothing to the result.
                if (model.Danger != null)
                {
                    // Enumerable.Reverse yields a new sequence and leaves the model's list
                    // untouched.
                    res.AddRange(isAscendingOrder ? Enumerable.Reverse(model.Danger) : model.Danger);
                }
                if (model.TATAlarm != null)
                {
                    res.AddRange(isAscendingOrder ? Enumerable.Reverse(model.TATAlarm) : model.TATAlarm);
                }
                if (model.TATWarning != null)
                {
                    res.AddRange(isAscendingOrder ? Enumerable.Reverse(model.TATWarning) : model.TATWarning);
                }
                if (model.STAT != null)
                {
                    res.AddRange(isAscendingOrder ? Enumerable.Reverse(model.STAT) : model.STAT);
                }
                if (model.ASAP != null)
                {
                    res.AddRange(isAscendingOrder ? Enumerable.Reverse(model.ASAP) : model.ASAP);
                }
                if (model.General != null)
                {
                    res.AddRange(isAscendingOrder ? Enumerable.Reverse(model.General) : model.General);
                }
            }
            else
            {
                // With urgency-first off, only General is listed and the other groups are left
                // out.
                res.AddRange(isAscendingOrder ? Enumerable.Reverse(model.General) : model.General);
            }
            return res;
        }

        /// <summary>
        /// 分组样本id总数
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public static int IdsCount(this GroupIdsModel model)
        {
            int res = 0;
            // Must follow the same setting as GetOrderList so the total agrees with the length of
            // its result.
            bool isUrgencyFirst = DisplayConfigHelper.Instance.IsUrgencySampleFirst;
            if (isUrgencyFirst)
            {
                if (model.Danger != null)
                {
                    res+= model.Danger.Count;
                }
                if (model.TATAlarm != null)
                {
                    res += model.TATAlarm.Count;
                }
                if (model.TATWarning != null)
                {
                    res += model.TATWarning.Count;
                }

                if (model.STAT != null)
                {
                    res += model.STAT.Count;
                }
                if (model.ASAP != null)
                {
                    res += model.ASAP.Count;
                }
                if (model.General != null)
                {
                    res += model.General.Count;
                }
            }
            else
            {
                res +=  model.General.Count;
            }

            return res;
        }
    }
}
