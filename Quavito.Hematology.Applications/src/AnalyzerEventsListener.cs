/*
 * Relays analyzer notifications through one process-wide object, so consumers subscribe once
 * instead of to each analyzer. Initialize attaches private handlers to each analyzer that
 * AnalyzerActivateService currently lists. It also attaches to the service's renewing and renewed
 * notifications, so that when the list is replaced the old analyzers are detached and the current
 * ones attached. Each private handler reads its backing delegate field once and re-raises the
 * notification to this object's subscribers through DelegateHelper.RaiseEvent. The backing fields
 * are the shared state, and their add and remove accessors update them with a lock-free
 * compare-and-swap loop, so subscribing can happen from any thread while notifications are being
 * forwarded.
 */
namespace Quavito.Hematology.Applications
{
    using System;
    using System.Collections.Generic;
    using Quavito.Hematology.CoreDomains;
    using Quavito.Hematology.Libcommport;
    using Quavito.Hematology.Logger;
    using Quavito.Hematology.Utility;

    /// <summary>
    /// Instances cannot be created outside the class; the single object comes from the static field
    /// instance and is reached through Instance.
    /// </summary>
    internal class AnalyzerEventsListener
    {
        /// <summary>
        /// Backing delegate for AutoAuthorize; null while nobody is subscribed. Each backing field
        /// below is written only through its event's compare-and-swap accessors and read once per
        /// forwarded notification.
        /// </summary>
        private EventHandler autoAuthorize;

        /// <summary>
        /// Backing delegate for TubeDispatched, forwarded by OnAnalyzerTubeDispatched without any
        /// logging.
        /// </summary>
        private EventHandler<AnalyzerDispatchTubeEventArgs> tubeDispatched;

        private EventHandler<TubeOrderEventArgs> tubeOrderPutInUse;

        private EventHandler<CarrierUnmountEventArgs> carrierUnmounted;

        private EventHandler<AnalyzerResultsEventArgs> resultsArrived;

        private EventHandler<AnalyzerResultEventArgs> resultArrived;

        private EventHandler<CRPResultEventArgs> crpArrived;

        private EventHandler<SmearResultEventArgs> smearResultArrived;

        /// <summary>
        /// The rack-cache and instrument-status notifications use the plain EventHandler type, and
        /// their forwarders hand only the sender to RaiseEvent.
        /// </summary>
        private EventHandler rackCacheDispatched;

        private EventHandler syncInstrumentStatus;

        /// <summary>
        /// Private, so the static field instance is the only object of this class.
        /// </summary>
        private AnalyzerEventsListener()
        {
        }

        /// <summary>
        /// 自动审核
        /// </summary>
        public event EventHandler AutoAuthorize
        {
            // Lock-free subscribe: snapshot the field, build a combined delegate and publish it
            // only if the field still holds the snapshot. Delegates are immutable, so Combine
            // returns a new object and a list already read by a forwarder is never altered
            // underneath it.
            add
            {
                EventHandler handler;
                EventHandler tmp;
                EventHandler eq;
                do
                {
                    // The snapshot is retaken on each pass, because a concurrent add or remove may
                    // replace the field after this read.
                    handler = this.autoAuthorize;
                    // Combine(null, value) returns value, so the first subscriber becomes the
                    // whole list, and Combine(handler, null) returns handler unchanged.
                    tmp = (EventHandler)Delegate.Combine(handler, value);
                    // CompareExchange stores tmp only when the field still references handler, and
                    // it returns whatever it found there. If another thread swapped in a different
                    // list meanwhile, eq differs from handler and the loop retries with a fresh
                    // snapshot, so neither thread's change is lost.
                    eq = System.Threading.Interlocked.CompareExchange(ref this.autoAuthorize, tmp, handler);
                }
                while (!object.ReferenceEquals(eq, handler));
            }

            // Unsubscribe uses the same retry loop, with Remove in place of Combine.
            remove
            {
                EventHandler handler;
                EventHandler tmp;
                EventHandler eq;
                do
                {
                    handler = this.autoAuthorize;
                    // Remove drops the last matching occurrence of value. If value was never
                    // added, handler comes back unchanged and the exchange writes the same
                    // reference back. Removing the only subscriber yields null, which returns the
                    // event to its empty state.
                    tmp = (EventHandler)Delegate.Remove(handler, value);
                    eq = System.Threading.Interlocked.CompareExchange(ref this.autoAuthorize, tmp, handler);
                }
                while (!object.ReferenceEquals(eq, handler));
            }
        }

        /// <summary>
        /// 分离完成
        /// </summary>
        public event EventHandler<AnalyzerDispatchTubeEventArgs> TubeDispatched
        {
            // Same compare-and-swap loop as AutoAuthorize, typed for
            // AnalyzerDispatchTubeEventArgs. The casts are needed because Combine and Remove
            // return the untyped Delegate.
            add
            {
                EventHandler<AnalyzerDispatchTubeEventArgs> handler;
                EventHandler<AnalyzerDispatchTubeEventArgs> tmp;
                EventHandler<AnalyzerDispatchTubeEventArgs> eq;
                do
                {
                    handler = this.tubeDispatched;
                    tmp = (EventHandler<AnalyzerDispatchTubeEventArgs>)Delegate.Combine(handler, value);
                    // Example: threads A and B both read a list holding one handler H. A stores
                    // H+a first. B's exchange then returns H+a, which is not B's snapshot H, so B
                    // loops, reads H+a and stores H+a+b.
                    eq = System.Threading.Interlocked.CompareExchange(ref this.tubeDispatched, tmp, handler);
                }
                while (!object.ReferenceEquals(eq, handler));
            }

            remove
            {
                EventHandler<AnalyzerDispatchTubeEventArgs> handler;
                EventHandler<AnalyzerDispatchTubeEventArgs> tmp;
                EventHandler<AnalyzerDispatchTubeEventArgs> eq;
                do
                {
                    handler = this.tubeDispatched;
                    tmp = (EventHandler<AnalyzerDispatchTubeEventArgs>)Delegate.Remove(handler, value);
                    eq = System.Threading.Interlocked.CompareExchange(ref this.tubeDispatched, tmp, handler);
                }
                while (!object.ReferenceEquals(eq, handler));
            }
        }

        /// <summary>
        /// 使用测试管排序计数（针对Xb）
        /// </summary>
        public event EventHandler<TubeOrderEventArgs> TubeOrderPutInUse
        {
            // Same loop for the tube-order event; the field it writes is read only by
            // OnAnalyzerTubeOrderPutInUse.
            add
            {
                EventHandler<TubeOrderEventArgs> handler;
                EventHandler<TubeOrderEventArgs> tmp;
                EventHandler<TubeOrderEventArgs> eq;
                do
                {
                    handler = this.tubeOrderPutInUse;
                    tmp = (EventHandler<TubeOrderEventArgs>)Delegate.Combine(handler, value);
                    eq = System.Threading.Interlocked.CompareExchange(ref this.tubeOrderPutInUse, tmp, handler);
                }
                while (!object.ReferenceEquals(eq, handler));
            }

            remove
            {
                EventHandler<TubeOrderEventArgs> handler;
                EventHandler<TubeOrderEventArgs> tmp;
                EventHandler<TubeOrderEventArgs> eq;
                do
                {
                    handler = this.tubeOrderPutInUse;
                    tmp = (EventHandler<TubeOrderEventArgs>)Delegate.Remove(handler, value);
                    eq = System.Threading.Interlocked.CompareExchange(ref this.tubeOrderPutInUse, tmp, handler);
                }
                while (!object.ReferenceEquals(eq, handler));
            }
        }

        /// <summary>
        /// 载架弹出完成
        /// </summary>
        public event EventHandler<CarrierUnmountEventArgs> CarrierUnmounted
        {
            // Same loop. A handler added twice is invoked twice per notification, and one remove
            // detaches only one of the two copies.
            add
            {
                EventHandler<CarrierUnmountEventArgs> handler;
                EventHandler<CarrierUnmountEventArgs> tmp;
                EventHandler<CarrierUnmountEventArgs> eq;
                do
                {
                    handler = this.carrierUnmounted;
                    tmp = (EventHandler<CarrierUnmountEventArgs>)Delegate.Combine(handler, value);
                    eq = System.Threading.Interlocked.CompareExchange(ref this.carrierUnmounted, tmp, handler);
                }
                while (!object.ReferenceEquals(eq, handler));
            }

            remove
            {
                EventHandler<CarrierUnmountEventArgs> handler;
                EventHandler<CarrierUnmountEventArgs> tmp;
                EventHandler<CarrierUnmountEventArgs> eq;
                do
                {
                    handler = this.carrierUnmounted;
                    tmp = (EventHandler<CarrierUnmountEventArgs>)Delegate.Remove(handler, value);
                    eq = System.Threading.Interlocked.CompareExchange(ref this.carrierUnmounted, tmp, handler);
                }
                while (!object.ReferenceEquals(eq, handler));
            }
        }

        /// <summary>
        /// Result 到达
        /// </summary>
        public event EventHandler<AnalyzerResultsEventArgs> ResultsArrived
        {
            // ResultsArrived carries AnalyzerResultsEventArgs, while ResultArrived below carries
            // AnalyzerResultEventArgs. They have separate backing fields and separate forwarders,
            // so a subscriber to one does not receive the other.
            add
            {
                EventHandler<AnalyzerResultsEventArgs> handler;
                EventHandler<AnalyzerResultsEventArgs> tmp;
                EventHandler<AnalyzerResultsEventArgs> eq;
                do
                {
                    handler = this.resultsArrived;
                    tmp = (EventHandler<AnalyzerResultsEventArgs>)Delegate.Combine(handler, value);
                    eq = System.Threading.Interlocked.CompareExchange(ref this.resultsArrived, tmp, handler);
                }
                while (!object.ReferenceEquals(eq, handler));
            }

            remove
            {
                EventHandler<AnalyzerResultsEventArgs> handler;
                EventHandler<AnalyzerResultsEventArgs> tmp;
                EventHandler<AnalyzerResultsEventArgs> eq;
                do
                {
                    handler = this.resultsArrived;
                    tmp = (EventHandler<AnalyzerResultsEventArgs>)Delegate.Remove(handler, value);
                    eq = System.Threading.Interlocked.CompareExchange(ref this.resultsArrived, tmp, handler);
                }
                while (!object.ReferenceEquals(eq, handler));
            }
        }

        /// <summary>
        /// Result 到达
        /// </summary>
        public event EventHandler<AnalyzerResultEventArgs> ResultArrived
        {
            add
            {
                EventHandler<AnalyzerResultEventArgs> handler;
                EventHandler<AnalyzerResultEventArgs> tmp;
                EventHandler<AnalyzerResultEventArgs> eq;
                do
                {
                    handler = this.resultArrived;
                    tmp = (EventHandler<AnalyzerResultEventArgs>)Delegate.Combine(handler, value);
                    eq = System.Threading.Interlocked.CompareExchange(ref this.resultArrived, tmp, handler);
                }
                while (!object.ReferenceEquals(eq, handler));
            }

            remove
            {
                EventHandler<AnalyzerResultEventArgs> handler;
                EventHandler<AnalyzerResultEventArgs> tmp;
                EventHandler<AnalyzerResultEventArgs> eq;
                do
                {
                    handler = this.resultArrived;
                    tmp = (EventHandler<AnalyzerResultEventArgs>)Delegate.Remove(handler, value);
                    eq = System.Threading.Interlocked.CompareExchange(ref this.resultArrived, tmp, handler);
                }
                while (!object.ReferenceEquals(eq, handler));
            }
        }

        /// <summary>
        /// CRP到达
        /// </summary>
        public event EventHandler<CRPResultEventArgs> CRPArrived
        {
            // Same loop for CRP results, stored in crpArrived and forwarded by
            // OnAnalyzerCrpResultArrived.
            add
            {
                EventHandler<CRPResultEventArgs> handler;
                EventHandler<CRPResultEventArgs> tmp;
                EventHandler<CRPResultEventArgs> eq;
                do
                {
                    handler = this.crpArrived;
                    tmp = (EventHandler<CRPResultEventArgs>)Delegate.Combine(handler, value);
                    eq = System.Threading.Interlocked.CompareExchange(ref this.crpArrived, tmp, handler);
                }
                while (!object.ReferenceEquals(eq, handler));
            }

            remove
            {
                EventHandler<CRPResultEventArgs> handler;
                EventHandler<CRPResultEventArgs> tmp;
                EventHandler<CRPResultEventArgs> eq;
                do
                {
                    handler = this.crpArrived;
                    tmp = (EventHandler<CRPResultEventArgs>)Delegate.Remove(handler, value);
                    eq = System.Threading.Interlocked.CompareExchange(ref this.crpArrived, tmp, handler);
                }
                while (!object.ReferenceEquals(eq, handler));
            }
        }

        /// <summary>
        /// Smear 到达
        /// </summary>
        public event EventHandler<SmearResultEventArgs> SmearResultArrived
        {
            // Same loop for smear results, stored in smearResultArrived.
            add
            {
                EventHandler<SmearResultEventArgs> handler;
                EventHandler<SmearResultEventArgs> tmp;
                EventHandler<SmearResultEventArgs> eq;
                do
                {
                    handler = this.smearResultArrived;
                    tmp = (EventHandler<SmearResultEventArgs>)Delegate.Combine(handler, value);
                    eq = System.Threading.Interlocked.CompareExchange(ref this.smearResultArrived, tmp, handler);
                }
                while (!object.ReferenceEquals(eq, handler));
            }

            remove
            {
                EventHandler<SmearResultEventArgs> handler;
                EventHandler<SmearResultEventArgs> tmp;
                EventHandler<SmearResultEventArgs> eq;
                do
                {
                    handler = this.smearResultArrived;
                    tmp = (EventHandler<SmearResultEventArgs>)Delegate.Remove(handler, value);
                    eq = System.Threading.Interlocked.CompareExchange(ref this.smearResultArrived, tmp, handler);
                }
                while (!object.ReferenceEquals(eq, handler));
            }
        }

        /// <summary>
        /// Rack Cache Dispatched
        /// </summary>
        public event EventHandler RackCacheDispatched
        {
            // Same loop on a plain EventHandler; its forwarder is the only one here that logs on
            // every call.
            add
            {
                EventHandler handler;
                EventHandler tmp;
                EventHandler eq;
                do
                {
                    handler = this.rackCacheDispatched;
                    tmp = (EventHandler)Delegate.Combine(handler, value);
                    eq = System.Threading.Interlocked.CompareExchange(ref this.rackCacheDispatched, tmp, handler);
                }
                while (!object.ReferenceEquals(eq, handler));
            }

            remove
            {
                EventHandler handler;
                EventHandler tmp;
                EventHandler eq;
                do
                {
                    handler = this.rackCacheDispatched;
                    tmp = (EventHandler)Delegate.Remove(handler, value);
                    eq = System.Threading.Interlocked.CompareExchange(ref this.rackCacheDispatched, tmp, handler);
                }
                while (!object.ReferenceEquals(eq, handler));
            }
        }

        /// <summary>
        /// 同步仪器状态
        /// </summary>
        public event EventHandler SyncInstrumentStatus
        {
            // Same loop for the instrument-status notification, forwarded by
            // OnSyncInstrumentStatus.
            add
            {
                EventHandler handler;
                EventHandler tmp;
                EventHandler eq;
                do
                {
                    handler = this.syncInstrumentStatus;
                    tmp = (EventHandler)Delegate.Combine(handler, value);
                    eq = System.Threading.Interlocked.CompareExchange(ref this.syncInstrumentStatus, tmp, handler);
                }
                while (!object.ReferenceEquals(eq, handler));
            }

            remove
            {
                EventHandler handler;
                EventHandler tmp;
                EventHandler eq;
                do
                {
                    handler = this.syncInstrumentStatus;
                    tmp = (EventHandler)Delegate.Remove(handler, value);
                    eq = System.Threading.Interlocked.CompareExchange(ref this.syncInstrumentStatus, tmp, handler);
                }
                while (!object.ReferenceEquals(eq, handler));
            }
        }
        
        /// <summary>
        /// Returns the single object. It forwards nothing until Initialize has attached it to the
        /// analyzers.
        /// </summary>
        public static AnalyzerEventsListener Instance { get { return instance; } }

        /// <summary>
        /// Must be called before subscribers receive anything: it attaches to each listed analyzer
        /// and then to the service's renewal notifications, so later list changes are followed.
        /// </summary>
        public void Initialize()
        {
            // Pre-assigning an empty list lets the finally block log even when reading Analyzers
            // throws. The exception still propagates after the log line.
            var analyzers = new List<IAnalyzer>();
            try
            {
                analyzers = AnalyzerActivateService.Instance.Analyzers;
                // RegisterAnalyzerEvents first removes the handlers it is about to add, so calling
                // Initialize again reattaches rather than stacking a second copy.
                analyzers.ForEach(a => RegisterAnalyzerEvents(a));
                RegisterAnalyzerActivateServiceEvents();
            }
            finally
            {
                // string.Join formats each analyzer with ToString and separates them with '+'. An
                // empty list produces an empty value in the message.
                GenericLogger<TraceLogger>.RecordInfo("AnalyzerEventsListener.Initialize:finished, analyzers is {0}.", string.Join("+", analyzers));
            }
        }

        /// <summary>
        /// Mirror of Initialize: it detaches only from the analyzers in the service's list at this
        /// moment, then from the renewal notifications.
        /// </summary>
        public void Uninitialize()
        {
            var analyzers = new List<IAnalyzer>();
            try
            {
                analyzers = AnalyzerActivateService.Instance.Analyzers;
                analyzers.ForEach(a => UnregisterAnalyzerEvents(a));
                UnregisterAnalyzerActivateServiceEvents();
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfo("AnalyzerEventsListener.Uninitialize:finished, analyzers is {0}.", string.Join("+", analyzers));
            }
        }

        private void RegisterAnalyzerActivateServiceEvents()
        {
            // Removing first means repeated Initialize calls leave one subscription per service
            // notification instead of two.
            UnregisterAnalyzerActivateServiceEvents();
            // Renewing detaches the outgoing analyzers and Renewed attaches the new list. Both are
            // needed because the handlers here are attached per analyzer object, not to the
            // service.
            AnalyzerActivateService.Instance.AnalyzersRenewing += this.OnAnalyzerActivateServiceAnalyzersRenewing;
            AnalyzerActivateService.Instance.AnalyzersRenewed += this.OnAnalyzerActivateServiceAnalyzersRenewed;
        }

        private void UnregisterAnalyzerActivateServiceEvents()
        {
            AnalyzerActivateService.Instance.AnalyzersRenewing -= this.OnAnalyzerActivateServiceAnalyzersRenewing;
            AnalyzerActivateService.Instance.AnalyzersRenewed -= this.OnAnalyzerActivateServiceAnalyzersRenewed;
        }

        private void RegisterAnalyzerEvents(IAnalyzer analyzer)
        {
            // Detach-then-attach makes this method repeatable for the same analyzer, for example
            // Initialize followed by a Renewed notification that lists it again.
            this.UnregisterAnalyzerEvents(analyzer);
            // These ten notifications must match the ten removed in UnregisterAnalyzerEvents. One
            // added here but not there would stay attached across renewal and uninitialization.
            analyzer.AutoAuthorize += this.OnAnalyzerAutoAuthorize;
            analyzer.TubeDispatched += this.OnAnalyzerTubeDispatched;
            analyzer.CarrierUnmounted += this.OnAnalyzerCarrierUnmounted;
            analyzer.ResultArrived += this.OnAnalyzerResultArrived;
            analyzer.ResultsArrived += this.OnAnalyzerResultsArrived;
            analyzer.CRPArrived += this.OnAnalyzerCrpResultArrived;
            analyzer.SmearResultArrived += this.OnAnalyzerSmearResultArrived;
            analyzer.RackCacheDispatched += this.OnAnalyzerRackCacheDispatched;
            analyzer.TubeOrderPutInUse += this.OnAnalyzerTubeOrderPutInUse;
            analyzer.SyncInstrumentStatus += this.OnSyncInstrumentStatus;
        }

        /// <summary>
        /// Uses the same method groups as RegisterAnalyzerEvents, so each removed delegate compares
        /// equal, by target and method, to the one that was added.
        /// </summary>
        private void UnregisterAnalyzerEvents(IAnalyzer analyzer)
        {
            analyzer.AutoAuthorize -= this.OnAnalyzerAutoAuthorize;
            analyzer.TubeDispatched -= this.OnAnalyzerTubeDispatched;
            analyzer.CarrierUnmounted -= this.OnAnalyzerCarrierUnmounted;
            analyzer.ResultArrived -= this.OnAnalyzerResultArrived;
            analyzer.ResultsArrived -= this.OnAnalyzerResultsArrived;
            analyzer.CRPArrived -= this.OnAnalyzerCrpResultArrived;
            analyzer.SmearResultArrived -= this.OnAnalyzerSmearResultArrived;
            analyzer.RackCacheDispatched -= this.OnAnalyzerRackCacheDispatched;
            analyzer.TubeOrderPutInUse -= this.OnAnalyzerTubeOrderPutInUse;
            analyzer.SyncInstrumentStatus -= this.OnSyncInstrumentStatus;
        }

        private void OnAnalyzerActivateServiceAnalyzersRenewing(object sender, RenewingAnalyzersEventArgs e)
        {
            try
            {
                // Uses e.OldAnalyzers rather than the service list, so the analyzers being
                // replaced stop forwarding into this object and no longer hold a delegate that
                // references it.
                e.OldAnalyzers.ForEach(a => UnregisterAnalyzerEvents(a));
            }
            finally
            {
                // Logs sender and e on every call, whether or not detaching threw.
                GenericLogger<TraceLogger>.RecordInfo("AnalyzerEventsListener.OnAnalyzerActivateServiceAnalyzersRenewing:finished, sender is {0}, e is {1}.", sender, e);
            }
        }

        private void OnAnalyzerActivateServiceAnalyzersRenewed(object sender, EventArgs e)
        {
            List<IAnalyzer> analyzers = new List<IAnalyzer>();
            try
            {
                // Reads the list from the service because the plain EventArgs carries no
                // analyzers. Each one is detached before being attached again, so analyzers kept
                // across a renewal are not subscribed twice.
                analyzers = AnalyzerActivateService.Instance.Analyzers;
                analyzers.ForEach(a => RegisterAnalyzerEvents(a));
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfo("AnalyzerEventsListener.OnAnalyzerActivateServiceAnalyzersRenewed:finished, analyzers is {0}.", string.Join("+", analyzers));
            }
        }

        private void OnAnalyzerAutoAuthorize(object sender, EventArgs e)
        {
            // Passes only the sender, so the incoming e is not handed to RaiseEvent, and nothing
            // is logged when autoAuthorize is null.
            DelegateHelper.RaiseEvent(this.autoAuthorize, sender);
        }

        private void OnAnalyzerTubeDispatched(object sender, AnalyzerDispatchTubeEventArgs e)
        {
            // Forwards sender and arguments unchanged. Unlike the forwarders below, it logs
            // nothing when tubeDispatched is null.
            DelegateHelper.RaiseEvent(this.tubeDispatched, sender, e);
        }

        private void OnAnalyzerTubeOrderPutInUse(object sender, TubeOrderEventArgs e)
        {
            EventHandler<TubeOrderEventArgs> handler = null;
            bool isSuccess = false;
            try
            {
                // Reading the field once into a local means the delegate that is raised, checked
                // and logged is the same one, even if a subscriber is removed concurrently.
                handler = this.tubeOrderPutInUse;
                DelegateHelper.RaiseEvent(handler, sender, e);
                // Assigned only after RaiseEvent returns, so isSuccess is true only when there was
                // at least one subscriber and no subscriber threw.
                isSuccess = handler != null;
            }
            finally
            {
                // With !isSuccess as the condition, the line is written only for the failure
                // cases: no subscribers, or an exception from a subscriber. That exception still
                // propagates to the analyzer once the finally block ends.
                GenericLogger<TraceLogger>.RecordInfoIf(!isSuccess, "AnalyzerEventsListener.OnAnalyzerTubeOrderPutInUse:fail, sender is {0}, e is {1}, handler is {2}.", sender, e, handler);
            }
        }

        /// <summary>
        /// Same pattern as OnAnalyzerTubeOrderPutInUse: read the field once, raise, and log only on
        /// failure.
        /// </summary>
        private void OnAnalyzerCarrierUnmounted(object sender, CarrierUnmountEventArgs e)
        {
            EventHandler<CarrierUnmountEventArgs> handler = null;
            bool isSuccess = false;
            try
            {
                handler = this.carrierUnmounted;
                DelegateHelper.RaiseEvent(handler, sender, e);
                isSuccess = handler != null;
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfoIf(!isSuccess, "AnalyzerEventsListener.OnAnalyzerCarrierUnmounted:fail, sender is {0}, e is {1}, handler is {2}.", sender, e, handler);
            }
        }

        /// <summary>
        /// Same pattern, for the AnalyzerResultsEventArgs notification.
        /// </summary>
        private void OnAnalyzerResultsArrived(object sender, AnalyzerResultsEventArgs e)
        {
            EventHandler<AnalyzerResultsEventArgs> handler = null;
            bool isSuccess = false;
            try
            {
                handler = this.resultsArrived;
                DelegateHelper.RaiseEvent(handler, sender, e);
                isSuccess = handler != null;
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfoIf(!isSuccess, "AnalyzerEventsListener.OnAnalyzerResultsArrived:fail, sender is {0}, e is {1}, handler is {2}.", sender, e, handler);
            }
        }

        /// <summary>
        /// Example: with no subscriber to ResultArrived, handler stays null, isSuccess stays false
        /// and the fail line is logged together with sender and e.
        /// </summary>
        private void OnAnalyzerResultArrived(object sender, AnalyzerResultEventArgs e)
        {
            EventHandler<AnalyzerResultEventArgs> handler = null;
            bool isSuccess = false;
            try
            {
                handler = this.resultArrived;
                DelegateHelper.RaiseEvent(handler, sender, e);
                isSuccess = handler != null;
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfoIf(!isSuccess, "AnalyzerEventsListener.OnAnalyzerResultArrived:fail, sender is {0}, e is {1}, handler is {2}.", sender, e, handler);
            }
        }

        /// <summary>
        /// Same read-once, raise, log-on-failure pattern, for CRP results.
        /// </summary>
        private void OnAnalyzerCrpResultArrived(object sender, CRPResultEventArgs e)
        {
            EventHandler<CRPResultEventArgs> handler = null;
            bool isSuccess = false;
            try
            {
                handler = this.crpArrived;
                DelegateHelper.RaiseEvent(handler, sender, e);
                isSuccess = handler != null;
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfoIf(!isSuccess, "AnalyzerEventsListener.OnAnalyzerCrpResultArrived:fail, sender is {0}, e is {1}, handler is {2}.", sender, e, handler);
            }
        }

        /// <summary>
        /// Unlike the other forwarders, this one logs on every call and includes isSuccess. Like
        /// OnAnalyzerAutoAuthorize, it hands only the sender to RaiseEvent.
        /// </summary>
        private void OnAnalyzerRackCacheDispatched(object sender, EventArgs e)
        {
            EventHandler handler = null;
            bool isSuccess = false;
            try
            {
                handler = this.rackCacheDispatched;
                DelegateHelper.RaiseEvent(handler, sender);
                isSuccess = handler != null;
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfo("AnalyzerEventsListener.OnAnalyzerRackCacheDispatched:sender is {0}, e is {1}, handler is {2}, isSuccess is {3}.", sender, e, handler, isSuccess);
            }
        }

        /// <summary>
        /// Same read-once, raise, log-on-failure pattern, for smear results.
        /// </summary>
        private void OnAnalyzerSmearResultArrived(object sender, SmearResultEventArgs e)
        {
            EventHandler<SmearResultEventArgs> handler = null;
            bool isSuccess = false;
            try
            {
                handler = this.smearResultArrived;
                DelegateHelper.RaiseEvent(handler, sender, e);
                isSuccess = handler != null;
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfoIf(!isSuccess, "AnalyzerEventsListener.OnAnalyzerSmearResultArrived:fail, sender is {0}, e is {1}, handler is {2}.", sender, e, handler);
            }
        }

        /// <summary>
        /// 同步仪器状态信号触发时
        /// </summary>
        private void OnSyncInstrumentStatus(object sender, EventArgs e)
        {
            EventHandler handler = null;
            bool isSuccess = false;
            try
            {
                handler = this.syncInstrumentStatus;
                // Passes only the sender, as OnAnalyzerAutoAuthorize does, so the incoming e is
                // not forwarded.
                DelegateHelper.RaiseEvent(handler, sender);
                isSuccess = handler != null;
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfoIf(!isSuccess, "AnalyzerEventsListener.OnSyncInstrumentStatus:fail, sender is {0}, e is {1}, handler is {2}.", sender, e, handler);
            }
        }

        /// <summary>
        /// Although declared last, this static field is initialized before any static member of the
        /// class is used, so Instance never returns null.
        /// </summary>
        private static AnalyzerEventsListener instance = new AnalyzerEventsListener();
    }
}
