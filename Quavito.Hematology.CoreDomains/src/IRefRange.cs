/*
 * Root entity for a report type's reference range. It owns reference groups and exposes a shared
 * synchronization object. It matches a group by nullable age, age type and gender.
 */
using System.Collections.Generic;
using Quavito.Hematology.CommonTypes;

namespace Quavito.Hematology.CoreDomains {
  public interface IRefRange : IEntityObjectRoot<string> {
    List<IRefGroup> RefGroups { get; }

    ReportType ReportType { get; }

    object SyncObj { get; }

    void UpdateRefRange(List<RefGroupInfo> refGrpInfos);

    IRefGroup MatchRefGroup(double? age, AgeType ageType, string gender);
  }
}
