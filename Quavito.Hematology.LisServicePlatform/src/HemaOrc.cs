/*
 * Models an ORC segment that keeps the base parsing and only replaces serialization. Stored fields
 * are written in ascending index order after "ORC", with missing indexes filled by empty fields.
 */
using Quavito.Hematology.Utility;
using System.Collections.Generic;
using System.Text;

namespace Quavito.Hematology.LisServicePlatform
{
    /// <summary>
    /// 检查结果业务段ORC(common order-order_control)
    /// </summary>
    public class HemaOrc : LisMsgSegBase
    {
        /// <summary>
        /// 构造函数。
        /// </summary>
        /// <param name="owner">所属的对象。</param>
        public HemaOrc(LisMessage owner)
            : base(owner, "ORC")
        {
        }

        /// <summary>
        /// 实现LisMsgSegBase.ToStrSegment
        /// </summary>
        public override string ToStrSegment()
        {
            var segment = new StringBuilder();
            segment.Append(this.SegType);
            var indexSet = new SortedSet<int>(this.Content.Keys);
            // previousIndex is the next field number due. Example: keys 1 and 3 holding NW and P
            // give ORC|NW, one padding separator for field 2, then |P: ORC|NW||P.
            var previousIndex = 1;
            foreach (var index in indexSet)
            {
                for (; previousIndex < index; previousIndex++)
                {
                    segment.Append(this.Owner.FieldSeparator);
                }
                if (index == previousIndex)
                {
                    previousIndex++;
                    segment.AppendFormat("{0}{1}", this.Owner.FieldSeparator, this.Content[index]);
                }
            }

            this.RemoveEmpty(segment);
            segment.Append(this.Owner.SegSeparator);

            return segment.ToString();
        }
    }
}
