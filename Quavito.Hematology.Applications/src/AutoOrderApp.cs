/*
 * Keeps the LIS order repository in step with the active LIS. After Init, orders that the LIS adds
 * or updates are written to the repository. When the LIS is activated or the work day changes,
 * out-of-date orders for the current keep-day are removed from both the LIS and the repository.
 * One instance is created eagerly and reached through Instance, and Uninit detaches the same
 * handlers.
 */
using System;
using Quavito.Hematology.CommonTypes;
using Quavito.Hematology.CoreDomains;
using Quavito.Hematology.Logger;

namespace Quavito.Hematology.Applications
{
    /// <summary>
    /// this is the auto-order app
    /// </summary>
    public class AutoOrderApp
    {
        /// <summary>
        /// instance
        /// </summary>
        private static AutoOrderApp instance = new AutoOrderApp();

       
        /// <summary>
        /// Obtained once in the constructor from RepositoryFactory for the ILis type and shared by
        /// every handler; an object of another type makes the cast throw.
        /// </summary>
        private ILisRepository repository;

        /// <summary>
        /// Prevents a default instance of the AutoOrderApp class from being created.
        /// </summary>
        private AutoOrderApp()
        {
            repository = (ILisRepository)RepositoryFactory.GetRepository(typeof(ILis));
        }

        /// <summary>
        /// Gets the instance of AutoOrderApp.
        /// </summary>
        /// <value>The instance.</value>
        public static AutoOrderApp Instance
        {
            get { return instance; }
        }

        /// <summary>
        /// Begin to order automatically
        /// </summary>
        public void Init()
        {
            //register the events
            LisOrderKeepDayService.Instance.WorkDayChanged += OnWorkDayChanged;
            // Only the LIS active at this moment is subscribed; if none is active, only the
            // work-day handler is attached.
            ILis activeLis = LisActivateService.Instance.ActiveLis;
            if (activeLis != null)
            {
                activeLis.LisActivated += OnLisActivated;
                activeLis.OrderAdded += OnOrderAdded;
                activeLis.OrderUpdated += OnOrderUpdated;
            }
        }

        /// <summary>
        /// Stop ordering automatically
        /// </summary>
        public void Uninit()
        {
            LisOrderKeepDayService.Instance.WorkDayChanged -= OnWorkDayChanged;
            ILis activeLis = LisActivateService.Instance.ActiveLis;
            if (activeLis != null)
            {
                activeLis.LisActivated -= OnLisActivated;
                activeLis.OrderAdded -= OnOrderAdded;
                activeLis.OrderUpdated -= OnOrderUpdated;
            }
        }

        private void OnWorkDayChanged(object sender, EventArgs e)
        {
            LisOrderKeepDay keepDay = LisOrderKeepDayService.Instance.CurrentLisOrderKeepDay;
            Refresh(keepDay);
        }

        private void OnOrderUpdated(object sender, LisOrderEventArgs e)
        {
            bool isSuccess = false;
            ILis lis = null;
            try
            {
                lis = sender as ILis;
                // A sender that is not an ILis, or missing event data, skips the update and leaves
                // isSuccess false, so that case is logged like a failed update.
                if (lis != null && e != null && e.Order != null)
                {
                    isSuccess = repository.UpdateOrder(lis, e.Order);
                }
            }
            finally
            {
                // Logs only when isSuccess is false: the repository returned false, the guard
                // skipped the call, or an exception was thrown, which still propagates after
                // logging.
                TraceLogger.RecordInfoIf(!isSuccess, "AutoOrderApp.OnOrderUpdated:fail, this is {0}, sender is {1}, e is {2}, lis is {3}, isSuccess is {4}.", this, sender, e, lis, isSuccess);
            }
        }


        private void OnOrderAdded(object sender, LisOrderEventArgs e)
        {
            bool isSuccess = false;
            ILis lis = null;
            try
            {
                lis = sender as ILis;
                if (lis != null && e != null && e.Order != null)
                {
                    repository.AddOrder(lis, e.Order);
                }
            }
            finally
            {
                TraceLogger.RecordInfoIf(!isSuccess, "AutoOrderApp.OnOrderAdded:fail, this is {0}, sender is {1}, e is {2}, lis is {3}, isSuccess is {4}.", this, sender, e, lis, isSuccess);
            }
        }

        private void OnLisActivated(object sender, EventArgs e)
        {
            Refresh(LisOrderKeepDayService.Instance.CurrentLisOrderKeepDay);
        }

        /// <summary>
        /// Both the activation and work-day handlers call this with the current keep-day.
        /// </summary>
        private void Refresh(LisOrderKeepDay day)
        {
            ILis lis = null;
            int outOfDateOrders = 0;
            bool deleteSuccess = false;
            try
            {
                lis = LisActivateService.Instance.ActiveLis;
                if (lis != null)
                {
                    // The in-memory LIS is pruned first, and the count it returns is only logged;
                    // the repository deletion then uses the same day.
                    outOfDateOrders = lis.RemoveOutOfDateOrders(day);
                    deleteSuccess = repository.DeleteOutOfDateOrders(lis, day);
                }
            }
            finally
            {
                // Runs even when an exception escapes, logging whatever values were reached, e.g.
                // 0 and false if RemoveOutOfDateOrders threw.
                TraceLogger.RecordInfo("AutoOrderApp.Refresh:finished, this is {0}, lis is {1}, outOfDateOrders is {2}, deleteSuccess is {3}.", this, lis, outOfDateOrders, deleteSuccess);
            }
        }
    }
}
