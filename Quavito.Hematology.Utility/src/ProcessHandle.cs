/*
 * Wraps Win32 process handles. CreateByCommandLine launches a process through CreateProcessW and
 * wraps both returned handles, Open wraps an OpenProcess handle, and GetExitCode queries the
 * wrapped handle. Release goes through CloseHandle via the base class overrides.
 */
using System;

namespace Quavito.Hematology.Utility
{
    public class ProcessHandle : KernelObjectHandle
    {
        protected ProcessHandle(IntPtr srcHandle)
            : base(srcHandle, IntPtr.Zero)
        {
        }

        /// <summary>
        /// Returns a result object in every case. Process and Thread stay null when startupInfo is
        /// null or CreateProcessW fails, so callers must test them. On success the caller owns both
        /// wrapped handles.
        /// </summary>
        public static CreateProcessHandleResult CreateByCommandLine(string commandline, Kernel32NativeMethods.ProcessCreationFlag flags, string workingDirectory, ProcessStartupInfoWrapper startupInfo, bool inheritHandles)
        {
            CreateProcessHandleResult result = new CreateProcessHandleResult();

            if (startupInfo == null)
            {
                return result;
            }

            // By the Win32 rules, a null application name makes the executable come from the
            // command line's first token. A null environment block inherits the caller's
            // environment. A null working directory uses the caller's current directory.
            string programAddr = null;
            IntPtr processAttr = IntPtr.Zero;
            IntPtr threadAttr = IntPtr.Zero;
            uint bInheritFlag = (uint)(inheritHandles ? 1 : 0);
            uint dwCreationFlag = (uint)(flags);
            IntPtr pEnvBlock = IntPtr.Zero;
            string startupDirPath = workingDirectory;
            Kernel32NativeMethods.StartupInfoW nativeStartInfo = startupInfo.NativeStartupInfo;
            Kernel32NativeMethods.ProcessInformation nativeProcInfo = Kernel32NativeMethods.ProcessInformation.Empty;

            uint createResult = Kernel32NativeMethods.CreateProcessW(
                programAddr,
                commandline,
                processAttr,
                threadAttr,
                bInheritFlag,
                dwCreationFlag,
                pEnvBlock,
                startupDirPath,
                ref nativeStartInfo,
                ref nativeProcInfo);

            // CreateProcessW returns a nonzero value on success. Any failure code is discarded
            // here.
            bool bCreated = createResult != 0;

            if (!bCreated)
            {
                return result;
            }

            result.Process = new ProcessHandle(nativeProcInfo.Process);
            result.Thread = new ThreadHandle(nativeProcInfo.Thread);

            return result;
        }


        /// <summary>
        /// Returns null when OpenProcess yields a zero handle, for example when access is denied or
        /// the id does not exist.
        /// </summary>
        public static ProcessHandle Open(Kernel32NativeMethods.AccessType access, bool inheritHandle, uint processId)
        {
            uint bInheritFlag = (uint)(inheritHandle ? 1 : 0);
            IntPtr result = Kernel32NativeMethods.OpenProcess((uint)(access), bInheritFlag, processId);

            if (result != IntPtr.Zero)
            {
                return new ProcessHandle(result);
            }

            return null;
        }

        /// <summary>
        /// Returns null when the query fails. A process that is still running reports STILL_ACTIVE
        /// (259), not null.
        /// </summary>
        public uint? GetExitCode()
        {
            uint code = 0;

            uint result = Kernel32NativeMethods.GetExitCodeProcess(this.handle, ref code);
            bool bSuccess = result != 0;

            if (!bSuccess)
            {
                return null;
            }

            return code;
        }

        /// <summary>
        /// Only zero counts as invalid, which matches what OpenProcess and CreateProcessW return in
        /// their process information.
        /// </summary>
        protected static new bool IsInvalidHandleInternal(IntPtr handle)
        {
            return handle == IntPtr.Zero;
        }

        protected override bool IsInvalidHandle(IntPtr handleValue)
        {
            return IsInvalidHandleInternal(handleValue);
        }

        protected override void ReleaseHandle(IntPtr handleValue)
        {
            Kernel32NativeMethods.CloseHandle(handleValue);
            handleValue = IntPtr.Zero;
        }
    }

    public class CreateProcessHandleResult
    {
        ProcessHandle process;

        ThreadHandle thread;

        public ProcessHandle Process
        {
            get { return process; }
            set { process = value; }
        }

        public ThreadHandle Thread
        {
            get { return thread; }
            set { thread = value; }
        }
    }
}
