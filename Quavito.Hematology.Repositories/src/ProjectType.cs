/*
 * Internal project kinds, each tagged through ProjectTypeAttribute with the single TestType it
 * covers; Invalid sits at -1 and carries no attribute.
 */
namespace Quavito.Hematology.Repositories
{
    using Quavito.Hematology.CommonTypes;

    internal enum ProjectType
    {
        Invalid = -1,

        [ProjectTypeAttribute(new TestType[] { TestType.BloodRoutine })]
        BloodRoutine = 0,

        [ProjectTypeAttribute(new TestType[] { TestType.Crp })]
        Crp = 1,

        [ProjectTypeAttribute(new TestType[] { TestType.HbA1c })]
        HbA1c = 2,

        [ProjectTypeAttribute(new TestType[] { TestType.SAA })]
        Saa = 3,
    }
}
