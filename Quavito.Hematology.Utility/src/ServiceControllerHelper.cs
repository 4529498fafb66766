/*
 * Wraps System.ServiceProcess.ServiceController calls so that expected failures are logged through
 * ExceptionLogger instead of thrown. The list methods return null when they fail. Start and Stop
 * return false when they fail and throw only for a null argument.
 */
using System;
using System.ComponentModel;
using System.ServiceProcess;
using Quavito.Hematology.Logger;

namespace Quavito.Hematology.Utility
{
    public static class ServiceControllerHelper
    {
        public static ServiceController[] GetDevices()
        {
            ServiceController[] result;

            // Only Win32Exception is caught. A null result therefore means the system query
            // failed, which callers must tell apart from an empty array.
            try
            {
                result = ServiceController.GetDevices();
            }
            catch (Win32Exception ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                result = null;
            }
            return result;
        }

        public static ServiceController[] GetServices()
        {
            ServiceController[] result;

            try
            {
                result = ServiceController.GetServices();
            }
            catch (Win32Exception ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                result = null;
            }
            return result;
        }

        /// <summary>
        ///  Starting service
        /// </summary>
        /// <param name="service"></param>
        public static bool Start(ServiceController service)
        {
            if (service == null)
            {
                throw new ArgumentNullException("service");
            }

            // Returns true once the start request has been issued. ServiceController.Start does
            // not wait for the Running state. An InvalidOperationException, for example when the
            // service is not found or cannot be started, also gives false.
            try
            {
                service.Start();

                return true;
            }
            catch (Win32Exception ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);

                return false;
            }
            catch (InvalidOperationException ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);

                return false;
            }
        }

        /// <summary>
        ///  Stop a service
        /// </summary>
        /// <param name="service"></param>
        public static bool Stop(ServiceController service)
        {
            if (service == null)
            {
                throw new ArgumentNullException("service");
            }

            // Handles failures the same way as Start. True means the stop request was sent, not
            // that the service has stopped.
            try
            {
                service.Stop();

                return true;
            }
            catch (Win32Exception ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);

                return false;
            }
            catch (InvalidOperationException ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);

                return false;
            }
        }
    }
}
