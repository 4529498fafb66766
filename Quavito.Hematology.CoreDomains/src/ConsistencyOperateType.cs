/*
 * Kind of consistency operation; Default is the zero value.
 */
namespace Quavito.Hematology.CoreDomains
{
    public enum ConsistencyOperateType
    {
        Default,
        UpdateSetting,
        UpdateGroupPoint,
    }
}
