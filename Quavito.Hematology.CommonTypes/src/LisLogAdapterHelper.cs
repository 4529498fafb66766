/*
 * Converts a slice of raw communication bytes into readable log text, spelling control characters
 * out as hexadecimal markers.
 */
using System;
using System.Text;
using System.Collections.Generic;

namespace Quavito.Hematology.CommonTypes
{
    public class LisLogAdapterHelper
    {
        public static string GetString(Encoding encoding, byte[] buffer, int offset, int size)
        {
            // Null or negative arguments give an empty string instead of an exception.
            if (encoding == null || buffer == null || offset < 0 || size < 0)
                return string.Empty;
            
            try
            {
                // 若数据不合法, System.Text.Encoding.GetString 会引发异常
                var sb = new List<byte>();
                for (int i = offset; i < offset + size; i++)
                {
                    var code = buffer[i];
                    // Bytes below 32 and byte 127 are replaced by markers such as "<0x0D>". The
                    // markers are encoded with the same encoding, so the final decode turns them
                    // back into text. A carriage return also gets a line break after its marker,
                    // so each record starts a new log line.
                    if (code < 32 || code == 127)
                    {
                        sb.AddRange(encoding.GetBytes(string.Format("<0x{0}>", code.ToString("X2"))));
                        if (code == 13)
                        {
                            sb.AddRange(encoding.GetBytes(Environment.NewLine));
                        }
                    }
                    else
                    {
                        // Other bytes are kept raw, so the bytes of a multi-byte character stay
                        // together and decode as one character.
                        sb.Add(code);
                    }
                }
                var buf = sb.ToArray();
                return encoding.GetString(buf, 0, buf.Length);
            }
            catch (DecoderFallbackException)
            {
                // Data the encoding cannot decode gives an empty string rather than an exception.
                return string.Empty;
            }
            catch (ArgumentException)
            {
                return string.Empty;
            }
        }
    }
}
