/*
 * Tracks, for one instrument serial number, how many items are being counted and how many are
 * done. The constructor fixes the serial number, and both counts can then be set freely through
 * properties. HasChanged compares two snapshots and reports a change only for the same non-empty
 * serial number whose snapshots differ. Equality covers the serial number and both counts, while
 * the hash covers only the serial number.
 */
using System;
using System.Globalization;
using Quavito.Hematology.CoreDomains;
using Quavito.Hematology.Utility;
namespace Quavito.Hematology.CoreDomains
{
    /// <summary>
    /// 管架统计仪器统计状态
    /// </summary>
    public class TubeInstrumentQueryingStatus : IEquatable<TubeInstrumentQueryingStatus>
    {
        /// <summary>
        /// 仪器编号
        /// </summary>
        string instrumentSerialNo = string.Empty;

        /// <summary>
        /// 正在统计个数
        /// </summary>
        int countingCount;

        /// <summary>
        /// 已统计个数
        /// </summary>
        int countedCount;

        /// <summary>
        /// 管架统计仪器统计状态
        /// </summary>
        public TubeInstrumentQueryingStatus(string srcInstrumentSerialNo)
        {
            // No null or empty check here: a null serial number is stored as given, GetHashCode
            // then returns 0, and HasChanged treats it as no change.
            this.instrumentSerialNo = srcInstrumentSerialNo;
        }

        /// <summary>
        /// 仪器编号
        /// </summary>
        public string InstrumentSerialNo
        {
            get { return this.instrumentSerialNo; }
        }

        /// <summary>
        /// 正在统计个数
        /// </summary>
        public int CountingCount
        {
            get { return this.countingCount; }
            // Both counts accept any int, negatives included, and nothing ties the counting count
            // to the counted count.
            set { this.countingCount = value; }
        }

        /// <summary>
        /// 已统计个数
        /// </summary>
        public int CountedCount
        {
            get { return this.countedCount; }
            set { this.countedCount = value; }
        }

        /// <summary>
        /// 是否改变
        /// </summary>
        /// <param name="status1">统计状态1</param>
        /// <param name="status2">统计状态2</param>
        /// <returns>true:改变; false:没改变</returns>
        public static bool HasChanged(TubeInstrumentQueryingStatus status1, TubeInstrumentQueryingStatus status2)
        {
            // A missing snapshot on either side reports no change, so a first status following
            // none does not count as a change.
            if (status1 == null || status2 == null)
            {
                return false;
            }

            // Statuses of different instruments are never compared: "X" against "Y" returns false
            // whatever the counts are.
            if (status1.instrumentSerialNo != status2.instrumentSerialNo)
            {
                return false;
            }

            // Once the serial numbers match, a null or empty serial number still yields false, so
            // statuses built without one never report a change.
            if (string.IsNullOrEmpty(status1.instrumentSerialNo) || string.IsNullOrEmpty(status2.instrumentSerialNo))
            {
                return false;
            }

            // For the same non-empty serial number, the result rests on the != operator; under the
            // typed Equals, counting counts of 2 and 3 make the snapshots unequal.
            return status1 != status2;
        }

        #region IEquatable<TubeInstrumentQueryingStatus> Members

        /// <summary>
        /// == 
        /// </summary>
        /// <param name="obj1">统计状态1</param>
        /// <param name="obj2">统计状态2</param>
        /// <returns>true:相等; false:不相等</returns>
        public static bool operator ==(TubeInstrumentQueryingStatus obj1, TubeInstrumentQueryingStatus obj2)
        {
            // The equality rule and null handling come from ObjectHelper.Equals, and HasChanged
            // depends on this operator through !=.
            return ObjectHelper.Equals(obj1, obj2);
        }

        /// <summary>
        /// != 
        /// </summary>
        /// <param name="obj1">统计状态1</param>
        /// <param name="obj2">统计状态2</param>
        /// <returns>true:不相等; false:相等</returns>
        public static bool operator !=(TubeInstrumentQueryingStatus obj1, TubeInstrumentQueryingStatus obj2)
        {
            return !ObjectHelper.Equals(obj1, obj2);
        }

        /// <summary>
        /// 比较
        /// </summary>
        /// <param name="other">另一统计状态</param>
        /// <returns>true:相等; false:不相等</returns>
        public bool Equals(TubeInstrumentQueryingStatus other)
        {
            // Compares the serial number ordinally plus both counts; a null other gives false.
            return !object.ReferenceEquals(other, null)
                && this.instrumentSerialNo == other.instrumentSerialNo
                && this.countingCount == other.countingCount
                && this.countedCount == other.countedCount;
        }

        /// <summary>
        ///  比较
        /// </summary>
        /// <param name="obj">另一统计状态</param>
        /// <returns>true:相等; false:不相等</returns>
        public override bool Equals(object obj)
        {
            // The as cast turns null or any other type into null, which yields false.
            return Equals(obj as TubeInstrumentQueryingStatus);
        }

        /// <summary>
        /// HashCode
        /// </summary>
        public override int GetHashCode()
        {
            // Only the serial number is hashed, so the hash stays the same when the mutable counts
            // change, for example while the object sits in a dictionary; equal statuses share a
            // serial number and so a hash.
            if (this.instrumentSerialNo != null)
            {
                return this.instrumentSerialNo.GetHashCode();
            }
            return 0;
        }

        /// <summary>
        /// 转换为字符串
        /// </summary>
        /// <returns>字符串</returns>
        public override string ToString()
        {
            // Formats with the current culture, and the type name is written into the text exactly
            // as spelled.
            return string.Format( CultureInfo.CurrentCulture,
                                  "TubeInstrumentQueringStatus(instrumentSerialNo={0}, countingCount={1}, countedCount={2})",
                                  this.instrumentSerialNo, this.countingCount, this.countedCount);
        }

        #endregion
    }
}
