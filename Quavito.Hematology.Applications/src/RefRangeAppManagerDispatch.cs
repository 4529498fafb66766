/*
 * Relays reference-range group requests from a client to that client's IRefRangeManageApp through
 * ClientServiceProvider.Call, passing the client id and a lambda that invokes the matching method.
 * The dispatcher keeps no state. Arguments such as patientInfo or refGroups are captured by the
 * lambdas and passed on unchanged.
 */
using System.ServiceModel;
using System.Collections.Generic;
using Quavito.Hematology.CommonTypes;

namespace Quavito.Hematology.Applications
{
    /// <summary>
    /// 参考值分组计算分配器
    /// </summary>
    [ServiceBehavior(Name = "RefRangeAppManagerDispatchService", Namespace = "http://dispatch.example/", ConcurrencyMode = ConcurrencyMode.Multiple, InstanceContextMode = InstanceContextMode.PerCall)]
    public class RefRangeAppManagerDispatch : IRefRangeAppManagerDispatch
    {
        public List<RefGroupInfo> GetRefGroupInfos(string clientid)
        {
            return ClientServiceProvider.Instance.Call<IRefRangeManageApp, List<RefGroupInfo>>(clientid, s => s.GetAllRefGroupInfo());
        }

        public RefGroupInfo GetCurrentRefGroup(string clientid, PatientInfo patientInfo)
        {
            // The group for patientInfo is chosen by the client's IRefRangeManageApp; nothing is
            // selected here.
            return ClientServiceProvider.Instance.Call<IRefRangeManageApp, RefGroupInfo>(clientid, s => s.GetCurrentRefGroup(patientInfo));
        }

        public bool SetRefRangeInfo(string clientid, RefGroupInfo[] refGroups)
        {
            // Passes false as an extra argument to Call, as SetA1cRefGroups does.
            // RecordUserModifyInfo passes true, and the getters pass none.
            return ClientServiceProvider.Instance.Call<IRefRangeManageApp, bool>(clientid, s => s.SetAllRefRangeInfo(refGroups), false);
        }

        public bool RecordUserModifyInfo(string clientid, string modifyRecord)
        {
            return ClientServiceProvider.Instance.Call<IRefRangeManageApp, bool>(clientid, s => s.RecordUserModifyInfo(modifyRecord), true);
        }

        public List<RefGroupInfo> GetA1cRefGroups(string clientid)
        {
            // A1c groups have their own get and set pair, separate from the groups handled by
            // GetRefGroupInfos and SetRefRangeInfo.
            return ClientServiceProvider.Instance.Call<IRefRangeManageApp, List<RefGroupInfo>>(clientid, s => s.GetA1cRefGroups());
        }

        public bool SetA1cRefGroups(string clientid, RefGroupInfo[] groupInfo)
        {
            return ClientServiceProvider.Instance.Call<IRefRangeManageApp, bool>(clientid, s => s.SetA1cRefGroups(groupInfo), false);
        }
    }
}
