/*
 * Persists OperateHistory records to the OperateHistory table, keyed by a string Identifier, with
 * an LRU BufferPool for lookups by identifier. Add inserts a row, caches the object and raises
 * OperateHistoryAdded. Query(WorkDay) reads only identifiers and hands them to an ARContainer
 * together with the private Query(object) as a delegate; Query(string) goes through the cache.
 * RemoveOutOfDateHistories deletes rows outside a work-day window. Each method times itself and
 * writes a trace line when it failed or took at least LongOptTimeThreshold ms.
 */
using System;
using System.Data;
using System.Data.Common;
using Quavito.Hematology.CoreDomains;
using Quavito.Hematology.CommonTypes;
using Quavito.Hematology.DataBaseService;
using Quavito.Hematology.Logger;
using Quavito.Hematology.Utility;
using System.Linq;

namespace Quavito.Hematology.Repositories
{
	internal class OperateHistoryRepository : ARBaseRepository<IOperateHistory, DiffBase>,
											  IOperateHistoryRepository
	{
		private const string TableName = "OperateHistory";

		private const string IdentifierColumn = "Identifier";

		private const string TimeColumn = "Time";

		public OperateHistoryRepository(int cacheSize, string conStr, string dataPath)
			: base(conStr, dataPath)
		{
			// Filled by Add through AddObject and read by Query(string) through GetObject.
			BufferPool = new LruCache(cacheSize, cacheSize);
		}

		#region IOperateHistoryRepository

		/// <summary>
		/// Raised only after the insert succeeded and the object was cached.
		/// </summary>
		public event EventHandler<OperateHistoryEventArgs> OperateHistoryAdded;

		/// <summary>
		/// Accepts only the concrete OperateHistory; null or any other implementation throws
		/// ArgumentNullException. Parameters come from the history and its
		/// ModifyInvalidSampleIDInfo, with the identifier added explicitly. A false insert returns
		/// false with no caching and no event.
		/// </summary>
		public bool Add(IOperateHistory history)
		{
			var realHistory = history as OperateHistory;
			if (realHistory == null)
			{
				throw new ArgumentNullException("history");
			}

			var sw = new System.Diagnostics.Stopwatch();
			var insertRes = false;
			var isSuccess = false;
			try
			{
				sw.Start();
				var paraDic = GetUpdateParameters(TableName, realHistory, realHistory.ModifyInvalidSampleIDInfo);
				paraDic.Add(IdentifierColumn, DataAccess.CreateParameter("@Identifier", DbType.String, realHistory.Identifier));

				insertRes = DBOptService.SingleInsert(ConStr, paraDic, TableName);
				if (insertRes == false)
				{
					return false;
				}

				// Caching follows the insert, so a failed insert leaves the cache unchanged.
				BufferPool.AddObject(history.Identifier, history);
				DelegateHelper.RaiseEvent(OperateHistoryAdded, this, new OperateHistoryEventArgs(history));
				// Set before returning so the finally block can tell success from failure.
				isSuccess = true;
				return isSuccess;
			}
			catch (Exception e)
			{
				GenericLogger<ExceptionLogger>.RecordInfo(e);
				if (ExceptionHelper.IsCritialException(e))
				{
					throw;
				}
				return false;
			}
			finally
			{
				sw.Stop();
				var needRecord = sw.ElapsedMilliseconds >= LongOptTimeThreshold;
				GenericLogger<TraceLogger>.RecordInfoIf(isSuccess == false || needRecord,
														"OperateHistoryRepository.Add:fail or unexpected, history is {0}, sw.ElapsedMilliseconds is {1}, insertRes is {2}, isSuccess is {3}.",
														history, sw.ElapsedMilliseconds, insertRes, isSuccess);
			}
		}
		#endregion

		#region override ARBaseRepository
		/// <summary>
		/// Throws on a null or empty identifier; otherwise asks BufferPool.GetObject for the
		/// object, passing the Query method group.
		/// </summary>
		public IOperateHistory Query(string identifier)
		{
			if (string.IsNullOrEmpty(identifier))
			{
				throw new ArgumentNullException("identifier");
			}

			return BufferPool.GetObject(identifier, Query) as IOperateHistory;
		}

		/// <summary>
		/// Selects the Identifier of rows whose Time lies strictly between StartTime and EndTime,
		/// so rows exactly on either bound are left out. Returns null when the table is null or
		/// after a non-critical exception.
		/// </summary>
		public ARContainer<IOperateHistory> Query(WorkDay workDay)
		{
			if (workDay == null)
			{
				throw new ArgumentNullException("workDay");
			}

			var sw = new System.Diagnostics.Stopwatch();
			DataTable queryTable = null;
			var isSuccess = false;
			try
			{
				sw.Start();
				var selectStce = new QuerySentence(IdentifierColumn, TableName);
				var queryTimeRangeConditionOne = selectStce.AddCondition(LogicOptType.And, DBCompareOpt.BiggerThan,
					new DBFieldInfo { Table = TableName, Column = TimeColumn, DataType = DbType.DateTime },
					workDay.StartTime);
				var queryTimeRangeConditionTwo = selectStce.AddCondition(LogicOptType.And, DBCompareOpt.LessThan,
					new DBFieldInfo { Table = TableName, Column = TimeColumn, DataType = DbType.DateTime },
					workDay.EndTime);
				queryTable = DBOptService.SingleFind(ConStr, selectStce, new DbParameter[] { queryTimeRangeConditionOne, queryTimeRangeConditionTwo });

				if (queryTable == null)
				{
					return null;
				}
				// A cast from DBNull to string throws InvalidCastException, which the catch turns
				// into null unless critical.
				var allDataRows = queryTable.Select();

				// 此方法只查询了 ID
				var allIds = allDataRows.Select(r => (string)r[IdentifierColumn]).ToList();

				isSuccess = true;

				return new ARContainer<IOperateHistory>(allIds,
										   new QueryArobj(Query));
			}
			catch (Exception e)
			{
				GenericLogger<ExceptionLogger>.RecordInfo(e);
				if (ExceptionHelper.IsCritialException(e))
				{
					throw;
				}
				return null;
			}
			finally
			{
				sw.Stop();
				var needRecord = sw.ElapsedMilliseconds >= LongOptTimeThreshold;
				GenericLogger<TraceLogger>.RecordInfoIf(isSuccess == false || needRecord,
								   "OperateHistoryRepository.Query:fail or unexpected, workDay is {0}, sw.ElapsedMilliseconds is {1}, table is {2}, isSuccess is {3}.",
								   workDay, sw.ElapsedMilliseconds, queryTable, isSuccess);
			}
		}

		/// <summary>
		/// Deletes rows with Time before StartTime or after EndTime; rows exactly on a bound are
		/// kept. Returns true whenever SingleDelete does not throw, and deleteRes only goes into
		/// the trace message.
		/// </summary>
		public bool RemoveOutOfDateHistories(WorkDay workDay)
		{
			if (workDay == null)
			{
				throw new ArgumentNullException("workDay");
			}

			var sw = new System.Diagnostics.Stopwatch();
			var deleteRes = false;
			var isSuccess = false;
			try
			{
				sw.Start();
				var queryStce = new QuerySentence();
				// Both conditions use Or, so a row matching either side of the window is deleted.
				deleteRes = DBOptService.SingleDelete(ConStr, queryStce, TableName, new DbParameter[]
                    {
                        queryStce.AddCondition(LogicOptType.Or, DBCompareOpt.LessThan,
                            new DBFieldInfo { Table = TableName, Column = TimeColumn, DataType = DbType.DateTime },
                            workDay.StartTime),
                        queryStce.AddCondition(LogicOptType.Or, DBCompareOpt.BiggerThan,
                            new DBFieldInfo { Table = TableName, Column = TimeColumn, DataType = DbType.DateTime },
                            workDay.EndTime)
                    });
				isSuccess = true;
				return true;
			}
			catch (Exception e)
			{
				GenericLogger<ExceptionLogger>.RecordInfo(e);
				if (ExceptionHelper.IsCritialException(e))
				{
					throw;
				}
				return false;
			}
			finally
			{
				sw.Stop();
				var needRecord = sw.ElapsedMilliseconds >= LongOptTimeThreshold;
				GenericLogger<TraceLogger>.RecordInfoIf(isSuccess == false || needRecord,
										   "OperateHistory.RemoveOutOfDateHistories:fail or unexpected, workDay is {0}, sw.ElapsedMilliseconds is {1}, deleteRes is {2}, isSuccess is {3}.",
										   workDay, sw.ElapsedMilliseconds, deleteRes, isSuccess);
			}
		}

		/// <summary>
		/// Loads one record by identifier with every column. It returns null for a null table or
		/// any row count other than one, so a duplicate identifier also yields null. The same row
		/// fills both the OperateHistory and its ModifyInvalidSampleIDHistoryInfo.
		/// </summary>
		private IOperateHistory Query(object id)
		{
			var sw = new System.Diagnostics.Stopwatch();
			DataTable queryTable = null;
			int rowCount = 0;
			var setObjectValueRes = false;
			var isSuccess = false;
			try
			{
				sw.Start();
				var queryStce = new QuerySentence("*", TableName);
				var condition = queryStce.AddCondition(LogicOptType.And, DBCompareOpt.Equal,
					new DBFieldInfo { Table = TableName, Column = IdentifierColumn, DataType = DbType.String }, id);
				queryTable = DBOptService.SingleFind(ConStr, queryStce, new DbParameter[] { condition });

				if (queryTable == null)
				{
					return null;
				}

				var rows = queryTable.Select();
				rowCount = rows.Length;
				if (rowCount != 1)
				{
					return null;
				}

				var row = rows[0];

				var resObject = new OperateHistory((string)row[IdentifierColumn]);
				var modifyInvalidHistory = new ModifyInvalidSampleIDHistoryInfo();
				setObjectValueRes = BaseRepository.SetObjectValues(TableName, row, resObject, modifyInvalidHistory);
				resObject.ModifyInvalidSampleIDInfo = modifyInvalidHistory;
				// The object is returned even when SetObjectValues reports false; only isSuccess
				// records that, which triggers the trace.
				isSuccess = setObjectValueRes;

				return resObject;
			}
			catch (Exception e)
			{
				GenericLogger<ExceptionLogger>.RecordInfo(e);
				if (ExceptionHelper.IsCritialException(e))
				{
					throw;
				}
				return null;
			}
			finally
			{
				sw.Stop();
				var needRecord = sw.ElapsedMilliseconds >= LongOptTimeThreshold;
				GenericLogger<TraceLogger>.RecordInfoIf(isSuccess == false || needRecord,
								"OperateHistoryRepository.Query:fail or unexpected, id is {0}, sw.ElapsedMilliseconds is {1}, table is {2}, rowCount is {3}, setObjectValueRes is {4}, isSuccess is {5}.",
								id, sw.ElapsedMilliseconds, queryTable, rowCount, setObjectValueRes, isSuccess);
			}
		}
		#endregion
	}
}
