/*
 * Converts between strings and fixed-size UTF-8 byte buffers: GetBytes zero-pads a string into a
 * buffer, and GetString reads one back up to its first NUL.
 */
using System;
using System.Text;

namespace Quavito.Hematology.Libcommport
{
    public class GenericNativeDefine
    {
        public const int StringBytesLength32 = 32;
        public const int StringBytesLength64 = 64;
        public const int StringBytesLength128 = 128;

        protected GenericNativeDefine()
        {
        }

        /// <summary>
        /// Default encoding of this assembly
        /// </summary>
        public static Encoding DefaultEncoding
        {
            get { return Encoding.UTF8; }
        }

        internal static string GetString(byte[] bytes)
        {
            if (bytes == null)
            {
                return string.Empty;
            }

            string str = DefaultEncoding.GetString(bytes);
            // Everything from the first NUL onward is dropped, so "ab\0\0" yields "ab".
            int index = str.IndexOf('\0');
            if (index >= 0)
            {
                return str.Substring(0, index);
            }
            else
            {
                return str;
            }
        }

        internal static byte[] GetBytes(string s, int bytesCount)
        {
            // The new array is all zeros, so a null string gives a zero-filled buffer; if the
            // encoded string is longer than bytesCount, Encoding.GetBytes throws
            // ArgumentException.
            byte[] bytes = new byte[bytesCount];
            if (s != null)
            {
                DefaultEncoding.GetBytes(s, 0, s.Length, bytes, 0);
            }
            return bytes;
        }
    }
}
