/*
 * Holds per-connection state for one accepted lab-system TCP client: its endpoints, text encoding,
 * object convertor, stream wrapper and protocol controller. All members are plain settable
 * properties that CellaVisionLabSystemProxyClient.CreateContext fills in.
 */
using System.Net;
using System.Text;
using Quavito.Hematology.Utility;


namespace Quavito.Hematology.LisServicePlatform
{
	public class CellaVisionLabSystemClientContext : AcceptedTcpClientWorkerContext
	{
		#region Properties

		public IPEndPoint LocalEndpoint
		{
			get { return localEndpoint; }
			set { localEndpoint = value; }
		}

		public IPEndPoint RemoteEndpoint
		{
			get { return remoteEndpoint; }
			set { remoteEndpoint = value; }
		}

		public Encoding Encoding
		{
			get { return encoding; }
			set { encoding = value; }
		}

		public ILisObjectConvertor Convertor
		{
			get { return convertor; }
			set { convertor = value; }
		}

		public TcpStream Stream
		{
			get { return stream; }
			set { stream = value; }
		}

		public CellaVisionProtocolController Controller
		{
			get { return controller; }
			set { controller = value; }
		}

		#endregion

		#region Fields

		private IPEndPoint localEndpoint;
		private IPEndPoint remoteEndpoint;
		/// <summary>
		/// Starts with the default CellaVision encoding; CreateContext replaces it with the
		/// encoding resolved from the start argument.
		/// </summary>
		private Encoding encoding = Encoding.GetEncoding(CellaVisionEncodings.DefaultEncoding);
		private ILisObjectConvertor convertor;
		private TcpStream stream;
		/// <summary>
		/// Built over Stream and Encoding, so those must be set first.
		/// </summary>
		private CellaVisionProtocolController controller;

		#endregion
	} // class CellaVisionLabSystemClientContext
} // namespace Quavito.Hematology.LisServicePlatform
