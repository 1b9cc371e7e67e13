// Stand-in for Windows' service manager, built off Windows only: a service's state is read,
// on every call, from the file named after the service in the folder that SERVICES_DIR names.
using System.ComponentModel;
using System.IO;

namespace System.ServiceProcess
{
    public enum ServiceControllerStatus
    {
        Stopped = 1,
        StartPending = 2,
        StopPending = 3,
        Running = 4,
        ContinuePending = 5,
        PausePending = 6,
        Paused = 7
    }

    public class ServiceController : Component
    {
        public string ServiceName { get; set; }

        public ServiceControllerStatus Status
        {
            get
            {
                string path = Path.Combine(Environment.GetEnvironmentVariable("SERVICES_DIR") ?? "", ServiceName);
                if (!File.Exists(path))
                {
                    throw new InvalidOperationException("Service " + ServiceName + " was not found on computer '.'.");
                }
                return (ServiceControllerStatus)Enum.Parse(typeof(ServiceControllerStatus), File.ReadAllText(path).Trim());
            }
        }
    }
}
