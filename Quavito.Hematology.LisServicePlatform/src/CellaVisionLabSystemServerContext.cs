/*
 * Holds the listener-wide encoding code page and convertor that each accepted CellaVision client
 * takes into its start argument.
 */
using Quavito.Hematology.Utility;


namespace Quavito.Hematology.LisServicePlatform
{
	public class CellaVisionLabSystemServerContext : TcpListenerWorkerContext
	{
		#region Properties

		public string EncodingCodePage
		{
			get { return encodingCodePage; }
			set { encodingCodePage = value; }
		}

		public ILisObjectConvertor Convertor
		{
			get { return convertor; }
			set { convertor = value; }
		}

		#endregion

		#region Fields

		/// <summary>
		/// Defaults to the CellaVision default code page.
		/// </summary>
		private string encodingCodePage = CellaVisionEncodings.DefaultEncoding;
		private ILisObjectConvertor convertor;

		#endregion
	} // class CellaVisionLabSystemServerContext
} // namespace Quavito.Hematology.LisServicePlatform
