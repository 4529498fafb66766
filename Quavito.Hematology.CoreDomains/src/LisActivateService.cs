/*
 * Holds one process-wide ILis instance and drives its lifecycle through a static singleton.
 * Initialize registers an ILis, Activate starts it with two directories, Renew applies a
 * CommunicationInfo to it, and Uninitialize clears the slot and stops it. Activate and Renew
 * return false until Initialize has succeeded, and Initialize is refused again until Uninitialize
 * clears the slot. Each method logs its inputs and result in a finally block, so the log entry is
 * written on early returns and when an ILis call throws.
 */
using System;
using Quavito.Hematology.CommonTypes;
using Quavito.Hematology.Logger;


namespace Quavito.Hematology.CoreDomains
{
    public class LisActivateService : ILisActivateService
    {
        /// <summary>
        /// Guarded by lock(this); null means no ILis is registered.
        /// </summary>
        private ILis activeLis;

        /// <summary>
        /// Private so the static instance is the only object of this class.
        /// </summary>
        private LisActivateService()
        {
        }

        public static ILisActivateService Instance
        {
            get
            {
                return LisActivateService.instance;
            }
        }

        public ILis ActiveLis
        {
            get
            {
                // Reads the field under the same lock the writers use; callers get a snapshot that
                // may be replaced right after.
                var currentLis = default(ILis);
                lock (this)
                {
                    currentLis = activeLis;
                }
                return currentLis;
            }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="lis"></param>
        /// <returns></returns>
        public bool Initialize(ILis lis)
        {

            if (lis == null)
            {
                throw new ArgumentNullException("lis");
            }
            var currentLis = default(ILis);
            var isSuccess = false;
            try
            {
                lock (this)
                {
                    currentLis = activeLis;
                    // A second Initialize without an Uninitialize returns false and keeps the
                    // first ILis.
                    if (currentLis != null)
                    {
                        return false;
                    }
                    activeLis = lis;
                }
                // Set only after the lock is released, so the finally block logs false when
                // registration was refused.
                isSuccess = true;
                return isSuccess;
            }
            finally
            {
                // currentLis is the value found before registering, so it is null in the log when
                // registration succeeded.
                TraceLogger.RecordInfo("LisActivateService.Initialize:finished, lis is {0}, currentLis is {1}, isSuccess is {2}.",
                                   lis,
                                   currentLis,
                                   isSuccess);
            }
        }

        public bool Activate(
                                string lisDir,
                                string cacheDir)
        {
            var startingLis = default(ILis);
            var startRes = false;
            var isSuccess = false;
            try
            {
                lock (this)
                {
                    startingLis = activeLis;
                }
                // Nothing is registered, so nothing is started.
                if (startingLis == null)
                {
                    return false;
                }
                // Start runs outside the lock, so other callers are not blocked while it runs.
                startRes = startingLis.Start(lisDir, cacheDir);
                isSuccess = startRes;
                return isSuccess;
            }
            finally
            {
                TraceLogger.RecordInfo("LisActivateService.Activate:finished, startingLis is {0}, startRes is {1}, isSuccess is {2}.",
                         startingLis,
                         startRes,
                         isSuccess);
            }
        }

        public bool Uninitialize()
        {
            var stoppingLis = default(ILis);
            var stopRes = false;
            var isSuccess = false;
            try
            {
                lock (this)
                {
                    stoppingLis = activeLis;
                    // The slot is cleared before Stop runs, so a new Initialize can succeed while
                    // the old ILis is still stopping.
                    activeLis = null;
                }
                if (stoppingLis == null)
                {
                    return false;
                }

                // The slot stays cleared even if Stop returns false.
                stopRes = stoppingLis.Stop();

                isSuccess = stopRes;
                return isSuccess;
            }
            finally
            {
                TraceLogger.RecordInfo("LisActivateService.Uninitialize:finished, stoppingLis is {0}, stopRes is {1}, isSuccess is {2}.",
                                           stoppingLis,
                                 stopRes,
                                 isSuccess);
            }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="info"></param>
        /// <returns></returns>
        public bool Renew(CommunicationInfo info, string lisDir, string cacheDir)
        {
            if (info == null)
            {
                throw new ArgumentNullException("info");
            }
            // This local has the same name as the field; the log uses the snapshot taken from
            // ActiveLis.
            var activeLis = default(ILis);
            var applyRes = false;
            var isSuccess = false;
            try
            {
                activeLis = this.ActiveLis;
                if (activeLis == null)
                {
                    return false;
                }

                applyRes = this.activeLis.ApplyInfo(info, lisDir, cacheDir);
                isSuccess = applyRes;
                return isSuccess;
            }
            finally
            {
                TraceLogger.RecordInfo("LisActivateService.Renew:finished, info is {0}, activeLis is {1}, applyRes is {2}, isSuccess is {3}.",
                           info,
                           activeLis,
                           applyRes,
                           isSuccess);
            }
        }

        /// <summary>
        /// Created by the static initializer before Instance first returns it.
        /// </summary>
        private static LisActivateService instance = new LisActivateService();

    }
}
