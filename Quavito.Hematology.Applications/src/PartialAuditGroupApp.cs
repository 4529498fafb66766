/*
 * Groups a sample's partial-audit parameters by series and group, then orders the groups for
 * display. Parameter names are matched against the static string fields of ParaNameWords that
 * carry PartialAuditParamGroupAttribute, whose resource IDs give the localized series and group
 * names. Only names with a matching report-use ParamModel are grouped. Each group records whether
 * all of its parameters carry the Audited flag. Groups are then bucketed by a fixed series order
 * and, when report-order parameters are given, reordered and filtered by them.
 */
using System;
using System.Linq;
using Quavito.Hematology.Utility;
using Quavito.Hematology.CommonTypes;
using System.Collections.Generic;
using System.Reflection;

namespace Quavito.Hematology.Applications
{
    /// <summary>
    /// 部分审核时根据参数获得用于分组依据获得组名（CBC++之类）和参数系列名（白细胞参数之类）
    /// </summary>
    public class PartialAuditGroupApp
    {
        /// <summary>
        /// Fixed output order of the series. These names are resolved once when the type
        /// initializes, while group series names are resolved on each call. A group whose series
        /// text matches none of these entries is left out of the result.
        /// </summary>
        static string[] seriesOrder = new string[]
                                          {
                                              ResManager.GetStrOrId("IDS_ANL_CBC"),
                                              ResManager.GetStrOrId("IDS_PARAMETER_PLT"),
                                              ResManager.GetStrOrId("IDS_ANL_RET"),
                                              ResManager.GetStrOrId("IDS_PARAM_SERIAL_DIFF")
                                          };
        /// <summary>
        /// 获得部分审核参数
        /// </summary>
        /// <param name="parameters">项目id</param>
        /// <param name="paramModels">样本的所有参数集合</param>
        /// <param name="reportOrderParams">报告末尾项目</param>
        public static List<List<SeriesGroupParam>> GetPartialAuditGroupParam(List<string> parameters, List<ParamModel> paramModels, string[] reportOrderParams)
        {
            if (parameters == null || paramModels == null)
            {
                return null;
            }
            List<KeyValuePair<FieldInfo, PartialAuditParamGroupAttribute>> ret = ReflectionHelper.ReadStaticFieldAttributes<PartialAuditParamGroupAttribute>(typeof(ParaNameWords));
            List<SeriesGroupParam> listSeriesGroupName = new List<SeriesGroupParam>();
            string seriesName = string.Empty, groupName = string.Empty;
            foreach (string item in parameters)
            {
                // When no field matches, the default pair has a null Value and the name is
                // skipped.
                var seriesGroupName = ret.FirstOrDefault(p => ((string)p.Key.GetValue(null)).Equals(item));
                if (seriesGroupName.Value != null)
                {
                    ParamModel paramItem = paramModels.Find(p => p.Name.Equals(item) && p.ParamUseType == ParamUseType.RePort);
                    seriesName = ResManager.GetStrOrId(seriesGroupName.Value.SeriesIDS);
                    groupName = ResManager.GetStrOrId(seriesGroupName.Value.GroupIDS);
                    if (null != paramItem)
                    {
                        SeriesGroupParam currentItem = listSeriesGroupName.Find(p => p.SeriesName.Equals(seriesName) && p.GroupName.Equals(groupName));
                        if (currentItem != null)
                        {
                            currentItem.Params.Add(item);
                            // IsAudited is an AND across the group's parameters: a group holding
                            // P1 with the Audited bit and P2 without it ends up false.
                            currentItem.IsAudited = currentItem.IsAudited && ((paramItem.Status & ParamObjectStatus.Audited) == ParamObjectStatus.Audited) ;
                        }
                        else
                        {
                            SeriesGroupParam newItem = new SeriesGroupParam(seriesName, groupName);
                            newItem.Params = new List<string> { item };
                            newItem.IsAudited = ((paramItem.Status & ParamObjectStatus.Audited) == ParamObjectStatus.Audited);
                            listSeriesGroupName.Add(newItem);
                        }
                    }
                    
                }
            }
            if (listSeriesGroupName.Count > 0)
            {
                List<List<SeriesGroupParam>> retList = new List<List<SeriesGroupParam>>();
                // Without a report order, groups keep the order in which their first parameter
                // appeared in parameters.
                bool haveReportOrder = reportOrderParams != null && reportOrderParams.Length > 0;
                foreach (var series in seriesOrder)
                {
                    List<SeriesGroupParam> groupList = listSeriesGroupName.FindAll(p => p.SeriesName.Equals(series));
                    if (groupList.Count > 0)
                    {
                        if (!haveReportOrder)
                        {
                            retList.Add(groupList);
                        }
                        else
                        {
                            List<SeriesGroupParam> orderedGroupList = new List<SeriesGroupParam>();
                            // Groups follow the position of the first report-order parameter they
                            // contain. A group containing none of them is dropped, and a series
                            // whose groups are all dropped still adds an empty list.
                            foreach (var item in reportOrderParams)
                            {
                                var temp = groupList.FirstOrDefault(p => p.Params.Contains(item));
                                if (temp != null && !orderedGroupList.Contains(temp))
                                {
                                    orderedGroupList.Add(temp);
                                }
                            }
                            retList.Add(orderedGroupList);
                        }
                    }
                }
                return retList;
            }
            // Null also when parameters is empty or no name matched a reportable parameter. A
            // non-null result can still be an empty list when no group's series is in seriesOrder.
            return null;
        }

    }
}
