/*
 * A DeadLine tracks a daily time of day and the concrete moment it next falls due. includeOnTime
 * decides whether that exact moment still counts as on time. The factories add the point to a date
 * and, when delay is set and the result is already overdue against the current clock, push it one
 * day later. Shrink and Grow recompute the moment against a given condition and report old and new
 * values in result objects. Delay and CheckOverdueAndDelay move the stored moment forward by one
 * day. Every overdue test goes through the static IsOverdue helper.
 */
using System;
using System.Globalization;

namespace Quavito.Hematology.Utility
{
    /// <summary>
    /// dead-line. default means that it's not set
    /// </summary>
    public class DeadLine
    {
        /// <summary>
        /// The time of day added to a date's midnight to form the deadline moment.
        /// </summary>
        TimeSpan point = TimeSpan.MinValue;
        DateTime time = DateTime.MinValue;
        /// <summary>
        /// When true, the deadline moment itself is still on time, so it is overdue only strictly
        /// after it. When false, it is already overdue at that moment.
        /// </summary>
        bool includeOnTime;
        /// <summary>
        /// Caller-attached data that no calculation in this class reads.
        /// </summary>
        object tag;

        private DeadLine() { }

        /// <summary>
        /// Takes the clock value as a parameter instead of reading it. The public overloads supply
        /// DateTimeHelper.Now.
        /// </summary>
        internal static DeadLine Create(DateTime now, DateTime date, TimeSpan point, bool includeOnTime, bool delay)
        {
            return new DeadLine() { includeOnTime = includeOnTime, point = point, time = CalculateDeadTime(now, date, point, includeOnTime, delay) };
        }

        /// <summary>
        /// Create DeadLine
        /// </summary>
        public static DeadLine Create(TimeSpan point, bool includeOnTime, bool delay)
        {
            // Uses today's date. The result is today's point, or tomorrow's when delay is set and
            // today's point has already passed.
            DateTime date = DateTimeHelper.Now.Date;
            return Create(date, point, includeOnTime, delay);
        }

        public static DeadLine Create(DateTime date, TimeSpan point, bool includeOnTime, bool delay)
        {
            return Create(DateTimeHelper.Now, date, point, includeOnTime, delay);
        }

        public TimeSpan Point
        {
            get { return point; }
        }

        public DateTime Time
        {
            get { return time; }
        }

        public object Tag
        {
            get { return tag; }
            set { tag = value; }
        }

        /// <summary>
        /// This is a direct cast, so it throws InvalidCastException when the tag is not a TTag. A
        /// null tag with a value-type TTag also throws.
        /// </summary>
        public TTag GetTag<TTag>()
        {
            return (TTag)tag;
        }

        public void SetTag<TTag>(TTag srcTag)
        {
            this.tag = srcTag;
        }

        public ShrinkResult Shrink()
        {
            return Shrink(DateTimeHelper.Now);
        }

        /// <summary>
        /// Recomputes the deadline from condition's date with delay always on, and replaces it only
        /// when the result is earlier. For example, with point 08:00, a stored time of tomorrow
        /// 08:00 and condition today 07:00, the result is today 08:00, so Shrinked is true. With
        /// condition today 09:00, the result is tomorrow 08:00 again, so nothing changes. NewTime
        /// always holds the computed value, even when it was not applied.
        /// </summary>
        public ShrinkResult Shrink(DateTime condition)
        {
            bool shrinked = false;
            const bool isDelay = true;
            var oldTime = this.time;

            DateTime newTime = CalculateDeadTime(condition, condition.Date, this.point, this.includeOnTime, isDelay);
            if (newTime < this.time)
            {
                shrinked = true;
                this.time = newTime;
            }
            return new ShrinkResult(shrinked, oldTime, newTime);
        }

        /// <summary>
        /// The computed value is applied only when the stored time is strictly before condition;
        /// includeOnTime is ignored here. For example, with point 08:00, time today 08:00 and
        /// condition today 09:00, the deadline becomes tomorrow 08:00.
        /// </summary>
        public GrowResult Grow(DateTime condition)
        {
            bool growed = true;
            bool resultGrowed = false;
            var oldTime = this.time;
            // growed is always true here, so it serves as the delay argument and the recomputed
            // deadline is pushed past condition when overdue.
            DateTime newTime = CalculateDeadTime(condition, condition.Date, this.point, this.includeOnTime, growed);

            if (this.time < condition)
            {
                resultGrowed = true;
                time = newTime;
            }

            return new GrowResult(resultGrowed, oldTime, newTime);
        }
        
        /// <summary>
        /// Advances the deadline by only one day, so a condition several days late leaves it still
        /// overdue. For example, time Monday 08:00 and condition Wednesday 10:00 gives Tuesday
        /// 08:00.
        /// </summary>
        public bool CheckOverdueAndDelay(DateTime condition)
        {
            bool overdue = IsOverdue(condition);
            if (overdue)
            {
                Delay();
            }
            return overdue;
        }

        public bool CheckOverdueAndDelay()
        {
            return CheckOverdueAndDelay(DateTimeHelper.Now);
        }

        public bool IsOverdue()
        {
            return IsOverdue(DateTimeHelper.Now);
        }

        public bool IsOverdue(DateTime condition)
        {
            return IsOverdue(condition, this.time, this.includeOnTime);
        }

        /// <summary>
        /// Adds exactly one day to the stored moment, with no overdue check.
        /// </summary>
        public void Delay()
        {
            this.time = Delay(this.time);
        }

        public override string ToString()
        {
            return string.Format(CultureInfo.CurrentCulture, "DeadLine(includeOnTime={0}, point={1}, time={2})", this.includeOnTime, this.point, this.time);
        }

        /// <summary>
        /// With time 08:00 and condition 08:00, the result is false when includeOnTime is true and
        /// true when it is false.
        /// </summary>
        static bool IsOverdue(DateTime condition, DateTime time, bool includeOnTime)
        {
            return includeOnTime ? (time < condition) : (time <= condition);
        }
        static DateTime Delay(DateTime time)
        {
            return time.AddDays(1d);
        }
        /// <summary>
        /// date.Date drops any time part, so a date of today 15:30 with point 08:00 gives today
        /// 08:00. If now is 09:00 and delay is set, it becomes tomorrow 08:00. The moment is pushed
        /// at most once.
        /// </summary>
        static DateTime CalculateDeadTime(DateTime now, DateTime date, TimeSpan point, bool includeOnTime, bool delay)
        {
            DateTime time = date.Date + point;
            if (delay && IsOverdue(now, time, includeOnTime))
            {
                time = Delay(time);
            }

            return time;
        }

        /// <summary>
        /// Outcome of Shrink. Equality compares the flag and both times, and a null other is never
        /// equal.
        /// </summary>
        public class ShrinkResult : IEquatable<ShrinkResult>
        {
            bool shrinked = false;
            DateTime oldTime = DateTime.MinValue;
            DateTime newTime = DateTime.MinValue;

            internal ShrinkResult(bool srcShrinked, DateTime srcOldTime, DateTime srcNewTime)
            {
                this.shrinked = srcShrinked;
                this.oldTime = srcOldTime;
                this.newTime = srcNewTime;
            }

            public bool Shrinked
            {
                get { return shrinked; }
                set { shrinked = value; }
            }

            public DateTime OldTime
            {
                get { return oldTime; }
                set { oldTime = value; }
            }

            public DateTime NewTime
            {
                get { return newTime; }
                set { newTime = value; }
            }

            public static bool operator ==(ShrinkResult obj1, ShrinkResult obj2)
            {
                return ObjectHelper.Equals(obj1, obj2);
            }
            public static bool operator !=(ShrinkResult obj1, ShrinkResult obj2)
            {
                return !ObjectHelper.Equals(obj1, obj2);
            }

            #region IEquatable<ShrinkResult> 成员

            public bool Equals(ShrinkResult other)
            {
                return
                    !object.ReferenceEquals(other, null) &&
                    this.shrinked == other.shrinked &&
                    this.oldTime == other.oldTime &&
                    this.newTime == other.newTime;
            }

            #endregion

            public override bool Equals(object obj)
            {
                return this.Equals(obj as ShrinkResult);
            }

            /// <summary>
            /// Hashes only the flag, which stays consistent with Equals because equal instances
            /// share that flag.
            /// </summary>
            public override int GetHashCode()
            {
                return this.shrinked.GetHashCode();
            }

            public override string ToString()
            {
                return string.Format(CultureInfo.CurrentCulture, "ShrinkResult(shrinked={0}, oldTime={1}, newTime={2})", this.shrinked, this.oldTime, this.newTime);
            }
        }

        /// <summary>
        /// Outcome of Grow, with the same equality rules as ShrinkResult but a public constructor.
        /// </summary>
        public class GrowResult : IEquatable<GrowResult>
        {
            bool growed = false;
            DateTime oldTime = DateTime.MinValue;
            DateTime newTime = DateTime.MinValue;
            
            public GrowResult(bool srcGrowed, DateTime srcOldTime, DateTime srcNewTime)
            {
                this.growed = srcGrowed;
                this.oldTime = srcOldTime;
                this.newTime = srcNewTime;
            }

            public bool Growed
            {
                get { return this.growed; }
                set { this.growed = value; }
            }

            public DateTime OldTime
            {
                get { return this.oldTime; }
                set { this.oldTime = value; }
            }

            public DateTime NewTime
            {
                get { return this.newTime; }
                set { this.newTime = value; }
            }

            public static bool operator ==(GrowResult obj1, GrowResult obj2)
            {
                return ObjectHelper.Equals(obj1, obj2);
            }
            public static bool operator !=(GrowResult obj1, GrowResult obj2)
            {
                return !ObjectHelper.Equals(obj1, obj2);
            }

            #region IEquatable<GrowResult> 成员

            public bool Equals(GrowResult other)
            {
                return
                    !object.ReferenceEquals(other, null) &&
                    this.growed == other.growed &&
                    this.oldTime == other.oldTime &&
                    this.newTime == other.newTime;
            }

            #endregion

            public override bool Equals(object obj)
            {
                return this.Equals(obj as GrowResult);
            }

            public override int GetHashCode()
            {
                return this.growed.GetHashCode();
            }
            public override string ToString()
            {
                return string.Format(CultureInfo.CurrentCulture, "({0}, {1}, {2})", this.growed, this.oldTime, this.newTime);
            }
        }
    }
}
