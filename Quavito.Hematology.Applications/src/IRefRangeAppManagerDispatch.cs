/*
 * Exposes reference-range group operations to remote clients as a WCF contract, including a
 * separate get and set pair for A1c groups. Each operation takes clientid first and corresponds to
 * a member of IRefRangeManageApp, where GetRefGroupInfos and SetRefRangeInfo correspond to
 * GetAllRefGroupInfo and SetAllRefRangeInfo.
 */
using System.Collections.Generic;
using System.ServiceModel;
using Quavito.Hematology.CommonTypes;
using Quavito.Hematology.Repositories;
using Quavito.Hematology.Applications;

namespace Quavito.Hematology.Applications
{
    [ServiceContract(Name = "RefRangeAppManagerDispatchService", Namespace = "http://hemalab.example/")]
    public interface IRefRangeAppManagerDispatch
    {
        [OperationContract]
        List<RefGroupInfo> GetRefGroupInfos(string clientid);

        [OperationContract]
        RefGroupInfo GetCurrentRefGroup(string clientid, PatientInfo patientInfo);

        /// <summary>
        /// Takes an array of groups in one call, as SetAllRefRangeInfo does, and reports the result
        /// only as a bool.
        /// </summary>
        [OperationContract]
        bool SetRefRangeInfo(string clientid, RefGroupInfo[] refGroups);

        [OperationContract]
        bool RecordUserModifyInfo(string clientid, string modifyRecord);

        /// <summary>
        /// 获取糖化参考值组
        /// </summary>
        [OperationContract]
        List<RefGroupInfo> GetA1cRefGroups(string clientid);

        /// <summary>
        /// 更新糖化参考值组
        /// </summary>
        /// <param name="refGroups">参考值</param>
        [OperationContract]
        bool SetA1cRefGroups(string clientid, RefGroupInfo[] refGroups);
    }
}
