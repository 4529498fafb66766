/*
 * Lists in-process calls for querying and recording user logs. The long keys returned by
 * QueryIndex have the same type as the id that QueryData takes.
 */
namespace Quavito.Hematology.Applications
{
	using System;
	using System.Collections.Generic;
	using Quavito.Hematology.Applications;
	using Quavito.Hematology.CommonTypes;

	public interface ILogApp
	{
		Dictionary<long, int> QueryIndex(DateTime start, DateTime end);

		UserLogInfo QueryData(long id);

        bool RecordUserLog(UserLogService.LogType logType, string summary, string details);
	}
}
