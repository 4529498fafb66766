/*
 * Reads two volume properties through a VolumeHandle lazily, querying each one on first access and
 * caching the result until Reset discards it.
 */
using System;
using System.Collections.Generic;

namespace Quavito.Hematology.Utility
{
    /// <summary>
    /// Reader of volume basic information.
    /// </summary>
    public class VolumeBasicInformationReader
    {
        // ------------------------------------------------------
        // members of VolumeBasicInformationReader
        // ------------------------------------------------------

        #region members of VolumeReader

        // 0. internal members:
        private VolumeHandle handle;

        /// <summary>
        /// These are created non-thread-safe, so first access from several threads at once is not
        /// guarded.
        /// </summary>
        private Lazy<bool> isSSD;
        private Lazy<List<VolumeDiskExtent>> diskExtents;
        #endregion members of VolumeReader

        // -------------------------------------------------------
        // properties
        // -------------------------------------------------------
        public VolumeBasicInformationReader(VolumeHandle srcHandle)
        {
            if (srcHandle == null)
            {
                throw new ArgumentNullException("srcHandle");
            }

            this.handle = srcHandle;
            // Reset must run here so both Lazy fields exist before any property is read.
            this.Reset();
        }

        public bool IsSSD
        {
            get
            {
                return this.isSSD.Value;
            }
        }

        public List<VolumeDiskExtent> DiskExtents
        {
            get
            {
                // The same list instance is returned until Reset, so changes a caller makes to it
                // are seen by later readers.
                return this.diskExtents.Value;
            }
        }

        // -------------------------------------------------------
        // methods
        // -------------------------------------------------------
        public void Reset()
        {
            // Nothing is queried here; the handle is only called on the next property read.
            this.isSSD = new Lazy<bool>(() => this.handle.CheckIsSSD(), false);
            this.diskExtents = new Lazy<List<VolumeDiskExtent>>(() => this.handle.GetVolumeDiskExtents(), false);
        }
    }
}
