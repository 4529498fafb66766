/*
 * Tags fields only with three optional strings (Category, Type, ValueType), each null unless set
 * where applied.
 */
using System;

namespace Quavito.Hematology.CoreDomains
{
    [AttributeUsage(AttributeTargets.Field)]
    public class HemaProtocolParamAttribute : Attribute
    {
        public string Category { get; set; }

        public string Type { get; set; }

        public string ValueType { get; set; }
    }
}
