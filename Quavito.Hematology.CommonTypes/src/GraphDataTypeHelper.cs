/*
 * Helpers for GraphDataType that group graph types by the UserGraphClass tagged on each enum
 * field.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Quavito.Hematology.CommonTypes
{
    public static class GraphDataTypeHelper
    {
        public static bool IsValid(this GraphDataType type)
        {
            // Returns false for Invalid and for any integer cast to the enum that names no defined
            // member.
            return Enum.IsDefined(typeof(GraphDataType), type) && type != GraphDataType.Invalid;
        }

        public static GraphDataType[] GetSpecificClassGraphTypes(List<UserGraphClass> graphClasses)
        {
            // Null input yields an empty array. An empty list matches nothing and also yields an
            // empty array.
            if (graphClasses == null) return new GraphDataType[0];

            return (from p in attributes
                    where graphClasses.Contains(p.Value.GraphClass)
                    select p.Key).ToArray();
        }


        static Dictionary<GraphDataType, UserGraphClassAttribute>  attributes = Hematology.Utility.ReflectionHelper.ReadStaticAttributes<GraphDataType, UserGraphClassAttribute>(typeof(GraphDataType));
    }
}
