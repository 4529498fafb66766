/*
 * Holds one IVD channel's out-of-control state: its channel type, status and action, plus a list
 * of per-file statuses, each of which holds per-count-channel statuses. Copying walks down this
 * tree. The copy constructor clones each file entry, and each file clone builds new channel
 * entries, so Clone returns a copy whose lists are separate from the source lists. Equality checks
 * the channel type, the file list through CollectionAdditory.UniqueCollectionEquals, the action
 * and the status. The hash reads only the channel type.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Quavito.Hematology.Utility;

namespace Quavito.Hematology.CommonTypes
{
    public class QCIVDChannelOutOfControlStatus : ICloneable, IEquatable<QCIVDChannelOutOfControlStatus>
    {
        private InstrumentQCChannelType ivdChannelType;
        private QCOutOfControlStatusAction ivdChannelControlAction;
        private QCPointControlStatus ivdChannelControlStatus;
        private List<QCFileOutOfControlStatus> fileControlStatus = new List<QCFileOutOfControlStatus>();

        /// <summary>
        /// The file list starts empty rather than null, so the copy constructor can enumerate it on
        /// a default-constructed instance.
        /// </summary>
        public QCIVDChannelOutOfControlStatus()
        { }

        public QCIVDChannelOutOfControlStatus(InstrumentQCChannelType srcIvdChannelType,
                                                QCOutOfControlStatusAction srcIvdChannelControlAction,
                                                QCPointControlStatus srcIvdChannelControlStatus,
                                                List<QCFileOutOfControlStatus> srcFileControlStatus)
        {
            // Only the list is checked, and the other three arguments are stored as given.
            if (srcFileControlStatus == null)
            {
                throw new ArgumentNullException("srcFileControlStatus");
            }

            this.ivdChannelType = srcIvdChannelType;
            this.ivdChannelControlAction = srcIvdChannelControlAction;
            this.ivdChannelControlStatus = srcIvdChannelControlStatus;
            // The list is stored by reference, so the caller and this object share it until one
            // side replaces it.
            fileControlStatus = srcFileControlStatus;
        }

        public QCIVDChannelOutOfControlStatus(QCIVDChannelOutOfControlStatus src)
        {
            if (src == null)
            {
                throw new ArgumentNullException("src");
            }

            this.ivdChannelType = src.ivdChannelType;
            this.ivdChannelControlStatus = src.ivdChannelControlStatus;
            this.ivdChannelControlAction = src.ivdChannelControlAction;
            // Throws if src's list was set to null. Otherwise each file entry is copied through
            // QCFileOutOfControlStatus.Clone, which in turn clones that entry's own channel list.
            this.fileControlStatus = src.fileControlStatus.Select<QCFileOutOfControlStatus, QCFileOutOfControlStatus>(
                info => (QCFileOutOfControlStatus)info.Clone()).ToList();
        }

        public InstrumentQCChannelType IvdChannelType
        {
            get
            {
                return ivdChannelType;
            }
            set
            {
                ivdChannelType = value;
            }
        }

        public QCPointControlStatus IvdChannelControlStatus
        {
            get
            {
                return ivdChannelControlStatus;
            }
            set
            {
                ivdChannelControlStatus = value;
            }
        }

        public QCOutOfControlStatusAction IvdChannelControlAction
        {
            get
            {
                return ivdChannelControlAction;
            }
            set
            {
                ivdChannelControlAction = value;
            }
        }

        /// <summary>
        /// Returns and accepts the live list, so a caller that adds or removes entries changes this
        /// object's state and its equality.
        /// </summary>
        public List<QCFileOutOfControlStatus> FileControlStatus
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

        public static bool operator ==(QCIVDChannelOutOfControlStatus obj1, QCIVDChannelOutOfControlStatus obj2)
        {
            return ObjectHelper.Equals(obj1, obj2);
        }

        public static bool operator !=(QCIVDChannelOutOfControlStatus obj1, QCIVDChannelOutOfControlStatus obj2)
        {
            return !ObjectHelper.Equals(obj1, obj2);
        }

        public object Clone()
        {
            return new QCIVDChannelOutOfControlStatus(this);
        }

        public bool Equals(QCIVDChannelOutOfControlStatus other)
        {
            if (ReferenceEquals(other, null))
            {
                return false;
            }
            // The channel type is compared first, and && short-circuits, so instances for
            // different channels are rejected before the file lists are walked.
            return this.ivdChannelType == other.ivdChannelType
                && CollectionAdditory.UniqueCollectionEquals(this.fileControlStatus, other.fileControlStatus)
                && this.ivdChannelControlAction == other.ivdChannelControlAction
                && this.ivdChannelControlStatus == other.ivdChannelControlStatus;
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as QCIVDChannelOutOfControlStatus);
        }

        public override int GetHashCode()
        {
            // The hash reads only the channel type, which Equals also compares. For example,
            // statuses for the same channel under different actions share a hash value.
            return ivdChannelType.GetHashCode();
        }

        public override string ToString()
        {
            // Picks the first file in list order whose own status is not InControl. A null list,
            // or a list with no such file, prints as empty text.
            QCFileOutOfControlStatus firstOutOfControlFileStatus = this.fileControlStatus == null ? null :
                this.fileControlStatus.FirstOrDefault<QCFileOutOfControlStatus>(s => s.FileControlStatus != QCPointControlStatus.InControl);

            return String.Format(CultureInfo.CurrentCulture, "QCIVDChannelOutOfControlStatus(ivdChannelType={0}, firstOutOfControlFileStatus={1})", this.ivdChannelType, firstOutOfControlFileStatus);
        }
    }
}
