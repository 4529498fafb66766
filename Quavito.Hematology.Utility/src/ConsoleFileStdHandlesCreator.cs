/*
 * Creates the three temporary text files that act as a console process's standard input, output
 * and error, in a ConsoleTempDirectory folder under the application's base directory. One shared
 * instance, held in a static field, keeps that folder path. Each public method calls
 * PrepareDirectory to create the folder before it builds a path. CreateFileStdHandles names the
 * three files from one timestamp and a suffix, then hands the paths to FileStdHandles.Create,
 * which opens them.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Runtime.ConstrainedExecution;
using System.Runtime.InteropServices;
using System.Security.Permissions;
using Microsoft.Win32.SafeHandles;

namespace Quavito.Hematology.Utility
{
    public class ConsoleFileStdHandlesCreator
    {
        private ConsoleFileStdHandlesCreator()
        {
            this.outputDirectory = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @"ConsoleTempDirectory");
        }
        
        public static ConsoleFileStdHandlesCreator Instance 
        {
            get { return instance; }
        } 

        public FileStdHandles CreateFileStdHandles(string stdExeSuffix, bool deleteFileWhenDisposeStdHandles)
        {
            // The time is read once and used for all three names, so the in, out and err files
            // from one call carry the same timestamp.
            DateTime now = DateTimeHelper.Now;
            string extension = ".txt";
            string dir = this.PrepareDirectory();
            string inputFileName = FileSystemOperator.GetDateTimeTempFileName(now, extension, "in", stdExeSuffix);
            string outputFileName = FileSystemOperator.GetDateTimeTempFileName(now, extension, "out", stdExeSuffix);
            string errorFileName = FileSystemOperator.GetDateTimeTempFileName(now, extension, "err", stdExeSuffix);

            string inputFilePath = Path.Combine(dir, inputFileName);
            string outputFilePath = Path.Combine(dir, outputFileName);
            string errorFilePath = Path.Combine(dir, errorFileName);
            // The path returned by GetFileNameNoRepeat is the one opened, not the plain combined
            // path.
            inputFilePath = FileSystemOperator.GetFileNameNoRepeat(inputFilePath);
            outputFilePath = FileSystemOperator.GetFileNameNoRepeat(outputFilePath);
            errorFilePath = FileSystemOperator.GetFileNameNoRepeat(errorFilePath);

            // Returns null when any of the three files fails to open. The flag decides whether
            // disposing the result deletes the files.
            return FileStdHandles.Create(deleteFileWhenDisposeStdHandles, inputFilePath, outputFilePath, errorFilePath);
        }
        
        public string GenerateTempFilePath()
        {
            // Only a path is produced: the GUID name has no extension, and no file is created
            // here.
            string fileName = Guid.NewGuid().ToString();
            string dir = this.PrepareDirectory();
            return Path.Combine(dir, fileName);
        }

        private string PrepareDirectory()
        {
            string dirToCreate = this.outputDirectory;
            FileSystemOperator.CreateDir(dirToCreate, true);
            return dirToCreate;
        }

        static ConsoleFileStdHandlesCreator instance = new ConsoleFileStdHandlesCreator();
        string outputDirectory = string.Empty;
    }
}
