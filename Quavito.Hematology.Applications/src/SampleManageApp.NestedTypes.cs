/*
 * Private helper types for the sample manager. They are a holder pairing a sample with all its
 * tests, a comparer that orders tests by their Type, an interface exposing an original sample, and
 * an update-result enum. Each type is small and carries no logic beyond formatting, comparing or
 * naming values.
 */
using System.Collections.Generic;
using System.Globalization;
using Quavito.Hematology.CoreDomains;

namespace Quavito.Hematology.Applications
{
    /// <summary>
    /// Sample management application class.
    /// </summary>
    internal partial class SampleManageApp : SampleFilterAppBase, ISampleManageApp
    {
        #region Nested type: SampleIDModifyInfo

        private partial class SampleIDModifyInfo
        {
            #region Fields

            /// <summary>
            /// Starts as an empty list, so AllTests is non-null unless a caller assigns null, a
            /// case that ToString handles.
            /// </summary>
            private List<ITest> allTests = new List<ITest>();

            #endregion

            #region Properties

            /// <summary>
            /// 样本信息.
            /// </summary>
            public ISample Sample
            {
                get { return this.sample; }
                set { this.sample = value; }
            }

            /// <summary>
            /// 获取所有的测试单元(包括正常结果和质控结果).
            /// </summary>
            public List<ITest> AllTests
            {
                get { return this.allTests; }
                set { this.allTests = value; }
            }

            #endregion

            /// <summary>
            /// <see cref="P:Object.ToString"/>
            /// </summary>
            public override string ToString()
            {
                // Uses the current culture. A null test list prints as an empty string; otherwise
                // each test's own ToString output is joined with commas.
                return string.Format(CultureInfo.CurrentCulture, "SampleIDModifyInfo(sample={0}, allTests={1}.)",
                                     this.sample,
                                     this.allTests == null
                                         ? string.Empty
                                         : string.Join(",", this.allTests));
            }
        }

        #endregion

        #region Nested type: ModifySampleIDTestComparer

        private class ModifySampleIDTestComparer : IComparer<ITest>
        {

            #region IComparer methods

            /// <summary>
            /// A null test counts as type 0. The sign of the difference orders tests by ascending
            /// Type: for example, Type 3 against Type 1 gives 2, which places the first test after
            /// the second.
            /// </summary>
            public int Compare(ITest test1, ITest test2)
            {
                var testType1 = test1 == null ? 0 : test1.Type;
                var testType2 = test2 == null ? 0 : test2.Type;

                return testType1 - testType2;
            }

            #endregion
        }

        #endregion

        #region Nested type: IModifyAnalyzerResult

        private interface IModifyAnalyzerResult
        {
            #region Properties

            /// <summary>
            /// 原始样本.
            /// </summary>
            ISample OriginSample { get; }

            #endregion
        }

        #endregion

        #region Nested type: PostAuditUpdateType

        /// <summary>
        /// Four outcomes; None is the default value 0 held by a fresh variable of this type.
        /// </summary>
        internal enum PostAuditUpdateType
        {
            None,
            Ok,
            Fail,
            NoNeedUpdate
        }

        #endregion
    }
}
