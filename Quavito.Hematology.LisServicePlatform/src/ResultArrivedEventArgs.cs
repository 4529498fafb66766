using System;
using System.Globalization;


namespace Quavito.Hematology.LisServicePlatform
{
	/// <summary>
	/// LIS系统接收结果消息到达时，提供给外界对象处理的消息对象。
	/// </summary>
	public class ResultArrivedEventArgs : EventArgs
	{
		/// <summary>
		/// 初始化ResultArrivedEventArgs类的新实例。
		/// </summary>
		/// <param name="result">结果。</param>
		/// <param name="rawMessage">原始消息。</param>
		public ResultArrivedEventArgs(object result, object rawMessage)
		{
			// LisSystemProxy passes a List<byte[]> of the received message as rawMessage.
			Result = result;
			RawMessage = rawMessage;
		}

		/// <summary>
		/// 获取结果。
		/// </summary>
		/// <value>结果。</value>
		public object Result
		{
			get;
			// The protected setter lets derived types replace the result.
			protected set;
		}

		/// <summary>
		/// 原始消息
		/// </summary>
		/// <value>原始消息。</value>
		public object RawMessage
		{
			get;
			private set;
		}

		/// <summary>
		/// 返回表示结果到达的字符串.
		/// </summary>
		/// <returns>返回表示结果到达的字符串.</returns>
		public override string ToString()
		{
			return string.Format(CultureInfo.CurrentCulture,"ResultArrivedEventArgs(result={0})", Result);
		}

	}
}
