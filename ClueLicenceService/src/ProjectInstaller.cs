/*
 * Acts both as the Windows service executable and as its own command-line installer. Main sets up
 * culture handling, then Decide scans the arguments for a verb (Install, Uninstall, Update,
 * StartFast or Start) and runs the matching routine. With no verb, it hands control to the service
 * control manager instead. Install and removal go through an AssemblyInstaller over this assembly,
 * which picks up ProjectInstaller through its RunInstaller attribute. The routines report failures
 * through a shared ref Exception that Decide shows once at the end, so a later error replaces an
 * earlier one.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Configuration.Install;
using System.Reflection;
using System.ServiceProcess;
using System.Windows.Forms;
using Translator;
using CluceLicenceServerFN;

namespace ClueLicenceService
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        static void Main()
        {
            Application.EnableVisualStyles();

            // Runs before the culture manager and the argument dispatch, so it happens on every
            // launch, including when the service control manager starts the process.
            cIO.DeleteFolder(csSpecialF.System32Configs);

            cCultureManager Manager = new cCultureManager();
            Manager.RunApplication();
            // GetCommandLineArgs puts the executable path at index 0, so Decide scans it along
            // with the real arguments; an element that matches no verb is simply skipped.
            Decide(Environment.GetCommandLineArgs());

        }

        /// <summary>
        /// Reading Status queries the service control manager, which throws when no service with
        /// this name is registered, so any exception counts as not installed; the status value
        /// itself is discarded.
        /// </summary>
        private static bool IsInstalled()
        {
            using (ServiceController controller = new ServiceController("cClueLicenceService"))
            {
                try
                {
                    ServiceControllerStatus status = controller.Status;
                }
                catch
                {
                    return false;
                }
                return true;
            }
        }

        /// <summary>
        /// Checks IsInstalled first because reading Status of an unregistered service throws.
        /// </summary>
        private static bool IsRunning()
        {
            using (ServiceController controller = new ServiceController("cClueLicenceService"))
            {
                if (!IsInstalled()) return false;
                return (controller.Status == ServiceControllerStatus.Running);
            }
        }

        /// <summary>
        /// Wraps this assembly with no command-line options, so Install and Uninstall run the
        /// ProjectInstaller below; UseNewContext gives the operation a fresh install context.
        /// </summary>
        private static AssemblyInstaller GetInstaller()
        {
            AssemblyInstaller installer = new AssemblyInstaller(typeof(Program).Assembly, null);

            installer.UseNewContext = true;
            return installer;
        }

        /// <summary>
        /// ServiceBase.Run blocks until the service stops; this is the path taken when the service
        /// control manager launches the process.
        /// </summary>
        private static void RunAsService()
        {
            ServiceBase[] services = new ServiceBase[] { new cClueLicenceService() };
            ServiceBase.Run(services);
        }



        /// <summary>
        /// Reinstalls from scratch: an existing registration is removed first, with its errors
        /// ignored, and Install plus Commit run only if a second IsInstalled check finds the
        /// service gone. If it still exists, the install step is skipped and ex is left unchanged.
        /// A failure during install triggers Rollback, and a failing rollback replaces the first
        /// exception in ex.
        /// </summary>
        private static void InstallService(ref Exception ex)
        {
            try
            {
                using (AssemblyInstaller installer = GetInstaller())
                {
                    // Install, Commit and Rollback must share this one dictionary, since the
                    // installers record in it what they did.
                    IDictionary state = new Hashtable();
                    try
                    {
                        if (IsInstalled())
                        {
                            try
                            {
                                installer.Uninstall(state);
                            }
                            catch
                            {
                            }
                        }
                        if (!IsInstalled())
                        {
                            installer.Install(state);
                            installer.Commit(state);
                        }
                    }
                    catch (Exception ExIn)
                    {
                        ex = ExIn;
                        try { installer.Rollback(state); }
                        catch (Exception ExIns) { ex = ExIns; }
                    }
                }
            }
            catch (Exception Ei)
            {
                ex = Ei;
            }
        }
        /// <summary>
        /// Returns at once when the service is absent, so the registry cleanup at the end runs only
        /// when it was present. Installer errors are stored in ex but do not stop that cleanup.
        /// </summary>
        private static void UninstallService(ref Exception ex)
        {
            if (!IsInstalled()) return;
            try
            {
                using (AssemblyInstaller installer = GetInstaller())
                {
                    IDictionary state = new Hashtable();
                    try
                    {
                        installer.Uninstall(state);
                    }
                    catch (Exception Ex) { ex = Ex; }
                }
            }
            catch (Exception Ex) { ex = Ex; }

            csOtherStuff.DeleteServiceRegistry(csOtherStuff.eClueService.LicenceServer);
        }



        /// <summary>
        /// Stops any running instance before reinstalling. Install errors come back through ex
        /// rather than this catch, which handles only exceptions from stopping or from the message
        /// box.
        /// </summary>
        private static void Decide_Install(ref Exception ex)
        {
            try
            {
                using (cServiceManager SM = new cServiceManager())
                {
                    SM.StopService2Methods_OnlycClueLicenceService();
                }

                InstallService(ref ex);
                csMessageBoxx.Show(4, "[133] " + Translate.GetTrans("Clue Licence Service is installed."));
            }
            catch (Exception Ex)
            {
                csMessageBoxx.Show("[134] " + Ex.Message, "Clue", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Removal runs in order on one service manager: stop, uninstall through the installer,
        /// then a delete command, followed by the registry cleanup.
        /// </summary>
        private static void Decide_Uninstall(ref Exception ex)
        {
            try
            {
                using (cServiceManager SM = new cServiceManager())
                {
                    SM.StopService2Methods_OnlycClueLicenceService();
                    UninstallService(ref ex);
                    SM.SC_cClueLicenceService("delete", "", ref ex);
                }

                csOtherStuff.DeleteServiceRegistry(csOtherStuff.eClueService.LicenceServer);
            }
            catch (Exception Ex)
            {
                ex = Ex;
            }
        }

        private static void StopServicesss()
        {
            using (cServiceManager SM = new cServiceManager())
            {
                SM.StopService2Methods_OnlycClueLicenceServiceHelper();
                SM.StopService2Methods_OnlycClueLicenceService();
            }
        }

        /// <summary>
        /// Disconnects the connected clients, warns the user, then stops both the helper and the
        /// main service before trying the update. Whether or not an update was applied, the service
        /// is started again in fast mode, which skips the boot delay in OnStart.
        /// </summary>
        private static void Decide_Update(ref Exception ex)
        {
            bool Success = false;
            cLicenceServerFN LS = new cLicenceServerFN();
            LS.KillAllPcConnected();

            csMessageBoxx.Show("[135] " + Translate.GetTrans("Please, make sure that all clients are turned off."), MessageBoxIcon.Warning);

            StopServicesss();
            try
            {
                Success = new cLicenceServerFN().UpdateTheProgram(true);
            }
            catch (Exception Ex) { ex = Ex; }


            if (Success == false)
                csMessageBoxx.Show("[136] " + Translate.GetTrans("No update available."), "Clue", MessageBoxButtons.OK, MessageBoxIcon.Warning, true, "", false);

            Decide_Start(ref ex, true);
        }




        /// <summary>
        /// StartFast passes the StartedByInstallation argument, so OnStart runs at once instead of
        /// waiting the configured delay; otherwise an empty argument is passed.
        /// </summary>
        private static void Decide_Start(ref Exception ex, bool StartFast)
        {
            try
            {
                using (cServiceManager SM = new cServiceManager())
                {
                    SM.StopService2Methods_AND_StartServiceSC_cClueLicenceService(StartFast == true ? "StartedByInstallation" : "");
                }
            }
            catch (Exception Ex) { ex = Ex; }
        }






        /// <summary>
        /// Only the first recognised verb is acted on, and matching ignores case. For example,
        /// launching with "start" calls Decide_Start(ref ex, false) and returns without entering
        /// service mode.
        /// </summary>
        private static void Decide(string[] s)
        {
            bool bCommandHandled = false;

            try
            {
                Exception ex = null;

                if (s != null && s.Length != 0)
                {
                    for (int c = 0; c < s.Length; c++)
                    {
                        if (s[c].Equals("Install", StringComparison.OrdinalIgnoreCase))
                        {
                            bCommandHandled = true;
                            Decide_Install(ref ex);
                            break;
                        }
                        else if (s[c].Equals("Uninstall", StringComparison.OrdinalIgnoreCase))
                        {
                            bCommandHandled = true;
                            Decide_Uninstall(ref ex);
                            break;
                        }
                        else if (s[c].Equals("Update", StringComparison.OrdinalIgnoreCase))
                        {
                            bCommandHandled = true;
                            Decide_Update(ref ex);
                            break;
                        }
                        else if (s[c].Equals("StartFast", StringComparison.OrdinalIgnoreCase))
                        {
                            bCommandHandled = true;
                            Decide_Start(ref ex, true);
                            break;
                        }
                        else if (s[c].Equals("Start", StringComparison.OrdinalIgnoreCase))
                        {
                            bCommandHandled = true;
                            Decide_Start(ref ex, false);
                            break;
                        }
                    }
                }

                // Shows only the last error stored by the chosen routine.
                if (ex != null)
                {
                    csMessageBoxx.Show("[137] " + ex.Message, "Clue", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            catch { bCommandHandled = false; }

            // Reached with false either when no verb matched or when the catch above reset the
            // flag after an exception.
            if (bCommandHandled == false)
            {
                RunAsService();
            }
        }
    }

    /// <summary>
    /// Found by AssemblyInstaller through the RunInstaller attribute. It registers the service
    /// under the LocalSystem account, with automatic start and a dependency on the Netman service.
    /// The service name must match the one used by IsInstalled, IsRunning and the service class.
    /// </summary>
    [RunInstaller(true)]
    public class ProjectInstaller : Installer
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            serviceProcessInstaller1 = new ServiceProcessInstaller();
            serviceInstaller1 = new ServiceInstaller();
            // 
            // serviceProcessInstaller1
            // 
            serviceProcessInstaller1.Account = ServiceAccount.LocalSystem;
            serviceProcessInstaller1.Password = null;
            serviceProcessInstaller1.Username = null;

            // 
            // serviceInstaller1
            // 
            serviceInstaller1.Description = "Clue Licence Service";
            serviceInstaller1.DisplayName = "ClueLicenceService";
            serviceInstaller1.ServiceName = "cClueLicenceService";
            serviceInstaller1.ServicesDependedOn = new string[] { "Netman" };
            serviceInstaller1.StartType = ServiceStartMode.Automatic;

            // 
            // ProjectInstaller
            // 
            Installers.AddRange(new Installer[] { serviceProcessInstaller1, serviceInstaller1 });
        }

        private System.ServiceProcess.ServiceProcessInstaller serviceProcessInstaller1;
        private System.ServiceProcess.ServiceInstaller serviceInstaller1;

        public ProjectInstaller() { InitializeComponent(); }
    }
}
