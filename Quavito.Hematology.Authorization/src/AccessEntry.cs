/*
 * Pairs a function code with handlers that the validation routine in AuthAccess invokes, passing
 * the code and whether the current user holds that right. The condition decides whether handlers
 * fire on every check or only for a granted or denied result. AccessCtrlEventArgs carries the code
 * and the outcome to each handler.
 */
using System;

namespace Quavito.Hematology.Authorization
{
	/// <summary>
	/// 权限检查有触发接入点
	/// </summary>
	public class AccessEntry
	{
		public AccessEntry(int code, EventHandler<AccessCtrlEventArgs> method)
		{
			// A null handler leaves the event empty, so OnAction fires nothing until a handler is
			// added.
			if (method != null)
				this.Action += method;
			this.condition = ConditionStyle.None;
			this.funcCode = code;
		}

		public AccessEntry(int code, EventHandler<AccessCtrlEventArgs> method, ConditionStyle condition)
		{
			if (method != null)
				this.Action += method;
			this.condition = condition;
			this.funcCode = code;
		}

		public event EventHandler<AccessCtrlEventArgs> Action;

		/// <summary>
		/// 功能码
		/// </summary>
		public int FuncCode
		{
			get { return funcCode; }
			set { funcCode = value; }
		}
		/// <summary>
		/// 触发条件
		/// </summary>
		public ConditionStyle Condition
		{
			get { return condition; }
			set { condition = value; }
		}
		internal void OnAction(AccessCtrlEventArgs args)
		{
			// Handlers receive a null sender, so only the arguments identify the checked function.
			if (this.Action != null)
				this.Action(null, args);
		}

		int funcCode;
		ConditionStyle condition;
	}
	/// <summary>
	/// 权限触发事件参数
	/// </summary>
	public class AccessCtrlEventArgs : EventArgs
	{
		public AccessCtrlEventArgs(int code, bool result)
		{
			funcCode = code;
			checkresult = result;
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
		/// 检查结果
		/// </summary>
		public bool CheckResult
		{
			get { return checkresult; }
			set { checkresult = value; }
		}

		int funcCode;
		bool checkresult;
	}
}
