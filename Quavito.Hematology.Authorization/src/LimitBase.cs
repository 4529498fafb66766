/*
 * Holds a DataTable with one row per function code. Each row has a domain bit mask, a
 * can-authorise flag, an optional string id and one boolean column per UserRole. Alongside the
 * table is a sorted list of built-in user tokens, keyed by lowercased identity. The constructor
 * only builds the empty table schema. Initialize clears both stores under a lock and calls the
 * OnLimitInit and OnInnerUserInit hooks, where derived classes fill them through the protected
 * AddFunc and AddUser helpers. Queries then read the table: FindRights selects rows by role column
 * and optionally by domain overlap, ExistRight checks a single code, and FillStrId copies a row's
 * string id into an AccessRight.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;

namespace Quavito.Hematology.Authorization
{
    /// <summary>
    /// 角色权限的限制表的基类。
    /// </summary>
    public class LimitBase : ILimitTable
    {
        /// <summary>
        /// These are the limit table's column names. Group is only a prefix, joined with the
        /// numeric UserRole value to name each role column, for example Grp0 for Normal and Grp4
        /// for Develop.
        /// </summary>
        protected const string Code = "Code";
        protected const string Domn = "Domain";
        protected const string Group = "Grp";
        protected const string StrId = "StrId";
        protected const string CanAuth = "CanAuth";
        /// <summary>
        /// 内部使用的权限限制表。
        /// </summary>
        private DataTable limit;
        /// <summary>
        /// 内部用户身份数据名字典。键是用户身份名，值是身份令牌。
        /// </summary>
        /// <remarks>一般访问该属性都要对成员<c>SyncObject</c>进行加锁操作，防止有线程在写的时候访问。
        /// 只有调用<c>Intialize</c>方法后才会使用内部用户令牌名。</remarks>
        private SortedList<string, AccessToken> innertokens;
        /// <summary>
        /// 线程控制对象。
        /// </summary>
        private readonly object SyncObject = new object();
        /// <summary>
        /// 构造限制表。
        /// </summary>
        protected LimitBase()
        {
            innertokens = new SortedList<string, AccessToken>();
            // Only the schema is built here. Rows and inner tokens stay empty until Initialize
            // runs the virtual hooks, so queries made before that find no functions or users.
            InitLimit();
        }
        #region 接口
        /// <summary>
        /// 初始化权限表。如果初始化完成返回<c>true</c>，否则<c>false</c>。
        /// </summary>
        /// <returns></returns>
        public bool Initialize()
        {
            bool complete = false;
            lock (SyncObject)
            {
                try
                {
                    // Both the function rows and the inner tokens are cleared here.
                    limit.Rows.Clear();
                    innertokens.Clear();
                    // OnLimitInit runs before OnInnerUserInit, and both start from empty stores.
                    // Calling Initialize again therefore rebuilds everything instead of re-adding
                    // codes and identities, which AddFunc and AddUser would reject as key
                    // conflicts.
                    OnLimitInit();
                    OnInnerUserInit();
                    complete = true;
                }
                catch (Exception)
                {
                    // Because of the rethrow, the method either returns true or passes on the
                    // hook's exception. In the failure case the stores keep whatever the hooks
                    // added before failing.
                    throw;
                }
            }
            return complete;
        }
        /// <summary>
        /// 取得内部的用户令牌名的访问令牌集合。
        /// </summary>
        /// <returns></returns>
        public AccessTokenCollection FetchInnerUsers()
        {
            // The values are passed in the sorted list's key order, that is, ordered by lowercased
            // identity.
            return new AccessTokenCollection(innertokens.Values);
        }
        /// <summary>
        /// 是否包含指定的身份名。不区分大小写。
        /// </summary>
        /// <param name="identity"></param>
        /// <returns></returns>
        public bool ContainsUser(string identity)
        {
            if (string.IsNullOrEmpty(identity))
            {
                return false;
            }
            // AddUser stores keys lowercased, so lowering the query lets Admin and ADMIN both
            // match a user added as admin.
            identity = identity.ToLower();
            return innertokens.ContainsKey(identity);
        }
        /// <summary>
        /// 用于取得指定身份名的访问令牌数据。如果不存在指定的身份名，则返回null。
        /// </summary>
        /// <param name="identity">指定的身份名。为null、空或内容为空的字符串则返回null。</param>
        /// <returns></returns>
        public AccessToken FetchInnerUser(string identity)
        {
            if (string.IsNullOrEmpty(identity))
            {
                return null;
            }
            identity = identity.ToLower();
            AccessToken token = null;
            // Uses the same lowercased lookup as ContainsUser; a missing key leaves token null and
            // falls through to the final null.
            if (innertokens.TryGetValue(identity, out token))
            {
                return token;
            }
            return null;
        }
        /// <summary>
        /// 指定功能码，并填充到权限记录中的扩展字符串标识。
        /// </summary>
        /// <param name="funcCode">功能码。</param>
        /// <param name="right">权限记录。</param>
        /// <returns>如果在权限数据表中找到对应的功能码则填充并返回true，否则返回false。</returns>
        public bool FillStrId(int funcCode, ref AccessRight right)
        {
            if (right == null)
            {
                return false;
            }
            // Rows.Find searches the Code primary key set in InitLimit.
            DataRow rightRow = limit.Rows.Find(funcCode);
            if (rightRow == null)
            {
                return false;
            }
            // A row added with a null id holds DBNull, and the as cast turns that into null
            // instead of throwing. The ref parameter itself is never reassigned; only the object's
            // property changes.
            right.StrId = rightRow[StrId] as string;
            return true;
        }
        /// <summary>
        /// 取得指定角色的权限访问令牌。
        /// </summary>
        /// <param name="role">指定的角色。</param>
        /// <returns></returns>
        public AccessRightDictionary FindRights(UserRole role)
        {
            // For Admin (1) the filter reads Grp1 = true, which selects every function whose Admin
            // column is set, whatever its domain.
            string exp = string.Format("{0}{1} = true", Group, (int)role);
            DataRow[] results = limit.Select(exp);
            AccessRightDictionary tokens = new AccessRightDictionary();
            if (null == results)
            {
                //没有满足条件的权限记录。
                return tokens;
            }
            int funcCode = 0;
            Domain domain = Domain.Dmu;
            bool canauth = false;
            AccessRight right = null;
            foreach (DataRow row in results)
            {
                // The Domain column is an int column; unboxing it directly to Domain works because
                // the enum's underlying type is int.
                funcCode = (int)row[Code];
                domain = (Domain)row[Domn];
                canauth = (bool)row[CanAuth];
                right = new AccessRight(row[StrId] as string, domain, canauth);
                right.FuncCode = funcCode;
                // Code is the primary key, so each code occurs once and every key added to the
                // dictionary is distinct.
                tokens.Add(funcCode, right);
            }
            return tokens;
        }
        /// <summary>
        /// 取得指定领域与角色的权限访问令牌。
        /// </summary>
        /// <param name="domain">指定的领域。</param>
        /// <param name="role">指定的角色。</param>
        /// <returns></returns>
        public AccessRightDictionary FindRights(Domain domain, UserRole role)
        {
            string exp = string.Format("{0}{1} = true", Group, (int)role);
            DataRow[] results = limit.Select(exp);
            AccessRightDictionary tokens = new AccessRightDictionary();
            if (null == results)
            {
                //没有满足条件的权限记录。
                return tokens;
            }
            int funcCode = 0;
            Domain dom = Domain.Dmu;
            bool canauth = false;
            AccessRight right = null;
            foreach (DataRow row in results)
            {
                funcCode = (int)row[Code];
                dom = (Domain)row[Domn];
                // A row is kept when its domain mask shares a bit with the requested one. A
                // Dmu|Host row (3) matches a Host (2) request because 3 & 2 = 2, a Dmu-only row
                // (1) does not, and a request of 0 matches nothing.
                if (0 != (dom & domain))
                {
                    canauth = (bool)row[CanAuth];
                    right = new AccessRight(row[StrId] as string, dom, canauth);
                    right.FuncCode = funcCode;
                    tokens.Add(funcCode, right);
                }//end of if (0 != (dom & domain))
            }//end of foreach (DataRow row in results)
            return tokens;
        }
        /// <summary>
        /// 判断是否有指定权限。
        /// </summary>
        /// <param name="domain">领域。</param>
        /// <param name="role">角色</param>
        /// <param name="funcCode">权限码。</param>
        /// <returns></returns>
        public bool ExistRight(Domain domain, UserRole role, int funcCode)
        {
            // An unknown code gives false rather than an error.
            DataRow row = limit.Rows.Find(funcCode);
            if (row == null)
            {
                return false;
            }
            Domain realDomain = (Domain)row[Domn];
            // A role value outside 0 to 4 names no column, so once the domain test passes, the row
            // indexer throws an ArgumentException.
            string roleActionColumn = string.Format("{0}{1}", Group, (int)role);
            // The domain test comes first, so the role column is read only for rows whose domain
            // overlaps the request.
            return (0 != (realDomain & domain)) && (bool)row[roleActionColumn];
        }
        #endregion
        #region 虚方法
        /// <summary>
        /// 权限表的初始化事件。在此方法中进行功能权限表的初始化。
        /// </summary>
        protected virtual void OnLimitInit()
        {
        }
        /// <summary>
        /// 用户名令牌的初始化事件。在此方法中进行内部用户名令牌的初始化。只有进行内部用户名令牌初始化
        /// 后才能正常使用内部用户身份名。
        /// </summary>
        protected virtual void OnInnerUserInit()
        {
        }
        #endregion
        /// <summary>
        /// 添加一个内部用户身份名。
        /// </summary>
        /// <param name="identity">用户身份名。</param>
        /// <param name="password">访问密码。</param>
        /// <param name="role">用户角色。</param>
        /// <remarks>内部是以忽略大小写的方式保存身份名的。</remarks>
        protected void AddUser(string identity, string password, UserRole role)
        {
            AddUser(identity, password, role, null);
        }
        /// <summary>
        /// 添加一个内部用户身份名。
        /// </summary>
        /// <param name="identity">用户身份名。</param>
        /// <param name="password">访问密码。</param>
        /// <param name="role">用户角色。</param>
        /// <param name="signature">签名。</param>
        /// <remarks>内部是以忽略大小写的方式保存身份名的。签名可以为null，表示不使用签名验证。</remarks>
        protected void AddUser(string identity, string password, UserRole role, object signature)
        {
            if (string.IsNullOrEmpty(identity))
            {
                throw new ArgumentNullException("identity");
            }
            if (string.IsNullOrEmpty(password))
            {
                throw new ArgumentNullException("password");
            }
            // The identity is passed as both of the token's first two arguments. It keeps its
            // original case inside the token, while the dictionary key is lowercased.
            AccessToken token = new AccessToken(identity, identity, password, role);
            token.Signature = signature;
            // SortedList.Add throws an ArgumentException for an existing key, so adding Admin
            // after admin fails because both become admin.
            innertokens.Add(identity.ToLower(), token);
        }
        /// <summary>
        /// 将指指定类型中的带有AuthAttribute特性的功能权限添加到权限表中。
        /// 如果遇到结构的类型为非AuthAttribute或未指定Access属性，则此字段的权属设置无效。
        /// 此功能用于简化权属表的设置。
        /// </summary>
        /// <param name="type">指定的类型。</param>
        protected void AddFunc(Type type)
        {
            if (null == type)
            {
                return;
            }
            Type atType = typeof(AuthAttribute);
            // GetFields without binding flags returns only public fields, static or instance, so
            // non-public fields carrying the attribute are ignored.
            FieldInfo[] fields = type.GetFields();
            AuthAttribute auAtt = null;
            foreach (FieldInfo field in fields)
            {
                if (field.IsDefined(atType, false))
                {
                    //说明这个字段上有AuthAttribute的权属素材。
                    auAtt = (AuthAttribute)field.GetCustomAttributes(atType, false)[0];
                    // The attribute does not allow multiple instances, so index 0 is the only one.
                    // An empty Access collection is dropped by the IEnumerable overload, so no row
                    // is added.
                    if (null != auAtt.Access)
                    {
                        AddFunc(auAtt.Code, auAtt.Domains, auAtt.CanAuth, auAtt.Access, auAtt.StrId);
                    }
                }//end of if (field.IsDefined(atType, false))
            }//end of foreach (FieldInfo field in fields)
        }
        /// <summary>
        /// 为指定的功能码添加权限。具体的权限与指定的组织者相关。
        /// </summary>
        /// <param name="code">功能码。</param>
        /// <param name="domain">领域集合。</param>
        /// <param name="canAuth">是否能授权。</param>
        /// <param name="id">额外权限信息。如果不使用请设为null。</param>
        protected void AddFunc(int code, Domain domain, bool canAuth, string id)
        {
            // With DevelpAbove, only the Develop column ends up true.
            AddFunc(code, domain, canAuth, Owner.DevelpAbove, id);
        }
        /// <summary>
        /// 为指定的功能码添加权限。
        /// </summary>
        /// <param name="code">功能码。</param>
        /// <param name="domain">领域集合。</param>
        /// <param name="canAuth">是否能授权。</param>
        /// <param name="owner">权限的拥有者。</param>
        /// <param name="id">额外权限信息。如果不使用请设为null。</param>
        /// <remarks>功能码若是已存在的，则覆盖。</remarks>
        protected void AddFunc(int code, Domain domain, bool canAuth, Owner owner, string id)
        {
            // Rows.Add fills columns by position in the order Code, Domain, CanAuth, StrId, then
            // Grp0 to Grp4. A code already in the table breaks the primary key, and DataTable
            // throws a ConstraintException.
            switch (owner)
            {
                case Owner.NormalAbove:
                    limit.Rows.Add(code, (int)domain, canAuth, id,
                        true, true, true, true);
                    break;
                case Owner.AdminAbove:
                    limit.Rows.Add(code, (int)domain, canAuth, id,
                        false, true, true, true);
                    break;
                case Owner.ServiceAbove:
                    limit.Rows.Add(code, (int)domain, canAuth, id,
                        false, false, true, true);
                    break;
                case Owner.ProductAbove:
                    limit.Rows.Add(code, (int)domain, canAuth, id,
                        false, false, false, true);
                    break;
                // Only four values are given, so the role columns take their defaults from
                // InitLimit: Grp4 true and the others false, the same row as passing false, false,
                // false, false, true.
                case Owner.DevelpAbove:
                    //简便的方法。
                    limit.Rows.Add(code, (int)domain, canAuth, id);
                    break;
                case Owner.AdminService:
                    limit.Rows.Add(code, (int)domain, canAuth, id,
                        false, true, true, false);
                    break;
                default:
                    // An undefined Owner adds no row and raises no error.
                    return;
            }
        }
        /// <summary>
        /// 为指定的功能码添加权限。
        /// </summary>
        /// <param name="code">功能码。</param>
        /// <param name="domain">领域集合。</param>
        /// <param name="canAuth">是否能授权。</param>
        /// <param name="access">授权者范围。</param>
        /// <param name="id">额外的权限信息。</param>
        protected void AddFunc(int code, Domain domain, bool canAuth, IEnumerable<UserRole> access, string id)
        {
            // Null or empty access adds no row. Otherwise every role column is written explicitly,
            // so Develop is false here unless it is listed, unlike the DevelpAbove default.
            if (null == access || 0 == access.Count())
            {
                return;
            }
            limit.Rows.Add(code, (int)domain, canAuth, id,
                access.Contains(UserRole.Normal),
                access.Contains(UserRole.Admin),
                access.Contains(UserRole.Service),
                access.Contains(UserRole.Product),
                access.Contains(UserRole.Develop));
        }
        /// <summary>
        /// 初始化限制表结构。
		/// 初始化完成后在OnLimitInit中通过AddFunc方法进行条目增加来初始化。
        /// </summary>
        private void InitLimit()
        {
            limit = new DataTable();
            // The column order set here fixes the positional order used by every limit.Rows.Add
            // call in AddFunc, so inserting or moving a column shifts those values.
            limit.Columns.Add(Code, typeof(int));
            limit.Columns.Add(Domn, typeof(int));
            limit.Columns.Add(CanAuth, typeof(bool));
            limit.Columns.Add(StrId, typeof(string));

            // Role columns are named from the enum's numeric values, matching the names that
            // FindRights and ExistRight build at query time. A new UserRole needs a new column
            // here and a new position in each AddFunc row.
            string ng = string.Format("{0}{1}", Group, (int)UserRole.Normal);
            string ag = string.Format("{0}{1}", Group, (int)UserRole.Admin);
            string sg = string.Format("{0}{1}", Group, (int)UserRole.Service);
            string pg = string.Format("{0}{1}", Group, (int)UserRole.Product);
            string dg = string.Format("{0}{1}", Group, (int)UserRole.Develop);
            limit.Columns.Add(ng, typeof(bool));
            limit.Columns.Add(ag, typeof(bool));
            limit.Columns.Add(sg, typeof(bool));
            limit.Columns.Add(pg, typeof(bool));
            limit.Columns.Add(dg, typeof(bool));

            // Columns[0] is Code and Columns[1] is Domain. The role defaults below apply to rows
            // added with only four values.
            limit.Columns[0].AllowDBNull = false;
            limit.Columns[1].DefaultValue = 0;
            limit.Columns[dg].DefaultValue = true;
            limit.Columns[pg].DefaultValue = false;
            limit.Columns[sg].DefaultValue = false;
            limit.Columns[ag].DefaultValue = false;
            limit.Columns[ng].DefaultValue = false;

            // Making Code the primary key enables Rows.Find by function code and rejects duplicate
            // codes.
            limit.PrimaryKey = new DataColumn[] { limit.Columns[0] };
        }
    }
}
