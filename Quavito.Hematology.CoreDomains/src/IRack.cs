/*
 * A rack of an analyzer, with its dispatch time, a string identifier and an optional numeric ID.
 */
using System;
using Quavito.Hematology.CommonTypes;

namespace Quavito.Hematology.CoreDomains {
  public interface IRack : IEntityObject<string> {
    IAnalyzer Analyzer { get; }

    DateTime RackDispatchTime { get; }

    string RackIdentifier { get; }

    int? RackID { get; }
  }
}
