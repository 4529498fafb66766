/*
 * Adds a revision string to an entity. Each UpdateRevision call replaces it with a new GUID
 * string, so a changed revision shows the entity was modified.
 */
using System;

namespace Quavito.Hematology.CoreDomains
{
    internal class RevisableEntityObject<TIdentifier> : EntityObject<TIdentifier>
      , IRevisableEntityObject<TIdentifier>
    {
        private string revision = string.Empty;
        #region ctor
        public RevisableEntityObject(TIdentifier srcIdentifier, string srcRevision)
            : base(srcIdentifier)
        {
            // Null is rejected, but an empty string is allowed.
            if (srcRevision == null)
            {
                throw new ArgumentNullException("srcRevision");
            }
            revision = srcRevision;
        }
        #endregion

        #region IRevisionableEntity Members

        public string Revision
        {
            get { return revision; }
        }

        #endregion

        public static string GenerateRevision()
        {
            return CommonTypes.GuidCreator.NewGuid().ToString();
        }
        public void UpdateRevision()
        {
            // Locks the instance itself, not the domain SyncObj that QCPoint holds when it calls
            // this method.
            lock (this)
            {
                revision = GenerateRevision();
            }
        }
    }
}
