/*
 * Groups the outcome of one sample match: a match result, a CRP merge result and a smear merge
 * result, each stored and returned exactly as assigned, plus a list of per-sample entries. The
 * three setters do no checks.
 */
namespace Quavito.Hematology.CoreDomains
{
    using System.Collections.Generic;
    using System.Globalization;

    using Quavito.Hematology.CommonTypes;
    
    public class CommonMatchResult
    {
        private MatchResult matchRes;
        private MergeCRPResult mergeCrpRes;
        private MergeSmearResult mergeSmearRes;

        #region Public Properties

        public MatchResult MatchRes
        {
            get
            {
                return this.matchRes;
            }

            set
            {
                this.matchRes = value;
            }
        }
        
        public MergeCRPResult MergeCRPRes
        {
            get
            {
                return this.mergeCrpRes;
            }

            set
            {
                this.mergeCrpRes = value;
            }
        }

        public MergeSmearResult MergeSmearRes
        {
            get
            {
                return this.mergeSmearRes;
            }

            set
            {
                this.mergeSmearRes = value;
            }
        }

        #endregion       

        #region Public Properties
        /// <summary>
        /// Created once with the object and never replaced, so callers add and remove entries
        /// through the getter. Every reader therefore sees the same list instance.
        /// </summary>
        private readonly List<CommonMatchSampleResultEntry> entries = new List<CommonMatchSampleResultEntry>();

        /// <summary>
        /// Gets a list of MatchResult entries.
        /// </summary>
        public List<CommonMatchSampleResultEntry> Entries
        {
            get { return this.entries; }
        }

        /// <summary>
        /// Formats only the three result values, using the current culture. The Entries list is
        /// left out, so two instances with different entries can print the same text.
        /// </summary>
        public override string ToString()
        {
            return string.Format(
                CultureInfo.CurrentCulture,
                "CommonMatchResult(MatchResult={0}, MergeCRPResult={1}, MergeSmearResult={2})",
                this.matchRes,
                this.mergeCrpRes,
                this.mergeSmearRes);
        }

        #endregion
    }
}
