/*
 * Serves as the IAuthStore that InitManager passes to UserManager. Its answers are fixed: Add
 * reports false, FindByIdentify and the role-only FindAll return null, and FindAllAcl returns an
 * empty list.
 */
using System;
using System.Collections.Generic;

namespace Quavito.Hematology.CommonType
{
    using Quavito.Hematology.Authorization;

    public class AuthStoreMoq : IAuthStore
    {
        #region IAuthStore 成员

        public bool Add(IUser user)
        {
            return false;
        }

        public bool Delete(IUser user)
        {
            throw new NotImplementedException();
        }

        public List<IUser> FindAll(bool logOnShowState, UserRole upperRole)
        {
            throw new NotImplementedException();
        }

        public List<IUser> FindAll(UserRole upperRole)
        {
            // Callers get null here, not an empty list.
            return null;
        }

        public List<IUser> FindAll()
        {
            throw new NotImplementedException();
        }

        public IList<AccessRight> FindAllAcl(UserRole role)
        {
            // A new list is built on each call, so changes made by a caller do not carry over to
            // later calls.
            return new List<AccessRight>();
        }

        public IUser FindByIdentify(string identity)
        {
            // No identity is ever found.
            return null;
        }

        public bool Update(IUser user)
        {
            throw new NotImplementedException();
        }

        public bool UpdateAcl(UserRole role, IList<AccessRight> extRights)
        {
            throw new NotImplementedException();
        }

        #endregion
    }
}
