using System.Runtime.Serialization;

namespace Quavito.Hematology.CommonTypes
{
    /// <summary>
    /// The result of editing the wbc series percentages
    /// </summary>
    [DataContract(Namespace = "http://datacontracts.example/")]
    public enum EditWbcSeriesResult
    {
        /// <summary>
        /// No wbc percentage was edited
        /// </summary>
        [EnumMember]
        NoEditWbcsPercent = 0,

        /// <summary>
        /// Wbc percentages were edited and sum up to one hundred
        /// </summary>
        [EnumMember]
        EidtWbcsPercentAndSumEqualHundred = 1,

        /// <summary>
        /// Wbc percentages were edited and do not sum up to one hundred
        /// </summary>
        [EnumMember]
        EditWbcsPercentAndSumNoEqualHundred = 2,
    }
}
