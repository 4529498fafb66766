/*
 * Represents a sample ordering as a list of order fields, with a shared default that orders by
 * tube position alone.
 */
using System.Collections.Generic;
using Quavito.Hematology.CommonTypes;
namespace Quavito.Hematology.CoreDomains
{
    /// <summary>
    /// 试管架样本顺序规范.
    /// 
    /// 将规范视为成员为<seealso cref="SampleOrderField"/>的集合(List)
    /// </summary>
    public class SampleOrderSpecification : List<SampleOrderField>
    {
        #region Default SampleOrder

        /// <summary>
        /// 默认的样本顺序规范.
        /// </summary>
        private static SampleOrderSpecification defaultOrder =
            new SampleOrderSpecification(SampleOrderField.TubePos);

        /// <summary>
        /// 只读属性获取类实例.
        /// </summary>     
        public static SampleOrderSpecification DefaultOrder
        {
            get
            {
                // The same instance is returned to every caller, and since the class is a mutable
                // List, any change made through it is seen by all users; callers should copy it
                // before altering it.
                return defaultOrder;
            }
        }
        #endregion

        #region Constructors

        /// <summary>
        /// 构造函数.
        /// </summary>
        /// <param name="fields">样本顺序规范字段数组</param>
        public SampleOrderSpecification(params SampleOrderField[] fields)
            : base(fields)
        { }

        #endregion
    }
}
