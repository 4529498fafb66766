/*
 * Turns hardware and activation data into licence strings: ReadCertificates derives identifier
 * strings from the machine's network adapters, and GetLicenceCred recovers text from a 256-byte
 * activation code. Decryption runs from GetLicenceCred to Decryte to DecodePading. It reads the
 * code as a big-endian number with GetBigNum, raises it to BigE modulo BigN, and then strips a
 * padding block from the 256-byte result. Failures are logged through TraceLogger and reported as
 * an empty string or null rather than thrown, except for a null argument.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Management;
using System.Security.Cryptography;
using System.Numerics;
using Quavito.Hematology.Logger;

namespace Quavito.Hematology.Applications
{
    static class AuthorizeHelper
    {
        #region Constant Member
        /// <summary>
        /// Length in bytes of both the activation code and the decrypted block, and the number of
        /// low bytes of the ModPow result that may be nonzero.
        /// </summary>
        private const int KeyLen = 256;
        #endregion
        #region public function

        internal static string GetLicenceCred(byte[] activedCode)
        {
            if (activedCode == null)
            {
                throw new ArgumentNullException("activedCode");
            }

            string licCred = string.Empty;
            if (KeyLen != activedCode.Length)
            {
                GenericLogger<TraceLogger>.RecordInfo("AuthorizeHelper.GetLicenceCred:activeLen is not matched!");
                return string.Empty;
            }

            // The bool result of Decryte is not used: on any failure Decryte has already set
            // licCred to the empty string, which is then returned.
            Decryte(BigN, activedCode, out licCred);

            return licCred;
        }

        internal static List<string> ReadCertificates()
        {
            List<string> certificates = new List<string>();
            List<string> disablesMac = new List<string>();
            try
            {
            ManagementClass mc = new ManagementClass("Win32_NetworkAdapterConfiguration");
            ManagementObjectCollection moc2 = mc.GetInstances();
            // Adapters with IP enabled go into certificates and the rest into disablesMac, so
            // after the AddRange below the enabled adapters come first; adapters without a
            // MACAddress value are skipped.
            foreach (ManagementObject mo in moc2)
            {
                object macVal = mo["MACAddress"];
                if (macVal != null)
                {
                    bool enableStatus = (bool)mo["IPEnabled"];
                    if (enableStatus)
                    {
                        certificates.Add(macVal.ToString().Trim());
                    }
                    else
                    {
                        disablesMac.Add(macVal.ToString().Trim());
                    }
                }
            }
            }
            catch (NotImplementedException)
            {
                // Mono has no WMI: no adapter is read, so no hardware identifier is found below.
            }
            certificates.AddRange(disablesMac);
            //convert
            List<string> certificates2 = new List<string>();
            using (SHA1Managed sha1 = new SHA1Managed())
            {
                foreach (string cer in certificates.Distinct())
                {
                    int num = 0;
                    // Keeps only hexadecimal digit characters ('0'-'9', 'A'-'F', 'a'-'f'),
                    // converted to their values 0-15, so separators are dropped; num counts the
                    // digits kept.
                    byte[] array = Encoding.UTF8.GetBytes(cer);
                    byte[] array2 = new byte[array.Length];
                    for (int j = 0; j < array.Length; j++)
                    {
                        byte value = array[j];
                        if (value >= 0x30 && value <= 0x39)
                        {
                            array2[num++] = (byte)(value - 48);
                        }
                        if (value >= 65 && value <= 70)
                        {
                            array2[num++] = (byte)(value - 55);
                        }
                        if (value >= 97 && value <= 102)
                        {
                            array2[num++] = (byte)(value - 87);
                        }
                    }
                    if (num % 2 == 0)
                    {
                        array = new byte[num / 2];
                    }
                    else
                    {
                        array = new byte[num / 2 + 1];
                    }
                    // Packs two digits per byte with the first digit in the low nibble: digits
                    // "1A2B" become bytes 0xA1, 0xB2. An odd count leaves the last byte holding a
                    // single digit.
                    for (int j = 0; j < num; j++)
                    {
                        array[j / 2] |= (byte)(array2[j] << ((j % 2) << 2));
                    }
                    certificates2.Add(AuthorizeHelper.ByteToStr(array));
                }
            }
            if (certificates2.Count <= 0)
            {
                GenericLogger<TraceLogger>.RecordInfo("AuthorizeHelper.ReadCertificates:there is no hardware uniquely identify!");
            }
            return certificates2;
        }

        /// <summary>
        /// Parses a hex string into a non-negative BigInteger. An odd length gets a leading '0'.
        /// Digit pairs are taken from the front and stored from index lenth-1 downward, giving the
        /// little-endian order BigInteger expects, and the extra zero byte on top keeps the value
        /// positive: "FF" becomes [0xFF, 0x00], which is 255 rather than -1.
        /// </summary>
        private static BigInteger GetBigNum(String srcvalue)
        {
            if (srcvalue.Length % 2 != 0)
            {
                srcvalue = string.Format("0{0}", srcvalue);
            }

            Byte tmpValue = 0;
            Int32 nCount = 0;
            Int32 lenth = srcvalue.Length / 2; //BigInteger.cs class private function GetLength required
            Byte[] arrayValue = new Byte[lenth + 1];
            for (Int32 j = lenth - 1; lenth > nCount; ++nCount, --j)
            {
                tmpValue = Byte.Parse(srcvalue.Substring(nCount * 2, 2), System.Globalization.NumberStyles.HexNumber
                    , System.Globalization.CultureInfo.InvariantCulture);
                arrayValue[j] = tmpValue;
            }

            return new BigInteger(arrayValue);
        }
        /// <summary>
        /// Reads data as a big-endian unsigned number: leading zero bytes are skipped, the rest is
        /// reversed into little-endian order, and one zero byte is left on top so the sign stays
        /// positive. [0x00, 0x01, 0xFF] gives [0xFF, 0x01, 0x00], that is 0x01FF; all zeros gives
        /// 0.
        /// </summary>
        private static BigInteger GetBigNum(byte[] data)
        {
            Int32 i = 0;
            for (i = 0; i < data.Length; i++)
            {
                if (data[i] != 0)
                {
                    break;
                }
            }

            Int32 j = data.Length - i;
            Byte[] tmpValue = new Byte[j + 1];
            for (; i < data.Length; i++)
            {
                tmpValue[--j] = data[i];
            }

            return new BigInteger(tmpValue);
        }

        private static bool Decryte(BigInteger bigN, byte[] input, out String output)
        {
            if (input == null)
            {
                throw new ArgumentNullException("input");
            }

            output = string.Empty;
            if (input.Length != KeyLen)
            {
                GenericLogger<TraceLogger>.RecordInfo("Decryte:input.Lenght is not matched!");
                return false;
            }

            BigInteger ip00ValueBigInt = GetBigNum(input);
            BigInteger ipResult = BigInteger.ModPow(ip00ValueBigInt, BigE, bigN);
            byte[] ipResultBuff = ipResult.ToByteArray();
            if (ipResultBuff == null)
            {
                GenericLogger<TraceLogger>.RecordInfo("Decryte:ModPow result is null!");
                return false;
            }

            // ToByteArray is little-endian and may add a sign byte, so its result can be longer
            // than KeyLen; any byte past KeyLen must be zero, or the result is rejected.
            if (ipResultBuff.Length > KeyLen)// only HiByteValue high byte'0'
            {
                for (Int32 i = KeyLen; i < ipResultBuff.Length; i++)
                {
                    if (ipResultBuff[i] != 0)
                    {
                        GenericLogger<TraceLogger>.RecordInfo("Decryte:ModPow is overflow!");
                        return false;
                    }
                }
            }

            //Rearray bytes
            int copyLen = Math.Min(KeyLen, ipResultBuff.Length);
            // A shorter result is zero-filled at the top. Reversing turns the little-endian bytes
            // into a big-endian block of exactly KeyLen bytes, which restores the leading zero
            // bytes that DecodePading checks.
            byte[] currentArray = new byte[KeyLen];
            Array.Copy(ipResultBuff, currentArray, copyLen);
            Array.Reverse(currentArray, 0, KeyLen);

            byte[] plainval = DecodePading(currentArray);
            if (plainval == null)
            {
                GenericLogger<TraceLogger>.RecordInfo("Decryte:DecodePading is null!");
                return false;
            }

            output = UnicodeEncoding.UTF8.GetString(plainval);
            return true;
        }

        /// <summary>
        /// Remove pad field
        /// </summary>
        /// <param name="input"></param> 
        /// <returns></returns>
        private static byte[] DecodePading(byte[] input)
        {
            // Expects 0x00, then 0x02, then a run of nonzero padding bytes ending at a 0x00, and
            // returns every byte after that separator; any other layout gives null. For [00, 02,
            // AA, BB, 00, 41, 42] the separator is at index 4, and [41, 42] is returned. A
            // separator at the last index gives an empty array, and no separator before the last
            // index gives null.
            Int32 i = 0;
            Int32 j = input.Length - 1;

            if (input[i++] == 0x00 && input[i++] == 0x02)
            {
                while (input[i] != 0x00)
                {
                    if (i >= j)
                    {
                        return null;
                    }

                    ++i;
                }
                ++i;
            }
            else
            {
                return null;
            }

            Int32 len = j - i + 1;
            byte[] valueBuf = new byte[len];
            Array.Copy(input, i, valueBuf, 0, len);

            return valueBuf;
        }

        /// <summary>
        /// Writes the bytes as dash-separated five-digit decimal groups, each group a little-endian
        /// UInt16 made from two bytes; with an odd length the first byte forms a group on its own.
        /// Bytes 0xA1, 0xB2 give "45729", and three bytes give the first byte followed by bytes 1
        /// and 2.
        /// </summary>
        private static string ByteToStr(byte[] bytes) 
        {
            StringBuilder result = new StringBuilder();
	        int num = bytes.Length / 2;
	        int x = 0;
	        if(bytes.Length % 2 == 0)
            {
		        result.Append((BitConverter.ToUInt16(bytes, 0)).ToString("D5"));
	        } 
            else 
            {
		        x = -1;
		        num++;
		        result.Append(((UInt16)bytes[0]).ToString("D5"));
	        }
	        for(int i=1;i<num;i++)
            {
                result.AppendFormat("-{0}", (BitConverter.ToUInt16(bytes, i*2+x)).ToString("D5"));
	        }
	        return result.ToString();
        }
        #endregion

        #region Constant Member
        /// <summary>
        /// Modulus that Decryte passes to ModPow, parsed once through GetBigNum(string) before the
        /// class is first used; BigE below is the exponent.
        /// </summary>
        static readonly BigInteger BigN = GetBigNum("E2A76050454876C5B6CC6BCA6A3F1A138FF34DF88396" +
                                                        "51673C138924E514376C76D2BF5806FA06E613BFD7" +
                                                        "FD8B7513DA6FC0FFAB1EF0C4A8EC81A0E9D6C048EE" +
                                                        "17639DCED827BBACF5B0BF159F99B24A8E43208D40" +
                                                        "C8285D72D3A752D194F7FADEC03545F374DBECF973" +
                                                        "E8D8F02077878B9F324561100EA17E7E5B4414A7B3" +
                                                        "F81600F31B1A41E651F4D8F0290C80CCD1C8864607" +
                                                        "B86003C1CC8CA473974F88D0727F166F76CFF107D6" +
                                                        "77DEE92AE8B438D9B055E00D0C0917CE73EB13D491" +
                                                        "69C56991C11A48C0CAFADC07D91F0B3E72C3B98194" +
                                                        "0DF6C2B62DD06B36C1C396070A2CDF75ECE52C11E2" +
                                                        "A69858EA427BE33DF7EE6155F0292FB0A06A637B4C" +
                                                        "CEB51D");
        static readonly BigInteger BigE = GetBigNum("010001");
        #endregion
    }
}
