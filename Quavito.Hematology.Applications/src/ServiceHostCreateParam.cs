/*
 * Holds the settings for creating a WCF service host for one service type. Composite format
 * strings for the endpoint and metadata URIs are filled with an address and port. The object also
 * carries timeouts, the maximum message size, the transfer mode and a flag that callers read to
 * choose the file-transfer port.
 */
using System;
using System.ServiceModel;

namespace Quavito.Hematology.Applications
{
    class ServiceHostCreateParam
    {
        /// <summary>
        /// All three arguments are required; a null type or a null or empty format throws
        /// ArgumentNullException. The flag defaults to false.
        /// </summary>
        public ServiceHostCreateParam(Type srcType, string srcUriFormat, string srcMetaUriFormat,bool srcUseFileTransferPort = false)
        {            
            if (srcType == null)
            {
                throw new ArgumentNullException("srcType");
            }

            if (string.IsNullOrEmpty(srcUriFormat))
            {
                throw new ArgumentNullException("srcUriFormat");
            }

            if (string.IsNullOrEmpty(srcMetaUriFormat))
            {
                throw new ArgumentNullException("srcMeatUriFormat");
            }
            type = srcType;
            uriformat = srcUriFormat;
            metaUriformat = srcMetaUriFormat;
            useFileTransferPort = srcUseFileTransferPort;
        }

        Type type = null;

        public Type Type
        {
            get
            {
                return type;
            }
        }

        /// <summary>
        /// One minute, the same as sendTimeout below.
        /// </summary>
        TimeSpan receiveTimeout = new TimeSpan(0, 1, 0);

        public TimeSpan ReceiveTimeout
        {
            get
            {
                return receiveTimeout;
            }
            set
            {
                receiveTimeout = value;
            }
        }

        TimeSpan sendTimeout = new TimeSpan(0, 1, 0);

        public TimeSpan SendTimeout
        {
            get
            {
                return sendTimeout;
            }
            set
            {
                sendTimeout = value;
            }
        }

        /// <summary>
        /// 26214400 bytes is 25 × 1024 × 1024, that is 25 MB.
        /// </summary>
        long maxReceivedMessageSize = 26214400;

        public long MaxReceivedMessageSize
        {
            get
            {
                return maxReceivedMessageSize;
            }
            set
            {
                maxReceivedMessageSize = value;
            }
        }

        /// <summary>
        /// There is no initializer, so this defaults to the enum's zero value,
        /// TransferMode.Buffered.
        /// </summary>
        TransferMode transferMode;

        public TransferMode TransferMode
        {
            get
            {
                return transferMode;
            }
            set
            {
                transferMode = value;
            }
        }

        bool useFileTransferPort = false;

        public bool UseFileTransferPort { get { return useFileTransferPort; } }

        private string uriformat = string.Empty;
        public string GetUri(string address,int port)
        {
            if(string.IsNullOrEmpty(address))
            {
                throw new ArgumentNullException("address");
            }

            return string.Format(System.Globalization.CultureInfo.CurrentCulture, uriformat, address, port);
        }

        private string metaUriformat = string.Empty;
        /// <summary>
        /// Same placeholders and address check as GetUri, applied to the metadata format.
        /// </summary>
        public string GetMetaUri(string address, int port)
        {
            if (string.IsNullOrEmpty(address))
            {
                throw new ArgumentNullException("address");
            }

            return string.Format(System.Globalization.CultureInfo.CurrentCulture, metaUriformat, address, port);
        }
    }
}
