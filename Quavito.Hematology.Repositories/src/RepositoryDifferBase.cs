/*
 * Turns row-level snapshot differences into ModifiedInfo records that describe database changes.
 * After the base handling runs, an update becomes one Update entry that holds only the changed
 * columns as parameters. A substitution becomes a Delete of the old row followed by one Add for
 * each new row, carrying every column. Rows are found by equality conditions on their key columns,
 * joined with AND by AddConditionParameters, and ConvertClrTypeToDbType picks each parameter's
 * DbType from the column's CLR type.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Collections.Generic;
using Quavito.Hematology.Utility;
using Quavito.Hematology.Logger;
using Quavito.Hematology.DataBaseService;

namespace Quavito.Hematology.Repositories
{
	/// <summary>
	/// DifferBase的子类，该类实现了新增、编辑、删除的差异做ModifiedInfo记录的功能。
	/// </summary>
	public class RepositoryDifferBase<TDiff> : DataTableSnapshotDifferBase<TDiff>
		where TDiff : DiffBase
	{
		#region DataTableSnapshotDifferBase<TDiff>子类重载的处理过程
		/// <summary>
		/// 处理编辑过程的差异
		/// </summary>
		/// <param name="difference"></param>
		/// <param name="oldTable"></param>
		/// <param name="newTable"></param>
		/// <param name="key"></param>
		/// <param name="updateDifference"></param>
		protected override void AddUpdateDifference(TDiff difference, IDataTableSnapshotSchema oldTable,
			IDataTableSnapshotSchema newTable, DiffGroupItem key, Dictionary<string, object> updateDifference)
		{
			// 变化修改
			base.AddUpdateDifference(difference, oldTable, newTable, key, updateDifference);

			// Column types are looked up in the old table's schema, using the changed column names
			// as keys.
			string tableName = oldTable.TableName;
			DataColumnCollectionSnapshot columns = oldTable.Columns;

			QuerySentence stce = new QuerySentence();
			Dictionary<string, DbParameter> changeParameters = new Dictionary<string, DbParameter>();
			foreach (KeyValuePair<string, object> pair in updateDifference)
			{
				string columnName = pair.Key;
				object val = pair.Value;
				DataColumnSnapshot column = columns[columnName];
				Type dataType = column.DataType;
				DbType dbType = ConvertClrTypeToDbType(dataType);

				// Parameter names are "@" plus the column name: a changed Int32 column Count with
				// value 5 gives @Count, DbType.Int32, 5, stored under the key "Count".
				DbParameter parameter = DataAccess.CreateParameter("@" + columnName, dbType, val);
				changeParameters.Add(columnName, parameter);
			}

			List<DbParameter> conditionParameters = new List<DbParameter>();
			// The WHERE part matches the row by the values of its key columns taken from key.Row.
			AddConditionParameters(tableName, columns, key, stce, conditionParameters);

			difference.Add(new ModifiedInfo(tableName, stce, changeParameters,
				UpdateType.Update, conditionParameters.ToArray()));
		}

		/// <summary>
		/// 处理下发过程的差异
		/// </summary>
		/// <param name="difference"></param>
		/// <param name="oldTable"></param>
		/// <param name="newTable"></param>
		/// <param name="key"></param>
		/// <param name="oldItems"></param>
		/// <param name="newItems"></param>
		protected override void AddSubstitutionDifference(TDiff difference, IDataTableSnapshotSchema oldTable,
			IDataTableSnapshotSchema newTable, DiffGroupItem key, List<DiffGroupItem> oldItems, List<DiffGroupItem> newItems)
		{
			base.AddSubstitutionDifference(difference, oldTable, newTable, key, oldItems, newItems);

			string tableName = oldTable.TableName;
			DataColumnCollectionSnapshot columns = oldTable.Columns;

			// 先记录修改成删除状态的语句，记录旧数据
			QuerySentence stce = new QuerySentence();
			// 注意，需要为修改成删除的语句添加条件
			List<DbParameter> conditionParameters = new List<DbParameter>();
			// The delete locates the old row through key and carries no change parameters.
			AddConditionParameters(tableName, columns, key, stce, conditionParameters);
			difference.Add(new ModifiedInfo(tableName, stce, new Dictionary<string, DbParameter>(),
				UpdateType.Delete, conditionParameters.ToArray()));

			// 再记录新增的语句，用于记录新数据
			foreach (DiffGroupItem item in newItems)
			{
				// Each new row is written in full, with every column of the old table's schema
				// read from the new row by name.
				DataRowSnapshot row = item.Row;
				Dictionary<string, DbParameter> parameters = new Dictionary<string, DbParameter>();
				foreach (DataColumnSnapshot column in columns)
				{
					// 创建参数
					string columnName = column.ColumnName;
					Type dataType = column.DataType;
					DbType dbType = ConvertClrTypeToDbType(dataType);
					object val = row[columnName];
					DbParameter parameter = DataAccess.CreateParameter("@" + columnName, dbType, val);
					parameters.Add(columnName, parameter);
				}

				// Adds carry an empty QuerySentence and no condition parameters, since an insert
				// has no WHERE part.
				QuerySentence conditionStce = new QuerySentence();
				difference.Add(new ModifiedInfo(tableName, conditionStce, parameters,
					UpdateType.Add, new DbParameter[0]));
			}
		}

		/// <summary>
		/// 将数据行的关键列查找依据设置到查询语句对象中
		/// </summary>
		/// <param name="tableName"></param>
		/// <param name="columns"></param>
		/// <param name="key"></param>
		/// <param name="stce"></param>
		/// <param name="conditionParameters"></param>
		private static void AddConditionParameters(string tableName, DataColumnCollectionSnapshot columns,
			DiffGroupItem key, QuerySentence stce, List<DbParameter> conditionParameters)
		{
			string[] keyColumns = key.KeyColumns;
			DataRowSnapshot row = key.Row;
			// Each key column adds one equality joined with AND: keys GroupKey and
			// SampleIdentifier give GroupKey = value AND SampleIdentifier = value, and
			// conditionParameters keeps that order.
			foreach (string keyColumn in keyColumns)
			{
				DataColumnSnapshot column = columns[keyColumn];
				object val = row[keyColumn];

				DBFieldInfo field = new DBFieldInfo()
				{
					Table = tableName,
					Column = keyColumn,
					DataType = ConvertClrTypeToDbType(column.DataType)
				};
				conditionParameters.Add(stce.AddCondition(
					LogicOptType.And, DBCompareOpt.Equal, field, val
					));
			}
		}

		#endregion

		/// <summary>
		/// 将System类型转换为DbType类型
		/// </summary>
		/// <param name="clrType">System类型的类型对象</param>
		/// <returns>对应的DbType类型</returns>
		internal static DbType ConvertClrTypeToDbType(Type clrType)
		{
			// The mapping goes by TypeCode, so types without a specific code fall under Object.
			switch (Type.GetTypeCode(clrType))
			{
				case TypeCode.Empty:
					throw new InvalidOperationException("Not supported type: TypeCode.Empty");
				// Nullable<int> also reports TypeCode.Object, so it maps to DbType.Object like any
				// other unlisted class or struct.
				case TypeCode.Object:
					if (clrType == typeof(byte[])) return DbType.Binary;
					if (clrType == typeof(char[])) return DbType.String;
					if (clrType == typeof(System.Guid)) return DbType.Guid;
					if (clrType == typeof(System.TimeSpan)) return DbType.Time;
					if (clrType == typeof(System.DateTimeOffset)) return DbType.DateTimeOffset;
					return DbType.Object;
				case TypeCode.DBNull:
					return DbType.Object;
				case TypeCode.Boolean:
					return DbType.Boolean;
				case TypeCode.SByte:
					return DbType.SByte;
				case TypeCode.Byte:
					return DbType.Byte;
				// char maps to DbType.String, the same as char[] above.
				case TypeCode.Char:
					return DbType.String;
				case TypeCode.Int16:
					return DbType.Int16;
				case TypeCode.UInt16:
					return DbType.UInt16;
				case TypeCode.Int32:
					return DbType.Int32;
				case TypeCode.UInt32:
					return DbType.UInt32;
				case TypeCode.Int64:
					return DbType.Int64;
				case TypeCode.UInt64:
					return DbType.UInt64;
				case TypeCode.Single:
					return DbType.Single;
				case TypeCode.Double:
					return DbType.Double;
				case TypeCode.Decimal:
					return DbType.Decimal;
				case TypeCode.DateTime:
					return DbType.DateTime;
				case TypeCode.String:
					return DbType.String;
				default:
					throw new InvalidOperationException("Not supported type.");
			}
		}
	}
}
