using System;

namespace Quavito.Hematology.PublicControls
{
    /// <summary>
    /// It's the parameter when SearchSetTypeFrameChanged occurs.
    /// </summary>
    public class SearchSetChangedEventArgs : EventArgs
    {
        private UserSearchSetType searchSetType;

        /// <summary>
        /// Initializes a new instance of the SearchSetChangedEventArgs class.
        /// </summary>
        /// <param name="searchSetType">
        /// The search set type.
        /// </param>
        public SearchSetChangedEventArgs(UserSearchSetType searchSetType)
        {
            // Stored unchanged. The args cannot be altered after construction.
            this.searchSetType = searchSetType;
        }

        /// <summary>
        /// Gets the current search frame.
        /// </summary>
        public UserSearchSetType SearchSetType
        {
            get
            {
                // Returns the type given to the constructor.
                return this.searchSetType;
            }
        }
    }
}
