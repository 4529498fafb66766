/*
 * Represents one cell category inside a third-party scanning observation: a type label, a
 * measurement and the IDs of the frames that show this category. The category locks on its owning
 * observation's SyncObj, which in turn comes from that observation's test, so the category and its
 * observation are serialized by one lock. Only frame IDs are kept here, and the frame objects are
 * fetched from the test each time Frames is read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quavito.Hematology.CommonTypes;

namespace Quavito.Hematology.CoreDomains
{
    #region ThirdPartyScanningCellCategory

    internal class ThirdPartyScanningCellCategory : EntityObject<String>, IThirdPartyScanningCellCategory
    {
        #region Membary Variables

        private ThirdPartyScanningObservationBase owner;
        private String type = String.Empty;
        private ThirdPartyScanningCellCategoryMeasurement measurement = new ThirdPartyScanningCellCategoryMeasurement();
        private List<String> frameIds = new List<String>();

        #endregion

        #region Constructors

        /// <summary>
        /// Throws ArgumentNullException when srcOwner is null, because every property reaches the
        /// lock, and the frame lookup, through the owner.
        /// </summary>
        internal ThirdPartyScanningCellCategory(ThirdPartyScanningObservationBase srcOwner, String srcIdentifier)
            : base(srcIdentifier)
        {
            if (srcOwner == null)
            {
                throw new ArgumentNullException("srcOwner");
            }

            this.owner = srcOwner;
        }

        #endregion

        #region Internal Properties

        /// <summary>
        /// Returns the owner's lock object rather than one of its own, so updates made here and on
        /// the owning observation cannot interleave.
        /// </summary>
        internal Object SyncObj
        {
            get
            {
                return this.owner.SyncObj;
            }
        }

        internal ThirdPartyScanningObservationBase Owner
        {
            get
            {
                return this.owner;
            }
        }

        internal List<String> FrameIdsInternal
        {
            get
            {
                lock (this.SyncObj)
                {
                    // Hands back a copy of the ID list, so a caller adding or removing entries
                    // does not alter the stored list.
                    return this.frameIds.ToList();
                }
            }
            set
            {
                lock (this.SyncObj)
                {
                    this.frameIds = value;
                }
            }
        }

        #endregion

        #region IThirdPartyScanningCellCategory Members

        public String Type
        {
            get
            {
                lock (this.SyncObj)
                {
                    return this.type;
                }
            }
            set
            {
                lock (this.SyncObj)
                {
                    this.type = value;
                }
            }
        }

        public ThirdPartyScanningCellCategoryMeasurement Measurement
        {
            get
            {
                lock (this.SyncObj)
                {
                    // Both accessors go through Clone, so the caller never holds the stored
                    // measurement instance; a null value passed to the setter fails with
                    // NullReferenceException.
                    return (ThirdPartyScanningCellCategoryMeasurement)this.measurement.Clone();
                }
            }
            set
            {
                lock (this.SyncObj)
                {
                    this.measurement = (ThirdPartyScanningCellCategoryMeasurement)value.Clone();
                }
            }
        }

        public List<IHemaScanningCellCategoryFrame> Frames
        {
            get
            {
                lock (this.SyncObj)
                {
                    // Resolves the stored IDs to frame objects through the test that owns the
                    // observation, asking for the IHemaScanningCellCategoryFrame type; which IDs
                    // yield frames depends on that lookup.
                    return this.owner.Owner.GetFrames<IHemaScanningCellCategoryFrame>(this.frameIds);
                }
            }
        }

        public List<String> FrameIds
        {
            get
            {
                lock (this.SyncObj)
                {
                    // Unlike FrameIdsInternal, this read tolerates a null list and returns null
                    // instead of copying it.
                    return this.frameIds == null ? null : this.frameIds.ToList();
                }
            }
        }

        #endregion
    }

    #endregion
}
