/*
 * Two holders of a console process's standard input, output and error handles, both exposed
 * through IConsoleStdHandles. One is built from three console screen buffers, the other from three
 * files opened through native CreateFile. Each is made only by its static Create, which disposes
 * whatever was opened and returns null if any of the three handles is null, so a caller gets all
 * three or nothing. Dispose releases each handle and clears its field, and the file-based holder
 * can then delete its files.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Runtime.ConstrainedExecution;
using System.Security.Permissions;
using Microsoft.Win32.SafeHandles;

namespace Quavito.Hematology.Utility
{
    public class ConsoleScreenStdHandles : DisposableObjectBase, IConsoleStdHandles
    {
        private ConsoleScreenStdHandles()
        {
        }
        
        public IHandleAcccessor StdIn
        {
            get { return stdin; }
        }

        public IHandleAcccessor StdOut
        {
            get { return stdout; }
        }

        public IHandleAcccessor StdErr
        {
            get { return stderr; }
        }

        public static ConsoleScreenStdHandles Create()
        {
            var handles = new ConsoleScreenStdHandles();
            handles.stdin = ConsoleScreenBufferHandle.Create();
            handles.stdout = ConsoleScreenBufferHandle.Create();
            handles.stderr = ConsoleScreenBufferHandle.Create();
            bool succ = handles.stdin != null && handles.stdout != null && handles.stderr != null;
            if (!succ)
            {
                handles.Dispose();
                return null;
            }

            return handles;
        }

        protected override void Dispose(bool isDisposing)
        {
            // Each field is set to null after disposal, so a second Dispose finds nothing left to
            // release.
            base.Dispose(isDisposing);

            if (stdin != null)
            {
                stdin.Dispose();
                stdin = null;
            }

            if (stdout != null)
            {
                stdout.Dispose();
                stdout = null;
            }

            if (stderr != null)
            {
                stderr.Dispose();
                stderr = null;
            }
        }

        ConsoleScreenBufferHandle stdin;
        ConsoleScreenBufferHandle stdout;
        ConsoleScreenBufferHandle stderr;
    }

    /// <summary>
    /// StdOutFile and StdErrFile return the same objects as StdOut and StdErr, typed as FileHandle.
    /// </summary>
    public class FileStdHandles : DisposableObjectBase, IConsoleStdHandles
    {
        private FileStdHandles()
        {
        }

        public IHandleAcccessor StdIn
        {
            get { return stdin; }
        }

        public IHandleAcccessor StdOut
        {
            get { return stdout; }
        }

        public IHandleAcccessor StdErr
        {
            get { return stderr; }
        }

        public FileHandle StdOutFile
        {
            get { return this.stdout; }
        }

        public FileHandle StdErrFile
        {
            get { return this.stderr; }
        }

        public static FileStdHandles Create(bool deleteFileWhenDispose, string inputPath, string outputPath, string errorPath)
        {
            // The same access mask is used for all three files. It allows reading, writing and
            // appending data, extended attributes and attributes, plus READ_CONTROL and
            // SYNCHRONIZE, so the input file is writable as well.
            const Kernel32NativeMethods.AccessType AccessType = (Kernel32NativeMethods.AccessType.READ_CONTROL
                | Kernel32NativeMethods.AccessType.SYNCHRONIZE
                | Kernel32NativeMethods.AccessType.FILE_READ_DATA
                | Kernel32NativeMethods.AccessType.FILE_WRITE_DATA
                | Kernel32NativeMethods.AccessType.FILE_APPEND_DATA
                | Kernel32NativeMethods.AccessType.FILE_READ_EA
                | Kernel32NativeMethods.AccessType.FILE_WRITE_EA
                | Kernel32NativeMethods.AccessType.FILE_READ_ATTRIBUTES
                | Kernel32NativeMethods.AccessType.FILE_WRITE_ATTRIBUTES);

            // Read and write sharing lets other handles open these files for reading or writing
            // while they are still open here.
            const Kernel32NativeMethods.FileShareMode FileShareMode = Kernel32NativeMethods.FileShareMode.FILE_SHARE_READ | Kernel32NativeMethods.FileShareMode.FILE_SHARE_WRITE;
            // Marks the handles inheritable, so a process started with handle inheritance can
            // receive them as its standard handles.
            var securityAttrs = new SecurityAttributeWrapper { InheritHandle = true };
            // CREATE_ALWAYS creates each file, or truncates an existing one to zero length.
            const Kernel32NativeMethods.CreationDisposition CreationDisposition = Kernel32NativeMethods.CreationDisposition.CREATE_ALWAYS;
            const Kernel32NativeMethods.FileFlagsAndAttributes FileFlagsAndAttributes = Kernel32NativeMethods.FileFlagsAndAttributes.NONE;
            // A zero template handle means no template file supplies attributes.
            IntPtr TempHandle = IntPtr.Zero;

            var handles = new FileStdHandles();
            // The flag is stored before any file opens, because a failed Create disposes this
            // object and may then delete the files that did open.
            handles.deleteFileWhenDispose = deleteFileWhenDispose;
            handles.stdin = FileHandle.CreateFile(inputPath, AccessType, FileShareMode, securityAttrs, CreationDisposition, FileFlagsAndAttributes, TempHandle);
            handles.stdout = FileHandle.CreateFile(outputPath, AccessType, FileShareMode, securityAttrs, CreationDisposition, FileFlagsAndAttributes, TempHandle);
            handles.stderr = FileHandle.CreateFile(errorPath, AccessType, FileShareMode, securityAttrs, CreationDisposition, FileFlagsAndAttributes, TempHandle);
            bool succ = handles.stdin != null && handles.stdout != null && handles.stderr != null;
            if (!succ)
            {
                handles.Dispose();
                return null;
            }

            return handles;
        }

        protected override void Dispose(bool isDisposing)
        {
            base.Dispose(isDisposing);

            // get file path first
            string inPath = this.stdin == null ? string.Empty : this.stdin.FilePath;
            string outPath = this.stdout == null ? string.Empty : this.stdout.FilePath;
            string errPath = this.stderr == null ? string.Empty : this.stderr.FilePath;

            ObjectHelper.SafeDispose(this.stdin);
            this.stdin = null;
            ObjectHelper.SafeDispose(this.stdout);
            this.stdout = null;
            ObjectHelper.SafeDispose(this.stderr);
            this.stderr = null;

            // Files are deleted only after every handle is closed; the paths survive because they
            // were captured before the fields were cleared.
            if (!deleteFileWhenDispose)
            {
                return;
            }

            // A handle that never opened leaves an empty path, which CheckAndDeleteFile skips.
            CheckAndDeleteFile(inPath);
            CheckAndDeleteFile(outPath);
            CheckAndDeleteFile(errPath);
        }
        
        private static void CheckAndDeleteFile(string filePath)
        {
            if (string.IsNullOrEmpty(filePath))
            {
                return;
            }

            FileSystemOperator.DeleteFile(filePath);
        }
        
        bool deleteFileWhenDispose;
        FileHandle stdin;
        FileHandle stdout;
        FileHandle stderr;
    }
}
