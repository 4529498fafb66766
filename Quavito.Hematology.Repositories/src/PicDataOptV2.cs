/*
 * Adds a block of scatter hidden flags after the version-1 graph layout. Write and Read call the
 * base first and then handle this block, so the base's offset leads straight into it. A null flag
 * array is stored as a 4-byte total and reads back as null.
 */
using System.IO;
using Quavito.Hematology.CommonTypes;

namespace Quavito.Hematology.Repositories
{
    class PicDataOptV2 : PicDataOptV1
    {
        public override int Write(GraphData graph, Stream stream, int pos, int ver)
        {
            pos = base.Write(graph, stream,pos,ver);

            pos = WriteScatterHiddenFlags(stream, pos, graph.ScatterHiddenFlags);

            return pos;
        }

        protected override void Read(GraphData graph, Stream stream, ref int pos)
        {
            base.Read(graph, stream, ref pos);

            // This must run after base.Read, because the flags block sits right behind the Ret
            // scattergram.
            graph.ScatterHiddenFlags = ReadScatterHiddenFlags(stream, ref pos);
        }
        protected override void OnReadGraphEnd(GraphData graph)
        {
            UpgradGraphForPlto(graph);
            UpgradeGraphForRbcSct(graph);
        }

        protected virtual int WriteScatterHiddenFlags(Stream stream, int pos, byte[] data)
        {
            int totalbyte = 0;
            if (data == null)
            {
                totalbyte = sizeof(int);
                return WriteIntData(stream, pos, totalbyte);
            }
            var len = data.Length;
            // The total counts its own int, the length int and the bytes: three flag bytes give 4
            // + 4 + 3 = 11.
            totalbyte = sizeof(int) * 2 + len;
            pos = WriteIntData(stream, pos, totalbyte);
            pos = WriteIntData(stream, pos, len);
            stream.Write(data, 0, len);
            pos += len;
            return pos;
        }

        protected virtual byte[] ReadScatterHiddenFlags(Stream stream, ref int pos)
        {
            int totalbyte = ReadIntData(stream, ref pos);
            // 8 is the smallest total with a length field, so the 4-byte null marker returns null
            // here.
            if (totalbyte >= sizeof(int) * 2)
            {
                int len = ReadIntData(stream, ref pos);
                // Rejects a stored length that runs past the end of the stream before any buffer
                // is allocated.
                EnsureAvailable(stream, pos, len, 1);
                byte[] data = new byte[len];
                stream.Seek(pos, SeekOrigin.Begin);
                stream.Read(data, 0, len);
                pos = pos + len;
                return data;
            }
            return null;
        }

        private static void EnsureAvailable(Stream stream, int pos, int count, int itemSize)
        {
            if (count > 0 && (long)count * itemSize > stream.Length - pos)
            {
                throw new InvalidDataException("Graph data length exceeds the stored data.");
            }
        }

    }

}
