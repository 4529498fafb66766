/*
 * Three selectable sample columns: SampleId, SerialNo and CreateTime, numbered from zero.
 */
namespace Quavito.Hematology.Repositories
{
    public enum SampleColumns
    {
        SampleId = 0,
        SerialNo = 1,
        CreateTime = 2,
    }
}
