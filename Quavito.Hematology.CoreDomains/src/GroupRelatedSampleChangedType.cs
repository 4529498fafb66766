/*
 * Kind of change to a group-related sample; None is zero.
 */
namespace Quavito.Hematology.CoreDomains
{
    public enum GroupRelatedSampleChangedType
    {
        None,
        SampleAdded,
        SampleDeleted,
        SampleUpdated,
    }
}
