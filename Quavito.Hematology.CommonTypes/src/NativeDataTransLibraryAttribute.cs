using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;

namespace Quavito.Hematology.CommonTypes
{
    /// <summary>
    /// Native data translation library information attribute.
    /// This Attribute can used in enum's fields only.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    [Serializable]
    internal class NativeDataTransLibraryAttribute : Attribute
    {
        /// <summary>
        /// Using new library or not.
        /// </summary>
        private bool usingNewLibrary;

        /// <summary>
        /// Initializes a new instance of the DataTransLibraryAttribute class.
        /// </summary>
        /// <param name="srcUsingNewLibrary">Using new library.</param>
        internal NativeDataTransLibraryAttribute(bool srcUsingNewLibrary)
        {
            // The class and its constructor are internal, so the attribute can only be applied
            // inside this assembly. The flag cannot change after construction.
            this.usingNewLibrary = srcUsingNewLibrary;
        }

        /// <summary>
        /// Gets using new library or not.
        /// </summary>
        public bool UsingNewLibrary
        {
            get
            {
                return this.usingNewLibrary;
            }
        }

        /// <summary>
        /// Returns a <see cref="System.String"/> that represents this instance.
        /// </summary>
        /// <returns>
        /// A <see cref="System.String"/> that represents this instance.
        /// </returns>
        public override string ToString()
        {
            // Reports only the flag, formatted in the current culture.
            return string.Format(CultureInfo.CurrentCulture, "NativeDataTransLibraryAttribute(usingNewLibrary={0})", this.usingNewLibrary);
        }
    }
}
