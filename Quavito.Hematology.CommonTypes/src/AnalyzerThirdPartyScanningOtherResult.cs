/*
 * Holds the images of the other scanning result, together with the confirm flag and remark it
 * inherits from AnalyzerThirdPartyScanningResultBase.
 */
using System.Collections.Generic;

namespace Quavito.Hematology.CommonTypes
{
    /// <summary>
    /// 仪器扫描其它结果
    /// </summary>
    public class AnalyzerThirdPartyScanningOtherResult : AnalyzerThirdPartyScanningResultBase
    {
        /// <summary>
        /// 扫描细菌真菌图像
        /// </summary>
        private List<ThirdPartyScanningFrameImage> otherResultImages = new List<ThirdPartyScanningFrameImage>();

        /// <summary>
        /// 扫描细菌真菌图像
        /// </summary>
        public List<ThirdPartyScanningFrameImage> OtherResultImages
        {
            // Starts as an empty list, so callers can add images at once.
            get { return this.otherResultImages; }
            // Stores the given list reference as is, with no null check.
            set { this.otherResultImages = value; }
        }
    }
}
