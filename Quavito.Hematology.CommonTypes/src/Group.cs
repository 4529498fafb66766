namespace Quavito.Hematology.CommonTypes
{
    /// <summary>
    /// The different type of parameter group
    /// </summary>
    public enum Group
    {
        /// <summary>
        /// None
        /// </summary>
        None,

        /// <summary>
        /// Blood Routine Tests
        /// </summary>
        [AlertGroupTestType(TestType.BloodRoutine)]
        BloodRoutine,

        /// <summary>
        /// CRP
        /// </summary>
        [AlertGroupTestType(TestType.Crp)]
        Crp,

        /// <summary>
        /// HbA1c
        /// </summary>
        [AlertGroupTestType(TestType.HbA1c)]
        A1c,

        /// <summary>
        /// SAA 
        /// </summary>
        [AlertGroupTestType(TestType.SAA)]
        SAA,
    }
}
