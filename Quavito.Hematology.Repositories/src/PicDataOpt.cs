using System;
using System.IO;
using System.Linq;
using System.Net;
using Quavito.Hematology.CommonTypes;

namespace Quavito.Hematology.Repositories
{
    /// <summary>
    /// 转换不同平台的图形数据与二进制之间的转换
    /// </summary>
    class PicDataOpt
    {
        /// <summary>
        /// Version numbers of the stored graph data layout; the number leads each stream.
        /// </summary>
        internal static class PicHisDataStream
        {
            public const int V1 = 1;
            public const int V2 = 2;
            public const int V3 = 3;
            public const int V4 = 4;
            public const int V5 = 5;
            public const int V6 = 6;
            public const int V7 = 7;
        }

        /// <summary>
        /// int 类型转换为byte数组
        /// </summary>
        /// <param name="data">数据</param>
        /// <returns>byte数组</returns>
        internal static byte[] IntToBytes(int data)
        {
            // Network order is big-endian, so the value 1 becomes the bytes 00 00 00 01 on any
            // host.
            int hostData = IPAddress.HostToNetworkOrder(data);
            byte[] by = BitConverter.GetBytes(hostData);
            return by;
        }

        /// <summary>
        /// byte数组转换为int类型
        /// </summary>
        /// <param name="bytes">byte数组</param>
        /// <returns>int值</returns>
        internal static int BytesToInt(byte[] bytes)
        {
            // Reads the first 4 bytes, so the array must hold at least 4.
            int i = BitConverter.ToInt32(bytes, 0);
            return IPAddress.NetworkToHostOrder(i);
        }

        /// <summary>
        /// 读取整形4字节数据
        /// </summary>
        /// <param name="stream"></param>
        /// <param name="pos"></param>
        /// <returns></returns>
        public static int ReadIntData(Stream stream, ref int pos)
        {
            byte[] buf = new byte[4];
            stream.Seek(pos, SeekOrigin.Begin);
            // The count returned by Read is not checked. Near the end of the stream the missing
            // bytes stay zero, yet pos still advances by 4.
            stream.Read(buf, 0, 4);
            pos = pos + 4;
            return BytesToInt(buf);
        }

        /// <summary>
        /// 写入int数据
        /// </summary>
        /// <param name="stream"></param>
        /// <param name="pos"></param>
        /// <param name="data"></param>
        /// <returns></returns>
        public static int WriteIntData(Stream stream, int pos, int data)
        {
            byte[] buf = IntToBytes(data);
            // Writes happen at the stream's current position, not at pos. pos is only the caller's
            // running offset, and the caller must keep it in step with the stream.
            stream.Write(buf, 0, 4);
            pos += 4;
            return pos;
        }

        /// <summary>
        /// 读取float数据
        /// </summary>
        /// <param name="stream"></param>
        /// <param name="pos"></param>
        /// <returns></returns>
        public static float ReadFloatData(Stream stream, ref int pos)
        {
            byte[] buf = new byte[4];
            stream.Seek(pos, SeekOrigin.Begin);
            stream.Read(buf, 0, 4);
            pos = pos + 4;
            // Reversing turns the stored big-endian bytes into the little-endian order
            // BitConverter uses on a little-endian host.
            return BitConverter.ToSingle(Enumerable.Reverse(buf).ToArray(), 0);
        }

        /// <summary>
        /// 写入float数据
        /// </summary>
        /// <param name="stream"></param>
        /// <param name="pos"></param>
        /// <param name="data"></param>
        /// <returns></returns>
        public static int WriteFloatData(Stream stream, int pos, float data)
        {
            byte[] buf = Enumerable.Reverse(BitConverter.GetBytes(data)).ToArray();
            stream.Write(buf, 0, 4);
            pos += 4;
            return pos;
        }

        /// <summary>
        /// 写入字节数组
        /// </summary>
        /// <param name="stream"></param>
        /// <param name="pos"></param>
        /// <param name="buffer"></param>
        /// <returns></returns>
        public static int WriteByteArray(Stream stream, int pos, byte[] buffer)
        {
            int count = buffer.Length;
            stream.Write(buffer, 0, count);
            pos += count;
            return pos;
        }

        /// <summary>
        /// 读一定长的字节数组
        /// </summary>
        /// <param name="stream"></param>
        /// <param name="length"></param>
        /// <param name="pos"></param>
        /// <returns></returns>
        public static byte[] ReadByteArray(Stream stream, int length, ref int pos)
        {
            // A non-positive length or a negative pos returns an empty array and leaves pos
            // unchanged.
            if (length <= 0 || pos < 0)
            {
                return new byte[0];
            }
            int remain = (int)stream.Length - pos;
            // Clips the read to what remains. Example: with a stream length of 10, pos 6 and
            // length 8, the call returns 4 bytes and pos becomes 10.
            length = length >= remain ? remain : length;
            byte[] buf = new byte[length];            
            stream.Seek(pos, SeekOrigin.Begin);
            stream.Read(buf, 0, buf.Length);
            pos = pos + buf.Length;
            return buf;
        }

        /// <summary>
        /// 写入byte
        /// </summary>
        /// <param name="stream"></param>
        /// <param name="pos"></param>
        /// <param name="data"></param>
        /// <returns></returns>
        public static int WriteByte(Stream stream, int pos, byte data)
        {
            stream.WriteByte(data);
            pos++;
            return pos;
        }

        /// <summary>
        /// 读取byte
        /// </summary>
        /// <param name="stream"></param>
        /// <param name="pos"></param>
        /// <returns></returns>
        public static byte ReadByte(Stream stream, ref int pos)
        {
            stream.Seek(pos, SeekOrigin.Begin);
            // At end of stream, ReadByte returns -1, which the cast turns into 255.
            byte result = (byte)stream.ReadByte();
            pos = pos + 1;
            return result;
        }

        /// <summary>
        /// 写入图形数据
        /// </summary>
        /// <param name="graph"></param>
        /// <param name="stream"></param>
        /// <param name="pos"></param>
        /// <param name="ver"></param>
        /// <returns></returns>
        public virtual int Write(GraphData graph, Stream stream, int pos, int ver)
        {
            // The base format writes nothing and returns pos unchanged.
            return pos;
        }

        /// <summary>
        /// 从流中读取图形数据
        /// </summary>
        /// <param name="stream"></param>
        /// <returns></returns>
        public GraphData Read(Stream stream)
        {
            // Reading always starts at offset 0 of the stream.
            int pos = 0;
            var graph = new GraphData();
            Read(graph, stream, ref pos);
            // The base OnReadGraphEnd throws, so this method only completes in a subclass that
            // overrides it.
            OnReadGraphEnd(graph);
            return graph;
        }

        /// <summary>
        /// 读取图形数据内容
        /// </summary>
        /// <param name="graph"></param>
        /// <param name="stream"></param>
        /// <param name="pos"></param>
        protected virtual void Read(GraphData graph, Stream stream, ref int pos)
        {
        }

        /// <summary>
        /// 图形数据读取完成后的处理
        /// </summary>
        /// <param name="graph"></param>
        protected virtual void OnReadGraphEnd(GraphData graph)
        {
            throw new InvalidOperationException("Must be implemented by subclass 。");
        }

        /// <summary>
        /// 生成PLT-O散点图
        /// </summary>
        /// <param name="graph"></param>
        protected void UpgradGraphForPlto(GraphData graph)
        {
            // A null graph is ignored.
            if (graph != null)
            {
                graph.GeneratePltOScatter();
            }
        }

        /// <summary>
        /// 生成RBC散点图
        /// </summary>
        /// <param name="graph"></param>
        protected void UpgradeGraphForRbcSct(GraphData graph)
        {
            if (null != graph)
            {
                graph.GenerateRbcScatter();
            }
        }
    }
}
