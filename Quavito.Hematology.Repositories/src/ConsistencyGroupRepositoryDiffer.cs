/*
 * Compares old and new consistency-group snapshots one table at a time.
 * ConsistencyGroupRelatedSample rows are matched on SampleIdentifier and ConsistencyTestSummary
 * rows on TestIdentifier, and for these two tables the caller's keyColumnNames are ignored.
 */
using Quavito.Hematology.Utility;

namespace Quavito.Hematology.Repositories
{
	/// <summary>
	/// 一致性组数据库的比较类
	/// </summary>
	public class ConsistencyGroupRepositoryDiffer : RepositoryDifferBase<DiffBase>
	{
		/// <summary>
		/// 以组级别为范围比较两个一致性组数据库的组数据
		/// </summary>
		/// <param name="oldSet">老的数据库快照对象</param>
		/// <param name="newSet">新的数据库快照对象</param>
		/// <param name="tableName">快照的表名</param>
		/// <param name="difference">比较差异的容器</param>
		/// <param name="keyColumnNames">行级别的关键列唯一标识差异</param>
		public override void Diff(
			DataSetSnapshot oldSet, DataSetSnapshot newSet,
			string tableName,
			DiffBase difference, params string[] keyColumnNames)
		{
			// Table names are compared exactly, so the match is case-sensitive.
			if (tableName == "ConsistencyGroupRelatedSample")
			{
				DiffWithSingleKeyDictionary(oldSet[tableName], newSet[tableName],
					difference, "SampleIdentifier");
			}
			else if (tableName == "ConsistencyTestSummary")
			{
				DiffWithSingleKeyDictionary(oldSet[tableName], newSet[tableName],
					difference, "TestIdentifier");
			}
			else
			{
				// Every other table uses the supplied key columns, and the base class records its
				// updates and substitutions as ModifiedInfo entries.
				base.Diff(oldSet, newSet, tableName, difference, keyColumnNames);
			}
		}
	}
}
