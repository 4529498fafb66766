/*
 * Holds one rack's dispatch time, identifier text, optional database key and owning analyzer, all
 * set in the constructor. Each getter except Analyzer reads under the analyzer's lock, so reads
 * line up with other objects guarded by that lock.
 */
using System;
using Quavito.Hematology.Utility;
using System.Collections.Concurrent;

namespace Quavito.Hematology.CoreDomains
{
	internal class Rack : EntityObject<string>, IRack
	{
		private DateTime rackDispatchTime = DateTimeHelper.Now;
		/// <summary>³askʱ¼ä</summary>
		public DateTime RackDispatchTime
		{
			get
			{
				lock (SyncObj)
				{
					return this.rackDispatchTime;
				}
			}
		}

		private string rackIdentifier = string.Empty;
		/// <summary>¶îÍâÊäÈë</summary>
		public string RackIdentifier
		{
			get
			{
				lock (SyncObj)
				{
					return this.rackIdentifier;
				}
			}
		}

		private int? rackId = null;
		/// <summary>DatabaseµÄInputInfo±íµÄÖ÷¼üinputId</summary>
		public int? RackID
		{
			get
			{
				lock (SyncObj)
				{
					return this.rackId;
				}
			}
		}

		private readonly Analyzer analyzer;
		/// <summary>
		/// Íê³É¸ÃÊÔ¹ÜµÄ·ÖÎöÒÇ
		/// </summary>
		public IAnalyzer Analyzer
		{
			get
			{
				return analyzer;
			}
		}
		/// <summary>
		/// Taken from the analyzer, so every rack and cache of one analyzer shares a single lock.
		/// </summary>
		private object SyncObj
		{
			get { return analyzer.SyncObj; }
		}

		public Rack(string id, DateTime srcRackDispatchTime, string srcRackIdentifier, int? srcRackID, Analyzer srcAnalyzer)
			: base(id)
		{
			// Checked first because SyncObj reads through the analyzer.
			if (null == srcAnalyzer)
			{
				throw new ArgumentNullException("srcAnalyuzer");
			}

			this.rackDispatchTime = srcRackDispatchTime;
			this.rackIdentifier = srcRackIdentifier;
			this.rackId = srcRackID;
			this.analyzer = srcAnalyzer;

		}
	}
}
