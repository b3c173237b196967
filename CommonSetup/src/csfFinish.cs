using System;
using System.IO;
using System.Windows.Forms;

namespace CommonSetup
{
    /// <summary>
    /// Last step of a setup: puts the program's shortcuts in the Start menu and on the desktop.
    /// A shortcut is an internet-shortcut file (.url) whose URL is the program's file path.
    /// </summary>
    public class csfFinish : cBaseSetupController
    {
        private cGlobalInf.InstallationProduct g_Product;
        private bool g_AllUsers;

        /// <summary>
        /// AllUsers puts the shortcuts into the folders common to all users instead of the
        /// current user's.
        /// </summary>
        public csfFinish(bool SkipAdminCheck, cGlobalInf.InstallationProduct Product, bool AllUsers)
            : base(SkipAdminCheck)
        {
            g_Product = Product;
            g_AllUsers = AllUsers;
        }

        /// <summary>
        /// A product with no executable of its own (such as NotSetted) stands for the running one.
        /// </summary>
        private static string ProgramName(cGlobalInf.InstallationProduct p)
        {
            string s = cGlobalInf.InstallationProductToString(p);
            return s == string.Empty ? Path.GetFileName(Application.ExecutablePath) : s;
        }

        private static void WriteShortcut(string Folder, string ProgramPath)
        {
            Directory.CreateDirectory(Folder);
            File.WriteAllText(Path.Combine(Folder, Path.GetFileNameWithoutExtension(ProgramPath) + ".url")
                , "[InternetShortcut]\r\nURL=" + new Uri(ProgramPath).AbsoluteUri + "\r\n");
        }

        /// <summary>
        /// Creates Programs\[program name]\[program name].url in the Start menu, pointing at the
        /// product's executable in InstallationFolder. Nothing is made where there is no Start menu.
        /// </summary>
        public void CreateStartMenu(cGlobalInf.InstallationProduct Product, string InstallationFolder)
        {
            string sMenu = Environment.GetFolderPath(g_AllUsers ? Environment.SpecialFolder.CommonPrograms : Environment.SpecialFolder.Programs);
            if (sMenu == string.Empty)
                return;
            string sProgram = ProgramName(Product);
            WriteShortcut(Path.Combine(sMenu, Path.GetFileNameWithoutExtension(sProgram)), Path.Combine(InstallationFolder, sProgram));
        }

        /// <summary>
        /// Creates [program name].url on the desktop, pointing at the product's executable in the
        /// setup's destination folder, or beside the running program when none is set.
        /// </summary>
        public void CreateDesktopShortcut()
        {
            string sFolder = cGlobalInf.DestinationFolder != string.Empty ? cGlobalInf.DestinationFolder : Application.StartupPath;
            WriteShortcut(Environment.GetFolderPath(g_AllUsers ? Environment.SpecialFolder.CommonDesktopDirectory : Environment.SpecialFolder.DesktopDirectory)
                , Path.Combine(sFolder, ProgramName(g_Product)));
        }
    }
}
