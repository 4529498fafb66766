 
/*
 * Reversible byte masking: Encrypt and Decrypt apply a bitwise NOT and an XOR with the same
 * constant, and since ~(b ^ k) equals (~b) ^ k, each call is its own inverse.
 */
namespace XQDatParser
{
    internal class SimpleEncrypter : EncrypterBase
    {
        internal override byte[] Decrypt(byte[] data, int offset, int count, ref bool isSuccess)
        {
            // Cleared first so every early return reports failure.
            isSuccess = false;

            int end = offset + count - 1;

            // A range whose offset plus count runs past the array end is rejected with null; a
            // count of zero passes and gives an empty array.
            if (data == null || offset < 0 || count < 0 || data.Length < end + 1)
            {
                return null;
            }

            byte[] decryptedBytes = new byte[count];

            for (int index = 0; index < count; index++)
            {
                decryptedBytes[index] = (byte)(~(data[offset + index] ^ 0x4D52));
            }

            isSuccess = true;

            return decryptedBytes;
        }

        internal override byte[] Encrypt(byte[] data, int offset, int count, ref bool isSuccess)
        {
            isSuccess = false;

            int end = offset + count - 1;

            if (data == null || offset < 0 || count < 0 || data.Length < end + 1)
            {
                return null;
            }

            byte[] encryptedBytes = new byte[count];

            for (int index = 0; index < count; index++)
            {
                encryptedBytes[index] = (byte)((~data[offset + index]) ^ 0x4D52);
            }

            isSuccess = true;

            return encryptedBytes;
           
        }
    }
    
}
