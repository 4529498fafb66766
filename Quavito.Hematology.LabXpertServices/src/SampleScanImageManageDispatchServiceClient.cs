/*
 * Client proxy that fetches a sample's scan frame images: WBC frames, other frames and selected
 * WBC frames. Each call is addressed by client id, sample id and scan test id, and the images
 * return as a dictionary of byte arrays keyed by string.
 */
namespace Quavito.Hematology.LabXpertServices
{
    using System.Collections.Generic;
    using Quavito.Hematology.Applications;

    public class SampleScanImageManageDispatchServiceClient : System.ServiceModel.ClientBase<ISampleScanImageManageDispatchService>, ISampleScanImageManageDispatchService
    {
        public SampleScanImageManageDispatchServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) :
                base(binding, remoteAddress)
        {
        }

        /// <summary>
        /// The whole dictionary arrives in one reply, so the binding's receive size limits must
        /// allow for all image bytes of the scan.
        /// </summary>
        public Dictionary<string, byte[]> GetWbcFrameImages(string clientid, string sampleId, string scanTestId)
        {
            return base.Channel.GetWbcFrameImages(clientid, sampleId, scanTestId);
        }

        public Dictionary<string, byte[]> GetOtherFrameImages(string clientid, string sampleId, string scanTestId)
        {
            return base.Channel.GetOtherFrameImages(clientid, sampleId, scanTestId);
        }

        public Dictionary<string, byte[]> GetSelectedWbcFrameImages(string clientid, string sampleId, string scanTestId)
        {
            return base.Channel.GetSelectedWbcFrameImages(clientid, sampleId, scanTestId);
        }
    }
}
