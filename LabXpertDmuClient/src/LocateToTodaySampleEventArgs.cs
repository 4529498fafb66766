/*
 * Event data that carries the sample barcode to locate among the current day's samples. The
 * barcode is set once in the constructor and is read-only afterwards through SampleIdentify.
 */
using System;
using System.Windows.Forms;
using Quavito.Hematology.PublicControls;
using Quavito.Hematology.LabXpertServices;
using Quavito.Hematology.Utility;
using Quavito.Hematology.ConfigService;
using Quavito.Hematology.ClientCommonTypes;

namespace LabXpertDmuClient
{
    /// <summary>
    /// 本地定位到当日样本事件
    /// </summary>
    public class LocateToTodaySampleEventArgs : EventArgs
    {
        /// <summary>
        /// Starts empty, and the constructor always overwrites it, so it holds whatever was passed
        /// in, null included.
        /// </summary>
        private String identify = string.Empty;

        /// <summary>
        /// 本地定位到当日样本事件构造函数
        /// </summary>
        /// <param name="sampleidentify">定位样本的样本条码</param>
        public LocateToTodaySampleEventArgs(string sampleidentify)
        {
            identify = sampleidentify;
        }

        /// <summary>
        /// 定位样本的样本条码
        /// </summary>
        public string SampleIdentify
        {
            // There is no setter, so the barcode stays fixed for the lifetime of the event object.
            get { return identify; }
        }
    }
}
