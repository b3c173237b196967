using System;
using System.Diagnostics;
using Translator;

namespace CluceLicenceServerFN
{
    public static class cUseful
    {

        public enum eMode { File, Console, Service };

        public static eMode Mode_ = eMode.File;
        static bool DebugFileExists=false;
        static bool DebugFileChecked = false;
        static bool DebugFileExists_Work()
        {
            // The file's existence is checked once per process and cached, so creating or deleting
            // it later has no effect until restart.
            if (DebugFileChecked == false)
            {
                DebugFileChecked = true;
                DebugFileExists=System.IO.File.Exists(csSpecialF.ClueLicenceService_LOG_File);
            }
            return DebugFileExists;
        }

        static void WriteLog(string sMessage)
        {
            string sEvent = "Clue Licence Service";
            string sLog = "Application";
            try
            {
                // Creating an event source usually needs administrator rights; if it fails, the
                // catch below drops the message silently.
                if (!EventLog.SourceExists(sEvent))
                {
                    EventLog.CreateEventSource(sEvent, sLog);
                }
                EventLog.WriteEntry(sEvent, sMessage, EventLogEntryType.Warning);
            } catch {
            }


        }
        /// <summary>
        /// as writeline_, but passes false for IsError
        /// </summary>
        /// <param name="s"></param>
        public static void Writeline_(  string s)
        {
            Writeline_(false, s);
        }

        /// <summary>
        /// writes a line followed by a newline, using the same rules as Write_
        /// </summary>
        /// <param name="IsError"></param>
        /// <param name="s"></param>
        public static void Writeline_(bool IsError,
            string s)
        {
            Write_(IsError, s + Environment.NewLine);
        }

        /// <summary>
        /// writes a string to the console (mode=console) or the log file (otherwise);
        /// in mode=service it is only written when IsError is true or the debug file exists
        /// </summary>
        /// <param name="IsError"></param>
        /// <param name="s"></param>
        public static void Write_( bool IsError, 
            string s)
        {
            bool bFilesOn = true;
            if (Mode_ == eMode.Service) bFilesOn = false;

            // The debug-file check overrides Service mode, so with that file present every message
            // is written, not just errors.
            if (DebugFileExists_Work()) bFilesOn = true;

            if (IsError) bFilesOn = true;

            if (bFilesOn) { 
            try
            {
                // Each entry is prefixed with the local time and a separator.
                string ss = DateTime.Now.ToString() + csSpecialF.LogSeparator + s;
                
                switch (Mode_)
                {
                    case eMode.Console:
                        Console.Write(ss);
                        break;
                    // File and Service modes both go to the server log file; only Console mode
                    // writes to the console.
                    default:
                        cServerLogFileFN.Write(ss);
                        break;
                }
                
            }
            catch (Exception e)
            {
                // Failures are reported to the event log rather than rethrown, so logging never
                // breaks the caller.
                WriteLog(e.Message);
            }
        }  
         }

    }
}
