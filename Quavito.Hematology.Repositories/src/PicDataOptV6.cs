/*
 * Appends a chromatogram section after the inherited version-5 layout. Write and Read call the
 * base first, so the chromatogram starts where the scatter hidden flags end. The section is a
 * count int, then, for a present chromatogram, one block with a total-byte int, the axis maxima,
 * the wave and baseline float lists, the total area and the peak list. No upgrade step runs after
 * a read.
 */
using System.Collections.Generic;
using System.IO;
using Quavito.Hematology.CommonTypes;

namespace Quavito.Hematology.Repositories
{
    class PicDataOptV6 : PicDataOptV5
    {
        public override int Write(GraphData graph, Stream stream, int pos, int ver)
        {
            pos = base.Write(graph, stream, pos, ver);

            pos = WriteChromatogramData(graph, stream, pos);
            return pos;
        }

        protected override void Read(GraphData graph, Stream stream, ref int pos)
        {
            base.Read(graph, stream, ref pos);
            ReadChromatogramData(graph, stream, ref pos);
        }

        protected override void OnReadGraphEnd(GraphData graph)
        {
            return;
        }



        #region Read And Write Chromatogram
        public virtual int WriteChromatogramData(GraphData graph, Stream stream, int pos)
        {
            var data = graph.Chromato;
            // At most one chromatogram is stored, so the count is 1 or 0.
            var cnt = null != data ? 1 : 0;
            pos = WriteIntData(stream, pos, cnt);
            if (null != data)
            {
                // A peak is a type int plus five floats, 6 * 4 = 24 bytes.
                const int perPeakSize = sizeof (int)*6;
                // With 100 wave points, 100 baseline points and 2 peaks: 12 + (4 + 400) + (4 +
                // 400) + 4 + (4 + 48) = 876. With all lists empty the total is 28, the minimum the
                // reader accepts.
                int totalbyte = 3*sizeof (int) + (sizeof (int) + sizeof (float)*data.Wave.Count) +
                                (sizeof (int) + sizeof (float)*data.BaseLine.Count) + sizeof (float) +
                                (sizeof (int) + perPeakSize*data.Peaks.Count);
                pos = WriteIntData(stream, pos, totalbyte);
                pos = WriteIntData(stream, pos, data.MaxAxisX);
                pos = WriteIntData(stream, pos, data.MaxAxisY);
                pos = WriteIntData(stream, pos, data.Wave.Count);
                for (int i = 0; i < data.Wave.Count; ++i)
                {
                    pos = WriteFloatData(stream, pos, data.Wave[i]);
                }
                pos = WriteIntData(stream, pos, data.BaseLine.Count);
                for (int i = 0; i < data.BaseLine.Count; ++i)
                {
                    pos = WriteFloatData(stream, pos, data.BaseLine[i]);
                }
                pos = WriteFloatData(stream, pos, data.TotalArea);
                pos = WriteIntData(stream, pos, data.Peaks.Count);
                for (int i = 0; i < data.Peaks.Count; ++i)
                {
                    var peak = data.Peaks[i];
                    pos = WriteIntData(stream, pos, (int) peak.Type);
                    pos = WriteFloatData(stream, pos, peak.RTime);
                    pos = WriteFloatData(stream, pos, peak.Area);
                    pos = WriteFloatData(stream, pos, peak.AreaPercent);
                    pos = WriteFloatData(stream, pos, peak.StartTime);
                    pos = WriteFloatData(stream, pos, peak.EndTime);
                }
            }
            else
            {
                // With no chromatogram the writer emits count 0 followed by a total of 4.
                const int totalbyte = sizeof(int);
                pos = WriteIntData(stream, pos, totalbyte);
            }
            return pos;
        }

        public virtual void ReadChromatogramData(GraphData graph, Stream stream, ref int pos)
        {
            Chromatogram data = null;
            int cnt = ReadIntData(stream, ref pos);
            // Each counted block needs at least its 4-byte total.
            EnsureAvailable(stream, pos, cnt, sizeof(int));
            for (int q = 0; q < cnt; ++q)
            {
                int totalbyte = ReadIntData(stream, ref pos);
                // 28 is the total of a chromatogram whose lists are all empty, so anything smaller
                // skips the block body.
                if (totalbyte - sizeof (int)*7 >= 0)
                {
                    int maxX = ReadIntData(stream, ref pos);
                    int maxY = ReadIntData(stream, ref pos);
                    int waveCount = ReadIntData(stream, ref pos);
                    // Rejects a wave count whose floats would run past the end of the stream.
                    EnsureAvailable(stream, pos, waveCount, sizeof(float));
                    var wave = new List<float>();
                    for (int i = 0; i < waveCount; ++i)
                    {
                        wave.Add(ReadFloatData(stream, ref pos));
                    }
                    int baseLineCount = ReadIntData(stream, ref pos);
                    EnsureAvailable(stream, pos, baseLineCount, sizeof(float));
                    var baseLine = new List<float>();
                    for (int i = 0; i < baseLineCount; ++i)
                    {
                        baseLine.Add(ReadFloatData(stream, ref pos));
                    }
                    float totalArea = ReadFloatData(stream, ref pos);
                    int peakCount = ReadIntData(stream, ref pos);
                    // Each peak takes 24 bytes, matching perPeakSize on the write side.
                    EnsureAvailable(stream, pos, peakCount, sizeof(int) * 6);
                    var peaks = new List<ChromatoPeak>();
                    for (int i = 0; i < peakCount; ++i)
                    {
                        var type = (ChromatoPeakType) ReadIntData(stream, ref pos);
                        float rTime = ReadFloatData(stream, ref pos);
                        float area = ReadFloatData(stream, ref pos);
                        float areaPct = ReadFloatData(stream, ref pos);
                        float start = ReadFloatData(stream, ref pos);
                        float end = ReadFloatData(stream, ref pos);
                        peaks.Add(new ChromatoPeak(type, rTime, area, areaPct, start, end));
                    }
                    // If the count is above 1, each valid block replaces the previous one, so the
                    // last block wins.
                    data = new Chromatogram(maxX, maxY, wave, baseLine, totalArea, peaks);
                }
            }
            // Left null when the count is 0 or no block reached 28 bytes.
            graph.Chromato = data;
        }

        private static void EnsureAvailable(Stream stream, int pos, int count, int itemSize)
        {
            if (count > 0 && (long)count * itemSize > stream.Length - pos)
            {
                throw new InvalidDataException("Graph data length exceeds the stored data.");
            }
        }

        #endregion
    }
}
