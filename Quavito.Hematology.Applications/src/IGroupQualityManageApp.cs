/*
 * Lists lab group quality-control queries for in-process callers. Each statistic has a Get form
 * and a Poll form; the Poll form takes the same keys plus an old version string and returns only a
 * bool.
 */
namespace Quavito.Hematology.Applications
{
	using System.Collections.Generic;
	using Quavito.Hematology.Applications;
	using Quavito.Hematology.CommonTypes;

	public interface IGroupQualityManageApp
	{
		bool SetCurrentInstrument(string serial);

		List<GroupInfo> GetLabGroups();

		GroupSdiStatModel GetGroupSdiStat(string lotNo, string groupId);
		bool PollGroupSdiStat(string lotNo, string groupId, string oldVer);

		GroupPiStatModel GetGroupPreciseStat(QCMaterialLevel level, string groupId);
		bool PollGroupPiStat(QCMaterialLevel level, string groupId, string oldVer);
	}
}
