/*
 * Holds LIS connection settings: protocol, channel type, network address and port, timeout,
 * acknowledgment flag, text encoding, an object convertor and several directories. The copy
 * constructor and Clone build a new instance whose convertor is itself cloned, and the == operator
 * relies on Equals(LisEnvironment), which compares every setting. Encoding defaults to UTF-8 and
 * the directory strings to empty.
 */
namespace Quavito.Hematology.LisServicePlatform
{
    using System;
    using System.Text;

    public class LisEnvironment : ICloneable, IEquatable<LisEnvironment>
    {
        /// <summary>
        /// Backing field for Encoder; it starts as UTF-8 and the setter refuses null, so Equals can
        /// read EncodingName without a null check.
        /// </summary>
        private Encoding coder;

        public LisEnvironment()
        {
            this.coder = Encoding.UTF8;
            this.ResultDirectory = string.Empty;
            this.WorksheetDirectory = string.Empty;
            this.LisCommunicationDir = string.Empty;
        }

        public LisEnvironment(LisEnvironment src)
        {
            if (null == src)
            {
                throw new ArgumentNullException("src");
            }

            Protocol = src.Protocol;
            ChannelType = src.ChannelType;
            CanAck = src.CanAck;
            Timeout = src.Timeout;
            NetIP = src.NetIP;
            NetPort = src.NetPort;
            Encoder = src.Encoder;
            // The convertor is copied through its own Clone rather than shared by reference; a
            // null convertor stays null.
            var con = src.Convertor;
            Convertor = (null != con) ? ((ILisObjectConvertor)con.Clone()) : null;
            // A null or empty directory on the source becomes string.Empty on the copy, so the
            // copy never holds null there; NetIP, by contrast, is copied as is.
            ResultDirectory = string.IsNullOrEmpty(src.ResultDirectory) ? string.Empty : src.ResultDirectory;
            WorksheetDirectory = string.IsNullOrEmpty(src.WorksheetDirectory) ? string.Empty : src.WorksheetDirectory;
            LisIsTwoWay = src.LisIsTwoWay;
            LisCommunicationDir = string.IsNullOrEmpty(src.LisCommunicationDir) ? string.Empty : src.LisCommunicationDir;
        }

        public ILisObjectConvertor Convertor
        {
            get;
            set;
        }

        public LisProtocol Protocol
        {
            get;
            set;
        }

        public LisChannel ChannelType
        {
            get;
            set;
        }

        public string ResultDirectory
        {
            get;
            set;
        }

        public string WorksheetDirectory
        {
            get;
            set;
        }

        public bool LisIsTwoWay
        {
            get;
            set;
        }

        public string LisCommunicationDir
        {
            get;
            set;
        }

        public Encoding Encoder
        {
            get
            {
                return this.coder;
            }

            set
            {
                // Rejecting null keeps an encoding present for the copy constructor and for
                // Equals, which both read it.
                if (value == null)
                {
                    throw new ArgumentNullException("value");
                }

                this.coder = value;
            }
        }

        public bool CanAck
        {
            get;
            set;
        }

        public int Timeout
        {
            get;
            set;
        }

        public string NetIP
        {
            get;
            set;
        }

        public int NetPort
        {
            get;
            set;
        }

        public static bool operator ==(LisEnvironment obj1, LisEnvironment obj2)
        {
            // The same reference, including both null, is equal; exactly one null is unequal;
            // otherwise the typed Equals overload decides.
            if (object.ReferenceEquals(obj1, obj2))
            {
                return true;
            }

            if (object.ReferenceEquals(obj1, null)
                || object.ReferenceEquals(obj2, null))
            {
                return false;
            }

            return obj1.Equals(obj2);
        }

        public static bool operator !=(LisEnvironment obj1, LisEnvironment obj2)
        {
            return !(obj1 == obj2);
        }

        public object Clone()
        {
            return new LisEnvironment(this);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public override bool Equals(object obj)
        {
            return base.Equals(obj as LisEnvironment);
        }

        public bool Equals(LisEnvironment other)
        {
            if (object.ReferenceEquals(other, null))
            {
                return false;
            }

            // Encodings match by EncodingName, so two distinct Encoding objects with the same name
            // compare equal; strings compare ordinally with ==, and convertors match when both are
            // null or Convertor.Equals says so.
            return (this.Protocol == other.Protocol)
                    && (this.Convertor == null ? other.Convertor == null : this.Convertor.Equals(other.Convertor))
                    && (this.ChannelType == other.ChannelType)
                    && (this.CanAck == other.CanAck)
                    && (this.Timeout == other.Timeout)
                    && (this.NetIP == other.NetIP)
                    && (this.NetPort == other.NetPort)
                    && (this.coder.EncodingName == other.coder.EncodingName)
                    && (this.ResultDirectory == other.ResultDirectory)
                    && (this.WorksheetDirectory == other.WorksheetDirectory)
                    && (this.LisIsTwoWay == other.LisIsTwoWay)
                    && (this.LisCommunicationDir == other.LisCommunicationDir);
        }
    }
}
