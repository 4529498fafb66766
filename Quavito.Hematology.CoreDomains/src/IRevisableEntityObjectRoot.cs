/*
 * Extends IEntityObjectRoot with a string revision alongside the identifier.
 */
namespace Quavito.Hematology.CoreDomains {
  public interface IRevisableEntityObjectRoot<TIdentifier> : IEntityObjectRoot<TIdentifier> {
    string Revision { get; }
  }
}
