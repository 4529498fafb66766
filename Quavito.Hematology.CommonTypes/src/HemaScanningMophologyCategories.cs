namespace Quavito.Hematology.CommonTypes
{
    using System.Linq;
    using Quavito.Hematology.Utility;

    /// <summary>
    /// Morphology categories of Hema.
    /// </summary>
    public class HemaScanningMophologyCategories
    {
        /// <summary>
        /// Stores the name of size category.
        /// </summary>
        [ScanningMophologyCategory]
        public const string Size = "Size";

        /// <summary>
        /// Stores the name of color category.
        /// </summary>
        [ScanningMophologyCategory]
        public const string Color = "Color";

        /// <summary>
        /// Stores the name of shape category.
        /// </summary>
        [ScanningMophologyCategory]
        public const string Shape = "Shape";

        /// <summary>
        /// Stores the name of inclusions category.
        /// </summary>
        [ScanningMophologyCategory]
        public const string Inclusions = "Inclusions";

        /// <summary>
        /// Prevents a default instance of the HemaScanningMophologyCategories class from being created.
        /// </summary>
        private HemaScanningMophologyCategories()
        {
        }

        /// <summary>
        /// Stores the static attributes of all categories of the morphologies.
        /// </summary>
        private static System.Collections.Generic.Dictionary<string, ScanningMophologyCategoryAttribute> attributes =
            ReflectionHelper.ReadStaticAttributes<string, ScanningMophologyCategoryAttribute>(typeof(HemaScanningMophologyCategories));

        /// <summary>
        /// Gets names of all the categories.
        /// </summary>
        public static string[] AllCategories
        {
            get
            {
                // The names are the keys read from this type's category attributes when the static
                // field is initialized. ToArray builds a new array on each call, so callers may
                // change the result without touching the stored attributes. The order of the names
                // is not defined by this code.
                return attributes.Select(a => a.Key).ToArray();
            }
        }
    }
}
