using System;
using System.Diagnostics;
using System.ServiceProcess;

namespace ClueLicenceService
{
    /// <summary>
    /// Controls the services through the service controller and through sc.exe. The "2 methods"
    /// stops try both, so a service that one of them cannot reach is still stopped by the other.
    /// </summary>
    internal class cServiceManager : IDisposable
    {
        private const string sLicenceService = "cClueLicenceService";
        private const string sHelperService = "cClueLicenceServiceHelper";
        private TimeSpan Timeout_ = TimeSpan.FromSeconds(30);

        public void StartService(string name)
        {
            using (ServiceController controller = new ServiceController(name))
            {
                if (controller.Status != ServiceControllerStatus.Running)
                {
                    controller.Start();
                    controller.WaitForStatus(ServiceControllerStatus.Running, Timeout_);
                }
            }
        }

        /// <summary>
        /// A service that is missing or already stopped is no error here, so both methods swallow
        /// their failures.
        /// </summary>
        private void StopService2Methods(string name)
        {
            try
            {
                using (ServiceController controller = new ServiceController(name))
                {
                    if (controller.Status != ServiceControllerStatus.Stopped)
                    {
                        controller.Stop();
                        controller.WaitForStatus(ServiceControllerStatus.Stopped, Timeout_);
                    }
                }
            }
            catch { }

            Exception ex = null;
            SC(name, "stop", "", ref ex);
        }

        public void StopService2Methods_OnlycClueLicenceService()
        {
            StopService2Methods(sLicenceService);
        }

        public void StopService2Methods_OnlycClueLicenceServiceHelper()
        {
            StopService2Methods(sHelperService);
        }

        /// <summary>
        /// The argument is passed to OnStart; a failed start throws.
        /// </summary>
        public void StopService2Methods_AND_StartServiceSC_cClueLicenceService(string arg)
        {
            Exception ex = null;
            StopService2Methods(sLicenceService);
            SC_cClueLicenceService("start", arg, ref ex);
            if (ex != null)
                throw ex;
        }

        public void SC_cClueLicenceService(string command, string args, ref Exception ex)
        {
            SC(sLicenceService, command, args, ref ex);
        }

        /// <summary>
        /// Runs "sc command name args" and waits for it. Only a failure to run sc is reported in
        /// ex; sc's own exit code is not checked.
        /// </summary>
        private void SC(string name, string command, string args, ref Exception ex)
        {
            try
            {
                ProcessStartInfo psi = new ProcessStartInfo("sc.exe", command + " " + name + " " + args);
                psi.CreateNoWindow = true;
                psi.UseShellExecute = false;
                using (Process p = Process.Start(psi))
                {
                    p.WaitForExit((int)Timeout_.TotalMilliseconds);
                }
            }
            catch (Exception e)
            {
                ex = e;
            }
        }

        public void Dispose()
        {
        }
    }
}
