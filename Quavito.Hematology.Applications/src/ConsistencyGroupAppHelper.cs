/*
 * Static helper between consistency group models and the group repository: it queries, adds,
 * updates and deletes groups, and it converts between the model's IVD DTOs and the group's IVD
 * entries. Each public data method fetches its own repository from RepositoryFactory using the
 * IConsistencyGroup type. Each one returns early with null or false on bad input or a missing
 * repository. Each one then writes a trace entry in its finally block when the operation did not
 * succeed. GetGroupUpdateDetails builds a readable summary of a new group, or of what changed in
 * an edited group, for RecordConsistencyGroupLog to write to the user log. No state is kept
 * between calls.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Linq;
using System.Linq.Expressions;
using Quavito.Hematology.CommonTypes;
using Quavito.Hematology.CoreDomains;
using Quavito.Hematology.Utility;
using Quavito.Hematology.Logger;
using Quavito.Hematology.UserLogService;

namespace Quavito.Hematology.Applications
{
    internal static class ConsistencyGroupAppHelper
    {
        /// <summary>
        /// Returns null for an empty identifier, a missing repository or a query with no match, and
        /// the finally block logs the inputs in each of those cases.
        /// </summary>
        public static IConsistencyGroup QueryConsistencyGroup(string identifier)
        {
            IConsistencyGroupRepository reps = null;
            IConsistencyGroup group = null;
            // isSuccess is still false on every early return and if Query throws, so the finally
            // block logs those paths as well.
            bool isSuccess = false;

            try
            {
                if (string.IsNullOrEmpty(identifier))
                {
                    return null;
                }

                reps = (IConsistencyGroupRepository)RepositoryFactory.GetRepository(typeof(IConsistencyGroup));
                if (reps == null)
                {
                    return null;
                }
                group = reps.Query(identifier);

                // A null result from the repository counts as a failure so that it gets logged,
                // even though the method still returns it normally.
                isSuccess = null != group;
                return group;
            }
            finally 
            {
                if (!isSuccess)
                {
                    GenericLogger<TraceLogger>.RecordInfo("ConsistencyGroupAppHelper.QueryConsistencyGroup:fail, identifier is {0}, reps is {1}, group is {2}, isSuccess is {3}.", identifier, reps, group, isSuccess);
                }
            }
        }

         /// <summary>
         /// Builds a new group from the model through ConsistencyGroupFactory and persists it with
         /// the repository's Add. It returns false for a null model, a missing repository, a null
         /// group from the factory, or a failed Add.
         /// </summary>
         public static bool AddNewGroup(ConsistencyGroupModel  groupModel)
         {
             IConsistencyGroupRepository reps = null;
             bool isSuccess = false;

             try
             {
                 if (groupModel == null)
                 {
                     return false;
                 }
                
                 reps = (IConsistencyGroupRepository)RepositoryFactory.GetRepository(typeof(IConsistencyGroup));
                 if (reps == null)
                 {
                     return false;
                 }

                 // Null DTO entries are dropped and only the serial number and target flag are
                 // carried over; a null Ivds list yields an empty list, not null.
                 List<ConsistencyGroupIVDInfo> comfirmedVdInfos = ModelIVDInfoDto2GroupIVDInfo(groupModel.Ivds);

                 IConsistencyGroup group = ConsistencyGroupFactory.Instance.Create(groupModel.GroupName, groupModel.TargetValType,
                 comfirmedVdInfos, groupModel.ConsistencyGroupSampleInfoSet, groupModel.ConsistencyGroupRackOrderSet, 
                 groupModel.ConsistencyGroupInControlParamRangeSet);

                 // The factory can return null, which is treated as a failure before anything
                 // reaches the repository.
                 if (group == null)
                 {
                     return false;
                 }

                 isSuccess = reps.Add(group);
                 return isSuccess;
             }
             finally
             {
                 // The condition passed is !isSuccess, so the entry is tied to failure in the same
                 // way as the explicit if in QueryConsistencyGroup.
                 GenericLogger<TraceLogger>.RecordInfoIf(!isSuccess, "ConsistencyGroupAppHelper.CreateNewGroup:fail, groupModel is {0}, reps is {1}, isSuccess is {2}.", groupModel, reps, isSuccess);
             }
         }

        /// <summary>
        /// 记录质控组管理的日志
        /// </summary>
        /// <param name="detail">详细信息</param>
        /// <param name="context">操作上下文信息</param>
        public static void RecordConsistencyGroupLog(string detail, ClientServiceProviderContextBase context)
        {
            // The operator string and the access level are both derived from the context, so
            // without one nothing is recorded.
            if (context == null)
            {
                return;
            }

            // The entry is written as LogType.OtherLog with the consistency title resource as its
            // heading and the caller's detail text as its body.
            UserLogger.RecordEvent(string.Empty,
            LogHelper.GetOperatorStr(context), LogType.OtherLog, ResManager.GetStrOrId("IDS_CONSISTENCY_TITLE"), detail, LogHelper.GetAccessLevel(context));
        }

        /// <summary>
        /// Applies the model onto the existing group through ConsistencyGroupService, then persists
        /// it with the repository's Update using ConsistencyOperateType.Default.
        /// </summary>
        public static bool UpdateConsistencyGroupByModel(ConsistencyGroupModel groupModel, IConsistencyGroup group)
        {
            IConsistencyGroupRepository reps = null;
            bool isSuccess = false;

            try
            {
                if (group== null)
                {
                    return false;
                }

                reps = (IConsistencyGroupRepository)RepositoryFactory.GetRepository(typeof(IConsistencyGroup));
                if (reps == null)
                {
                    return false;
                }

                List<ConsistencyGroupIVDInfo> comfirmedVdInfos = ModelIVDInfoDto2GroupIVDInfo(groupModel.Ivds);

                // Update is only called after the service reports success; a false result returns
                // before anything is persisted.
                if (!ConsistencyGroupService.Instance.UpdateConsistencyGroupByModel(groupModel, group, comfirmedVdInfos))
                {
                    return false;
                }

                isSuccess = reps.Update(group, ConsistencyOperateType.Default);

                return isSuccess;
            }
            finally 
            {
                GenericLogger<TraceLogger>.RecordInfoIf(!isSuccess, "ConsistencyGroupAppHelper.UpdateConsistencyGroupByModel:fail, group is {0}, reps is {1}, isSuccess is {2}.", group, reps, isSuccess);
            }
        }

        public static bool DeleteGroup(IConsistencyGroup group)
        {
            IConsistencyGroupRepository reps = null;
            // deleteRes always equals isSuccess on return, and it is the value printed in the
            // failure entry.
            bool deleteRes = false;
            bool isSuccess = false;

            try
            {
                reps = (IConsistencyGroupRepository)RepositoryFactory.GetRepository(typeof(IConsistencyGroup));
                // The repository is fetched before the null check on group, so a null group still
                // leaves reps set for the log entry.
                if (group == null || reps == null)
                {
                    return false;
                }

                deleteRes = reps.Delete(group);
                isSuccess = deleteRes;
                return isSuccess;
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfoIf(!isSuccess, "ConsistencyGroupAppHelper.DeleteGroup:fail, group is {0}, reps is {1}, deleteRes is {2}.", group, reps, deleteRes);
            }
        }
        
        /// <summary>
        /// Returns an empty string for an edit without a previous group. Otherwise every section is
        /// written for a new group, while for an edit a section is written only when it differs
        /// from beforGroup.
        /// </summary>
        public static string GetGroupUpdateDetails(ConsistencyGroupModel updatedModel, IConsistencyGroup beforGroup, bool isNewAddGroup)
        {
            if (!isNewAddGroup && beforGroup == null)
            {
                return string.Empty;
            }

            //名称：一致性质控组——血细胞
            StringBuilder details = new StringBuilder();
            // A new group and an edited group get different header resources, but both headers are
            // followed by the updated name.
            if (isNewAddGroup)
            {
                details.Append(ResManager.GetStrOrId("IDS_CONSISTENCY_NEW_GROUP")+ResManager.GetStrOrId("IDS_COLON"))
                    .Append(updatedModel.GroupName).Append("; ");
            }
            else
            {
                details.Append( ResManager.GetStrOrId("IDS_QC_HCP_SELECT_GRAPH") +ResManager.GetStrOrId("IDS_COLON"))
                    .Append(updatedModel.GroupName).Append("; ");
            }

            //目标值类型
            if ((isNewAddGroup && updatedModel.TargetValType == TargetValueType.IvdsMeanValue )
                || (beforGroup != null && beforGroup.TargetValueType != updatedModel.TargetValType 
                && updatedModel.TargetValType == TargetValueType.IvdsMeanValue) )
            {
                // Written only when the target type is IvdsMeanValue and the group is new or the
                // type has changed; changing away from the mean adds no line.
                details.Append(ResManager.GetStrOrId("IDS_CONSISTENCY_MEAN_AS_TARGET")).Append("; ");
            }
            
            //一致性质控组分析仪
            List<ConsistencyGroupIVDInfo> comfirmedVdInfos = ModelIVDInfoDto2GroupIVDInfo(updatedModel.Ivds);

            // The stored IVD entries are compared with the converted model entries, so both sides
            // hold only serial numbers and target flags.
            if (isNewAddGroup
                || (beforGroup != null &&
                !CollectionAdditory.OrderEqualsIncludingNull(beforGroup.GroupIvdInfos, comfirmedVdInfos)))
            {
                //拼 "仪器：xxx, yyy(仪器作为靶仪器), sdfs"
                details.Append(System.Environment.NewLine);
                details.Append(ResManager.GetStrOrId("IDS_CONSISTENCY_INSTRUMENT")+ ResManager.GetStrOrId("IDS_COLON"));
                List<string> strList = new List<string>();
                foreach (ConsistencyGroupIVDInfo ivdItem in comfirmedVdInfos)
                {
                    // For example, instruments A (target) and B produce "A(<as-target
                    // text>)<comma>B; ", with display names looked up by serial number.
                    if (ivdItem.IsTargetIvd)
                    {
                        strList.Add(string.Format("{0}({1})",
                            ApplicationsHelper.GetInstrumentName(ivdItem.SerialNo), ResManager.GetStrOrId("IDS_CONSISTENCY_AS_TARGETIVD")));
                    }
                    else
                    {
                        strList.Add(ApplicationsHelper.GetInstrumentName(ivdItem.SerialNo));
                    }
                }
                details.Append(string.Join((ResManager.GetStrOrId("IDS_COMMA")), strList)).Append("; ");
            }

            //样本Tab 
            if (isNewAddGroup
                || (beforGroup != null &&
                !CollectionAdditory.OrderEqualsIncludingNull(updatedModel.
                ConsistencyGroupSampleInfoSet, beforGroup.GroupSampleInfos)))
            {
                details.Append(System.Environment.NewLine);
                details.Append(ResManager.GetStrOrId("IDS_CONSISTENCY_SET_SAMPLE")+ResManager.GetStrOrId("IDS_COLON"));
                // Every sample is written as "SampleID, mode text;" with no separator between
                // entries, and the full updated set is written, not just the changed items.
                foreach (ConsistencyGroupSampleInfo sample in updatedModel.ConsistencyGroupSampleInfoSet)
                {
                    details.Append(string.Format("{0}, {1};", sample.SampleID, AnalyzeModeWords.GetText(sample.AnalyzeMode)));
                }
            }

            if (isNewAddGroup
                || (beforGroup != null &&
                !CollectionAdditory.OrderEqualsIncludingNull(updatedModel.ConsistencyGroupInControlParamRangeSet, 
                beforGroup.GroupInControlParams)))
            {
                details.Append(System.Environment.NewLine);
                details.Append(ResManager.GetStrOrId("IDS_CONSISTENCY_INCONTROL_RULE") + ResManager.GetStrOrId("IDS_COLON"));
                foreach (ConsistencyGroupInControlParamRange paramItem in updatedModel.ConsistencyGroupInControlParamRangeSet)
                {
                    // A parameter name found in ParamIdsMap is replaced by its resource ID;
                    // otherwise the raw name itself is passed to GetStrOrId.
                    string paramShowItem = ResManager.GetStrOrId(
                        ParaNameWords.ParamIdsMap.ContainsKey(paramItem.ParamName) ?
                        ParaNameWords.ParamIdsMap[paramItem.ParamName] : paramItem.ParamName);

                    details.Append(paramShowItem + ResManager.GetStrOrId("IDS_COLON"));
                    foreach (ConsistencyInControlParamRangeSection section in paramItem.ParamRangeSections)
                    {
                        // A section with Low 10, Upper 20, OffsetValue 5 and PercentVal produces
                        // "10, 20, 5, <percent text>; ".
                        string info = string.Format("{0}, {1}, {2}, {3}; ",
                       section.Low, section.Upper, section.OffsetValue, OffsetTypeEnum2String(section.OffsetValType));

                        details.Append(info);
                    }
                }
            }

            return details.ToString();
        }

        /// <summary>
        /// Only PercentVal and AbsoluteVal have resource text; any other value maps to an empty
        /// string.
        /// </summary>
        public static string OffsetTypeEnum2String(OffsetType type)
        {
            if (type == OffsetType.PercentVal)
            {
                return ResManager.GetStrOrId("IDS_CONSISTENCY_OFFSETTYPE_PERCENT");
            }
            else if (type == OffsetType.AbsoluteVal)
            {
                return ResManager.GetStrOrId("IDS_CONSISTENCY_OFFSETTYPE_ABSOLUTE");
            }
            return string.Empty;
        }

        /// <summary>
        /// A null group yields a new model with its constructor defaults rather than null, so
        /// callers can bind to it without a null check.
        /// </summary>
        public static ConsistencyGroupModel ConsistencyGroups2GroupModel(IConsistencyGroup group)
        {
            ConsistencyGroupModel dto = new ConsistencyGroupModel();
            if (group == null)
            {
                return dto;
            }

            dto.GroupIdentifier = group.Identifier;
            dto.GroupName = group.GroupName;
            dto.TargetValType = group.TargetValueType;
            dto.ConsistencyGroupInControlParamRangeSet = group.GroupInControlParams;
            dto.ConsistencyGroupSampleInfoSet = group.GroupSampleInfos;
            dto.ConsistencyGroupRackOrderSet = group.GroupRackOrders;
            // The IVD list is rebuilt through GroupInfos2ModelIvdDtos so that each entry also gets
            // its instrument type from the active analyzers.
            dto.Ivds = GroupInfos2ModelIvdDtos(group);
            return dto;
        }

        /// <summary>
        /// Null group entries are skipped. A null group returns an empty list.
        /// </summary>
        public static List<ConsistencyGroupIVDInfoDto> GroupInfos2ModelIvdDtos(IConsistencyGroup group)
        {
            List<ConsistencyGroupIVDInfoDto> returnDto = new List<ConsistencyGroupIVDInfoDto>();
            if (group == null)
            {
                return returnDto;
            }
            List<IAnalyzer> analysersSet = AnalyzerActivateService.Instance.Analyzers;
            // The lookup set is built once, before the loop, and shared by every
            // GetIvdIInstrumentType call.
            List<IVDInfo> consistencyAnalyzersIvdsSet = ConsistencyGroupService.Instance.GetConsistencyAnalyzersIvdsSet(analysersSet);

            foreach (ConsistencyGroupIVDInfo ivdInfoItem in group.GroupIvdInfos)
            {
                if (null != ivdInfoItem)
                {
                    ConsistencyGroupIVDInfoDto modelItem = new ConsistencyGroupIVDInfoDto();
                    modelItem.SerialNo = ivdInfoItem.SerialNo;
                    modelItem.InstrumentType = GetIvdIInstrumentType(ivdInfoItem, consistencyAnalyzersIvdsSet);
                    modelItem.IsTargetIvd = ivdInfoItem.IsTargetIvd;
                    returnDto.Add(modelItem);
                }
            }

            return returnDto;

        }

        /// <summary>
        /// Linear search by serial number, where the first match wins. It returns
        /// InstrumentType.None for null inputs or when no analyzer has the serial.
        /// </summary>
        public static InstrumentType GetIvdIInstrumentType(ConsistencyGroupIVDInfo ivd,List<IVDInfo> consistencyAnalyzersIvdsSet )
        {
            if (null == ivd || consistencyAnalyzersIvdsSet == null)
            {
                return InstrumentType.None;
            }
            InstrumentType findedType = InstrumentType.None;

            foreach (IVDInfo ivdItem in consistencyAnalyzersIvdsSet)
            {
                if (ivdItem.SerialNo == ivd.SerialNo)
                {
                    findedType = ivdItem.InstrumentType;
                    break;
                }
            }
            return findedType;
        }

        /// <summary>
        /// Only the serial number and the target flag are carried over, so the DTO's instrument
        /// type is not stored in the group entries.
        /// </summary>
        public static List<ConsistencyGroupIVDInfo> ModelIVDInfoDto2GroupIVDInfo
            (List<ConsistencyGroupIVDInfoDto> modelIvdDtos)
        {
            List<ConsistencyGroupIVDInfo> groupInfos = new List<ConsistencyGroupIVDInfo>();
            if (modelIvdDtos == null)
            {
                return groupInfos;
            }

            foreach (ConsistencyGroupIVDInfoDto modelItem in modelIvdDtos)
            {
                if (null != modelItem)
                {
                    ConsistencyGroupIVDInfo infoItem = new ConsistencyGroupIVDInfo();
                    infoItem.SerialNo = modelItem.SerialNo;
                    infoItem.IsTargetIvd = modelItem.IsTargetIvd;
                    groupInfos.Add(infoItem);
                }
            }

            return groupInfos;
        }
    }
}
