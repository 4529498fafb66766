/*
 * Lists in-process calls that poll and fetch the invalid sample ID modification histories for one
 * analyzer; the poll call also takes a version string.
 */
namespace Quavito.Hematology.Applications
{
	using Quavito.Hematology.Applications;
	using Quavito.Hematology.CommonTypes;

	public interface IOperateHistoriesManageApp
	{
		bool PollModifyInvalidSampleIDHistories(string analyzerID, string version);

		ModifyInvalidSampleIDHistoriesModel GetModifyInvalidSampleIDHistories(string analyzerID);
	}
}
