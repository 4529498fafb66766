/*
 * A reference group that wraps RefGroupInfo and can be checked against a nullable age and for use.
 */
using Quavito.Hematology.CommonTypes;

namespace Quavito.Hematology.CoreDomains {
  public interface IRefGroup : IEntityObject<string> {
    RefGroupInfo RefGrpInfo { get; }

    bool IsAgeInRange(double? age, AgeType ageType);

    bool IsInUse();
  }
}
