/*
 * Lets each AnalyzeModeGroup member carry a field attribute that says whether tube-load reentry is
 * limited, and exposes that as an extension method. A map from each member to its attribute is
 * read from the enum's fields once, when the helper is first used.
 */
using System;
using System.Collections.Generic;

namespace Quavito.Hematology.CommonTypes
{
    [AttributeUsage(AttributeTargets.Field)]
    class AnalyzeModeGroupAttribute : Attribute
    {
        /// <summary>
        /// The constructor is internal, so only this assembly can apply the attribute with a value.
        /// </summary>
        internal AnalyzeModeGroupAttribute(bool srcLimitTubeLoadReentry)
        {
            this.limitTubeLoadReentry = srcLimitTubeLoadReentry;
        }

        private bool limitTubeLoadReentry;
        public bool LimitTubeLoadReentry
        {
            get { return limitTubeLoadReentry; }
        }
    }

    /// <summary>
    /// Helper class for <see cref="AnalyzeModeGroup"/>
    /// </summary>
    public static class AnalyzeModeGroupHelper
    {
        public static bool LimitTubeLoadReentry(this AnalyzeModeGroup group)
        {
            // Groups missing from the map report false instead of throwing.
            return attributes.ContainsKey(group)
                && attributes[group].LimitTubeLoadReentry;
        }


        /// <summary>
        /// The static initializer builds this map once, and every call to LimitTubeLoadReentry
        /// reads it.
        /// </summary>
        private static Dictionary<AnalyzeModeGroup, AnalyzeModeGroupAttribute> attributes
            = Utility.ReflectionHelper.ReadStaticAttributes<AnalyzeModeGroup, AnalyzeModeGroupAttribute>(typeof(AnalyzeModeGroup));
    }
}
