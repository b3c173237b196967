using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Net.Sockets;
using System.Windows.Forms;
using Microsoft.Win32;

namespace Translator
{
    public static class csOtherStuff
    {
        public enum eClueService { LicenceServer };
        public enum eProxy_UI { I_dont_know, All, All__except_other_threads_ };

        const string RegistryKey_ = @"Software\Clue";

        public static int AppTypeOfStart;
        public static int AppTypeOfStart2;
        public static bool AutomaticUpdates_Enabled = true;
        public static bool BlockInternet = false;
        public static bool ConfigurationMode = false;
        public static bool IMACLIENT = false;
        public static bool IMASERVER = false;
        public static bool ImCDVersion = false;
        public static bool VerboseMode2 = false;
        public static bool UpdataAvailable = false;
        public static bool Waiting_form = false;
        public static bool Waiting_form_IsVisible = false;
        public static string MSIClueInstallationPath = string.Empty;
        /// <summary>Licence server name; empty until one is given or found.</summary>
        public static string NetworkServer = string.Empty;
        public static int NetworkServerPort = 8001;
        public static eProxy_UI Proxy_UI = eProxy_UI.I_dont_know;
        /// <summary>Milliseconds.</summary>
        public static int TCPTimeoutLong = 30000;
        public static int TCPTimeoutMedium = 10000;
        /// <summary>Not set: the local copy of the dictionaries is refreshed at every start.</summary>
        public static cClueClientSetup ClueClientSetup_FromTheClient = new cClueClientSetup();

        public static Font DefaultClueFont
        {
            get { return new Font(FontFamily.GenericSansSerif, 10f); }
        }

        /// <summary>
        /// True when this user may write into the program's folder (administrator rights there).
        /// </summary>
        public static bool IMAdmin_CheckFolder
        {
            get
            {
                try
                {
                    string f = Path.Combine(csSpecialF.Application_ExecutableDirectory, new cNumericGuid().StringNumericGuid + ".tmp");
                    File.WriteAllText(f, string.Empty);
                    File.Delete(f);
                    return true;
                }
                catch
                {
                    return false;
                }
            }
        }

        #region command line
        /// <summary>
        /// The argument of the switch Name: "/Name", "/Name=value" or "-Name...", the name compared
        /// ignoring case; null when absent.
        /// </summary>
        static string FindParam(string[] Args, string Name)
        {
            if (Args == null) return null;
            foreach (string a in Args)
            {
                if (a == null || a.Length < 2 || (a[0] != '/' && a[0] != '-')) continue;
                int i = a.IndexOf('=');
                string n = i < 0 ? a.Substring(1) : a.Substring(1, i - 1);
                if (n.Equals(Name, StringComparison.OrdinalIgnoreCase))
                    return i < 0 ? string.Empty : a.Substring(i + 1);
            }
            return null;
        }
        public static bool ThereIsThisParam(string[] Args, string Name)
        {
            return FindParam(Args, Name) != null;
        }
        /// <summary>
        /// The value after '='; empty when the switch is absent or has none. Trim removes spaces
        /// and quotes around it.
        /// </summary>
        public static string GetThisParamValue(string[] Args, string Name, bool Trim)
        {
            string s = FindParam(Args, Name) ?? string.Empty;
            return Trim ? s.Trim().Trim('"').Trim() : s;
        }
        /// <summary>False only for false, no or 0.</summary>
        public static bool GetThisParamValue_ToBoolNegative(string[] Args, string Name, bool Trim)
        {
            string s = GetThisParamValue(Args, Name, Trim).ToLowerInvariant();
            return !(s == "false" || s == "no" || s == "0");
        }
        /// <summary>True only for true, yes or 1.</summary>
        public static bool GetThisParamValue_ToBoolPositive(string[] Args, string Name, bool Trim)
        {
            string s = GetThisParamValue(Args, Name, Trim).ToLowerInvariant();
            return s == "true" || s == "yes" || s == "1";
        }
        /// <summary>
        /// Matches the value name ignoring case and everything but letters and digits, so
        /// "all (except other threads)" is All__except_other_threads_; otherwise I_dont_know.
        /// </summary>
        public static eProxy_UI HumanString_ToeProxy_UI(string s)
        {
            foreach (eProxy_UI e in Enum.GetValues(typeof(eProxy_UI)))
            {
                if (LettersAndDigits(e.ToString()).Equals(LettersAndDigits(s ?? string.Empty), StringComparison.OrdinalIgnoreCase))
                    return e;
            }
            return eProxy_UI.I_dont_know;
        }
        static string LettersAndDigits(string s)
        {
            return new string(Array.FindAll(s.ToCharArray(), char.IsLetterOrDigit));
        }
        public static int StringToInt(string s, int Default)
        {
            int i;
            return int.TryParse(s, out i) ? i : Default;
        }
        #endregion

        #region logs
        static void AppendLine(string File_, string s)
        {
            try
            {
                cIO.StreamWriter_Write_And_Close(File_, true, DateTime.Now.ToString() + csSpecialF.LogSeparator + s + Environment.NewLine, true);
            }
            catch { }
        }
        internal static void WriteDocuments(string s)
        {
            AppendLine(csSpecialF.Clue_Error_Documents_txt, s);
        }
        public static void WriteError_Clue_Documents(Exception ex)
        {
            if (ex != null) WriteDocuments(ex.ToString());
        }
        public static void WriteError_Clue_Desktop(string File_, string s)
        {
            AppendLine(File_, s);
        }
        /// <summary>Written only when VerboseMode2 is on.</summary>
        public static void WriteDebug(string s)
        {
            if (VerboseMode2) WriteError_Clue_Desktop(csSpecialF.Clue_Error_MyDesktop_txt, s);
        }
        public static void WriteDebug(string[] s)
        {
            if (s != null) WriteDebug(string.Join(Environment.NewLine, s));
        }
        /// <summary>
        /// Every message of the exception and its inner ones, each socket error with its code.
        /// </summary>
        public static string ErrorWithSocketError_MaxString(Exception ex)
        {
            string s = string.Empty;
            for (Exception e = ex; e != null; e = e.InnerException)
            {
                SocketException se = e as SocketException;
                s += (s == string.Empty ? string.Empty : " | ") + (se != null ? "SocketError " + se.SocketErrorCode + " (" + se.ErrorCode + "): " : string.Empty) + e.Message;
            }
            return s;
        }
        #endregion

        #region registry
        /// <summary>
        /// The value Name of the program's key of the current user; Default when missing.
        /// </summary>
        public static object ReadRegistryKey(string Name, string Default)
        {
            try
            {
                using (RegistryKey k = Registry.CurrentUser.OpenSubKey(RegistryKey_))
                {
                    if (k != null) return k.GetValue(Name, Default);
                }
            }
            catch { }
            return Default;
        }
        /// <summary>Milliseconds the licence service waits at boot before it starts.</summary>
        public static int GetWaitTimeLicenceService()
        {
            return StringToInt(Convert.ToString(ReadRegistryKey("WaitTimeLicenceService", "0")), 0);
        }
        public static void DeleteServiceRegistry(eClueService Service)
        {
            try
            {
                Registry.LocalMachine.DeleteSubKeyTree(@"SYSTEM\CurrentControlSet\Services\" + (Service == eClueService.LicenceServer ? "cClueLicenceService" : Service.ToString()), false);
            }
            catch (Exception ex)
            {
                WriteError_Clue_Documents(ex);
            }
        }
        /// <summary>Removes the uninstall-patch mark of the program.</summary>
        public static void DelRegUninstallPatch()
        {
            try
            {
                using (RegistryKey k = Registry.CurrentUser.OpenSubKey(RegistryKey_, true))
                {
                    if (k != null) k.DeleteValue("UninstallPatch", false);
                }
            }
            catch { }
        }
        #endregion

        #region files
        /// <summary>Deletes the Clue shortcuts (.url, .lnk) of the user's and the common desktop.</summary>
        public static void DeleteAllClueDesktopShortcut()
        {
            foreach (Environment.SpecialFolder d in new[] { Environment.SpecialFolder.DesktopDirectory, Environment.SpecialFolder.CommonDesktopDirectory })
            {
                try
                {
                    string f = Environment.GetFolderPath(d);
                    if (f != string.Empty && Directory.Exists(f))
                        foreach (string p in new[] { "Clue*.url", "Clue*.lnk" })
                            foreach (string s in Directory.GetFiles(f, p))
                                cIO.DeleteFile(s);
                }
                catch { }
            }
        }
        /// <summary>
        /// The empty marker file that stands for "no proxy"; the common one when the user's one
        /// cannot be written.
        /// </summary>
        public static void WriteEmptyProxyFile()
        {
            try
            {
                cIO.StreamWriter_Write_And_Close(csSpecialF.ConfigProxyFileNULL, false, string.Empty, true);
            }
            catch
            {
                try { cIO.StreamWriter_Write_And_Close(csSpecialF.ConfigProxyFileNULL2, false, string.Empty, true); }
                catch { }
            }
        }
        /// <summary>Leaves the file empty, creating it when missing.</summary>
        public static void MakeFileEmpty(string File_)
        {
            try
            {
                File.WriteAllBytes(File_, new byte[0]);
            }
            catch (Exception ex)
            {
                WriteError_Clue_Documents(ex);
            }
        }
        /// <summary>Copies when the target is missing or older than the source.</summary>
        public static void CopyFileIfNewer(string From, string To)
        {
            try
            {
                if (!File.Exists(To) || File.GetLastWriteTimeUtc(From) > File.GetLastWriteTimeUtc(To))
                {
                    cIO.CreateFolderIfNotExists(Path.GetDirectoryName(To), true, false);
                    File.Copy(From, To, true);
                }
            }
            catch (Exception ex)
            {
                WriteError_Clue_Documents(ex);
            }
        }
        #endregion

        /// <summary>The first item of each Name, in order; null items are dropped.</summary>
        public static ListViewItem[] RemoveDuplicates(ListViewItem[] Items)
        {
            List<ListViewItem> l = new List<ListViewItem>();
            HashSet<string> names = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            if (Items != null)
                foreach (ListViewItem i in Items)
                    if (i != null && names.Add(i.Name ?? string.Empty))
                        l.Add(i);
            return l.ToArray();
        }
    }
}
