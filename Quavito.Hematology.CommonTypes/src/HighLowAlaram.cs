using System.Runtime.Serialization;

namespace Quavito.Hematology.CommonTypes
{
    /// <summary>
    /// The enum of HighLow.
    /// </summary>
    [DataContract(Namespace = "http://datacontracts.example/")]
    public enum HighLowAlaram
    {
        /// <summary>
        /// None
        /// </summary>
        [EnumMember]
        [HighLowAlarm]
        None,

        /// <summary>
        /// low
        /// </summary>
        [EnumMember]
        [HighLowAlarm(Text = "L")]
        Low,

        /// <summary>
        /// high
        /// </summary>
        [EnumMember]
        [HighLowAlarm( Text = "H")]
        High
    }
}
