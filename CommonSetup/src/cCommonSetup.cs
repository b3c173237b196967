/*
 * Holds the installer's shared static state (setup type, product, post-setup action, destination
 * folders and a few fixed paths) and the helpers built on it. Product values map to executable
 * names, and the setup type stored in a file is compared with the current one. Running product
 * processes are closed by name, and a base controller can refuse to run without admin rights.
 * ImInstallingTheSameProduct reads curSetupType, so set that field before calling it.
 */
using System;
using System.Windows.Forms;
using System.IO;

namespace CommonSetup
{
    public static class cGlobalInf
    {

        public enum InstallationProduct
        {
            NotSetted = -1,
            Clue_and_Express = 0,
            Cloud = 1,
            Service = 2,
            Shared = 3,

            SharedServer = 4,
            Clue_and_Express_NetworkMode = 5,
            Clue_and_Express_NetworkModeMSI = 6,
            Clue_Demo = 7,
            Clue_FullDb = 8
        };
        public enum SetupType
        {
            NotSetted = -1,
            Alone = 0,
            Client = 1,
            Network = 2,
            SharedServer = 3,
            Cloud = 4
        };
        public enum TodoAfterSetup
        {
            Nothing = 0,
            InstallClueService = 1
        }
        public enum State
        {
            Welcome = 0,
            Eula = 1,
            Progress = 2,
            Finish = 3
        }
        public static string DestinationFolder = string.Empty;
        public static string DestinationFolderDicts = string.Empty;
        public static string DestinationFolderClientNetwork = string.Empty;

        public static string CleanerExePath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonProgramFiles), "Clue_Uninstall.exe");
        /// <summary>
        /// The parent of Application.UserAppDataPath drops its last segment (the product version),
        /// so Misc is shared by every version; MiscPathCommon does the same under the all-users
        /// data path.
        /// </summary>
        public static string MiscPath = Directory.GetParent(Application.UserAppDataPath).FullName + @"\Misc";
        public static string MiscPathCommon = Directory.GetParent(Application.CommonAppDataPath).FullName + @"\Misc";



        public static string InstalledProductFile
        {
            get
            {
                // The extension is appended after Combine, giving a file named
                // installationproduct.bin in the common program files folder.
                return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonProgramFiles), "installationproduct") + ".bin";
            }
        }

        /// <summary>
        /// For example, Clue_Service.exe becomes Clue_Service; unmapped products give an empty
        /// string.
        /// </summary>
        public static string InstallationProductToString_witouthExt(InstallationProduct p)
        {
            return Path.GetFileNameWithoutExtension(InstallationProductToString(p));
        }

        public static string InstallationProductToString(InstallationProduct p)
        {
            string ret = string.Empty;

            try
            {
                // For NotSetted, SharedServer and Clue_and_Express_NetworkModeMSI the array is
                // null, so indexing throws and the catch returns an empty string.
                ret = InstallationProductToStrings(p)[0];
            }
            catch
            {
                ret = string.Empty;
            }

            return ret;
        }
        /// <summary>
        /// The first entry is the main executable; the setup executable follows where there is one.
        /// Unmapped values return null, so callers must check for it.
        /// </summary>
        public static string[] InstallationProductToStrings(InstallationProduct p)
        {
            string[] ret = null;

            switch (p)
            {
                case InstallationProduct.Clue_and_Express:
                    ret = new string[2] { "Clue_and_Express.exe", "Clue_and_Express_Setup.exe" };
                    break;
                case InstallationProduct.Clue_and_Express_NetworkMode:
                    ret = new string[2] { "Clue_and_Express.exe", "Clue_and_Express_Setup.exe" };
                    break;
                case InstallationProduct.Cloud:
                    ret = new string[1] { "Clue_Cloud.exe" };
                    break;
                case InstallationProduct.Service:
                    ret = new string[1] { "Clue_Service.exe" };
                    break;
                case InstallationProduct.Shared:
                    ret = new string[1] { "Clue_and_Express.exe" };
                    break;
                case InstallationProduct.Clue_Demo:
                case InstallationProduct.Clue_FullDb:
                    ret = new string[1] { "Clue.exe" };
                    break;

            }

            return ret;
        }

        /// <summary>
        /// Reports true when the first line of the product file is empty, when it names the current
        /// setup type ignoring case, or when it pairs Alone with Client either way. For example,
        /// file "Client" with curSetupType Alone gives true. Any exception, such as a failed read,
        /// gives false.
        /// </summary>
        public static bool ImInstallingTheSameProduct()
        {
            bool ret = false;
            try
            {
                string inst = GetInstalledProductFile();

                // Convert.ToString on an enum yields the member name, such as "Client", which
                // matches how the file text is compared.
                string curs = Convert.ToString(cGlobalInf.curSetupType);

                if (inst.Equals(string.Empty)) 
                    ret = true;
                else
                {
                    ret = inst.Equals(curs, StringComparison.OrdinalIgnoreCase);

                    // Alone and Client are treated as the same product, so switching between them
                    // counts as a reinstall.
                    if (inst.Equals("Alone", StringComparison.OrdinalIgnoreCase) && curs.Equals("Client", StringComparison.OrdinalIgnoreCase))
                        ret = true;
                    if (inst.Equals("Client", StringComparison.OrdinalIgnoreCase) && curs.Equals("Alone", StringComparison.OrdinalIgnoreCase))
                        ret = true;
                }
            }
            catch
            {
                ret = false;
            }
            return ret;
        }
        public static string GetInstalledProductFile()
        {
            return Translator.cIO.StreamReader_ReadLine_And_Close(InstalledProductFile);
        }

        public static void CloseAll()
        {
            // These process names cover the setup, service, main, admin, clean, copy, LAN setup
            // and cloud executables.
            Translator.csMessageBoxx.KillThisByName("Clue_and_Express_Setup", "Clue_and_Express_Service", "Clue_Service", "Clue_and_Express", "Clue_Admin_Operations", "Clue_Clean", "Clue", "Express_Copy", "Clue_and_Express_Setup_LAN", "Clue_Cloud");
        }

        /// <summary>
        /// With no initializer this starts at 0, which is Alone, not NotSetted.
        /// </summary>
        public static SetupType curSetupType;
        public static InstallationProduct InstallationProduct_ = InstallationProduct.Clue_and_Express;
        public static TodoAfterSetup TodoAfterSetup_ = TodoAfterSetup.Nothing;
    }

    public class cBaseSetupController
    {
        /// <summary>
        /// Passing true skips the check. Otherwise a translated warning is shown and
        /// KillApplication is called when the admin folder check fails.
        /// </summary>
        public cBaseSetupController(bool SkipAdminCheck)
        {
            if (!SkipAdminCheck && !Translator.csOtherStuff.IMAdmin_CheckFolder )
            {
                Translator.csMessageBoxx.Show(Translator.Translate.GetTrans("Please use administrator account to perform this Operation!"), MessageBoxIcon.Warning);
                Translator.csMessageBoxx.KillApplication();
            }
        }
    }
}
