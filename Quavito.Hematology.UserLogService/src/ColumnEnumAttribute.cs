/*
 * Attribute that tags a property with the LogColumn flag it maps to; ILogInfo applies it to its
 * logged fields.
 */
using System;
namespace Quavito.Hematology.UserLogService
{
    [AttributeUsage(AttributeTargets.Property, Inherited = true)]
    public sealed class ColumnEnumAttribute : System.Attribute
    {
        public ColumnEnumAttribute(LogColumn column)
        {
            Column = column;
        }
        public LogColumn Column { get; private set; }
    }
}
