/*
 * Stores application users in the table mapped for UserInfo through the ORM mapping service, and
 * keeps them in an LRU cache keyed by identity. Reads go through the cache, with GetUser as the
 * loader that turns a single matching row into a user built by UserFactory. Listing queries first
 * select every identity and then resolve each one through that same cache. Writes go straight to
 * the database, and Add and the delete hook keep the cache in step. The class also serves as the
 * authorization store: it adapts that user type to the core one and filters the full user list by
 * role and log-on visibility.
 */
namespace Quavito.Hematology.Repositories
{
    #region Using Directives

    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.Common;
    using System.Diagnostics;
    using Quavito.Hematology.Authorization;
    using Quavito.Hematology.CommonTypes;
    using Quavito.Hematology.CoreDomains;
    using Quavito.Hematology.DataBaseService;
    using Quavito.Hematology.Logger;
    using Quavito.Hematology.OrmMaping;
    using Quavito.Hematology.Utility;
    using System.Linq;
    using IUser = Quavito.Hematology.CoreDomains.IUser;
    using UserRole = Quavito.Hematology.Authorization.UserRole;

    #endregion

    internal class UserRepository : ARBaseRepository<IUser, DiffBase>, IUserRepository, IAuthStore
    {
        /// <summary>
        /// ORM key for the user mapping; every table, column and property lookup in this class goes
        /// through it.
        /// </summary>
        private readonly string classFullName = "Quavito.Hematology.CommonTypes.UserInfo";

        /// <summary>
        /// Serves as the mapped property name passed to OrmMapService, as the single column
        /// selected in the listing queries and as the column name read back from their rows.
        /// </summary>
        private readonly string identifierColumn = "Identity";

        /// <summary>
        /// Raised by Delete(IUser) after every delete attempt, whether or not the delete succeeded.
        /// </summary>
        public event EventHandler<UserEventArgs> UserDeleted;

        public UserRepository(int cacheSize, string conStr, string dataPath)
            : base(conStr, dataPath)
        {
            this.BufferPool = new LruCache(cacheSize, cacheSize);
        }

        /// <summary>
        /// Inserts the mapped UserInfo row and caches the user under its Identity only when the
        /// insert reports success. Non-critical exceptions are logged and give false, and critical
        /// ones are rethrown. The finally block traces the elapsed time, cache result and insert
        /// result on every call, not only on slow ones.
        /// </summary>
        public bool Add(IUser user)
        {
            Stopwatch sw = new Stopwatch();
            long cacheObjCount = 0;
            bool inerstRes = false;
            sw.Start();
            try
            {
                // The identifier's field info supplies the table name that both the property map
                // and the insert use.
                DBFieldInfo identifierFieldInfo = OrmMapService.GetDBfieldInfo(this.classFullName, this.identifierColumn);
                Dictionary<string, DBFieldInfo> props = OrmMapService.GetPropertyMapInfo(this.classFullName, identifierFieldInfo.Table);
                Dictionary<string, DbParameter> sqlParams = OrmMapService.GetUpdateParams(typeof(UserInfo), props, user.UserInfo);
                inerstRes = DBOptService.SingleInsert(this.ConStr, sqlParams, identifierFieldInfo.Table);

                if (inerstRes)
                {
                    cacheObjCount = this.BufferPool.AddObject(user.UserInfo.Identity, user);
                    return true;
                }

                return false;
            }
            catch (Exception ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);

                if (ExceptionHelper.IsCritialException(ex))
                {
                    throw;
                }
                return false;
            }
            finally
            {
                sw.Stop();

                GenericLogger<TraceLogger>.RecordInfo("UserRepository.Add : sw = {0}, caseCount = {1} inerstRes = {2}",
                    sw.ElapsedMilliseconds,
                    cacheObjCount,
                    inerstRes);
            }
        }

        /// <summary>
        /// Lowercases the name first, so a null name throws before the try block, then asks the
        /// cache for it with GetUser as the loader. Both catch blocks log and rethrow, so unlike
        /// the other reads this method never turns a failure into a null or empty result.
        /// </summary>
        public IUser Query(string name)
        {
            name = name.ToLower();
            IUser user = null;
            try
            {
                user = (IUser)this.BufferPool.GetObject(name, this.GetUser);
            }
            catch (ArgumentException ex)
            {
                GenericLogger<TraceLogger>.RecordInfo(ex);
                throw;
            }
            catch (Exception ex)
            {
                GenericLogger<TraceLogger>.RecordInfo(ex);
                throw;
            }

            return user;
        }

        /// <summary>
        /// Selects only the identity column, then resolves each identity through the cache;
        /// identities for which GetUser yields null are skipped. A non-critical exception returns a
        /// new empty list and drops any users already collected. Timing is traced only when the
        /// call reaches LongOptTimeThreshold.
        /// </summary>
        public IEnumerable<IUser> QueryAll()
        {
            Stopwatch sw = new Stopwatch();
            sw.Start();
            List<IUser> allUser = new List<IUser>();
            try
            {
                DBFieldInfo properFI = OrmMapService.GetDBfieldInfo(this.classFullName, this.identifierColumn);
                QuerySentence q = new QuerySentence(this.identifierColumn, properFI.Table);
                DataTable dt = DBOptService.SingleFind(this.ConStr, q);
                if (dt != null)
                {
                    foreach (DataRow dr in dt.Rows)
                    {
                        IUser user = (IUser)this.BufferPool.GetObject(dr[this.identifierColumn], this.GetUser);
                        if (user != null)
                        {
                            allUser.Add(user);
                        }
                    }
                }

                return allUser;

            }
            catch (Exception ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);

                if (ExceptionHelper.IsCritialException(ex))
                {
                    throw;
                }

                return new List<IUser>();

            }
            finally
            {
                sw.Stop();
                if (sw.ElapsedMilliseconds >= LongOptTimeThreshold)
                {
                    GenericLogger<TraceLogger>.RecordInfo(
                        "UserRepository.QueryAll : sw = {0}, list.Count = {1}",
                        sw.ElapsedMilliseconds,
                        allUser.Count);
                }
            }
        }

        /// <summary>
        /// Same two-step read as QueryAll, but it also leaves out users without UserInfo and users
        /// marked Guest.
        /// </summary>
        public IEnumerable<IUser> QueryAllManualAddUsers()
        {
            Stopwatch sw = new Stopwatch();
            sw.Start();
            List<IUser> allUser = new List<IUser>();
            try
            {
                DBFieldInfo properFI = OrmMapService.GetDBfieldInfo(this.classFullName, this.identifierColumn);
                QuerySentence q = new QuerySentence(this.identifierColumn, properFI.Table);
                DataTable dt = DBOptService.SingleFind(this.ConStr, q);
                if (dt != null)
                {
                    foreach (DataRow dr in dt.Rows)
                    {
                        IUser user = (IUser)this.BufferPool.GetObject(dr[this.identifierColumn], this.GetUser);
                        if (user != null && user.UserInfo != null && !user.UserInfo.Guest)
                        {
                            allUser.Add(user);
                        }
                    }
                }

                return allUser;
            }
            catch (Exception ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);

                if (ExceptionHelper.IsCritialException(ex))
                {
                    throw;
                }

                return new List<IUser>();
            }
            finally
            {
                sw.Stop();
                if (sw.ElapsedMilliseconds >= LongOptTimeThreshold)
                {
                    GenericLogger<TraceLogger>.RecordInfo(
                        "UserRepository.QueryAllManualAddUsers : sw = {0}, list.Count = {1}",
                        sw.ElapsedMilliseconds,
                        allUser.Count);
                }
            }
        }

        public bool Update(IUser user)
        {
            return this.UpdateSerial(user);
        }

        /// <summary>
        /// UserDeleted fires with the user's identifier even when DeleteSerial returns false, and
        /// the result is returned only after the handlers have run.
        /// </summary>
        public bool Delete(IUser user)
        {
            if (user == null)
            {
                throw new ArgumentNullException("user");
            }

            bool res = this.DeleteSerial(user);

            DelegateHelper.RaiseEvent(this.UserDeleted, this, new UserEventArgs(user.Identifier));

            return res;
        }

        /// <summary>
        /// Loads every user through QueryAll on each call and returns the first whose Identifier
        /// equals identity, or null when none does.
        /// </summary>
        public Quavito.Hematology.Authorization.IUser FindByIdentify(string identity)
        {
            var userGrp = this.QueryAll();
            return userGrp.FirstOrDefault(u => u.Identifier == identity);
        }

        /// <summary>
        /// An authorization user that is not a core IUser is passed on as null.
        /// </summary>
        public bool Update(Quavito.Hematology.Authorization.IUser user)
        {
            return this.Update(user as IUser);
        }

        /// <summary>
        /// A user that is not a core IUser becomes null here, so Delete throws
        /// ArgumentNullException.
        /// </summary>
        public bool Delete(Quavito.Hematology.Authorization.IUser user)
        {
            return this.Delete(user as IUser);
        }

        /// <summary>
        /// An authorization user that is no core user (the default admin of AuthManager) is
        /// stored as a core user with its name, password, comments and role.
        /// </summary>
        public bool Add(Quavito.Hematology.Authorization.IUser user)
        {
            IUser coreUser = user as IUser;
            if (coreUser == null && user != null)
            {
                coreUser = UserFactory.Instance.Create(new UserInfo { UserName = user.UserName, Password = user.Password, Comments = user.Comments });
                coreUser.Role = user.Role;
            }

            return this.Add(coreUser);
        }

        public bool UpdateAcl(UserRole role, IList<AccessRight> extRights)
        {
            throw new NotImplementedException();
        }

        public IList<AccessRight> FindAllAcl(UserRole role)
        {
            return new List<AccessRight>();
        }

        /// <summary>
        /// Keeps users whose Role compares at or below upperRole by the enum's underlying order.
        /// </summary>
        public List<Quavito.Hematology.Authorization.IUser> FindAll(UserRole upperRole)
        {
            var us = this.QueryAll();
            return us.Where(u => u.Role <= upperRole).Cast<Quavito.Hematology.Authorization.IUser>().ToList();
        }

        public List<Quavito.Hematology.Authorization.IUser> FindAll()
        {
            var us = this.QueryAll();
            return us.Cast<Quavito.Hematology.Authorization.IUser>().ToList();
        }

        /// <summary>
        /// Applies the same role bound as FindAll(UserRole) and also requires LogOnShow to equal
        /// logOnShowState.
        /// </summary>
        public List<Quavito.Hematology.Authorization.IUser> FindAll(bool logOnShowState, UserRole upperRole)
        {
            var us = this.QueryAll();
            return us.Where(u => u.LogOnShow == logOnShowState && u.Role <= upperRole).Cast<Quavito.Hematology.Authorization.IUser>().ToList();
        }

        /// <summary>
        /// Updates the row whose Identity equals the user's, writing every mapped UserInfo property
        /// within the caller's handle. It returns true whenever DBOptService.Update does not throw,
        /// since that call's own result is not read. The cached user object is left as it is.
        /// </summary>
        protected override bool DoUpdateSerial(IUser user, DBOptHandle handle)
        {
            if (user == null)
            {
                throw new ArgumentNullException("user");
            }

            bool res = false;

            DBFieldInfo identifierFieldInfo = OrmMapService.GetDBfieldInfo(this.classFullName, this.identifierColumn);

            QuerySentence sentence = new QuerySentence();
            DbParameter[] cmpParams = new DbParameter[1];
            cmpParams[0] = sentence.AddCondition(LogicOptType.And, DBCompareOpt.Equal, identifierFieldInfo, user.UserInfo.Identity);

            Dictionary<string, DBFieldInfo> props = OrmMapService.GetPropertyMapInfo(this.classFullName, identifierFieldInfo.Table);
            Dictionary<string, DbParameter> sqlParams = OrmMapService.GetUpdateParams(typeof(UserInfo), props, user.UserInfo);
            DBOptService.Update(handle, sqlParams, sentence, identifierFieldInfo.Table, cmpParams);
            res = true;
            return res;
        }

        /// <summary>
        /// Deletes the row by Identity within the caller's handle and then evicts the user from the
        /// cache. A later lookup therefore goes back to the database instead of returning the
        /// deleted object.
        /// </summary>
        protected override bool DoDeleteSerial(IUser user, DBOptHandle handle)
        {
            if (user == null)
            {
                throw new ArgumentNullException("user");
            }

            DBFieldInfo identifierFieldInfo = OrmMapService.GetDBfieldInfo(this.classFullName, this.identifierColumn);

            QuerySentence sentence = new QuerySentence();
            DbParameter[] cmpParams = new DbParameter[1];
            cmpParams[0] = sentence.AddCondition(
                LogicOptType.And,
                DBCompareOpt.Equal,
                identifierFieldInfo,
                user.UserInfo.Identity);

            DBOptService.Delete(handle, sentence, identifierFieldInfo.Table, cmpParams);

            this.BufferPool.RemoveObject(user.UserInfo.Identity);

            return true;
        }

        /// <summary>
        /// Cache loader: selects all columns of the row whose Identity equals name and builds a
        /// user only when exactly one row comes back. No row, several rows or a non-critical
        /// exception all give null, which the listing queries skip.
        /// </summary>
        private IUser GetUser(object name)
        {
            IUser user = null;
            try
            {
                DBFieldInfo properFI = OrmMapService.GetDBfieldInfo(this.classFullName, this.identifierColumn);

                QuerySentence q = new QuerySentence("*", properFI.Table);
                DbParameter[] cmpParams = new DbParameter[1];
                cmpParams[0] = q.AddCondition(
                    LogicOptType.And,
                    DBCompareOpt.Equal,
                    properFI,
                    name.ToString());

                DataTable dt = DBOptService.SingleFind(this.ConStr, q, cmpParams);

                if (dt != null && dt.Rows.Count == 1)
                {
                    UserInfo userInfo = new UserInfo();
                    // Fills the new UserInfo from the row under the same mapping key that Add and
                    // the update hook write with.
                    OrmMapService.SetObjectValues(typeof(UserInfo), this.classFullName,
                                                  userInfo, dt.Rows[0]);
                    user = UserFactory.Instance.Create(userInfo);
                }

                return user;
            }
            catch (Exception ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);

                if (ExceptionHelper.IsCritialException(ex))
                {
                    throw;
                }

                return null;
            }
        }
    }
}
