/*
 * Holds an entity identifier together with a revision string. The revision starts from the
 * constructor argument and can be replaced later by a freshly generated GUID-based string.
 */
using System;
using Quavito.Hematology.CommonTypes;

namespace Quavito.Hematology.CoreDomains
{
  internal class RevisableEntityObjectRoot<TIdentifier> : EntityObjectRoot<TIdentifier>, IRevisableEntityObjectRoot<TIdentifier>
  {
    private string revision = String.Empty;

    public RevisableEntityObjectRoot(TIdentifier srcIdentifier, string srcRevision)
      : base(srcIdentifier)
    {
      // A null revision is rejected, but an empty string is accepted as given.
      if (srcRevision == null)
      {
        throw new ArgumentNullException("srcRevision");
      }

      this.revision = srcRevision;
    }

    public string Revision
    {
      get
      {
        return this.revision;
      }
    }

    public static string GenerateRevision()
    {
      return GuidCreator.NewGuid().ToString();
    }

    public void UpdateRevision()
    {
      // The new revision is assigned while holding a lock on this instance.
      lock (this)
      {
        this.revision = GenerateRevision();
      }
    }
  }
}
