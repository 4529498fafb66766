/*
 * Serializable data-contract shapes that describe one drawn element of a rule graph: its element
 * type, the link type to the previous element, a highlight flag for a validation result and a list
 * of integer points.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Quavito.Hematology.CommonTypes
{
    [DataContract(Namespace = "http://lab-rules.example/")]
    public struct CustomPoint
    {
        /// <summary>
        /// Chaining to this() zero-initializes the struct, so its auto-property setters can be
        /// called inside the constructor.
        /// </summary>
        public CustomPoint(int x, int y)
            : this()
        {
            this.X = x;
            this.Y = y;
        }
        [DataMember]
        public int X { get; set; }
        [DataMember]
        public int Y { get; set; }
    }

    [DataContract(Namespace = "http://lab-rules.example/")]
    public class RuleGraphElementDescription
    {
        /// <summary>
        /// 元素类型
        /// </summary>
        [DataMember]
        public RuleGraphElementType ElementType { get; set; }

        /// <summary>
        /// 与前一个元素之间的连线类型
        /// </summary>
        [DataMember]
        public RuleGraphElementType PreLinkElement { get; set; }

        /// <summary>
        /// 高亮，表示动态验证的结果
        /// </summary>
        [DataMember]
        public bool Highlight { get; set; }

        /// <summary>
        /// 多个点组合
        /// </summary>
        [DataMember]
        public List<CustomPoint> Points { get; set; }
    }


}
