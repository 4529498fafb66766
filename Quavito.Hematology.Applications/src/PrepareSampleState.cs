/*
 * Holds a sample, its history and the reexam tests recently applied to it as one mutable state
 * object, and renders all three as text for logging.
 */
using System.Globalization;
using System.Linq;
using Quavito.Hematology.CommonTypes;
using Quavito.Hematology.CoreDomains;

namespace Quavito.Hematology.Applications
{
    public class PrepareSampleState
    {
        private ISample sample;
        private ISampleHistory history;
        private ITest[] recentReexamTests;
        
        public ISample Sample
        {
            get { return sample; }
            set { sample = value; }
        }

        public ISampleHistory History
        {
            get { return history; }
            set { history = value; }
        }

        public ITest[] RecentReexamTests
        {
            get { return recentReexamTests; }
            set { recentReexamTests = value; }
        }

        public override string ToString()
        {
            // The test list prints as the Type of each non-null test joined with plus signs, so
            // tests of types A and B give "A+B". A null array gives empty text, and null entries
            // are skipped.
            return string.Format(CultureInfo.CurrentCulture, "PrepareSampleState(sample={0}, history={1}, recentReexamTest={2})",
                sample,
                history,
                recentReexamTests == null ? string.Empty : string.Join("+",
                                                   recentReexamTests.Where(p => p != null)
                                                                    .Select(p => p.Type)
                                                                    .ToArray()));
        }
    }
}
