/*
 * Holds one sample row's original identifier, original sample ID and tube position, plus a
 * replacement sample ID and a status recording whether and how it was changed. Modify is the only
 * way to set the replacement ID and status. A manual edit replaces any earlier value, while an
 * automatic edit applies only while the row is still unchanged. GroupKey pairs the replacement ID
 * with the tube position so rows can be compared or grouped by both.
 */
using Quavito.Hematology.CommonTypes;
namespace LabXpertDmuClient
{
    using System;
    using System.Globalization;

    using Quavito.Hematology.LabXpertServices;

    internal class ModifyViewModel
    {
        /// <summary>
        /// Fixed at construction; only the tube position is checked for null.
        /// </summary>
        private readonly string identifier = string.Empty;
        private readonly string originSampleID = string.Empty;

        private readonly TubePosition tubePosition;

        /// <summary>
        /// Starts as None, so Changed is false until Modify succeeds.
        /// </summary>
        private ModifyStatus status;
        private string newSampleID = string.Empty;

        public ModifyViewModel(string srcIdentifier, string srcOriginSampleID, TubePosition srcTubePosition)
        {
            if (srcTubePosition == null)
            {
                throw new ArgumentNullException("srcTubePosition");
            }

            this.identifier = srcIdentifier;
            this.originSampleID = srcOriginSampleID;
            this.tubePosition = srcTubePosition;
        }

        /// <summary>
        /// Ordering matters to Modify: once a row is ManualModified or AutoModified, only a manual
        /// edit can overwrite it.
        /// </summary>
        internal enum ModifyStatus
        {
            None,
            ManualModified,
            AutoModified
        }

        internal GroupKey ModifyGroupKey
        {
            get
            {
                // A new key is built on every read, so it reflects the current replacement ID and
                // never holds on to an older value.
                return new GroupKey { NewSampleID = this.newSampleID, Position = this.tubePosition };
            }
        }

        public string Identifier
        {
            get
            {
                return this.identifier;
            }
        }

        public string OriginSampleID
        {
            get
            {
                return this.originSampleID;
            }
        }

        public TubePosition TubePosition
        {
            get
            {
                return this.tubePosition;
            }
        }

        public bool Changed
        {
            get
            {
                return this.status != ModifyStatus.None;
            }
        }

        public bool IsAutoModified
        {
            get
            {
                return this.status == ModifyStatus.AutoModified;
            }
        }

        public ModifyStatus Status
        {
            get
            {
                return this.status;
            }
        }

        public string NewSampleID
        {
            get
            {
                return this.newSampleID;
            }
        }

        public override string ToString()
        {
            return string.Format(CultureInfo.CurrentCulture, "ModifyViewModel(identifier={0}, newSampleID={1}, status={2})", this.identifier, this.newSampleID, this.status);
        }

        public bool Modify(string srcNewSampleID, bool isManualEdit)
        {
            // Rejects a repeat of the value already applied, so callers get false when nothing
            // would change. While the status is None this check is skipped, so even a first value
            // equal to the empty default is applied.
            if (this.Changed && this.newSampleID == srcNewSampleID)
            {
                return false;
            }

            // Automatic edits never override an earlier edit. Example: Modify("A", false) gives
            // AutoModified and returns true; Modify("B", false) then returns false; Modify("B",
            // true) gives ManualModified and returns true.
            if (this.status != ModifyStatus.None && !isManualEdit)
            {
                return false;
            }

            this.newSampleID = srcNewSampleID;
            this.status = isManualEdit ? ModifyStatus.ManualModified : ModifyStatus.AutoModified;

            return true;
        }

        internal class GroupKey : IEquatable<GroupKey>
        {
            private string newSampleID = string.Empty;
            private TubePosition position;

            public string NewSampleID
            {
                get
                {
                    return this.newSampleID;
                }

                set
                {
                    this.newSampleID = value;
                }
            }

            public TubePosition Position
            {
                get
                {
                    return this.position;
                }

                set
                {
                    this.position = value;
                }
            }

            /// <summary>
            /// Two keys are equal when their replacement IDs match and UIHelper.IsSameTube accepts
            /// their positions.
            /// </summary>
            public bool Equals(GroupKey other)
            {
                if (object.ReferenceEquals(other, null))
                {
                    return false;
                }

                return this.newSampleID == other.newSampleID && UIHelper.IsSameTube(this.position, other.position);
            }

            public override bool Equals(object obj)
            {
                return this.Equals(obj as GroupKey);
            }

            /// <summary>
            /// Only the ID is hashed, so keys that Equals treats as equal always share a hash, and
            /// keys with the same ID on different tubes fall into the same bucket.
            /// </summary>
            public override int GetHashCode()
            {
                return this.newSampleID.GetHashCode();
            }
        }
    }
}
