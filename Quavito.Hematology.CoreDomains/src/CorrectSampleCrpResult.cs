/*
 * Holds the CRP tests that came out of a sample correction and gives value equality over that
 * list. Two results compare equal through ==, != and Equals by their test lists rather than by
 * reference.
 */
using System.Collections.Generic;
using Quavito.Hematology.Utility;

namespace Quavito.Hematology.CoreDomains
{
    public class CorrectSampleCrpResult : System.IEquatable<CorrectSampleCrpResult>
    {
        private List<ITest> correctOKCrpTests = new List<ITest>();
        
        public bool HasCorrectedCrp { get { 
            // The internal setter can assign null, so a null list and an empty list both read as
            // no corrected CRP.
            return this.correctOKCrpTests != null && this.correctOKCrpTests.Count > 0;
        } }

        public List<ITest> CorrectOKCrpTests
        {
            get { return this.correctOKCrpTests; }
            internal set { this.correctOKCrpTests = value; }
        }

        public static bool operator ==(CorrectSampleCrpResult obj1, CorrectSampleCrpResult obj2)
        {
            return ObjectHelper.Equals(obj1, obj2);
        }

        public static bool operator !=(CorrectSampleCrpResult obj1, CorrectSampleCrpResult obj2)
        {
            return !ObjectHelper.Equals(obj1, obj2);
        }

        public bool Equals(CorrectSampleCrpResult other)
        {
            if (object.ReferenceEquals(other, null))
            {
                return false;
            }

            return (CollectionAdditory.UniqueCollectionEqualsIncludingNull(this.correctOKCrpTests, other.correctOKCrpTests));
        }

        public override bool Equals(object obj)
        {
            return this.Equals(obj as CorrectSampleCrpResult);
        }

        public override int GetHashCode()
        {
            // The hash is only the test count, or 0 for a null list; for example, two results with
            // three tests each share hash 3 whatever the tests are.
            if (this.correctOKCrpTests != null)
            {
                return this.correctOKCrpTests.Count;
            }
            return 0;
        }
    }
}
