namespace Quavito.Hematology.CommonTypes
{
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    /// <summary>
    /// Modify SampleID
    /// </summary>
    [DataContract(Namespace = "http://contracts.example/")]
    public class ModifySampleIDInfo
    {
        /// <summary>
        /// Gets or sets TestIDs.
        /// </summary>
        [DataMember]
        public List<string> TestIDs { get; set; }

        /// <summary>
        /// Convert to string
        /// </summary>
        /// <returns>The ToString</returns>
        public override string ToString()
        {
            // TestIDs has no default, so null is printed as empty. string.Join prints null entries
            // as empty text.
            return string.Format("ModifySampleIDInfo :ModifyTestIDs is {0}", this.TestIDs == null ? string.Empty : string.Join(",", this.TestIDs));
        }
    }
}
