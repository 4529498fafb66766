/*
 * Wraps the file-transfer dispatcher service for the client, passing streams up and down. It
 * uploads and downloads named files and logo files, and downloads the client setup package and the
 * print template. Each public method passes four things to the shared connection of the
 * ClientServiceOP given at construction: the private CreateClient factory, a lambda that picks the
 * service operation, the arguments, and a default result. CreateClient builds a streamed HTTP
 * binding with one-hour timeouts and very large quotas, so whole files can pass without being
 * buffered into one message. The endpoint host and port come from ServiceClientConfig, which is
 * read again every time a client is built.
 */
using System;
using System.IO;
using System.ServiceModel;
using Quavito.Hematology.ConfigService;

namespace Quavito.Hematology.LabXpertServices
{
    /// <summary>
    /// 客户端的<seealso cref="FileTransferServiceDispatcher"/>客户端服务.
    /// </summary>
    public class FileTransferServiceOP
    {
        /// <summary>
        /// 客户端服务.
        /// </summary>
        private ClientServiceOP clientService;

        /// <summary>
        /// 初始化类型<see cref="FileTransferServiceOP"/>的实例.
        /// </summary>
        /// <param name="srcClientService">客户端服务</param>
        /// <exception cref="ArgumentNullException">当srcClientService为空时</exception>
        public FileTransferServiceOP(ClientServiceOP srcClientService)
        {
            // A null connection owner is rejected here, so every later method can dereference
            // clientService without a check of its own.
            if (srcClientService == null)
            {
                throw new System.ArgumentNullException("srcClientService");
            }

            this.clientService = srcClientService;
        }

        /// <summary>
        /// 文件上传.
        /// </summary>
        /// <param name="fileName">文件名</param>
        /// <param name="stream">文件数据流</param>
        /// <returns><c>True</c> if success, otherwise, <c>False</c></returns>
        public bool UploadFile(string fileName, Stream stream)
        {
            // The caller's stream is forwarded to the service operation as is, and false is the
            // default result handed to Call, which matches the documented false on failure.
            return this.clientService.ConnectionInternal.Call<FileTransferServiceDispatcherClient, string, Stream, bool>(
                CreateClient,
                c => c.UploadFile,
                fileName,
                stream,
                false);
        }

        /// <summary>
        /// 文件下载.
        /// </summary>
        /// <param name="fileName">文件名</param>
        /// <returns>数据流，失败返回null</returns>
        public Stream DownLoadFile(string fileName)
        {
            // null is the default result handed to Call, which matches the documented null return
            // on failure, so callers must test the returned stream before reading it.
            return this.clientService.ConnectionInternal.Call<FileTransferServiceDispatcherClient, string, Stream>(
                CreateClient,
                c => c.DownLoadFile,
                fileName,
                null);
        }

        /// <summary>
        /// 下载客户端，即客户端的Setup文件.
        /// </summary>
        /// <returns>数据流</returns>
        public Stream DownClient()
        {
            // Unlike the other operations here, this goes through CallStatic, and it takes no
            // argument, so no file name is chosen on the client side.
            return this.clientService.ConnectionInternal.CallStatic<FileTransferServiceDispatcherClient, Stream>(
                CreateClient,
                c => c.DownClient,
                null);
        }

        /// <summary>
        /// 下载打印模板文件.
        /// </summary>
        /// <returns>数据流</returns>
        public Stream DownPrintTemplate()
        {
            return this.clientService.ConnectionInternal.Call<FileTransferServiceDispatcherClient, Stream>(
                CreateClient,
                c => c.DownPrintTemplate,
                null);
        }

        /// <summary>
        /// 下载LOGO文件.
        /// </summary>
        /// <param name="fileName">文件名</param>
        /// <returns>数据流，失败返回null</returns>
        public Stream DownLoadLogoFile(string fileName)
        {
            return this.clientService.ConnectionInternal.Call<FileTransferServiceDispatcherClient, string, Stream>(
                CreateClient,
                c => c.DownLoadLogoFile,
                fileName,
                null);
        }

        /// <summary>
        /// logo文件上传.
        /// </summary>
        /// <param name="fileName">logo文件名</param>
        /// <param name="stream">logo文件数据流</param>
        /// <returns><c>True</c> if success, otherwise, <c>False</c></returns>
        public bool UploadLogoFile(string fileName, Stream stream)
        {
            return this.clientService.ConnectionInternal.Call<FileTransferServiceDispatcherClient, string, Stream, bool>(
                CreateClient,
                c => c.UploadLogoFile,
                fileName,
                stream,
                false);
        }

        /// <summary>
        /// 创建客户端
        /// </summary>
        /// <returns>WCF客户端</returns>
        private static FileTransferServiceDispatcherClient CreateClient()
        {
            // A plain BasicHttpBinding is tuned here for file transfer, while the other service
            // wrappers in this namespace use BasicHttpBindingExt.
            var binding = new BasicHttpBinding();
            // A TimeSpan of 1 h, 0 min and 0 s is set for both receiving and sending, so a slow
            // transfer of a large file is not cut off at the binding's default timeout.
            binding.ReceiveTimeout = new TimeSpan(1, 0, 0);//设置传送超时时间
            binding.SendTimeout = new TimeSpan(1, 0, 0);//设置传送超时时间
            // 10737418240 bytes is 10 × 1024³, that is 10 GiB; WCF rejects any received message
            // larger than this.
            binding.MaxReceivedMessageSize = 10737418240L; //传送最大字节数量
            // Streamed mode moves the body as a stream instead of buffering the whole file in
            // memory, and this is what makes a 10 GiB message limit workable.
            binding.TransferMode = TransferMode.Streamed;//流式传送
            // The array, name table, string content and bytes-per-read quotas are raised to
            // Int32.MaxValue, so XML reader limits do not reject large content, while nesting
            // depth stays capped at 128.
            binding.ReaderQuotas.MaxArrayLength = (Int32.MaxValue);
            binding.ReaderQuotas.MaxNameTableCharCount = (Int32.MaxValue);
            binding.ReaderQuotas.MaxStringContentLength = (Int32.MaxValue);
            binding.ReaderQuotas.MaxBytesPerRead = Int32.MaxValue;
            binding.ReaderQuotas.MaxDepth = 128;

            // CreateEndPoint fills the {0} and {1} placeholders from the ServiceClientConfig read
            // here, so a changed config takes effect on the next client created.
            var serviceAddress = ServiceModelHelper.CreateEndPoint(ConfigProvider.ReadConfig<ServiceClientConfig>(), "http://{0}:{1}/LabxpertServices/FileTransferServiceDispatcher");

            // The cast is needed because the result of AddBehavior is not typed as the concrete
            // client, and the DataContractSerializer behavior is attached before the client goes
            // back to Call.
            return (FileTransferServiceDispatcherClient)new FileTransferServiceDispatcherClient(binding, serviceAddress).AddBehavior(DataContractSerializerServiceOptBehavior.Instance);
        }
    }
}
