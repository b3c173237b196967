/*
 * Starts the desktop application from the command line and decides whether its main window runs.
 * Main wraps ClueStart_Run, which reads every switch first and then acts on it: it saves proxy,
 * server and activation-code settings and clears the error file. It then calls bSomePatch to check
 * that a dictionary or activation source can be reached for the detected start type. If that check
 * passes, it either handles the options switches or runs cClueTypeSelector and copies the chosen
 * settings back into Clue.GB.TheProgramOption. Configuration mode makes shortcuts and skips
 * RunClueApplication. Any exception that escapes start-up, and any later UI-thread exception, goes
 * to cErrorReporter.
 */
using System;
using System.Windows.Forms;
using System.Threading;
using System.IO;
using Translator;
using ClueUpdater;
using ClueLicenceClasses;
using GlobalInterfaceLinker;
using ClueTypeSelector;
using CommonSetup;
using ClueLicenceServerConnector;


static class StartupProgram
{
    /// <summary>
    /// The main entry point for the application.
    /// </summary>
    [STAThread]
    static void Main()
    {
        // Any exception that escapes start-up is logged to the error file first and then shown and
        // reported through cErrorReporter, so start-up failures do not end the process silently.
        try
        {
            ClueStart_Run();
        }
        catch (Exception ex)
        {
            csOtherStuff.WriteError_Clue_Documents(ex);

            (new ClueTypeSelector.cErrorReporter()).ShowErrorAndSendToWS(ex);
        }
    }
    /// <summary>
    /// Reads all switches before acting on any of them, because later steps combine several flags;
    /// for example, configuration mode depends on four of them and the splash logic depends on
    /// whether an options file exists.
    /// </summary>
    static void ClueStart_Run()
    {
        string sAlsoName = string.Empty;
        string sLastMessage = string.Empty;
        string sPort = string.Empty;
        string sProxyServer = string.Empty;
        string sProxyPort = string.Empty;
        string sProxyUser = string.Empty;
        string sProxyPsw = string.Empty;
        string sActivationCode = string.Empty;
        // Each flag below is set from the command line further down; these starting values only
        // matter when the matching lookup does not overwrite them.
        bool bWithoutSplash = true;
        bool bNetwork = false;
        bool bNetworkPort = false;
        bool bClear = false;
        bool bWithBar = false;
        bool bOptions = false;
        bool bResetOptions = false;
        bool bActivationCode = false;
        bool bVerbose = false;
        bool bChecking = false;
        bool bWithProxyUser = false;
        bool bHideInfoIfClient_IsSetted = false;
        // Stays true unless the switch is given; it is applied to the options only when
        // bHideInfoIfClient_IsSetted is true.
        bool bHideInfoIfClient = true;
        bool bSavePreferredServer = false;

        Application.EnableVisualStyles();
        Application.SetCompatibleTextRenderingDefault(false);

        // No options file yet (or an error while checking) counts as a first run; later, only a
        // run with an existing options file asks the with-bar question.
        try
        {
            bWithoutSplash = (File.Exists(Clue.GB.ApplicationOptionsFile(false)) == false);
        }
        catch
        {
            bWithoutSplash = true;
        }

        (new Translator.cCultureManager()).RunApplication();

        // Environment.GetCommandLineArgs puts the executable path first, so every switch lookup
        // below scans the whole array including that entry.
        string[] strli = Environment.GetCommandLineArgs();

        bNetwork = csOtherStuff.ThereIsThisParam(strli, TheClueProgramCommands.CluePreferredServer);
        sAlsoName = csOtherStuff.GetThisParamValue(strli, TheClueProgramCommands.CluePreferredServer, true);

        bChecking = csOtherStuff.ThereIsThisParam(strli, StringLookup.Get(38972631));

        bClear = csOtherStuff.ThereIsThisParam(strli, TheClueProgramCommands.Clear);
        bWithBar = csOtherStuff.ThereIsThisParam(strli, TheClueProgramCommands.WithBar);

        bOptions = csOtherStuff.ThereIsThisParam(strli, TheClueProgramCommands.Options);
        bResetOptions = csOtherStuff.ThereIsThisParam(strli, StringLookup.Get(38972431));

        bVerbose = csOtherStuff.ThereIsThisParam(strli, StringLookup.Get(38972440));
        // The same switch both turns on verbose mode and supplies the message later handed to
        // DictionaryLoader.LastMessage.
        sLastMessage = csOtherStuff.GetThisParamValue(strli, StringLookup.Get(38972440), false);

        bNetworkPort = csOtherStuff.ThereIsThisParam(strli, TheClueProgramCommands.CluePreferredPort);
        sPort = csOtherStuff.GetThisParamValue(strli, TheClueProgramCommands.CluePreferredPort, true);

        bActivationCode = csOtherStuff.ThereIsThisParam(strli, TheClueProgramCommands.ActivationCode);
        sActivationCode = csOtherStuff.GetThisParamValue(strli, TheClueProgramCommands.ActivationCode, true);

        bool bApplyProxy = csOtherStuff.ThereIsThisParam(strli, TheClueProgramCommands.Proxy);
        bWithProxyUser = csOtherStuff.ThereIsThisParam(strli, TheClueProgramCommands.ProxyUser);
        sProxyServer = csOtherStuff.GetThisParamValue(strli, TheClueProgramCommands.Proxy, true);
        sProxyPort = csOtherStuff.GetThisParamValue(strli, StringLookup.Get(38972839), true);
        sProxyUser = csOtherStuff.GetThisParamValue(strli, TheClueProgramCommands.ProxyUser, true);
        sProxyPsw = csOtherStuff.GetThisParamValue(strli, TheClueProgramCommands.ProxyPsw, true);

        bHideInfoIfClient_IsSetted = csOtherStuff.ThereIsThisParam(strli, StringLookup.Get(38972897));
        bHideInfoIfClient = csOtherStuff.GetThisParamValue_ToBoolNegative(strli, StringLookup.Get(38972897), true);
        bSavePreferredServer = csOtherStuff.GetThisParamValue_ToBoolPositive(strli, StringLookup.Get(38972922), true);

        if (csOtherStuff.ThereIsThisParam(strli, TheClueProgramCommands.ProxyUI))
        {
            // The proxy UI mode is changed only when its switch is present; otherwise
            // csOtherStuff.Proxy_UI keeps whatever value it already has.
            csOtherStuff.Proxy_UI = csOtherStuff.HumanString_ToeProxy_UI(csOtherStuff.GetThisParamValue(strli, TheClueProgramCommands.ProxyUI, true));
        }


        // delete error file
        if (File.Exists(Translator.csSpecialF.Clue_Error_Desktop_txt))
        {
            // A leftover error file from an earlier run is removed; a failed delete is ignored so
            // it cannot stop start-up.
            try
            {
                File.Delete(Translator.csSpecialF.Clue_Error_Desktop_txt);
            }
            catch { }
        }


        // A preferred server is taken only when the switch is present and has a non-empty value.
        // The save switch decides whether the marker file next to the executable and the local
        // preferred-server file are written, or whether the marker is deleted.
        if (bNetwork && sAlsoName != string.Empty)
        {
            csOtherStuff.NetworkServer = sAlsoName;

            if (bSavePreferredServer)
            {
                cIO.StreamWriter_Write_And_Close(Path.Combine(Translator.csSpecialF.Application_ExecutableDirectory, StringLookup.Get(38972881)), false, StringLookup.Get(38977032), true);
                cIO.StreamWriter_Write_And_Close(Translator.csSpecialF.PreferredServer_LocalFolder_txt_File, false, sAlsoName, true);
            }
            else
            {
                cIO.DeleteFile(Path.Combine(Translator.csSpecialF.Application_ExecutableDirectory, StringLookup.Get(38972881)));
            }
        }
        // The port is converted only when a non-empty value was given; StringToInt receives 8001
        // as its second argument.
        if (bNetworkPort && sPort != string.Empty)
        {
            csOtherStuff.NetworkServerPort = csOtherStuff.StringToInt(sPort, 8001);
        }

        if (csOtherStuff.ThereIsThisParam(strli, TheClueProgramCommands.AutomaticUpdates_Enabled))
        {
            csOtherStuff.AutomaticUpdates_Enabled = csOtherStuff.GetThisParamValue_ToBoolNegative(strli, TheClueProgramCommands.AutomaticUpdates_Enabled, true);
        }

        // Any proxy, proxy-user, activation-code or preferred-server switch puts the run into
        // configuration mode. In that mode, shortcuts are made further down and the main window is
        // not started.
        csOtherStuff.ConfigurationMode = bApplyProxy || bWithProxyUser || bActivationCode || bNetwork;

        if (csOtherStuff.ConfigurationMode)
        {
            csOtherStuff.DelRegUninstallPatch();
        }

        // Desktop shortcuts are removed only when the switch is present and
        // GetThisParamValue_ToBoolNegative returns false for it; the opposite value makes them
        // near the end of the method.
        if (csOtherStuff.ThereIsThisParam(strli, TheClueProgramCommands.WithDesktopShortcut)
            && csOtherStuff.GetThisParamValue_ToBoolNegative(strli, TheClueProgramCommands.WithDesktopShortcut, true) == false)
        {
            csOtherStuff.DeleteAllClueDesktopShortcut();
        }


        // Proxy settings are written only when the proxy switch has a value. A value equal to
        // PCNameClear, in any case, writes an empty proxy file instead of a proxy.
        if (bApplyProxy && sProxyServer != string.Empty)
        {
            if (sProxyServer.Equals(TheClueProgramCommands.PCNameClear, StringComparison.OrdinalIgnoreCase))
            {
                csOtherStuff.WriteEmptyProxyFile();
            }
            else
            {
                cProxy oProxy = new cProxy();
                // The port is appended only when given; for example, server "proxyhost" and port
                // "8080" give "proxyhost:8080", and an empty port gives just "proxyhost".
                oProxy.Address = sProxyServer + (sProxyPort.Equals(string.Empty, StringComparison.OrdinalIgnoreCase) ? string.Empty : ":" + sProxyPort);
                oProxy.User = sProxyUser;
                oProxy.Psw = sProxyPsw;
                oProxy.IsSetted = true;

                cProxyGetter.SaveToFile(oProxy);
            }
        }

        // A new activation code deletes the common licensing database and then writes the code to
        // the activation file next to the executable. Each failure is only logged, so the
        // remaining steps still run.
        if (bActivationCode && sActivationCode != string.Empty)
        {
            string sFileFolder = Translator.csSpecialF.ActivationCode_cer_File_ApplicationExecutablePath;

            try
            {
                string MyfileFolder = Translator.csSpecialF.LicensingInformation_db_File_Common;
                string the_File_Clue_Activation_sql = string.Empty; // not in use
                
                if (File.Exists(MyfileFolder))
                {
                    try
                    {
                        File.Delete(MyfileFolder);
                    }
                    catch (Exception ex)
                    {
                        csOtherStuff.WriteError_Clue_Documents(ex);
                    }
                }

                if (File.Exists(the_File_Clue_Activation_sql))
                {
                    try
                    {
                        File.Delete(the_File_Clue_Activation_sql);
                    }
                    catch (Exception ex)
                    {
                        csOtherStuff.WriteError_Clue_Documents(ex);
                    }
                }

                try
                {
                    cIO.StreamWriter_Write_And_Close(sFileFolder, false, sActivationCode, true);
                }
                catch (Exception ex)
                {
                    csOtherStuff.WriteError_Clue_Documents(ex);
                }
            }
            catch (Exception ex)
            {
                csOtherStuff.WriteError_Clue_Documents(ex);
            }
        }

        // The check gets the server named on the command line when the preferred-server switch was
        // given, and otherwise the stored service server address. A false result shows only an
        // error message at the end and nothing else runs.
        if (bSomePatch(bNetwork ? sAlsoName : Clue.GB.TheProgramOption.WindowsServiceServerIP))
        {
            // The options switches replace a normal start: one opens the options dialog and the
            // other deletes the options file, and in both cases the main window is not run.
            if (bOptions || bResetOptions)
            {
                if (bOptions)
                {
                    using (OptionsForm fOptions = new OptionsForm())
                    {
                        fOptions.ShowDialog();
                    }
                }
                else if (bResetOptions)
                {
                    try
                    {
                        File.Delete(Clue.GB.ApplicationOptionsFile(false));
                    }
                    catch (Exception ex)
                    {
                        csMessageBoxx.Show(StringLookup.Get(38972702) + ex.Message, MessageBoxIcon.Error);
                    }
                }
            }
            else
            {
                // Set to true when the selector must run: there is no stored request, the request
                // has no activated entries, reading them throws, or the detected start type is
                // Full_version or clue_node.
                bool bWithoutSel = false;

                DictionaryLoader.LastMessage = sLastMessage;
                DictionaryLoader.IsVerbose = bVerbose;
                DictionaryLoader.IsChecking = bChecking;

                // Changes are made on this local oProgramOption and assigned back to
                // Clue.GB.TheProgramOption once all of them are done.
                Clue.GB.ProgramOptions oProgramOption = Clue.GB.TheProgramOption;

                if (bHideInfoIfClient_IsSetted)
                {
                    oProgramOption.HideIfClient = bHideInfoIfClient;
                }

                try
                {
                    if (oProgramOption.Request == null)
                    {
                        bWithoutSel = true;
                    }
                    else if (oProgramOption.Request.Activated.Length <= 0)
                    {
                        bWithoutSel = true;
                    }
                }
                catch (Exception ex)
                {
                    bWithoutSel = true;
                    csOtherStuff.WriteError_Clue_Documents(ex);
                }

                // The start parameter is filled from the stored options and passed to
                // cClueTypeSelector; after StartClue, its values are copied back the other way.
                cClueTypeSelector.sClueStartParameter ofcsTypeOfStart = new cClueTypeSelector.sClueStartParameter(
                    oProgramOption.WindowsServiceServerIP,
                    oProgramOption.Request,
                    ClueLicenceClasses.cRequest.eTypeOfRequest.ths);

                ofcsTypeOfStart.CustomerName = oProgramOption.CustomerName;
                ofcsTypeOfStart.Request = oProgramOption.Request;
                ofcsTypeOfStart.DictPath = oProgramOption.DictFileFolder;
                ofcsTypeOfStart.WindowsServiceServerIP = oProgramOption.WindowsServiceServerIP;
                ofcsTypeOfStart.UntilValidDateOfSoftware = oProgramOption.UntilValidDateOfSoftware;
                ofcsTypeOfStart.PcRowInserted = oProgramOption.PcRowInserted;
                ofcsTypeOfStart.BuyedDicts = oProgramOption.BuyedDicts;
                ofcsTypeOfStart.IsDemoVersion = oProgramOption.IsDemoVersion;

                // A non-empty customer name overrides the stored demo flag, so a named customer is
                // never started as a demo here.
                if (oProgramOption.CustomerName != string.Empty)
                {
                    ofcsTypeOfStart.IsDemoVersion = false;
                }

                cClueTypeSelector ofClueTypeSelector = new cClueTypeSelector(Clue.GB.TheProgramOption.IsFirstTime, ofcsTypeOfStart);

                csTypeOfStart.TypeOfStart eStart = csTypeOfStart.GetTypeOfStart(string.Empty);

                if (eStart == csTypeOfStart.TypeOfStart.Full_version || eStart == csTypeOfStart.TypeOfStart.clue_node)
                {
                    bWithoutSel = true;
                }

                // Only this branch runs the type selector; otherwise the stored type is kept, and
                // stored options are cleared only if the detected type differs from it.
                if (bWithoutSel)
                {
                    if (bClear)
                    {
                        ofClueTypeSelector.Clear(true);
                    }

                    if (ofClueTypeSelector.MYClueStartParameter.Request == null)
                    {
                        // StartClue gets a default request when neither the stored options nor
                        // Clear left one.
                        ofClueTypeSelector.MYClueStartParameter.Request = new cRequest("TUTTE", ClueLicenceClasses.cRequest.eTypeOfRequest.ths);
                    }

                    ofClueTypeSelector.StartClue();

                    ofcsTypeOfStart = ofClueTypeSelector.MYClueStartParameter;

                    // AppTypeOfStart2 keeps the exact type the selector returned, while
                    // AppTypeOfStart gets a reduced form: trial_database_disk and ths_trial become
                    // trial_database, and client_with_disk becomes client.
                    Clue.GB.eTypeOfStart ofTypeOfStart = (Clue.GB.eTypeOfStart)ofcsTypeOfStart.AppTypeOfStart;

                    oProgramOption.AppTypeOfStart2 = ofTypeOfStart;

                    if (ofTypeOfStart == Clue.GB.eTypeOfStart.trial_database_disk || ofTypeOfStart == Clue.GB.eTypeOfStart.ths_trial) ofTypeOfStart = Clue.GB.eTypeOfStart.trial_database;

                    if (ofTypeOfStart == Clue.GB.eTypeOfStart.client_with_disk) ofTypeOfStart = Clue.GB.eTypeOfStart.client;

                    oProgramOption.AppTypeOfStart = ofTypeOfStart;

                    oProgramOption.CustomerName = ofcsTypeOfStart.CustomerName;
                    if (ofcsTypeOfStart.CustomerName != string.Empty)
                    {
                        ofcsTypeOfStart.IsDemoVersion = false;
                    }
                    oProgramOption.Request = ofcsTypeOfStart.Request;
                    oProgramOption.DictFileFolder = ofcsTypeOfStart.DictPath;
                    oProgramOption.WindowsServiceServerIP = ofcsTypeOfStart.WindowsServiceServerIP;
                    oProgramOption.UntilValidDateOfSoftware = ofcsTypeOfStart.UntilValidDateOfSoftware;
                    oProgramOption.PcRowInserted = ofcsTypeOfStart.PcRowInserted;
                    oProgramOption.IsDemoVersion = ofcsTypeOfStart.IsDemoVersion;
                    oProgramOption.BuyedDicts = ofcsTypeOfStart.BuyedDicts;

                    // Only a ths_trial start in configuration mode empties unbought dictionaries.
                    // The check uses AppTypeOfStart2 because AppTypeOfStart has already been
                    // reduced to trial_database.
                    if (csOtherStuff.ConfigurationMode && oProgramOption.AppTypeOfStart2 == Clue.GB.eTypeOfStart.ths_trial)
                    {
                        string filePath = Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), Translator.csSpecialF.Common_Dictionaries_db_Folder_Name);

                        if (Directory.Exists(filePath))
                        {
                            string[] files = Directory.GetFiles(filePath, "*.sqlite");

                            if (files != null && files.Length > 0)
                            {
                                Predicate<string> oFPredicate = null;

                                string sOld = string.Empty;

                                int iPos = -1;

                                int oValue = -1;

                                string[] sf = new string[files.Length];

                                // Collects into sf every .sqlite file whose name without extension
                                // is missing from BuyedDicts, compared ignoring case. oValue holds
                                // the index of the last slot filled; for example, A, B and C with
                                // BuyedDicts {"b"} give sf = [A, C] and oValue = 1.
                                for (int i = 0; i < files.Length; i++)
                                {
                                    sOld = Path.GetFileNameWithoutExtension(files[i]);

                                    // The delegate reads sOld when FindIndex calls it, which
                                    // happens inside the same iteration, so each search compares
                                    // against the current file name.
                                    oFPredicate = delegate(string item)
                                    {
                                        return (item.Equals(sOld, StringComparison.OrdinalIgnoreCase));
                                    };

                                    iPos = Array.FindIndex<string>(oProgramOption.BuyedDicts, oFPredicate);

                                    if (iPos < 0)
                                    {
                                        sf[++oValue] = files[i];
                                    }
                                }

                                if (oValue > -1)
                                {
                                    // Loops over the filled slots 0..oValue. It empties both the
                                    // database file and its companion file with the
                                    // must-be-updated extension.
                                    for (int i = 0; i < oValue + 1; i++)
                                    {
                                        sOld = Path.ChangeExtension(sf[i], csConstInf.strFlatFileMustBeUpdatedFileExtension);

                                        csOtherStuff.MakeFileEmpty(sf[i]);
                                        csOtherStuff.MakeFileEmpty(sOld);
                                    }
                                }
                            }
                        }
                    }
                }
                else if ((int)csTypeOfStart.GetTypeOfStart(string.Empty) != (int)oProgramOption.AppTypeOfStart)
                {
                    // Runs when the selector was skipped and the detected start type differs from
                    // the stored one, so options from another edition are cleared.
                    oProgramOption.ClearOptionsFromDifferentVersions(csTypeOfStart.GetTypeOfStart(string.Empty));
                }

                // An explicit demo setting from csGlobalInterfaceLinker is applied last and so
                // wins over both the stored flag and the customer-name rule.
                if (csGlobalInterfaceLinker.IsDemoVersion_Setted)
                {
                    oProgramOption.IsDemoVersion = csGlobalInterfaceLinker.IsDemoVersion;
                }

                Clue.GB.TheProgramOption = oProgramOption;

                // The start types are also copied as ints into csOtherStuff, which other code
                // reads from there.
                csOtherStuff.AppTypeOfStart = (int)oProgramOption.AppTypeOfStart;
                csOtherStuff.AppTypeOfStart2 = (int)oProgramOption.AppTypeOfStart2;

                // The question is asked only when the with-bar switch is given and an options file
                // already existed. Answering Yes clears the flag so the window can start.
                // Answering No keeps it set, and the main window is then not run.
                if (bWithBar && bWithoutSplash == false
                    && csMessageBoxx.Show(StringLookup.Get(38972789) + Translator.Translate.GetTrans(Thread.CurrentThread.CurrentUICulture.Parent.Name, StringLookup.Get(38972792))
                    , csConstInf.strFullProductName, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes)
                {
                    bWithBar = false;
                }

                if (csOtherStuff.ConfigurationMode)
                {
                    // Configuration mode makes the installation entries. eProduct follows the
                    // detected type: trial_database maps to Clue_Demo, clue_node maps to
                    // Clue_FullDb, and any other type stays NotSetted. Failures are only logged.
                    try
                    {
                        string strClueIntallationExecutablePath = Path.GetDirectoryName(Application.ExecutablePath);

                        csTypeOfStart.TypeOfStart eStartType = csTypeOfStart.GetTypeOfStart(string.Empty);
                        // NotSetted stands for "no product" when the type is neither trial_database nor
                        // clue_node.
                        cGlobalInf.InstallationProduct eProduct = cGlobalInf.InstallationProduct.NotSetted;

                        if (eStartType == csTypeOfStart.TypeOfStart.trial_database)
                            eProduct = cGlobalInf.InstallationProduct.Clue_Demo;
                        else if (eStartType == csTypeOfStart.TypeOfStart.clue_node)
                            eProduct = cGlobalInf.InstallationProduct.Clue_FullDb;

                        bool bStartMenu = true;
                        csfFinish oFinish = new csfFinish(true, eProduct, false);

                        // The Start Menu entry is made by default and is skipped only when its
                        // switch is present and GetThisParamValue_ToBoolNegative returns false.
                        if (csOtherStuff.ThereIsThisParam(strli, TheClueProgramCommands.WithStartMenu)
                            && csOtherStuff.GetThisParamValue_ToBoolNegative(strli, TheClueProgramCommands.WithStartMenu, true) == false)
                        {
                            bStartMenu = false;
                        }

                        // The Start Menu entry always uses Clue_FullDb, whichever product eProduct
                        // is.
                        if (bStartMenu)
                            oFinish.CreateStartMenu(cGlobalInf.InstallationProduct.Clue_FullDb, strClueIntallationExecutablePath);

                        // A desktop shortcut is made only when its switch is present and
                        // GetThisParamValue_ToBoolNegative returns true, the opposite of the case
                        // that deleted shortcuts earlier.
                        if (csOtherStuff.ThereIsThisParam(strli, TheClueProgramCommands.WithDesktopShortcut)
                            && csOtherStuff.GetThisParamValue_ToBoolNegative(strli, TheClueProgramCommands.WithDesktopShortcut, true))
                            oFinish.CreateDesktopShortcut();

                        csOtherStuff.MSIClueInstallationPath = Application.ExecutablePath;
                    }
                    catch (Exception ex)
                    {
                        csOtherStuff.WriteError_Clue_Documents(ex);
                    }
                }

                // The main window starts only when no use period has expired, the with-bar flag is
                // clear or there was no options file, and the run is not in configuration mode.
                if (Clue.GB.isSomeUsePeriodExpired() == false)
                {
                    if (bWithBar == false || bWithoutSplash)
                    {
                        if (csOtherStuff.ConfigurationMode == false)
                            RunClueApplication();
                    }
                }

                // Clears the waiting flag whether or not the main window ran; this line is reached
                // only after Application.Run has returned, or when no window was started.
                csOtherStuff.Waiting_form = false;
            }
        }
        else
        {
            // Reached when bSomePatch returned false, whether because the check failed, the user
            // cancelled a retry, or an exception was logged.
            csMessageBoxx.Show(StringLookup.Get(38972762), MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
    }
    /// <summary>
    /// The UI-thread exception handler is attached before Application.Run, so exceptions raised
    /// while forms run go to cErrorReporter. The form is stored in csMessageBoxx.FormClue and
    /// loaded before it is shown.
    /// </summary>
    private static void RunClueApplication()
    {
        Application.ThreadException += new System.Threading.ThreadExceptionEventHandler(ClueStart_ThreadException);

        csMessageBoxx.FormClue = new MainForm();
        ((MainForm)csMessageBoxx.FormClue).Clue2_Load();

        Application.Run(csMessageBoxx.FormClue);
    }
    private static void ClueStart_ThreadException(object sender, ThreadExceptionEventArgs e)
    {
        new ClueTypeSelector.cErrorReporter().ShowErrorAndSendToWS(e.Exception);
    }
    private static void ThreadScanRedirect_Called()
    {
        // Runs on its own thread and shows the fWaitScan wait screen while bSomePatch_ scans for a
        // server on the main thread.
        new ClueLicenceServerConnector.fWaitScan().Go();
    }
    /// <summary>
    /// The waiting state is set before the thread starts, so the loop in bSomePatch_ sees Waiting
    /// from its first check.
    /// </summary>
    public static void StartLicenceScan()
    {
        cStaticFN.bScanWaiting = cStaticFN.eScanWaiting.Waiting;
        Thread threadscanredirect = new Thread(ThreadScanRedirect_Called);
        threadscanredirect.Start();
    }
    /// <summary>
    /// Any exception from the real check is logged and turned into false, so start-up ends with the
    /// error message instead of an unhandled exception.
    /// </summary>
    private static bool bSomePatch(string sForceAlsoName)
    {
        bool bValue = false;

        try
        {
            bValue = bSomePatch_(sForceAlsoName);
        }
        catch (Exception ex) 
        {
            csOtherStuff.WriteError_Clue_Documents(ex);
        }

        return bValue;
    }

    /// <summary>
    /// Checks the dictionary path to download/copy the dictionaries from someplace to the correct folder
    /// </summary>
    /// <returns>true if the program can run</returns>
    private static bool bCheckDictPath(string sForceAlsoName)
    {
        // Always returns true; its only effect is the possible dictionary copy and the new copy
        // time.
        bool bResult = true;
        bool bDoCopy = true;

        // A copy is skipped while the client setup's snooze period is still running; for example,
        // with Snooze 7 and a last copy 3 days ago, 3 < 7, so no copy is made.
        if (csOtherStuff.ClueClientSetup_FromTheClient != null && csOtherStuff.ClueClientSetup_FromTheClient.Setted)
        {
            if ((DateTime.Now - Clue.GB.TheProgramOption.LastClueClientDictsLocalCopy).TotalDays < csOtherStuff.ClueClientSetup_FromTheClient.Snooze)
            {
                bDoCopy = false;
            }
        }

        if (bDoCopy)
        {
            bool bInBackground = false;
            Clue.GB.ProgramOptions oProgramOption = Clue.GB.TheProgramOption;

            // When User_Data already holds .sqlite files, the copy runs on a separate thread so
            // start-up does not wait for it; when it holds none, the copy runs first so
            // dictionaries exist before the program continues.
            if (Directory.Exists(Translator.csSpecialF.User_Data))
            {
                string[] files = Directory.GetFiles(Translator.csSpecialF.User_Data, "*.sqlite", SearchOption.TopDirectoryOnly);

                if (files != null && files.Length > 0)
                {
                    bInBackground = true;
                }
            }

            if (bInBackground)
            {
                new System.Threading.Thread(DoTheMoveCore).Start();
            }
            else
            {
                DoTheMoveCore();
            }

            // The copy time is stored right away, even when the copy is still running in the
            // background.
            oProgramOption.LastClueClientDictsLocalCopy = DateTime.Now;
            Clue.GB.TheProgramOption = oProgramOption;
        }

        return bResult;
    }

    private static void DoTheMoveCore()
    {
        // Copies only the top level of the folder chosen by GetSource_Path into User_Data.
        cIO.CopyFolderContentFromTo(GetSource_Path(), Translator.csSpecialF.User_Data, false, SearchOption.TopDirectoryOnly, true);
    }
    /// <summary>
    /// Full_version_database_disk and clue_node start from false and need a server or local
    /// dictionaries to pass. Full_version defers to bCheckDictPath, and any other type passes at
    /// once.
    /// </summary>
    private static bool bSomePatch_(string sForceAlsoName)
    {
        bool bResult = true;

        csTypeOfStart.TypeOfStart eTypeCalc = csTypeOfStart.GetTypeOfStart(string.Empty);
        
        bool bIsThisNetwork = eTypeCalc == csTypeOfStart.TypeOfStart.Full_version_database_disk;
        bool bIsThisPC = eTypeCalc == csTypeOfStart.TypeOfStart.Full_version;
        bool bIsThisClueNode = eTypeCalc == csTypeOfStart.TypeOfStart.clue_node;
        
        string MyAlsoName = sForceAlsoName;

        if (bIsThisNetwork || bIsThisClueNode)
        {
            string sDictFolder = string.Empty;

            cScanner.HostInfo mOPC = default(cScanner.HostInfo);

            bResult = false;

            // With no server name, the licence scan screen starts and the scanner looks for a
            // host, preferring Clue.GB.AlwaysUseThisNetworkServer_Name.
            if (MyAlsoName == string.Empty)
            {
                StartLicenceScan();

                cScanner ofSn = new cScanner();

                mOPC = ofSn.Scan(Clue.GB.AlwaysUseThisNetworkServer_Name, bIsThisClueNode);

                // Keeps the UI responsive until bScanWaiting changes from Waiting; it is then set
                // to Ended.
                while (cStaticFN.bScanWaiting == cStaticFN.eScanWaiting.Waiting)
                {
                    Application.DoEvents();
                }

                cStaticFN.bScanWaiting = cStaticFN.eScanWaiting.Ended;

                MyAlsoName = mOPC.Name;

                // The value 111 in Setted marks a resolved host. If the scan did not resolve one,
                // or returned no name, the fHost dialog asks for an address, and a non-empty entry
                // counts as resolved.
                if (mOPC.Setted != 111 || MyAlsoName == string.Empty)
                {
                    // look for ip
                    using (fHost fHost = new fHost())
                    {
                        fHost.ShowDialog();

                        MyAlsoName = fHost.eIP.Text;

                        if (MyAlsoName != string.Empty)
                        {
                            mOPC.Name = MyAlsoName;
                            mOPC.Setted = 111;
                        }
                    }
                }
            }
            else
            {
                // A name passed in is taken as already resolved, so no scan or dialog happens.
                mOPC = new cScanner.HostInfo(MyAlsoName, string.Empty);
                mOPC.Setted = 111;
            }

            // The server name is turned into a UNC share path (\\name plus a suffix chosen by
            // start type). The activation file and dictionary source paths are built from it.
            string fileFolder = @"\\" + mOPC.Name;
            
            if (bIsThisNetwork)
            {
                fileFolder = fileFolder + StringLookup.Get(38972033);
            }
            else
            {
                fileFolder = fileFolder + StringLookup.Get(38972137);
            }

            string sServerActivationFile = fileFolder + StringLookup.Get(38972096);

            // The network type stores dictionaries in the configured dictionary folder, while a
            // node uses the dictionaries folder next to the executable.
            if (bIsThisNetwork)
            {
                sDictFolder = Clue.GB.TheProgramOption.DictFileFolder;
            }
            else
            {
                sDictFolder = Path.GetDirectoryName(Application.ExecutablePath);
                sDictFolder = Path.Combine(sDictFolder, Translator.csSpecialF.Common_Dictionaries_db_Folder_Name) + StringLookup.Get(38976222);
            }

            string fileActivation = sDictFolder + StringLookup.Get(38971950);

            string localPath = fileFolder + StringLookup.Get(38976222);
            string sLocalPathDefault = fileFolder + StringLookup.Get(38971914);

            if (bIsThisNetwork)
            {
                localPath = localPath + StringLookup.Get(38971933);
            }

            // An activation file already present locally is enough to pass, even if the server
            // later cannot be reached.
            if (File.Exists(fileActivation))
            {
                bResult = true;
            }

            if (mOPC.Setted == 111)
            {
                try 
                {
                    cIO.CreateFolderIfNotExists(sDictFolder, true, true);
                }
                catch (Exception ex)
                {
                    csMessageBoxx.Show(StringLookup.Get(38972001) + ex.Message, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    csOtherStuff.WriteError_Clue_Documents(ex);
                }

                // If the main source folder is missing but the default one exists, the default is
                // used.
                if (!csTypeOfStart.ImClientLocal && Directory.Exists(localPath) == false && Directory.Exists(sLocalPathDefault))
                {
                    localPath = sLocalPathDefault;
                }

                if (Directory.Exists(sDictFolder) && !csTypeOfStart.ImClientLocal)
                {
                    if (Directory.Exists(localPath))
                    {
                        // Each file is mapped to the same path under sDictFolder by replacing the
                        // source prefix, and copied only if newer.
                        string[] files = Directory.GetFiles(localPath);

                        if (files != null && files.Length > 0)
                        {
                            for (int i = 0; i < files.Length; i++)
                            {
                                csOtherStuff.CopyFileIfNewer(files[i], files[i].Replace(localPath, sDictFolder));
                            }
                        }
                    }
                    else
                    {
                        // A missing source folder asks the user to retry. Retry runs the whole
                        // check again through bSomePatch; Cancel returns false.
                        return csMessageBoxx.Show(StringLookup.Get(38972020) + Translator.Translate.GetTrans(StringLookup.Get(38975718)) + localPath,
                            csConstInf.strFullProductName, MessageBoxButtons.RetryCancel, MessageBoxIcon.Question, true, string.Empty, false) == System.Windows.Forms.DialogResult.Retry
                            && bSomePatch(sForceAlsoName);
                    }
                }

                if (!csTypeOfStart.ImClientLocal && File.Exists(sServerActivationFile))
                {
                    try
                    {
                        // A server-side activation file is copied over the local one. A copy error
                        // is shown and logged, but the check continues.
                        cIO.FileCopy(sServerActivationFile, fileActivation, true);
                    }
                    catch (Exception ex)
                    {
                        csMessageBoxx.Show(StringLookup.Get(38972027) + ex.Message, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        csOtherStuff.WriteError_Clue_Documents(ex);
                    }
                }

                if (File.Exists(fileActivation))
                {
                    bResult = true;
                }

                // A node passes whenever its host was resolved, whether or not an activation file
                // exists.
                if (bIsThisClueNode)
                {
                    bResult = true;
                }
            }
            else if (Directory.Exists(sDictFolder))
            {
                string[] files = Directory.GetFiles(sDictFolder, "*.sqlite");

                if (files != null && files.Length > 0)
                {
                    bResult = true;
                }
            }
            else
            {
                // With no host and no dictionary folder, the user can retry the whole check or
                // cancel, which returns false.
                return csMessageBoxx.Show(StringLookup.Get(38971982) + Translator.Translate.GetTrans(StringLookup.Get(38973851)) + sDictFolder,
                    csConstInf.strFullProductName, MessageBoxButtons.RetryCancel, MessageBoxIcon.Question, true, string.Empty, false) == System.Windows.Forms.DialogResult.Retry
                    && bSomePatch(sForceAlsoName);
            }
        }
        else if (bIsThisPC)
        {
            bResult = bCheckDictPath(sForceAlsoName);
        }

        return bResult;
    }
    /// <summary>
    /// Builds both candidate source paths on csOtherStuff.NetworkServer and returns the first one
    /// when that folder exists, otherwise the default one.
    /// </summary>
    private static string GetSource_Path()
    {
        string sLocalPathDefault = @"\\" + csOtherStuff.NetworkServer + StringLookup.Get(38975682);
        string localPath = @"\\" + csOtherStuff.NetworkServer + StringLookup.Get(38975524);

        return Directory.Exists(localPath) ? localPath : sLocalPathDefault;
    }
}
