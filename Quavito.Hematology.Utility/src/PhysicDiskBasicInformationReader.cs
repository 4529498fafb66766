/*
 * Reports whether a physical disk is a solid state drive and lists its partitions through a
 * PhysicalDiskHandle, querying each only on first access and caching the answer until Reset.
 */
using System;
using System.Collections.Generic;
using PhysicalDrive = System.IntPtr;

namespace Quavito.Hematology.Utility
{
    /// <summary>
    /// Describing physic disk basic information
    /// </summary>
    public class PhysicDiskBasicInformationReader
    {
        #region Fields

        /// <summary>
        /// handle holder
        /// </summary>
        private PhysicalDiskHandle handle;

        /// <summary>
        /// disk is solid state driver or not
        /// </summary>
        private Lazy<bool> isSSD;

        private Lazy<List<DiskPartitionInformation>> partitions;

        #endregion

        #region Constructor

        /// <summary>
        /// constructor
        /// </summary> 
        public PhysicDiskBasicInformationReader(PhysicalDiskHandle srcHandle)
        {
            if (srcHandle == null)
                throw new ArgumentNullException("srcHandle");
            this.handle = srcHandle;
            this.Reset();
        }

        #endregion


        #region Properties

        public bool IsSSD
        {
            get { return this.isSSD.Value; }
        }

        /// <summary>
        /// Returns the same cached list to every caller until Reset, so changes made to it are seen
        /// by later readers.
        /// </summary>
        public List<DiskPartitionInformation> Partitions
        {
            get { return this.partitions.Value; }
        }

        #endregion

        public void Reset()
        {
            // The constructor calls Reset so both Lazy fields exist before any property read;
            // Reset swaps in fresh instances, so the next read queries the handle again, and with
            // isThreadSafe false the first reads must not run on several threads.
            this.isSSD = new Lazy<bool>(() => this.handle.CheckIsSSD(),false);
            this.partitions = new Lazy<List<DiskPartitionInformation>>(
                () => this.handle.GetPartitionInformation(),false);
        }
    }
}
