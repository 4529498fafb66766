/*
 * Internal grouping of brief fields; BasicInfo, the first member, is zero.
 */
namespace Quavito.Hematology.CoreDomains
{
    internal enum BriefFieldGroup
    {
        BasicInfo,
        Parameter,
        ParameterFlags,
        Alert,
        Chromato,
    }
}
