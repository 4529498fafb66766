/*
 * Changes only the scatter block format. A block now holds the buffer first, then the dimensions,
 * the multiple type, four single-byte bounds, and a list of length-prefixed grid arrays. The
 * counted lists from version 3 reach this format through the virtual block methods. After a read
 * only the RbcSct upgrade runs.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Quavito.Hematology.CommonTypes;

namespace Quavito.Hematology.Repositories
{
    class PicDataOptV4 : PicDataOptV3
    {
        protected override void OnReadGraphEnd(GraphData graph)
        {
            UpgradeGraphForRbcSct(graph);
        }

        protected override int WriteScatterData(Stream stream, int pos, Scattergram sgram)
        {
            // Only a null scattergram gets the 4-byte marker. Unlike version 3, a scattergram
            // without dimensions is still written in full.
            if (null == sgram)
            {
                const int totalbyte = sizeof (int);
                return WriteIntData(stream, pos, totalbyte);
            }




            var buf = sgram.GetBufData();
            buf = buf == null ? new byte[] {} : buf;
            var dims = sgram.Dimensions;
            var grids = sgram.Grid;


            int gridTotalByte = grids.Select(i => i.Length).Sum();
            // The total is 8 + buffer + 4 + 8 per dimension + 4 for the type + 4 bound bytes + 4 +
            // 4 per grid + the grid bytes. A 100-byte buffer, 2 dimensions and 2 grids of 10 bytes
            // give 8+100+4+16+4+4+4+8+20 = 168. Readers only compare it against 4.
            int totalbyte2 = 8 + buf.Length + 4 + dims.Count * 8 + 4 + 4 * 1 + 4 + grids.Count*4 + gridTotalByte;
            pos = WriteIntData(stream, pos, totalbyte2);
            pos = WriteIntData(stream, pos, buf.Length);
            pos = WriteByteArray(stream, pos, buf);
            pos = WriteIntData(stream, pos, dims.Count);
            foreach (var dim in dims)
            {
                pos = WriteIntData(stream, pos, (int) dim.Type);
                pos = WriteIntData(stream, pos, dim.Value);
            }
            pos = WriteIntData(stream, pos, (int) sgram.Multiple);
            // Each bound takes one byte, which is the 4*1 in the total.
            pos = WriteByte(stream, pos, sgram.Left);
            pos = WriteByte(stream, pos, sgram.Right);
            pos = WriteByte(stream, pos, sgram.Top);
            pos = WriteByte(stream, pos, sgram.Bottom);
            pos = WriteIntData(stream, pos, grids.Count);
            foreach (var grid in grids)
            {
                pos = WriteIntData(stream, pos, grid.Length);
                pos = WriteByteArray(stream,pos, grid);
            }


            return pos;
        }

        protected override Scattergram ReadScatterData(Stream stream, ref int pos)
        {
            int totalbyte = ReadIntData(stream, ref pos);
            if (totalbyte <= sizeof(int))
            {
                return null;
            }

            int len = ReadIntData(stream, ref pos);
            EnsureAvailable(stream, pos, len, 1);
            // Reads the buffer first, matching the new write order.
            var buf = ReadByteArray(stream, len, ref pos);

            int count = ReadIntData(stream, ref pos);
            EnsureAvailable(stream, pos, count, sizeof(int) * 2);
            var dims = new List<ScatterDimension>();
            for (int i = 0; i < count; ++i)
            {
                DimensionType type = (DimensionType) ReadIntData(stream, ref pos);
                int val = ReadIntData(stream, ref pos);
                dims.Add(new ScatterDimension(type, val));
            }

            var multipleType = (MultipleType) ReadIntData(stream, ref pos);

            var left = ReadByte(stream, ref pos);
            var right = ReadByte(stream, ref pos);
            var top = ReadByte(stream, ref pos);
            var bottom = ReadByte(stream, ref pos);


            int gridCount = ReadIntData(stream, ref pos);
            // Every grid has at least its 4-byte length, so gridCount grids need gridCount * 4
            // bytes left.
            EnsureAvailable(stream, pos, gridCount, sizeof(int));
            var grids = new List<byte[]>();
            for (int i = 0; i < gridCount; ++i)
            {
                var gridLen = ReadIntData(stream, ref pos);
                // Checks each grid's stored length against the bytes left before reading it.
                EnsureAvailable(stream, pos, gridLen, 1);
                var grid = ReadByteArray(stream, gridLen, ref pos);
                grids.Add(grid);
            }

            var result = new Scattergram(dims, buf, multipleType, left,
                right, top, bottom, grids,
                false, 0);
            return result;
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
