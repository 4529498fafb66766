/*
 * Bundles what event handlers receive about updated testing info for a sample. That covers the
 * analyzer, the sample, its tube, a system-confirm flag, a manual-trigger flag, the test items, an
 * optional operate error and the user. Every value is set once in the internal constructor and
 * exposed through get-only properties, so handlers cannot replace them, though the referenced
 * objects themselves can still change. ToString lists all eight values.
 */
using System;
using Quavito.Hematology.CommonTypes;
using Quavito.Hematology.Libcommport;

namespace Quavito.Hematology.CoreDomains
{
    public class SampleUpdateTestingInfoEventArgs : EventArgs
    {
        private IAnalyzer analyzer;
        private ISample sample;
        private ITube tube;
        private bool isSystemConfirm;
        private bool isManualTriggered;
        private TestItems testItems;
        private AutoExamChannelNativeMethods.OperateError? error;
        private UserInfo user;

        internal SampleUpdateTestingInfoEventArgs(
            IAnalyzer srcAnalyzer,
            ISample srcSample,
            ITube srcTube,
            bool srcIsSystemConfirm,
            bool srcIsManualTriggered,
            TestItems srcTestItems,
            AutoExamChannelNativeMethods.OperateError? srcError,
            UserInfo srcUser)
        {
            // Analyzer, sample and test items are required. Tube, error and user are not checked,
            // so code reading these args must allow them to be null.
            if (srcAnalyzer == null)
            {
                throw new ArgumentNullException("srcAnalyzer");
            }

            if (srcSample == null)
            {
                throw new ArgumentNullException("srcSample");
            }

            if (srcTestItems == null)
            {
                throw new ArgumentNullException("srcTestItems");
            }

            this.analyzer = srcAnalyzer;
            this.sample = srcSample;
            this.tube = srcTube;
            this.isSystemConfirm = srcIsSystemConfirm;
            this.isManualTriggered = srcIsManualTriggered;
            this.testItems = srcTestItems;
            // The error is nullable, so the absence of an error is stored as null rather than as
            // one of the OperateError values.
            this.error = srcError;
            this.user = srcUser;
        }

        public IAnalyzer Analyzer
        {
            get
            {
                return this.analyzer;
            }
        }

        public ISample Sample
        {
            get
            {
                return this.sample;
            }
        }

        public ITube Tube
        {
            get
            {
                return this.tube;
            }
        }

        public bool IsSystemConfirm
        {
            get
            {
                return this.isSystemConfirm;
            }
        }

        public bool IsManualTriggered
        {
            get
            {
                return this.isManualTriggered;
            }
        }

        public TestItems TestItems
        {
            get
            {
                return this.testItems;
            }
        }

        public AutoExamChannelNativeMethods.OperateError? Error
        {
            get
            {
                return this.error;
            }
        }

        public UserInfo User
        {
            get
            {
                return this.user;
            }
        }

        public override string ToString()
        {
            // A null tube, error or user prints as empty text, because string.Format writes
            // nothing for null arguments.
            return string.Format(System.Globalization.CultureInfo.CurrentCulture,
                "SampleUpdateTestingInfoEventArgs(analyzer={0}, sample={1}, tube={2}, isSystemConfirm={3}, isManualTriggered={4}, testItems={5}, error={6}, user={7})",
                this.analyzer, this.sample, this.tube, this.isSystemConfirm, this.isManualTriggered, this.testItems, this.error, this.user);
        }
    }
}
