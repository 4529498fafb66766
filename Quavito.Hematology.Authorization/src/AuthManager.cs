/*
 * Manages user accounts, role rights and the logons behind AuthAccess through one shared instance.
 * Initializes must be called with a store and a function table before its account and rights
 * members are used. Ordinary accounts are read from and written to the store, inner accounts come
 * from the function table, and the system account is built in memory. Listings merge all three,
 * filtered by which roles the caller's role may see. TryCreateToken checks credentials and
 * attaches the role's extra Dmu rights, and successful account writes raise UserChanged.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Security.Cryptography;

namespace Quavito.Hematology.Authorization
{
	/// <summary>
	/// 权限管理器
	/// </summary>
	public class AuthManager
	{
		protected AuthManager()
		{
		}

		/// <summary>
		/// 触发manager改变事件
		/// </summary>
		public static event EventHandler UserChanged;

		public static AuthManager Instance
		{
			get { return instance; }
		}
		/// <summary>
		/// 管理员帐户ID
		/// </summary>
		public static string AdminAccount
		{
			get { return "Admin"; }
		}
		/// <summary>
		/// 获得系统帐户ID
		/// </summary>
		public static string SystemAccount
		{
			get { return "SystemWorker"; }
		}

		/// <summary>
		/// 得到组间差异权限
		/// </summary>
		/// <param name="role1"></param>
		/// <param name="role2"></param>
		/// <returns></returns>
		public static AccessRightDictionary GetGroupDiffRight(UserRole role1, UserRole role2)
		{
			return Instance.FindDiffRight(role1, role2);
		}
		/// <summary>
		/// 得到组默认权限
		/// </summary>
		/// <param name="role"></param>
		/// <returns></returns>
		public static AccessRightDictionary GetGroupDefaltRight(UserRole role)
		{
			return Instance.FindRights(role);
		}

		/// <summary>
		/// RoleRelation[desrole] lists the roles allowed to see desrole. So CanAccess(Admin,
		/// Service) is false because Service's list holds only Service, Product and Develop, while
		/// Develop passes for every role. A role missing from the table makes the indexer throw.
		/// </summary>
		public static bool CanAccess(UserRole currole, UserRole desrole)
		{
			if (currole == desrole)
				return true;
			UserRole[] arrays = RoleRelation[desrole];
			for (int i = 0; i < arrays.Length; i++)
			{
				if (currole == arrays[i])
					return true;
			}
			return false;
		}

		/// <summary>
		/// 初始化管理器
		/// </summary>
		/// <param name="store"></param>
		/// <param name="functbl"></param>
		public void Initializes(IAuthStore store, ILimitTable functbl)
		{
			if (store == null)
				throw new ArgumentNullException("store");
			if (functbl == null)
				throw new ArgumentNullException("functbl");
			this.dbaccess = store;
			this.ftbl = functbl;
			// The function table is initialized before the admin check, since listing accounts
			// merges its inner users.
			ftbl.Initialize();	//初始化功能权限表
			AddAdminToDB();		//检查Admin账号
		}
		/// <summary>
		/// 确认DB中的ADMIN账户是否存在,不存在则重新恢复
		/// </summary>
		public void AddAdminToDB()
		{
			// The listing also contains inner users visible to Admin, so an inner account with the
			// Admin role counts as an existing administrator.
			AccessTokenCollection tokens = FetchAccessTokens(UserRole.Admin);
			bool haveadmin = false;
			foreach (var item in tokens)
			{
				if (item.Role == UserRole.Admin || item.Identity == AdminAccount)
				{
					haveadmin = true;
					break;
				}
			}
			if (!haveadmin)
			{
				AccessToken admin = new AccessToken();
				admin.Identity = AdminAccount;
				admin.UserName = AdminAccount;
				admin.Role = UserRole.Admin;
				admin.Password = MakeCryptString(AdminAccount);	//stored crypted, as the clients send it
				admin.LogOnShow = true;
				admin.Comments = string.Empty;
				AddAccessToken(admin);
			}
		}

		/// <summary>
		/// 用户账户或角色名称是否已存在
		/// </summary>
		/// <param name="identity"></param>
		/// <returns></returns>
		public bool IsBeingName(string identity)
		{
			// An empty name counts as taken, so it is never accepted. The comparison ignores case
			// and covers stored, inner and system accounts.
			if (string.IsNullOrEmpty(identity))
				return true;
			string name = identity.ToUpperInvariant();
			AccessTokenCollection tokens = FetchAllAccessTokens();
			foreach (AccessToken token in tokens)
			{
				if (name == token.Identity.ToUpperInvariant())
					return true;
			}
			return false;
		}
		/// <summary>
		/// 是否是内部账户，目前包含Service,SystemWorker
		/// </summary>
		/// <returns></returns>
		public bool IsInnerAccount(string identity)
		{
			if (string.IsNullOrEmpty(identity))
				return false;
			// The system account is recognised by name even if the function table does not list
			// it.
			if (identity.ToLowerInvariant() == SystemAccount.ToLowerInvariant())
				return true;
			return this.ftbl.ContainsUser(identity);
		}
		/// <summary>
		/// 获取用户账户列表
		/// </summary>
		/// <returns></returns>
		public AccessTokenCollection FetchAccessTokens()
		{
			// Uses the role of a clone of the current session token, so the result depends on who
			// is logged on.
			return FetchAccessTokens(AuthAccess.AccessToken.Role);
		}
		/// <summary>
		/// 获取用户账户列表
		/// </summary>
		/// <param name="desrole">角色类型</param>
		/// <returns></returns>
		public AccessTokenCollection FetchAccessTokens(UserRole desrole)
		{
			AccessTokenCollection tokens = new AccessTokenCollection();
			List<IUser> users = dbaccess.FindAll(desrole);
			// A null store result yields an empty list, without the inner accounts being appended.
			if (users == null)
				return tokens;			//db出错
			foreach (IUser infor in users)
			{
				tokens.Add(new AccessToken(infor));
			}
			GetInnerAccessTokens(desrole, tokens);
			return tokens;
		}
		/// <summary>
		/// 获取用户账户列表
		/// </summary>
		/// <param name="isLogOnShow">登陆时是否在登陆列表显示</param>
		/// <returns></returns>
		public AccessTokenCollection FetchAccessTokens(bool isLogOnShow, UserRole desRole)
		{
			AccessTokenCollection tokens = new AccessTokenCollection();
			List<IUser> users = dbaccess.FindAll(isLogOnShow, desRole);
			if (users == null)
				return tokens;			//db出错
			foreach (IUser infor in users)
			{
				tokens.Add(new AccessToken(infor));
			}
			GetInnerAccessTokens(desRole, tokens);
			return tokens;
		}
		/// <summary>
		/// 取所有账户
		/// </summary>
		/// <returns></returns>
		public AccessTokenCollection FetchAllAccessTokens()
		{
			// Develop appears in every entry of RoleRelation, so this role sees every inner
			// account and also the system account.
			return FetchAccessTokens(UserRole.Develop);
		}

		/// <summary>
		/// 读取组个性权限列表
		/// </summary>
		public AccessRightDictionary GetGroupExtRight(UserRole role)
		{
			var aces = dbaccess.FindAllAcl(role);
			AccessRightDictionary acls = new AccessRightDictionary();
			if (aces == null)
				return acls;
			for (int i = 0; i < aces.Count; i++)
			{
				AccessRight right = aces[i];
				// The entry is keyed by FuncCode after the function table fills in its display
				// string; a repeated code in the store result makes SortedList.Add throw.
				ftbl.FillStrId(right.FuncCode, ref right);	//由函数吗补充strid
				acls.Add(right.FuncCode, right);
			}
			return acls;
		}
		/// <summary>
		/// 读取角色权限列表
		/// </summary>
		/// <param name="funcstyle"></param>
		/// <returns></returns>
		public RoleRightsDictionary FetchExtRight(Domain funcstyle)
		{
			RoleRightsDictionary outlist = new RoleRightsDictionary();
			var roles = Enum.GetValues(typeof(UserRole));
			foreach (UserRole userRole in roles)
			{
				// Develop always gets an empty table, so every role value appears as a key.
				if (userRole == UserRole.Develop)
				{
					outlist.Add(userRole, new AccessRightDictionary());
				}
				else
				{
					outlist.Add(userRole, FetchExtRight(funcstyle, userRole));
				}
			}
			return outlist;
		}
		/// <summary>
		/// 读取角色权限列表
		/// </summary>
		/// <param name="funcstyle"></param>
		/// <returns></returns>
		public AccessRightDictionary FetchExtRight(Domain funcstyle, UserRole role)
		{
			AccessRightDictionary rights = new AccessRightDictionary();
			AccessRightDictionary allright = GetGroupExtRight(role);
			foreach (int func in allright.Keys)
			{
				AccessRight right = allright[func];
				// Domain is tested as flags: a right is kept if it shares any bit with funcstyle.
				if ((right.Domains & funcstyle) != 0)
				{
					rights.Add(func, right);
				}
			}
			return rights;
		}
		/// <summary>
		/// 更新个性权限
		/// </summary>
		/// <param name="role"></param>
		/// <param name="rgts"></param>
		/// <returns></returns>
		public bool UpdateExtRigth(UserRole role, AccessRightDictionary rgts)
		{
			if (rgts == null)
				throw new ArgumentNullException("rgts");
			// Only the values are handed to the store; the dictionary keys are not passed.
			return dbaccess.UpdateAcl(role, rgts.Values);
		}

		/// <summary>
		/// 增加账户
		/// </summary>
		/// <param name="token"></param>
		/// <returns></returns>
		public bool AddAccessToken(IUser token)
		{
			if (token == null)
				return false;

			if (dbaccess.Add(token))
			{
				// UserChanged is raised only after the store reports success.
				RaiseUserChanged(this);
				return true;
			}
			return false;
		}
		/// <summary>
		/// 删除账户
		/// </summary>
		/// <param name="token"></param>
		/// <returns></returns>
		public bool DelAccessToken(IUser token)
		{
			if (token == null)
				return false;
			if (string.IsNullOrEmpty(token.Identity))
				return false;
			// Inner accounts live in the function table, not the store, so they cannot be deleted
			// here, nor updated below.
			if (this.ftbl.ContainsUser(token.Identity))	//判断该账户是否是内部账户
				return false;
			if (dbaccess.Delete(token))
			{
				RaiseUserChanged(this);
				return true;
			}
			return false;
		}
		/// <summary>
		/// 修改账户
		/// </summary>
		/// <param name="token"></param>
		/// <returns></returns>
		public bool UpdateAccessToken(IUser token)
		{
			if (token == null)
				return false;
			//判断该账户是否是内部账户
			if (this.ftbl.ContainsUser(token.Identity))
				return false;

			if (dbaccess.Update(token))
			{
				RaiseUserChanged(this);
				return true;
			}
			return false;
		}

		internal static AccessToken CreateSystemToken()
		{
			// Built in memory on each call with the Develop role and an empty password; it is
			// never read from the store.
			var token = new AccessToken();
			token.Identity = SystemAccount;
			token.UserName = token.Identity;
			token.Role = UserRole.Develop;
			token.IsSystemToken = true;
			return token;
		}
		/// <summary>
		/// 尝试建立凭证
		/// </summary>
		/// <param name="identity"></param>
		/// <param name="password"></param>
		/// <param name="token"></param>
		/// <returns></returns>
		internal AclErrorType TryCreateToken(string identity, string password,
			out AccessToken token)
		{
			token = null;
			if (string.IsNullOrEmpty(identity))
				return AclErrorType.InvalidUserId;
			// A null password is turned into an empty string so the comparisons below never see
			// null.
			if (string.IsNullOrEmpty(password))
				password = string.Empty;
			//存取方式：1.内部账户 2.存取dbaccess
			bool isinner = IsInnerAccount(identity);
			if (isinner)
			{
				// Inner accounts are only accepted when IsIntradayInnerAccount approves them for
				// the current day.
				if (!IsIntradayInnerAccount(identity))
				{
					return AclErrorType.InvalidUserId;
				}
				token = this.ftbl.FetchInnerUser(identity);
			}
			else
			{
				IUser info = dbaccess.FindByIdentify(identity);
				if (info == null)
					return AclErrorType.InvalidUserId;
				token = new AccessToken(info);
			}
			// Ordinary accounts compare the given password with the stored value as is, while
			// inner accounts compare MakeCryptString of it with the table's value.
			if (!isinner && password == token.Password ||	//非内部账户
				isinner && MakeCryptString(password) == token.Password)	//内部账户
			{
				// On success the token is rebuilt with the role's extra Dmu rights, which
				// CheckRight consults before the role defaults.
				AccessRightDictionary rgts = FetchExtRight(Domain.Dmu, token.Role);
				token = new AccessToken(token, rgts);
				return AclErrorType.Success;
			}
			return AclErrorType.InvalidPassWord;
		}
		internal AclErrorType TryCreateToken(IUser user, out AccessToken token)
		{
			token = null;
			if (user == null)
				return AclErrorType.InvalidUserId;
			//存取方式：1.内部账户 2.存取dbaccess
			bool isinner = IsInnerAccount(user.Identity);
			if (isinner)
			{
				if (!IsIntradayInnerAccount(user.Identity))
				{
					return AclErrorType.InvalidUserId;
				}
				token = this.ftbl.FetchInnerUser(user.Identity);
			}
			else
			{
				// This overload does no password check; a non-null user that is not an inner
				// account always succeeds.
				token = new AccessToken(user);	//非内部账户
			}
			AccessRightDictionary rgts = FetchExtRight(Domain.Dmu, token.Role);
			token = new AccessToken(token, rgts);
			return AclErrorType.Success;
		}
		internal bool HaveExist(UserRole userRole, Domain domain, int funcCode)
		{
			return ftbl.ExistRight(domain, userRole, funcCode);
		}

		private static void RaiseUserChanged(AuthManager manager)
		{
			if (UserChanged != null)
				UserChanged(manager, new EventArgs());
		}
		private static SortedList<UserRole, UserRole[]> BuildDataFilterRule()
		{
			UserRole normal = UserRole.Normal, admin = UserRole.Admin,
				service = UserRole.Service, product = UserRole.Product,
				developer = UserRole.Develop;
			SortedList<UserRole, UserRole[]> rules = new SortedList<UserRole, UserRole[]>();
			// Each key is a target role, and its array lists the roles allowed to see it. Develop
			// accounts are visible only to Develop, and Normal accounts to all five roles.
			rules.Add(developer, new UserRole[] { developer });
			rules.Add(product, new UserRole[] { product, developer });
			rules.Add(service, new UserRole[] { service, product, developer });
			rules.Add(admin, new UserRole[] { admin, service, product, developer });
			rules.Add(normal, new UserRole[] { normal, admin, service, product, developer });
			return rules;
		}
		private static string MakeCryptString(string password)
		{
			if (password == null)
			{
				password = string.Empty;
			}
			//补足密码位数
			for (int i = 0, n = 8 - password.Length; i < n; i++)
			{
				password += 'v';
			}

			// Key and IV both come from the first 8 bytes of the padded text, so for ASCII input
			// they are identical.
			Byte[] key = Encoding.UTF8.GetBytes(password),
				 iv = Encoding.ASCII.GetBytes(password);
			Byte[] sk = new Byte[8], si = new Byte[8];
			Array.Copy(key, 0, sk, 0, 8);
			Array.Copy(iv, 0, si, 0, 8);

			using (DESCryptoServiceProvider des =
				new System.Security.Cryptography.DESCryptoServiceProvider())
			{
				ICryptoTransform encryption = des.CreateEncryptor(sk, si);
				// The plaintext is the UTF-16 form of the padded string, e.g. 16 bytes for
				// "Adminvvv". DES with its default PKCS7 padding turns that into 24 bytes and 32
				// Base64 characters.
				Byte[] original = Encoding.Unicode.GetBytes(password);
				Byte[] toknbytes = encryption.TransformFinalBlock(original, 0, original.Length);
				return Convert.ToBase64String(toknbytes);
			}
		}

		AccessRightDictionary FindDiffRight(UserRole role1, UserRole role2)
		{
			AccessRightDictionary outregts = new AccessRightDictionary();
			// Nothing is reported when role2 is Develop or both roles match.
			if (role2 == UserRole.Develop || role1 == role2)
			{
				return outregts;
			}
			AccessRightDictionary rights = ftbl.FindRights(role1);
			AccessRightDictionary rghts = ftbl.FindRights(role2);
			IList<int> keys = rights.Keys;
			foreach (int key in keys)
			{
				AccessRight ars = rights[key];
				// Keeps defaults of role1 that role2 lacks and that CanAuth marks as grantable. If
				// role1 has codes 1 and 2 and role2 has only 1, code 2 is returned when its
				// CanAuth is true.
				if (!rghts.ContainsKey(key) && ars.CanAuth)
				{
					outregts.Add(key, ars);
				}
			}
			return outregts;
		}
		AccessRightDictionary FindRights(UserRole role)
		{
			return ftbl.FindRights(role);
		}
		/// <summary>
		/// 比较内部用户的时效有效性
		/// </summary>
		/// <param name="identity"></param>
		/// <returns></returns>
		bool IsIntradayInnerAccount(string identity)
		{
			const string SERVICE = "SERVICE";
			bool isinner = this.ftbl != null ? this.ftbl.ContainsUser(identity) : false;
			if (!isinner)
				return false;
			// Identities without SERVICE in them, or exactly SERVICE, are valid every day; both
			// tests ignore case.
			if (identity.IndexOf(SERVICE, StringComparison.CurrentCultureIgnoreCase) < 0 ||
				string.Compare(identity, SERVICE, StringComparison.CurrentCultureIgnoreCase) == 0)
				return true;

			int day = -1;
			// The text after the first seven characters is read as a number of days. Service10
			// gives 10 % 7 = 3, valid on Wednesday, since DayOfWeek counts from Sunday = 0.
			if (Int32.TryParse(
				identity.Substring(SERVICE.Length, identity.Length - SERVICE.Length), out day))
			{
				day = day % 7;
				if (day == (int)DateTime.Now.DayOfWeek)
					return true;
			}

			if (string.Compare(identity, SystemAccount, StringComparison.CurrentCultureIgnoreCase) == 0)
				return true;

			return false;
		}
		private void GetInnerAccessTokens(UserRole role, AccessTokenCollection outtokens)
		{
			if (outtokens == null)
				throw new ArgumentNullException("outtokens");
			// Without an initialized function table, no inner or system accounts are appended.
			AccessTokenCollection inners = this.ftbl == null ? null : this.ftbl.FetchInnerUsers();
			if (inners == null)
				return;
			foreach (var token in inners)
			{
				if (CanAccess(role, token.Role))
				{
					outtokens.Add(token.Clone());
				}
			}
			var systemtoken = CreateSystemToken();
			// Only Develop passes here, since Develop's entry in RoleRelation lists Develop alone.
			if (CanAccess(role, systemtoken.Role))
			{
				outtokens.Add(systemtoken);
			}
		}

		private IAuthStore dbaccess;
		private ILimitTable ftbl;

		private static readonly AuthManager instance = new AuthManager();
		private static readonly SortedList<UserRole, UserRole[]> RoleRelation
			= BuildDataFilterRule();
	}
}
