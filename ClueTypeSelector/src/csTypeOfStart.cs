using System;
using System.IO;
using System.Windows.Forms;

namespace ClueTypeSelector
{
    public static class csTypeOfStart
    {
        /// <summary>
        /// Shares its numbers with Clue.GB.eTypeOfStart through int: trial_database is 7 in both.
        /// </summary>
        public enum TypeOfStart
        {
            TakeFromMyOwnDictionaryPath = 0,
            TakeFromMyComputer = 1,
            TakeFromFloatingServer = 2,
            TakeFromServerAppData = 3,
            TakeFromAppData = 4,
            TakeFromFileSystemDictionariesIfExists = 5,
            ChooseDictionaries = 6,
            trial_database = 7,
            Full_version = 8,
            Full_version_database_disk = 9,
            clue_node = 10,
            CHM = 11,
            FlatText = 12,
            ICE = 13,
            Library = 14,
            Search = 15
        }

        public enum TypeOfStart2
        {
            ShowEula = 1
        }

        /// <summary>
        /// The first line of TypeOfStart.txt in the folder (the executable's folder when empty);
        /// a missing file or an unknown name gives TakeFromMyOwnDictionaryPath.
        /// </summary>
        public static TypeOfStart GetTypeOfStart(string path)
        {
            TypeOfStart tos = TypeOfStart.TakeFromMyOwnDictionaryPath;
            try
            {
                if (path == string.Empty) path = Path.GetDirectoryName(Application.ExecutablePath);
                string sFile = Path.Combine(path, "TypeOfStart.txt");
                if (File.Exists(sFile))
                {
                    string sName = (File.ReadAllLines(sFile)[0]).Trim();
                    foreach (string s in Enum.GetNames(typeof(TypeOfStart)))
                    {
                        if (s.Equals(sName, StringComparison.OrdinalIgnoreCase)) tos = (TypeOfStart)Enum.Parse(typeof(TypeOfStart), s);
                    }
                }
            }
            catch { }
            return tos;
        }

        public static string GetTypeOfStart_ToString()
        {
            return GetTypeOfStart(string.Empty).ToString();
        }

        /// <summary>
        /// The licence server is on this computer, so its dictionaries are already local.
        /// </summary>
        public static bool ImClientLocal
        {
            get { return GetTypeOfStart(string.Empty) == TypeOfStart.TakeFromMyComputer; }
        }

        /// <summary>
        /// Clients of a licence server take their dictionaries from the server, not from the web.
        /// </summary>
        public static bool CanDownloadDicts()
        {
            TypeOfStart tos = GetTypeOfStart(string.Empty);
            return !(tos == TypeOfStart.TakeFromMyComputer || tos == TypeOfStart.TakeFromFloatingServer
                || tos == TypeOfStart.Full_version_database_disk || tos == TypeOfStart.clue_node);
        }
    }
}
