/*
 * Internal markers for three rule-model serialization versions, with None as zero.
 */
namespace Quavito.Hematology.Repositories
{
    internal enum RuleModelSerializeVer
    {
        None = 0,
        SerializeVer1 = 1,
        SerializeVer2 = 2,
        SerializeVer3 = 3,
    }
}
