using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace Clue
{
    /// <summary>
    /// Global options and helpers. The options live in a file: every read of TheProgramOption
    /// loads a fresh copy, and every write saves it.
    /// </summary>
    public static class GB
    {
        // The numbers are shared with ClueTypeSelector.csTypeOfStart.TypeOfStart (trial_database = 7);
        // Undefined is the -1 that stands there for "not chosen".
        public enum eTypeOfStart
        {
            Undefined = -1, trial_database = 7, trial_database_disk = 20, ths_trial = 21, client = 22, client_with_disk = 23,
            Server = 24, Portable = 25, CD = 26, Generator = 27
        }

        public enum eTypeOfDisabledDict { ByUser, ByWS }

        [Serializable]
        public struct DictionaryDisabled
        {
            public string Name;
            public bool Active;
            public eTypeOfDisabledDict TypeOfDisabledDict;

            public DictionaryDisabled(string Name_, bool Active_, eTypeOfDisabledDict TypeOfDisabledDict_)
            {
                Name = Name_;
                Active = Active_;
                TypeOfDisabledDict = TypeOfDisabledDict_;
            }
        }

        [Serializable]
        public class TextColors
        {
            public Color D = Color.DarkBlue;
            public Color U = Color.DarkViolet;
            public Color L = Color.DarkRed;
            public Color E = Color.DeepPink;
            public Color G = Color.DarkGreen;
            public Color Word = SystemColors.ControlText;
            public Color SelectedRow = Color.FromArgb(214, 233, 244);
            public Color AlternateRow = Color.FromArgb(249, 249, 249);
            public Color Row = SystemColors.Window;
        }

        [Serializable]
        public struct ProgramOptions
        {
            public bool IsFirstTime;
            public eTypeOfStart AppTypeOfStart;
            public eTypeOfStart AppTypeOfStart2;
            public string DictFileFolder_;
            public bool IsDemoVersion_;
            public string CustomerName;
            public string WindowsServiceServerIP;
            public DateTime UntilValidDateOfSoftware;
            public DateTime PcRowInserted;
            public string[] BuyedDicts;
            public ClueLicenceClasses.cRequest Request;
            public ClueLicenceClasses.cList[] FloatingDict;
            public DictionaryDisabled[] DeactivatedDictionary;
            public bool DictionaryActivationTransferred;
            public string CurrentVocabularyName;
            public DateTime LastClueClientDictsLocalCopy;
            public bool AlwaysUseThisNetworkServer;
            public TextColors ProgramColors;
            public Font Fonts;
            public int ColumnWordWidth;
            public bool QuickCopy;
            public bool TopMost;
            public bool HideIfClient;

            public string DictFileFolder
            {
                get { return DictFileFolder_; }
                set { DictFileFolder_ = value; }
            }

            public bool IsDemoVersion
            {
                get { return IsDemoVersion_; }
                set { IsDemoVersion_ = value; }
            }

            /// <summary>
            /// The licence data of another start type does not carry over: it is dropped, and the
            /// new type is kept.
            /// </summary>
            public void ClearOptionsFromDifferentVersions(ClueTypeSelector.csTypeOfStart.TypeOfStart tos)
            {
                AppTypeOfStart = (eTypeOfStart)(int)tos;
                AppTypeOfStart2 = AppTypeOfStart;
                CustomerName = string.Empty;
                IsDemoVersion_ = false;
                UntilValidDateOfSoftware = DateTime.MinValue;
                PcRowInserted = DateTime.MinValue;
                BuyedDicts = null;
                Request = null;
                FloatingDict = null;
                DeactivatedDictionary = null;
                DictionaryActivationTransferred = false;
            }

            /// <summary>
            /// Resets what the options dialog shows, except the network server.
            /// </summary>
            public void ResetToDefaultUserConfig()
            {
                ProgramColors = new TextColors();
                Fonts = Translator.csOtherStuff.DefaultClueFont;
                ColumnWordWidth = 100;
                QuickCopy = false;
                TopMost = false;
                HideIfClient = false;
            }
        }

        /// <summary>
        /// The last sense drawn, so that a sense repeated right after itself is drawn once.
        /// </summary>
        public class RedondantDecl
        {
            private string _Last;

            public void Resetta()
            {
                _Last = null;
            }

            public bool IsRedondant(string Decl)
            {
                bool res = Decl == _Last;
                _Last = Decl;
                return res;
            }
        }

        public static RedondantDecl LastRedondantDecl = new RedondantDecl();
        public static fWordLookup GlobFWL;
        // No dictionary has been loaded yet in this process.
        public static bool IsFirstTime = true;
        // Set by the options dialog: saving then keeps the licence request stored in the file.
        public static bool TheProgramOption_Maintein_Request = false;

        public static ProgramOptions TheProgramOption
        {
            get
            {
                try
                {
                    if (File.Exists(ApplicationOptionsFile(false)))
                    {
                        object o = Translator.cIO.FileStream_DeSerialize_And_Close(ApplicationOptionsFile(false));
                        if (o is ProgramOptions) return (ProgramOptions)o;
                    }
                }
                catch { }

                ProgramOptions d = new ProgramOptions();
                d.IsFirstTime = true;
                d.AppTypeOfStart = eTypeOfStart.Undefined;
                d.AppTypeOfStart2 = eTypeOfStart.Undefined;
                d.CustomerName = string.Empty;
                d.WindowsServiceServerIP = string.Empty;
                d.CurrentVocabularyName = string.Empty;
                d.DictFileFolder = ApplicationDataFolder();
                d.ResetToDefaultUserConfig();
                return d;
            }
            set
            {
                if (TheProgramOption_Maintein_Request) value.Request = TheProgramOption.Request;
                value.IsFirstTime = false;
                Translator.cIO.FileStream_Serialize_And_Close(ApplicationOptionsFile(true), value);
            }
        }

        public static string AlwaysUseThisNetworkServer_Name
        {
            get
            {
                ProgramOptions o = TheProgramOption;
                return o.AlwaysUseThisNetworkServer ? o.WindowsServiceServerIP : string.Empty;
            }
        }

        public static string ApplicationDataFolder()
        {
            return Translator.csSpecialF.AppData;
        }

        public static string ApplicationOptionsFile(bool CreateFolder)
        {
            if (CreateFolder) Directory.CreateDirectory(ApplicationDataFolder());
            return Path.Combine(ApplicationDataFolder(), "ClueOptions.dat");
        }

        /// <summary>
        /// The names of the dictionaries that have both their data (.dv) and index (.idx) file in
        /// the folder, sorted.
        /// </summary>
        public static string[] GiveMeDictionaryIntersectedByDatAndIndex(string Folder)
        {
            List<string> res = new List<string>();
            if (!string.IsNullOrEmpty(Folder) && Directory.Exists(Folder))
            {
                foreach (string f in Directory.GetFiles(Folder, "*.dv"))
                {
                    if (File.Exists(Path.ChangeExtension(f, ".idx"))) res.Add(Path.GetFileNameWithoutExtension(f));
                }
            }
            res.Sort(StringComparer.OrdinalIgnoreCase);
            return res.ToArray();
        }

        /// <summary>
        /// Both folders together, without repeats. Each call scans the folders, whatever force says.
        /// </summary>
        public static string[] GiveMeDictionaryIntersectedByDatAndIndex(string DictFolder, string AppDataFolder, bool force)
        {
            List<string> res = new List<string>(GiveMeDictionaryIntersectedByDatAndIndex(DictFolder));
            foreach (string n in GiveMeDictionaryIntersectedByDatAndIndex(AppDataFolder))
            {
                if (!res.Exists(delegate(string x) { return x.Equals(n, StringComparison.OrdinalIgnoreCase); })) res.Add(n);
            }
            res.Sort(StringComparer.OrdinalIgnoreCase);
            return res.ToArray();
        }

        /// <summary>
        /// Draws one sense: the headword first when the box is empty, then the sense, where {D},
        /// {U}, {L}, {E} and {G} switch the colour of what follows. The sense is in redirtypefile.
        /// </summary>
        public static void DecodeRawWordRTF(ProgramOptions po, ref cRTF rtf, ref RichTextBoxEX rtb, ref string dword, ref string playfile, ref string pron_lang, ref string pronfile, ref string redirtypefile, ref string wordimg)
        {
            if (LastRedondantDecl.IsRedondant(dword + "\t" + redirtypefile)) return;

            // The box's window is made before styled text goes in: making it later drops the styles.
            if (!rtb.IsHandleCreated) { IntPtr h = rtb.Handle; }
            if (rtb.TextLength == 0) rtf.AddText(ref rtb, dword, po.ProgramColors.Word, new Font(po.Fonts, FontStyle.Bold), true);

            // Split keeps the captured letters: text, letter, text, letter, text...
            string[] parts = Regex.Split(redirtypefile, @"\{([DULEG])\}");
            Color c = po.ProgramColors.D;
            for (int i = 0; i < parts.Length; i++)
            {
                if (i % 2 == 1)
                {
                    switch (parts[i])
                    {
                        case "U": c = po.ProgramColors.U; break;
                        case "L": c = po.ProgramColors.L; break;
                        case "E": c = po.ProgramColors.E; break;
                        case "G": c = po.ProgramColors.G; break;
                        default: c = po.ProgramColors.D; break;
                    }
                }
                else if (parts[i] != string.Empty)
                {
                    rtf.AddText(ref rtb, parts[i], c, po.Fonts, false);
                }
            }
            rtf.AddText(ref rtb, string.Empty, c, po.Fonts, true);
        }

        /// <summary>
        /// With QuickCopy on, the word goes to the clipboard and is shown in the tooltip at x,y.
        /// </summary>
        public static void DoQuickCopy(ref ToolTip t, string word, IWin32Window w, int x, int y)
        {
            if (!TheProgramOption.QuickCopy) return;
            Clipboard.SetText(word);
            if (w != null) t.Show(word, w, x, y, 2000);
        }

        public static void DoQuickCopy(ref ToolTip t, string word, int x, int y)
        {
            DoQuickCopy(ref t, word, Form.ActiveForm, x, y);
        }

        /// <summary>
        /// Keeps letters, digits, spaces, apostrophes and hyphens, and trims: "(cat)," gives "cat".
        /// </summary>
        public static string RemoveAllStrangeChar(string s)
        {
            return Regex.Replace(s, @"[^\w\s'\-]|_", string.Empty).Trim();
        }

        public static void WriteDebug(string s)
        {
            WriteDebug(s, true);
        }

        /// <summary>
        /// Only in verbose mode. Append false starts the debug file anew.
        /// </summary>
        public static void WriteDebug(string s, bool Append)
        {
            if (!Translator.csOtherStuff.VerboseMode2) return;
            try
            {
                string f = Path.Combine(ApplicationDataFolder(), "ClueDebug.txt");
                string l = DateTime.Now.ToString("s") + " " + s + Environment.NewLine;
                if (Append) File.AppendAllText(f, l); else File.WriteAllText(f, l);
            }
            catch { }
        }

        /// <summary>
        /// True while no valid use period is known: the end date is before today, or was never
        /// set. The user is then told where to renew.
        /// </summary>
        public static bool isSomeUsePeriodExpired()
        {
            bool res = TheProgramOption.UntilValidDateOfSoftware < DateTime.Today;
            if (res)
            {
                Translator.csMessageBoxx.Show(Translator.Translate.GetTrans("The use period of Clue has expired. Please visit ") + GlobalInterfaceLinker.csGlobalInterfaceLinker.ClueWebSiteExpiredURL, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            return res;
        }
    }
}
