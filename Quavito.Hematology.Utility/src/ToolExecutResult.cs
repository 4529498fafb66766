namespace Quavito.Hematology.Utility
{
    /// <summary>
    /// Tool execution Result.
    /// </summary>
    public class ToolExecutResult
    {
        /// <summary>
        /// Exit code.
        /// </summary>
        private uint? exitCode = null;

        /// <summary>
        /// Standard output message.
        /// </summary>
        private string stdout = string.Empty;

        /// <summary>
        /// Standard error outout message.
        /// </summary>
        private string stderr = string.Empty;

        /// <summary>
        /// Gets or sets exit code.
        /// </summary>
        public uint? ExitCode
        {
            // ExitCode stays null until a value is assigned, so null can be told apart from an
            // exit code of 0.
            get { return this.exitCode; }
            set { this.exitCode = value; }
        }

        /// <summary>
        /// Gets or sets standard output.
        /// </summary>
        public string Stdout
        {
            // Stdout and StdErr default to empty strings, not null.
            get { return this.stdout; }
            set { this.stdout = value; }
        }

        /// <summary>
        /// Gets or sets standard error output.
        /// </summary>
        public string StdErr
        {
            get { return this.stderr; }
            set { this.stderr = value; }
        }
    }
}
