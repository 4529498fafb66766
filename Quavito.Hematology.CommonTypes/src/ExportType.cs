using System;
using System.Runtime.Serialization;

namespace Quavito.Hematology.CommonTypes
{
    /// <summary>
    /// The export list type.
    /// </summary>
    [DataContract(Namespace = "http://datacontracts.example/")]
    public enum ExportType
    {
        /// <summary>
        /// The selected items.
        /// </summary>
        [EnumMember]
        Selected,

        /// <summary>
        /// All the items.
        /// </summary>
        [EnumMember]
        All,
        /// <summary>
        /// Specify DateTime
        /// </summary>
        [EnumMember]
        SpecifyDateTime,
    }
}
