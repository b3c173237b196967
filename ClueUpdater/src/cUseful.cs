using System;
using System.IO;
using Translator;

namespace ClueUpdater
{
    /// <summary>
    /// The dictionary-download progress that fDictDownload shows, and the download log.
    /// </summary>
    public static class cUseful
    {
        public static int DownloadDict_ProgressActual = 0;
        public static int DownloadDict_ProgressMAX = 0;
        public static string DownloadDict_Text = string.Empty;
        public static bool DownloadDict_Visible = false;

        /// <summary>
        /// Appends the line to DictionarySynchronizerLog.txt beside the executable.
        /// </summary>
        public static void Writeline_(string s)
        {
            try
            {
                lock (typeof(cUseful))
                {
                    File.AppendAllText(Path.GetDirectoryName(csSpecialF.System_Windows_Forms_Application_ExecutablePath) + "\\DictionarySynchronizerLog.txt", DateTime.Now.ToString() + " : " + s + Environment.NewLine);
                }
            }
            catch { }
        }
    }
}
