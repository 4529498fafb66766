/*
 * Routes group quality-control statistics requests to the caller's IGroupQualityManageApp through
 * ClientServiceProvider.Instance.Call, with false or null as the fallback. The dispatcher is
 * created per call and holds nothing. Any effect of SetCurrentInstrument is therefore kept by the
 * client's app and can only reach later calls made with the same client id.
 */
using Quavito.Hematology.CommonTypes;
using System.Collections.Generic;
using System.ServiceModel;

namespace Quavito.Hematology.Applications
{
    [ServiceBehavior(Name = "GroupQualityManageDispatcher",
                  Namespace = "http://service.example/",
                  ConcurrencyMode = ConcurrencyMode.Multiple,
                  InstanceContextMode = InstanceContextMode.PerCall)]
    public class GroupQualityManageDispatcher : IGroupQualityManageDispatcher
    {
        /// <summary>
        /// The serial goes to the app unchanged, and false is returned if Call falls back.
        /// </summary>
        public bool SetCurrentInstrument(string clientid, string serial)
        {
            return ClientServiceProvider.Instance.Call<IGroupQualityManageApp, bool>(
                clientid,
                s=>s.SetCurrentInstrument(serial),
                false
                );
        }

        public IEnumerable<GroupInfo> GetLabGroups(string clientid)
        {
            return ClientServiceProvider.Instance.Call<IGroupQualityManageApp, IEnumerable<GroupInfo>>(
                clientid,
                s=>s.GetLabGroups(),
                null
                );
        }

        /// <summary>
        /// SDI statistics are keyed by lot number and group id. PollGroupSdiStat takes the same
        /// pair plus oldVer, which is passed through as given.
        /// </summary>
        public GroupSdiStatModel GetGroupSdiStat(string clientid, string lotNo, string groupId)
        {
            return ClientServiceProvider.Instance.Call<IGroupQualityManageApp, GroupSdiStatModel>(
                clientid,
                s=>s.GetGroupSdiStat(lotNo,groupId),
                null
                );
        }

        public bool PollGroupSdiStat(string clientid,string lotNo, string groupId , string oldVer)
        {
            return ClientServiceProvider.Instance.Call<IGroupQualityManageApp, bool>(
                clientid,
                s => s.PollGroupSdiStat(lotNo, groupId, oldVer),
                false
                );
        }

        /// <summary>
        /// Precision statistics are keyed by QC material level and group id instead of a lot
        /// number. PollGroupPiStat repeats that pair together with oldVer.
        /// </summary>
        public GroupPiStatModel GetGroupPreciseStat(string clientid, QCMaterialLevel level, string groupId)
        {
            return ClientServiceProvider.Instance.Call<IGroupQualityManageApp, GroupPiStatModel>(
                clientid,
                s => s.GetGroupPreciseStat(level,groupId),
                null
                );
        }

        public bool PollGroupPiStat(string clientid,QCMaterialLevel level, string groupId, string oldVer)
        {
            return ClientServiceProvider.Instance.Call<IGroupQualityManageApp, bool>(
                clientid,
                s => s.PollGroupPiStat(level, groupId,oldVer),
                false
                );
        }
    }
}
