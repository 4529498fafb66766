/*
 * Relays OperateHistoryAdded from whichever work-day history collection WorkDayService currently
 * holds, so subscribers such as OperateHistoriesManageApp keep a single subscription across
 * work-day changes. Initialize attaches to the current collection and to the service's
 * CurrentOperateHistoriesChanged event. Each change moves the attachment from the old collection
 * to the new one. Uninitialize detaches from the service first, then from the collection current
 * at that moment.
 */
using System;
using Quavito.Hematology.Utility;
using Quavito.Hematology.Logger;
using Quavito.Hematology.CoreDomains;

namespace Quavito.Hematology.Applications
{
    /// <summary>
    /// Singleton with a private constructor; its own OperateHistoryAdded event stays constant while
    /// the inner subscriptions move between collections.
    /// </summary>
    internal class WorkDayOperateHistoriesEventsListener
    {
        private WorkDayOperateHistoriesEventsListener() { }

        // Properties
        public static WorkDayOperateHistoriesEventsListener Instance { get { return instance; } }

        // Events
        public event EventHandler<OperateHistoryEventArgs> OperateHistoryAdded;

        public void Initialize()
        {
            var histories = default(IWorkDayOperateHistories);
            try
            {
                histories = WorkDayService.Instance.CurrentOperateHistories;
                RegisterWorkDayOperateHistoriesEvents(histories);
                RegisterWorkDayServiceEvents();
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfo("WorkDayOperateHistoriesEventsListener.Initialize:finished, histories is {0}.", histories);
            }
        }
        public void Uninitialize()
        {
            var histories = default(IWorkDayOperateHistories);
            try
            {
                // Detaching from the service first means a collection swap cannot reattach the
                // handler after the current collection has been detached.
                UnregisterWorkDayServiceEvents();
                histories = WorkDayService.Instance.CurrentOperateHistories;
                UnregisterWorkDayOperateHistoriesEvents(histories);
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfo("WorkDayOperateHistoriesEventsListener.Uninitialize:finished, histories is {0}.", histories);
            }
        }

        private void RegisterWorkDayServiceEvents()
        {
            // Unsubscribing before subscribing keeps repeated Initialize calls from attaching the
            // handler twice.
            UnregisterWorkDayServiceEvents();
            WorkDayService.Instance.CurrentOperateHistoriesChanged += this.OnWorkDayServiceCurrentOperateHistoriesChanged;
        }
        private void UnregisterWorkDayServiceEvents()
        {
            WorkDayService.Instance.CurrentOperateHistoriesChanged -= this.OnWorkDayServiceCurrentOperateHistoriesChanged;
        }

        private void RegisterWorkDayOperateHistoriesEvents(IWorkDayOperateHistories histories)
        {
            var haveErr = false;
            try
            {
                // A null collection returns early with the flag unset, so it is logged as a
                // failure; the flag is set only after subscribing.
                if (histories == null) { return; }
                UnregisterWorkDayOperateHistoriesEvents(histories);
                histories.OperateHistoryAdded += OnOperateHistoryAdded;
                haveErr = true;
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfoIf(!haveErr, "WorkDayOperateHistoriesEventsListener.RegisterWorkDayOperateHistoriesEvents:fail, histories is {0}.", histories);
            }
        }
        private void UnregisterWorkDayOperateHistoriesEvents(IWorkDayOperateHistories histories)
        {
            var haveErr = false;
            try
            {
                if (histories == null) { return; }
                histories.OperateHistoryAdded -= OnOperateHistoryAdded;
                haveErr = true;
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfoIf(!haveErr, "WorkDayOperateHistoriesEventsListener.UnregisterWorkDayOperateHistoriesEvents:fail, histories is {0}.", histories);
            }
        }

        private void OnWorkDayServiceCurrentOperateHistoriesChanged(object sender, WorkingOperateHistoriesChangedEventArgs e)
        {
            try
            {
                // The old collection is detached before the new one is attached; either may be
                // null, and the helpers skip a null.
                UnregisterWorkDayOperateHistoriesEvents(e.OldHistories);
                RegisterWorkDayOperateHistoriesEvents(e.NewHistories);
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfo("WorkDayOperateHistories.OnWorkDayServiceCurrentOperateHistoriesChanged:finished, e is {0}.", e);
            }
        }

        private void OnOperateHistoryAdded(object sender, OperateHistoryEventArgs e)
        {
            // Re-raised with the original sender and arguments, so subscribers see the collection
            // that reported the addition.
            DelegateHelper.RaiseEvent(this.OperateHistoryAdded, sender, e);
        }

        // Fields
        private static WorkDayOperateHistoriesEventsListener instance = new WorkDayOperateHistoriesEventsListener();
    }
}
