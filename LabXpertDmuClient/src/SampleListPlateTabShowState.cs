/*
 * Links SampleListPlateTabShowState values to text placed in attributes on the enum's fields.
 * ReflectionHelper reads those attributes into a dictionary once, when the helper class
 * initializes. ToText and FromText both look values up in that dictionary.
 */
using System;
using System.Collections.Generic;
using Quavito.Hematology.Utility;

namespace LabXpertDmuClient
{
    [AttributeUsage(AttributeTargets.Field)]
    internal class SampleListPlateTabShowStateAttribute : Attribute
    {
        public string Text
        {
            get { return text; }
            set { text = value; }
        }
        private string text = string.Empty;
    }

    public static class SampleListPlateTabShowStateHelper
    {
        public static string ToText(this SampleListPlateTabShowState state)
        {
            // A value whose field has no attribute is absent from the dictionary. The ContainsKey
            // check sends such values to an empty string instead of an exception.
            var textAttr = attributes.ContainsKey(state) ? attributes[state] : null;

            return textAttr != null ? textAttr.Text : string.Empty;
        }

        public static SampleListPlateTabShowState FromText(string text, SampleListPlateTabShowState defaultValue)
        {
            foreach (var item in attributes)
            {
                // Uses an exact, case-sensitive comparison and returns the first match in
                // dictionary order. Text defaults to an empty string, so FromText("") matches any
                // attribute whose Text was never set.
                if (item.Value.Text == text)
                {
                    return item.Key;
                }
            }

            return defaultValue;
        }

        private static Dictionary<SampleListPlateTabShowState, SampleListPlateTabShowStateAttribute> attributes =
            ReflectionHelper.ReadStaticAttributes<SampleListPlateTabShowState, SampleListPlateTabShowStateAttribute>(typeof(SampleListPlateTabShowState));
    }
}
