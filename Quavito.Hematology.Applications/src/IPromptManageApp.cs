/*
 * Lists in-process prompt queries keyed by analyzer identity, plus clearing prompts by id and a
 * total count that takes no analyzer.
 */
namespace Quavito.Hematology.Applications
{
	using System.Collections.Generic;
	using Quavito.Hematology.Applications;

	public interface IPromptManageApp
	{
		bool PollPrompInfo(string analyzerIdenty, string oldVer);

		int GetTodayPrompCount(string analyzerIdenty);

		PromptCollectionModel GetTodayPrompInfos(string analyzerIdenty);

		bool ClearPrompInfo(List<string> promptIds);

		int GetFilterTotalPrompCount();
	}
}
