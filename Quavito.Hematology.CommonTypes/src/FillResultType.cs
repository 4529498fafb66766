namespace Quavito.Hematology.CommonTypes
{
    /// <summary>
    /// No access modifier, so visible only inside this assembly.
    /// </summary>
    enum FillResultType
    {
        /// <summary>
        /// Zero, the default value.
        /// </summary>
        None,

        /// <summary>
        /// 五分类
        /// </summary>
        BloodRoutine,

        /// <summary>
        /// CRP
        /// </summary>
        CRP,

        /// <summary>
        /// 糖化
        /// </summary>
        A1c,

        /// <summary>
        /// SAA
        /// </summary>
        SAA,
    }
}
