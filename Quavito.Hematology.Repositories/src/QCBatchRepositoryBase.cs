/*
 * Stores and loads quality-control batches as a tree of relational rows. Each batch has one batch
 * row and channel rows. Each channel has ref-limit, predefined-value, limit,
 * out-of-control-conclusion and monthly-limit rows, plus point rows. Each point has its test rows,
 * their result rows, and final-result rows. Searches build a query over the batch table and return
 * an ARContainer that holds only matching identifiers and a loader delegate. Whole batches are
 * assembled by QueryBatch under a read-only handle and kept in BufferPool by identifier. Add
 * writes a new batch inside one write operation. Update goes through the base UpdateSerial into
 * DoUpdateSerial, which compares stored revisions to decide what to rewrite. Derived repositories
 * supply CreateBatch and set the table names, the column names and the save flags. An empty name
 * for an optional child table switches that table off for both reading and writing.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using Quavito.Hematology.CommonTypes;
using Quavito.Hematology.CoreDomains;
using Quavito.Hematology.DataBaseService;
using Quavito.Hematology.Logger;
using Quavito.Hematology.OrmMaping;
using Quavito.Hematology.Utility;

namespace Quavito.Hematology.Repositories
{
	/// <summary>
	/// TBatch is the type callers see and TBatchInternal is the concrete stored type. Add and
	/// DoUpdateSerial cast a TBatch through object to TBatchInternal, so every batch handed in must
	/// really be a TBatchInternal instance.
	/// </summary>
	internal class QCBatchRepositoryBase<TBatch, TBatchInternal> : ARBaseRepository<TBatch, DiffBase>, IQCBatchRepositoryBase<TBatch>
		where TBatch : IQCBatchBase
		where TBatchInternal : QCBatchBase
	{
		/// <summary>
		/// cacheSize is passed as both LruCache arguments. connStr and dataPath go unchanged to the
		/// base repository.
		/// </summary>
		public QCBatchRepositoryBase(int cacheSize, string connStr, string dataPath)
			: base(connStr, dataPath)
		{
			BufferPool = new LruCache(cacheSize, cacheSize);
			// The map copies the column-name fields as they are while this constructor runs. A
			// derived constructor body runs later, so names it assigns there do not reach the
			// columns that QueryAdvancedBatches uses.
			InitBatchColumnMap();
		}

		/// <summary>
		/// These are the logical batch columns that QueryAdvancedBatches can filter on.
		/// batchColumnMap turns each one into the real column name.
		/// </summary>
		private enum BatchColumnName
		{
			SerialNo,
			BatchNo,
			Level,
			SampleID,
			SampleMode,
			Usable,
			InstrumentQCChannelType,
		}

		/// <summary>
		/// Describes one filter term for QueryAdvancedBatches: which column, how it joins the
		/// previous term, how it compares, the parameter type and the value.
		/// </summary>
		private class QueryBatchCondition
		{
			public QueryBatchCondition(BatchColumnName columnName, LogicOptType logicOpt, DBCompareOpt compareOpt, DbType dataType, object columnValue)
			{
				ColumnName = columnName;
				LogicOpt = logicOpt;
				CompareOpt = compareOpt;
				DataType = dataType;
				ColumnValue = columnValue;
			}

			public BatchColumnName ColumnName
			{
				get;
				set;
			}

			public LogicOptType LogicOpt
			{
				get;
				set;
			}

			public DBCompareOpt CompareOpt
			{
				get;
				set;
			}

			public DbType DataType
			{
				get;
				set;
			}

			public object ColumnValue
			{
				get;
				set;
			}

			/// <summary>
			/// QueryAdvancedBatches joins these strings into its failure log, so the text should
			/// stay readable.
			/// </summary>
			public override string ToString()
			{
				return string.Format("QueryBatchCondition: ColumnName = {0}, CompareOpt = {1}, DataType = {2}, ColumnValue = {3}, LogicOpt = {4}",
									 ColumnName, CompareOpt, DataType, ColumnValue, LogicOpt);
			}
		}

		/// <summary>
		/// Raised by Add after the batch has been saved and cached. A failed save never raises it.
		/// </summary>
		public event EventHandler<QCBatchRepositoryEventArgs<TBatch>> BatchAdded;

		/// <summary>
		/// Raised by Update only when the save succeeded and at least one part was rewritten. The
		/// event args carry the written parts.
		/// </summary>
		public event EventHandler<QCBatchRepositoryUpdateEventArgs<TBatch>> BatchUpdated;

		/* 用来检查是否存在未找到的批 */
		internal void CheckIntegrity()
		{
			// QueryAll lists every stored identifier. A null container means there is nothing to
			// check.
			ARContainer<TBatch> batches = QueryAll();

			if (batches == null)
			{
				return;
			}

			List<string> identifiers = batches.QueryIndex;
			int invalidCount = 0;
			// Reads each identifier through the container and counts the identifiers that yield no
			// batch. With QueryBatch, that happens when the batch row is missing, when there is
			// more than one row, or when loading threw a non-critical exception. The count stays
			// local to this method.
			foreach (string identifier in identifiers)
			{
				TBatch batch = batches[identifier];
				bool isInvalid = (batch == null);
				invalidCount += isInvalid ? 1 : 0;
			}
		}

		/// <summary>
		/// Selects only the identifier column of the batch table, with no condition. The container
		/// receives the identifiers and a loader delegate, not loaded batches.
		/// </summary>
		internal ARContainer<TBatch> QueryAll()
		{
			QuerySentence stce = new QuerySentence(batchIdentifierColumnName, batchTableName);

			DataTable table = Query(stce, new DbParameter[0]);
			// A failed query gives an empty container rather than null, so QueryAll never returns
			// null.
			DataRow[] rows = (table == null) ? new DataRow[0] : table.Select();
			List<string> identifiers = rows.Select(r => (string)r[batchIdentifierColumnName]).ToList();
			return new ARContainer<TBatch>(identifiers, Query);
		}

		/// <summary>
		/// Finds the single batch with this serial number and batch number on the separated forms
		/// of the given channel type. An empty serial number throws. Zero matching rows return
		/// default(TBatch) silently. More than one matching row is logged and also returns default.
		/// </summary>
		public TBatch Query(string instrumentSerialNo, InstrumentQCChannelType instrumentQCChannelType, int batchNo)
		{
			if (string.IsNullOrEmpty(instrumentSerialNo))
			{
				throw new ArgumentNullException("instrumentSerialNo");
			}
			// The instrument channel type is split into separate channel types. Each separate type
			// adds one group of conditions to the same query.
			var qcChannelType = QCChannelTypeConvertor.ToSeparateQCChannelType(instrumentQCChannelType);
			QuerySentence stce = new QuerySentence(batchIdentifierColumnName, batchTableName);
			List<DbParameter> paramList = new List<DbParameter>();
			// Each group is an Or on the serial number followed by And terms on batch number and
			// channel type. For example, a type that splits into two gives six conditions: Or
			// serial, And batchNo, And type A, Or serial, And batchNo, And type B.
			for (int i = 0; i < qcChannelType.Count; i++)
			{
				paramList.Add(
				  stce.AddCondition(LogicOptType.Or, DBCompareOpt.Equal, new DBFieldInfo() { Table = batchTableName, Column = batchInstrumentSerialNoColumnName, DataType = DbType.String }, instrumentSerialNo));
				paramList.Add(
				  stce.AddCondition(LogicOptType.And, DBCompareOpt.Equal, new DBFieldInfo() { Table = batchTableName, Column = batchNoColumnName, DataType = DbType.Int32 }, batchNo));
				paramList.Add(
				  stce.AddCondition(LogicOptType.And, DBCompareOpt.Equal, new DBFieldInfo() { Table = batchTableName, Column = batchInstrumentQCChannelTypeColumnName, DataType = DbType.Int32 }, (int)qcChannelType[i]));
			}
			DataTable table = Query(stce, paramList.ToArray());
			int rowCount = (table == null) ? 0 : table.Rows.Count;
			// Only exactly one row identifies the batch. For instance, two rows for the same
			// serial and batch number on both separated types would hit the logged branch.
			if (rowCount != 1)
			{
				if (rowCount > 1)
				{
					GenericLogger<TraceLogger>.RecordInfo(
						"QCBatchRepositoryBase.Query:unexpected fail, this is {0}, instrumentSerialNo is {1}, batchNo is {2}, rowCount is {3}.",
						this, instrumentSerialNo, batchNo, rowCount);
				}
				return default(TBatch);
			}
			string batchIdentifier = (string)table.Rows[0][batchIdentifierColumnName];
			// The batch itself comes from BufferPool. QueryBatch is passed as the loader that
			// builds it from the database.
			return (TBatch)BufferPool.GetObject(batchIdentifier, QueryBatch);
		}

		/* 此方法只对申请样本号qc批,样本号检查时调用 */
		public int Query(string sampleId, string instrumentSerialNo, InstrumentQCChannelType instrumentQCChannelType, string excludeBatchIdentifier)
		{
			// Counts batches on this instrument and channel type that already use sampleId,
			// leaving out the batch being edited. An empty serial number throws. A null table or
			// no rows gives 0.
			if (string.IsNullOrEmpty(instrumentSerialNo))
			{
				throw new ArgumentNullException("instrumentSerialNo");
			}
			var qcChannelType = QCChannelTypeConvertor.ToSeparateQCChannelType(instrumentQCChannelType);
			QuerySentence stce = new QuerySentence(batchIdentifierColumnName, batchTableName);
			List<DbParameter> paramList = new List<DbParameter>();
			for (int i = 0; i < qcChannelType.Count; i++)
			{
				paramList.Add(
				  stce.AddCondition(LogicOptType.Or, DBCompareOpt.Equal, new DBFieldInfo() { Table = batchTableName, Column = batchInstrumentSerialNoColumnName, DataType = DbType.String }, instrumentSerialNo));
				paramList.Add(
				  stce.AddCondition(LogicOptType.And, DBCompareOpt.Equal, new DBFieldInfo() { Table = batchTableName, Column = batchSampleIDColumnName, DataType = DbType.String }, sampleId));
				paramList.Add(
				  stce.AddCondition(LogicOptType.And, DBCompareOpt.Equal, new DBFieldInfo() { Table = batchTableName, Column = batchInstrumentQCChannelTypeColumnName, DataType = DbType.Int32 }, (int)qcChannelType[i]));
			}
			DataTable table = Query(stce, paramList.ToArray());
			if (table == null || table.Rows.Count == 0)
			{
				return 0;
			}
			// Rows whose identifier equals excludeBatchIdentifier are not counted. For example,
			// three matching rows, one of them the excluded batch, give 2. A null
			// excludeBatchIdentifier matches no row, so every row counts.
			DataRow[] rows = table.Select().Where(r => (string)r["Identifier"] != excludeBatchIdentifier).ToArray();
			return rows.Length;
		}

		/// <summary>
		/// Lists every batch stored for one instrument, whatever its channel type. An empty serial
		/// number throws. A null query result returns null.
		/// </summary>
		public ARContainer<TBatch> QueryByInstrument(string instrumentSerialNo)
		{
			if (string.IsNullOrEmpty(instrumentSerialNo))
			{
				throw new ArgumentNullException("instrumentSerialNo");
			}
			DataTable queryRes = null;
			bool isSuccess = false;
			try
			{
				var stce = new QuerySentence(batchIdentifierColumnName, batchTableName);
				var param = new DbParameter[] { 
					stce.AddCondition(
						LogicOptType.And, DBCompareOpt.Equal, new DBFieldInfo() { Table = batchTableName, Column = batchInstrumentSerialNoColumnName, DataType = DbType.String }, instrumentSerialNo) 
				};
				queryRes = Query(stce, param);
				if (queryRes == null)
				{
					return null;
				}
				List<DataRow> queryRows = GetRows(queryRes);
				List<string> identifiers = queryRows.Select(r => (string)r[batchIdentifierColumnName]).ToList();
				var batches = new ARContainer<TBatch>(identifiers, Query);
				isSuccess = true;
				return batches;
			}
			finally
			{
				// isSuccess is set only just before the successful return. Both the null-table
				// return and any exception escaping the try are logged here with the instrument
				// and the raw result.
				if (!isSuccess)
				{
					GenericLogger<TraceLogger>.RecordInfo(
						"QCBatchRepositoryBase.QueryByInstrument:fail, this is {0}, instrumentSerialNo is {1}, queryRes is {2}, isSuccess is {3}.",
						this, instrumentSerialNo, queryRes, isSuccess);
				}
			}
		}

		/// <summary>
		/// Finds batches on this instrument and channel type that use sampleId, leaving out one
		/// batch number and one material level. This overload does not check the serial number for
		/// empty. It returns null when the channel type separates into nothing.
		/// </summary>
		public ARContainer<TBatch> Query(string instrumentSerialNo, InstrumentQCChannelType instrumentQCChannelType, string sampleId, int excludeBatchNo, QCMaterialLevel excludeLevel)
		{
			var qcChannelType = QCChannelTypeConvertor.ToSeparateQCChannelType(instrumentQCChannelType);
			// With no separate channel types there would be no conditions, and
			// QueryAdvancedBatches throws on an empty list. Returning null here avoids that
			// exception.
			if (qcChannelType == null || qcChannelType.Count == 0)
			{
				GenericLogger<TraceLogger>.RecordInfo(
					"QCBatchRepositoryBase.Query:fail, channelType is {0}.", qcChannelType);
				return null;
			}

			// Five terms are added per separate channel type, opening with Or on the serial
			// number. The exclusions use NotEqual, so a batch is left out if it has the excluded
			// batch number or the excluded level.
			var conds = new List<QueryBatchCondition>();
			for (int i = 0; i < qcChannelType.Count; i++)
			{
				conds.Add(new QueryBatchCondition(BatchColumnName.SerialNo, LogicOptType.Or, DBCompareOpt.Equal, DbType.String, instrumentSerialNo));
				conds.Add(new QueryBatchCondition(BatchColumnName.SampleID, LogicOptType.And, DBCompareOpt.Equal, DbType.String, sampleId));
				conds.Add(new QueryBatchCondition(BatchColumnName.BatchNo, LogicOptType.And, DBCompareOpt.NotEqual, DbType.Int32, excludeBatchNo));
				conds.Add(new QueryBatchCondition(BatchColumnName.Level, LogicOptType.And, DBCompareOpt.NotEqual, DbType.Int32, excludeLevel));
				conds.Add(new QueryBatchCondition(BatchColumnName.InstrumentQCChannelType, LogicOptType.And, DBCompareOpt.Equal, DbType.Int32, (int)qcChannelType[i]));
			}
			var container = QueryAdvancedBatches(conds);
			return container;
		}

		/// <summary>
		/// Same grouping as the other condition-based overloads, narrowed by level, sample mode,
		/// sample ID and usable state, and leaving out one batch number. Seven terms are added per
		/// separate channel type.
		/// </summary>
		public ARContainer<TBatch> Query(string instrumentSerialNo, InstrumentQCChannelType instrumentQCChannelType, QCMaterialLevel level, SampleMode sampleMode, string sampleId, QCBatchState usable, int excludeBatchNo)
		{
			var qcChannelType = QCChannelTypeConvertor.ToSeparateQCChannelType(instrumentQCChannelType);
			if (qcChannelType == null || qcChannelType.Count == 0)
			{
				GenericLogger<TraceLogger>.RecordInfo(
					"QCBatchRepositoryBase.Query:fail, channelType is {0}.", qcChannelType);
				return null;
			}

			var conds = new List<QueryBatchCondition>();
			for (int i = 0; i < qcChannelType.Count; i++)
			{
				conds.Add(new QueryBatchCondition(BatchColumnName.SerialNo, LogicOptType.Or, DBCompareOpt.Equal, DbType.String, instrumentSerialNo));
				// Enum values such as level, sampleMode and usable are passed as boxed enums with
				// DbType.Int32. The conversion is left to the parameter built by
				// QuerySentence.AddCondition.
				conds.Add(new QueryBatchCondition(BatchColumnName.Level, LogicOptType.And, DBCompareOpt.Equal, DbType.Int32, level));
				conds.Add(new QueryBatchCondition(BatchColumnName.SampleMode, LogicOptType.And, DBCompareOpt.Equal, DbType.Int32, sampleMode));
				conds.Add(new QueryBatchCondition(BatchColumnName.SampleID, LogicOptType.And, DBCompareOpt.Equal, DbType.String, sampleId));
				conds.Add(new QueryBatchCondition(BatchColumnName.Usable, LogicOptType.And, DBCompareOpt.Equal, DbType.Int32, usable));
				conds.Add(new QueryBatchCondition(BatchColumnName.BatchNo, LogicOptType.And, DBCompareOpt.NotEqual, DbType.Int32, excludeBatchNo));
				conds.Add(new QueryBatchCondition(BatchColumnName.InstrumentQCChannelType, LogicOptType.And, DBCompareOpt.Equal, DbType.Int32, (int)qcChannelType[i]));
			}
			var container = QueryAdvancedBatches(conds);
			return container;
		}

		/// <summary>
		/// Like the seven-term overload without level and sample mode. It finds batches on the
		/// instrument and channel type with this sample ID and usable state, other than
		/// excludeBatchNo.
		/// </summary>
		public ARContainer<TBatch> Query(string instrumentSerialNo, InstrumentQCChannelType instrumentQCChannelType, string sampleId, QCBatchState usable, int excludeBatchNo)
		{
			var qcChannelType = QCChannelTypeConvertor.ToSeparateQCChannelType(instrumentQCChannelType);
			if (qcChannelType == null || qcChannelType.Count == 0)
			{
				GenericLogger<TraceLogger>.RecordInfo(
					"QCBatchRepositoryBase.Query:fail, channelType is {0}.", qcChannelType);
				return null;
			}

			var conds = new List<QueryBatchCondition>();
			for (int i = 0; i < qcChannelType.Count; i++)
			{
				conds.Add(new QueryBatchCondition(BatchColumnName.SerialNo, LogicOptType.Or, DBCompareOpt.Equal, DbType.String, instrumentSerialNo));
				conds.Add(new QueryBatchCondition(BatchColumnName.SampleID, LogicOptType.And, DBCompareOpt.Equal, DbType.String, sampleId));
				conds.Add(new QueryBatchCondition(BatchColumnName.Usable, LogicOptType.And, DBCompareOpt.Equal, DbType.Int32, usable));
				conds.Add(new QueryBatchCondition(BatchColumnName.BatchNo, LogicOptType.And, DBCompareOpt.NotEqual, DbType.Int32, excludeBatchNo));
				conds.Add(new QueryBatchCondition(BatchColumnName.InstrumentQCChannelType, LogicOptType.And, DBCompareOpt.Equal, DbType.Int32, (int)qcChannelType[i]));
			}
			var container = QueryAdvancedBatches(conds);
			return container;
		}

		/// <summary>
		/// Returns the batches of one instrument and material level that have at least one point
		/// timed within the window. Channel rows link batch to point through the key columns.
		/// Exceptions other than critical ones are logged and turn into a null result.
		/// </summary>
		public ARContainer<TBatch> QueryAnalyzedBatches(string instrumentSerialNo, QCMaterialLevel level, DateTime beginTime, DateTime endTime)
		{
			if (string.IsNullOrEmpty(instrumentSerialNo))
			{
				throw new ArgumentNullException("instrumentSerialNo");
			}
			DataTable table = null;
			bool isSuccess = false;
			try
			{
				// InstrumentSerialNo, MaterialLevel and later Point.Time and Batch.Identifier are
				// written literally into the SQL. They do not follow the column-name fields. Only
				// the join keys and table names come from fields.
				string where = "where (Batch.InstrumentSerialNo = @InstrumentSerialNo) and (Batch.MaterialLevel = @MaterialLevel) ";
				string andBatchChannel = string.Format(CultureInfo.InvariantCulture, " and (Batch.{0} = Channel.{1}) ", batchIdentifierColumnName, channelBatchKeyColumnName);
				string andChannelPoint = string.Format(CultureInfo.InvariantCulture, " and (Channel.{0} = Point.{1}) ", channelIdentifierColumnName, pointChannelKeyColumnName);
				// The window is half-open: a point at exactly beginTime counts and one at endTime
				// does not. For example, 00:00 to 24:00 of one day covers that whole day once.
				string whereBatch = where + andBatchChannel + andChannelPoint + "and (Point.Time >= @BeginTime) and (Point.Time < @EndTime)";
				string selectIdentifier = "select Batch.Identifier as BatchIdentifier ";
				string fromBatchChannelPoint = string.Format(CultureInfo.InvariantCulture, "from {0} as Batch, {1} as Channel, {2} as Point ", batchTableName, channelTableName, pointTableName);
				// Grouping by the aliased identifier gives one row per batch, however many
				// channels and points matched. The Distinct further down keeps that guarantee even
				// if grouping were dropped.
				string groupBy = " group by BatchIdentifier";
				string queryBatches = selectIdentifier + fromBatchChannelPoint + whereBatch + groupBy;
				var param = new DbParameter[]{
				  DataAccess.CreateParameter("@InstrumentSerialNo", DbType.String, instrumentSerialNo),
				  DataAccess.CreateParameter("@MaterialLevel", DbType.Int32, (int)level),
				  DataAccess.CreateParameter("@BeginTime", DbType.DateTime, beginTime),
				  DataAccess.CreateParameter("@EndTime", DbType.DateTime, endTime),
				};
				// This runs raw SQL on the connection string through SingleFind, not through the
				// base Query used by the condition-based searches.
				table = DBOptService.SingleFind(ConStr, queryBatches, param);
				if (table == null)
				{
					return null;
				}
				List<DataRow> rows = GetRows(table);
				List<string> identifiers = rows.Select(r => (string)r["BatchIdentifier"]).Distinct().ToList();
				var batches = new ARContainer<TBatch>(identifiers, Query);
				isSuccess = true;
				return batches;
			}
			catch (Exception e)
			{
				// The exception is always logged. Critical exceptions are rethrown, and all others
				// return null and are logged again by the finally block.
				GenericLogger<ExceptionLogger>.RecordInfo(e);
				if (ExceptionHelper.IsCritialException(e))
				{
					throw;
				}
				return null;
			}
			finally
			{
				if (!isSuccess)
				{
					GenericLogger<TraceLogger>.RecordInfo(
						"QCBatchRepositoryBase.QueryAnalyzedBatches:fail, this is {0}, instrumentSerialNo is {1}, level is {2}, beginTime is {3}, endTime is {4}, queryRes is {5}, isSuccess is {6}.",
						this, instrumentSerialNo, level, beginTime, endTime, table, isSuccess);
				}
			}
		}

		/// <summary>
		/// Returns the in-use batches of one instrument whose material is still valid on the
		/// analysis date and that have at least one point on the given channel type. Slow runs are
		/// logged even when they succeed.
		/// </summary>
		public ARContainer<TBatch> QueryActiveAnalyzedBatches(string instrumentSerialNo, CountChannelType channelType, DateTime analyseTime)
		{
			if (string.IsNullOrEmpty(instrumentSerialNo))
			{
				throw new ArgumentNullException("instrumentSerialNo");
			}
			var sw = new Stopwatch();
			DataTable table = null;
			bool isSuccess = false;
			try
			{
				sw.Start();
				var instrumentParam = DataAccess.CreateParameter("@InstrumentSerialNo", DbType.String, instrumentSerialNo);
				var batchStateParam = DataAccess.CreateParameter("@BatchState", DbType.Int32, (int)QCBatchState.InUse);
				var channelTypeParam = DataAccess.CreateParameter("@ChannelType", DbType.Int32, (int)channelType);
				// Only the date part of analyseTime is compared. A batch whose MaterialValidDate
				// is that day's midnight still matches for an analysis late on the same day.
				var dateParam = DataAccess.CreateParameter("@MaterialValidDate", DbType.DateTime, analyseTime.Date);
				// Placeholders come from each parameter's ParameterName, so the SQL text and the
				// parameter array cannot drift apart. The join to Point means a batch with a
				// matching channel but no points is not returned.
				string where = "where " +
							   string.Format(CultureInfo.InvariantCulture, "Batch.InstrumentSerialNo = {0} ",
											 instrumentParam.ParameterName) +
							   string.Format(CultureInfo.InvariantCulture, "and Batch.State = {0} ",
											 batchStateParam.ParameterName) +
							   string.Format(CultureInfo.InvariantCulture, "and Batch.MaterialValidDate >= {0} ",
											 dateParam.ParameterName) +
							   string.Format(CultureInfo.InvariantCulture, "and Batch.{0} = Channel.{1} ",
											 batchIdentifierColumnName, channelBatchKeyColumnName) +
							   string.Format(CultureInfo.InvariantCulture, "and Channel.{0} = Point.{1} ",
											 channelIdentifierColumnName, pointChannelKeyColumnName) +
							   string.Format(CultureInfo.InvariantCulture, "and Channel.Type = {0} ",
											 channelTypeParam.ParameterName);
				string selectIdentifier = "select Batch.Identifier as BatchIdentifier ";
				string fromBatchChannelPoint = string.Format(CultureInfo.InvariantCulture,
															 "from {0} as Batch, {1} as Channel, {2} as Point ",
															 batchTableName, channelTableName, pointTableName);
				string groupBy = "group by BatchIdentifier";
				string queryBatches = selectIdentifier + fromBatchChannelPoint + where + groupBy;
				var param = new[] {instrumentParam, batchStateParam, dateParam, channelTypeParam};
				table = DBOptService.SingleFind(ConStr, queryBatches, param);
				if (table == null)
				{
					return null;
				}
				List<DataRow> rows = GetRows(table);
				List<string> identifiers = rows.Select(r => (string)r["BatchIdentifier"]).ToList();
				var batches = new ARContainer<TBatch>(identifiers, Query);
				isSuccess = true;
				return batches;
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
				long usedTime = sw.ElapsedMilliseconds;
				// LongOptTimeThreshold is compared in milliseconds. A call that takes at least
				// that long is logged even though it returned data.
				bool unexpected = (usedTime >= LongOptTimeThreshold);
				if (!isSuccess || unexpected)
				{
					GenericLogger<TraceLogger>.RecordInfo(
						"QCBatchRepositoryBase.QueryActiveAnalyzedBatches:fail or unexpected, this is {0}, instrumentSerialNo is {1}, channelType is {2}, queryRes is {3}, usedTime is {4}.",
						this, instrumentSerialNo, channelType, table, usedTime);
				}
			}
		}

		/// <summary>
		/// An empty identifier throws. Otherwise the batch comes from BufferPool with QueryBatch as
		/// the loader.
		/// </summary>
		public TBatch Query(string identifier)
		{
			if (string.IsNullOrEmpty(identifier))
			{
				throw new ArgumentNullException("identifier");
			}
			return (TBatch)BufferPool.GetObject(identifier, QueryBatch);
		}

		/// <summary>
		/// Saves changes to a stored batch. updateParts reports which of batch row and points were
		/// rewritten, and None means the stored revisions already matched.
		/// </summary>
		public bool Update(TBatch batch, out QCBatchRepositoryUpdateParts updateParts)
		{
			object arobj = null;
			bool res = UpdateSerial(batch, out arobj, QCBatchRepositoryUpdateParts.None);
			// UpdateSerial passes back the boxed parts value set by DoUpdateSerial. That value
			// starts as None, so the cast finds a flags value when the update runs.
			updateParts = (QCBatchRepositoryUpdateParts)arobj;

			// A successful save that wrote nothing raises no event. A failed save raises none even
			// when some parts were written before the failure.
			if (res && updateParts != QCBatchRepositoryUpdateParts.None)
			{
				DelegateHelper.RaiseEvent(BatchUpdated, this, new QCBatchRepositoryUpdateEventArgs<TBatch>(batch, updateParts));
			}

			return res;
		}

		/// <summary>
		/// Stores a new batch with its channels in one operation. BatchAdded is raised and the
		/// batch cached only when the save succeeds.
		/// </summary>
		public bool Add(TBatch batch)
		{
			if (batch == null)
			{
				throw new ArgumentNullException("batch");
			}

			DBOptHandle handle = null;
			bool isSuccess = false;
			try
			{
				handle = DBOptService.BeginOperating(DBOptType.OnlyWrite, ConStr);
				// Any exception in begin, insert or finish takes the catch path. That includes an
				// InvalidCastException when the batch is not a TBatchInternal. A false result from
				// Add(handle, …) still reaches FinishOperated.
				isSuccess = Add(handle, (TBatchInternal)(object)batch);
				DBOptService.FinishOperated(handle);
			}
			catch (Exception e)
			{
				// The handle is handed to ProcessException before a possible rethrow, so the
				// operation is wound up on both the rethrow and the return-false path.
				GenericLogger<ExceptionLogger>.RecordInfo(e);
				DBOptService.ProcessException(handle);
				if (ExceptionHelper.IsCritialException(e))
				{
					throw;
				}
				return false;
			}

			// Caching and the event happen outside the try. An exception from a BatchAdded handler
			// therefore reaches the caller instead of being logged as a failed save.
			if (isSuccess)
			{
				BufferPool.AddObject(batch.Identifier, batch);
				DelegateHelper.RaiseEvent(BatchAdded, this, new QCBatchRepositoryEventArgs<TBatch>(batch));
			}
			return isSuccess;
		}

		/// <summary>
		/// Rewrites the batch row when its stored revision differs from the batch's, then brings
		/// the points in line. The parts written come back boxed in expandParam.
		/// </summary>
		protected override bool DoUpdateSerial<TExpandParam>(TBatch root, DBOptHandle handle, out object expandParam, TExpandParam defaultValue)
		{
			// The cast relies on every TBatch stored by this repository being a TBatchInternal.
			var batch = (TBatchInternal)(object)root;
			var parts = QCBatchRepositoryUpdateParts.None;
			// expandParam is set before any early return, so a caller always receives a parts
			// value, None when nothing was written.
			expandParam = parts;

			var stce = new QuerySentence(batchRevisionColumnName, batchTableName);
			DataTable table = DBOptService.Find(handle, stce, stce.AddCondition(LogicOptType.And, DBCompareOpt.Equal,
				new DBFieldInfo() { Table = batchTableName, Column = batchIdentifierColumnName, DataType = DbType.String }, batch.Identifier));
			// A missing or duplicated batch row makes the update fail with parts None, before
			// anything is written.
			if (table == null || table.Rows.Count != 1)
			{
				return false;
			}

			bool batchRes = true;
			// Revisions are compared as strings. For instance, stored "r1" against a batch
			// carrying "r2" rewrites the batch row and all channels. Equal revisions skip the
			// batch row but still compare points.
			if ((string)table.Rows[0][batchRevisionColumnName] != batch.Revision)
			{
				parts |= QCBatchRepositoryUpdateParts.Batch;
				batchRes = UpdateBatchRow(handle, batch);
			}
			// Points are compared after any channel rewrite, because UpdateBatchRow deletes and
			// re-inserts channel rows that points refer to by channel identifier. The parts are
			// copied back out only after both steps.
			bool pointsRes = UpdatePoints(handle, batch, ref parts);
			expandParam = parts;
			return batchRes && pointsRes;
		}

		/// <summary>
		/// Writes the batch row: the instrument columns, the ORM-mapped columns of the batch and
		/// of the parts this repository saves, the identifier and the revision.
		/// </summary>
		protected Dictionary<string, DbParameter> CreateBatchParameters(TBatchInternal batch)
		{
			// The instrument columns come first. The serial number is always included, and the
			// channel type only when saveInstrumentQCChannelType is set.
			var param = CreateParameters(batch.InstrumentInfo);
			// A part whose save flag is off becomes null and is filtered out, so only the batch
			// and the enabled parts are ORM-mapped.
			var arobjs = new object[] { batch, saveUserIdentifier ? batch.UserIdentifier : null, saveMaterialInfo ? batch.MaterialInfo : null, saveCountInfo ? batch.CountInfo : null };
			foreach (var arobj in arobjs.Where(o => o != null))
			{
				Type t = arobj.GetType();
				foreach (var pair in OrmMapService.GetInsertParams(t, OrmMapService.GetPropertyMapInfo(t.FullName, batchTableName), arobj))
				{
					// The indexer overwrites, so a column mapped by a later object replaces one
					// from an earlier object or from the instrument.
					param[pair.Key] = pair.Value;
				}
			}
			// Identifier and revision are set last. They therefore win over any ORM mapping of the
			// same column names.
			param[batchIdentifierColumnName] = DataAccess.CreateParameter("@" + batchIdentifierColumnName, DbType.String, batch.Identifier);
			param[batchRevisionColumnName] = DataAccess.CreateParameter("@" + batchRevisionColumnName, DbType.String, batch.Revision);
			return param;
		}

		/// <summary>
		/// Inserts the batch row only. Channels and the rows below them are written separately.
		/// </summary>
		protected bool AddBatchRow(DBOptHandle handle, TBatchInternal batch)
		{
			return DBOptService.Insert(handle, CreateBatchParameters(batch), batchTableName);
		}

		/// <summary>
		/// Updates the batch row, then replaces every channel row and the rows under the channels.
		/// Points keep their rows, since they are kept by UpdatePoints.
		/// </summary>
		protected virtual bool UpdateBatchRow(DBOptHandle handle, TBatchInternal batch)
		{
			var stce = new QuerySentence();
			// The rewrite targets the row with this identifier. A false result stops the method
			// before any child rows are touched.
			bool updateRes = DBOptService.Update(handle, CreateBatchParameters(batch), stce, batchTableName, stce.AddCondition(LogicOptType.And, DBCompareOpt.Equal,
				new DBFieldInfo() { Table = batchTableName, Column = batchIdentifierColumnName, DataType = DbType.String }, batch.Identifier));
			if (!updateRes)
			{
				GenericLogger<TraceLogger>.RecordInfo("QCBatchRepositoryBase.UpdateBatchRow:fail, batch is {0}.", batch);
				return false;
			}

			// Each child table is paired with its batch-key column, so rows are deleted by batch
			// identifier in one statement per table.
			var keyedTables = new Dictionary<string, string>();
			keyedTables[channelRefLimitTableName] = channelRefLimitBatchKeyColumnName;
			keyedTables[channelPredefineValueTableName] = channelPredefineValueBatchKeyColumnName;
			keyedTables[channelLimitTableName] = limitBatchKeyColumnName;
			keyedTables[channelOutOfControlConclusionTableName] = outOfControlConclusionBatchKeyColumnName;
			keyedTables[channelMonthlyLimitTableName] = monthlyLimitBatchKeyColumnName;
			keyedTables[channelTableName] = channelBatchKeyColumnName;
			// Tables with an empty name are switched off and skipped. The results of the deletes
			// are not checked; only the re-insert decides success.
			foreach (var pair in keyedTables.Where(p => !string.IsNullOrEmpty(p.Key)))
			{
				var dstce = new QuerySentence();
				DBOptService.Delete(handle, dstce, pair.Key, dstce.AddCondition(LogicOptType.And, DBCompareOpt.Equal,
					new DBFieldInfo() { Table = pair.Key, Column = pair.Value, DataType = DbType.String }, batch.Identifier));
			}
			// Channels are re-inserted with the same identifiers. The point, test, result and
			// final-result rows, which are keyed by channel identifier, therefore stay attached.
			return AddChannelRows(handle, batch, false);
		}

		/// <summary>
		/// Inserts each channel row with its limit, predefined value, conclusion and monthly limit
		/// rows, and its points when addPoints is set. One failed channel does not stop the others.
		/// </summary>
		protected bool AddChannelRows(DBOptHandle handle, TBatchInternal batch, bool addPoints)
		{
			int addFailCount = 0;
			bool isSuccess = false;
			try
			{
				foreach (QCChannel channel in batch.Channels)
				{
					var param = CreateParameters(channel);
					param.Add(channelIdentifierColumnName, DataAccess.CreateParameter("@" + channelIdentifierColumnName, DbType.String, channel.Identifier));
					param.Add(channelBatchKeyColumnName, DataAccess.CreateParameter("@" + channelBatchKeyColumnName, DbType.String, batch.Identifier));
					// The && chain stops a channel at its first failed insert, so its later child
					// tables are skipped. addPoints is checked last, and when false the point term
					// is true without writing.
					bool res = DBOptService.Insert(handle, param, channelTableName)
						&& AddRefLimitRows(handle, channel)
						&& AddPredefineValueRows(handle, channel)
						&& AddLimitRows(handle, channel)
						&& AddOutOfControlConclusionRows(handle, channel)
						&& AddMonthlyLimitRows(handle, channel)
						&& (!addPoints || AddPointRows(handle, channel));
					// A failing channel adds one to the count. The loop still goes on, so later
					// channels are written.
					addFailCount += res ? 0 : 1;
				}
				isSuccess = (addFailCount <= 0);
				return isSuccess;
			}
			finally
			{
				GenericLogger<TraceLogger>.RecordInfoIf(!isSuccess,
					"QCBatchRepositoryBase.AddChannelRows:fail, handle is {0}, batch is {1}, addFailCount is {2}.",
					handle, batch, addFailCount);
			}
		}

		/// <summary>
		/// Loads the batch's channels with everything stored under them. Null when any part of a
		/// channel cannot be read.
		/// </summary>
		protected List<QCChannel> QueryChannels(DBOptHandle handle, TBatchInternal batch)
		{
			DataTable table = null;
			bool isSuccess = false;
			try
			{
				var stce = new QuerySentence("*", channelTableName);
				table = DBOptService.Find(handle, stce, stce.AddCondition(LogicOptType.And, DBCompareOpt.Equal,
					new DBFieldInfo() { Table = channelTableName, Column = channelBatchKeyColumnName, DataType = DbType.String }, batch.Identifier));
				if (table == null)
				{
					return null;
				}

				var channels = new List<QCChannel>();
				foreach (DataRow row in table.Rows)
				{
					// The identifier comes from the row, and the channel is owned by the batch
					// before its children are read.
					var channel = new QCChannel((string)row[channelIdentifierColumnName]);
					channel.Owner = batch;
					// Type and State are filled from the same row through the channel overload of
					// SetObjectValues.
					SetObjectValues(channel, row);
					var refLimits = QueryChannelRefLimits(handle, channel);
					var predefineValues = QueryChannelPredefineValues(handle, channel);
					var limits = QueryChannelLimits(handle, channel);
					var conclusions = QueryChannelOutOfControlConclusions(handle, channel);
					var monthlyLimits = QueryChannelMonthlyLimits(handle, channel);
					var points = QueryChannelPoints(handle, channel);
					// One missing child table result makes the whole load null. The half-built
					// channels list is discarded and the finally block logs the failure.
					if (refLimits == null || predefineValues == null || limits == null || conclusions == null || monthlyLimits == null || points == null)
					{
						return null;
					}
					channel.RefLimits = refLimits;
					channel.PredefineValues = predefineValues;
					channel.Limits = limits;
					channel.RecentOutOfControlConclusions = conclusions;
					channel.MonthlyLimits = monthlyLimits;
					// Points are read as QCPoint and stored through the IQCPoint interface list.
					channel.Points = points.Cast<IQCPoint>().ToList();
					channels.Add(channel);
				}

				isSuccess = true;
				return channels;
			}
			finally
			{
				GenericLogger<TraceLogger>.RecordInfoIf(!isSuccess,
					"QCBatchRepositoryBase.QueryChannels:fail, handle is {0}, batch is {1}, table is {2}.",
					handle, batch, table);
			}
		}

		/// <summary>
		/// Derived repositories supply the concrete batch here. QueryBatch(handle, identifier)
		/// passes the stored identifier and revision, then fills the returned object. A null from
		/// this base version leaves nothing to fill.
		/// </summary>
		protected virtual TBatchInternal CreateBatch(string identifier, string revision)
		{
			return null;
		}

		/// <summary>
		/// Inserts the batch row, then its channels with their child rows. Point rows are not
		/// written here because addPoints is false.
		/// </summary>
		protected virtual bool Add(DBOptHandle handle, TBatchInternal batch)
		{
			bool addBatchRowRes = false;
			bool addChannelRes = false;
			bool isSuccess = false;
			try
			{
				addBatchRowRes = AddBatchRow(handle, batch);
				// Channels are attempted only after the batch row was inserted, so a failed batch
				// insert leaves addChannelRes false without touching channel tables.
				addChannelRes = addBatchRowRes && AddChannelRows(handle, batch, false);
				isSuccess = addBatchRowRes && addChannelRes;
				return isSuccess;
			}
			finally
			{
				if (!isSuccess)
				{
					GenericLogger<TraceLogger>.RecordInfo(
						"QCBatchRepository.Add:fail, addBatchRowRes is {0}, addChannelRes is {1}, isSuccess is {2}.",
						addBatchRowRes, addChannelRes, isSuccess);
				}
			}
		}

		/// <summary>
		/// Inserts every ref limit of the channel. Unlike the other child writers, this one has no
		/// empty-table-name skip, so channelRefLimitTableName must be set.
		/// </summary>
		protected bool AddRefLimitRows(DBOptHandle handle, QCChannel channel)
		{
			int addFailCount = 0;
			bool isSuccess = false;
			try
			{
				var limits = channel.RefLimits;
				foreach (var limit in limits)
				{
					var param = CreateParameters(limit);
					// The batch key is read from channel.Owner, so the channel's owner must be set
					// before this runs. A failed insert is counted and the loop continues.
					param.Add(channelRefLimitBatchKeyColumnName, DataAccess.CreateParameter("@" + channelRefLimitBatchKeyColumnName, DbType.String, channel.Owner.Identifier));
					param.Add(channelRefLimitChannelKeyColumnName, DataAccess.CreateParameter("@" + channelRefLimitChannelKeyColumnName, DbType.String, channel.Identifier));

					bool insertRes = DBOptService.Insert(handle, param, channelRefLimitTableName);
					addFailCount += insertRes ? 0 : 1;
				}
				isSuccess = (addFailCount <= 0);
				return isSuccess;
			}
			finally
			{
				if (!isSuccess)
				{
					GenericLogger<TraceLogger>.RecordInfo(
						"QCBatchRepositoryBase.AddRefLimitRows:fail, handle is {0}, channel is {1}, addFailCount is {2}, isSuccess is {3}.",
						handle, channel, addFailCount, isSuccess);
				}
			}
		}

		protected bool AddPredefineValueRows(DBOptHandle handle, QCChannel channel)
		{
			int addFailCount = 0;
			bool isSuccess = false;
			try
			{
				// Predefined values are optional. With no table name the write counts as a success
				// and writes nothing.
				if (string.IsNullOrEmpty(channelPredefineValueTableName))
				{
					isSuccess = true;
					return true;
				}
				var predefineValues = channel.PredefineValues;
				foreach (var pdv in predefineValues)
				{
					var param = CreateParameters(pdv);
					param.Add(channelPredefineValueBatchKeyColumnName, DataAccess.CreateParameter("@" + channelPredefineValueBatchKeyColumnName, DbType.String, channel.Owner.Identifier));
					param.Add(channelPredefineValueChannelKeyColumnName, DataAccess.CreateParameter("@" + channelPredefineValueChannelKeyColumnName, DbType.String, channel.Identifier));

					bool insertRes = DBOptService.Insert(handle, param, channelPredefineValueTableName);
					addFailCount += insertRes ? 0 : 1;
				}
				isSuccess = (addFailCount <= 0);
				return isSuccess;
			}
			finally
			{
				if (!isSuccess)
				{
					GenericLogger<TraceLogger>.RecordInfo(
						"QCBatchRepository.AddPredefineValueRows:fail, handle is {0}, channel is {1}, addFailCount is {2}, isSuccess is {3}.",
						handle, channel, addFailCount, isSuccess);
				}
			}
		}

		protected bool AddOutOfControlConclusionRows(DBOptHandle handle, QCChannel channel)
		{
			int addFailCount = 0;
			bool isSuccess = false;
			try
			{
				// Conclusions are skipped when their table is switched off. Otherwise every
				// conclusion is inserted under the channel and batch keys, and failures are
				// counted rather than stopping the loop.
				if (string.IsNullOrEmpty(channelOutOfControlConclusionTableName))
				{
					isSuccess = true;
					return true;
				}
				var conclusions = channel.RecentOutOfControlConclusions;
				string batchKey = channel.Owner.Identifier;
				string channelKey = channel.Identifier;
				foreach (var conclusion in conclusions)
				{
					var param = CreateParameters(conclusion);
					param.Add(outOfControlConclusionChannelKeyColumnName, DataAccess.CreateParameter("@" + outOfControlConclusionChannelKeyColumnName, DbType.String, channelKey));
					param.Add(outOfControlConclusionBatchKeyColumnName, DataAccess.CreateParameter("@" + outOfControlConclusionBatchKeyColumnName, DbType.String, batchKey));

					bool insertRes = DBOptService.Insert(handle, param, channelOutOfControlConclusionTableName);
					addFailCount += insertRes ? 0 : 1;
				}
				isSuccess = (addFailCount <= 0);
				return isSuccess;
			}
			finally
			{
				if (!isSuccess)
				{
					GenericLogger<TraceLogger>.RecordInfo(
						"QCBatchRepositoryBase.AddOutOfControlConclusion:fail, this is {0}, handle is {1}, channel is {2}, addFailCount is {3}, isSuccess is {4}.",
						this, handle, channel, addFailCount, isSuccess);
				}
			}
		}

		protected bool AddMonthlyLimitRows(DBOptHandle handle, QCChannel channel)
		{
			int addFailCount = 0;
			bool isSuccess = false;
			try
			{
				// Monthly limits follow the same pattern: no table name means success without
				// writing, and each failed insert adds one to the count.
				if (string.IsNullOrEmpty(channelMonthlyLimitTableName))
				{
					isSuccess = true;
					return true;
				}
				var monthlyLimits = channel.MonthlyLimits;
				var batchKey = channel.Owner.Identifier;
				string channelKey = channel.Identifier;
				foreach (var pdv in monthlyLimits)
				{
					var param = CreateParameters(pdv);
					param.Add(monthlyLimitChannelKeyColumnName, DataAccess.CreateParameter("@" + monthlyLimitChannelKeyColumnName, DbType.String, channelKey));
					param.Add(monthlyLimitBatchKeyColumnName, DataAccess.CreateParameter("@" + monthlyLimitBatchKeyColumnName, DbType.String, batchKey));

					bool insertRes = DBOptService.Insert(handle, param, channelMonthlyLimitTableName);
					addFailCount += insertRes ? 0 : 1;
				}
				isSuccess = (addFailCount <= 0);
				return isSuccess;
			}
			finally
			{
				if (!isSuccess)
				{
					GenericLogger<TraceLogger>.RecordInfo(
						"QCBatchRespository.AddMonthlyLimitRows:fail, this is {0}, handle is {1}, channel is {2}, addFailCount is {3}, isSuccess is {4}.",
						this, handle, channel, addFailCount, isSuccess);
				}
			}
		}

		protected bool AddLimitRows(DBOptHandle handle, QCChannel channel)
		{
			int addFailCount = 0;
			bool isSuccess = false;
			try
			{
				// Limits follow the same pattern: an empty table name skips the write, and every
				// limit is attempted before success is decided.
				if (string.IsNullOrEmpty(channelLimitTableName))
				{
					isSuccess = true;
					return true;
				}
				var limits = channel.Limits;
				var batchKey = channel.Owner.Identifier;
				string channelKey = channel.Identifier;
				foreach (var pdv in limits)
				{
					var param = CreateParameters(pdv);
					param.Add(limitChannelKeyColumnName, DataAccess.CreateParameter("@" + limitChannelKeyColumnName, DbType.String, channelKey));
					param.Add(limitBatchKeyColumnName, DataAccess.CreateParameter("@" + limitBatchKeyColumnName, DbType.String, batchKey));

					bool insertRes = DBOptService.Insert(handle, param, channelLimitTableName);
					addFailCount += insertRes ? 0 : 1;
				}
				isSuccess = (addFailCount <= 0);
				return isSuccess;
			}
			finally
			{
				if (!isSuccess)
				{
					GenericLogger<TraceLogger>.RecordInfo(
						"QCBatchRespository.AddLimitRows:fail, this is {0}, handle is {1}, channel is {2}, addFailCount is {3}, isSuccess is {4}.",
						this, handle, channel, addFailCount, isSuccess);
				}
			}
		}

		/// <summary>
		/// Produces the instrument columns for the batch row. The parameter names are the column
		/// names prefixed with @.
		/// </summary>
		protected Dictionary<string, DbParameter> CreateParameters(QCInstrumentInfo instrument)
		{
			var param = CollectionAdditory.CreateDictionary<string, DbParameter>(
			  batchInstrumentSerialNoColumnName, DataAccess.CreateParameter("@" + batchInstrumentSerialNoColumnName, DbType.String, instrument.SerialNo));
			// The channel-type column is written only when saveInstrumentQCChannelType is set.
			// SetObjectValues reads it back under the same flag.
			if (saveInstrumentQCChannelType)
			{
				param.Add(batchInstrumentQCChannelTypeColumnName, DataAccess.CreateParameter("@" + batchInstrumentQCChannelTypeColumnName, DbType.Int32, (int)instrument.InstrumentQCChannelType));
			}
			return param;
		}

		protected void SetObjectValues(QCInstrumentInfo instrument, DataRow row)
		{
			// The serial number is always read. A DBNull value fails the string cast.
			instrument.SerialNo = (string)row[batchInstrumentSerialNoColumnName];
			if (saveInstrumentQCChannelType)
			{
				instrument.InstrumentQCChannelType = (InstrumentQCChannelType)row[batchInstrumentQCChannelTypeColumnName];
			}
		}

		protected Dictionary<string, DbParameter> CreateParameters(QCChannel channel)
		{
			// The channel row keeps only Type and State, stored as integers, besides the
			// identifier and batch key added by AddChannelRows.
			return CollectionAdditory.CreateDictionary<string, DbParameter>(
			  "Type", DataAccess.CreateParameter("@Type", DbType.Int32, (int)channel.Type),
			  "State", DataAccess.CreateParameter("@State", DbType.Int32, (int)channel.State));
		}

		protected void SetObjectValues(QCChannel channel, DataRow row)
		{
			// The stored integers are cast back to the enums without checking the range.
			channel.Type = (CountChannelType)(int)row["Type"];
			channel.State = (QCChannelState)(int)row["State"];
		}

		protected Dictionary<string, DbParameter> CreateParameters(QCParamRefLimit refLimit)
		{
			// A RefValue or Limit with no value is stored as a null parameter value.
			// SetObjectValues turns DBNull back into null, so "no value" survives the round trip.
			return CollectionAdditory.CreateDictionary<string, DbParameter>(
			  "ParamName", DataAccess.CreateParameter("@ParamName", DbType.String, refLimit.ParamName),
			  "RefValue", DataAccess.CreateParameter("@RefValue", DbType.Double, refLimit.RefValue.HasValue ? refLimit.RefValue.Value : (object)null),
			  "LimitValue", DataAccess.CreateParameter("@Limit", DbType.Double, refLimit.Limit.HasValue ? refLimit.Limit.Value : (object)null),
			  "Unit", DataAccess.CreateParameter("@Unit", DbType.String, refLimit.Unit),
			  "RefStatus", DataAccess.CreateParameter("@RefStatus", DbType.Int32, (int)refLimit.RefStatus),
			  "LimitStatus", DataAccess.CreateParameter("@LimitStatus", DbType.Int32, (int)refLimit.LimitStatus));
		}

		protected void SetObjectValues(QCParamRefLimit refLimit, DataRow row)
		{
			// Both nullable columns are read first. The DBNull check then decides between null and
			// the stored double.
			object refValue = row["RefValue"], limitValue = row["LimitValue"];

			refLimit.ParamName = (string)row["ParamName"];
			refLimit.RefValue = (refValue != DBNull.Value) ? (double)refValue : (double?)null;
			refLimit.Limit = (limitValue != DBNull.Value) ? (double)limitValue : (double?)null;
			refLimit.Unit = (string)row["Unit"];
			refLimit.RefStatus = (QCParamRefLimitStatus)(int)row["RefStatus"];
			refLimit.LimitStatus = (QCParamRefLimitStatus)(int)row["LimitStatus"];
		}

		protected Dictionary<string, DbParameter> CreateParameters(QCPoint point)
		{
			// A point row holds state, time, the new-bottle flag and PointForQCState. Identifier,
			// revision and channel key are added by AddPointRow.
			return CollectionAdditory.CreateDictionary<string, DbParameter>(
			  "State", DataAccess.CreateParameter("@State", DbType.Int32, (int)point.State),
			  "Time", DataAccess.CreateParameter("@Time", DbType.DateTime, point.Time),
			  "IsNewBottle", DataAccess.CreateParameter("@IsNewBottle", DbType.Boolean, point.IsNewBottle),
			  "PointForQCState", DataAccess.CreateParameter("@PointForQCState", DbType.Int32, point.PointForQCState));
		}

		protected void SetObjectValues(QCPoint point, DataRow row)
		{
			point.State = (QCPointState)(int)row["State"];
			point.Time = (DateTime)row["Time"];
			point.IsNewBottle = (bool)row["IsNewBottle"];
			// PointForQCState is unboxed straight from the row, so the column value must unbox to
			// that enum.
			point.PointForQCState = (PointForQCState)row["PointForQCState"];
		}

		protected Dictionary<string, DbParameter> CreateParameters(QCTest test)
		{
			// A test row holds time and operator. Its identifier and its point and channel keys
			// are added by AddPointRow.
			return CollectionAdditory.CreateDictionary<string, DbParameter>(
			  "TestTime", DataAccess.CreateParameter("@TestTime", DbType.DateTime, test.TestTime),
			  "Operater", DataAccess.CreateParameter("@Operater", DbType.String, test.Operater));
		}

		protected void SetObjectValues(QCTest test, DataRow row)
		{
			test.TestTime = (DateTime)row["TestTime"];
			test.Operater = (string)row["Operater"];
		}

		protected Dictionary<string, DbParameter> CreateParameters(QCPointParamFinalResult result)
		{
			// A double result is written with invariant formatting, so 1.5 is stored as "1.5"
			// whatever the machine culture. Any other result must be a string or null.
			string val = (result.Result is double) ? ((double)result.Result).ToString(CultureInfo.InvariantCulture) : (string)result.Result;
			return CollectionAdditory.CreateDictionary<string, DbParameter>(
			  "Name", DataAccess.CreateParameter("@Name", DbType.String, result.Name),
			  "Result",
			  DataAccess.CreateParameter("@Result", DbType.String, val),
			  "Unit", DataAccess.CreateParameter("@Unit", DbType.String, result.Unit));
		}

		protected void SetObjectValues(QCPointParamFinalResult result, DataRow row)
		{
			var doubleResult = 0.0;
			string stringResult = (string)row["Result"];

			result.Name = (string)row["Name"];
			// A stored string that parses as a number comes back as a double. For example
			// "1,234.5" becomes 1234.5 because thousands separators are allowed, and " -2e3 "
			// becomes -2000. "abc" stays a string.
			result.Result = double.TryParse(stringResult, NumberStyles.AllowLeadingSign | 
						NumberStyles.AllowLeadingWhite | NumberStyles.AllowTrailingWhite | 
						NumberStyles.AllowDecimalPoint | NumberStyles.AllowThousands | 
						NumberStyles.AllowExponent, CultureInfo.InvariantCulture, 
						out doubleResult) ? (object)doubleResult : stringResult;
			result.Unit = (string)row["Unit"];
		}

		protected Dictionary<string, DbParameter> CreateParameters(QCParamOutOfControlConclusion conclusion)
		{
			// The conclusion's Condition is stored as its integer value and cast back to
			// QCPointSelectCondition on read.
			return CollectionAdditory.CreateDictionary<string, DbParameter>(
			  paramOutOfControlConclusionNameColumnName, DataAccess.CreateParameter("@" + paramOutOfControlConclusionNameColumnName, DbType.String, conclusion.Name),
			  paramOutOfControlConclusionConditionColumnName, DataAccess.CreateParameter("@" + paramOutOfControlConclusionConditionColumnName, DbType.Int32, (int)conclusion.Condition),
			  paramOutOfControlConclusionTimeColumnName, DataAccess.CreateParameter("@" + paramOutOfControlConclusionTimeColumnName, DbType.DateTime, conclusion.Time),
			  paramOutOfControlConclusionConclusionColumnName, DataAccess.CreateParameter("@" + paramOutOfControlConclusionConclusionColumnName, DbType.String, conclusion.Conclusion));
		}

		protected void SetObjectValues(QCParamOutOfControlConclusion conclusion, DataRow row)
		{
			conclusion.Name = (string)row[paramOutOfControlConclusionNameColumnName];
			conclusion.Condition = ((QCPointSelectCondition)((int)row[paramOutOfControlConclusionConditionColumnName]));
			conclusion.Time = (DateTime)row[paramOutOfControlConclusionTimeColumnName];
			conclusion.Conclusion = (string)row[paramOutOfControlConclusionConclusionColumnName];
		}

		protected Dictionary<string, DbParameter> CreateParameters(QCParamVariableRange range)
		{
			// Mean and SD are passed as they are, with DbType.Double. SetObjectValues maps DBNull
			// back to null for both.
			return CollectionAdditory.CreateDictionary<string, DbParameter>(
			  paramVariableRangeNameColumnName,
			  DataAccess.CreateParameter("@" + paramVariableRangeNameColumnName, DbType.String, range.Name),
			  paramVariableRangeMeanColumnName,
			  DataAccess.CreateParameter("@" + paramVariableRangeMeanColumnName, DbType.Double, range.Mean),
			  paramVariableRangeSDColumnName, DataAccess.CreateParameter("@" + paramVariableRangeSDColumnName, DbType.Double, range.SD),
			  paramVariableRangeUnitColumnName, DataAccess.CreateParameter("@" + paramVariableRangeUnitColumnName, DbType.String, range.Unit));
		}

		protected void SetObjectValues(QCParamVariableRange range, DataRow row)
		{
			// Both nullable columns are read once and then checked against DBNull, so a stored
			// null becomes a null Mean or SD.
			object mean = row[paramVariableRangeMeanColumnName], sd = row[paramVariableRangeSDColumnName];

			range.Name = (string)row[paramVariableRangeNameColumnName];
			range.Mean = (mean != DBNull.Value) ? (double)mean : (double?)null;
			range.SD = (sd != DBNull.Value) ? (double)sd : (double?)null;
			range.Unit = (string)row[paramVariableRangeUnitColumnName];
		}

		protected Dictionary<string, DbParameter> CreateParameters(ParamObject param)
		{
			// A result row holds name, results, flags, limits, comment and status. The channel and
			// test keys are added by AddPointRow.
			var paramDict = new Dictionary<string, DbParameter>();
			paramDict.Add(resultsNameColumnName, DataAccess.CreateParameter("@" + resultsNameColumnName, DbType.String, param.Name));
			paramDict.Add(resultsFullNameColumnName, DataAccess.CreateParameter("@" + resultsFullNameColumnName, DbType.String, param.FullName));
			// Result, OrgResult and RefResult are each stored as text. A double is formatted with
			// the invariant culture, so ToParamResult can parse it back on reading.
			string resultStr = (param.Result is double) ? ((double)param.Result).ToString(CultureInfo.InvariantCulture) : (string)param.Result;
			paramDict.Add(resultsResultColumnName, DataAccess.CreateParameter("@" + resultsResultColumnName, DbType.String, resultStr));
			string orgResultStr = (param.OrgResult is double) ? ((double)param.OrgResult).ToString(CultureInfo.InvariantCulture) : (string)param.OrgResult;
			paramDict.Add(resultsOrgResultColumnName, DataAccess.CreateParameter("@" + resultsOrgResultColumnName, DbType.String, orgResultStr));
			paramDict.Add(resultsUnitColumnName, DataAccess.CreateParameter("@" + resultsUnitColumnName, DbType.String, param.Unit));
			paramDict.Add(resultsFlagColumnName, DataAccess.CreateParameter("@" + resultsFlagColumnName, DbType.Int32, (int)param.Flag));
			paramDict.Add(resultsOrgFlagColumnName, DataAccess.CreateParameter("@" + resultsOrgFlagColumnName, DbType.Int32, (int)param.OrgFlag));
			paramDict.Add(resultsHighColumnName, DataAccess.CreateParameter("@" + resultsHighColumnName, DbType.Double, param.High));
			paramDict.Add(resultsLowColumnName, DataAccess.CreateParameter("@" + resultsLowColumnName, DbType.Double, param.Low));
			paramDict.Add(resultsCommentColumnName, DataAccess.CreateParameter("@" + resultsCommentColumnName, DbType.String, param.Comment));
			paramDict.Add(resultsStatusColumnName, DataAccess.CreateParameter("@" + resultsStatusColumnName, DbType.Int32, (int)param.Status));
			string refResultStr = (param.RefResult is double) ? ((double)param.RefResult).ToString(CultureInfo.InvariantCulture) : (string)param.RefResult;
			paramDict.Add(resultsRefResultColumnName, DataAccess.CreateParameter("@" + resultsRefResultColumnName, DbType.String, refResultStr));
			paramDict.Add(resultsRefFlagColumnName, DataAccess.CreateParameter("@" + resultsRefFlagColumnName, DbType.Int32, (int)param.RefFlag));

			return paramDict;
		}

		protected void SetObjectValues(ParamObject param, DataRow row)
		{
			param.Name = (string)row[resultsNameColumnName];
			param.FullName = (string)row[resultsFullNameColumnName];
			// A DBNull result becomes "". ToParamResult cannot parse "", so the property holds the
			// empty string, not a number.
			param.Result = ToParamResult((row[resultsResultColumnName] as string) ?? "");
			param.OrgResult = ToParamResult((row[resultsOrgResultColumnName] as string) ?? "");
			param.Unit = (row[resultsUnitColumnName] as string) ?? "";
			param.Flag = (ParamFlag)(int)row[resultsFlagColumnName];
			param.OrgFlag = (ParamFlag)(int)row[resultsOrgFlagColumnName];
			param.High = (double)row[resultsHighColumnName];
			param.Low = (double)row[resultsLowColumnName];
			param.Comment = (row[resultsCommentColumnName] as string) ?? "";
			param.Status = (ParamObjectStatus)row[resultsStatusColumnName];
			// A null RefResult is turned into "" the same way as the other text results, so the
			// property holds an empty string and not null.
			if (row[resultsRefResultColumnName] == DBNull.Value)
			{
				param.RefResult = ToParamResult("");
			}
			else
			{
				param.RefResult = ToParamResult((string)row[resultsRefResultColumnName]);
			}
			param.RefFlag = (ParamFlag)(int)row[resultsRefFlagColumnName];
		}

		/// <summary>
		/// Deletes one point with every row that hangs from it and reports whether the point row
		/// itself was removed. A failed lookup of its tests returns false before anything is
		/// deleted.
		/// </summary>
		protected bool DeletePointRow(DBOptHandle handle, string pointIdentifier)
		{
			DataTable testsTable = null;
			bool isSuccess = false;
			try
			{
				/* 先查找test表，查出相关的test，连结果一起删除 */
				var tstce = new QuerySentence(testIdentifierColumnName, testTableName);
				// Test identifiers have to be read before the test rows go. Results are keyed by
				// test, not by point, so this read is the only way to find them.
				testsTable = DBOptService.Find(handle, tstce, tstce.AddCondition(LogicOptType.And, DBCompareOpt.Equal, new DBFieldInfo() { Table = testTableName, Column = testPointKeyColumnName, DataType = DbType.String }, pointIdentifier));
				if (testsTable == null)
				{
					return false;
				}

				// Each test's results are deleted one test at a time. The result of each delete is
				// not checked.
				foreach (DataRow row in testsTable.Rows)
				{
					string testIdentifier = (string)row[testIdentifierColumnName];

					/* 删除Result 子项 */
					var rstce = new QuerySentence();
					DBOptService.Delete(handle, rstce, resultsTableName, rstce.AddCondition(LogicOptType.And, DBCompareOpt.Equal, new DBFieldInfo() { Table = resultsTableName, Column = resultsTestKeyColumnName, DataType = DbType.String }, testIdentifier));
				}

				/* 删除Test 子项 */
				var deleteTstce = new QuerySentence();
				// Tests are removed only after their results, because the test identifiers came
				// from these rows.
				DBOptService.Delete(handle, deleteTstce, testTableName, deleteTstce.AddCondition(LogicOptType.And, DBCompareOpt.Equal, new DBFieldInfo() { Table = testTableName, Column = testPointKeyColumnName, DataType = DbType.String }, pointIdentifier));

				/* 删除FinalResult 子项 */
				if (!string.IsNullOrEmpty(pointFinalResultTableName))
				{
					var fstce = new QuerySentence();
					DBOptService.Delete(handle, fstce, pointFinalResultTableName, fstce.AddCondition(LogicOptType.And, DBCompareOpt.Equal, new DBFieldInfo() { Table = pointFinalResultTableName, Column = pointFinalResultPointKeyColumnName, DataType = DbType.String }, pointIdentifier));
				}

				/* 删除Point 一级子项 */
				// The child deletes above may rightly match no rows. The point row was read by the
				// caller, so deleting nothing here is a failure.
				var pstce = new QuerySentence();
				isSuccess = DBOptService.Delete(handle, pstce, pointTableName, pstce.AddCondition(LogicOptType.And, DBCompareOpt.Equal, new DBFieldInfo() { Table = pointTableName, Column = pointIdentifierColumnName, DataType = DbType.String }, pointIdentifier));

				return isSuccess;
			}
			finally
			{
				if (!isSuccess)
				{
					GenericLogger<TraceLogger>.RecordInfo(
						"QCBatchRepository.DeletePointRow:fail, handle is {0}, pointIdentifier is {1}, testsTable is {2}, isSuccess is {3}.",
						handle, pointIdentifier, testsTable, isSuccess);
				}
			}
		}

		/// <summary>
		/// Inserts one point, then its final results, tests and test results. Every insert is tried
		/// even after a failure, and each kind of failure has its own counter for the log.
		/// </summary>
		protected bool AddPointRow(DBOptHandle handle, QCPoint point)
		{
			int addPointFailCount = 0;
			int addPointFinalResultFailCount = 0;
			int addTestFailCount = 0;
			int addResultFailCount = 0;
			bool isSuccess = false;
			try
			{
				var channel = point.Owner;

				/* 先插入Point */
				var param = CreateParameters(point);
				// The channel identifier is read through IEntityObject<string> from point.Owner,
				// so the point must have an owner.
				param.Add(pointChannelKeyColumnName, DataAccess.CreateParameter("@" + pointChannelKeyColumnName, DbType.String, ((IEntityObject<string>)channel).Identifier));
				param.Add(pointIdentifierColumnName, DataAccess.CreateParameter("@" + pointIdentifierColumnName, DbType.String, point.Identifier));
				param.Add(pointRevisionColumnName, DataAccess.CreateParameter("@" + pointRevisionColumnName, DbType.String, point.Revision));
				// A failed point insert is counted but does not stop the child inserts that
				// follow.
				bool addPointRes = DBOptService.Insert(handle, param, pointTableName);
				addPointFailCount += addPointRes ? 0 : 1;

				/* 插入FinalResult */
				if (!string.IsNullOrEmpty(pointFinalResultTableName))
				{
					var finalResults = point.FinalResultsInternal;
					foreach (var finalResult in finalResults)
					{
						var finalResultPam = CreateParameters(finalResult);
						finalResultPam.Add(pointFinalResultChannelKeyColumnName, DataAccess.CreateParameter("@" + pointFinalResultChannelKeyColumnName, DbType.String, ((IEntityObject<string>)channel).Identifier));
						finalResultPam.Add(pointFinalResultPointKeyColumnName, DataAccess.CreateParameter("@" + pointFinalResultPointKeyColumnName, DbType.String, point.Identifier));
						bool addFinalResultRes = DBOptService.Insert(handle, finalResultPam, pointFinalResultTableName);
						addPointFinalResultFailCount += addFinalResultRes ? 0 : 1;
					}
				}

				/* 插入Test */
				var tests = point.Tests;
				// Each test is cast to QCTest for its parameters, and each result is keyed by both
				// channel and test identifier. That is how QueryChannelPoints attaches it back.
				foreach (var test in tests)
				{
					var testPam = CreateParameters((QCTest)test);
					testPam.Add(testChannelKeyColumnName, DataAccess.CreateParameter("@" + testChannelKeyColumnName, DbType.String, ((IEntityObject<string>)channel).Identifier));
					testPam.Add(testPointKeyColumnName, DataAccess.CreateParameter("@" + testPointKeyColumnName, DbType.String, point.Identifier));
					testPam.Add(testIdentifierColumnName, DataAccess.CreateParameter("@" + testIdentifierColumnName, DbType.String, test.Identifier));
					bool addTestRes = DBOptService.Insert(handle, testPam, testTableName);
					addTestFailCount += addTestRes ? 0 : 1;

					var results = test.Results;
					foreach (var result in results)
					{
						var resultPam = CreateParameters(result);
						resultPam.Add(resultsChannelKeyColumnName, DataAccess.CreateParameter("@" + resultsChannelKeyColumnName, DbType.String, ((IEntityObject<string>)channel).Identifier));
						resultPam.Add(resultsTestKeyColumnName, DataAccess.CreateParameter("@" + resultsTestKeyColumnName, DbType.String, test.Identifier));
						bool addResultRes = DBOptService.Insert(handle, resultPam, resultsTableName);
						addResultFailCount += addResultRes ? 0 : 1;
					}
				}

				// Any single failed insert of any kind makes the whole point fail.
				isSuccess = (addPointFailCount <= 0 && addPointFinalResultFailCount <= 0 && addTestFailCount <= 0 && addResultFailCount <= 0);
				return isSuccess;
			}
			finally
			{
				GenericLogger<TraceLogger>.RecordInfoIf(!isSuccess,
													   "QCBatchRepositoryBase.AddPointRow:fail, handle is {0}, point is {1}, addPointFailCount is {2}, addPointFinalResultFailCount is {3}, addTestFailCount is {4}, addResultFailCount is {5}, isSuccess is {6}.",
													   handle, point, addPointFailCount, addPointFinalResultFailCount, addTestFailCount, addResultFailCount, isSuccess);
			}
		}

		/// <summary>
		/// Writes every point of the channel through AddPointRow. A failure is counted and the rest
		/// are still written.
		/// </summary>
		protected bool AddPointRows(DBOptHandle handle, QCChannel channel)
		{
			int addPointFailCount = 0;
			bool isSuccess = false;
			try
			{
				foreach (var p in channel.Points)
				{
					bool res = AddPointRow(handle, (QCPoint)p);
					addPointFailCount += res ? 0 : 1;
				}

				isSuccess = (addPointFailCount <= 0);
				return isSuccess;
			}
			finally
			{
				if (!isSuccess)
				{
					GenericLogger<TraceLogger>.RecordInfo(
						"QCBatchRepositoryBase.AddPointRows:fail, handle is {0}, channel is {1}, addPointFailCount is {2}, isSuccess is {3}.",
						handle, channel, addPointFailCount, isSuccess);
				}
			}
		}

		/// <summary>
		/// Called by BufferPool as the loader for a missing identifier. It opens a read-only
		/// operation, builds the batch, and returns null when an exception is not critical.
		/// </summary>
		protected virtual object QueryBatch(object key)
		{
			var sw = new Stopwatch();
			sw.Start();

			DBOptHandle handle = null;
			TBatchInternal batch = default(TBatchInternal);
			bool isSuccess = false;
			try
			{
				handle = DBOptService.BeginOperating(DBOptType.OnlyRead, ConStr);
				// A key that is not a string becomes null through the as cast and is passed on as
				// the identifier.
				batch = QueryBatch(handle, key as string);
				DBOptService.FinishOperated(handle);

				// Only a null batch counts as failure here. A batch whose channels or ORM values
				// failed is still returned, and the inner method logs it.
				isSuccess = (batch != null);
				return batch;
			}
			catch (Exception e)
			{
				GenericLogger<ExceptionLogger>.RecordInfo(e);
				// The handle is handed to ProcessException before a possible rethrow, so the read
				// operation is wound up on both paths.
				DBOptService.ProcessException(handle);
				if (ExceptionHelper.IsCritialException(e))
				{
					throw;
				}
				return null;
			}
			finally
			{
				sw.Stop();
				// The finally block logs failures and also successful loads that reach
				// LongOptTimeThreshold, so slow loads are visible.
				bool unexpected = (sw.ElapsedMilliseconds >= LongOptTimeThreshold);
				if (!isSuccess || unexpected)
				{
					GenericLogger<TraceLogger>.RecordInfo(
						"QCBatchRepositoryBase.QueryBatch:fail or unexpected, this is {0}, key is {1}, sw.ElapsedMilliseconds is {2}, handle is {3}, batch is {4}, isSuccess is {5}, unexpected is {6}.",
						this, key, sw.ElapsedMilliseconds, handle, batch, isSuccess, unexpected);
				}
			}
		}

		/// <summary>
		/// Reads the batch row by identifier, fills the batch and its parts, then loads all
		/// channels. Only a missing or duplicated batch row returns null.
		/// </summary>
		protected virtual TBatchInternal QueryBatch(DBOptHandle handle, string identifier)
		{
			DataTable table = null;
			int batchSetValuesFailCount = 0;
			List<QCChannel> channels = null;
			bool isSuccess = false;
			try
			{
				var stce = new QuerySentence("*", batchTableName);
				var param = new DbParameter[] { 
					stce.AddCondition(LogicOptType.And, DBCompareOpt.Equal,
						new DBFieldInfo() { Table = batchTableName, Column = batchIdentifierColumnName, DataType = DbType.String },
						identifier) };
				table = DBOptService.Find(handle, stce, param);
				if (table == null)
				{
					return null;
				}
				int rowCount = table.Rows.Count;
				// Zero rows or more than one row are both treated as not found, so duplicates
				// never produce a batch.
				if (rowCount != 1)
				{
					return null;
				}

				// The revision stored in the row becomes the batch's revision. DoUpdateSerial
				// later compares that revision against the database.
				var batch = CreateBatch(identifier, (string)table.Rows[0][batchRevisionColumnName]);
				var instrument = new QCInstrumentInfo();
				var userId = new QCUserIdentifier();
				var material = new QCMaterialInfo();
				var count = new QCCountInfo();
				// Only the batch and the parts whose save flag is on are filled by ORM mapping.
				// Parts that are switched off stay newly built empty objects.
				var arobjs = new object[] { batch, saveUserIdentifier ? userId : null, saveMaterialInfo ? material : null, saveCountInfo ? count : null };
				var vec = arobjs.Where(o => o != null).ToArray();
				foreach (var arobj in vec)
				{
					Type t = arobj.GetType();
					bool setRes = OrmMapService.SetObjectValues(t, t.FullName, arobj, table.Rows[0]);
					// A failed ORM mapping is counted and the loop goes on, so the remaining
					// objects are still filled.
					batchSetValuesFailCount += setRes ? 0 : 1;
				}
				// The instrument columns are not ORM-mapped. They go through the dedicated
				// overload, which honours saveInstrumentQCChannelType.
				SetObjectValues(instrument, table.Rows[0]);

				// All four parts are attached whether saved or not, so callers never see null
				// parts on a loaded batch.
				batch.InstrumentInfo = instrument;
				batch.UserIdentifier = userId;
				batch.MaterialInfo = material;
				batch.CountInfo = count;

				/* query channels */
				channels = QueryChannels(handle, batch);
				// When channels fail to load, the batch keeps whatever channel list CreateBatch
				// gave it.
				if (channels != null)
				{
					batch.Channels = channels.Cast<IQCChannel>().ToList();
				}

				// The batch is returned even when isSuccess is false. The failure is only logged
				// with the row count, the mapping failures and the channel result.
				isSuccess = (batchSetValuesFailCount <= 0 && channels != null);
				return batch;
			}
			finally
			{
				if (!isSuccess)
				{
					GenericLogger<TraceLogger>.RecordInfo(
						"QCBatchRepositoryBase.QueryBatch:fail, this is {0}, handle is {1}, identifier is {2}, table is {3}, rowCount is {4}, setValueFailCount is {5}, queryChannelsRes is {6}, isSuccess is {7}.",
						this, handle, identifier, table, table == null ? 0 : table.Rows.Count, batchSetValuesFailCount, channels, isSuccess);
				}
			}
		}

		/// <summary>
		/// Loads the monthly limits of one channel. An empty table name gives an empty list. A null
		/// query result gives null, which makes QueryChannels fail the whole batch.
		/// </summary>
		protected List<QCParamVariableRange> QueryChannelMonthlyLimits(DBOptHandle handle, QCChannel channel)
		{
			DataTable table = null;
			bool isSuccess = false;
			try
			{
				if (string.IsNullOrEmpty(channelMonthlyLimitTableName))
				{
					isSuccess = true;
					// An empty list rather than null keeps a switched-off table from looking like
					// a failed read.
					return new List<QCParamVariableRange>();
				}
				var stce = new QuerySentence("*", channelMonthlyLimitTableName);
				table = DBOptService.Find(handle, stce, stce.AddCondition(LogicOptType.And, DBCompareOpt.Equal, new DBFieldInfo() { Table = channelMonthlyLimitTableName, Column = monthlyLimitChannelKeyColumnName, DataType = DbType.String }, channel.Identifier));
				if (table == null)
				{
					return null;
				}

				var queryRes = new List<QCParamVariableRange>();
				foreach (DataRow row in table.Rows)
				{
					var variableRange = new QCParamVariableRange();
					SetObjectValues(variableRange, row);
					queryRes.Add(variableRange);
				}

				isSuccess = true;
				return queryRes;
			}
			finally
			{
				if (!isSuccess)
				{
					GenericLogger<TraceLogger>.RecordInfo(
						"QCBatchRepositoryBase.QueryMonthlyChannelLimit:fail, this is {0}, handle is {1}, channel is {2}, table is {3}, isSuccess is {4}.",
						this, handle, channel, table, isSuccess);
				}
			}
		}

		/// <summary>
		/// Loads the ref limits of one channel. There is no switched-off case, so the ref-limit
		/// table name must be set. Only a null table returns null.
		/// </summary>
		protected List<QCParamRefLimit> QueryChannelRefLimits(DBOptHandle handle, QCChannel channel)
		{
			DataTable table = null;
			bool isSuccess = false;
			try
			{
				var stce = new QuerySentence("*", channelRefLimitTableName);
				table = DBOptService.Find(handle, stce, stce.AddCondition(LogicOptType.And, DBCompareOpt.Equal, new DBFieldInfo() { Table = channelRefLimitTableName, Column = channelRefLimitChannelKeyColumnName, DataType = DbType.String }, channel.Identifier));
				if (table == null)
				{
					return null;
				}
				var rows = GetRows(table);
				var queryRes = rows.Select(
					r =>
					{
						var refLimit = new QCParamRefLimit();
						SetObjectValues(refLimit, r);
						return refLimit;
					}).ToList();

				isSuccess = true;
				return queryRes;
			}
			finally
			{
				GenericLogger<TraceLogger>.RecordInfoIf(!isSuccess,
													   "QCBatchRepositoryBase.QueryChannelRefLimits:fail, this is {0}, handle is {1}, channel is {2}, refLimitsTable is {3}, isSuccess is {4}.",
													   this, handle, channel, table, isSuccess);
			}
		}

		/// <summary>
		/// Loads predefined values by channel key. An empty table name gives an empty list, and a
		/// null query result gives null.
		/// </summary>
		protected List<QCParamVariableRange> QueryChannelPredefineValues(DBOptHandle handle, QCChannel channel)
		{
			DataTable table = null;
			bool isSuccess = false;
			try
			{
				if (string.IsNullOrEmpty(channelPredefineValueTableName))
				{
					isSuccess = true;
					return new List<QCParamVariableRange>();
				}
				var stce = new QuerySentence("*", channelPredefineValueTableName);
				table = DBOptService.Find(handle, stce, stce.AddCondition(LogicOptType.And, DBCompareOpt.Equal, new DBFieldInfo() { Table = channelPredefineValueTableName, Column = channelPredefineValueChannelKeyColumnName, DataType = DbType.String }, channel.Identifier));
				if (table == null)
				{
					return null;
				}
				var rows = GetRows(table);
				var queryRes = rows.Select(
					r =>
					{
						var pdv = new QCParamVariableRange();
						SetObjectValues(pdv, r);
						return pdv;
					}).Where(pdv => pdv != null).ToList();

				isSuccess = true;
				return queryRes;
			}
			finally
			{
				if (!isSuccess)
				{
					GenericLogger<TraceLogger>.RecordInfo(
						"QCBatchRepositoryBase.QueryChannelPredefineValues:fail, this is {0}, handle is {1}, channel is {2}, predefineValuesTable is {3}, isSuccess is {4}.",
						this, handle, channel, table, isSuccess);
				}
			}
		}

		/// <summary>
		/// Loads the channel's limits by channel key, with the same empty-name and null-table rules
		/// as the other child readers.
		/// </summary>
		protected List<QCParamVariableRange> QueryChannelLimits(DBOptHandle handle, QCChannel channel)
		{
			DataTable table = null;
			bool isSuccess = false;
			try
			{
				if (string.IsNullOrEmpty(channelLimitTableName))
				{
					isSuccess = true;
					return new List<QCParamVariableRange>();
				}
				var stce = new QuerySentence("*", channelLimitTableName);
				table = DBOptService.Find(handle, stce, stce.AddCondition(LogicOptType.And, DBCompareOpt.Equal, new DBFieldInfo() { Table = channelLimitTableName, Column = limitChannelKeyColumnName, DataType = DbType.String }, channel.Identifier));
				if (table == null)
				{
					return null;
				}

				var queryRes = new List<QCParamVariableRange>();
				foreach (DataRow row in table.Rows)
				{
					var variableRange = new QCParamVariableRange();
					SetObjectValues(variableRange, row);
					queryRes.Add(variableRange);
				}

				isSuccess = true;
				return queryRes;
			}
			finally
			{
				if (!isSuccess)
				{
					GenericLogger<TraceLogger>.RecordInfo(
						"QCBatchRepositoryBase.QueryChannelLimit:fail, this is {0}, handle is {1}, channel is {2}, table is {3}, isSuccess is {4}.",
						this, handle, channel, table, isSuccess);
				}
			}
		}

		/// <summary>
		/// Loads the channel's recent out-of-control conclusions by channel key, with the same
		/// empty-name and null-table rules.
		/// </summary>
		protected List<QCParamOutOfControlConclusion> QueryChannelOutOfControlConclusions(DBOptHandle handle, QCChannel channel)
		{
			DataTable table = null;
			bool isSuccess = false;
			try
			{
				if (string.IsNullOrEmpty(channelOutOfControlConclusionTableName))
				{
					isSuccess = true;
					return new List<QCParamOutOfControlConclusion>();
				}
				var stce = new QuerySentence("*", channelOutOfControlConclusionTableName);
				table = DBOptService.Find(handle, stce, stce.AddCondition(LogicOptType.And, DBCompareOpt.Equal, new DBFieldInfo() { Table = channelOutOfControlConclusionTableName, Column = outOfControlConclusionChannelKeyColumnName, DataType = DbType.String }, channel.Identifier));
				if (table == null)
				{
					return null;
				}

				var queryRes = new List<QCParamOutOfControlConclusion>();
				foreach (DataRow row in table.Rows)
				{
					var conclusion = new QCParamOutOfControlConclusion();
					SetObjectValues(conclusion, row);
					queryRes.Add(conclusion);
				}

				isSuccess = true;
				return queryRes;
			}
			finally
			{
				if (!isSuccess)
				{
					GenericLogger<TraceLogger>.RecordInfo(
						"QCBatchRepositoryBase.QueryChannelOutOfControlConclusions:fail, this is {0}, handle is {1}, channel is {2}, table is {3}, isSuccess is {4}.",
						this, handle, channel, table, isSuccess);
				}
			}
		}

		/// <summary>
		/// Attaches final-result rows of one channel to the points already loaded, matched by point
		/// key. It returns nothing, so a null table just leaves the points without final results.
		/// </summary>
		protected void QueryFinalResults(DBOptHandle handle, QCChannel channel, Dictionary<string, QCPoint> points)
		{
			DataTable table = null;
			int invalidResultCount = 0;
			bool isSuccess = false;
			try
			{
				if (string.IsNullOrEmpty(pointFinalResultTableName))
				{
					isSuccess = true;
					return;
				}
				var stce = new QuerySentence("*", pointFinalResultTableName);
				table = DBOptService.Find(handle, stce, stce.AddCondition(LogicOptType.And, DBCompareOpt.Equal, new DBFieldInfo() { Table = pointFinalResultTableName, Column = pointFinalResultChannelKeyColumnName, DataType = DbType.String }, channel.Identifier));
				if (table == null)
				{
					return;
				}
				foreach (DataRow row in table.Rows)
				{
					string pointIdentifier = (string)row[pointFinalResultPointKeyColumnName];
					QCPoint point = null;
					// A row whose point key is not among the loaded points is counted and skipped.
					// Only the log reflects it.
					points.TryGetValue(pointIdentifier, out point);
					if (point == null)
					{
						invalidResultCount++;
						continue;
					}
					var finalResult = new QCPointParamFinalResult();
					SetObjectValues(finalResult, row);
					point.FinalResultsInternal.Add(finalResult);
				}

				isSuccess = (invalidResultCount <= 0);
				return;
			}
			finally
			{
				GenericLogger<TraceLogger>.RecordInfoIf(!isSuccess,
													   "QCBatchRepositoryBase.QueryFinalResults:fail, this is {0}, channel is {1}, resultsTable is {2}, invalidResultCount is {3}.",
													   this, channel, table, invalidResultCount);
			}
		}

		/// <summary>
		/// Loads every point of a channel with its tests and their results, using three queries by
		/// channel key instead of one per point. Returns null only when one of those queries fails.
		/// </summary>
		protected List<QCPoint> QueryChannelPoints(DBOptHandle handle, QCChannel channel)
		{
			DataTable pointsTable = null, testsTable = null, resultsTable = null;
			int invalidTestCount = 0, invalidResultCount = 0;
			bool isSuccess = false;
			try
			{
				var pstce = new QuerySentence("*", pointTableName);
				// Points come back in ascending Time order and tests in ascending TestTime order,
				// so each point's test list is time-ordered. Results are not sorted.
				pstce.AddSortOrder(pointTimeColumnName, DBSortOrder.Asc);
				var tstce = new QuerySentence("*", testTableName);
				tstce.AddSortOrder(testTestTimeColumnName, DBSortOrder.Asc);
				var rstce = new QuerySentence("*", resultsTableName);
				pointsTable = DBOptService.Find(handle, pstce, pstce.AddCondition(LogicOptType.And, DBCompareOpt.Equal, new DBFieldInfo() { Table = pointTableName, Column = pointChannelKeyColumnName, DataType = DbType.String }, channel.Identifier));
				testsTable = DBOptService.Find(handle, tstce, tstce.AddCondition(LogicOptType.And, DBCompareOpt.Equal, new DBFieldInfo() { Table = testTableName, Column = testChannelKeyColumnName, DataType = DbType.String }, channel.Identifier));
				resultsTable = DBOptService.Find(handle, rstce, rstce.AddCondition(LogicOptType.And, DBCompareOpt.Equal, new DBFieldInfo() { Table = resultsTableName, Column = resultsChannelKeyColumnName, DataType = DbType.String }, channel.Identifier));
				if (pointsTable == null || testsTable == null || resultsTable == null)
				{
					return null;
				}

				var queryRes = new List<QCPoint>();
				foreach (DataRow row in pointsTable.Rows)
				{
					var pt = new QCPoint((string)row[pointIdentifierColumnName], (string)row[pointRevisionColumnName], channel);
					SetObjectValues(pt, row);
					queryRes.Add(pt);
				}
				// ToDictionary throws on a duplicate point identifier, so identifiers must be
				// unique within a channel.
				var queryPts = queryRes.ToDictionary(pt => pt.Identifier);
				var test2Rets = new List<QCTest>();
				foreach (DataRow testRow in testsTable.Rows)
				{
					var testPtIdt = (string)testRow[testPointKeyColumnName];
					QCPoint testPt = null;
					// A test whose point key matches no loaded point is counted and dropped.
					queryPts.TryGetValue(testPtIdt, out testPt);
					if (testPt == null)
					{
						invalidTestCount++;
						continue;
					}
					var tst = new QCTest((string)testRow[testIdentifierColumnName], testPt);
					SetObjectValues(tst, testRow);
					testPt.TestsInternal.Add(tst);
					test2Rets.Add(tst);
				}
				// Test identifiers must also be unique within the channel for this dictionary.
				// Results are matched to tests through it.
				var testIdt2Rets = test2Rets.ToDictionary(t => t.Identifier);
				foreach (DataRow resultRow in resultsTable.Rows)
				{
					string resTestIdt = (string)resultRow[resultsTestKeyColumnName];
					QCTest resTest = null;
					testIdt2Rets.TryGetValue(resTestIdt, out resTest);
					if (resTest == null)
					{
						invalidResultCount++;
						continue;
					}
					var result = new ParamObject();
					SetObjectValues(result, resultRow);
					resTest.ResultsInternal.Add(result);
				}
				// Final results are attached last, after every point exists in queryPts.
				QueryFinalResults(handle, channel, queryPts);

				// Orphan tests or results are only logged. The points that were built are still
				// returned.
				isSuccess = (invalidTestCount <= 0 && invalidResultCount <= 0);
				return queryRes;
			}
			finally
			{
				GenericLogger<TraceLogger>.RecordInfoIf(!isSuccess,
													   "QCBatchRepositoryBase.QueryChannelPoints:fail, handle is {0}, channel is {1}, pointsTable is {2}, testsTable is {3}, resultsTable is {4}, invalidTestCount is {5}, invalidResultCount is {6}, isSuccess is {7}.",
													   handle, channel, pointsTable, testsTable, resultsTable, invalidTestCount, invalidResultCount, isSuccess);
			}
		}

		/// <summary>
		/// Brings the stored points of every channel in line with the batch and adds Points to
		/// parts when anything is written. Only channels currently in batch.Channels are compared.
		/// </summary>
		protected bool UpdatePoints(DBOptHandle handle, TBatchInternal batch, ref QCBatchRepositoryUpdateParts parts)
		{
			int queryPointsFailCount = 0;
			int addPointFailCount = 0;
			int deletePointFailCount = 0;
			int updatePointFailCount = 0;
			bool isSuccess = false;
			try
			{
				foreach (var ch in batch.Channels)
				{
					// Only the channel key, revision and identifier columns are read, which is all
					// the comparison needs.
					string[] fields = new string[] { pointChannelKeyColumnName, pointRevisionColumnName, pointIdentifierColumnName };
					var stce = new QuerySentence(string.Join(",", fields), pointTableName);
					DataTable pointsTable = DBOptService.Find(handle, stce, stce.AddCondition(LogicOptType.And, DBCompareOpt.Equal, new DBFieldInfo() { Table = pointTableName, Column = pointChannelKeyColumnName, DataType = DbType.String }, ch.Identifier));
					if (pointsTable == null)
					{
						queryPointsFailCount++;
						continue;
					}
					var oldPointsDict = new Dictionary<string, DataRow>();
					foreach (DataRow row in pointsTable.Rows)
					{
						// Add throws on a duplicate stored identifier, so a channel must not hold
						// two point rows with the same identifier.
						oldPointsDict.Add((string)row[pointIdentifierColumnName], row);
					}
					var newPointsDict = ((QCChannel)ch).Points.ToDictionary(pt => pt.Identifier, pt => (QCPoint)pt);
					// The union walks every identifier once. For example, stored {a:r1, b:r1}
					// against new {b:r2, c:r1} deletes a, replaces b and adds c. A point with the
					// same revision on both sides is left alone.
					var listIdts = newPointsDict.Keys.Union(oldPointsDict.Keys).ToList();
					foreach (var idt in listIdts)
					{
						bool isOldContains = oldPointsDict.ContainsKey(idt);
						bool isNewContains = newPointsDict.ContainsKey(idt);
						if (!isOldContains)
						{
							/* Add. */
							parts |= QCBatchRepositoryUpdateParts.Points;
							// The Points flag is set before the write, so parts reports Points
							// even when that write then fails.
							bool addPointRes = AddPointRow(handle, newPointsDict[idt]);
							addPointFailCount += addPointRes ? 0 : 1;
						}
						else if (!isNewContains)
						{
							/* Delete. */
							parts |= QCBatchRepositoryUpdateParts.Points;
							bool deletePointRes = DeletePointRow(handle, idt);
							deletePointFailCount += deletePointRes ? 0 : 1;
						}
						else if ((string)oldPointsDict[idt][pointRevisionColumnName] != newPointsDict[idt].Revision)
						{
							/* Update. */
							parts |= QCBatchRepositoryUpdateParts.Points;
							// A changed point is replaced by a delete and a fresh insert of its
							// whole subtree. Both run even if the delete fails, and either failure
							// counts as one failed update.
							bool deleteOldPointRes = DeletePointRow(handle, idt), addNewPointRes = AddPointRow(handle, newPointsDict[idt]);
							updatePointFailCount += (deleteOldPointRes && addNewPointRes) ? 0 : 1;
						}
					}
				}

				// A failed point query for any channel also makes the update fail, though the
				// other channels were still processed.
				isSuccess = (queryPointsFailCount <= 0 && addPointFailCount <= 0 && deletePointFailCount <= 0 && updatePointFailCount <= 0);
				return isSuccess;
			}
			finally
			{
				if (!isSuccess)
				{
					GenericLogger<TraceLogger>.RecordInfo(
						"QCBatchRepositoryBase.UpdatePoints:fail, handle is {0}, batch is {1}, parts is {2}, queryPointsFailCount is {3}, addPointFailCount is {4}, deletePointFailCount is {5}, updatePointFailCount is {6}, isSuccess is {7}.",
						handle, batch, parts, queryPointsFailCount, addPointFailCount, deletePointFailCount, updatePointFailCount, isSuccess);
				}
			}
		}

		/// <summary>
		/// Turns stored text back into a double when it parses under the invariant culture, and
		/// otherwise keeps the string. For example "12" becomes 12.0, while "" and "&lt;0.1" stay
		/// strings.
		/// </summary>
		private static object ToParamResult(string result)
		{
			var doubleResult = 0.0;

			return double.TryParse(result, NumberStyles.AllowLeadingSign |
						NumberStyles.AllowLeadingWhite | NumberStyles.AllowTrailingWhite |
						NumberStyles.AllowDecimalPoint | NumberStyles.AllowThousands |
						NumberStyles.AllowExponent, CultureInfo.InvariantCulture,
						out doubleResult) ? doubleResult : (object)result;
		}

		/// <summary>
		/// Runs a condition list against the batch table and returns the matching identifiers in a
		/// container. Terms are added in list order, each with its own logic operator.
		/// </summary>
		private ARContainer<TBatch> QueryAdvancedBatches(List<QueryBatchCondition> conditions)
		{
			// A null or empty list throws instead of querying the whole table.
			if (conditions == null || conditions.Count <= 0)
			{
				throw new ArgumentException("conditions");
			}
			DataTable table = null;
			bool isSuccess = false;
			try
			{
				var stce = new QuerySentence(batchIdentifierColumnName, batchTableName);
				var paramList = new List<DbParameter>();
				// Each logical column is mapped to its real name through batchColumnMap. A column
				// missing from the map throws KeyNotFoundException.
				conditions.ForEach(
					c =>
					paramList.Add(
						stce.AddCondition(c.LogicOpt, c.CompareOpt, new DBFieldInfo() { Table = batchTableName, Column = batchColumnMap[c.ColumnName], DataType = c.DataType }, c.ColumnValue)));
				table = Query(stce, paramList.ToArray());
				if (table == null)
				{
					return null;
				}
				var rows = GetRows(table);
				var identfiers = rows.Select(r => (string)r[batchIdentifierColumnName]).ToList();
				var batches = new ARContainer<TBatch>(identfiers, Query);
				isSuccess = true;
				return batches;
			}
			finally
			{
				if (!isSuccess)
				{
					// Conditions are joined through their ToString, so the log lists every term
					// with its column, operator and value.
					GenericLogger<TraceLogger>.RecordInfo(
						"QCBatchRepositoryBase.QueryAdvancedBatches:fail, this is {0}, conditions is {1}, isSuccess is {2}.",
						this, string.Join(",", conditions), isSuccess);
				}
			}
		}

		/// <summary>
		/// Loader used by the containers: each identifier is resolved through BufferPool, with
		/// QueryBatch filling misses.
		/// </summary>
		private object Query(object key)
		{
			return BufferPool.GetObject(key, QueryBatch);
		}

		private void InitBatchColumnMap()
		{
			// Clearing first makes the map reflect only the current field values, even if this
			// runs more than once.
			batchColumnMap.Clear();
			batchColumnMap.Add(BatchColumnName.SerialNo, batchInstrumentSerialNoColumnName);
			batchColumnMap.Add(BatchColumnName.BatchNo, batchNoColumnName);
			batchColumnMap.Add(BatchColumnName.Level, batchLevelColumnName);
			batchColumnMap.Add(BatchColumnName.SampleID, batchSampleIDColumnName);
			batchColumnMap.Add(BatchColumnName.SampleMode, batchSampleModeColumnName);
			batchColumnMap.Add(BatchColumnName.Usable, batchUsableColumnName);
			batchColumnMap.Add(BatchColumnName.InstrumentQCChannelType, batchInstrumentQCChannelTypeColumnName);
		}

		/// <summary>
		/// Table names start empty and are set by derived repositories. The predefined-value,
		/// limit, conclusion, monthly-limit and final-result tables may stay empty to switch them
		/// off.
		/// </summary>
		protected string batchTableName = string.Empty;
		protected string channelRefLimitTableName = string.Empty;
		protected string channelPredefineValueTableName = string.Empty;
		protected string channelTableName = string.Empty;
		protected string channelLimitTableName = string.Empty;
		protected string channelOutOfControlConclusionTableName = string.Empty;
		protected string channelMonthlyLimitTableName = string.Empty;
		protected string pointTableName = string.Empty;
		protected string pointFinalResultTableName = string.Empty;
		protected string testTableName = string.Empty;
		protected string resultsTableName = string.Empty;

		/// <summary>
		/// Default column names, which derived repositories may replace. The SQL text in
		/// QueryAnalyzedBatches and QueryActiveAnalyzedBatches writes some names literally and does
		/// not follow these fields.
		/// </summary>
		protected string batchIdentifierColumnName = "Identifier";
		protected string batchRevisionColumnName = "Revision";
		protected string batchSampleIDColumnName = "SampleID";
		protected string batchLevelColumnName = "MaterialLevel";
		protected string batchSampleModeColumnName = "SampleMode";
		/// <summary>
		/// The usable state of a batch is kept in the State column.
		/// </summary>
		protected string batchUsableColumnName = "State";

		protected string channelRefLimitBatchKeyColumnName = "BatchKey";
		protected string channelRefLimitChannelKeyColumnName = "ChannelKey";

		protected string channelPredefineValueBatchKeyColumnName = "BatchKey";
		protected string channelPredefineValueChannelKeyColumnName = "ChannelKey";

		protected string channelIdentifierColumnName = "Identifier";
		protected string channelBatchKeyColumnName = "BatchKey";

		protected string limitBatchKeyColumnName = "BatchKey";
		protected string limitChannelKeyColumnName = "ChannelKey";

		protected string outOfControlConclusionBatchKeyColumnName = "BatchKey";
		protected string outOfControlConclusionChannelKeyColumnName = "ChannelKey";

		protected string monthlyLimitBatchKeyColumnName = "BatchKey";
		protected string monthlyLimitChannelKeyColumnName = "ChannelKey";

		protected string pointChannelKeyColumnName = "ChannelKey";
		protected string pointIdentifierColumnName = "Identifier";
		protected string pointRevisionColumnName = "Revision";
		protected string pointTimeColumnName = "Time";

		protected string pointFinalResultChannelKeyColumnName = "ChannelKey";
		protected string pointFinalResultPointKeyColumnName = "PointKey";

		protected string testChannelKeyColumnName = "ChannelKey";
		protected string testPointKeyColumnName = "PointKey";
		protected string testIdentifierColumnName = "Identifier";
		protected string testTestTimeColumnName = "TestTime";

		protected string batchInstrumentSerialNoColumnName = "InstrumentSerialNo";
		protected string batchInstrumentQCChannelTypeColumnName = "InstrumentQCChannelType";
		protected string batchNoColumnName = "BatchNo";

		protected string resultsChannelKeyColumnName = "ChannelKey";
		protected string resultsTestKeyColumnName = "TestKey";
		protected string resultsNameColumnName = "Name";
		protected string resultsFullNameColumnName = "FullName";
		protected string resultsResultColumnName = "Result";
		protected string resultsOrgResultColumnName = "OrgResult";
		protected string resultsUnitColumnName = "Unit";
		protected string resultsFlagColumnName = "Flag";
		protected string resultsOrgFlagColumnName = "OrgFlag";
		protected string resultsHighColumnName = "High";
		protected string resultsLowColumnName = "Low";
		protected string resultsCommentColumnName = "Comment";
		protected string resultsStatusColumnName = "Status";
		protected string resultsRefResultColumnName = "RefResult";
		protected string resultsRefFlagColumnName = "RefFlag";

		protected string paramVariableRangeNameColumnName = "Name";
		protected string paramVariableRangeMeanColumnName = "Mean";
		protected string paramVariableRangeSDColumnName = "SD";
		protected string paramVariableRangeUnitColumnName = "Unit";

		protected string paramOutOfControlConclusionNameColumnName = "Name";
		protected string paramOutOfControlConclusionConditionColumnName = "Condition";
		protected string paramOutOfControlConclusionTimeColumnName = "Time";
		protected string paramOutOfControlConclusionConclusionColumnName = "Conclusion";

		/// <summary>
		/// Filled by InitBatchColumnMap in the constructor and read only by QueryAdvancedBatches.
		/// </summary>
		private Dictionary<BatchColumnName, string> batchColumnMap = new Dictionary<BatchColumnName, string>();

		/// <summary>
		/// When off, the matching part is neither written by CreateBatchParameters nor read by
		/// QueryBatch. It is loaded as an empty new object.
		/// </summary>
		protected bool saveUserIdentifier = false;
		protected bool saveMaterialInfo = false;
		protected bool saveCountInfo = false;
		/// <summary>
		/// Controls whether the instrument channel type column is written and read, in
		/// CreateParameters and SetObjectValues for QCInstrumentInfo.
		/// </summary>
		protected bool saveInstrumentQCChannelType = false;
	}
}
