/*
 * Keeps the single active IHCP behind one shared instance, with the field guarded by a lock on
 * that instance. Initialize records an HCP and starts it, Uninitialize detaches and stops it, and
 * ActiveHCP reads it.
 */
namespace Quavito.Hematology.CoreDomains
{
	using System;

    using Logger = Quavito.Hematology.Logger;

    public class HCPActivateService : IHCPActivateService
    {
        static HCPActivateService instance = new HCPActivateService();

        private IHCP activeHCP = null;

        private HCPActivateService()
        {
        }

        public static IHCPActivateService Instance
        {
            get { return instance; }
        }

        public IHCP ActiveHCP
        {
            get
            {
                lock (this)
                {
                    return activeHCP;
                }
            }
        }

        public bool Initialize(IHCP hcp, String dataDir)
        {
            if (hcp == null)
            {
                throw new ArgumentNullException("hcp");
            }

            bool startRes = false;
            bool isSuccess = false;
            try
            {
                lock (this)
                {
                    // The HCP becomes active before Start runs and stays active even if Start
                    // returns false or throws; a previously active one is replaced without a Stop
                    // call.
                    this.activeHCP = hcp;
                }

                // Start runs outside the lock, so ActiveHCP readers are not blocked while it runs.
                startRes = hcp.Start(dataDir);
                return isSuccess = startRes;
            }
            finally
            {
                // The finally block logs every call, including ones that throw, in which case
                // isSuccess is still false.
                Logger.GenericLogger<Logger.TraceLogger>.RecordInfo("HCPActivateService.Initialize:finished, hcp is {0}, startRes is {1}, isSuccess is {2}, dataDir is {3}.", hcp, startRes, isSuccess, dataDir);
            }
        }

        public bool Uninitialize()
        {
            IHCP hcpNeedToStop = null;
            bool stopRes = false;
            bool isSuccess = false;
            try
            {
                lock (this)
                {
                    // Swapping to null inside the lock lets only one of several concurrent callers
                    // get the HCP to stop; the others see null and return false.
                    hcpNeedToStop = this.activeHCP;
                    this.activeHCP = null;
                }

                if (hcpNeedToStop == null)
                {
                    return false;
                }

                stopRes = hcpNeedToStop.Stop();
                return isSuccess = stopRes;
            }
            finally
            {
                Logger.GenericLogger<Logger.TraceLogger>.RecordInfo("HCPActivateService.Uninitialize:finished, stoppingHCP is {0}, stopRes is {1}, isSuccess is {2}.", hcpNeedToStop, stopRes, isSuccess);
            }
        }
    }
}
