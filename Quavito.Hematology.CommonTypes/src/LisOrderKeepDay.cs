namespace Quavito.Hematology.CommonTypes
{
    using System;
    using System.Globalization;
    using Quavito.Hematology.Utility;

    /// <summary>
    /// The LisOrderKeepDay class.
    /// </summary>
    public class LisOrderKeepDay : ICloneable, IEquatable<LisOrderKeepDay>
    {
        /// <summary>
        /// Both constructors overwrite these initial values.
        /// </summary>
        private DateTime startTime = DateTimeHelper.Now;

        private int daysInSpecific = 1;

        /// <summary>
        /// Initializes a new instance of the <see cref="LisOrderKeepDay" /> class.
        /// </summary>
        /// <param name="startTime">The start time.</param>
        /// <param name="keepDays">The keep days.</param>
        public LisOrderKeepDay(DateTime startTime, int keepDays)
        {
            this.startTime = startTime;
            // keepDays is not checked. Zero gives an empty window, and a negative count puts
            // EndTime before StartTime, so Contains is then false for every time.
            this.daysInSpecific = keepDays;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="LisOrderKeepDay" /> class.
        /// </summary>
        /// <param name="src">The source.</param>
        /// <exception cref="System.ArgumentNullException">The source is null.</exception>
        public LisOrderKeepDay(LisOrderKeepDay src)
        {
            if (src == null)
            {
                throw new ArgumentNullException("src");
            }

            this.startTime = src.startTime;
            this.daysInSpecific = src.daysInSpecific;
        }

        /// <summary>
        /// Gets the start time.
        /// </summary>
        /// <value>
        /// The start time.
        /// </value>
        public DateTime StartTime
        {
            get
            {
                return this.startTime;
            }
        }

        /// <summary>
        /// Gets the end time.
        /// </summary>
        /// <value>
        /// The end time.
        /// </value>
        public DateTime EndTime
        {
            get
            {
                // Worked out on each read. Example: a start of day 1 at 08:00 with 3 days gives an
                // end of day 4 at 08:00.
                return this.startTime.AddDays(this.daysInSpecific);
            }
        }

        public static bool operator ==(LisOrderKeepDay obj1, LisOrderKeepDay obj2)
        {
            return ObjectHelper.Equals<LisOrderKeepDay>(obj1, obj2);
        }

        public static bool operator !=(LisOrderKeepDay obj1, LisOrderKeepDay obj2)
        {
            return !ObjectHelper.Equals<LisOrderKeepDay>(obj1, obj2);
        }

        /// <summary>
        /// Clones this instance.
        /// </summary>
        /// <returns>
        /// Returns cloned object.
        /// </returns>
        public object Clone()
        {
            return new LisOrderKeepDay(this);
        }

        /// <summary>
        /// Determines whether this specified instance is equal to another lis order keep day.
        /// </summary>
        /// <param name="other">The other lis order keep day.</param>
        /// <returns>
        /// true if equals, otherwise false.
        /// </returns>
        public bool Equals(LisOrderKeepDay other)
        {
            if (object.ReferenceEquals(other, null))
            {
                return false;
            }

            // DateTime equality compares ticks only, so two times with the same ticks but a
            // different Kind count as equal.
            return this.startTime == other.startTime && this.daysInSpecific == other.daysInSpecific;
        }

        /// <summary>
        /// Determines whether [contains] [the specified time].
        /// </summary>
        /// <param name="time">The time.</param>
        /// <returns>
        /// <c>true</c> if [contains] [the specified time]; otherwise, <c>false</c>.
        /// </returns>
        public bool Contains(DateTime time)
        {
            // The start is inclusive and the end exclusive, so a window that ends where the next
            // one starts does not share that instant with it.
            return time >= this.StartTime && time < this.EndTime;
        }

        /// <summary>
        /// Determines whether this instance is equal to another specified object.
        /// </summary>
        /// <param name="obj">The object to compare.</param>
        /// <returns>
        /// <c>true</c> if the current instance is equal to the specified object; otherwise, <c>false</c>.
        /// </returns>
        public override bool Equals(object obj)
        {
            return this.Equals(obj as LisOrderKeepDay);
        }

        /// <summary>
        /// Returns a hash code for this instance.
        /// </summary>
        /// <returns>
        /// A 32-bit signed integer hash code.
        /// </returns>
        public override int GetHashCode()
        {
            // The hash comes from the current-culture text of both fields. Equal instances format
            // alike, but the value should not be stored or compared across cultures.
            return this.ToString().GetHashCode();
        }

        /// <summary>
        /// Converts to string.
        /// </summary>
        /// <returns>
        /// The str after convert.
        /// </returns>
        public override string ToString()
        {
            return string.Format(
                CultureInfo.CurrentCulture,
                "LisOrderKeepDay(startTime={0},daysInSpecific={1})",
                this.startTime,
                this.daysInSpecific);
        }
    }
}
