/*
 * Records one count channel's QC control status and the action attached to it, as a mutable value
 * that can be copied and compared by content. Clone goes through the copy constructor, which
 * copies the three fields one by one. The file-level status type relies on this Clone when it
 * copies its channel list. Equality requires all three fields to match, the hash reads only the
 * channel type, and the == and != operators delegate to ObjectHelper.Equals.
 */
using System;
using System.Globalization;
using Quavito.Hematology.Utility;

namespace Quavito.Hematology.CommonTypes
{
    public class QCCountChannelOutOfControlStatus : ICloneable, IEquatable<QCCountChannelOutOfControlStatus>
    {
        private CountChannelType countChannelType;
        private QCPointControlStatus countChannelControlStatus;
        private QCOutOfControlStatusAction countChannelControlAction;

        /// <summary>
        /// Leaves all three fields at their default values, so callers are expected to set them
        /// through the properties.
        /// </summary>
        public QCCountChannelOutOfControlStatus()
        { }

        public QCCountChannelOutOfControlStatus(CountChannelType srcCountChannelType, QCPointControlStatus srcCountChannelControlStatus, QCOutOfControlStatusAction srcCountChannelControlAction)
        {
            this.countChannelType = srcCountChannelType;
            this.countChannelControlStatus = srcCountChannelControlStatus;
            this.countChannelControlAction = srcCountChannelControlAction;
        }

        /// <summary>
        /// Copies each field from src, and a null src throws ArgumentNullException naming src.
        /// QCFileOutOfControlStatus reaches this constructor through Clone when it duplicates its
        /// list of channel entries.
        /// </summary>
        public QCCountChannelOutOfControlStatus(QCCountChannelOutOfControlStatus src)
        {
            if (src == null)
            {
                throw new ArgumentNullException("src");
            }

            this.countChannelType = src.countChannelType;
            this.countChannelControlStatus = src.countChannelControlStatus;
            this.countChannelControlAction = src.countChannelControlAction;
        }

        public CountChannelType CountChannelType
        {
            get
            {
                return countChannelType;
            }
            set
            {
                countChannelType = value;
            }
        }

        public QCPointControlStatus CountChannelControlStatus
        {
            get
            {
                return countChannelControlStatus;
            }
            set
            {
                countChannelControlStatus = value;
            }
        }

        public QCOutOfControlStatusAction CountChannelControlAction
        {
            get
            {
                return countChannelControlAction;
            }
            set
            {
                countChannelControlAction = value;
            }
        }

        public static bool operator ==(QCCountChannelOutOfControlStatus obj1, QCCountChannelOutOfControlStatus obj2)
        {
            return ObjectHelper.Equals(obj1, obj2);
        }

        public static bool operator !=(QCCountChannelOutOfControlStatus obj1, QCCountChannelOutOfControlStatus obj2)
        {
            return !ObjectHelper.Equals(obj1, obj2);
        }

        /// <summary>
        /// Returns object to satisfy ICloneable, so callers cast the result back, as the file-level
        /// copy constructor does for each entry in its list.
        /// </summary>
        public object Clone()
        {
            return new QCCountChannelOutOfControlStatus(this);
        }

        public bool Equals(QCCountChannelOutOfControlStatus other)
        {
            if (ReferenceEquals(other, null))
            {
                return false;
            }
            // All three fields must match. For example, two entries for the same channel and
            // status but with different actions are unequal.
            return this.countChannelType == other.countChannelType 
                && this.countChannelControlStatus == other.countChannelControlStatus
                && this.countChannelControlAction == other.countChannelControlAction;
        }

        public override bool Equals(object obj)
        {
            // The as cast yields null for null or for a different type, and the typed overload
            // maps that null to false.
            return Equals(obj as QCCountChannelOutOfControlStatus);
        }

        public override int GetHashCode()
        {
            // The hash reads only the channel type, which Equals also checks, so equal entries
            // hash alike. Entries for one channel that differ in status or action share a hash
            // value.
            return countChannelType.GetHashCode();
        }

        public override string ToString()
        {
            return String.Format(CultureInfo.CurrentCulture, "QCCountChannelOutOfControlStatus(countChannelType={0}, countChannelControlStatus={1}, countChannelControlAction={2})", this.countChannelType, this.countChannelControlStatus, this.countChannelControlAction);
        }
    }
}
