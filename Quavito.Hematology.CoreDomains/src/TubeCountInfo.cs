/*
 * Holds one tube-rack count record: time, mode, scan code, instrument serial number, round and
 * source. A constructor sets these once, read-only properties expose them, and no member changes
 * them afterwards. Equals compares all six fields, while the hash uses only the time, so records
 * that are equal also share a hash. Clone and the copy constructor give a separate instance with
 * the same values. The == and != operators delegate to ObjectHelper.Equals rather than calling
 * Equals directly.
 */
using System;
using System.Globalization;
using Quavito.Hematology.CommonTypes;
using Quavito.Hematology.Utility;
namespace Quavito.Hematology.CoreDomains
{
    /// <summary>
    /// 管架统计信息
    /// </summary>
    internal class TubeCountInfo : System.ICloneable, IEquatable<TubeCountInfo>
    {
        /// <summary>
        /// 统计次数
        /// </summary>
        int round = 0;
        /// <summary>
        /// 数据来源为仪器还是来自西流
        /// </summary>
        ItemSource source;
        /// <summary>
        /// 时间
        /// </summary>
        DateTime time = DateTime.MinValue;
        /// <summary>
        /// 扫描码
        /// </summary>
        string scanCode = string.Empty;
        /// <summary>
        /// 仪器编码
        /// </summary>
        string instrumentSerialNo = string.Empty;
        /// <summary>
        /// 模块
        /// </summary>
        string mode = string.Empty;

        /// <summary>
        /// 管架统计信息
        /// </summary>
        public TubeCountInfo(System.DateTime srcTime, string srcMode, string srcScanCode, string srcInstrumentSerialNo, int srcRound, ItemSource srcSource)
        {
            // The three string arguments are rejected only when null; empty strings pass, and
            // round and source are stored without any range check.
            if (srcMode == null)
            {
                throw new ArgumentNullException("srcMode");
            }
            if (srcScanCode == null)
            {
                throw new ArgumentNullException("srcScanCode");
            }
            if (srcInstrumentSerialNo == null)
            {
                throw new ArgumentNullException("srcInstrumentSerialNo");
            }

            this.time = srcTime;
            this.mode = srcMode;
            this.scanCode = srcScanCode;
            this.instrumentSerialNo = srcInstrumentSerialNo;
            this.round = srcRound;
            this.source = srcSource;
        }

        /// <summary>
        /// 管架统计信息
        /// </summary>
        public TubeCountInfo(TubeCountInfo src)
        {
            // Fields are copied one by one; the strings end up as shared references, which is
            // harmless because .NET strings are immutable.
            if (src == null)
            {
                throw new ArgumentNullException("src");
            }

            this.time = src.time;
            this.mode = src.mode;
            this.scanCode = src.scanCode;
            this.instrumentSerialNo = src.instrumentSerialNo;
            this.round = src.round;
            this.source = src.source;
        }

        /// <summary>
        /// 时间
        /// </summary>
        public DateTime Time
        {
            get { return this.time; }
        }
        /// <summary>
        /// 模块
        /// </summary>
        public string Mode
        {
            get { return this.mode; }
        }

        /// <summary>
        /// 扫描码
        /// </summary>
        public string ScanCode
        {
            get { return this.scanCode; }
        }

        /// <summary>
        /// 仪器编码
        /// </summary>
        public string InstrumentSerialNo
        {
            get { return this.instrumentSerialNo; }
        }

        /// <summary>
        /// 统计次数
        /// </summary>
        public int Round
        {
            get { return this.round; }
        }

        /// <summary>
        /// 数据来源
        /// </summary>
        public ItemSource Source
        {
            get { return this.source; }
        }

        #region IEquatable<TubeCountInfo> Members

        /// <summary>
        /// == 操作符
        /// </summary>
        public static bool operator ==(TubeCountInfo obj1, TubeCountInfo obj2)
        {
            // Null handling and the equality rule used here come from ObjectHelper.Equals, not
            // from the Equals methods of this class.
            return ObjectHelper.Equals( obj1,  obj2) ;
        }

        /// <summary>
        /// != 操作符
        /// </summary>
        public static bool operator !=(TubeCountInfo obj1, TubeCountInfo obj2)
        {
            return !ObjectHelper.Equals( obj1,  obj2) ;
        }

        /// <summary>
        /// 克隆管架统计信息
        /// </summary>
        public System.Object Clone()
        {
            // Returns object, as ICloneable requires, so callers cast back to TubeCountInfo; the
            // copy constructor does the field copy.
            return new TubeCountInfo( this) ;
        }

        /// <summary>
        /// 管架统计是否相等
        /// </summary>
        /// <param name="other">另一管架统计</param>
        /// <returns>true:相等; false:不相等</returns>
        public bool Equals(TubeCountInfo other)
        {
            // Strings compare ordinally with ==, and DateTime == compares ticks only, so two times
            // with the same ticks but a different Kind count as equal.
            return !object.ReferenceEquals(other,null)
                && this.time == other.time
                && this.scanCode == other.scanCode
                && this.instrumentSerialNo == other.instrumentSerialNo
                && this.round == other.round
                && this.mode == other.mode
                && this.source == other.source;
        }

        /// <summary>
        /// 比较
        /// </summary>
        /// <param name="obj">另一对象</param>
        /// <returns>true:相等; false:不相等</returns>
        public override bool Equals(object obj)
        {
            // The as cast turns null and any object of another type into null, which the typed
            // Equals then reports as false.
            return Equals(obj as TubeCountInfo);
        }

        /// <summary>
        /// HashCode
        /// </summary>
        public override int GetHashCode()
        {
            // Only the time feeds the hash: equal records share a time and so a hash, while
            // records that differ only in other fields collide in hashed collections.
            return this.time.GetHashCode();
        }

        /// <summary>
        /// 转换为字符串
        /// </summary>
        /// <returns>字符串</returns>
        public override string ToString()
        {
            // Formats with the current culture, so the time text varies with the machine's culture
            // settings; this matters if the string is ever parsed or compared.
            return string.Format( CultureInfo.CurrentCulture,
                                  "TubeCountInfo(time={0}, mode={1}, scanCode={2}, instrumentSerialNo={3}, round={4},source ={5})",
                                  this.time, this.mode, this.scanCode, this.instrumentSerialNo, this.round,source);
        }

        #endregion
    }
}
