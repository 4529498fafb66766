namespace Quavito.Hematology.Utility
{
    using System;
    using System.Collections.Generic;
    using System.IO;

    /// <summary>
    /// Represents the xcopy tool.
    /// </summary>
    public class XcopyTool : ToolBase
    {
        /// <summary>
        /// The singleton instance of <see cref="XcopyTool"/>.
        /// </summary>
        private static XcopyTool instance = new XcopyTool();

        /// <summary>
        /// Prevents a default instance of the <see cref="XcopyTool"/> class from being created.
        /// </summary>
        private XcopyTool()
        {
        }

        /// <summary>
        /// Gets the singleton instance of <see cref="XcopyTool"/> class.
        /// </summary>
        public static XcopyTool Instance
        {
            get { return instance; }
        }

        /// <summary>
        /// Gets the path of this tool.
        /// </summary>
        public override string ExePath
        {
            // No directory is given, so xcopy.exe must be found on the process search path.
            get { return "xcopy.exe"; }
        }

        /// <summary>
        /// Gets the copy destination directory.
        /// </summary>
        /// <param name="sourceDirectory">The source directory.</param>
        /// <param name="destinationParentDirectory">The destination parent directory.</param>
        /// <returns>The copy destination directory.</returns>
        public string GetCopyDestinationDirectory(string sourceDirectory, string destinationParentDirectory)
        {
            // The source gets a trailing backslash before its name is taken, so "C:\data\run1" and
            // "C:\data\run1\" give the same destination.
            bool endsWithSlash = sourceDirectory.EndsWith("\\") || sourceDirectory.EndsWith("/");
            sourceDirectory = endsWithSlash ? sourceDirectory : (sourceDirectory + "\\");
            string dirName = string.Empty;
            bool getDirNameSucceed = FileSystemOperator.TryGetDirName(sourceDirectory, out dirName);
            // Resetting to empty on failure keeps Path.Combine from throwing on null. The result
            // is then the destination parent itself.
            dirName = getDirNameSucceed ? dirName : string.Empty;
            return Path.Combine(destinationParentDirectory, dirName);
        }

        /// <summary>
        /// Gets the command line of copying a directory.
        /// </summary>
        /// <param name="sourceDirectory">The source directory.</param>
        /// <param name="destinationDirectory">The destination directory.</param>
        /// <returns>The command line of copying a directory.</returns>
        public string GetCopyDirectoryCommandLine(string sourceDirectory, string destinationDirectory)
        {
            // This uses the same option list as CopyDirectory, so the command line shown matches
            // the one that would run.
            List<string[]> options = GetCopyDirectoryOptions(sourceDirectory, destinationDirectory);
            return GetCommandLine(options);
        }

        /// <summary>
        /// Copies a directory.
        /// </summary>
        /// <param name="sourceDirectory">The source directory.</param>
        /// <param name="destinationDirectory">The destination directory.</param>
        /// <returns>The output of command line.</returns>
        public string CopyDirectory(string sourceDirectory, string destinationDirectory)
        {
            List<string[]> options = GetCopyDirectoryOptions(sourceDirectory, destinationDirectory);
            return this.ExecuteAndGetOutput(options);
        }

        /// <summary>
        /// Adds source option.
        /// </summary>
        /// <param name="options">The added options.</param>
        /// <param name="sourceDirectory">The path of source directory.</param>
        /// <returns>The return value of <see cref="ToolBase.AddOption"/>.</returns>
        public List<string[]> AddSourceOption(List<string[]> options, string sourceDirectory)
        {
            // The quotes keep a path with spaces as one xcopy argument.
            return AddOption(options, "\"" + sourceDirectory + "\"");
        }

        /// <summary>
        /// Adds destination option.
        /// </summary>
        /// <param name="options">The added options</param>
        /// <param name="destinationDirectory">The path of destination directory.</param>
        /// <returns>The return value of <see cref="ToolBase.AddOption"/>.</returns>
        public List<string[]> AddDestinationOption(List<string[]> options, string destinationDirectory)
        {
            return AddOption(options, "\"" + destinationDirectory + "\"");
        }

        /// <summary>
        /// Gets the options of copy directory.
        /// </summary>
        /// <param name="sourceDirectory">The source directory.</param>
        /// <param name="destinationDirectory">The destination directory.</param>
        /// <returns>The options of command line string.</returns>
        private List<string[]> GetCopyDirectoryOptions(string sourceDirectory, string destinationDirectory)
        {
            // Each AddOption result is carried into the next call, so the first call receives
            // null. Every call's return value must be kept.
            List<string[]> options = null;

            // Set the source and destination directories
            options = AddSourceOption(options, sourceDirectory);
            // xcopy reads its arguments by position: the source first, then the destination. This
            // order must stay ahead of the switches.
            options = AddDestinationOption(options, destinationDirectory);

            // Configure the option /E to copy empty directory
            options = AddOption(options, "/E");

            // The /I option to create a copy of the directory [destination] when the directory [source] and
            // the /S or /T option is specified.
            // /I causes xcopy to assume that the destination is a directory, and to create it if it doesn't
            // already exist.
            options = AddOption(options, "/I");

            // The /F option to display full source and destination filename while copying.
            options = AddOption(options, "/F");

            // /H causes xcopy to also copy hidden and system files.
            options = AddOption(options, "/H");

            // /R causes xcopy to overwrite read-only files.
            options = AddOption(options, "/R");

            // /K causes xcopy to create the destination files with the same read-only settings as the source.
            // By default, xcopy resets the read-only attribute.
            options = AddOption(options, "/K");

            // /Y causes xcopy to suppress prompting to confirm you want to overwrite an existing destination file.
            options = AddOption(options, "/Y");

            // /I and /Y together keep xcopy from stopping to ask about the destination type or
            // about overwriting.
            return options;
        }
    }
}
