/*
 * Checks that the dictionary folder is usable and loads a named dictionary into the main window,
 * falling back to another dictionary or to a picker when it cannot be found. The public
 * ValidateVocabulary overloads all lead to one that tests the folder and ends the process when the
 * folder is unusable. LoadVocabulary then decides whether loading may go ahead, tries the options
 * folder and then the application data folder, and on success stores the name in the options and
 * refreshes MainForm. In server start mode the name normally has to appear in the request's
 * available list or in the floating dictionaries. LoadVocabulary calls back into
 * ValidateVocabulary, so the two recurse.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Clue;
using ClueLicenceClasses;
using Translator;

public static partial class DictionaryLoader {
    public static string LastMessage = string.Empty;
    public static bool IsVerbose = false;
    public static bool IsChecking = false;
    /// <summary>
    /// Auto requires the folder to exist and hold at least one file; Always counts the folder as
    /// available without looking at the disk.
    /// </summary>
    private static SearchMode searchMode = SearchMode.Auto;

    public enum SearchMode {
        Auto,
        Always
    }

    /// <summary>
    /// Used at startup by Clue2_Load: loads the current dictionary with retryWithDefault set, so a
    /// failed load is followed by one more attempt with an empty name.
    /// </summary>
    public static bool ValidateVocabulary(bool retry) {
        return ValidateVocabulary(GB.TheProgramOption.CurrentVocabularyName, true);
    }

    /// <summary>
    /// Loads the current dictionary from the options with no fallback attempt.
    /// </summary>
    public static bool ValidateVocabulary() {
        return ValidateVocabulary(GB.TheProgramOption.CurrentVocabularyName);
    }

    /// <summary>
    /// Used by the picker and by DictionaryBox. There is no retry, so a failed load shows an error
    /// or opens the picker and does not fall back.
    /// </summary>
    public static bool ValidateVocabulary(string dictionaryName) {
        return ValidateVocabulary(dictionaryName, false);
    }

    /// <summary>
    /// Removes a fixed part from the name and compares the first two characters of the rest with
    /// the next two; for example, a remainder starting "enen" gives true and one starting "enit"
    /// gives false. A remainder shorter than four characters makes Substring throw, which yields
    /// false.
    /// </summary>
    private static bool IsSameLanguagePair(string dictionaryName) {
        bool isSame = false;
        try {
            string code = dictionaryName.Replace(StringLookup.Get(38973896), string.Empty);
            isSame = code.Substring(0, 2) == code.Substring(2, 2);
        } catch {
            isSame = false;
        }
        return isSame;
    }

    /// <summary>
    /// Writes to the error file named by csSpecialF.Clue_Error_MyDesktop_txt only when VerboseMode2
    /// is set; otherwise the message is dropped.
    /// </summary>
    private static void Log(string message) {
        if (csOtherStuff.VerboseMode2) {
            csOtherStuff.WriteError_Clue_Desktop(csSpecialF.Clue_Error_MyDesktop_txt, message);
        }
    }

    /// <summary>
    /// Returns whether the dictionary was loaded. When the folder check fails, an error naming the
    /// folder (or the exception text) is shown and the current process is killed.
    /// </summary>
    public static bool ValidateVocabulary(string dictionaryName, bool retryWithDefault) {
        bool loaded = false;
        bool folderAvailable = false;
        string folder = GB.TheProgramOption.DictFileFolder;
        Log(folder);
        try {
            if (searchMode == SearchMode.Auto) {
                if (Directory.Exists(folder) && Directory.GetFiles(folder).Length > 0) {
                    folderAvailable = true;
                }
            } else {
                folderAvailable = searchMode == SearchMode.Always;
            }
        } catch (Exception ex) {
            folderAvailable = false;
            // The exception text replaces the folder path, so the message below shows the reason
            // instead of the path.
            folder = ex.Message;
        }
        if (folderAvailable) {
            loaded = LoadVocabulary(dictionaryName, retryWithDefault);
        } else {
            csMessageBoxx.Show(StringLookup.Get(38973819) + Translate.GetTrans(Thread.CurrentThread.CurrentUICulture.Parent.Name, StringLookup.Get(38973774)) + StringLookup.Get(38977032) + folder, StringLookup.Get(38977356), MessageBoxButtons.OK, MessageBoxIcon.Hand);
            Process.GetCurrentProcess().Kill();
        }
        return loaded;
    }

    private static bool LoadVocabulary(string dictionaryName, bool retryWithDefault) {
        bool canLoad = true;
        bool alreadyLoaded = false;
        // The main window is reached through csMessageBoxx.FormClue. The already-loaded check is
        // skipped when that form is not a MainForm or has no dictionary yet.
        MainForm mainForm = csMessageBoxx.FormClue as MainForm;
        try {
            if (mainForm != null && mainForm.Dictionary != null) {
                // The dictionary that is already open is not loaded again. alreadyLoaded also
                // stops the retry at the end of the method.
                alreadyLoaded = dictionaryName.Equals(mainForm.Dictionary.DictionaryName, StringComparison.OrdinalIgnoreCase);
                canLoad = !alreadyLoaded;
            }
        } catch {
            canLoad = true;
        }
        try {
            // Request may be null at this point; the empty catch then just skips this log line.
            Log(GB.TheProgramOption.Request.AllDataToString());
        } catch {
        }
        Log(StringLookup.Get(38973093) + dictionaryName);
        try {
            // In server start mode loading is allowed only for a listed name: first in the
            // request's available list, then in the floating dictionaries. An empty name takes the
            // first entry of whichever list is used.
            if (GB.TheProgramOption.AppTypeOfStart == GB.eTypeOfStart.Server) {
                canLoad = false;
                alreadyLoaded = false;
                // With no request yet, one is sent for this dictionary. SendRequest stores the
                // answer in GB.TheProgramOption.Request, which the next test reads.
                if (GB.TheProgramOption.Request == null) {
                    mainForm.SendRequest(cRequest.eTypeOfRequest.DictionaryRequest, dictionaryName);
                }
                // The available list is used only when the request has at least one entry and a
                // non-null Alive.
                if (!canLoad && GB.TheProgramOption.Request != null && GB.TheProgramOption.Request.AvaibleDictionariesList != null && GB.TheProgramOption.Request.AvaibleDictionariesList.Length > 0 && GB.TheProgramOption.Request.Alive != null) {
                    if (dictionaryName != string.Empty) {
                        for (int i = 0; i < GB.TheProgramOption.Request.AvaibleDictionariesList.Length; i++) {
                            if (GB.TheProgramOption.Request.AvaibleDictionariesList[i].DictName.Equals(dictionaryName, StringComparison.OrdinalIgnoreCase)) {
                                canLoad = true;
                                break;
                            }
                        }
                        Log(StringLookup.Get(38973097) + canLoad);
                    } else {
                        dictionaryName = GB.TheProgramOption.Request.AvaibleDictionariesList[0].DictName;
                        canLoad = true;
                    }
                }
                // Floating dictionaries are the second source. Null slots are skipped, and with an
                // empty name the first non-null slot is chosen.
                if (!canLoad && GB.TheProgramOption.FloatingDict != null && GB.TheProgramOption.FloatingDict.Length > 0) {
                    for (int i = 0; i < GB.TheProgramOption.FloatingDict.Length; i++) {
                        if (GB.TheProgramOption.FloatingDict[i] != null) {
                            if (dictionaryName != string.Empty) {
                                if (GB.TheProgramOption.FloatingDict[i].DictName.Equals(dictionaryName, StringComparison.OrdinalIgnoreCase)) {
                                    canLoad = true;
                                    break;
                                }
                            } else {
                                dictionaryName = GB.TheProgramOption.FloatingDict[i].DictName;
                                canLoad = true;
                                break;
                            }
                        }
                    }
                }
            }
        } catch {
            // Any exception in the server checks lets the load go ahead instead of blocking it.
            canLoad = true;
        }
        GB.WriteDebug(StringLookup.Get(38973062), false);
        GB.WriteDebug(StringLookup.Get(38973166) + canLoad);
        Log(StringLookup.Get(38973136) + canLoad);
        if (canLoad) {
            cSearchDictionary search = new cSearchDictionary();
            // The options' dictionary folder is tried first, and the application data folder only
            // on DictionaryNotFound; other errors go straight to the AllRight check below.
            cSearchDictionary.sLoadDictionaryResult result = search.LoadDict(0, dictionaryName, GB.TheProgramOption.DictFileFolder, StringLookup.Get(38973146), true);
            Log(StringLookup.Get(38972968) + result.ErrorType);
            GB.WriteDebug(StringLookup.Get(38972968) + result.ErrorType);
            if (result.ErrorType == cSearchDictionary.eErrorType.DictionaryNotFound) {
                result = search.LoadDict(0, dictionaryName, GB.ApplicationDataFolder(), StringLookup.Get(38973146), true);
            }
            GB.WriteDebug(StringLookup.Get(38972968) + result.ErrorType);
            if (result.ErrorType == cSearchDictionary.eErrorType.DictionaryNotFound) {
                try {
                    GB.ProgramOptions currentOptions = GB.TheProgramOption;
                    // Candidate names come from GB.GiveMeDictionaryIntersectedByDatAndIndex over
                    // both folders.
                    string[] dictionaries = GB.GiveMeDictionaryIntersectedByDatAndIndex(currentOptions.DictFileFolder, GB.ApplicationDataFolder(), false);
                    if (dictionaries != null && dictionaries.Length > 0) {
                        // The first pass skips names for which IsSameLanguagePair is true; the
                        // second pass accepts any name. The first candidate whose file exists in
                        // either folder is validated instead, and its result is returned.
                        for (int pass = 0; pass < 2; pass++) {
                            for (int i = 0; i < dictionaries.Length; i++) {
                                if (pass == 1 || !IsSameLanguagePair(dictionaries[i])) {
                                    if (File.Exists(Path.Combine(GB.TheProgramOption.DictFileFolder, dictionaries[i] + StringLookup.Get(38977396)))) {
                                        return ValidateVocabulary(dictionaries[i]);
                                    }
                                    if (File.Exists(Path.Combine(GB.ApplicationDataFolder(), dictionaries[i] + StringLookup.Get(38977396)))) {
                                        return ValidateVocabulary(dictionaries[i]);
                                    }
                                }
                            }
                        }
                    }
                } catch {
                }
                // When no candidate is found, or the search throws, the picker opens with nothing
                // preselected and the load counts as failed. The retry at the end is not reached
                // on this path.
                using (DictionaryPickerForm picker = new DictionaryPickerForm(string.Empty)) {
                    picker.ShowDialog();
                }
                return false;
            }
            canLoad = result.AllRight;
            GB.WriteDebug(StringLookup.Get(38972930) + result.AllRight);
            if (result.AllRight) {
                string indexPath = csSpecialF.System_Windows_Forms_Application_ExecutablePath;
                indexPath = Path.GetDirectoryName(indexPath);
                // Built from the executable's folder, a fixed part, and the first four characters
                // of the stripped dictionary name, then given a new extension. The path is only
                // written to the debug log below.
                indexPath = indexPath + StringLookup.Get(38973029) + result.Dictionary.DictionaryName.Replace(StringLookup.Get(38973896), string.Empty).Substring(0, 4);
                indexPath = Path.ChangeExtension(indexPath, StringLookup.Get(38973035));
                GB.ProgramOptions options = GB.TheProgramOption;
                // The current name is stored only after a successful load, so a failed load leaves
                // the previous choice in the options.
                options.CurrentVocabularyName = dictionaryName;
                GB.TheProgramOption = options;
                GB.WriteDebug(StringLookup.Get(38973052) + indexPath + StringLookup.Get(38972995) + File.Exists(indexPath));
                result.Dictionary.DictNameToDescription(Thread.CurrentThread.CurrentUICulture.Parent.Name, result.Dictionary.DictionaryName);
                mainForm.Dictionary = result.Dictionary;
                GB.WriteDebug(StringLookup.Get(38973020) + GB.IsFirstTime);
                // The first successful load runs an empty search to fill the rows. Later loads
                // reselect the entry in the dictionary box and repeat the current search.
                if (GB.IsFirstTime) {
                    GB.IsFirstTime = false;
                    mainForm.Search(string.Empty, MainForm.FocusDirection.Forward);
                } else {
                    mainForm.RefreshDictionary();
                }
            } else {
                // Load errors other than not-found end here with a message, and canLoad stays
                // false for the retry check.
                csMessageBoxx.Show(StringLookup.Get(38973364) + result.Error, StringLookup.Get(38977356), MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }
        // The retry uses an empty name and has retrying switched off, so it recurses at most once.
        // A dictionary that is already loaded needs no retry.
        if (!canLoad && !alreadyLoaded && retryWithDefault) {
            return ValidateVocabulary(string.Empty, false);
        }
        return canLoad;
    }
}
