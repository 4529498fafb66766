namespace Quavito.Hematology.CommonTypes
{
    /// <summary>
    /// 报警分类类型
    /// </summary>
    public enum AlertCategoryType
    {
        /// <summary>
        /// None is the first member, so it takes 0 and is the default value; Wbc through A1c follow
        /// as 1 to 5.
        /// </summary>
        None,
        /// <summary>
        /// WBC
        /// </summary>
        Wbc,
        /// <summary>
        /// 2.2.3.41 RBC参数报警关联规则
        /// </summary>
        Rbc,
        /// <summary>
        /// 2.2.3.42 PLT参数报警关联规则
        /// </summary>
        Plt,
        /// <summary>
        /// 2.2.3.43 CRP参数报警关联规则
        /// </summary>
        Crp,
        /// <summary>
        /// 2.2.3.44 A1c参数报警关联规则
        /// </summary>
        A1c
    }
}
