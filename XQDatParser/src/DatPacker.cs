/*
 * Packs and unpacks a binary container laid out as a 128-byte head that starts with a 4-byte
 * big-endian version, then the encrypted payload, then a 64-byte tail that starts with a 4-byte
 * big-endian checksum of that encrypted payload. The base class reads this layout and defers the
 * checksum and the encrypter to the packer for the version; version 1 is the only version with a
 * packer. DataConvertOperator converts ints to and from network byte order for the head and tail
 * fields.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;

namespace XQDatParser
{
    /// <summary>
    /// 通用版打包解包器，兼容所有机型
    /// </summary>
    public class CommonPackerBase
    {
        /// <summary>
        /// Head plus tail is 192 bytes, so a 1000-byte package carries an 808-byte payload.
        /// </summary>
        protected const int FileHeadLength = 128;
        protected const int FileTailLength = 64;

        /// <summary>
        /// Returns a new version-1 packer on each access.
        /// </summary>
        public static CommonPackerBase CreateLatestCommonParsePacker
        {
            get { return GetCommonParsePacker(1); }
        }

        /// <summary>
        /// The base class has no encrypter; its CheckStatDataSum returns false, so its UnPackBytes
        /// returns null before reaching Encrypter.
        /// </summary>
        public virtual EncrypterBase Encrypter { get { return null; } }

        public static CommonPackerBase GetCommonParsePacker(byte[] rawBytes)
        {
            if (null == rawBytes)
            {
                return null;
            }
            int nPackerVer = -1;
            using (MemoryStream ms = new MemoryStream(rawBytes))
            {
                // Only the first 4 bytes are read, as a big-endian int version.
                nPackerVer = ReadIntData(ms);
            }
            return GetCommonParsePacker(nPackerVer);
        }

        public virtual byte[] PackBytes(byte[] rawBytes)
        {
            return null;
        }

        public virtual byte[] UnPackBytes(byte[] rawBytes)
        {
            try
            {
                if (null == rawBytes)
                {
                    return null;
                }
                byte[] unpackedBytes = null;
                int actualExpectCheckSum = 0;
                using (MemoryStream ms = new MemoryStream(rawBytes))
                {
                    ReadIntData(ms);
                    // Input shorter than 192 bytes gives a negative length and is rejected.
                    int nDataLen = rawBytes.Length - FileHeadLength - FileTailLength;
                    if (nDataLen < 0)
                    {
                        return null;
                    }
                    unpackedBytes = new byte[nDataLen];
                    // The payload starts right after the 128-byte head, and the read leaves the
                    // stream at the tail, where the checksum is read next.
                    ms.Seek(FileHeadLength, SeekOrigin.Begin);
                    ms.Read(unpackedBytes, 0, nDataLen);
                    actualExpectCheckSum = ReadIntData(ms);
                }
                // The checksum covers the encrypted bytes, matching how PackBytes computes it, so
                // it is checked before decryption.
                if (false == CheckStatDataSum(unpackedBytes, actualExpectCheckSum))
                {
                    return null;//完整性校验失败！
                }
                bool isSuccess = false;
                byte[] decBytes = Encrypter.Decrypt(unpackedBytes, 0, unpackedBytes.Length, ref isSuccess);
                return !isSuccess ? null : decBytes;
            }
            catch (Exception ex)
            {
                Logging.RecordInfo(ex);
                if (ExceptionHelper.IsCritialException(ex))
                {
                    throw;
                }
                return null;
            }
        }

        public virtual bool CheckStatDataSum(byte[] unpackedBytes, int expectCheckSum)
        {
            return false;
        }

        public static CommonPackerBase GetCommonParsePacker(int packerVer)
        {
            switch (packerVer)
            {
                case 1:
                    // Version 1 is the only version with a packer; every other number gives null.
                    return new CommonPackerV1();
                default:
                    return null;
            }
        }

        /// <summary>
        /// Writes exactly 4 big-endian bytes; the value 1 is written as 00 00 00 01. A null stream
        /// writes nothing.
        /// </summary>
        public static void WriteIntData(Stream stream, int data)
        {
            if (null == stream)
            {
                return;
            }
            byte[] intDataBytes = DataConvertOperator.ToNetworkOrderBytes(data);
            stream.Write(intDataBytes, 0, 4);
        }

        /// <summary>
        /// Reads 4 bytes and converts them from big-endian.
        /// </summary>
        public static int ReadIntData(Stream stream)
        {
            byte[] intDataBytes = new byte[4];
            stream.Read(intDataBytes, 0, 4);
            return DataConvertOperator.NetworkOrderBytesToInt(intDataBytes);
        }
    }

    /// <summary>
    /// 通用版本打包解包器
    /// </summary>
    public class CommonPackerV1 : CommonPackerBase
    {
        /// <summary>
        /// A new SimpleEncrypter is built on each access.
        /// </summary>
        public override EncrypterBase Encrypter { get { return new SimpleEncrypter(); } }

        /// <summary>
        /// Output length is 128 + encrypted length + 64. A failed encryption or an exception gives
        /// null.
        /// </summary>
        public override byte[] PackBytes(byte[] rawBytes)
        {
            if (null == rawBytes)
            {
                return null;
            }
            try
            {
                bool isSuccess = false;
                byte[] encBytes = Encrypter.Encrypt(rawBytes, 0, rawBytes.Length, ref isSuccess);
                if (!isSuccess)
                {
                    return null;
                }

                byte[] packedBytes = null;
                using (MemoryStream ms = new MemoryStream())
                {
                    WritePackHeader(ms);

                    int nEncBytesCount = encBytes.Length;
                    ms.Write(encBytes, 0, nEncBytesCount);
                    // The checksum is taken over the encrypted bytes, not the plain JSON.
                    int nCheckSum = SimpleChecksumCalculator.CalcCheckSum(encBytes);
                    WritePackTail(ms, nCheckSum);
                    packedBytes = ms.ToArray();
                }
                return packedBytes;
            }
            catch (Exception ex)
            {
                Logging.RecordInfo(ex);
                if (ExceptionHelper.IsCritialException(ex))
                {
                    throw;
                }
                return null;
            }
        }

        public override bool CheckStatDataSum(byte[] unpackedBytes, int expectCheckSum)
        {
            if (null == unpackedBytes)
            {
                return false;
            }
            return expectCheckSum == SimpleChecksumCalculator.CalcCheckSum(unpackedBytes);
        }

        protected virtual void WritePackHeader(Stream stream)
        {
            int nVer = 1;
            CommonPackerBase.WriteIntData(stream, nVer);
            // Version 1 followed by 124 zero bytes fills the 128-byte head.
            byte[] filling = Enumerable.Repeat((byte)0, FileHeadLength - sizeof(Int32)).ToArray();
            stream.Write(filling, 0, filling.Length);
        }

        protected virtual void WritePackTail(Stream stream, int checkSum)
        {
            CommonPackerBase.WriteIntData(stream, checkSum);
            // The checksum followed by 60 zero bytes fills the 64-byte tail.
            byte[] tailBytes = Enumerable.Repeat((byte)0, FileTailLength - sizeof(Int32)).ToArray();
            stream.Write(tailBytes, 0, tailBytes.Length);
        }
    }

    /// <summary>
    /// 数据转换函数集
    /// </summary>
    public class DataConvertOperator
    {
        public static byte[] ToNetworkOrderBytes(int data)
        {
            // Swapping to network order and then taking bytes in host order yields big-endian
            // bytes on any machine.
            int netWordOrderData = IPAddress.HostToNetworkOrder(data);
            return BitConverter.GetBytes(netWordOrderData);
        }

        public static int NetworkOrderBytesToInt(byte[] bytes)
        {
            // Reads the first 4 bytes of the array and reverses the swap made by
            // ToNetworkOrderBytes.
            int hostOrderData = BitConverter.ToInt32(bytes, 0);
            return IPAddress.NetworkToHostOrder(hostOrderData);
        }
    }
}
