/*
 * Defines the observation types of a third-party scanning test as a chain of classes: the base
 * holds a remark and a confirmation flag, the frames layer adds a list of frame IDs, the
 * morphology layer adds a list of morphology entries, and the PLT and RBC observations each add a
 * basic-info record. All of them lock on the owning test's SyncObj, so reads and writes across one
 * test's observations are serialized together. Morphologies and basic info are cloned on both read
 * and write, and frame objects are resolved from the test by ID on each read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quavito.Hematology.CommonTypes;

namespace Quavito.Hematology.CoreDomains
{
    #region ThirdPartyScanningObservationBase

    internal class ThirdPartyScanningObservationBase : EntityObject<String>, IThirdPartyScanningObservationBase
    {
        #region Protected Fields

        /// <summary>
        /// Protected so subclasses can call the test directly, as the frames layer does for
        /// GetFrames.
        /// </summary>
        protected ThirdPartyScanningTest owner;
        protected Boolean isComfirmResult;
        protected String remark = String.Empty;

        #endregion

        #region Constructors

        internal ThirdPartyScanningObservationBase(ThirdPartyScanningTest srcOwner, String srcIdentifier)
            : base(srcIdentifier)
        {
            // A null owner is rejected here because SyncObj and the frame lookups dereference it
            // on every access.
            if (srcOwner == null)
            {
                throw new ArgumentNullException("srcOwner");
            }

            this.owner = srcOwner;
        }

        #endregion

        #region Internal Properties

        /// <summary>
        /// Forwards to the test's lock object, the same one reached by the cell categories of this
        /// observation, so no observation has a lock of its own.
        /// </summary>
        internal Object SyncObj
        {
            get
            {
                return this.owner.SyncObj;
            }
        }

        internal ThirdPartyScanningTest Owner
        {
            get
            {
                return this.owner;
            }
        }

        #endregion

        #region IThirdPartyScanningObservationBase Members

        public String Remark
        {
            get
            {
                lock (this.SyncObj)
                {
                    return this.remark;
                }
            }
            set
            {
                lock (this.SyncObj)
                {
                    this.remark = value;
                }
            }
        }

        public Boolean IsComfirmResult
        {
            get
            {
                lock (this.SyncObj)
                {
                    return this.isComfirmResult;
                }
            }
            // The setter is internal, so code outside this assembly can read the confirmation flag
            // but not change it.
            internal set
            {
                lock (this.SyncObj)
                {
                    this.isComfirmResult = value;
                }
            }
        }

        #endregion
    }

    #endregion

    #region ThirdPartyScanningObservationWithFrames

    internal class ThirdPartyScanningObservationWithFrames : ThirdPartyScanningObservationBase, IThirdPartyScanningObservationWithFrames
    {
        /// <summary>
        /// Holds only IDs; the frame objects are kept by the owning test and looked up when Frames
        /// is read.
        /// </summary>
        protected List<String> frameIds = new List<String>();

        #region Constructors

        internal ThirdPartyScanningObservationWithFrames(ThirdPartyScanningTest srcOwner, String srcIdentifier)
            : base(srcOwner, srcIdentifier)
        {
        }

        #endregion

        #region Internal Properties

        internal List<String> FrameIdsInternal
        {
            get
            {
                lock (this.SyncObj)
                {
                    // Returns a copy so callers cannot change the stored IDs through the result.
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

        #region IThirdPartyScanningObservationWithFrames Members

        public List<IThirdPartyScanningFrame> Frames
        {
            get
            {
                lock (this.SyncObj)
                {
                    // Each read asks the test again, so the result follows the test's current
                    // frames for these IDs; the generic argument selects IThirdPartyScanningFrame
                    // as the element type.
                    return this.owner.GetFrames<IThirdPartyScanningFrame>(this.frameIds);
                }
            }
        }

        #endregion
    }

    #endregion

    #region ThirdPartyScanningObservationWithMophology

    internal class ThirdPartyScanningObservationWithMophology : ThirdPartyScanningObservationWithFrames, IThirdPartyScanningObservationWithMophology
    {
        protected List<ThirdPartyScanningMophology> mophologies = new List<ThirdPartyScanningMophology>();

        #region Constructors

        internal ThirdPartyScanningObservationWithMophology(ThirdPartyScanningTest srcOwner, String srcIdentifier)
            : base(srcOwner, srcIdentifier)
        {
        }

        #endregion

        #region IThirdPartyScanningObservationWithMophology Members

        public List<ThirdPartyScanningMophology> Mophologies
        {
            get
            {
                lock (this.SyncObj)
                {
                    // Each element is cloned on read and on write and a new list is built, so
                    // neither the caller's list nor its entries are shared with this observation;
                    // a null list passed to the setter makes Select throw ArgumentNullException.
                    return this.mophologies.Select(m => (ThirdPartyScanningMophology)m.Clone()).ToList();
                }
            }
            set
            {
                lock (this.SyncObj)
                {
                    this.mophologies = value.Select(m => (ThirdPartyScanningMophology)m.Clone()).ToList();
                }
            }
        }

        #endregion
    }

    #endregion

    #region ThirdPartyScanningOtherObservation

    /// <summary>
    /// Adds nothing to the frames layer; it carries the IThirdPartyScanningOtherObservation
    /// interface for observations that have frames but no morphology list or basic info.
    /// </summary>
    internal class ThirdPartyScanningOtherObservation : ThirdPartyScanningObservationWithFrames, IThirdPartyScanningOtherObservation
    {
        #region Constructors

        internal ThirdPartyScanningOtherObservation(ThirdPartyScanningTest srcOwner, String srcIdentifier)
            : base(srcOwner, srcIdentifier)
        {
        }

        #endregion
    }

    #endregion

    #region ThirdPartyScanningPltObservation

    /// <summary>
    /// Takes its morphology list and frames from the base classes and adds a PLT basic-info record.
    /// </summary>
    internal class ThirdPartyScanningPltObservation : ThirdPartyScanningObservationWithMophology, IThirdPartyScanningPltObservation
    {
        private ThirdPartyScanningPLTMophologyBasicInfo basicInfo = new ThirdPartyScanningPLTMophologyBasicInfo();

        #region Constructors

        internal ThirdPartyScanningPltObservation(ThirdPartyScanningTest srcOwner, String srcIdentifier)
            : base(srcOwner, srcIdentifier)
        {
        }

        #endregion

        #region IThirdPartyScanningPltObservation Properties

        public ThirdPartyScanningPLTMophologyBasicInfo BasicInfo
        {
            get
            {
                lock (this.SyncObj)
                {
                    // Cloned in both directions, as with the morphologies, so the stored record is
                    // never handed out or taken over; a null value passed to the setter throws
                    // NullReferenceException.
                    return (ThirdPartyScanningPLTMophologyBasicInfo)this.basicInfo.Clone();
                }
            }
            set
            {
                lock (this.SyncObj)
                {
                    this.basicInfo = (ThirdPartyScanningPLTMophologyBasicInfo)value.Clone();
                }
            }
        }

        #endregion
    }

    #endregion

    #region ThirdPartyScanningRbcObservation

    /// <summary>
    /// Mirrors the PLT observation but stores an RBC basic-info record, with the same cloning on
    /// read and on write.
    /// </summary>
    internal class ThirdPartyScanningRbcObservation : ThirdPartyScanningObservationWithMophology, IThirdPartyScanningRbcObservation
    {
        private ThirdPartyScanningRBCMophologyBasicInfo basicInfo = new ThirdPartyScanningRBCMophologyBasicInfo();

        #region Constructors

        internal ThirdPartyScanningRbcObservation(ThirdPartyScanningTest srcOwner, String srcIdentifier)
            : base(srcOwner, srcIdentifier)
        {
        }

        #endregion

        #region IThirdPartyScanningRbcObservation Properties

        public ThirdPartyScanningRBCMophologyBasicInfo BasicInfo
        {
            get
            {
                lock (this.SyncObj)
                {
                    return (ThirdPartyScanningRBCMophologyBasicInfo)this.basicInfo.Clone();
                }
            }
            set
            {
                lock (this.SyncObj)
                {
                    this.basicInfo = (ThirdPartyScanningRBCMophologyBasicInfo)value.Clone();
                }
            }
        }

        #endregion
    }

    #endregion
}
