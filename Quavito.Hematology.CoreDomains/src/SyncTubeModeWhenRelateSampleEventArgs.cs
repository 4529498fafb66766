/*
 * Carries the analyzer, sample, tube, test items and an optional operate error to event handlers,
 * all fixed at construction and exposed read-only. Unlike the other event args here, the
 * constructor checks nothing, so any field, including the sample, may be null. Equality uses
 * reference identity for analyzer, sample and tube, the == operator on TestItems for the test
 * items, and lifted nullable comparison for the error. GetHashCode comes from the sample only.
 */
using System;
using Quavito.Hematology.CommonTypes;
using Quavito.Hematology.Utility;
using Quavito.Hematology.Libcommport;

namespace Quavito.Hematology.CoreDomains
{
    public class SyncTubeModeWhenRelateSampleEventArgs : EventArgs, IEquatable<SyncTubeModeWhenRelateSampleEventArgs>
    {
        private IAnalyzer analyzer;
        private ISample sample;
        private ITube tube;
        private TestItems testItems;
        private AutoExamChannelNativeMethods.OperateError? error;

        internal SyncTubeModeWhenRelateSampleEventArgs(IAnalyzer srcAnalyzer, ISample srcSample, ITube srcTube,
            TestItems srcTestItems, AutoExamChannelNativeMethods.OperateError? srcError)
        {
            // No argument is validated here, so Equals, GetHashCode and ToString all have to
            // handle null fields.
            this.analyzer = srcAnalyzer;
            this.sample = srcSample;
            this.tube = srcTube;
            this.testItems = srcTestItems;
            this.error = srcError;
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

        // <summary>
        // ==。
        // </summary>
        // <param name="obj1">一个对象。</param>
        // <param name="obj2">另一个对象。</param>
        // <returns>如果相等，返回 true</returns>
        public static bool operator ==(SyncTubeModeWhenRelateSampleEventArgs obj1, SyncTubeModeWhenRelateSampleEventArgs obj2)
        {
            return ObjectHelper.Equals(obj1, obj2);
        }

        // <summary>
        // !=。
        // </summary>
        // <param name="obj1">一个对象。</param>
        // <param name="obj2">另一个对象。</param>
        // <returns>如果不相等，返回 true</returns>
        public static bool operator !=(SyncTubeModeWhenRelateSampleEventArgs obj1, SyncTubeModeWhenRelateSampleEventArgs obj2)
        {
            return !ObjectHelper.Equals(obj1, obj2);
        }

        #region IEquatable<SyncTubeModeWhenRelateSampleEventArgs> Members

        public bool Equals(SyncTubeModeWhenRelateSampleEventArgs other)
        {
            if (object.ReferenceEquals(other, null))
            {
                return false;
            }

            // Two args holding separate but equal samples or tubes compare unequal, since only the
            // same instances match. Two null errors match, while a null error and a non-null error
            // do not.
            return (object.ReferenceEquals(this.analyzer, other.analyzer) &&
                object.ReferenceEquals(this.sample, other.sample) &&
                object.ReferenceEquals(this.tube, other.tube) &&
                this.testItems == other.testItems &&
                this.error == other.error);
        }

        #endregion

        public override bool Equals(object obj)
        {
            return this.Equals(obj as SyncTubeModeWhenRelateSampleEventArgs);
        }

        public override int GetHashCode()
        {
            // The reference check in Equals means equal args hold the same sample instance, so
            // hashing the sample gives equal args equal hashes. A null sample hashes to 0.
            if (this.sample != null)
            {
                return this.sample.GetHashCode();
            }

            return 0;
        }

        public override string ToString()
        {
            // The text begins directly with the parenthesised fields, with no type name, and null
            // fields print as empty text.
            return string.Format(System.Globalization.CultureInfo.CurrentCulture,
                "(analyzer={0}, sample={1}, tube={2}, testItems={3}, error={4})",
                this.analyzer, this.sample, this.tube, this.testItems, this.error);
        }
    }
}
