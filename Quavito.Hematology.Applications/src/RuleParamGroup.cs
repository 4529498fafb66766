/*
 * Parameter groups for rules: five report groups plus Crp, Research and Saa; members serialize by
 * name, so renaming one breaks clients.
 */
using System.Runtime.Serialization;

namespace Quavito.Hematology.Applications
{
    [DataContract(Namespace = "http://quavito.labxpert.com/")]
    public enum RuleParamGroup
    {
        [EnumMember]
        WbcReport,
        [EnumMember]
        RbcReport,
        [EnumMember]
        PltReport,
        [EnumMember]
        RetReport,
        [EnumMember]
        NrbcReport,
        [EnumMember]
        Crp,
        [EnumMember]
        Research,
        [EnumMember]
        Saa
    }
}
