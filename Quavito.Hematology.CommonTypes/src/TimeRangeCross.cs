using System;
using Quavito.Hematology.Utility;

namespace Quavito.Hematology.CommonTypes
{
    /// <summary>
    /// A time range split at a crossing point: the cross range runs from the beginning to the
    /// crossing point, the normal range from the crossing point to the end.
    /// </summary>
    public class TimeRangeCross
    {
        private readonly Pair<DateTime, DateTime> normalTimeRange;

        private readonly Pair<DateTime, DateTime> crossTimeRange;

        public TimeRangeCross(DateTime beginTime, DateTime endTime, DateTime crossTime)
        {
            this.crossTimeRange = new Pair<DateTime, DateTime>(beginTime, crossTime);
            this.normalTimeRange = new Pair<DateTime, DateTime>(crossTime, endTime);
        }

        public Pair<DateTime, DateTime> NormalTimeRange
        {
            get { return this.normalTimeRange; }
        }

        public Pair<DateTime, DateTime> CrossTimeRange
        {
            get { return this.crossTimeRange; }
        }

        /// <summary>
        /// The start is inside the range, the end is not.
        /// </summary>
        public static bool IsInTimeRange(DateTime time, Pair<DateTime, DateTime> timeRange)
        {
            return timeRange != null && timeRange.First <= time && time < timeRange.Second;
        }

        public override string ToString()
        {
            return string.Format("TimeRangeCross(Cross={0}-{1}, Normal={2}-{3})",
                this.crossTimeRange.First, this.crossTimeRange.Second, this.normalTimeRange.First, this.normalTimeRange.Second);
        }
    }
}
