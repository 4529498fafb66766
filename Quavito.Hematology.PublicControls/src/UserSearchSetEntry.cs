namespace Quavito.Hematology.PublicControls
{
    /// <summary>
    /// This entry used be be as a search set menu entry.
    /// </summary>
    public class UserSearchSetEntry
    {
        private UserSearchSetType searchType;

        /// <summary>
        /// The constructor always overwrites this initial value, so WaterText is null if null is
        /// passed.
        /// </summary>
        private string waterText = string.Empty;

        /// <summary>
        /// Initializes a new instance of the UserSearchSetEntry class.
        /// </summary>
        /// <param name="searchType">
        /// The search type.
        /// </param>
        /// <param name="waterText">
        /// The water text.
        /// </param>
        public UserSearchSetEntry(UserSearchSetType searchType, string waterText)
        {
            this.searchType = searchType;
            this.waterText = waterText;
        }

        /// <summary>
        /// Gets the search type.
        /// </summary>
        public UserSearchSetType SearchType
        {
            get
            {
                return this.searchType;
            }
        }

        /// <summary>
        /// Gets the water text.
        /// </summary>
        public string WaterText
        {
            get
            {
                return this.waterText;
            }
        }

        /// <summary>
        /// Converts the value of this entry to its equivalent string representation.
        /// </summary>
        /// <remarks>
        /// It returns WaterText by default.
        /// </remarks>
        /// <returns>
        /// A string that represents the value of this instance.
        /// </returns>
        public override string ToString()
        {
            // SeachSetStripDropDown measures and draws items by ToString, so WaterText is the text
            // the user sees.
            return WaterText;
        }
    }
}
