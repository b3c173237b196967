using System;
using System.Diagnostics;
using System.ServiceProcess;
using CluceLicenceServerFN;

namespace ClueLicenceService
{
    public class ClueBaseService : ServiceBase
    {
        /// <summary>
        /// The service logs through cUseful in Service mode: only errors reach the log file, unless
        /// the debug file exists. The source names the entries that the service base writes itself.
        /// </summary>
        protected void Init(string source)
        {
            cUseful.Mode_ = cUseful.eMode.Service;
            EventLog.Source = source;
        }

        protected void Write_(string text)
        {
            Write_(text, EventLogEntryType.Error);
        }

        protected void Write_(string text, EventLogEntryType type)
        {
            cUseful.Writeline_(type == EventLogEntryType.Error, text);
        }
    }
}
