/*
 * Decides whether two DBQueryCondition objects describe the same query, first through
 * PageSearchEqualityComparer and then field by field. One shared instance is exposed through
 * Instance, and hashing uses only the paging comparer's hash code.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quavito.Hematology.CommonTypes;

namespace Quavito.Hematology.LabXpertServices
{
	public class DBQueryConditionEqualityComparer : IEqualityComparer<DBQueryCondition>
	{
		private static DBQueryConditionEqualityComparer instance = new DBQueryConditionEqualityComparer();
		public static DBQueryConditionEqualityComparer Instance
		{
			get { return instance; }
		}

		public bool Equals(DBQueryCondition obj1, DBQueryCondition obj2)
		{
			// The same reference, including both being null, counts as equal.
			if (Object.ReferenceEquals(obj1, obj2))
			{
				return true;
			}
			// Only one side can be null here, so the pair differs.
			if (Object.ReferenceEquals(obj1, null) || Object.ReferenceEquals(obj2, null))
			{
				return false;
			}
			var pageSearchEquals = PageSearchEqualityComparer.Instance;
			// FilterIvds and State go through UniqueCollectionEquals. SortColumns must match
			// element by element and in order, and SequenceEqual needs both to be non-null.
			if (pageSearchEquals.Equals(obj1, obj2) &&
				obj1.Auditer == obj2.Auditer &&
				obj1.Department == obj2.Department &&
				obj1.Diagnosis == obj2.Diagnosis &&
				Quavito.Hematology.Utility.CollectionAdditory.UniqueCollectionEquals(obj1.FilterIvds, obj2.FilterIvds) &&
				obj1.IsBackground == obj2.IsBackground &&
				obj1.IsDesc == obj2.IsDesc &&
				obj1.IsResearchSample == obj2.IsResearchSample &&
				obj1.PatientID == obj2.PatientID &&
				obj1.PatientLastName == obj2.PatientLastName &&
				obj1.PatientName == obj2.PatientName &&
				obj1.Remark == obj2.Remark &&
				obj1.SampleID == obj2.SampleID &&
				obj1.SerialNumber == obj2.SerialNumber &&
				Enumerable.SequenceEqual(obj1.SortColumns, obj2.SortColumns) &&
				obj1.Submiter == obj2.Submiter &&
				obj1.Tester == obj2.Tester &&
				obj1.ContainsMicroCheck == obj2.ContainsMicroCheck &&
				obj1.EndDateTime == obj2.EndDateTime &&
				obj1.ItemType == obj2.ItemType &&
				obj1.StartDateTime == obj2.StartDateTime &&
				Quavito.Hematology.Utility.CollectionAdditory.UniqueCollectionEquals(obj1.State, obj2.State) &&
				QCRetrospectQueryConditionComparer.Instance.Equals(obj1.QCRetrospectCondition, obj2.QCRetrospectCondition) &&
				obj1.InnerFlagAlarmExpression == obj2.InnerFlagAlarmExpression
				)
				return true;
			return false;
		}

		public int GetHashCode(DBQueryCondition obj)
		{
			// Conditions that differ only in their filter fields hash alike, so they land in the
			// same hash bucket.
			return PageSearchEqualityComparer.Instance.GetHashCode(obj);
		}
	}
}
