/*
 * Holds the process-wide current session token and the last logged-on one, guarded by a single
 * lock, and answers right checks against the current token. LogOn asks AuthManager for a new token
 * and swaps both fields. LogOff lets subscribers cancel before reverting to the system token. The
 * getters hand out clones so callers never alter the shared tokens, and until the first LogOn the
 * session runs as the system token.
 */
using System;
using System.Security.Cryptography;

namespace Quavito.Hematology.Authorization
{
	/// <summary>
	/// 权限操作入口
	/// </summary>
	public sealed class AuthAccess
	{
		AuthAccess()
		{
		}

		/// <summary>
		/// 用户登录
		/// </summary>
		public static event EventHandler<EventArgs> LogOnAction
		{
			add { logOnAction += value; }
			remove { logOnAction -= value; }
		}
		/// <summary>
		/// 用户注销
		/// </summary>
		public static event EventHandler<System.ComponentModel.CancelEventArgs> LogOffAction
		{
			add { logOffAction += value; }
			remove { logOffAction -= value; }
		}
		public static AuthManager UserManager
		{
			get { return AuthManager.Instance; }
		}

		public static string IpuSystemWorkerName
		{
			get { return AuthManager.SystemAccount; }
		}
		/// <summary>
		/// 返回当前使用用户的令牌
		/// </summary>
		public static AccessToken AccessToken
		{
			get
			{
				AccessToken result = null;
				// The clone is taken under the lock so a concurrent LogOn or LogOff cannot swap
				// the token mid-copy.
				lock (tokenlock)
					result = token.Clone();
				return result;
			}
		}
		/// <summary>
		/// 获得最近保存的一次登入用户token
		/// </summary>
		public static AccessToken LastAccessToken
		{
			get
			{
				AccessToken result = null;
				lock (tokenlock)
					if (lastToken != null)
					{
						result = lastToken.Clone();
					}
				return result;
			}
		}

		/// <summary>
		/// 权限验证引擎，逐个检查并触发接入点
		/// </summary>
		/// <param name="acearrays"></param>
		public static void Validate(AccessEntry[] acearrays)
		{
			if (acearrays == null)
				return;
			for (int i = 0; i < acearrays.Length; i++)
			{
				Validate(acearrays[i]);
			}
		}
		/// <summary>
		/// 权限验证引擎
		/// </summary>
		/// <param name="ace"></param>
		public static void Validate(AccessEntry ace)
		{
			bool checkvalue = false;
			if (ace == null)
				return;
			lock (tokenlock)
			{
				checkvalue = token.CheckRight(ace.FuncCode);

				// None fires the handlers on every check; otherwise the flags select which outcome
				// fires them. For example, OnlyAduit alone fires only when the right is granted,
				// and NotAduit alone only when it is denied. Handlers run while tokenlock is held.
				if (ace.Condition == ConditionStyle.None)
				{
					ace.OnAction(new AccessCtrlEventArgs(ace.FuncCode, checkvalue));
				}
				else if (checkvalue && (ace.Condition & ConditionStyle.OnlyAduit) != 0 ||
					 (!checkvalue && (ace.Condition & ConditionStyle.NotAduit) != 0))
				{
					ace.OnAction(new AccessCtrlEventArgs(ace.FuncCode, checkvalue));
				}
			}
		}
		/// <summary>
		/// 用指定功能操作码做判断
		/// </summary>
		/// <param name="funcCode"></param>
		/// <returns></returns>
		public static bool Validate(int funcCode)
		{
			bool retbool = false;
			lock (tokenlock)
			{
				retbool = token.CheckRight(funcCode);
			}
			return retbool;
		}
		/// <summary>
		/// 临时令牌检查
		/// </summary>
		/// <param name="funcCode"></param>
		/// <param name="identify"></param>
		/// <param name="password"></param>
		/// <param name="token"></param>
		/// <returns></returns>
		public static AclErrorType Validate(int funcCode, string identify,
			string password, out AccessToken token)
		{
			token = null;
			// Builds a separate token from the credentials and leaves the session untouched; on
			// Unauthorized the out parameter still holds that token.
			AclErrorType ret = UserManager.TryCreateToken(identify, password, out token);
			if (ret != AclErrorType.Success)
				return ret;
			if (token == null)
				return AclErrorType.Unauthorized;
			if (!token.CheckRight(funcCode))
				return AclErrorType.Unauthorized;
			return AclErrorType.Success;
		}
		/// <summary>
		/// 临时令牌检查
		/// </summary>
		/// <param name="funcCode"></param>
		/// <param name="user"></param>
		/// <param name="token"></param>
		/// <returns></returns>
		public static AclErrorType Validate(int funcCode, IUser user, out AccessToken token)
		{
			token = null;
			// No password is checked on this path; the user's identity and role decide the result.
			AclErrorType ret = UserManager.TryCreateToken(user, out token);
			if (ret != AclErrorType.Success)
				return ret;
			if (token == null)
				return AclErrorType.Unauthorized;
			if (!token.CheckRight(funcCode))
				return AclErrorType.Unauthorized;
			return AclErrorType.Success;
		}
		/// <summary>
		/// 登入用户
		/// </summary>
		/// <param name="name"></param>
		/// <param name="password"></param>
		/// <returns></returns>
		public static AclErrorType LogOn(string name, string password)
		{
			AccessToken newToken;
			AclErrorType err = UserManager.TryCreateToken(name, password, out newToken);
			if (err != AclErrorType.Success)
				return err;
			lock (tokenlock)
			{
				// Both fields point at the same new token, and the login event is raised only
				// after the lock is released.
				token = newToken;
				lastToken = newToken;
			}
			OnLogInEvent();
			return AclErrorType.Success;
		}
		/// <summary>
		/// 退出用户
		/// </summary>
		/// <returns></returns>
		public static bool LogOff()
		{
			lock (tokenlock)
			{
				// Subscribers see the event while tokenlock is held; setting Cancel keeps the
				// current user logged on and returns false.
				System.ComponentModel.CancelEventArgs cancelEvent = new System.ComponentModel.CancelEventArgs();
				OnLogOutEvent(cancelEvent);
				if (cancelEvent.Cancel)
				{
					return false;
				}
				lock (tokenlock)
				{
					// The outgoing token becomes the last token, and the session falls back to a
					// fresh system token with the Develop role.
					lastToken = token;
					token = AuthManager.CreateSystemToken();
				}
				return true;
			}
		}

		private static void OnLogInEvent()
		{
			if (logOnAction != null)
				logOnAction(new object(), new EventArgs());
		}
		private static void OnLogOutEvent(System.ComponentModel.CancelEventArgs e)
		{
			if (logOffAction != null)
				logOffAction(new object(), e);
		}

		private static readonly object tokenlock = new object();
		static AccessToken token = AuthManager.CreateSystemToken();
		/// <summary>
		/// Starts as the same system token object as token.
		/// </summary>
		static AccessToken lastToken = token;
		static EventHandler<EventArgs> logOnAction;
		static EventHandler<System.ComponentModel.CancelEventArgs> logOffAction;
	}
}
