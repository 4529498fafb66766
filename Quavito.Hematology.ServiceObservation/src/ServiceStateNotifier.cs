/*
 * A remotely hosted receiver that turns NotifyServiceStateChanged calls into a local
 * ServiceStateChanged event. It is published under its own object name and port, which
 * ServiceObservation uses to look it up. Its null lease keeps the remoting runtime from expiring
 * it.
 */
using System;
using System.Collections.Concurrent;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Lifetime;
using System.Runtime.Remoting.Services;

namespace Quavito.Hematology.ServiceObservation
{
    public class ServiceStateNotifier : MarshalByRefObject
    {
        public ServiceStateNotifier()
        {
        }

        public static int Port
        {
            get
            {
                return 55002;
            }
        }

        public static string ObjectName
        {
            get
            {
                return "ServiceStateNotifier_31E736FB-18C5-46E0-9DB7-D396F21DB8B7";
            }
        }

        public event EventHandler<ServiceStateChangedEventArgs> ServiceStateChanged;

        [System.Security.Permissions.SecurityPermissionAttribute(
            System.Security.Permissions.SecurityAction.LinkDemand,
            Flags = System.Security.Permissions.SecurityPermissionFlag.Infrastructure)]
        public override Object InitializeLifetimeService()
        {
            return null;
        }

        public void NotifyServiceStateChanged(ServiceState newState)
        {
            // Copying the delegate first means a handler removed after the null check cannot cause
            // a call through null.
            var handler = ServiceStateChanged;

            if (handler == null)
            {
                return;
            }

            // The sender is null, so subscribers must read the new state from the event arguments.
            handler(null, new ServiceStateChangedEventArgs(newState));
        }
    }

    public class ServiceStateChangedEventArgs : EventArgs
    {
        public ServiceStateChangedEventArgs(ServiceState state)
        {
            this.State = state;
        }

        public ServiceState State { get; set; }
    }
}
