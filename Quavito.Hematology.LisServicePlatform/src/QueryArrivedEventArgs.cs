using System;
using System.Threading;

namespace Quavito.Hematology.LisServicePlatform
{
	/// <summary>
	/// Lis系统接收一个查询时触发的事件消息
	/// </summary>
	public class QueryArrivedEventArgs : EventArgs
	{
		/// <summary>
		/// 初始化QueryArrivedEventArgs类的新实例。
		/// </summary>
		/// <param name="query">一个查询。</param>
		public QueryArrivedEventArgs (object query)
		{
			Query = query;
			// Manual reset and initially unset, so once an answer is signaled every later wait
			// returns at once.
			waithandler = new EventWaitHandle(false, EventResetMode.ManualReset);
		}

		/// <summary>
		/// 获取查询。
		/// </summary>
		/// <value>查询。</value>
		public object Query
		{
			get;
			protected set;
		}

		/// <summary>
		/// 设置或者获取响应。
		/// </summary>
		/// <value>响应。</value>
		public object Response
		{
			get;
			set;
		}
		/// <summary>
		///获取或设置一个值，该值指示查询是否收到主机响应。
		/// </summary>
		/// <value>
		///如果为true，则表示查询已得到主机的响应；否则表示未得到主机响应。
		/// </value>
		public bool Handled
		{
			get
			{
				return handled;
			}
			set
			{
				// Only the first change from false to true counts, and it releases the waiting
				// proxy. Setting false, or true again, does nothing.
				if (!handled && value != handled)
				{
					handled = value;
					waithandler.Set();
				}
			}
		}

		#region 数据声明
		private bool handled;
		private EventWaitHandle waithandler;
		#endregion

		internal EventWaitHandle WaitHandler
		{
			get
			{
				return waithandler;
			}
		}
	}

}
