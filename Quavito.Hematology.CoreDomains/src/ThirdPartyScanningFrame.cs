/*
 * Models a single scanned frame of a third-party scanning test, holding its state and image, plus
 * a subclass for frames that belong to cell categories. Every accessor locks on the owning test's
 * SyncObj, so frame updates share one lock with that test's observations and categories.
 * ChangeSelection derives the new state through ScanningFrameStateHelper and returns the state
 * that held before the change.
 */
using System;
using Quavito.Hematology.CommonTypes;

namespace Quavito.Hematology.CoreDomains
{
    #region ThirdPartyScanningFrame

    internal class ThirdPartyScanningFrame : EntityObject<String>, IThirdPartyScanningFrame
    {
        #region Membary Variables

        private ThirdPartyScanningTest owner;
        private ThirdPartyScanningFrameState state;
        private ThirdPartyScanningFrameImage image = new ThirdPartyScanningFrameImage();

        #endregion

        #region Constructors

        /// <summary>
        /// A null owner is rejected up front because SyncObj dereferences it on every property
        /// access.
        /// </summary>
        internal ThirdPartyScanningFrame(ThirdPartyScanningTest srcOwner, String srcIdentifier)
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

        private Object SyncObj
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

        #region IThirdPartyScanningFrame Members

        public ThirdPartyScanningFrameState State
        {
            get
            {
                lock (this.SyncObj)
                {
                    return this.state;
                }
            }
            set
            {
                lock (this.SyncObj)
                {
                    this.state = value;
                }
            }
        }

        /// <summary>
        /// Unlike the measurement and basic-info properties of the observation classes, this
        /// property applies no Clone on get or set.
        /// </summary>
        public ThirdPartyScanningFrameImage Image
        {
            get
            {
                lock (this.SyncObj)
                {
                    return this.image;
                }
            }
            set
            {
                lock (this.SyncObj)
                {
                    this.image = value;
                }
            }
        }

        #endregion

        internal ThirdPartyScanningFrameState ChangeSelection(Boolean isSelected)
        {
            lock (this.SyncObj)
            {
                // Reading the old state and writing the new one inside a single lock keeps another
                // thread from changing the state in between; the old value is returned to the
                // caller.
                ThirdPartyScanningFrameState oldState = this.state;
                this.state = ScanningFrameStateHelper.ChangeSelection(oldState, isSelected);
                return oldState;
            }
        }
    }

    #endregion



    #region HemaScanningCellCategoryFrame

    /// <summary>
    /// Adds no members of its own; it carries the IHemaScanningCellCategoryFrame interface, which
    /// is the type cell categories request when they resolve their frame IDs.
    /// </summary>
    internal class HemaScanningCellCategoryFrame : ThirdPartyScanningFrame, IHemaScanningCellCategoryFrame
    {
        #region Internal Constructor

        internal HemaScanningCellCategoryFrame(ThirdPartyScanningTest srcOwner, String srcIdentifier)
            : base(srcOwner, srcIdentifier)
        {
        }

        #endregion
    }

    #endregion
}
