/*
 * Extends IEntityObject with a string revision alongside the identifier.
 */
namespace Quavito.Hematology.CoreDomains {
  public interface IRevisableEntityObject<TIdentifier> : IEntityObject<TIdentifier> {
    string Revision { get; }
  }
}
