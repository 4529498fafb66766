/*
 * Holds one grouping of IIVD items together with a group type from ConsistencyGroupServiceOption
 * and an optional analyzer name; it only stores these values and applies no checks.
 */
namespace Quavito.Hematology.CoreDomains
{
    using System.Collections.Generic;

    //For consistency IVDs
    public class AnalyzerIvdGroup
    {
        string analyzerName = string.Empty;
        List<IIVD> ivds = new List<IIVD>();
        ConsistencyGroupServiceOption.ConsistencyGroupType groupType;

        /// <summary>
        /// Leaves the name empty, the list new and empty, and the group type at its default value
        /// 0, which is None.
        /// </summary>
        public AnalyzerIvdGroup()
        {
        }

        public AnalyzerIvdGroup(string analyzerName, ConsistencyGroupServiceOption.ConsistencyGroupType groupType,
                              List<IIVD> ivds)
        {
            this.analyzerName = analyzerName;
            this.groupType = groupType;
            this.ivds = ivds;
        }

        /// <summary>
        /// Keeps the analyzer name as an empty string; the list is stored by reference, not copied.
        /// </summary>
        public AnalyzerIvdGroup(ConsistencyGroupServiceOption.ConsistencyGroupType groupType,
                                List<IIVD> ivds)
        {
            this.groupType = groupType;
            this.ivds = ivds;
        }

        public string AnalyzerName
        {
            get { return this.analyzerName; }
            set { this.analyzerName = value; }
        }

        public List<IIVD> Ivds
        {
            get { return this.ivds; }
            set { this.ivds = value; }
        }

        public ConsistencyGroupServiceOption.ConsistencyGroupType GroupType
        {
            get { return this.groupType; }
            set { this.groupType = value; }
        }
    }
}
