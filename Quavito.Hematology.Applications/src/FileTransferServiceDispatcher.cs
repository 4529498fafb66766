/*
 * WCF-facing entry points for file transfer. Each call looks up the caller's FileTransferService
 * through ClientServiceProvider.Instance by client ID and forwards to it; DownClient is the
 * exception, since it needs no session and calls the static method directly. DownLoadFile and
 * DownClient replace a null stream with an empty MemoryStream, and upload results are wrapped in a
 * FileTransferResult message. FileData carries the client ID and file name as message headers and
 * the file bytes as the streamed body.
 */
using System.ServiceModel;
using System.IO;
using Quavito.Hematology.ConfigService;
using Quavito.Hematology.Logger;
using Quavito.Hematology.Utility;
using Quavito.Hematology.CommonTypes;
namespace Quavito.Hematology.Applications
{
    public class FileTransferServiceDispatcher : IFileTransferServiceDispatcher
    {
        public FileTransferResult UploadFile(FileData fileData)
        {
            FileTransferResult returnValue = new FileTransferResult();
            // Result starts false, so an unknown client ID, for which the lookup returns null,
            // reports failure without an exception.
            returnValue.Result = false;
            FileTransferService service = null;
            try
            {
                service = ClientServiceProvider.Instance.GetServiceAndRefreshCallTimer<FileTransferService>
                    (fileData.ClientID);
                if (null != service)
                {
                    returnValue.Result = service.UploadFile(fileData.Name, fileData.Data);
                }
            }
            finally
            {
                // Any false outcome is logged, whether the service was not found or the upload
                // itself failed; an exception from the lookup still propagates after this logging.
                if (!returnValue.Result)
                {
                    GenericLogger<TraceLogger>.RecordInfo
                        ("FileTransferServiceDispatcher.UploadFile:fail, clientid is {0},fileName is {1}",
                        fileData.ClientID, fileData.Name);
                }
            }
            return returnValue;
        }

        public Stream DownLoadFile(string clientID, string fileName)
        {
            FileTransferService service = null;
            Stream returnValue = null;
            bool isSuccess = false;
            try
            {
                service = ClientServiceProvider.Instance.GetServiceAndRefreshCallTimer<FileTransferService>(clientID);
                if (null != service)
                {
                    returnValue = service.DownLoadFile(fileName);
                    // isSuccess only records that the service was found; a missing file still
                    // counts as success here and comes back as null, which is turned into an empty
                    // stream below.
                    isSuccess = true;
                }
            }
            finally
            {
                if (!isSuccess)
                {
                    GenericLogger<TraceLogger>.RecordInfo(
                        "FileTransferServiceDispatcher.DownLoadFile:fail, clientid is {0},fileName is {1}",
                        clientID, fileName);
                }
            }
            // An empty stream instead of null gives the client a zero-length download.
            if (null == returnValue)
            {
                returnValue = new MemoryStream();
            }
            return returnValue;
        }

        public Stream DownClient()
        {
            Stream stream = FileTransferService.DownClient();
            if (null == stream)
            {
                stream = new MemoryStream();
            }
            return stream;
        }

        public Stream DownPrintTemplate(string clientid)
        {
            // Lookup and invocation both go through Call, with a new empty MemoryStream as its
            // last argument, the same empty result the other downloads use.
            return ClientServiceProvider.Instance.Call<FileTransferService, Stream>
                        (clientid, s => s.DownPrintTemplate(), new MemoryStream());
        }

        public Stream DownLoadLogoFile(string clientid, string fileName)
        {
            return ClientServiceProvider.Instance.Call<FileTransferService, Stream>
                        (clientid, s => s.DownLoadLogoFile(fileName), new MemoryStream());
        }

        /// <summary>
        /// <see cref="IFileTransferServiceDispatcher.UploadLogoFile"/>
        /// </summary>
        /// <param name="fileData"></param>
        /// <returns></returns>
        public FileTransferResult UploadLogoFile(FileData fileData)
        {
            FileTransferResult returnValue = new FileTransferResult()
                {
                        Result = ClientServiceProvider.Instance.Call<FileTransferService, bool>(
                        fileData.ClientID, s => s.UploadLogoFile(fileData.Data, fileData.Name), false)
                };
            return returnValue;
        }
    }

    [MessageContract]
    public class FileData
    {
        /// <summary>
        /// Client ID and name travel as headers so the message body holds only the Data stream.
        /// </summary>
        [MessageHeader]
        public string ClientID
        {
            get;
            set;
        }

        [MessageHeader]
        public string Name
        {
            get;
            set;
        }

        [MessageBodyMember(Order = 1)]
        public Stream Data
        {
            get;
            set;
        }
    }

    [MessageContract]
    public class FileTransferResult
    {
        [MessageBodyMember]
        public bool Result
        {
            get;
            set;
        }
    }
}
