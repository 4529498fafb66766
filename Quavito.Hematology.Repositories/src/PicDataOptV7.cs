/*
 * Reads and writes the version 7 layout of stored histogram and scattergram data, and picks the
 * reader class that matches a stream's version number. The V7 class builds on its V6 base: each
 * histogram write adds an int flag after the base record, and each scattergram write adds that
 * flag plus an instrument type. Reads take the version from the stream header and read those extra
 * ints only for V7 or later, so older layouts still parse and get default values. The factory
 * reads the leading int of a stream and maps it to one of seven classes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Quavito.Hematology.CommonTypes;
using Quavito.Hematology.CoreDomains;
using Quavito.Hematology.CustomControls;

namespace Quavito.Hematology.Repositories
{
    internal class PicDataOptV7 : PicDataOptV6
    {
        /// <summary>
        /// 写直方图数据
        /// </summary>
        protected override int WriteHistogramData(System.IO.Stream stream, int pos, Histogram hgram)
        {
            // A null histogram is written as the single int 4 in place of a record, with no base
            // data and no flag after it.
            if (hgram != null)
            {
                pos = base.WriteHistogramData(stream, pos, hgram);
                // The flag is stored as an int, 1 when IsBmp is set and 0 otherwise, and readers
                // treat only 1 as true.
                pos = WriteIntData(stream, pos, hgram.IsBmp ? 1 : 0);
            }
            else
            {
                int len = 4;
                pos = WriteIntData(stream, pos, len);
            }

            return pos;
        }

        /// <summary>
        /// 读直方图数据
        /// </summary>
        public virtual void ReadHistogramData(GraphData graph, System.IO.Stream stream, ref int pos, int ver = PicHisDataStream.V6)
        {
            // The section starts with an entry count; a count of zero or less leaves the graph
            // untouched and reads nothing more.
            int count = ReadIntData(stream, ref pos);
            if (count >= 1)
            {
                for (int i = 0; i < count; i++)
                {
                    // Each entry is a type int followed by a histogram record, and pos moves
                    // through both, so entries must be read in stream order.
                    KeyValuePair<GraphDataType, Histogram> key = this.ReadHistoData(stream, ref pos, ver);
                    graph.SetHistogram(key.Key, key.Value);
                }
            }
        }

        protected virtual Histogram ReadHistogramData(System.IO.Stream stream, ref int pos, int ver = PicHisDataStream.V6)
        {
            Histogram hgram = base.ReadHistogramData(stream, ref pos);
            bool isbmp = false;
            // Streams older than V7 have no flag at this point, so IsBmp falls back to false and
            // pos is not moved.
            if (ver >= PicDataOpt.PicHisDataStream.V7)
            {
                isbmp = ReadIntData(stream, ref pos) == 1;
            }

            hgram.IsBmp = isbmp;
            return hgram;
        }

        public virtual KeyValuePair<GraphDataType, Histogram> ReadHistoData(System.IO.Stream stream, ref int pos, int ver = PicHisDataStream.V6)
        {
            GraphDataType type = (GraphDataType)ReadIntData(stream, ref pos);
            // Passes ver on so the V7-only flag is read or skipped to match the stream.
            Histogram hgram = this.ReadHistogramData(stream, ref pos, ver);
            return new KeyValuePair<GraphDataType, Histogram>(type, hgram);
        }

        /// <summary>
        ///  读散点图数据
        /// </summary>
        public virtual void ReadScatterData(GraphData graph, System.IO.Stream stream, ref int pos, int ver = PicHisDataStream.V6)
        {
            int count = ReadIntData(stream, ref pos);
            if (count >= 1)
            {
                for (int i = 0; i < count; i++)
                {
                    KeyValuePair<GraphDataType, Scattergram> key = this.ReadScattergramData(stream, ref pos, ver);
                    graph.SetScatergram(key.Key, key.Value);
                }
            }
        }

        protected override void Read(GraphData graph, System.IO.Stream stream, ref int pos)
        {
            // The version int comes first and the next six ints are skipped unread (6 × 4 = 24
            // bytes). Histograms, scattergrams and the hidden flags then follow in that fixed
            // order, which must match the writer.
            int ver = ReadIntData(stream, ref pos);
            pos += sizeof(int) * 6;
            this.ReadHistogramData(graph, stream, ref pos, ver);
            this.ReadScatterData(graph, stream, ref pos, ver);
            graph.ScatterHiddenFlags = base.ReadScatterHiddenFlags(stream, ref pos);
        }

        public  override int WriteHistogramData(System.IO.Stream stream, int pos, GraphDataType histoType, Histogram histogram)
        {
            // Writes the type int ahead of the record, mirroring ReadHistoData, which reads the
            // type first.
            pos = WriteIntData(stream, pos, (int)histoType);
            return this.WriteHistogramData(stream, pos, histogram);
        }

        public virtual KeyValuePair<GraphDataType, Scattergram> ReadScattergramData(System.IO.Stream stream, ref int pos, int ver = PicHisDataStream.V6)
        {
            GraphDataType type = (GraphDataType)ReadIntData(stream, ref pos);
            Scattergram hgram = this.ReadScatterData(stream, ref pos, ver);
            return new KeyValuePair<GraphDataType, Scattergram>(type, hgram);
        }

        protected override int WriteScatterData(System.IO.Stream stream, int pos, Scattergram sgram)
        {
            if (null == sgram)
            {
                // As with histograms, a null scattergram is written as the single int 4.
                int len = 4;
                return WriteIntData(stream, pos, len);
            }

            pos = base.WriteScatterData(stream, pos, sgram);
            // Two ints follow the base record, first the flag (1 or 0) and then the instrument
            // type; the reader takes them in the same order.
            pos = WriteIntData(stream, pos, sgram.IsBmp ? 1 : 0);
            pos = WriteIntData(stream, pos, (int)sgram.InstrumentType);
            return pos;
        }

        protected virtual Scattergram ReadScatterData(System.IO.Stream stream, ref int pos, int ver = PicHisDataStream.V6)
        {
            Scattergram sgram = base.ReadScatterData(stream, ref pos);
            // Extra fields are read only when the base returned a scattergram, so a null record
            // consumes no flag or type ints.
            if (null != sgram)
            {
                bool isbmp = false;
                if (ver >= PicDataOpt.PicHisDataStream.V7)
                {
                    isbmp = ReadIntData(stream, ref pos) == 1;
                }

                // For streams older than V7 the instrument type stays None and IsBmp stays false.
                InstrumentType instType = InstrumentType.None;
                if (ver >= PicDataOpt.PicHisDataStream.V7)
                {
                    instType = (InstrumentType)ReadIntData(stream, ref pos);
                }

                sgram.IsBmp = isbmp;
                sgram.InstrumentType = instType;
            }

            return sgram;
        }
    }

    internal class OptPicFactory
    {
        public static int GetCurVersion()
        {
            // Data is written as V7, the newest version the factory below can create a class for.
            return PicDataOpt.PicHisDataStream.V7;
        }

        public static PicDataOpt CreateOptPicData(System.IO.Stream stream)
        {
            if (stream == null)
            {
                throw new System.ArgumentNullException("stream");
            }

            int pos = 0;
            // The version is the first int of the stream, read from offset 0 through a local pos.
            int ver = PicDataOpt.ReadIntData(stream, ref pos);
            return CreateOptPicData(ver);
        }

        public static PicDataOpt CreateOptPicData(int ver)
        {
            PicDataOpt picOpt = null;
            switch (ver)
            {
                case PicDataOpt.PicHisDataStream.V1:
                    picOpt = new PicDataOptV1();
                    break;
                case PicDataOpt.PicHisDataStream.V2:
                    picOpt = new PicDataOptV2();
                    break;
                case PicDataOpt.PicHisDataStream.V3:
                    picOpt = new PicDataOptV3();
                    break;
                case PicDataOpt.PicHisDataStream.V4:
                    picOpt = new PicDataOptV4();
                    break;
                case PicDataOpt.PicHisDataStream.V5:
                    picOpt = new PicDataOptV5();
                    break;
                case PicDataOpt.PicHisDataStream.V6:
                    picOpt = new PicDataOptV6();
                    break;
                case PicDataOpt.PicHisDataStream.V7:
                    picOpt = new PicDataOptV7();
                    break;
                // Any number that matches none of the seven version constants throws instead of
                // returning null.
                default:
                    throw new System.InvalidOperationException("PicData Version Error!");
            }
            return picOpt;
        }
    }
}
