/*
 * Keeps the active reference ranges, one per report type, in a process-wide singleton reached
 * through Instance. Initialize builds the map once. A second call returns false and leaves the map
 * as it is until Uninitialize clears it. Every read and write of activeRefRanges happens under a
 * lock on the instance. GetActiveRefRange returns null and logs when nothing is initialized or the
 * report type is absent.
 */
using System;
using System.Collections.Generic;
using Quavito.Hematology.CommonTypes;
using Quavito.Hematology.Logger;

namespace Quavito.Hematology.CoreDomains
{
    public class RefRangeActivateService : IRefRangeActivateService
    {
        #region Private integrant

        private static RefRangeActivateService instance = new RefRangeActivateService();

        /// <summary>
        /// Null means not initialized; any non-null map, even an empty one from an empty array,
        /// means initialized and blocks further Initialize calls.
        /// </summary>
        private Dictionary<ReportType, IRefRange> activeRefRanges = null;

        #endregion

        #region Private ctor

        /// <summary>
        /// The constructor is private, so outside code reaches the service only through the shared
        /// instance.
        /// </summary>
        private RefRangeActivateService() { }

        #endregion

        #region Public properties

        public static IRefRangeActivateService Instance
        {
            get
            {
                return instance;
            }
        }

        #endregion

        #region Public methods

        public bool Initialize(IRefRange[] refRanges)
        {
            if (refRanges == null)
            {
                throw new ArgumentNullException("refRange");
            }

            Dictionary<ReportType, IRefRange> currentRefRanges = null;
            bool isSuccess = false;
            try
            {
                lock (this)
                {
                    // Kept outside the lock so the finally log can show whether an existing map
                    // caused this call to return false.
                    currentRefRanges = activeRefRanges;
                    if (currentRefRanges != null)
                    {
                        return false;
                    }
                    activeRefRanges = new Dictionary<ReportType, IRefRange>();
                    foreach (IRefRange refRange in refRanges)
                    {
                        // Dictionary.Add throws on a duplicate report type; the exception
                        // propagates and the log shows isSuccess as false.
                        activeRefRanges.Add(refRange.ReportType, refRange);
                    }
                }
                isSuccess = true;
                return isSuccess;
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfo("RefRangeActivateService.Initialize:finished, refRanges is {0}, currentRefRanges is {1}, isSuccess is {2}.", refRanges, currentRefRanges, isSuccess);
            }
        }

        public bool Uninitialize()
        {
            try
            {
                lock (this)
                {
                    if (activeRefRanges == null)
                    {
                        return false;
                    }
                    activeRefRanges = null;
                }
                return true;
            }
            finally
            {
                // Logged on every call, whether or not a map was cleared.
                GenericLogger<TraceLogger>.RecordInfo("RefRangeActivateService.Uninitialize:finished");
            }
        }

        public IRefRange GetActiveRefRange(ReportType reportType)
        {
            lock (this)
            {
                IRefRange refRange = null;
                if (activeRefRanges != null && activeRefRanges.ContainsKey(reportType))
                {
                    refRange = activeRefRanges[reportType];
                }
                else
                {
                    // Logs both when the service is uninitialized and when the type has no range;
                    // callers get null in both cases.
                    GenericLogger<TraceLogger>.RecordInfo("RefRangeActivateService.GetActiveRefRange: fail, reportType is {0}", reportType);
                }
                return refRange;
            }
        }

        #endregion

    }
}
