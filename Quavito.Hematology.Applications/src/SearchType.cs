/*
 * Search modes, including retrospect searches for QC and reagents; None is the zero default of the
 * enum.
 */
using System.Runtime.Serialization;

namespace Quavito.Hematology.Applications
{
    [DataContract(Namespace = "http://quavito.labxpert.com/")]
    public enum SearchType
    {
        [EnumMember]
        None,
        [EnumMember]
        Similar,
        [EnumMember]
        Advanced,
        [EnumMember]
        QCRetrospect,
        [EnumMember]
        ReagentRetrospect,
    }
}
