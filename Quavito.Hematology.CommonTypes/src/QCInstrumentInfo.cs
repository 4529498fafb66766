/*
 * Describes an instrument for QC. QCInstrumentInfo carries the serial number and the QC channel
 * type. QCDetailInstrumentInfo derives from it and adds a name, an instrument type and an analyzer
 * channel; Channel has no DataMember attribute, so it is not serialized. Both types pair a copy
 * constructor behind Clone with field-by-field Equals, and their == and != operators go through
 * ObjectHelper.Equals. Base equality also requires the same runtime type, so a base instance never
 * equals a detail instance.
 */
using System;
using System.Globalization;
using Quavito.Hematology.Utility;
using System.Runtime.Serialization;

namespace Quavito.Hematology.CommonTypes
{
    // 仪器信息，只包含序列号和质控通道类型成员。
    [DataContract(Namespace = "http://qc.example/")]
    public class QCInstrumentInfo : IEquatable<QCInstrumentInfo>, ICloneable
    {
        private String serialNo = String.Empty;
        private InstrumentQCChannelType qcChannelType;

        /// <summary>
        /// 构造函数
        /// </summary>
        public QCInstrumentInfo()
        {
        }

        /// <summary>
        /// An empty serial number is rejected with ArgumentNullException just like null. The QC
        /// channel type keeps the enum's default value.
        /// </summary>
        public QCInstrumentInfo(String srcSerialNo)
        {
            if (String.IsNullOrEmpty(srcSerialNo))
            {
                throw new ArgumentNullException("srcSerialNo");
            }

            serialNo = srcSerialNo;
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="srcSerialNo">序列号</param>
        /// <param name="srcQCChannelType">质控通道类型</param>
        public QCInstrumentInfo(String srcSerialNo, InstrumentQCChannelType srcQCChannelType)
        {
            if (String.IsNullOrEmpty(srcSerialNo))
            {
                throw new ArgumentNullException("srcSerialNo");
            }

            serialNo = srcSerialNo;
            qcChannelType = srcQCChannelType;
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="src">仪器信息</param>
        public QCInstrumentInfo(QCInstrumentInfo src)
        {
            // Copies both fields; the derived copy constructor calls this first, so the null check
            // here also covers it.
            if (src == null)
            {
                throw new ArgumentNullException("src");
            }

            serialNo = src.serialNo;
            qcChannelType = src.qcChannelType;
        }

        /// <summary>
        /// 仪器序列号
        /// </summary>
        [DataMember]
        public String SerialNo
        {
            get { return serialNo; }
            set { serialNo = value; }
        }

        /// <summary>
        /// 仪器质控通道类型(预留, 暂时不用)
        /// </summary>
        [DataMember]
        public InstrumentQCChannelType InstrumentQCChannelType
        {
            get { return qcChannelType; }
            set { qcChannelType = value; }
        }

        public static bool operator ==(QCInstrumentInfo obj1, QCInstrumentInfo obj2)
        {
            return ObjectHelper.Equals(obj1, obj2);
        }

        public static bool operator !=(QCInstrumentInfo obj1, QCInstrumentInfo obj2)
        {
            return !ObjectHelper.Equals(obj1, obj2);
        }

        public Object Clone()
        {
            return new QCInstrumentInfo(this);
        }

        public Boolean Equals(QCInstrumentInfo other)
        {
            if (ReferenceEquals(other, null))
            {
                return false;
            }

            // The GetType test means a QCInstrumentInfo and a QCDetailInstrumentInfo with the same
            // serial number and channel type compare unequal, whichever side the call starts from.
            return GetType() == other.GetType()
                && serialNo == other.serialNo
                && qcChannelType == other.qcChannelType;
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as QCInstrumentInfo);
        }

        /// <summary>
        /// Uses the serial number alone. Equal objects share it, so equal objects hash alike; a
        /// default-constructed instance hashes the empty string.
        /// </summary>
        public override int GetHashCode()
        {
            return serialNo.GetHashCode();
        }

        public override String ToString()
        {
            return String.Format(CultureInfo.CurrentCulture,
                "QCInstrumentInfo(serialNo={0},instrumentQCChannelType={1})",
                serialNo,
                qcChannelType);
        }
    }

    // 详细仪器信息，包括名称、类型等。
    [DataContract(Namespace = "http://qc.example/")]
    public class QCDetailInstrumentInfo : QCInstrumentInfo, IEquatable<QCDetailInstrumentInfo>, ICloneable
    {
        private String name = String.Empty;
        private InstrumentType instrumentType;
        private AnalyzerChannelType channel;

        /// <summary>
        /// 构造函数
        /// </summary>
        public QCDetailInstrumentInfo()
        {
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="srcSerialNo">序列号</param>
        /// <param name="srcName">名称</param>
        /// <param name="srcQCChannelType">质控通道类型</param>
        /// <param name="srcInstrumentType">仪器类型</param>
        /// <param name="srcChannel">仪器通道</param>
        public QCDetailInstrumentInfo(String srcSerialNo, String srcName, InstrumentQCChannelType srcQCChannelType, InstrumentType srcInstrumentType, AnalyzerChannelType srcChannel)
            : base(srcSerialNo, srcQCChannelType)
        {
            // The base constructor validates the serial number first and throws before these
            // fields are set. The name itself is stored without any check.
            name = srcName;
            instrumentType = srcInstrumentType;
            channel = srcChannel;
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="src">详细仪器信息</param>
        public QCDetailInstrumentInfo(QCDetailInstrumentInfo src)
            : base(src)
        {
            if (src == null)
            {
                throw new ArgumentNullException("src");
            }

            // The base constructor has already copied the serial number and the channel type, and
            // it throws on a null source before this body runs.
            name = src.name;
            instrumentType = src.instrumentType;
            channel = src.channel;
        }

        /// <summary>
        /// 仪器名称（序列号的别名）
        /// </summary>
        [DataMember]
        public String Name
        {
            get { return name; }
            set { name = value; }
        }

        /// <summary>
        /// 仪器类型
        /// </summary>
        [DataMember]
        public InstrumentType InstrumentType
        {
            get { return instrumentType; }
            set { instrumentType = value; }
        }

        /// <summary>
        /// 仪器通道
        /// </summary>
        public AnalyzerChannelType Channel
        {
            get { return channel; }
            set { channel = value; }
        }

        public static bool operator ==(QCDetailInstrumentInfo obj1, QCDetailInstrumentInfo obj2)
        {
            return ObjectHelper.Equals(obj1, obj2);
        }

        public static bool operator !=(QCDetailInstrumentInfo obj1, QCDetailInstrumentInfo obj2)
        {
            return !ObjectHelper.Equals(obj1, obj2);
        }

        /// <summary>
        /// "new" hides the base Clone. Because this class lists ICloneable again, calling
        /// ICloneable.Clone on a detail instance returns a QCDetailInstrumentInfo. Calling Clone
        /// through a variable typed as QCInstrumentInfo runs the base method and returns only a
        /// plain QCInstrumentInfo copy.
        /// </summary>
        public new Object Clone()
        {
            return new QCDetailInstrumentInfo(this);
        }

        public Boolean Equals(QCDetailInstrumentInfo other)
        {
            if (ReferenceEquals(other, null))
            {
                return false;
            }

            // The cast selects the base IEquatable<QCInstrumentInfo> overload, which checks the
            // runtime type, serial number and QC channel type. The three detail fields are then
            // compared on top of that.
            return base.Equals((QCInstrumentInfo)other)
                && name == other.name
                && instrumentType == other.instrumentType
                && channel == other.channel;
        }

        /// <summary>
        /// Overrides the base object-based Equals, so comparisons through object (for example in
        /// hashed collections) use the detail fields too.
        /// </summary>
        public override bool Equals(object obj)
        {
            return Equals(obj as QCDetailInstrumentInfo);
        }

        public override int GetHashCode()
        {
            // Uses the name alone. Equal detail objects share a name, so they hash alike; the
            // serial number and the other fields do not affect the hash.
            return name.GetHashCode();
        }

        public override String ToString()
        {
            // Lists name, type and channel only; the serial number and QC channel type inherited
            // from the base are not shown.
            return String.Format(CultureInfo.CurrentCulture,
                "QCDetailInstrumentInfo(name={0},instrumentType={1},channel={2})",
                name,
                instrumentType,
                channel);
        }
    }
}
