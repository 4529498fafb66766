namespace Quavito.Hematology.CommonTypes
{
    using System;
    using System.Globalization;
    using Quavito.Hematology.Utility;

    /// <summary>
    /// 表示当前Run的工作日对象
    /// </summary>
    public class WorkDay : ICloneable, IEquatable<WorkDay>
    {
        #region Fields (1)
        /// <summary>
        /// Placeholder only. The only constructors shown always overwrite it.
        /// </summary>
        private DateTime startTime = DateTimeHelper.Now;
        #endregion Fields 

        #region Constructors (2) 

        /// <summary>
        /// Initializes a new instance of the <see cref="WorkDay"/> class.
        /// </summary>
        /// <param name="defaultBeginWorkTime">The default value of beginWorkTime.</param>
        /// <param name="systemWorkTime">The value of system work time.</param>
        public WorkDay(TimeSpan defaultBeginWorkTime, DateTime systemWorkTime)
            : base()
        {
            // Placeholder. Both branches below overwrite it.
            DateTime freshBeginWorkDay = DateTimeHelper.Now;

            // When the work-day start hour is still ahead of the system time, the work day began
            // on the previous calendar day. With a start of 08:00, system time 03:00 on day D
            // gives D-1 08:00, and 09:00 gives D 08:00. Exactly 08:00 compares as 0, so it falls
            // to the else branch and gives D 08:00.
            if (0 < defaultBeginWorkTime.CompareTo(systemWorkTime.TimeOfDay))
            {
                DateTime date = systemWorkTime.Date;
                DateTime timeValue = date.Add(defaultBeginWorkTime);
                freshBeginWorkDay = timeValue.AddDays(-1);
            }
            else
            {
                freshBeginWorkDay = systemWorkTime.Date.Add(defaultBeginWorkTime);
            }

            this.startTime = freshBeginWorkDay;
        }

        /// <summary>
        /// 用已知的WorkDay对象，生成新的WorkDay对象。
        /// </summary>
        /// <param name="src">表示源WorkDay对象。</param>
        /// <exception cref="System.ArgumentNullException">第一个参数为null。</exception>
        public WorkDay(WorkDay src)
        {
            if (src == null)
            {
                throw new ArgumentNullException("src");
            }

            this.startTime = src.startTime;
        }
        #endregion Constructors 

        #region Properties (4)

        /// <summary>
        /// 表示一个工作日的起始时间。
        /// </summary>
        public DateTime StartTime
        {
            get 
            {
                // Locks on this instance, so outside code that locks the same WorkDay object also
                // blocks these getters.
                lock (this)
                {
                    return this.startTime;
                }
            }
        }

        /// <summary>
        /// 表示一个工作日的结束时间。
        /// </summary>
        public DateTime EndTime
        {
            get 
            {
                lock (this)
                {
                    // Always a fixed 24 hours after the start, whatever the start hour is.
                    return this.startTime.AddHours(24); 
                }
            }
        }

        /// <summary>
        /// 表示一个工作日的前一天的起始时间。
        /// </summary>
        public DateTime StartTimeExpand
        {
            // Midnight of the calendar day before the start. It ignores the start hour. For a
            // start of D 08:00 this is D-1 00:00.
            get { return this.StartTime.Date.AddDays(-1); }
        }

        /// <summary>
        /// 表示一个工作日的第二天的截至时间。
        /// </summary>
        public DateTime EndTimeExpand
        {
            // For a start of D 08:00 this is D+1 00:00. Whenever the start is after midnight, this
            // ends before EndTime (D+1 08:00).
            get { return this.StartTimeExpand.AddHours(48); }
        }
        #endregion Properties 


        /// <summary>
        /// 是否相等的比较。
        /// </summary>
        /// <param name="obj1">对象1。</param>
        /// <param name="obj2">对象2。</param>
        /// <returns>如果相等返回<c>True</c>；否则返回<c>False</c>。</returns>
        public static bool operator ==(WorkDay obj1, WorkDay obj2)
        {
            return ObjectHelper.Equals<WorkDay>(obj1, obj2);
        }

        /// <summary>
        /// 是否不相等的比较。
        /// </summary>
        /// <param name="obj1">对象1。</param>
        /// <param name="obj2">对象2。</param>
        /// <returns>如果不相等返回<c>True</c>；否则返回<c>False</c>。</returns>
        public static bool operator !=(WorkDay obj1, WorkDay obj2)
        {
            return !ObjectHelper.Equals<WorkDay>(obj1, obj2);
        }

        /// <summary>
        /// 克隆现有的WorkDay对象。
        /// </summary>
        /// <returns>
        /// 被克隆后的WorkDay对象。
        /// </returns>
        public object Clone()
        {
            return new WorkDay(this);
        }

        #region IEquatable<WorkDay> 成员

        /// <summary>
        /// 判断当前WorkDay对象与指定的WorkDay对象是否相等。
        /// </summary>
        /// <param name="other">指定的对象。</param>
        /// <returns>如果相等返回True,否则返回False。</returns>
        public bool Equals(WorkDay other)
        {
            if (object.ReferenceEquals(other, null))
            {
                return false;
            }

            return this.startTime == other.startTime;
        }
        #endregion

        /// <summary>
        /// 判断一个时间点是否位于当前工作日的时间范围之内，
        /// 包含起始时间，不包含结束时间。
        /// </summary>
        /// <param name="time">待判断的时间点。</param>
        /// <returns>如果当前工作日的时间范围中包含该时间点，则返回<c>True</c>，否则返回<c>False</c>。</returns>
        public bool Contains(DateTime time)
        {
            // Half-open range [StartTime, EndTime). A time exactly at EndTime belongs to the next
            // work day.
            return time >= this.StartTime && time < this.EndTime;
        }

        /// <summary>
        /// 判断一个时间点是否位于当前工作日的扩展的时间范围之内，
        /// 扩展范围从起始日期前一天的零点开始，持续48小时；
        /// 包含起点，不包含终点。
        /// </summary>
        /// <param name="time">待判断的时间点。</param>
        /// <returns>如果当前工作日的扩展的时间范围中包含该时间点，则返回<c>True</c>，否则返回<c>False</c>。</returns>
        public bool ContainsInExpandWorkDay(DateTime time)
        {
            return time >= this.StartTimeExpand && time < this.EndTimeExpand;
        }

        /// <summary>
        /// Determines whether the specified <see cref="System.Object"/> is equal to this instance.
        /// </summary>
        /// <param name="obj">The other <see cref="WorkDay"/>.</param>
        /// <returns>
        /// <c>true</c> if the specified <see cref="System.Object"/> is equal to this instance; otherwise, <c>false</c>.
        /// </returns>
        public override bool Equals(object obj)
        {
            return this.Equals(obj as WorkDay);
        }

        /// <summary>
        /// Returns a hash code for this instance.
        /// </summary>
        /// <returns>
        /// A hash code for this instance, suitable for use in hashing algorithms and data structures like a hash table.
        /// </returns>
        public override int GetHashCode()
        {
            return this.startTime.GetHashCode();
        }

        /// <summary>
        /// Converts to string.
        /// </summary>
        /// <returns>WorkDay的转换后的字符串。</returns>
        public override string ToString()
        {
            return string.Format(
                CultureInfo.CurrentCulture,
                "WorkDay(startTime={0})",
                this.startTime);
        }
    }
}
