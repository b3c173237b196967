/*
 * Decides where the program takes its dictionaries and licence data from, runs the matching
 * download or copy steps through a shared updater, and then starts the software update check.
 * StartClue settles a start type, either the one detected from the environment or the one preset
 * in MYClueStartParameter, and branches to a licence-server request, a download into the server
 * app-data folder, or a download into a local folder. Every branch writes its results into the
 * single MYClueStartParameter field: customer name, bought dictionaries, validity date, PC row
 * date and the request. Because that field is a struct, the code always updates it through the
 * field itself or passes its members by ref, so changes are not lost on a copy. Clear and
 * LicenceSoftware work the other way, deleting and resetting the stored licence data.
 */
using System;
using System.Windows.Forms;
using System.IO;
using ClueUpdater;
using Translator;
using Clue;
using System.Threading;
using ClueLicenceClasses;
using ClueLicenceServerConnector;
namespace ClueTypeSelector
{
    public partial class cClueTypeSelector
    {

        /// <summary>
        /// Value type holding every start setting. Each constructor chains into the three-argument
        /// one, so the defaults set there hold unless a later step overwrites them.
        /// </summary>
        public struct sClueStartParameter
        {
            public string[] BuyedDicts;
            public string DictPath;
            public string WindowsServiceServerIP;
            public string CustomerName;
            public bool IsDemoVersion;
            /// <summary>
            /// Integer copy of tos, written only at the end of StartClue; it stays -1 from the
            /// constructor until then.
            /// </summary>
            public int AppTypeOfStart;
            public cRequest Request;
            public DateTime UntilValidDateOfSoftware;
            public DateTime PcRowInserted;
            /// <summary>
            /// The value -1 marks "no start type chosen yet"; StartClue then takes the type
            /// detected from the environment.
            /// </summary>
            public csTypeOfStart.TypeOfStart tos;

            /// <summary>
            /// A null Request_ is replaced by a new request built on a fresh numeric guid. typ is
            /// written onto the request in both cases, so it also overwrites the type of a request
            /// the caller passed in.
            /// </summary>
            public sClueStartParameter(string WindowsServiceServerIP_, cRequest Request_, cRequest.eTypeOfRequest typ)
            {
                this.WindowsServiceServerIP = WindowsServiceServerIP_;
                this.UntilValidDateOfSoftware = DateTime.MinValue;
                this.DictPath = String.Empty;
                this.CustomerName = string.Empty;
                this.AppTypeOfStart = -1;
                this.IsDemoVersion = false;
                // Placeholder that is replaced later from the PC data of the licence order in
                // DoCompleteProcessForAppData.
                this.PcRowInserted = DateTime.Now;
                this.tos = (csTypeOfStart.TypeOfStart)(-1);
                this.BuyedDicts = null;

                if (Request_ == null) Request_ = new cRequest(new cNumericGuid().StringNumericGuid, typ);
                Request_.TypeOfRequest = typ;
                this.Request = Request_;
            }
            /// <summary>
            /// Used by the class constructors that take an int start type; passing -1 keeps the
            /// sentinel, so StartClue falls back to the detected type.
            /// </summary>
            public sClueStartParameter(csTypeOfStart.TypeOfStart tos_)
                : this(String.Empty, cRequest.eTypeOfRequest.PromptToChooseCustomerID)
            {
                this.tos = tos_;
            }
            public sClueStartParameter(string WindowsServiceServerIP_, cRequest.eTypeOfRequest typ)
                : this(WindowsServiceServerIP_, null, typ)
            {
            }

            public sClueStartParameter(string WindowsServiceServerIP_, cRequest Request_)
                : this(WindowsServiceServerIP_, Request_, cRequest.eTypeOfRequest.PromptToChooseCustomerID)
            {
            }

        }


        /// <summary>
        /// Chooses between running the dictionary process on the calling thread (true) or on a new
        /// background thread (false) in DoCompleteProcess.
        /// </summary>
        private bool _IsFirstTime =true;

        private cLicensingInformation _MyLicensingInformation = null;
        /// <summary>
        /// Shared by every download and update step; DoCompleteProcessForAppData reads its
        /// MyLicensingInformation after each download to fill the start parameters.
        /// </summary>
        private cUpdater _Updater = new cUpdater(cLicensingInformation.eMode.TakeFromMyOwnDictionaryPath);
        /// <summary>
        /// This initial value is always replaced, because both shorter constructors chain into the
        /// one that assigns this field.
        /// </summary>
        public sClueStartParameter MYClueStartParameter = new sClueStartParameter();

        /// <summary>
        /// -1 flows through the int constructor and becomes the "not chosen" sentinel for tos.
        /// </summary>
        public cClueTypeSelector(bool IsFirstTime_)
            : this(IsFirstTime_, -1)
        {
        }
        public cClueTypeSelector(bool IsFirstTime_, int TypeOfStart__)
            : this(IsFirstTime_, new cClueTypeSelector.sClueStartParameter((csTypeOfStart.TypeOfStart)TypeOfStart__))
        {
        }

        public cClueTypeSelector(bool IsFirstTime_, sClueStartParameter MYClueStartParameter_)
        {
            this._IsFirstTime = IsFirstTime_;
            this.MYClueStartParameter = MYClueStartParameter_;
        }

        public cLicensingInformation LicensingInformation
        {
            get
            {
                // Loaded lazily on first read and cached; this copy is separate from the one
                // _Updater loads for itself.
                if (this._MyLicensingInformation == null) this._MyLicensingInformation = new cLicensingInformation(cLicensingInformation.eMode.TakeFromMyOwnDictionaryPath, string.Empty).LoadThis();
                return _MyLicensingInformation;
            }
            set { this._MyLicensingInformation = value; }
        }



        #region public void StartClue()
        /// <summary>
        /// The detected and preset start types are merged first; one or more branches below then
        /// run in order, and the chosen type is stored as an int.
        /// </summary>
        public void StartClue()
        {
            // The two detected types below always override a preset tos. Any other detected type
            // is used only when nothing was preset. For example, preset TakeFromMyComputer plus
            // detected ChooseDictionaries gives ChooseDictionaries, while preset
            // TakeFromMyComputer plus detected TakeFromAppData keeps TakeFromMyComputer.
            csTypeOfStart.TypeOfStart tos = csTypeOfStart.GetTypeOfStart(string.Empty);

            if (tos== csTypeOfStart.TypeOfStart.TakeFromFileSystemDictionariesIfExists)
            {
                this.MYClueStartParameter.tos = csTypeOfStart.TypeOfStart.TakeFromFileSystemDictionariesIfExists;
            }
            if (tos == csTypeOfStart.TypeOfStart.ChooseDictionaries)
            {
                this.MYClueStartParameter.tos = csTypeOfStart.TypeOfStart.ChooseDictionaries;
            }

            if (this.MYClueStartParameter.tos == (csTypeOfStart.TypeOfStart)(-1)) this.MYClueStartParameter.tos = tos;

            // Both of these types ask the licence server for dictionaries through the connector.
            if (this.MYClueStartParameter.tos== csTypeOfStart.TypeOfStart.TakeFromMyComputer || this.MYClueStartParameter.tos == csTypeOfStart.TypeOfStart.TakeFromFloatingServer)
            {
                ChooseDictFromServer();
            }
            if (this.MYClueStartParameter.tos == csTypeOfStart.TypeOfStart.TakeFromServerAppData)
            {
                DoCompleteProcessForServerDictionaries();
            }
            // Local-folder start types: first decide whether a dictionary folder already holds
            // files, then pick the process for the exact type.
            if (this.MYClueStartParameter.tos == csTypeOfStart.TypeOfStart.TakeFromMyOwnDictionaryPath 
                || this.MYClueStartParameter.tos == csTypeOfStart.TypeOfStart.ChooseDictionaries 
                || this.MYClueStartParameter.tos == csTypeOfStart.TypeOfStart.TakeFromFileSystemDictionariesIfExists 
                || this.MYClueStartParameter.tos == csTypeOfStart.TypeOfStart.TakeFromAppData)
            {
                
                // Becomes true when the request's server dictionary folder, or for TakeFromAppData
                // the app-data folder, exists and holds at least one file. An empty or missing
                // folder leaves it false.
                bool IsReadingDictionariesFromFloatingServer = false;

                if (this.MYClueStartParameter.Request != null && this.MYClueStartParameter.Request.ServerDictionaryPath != null)
                {
                    if (Directory.Exists(this.MYClueStartParameter.Request.ServerDictionaryPath))
                    {
                        string[] files = Directory.GetFiles(this.MYClueStartParameter.Request.ServerDictionaryPath);
                        if (files != null && files.Length > 0)
                        {
                            IsReadingDictionariesFromFloatingServer = true;
                        }
                    }
                }
                if (this.MYClueStartParameter.tos == csTypeOfStart.TypeOfStart.TakeFromAppData && Directory.Exists(csSpecialF.AppData))
                {
                    string[] files = Directory.GetFiles(csSpecialF.AppData);
                    if (files != null && files.Length > 0)
                    {
                        IsReadingDictionariesFromFloatingServer = true;
                    }
                }
                // Exactly one of these four calls runs. TakeFromMyOwnDictionaryPath falls through
                // to DoCompleteProcess.
                if (this.MYClueStartParameter.tos == csTypeOfStart.TypeOfStart.TakeFromFileSystemDictionariesIfExists)
                {
                    DoCompleteProcessForMyComputerAndSaveIMACLIENT(IsReadingDictionariesFromFloatingServer);
                }
                else if (this.MYClueStartParameter.tos == csTypeOfStart.TypeOfStart.TakeFromAppData)
                {
                    DoCompleteProcessForAppDataAndDontSaveIMACLIENT(IsReadingDictionariesFromFloatingServer);
                }
                else if (this.MYClueStartParameter.tos == csTypeOfStart.TypeOfStart.ChooseDictionaries)
                {
                    DoCompleteProcessForServerDictionaries(IsReadingDictionariesFromFloatingServer);
                }
                else
                {
                    DoCompleteProcess(IsReadingDictionariesFromFloatingServer);
                }
            }
            // Runs after the branches above. During the first StartClue, code that tests
            // AppTypeOfStart therefore still sees the constructor's -1.
            this.MYClueStartParameter.AppTypeOfStart = (int)this.MYClueStartParameter.tos;
        }
        #endregion

        #region SetTakenDictFloating
        /// <summary>
        /// Does nothing for a null or empty list. Otherwise it needs a non-null Request, because
        /// the request is changed in place before it is sent.
        /// </summary>
        public void SetTakenDictFloating(cList[] fd)
        {
            if (fd != null && fd.Length > 0)
            {
                this.MYClueStartParameter.Request.TypeOfRequest = ClueLicenceClasses.cRequest.eTypeOfRequest.SetTakenDictFloating;
                this.MYClueStartParameter.Request.FloatingDictToTake = fd;
                cConnector connector = new cConnector(this.MYClueStartParameter.WindowsServiceServerIP);
                // The connector gets the struct's fields by ref, so it can write server IP,
                // dictionary path, customer data and bought dictionaries straight into
                // MYClueStartParameter.
                cRequest request = connector.CreteRequest(
            ref this.MYClueStartParameter.DictPath,
            ref this.MYClueStartParameter.WindowsServiceServerIP,
            ref this.MYClueStartParameter.Request,
            ref this.MYClueStartParameter.UntilValidDateOfSoftware,
            ref this.MYClueStartParameter.CustomerName,
            ref this.MYClueStartParameter.PcRowInserted,
            ref this.MYClueStartParameter.IsDemoVersion,
            ref this.MYClueStartParameter.BuyedDicts
            );
                // A null result keeps the request already stored.
                if (request != null) this.MYClueStartParameter.Request = request;
            }
        }
        #endregion

        #region ChooseDictFloating
        public void ChooseDictFloating()
        {
            ChooseDictFromServer();
        }
        #endregion

        #region ChooseDictFromServer
        /// <summary>
        /// Marks the program as a client through the global flag, then sends the stored request to
        /// the server IP held in the start parameters.
        /// </summary>
        private void ChooseDictFromServer()
        {
            csOtherStuff.IMACLIENT = true;
            // Ask for floating
            cConnector connector = new cConnector(this.MYClueStartParameter.WindowsServiceServerIP);

            cRequest request = connector.CreteRequest(
            ref this.MYClueStartParameter.DictPath,
            ref this.MYClueStartParameter.WindowsServiceServerIP,
            ref this.MYClueStartParameter.Request,
            ref this.MYClueStartParameter.UntilValidDateOfSoftware,
            ref this.MYClueStartParameter.CustomerName,
            ref this.MYClueStartParameter.PcRowInserted,
            ref this.MYClueStartParameter.IsDemoVersion,
            ref this.MYClueStartParameter.BuyedDicts
            );

            // In verbose mode the values written back by the connector are shown before the
            // returned request is stored.
            if (csOtherStuff.VerboseMode2)
            {
                string sMsg = string.Empty;
                sMsg += this.MYClueStartParameter.DictPath + Environment.NewLine;
                sMsg += MYClueStartParameter.WindowsServiceServerIP + Environment.NewLine;
                sMsg += MYClueStartParameter.CustomerName + Environment.NewLine;
                sMsg += MYClueStartParameter.IsDemoVersion + Environment.NewLine;
                sMsg += MYClueStartParameter.UntilValidDateOfSoftware + Environment.NewLine;
                sMsg += "E chooseD" + MYClueStartParameter.WindowsServiceServerIP + "";
                csMessageBoxx.Show(sMsg);
            }

            if (request != null) this.MYClueStartParameter.Request = request;
        }
        #endregion

        #region ChooseDictionariesForClient
        /// <summary>
        /// Sets the type on the passed request object; the server call that follows uses the
        /// request stored in MYClueStartParameter.
        /// </summary>
        public void ChooseDictionariesForClient(ref string WindowsServiceServerIP, ref cRequest Request)
        {
            Request.TypeOfRequest = cRequest.eTypeOfRequest.ChooseDictionariesForClient;
            ChooseDictFromServer();
        }
        #endregion

        #region DoCompleteProcessForServerDictionaries
        /// <summary>
        /// Downloads the ordered dictionaries twice into the server app-data folder next to the
        /// executable. The second call uses the (false, true) argument pair that
        /// DoCompleteProcessForAppData uses for its non-verbose path. An update check with AndCheck
        /// false follows.
        /// </summary>
        private void DoCompleteProcessForServerDictionaries()
        {
            this._Updater.HideAllNotification = true;

            this._Updater.DownloadVocabolaryForMyOrder(cUninstallerCommon.ClueServerAppData(Path.GetDirectoryName(csSpecialF.System_Windows_Forms_Application_ExecutablePath)));

            this._Updater.DownloadVocabolaryForMyOrder(cUninstallerCommon.ClueServerAppData(Path.GetDirectoryName(csSpecialF.System_Windows_Forms_Application_ExecutablePath)), false, true);

            DoCompleteProcessForMyComputer(false, true);
        }
        #endregion

        #region GetFileSystemDictionaryPath
        /// <summary>
        /// Maps a folder choice to a path. Any value other than the two handled ones returns an
        /// empty string.
        /// </summary>
        private string GetDictionaryPath(cClueTypeSelector.eDictionaryFolder WhichPath)
        {
            string FinalPath = string.Empty;

            if (WhichPath == eDictionaryFolder.UserAppDataPath)
            {
                // Application.UserAppDataPath ends in a version-specific folder, so its parent
                // gives a path that is the same for every version, with a fixed subfolder
                // appended.
                FinalPath = Directory.GetParent(Application.UserAppDataPath).FullName + "\\Azienda\\";
            }
            if (WhichPath == eDictionaryFolder.my)
            {
                FinalPath = csSpecialF.AppData;
            }
            return FinalPath;
        }
        #endregion
        #region public void StandAloneCheckForUpdates()
        /// <summary>
        /// Same as starting from this computer, but with AndCheck forced to true, so the update
        /// check also checks for updates.
        /// </summary>
        public void StandAloneCheckForUpdates()
        {

            DoCompleteProcess(true);
        }
        #endregion
        #region void TakeFromMyComputer()
        void TakeFromMyComputer()
        {
            DoCompleteProcess(false);
        }
        #endregion
        #region void DoCompleteProcess(bool AndCheck)
        /// <summary>
        /// An empty customer name means no licence data is loaded yet, which forces the synchronous
        /// path so the downloads finish before this method returns.
        /// </summary>
        void DoCompleteProcess(bool AndCheck)
        {
            if (this.MYClueStartParameter.CustomerName.Equals(String.Empty)) this._IsFirstTime = true;
            if (this._IsFirstTime)
            {
                if (AndCheck)
                {
                    DoCompleteProcessForMyComputerAndCheckForUpdateAndSaveIMACLIENT();
                }
                else
                {
                    DoCompleteProcessForMyComputerAndSaveIMACLIENT();
                }
            }
            else
            {
                // On later runs the work moves to a new thread and the caller returns at once.
                // That thread still writes into MYClueStartParameter and _Updater while the caller
                // goes on.
                if (AndCheck)
                {
                    Thread t = new Thread(DoCompleteProcessForMyComputerAndCheckForUpdateAndSaveIMACLIENT);
                    t.Start();
                }
                else
                {
                    Thread t = new Thread(DoCompleteProcessForMyComputerAndSaveIMACLIENT);
                    t.Start();
                }
            }
        }
        #endregion
        #region void DoCompleteProcessForMyComputerAndCheckForUpdateAndSaveIMACLIENT()
        /// <summary>
        /// Unless AppTypeOfStart is 0, the dictionaries are first downloaded into the user app-data
        /// folder. The update check follows with AndCheck and verbose both true.
        /// </summary>
        void DoCompleteProcessForMyComputerAndCheckForUpdateAndSaveIMACLIENT()
        {
            if (this.MYClueStartParameter.AppTypeOfStart != 0) DoCompleteProcessForSingleWhichRepresent(eDictionaryFolder.UserAppDataPath);

            DoCompleteProcessForMyComputer(true, true);
        }
        #endregion
        #region void DoCompleteProcessForMyComputerAndSaveIMACLIENT()
        /// <summary>
        /// Same as the method above, except that the update check runs with verbose false.
        /// </summary>
        void DoCompleteProcessForMyComputerAndSaveIMACLIENT()
        {
            if (this.MYClueStartParameter.AppTypeOfStart != 0) DoCompleteProcessForSingleWhichRepresent(eDictionaryFolder.UserAppDataPath);

            DoCompleteProcessForMyComputer(true, false);
        }
        #endregion

        #region DoCompleteProcessForServerDictionaries
        private void DoCompleteProcessForServerDictionaries(bool IsReadingDictionariesFromServer)
        {
        }
        #endregion
        #region TryToCopyToAppDataFromServer
        /// <summary>
        /// Reads the server dictionary folder from the first line of a db file and copies each of
        /// its files into the user data folder. The result is true only when files were found and
        /// every copy succeeded. A failed copy sets it false, but the copies after it still run;
        /// for example, with three files and a failing second copy the third is still copied and
        /// false is returned.
        /// </summary>
        private bool TryToCopyToAppDataFromServer()
        {
            bool ret = false;
            string FloatingVocab_Path = csSpecialF.User_Data;
            string FloatingVocab_db_Path = csSpecialF.ServerPath_db_File;
            string FloatingServ_Path = string.Empty;
            try
            {
                // A failure to create the target folder is swallowed; the Directory.Exists check
                // below then decides whether to go on.
                cIO.CreateFolderIfNotExists(FloatingVocab_Path, true, true);
            }
            catch
            {
                ret = false;
            }

            if (Directory.Exists(FloatingVocab_Path))
            {
                FloatingServ_Path = cIO.StreamReader_ReadLine_And_Close(FloatingVocab_db_Path, ref ret);
                if (Directory.Exists(FloatingServ_Path))
                {
                    string[] files = Directory.GetFiles(FloatingServ_Path);
                    if (files != null && files.Length > 0)
                    {
                        ret = true;
                        for (int i = 0; i < files.Length; i++)
                        {
                            try
                            {
                                // The target is built by replacing the server folder part of the
                                // path with the user data folder, so "X\a.dat" becomes "Y\a.dat"
                                // when the server folder is X and the data folder is Y.
                                cIO.FileCopy(files[i],
                                    files[i].Replace(FloatingServ_Path, FloatingVocab_Path), false);
                            }
                            catch
                            {
                                ret = false;
                            }
                        }
                    }
                }
            }

            return ret;
        }
        #endregion
        #region void DoCompleteProcessForAppDataAndDontSaveIMACLIENT
        void DoCompleteProcessForAppDataAndDontSaveIMACLIENT(bool IsReadingDictionariesFromServer)
        {
            DoCompleteProcessForSingleWhichRepresent(cClueTypeSelector.eDictionaryFolder.my, IsReadingDictionariesFromServer);
        }
        #endregion
        #region void DoCompleteProcessForMyComputerAndSaveIMACLIENT()
        void DoCompleteProcessForMyComputerAndSaveIMACLIENT(bool IsReadingDictionariesFromServer)
        {
            DoCompleteProcessForSingleWhichRepresent(cClueTypeSelector.eDictionaryFolder.UserAppDataPath, IsReadingDictionariesFromServer);
        }
        #endregion
        #region void DoCompleteProcessForSingleWhichRepresent
        /// <summary>
        /// For the user app-data folder, server files are copied in first. A download that reads
        /// the bought dictionaries then follows, and when it reports true while automatic updates
        /// are enabled a translated message is shown. A non-verbose download and the update check
        /// run after that.
        /// </summary>
        private void DoCompleteProcessForSingleWhichRepresent(cClueTypeSelector.eDictionaryFolder WhichRepresent, bool IsReadingDictionariesFromServer)
        {
            if (WhichRepresent == eDictionaryFolder.UserAppDataPath)
            {
                TryToCopyToAppDataFromServer();
            }

            if (DoCompleteProcessForAppData(WhichRepresent, true) && csOtherStuff.AutomaticUpdates_Enabled)
            {
                csMessageBoxx.Show(Translate.GetTrans(""), true, "");
            }

            DoCompleteProcessForAppData(WhichRepresent, false, true);
            DoCompleteProcessForMyComputer(true, false);
        }
        #endregion

        #region public void Clear(bool IsDuringProgramInit)
        /// <summary>
        /// Deletes the stored licence information and saves it back. On program init it also resets
        /// the order, the activation code, the reload flags and the start parameters, and empties
        /// the dictionary folder. Every exception is swallowed, so a throw at any step silently
        /// skips all later steps, including the final save.
        /// </summary>
        public void Clear(bool IsDuringProgramInit)
        {
            try
            {
                bool WE_ARE_ON_MOBILE_DEVICE = false;

                // A detected TakeFromAppData start counts as a mobile device. There the deletion
                // runs with false, and the dictionary files are kept.
                if (csTypeOfStart.GetTypeOfStart(string.Empty) == csTypeOfStart.TypeOfStart.TakeFromAppData) WE_ARE_ON_MOBILE_DEVICE = true;

                this._Updater.LoadMyLicensingInformation();
                this._Updater.MyLicensingInformation.DeleteThis(!WE_ARE_ON_MOBILE_DEVICE);
                if (IsDuringProgramInit)
                {
                    this._Updater.MyLicensingInformation.Order = null;
                    this._Updater.MyLicensingInformation.ActivationCode = this._Updater.GetActivationCode();
                    this._Updater.MyLicensingInformation.NeedToReloadFromWS = true;
                    this._Updater.MyLicensingInformation.Idiummed = false;
                    this.MYClueStartParameter.CustomerName = String.Empty;
                    this.MYClueStartParameter.BuyedDicts = null;
                    this.MYClueStartParameter.IsDemoVersion = false;
                    this.MYClueStartParameter.Request = null;
                    this.MYClueStartParameter.WindowsServiceServerIP = string.Empty;
                    if (!WE_ARE_ON_MOBILE_DEVICE)
                    {
                        string path = string.Empty;
                        // The dictionary folder comes from the program options; if reading those
                        // throws, the application data folder is used, and if that throws too, the
                        // path stays empty and no files are deleted.
                        try
                        {
                            path = Clue.GB.TheProgramOption.DictFileFolder;
                        }
                        catch
                        {
                            try
                            {
                                path = Clue.GB.ApplicationDataFolder();
                            }
                            catch
                            {
                                path = string.Empty;
                            }
                        }

                        if (path != null && path != string.Empty)
                        {
                            if (Directory.Exists(path))
                            {
                                try
                                {
                                    string[] files = Directory.GetFiles(path);
                                    if (files != null && files.Length > 0)
                                    {
                                        // Each delete is tried on its own, so one locked file does
                                        // not stop the others.
                                        for (int i = 0; i < files.Length; i++)
                                        {
                                            try
                                            {
                                                File.Delete(files[i]);
                                            }
                                            catch { }
                                        }
                                    }
                                }
                                catch { }
                            }
                        }
                    }
                }
                // Also runs when not during init, so the licence information emptied by DeleteThis
                // is saved in both cases.
                this._Updater.MyLicensingInformation.SaveThis(this._Updater.MyLicensingInformation);
            }
            catch { }
        }
        #endregion
        #region Attiva Programma

        /// <summary>
        /// Licencia il Software e chiude il programma per forza
        /// </summary>
        public void LicenceSoftware()
        {
            // The DLL path is built next to the executable. If deleting it fails, the error is
            // shown and the method still goes on to clear and restart.
            string myFile = Path.GetDirectoryName(csSpecialF.System_Windows_Forms_Application_ExecutablePath) + "\\" + "ClueLicenceClasses.dll";
            if (File.Exists(myFile))
            {
                try
                {
                    File.Delete(myFile);
                }
                catch (Exception ex)
                {
                    csMessageBoxx.Show(ex.Message, cClueMessages.ClueDictionaryIsLocked, MessageBoxButtons.OK, MessageBoxIcon.Error);

                }
            }
            // With false, only the stored licence data is deleted and saved; the start parameters
            // and the dictionary files stay.
            this.Clear(false);
            csMessageBoxx.RestartApplication(csMessageBoxx.ApplicationToRestart.Clue, cClueMessages.ThisSoftwareMustBeRestartedToBeReActivated);
        }
        #endregion

        #region void DoCompleteProcessForSingleWhichRepresent
        /// <summary>
        /// A verbose download without reading bought dictionaries, followed by a non-verbose
        /// download. This overload runs no update check.
        /// </summary>
        private void DoCompleteProcessForSingleWhichRepresent(cClueTypeSelector.eDictionaryFolder WhichRepresent)
        {
            DoCompleteProcessForAppData(WhichRepresent, false);
            DoCompleteProcessForAppData(WhichRepresent, false, true);
        }
        #endregion

        /// <summary>
        /// With WriteAsNoVerbose true, only the download runs and false is returned whatever its
        /// result, so the start parameters are not filled. With false it delegates to the
        /// two-argument overload and returns that result.
        /// </summary>
        bool DoCompleteProcessForAppData(cClueTypeSelector.eDictionaryFolder WhichRepresent, bool IsBuyedDictionariesRead, bool WriteAsNoVerbose)
        {

            bool ret = false;

            if (WriteAsNoVerbose)
            {
                this._Updater.DownloadVocabolaryForMyOrder(GetDictionaryPath(WhichRepresent), IsBuyedDictionariesRead, WriteAsNoVerbose);
            }
            else
            {
                ret = DoCompleteProcessForAppData(WhichRepresent, IsBuyedDictionariesRead);
            }

            return ret;
        }

        #region bool DoCompleteProcessForAppData
        /// <summary>
        /// Returns the download result and then copies the loaded order into the start parameters.
        /// Without licence information or an order, the parameters stay as they were.
        /// </summary>
        bool DoCompleteProcessForAppData(cClueTypeSelector.eDictionaryFolder WhichRepresent, bool IsBuyedDictionariesRead)
        {
            bool ret = false;
            ret = this._Updater.DownloadVocabolaryForMyOrder(GetDictionaryPath(WhichRepresent), IsBuyedDictionariesRead);
            if (this._Updater.MyLicensingInformation != null && this._Updater.MyLicensingInformation.Order != null)
            {
                if (this._Updater.MyLicensingInformation.Order.Details != null && this._Updater.MyLicensingInformation.Order.Details.Length > 0)
                {
                    // An order with no details leaves the previous BuyedDicts list unchanged
                    // rather than clearing it.
                    this.MYClueStartParameter.BuyedDicts = GetBuyedDicts(this._Updater.MyLicensingInformation.Order.Details);
                }
                // GetValue turns a null customer name into an empty string, which
                // DoCompleteProcess later treats as "no customer yet".
                this.MYClueStartParameter.CustomerName = GetValue(this._Updater.MyLicensingInformation.Order.CustomerName);
                this.MYClueStartParameter.UntilValidDateOfSoftware = this._Updater.MyLicensingInformation.Order.UntilValidDateOfSoftware;
                try
                {

                    // Takes the first order PC with ID above -1 whose comparer score against this
                    // PC exceeds 11001. If none matches, or the loop throws, the first PC in the
                    // order is used. A null or empty PC list makes that fallback throw too, which
                    // the outer catch swallows, so PcRowInserted keeps its earlier value.
                    bool IsPcToTake = false;
                    cPCComparer comparer = new cPCComparer();
                    ClueUpdater.ClueLicenceWebReference.cWhoAreYou WhichPCComputerAmISelected = this._Updater.GenerateWhoAreYouForThisPC();
                    try
                    {
                        for (int i = 0; i < this._Updater.MyLicensingInformation.Order.Pcs.Length; i++)
                        {
                            if (this._Updater.MyLicensingInformation.Order.Pcs[i].ID > -1 &&
                                comparer.Compare(this._Updater.MyLicensingInformation.Order.Pcs[i], WhichPCComputerAmISelected) > 11001)
                            {
                                IsPcToTake = true;
                                WhichPCComputerAmISelected = this._Updater.MyLicensingInformation.Order.Pcs[i];
                                break;
                            }
                        }
                    }
                    catch { }
                    if (!IsPcToTake) WhichPCComputerAmISelected = this._Updater.MyLicensingInformation.Order.Pcs[0];
                    // A PC row date earlier than the fixed cutoff date is replaced by the current
                    // time taken from the web service.
                    this.MYClueStartParameter.PcRowInserted = WhichPCComputerAmISelected.RowInserted < new DateTime(2011, 9, 1) ? cUsefulWS.DateTimeNowFromWS : WhichPCComputerAmISelected.RowInserted;
                }
                catch
                {
                }
            }
            return ret;
        }
        /// <summary>
        /// Returns the bought dictionary names in the same order as the order details, one name for
        /// each detail.
        /// </summary>
        string[] GetBuyedDicts(ClueUpdater.ClueLicenceWebReference.cOrderDetail[] OD)
        {
            string[] ret = new string[OD.Length];
            for (int i = 0; i < OD.Length; i++)
            {
                ret[i] = OD[i].BoughtDictionary;
            }
            return ret;
        }
        /// <summary>
        /// Convert.ToString returns an empty string for null; any exception is caught and also
        /// gives an empty string.
        /// </summary>
        string GetValue(object o)
        {
            string val = string.Empty;

            try
            {
                val = Convert.ToString(o);
            }
            catch { val = string.Empty; }
            return val;
        }
        #endregion
        #region private void DoCompleteProcessForMyComputer(bool AndCheck, bool WriteAsVerbose)
        /// <summary>
        /// AndCheck and WriteAsVerbose go straight to the updater's software update check.
        /// </summary>
        private void DoCompleteProcessForMyComputer(bool AndCheck, bool WriteAsVerbose)
        {
            _Updater.CheckSoftwareUpdates(AndCheck, WriteAsVerbose);
        }
        #endregion
    }
}
