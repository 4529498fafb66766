/*
 * Replaces the fixed graph slots with counted lists of type-tagged graphs. Write does not call
 * base.Write: it writes its own seven-int header, then a histogram count with (type, histogram
 * block) pairs, then a scatter count with (type, scatter block) pairs, then the hidden-flags
 * block. Read mirrors this without calling base.Read. Histogram blocks keep the version-1 format.
 * Scatter blocks store a dimension count with type/value pairs instead of four fixed dimensions.
 * Per-entry scatter writes and reads go through the virtual block methods, so a subclass that
 * overrides them changes the scatter format inside these lists.
 */
using System.Collections.Generic;
using System.IO;
using Quavito.Hematology.CommonTypes;

namespace Quavito.Hematology.Repositories
{
    class PicDataOptV3 : PicDataOptV2
    {
        public override int Write(GraphData graph, Stream stream, int pos, int ver)
        {
            int len = 0; int unknown = 0;
            // Same seven-int header as version 1, so Read can skip a fixed 28 bytes.
            pos = WriteIntData(stream, pos, ver);

            pos = WriteIntData(stream, pos, len);
            pos = WriteIntData(stream, pos, unknown);
            pos = WriteIntData(stream, pos, len);
            pos = WriteIntData(stream, pos, len);
            pos = WriteIntData(stream, pos, len);
            pos = WriteIntData(stream, pos, len);

            // graphs
            pos = WriteHistogramData(graph, stream, pos);
            pos = WriteScatterData(graph, stream, pos);
            // Calls the version-2 flags writer directly through base, so an override in a subclass
            // is not used here.
            pos = base.WriteScatterHiddenFlags(stream, pos, graph.ScatterHiddenFlags);

            return pos;
        }

        #region Read And Write Histogram
        public virtual int WriteHistogramData(GraphData graph, Stream stream, int pos)
        {
            // A null Histos collection is written as a count of 0 and reads back as no histograms.
            var count = graph.Histos != null ? graph.Histos.Count : 0;
            pos = WriteIntData(stream, pos, count);
            if (count >= 1)
            {
                foreach (var kv in graph.Histos)
                {
                    pos = WriteHistogramData(stream, pos, kv.Key, kv.Value);
                }
            }
            return pos;
        }
        public virtual void ReadHistogramData(GraphData graph, Stream stream, ref int pos)
        {
            var count = ReadIntData(stream, ref pos);
            // Each entry needs at least a type int and a total int, so count 5 must leave at least
            // 40 bytes; a larger count throws.
            EnsureAvailable(stream, pos, count, sizeof(int) * 2);
            if (count >= 1)
            {
                for (int i = 0; i < count; ++i)
                {
                    var kv = ReadHistoData(stream, ref pos);
                    // The value can be null when the entry's block was only the 4-byte marker.
                    graph.SetHistogram(kv.Key, kv.Value);
                }
            }
        }

        /// <summary>
        /// Each entry is a type int followed by a version-1 histogram block.
        /// </summary>
        public virtual int WriteHistogramData(Stream stream, int pos, GraphDataType histoType, Histogram histogram)
        {
            // 1 type
            pos = WriteIntData(stream, pos, (int) histoType);
            // 2 histogram
            return base.WriteHistogramData(stream, pos, histogram);
        }
        public virtual KeyValuePair<GraphDataType, Histogram> ReadHistoData(Stream stream, ref int pos)
        {
            GraphDataType type = (GraphDataType) ReadIntData(stream, ref pos);
            // Calls the version-1 block reader, which returns null for a 4-byte block.
            var histogram = base.ReadHistogramData(stream, ref pos);
            return new KeyValuePair<GraphDataType, Histogram>(type, histogram);
        }
        #endregion

        #region Read and Write Scatter
        public virtual int WriteScatterData(GraphData graph, Stream stream, int pos)
        {
            var count = graph.Scatters != null ? graph.Scatters.Count : 0;
            pos = WriteIntData(stream, pos, count);
            if (count >= 1)
            {
                foreach (var kv in graph.Scatters)
                {
                    pos = WriteScatterData(stream, pos, kv.Key, kv.Value);
                }
            }

            return pos;
        }

        public virtual void ReadScatterData(GraphData graph, Stream stream, ref int pos)
        {
            var count = ReadIntData(stream, ref pos);
            // Checks the same 8-byte minimum per entry as the histogram list.
            EnsureAvailable(stream, pos, count, sizeof(int) * 2);
            if (count >= 1)
            {
                for (int i = 0; i < count; ++i)
                {
                    var kv = ReadScattergramData(stream, ref pos);
                    graph.SetScatergram(kv.Key, kv.Value);
                }
            }
        }

        public virtual int WriteScatterData(Stream stream, int pos, GraphDataType scatterType,
            Scattergram scattergram)
        {
            // 1 type
            pos = WriteIntData(stream, pos, (int) scatterType);
            // 2 Scattergram
            pos = WriteScatterData(stream, pos, scattergram);

            return pos;
        }
        #endregion

        protected override void Read(GraphData graph, Stream stream, ref int pos)
        {
            // Skips the seven-int header that Write puts first.
            pos = pos + 7 * 4;

            // Graph
            ReadHistogramData(graph, stream, ref pos);
            ReadScatterData(graph, stream, ref pos);
            // The flags block follows the scatter list, matching the write order.
            graph.ScatterHiddenFlags = ReadScatterHiddenFlags(stream, ref pos);
        }

        protected override void OnReadGraphEnd(GraphData graph)
        {
            UpgradGraphForPlto(graph);
            UpgradeGraphForRbcSct(graph);
        }

        protected override int WriteScatterData(Stream stream, int pos, Scattergram sgram)
        {
            // A scattergram with no dimensions is written as the 4-byte null marker, the same as a
            // null one.
            if (sgram == null || sgram.Dimensions == null || sgram.Dimensions.Count <= 0)
            {
                const int totalbyte = sizeof(int);
                return WriteIntData(stream, pos, totalbyte);
            }

            var buf = sgram.GetBufData();
            buf = buf == null ? new byte[] {} : buf;
            int len = buf.Length;
            int dimcount = sgram.Dimensions.Count;
            // The total counts its own int, the dimension count, 8 bytes per dimension, the length
            // int and the buffer: 3 dimensions and 100 bytes give 8 + 24 + 4 + 100 = 136.
            int totalbyte2 = sizeof (int)*2 + dimcount*(sizeof (int)*2) + sizeof (int) + len;

            pos = WriteIntData(stream, pos, totalbyte2);
            pos = WriteIntData(stream, pos, dimcount);
            foreach (var dim in sgram.Dimensions)
            {
                pos = WriteIntData(stream, pos, (int) dim.Type);
                pos = WriteIntData(stream, pos, dim.Value);
            }
            pos = WriteIntData(stream, pos, len);
            stream.Write(buf, 0, buf.Length);
            pos += buf.Length;

            return pos;
        }

        public virtual KeyValuePair<GraphDataType, Scattergram> ReadScattergramData(Stream stream,
            ref int pos)
        {
            GraphDataType type = (GraphDataType) ReadIntData(stream, ref pos);
            // Virtual call, so a subclass's block format is read here.
            var sgram = ReadScatterData(stream, ref pos);
            return new KeyValuePair<GraphDataType, Scattergram>(type, sgram);
        }

        protected override Scattergram ReadScatterData(Stream stream, ref int pos)
        {
            int totalbyte = ReadIntData(stream, ref pos);
            // Any total of 4 or less means no scattergram.
            if (totalbyte <= sizeof(int))
            {
                return null;
            }

            int count = ReadIntData(stream, ref pos);
            // Each dimension takes a type int and a value int, so count dimensions need count * 8
            // bytes left.
            EnsureAvailable(stream, pos, count, sizeof(int) * 2);
            if (count <= 0)
            {
                return null;
            }
            var dims = new List<ScatterDimension>();
            for (int i = 0; i < count; ++i)
            {
                DimensionType type = (DimensionType) ReadIntData(stream, ref pos);
                int val = ReadIntData(stream, ref pos);
                dims.Add(new ScatterDimension(type, val));
            }

            int len = ReadIntData(stream, ref pos);
            EnsureAvailable(stream, pos, len, 1);
            // A zero length yields a null buffer rather than an empty array.
            var buf = len >= 1 ? ReadByteArray(stream, len, ref pos) : null;

            var result = new Scattergram(dims, buf, default(MultipleType), 0,
                0, 0, 0, new List<byte[]>(),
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
