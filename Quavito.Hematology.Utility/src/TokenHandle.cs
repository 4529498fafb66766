using System;
using System.Collections.Generic;

namespace Quavito.Hematology.Utility
{
    /// <summary>
    /// the Windows access token is an object that describes the security context of a process or thread. 
    /// The information in a token includes the identity and privileges of the user account associated with the process or thread
    /// <para>More discription can be found here: https://msdn.microsoft.com/en-us/library/windows/desktop/aa374909(v=vs.85).aspx</para> 
    /// </summary>
    public class TokenHandle : MRSimpleSafeHandle
    {
        /// <summary>
        /// OpenProcessToken leaves a zero handle on failure, so zero marks a handle as invalid.
        /// </summary>
        private static IntPtr InvalidHandleValue = IntPtr.Zero;

        /// <summary>
        /// Protected, so instances come only from Open or from derived classes.
        /// </summary>
        protected TokenHandle(IntPtr srcHandle)
            : base(srcHandle, InvalidHandleValue)
        {
        }

        /// <summary>
        /// Wrapper around the complete Win32 API call OpenProcessToken.
        /// <para>More discription can be found here: https://msdn.microsoft.com/en-us/library/windows/desktop/aa379295(v=vs.85).aspx</para>
        /// </summary>
        public static TokenHandle Open(IntPtr processHandle, Kernel32NativeMethods.AccessType access)
        {
            IntPtr pstToken = IntPtr.Zero;
            // A nonzero return means success. On failure null is returned, and the Win32 error
            // code is not kept.
            uint uResult = Advapi32NativeMethod.OpenProcessToken(processHandle, (uint)access, ref pstToken);

            bool bSucc = 0 != uResult;
            if (!bSucc)
            {
                return null;
            }

            return new TokenHandle(pstToken);
        }

        /// <summary>
        /// Wrapper around the complete Win32 API call GetTokenInformation to get the process's token previleges.
        /// <para>More discription can be found here: https://msdn.microsoft.com/en-us/library/windows/desktop/aa446671(v=vs.85).aspx</para>
        /// </summary>
        public List<TokenPrevilege> GetPrevileges()
        {
            // Reads the privileges of the token held in handle. The retry delegate decides, from
            // the error code, whether the buffer should be grown and the read tried again.
            return Advapi32NativeMethod.GetVariableLengthTokenInformation<List<TokenPrevilege>>(
                handle,
                WinNtNativeMethods.TokenInformationClass.TokenPrivileges, 1,
                    /* fromRaw */(raw, length) => TokenPrevilege.FromRawMemory(raw, length),
                    /* retry */(errCode) => Advapi32NativeMethod.RetryWhenInsufficientBuffer(errCode),
                    null);
        }

        protected static bool IsInvalidHandleInternal(IntPtr handle)
        {
            return InvalidHandleValue == handle;
        }

        protected override bool IsInvalidHandle(IntPtr handleValue)
        {
            return TokenHandle.IsInvalidHandleInternal(handleValue);
        }

        protected override void ReleaseHandle(IntPtr handleValue)
        {
            // The token is closed exactly once through the safe-handle base, not by callers.
            Kernel32NativeMethods.CloseHandle(handleValue);

            handleValue = TokenHandle.InvalidHandleValue;
        }
    }
}
