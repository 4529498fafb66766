namespace Quavito.Hematology.Utility
{
    /// <summary>
    /// Tools execution option.
    /// </summary>
    public class ToolExecuteOption
    {
        /// <summary>
        /// Default working directory.
        /// </summary>
        private string workingDirectory = string.Empty;

        /// <summary>
        /// Gets or sets working directory.
        /// </summary>
        public string WorkingDirectory
        {
            // The default is an empty string, not null. The value stays null only if null is
            // assigned.
            get { return this.workingDirectory; }
            set { this.workingDirectory = value; }
        }
    }
}
