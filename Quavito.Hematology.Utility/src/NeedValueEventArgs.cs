namespace Quavito.Hematology.Utility
{
    using System;

    /// <summary>
    /// Event data used to request the value of a compute variable.
    /// </summary>
    public class NeedValueEventArgs : EventArgs
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="NeedValueEventArgs"/> class.
        /// </summary>
        /// <param name="description">The description.</param>
        public NeedValueEventArgs(ComputeVariableElement description)
        {
            // The element is stored as given; null is not checked.
            this.description = description;
        }

        /// <summary>
        /// The description.
        /// </summary>
        private ComputeVariableElement description;

        /// <summary>
        /// Gets or sets the description.
        /// </summary>
        /// <value>The description.</value>
        public ComputeVariableElement Description
        {
            get { return description; }
            // Only code in this assembly can replace the element being asked about.
            internal set { description = value; }
        }

        /// <summary>
        /// The needed value.
        /// </summary>
        private object neededValue;

        /// <summary>
        /// Gets or sets the needed value.
        /// </summary>
        /// <value>The needed value.</value>
        public object NeededValue
        {
            get
            {
                return neededValue;
            }
            
            // NeededValue stays null until a handler assigns it.
            set
            {
                neededValue = value;
            }
        }
    }
}
