using System.Collections.Generic;

namespace Quavito.Hematology.Authorization
{
	/// <summary>
	/// 权限模型
	/// </summary>
	public class AccessRight
	{
		/// <summary>
		/// 权限信息
		/// </summary>
		/// <param name="strId">显示字符串</param>
		/// <param name="style">权限类型</param>
		/// <param name="auth">角色对应的权限值</param>
		public AccessRight(string strId, Domain style, bool auth)
		{
			this.strId = strId;
			this.style = style;
			this.canauth = auth;
		}

		/// <summary>
		/// 功能码
		/// </summary>
		public int FuncCode
		{
			get { return funcCode; }
			set { funcCode = value; }
		}
		/// <summary>
		/// 功能字符表达式
		/// </summary>
		public string StrId
		{
			get { return this.strId; }
			set { this.strId = value; }
		}
		/// <summary>
		/// 获得权限类型
		/// </summary>
		public Domain Domains
		{
			get { return style; }
			set { style = value; }
		}
		/// <summary>
		/// 角色是否真有当前权限
		/// </summary>
		public bool CanAuth
		{
			get { return canauth; }
			set { canauth = value; }
		}
		/// <summary>
		/// 克隆
		/// </summary>
		/// <returns></returns>
		public AccessRight Clone()
		{
			AccessRight copy = new AccessRight(strId, style, canauth);
			copy.funcCode = funcCode;
			return copy;
		}

		Domain style = Domain.Dmu;
		int funcCode = -1;
		string strId = string.Empty;
		bool canauth = false;
	}
	/// <summary>
	/// 权限列表
	/// </summary>
	public class AccessRightDictionary : SortedList<int, AccessRight>
	{
		public AccessRightDictionary()
		{
		}
	}
	/// <summary>
	/// 角色权限集
	/// </summary>
	public class RoleRightsDictionary : SortedList<UserRole, AccessRightDictionary>
	{
		public RoleRightsDictionary()
		{
		}
	}
}
