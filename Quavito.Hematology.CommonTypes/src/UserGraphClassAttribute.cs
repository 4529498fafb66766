/*
 * Tags an enum field with the UserGraphClass it belongs to; the value is set once in the
 * constructor and only read afterward.
 */
using System;

namespace Quavito.Hematology.CommonTypes
{
    [AttributeUsage(AttributeTargets.Field)]
    public class UserGraphClassAttribute: Attribute
    {
        public UserGraphClassAttribute(UserGraphClass srcGraphClass)
        {
            graphClass = srcGraphClass;
        }
        UserGraphClass graphClass;
        public UserGraphClass GraphClass { get { return graphClass; } }
    }
}
