namespace Quavito.Hematology.Utility
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;

    /// <summary>
    /// Provides a mechanism to Create a tool instance by specifying tool path name and a set of argument options
    /// </summary>
    public class ToolBase
    {
        #region Properties

        /// <summary>
        /// Tool exe full path name.
        /// Overrided by child class
        /// </summary>
        public virtual string ExePath
        {
            // The base class names no tool. Without an override, the command line starts with an
            // empty quoted name.
            get { return string.Empty; }
        }

        /// <summary>
        /// A string suffix for temp file of standard input/output/error 
        /// </summary>
        private string StdFileExeSuffix
        {
            get
            {
                string exefilename = ExePath;
                return FileSystemOperator.GetFileNameWithoutExtension(exefilename, "unknown");
            }
        }

        #endregion


        #region Public interface
        /// <summary>
        /// Generate the executable command line for ToolBase instance:
        /// Append exe path name in front of the command line
        /// </summary>
        /// <param name="options">The command line section for the tool exe</param>
        /// <returns>Combination of {exepath, options}</returns>
        public string GetCommandLine(List<string[]> options)
        {
            // The exe path is always quoted, so a path with spaces stays one argument.
            string exe = "\"" + this.ExePath + "\"";

            // Option groups are flattened in order and joined with single spaces, without quoting.
            // Values with spaces must already carry quotes, as AddPathOption adds them. Example:
            // [[advfirewall, firewall], [show rule, name="x"]] gives "netsh.exe" advfirewall
            // firewall show rule name="x". Null options leave a trailing space after the exe.
            List<string> optionlist = null == options ? new List<string>() : options.SelectMany(o => o).ToList();
            string commandline = string.Join(" ", optionlist);

            // Append exe name
            exe += (" " + commandline);

            return exe;
        }

        /// <summary>
        /// Execute the tool and get the standard output
        /// If runtime failed, return String.Empty
        /// </summary>
        /// <param name="options"></param>
        /// <returns></returns>
        public string ExecuteAndGetOutput(List<string[]> options)
        {
            // Any setup or launch failure gives null here and an empty string to the caller. The
            // exit code is not looked at.
            ToolExecutResult result = Execute(options);
            if (null == result)
            {
                return string.Empty;
            }

            return result.Stdout;
        }

        /// <summary>
        /// Execute the tool command line and get result
        /// </summary>
        /// <param name="options"></param>
        /// <returns></returns>        
        public ToolExecutResult Execute(List<string[]> options)
        {
            // The tool runs in the application's base directory, not the process's current
            // directory.
            ToolExecuteOption executeOption = new ToolExecuteOption()
            {
                WorkingDirectory = AppDomain.CurrentDomain.BaseDirectory
            };
            return Execute(executeOption, options);
        }

        /// <summary>
        /// Execute the tool command line and get result
        /// </summary>
        /// <param name="options"></param>
        /// <returns></returns>        
        public ToolExecutResult Execute(ToolExecuteOption executeOption, List<string[]> options)
        {
            if (null == executeOption)
            {
                return null;
            }
            string stdexesuffix = this.StdFileExeSuffix;

            // The std files stay open for the whole run. They are disposed only after the output
            // has been read below.
            using (FileStdHandles stdFileHandles = ConsoleFileStdHandlesCreator.Instance.CreateFileStdHandles(stdexesuffix, true))
            {
                if (null == stdFileHandles)
                {
                    return null;
                }

                // Generate startinfo structure
                ProcessStartupInfoWrapper startinfo = ProcessStartupInfoWrapper.CreateNoWindowConsoleStartInfo(stdFileHandles.StdIn, stdFileHandles.StdOut, stdFileHandles.StdErr);
                if (null == startinfo)
                {
                    return null;
                }

                string workingDirectory = executeOption.WorkingDirectory;
                string commandline = GetCommandLine(options);
                Kernel32NativeMethods.ProcessCreationFlag flags =
                    Kernel32NativeMethods.ProcessCreationFlag.NORMAL_PRIORITY_CLASS |
                    Kernel32NativeMethods.ProcessCreationFlag.CREATE_NO_WINDOW;

                CreateProcessHandleResult processResult = ProcessHandle.CreateByCommandLine(
                                                                            commandline,
                                                                            flags,
                                                                            workingDirectory,
                                                                            startinfo,
                                                                            true);
                if (null == processResult)
                {
                    return null;
                }

                // A partly successful creation still owns whichever handle it got, so both are
                // released before giving up.
                if (null == processResult.Thread || null == processResult.Process)
                {
                    ObjectHelper.SafeDispose(processResult.Thread);
                    processResult.Thread = null;
                    ObjectHelper.SafeDispose(processResult.Process);
                    processResult.Process = null;
                    return null;
                }

                // The thread handle is not needed, so it is closed before the wait.
                ObjectHelper.SafeDispose(processResult.Thread);
                processResult.Thread = null;

                // Wait for the process to end
                processResult.Process.Wait(UInt32.MaxValue);//INFINITE

                // The exit code is read before the process handle is disposed, and it can be null.
                uint? exitcode = processResult.Process.GetExitCode();
                ObjectHelper.SafeDispose(processResult.Process);
                processResult.Process = null;

                // Output is read only after the process has ended, so the files hold everything it
                // wrote.
                return new ToolExecutResult()
                {
                    ExitCode = exitcode,
                    Stdout = ReadStdFile(stdFileHandles.StdOutFile),
                    StdErr = ReadStdFile(stdFileHandles.StdErrFile),
                };
            }
        }

        /// <summary>
        /// Add command line options.
        /// </summary>
        /// <param name="options"></param>
        /// <param name="optionPart"></param>
        /// <returns></returns>
        public List<string[]> AddOption(List<string[]> options, string optionPart)
        {
            return AddOption(options, new string[] { optionPart });
        }

        /// <summary>
        /// Add command line options.
        /// </summary>
        /// <param name="options"></param>
        /// <param name="path"></param>
        /// <returns></returns>
        public List<string[]> AddPathOption(List<string[]> options, string path)
        {
            // The path is quoted as one argument. Quotes already inside the path are not escaped.
            return AddOption(options, @"""" + path + @"""");
        }

        /// <summary>
        /// Add command line options.
        /// </summary>
        /// <param name="options"></param>
        /// <param name="optionPart">array of string</param>
        /// <returns></returns>
        public List<string[]> AddOption(List<string[]> options, string[] optionPart)
        {
            // An empty group is dropped, and options is returned as given, which may still be
            // null.
            if (optionPart.Length <= 0)
            {
                return options;
            }
            // A null list is replaced by a new one. Otherwise the same list is changed and
            // returned.
            List<string[]> source = null == options ? new List<string[]>() : options;
            source.Add(optionPart);
            return source;
        }

        #endregion

        #region Helper methods

        /// <summary>
        /// Check whether the FileHandle is valid, or flush file buffer if yes.
        /// </summary>
        /// <param name="file"></param>
        /// <returns></returns>
        private static bool CheckAndFlushFileBuffers(FileHandle @file)
        {
            // Check if file is valid handle
            if (null == @file)
            {
                return false;
            }
            return @file.FlushFileBuffers();
        }

        /// <summary>
        /// Read all the content of the file;
        /// Return (new string(byte[] content in default encoding))
        /// If failed, return String.Empty
        /// </summary>
        private static string ReadStdFile(FileHandle stdfile)
        {
            // Flush buffered data to physical disk
            CheckAndFlushFileBuffers(stdfile);
            // With no handle the source path is empty, so the copy fails and an empty string is
            // returned.
            string toBeReadstdfile = (null == stdfile) ? string.Empty : stdfile.FilePath;

            string tempfilePath = ConsoleFileStdHandlesCreator.Instance.GenerateTempFilePath();
            // normal file system copy operation can ignore error because of file may not be closed
            bool bfCopy = FileSystemOperator.CopyFile(toBeReadstdfile, tempfilePath, false);
            if (!bfCopy)
            {
                return string.Empty;
            }

            // The temp copy is deleted after reading. A failed read still yields an empty string.
            byte[] content = IOHelper.ReadAllBytes(tempfilePath);

            //Delete temp file
            FileSystemOperator.DeleteFile(tempfilePath);

            //Return string of byte[]
            Encoding outputencoding = Encoding.Default;
            // Bytes are decoded with the system's ANSI code page (Encoding.Default).
            return (content != null) ? outputencoding.GetString(content) : string.Empty;
        }

        #endregion

    }

}
