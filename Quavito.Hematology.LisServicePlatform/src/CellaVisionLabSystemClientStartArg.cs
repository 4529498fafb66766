/*
 * Carries the encoding code page and convertor that a newly accepted client connection is started
 * with, on top of the base start argument.
 */
using Quavito.Hematology.Utility;


namespace Quavito.Hematology.LisServicePlatform
{
	public class CellaVisionLabSystemClientStartArg : AcceptedTcpClientWorkerStartArg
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
	} // class CellaVisionLabSystemClientStartArg
} // namespace Quavito.Hematology.LisServicePlatform
