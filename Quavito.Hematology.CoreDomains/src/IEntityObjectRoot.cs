namespace Quavito.Hematology.CoreDomains
{
    /// <summary>
    /// 对象根接口 所有顶层实体对象都应实现该接口。
    /// </summary>
    /// <typeparam name="T">对象标识类型。</typeparam>
    public interface IEntityObjectRoot<T>
    {
        /// <summary>
        /// 对象标识。
        /// </summary>
        T Identifier { get; }
    }
}
