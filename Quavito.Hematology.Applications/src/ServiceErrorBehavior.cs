namespace Quavito.Hematology.Applications
{
    using System;
    using System.Collections.ObjectModel;
    using System.Runtime.InteropServices;
    using System.ServiceModel;
    using System.ServiceModel.Channels;
    using System.ServiceModel.Configuration;
    using System.ServiceModel.Description;
    using System.ServiceModel.Dispatcher;

    using Quavito.Hematology.Logger;
    using Quavito.Hematology.Utility;

    /// <summary>
    /// WCF service error behavior.
    /// </summary>
    public class ServiceErrorBehavior : BehaviorExtensionElement, IServiceBehavior
    {
        /// <summary>
        /// Gets if behavior type.
        /// </summary>
        public override Type BehaviorType
        {
            // As a BehaviorExtensionElement this type can be named in the service configuration.
            // The type returned here is the behavior WCF builds from that entry.
            get { return typeof(ServiceErrorBehavior); }
        }

        /// <summary>
        /// Add binding parameters.
        /// </summary>
        /// <param name="serviceDescription">Service's description.</param>
        /// <param name="serviceHostBase">Service's host.</param>
        /// <param name="endpoints">Service's endpoints.</param>
        /// <param name="bindingParameters">Binding parameters.</param>
        public void AddBindingParameters(ServiceDescription serviceDescription, ServiceHostBase serviceHostBase, Collection<ServiceEndpoint> endpoints, BindingParameterCollection bindingParameters)
        {
            // Do noting in this behavior.
        }

        /// <summary>
        /// Apply dispatch service behavior.
        /// </summary>
        /// <param name="serviceDescription">Service's description.</param>
        /// <param name="serviceHostBase">Service's host.</param>
        public void ApplyDispatchBehavior(ServiceDescription serviceDescription, ServiceHostBase serviceHostBase)
        {
            ////Set to use custom ServiceErrorHandler and custom  InspectionDispatchMessageInspector 
            foreach (ChannelDispatcherBase channelDispatcherBase in serviceHostBase.ChannelDispatchers)
            {
                // ChannelDispatchers holds ChannelDispatcherBase items. This cast throws
                // InvalidCastException if the host holds a dispatcher of any other subtype.
                ChannelDispatcher channelDispatcher = (ChannelDispatcher)channelDispatcherBase;
                // One error handler per channel dispatcher, shared by all endpoints on it. This
                // runs while the host opens, before any request is dispatched.
                channelDispatcher.ErrorHandlers.Add(new ServiceErrorHandler());
                foreach (EndpointDispatcher endPointDispatcher in channelDispatcher.Endpoints)
                {
                    // Each endpoint gets its own inspector instance. The inspector has no fields,
                    // so the timing of each request travels in the correlation state instead.
                    endPointDispatcher.DispatchRuntime.MessageInspectors.Add(new TimoutDispatchMessageInspector());
                }
            }
        }

        /// <summary>
        /// Validate service description and service.
        /// </summary>
        /// <param name="serviceDescription">Service's description.</param>
        /// <param name="serviceHostBase">Service's host.</param>
        public void Validate(ServiceDescription serviceDescription, ServiceHostBase serviceHostBase)
        {
            // Do noting in this behavior.
        }

        /// <summary>
        /// Create service behavior.
        /// </summary>
        /// <returns>Service behavior.</returns>
        protected override object CreateBehavior()
        {
            // Returns a new instance for each configuration entry; the behavior keeps no state of
            // its own.
            return new ServiceErrorBehavior();
        }
    }

    /// <summary>
    /// This behavior will provide fault to client and prompt to server.
    /// </summary>
    internal class ServiceErrorHandler : IErrorHandler
    {
        /// <summary>
        /// Handle error.
        /// </summary>
        /// <param name="error">Error to handle.</param>
        /// <returns>If return false, error will not propagate.</returns>
        public bool HandleError(Exception error)
        {
            // Each error is recorded by ExceptionLogger twice, once in ProvideFault and once here.
            PromptServerProgError();            

            ////Don't rethrow the error, because otherwise the server would reset the session.
            GenericLogger<ExceptionLogger>.RecordInfo(error);
            // Returning true marks the error as handled, so the session is kept.
            return true;
        }

        /// <summary>
        /// Provide fault to client.
        /// </summary>
        /// <param name="error">Error.</param>
        /// <param name="version">Message version.</param>
        /// <param name="fault">Message to transport to client.</param>
        public void ProvideFault(Exception error, MessageVersion version, ref Message fault)
        {
            PromptServerProgError();

            // Get last win32 execution code; a platform without one (Mono) logs 0.
            int expCode = 0;
            try { expCode = Marshal.GetExceptionCode(); } catch (PlatformNotSupportedException) { }
            // Both codes are read before any logging call, so the logger cannot overwrite the
            // thread's last Win32 error first.
            int lastError = Marshal.GetLastWin32Error();
            GenericLogger<TraceLogger>.RecordInfo("ServiceErrorHandler.ProviderFault: expCode is {0}, last error is {1}.", expCode, lastError);

            // Record the exception.
            GenericLogger<ExceptionLogger>.RecordInfo(error);
            
            // If critial error, throw to service client.
            if (ExceptionHelper.IsCritialException(error))
            {
                // The dump is written before the rethrow so it shows the process state at the
                // failure. A non-critical error leaves fault untouched, so WCF sends its default
                // fault.
                MiniDumper.RecordDumpWithoutException();
                throw error;
            }
        }

        /// <summary>
        /// Prompt server program have error.
        /// </summary>
        private static void PromptServerProgError()
        {
        }
    }
}
