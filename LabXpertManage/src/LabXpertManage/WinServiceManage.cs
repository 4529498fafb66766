using System.ServiceProcess;

namespace LabXpertManage
{
    /// <summary>
    /// Starts and stops a Windows service by name. Failures throw, and the tray menu shows its
    /// error box.
    /// </summary>
    public interface IServiceManage
    {
        void Run(string serviceName);

        void Stop(string serviceName);
    }

    public class WinServiceManage : IServiceManage
    {
        public void Run(string serviceName)
        {
            using (ServiceController service = new ServiceController(serviceName))
            {
                if (service.Status == ServiceControllerStatus.Stopped)
                {
                    service.Start();
                }
            }
        }

        public void Stop(string serviceName)
        {
            using (ServiceController service = new ServiceController(serviceName))
            {
                if (service.CanStop)
                {
                    service.Stop();
                }
            }
        }
    }
}
