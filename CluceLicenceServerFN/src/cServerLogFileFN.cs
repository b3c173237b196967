using System;
using System.IO;
using Translator;

namespace CluceLicenceServerFN
{
    public static class cServerLogFileFN
    {
        static readonly object g_Lock = new object();

        /// <summary>
        /// Appends s as it is to the licence service's log file; the service's threads write one
        /// at a time.
        /// </summary>
        public static void Write(string s)
        {
            lock (g_Lock)
            {
                Directory.CreateDirectory(Path.GetDirectoryName(csSpecialF.ClueLicenceService_LOG_File));
                File.AppendAllText(csSpecialF.ClueLicenceService_LOG_File, s);
            }
        }
    }
}
