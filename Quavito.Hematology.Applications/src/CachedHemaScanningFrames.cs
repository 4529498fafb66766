/*
 * Holds the frame images of one scanning test, keyed by frame identifier, with the sample and test
 * IDs they belong to; HemaScanningFrameCacheService fills these and stores them in its cache.
 */
using System;
using System.Collections.Generic;

namespace Quavito.Hematology.Applications
{
    public class CachedHemaScanningFrames
    {
        private string sampleId = string.Empty;
        private string testId = string.Empty;
        /// <summary>
        /// Maps frame identifier to image bytes; it starts empty, so a test without frames gives an
        /// empty map rather than null.
        /// </summary>
        private Dictionary<string, Byte[]> frameImagesDic = new Dictionary<string, byte[]>();

        public CachedHemaScanningFrames(string srcSampleId, string srcTestId)
        {
            sampleId = srcSampleId;
            testId = srcTestId;
        }

        public string SampleId
        {
            get
            {
                return sampleId;
            }
        }

        public string TestId
        {
            get
            {
                return testId;
            }
        }

        public Dictionary<string, Byte[]> FrameImagesDic
        {
            get { return frameImagesDic; }
            internal set { frameImagesDic = value; }
        }
    }
}
