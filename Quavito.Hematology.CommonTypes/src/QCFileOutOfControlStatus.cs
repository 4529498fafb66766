/*
 * Aggregates one QC file's out-of-control state: its QualityInfo, the file-level status and
 * action, and a list of per-count-channel entries. The copy constructor, and Clone through it,
 * duplicates the QualityInfo and every list entry through their Clone methods into a new list, so
 * edits to the copy's list leave the source list untouched. Equality compares QualityInfo with its
 * == operator, the channel lists through CollectionAdditory.UniqueCollectionEquals, and the two
 * status fields. The hash uses only the file status, and ToString reports only the first channel
 * entry that is not in control.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quavito.Hematology.Utility;
using System.Globalization;

namespace Quavito.Hematology.CommonTypes
{
    public class QCFileOutOfControlStatus : ICloneable, IEquatable<QCFileOutOfControlStatus>
    {
        /// <summary>
        /// The fresh QualityInfo and the empty list let the copy constructor dereference both
        /// members on a default-constructed instance.
        /// </summary>
        private QualityInfo qualityInfo = new QualityInfo();
        private QCPointControlStatus fileControlStatus;
        private QCOutOfControlStatusAction fileControlAction;
        private List<QCCountChannelOutOfControlStatus> countChannelControlStatus = new List<QCCountChannelOutOfControlStatus>();

        public QCFileOutOfControlStatus()
        { }

        public QCFileOutOfControlStatus(
            QualityInfo srcQualityInfo,
            QCOutOfControlStatusAction srcFileControlAction,
            QCPointControlStatus srcFileControlStatus,
            List<QCCountChannelOutOfControlStatus> srcCountChannelOutOfControlStatus)
        {
            // The list is checked before QualityInfo, so when both are null the exception names
            // the list parameter.
            if (srcCountChannelOutOfControlStatus == null)
            {
                throw new ArgumentNullException("srcCountChannelOutOfControlStatus");
            }
            if (null == srcQualityInfo)
            {
                throw new ArgumentNullException("srcQualityInfo");
            }
            this.qualityInfo = srcQualityInfo;
            this.fileControlAction = srcFileControlAction;
            this.fileControlStatus = srcFileControlStatus;
            // The caller's list is kept by reference, so items the caller adds to it later also
            // appear here. The copy constructor gives an independent list.
            this.countChannelControlStatus = srcCountChannelOutOfControlStatus;
        }

        public QCFileOutOfControlStatus(QCFileOutOfControlStatus src)
        {
            if (src == null)
            {
                throw new ArgumentNullException("src");
            }

            // Requires src's QualityInfo and channel list to be non-null, because both are
            // dereferenced. The default constructor provides them, but the setters can replace
            // either one with null.
            this.qualityInfo = (QualityInfo)src.qualityInfo.Clone();
            this.fileControlStatus = src.fileControlStatus;
            this.fileControlAction = src.fileControlAction;
            // Each channel entry is cloned through its copy constructor and gathered into a new
            // list, so the two lists share no entries.
            this.countChannelControlStatus = src.countChannelControlStatus.Select<QCCountChannelOutOfControlStatus, QCCountChannelOutOfControlStatus>(
                info => (QCCountChannelOutOfControlStatus)info.Clone()).ToList();
        }

        public QualityInfo QCFileBasicInfo
        {
            get
            {
                return qualityInfo;
            }
            set
            {
                qualityInfo = value;
            }
        }

        public QCOutOfControlStatusAction FileControlAction
        {
            get
            {
                return fileControlAction;
            }
            set
            {
                fileControlAction = value;
            }
        }

        public QCPointControlStatus FileControlStatus
        {
            get
            {
                return fileControlStatus;
            }
            set
            {
                fileControlStatus = value;
            }
        }

        public List<QCCountChannelOutOfControlStatus> CountChannelOutOfControlStatus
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

        public static bool operator ==(QCFileOutOfControlStatus obj1, QCFileOutOfControlStatus obj2)
        {
            return ObjectHelper.Equals(obj1, obj2);
        }

        public static bool operator !=(QCFileOutOfControlStatus obj1, QCFileOutOfControlStatus obj2)
        {
            return !ObjectHelper.Equals(obj1, obj2);
        }

        public object Clone()
        {
            return new QCFileOutOfControlStatus(this);
        }

        public bool Equals(QCFileOutOfControlStatus other)
        {
            if (ReferenceEquals(other, null))
            {
                return false;
            }
            // The channel lists are compared by CollectionAdditory.UniqueCollectionEquals rather
            // than by reference identity, and QualityInfo goes through its own == operator.
            return this.qualityInfo == other.qualityInfo
                && CollectionAdditory.UniqueCollectionEquals(this.countChannelControlStatus, other.countChannelControlStatus)
                && this.fileControlStatus == other.fileControlStatus
                && this.fileControlAction == other.fileControlAction;
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as QCFileOutOfControlStatus);
        }

        public override int GetHashCode()
        {
            // The hash uses only the file status, which Equals also compares, so equal instances
            // land in the same bucket.
            return fileControlStatus.GetHashCode();
        }

        public override string ToString()
        {
            // A null list, or one whose entries are all InControl, yields null, which
            // String.Format writes as empty text. Otherwise only the first entry in list order
            // that is not in control is shown.
            QCCountChannelOutOfControlStatus firstOutOfControlCountChannelStatus = this.countChannelControlStatus == null ? null :
                this.countChannelControlStatus.FirstOrDefault<QCCountChannelOutOfControlStatus>(s => s.CountChannelControlStatus != QCPointControlStatus.InControl);

            return String.Format(CultureInfo.CurrentCulture, "QCFileOutOfControlStatus(qualityInfo={0}, firstOutOfControlCountChannelStatus={1})", this.qualityInfo, firstOutOfControlCountChannelStatus);
        }

    }
}
