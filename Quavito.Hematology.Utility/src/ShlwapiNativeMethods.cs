using System;
using System.Runtime.ConstrainedExecution;
using System.Runtime.InteropServices;
using System.Runtime.Versioning;
using System.Security;
using System.Text;

namespace Quavito.Hematology.Utility
{
    /// <summary>
    /// Shlwapi.dll native methods.
    /// </summary>
    public static class ShlwapiNativeMethods
    {
        /// <summary>
        /// Replaces folder names in a fully-qualified path with their associated environment strings.
        /// </summary>
        /// <param name="path">A pointer to the buffer that contains the null-terminated path to be unexpanded.</param>
        /// <param name="buf">A pointer to the buffer that receives the unexpanded string.</param>
        /// <param name="cchBuf">The size of buf, in characters.</param>
        /// <returns>
        /// TRUE if the path was unexpanded, FALSE otherwise.
        /// </returns>
        [DllImport("shlwapi.dll", EntryPoint = "PathUnExpandEnvStringsW", ExactSpelling = true, CharSet = CharSet.Unicode, SetLastError = true)]
        public static extern uint PathUnExpandEnvStringsW(IntPtr path, IntPtr buf, uint cchBuf);

        /// <summary>
        /// This function generates a string for the path with any environment-variable-aliases replaced with their strings.
        /// </summary>
        /// <param name="path">String path.</param>
        /// <returns>
        /// A string for the path with any environment-variable-aliases replaced with their strings
        /// </returns>
        public static String PathUnexpandEnvStrings(String path)
        {
            // Null or empty input returns an empty string, never null.
            if (String.IsNullOrEmpty(path))
            {
                return String.Empty;
            }

            // PathUnExpandEnvStringsW requres 1 word space fo NULL char addition after buffer in operation.
            int wordSize = sizeof(UInt16);
            byte[] buffer = InteropHelper.GetVariableLengthBytes(Encoding.Unicode, path, new byte[wordSize]);
            using (UnmanagedMemoryHandle pathUnManagedHandle = new UnmanagedMemoryHandle(buffer))
            {
                // The size is counted in characters, and the byte buffer is twice as large for
                // UTF-16: 2 × 257 = 514 bytes.
                int maxBuffSize = 257;
                using (UnmanagedMemoryHandle resultHandle = new UnmanagedMemoryHandle(new byte[wordSize * maxBuffSize]))
                {
                    uint result = PathUnExpandEnvStringsW(pathUnManagedHandle.Ptr, resultHandle.Ptr, (UInt32)maxBuffSize);
                    // Only a return value of exactly 1 is treated as success.
                    bool isReplaced = result == 1u;
                    // On failure, including a result that does not fit in 257 characters, the
                    // input path is returned unchanged.
                    return isReplaced ? Marshal.PtrToStringUni(resultHandle.Ptr) : path;
                }
            }
        }
    }
}
