/*
 * Fetches a sample scan's frame images from a remote service as dictionaries of string keys to
 * byte arrays. Each public method hands the owning client service's connection a proxy factory
 * (CreateClient), a selector for one remote operation, and the sample and scan-test identifiers.
 * CreateClient builds a streamed HTTP binding with large size limits and reads the endpoint host
 * and port from configuration.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.ServiceModel.Channels;
using Quavito.Hematology.ConfigService;

namespace Quavito.Hematology.LabXpertServices
{
    public class SampleScanImageServiceOP
    {
        /// <summary>
        /// The owner whose ConnectionInternal runs every call; the constructor guarantees it is
        /// never null.
        /// </summary>
        private ClientServiceOP clientService;

        internal SampleScanImageServiceOP(ClientServiceOP srcClientService)
        {
            if (srcClientService == null)
                throw new ArgumentNullException("srcClientService");

            this.clientService = srcClientService;
        }

        /// <summary>
        /// GetWbcFrameImages
        /// </summary>
        public Dictionary<string, byte[]> GetWbcFrameImages(string sampleId, string scanTestId)
        {
            // The Call type arguments name the proxy type, the two string parameters and the
            // result type; the lambda picks the proxy operation to run.
            return this.clientService.ConnectionInternal.Call<SampleScanImageManageDispatchServiceClient, string, string, Dictionary<string, byte[]>>(CreateClient, client => client.GetWbcFrameImages, sampleId, scanTestId, null);
        }

        public Dictionary<string, byte[]> GetOtherFrameImages(string sampleId, string scanTestId)
        {
            return this.clientService.ConnectionInternal.Call<SampleScanImageManageDispatchServiceClient, string, string, Dictionary<string, byte[]>>(CreateClient, client => client.GetOtherFrameImages, sampleId, scanTestId, null);
        }

        public Dictionary<string, byte[]> GetSelectedWbcFrameImages(string sampleId, string scanTestId)
        {
            return this.clientService.ConnectionInternal.Call<SampleScanImageManageDispatchServiceClient, string, string, Dictionary<string, byte[]>>(CreateClient, client => client.GetSelectedWbcFrameImages, sampleId, scanTestId, null);
        }

        private static SampleScanImageManageDispatchServiceClient CreateClient()
        {
            BasicHttpBinding httpBinding = new BasicHttpBinding();
            httpBinding.ReceiveTimeout = TimeSpan.FromHours(1.0);
            httpBinding.SendTimeout = TimeSpan.FromHours(1.0);
            // Casting the first factor to long keeps the product from overflowing int:
            // 1024*1024*1024*10 = 10,737,418,240 bytes, 10 GiB.
            httpBinding.MaxReceivedMessageSize = (long)1024 * 1024 * 1024 * 10;
            // Streamed mode sends the body as a stream rather than buffering the whole message,
            // which suits payloads this large.
            httpBinding.TransferMode = TransferMode.Streamed;
            httpBinding.ReaderQuotas.MaxArrayLength = int.MaxValue;
            httpBinding.ReaderQuotas.MaxNameTableCharCount = int.MaxValue;
            httpBinding.ReaderQuotas.MaxStringContentLength = int.MaxValue;
            httpBinding.ReaderQuotas.MaxBytesPerRead = int.MaxValue;
            httpBinding.ReaderQuotas.MaxDepth = 128;
            ServiceClientConfig serviceClientConfig = ConfigProvider.ReadConfig<ServiceClientConfig>();
            // A missing config yields an empty address and port 0 rather than a null reference.
            string address = null == serviceClientConfig ? string.Empty : serviceClientConfig.Address;
            int fileTransferPort = null == serviceClientConfig ? 0 : serviceClientConfig.FileTransferPort;
            // The host and port fill the {0} and {1} slots of the URL template.
            return (SampleScanImageManageDispatchServiceClient)new SampleScanImageManageDispatchServiceClient(httpBinding, ServiceModelHelper.CreateEndPoint(address, fileTransferPort, "http://{0}:{1}/LabxpertServices/SampleScanImageManageDispatchService")).AddBehavior(DataContractSerializerServiceOptBehavior.Instance);
        }
    }
}
