/*
 * Writes a minidump of the running process through dbghelp's MiniDumpWriteDump. Both public entry
 * points call WriteDump, which holds one lock while it picks the folder, deletes older dumps with
 * the same name prefix and writes a new file named from the process name, ProcessSuffix and a
 * local timestamp to the millisecond. When asked, and when an exception is being handled, that
 * exception is attached. Any thrown failure becomes a false return. DumpDir, MaxDumpNum and
 * ProcessSuffix are read on every call, so a change takes effect on the next dump.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using Microsoft.Win32.SafeHandles;

namespace Quavito.Hematology.Logger
{
    /// <summary>
    /// Writes a minidump of the current process into DumpDir, keeping at most MaxDumpNum dump
    /// files of this process there. Failures are swallowed: the dump is a last-resort record.
    /// </summary>
    public static class MiniDumper
    {
        /// <summary>
        /// OR-ed together into the dump type so that data segments, handle data and thread
        /// information go into the dump.
        /// </summary>
        private const int MiniDumpWithDataSegs = 0x00000001;
        private const int MiniDumpWithHandleData = 0x00000004;
        private const int MiniDumpWithThreadInfo = 0x00001000;

        /// <summary>
        /// Keeps one call's pruning and writing from interleaving with another's, so two threads
        /// dumping at once cannot delete each other's new files.
        /// </summary>
        private static readonly object syncObj = new object();

        static MiniDumper()
        {
            // With 3, pruning keeps the two newest dumps, so three exist once the new one is
            // written.
            MaxDumpNum = 3;
            // With the empty suffix the prefix is still "name__", with both underscores.
            ProcessSuffix = string.Empty;
        }

        public static string DumpDir { get; set; }

        public static int MaxDumpNum { get; set; }

        /// <summary>
        /// Added to the process name in the dump file names.
        /// </summary>
        public static string ProcessSuffix { get; set; }

        /// <summary>
        /// Dump with the exception being handled, for unhandled-exception handlers.
        /// </summary>
        public static bool RecordDump()
        {
            return WriteDump(true);
        }

        public static bool RecordDumpWithoutException()
        {
            return WriteDump(false);
        }

        private static bool WriteDump(bool withException)
        {
            lock (syncObj)
            {
                try
                {
                    // A null or empty DumpDir falls back to the application base directory;
                    // CreateDirectory does nothing when the folder already exists.
                    string dir = string.IsNullOrEmpty(DumpDir) ? AppDomain.CurrentDomain.BaseDirectory : DumpDir;
                    Directory.CreateDirectory(dir);

                    Process process = Process.GetCurrentProcess();
                    string prefix = process.ProcessName + "_" + ProcessSuffix + "_";
                    // Pruning runs before the new file is created, so the new dump is never
                    // counted or deleted.
                    DeleteOldDumps(dir, prefix);

                    // FileMode.Create overwrites, so two dumps stamped in the same millisecond
                    // share one file.
                    string path = Path.Combine(dir, prefix + DateTime.Now.ToString("yyyyMMddHHmmssfff") + ".dmp");
                    using (FileStream fs = new FileStream(path, FileMode.Create, FileAccess.ReadWrite, FileShare.None))
                    {
                        int dumpType = MiniDumpWithDataSegs | MiniDumpWithHandleData | MiniDumpWithThreadInfo;
                        // GetExceptionPointers gives zero outside exception handling, so
                        // RecordDump then writes a plain dump, exactly as
                        // RecordDumpWithoutException does.
                        IntPtr exceptionPointers = withException ? Marshal.GetExceptionPointers() : IntPtr.Zero;
                        if (exceptionPointers == IntPtr.Zero)
                        {
                            return MiniDumpWriteDump(process.Handle, process.Id, fs.SafeFileHandle, dumpType,
                                IntPtr.Zero, IntPtr.Zero, IntPtr.Zero);
                        }

                        MinidumpExceptionInformation info = new MinidumpExceptionInformation();
                        // The caller's thread is the one whose exception pointers were just taken.
                        info.ThreadId = GetCurrentThreadId();
                        info.ExceptionPointers = exceptionPointers;
                        // False because the pointers are addresses in this same process.
                        info.ClientPointers = false;
                        return MiniDumpWriteDump(process.Handle, process.Id, fs.SafeFileHandle, dumpType,
                            ref info, IntPtr.Zero, IntPtr.Zero);
                    }
                }
                catch (Exception)
                {
                    // A write that fails without throwing also returns false, through
                    // MiniDumpWriteDump's result.
                    return false;
                }
            }
        }

        /// <summary>
        /// Leaves room for one more dump: only the newest MaxDumpNum - 1 files stay.
        /// </summary>
        private static void DeleteOldDumps(string dir, string prefix)
        {
            // The pattern matches only this name and suffix. Files are newest first, and the
            // newest MaxDumpNum - 1 are skipped. Example: MaxDumpNum 3 skips two and deletes the
            // rest; 0 or 1 skips none and deletes all.
            var old = new DirectoryInfo(dir).GetFiles(prefix + "*.dmp")
                .OrderByDescending(f => f.CreationTimeUtc)
                .Skip(Math.Max(0, MaxDumpNum - 1));
            foreach (FileInfo file in old)
            {
                file.Delete();
            }
        }

        /// <summary>
        /// Sequential with 4-byte packing, passed by reference as the exception parameter of the
        /// native call.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 4)]
        private struct MinidumpExceptionInformation
        {
            public uint ThreadId;
            public IntPtr ExceptionPointers;
            [MarshalAs(UnmanagedType.Bool)]
            public bool ClientPointers;
        }

        [DllImport("kernel32.dll")]
        private static extern uint GetCurrentThreadId();

        [DllImport("dbghelp.dll", SetLastError = true)]
        private static extern bool MiniDumpWriteDump(IntPtr hProcess, int processId, SafeFileHandle hFile, int dumpType,
            ref MinidumpExceptionInformation exceptionParam, IntPtr userStreamParam, IntPtr callbackParam);

        /// <summary>
        /// Overload that takes IntPtr.Zero as the exception parameter when there is no exception to
        /// attach.
        /// </summary>
        [DllImport("dbghelp.dll", SetLastError = true)]
        private static extern bool MiniDumpWriteDump(IntPtr hProcess, int processId, SafeFileHandle hFile, int dumpType,
            IntPtr exceptionParam, IntPtr userStreamParam, IntPtr callbackParam);
    }
}
