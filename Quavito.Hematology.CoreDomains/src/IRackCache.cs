/*
 * Exposes an analyzer's cached racks and a method that takes a new rack list to update them.
 */
using System.Collections.Generic;
using Quavito.Hematology.CommonTypes;

namespace Quavito.Hematology.CoreDomains {
  public interface IRackCache : IEntityObject<string> {
    IAnalyzer Analyzer { get; }

    List<IRack> CacheRack { get; }

    void UpdateCacheRack(List<IRack> cacheRack);
  }
}
