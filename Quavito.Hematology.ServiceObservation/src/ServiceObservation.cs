/*
 * Publishes a process-wide service state over .NET Remoting and forwards each change to a
 * separately hosted notifier. The single instance registers itself under a fixed object name and
 * port. Its State setter logs each change and queues a call that pushes the new value to the
 * notifier object, which is looked up on a second port. Registration and notifications both run
 * through the one runner created in the constructor. The result of the latest notification is kept
 * so callers can block in WaitForSetStateComplete, and Dispose releases the runner.
 */
using System;
using System.Collections.Concurrent;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Lifetime;
using System.Runtime.Remoting.Services;
using System.Threading;
using Quavito.Hematology.Logger;
using Quavito.Hematology.Utility;

namespace Quavito.Hematology.ServiceObservation
{
    public class ServiceObservation : MarshalByRefObject, IDisposable
    {
        private static ServiceObservation instance;
        private AsyncTaskSequentialRunner asyncTaskRunner;

        /// <summary>
        /// Replaced on each state change, so WaitForSetStateComplete waits only for the most recent
        /// notification.
        /// </summary>
        private System.IAsyncResult StateAsyncResult;

        private bool isDisposed;

        private ServiceObservation()
        {
            asyncTaskRunner = new AsyncTaskSequentialRunner(false);
        }

        ~ServiceObservation()
        {
            Dispose(false);
        }

        public static ServiceObservation Instance
        {
            get
            {
                // Created on first access; later reads return the same object.
                if (instance == null)
                {
                    instance = new ServiceObservation();
                }

                return instance;
            }
        }

        public static int Port
        {
            get
            {
                return 55001;
            }
        }

        public static string ObjectName
        {
            get
            {
                return "ServiceObservation_19B92B86-FABA-41BB-8F3B-AF532AE8406A";
            }
        }

        /// <summary>
        /// Starts at None, so assigning None before any other state is ignored and sends no
        /// notification.
        /// </summary>
        private ServiceState state = ServiceState.None;
        public ServiceState State
        {
            get
            {
                return state;
            }

            set
            {
                // Assigning the current value again neither logs nor notifies.
                if (this.state != value)
                {
                    this.state = value;

                    GenericLogger<TraceLogger>.RecordInfo("ServiceObservation.State.set, new state: {0}", state.ToString());

                    this.SetNotifierState(value);
                }
            }
        }

        [System.NonSerialized]
        private Lazy<ServiceStateNotifier> stateNotifier
            = new Lazy<ServiceStateNotifier>(
                () =>
                {
                    // The proxy is resolved once, on first access inside a queued notification,
                    // and is then shared by all later notifications.
                    return RemoteRegisterHelper<ServiceStateNotifier>.GetServiceObject(ServiceStateNotifier.ObjectName, ServiceStateNotifier.Port);
                }, true);

        [System.Security.Permissions.SecurityPermissionAttribute(
            System.Security.Permissions.SecurityAction.LinkDemand,
            Flags = System.Security.Permissions.SecurityPermissionFlag.Infrastructure)]
        public override Object InitializeLifetimeService()
        {
            return null;
        }

        public void RegisterService()
        {
            var task = new Action(() => RemoteRegisterHelper<ServiceObservation>.RegisterServiceObject(this, ObjectName, Port));

            asyncTaskRunner.RunAsync(task);
        }

        public void WaitForSetStateComplete()
        {
            // Returns at once when nothing has been queued yet or the last notification has
            // already finished.
            if (this.StateAsyncResult != null && !this.StateAsyncResult.IsCompleted)
            {
                GenericLogger<TraceLogger>.RecordInfo("Begin WaitForSetStateComplete");
                WaitHandle.WaitAny(new WaitHandle[] { this.StateAsyncResult.AsyncWaitHandle });
                GenericLogger<TraceLogger>.RecordInfo("End WaitForSetStateComplete");
            }
        }

        public void Dispose()
        {
            Dispose(true);

            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool isDisposing)
        {
            // A second call finds the runner already null and skips it.
            if (asyncTaskRunner != null)
            {
                asyncTaskRunner.Dispose();
                asyncTaskRunner = null;
            }

            this.isDisposed = true;
        }

        private void SetNotifierState(ServiceState state)
        {
            var task = new Action(
                () =>
                {
                    // Reading Value here triggers the lookup, so a null proxy ends the task with a
                    // log entry instead of a remote call.
                    if (stateNotifier.Value == null || !stateNotifier.IsValueCreated)
                    {
                        GenericLogger<TraceLogger>.RecordInfo("ServiceObservation.State.set, this.stateNotifier == null");
                        return;
                    }

                    try
                    {
                        stateNotifier.Value.NotifyServiceStateChanged(state);
                    }
                    catch (System.Net.Sockets.SocketException ex)
                    {
                        GenericLogger<ExceptionLogger>.RecordInfo(ex);
                    }
                });

            var ret = asyncTaskRunner.RunAsync(task);
            // Stored so WaitForSetStateComplete can block until this notification finishes.
            this.StateAsyncResult = ret;
        }
    }
}
