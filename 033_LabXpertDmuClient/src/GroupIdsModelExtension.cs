using System.Collections.Generic;
using System.Windows.Forms;
using Quavito.Hematology.Applications;

namespace LabXpertDmuClient
{
    /// <summary>
    /// The sample sheet's view of the grouped sample ids.
    /// </summary>
    public static class GroupIdsModelExtension
    {
        /// <summary>
        /// All ids in one list, the groups in the priority order of FirstOrDefault (Danger,
        /// TATAlarm, TATWarning, STAT, ASAP, then General). Within each group the ids keep their
        /// order, reversed for a descending sort. Null groups add nothing.
        /// </summary>
        public static List<string> GetOrderList(this GroupIdsModel model, SortOrder order)
        {
            List<string> result = new List<string>();
            foreach (List<string> group in new List<string>[] { model.Danger, model.TATAlarm, model.TATWarning, model.STAT, model.ASAP, model.General })
            {
                if (group == null)
                {
                    continue;
                }
                List<string> ids = new List<string>(group);
                if (order == SortOrder.Descending)
                {
                    ids.Reverse();
                }
                result.AddRange(ids);
            }
            return result;
        }
    }
}
