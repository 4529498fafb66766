/*
 * Represents a user session: the IUser fields plus a private table of extra rights that CheckRight
 * consults before falling back to the role defaults held by AuthManager. AuthManager builds tokens
 * from stored user data, and AuthAccess replaces or clones them. The constructors turn null
 * strings into empty ones so callers can compare them directly.
 */
namespace Quavito.Hematology.Authorization
{
	public class AccessToken : IUser
	{
		public AccessToken()
		{
			Identity = string.Empty;
			UserName = string.Empty;
			Password = string.Empty;
			Role = UserRole.Normal;
			LogOnShow = false;
			Comments = string.Empty;
			rights = new AccessRightDictionary();
		}
		internal AccessToken(IUser userinfo)
			: this(userinfo, null)
		{
		}

		internal AccessToken(IUser userinfo, AccessRightDictionary extrgts)
		{
			// The rights table must exist before AddExtRight runs below; a null userinfo leaves
			// every field at its default before the null checks fill in empty strings.
			rights = new AccessRightDictionary();
			CopyUserInfo(userinfo);
			if (extrgts != null)
				AddExtRight(extrgts);
			if (Password == null)
				Password = string.Empty;
			if (UserName == null)
				UserName = string.Empty;
			if (Identity == null)
				Identity = string.Empty;
			if (Comments == null)
				Comments = string.Empty;
		}

		internal AccessToken(string userId, string username, string password, UserRole role)
		{
			Identity = userId;
			UserName = username;
			Password = password;
			Role = role;
			LogOnShow = false;
			Comments = string.Empty;
			rights = new AccessRightDictionary();
		}
		public bool IsSystemToken
		{
			get { return issystemtoken; }
			internal set { issystemtoken = value; }
		}
		#region IUser 成员
		/// <summary>
		/// 用户ID
		/// </summary>
		public string Identity
		{
			get;
			set;
		}
		/// <summary>
		/// 用户角色
		/// </summary>
		public UserRole Role
		{
			get;
			set;
		}
		/// <summary>
		/// 用户名
		/// </summary>
		public string UserName
		{
			get;
			set;
		}
		/// <summary>
		/// 密码
		/// </summary>
		public string Password
		{
			get;
			set;
		}
		/// <summary>
		/// 电子签名
		/// </summary>
		public object Signature
		{
			get;
			set;
		}

		/// <summary>
		/// 注释
		/// </summary>
		public string Comments
		{
			get;
			set;
		}
		/// <summary>
		/// 登录时是否显示
		/// </summary>
		public bool LogOnShow
		{
			get;
			set;
		}
		#endregion

		/// <summary>
		/// 显示用户字符串
		/// </summary>
		public string DisplayString
		{
			get
			{
				// Yields e.g. "Admin(Admin)" when Identity and UserName are both "Admin".
				return string.Format("{0}({1})", Identity, UserName);
			}
		}
		/// <summary>
		/// 克隆当前对象
		/// </summary>
		public AccessToken Clone()
		{
			// Passing null copies only the user fields. The rights are added afterwards, so the
			// copy has its own table but shares the same AccessRight objects with this token.
			var set = new AccessToken(this, null);
			set.issystemtoken = issystemtoken;
			//扩展权限
			set.AddExtRight(rights);
			return set;
		}

		/// <summary>
		/// 检查权限
		/// </summary>
		/// <param name="funcCode"></param>
		/// <returns></returns>
		internal bool CheckRight(int funcCode)
		{
			// Only the presence of the code counts here, not CanAuth. Codes absent from the extra
			// table are looked up in the Dmu domain for the token's role, which needs AuthManager
			// to be initialized.
			if (rights.ContainsKey(funcCode))
				return true;
			return AuthManager.Instance.HaveExist(Role, Domain.Dmu, funcCode);
		}

		/// <summary>
		/// 补充扩充的权限表
		/// </summary>
		private void AddExtRight(AccessRightDictionary rgts)
		{
			foreach (var pair in rgts)
			{
				rights.Add(pair.Key, pair.Value);
			}
		}

		/// <summary>
		/// 复制其他用户信息
		/// </summary>
		private void CopyUserInfo(IUser origin)
		{
			if (origin == null)
				return;
			Identity = origin.Identity;
			UserName = origin.UserName;
			Password = origin.Password;
			Role = origin.Role;
			Signature = origin.Signature;
			LogOnShow = origin.LogOnShow;
			Comments = origin.Comments;
		}
		AccessRightDictionary rights;
		bool issystemtoken;
	}
}
