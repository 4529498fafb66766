/*
 * Reports whether a transmission succeeded and which tests were sent, and combines several such
 * reports into one. Merge folds partial results: the merge succeeds if any input succeeded, and it
 * gathers tests only from successful inputs. Equality compares the flag and the test lists, and
 * ToString gives a short log form.
 */
using System.Collections.Generic;
using System.Linq;
using Quavito.Hematology.CommonTypes;
using Quavito.Hematology.Utility;

namespace Quavito.Hematology.CoreDomains
{
    public class TransmitResult : System.IEquatable<TransmitResult>
    {
        public bool Result { get; set; }

        public List<ITest> CommedTests { get; set; }       

        internal TransmitResult()
        {
            Result = false;
            CommedTests = new List<ITest>();
        }

        public static TransmitResult Failed
        {
            get
            {
                // Each read builds a new instance, so a caller can change its list without
                // affecting other results.
                return new TransmitResult() { Result = false, CommedTests = new List<ITest>() };
            }
        }

        public static TransmitResult Merge(params TransmitResult[] results)
        {
            // Tests from failed or null results are dropped; for example, merging (true,[A,B]),
            // (false,[C]) and (true,[B]) gives true with [A,B], as Distinct removes the second B.
            var successResults = results.Where(r => r != null && r.Result);
            TransmitResult transResult = new TransmitResult()
            {
                Result = results.Any(r => r != null && r.Result),
                CommedTests = successResults.SelectMany(r => (r.CommedTests != null ? r.CommedTests : new List<ITest>())).Distinct().ToList()
            };

            return transResult;
        }

        public static bool operator ==(TransmitResult obj1, TransmitResult obj2)
        {
            return ObjectHelper.Equals(obj1, obj2);
        }

        public static bool operator !=(TransmitResult obj1, TransmitResult obj2)
        {
            return !ObjectHelper.Equals(obj1, obj2);
        }

        public bool Equals(TransmitResult other)
        {
            if (object.ReferenceEquals(other, null))
            {
                return false;
            }

            return (this.Result == other.Result &&
                    CollectionAdditory.UniqueCollectionEqualsIncludingNull(this.CommedTests, other.CommedTests));
        }

        public override bool Equals(object obj)
        {
            return this.Equals(obj as TransmitResult);
        }

        public override int GetHashCode()
        {
            // Only Result feeds the hash, which stays consistent with Equals because equal
            // instances share Result.
            return this.Result.GetHashCode();
        }

        public override string ToString()
        {
            string transmittedTestTypes = (CommedTests == null) ? string.Empty : string.Join("+", CommedTests.Select(t => t.Type));
            return string.Format("TransResult({0}, {1})", this.Result, transmittedTestTypes);
        }
    }
}
