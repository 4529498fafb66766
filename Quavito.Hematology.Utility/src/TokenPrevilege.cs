/*
 * Converts a native token privileges buffer into a list of managed wrappers, one for each LUID and
 * attributes entry.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Quavito.Hematology.Utility
{
    public class TokenPrevilege
    {
        internal static List<TokenPrevilege> FromRawMemory(IntPtr memory, int length)
        {
            WinNtNativeMethods.TokenPrivilegesHeader nativePrevileges =
                (WinNtNativeMethods.TokenPrivilegesHeader)Marshal.PtrToStructure(memory, typeof(WinNtNativeMethods.TokenPrivilegesHeader));
            uint privilegeIndex = nativePrevileges.PrivilegeCount;

            // The buffer is a header holding the count, followed by that many LuidAndAttributes
            // entries, so reading starts after the header's marshalled size; for example, a count
            // of 3 yields three wrappers.
            List<WinNtNativeMethods.LuidAndAttributes> nativePrevilegeList = InteropHelper.PtrToStructures<WinNtNativeMethods.LuidAndAttributes>(memory + Marshal.SizeOf(typeof(WinNtNativeMethods.TokenPrivilegesHeader)), (int)privilegeIndex);
            return nativePrevilegeList.Select(p=>new TokenPrevilege(){nativePrevilege = p}).ToList();
        }

        private WinNtNativeMethods.LuidAndAttributes nativePrevilege = WinNtNativeMethods.LuidAndAttributes.Empty;
    }
}
