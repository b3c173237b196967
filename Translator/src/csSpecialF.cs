using System;
using System.IO;
using System.Windows.Forms;

namespace Translator
{
    /// <summary>
    /// Paths of the program's special files and folders: under the user's and the common
    /// application-data folders ("Clue"), the documents and desktop folders, and beside the
    /// executable.
    /// </summary>
    public static class csSpecialF
    {
        static string Folder(Environment.SpecialFolder f)
        {
            return Environment.GetFolderPath(f);
        }

        /// <summary>The user's application-data folder of the program.</summary>
        public static string AppData { get { return Path.Combine(Folder(Environment.SpecialFolder.ApplicationData), "Clue"); } }
        static string CommonAppData { get { return Path.Combine(Folder(Environment.SpecialFolder.CommonApplicationData), "Clue"); } }

        public static string System_Windows_Forms_Application_ExecutablePath { get { return Application.ExecutablePath; } }
        public static string Application_ExecutableDirectory { get { return Path.GetDirectoryName(Application.ExecutablePath); } }

        public static string ActivationCode_cer_File_ApplicationExecutablePath { get { return Path.Combine(Application_ExecutableDirectory, "ActivationCode.cer"); } }
        public static string PreferredServer_LocalFolder_txt_File { get { return Path.Combine(Application_ExecutableDirectory, "PreferredServer.txt"); } }
        /// <summary>First line: the server folder the dictionaries are copied from.</summary>
        public static string ServerPath_db_File { get { return Path.Combine(Application_ExecutableDirectory, "ServerPath.db"); } }
        /// <summary>Name of the dictionaries folder beside the executable.</summary>
        public static string Common_Dictionaries_db_Folder_Name { get { return "Dictionaries"; } }

        /// <summary>Local copy of the dictionaries taken from a server.</summary>
        public static string User_Data { get { return Path.Combine(Folder(Environment.SpecialFolder.LocalApplicationData), "Clue", "User_Data"); } }
        public static string MiscFolder_UserAppDataPath { get { return Path.Combine(AppData, "Misc"); } }
        public static string ConfigProxyFile1 { get { return Path.Combine(MiscFolder_UserAppDataPath, "Proxy.config"); } }
        public static string ConfigProxyFile2 { get { return Path.Combine(CommonAppData, "Proxy.config"); } }
        /// <summary>Marker files: a direct connection was chosen, no proxy is looked for.</summary>
        public static string ConfigProxyFileNULL { get { return Path.Combine(MiscFolder_UserAppDataPath, "ProxyNULL.config"); } }
        public static string ConfigProxyFileNULL2 { get { return Path.Combine(CommonAppData, "ProxyNULL.config"); } }

        /// <summary>The licensing information of the programs (cLicensingInformation), kept per user.</summary>
        public static string LicensingInformation_db_File_Common { get { return Path.Combine(AppData, "LicensingInformation.db"); } }
        public static string ClueLicenceService_LOG_File { get { return Path.Combine(CommonAppData, "ClueLicenceService.log"); } }
        /// <summary>Configuration folder of the licence service, deleted at each of its starts.</summary>
        public static string System32Configs { get { return Path.Combine(CommonAppData, "Configs"); } }
        /// <summary>Separator between the time and the text of a log entry.</summary>
        public static string LogSeparator { get { return " - "; } }

        public static string Clue_Error_Documents_txt { get { return Path.Combine(Folder(Environment.SpecialFolder.MyDocuments), "Clue_Error.txt"); } }
        public static string Clue_Error_Desktop_txt { get { return Path.Combine(Folder(Environment.SpecialFolder.Desktop), "Clue_Error.txt"); } }
        public static string Clue_Error_MyDesktop_txt { get { return Path.Combine(Folder(Environment.SpecialFolder.DesktopDirectory), "Clue_Error.txt"); } }
    }
}
