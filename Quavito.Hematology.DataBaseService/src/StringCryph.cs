/*
 * Turns a string into Base64 DES ciphertext and back: the text is encoded as UTF-16, the key is
 * the ASCII bytes of the first eight characters of cryString, and cryptKeys serves as the
 * initialization vector, with the provider's default CBC mode and PKCS7 padding.
 */
using System;
using System.Text;
using System.Security.Cryptography;
using System.IO;

namespace Quavito.Hematology.DataBaseService
{
    public static class StringCryph
    {
        /// <summary>
        /// Eight bytes, the DES block size, as the initialization vector requires.
        /// </summary>
        private static byte[] cryptKeys = { 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 };
        /// <summary>
        /// Must have at least eight characters, since both methods take Substring(0, 8) and throw
        /// otherwise; characters beyond the eighth are ignored.
        /// </summary>
        private static string cryString = "KEY_PLACEHOLDER";

        public static string EncryptW(string orgstr)
        {
            // Encoding.Unicode gives two bytes per character, so "ab" becomes four bytes, padded
            // to one eight-byte block and output as 12 Base64 characters.
            byte[] _plain = System.Text.Encoding.Unicode.GetBytes(orgstr);

            byte[] KEY_64 = System.Text.Encoding.ASCII.GetBytes(cryString.Substring(0, 8));
            byte[] _result = null;
            DESCryptoServiceProvider _des = null;
            MemoryStream _memory = null;
            try
            {
                _memory = new MemoryStream();
                _des = new DESCryptoServiceProvider();
                ICryptoTransform _encryptor = _des.CreateEncryptor(KEY_64, cryptKeys);
                CryptoStream crypstream = new CryptoStream(_memory, _encryptor, CryptoStreamMode.Write);
                crypstream.Write(_plain, 0, _plain.Length);
                // FlushFinalBlock writes the padded last block; without it the final bytes would
                // be missing from the output.
                crypstream.FlushFinalBlock();

                _result = _memory.ToArray();
            }
            finally
            {
                if (_memory != null)
                {
                    _memory.Close();
                }
                if (_des != null)
                {
                    _des.Dispose();
                }
            }
            return Convert.ToBase64String(_result);
        }
        public static string DecryptW(string orgstr)
        {
            // Input must be Base64 produced by EncryptW with the same key and vector; otherwise
            // FromBase64String throws FormatException or the final flush throws
            // CryptographicException.
            byte[] _encrypted = Convert.FromBase64String(orgstr);

            byte[] KEY_64 = System.Text.Encoding.ASCII.GetBytes(cryString.Substring(0, 8));

            byte[] _result = null;
            DESCryptoServiceProvider _des = null;
            MemoryStream _memory = null;
            try
            {
                _des = new DESCryptoServiceProvider();
                ICryptoTransform _decryptor = _des.CreateDecryptor(KEY_64, cryptKeys);
                _memory = new MemoryStream();
                CryptoStream crypstream = new CryptoStream(_memory, _decryptor, CryptoStreamMode.Write);
                crypstream.Write(_encrypted, 0, _encrypted.Length);
                crypstream.FlushFinalBlock();

                _result = _memory.ToArray();
            }
            finally
            {
                if (_des != null)
                {
                    _des.Dispose();
                }
                if (_memory != null)
                {
                    _memory.Close();
                }
            }
            // Decodes as UTF-16 to match the encoding used by EncryptW.
            return System.Text.Encoding.Unicode.GetString(_result);
        }     
    }
}
