 

/*
 * Computes a running integer checksum over a byte range.
 */
namespace XQDatParser
{
    public class SimpleChecksumCalculator
    {
        public static int CalcCheckSum(byte[] calcBytes)
        {
            return CalcCheckSum(calcBytes, 0, calcBytes.Length);
        }
 
        public static int CalcCheckSum(byte[] calcBytes, int offSet, int length)
        {
            if (calcBytes == null)
            {
                return 0;
            }
            int checkSumValue = 0;

            for (int i = offSet; i < offSet + length; i++)
            {
                // Each step adds the running sum plus the byte, modulo 65535, to the sum: bytes
                // {1, 2} give 1, then 1 + 3 = 4.
                checkSumValue += (checkSumValue + calcBytes[i]) % 65535;
            }

            return checkSumValue;
        }
    }
}
