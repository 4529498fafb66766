/*
 * Declares the WCF contract for moving files. Uploads take a FileData argument and return a
 * FileTransferResult, while downloads return a Stream. DownClient is the only operation with no
 * argument; the other downloads pass a client id.
 */
namespace Quavito.Hematology.Applications
{
	using System.IO;
	using System.ServiceModel;
	[ServiceContract(Namespace = "http://labcenter.example/", Name = "FileTransferServiceDispatcher")]
	public interface IFileTransferServiceDispatcher
	{
		[OperationContract]
		FileTransferResult UploadFile(FileData fileData);

        [OperationContract]
        Stream DownLoadFile(string clientID, string fileName);

        [OperationContract]
		Stream DownClient();

		[OperationContract]
		Stream DownPrintTemplate(string clientid);

		[OperationContract]
		Stream DownLoadLogoFile(string clientid, string fileName);

		[OperationContract]
		FileTransferResult UploadLogoFile(FileData fileData);
	}
}
