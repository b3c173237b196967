/*
 * Runs the licence listener as a Windows service. OnStart looks at up to two start arguments for
 * StartedByInstallation. With that flag, or when the configured wait is 3000 ms or less, startup
 * proceeds at once; otherwise a timer defers it, and its handler stops it after the first tick.
 * Startup starts the helper service and launches a thread that runs the file-mode listener, which,
 * once the listener call returns, logs the result and disconnects all clients. OnStop stops a
 * pending timer and aborts that thread.
 */
using System;
using System.Diagnostics;
using System.Threading;
using System.ServiceProcess;
using System.Configuration.Install;
using CluceLicenceServerFN;
using Translator;
using System.Windows.Forms;

namespace ClueLicenceService
{
    internal partial class cClueLicenceService : ClueBaseService
    {
        /// <summary>
        /// Created only when startup is deferred; OnStop checks it for null.
        /// </summary>
        private System.Timers.Timer TimerWaitForWindowsLoading;
        private Thread ListenerThread = null;
        private string ssSource = "Clue Licence Service";
        /// <summary>
        /// Set from the start arguments and also written into the first startup log entry.
        /// </summary>
        private bool StartedByInstallation = false;
        
        public cClueLicenceService()
        {
            InitializeComponent();
        }

        protected override void OnStart(string[] args)
        {
            base.Init(ssSource);

            try
            {
                if (args != null)
                {
                    int Count_ = args.Length;
                    // Only the first two arguments are examined; with three arguments, the third
                    // is ignored.
                    if (Count_ > 2)
                        Count_ = 2;

                    if (Count_ >= 1)
                    {
                        for (int i = 0; i < Count_; i++)
                        {
                            if (args[i].Equals("StartedByInstallation", StringComparison.OrdinalIgnoreCase))
                            {
                                StartedByInstallation = true;
                                break;
                            }
                        }
                    }
                }
            }
            catch { }

            if (StartedByInstallation)
            {
                DoTheTrueFunctionOfTheService();
                return;
            }


            // Example: a wait of 10000 ms logs "starting in 10 seconds" and defers startup.
            // Because of integer division, 3500 ms would log 3 seconds, and 3000 or less starts
            // immediately.
            int Delay = csOtherStuff.GetWaitTimeLicenceService();
            if (Delay > 3000)
            {
                Write_("0-Clue Licence Service starting in " + (Delay / 1000) + " seconds...", EventLogEntryType.Information);

                TimerWaitForWindowsLoading = new System.Timers.Timer(Delay);
                TimerWaitForWindowsLoading.Elapsed += new System.Timers.ElapsedEventHandler(TimerWaitForWindowsLoading_Elapsed);
                TimerWaitForWindowsLoading.Start();
                return;
            }

            DoTheTrueFunctionOfTheService();
        }


        private void DoTheTrueFunctionOfTheService()
        {
            Write_("1-Clue Licence Service OnStart(" + StartedByInstallation + ") called", EventLogEntryType.Information);
            csOtherStuff.IMASERVER = true;

            try
            {
                using (cServiceManager SM = new cServiceManager())
                {
                    SM.StartService("cClueLicenceServiceHelper");
                }
            }
            catch (Exception Ex)
            {
                Write_(Ex.Message);
            }

            try
            {
                // The listener runs on its own thread, so OnStart returns without waiting for it.
                ListenerThread = new Thread(StartTheProcess);
                ListenerThread.Start();
            }
            catch (Exception Ex)
            {
                Write_(Ex.Message);
            }
        }
        /// <summary>
        /// Stopping the timer first keeps it from firing again, since a System.Timers.Timer repeats
        /// by default.
        /// </summary>
        private void TimerWaitForWindowsLoading_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            TimerWaitForWindowsLoading.Stop();
            DoTheTrueFunctionOfTheService();
        }
        /// <summary>
        /// After InitTheListnerWithError returns, its result code and any errors are logged and all
        /// connected clients are disconnected. An exception from creating LS leaves it null and
        /// skips the disconnect.
        /// </summary>
        private void StartTheProcess()
        {
            int Result = -1;
            Exception ExLic = null;
            Exception Ex = null;
            cLicenceServerFN LS = null;
            
            Write_("2-Clue Licence Service StartTheProcess() called", EventLogEntryType.Information);
            try
            {
                LS = new cLicenceServerFN();
                LS.InitTheListnerWithError(ref Result, ref  ExLic, cUseful.eMode.File);
            }
            catch (Exception Exc) { Ex = Exc; }

            if (ExLic != null)
                Write_("2.1-Clue Licence Service Error : " + ExLic.Message);
            if (Ex != null)
                Write_("2.2-Clue Licence Service Error : " + Ex.Message);

            Write_("3-Clue Licence Service InitTheListner(File) == " + Result + " ended.", EventLogEntryType.Information);
            try
            {
                if (LS != null)
                    LS.KillAllPcConnected();
            }
            catch (Exception Ex_) { Write_(Ex_.Message); }
        }

        /// <summary>
        /// Errors from stopping the timer or aborting the listener thread are logged rather than
        /// thrown.
        /// </summary>
        protected override void OnStop()
        {
            Write_("4-Clue Licence Service OnStop() called", EventLogEntryType.Information);
            
            try
            {
                if (TimerWaitForWindowsLoading != null) TimerWaitForWindowsLoading.Stop();
                if (ListenerThread != null) ListenerThread.Abort();
            }
            catch (Exception Ex) { Write_(Ex.Message); }
        }
    }
}
