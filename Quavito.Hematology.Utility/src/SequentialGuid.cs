/*
 * Creates GUIDs from the Windows sequential UUID generator and rearranges their bytes with a fixed
 * map. If the native call reports any status other than success or local-only, it falls back to a
 * random Guid.NewGuid.
 */
using System;
using System.Runtime.InteropServices;

namespace Quavito.Hematology.Utility
{
    public static class SequentialGuid
    {
        private static int[] SeqGuidOrderMap = new int[] { 4, 5, 6, 7, 2, 3, 0, 1, 8, 9, 10, 11, 12, 13, 14, 15 };

        private static int RPC_S_OK = 0;

        private static int RPC_S_UUID_LOCAL_ONLY = 1824;

        private static int RPC_S_UUID_NO_ADDRESS = 1739;

        [DllImport("rpcrt4.dll", EntryPoint = "UuidCreateSequential", CharSet = CharSet.Auto)]
        private static extern int UuidCreateSequential(ref Guid guid);

        /// <summary>
        /// 创建一个Guid
        /// </summary>
        public static Guid NewGuid()
        {
            Guid guid = Guid.Empty;

            int hr = UuidCreateSequential(ref guid);
            // A local-only result is still used. Every other non-success code switches to a random
            // GUID.
            if (RPC_S_OK != hr && RPC_S_UUID_LOCAL_ONLY != hr)
            {
                return Guid.NewGuid();
            }

            byte[] bArray = guid.ToByteArray();
            byte[] rArray = new byte[16];

            // Output byte i comes from source byte SeqGuidOrderMap[i]. Example: rArray[0] takes
            // bArray[4].
            for (int i = 0; i < SeqGuidOrderMap.Length ; i++)
            {
                rArray[i] = bArray[SeqGuidOrderMap[i]];
            }

            return new Guid(rArray);
        }
    }
}
