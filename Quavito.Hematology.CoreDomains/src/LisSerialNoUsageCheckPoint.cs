/*
 * Records a checkpoint that pairs a start time with a LisSerialNoUsage value, and supports
 * copying, value equality and formatting. Two checkpoints are equal when both fields match.
 * Hashing uses only the start time, so equal checkpoints always hash alike.
 */
using System;
using System.Globalization;
using Quavito.Hematology.CommonTypes;
using Quavito.Hematology.Utility;

namespace Quavito.Hematology.CoreDomains
{
    //Lis序号使用情况检查点
    public class LisSerialNoUsageCheckPoint : ICloneable, IEquatable<LisSerialNoUsageCheckPoint>
    {
        /// <summary>
        /// Unset until a constructor or the Usage setter assigns it; the parameterless constructor
        /// leaves it at its default.
        /// </summary>
        private LisSerialNoUsage usage;
        /// <summary>
        /// DateTime.MinValue marks a checkpoint whose start time was never set.
        /// </summary>
        private DateTime startTime = DateTime.MinValue;

        public LisSerialNoUsageCheckPoint()
        {
        }

        public LisSerialNoUsageCheckPoint(DateTime srcStartTime, LisSerialNoUsage srcUsage)
        {
            startTime = srcStartTime;
            usage = srcUsage;
        }

        /// <summary>
        /// Copies both fields from src; a null src throws rather than yielding an empty checkpoint.
        /// </summary>
        public LisSerialNoUsageCheckPoint(LisSerialNoUsageCheckPoint src)
        {
            if (src == null)
            {
                throw new ArgumentNullException("src");
            }

            startTime = src.startTime;
            usage = src.usage;
        }

        public DateTime StartTime
        {
            get
            {
                return this.startTime;
            }
            set
            {
                this.startTime = value;
            }
        }

        public LisSerialNoUsage Usage
        {
            get
            {
                return this.usage;
            }
            set
            {
                this.usage = value;
            }
        }

        public static bool operator ==(LisSerialNoUsageCheckPoint obj1, LisSerialNoUsageCheckPoint obj2)
        {
            return ObjectHelper.Equals(obj1, obj2);
        }

        public static bool operator !=(LisSerialNoUsageCheckPoint obj1, LisSerialNoUsageCheckPoint obj2)
        {
            return !ObjectHelper.Equals(obj1, obj2);
        }

        public object Clone()
        {
            // Goes through the copy constructor, so the clone gets the same start time and usage
            // as this instance.
            return new LisSerialNoUsageCheckPoint(this);
        }

        public bool Equals(LisSerialNoUsageCheckPoint other)
        {
            if (object.ReferenceEquals(other, null))
            {
                return false;
            }

            // Compares each field with the == of DateTime and LisSerialNoUsage; a null other has
            // already returned false above.
            return this.startTime == other.startTime
                && this.usage == other.usage;
        }

        public override bool Equals(object obj)
        {
            // The as cast turns null or an object of any other type into null, which the typed
            // Equals answers with false.
            return this.Equals(obj as LisSerialNoUsageCheckPoint);
        }

        public override int GetHashCode()
        {
            // Hashes only startTime, so checkpoints that differ only in usage share a hash; this
            // is allowed because Equals also requires equal start times.
            return this.startTime.GetHashCode();
        }

        public override string ToString()
        {
            return string.Format(CultureInfo.CurrentCulture, "LisSerialNoUsageCheckPoint(startTime={0}, usage={1})", this.startTime, this.usage);
        }
    }
}
