using System;

namespace Quavito.Hematology.PublicControls
{
    /// <summary>
    /// Search args
    /// </summary>
    public class SearchEventArgs : EventArgs
    {
        /// <summary>
        /// the search string
        /// </summary>
        private string text;

        /// <summary>
        /// Initializes a new instance of the SearchEventArgs class.
        /// </summary>
        /// <param name="txt">
        /// The search string.
        /// </param>
        public SearchEventArgs(string txt)
        {
            // Stored exactly as given. Null and empty strings are not rejected.
            this.text = txt;
        }

        /// <summary>
        /// Gets the search string
        /// </summary>
        public string Text
        {
            get { return this.text; }
        }
    }
}
