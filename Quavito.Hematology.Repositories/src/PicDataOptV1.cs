/*
 * Reads and writes the graph part of a record: three histograms and four scattergrams in fixed
 * slots, stored after whatever the base PicDataOpt writes. Every write helper takes the current
 * byte offset and returns the offset just past what it wrote. Every read helper advances the
 * offset through a ref parameter, so the helpers chain in call order. Each graph is stored as a
 * block that starts with a total-byte int; a 4-byte block marks a missing graph and reads back as
 * null. After a read, OnReadGraphEnd applies the base class's two upgrade steps.
 */
using System;
using System.IO;
using Quavito.Hematology.CommonTypes;


namespace Quavito.Hematology.Repositories
{
    class PicDataOptV1 : PicDataOpt
    {
        /// <summary>
        /// After the base section this writes a version int, six more ints, then the RBC, PLT and
        /// WBC histograms and the Baso, Diff, Nrbc and Ret scattergrams; Read expects exactly this
        /// order.
        /// </summary>
        public override int Write(CommonTypes.GraphData graph, Stream stream, int pos, int ver)
        {
            pos = base.Write(graph, stream,pos,ver);

            int len = 0; int unknown = 0;
            // The header is seven ints (28 bytes), which is what Read skips. The six ints after
            // the version are always zero here.
            pos = WriteIntData(stream, pos, ver);

            pos = WriteIntData(stream, pos, len);
            pos = WriteIntData(stream, pos, unknown);
            pos = WriteIntData(stream, pos, len);
            pos = WriteIntData(stream, pos, len);
            pos = WriteIntData(stream, pos, len);
            pos = WriteIntData(stream, pos, len);

            pos = WriteHistogramData(stream, pos, graph.RbcHist);
            pos = WriteHistogramData(stream, pos, graph.PltHist);
            pos = WriteHistogramData(stream, pos, graph.WbcHist);
            pos = WriteScatterData(stream, pos, graph.BasoScatter);
            pos = WriteScatterData(stream, pos, graph.DiffScatter);
            pos = WriteScatterData(stream, pos, graph.NrbcScatter);

            pos = WriteScatterData(stream, pos, graph.RetScatter);
            return pos;
        }

        protected override void Read(CommonTypes.GraphData graph, Stream stream, ref int pos)
        {
            base.Read(graph, stream, ref pos);

            // Skips the seven-int header without checking the version or the zero fields.
            pos = pos + 7 * 4;

            graph.RbcHist = ReadHistogramData(stream, ref pos);
            graph.PltHist = ReadHistogramData(stream, ref pos);
            graph.WbcHist = ReadHistogramData(stream, ref pos);
            graph.BasoScatter = ReadScatterData(stream, ref pos);
            graph.DiffScatter = ReadScatterData(stream, ref pos);
            graph.NrbcScatter = ReadScatterData(stream, ref pos);
            graph.RetScatter = ReadScatterData(stream, ref pos);
        }

        /// <summary>
        /// Runs both upgrade steps from the base class once every graph field has been filled.
        /// </summary>
        protected override void OnReadGraphEnd(GraphData graph)
        {
            UpgradGraphForPlto(graph);
            UpgradeGraphForRbcSct(graph);
        }

        protected virtual int WriteScatterData(Stream stream, int pos, Scattergram sgram)
        {
            if (sgram != null)
            {
                var buf = sgram.GetBufData();
                buf = buf == null ? new byte[] { } : buf;
                int len = buf.Length;
                // The total counts its own int, four dimension ints, the length int and the
                // buffer: a 100-byte buffer gives 4*4 + 2*4 + 100 = 124.
                int totalbyte = sizeof(Int32) * 4 + sizeof(Int32) * 2 + len;
                pos = WriteIntData(stream, pos, totalbyte);
                pos = WriteIntData(stream, pos, sgram.GetDimensionValue(DimensionType.Fsc));
                pos = WriteIntData(stream, pos, sgram.GetDimensionValue(DimensionType.Ssc));
                pos = WriteIntData(stream, pos, sgram.GetDimensionValue(DimensionType.Fl));
                pos = WriteIntData(stream, pos, sgram.GetDimensionValue(DimensionType.FscLog));
                pos = WriteIntData(stream, pos, len);
                stream.Write(buf, 0, buf.Length);
                pos += buf.Length;
            }
            else
            {
                // A lone total of 4 marks a null scattergram. The reader sees that it is below 24
                // and returns null without consuming anything more.
                int totalbyte = sizeof(Int32);
                pos = WriteIntData(stream, pos, totalbyte);
            }

            return pos;
        }

        protected virtual Scattergram ReadScatterData(Stream stream, ref int pos)
        {
            Scattergram result = null;
            int totalbyte = ReadIntData(stream, ref pos);
            // 24 is the smallest total of a present block, so the 4-byte null marker fails this
            // test.
            if (totalbyte >= sizeof(Int32) * 6)
            {
                int x = ReadIntData(stream, ref pos);
                int z = ReadIntData(stream, ref pos);
                int y = ReadIntData(stream, ref pos);
                int w = ReadIntData(stream, ref pos);
                Int32 len = ReadIntData(stream, ref pos);
                // Throws InvalidDataException before allocating if the stored length runs past the
                // end of the stream.
                EnsureAvailable(stream, pos, len, 1);
                byte[] buf = new byte[len];
                // Seeks to the tracked offset, because pos rather than the stream's own position
                // decides where the bytes are read from.
                stream.Seek(pos, SeekOrigin.Begin);
                stream.Read(buf, 0, len);
                // The four dimension values go to CreateDefaultDimension in the order they were
                // stored: Fsc, Ssc, Fl, FscLog.
                var dims = Scattergram.CreateDefaultDimension(x, z, y, w);
                result = new Scattergram(dims, buf, default(MultipleType), 0,
                    0, 0, 0, new System.Collections.Generic.List<byte[]>(),
                    false, 0);
                pos = pos + len;
            }
            return result;

        }

        protected virtual int WriteHistogramData(Stream stream, int pos, Histogram hgram)
        {
            if (hgram != null)
            {
                var data = hgram.GetData();
                data = data ?? new byte[] { };
                // The stored total is 28 plus the data length, so 256 data bytes give 284. Readers
                // only compare it against 28 to tell a present block from the 4-byte null marker.
                int totalbyte = sizeof(Int32) * 7 + data.Length;
                pos = WriteIntData(stream, pos, totalbyte);
                pos = WriteIntData(stream, pos, hgram.Total);
                pos = WriteIntData(stream, pos, hgram.UnitaryHeight);
                pos = WriteIntData(stream, pos, hgram.HistLen);
                pos = WriteIntData(stream, pos, hgram.Left);
                pos = WriteIntData(stream, pos, hgram.Right);
                pos = WriteIntData(stream, pos, hgram.MaxXCoord);
                pos = WriteIntData(stream, pos, data.Length);
                stream.Write(data, 0, data.Length);
                pos += data.Length;
            }
            else
            {
                int totalbyte = sizeof(Int32);
                pos = WriteIntData(stream, pos, totalbyte);
            }
            return pos;
        }

        protected virtual Histogram ReadHistogramData(Stream stream, ref int pos)
        {
            Histogram result = null;
            int totalbyte = ReadIntData(stream, ref pos);
            // Passes for any total of at least 28. A null histogram's total of 4 fails, so nothing
            // after it is read.
            if (totalbyte - sizeof(Int32) * 7 >= 0)
            {
                int total = ReadIntData(stream, ref pos);
                int unitaryHeight = ReadIntData(stream, ref pos);
                int histLen = ReadIntData(stream, ref pos);
                int left = ReadIntData(stream, ref pos);
                int right = ReadIntData(stream, ref pos);
                int maxXcord = ReadIntData(stream, ref pos);
                Int32 len = ReadIntData(stream, ref pos);
                EnsureAvailable(stream, pos, len, 1);
                byte[] realData = new byte[len];
                stream.Seek(pos, SeekOrigin.Begin);
                stream.Read(realData, 0, len);
                // The stream holds total, unitary height and histogram length in that order, but
                // the constructor takes total, histogram length, unitary height, so the named
                // locals carry the match.
                result = new Histogram(total, histLen, unitaryHeight, left, right, realData, maxXcord, false);
                pos = pos + len;
            }
            return result;
        }

        /// <summary>
        /// Throws when count items of itemSize bytes do not fit between pos and the end of the
        /// stream. The product is taken as a long so a large count cannot wrap around: count 1000
        /// with itemSize 8 needs 8000 bytes left. A count of zero or less passes unchecked.
        /// </summary>
        private static void EnsureAvailable(Stream stream, int pos, int count, int itemSize)
        {
            if (count > 0 && (long)count * itemSize > stream.Length - pos)
            {
                throw new InvalidDataException("Graph data length exceeds the stored data.");
            }
        }

    }

}
