using System;
using System.Globalization;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Description;

namespace Quavito.Hematology.Utility
{
    /// <summary>
    /// Helper class for WCF.
    /// </summary>
    public class WCFHelper
    {
        /// <summary>
        /// Uri scheme string.
        /// </summary>
        public const string Http = "http";

        /// <summary>
        /// local host server location string.
        /// </summary>
        public const string LocalHost = "localhost";

        /// <summary>
        /// The private constructor prevents instances; the class is used only through its static
        /// members.
        /// </summary>
        private WCFHelper()
        {
        }

        /// <summary>
        /// Generate uri base on scheme, location, port and resource path.
        /// </summary>
        /// <param name="scheme">The uri scheme.</param>
        /// <param name="location">The location string.</param>
        /// <param name="port">The host port.</param>
        /// <param name="resourcePath">The resource path</param>
        /// <returns>Generated Uri.</returns>
        public static string GenerateUri(string scheme, string location, int port, string resourcePath)
        {
            return string.Format(CultureInfo.CurrentCulture, "{0}://{1}:{2}/{3}", scheme, location, port, resourcePath);
        }

        /// <summary>
        /// Open Service host.
        /// </summary>
        /// <param name="host">
        /// Service host.
        /// </param>
        /// <returns>
        /// Return True when succeeded, false otherwise.
        /// </returns>
        public static bool Open(ServiceHost host)
        {
            // A null host throws instead of returning false.
            if (host == null)
            {
                throw new ArgumentNullException("host");
            }

            // Only these four exception types are logged and turned into false. Other exceptions
            // propagate to the caller, including CommunicationException types other than
            // CommunicationObjectFaultedException.
            try
            {
                host.Open();
                return true;
            }
            catch (ObjectDisposedException info)
            {
                Logger.GenericLogger<Logger.ExceptionLogger>.RecordInfo(info);
                return false;
            }
            catch (InvalidOperationException info)
            {
                Logger.GenericLogger<Logger.ExceptionLogger>.RecordInfo(info);
                return false;
            }
            catch (CommunicationObjectFaultedException info)
            {
                Logger.GenericLogger<Logger.ExceptionLogger>.RecordInfo(info);
                return false;
            }
            catch (TimeoutException info)
            {
                Logger.GenericLogger<Logger.ExceptionLogger>.RecordInfo(info);
                return false;
            }
        }

        /// <summary>
        /// Close Service host.
        /// </summary>
        /// <param name="host">
        /// Service host.
        /// </param>
        /// <returns>
        /// Return True when succeeded, false otherwise.
        /// </returns>
        public static bool Close(ServiceHost host)
        {
            if (host == null)
            {
                throw new ArgumentNullException("host");
            }

            // A faulted host throws CommunicationObjectFaultedException from Close, which is
            // logged and reported as false.
            try
            {
                host.Close();
                return true;
            }
            catch (ObjectDisposedException info)
            {
                Logger.GenericLogger<Logger.ExceptionLogger>.RecordInfo(info);
                return false;
            }
            catch (InvalidOperationException info)
            {
                Logger.GenericLogger<Logger.ExceptionLogger>.RecordInfo(info);
                return false;
            }
            catch (CommunicationObjectFaultedException info)
            {
                Logger.GenericLogger<Logger.ExceptionLogger>.RecordInfo(info);
                return false;
            }
            catch (TimeoutException info)
            {
                Logger.GenericLogger<Logger.ExceptionLogger>.RecordInfo(info);
                return false;
            }
        }

        /// <summary>
        /// Get service behavior.
        /// </summary>
        /// <typeparam name="TServiceBehavior">
        /// Type of service behavior.
        /// </typeparam>
        /// <param name="host">
        /// Service host.
        /// </param>
        /// <returns>
        /// Service behavior.
        /// </returns>
        public static TServiceBehavior GetServiceBehavior<TServiceBehavior>(ServiceHost host) where TServiceBehavior : class, IServiceBehavior, new()
        {
            if (host == null)
            {
                throw new System.ArgumentNullException("host");
            }

            // The first behavior assignable to TServiceBehavior is returned, and that may be a
            // derived type.
            TServiceBehavior serviceBehavior = host.Description.Behaviors.FirstOrDefault(
                b => (b is TServiceBehavior)) as TServiceBehavior;
            if (serviceBehavior != null)
            {
                return serviceBehavior;
            }

            // A default instance is added only when none exists. Behaviors are applied when the
            // host opens, so this should be called before Open.
            serviceBehavior = new TServiceBehavior();
            host.Description.Behaviors.Add(serviceBehavior);
            return serviceBehavior;
        }

        /// <summary>
        /// Close or abort the communication.
        /// </summary>
        /// <param name="client">
        /// Client instance.
        /// </param>
        public static void CloseOrAbort(ICommunicationObject client)
        {
            // A null client is logged as a trace and otherwise ignored; no exception is thrown.
            if (client == null)
            {
                Logger.GenericLogger<Logger.TraceLogger>.RecordInfo("WCFHelper.CloseOrAbort:unexpected, client is null.");
                return;
            }

            // A CommunicationException or TimeoutException leads to Abort. Other exceptions from
            // Close propagate without aborting.
            try
            {
                client.Close();
            }
            catch (CommunicationException ex)
            {
                Logger.GenericLogger<Logger.ExceptionLogger>.RecordInfo(ex);

                // Abort releases the channel when a graceful close failed.
                client.Abort();
            }
            catch (TimeoutException ex)
            {
                Logger.GenericLogger<Logger.ExceptionLogger>.RecordInfo(ex);
                client.Abort();
            }
        }
    }
}
