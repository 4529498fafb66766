/*
 * Passes a client's request to notifier handlers and lets a handler hand back a response; the
 * originating client is fixed at construction, while Request and Response stay settable.
 */
using System;


namespace Quavito.Hematology.LisServicePlatform
{
	public class CellaVisionLabSystemProxyRequestEventArgs : EventArgs
	{
		#region Properties

		public object Client
		{
			get { return client; }
		}

		public object Request
		{
			get { return request; }
			set { request = value; }
		}

		public object Response
		{
			get { return response; }
			set { response = value; }
		}

		#endregion

		#region Construction

		public CellaVisionLabSystemProxyRequestEventArgs(object srcClient)
		{
			client = srcClient;
		}

		#endregion

		#region Fields

		private object client;
		private object request;
		/// <summary>
		/// Null until a handler sets it.
		/// </summary>
		private object response;

		#endregion
	} // class CellaVisionLabSystemProxyRequestEventArgs
} // namespace Quavito.Hematology.LisServicePlatform
