namespace Quavito.Hematology.CommonTypes.SampleManagement
{
    using System.Runtime.Serialization;

    /// <summary>
    /// page search
    /// </summary>
    [DataContract(Namespace = "http://contracts.example/")]
    public class PageSearch
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PageSearch" /> class.
        /// </summary>
        public PageSearch()
        {
            // DataContract deserialization does not run constructors, so these defaults only apply
            // to instances created in code. Received instances can still carry nulls.
            this.CurSearchGuid = string.Empty;
            this.Condition = new PageSearchCondition();
        }

        /// <summary>
        /// Gets or sets Condition.
        /// </summary>
        [DataMember]
        public PageSearchCondition Condition { get; set; }

        /// <summary>
        /// Gets or sets the CurSearchGuid.
        /// </summary>
        [DataMember]
        public string CurSearchGuid { get; set; }
    }
}
