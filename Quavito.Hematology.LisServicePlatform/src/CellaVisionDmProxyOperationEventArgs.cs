/*
 * Carries the result of a proxy operation to event handlers: an opaque caller-supplied object and
 * an error code, both fixed at construction and exposed read-only.
 */
using System;


namespace Quavito.Hematology.LisServicePlatform
{
	public class CellaVisionDmProxyOperationEventArgs : EventArgs
	{
		#region Properties

		public object UserData
		{
			get { return userData; }
		}

		public LisErrorCode Error
		{
			get { return error; }
		}

		#endregion

		#region Construction

		public CellaVisionDmProxyOperationEventArgs(object srcUserData, LisErrorCode srcError)
		{
			userData = srcUserData;
			error = srcError;
		}

		#endregion

		#region Fields

		private object userData;
		/// <summary>
		/// The Unknown initializer is always overwritten by the constructor.
		/// </summary>
		private LisErrorCode error = LisErrorCode.Unknown;

		#endregion
	} // class CellaVisionDmProxyOperationEventArgs
} // namespace Quavito.Hematology.LisServicePlatform
