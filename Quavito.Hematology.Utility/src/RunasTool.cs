namespace Quavito.Hematology.Utility
{
    using System.Collections.Generic;

    /// <summary>
    /// The runas tool.
    /// </summary>
    public class RunasTool : ToolBase
    {
        /// <summary>
        /// The singleton instance of <see cref="RunasTool"/>.
        /// </summary>
        private static RunasTool instance = new RunasTool();

        /// <summary>
        /// Prevents a default instance of the <see cref="RunasTool"/> class from being created.
        /// </summary>
        private RunasTool()
        {
        }

        /// <summary>
        /// Gets the singleton instance of <see cref="RunasTool"/> class.
        /// </summary>
        public static RunasTool Instance
        {
            // One instance is shared by every caller.
            get { return instance; }
        }

        /// <summary>
        /// Gets the path of this tool.
        /// </summary>
        public override string ExePath
        {
            // No directory is given, so runas.exe must be found on the process search path.
            get { return "runas.exe"; }
        }

        /// <summary>
        /// Adds the option of user.
        /// </summary>
        /// <param name="options">The collection of added option.</param>
        /// <param name="userName">The user name.</param>
        /// <param name="domain">The domain.</param>
        /// <returns>The options collection.</returns>
        public List<string[]> AddUserOption(
            List<string[]> options,
            string userName,
            string domain)
        {
            // Domain "LAB" and user "op1" give "/user:LAB\op1".
            string userIdentifier = domain + "\\" + userName;
            return AddOption(options, "/user:" + userIdentifier);
        }

        /// <summary>
        /// Adds the program option.
        /// </summary>
        /// <param name="options">The collection of added option.</param>
        /// <param name="commandLine">The program command line.</param>
        /// <returns>The options collection.</returns>
        public List<string[]> AddProgramOption(List<string[]> options, string commandLine)
        {
            // The whole program line is quoted so runas gets the program and its arguments as one
            // argument. For example, notepad.exe C:\a.txt becomes "notepad.exe C:\a.txt".
            return AddOption(options, "\"" + commandLine.Replace("\"", "\\\"") + "\"");
        }
    }
}
