using System.Runtime.Serialization;

namespace Quavito.Hematology.CommonTypes
{
    /// <summary>
    /// enumerator that contain the dry run result
    /// </summary>
    [DataContract(Namespace = "http://datacontracts.example/")]
    public enum DryRunResult
    {
        /// <summary>
        /// Dry Run is unsuccessful due to system reason
        /// </summary>
        [EnumMember]
        InvalidOperation = 0,

        /// <summary>
        /// Dry Run is successful
        /// </summary>
        [EnumMember]
        Success = 1,
    }
}
