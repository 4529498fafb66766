/*
 * Exposes reference-range data to the view as a singleton with no state of its own. Every member
 * except IsCustomRefGroup forwards straight to the server configuration or reference-range
 * services through ClientServiceOP. UnitSuit calls the server on each read, unlike the cached copy
 * in ParamUnitMannager.
 */
using System.Collections.Generic;
using System.Linq;

using Quavito.Hematology.CommonTypes;
namespace LabXpertDmuClient
{
    using Quavito.Hematology.LabXpertServices;
    /// <summary>
    /// 参考值视图模型类
    /// </summary>
    internal class RefRangeViewModel:IRefRangeViewModel
    {
        static readonly RefRangeViewModel instance=new RefRangeViewModel();

        #region IRefRangeViewModel 成员
        /// <summary>
        /// 参考值视图模型
        /// </summary>
        public static IRefRangeViewModel Instance
        {
            get
            {
                return instance;
            }
        }

        /// <summary>
        /// 参数单位视图模型
        /// </summary>
        public UnitSuitInfo UnitSuit
        {
            get { return ClientServiceOP.Instance.ServerConfigService.GetParamAllUnitSuits(); }
        }

        /// <summary>
        /// 获取参考值信息
        /// </summary>
        /// <returns></returns>
        public List<RefGroupInfo> GetRefRangeInfo()
        {
            // Sorts groups by GroupType in ascending order; OrderBy is stable, so groups that
            // share a type keep the server's order.
            return ClientServiceOP.Instance.RefRangeManagerService.GetRefGroupInfos().OrderBy(i => i.GroupType).ToList();
        }

        /// <summary>
        /// 设置参考值信息
        /// </summary>
        /// <param name="refGroups"></param>
        /// <returns></returns>
        public bool SetRefRangeInfo(List<RefGroupInfo> refGroups)
        {
            // The service takes an array, so the list is copied into one before the call; the
            // result is the service's success flag.
            return ClientServiceOP.Instance.RefRangeManagerService.SetRefRangeInfo(refGroups.ToArray());
        }

        /// <summary>
        /// 记录用户修改信息
        /// </summary>
        /// <param name="modifyRecord"></param>
        /// <returns></returns>
        public bool RecordUserModifyInfo(string modifyRecord)
        {
            return ClientServiceOP.Instance.RefRangeManagerService.RecordUserModifyInfo(modifyRecord);
        }

        /// <summary>
        /// 根据参考组对象判断该参考组是否是自定义的
        /// </summary>
        /// <param name="refGrpInfo"></param>
        /// <returns></returns>
        public bool IsCustomRefGroup(RefGroupInfo refGrpInfo)
        {
            // Only the built-in group types Man, Woman, Child and Baby count as not custom; any
            // other GroupType value returns true.
            if (refGrpInfo.GroupType == RefGroupType.Man
                || refGrpInfo.GroupType == RefGroupType.Woman
                || refGrpInfo.GroupType == RefGroupType.Child
                || refGrpInfo.GroupType == RefGroupType.Baby
                || refGrpInfo.GroupType == RefGroupType.Baby)
            {
                return false;
            }
            return true;
        }

        #endregion
    }
}
