/*
 * Returns the image bytes of a sample's third-party scanning frames in a dictionary keyed by frame
 * identifier. Each public method queries the sample and returns null if the sample or its scanning
 * test is missing, or if the test's Identifier differs from scanTestId. Frames from the RBC, PLT
 * and other observations are merged into one list. WBC images are instead gathered from every cell
 * category of the WBC observation, optionally keeping Selected frames only. A frame without image
 * data maps to null.
 */
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using Quavito.Hematology.CommonTypes;
using Quavito.Hematology.CoreDomains;
using Quavito.Hematology.Utility;

namespace Quavito.Hematology.Applications
{
    internal class SampleScanImageManageApp : ServiceProviderBase, ISampleScanImageManageApp
    {
        public SampleScanImageManageApp(ClientServiceProviderContextBase srcContext)
            : base(srcContext)
        { }

        public Dictionary<string, byte[]> GetOtherFrameImages(string sampleId, string scanTestId)
        {
            var sample = ApplicationsHelper.QuerySample(sampleId);
            if (sample == null) return null;
            var sampleScanning = sample.ThirdPartyScanningTest;
            if (sampleScanning == null) return null;
            // The identifier check makes a request for any test other than the sample's current
            // scanning test return null.
            if (scanTestId != sampleScanning.Identifier) return null;
            var rbcObservation = sampleScanning.ThirdPartyScanningRbcObservation;
            var pltObservation = sampleScanning.ThirdPartyScanningPltObservation;
            var otherObservation = sampleScanning.ThirdPartyScanningOtherObservation;

            // A missing observation becomes an empty list so the Union calls below need no null
            // branch.
            List<IThirdPartyScanningFrame> rbcFrames = rbcObservation == null ? new List<IThirdPartyScanningFrame>() : rbcObservation.Frames;
            List<IThirdPartyScanningFrame> pltFrames = pltObservation == null ? new List<IThirdPartyScanningFrame>() : pltObservation.Frames;
            List<IThirdPartyScanningFrame> otherFrames = otherObservation == null ? new List<IThirdPartyScanningFrame>() : otherObservation.Frames;
            
            List<IThirdPartyScanningFrame> frames = new List<IThirdPartyScanningFrame>();

            // Union drops duplicates using the frame objects' default equality. It keeps
            // first-seen order, so RBC frames come first, then PLT, then other.
            frames = frames.Union(rbcFrames).ToList();
            frames = frames.Union(pltFrames).ToList();
            frames = frames.Union(otherFrames).ToList();
            
            // If all three observations contribute no frames, the result is null rather than an
            // empty dictionary.
            return GetFrameDic(frames);
        }

        public Dictionary<string, byte[]> GetWbcFrameImages(string sampleId, string scanTestId)
        {
            var sample = ApplicationsHelper.QuerySample(sampleId);
            if (sample == null) return null;
            var sampleScanning = sample.ThirdPartyScanningTest;
            if (sampleScanning == null) return null;
            if (scanTestId != sampleScanning.Identifier) return null;
            var wbcObservation = sampleScanning.ThirdPartyScanningWbcObservation;

            if(wbcObservation!=null)
            {
                var categories = wbcObservation.Categories;
                // Null is returned both when there is no WBC observation and when it has no
                // categories. Categories without frames give an empty dictionary.
                return GetFramesDic(categories);
            }
            return null;
        }

        public Dictionary<string, byte[]> GetSelectedWbcFrameImages(string sampleId, string scanTestId)
        {
            var sample = ApplicationsHelper.QuerySample(sampleId);
            if (sample == null) return null;
            var sampleScanning = sample.ThirdPartyScanningTest;
            if (sampleScanning == null) return null;
            if (scanTestId != sampleScanning.Identifier) return null;
            var wbcObservation = sampleScanning.ThirdPartyScanningWbcObservation;

            if (wbcObservation != null)
            {
                var categories = wbcObservation.Categories;
                return GetFramesDic(categories,true);
            }
            return null;
        }

        /// <summary>
        /// Walks every category's frames into one dictionary. With filterSelectedFrame true, only
        /// frames in the Selected state are kept.
        /// </summary>
        private Dictionary<string, byte[]> GetFramesDic(List<IThirdPartyScanningCellCategory> hemaScanningCellCategories,bool filterSelectedFrame = false)
        {
            if (hemaScanningCellCategories == null || hemaScanningCellCategories.Count == 0)
            {
                return null;
            }

            var destFramesDic =
                new Dictionary<string, byte[]>();

            foreach (var thirdPartyScanningCellCategory in hemaScanningCellCategories)
            {
                // Null categories and categories with null Frames are skipped.
                var frames = thirdPartyScanningCellCategory == null ? null : thirdPartyScanningCellCategory.Frames;
                if (frames != null)
                {
                    foreach (var frame in frames)
                    {
                        if(filterSelectedFrame && frame.State!=ThirdPartyScanningFrameState.Selected)
                            continue;
                        var frameImage = frame.Image == null || frame.Image.Value == null
                                             ? null
                                             : frame.Image.Value;
                        // The indexer overwrites instead of throwing like Add. If one identifier
                        // appears in two categories, the image from the later category is kept.
                        destFramesDic[frame.Identifier] = frameImage;
                    }
                }
            }
            return destFramesDic;
        }

        private Dictionary<string, byte[]> GetFrameDic(List<IThirdPartyScanningFrame> hemaScanningFrames)
        {
            if (hemaScanningFrames == null || hemaScanningFrames.Count==0)
            {
                return null;
            }
            var destFramesDic =
                new Dictionary<string, byte[]>();
            byte[] frameImage;
            foreach (var frame in hemaScanningFrames)
            {
                frameImage = frame.Image == null || frame.Image.Value == null
                                 ? null
                                 : frame.Image.Value;
                // As above, a repeated identifier keeps the last frame's image.
                destFramesDic[frame.Identifier] = frameImage;
            }

            return destFramesDic;
        }

        /// <summary>
        /// Encodes the image as PNG. Only stream.Length bytes are copied because GetBuffer returns
        /// the whole internal buffer, which can be longer than the written data.
        /// </summary>
        private byte[] ImageToByteArr(Image img)
        {
            if (img == null)
                return null;
            byte[] imgBytes = null;
            using (var stream = new MemoryStream())
            {
                img.Save(stream, System.Drawing.Imaging.ImageFormat.Png);
                imgBytes = new byte[stream.Length];
                System.Array.Copy(stream.GetBuffer(), imgBytes, imgBytes.Length);
            }

            return imgBytes;
        }
    }
}
