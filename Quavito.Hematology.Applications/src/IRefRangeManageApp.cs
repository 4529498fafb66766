using System.Collections.Generic;
using Quavito.Hematology.CommonTypes;

namespace Quavito.Hematology.Applications
{
    /// <summary>
    /// 参考值管理
    /// </summary>
    public interface IRefRangeManageApp
    {
        /// <summary>
        /// 获取参考值组 
        /// </summary>
        /// <returns>参考值组信息集合</returns>
        List<RefGroupInfo> GetAllRefGroupInfo();
       
        /// <summary>
        /// 设置参考值组
        /// </summary>
        /// <param name="refGroups">参考值组</param>
        bool SetAllRefRangeInfo(RefGroupInfo[] refGroups);

        /// <summary>
        /// 记录用户修改参考值组信息
        /// </summary>
        /// <returns>false表示记录失败</returns>
        bool RecordUserModifyInfo(string modifyRecord);

        /// <summary>
        /// 获取当前参考值组
        /// </summary>
        /// <param name="patientInfo">接收参考值组的相关信息</param>
        /// <returns>参考值组信息</returns>
        RefGroupInfo GetCurrentRefGroup(PatientInfo patientInfo);

        /// <summary>
        /// 获取糖化参考值组
        /// </summary>
        List<RefGroupInfo> GetA1cRefGroups();

        /// <summary>
        /// 更新糖化参考值组
        /// </summary>
        /// <param name="refGroups">参考值</param>
        bool SetA1cRefGroups(RefGroupInfo[] refGroups);
    }
}
