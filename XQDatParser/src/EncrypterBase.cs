/*
 * Base type for the encrypters; both defaults return null, and Encrypt also sets isSuccess to
 * false while Decrypt leaves it unchanged.
 */
namespace XQDatParser
{
    public class EncrypterBase
    {
        internal virtual byte[] Decrypt(byte[] data, int offset, int count, ref bool isSuccess)
        {
            return null;
        }

        internal virtual byte[] Encrypt(byte[] data, int offset, int count, ref bool isSuccess)
        {
            isSuccess = false;
            return null;
        }
    }
}
