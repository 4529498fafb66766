/*
 * Keeps the current rack list for one analyzer and records whether it has ever held racks, using
 * the analyzer's lock.
 */
using Quavito.Hematology.Utility;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
namespace Quavito.Hematology.CoreDomains
{
	internal class RackCache : EntityObject<string>, IRackCache
	{
		private List<Rack> cacheRack = new List<Rack>();
		public List<IRack> CacheRack
		{
			get
			{
				lock (SyncObj)
				{
					// Returns a copy, so callers can't change the cached list outside the lock.
					return new List<IRack>(cacheRack);
				}
			}
		}

		private readonly Analyzer analyzer;
		public IAnalyzer Analyzer
		{
			get
			{
				return analyzer;
			}
		}
		private bool used = false;
		public bool Used
		{
			get
			{
				lock (SyncObj)
				{
					return used;
				}
			}
		}

		private object SyncObj
		{
			get { return analyzer.SyncObj; }
		}

		public RackCache(string id, Analyzer srcAnalyzer)
			: base(id)
		{
			this.analyzer = srcAnalyzer;

		}
		/// <summary>
		/// ¸üÐÂ»º³åÇø
		/// </summary>
		/// <param name="cacheRack"></param>
		public void UpdateCacheRack(List<IRack> cacheRack)
		{
			lock (SyncObj)
			{
				if (null == cacheRack) return;

				this.cacheRack.Clear();
				// If any element isn't a Rack, Cast throws after Clear, leaving the cache empty.
				this.cacheRack = cacheRack.Cast<Rack>().ToList();
				// Once true, used stays true: lists of 3 then 0 racks leave it true.
				used |= this.cacheRack.Count > 0;
			}
		}
	}
}
