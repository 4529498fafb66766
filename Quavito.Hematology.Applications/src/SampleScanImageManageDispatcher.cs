/*
 * Relays frame image requests for a sample scan to the client's ISampleScanImageManageApp through
 * ClientServiceProvider.Call. All three methods take sampleId and scanTestId and return images as
 * byte arrays keyed by string. They differ only in which app method is invoked.
 */
using System;
using System.ServiceModel;
using System.Collections.Generic;

namespace Quavito.Hematology.Applications
{
    /// <summary>
    /// 样本高清帧图片管理服务分配器
    /// </summary>
    [ServiceBehavior(Name = "SampleScanImageManageDispatchService", Namespace = "http://dispatch.example/", ConcurrencyMode = ConcurrencyMode.Multiple, InstanceContextMode = InstanceContextMode.PerCall)]
    public class SampleScanImageManageDispatcher : ISampleScanImageManageDispatchService
    {
        public Dictionary<String, Byte[]> GetWbcFrameImages(String clientid, String sampleId, string scanTestId)
        {
            // sampleId and scanTestId are forwarded in this order, the same as in the other two
            // methods.
            return ClientServiceProvider.Instance.Call<ISampleScanImageManageApp, Dictionary<String, Byte[]>>(clientid, s => s.GetWbcFrameImages(sampleId,scanTestId));
        }

        public Dictionary<String, Byte[]> GetOtherFrameImages(String clientid, String sampleId, string scanTestId)
        {
            return ClientServiceProvider.Instance.Call<ISampleScanImageManageApp, Dictionary<String, Byte[]>>(clientid, s => s.GetOtherFrameImages(sampleId,scanTestId));
        }

        public Dictionary<String, byte[]> GetSelectedWbcFrameImages(String clientid, String sampleId, string scanTestId)
        {
            // The declared return type writes byte, which is an alias of Byte, so it matches the
            // type argument given to Call.
            return ClientServiceProvider.Instance.Call<ISampleScanImageManageApp, Dictionary<String, Byte[]>>(clientid, s => s.GetSelectedWbcFrameImages(sampleId, scanTestId));
        }
    }
}
