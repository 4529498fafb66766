using System.Text;

namespace Quavito.MidCommLib
{
    /// <summary>
    /// Constants shared by the communication library wrappers.
    /// </summary>
    public static class MidCommLibConst
    {
        public static class LdmsEncode
        {
            /// <summary>
            /// Name of the text encoding the native library takes: 0 is gb2312, any other value
            /// UTF-8, as MidCommLib_Common.CreateEncoding decodes.
            /// </summary>
            public static string TryConvertEncodeValueToStr(int encoding)
            {
                return 0 == encoding ? "gb2312" : "utf-8";
            }
        }
    }

    public static class MidCommLib_15ID
    {
        /// <summary>
        /// Decodes a fixed native text buffer with the given encoding, up to its first NUL.
        /// </summary>
        public static string ByteArrayToEncode(byte[] bytes, Encoding encoding)
        {
            if (bytes == null)
            {
                return string.Empty;
            }
            string text = encoding.GetString(bytes);
            int index = text.IndexOf('\0');
            return index >= 0 ? text.Substring(0, index) : text;
        }
    }
}
