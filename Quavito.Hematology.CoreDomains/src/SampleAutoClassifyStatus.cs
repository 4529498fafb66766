/*
 * Records why a sample is being auto-classified, which sample it is and which test types are
 * involved, and derives the distinct report types those test types map to through
 * ReportTypeHelper. Two statuses are equal when they refer to the same sample instance and hold
 * the same test types in any order. Reason plays no part in equality. Hashing uses only the
 * sample's identity, so statuses that are equal always hash alike. The == and != operators hand
 * off to ObjectHelper.Equals.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Quavito.Hematology.CommonTypes;
using Quavito.Hematology.Utility;

namespace Quavito.Hematology.CoreDomains
{
	/// <summary>
	/// 样本自动分类状态。
	/// </summary>
	public class SampleAutoClassifyStatus : System.IEquatable<SampleAutoClassifyStatus>
	{
		#region 字段

		// 状态原因。
		private SampleAutoClassifyReason reason;

		// 样本。
		private ISample sample;

		// 项目类型列表。
		private List<TestType> testTypes;

		#endregion

		#region 构造方法

		/// <summary>
		/// 初始化样本自动分类状态实例。
		/// </summary>
		internal SampleAutoClassifyStatus( SampleAutoClassifyReason srcReason, ISample srcSample, List<TestType> srcTestTypes)
		{
			this.reason = srcReason;
			this.sample = srcSample;
			// The caller's list is kept by reference, so later changes to it show up in TestTypes
			// and AffectedReportTypes.
			this.testTypes = srcTestTypes;
		}

		#endregion

		#region 属性

		/// <summary>
		/// 状态原因。
		/// </summary>
		public SampleAutoClassifyReason Reason { get { return this.reason; } set { this.reason = value; } }

		/// <summary>
		/// 样本。
		/// </summary>
		public ISample Sample { get { return this.sample; } set { this.sample = value; } }

		/// <summary>
		/// 项目类型列表。
		/// </summary>
		public List<TestType> TestTypes { get { return this.testTypes; } set { this.testTypes = value; } }

		/// <summary>
		/// 受影响的报告类型列表。
		/// </summary>
		public List<ReportType> AffectedReportTypes { 
			get {
				// Each read builds a new list. A null list gives null and an empty list gives an
				// empty result. For example, two test types that both map to R1 yield just [R1].
				if ( null != this.testTypes)
					return this.testTypes.Select( t => ReportTypeHelper.GetReport( t)).Distinct().ToList();
				else
					return null;	
			} 
		}
		#endregion

		#region System.IEquatable<SampleAutoClassifyStatus> 成员

		/// <summary>
		/// 判断两个样本自动分类状态是否相等。
		/// </summary>
		public static bool operator ==( SampleAutoClassifyStatus obj1, SampleAutoClassifyStatus obj2)
		{
			return ObjectHelper.Equals<SampleAutoClassifyStatus>( obj1, obj2);
		}

		/// <summary>
		/// 判断两个样本自动分类状态是否不等。
		/// </summary>
		public static bool operator !=( SampleAutoClassifyStatus obj1, SampleAutoClassifyStatus obj2)
		{
			return !ObjectHelper.Equals<SampleAutoClassifyStatus>( obj1, obj2);
		}

		/// <summary>
		/// 判断当前样本自动分类状态与另一个样本自动分类状态是否相等。
		/// </summary>
		/// <param name="other">用于比较的另一个样本自动分类状态。</param> 
		public bool Equals( SampleAutoClassifyStatus other)
		{
			// The sample is compared by reference, so two separate but equal sample objects do not
			// match, while two null samples do.
			if ( !ReferenceEquals( other, null)
				&& object.ReferenceEquals( this.sample, other.sample)) {
				// Both lists are sorted first, so [B, A] matches [A, B]. A null list is passed on
				// as null rather than sorted.
				return CollectionAdditory.OrderEqualsIncludingNull<TestType>(
					null == this.testTypes ? null : this.testTypes.OrderBy( t => t),
					null == other.testTypes ? null : other.testTypes.OrderBy( t => t));
			}
			// Reaches here for a null other or for a different sample, whatever the test types
			// are.
			return false;
		}
		#endregion

		#region System.Object 成员

		/// <summary>
		/// 判断当前自动分类状态是否等于指定对象。
		/// </summary>
		/// <param name="obj">要比较的对象。</param>
		/// <returns>如果相等返回 true，否则返回 false。</returns>
		public override bool Equals( object obj)
		{
			// The as cast turns any other type into null, which the typed Equals rejects.
			return this.Equals( obj as SampleAutoClassifyStatus);
		}

		/// <summary>
		/// 获得当前自动分类状态的散列代码。
		/// </summary>
		/// <returns>当前自动分类状态的散列代码。</returns>
		public override int GetHashCode()
		{
			// RuntimeHelpers.GetHashCode ignores any hash override on the sample and gives an
			// identity hash, which fits the reference comparison in Equals.
			return null == this.sample ? 0 : System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode( this.sample);
		}

		/// <summary>
		/// 获得当前自动分类状态的字符串表达。
		/// </summary>
		/// <returns>当前自动分类状态字符串表达。</returns>
		public override string ToString()
		{
			// A missing sample or list becomes an empty segment, giving output such as
			// "AutoClassify(<reason>, S1, A+B)".
			var s = null == this.sample ? string.Empty : this.sample.SampleID;
			var t = null == this.testTypes ? string.Empty : string.Join( "+", this.testTypes);
			return string.Format( "AutoClassify({0}, {1}, {2})", this.reason, s, t);
		}

		#endregion
	}
}
