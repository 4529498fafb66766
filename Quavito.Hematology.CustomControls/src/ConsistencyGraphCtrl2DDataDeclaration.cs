/*
 * Declares two empty marker attributes, PointStyleAttribute and LineColorAttribute; each can be
 * applied only to fields and carries no data of its own.
 */
using System;

namespace Quavito.Hematology.CustomControls
{
    /// <summary>
    /// 点的画法
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class PointStyleAttribute : Attribute
    {
        public PointStyleAttribute()
        { }
    }

    /// <summary>
    /// 连线段的颜色
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class LineColorAttribute : Attribute
    {
        public LineColorAttribute()
        { }
    }

}
